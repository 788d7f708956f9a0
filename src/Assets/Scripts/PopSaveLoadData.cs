/*
 * Fills a popup that sets the progress from the server data beside the progress on this device,
 * then either loads the server copy or saves the device copy. Update waits for
 * VarManager.bolLoadServer and runs LoadDatePop once. LoadDatePop works out each side's level,
 * station name, coins and stars, then clears that flag. bolLoad stops any rerun until ClosePop
 * resets it. Buttons go through triggerMenuBehaviorOther, which opens the next screen for the
 * current scene and hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PopSaveLoadData : MonoBehaviour {

	public Text[] textNamePop;
	public Text[] textCoinsPop;
	public Text[] textStarsPop;

	private Transform pop;
	private Canvas popCanvas;
	private AbstractGoTween _tweenScale;

	private Vector3 vectPoz;

	private string[] numeStatii;

	private int level;

	private int levelServer;
	private int statieServer;

	private bool bolLoad;

	// Use this for initialization
	void Start () {
		
		pop = transform;

		popCanvas = transform.parent.GetComponent<Canvas>();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;

		timeUpdate = 0.5f;

		bolLoad = false;

	}

	void Update()
	{
		if (VarManager.bolLoadServer && !bolLoad) {

			bolLoad = true;

			LoadDatePop ();

		}
		
	}
	private float timeUpdate = 0.5f;
	private void LoadDatePop()
	{

		// Scans the current map's block of levelsValue, and the last entry equal to 2 wins.
		// Example: 10 levels per map, map 1, entries 10 to 12 equal 2; level ends at 13, and the
		// increment below makes it 14. If the map's last level is 2, no +1 is added, so level
		// stays inside the map.
		for (int i = 0; i < LobbyManager.levelsAll.Length; i++) {

			if (VarManager.levelsValue [i + LobbyManager.levelsAll.Length * VarManager.hartaCurenta] == 2) {

				if (i < LobbyManager.levelsAll.Length - 1) {
					level = i + LobbyManager.levelsAll.Length * VarManager.hartaCurenta + 1;

				} else {
					level = i + LobbyManager.levelsAll.Length * VarManager.hartaCurenta;
				}
			} else if (i == 0) {
				level = i + LobbyManager.levelsAll.Length * VarManager.hartaCurenta;
			}
		}

		level++;

		// statieCurenta becomes the bracket i where numberLevelsNext[i] <= level <
		// numberLevelsNext[i+1]; a level outside every bracket leaves it unchanged.
		for (int i = 0; i < Item.numberLevelsNext.Count - 1; i++) {

			if (level >= Item.numberLevelsNext [i] && level < Item.numberLevelsNext [i + 1]) {
			
				VarManager.statieCurenta = i;
			}


		}

		if (VarManager.connectFB && VarManager.bolLoadServer) {

			//calculeaza
			for (int i = 0; i < VarManager.levelsValue.Length; i++) {

				// levelServer becomes the index of the last server entry equal to 2, plus 2; it
				// keeps its previous value when not connected or when no entry matches.
				if (SaveLoadServerManager.data.levelsValue [i] == 2) {
				
					levelServer = i+2;

				}
			}
		
		}

		for (int i = 0; i < Item.numberLevelsNext.Count - 1; i++) {

			if (levelServer >= Item.numberLevelsNext [i] && levelServer < Item.numberLevelsNext [i + 1]) {

				statieServer = i;
			}


		}


		// statieServer and statieCurenta index this list, so they must stay within its seven
		// entries.
		numeStatii = new string[] { "BURGER", "DONUTS", "SANDWICH", "BURGER&DONUTS", "HOTDOG", "PIZZA", Item.numeNext };


		textNamePop [0].GetComponentInChildren<Text>().text = numeStatii[statieServer] + ", LEVEL " + levelServer;
		textNamePop [1].GetComponentInChildren<Text>().text = numeStatii [VarManager.statieCurenta] + ", LEVEL " + level;

		if (VarManager.connectFB && VarManager.bolLoadServer) {
			textCoinsPop [0].GetComponentInChildren<Text>().text = string.Empty + SaveLoadServerManager.data.scor;
		}
		textCoinsPop [1].GetComponentInChildren<Text>().text = string.Empty + VarManager.scor;

		if (VarManager.connectFB && VarManager.bolLoadServer) {
			// Stars are shown out of one less than the level number.
			textStarsPop [0].GetComponentInChildren<Text>().text = string.Empty + SaveLoadServerManager.data.stars + "/" + (levelServer-1);
		}
		textStarsPop [1].GetComponentInChildren<Text>().text = string.Empty + VarManager.stars + "/" + (level-1);

		// Clearing the flag ends the wait in Update.
		VarManager.bolLoadServer = false;
	}


	private void StartLoadPop()
	{

		VarManager.bolPopOther = true;
		popCanvas.enabled = true;
		disableButtons ();

		_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig ().scale (0.8f).position (new Vector3(VarManager.positionCamera.x, VarManager.positionCamera.y, 0)).setEaseType (GoEaseType.BackOut)); 

		_tweenScale.setOnCompleteHandler((c) => 
		{
			VarManager.bolAnimObjPop = true;

		}); 

	}

	public void triggerMenuBehaviorOther (int i)
	{
		
			switch(i)
			{
		
			case 0:

				if (!VarManager.bolTutorial) {
					ClosePop ();
				}

			break;
		
			case 1:

			{

						// Case 1 takes the server copy and case 2 writes the device copy; both
						// then open popUp[25] in the Lobby scene, or check panels in the Harta
						// scene, before closing.
						SaveLoadServerManager.LoadDateServer ();


						if (SceneManager.GetActiveScene ().name == "Lobby") {
						vectPoz = new Vector3 (0f, 0f, 0f);
						Instantiate (LobbyManager.popUp [25], vectPoz, LobbyManager.popUp [25].rotation);
					} else if (SceneManager.GetActiveScene ().name == "Harta") {
						HartaGameManager.VerificaPanouri ();
					}

						ClosePop ();
			}
				break;

			case 2:

			{
				Debug.Log ("save date device");

					SaveLoadManager.Save ();

				if (SceneManager.GetActiveScene ().name == "Lobby") {
					vectPoz = new Vector3 (0f, 0f, 0f);
					Instantiate (LobbyManager.popUp [25], vectPoz, LobbyManager.popUp [25].rotation);
				} else if (SceneManager.GetActiveScene ().name == "Harta") {
					HartaGameManager.VerificaPanouri ();
				}

					ClosePop ();
			}

				break;
			}


			// Runs after every button index, including 0 and any unmatched value.
			SaveLoadManager.Save ();
		}



	private void ClosePop()
	{

		// The popup is hidden, not destroyed; resetting bolLoad lets the next bolLoadServer fill
		// it again.
		VarManager.popSaveLoad.enabled = false;

		disableButtons ();

		bolLoad = false;

	}

	private void enableButtons()
	{

		EnableDisableManager.enableButtons1();


	}

	private void disableButtons()
	{
		
		EnableDisableManager.disableButtons2();

	}

}
