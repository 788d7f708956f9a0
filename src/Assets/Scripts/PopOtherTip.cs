/*
 * Runs the level, shop, team and other pack popups that fly in from the left of the camera, fill
 * their labels and route button presses. Start stores per-kind references in static fields, which
 * the static LoadDatePop then reads, so the latest instance's references are the ones used.
 * StartLoadPop fills labels for PopPlayManager.popAles and tweens the popup onto the camera at 0.8
 * scale; its completion may place a tutorial arrow. Presses close the popup or open a follow-up
 * one, gated by bolClick and the tutorial step, and then save.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopOtherTip : MonoBehaviour {
	public int tipPop;
	public Transform[] packAll;
	public Transform[] popUpAll;
	public Button close;
	/// <summary>
	/// Static so LoadDatePop and the tween callbacks reach them without an instance; each new
	/// popup's Start overwrites them.
	/// </summary>
	private static Button closeBtn = null;
	private static Transform pop;
	private Canvas popCanvas;
	private static AbstractGoTween _tweenScale;
	private static Button[] but;
	static Text[] textPack;
	private static Transform[] packTeam;
	bool moveBol = true;
	float timeMove = 0.5f;
	private static Vector3 vectPoz;
	/// <summary>
	/// Team index picked by buttons 1–3, so 0..2, read by the popup opened next.
	/// </summary>
	public static int clientTeam;

	public Transform arrow;
	private static Transform arrowPrefab;
	/// <summary>
	/// Set when another popup already held VarManager.bolPopOther, so closing this one must leave
	/// that flag raised.
	/// </summary>
	private bool bolOtherOpen;
	private bool bolArrow;
	private float timpBeforeArrow;
	private bool bolClick; // pentru a se bloca butoanele dupa ce s-a apasat pe unul, pana la finalizarea lui

	// Use this for initialization
	void Start () {
		pop = this.transform;
		popCanvas = this.transform.parent.GetComponent<Canvas> ();
		popCanvas.renderMode = RenderMode.WorldSpace;
		popCanvas.worldCamera = Camera.main;
		// Starts small and 20 units left of the camera; StartLoadPop's tween grows it and slides
		// it into view.
		this.transform.localScale = new Vector3 (0.1f, 0.1f, 0f);
		bolArrow = false;

		if(popCanvas.name == "PopShop(Clone)" || popCanvas.name == "PopHearts(Clone)"){
			closeBtn = close;
			arrowPrefab = arrow;
		}
		if(popCanvas.name == "PopTeam(Clone)") {
			arrowPrefab = arrow;
			// The team popup copies its per-team panels so case 3 of LoadDatePop can iterate them.
			packTeam = new Transform[packAll.Length];
			for (int i = 0; i < packAll.Length; i++) {
				packTeam [i] = packAll [i];
			}
		}
		pop.position = new Vector3 (VarManager.positionCamera.x-20, pop.position.y, 0f);

		// During the tutorial presses stay blocked until Update puts the arrow on btPack3.
		if (!VarManager.bolTutorial) {
			bolClick = true;
		} else {
			bolClick = false;
		}
		StartLoadPop ();
	}

	// Update is called once per frame
	void Update () {
		// A half-second countdown that only clears moveBol.
		if (moveBol) {
			timeMove -= Time.deltaTime;
			if (timeMove < 0f) {
				moveBol = false;
			}
		}
		// Tutorial step 8 on the team popup: two seconds after the open tween, an arrow is placed
		// over btPack3 and presses are unlocked.
		if (bolArrow) {
			timpBeforeArrow -= Time.deltaTime;
			if (timpBeforeArrow < 0f) {
				bolArrow = false;
				but = pop.GetComponentsInChildren<Button> (true);
				for (int i = 0; i < but.Length; i++) {
					if (but [i].name == "btPack3") {
						Instantiate (arrowPrefab, but [i].transform.position, arrowPrefab.rotation);
						LobbyManager.bolShowArrow = false;
						bolClick = true;
					}
				}
			}
		}
	}

	private void StartLoadPop(){
		if(VarManager.bolPopOther){
			bolOtherOpen = true;
		}
		else{
			VarManager.bolPopOther = true;
		}
		popCanvas.enabled = true;
		// Labels are filled before the tween so they are already set as the popup grows.
		LoadDatePop(PopPlayManager.popAles);
		disableButtons ();

		_tweenScale = Go.to(pop, 0.5f, new GoTweenConfig().scale(0.8f).position(new Vector3 (VarManager.positionCamera.x, VarManager.positionCamera.y, 0f)).setEaseType(GoEaseType.BackOut));
		_tweenScale.setOnCompleteHandler((c) =>
		{
			VarManager.bolAnimObjPop = true;
			// Tutorial hooks: the team popup at step 8 schedules the delayed arrow; the shop at
			// step 19 or the hearts popup at step 21 gets an arrow on its close button at once.
			if (popCanvas.name == "PopTeam(Clone)" && VarManager.bolTutorial && VarManager.pasTutorial == 8) {
				bolArrow = true;
				timpBeforeArrow = 2f;
			}
			if((popCanvas.name == "PopShop(Clone)" && VarManager.pasTutorial == 19) || (popCanvas.name == "PopHearts(Clone)" && VarManager.pasTutorial == 21)){
				Instantiate (arrowPrefab, closeBtn.transform.position, arrowPrefab.rotation);
				LobbyManager.bolShowArrow = false;
			}
			
		});
	}

	/// <summary>
	/// Finds children by object name, inactive ones included, so a renamed child is left unchanged;
	/// kind 4 changes nothing.
	/// </summary>
	public static void LoadDatePop(int i){
        switch (i)
        {
            case 1:
                textPack = pop.GetComponentsInChildren<Text>(true);
                for (int j = 0; j < textPack.Length; j++)
                {
                    if (textPack[j].name == "levelTxt1")
                    {
                        textPack[j].text = "LEVEL 1";
                    }
                    if (textPack[j].name == "levelTxt2")
                    {
                        // The second and third pack levels come from Item.numberLevelsNext at
                        // indexes 1 and 2; the first is fixed.
                        textPack[j].text = "LEVEL " + Item.numberLevelsNext[1];
                    }
                    if (textPack[j].name == "levelTxt3")
                    {
                        textPack[j].text = "LEVEL " + Item.numberLevelsNext[2];
                    }
                }
				but = pop.GetComponentsInChildren<Button> (true);
            break;
            case 2:
                // Random.Range with ints excludes the upper bound, so tipWaiter is 0, 1 or 2.
                VarManager.tipWaiter = Random.Range(0, 3);
                but = pop.GetComponentsInChildren<Button>(true);
                for (int j = 0; j < but.Length; j++)
                {
                    if (but[j].name == "btPack1")
                    {
                        but[j].GetComponentInChildren<Text>().text = "RON 6.99";
                    }
                    if (but[j].name == "btPack2")
                    {
                        but[j].GetComponentInChildren<Text>().text = "RON 29.99";
                    }
                    if (but[j].name == "btPack3")
                    {
                        but[j].GetComponentInChildren<Text>().text = "RON 54.99";
                    }
                }
            break;
			case 3:
				// Panel k reads index k of each VarManager client level array, e.g. speed level 3
				// shows 10 + 2*2 = 14% and wait level 4 shows +2 SECONDS.
				for (int k = 0; k < packTeam.Length; k++) {
					textPack = packTeam [k].GetComponentsInChildren<Text> (true);
					for (int j = 0; j < textPack.Length; j++) {
						if (textPack [j].name == "speedText") {
							textPack [j].text = string.Empty + (10 + (VarManager.levelVitezaClienti [k] - 1) * 2) + "%";
						}
						if (textPack [j].name == "tipsText") {
							textPack [j].text = "+" + VarManager.levelCoinsClienti [k] + " COINS";
						}
						if (textPack [j].name == "waitText") {
							textPack [j].text = "+" + (0.5 * VarManager.levelTimpAsteptareClienti [k]) + " SECONDS";
						}
					}
				}
			break;
			case 4:
			break;
			case 5:
				but = pop.GetComponentsInChildren<Button>(true);
				for (int j = 0; j < but.Length; j++)
				{
					if (but[j].name == "btPack1")
					{
						but[j].GetComponentInChildren<Text>().text = "RON 3.99";
					}
					if (but[j].name == "btPack2")
					{
						but[j].GetComponentInChildren<Text>().text = "RON 7.99";
					}
					if (but[j].name == "btPack3")
					{
						but[j].GetComponentInChildren<Text>().text = "WATCH A VIDEO";
					}
				}
			break;
			case 6:
				but = pop.GetComponentsInChildren<Button>(true);
				for (int j = 0; j < but.Length; j++)
				{
					if (but[j].name == "btPack1")
					{
						but[j].GetComponentInChildren<Text>().text = "RON 9.99";
					}
					if (but[j].name == "btPack2")
					{
						but[j].GetComponentInChildren<Text>().text = "RON 79.99";
					}
					if (but[j].name == "btPack3")
					{
						but[j].GetComponentInChildren<Text>().text = "WATCH A VIDEO";
					}
				}
			break;
        }
	}

	/// <summary>
	/// i picks the action: 0 closes, 1–3 choose a client team, 10 opens popUp[5], other values do
	/// nothing; SaveLoadManager.Save runs after every press while bolClick is set, even one
	/// matching no case.
	/// </summary>
	public void triggerMenuBehaviorOther(int i){
		if (bolClick) {
			switch (i) {
			case 0:
				if (!VarManager.bolTutorial) {
					AnimScalePos.animBol = false;
					_tweenScale = Go.to (transform, 0.5f, new GoTweenConfig ().scale (0.1f).setEaseType (GoEaseType.BackIn));
					_tweenScale.setOnCompleteHandler ((c) => {
						// Once shrunk, the popup is parked off-screen left, the popup flags are
						// released, buttons re-enabled and stars rechecked before the canvas is
						// destroyed.
						transform.position = new Vector3 (VarManager.positionCamera.x - 20f, transform.position.y, 0f);
						if (!bolOtherOpen) {
							VarManager.bolPopOther = false;
						}
						VarManager.bolAnimObjPop = false;
						enableButtons ();
						if (VarManager.bolPop) {
							PopPlayManager.VerifyStars();
						}
						LobbyManager.VerifyStars();
						Destroy (popCanvas.transform.gameObject);
					});
				}
			break;
			case 1:
			case 2:
			case 3:
				// In tutorial step 8 only button 3 (team index 2) passes; it first removes the
				// tutorial arrow and this popup, then opens popUp[4] at the origin.
				if (!VarManager.bolTutorial || VarManager.pasTutorial == 8) {
					vectPoz = new Vector3 (0f, 0f, 0f);
					clientTeam = i - 1;
					if (!VarManager.bolTutorial || clientTeam == 2) {
						if (VarManager.pasTutorial == 8) {
							Destroy (VarManager.arrowObjInst.gameObject);
							VarManager.bolTutorialPop = false;
							LobbyManager.bolShowArrow = true;

							if (!bolOtherOpen) {
								VarManager.bolPopOther = false;
							}
							VarManager.bolAnimObjPop = false;
							AnimScalePos.animBol = false;
							Destroy (popCanvas.transform.gameObject);
						}
						Instantiate (LobbyManager.popUp [4], vectPoz, LobbyManager.popUp [4].rotation);
					}
				}
			break;
			case 10:
				// Allowed outside the tutorial or at step 14, where this popup is torn down before
				// popUp[5] opens.
				if (!VarManager.bolTutorial || VarManager.pasTutorial == 14) {
					if (VarManager.pasTutorial == 14) {
						LobbyManager.bolShowArrow = true;

						if (!bolOtherOpen) {
							VarManager.bolPopOther = false;
						}
						VarManager.bolAnimObjPop = false;
						AnimScalePos.animBol = false;
						Destroy (popCanvas.transform.gameObject);
					}
					vectPoz = new Vector3 (0f, 0f, 0f);
					Instantiate (LobbyManager.popUp [5], vectPoz, LobbyManager.popUp [5].rotation);
				}
			break;
			}
			SaveLoadManager.Save ();
		}
	}


	private void enableButtons(){
		EnableDisableManager.enableButtons1();
	}

	private void disableButtons(){
		EnableDisableManager.disableButtons1();
	}


}
