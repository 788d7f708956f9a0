/*
 * Runs the coins-and-stars shop popup: it shows a window of in-app packs, starts a purchase and,
 * once the store reports success, credits the pack. Four parallel tables built in Start hold each
 * pack's coins, stars, unlimited-hearts time and price, and startPack shifts the visible window as
 * purchases are made. The purchase is asynchronous: CumparaPachet hands a product id to Purchaser,
 * and Update polls Purchaser until it finishes. FinalBuyPack then grants the rewards, saves and
 * refreshes the labels. Closing restores the shared popup and button flags, handles two tutorial
 * steps and destroys the canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;




public class PopShopCoinsStars : MonoBehaviour {

	public Button close;
	public Transform[] pack;

	public Transform popMinigame;


	private Transform pop;
	private Canvas popCanvas;
	private AbstractGoTween _tweenScale;
	private Vector3 originalPos;

    private Button[] but;

	private Vector3 vectPoz;

	public Transform arrow;

	/// <summary>
	/// True when another popup was already open at start, so closing leaves VarManager.bolPopOther
	/// set for that popup.
	/// </summary>
	private bool bolOtherOpen;

	public static bool bolAnimIdle = false;

	private float timpAnim=0.5f;

	private static Color tmpColor;

	private int[] coinsPack;
	private int[] starsPack;
	private int[] timePack;
	private float[] costPack;
	private decimal[] costTransaction;

	private int startPack;

	private bool openMinigame;

	// Use this for initialization
	void Start () {
		

		pop = transform;

		popCanvas = transform.parent.GetComponent<Canvas>();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;

		openMinigame = false;

		// Parallel tables indexed by pack number 0 to 7; timePack is in minutes for index 2 and in
		// hours from index 3 on.
		coinsPack = new int[]{400, 1700, 3500, 9000, 19000, 27000, 43000, 55000};
		starsPack = new int[]{0, 1, 3, 10, 21, 35, 55, 80};
		timePack = new int[]{0, 0, 30, 1, 12, 24, 35, 48};
		costPack = new float[]{1.69f, 7.99f, 14.99f, 34.99f, 65.99f, 89.99f, 134.99f, 164.99f};

		// The same prices as decimals, used by the revenue call in FinalBuyPack.
		costTransaction = new decimal[]{1.69m, 7.99m, 14.99m, 34.99m, 65.99m, 89.99m, 134.99m, 164.99m};


		UnityEngine.Analytics.Analytics.CustomEvent ("shop_coins_open");

		bolCumpara = false;
	
		StartLoadPop ();


	}

	void StartLoadPop()
	{
		Debug.Log ("Incearca sa incarce pop nou????");

		if (VarManager.bolPopOther) {
			bolOtherOpen = true;
		} else {
			VarManager.bolPopOther = true;
		}

		popCanvas.enabled = true;

		LoadDatePop ();


		disableButtons ();

		VarManager.bolAnimObjPop = true;

		bolAnimIdle = true;
		// At tutorial step 19 an arrow is spawned on the close button, and closing then moves the
		// tutorial forward.
		if (VarManager.pasTutorial == 19) {

			VarManager.bolScaleCerc = true;
			VarManager.scaleCerc = 0.03f;

			Instantiate (arrow, close.transform.position, arrow.rotation);
			LobbyManager.bolShowArrow = false;
		}

		try
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_coinsshop_open");

        }
        catch
        {

        }

	}

	private void Update()
	{
		// Checked each frame while a purchase is pending; bolCumpara is cleared first, so a
		// finished purchase is handled only once.
		if (bolCumpara && Purchaser.finalCumpara) {
			bolCumpara = false;
		
			if (Purchaser.succesBol) {
				FinalBuyPack ();
			} else {
				Debug.Log ("Nu poate sa cumpere!!!");
			}
		}
	}

	private void LoadDatePop()
	{

		// startPack is inAppNumber capped at 2, and slot i shows pack startPack + i, so startPack
		// + pack.Length must not exceed the eight table entries.
		if (VarManager.inAppNumber < 2) {
			startPack = VarManager.inAppNumber;
		} else {
			startPack = 2;
		}

		//actualizeaza datele
		for (int i = 0; i < pack.Length; i++) {
			pack [i].GetChild (3).GetComponent<Text> ().text = "x " + coinsPack [startPack + i];
			pack [i].GetChild (4).GetComponent<Text> ().text = "x " + starsPack [startPack + i];

			// Unit label: index 2 shows 30 MIN, index 3 shows 1 HOUR, and higher indices show
			// HOURS.
			if (startPack + i < 3) {
				pack [i].GetChild (5).GetComponent<Text> ().text = string.Empty + timePack[startPack + i] + " MIN";
			} else if (startPack + i == 3) {
				pack [i].GetChild (5).GetComponent<Text> ().text = string.Empty + timePack[startPack + i] + " HOUR";

			} else {
				pack [i].GetChild (5).GetComponent<Text> ().text = string.Empty + timePack[startPack + i] + " HOURS";

			}

			pack [i].GetChild (6).GetComponentInChildren<Text>().text = VarManager.pricePackInApp[startPack + i];
		}

	}

	public void triggerMenuBehaviorOther (int i)
	{

		// All buttons are ignored while bolPopVideo is set.
		if (!VarManager.bolPopVideo) {

		switch(i)
		{

		case 0:
				{

					// Close works outside the tutorial, or at step 19. There it moves the tutorial
					// to 20, removes the arrow and saves, so ClosePopButton sees step 20 and opens
					// popUp[9].
					if (!VarManager.bolTutorial || VarManager.pasTutorial == 19) {

						if (VarManager.pasTutorial == 19) {
							VarManager.pasTutorial++;

							Destroy (VarManager.arrowObjInst.gameObject);
							VarManager.bolTutorialPop = false;
							LobbyManager.bolShowArrow = true;
							SaveLoadManager.Save ();
						}

						AnimScalePos.animBol = false;
						ClosePop ();
					}
				
				}


			break;
		
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:

				// Buttons 1 to 6 map to slots 0 to 5.
				CumparaPachet (i-1);

			break;
		}

		}
	}



	private void ClosePop()
	{

		bolAnimIdle = false;

		// After the minigame purchase, the shrink tween is skipped and the popup is torn down at
		// once.
		if (openMinigame) {
			ClosePopButton ();
		} else {

			_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig ().scale (0.1f).setEaseType (GoEaseType.BackIn)); 

			_tweenScale.setOnCompleteHandler ((c) => {
				ClosePopButton ();

			}); 
		}

		
	}

	private void ClosePopButton()
	{
		UnityEngine.Analytics.Analytics.CustomEvent("shop_coins_close");

		// In the Lobby the popup is parked 20 units left of the camera, and upgrade prices and
		// stars are checked again; in other scenes it goes to x = -20.
		if (SceneManager.GetActiveScene ().name == "Lobby") {
			pop.position = new Vector3 (VarManager.positionCamera.x - 20f, pop.position.y, 0) ;
		
		LobbyManager.VerifyPriceUpgrade();
		LobbyManager.VerifyStars();
	} else {
		pop.position = new Vector3 (-20f, pop.position.y, 0) ;
	}

	if (!bolOtherOpen) {
		VarManager.bolPopOther = false;
	}
	VarManager.bolAnimObjPop = false;


	if (VarManager.pasTutorial == 20) {

		vectPoz = new Vector3 (0f, 0f, 0f);
		Instantiate (LobbyManager.popUp [9], vectPoz, LobbyManager.popUp [9].rotation);

		LobbyManager.clickLevel = false;
	}


	// Lobby buttons come back only when this popup was the only one open and no minigame is
	// opening.
	if (SceneManager.GetActiveScene ().name == "Lobby" && !bolOtherOpen && !openMinigame) {
		enableButtons ();
	}

	Destroy(popCanvas.transform.gameObject);

		try {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("pop_coinsshop_close");

		}
		catch {

		}

	}

	private int alesPack;
	private bool bolCumpara;

	public const string idArch = "YOUR_ACHIEVEMENT_ID";

	private void CumparaPachet(int i)
	{

		// Only one purchase can be pending, and taps during it are ignored; alesPack stores the
		// slot, not the pack index.
		if (!bolCumpara) {

			bolCumpara = true;
			Purchaser.BuyProductID (VarManager.packInApp [i+startPack]);

			alesPack = i;

		}
	}


	private void FinalBuyPack()
	{

		VarManager.scor += coinsPack[alesPack+startPack];
		VarManager.stars += starsPack[alesPack+startPack];

        string coins = "pack" + coinsPack[alesPack + startPack];

        try
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_coinsshop_inapp_completed", "spot" + alesPack, "package" + (alesPack + startPack));

        }
        catch
        {

        }

        UnityEngine.Analytics.Analytics.CustomEvent ("shop_coins_purchase_completed_pack" + (alesPack + startPack + 1));

        UnityEngine.Analytics.Analytics.Transaction(coins, costTransaction[alesPack + startPack], "USD", null, null);

		VarManager.inAppBol = true;

		// Packs 2 and above grant unlimited hearts, starting the clock now if it is not running,
		// and add time in minutes: pack 2 adds 30, pack 4 adds 12*60 = 720.
		if (alesPack + startPack > 1) {

			if (!VarManager.heartsUnlimited) {
				VarManager.heartsUnlimited = true;
				VarManager.heartsTime = true;
				VarManager.dateTimeStart = System.DateTime.Now;
				VarManager.unlimitedHour = 0;
			}

			if (alesPack + startPack == 2) {
				VarManager.unlimitedHour += 30;
			} else {
				VarManager.unlimitedHour += timePack[alesPack + startPack]*60;
			}

			//dezactivez butonul si pun infinit

			VarManager.heartsButton.transform.GetChild(1).GetComponent<Text>().enabled = false;

			VarManager.heartsButton.GetComponentInChildren<Text> ().text = "∞";

		}

		// These bonuses test the slot, not the pack: with startPack 2, slot 3 is pack 5.
		if (alesPack == 3) {
			VarManager.unlimitedHour += 24*30;
		}



		if (alesPack == 4) {
			VarManager.stars += 10;
		}

		VarManager.coinsButton.GetComponentInChildren<Text>().text = string.Empty + (int)VarManager.scor;

		VarManager.starsButton.GetComponentInChildren<Text>().text = string.Empty + VarManager.stars;


		// Each of the first two purchases moves the window up one pack; LoadDatePop runs after
		// every use of alesPack + startPack, so the new window shows.
		if (VarManager.inAppNumber < 2) {
			VarManager.inAppNumber++;
		}

		VarManager.nrIntrariJoc = 0;

		LoadDatePop ();

		SaveLoadManager.Save();


		//minijoc daca e al 6-lea pack

		if (alesPack == 5) {
			
			Debug.Log ("Porneste minijoc!!");

			// Buying from slot 5 closes the shop directly and spawns the minigame popup; Unity
			// defers the Destroy in ClosePopButton to the end of the frame, so the Instantiate
			// still runs.
			openMinigame = true;

			ClosePop ();

			vectPoz = new Vector3 (0f, 0f, 0f);
			Instantiate (popMinigame, vectPoz, popMinigame.rotation);
		}

	}

	private void enableButtons()
	{

		EnableDisableManager.enableButtons1();


	}

	private void disableButtons()
	{
		
		EnableDisableManager.disableButtons1();
		// After a failed level, the coins button is shown again even though the other buttons are
		// blocked.
		if (VarManager.bolFinalFail) {
			VarManager.coinsButton.GetComponent<Image>().enabled = true;
			VarManager.coinsButton.GetComponentInChildren<Text> ().enabled = true;
		}

	}

}
