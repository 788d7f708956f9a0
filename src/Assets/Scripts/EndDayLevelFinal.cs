/*
 * Runs the end-of-level popup: it credits the level's earnings, animates them, and offers one
 * in-app pack. Start copies inspector references into static fields, fills eight parallel pack
 * tables, picks the offered pack and labels it, then calls StartLoadPop to save the earnings and
 * slide the popup in. Update counts the earnings label up, then launches three coin sprites toward
 * locCoin, after which the coins button pulses and shows the new total. Button presses reach
 * triggerMenuBehavior, and a purchase is completed later when Update sees Purchaser's finish
 * flags. The static members only work after Start has set pop, popCanvas and txt1.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class EndDayLevelFinal : MonoBehaviour {

	public Text txtCoins;
	public Transform packBtn;
	public Transform coinsPrefab;
	public Sprite[] pack;
	public Transform coinsObj, locCoin, popMinigame;

	/// <summary>
	/// Countdown in seconds before the next coin sprite launches; it starts at 1, and animEffectFct
	/// sets it to 0.1 after each launch.
	/// </summary>
	private static float timeAnim=1;
	private static Transform coinsObjGame, loc2;
	private static Transform pop;
	private static Canvas popCanvas;
	private static Vector3 originalPos;
	private static AbstractGoTween _tweenScale;
	private static Text txt1;
	private static Sprite[] packSprite;
	private static Transform btPack;
	private static Transform coins;
	private static bool animEffectBol=false;
	/// <summary>
	/// Index of the next coin sprite to launch, 0 to 2; StartLoadPop resets it.
	/// </summary>
	private static int nrAnim=0;
	private static Vector3 vectAnim;
	public static Vector3 vectTween;
	private static GameObject _audioS;
	public static bool animTextBol;
	/// <summary>
	/// Value currently shown while the earnings label counts up; StartLoadPop resets it to 0.
	/// </summary>
	public static int scorCreste=0;
	/// <summary>
	/// Counts finished coin tweens separately from nrAnim, so completion handlers act on coins in
	/// the order they finish.
	/// </summary>
	private static int _nrTween;
	private static AbstractGoTween _tween;
	private static AbstractGoTween[] _tweenCoins;
	/// <summary>
	/// Parallel tables, all indexed by startPack.
	/// </summary>
	private int[] coinsPack;
	private int[] starsPack;
	private int[] timePack;
	private float[] costPack;
	private decimal[] costTransaction;
	private int startPack;
	/// <summary>
	/// bolCumpara stays true while a purchase is pending; it blocks repeat buy presses and makes
	/// Update poll Purchaser.
	/// </summary>
	private bool openMinigame=false, bolCumpara=false;
	private int alesPack;

	// Use this for initialization
	void Start () {
		_audioS = GameObject.FindGameObjectWithTag ("Audio");

		pop = transform;
		popCanvas=transform.parent.GetComponent<Canvas>();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;
		txt1 = txtCoins;
		coins = coinsPrefab;
		coinsObjGame = coinsObj;
		loc2 = locCoin;

		openMinigame = false;
		bolCumpara=false;

		// Entries 0-2 of timePack are minutes and entries 3 and up are hours; the label code and
		// FinalBuyPack both depend on this split.
		coinsPack=new int[8];
		coinsPack[0]=400;
		coinsPack[1]=1700;
		coinsPack[2]=3500;
		coinsPack[3]=9000;
		coinsPack[4]=19000;
		coinsPack[5]=27000;
		coinsPack[6]=43000;
		coinsPack[7]=55000;
		starsPack=new int[8];
		starsPack[0]=0;
		starsPack[1]=1;
		starsPack[2]=3;
		starsPack[3]=10;
		starsPack[4]=21;
		starsPack[5]=35;
		starsPack[6]=55;
		starsPack[7]=80;
		timePack=new int[8];
		timePack[0]=0;
		timePack[1]=10;
		timePack[2]=30;
		timePack[3]=1;
		timePack[4]=12;
		timePack[5]=24;
		timePack[6]=35;
		timePack[7]=48;
		costPack=new float[8];
		costPack[0]=1.69f;
		costPack[1]=7.99f;
		costPack[2]=14.99f;
		costPack[3]=34.99f;
		costPack[4]=65.99f;
		costPack[5]=89.99f;
		costPack[6]=134.99f;
		costPack[7]=164.99f;
		costTransaction = new decimal[8];
		costTransaction[0]=1.69m;
		costTransaction[1]=7.99m;
		costTransaction[2]=14.99m;
		costTransaction[3]=34.99m;
		costTransaction[4]=65.99m;
		costTransaction[5]=89.99m;
		costTransaction[6]=134.99m;
		costTransaction[7]=164.99m;
		_tweenCoins = new AbstractGoTween[3];

		btPack = packBtn;
		packSprite = new Sprite[pack.Length];
		for (int i = 0; i < pack.Length; i++)
			packSprite[i] = pack [i];

		// Earnings are rounded to two decimals here, and later code truncates them to int.
		VarManager.goalLevel = (float)Math.Round(VarManager.goalLevel, 2);
		VarManager.earnLevel = (float)Math.Round(VarManager.earnLevel, 2);
		//deal x luni
		startPack=VarManager.inAppNumber+((Item.nrSpot)-1);

		// startPack is inAppNumber + nrSpot - 1. For example, inAppNumber 1 and nrSpot 2 give 2:
		// 3500 coins, 3 stars, "30 MIN". It must fall in 0-7 to index the tables.
		btPack.GetChild (3).GetComponent<Text>().text =  "x "+coinsPack[startPack];
		btPack.GetChild (4).GetComponent<Text>().text = "x "+starsPack[startPack];
		if (startPack < 3)
			btPack.GetChild (5).GetComponent<Text> ().text = "" + timePack[startPack] + " MIN";
		else if (startPack == 3)
			btPack.GetChild (5).GetComponent<Text> ().text = "" + timePack[startPack] + " HOUR";
		else
			btPack.GetChild (5).GetComponent<Text> ().text = "" + timePack[startPack] + " HOURS";
		btPack.GetChild (6).GetComponentInChildren<Text>().text = VarManager.pricePackInApp [startPack];

		originalPos = new Vector3 (transform.position.x, transform.position.y, 0);
		// The popup starts at scale 0.1 so the StartLoadPop tween grows it to 0.8.
		transform.localScale = new Vector3 (0.1f, 0.1f, 0);

		StartLoadPop ();
	}
	
	// Update is called once per frame
	void Update () {
		// The label rises by one per frame, so an earnLevel of 120 takes 120 frames. The coin
		// effect only follows when earnings are above zero.
		if (animTextBol) {
			if (scorCreste < (int)VarManager.earnLevel) {
				scorCreste++;
				txt1.text = "" + scorCreste;
			} else {
				animTextBol = false;
				if ((int)VarManager.earnLevel > 0)
					animEffectBol = true;
			}
		} else if (animEffectBol) {
			timeAnim -= Time.deltaTime;
			if (timeAnim < 0) {
				animEffectFct ();
				nrAnim++;
			}
		}

		// Purchaser reports asynchronously, so the result is polled each frame until finalCumpara
		// is set.
		if (bolCumpara) {
			if (Purchaser.finalCumpara) {
				bolCumpara=false;
				if (Purchaser.succesBol) {
					FinalBuyPack ();
				} else {
					Debug.Log ("Nu poate sa cumpere!!!");
				}
			}
		}
	}

	/// <summary>
	/// Each call shows coin nrAnim and tweens it to loc2 at scale 20 over 0.3 s. When that tween
	/// finishes, the handler hides the coin and snaps it back at scale 100. The handlers read the
	/// static _nrTween and vectAnim when they fire, not when they were scheduled. After the third
	/// coin finishes, the handler calls ScaleUpElemUI.
	/// </summary>
	private static void animEffectFct(){
		vectAnim = popCanvas.transform.position;
		switch (nrAnim) {
		case 0://0-0.5
		case 1://0.51-1
		case 2://1.01-1.5
			timeAnim=0.1f;
			if (nrAnim == 0) {
				_nrTween = 0;
				vectAnim = coinsObjGame.GetChild (0).transform.position;
			}
			vectTween = new Vector3 (Camera.main.transform.position.x+2.5f, Camera.main.transform.position.y+2.1f, 0);
			coinsObjGame.GetChild (nrAnim).GetComponent<SpriteRenderer> ().enabled = true;
			_tweenCoins [nrAnim] = Go.to (coinsObjGame.GetChild (nrAnim).transform, 0.3f, new GoTweenConfig ().scale (20).position (loc2.position));
			_tweenCoins [nrAnim].setOnCompleteHandler ((c) => {
				coinsObjGame.GetChild (_nrTween).transform.GetComponent<SpriteRenderer> ().enabled = false;
				_tweenCoins [_nrTween] = Go.to (coinsObjGame.GetChild (_nrTween).transform, 0.01f, new GoTweenConfig ().scale (100).position (vectAnim));
				_nrTween++;
				if (_nrTween == 3) {
					ScaleUpElemUI ();
				}
			});
			// Launching the third coin ends the effect, so Update stops calling this method.
			if (nrAnim == 2)
				animEffectBol=false;
			break;
		}
	}

	/// <summary>
	/// Pulses the coins button from 0.8 to 0.7, then writes the score. StartLoadPop has already
	/// added the earnings to that score.
	/// </summary>
	private static void ScaleUpElemUI(){
		for (int i = 0; i < 3; i++)
			coinsObjGame.GetChild (i).transform.GetComponent<SpriteRenderer> ().enabled = false;
		_tween = Go.to (VarManager.coinsButton.transform, 0.1f, new GoTweenConfig ().scale (0.8f));
		_tween.setOnCompleteHandler ((c) => {
			ScaleDownElemUI();
		});
	}
	private static void ScaleDownElemUI(){
		_tween = Go.to (VarManager.coinsButton.transform, 0.1f, new GoTweenConfig ().scale (0.7f));
		_tween.setOnCompleteHandler ((c) => {
			VarManager.coinsButton.GetComponentInChildren<Text>().text = "" + (int)VarManager.scor;
		});
	}

	/// <summary>
	/// Earnings are added to scor and saved before any animation runs, so they persist even if the
	/// popup is closed early. The popup starts 20 units left of the camera and tweens to the
	/// origin.
	/// </summary>
	public static void StartLoadPop(){
		disableButtons ();
		VarManager.bolPopOther = true;
		VarManager.bolFinal = false;
		VarManager.bolFinalEx = true;
		nrAnim = 0;
		scorCreste = 0;
		txt1.text = "0";
		VarManager.coinsButton.GetComponent<Image> ().enabled = true;
		VarManager.coinsButton.GetComponentInChildren<UnityEngine.UI.Text> ().enabled = true;

		VarManager.scor += (int)VarManager.earnLevel;
		if(VarManager.bolRate)
			VarManager.intrariRate++;
		SaveLoadManager.Save ();

		popCanvas.enabled = true;
		pop.position = new Vector3 (VarManager.positionCamera.x-20, pop.position.y, 0);
		_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig ().scale (0.8f).position (new Vector3 (0, 0, 0)).setEaseType (GoEaseType.BackOut));
		_tweenScale.setOnCompleteHandler ((c) =>
		{
			VarManager.bolAnimObj=true;
		});
	}

	/// <summary>
	/// Ignored while coins are flying. Values 0 and 1 close the popup, 2 starts a purchase, and any
	/// other value does nothing.
	/// </summary>
	public void triggerMenuBehavior(int i){
		if(!animEffectBol) {
			switch (i) {
			case 0:
			case 1:
				_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig ().scale (0.1f).setEaseType (GoEaseType.CubicIn));
				_tweenScale.setOnCompleteHandler ((c) => {
					popCanvas.enabled = false;
					VarManager.bolPopOther = false;
					VarManager.bolFinalEx = false;
					VarManager.bolAnimObj=false;
					LobbyManager.SetLevels();
					enableButtons ();
					LobbyManager.ShowInterstitial();
					// The popup destroys itself only after the shrink tween finishes and the
					// shared flags are cleared.
					Destroy (popCanvas.transform.gameObject);
				});
				break;
			case 2:
				CumparaPachetDeal();
				break;
			}
		}
	}

	/// <summary>
	/// Grants the pack's coins and stars and reports the price in USD. Pack 0 adds no unlimited
	/// hearts. Other packs start the unlimited timer at 0 if it is not already running, then add
	/// minutes: pack 2 adds 30, pack 4 adds 12*60 = 720.
	/// </summary>
	private void FinalBuyPack(){
		VarManager.scor+=coinsPack [startPack];
		VarManager.stars += starsPack [startPack];

		string packName = "pack"+coinsPack[startPack];
		Analytics.Transaction (packName, costTransaction [startPack], "USD", null, null);

		if (startPack > 0) {
			if (!VarManager.heartsUnlimited) {
				VarManager.heartsUnlimited = true;
				VarManager.heartsTime = true;
				VarManager.dateTimeStart = System.DateTime.Now;
				VarManager.unlimitedHour = 0;
			}
			if (startPack < 3)
				VarManager.unlimitedHour += timePack [startPack];
			else
				VarManager.unlimitedHour += timePack [startPack]*60;
			VarManager.heartsButton.transform.GetChild (1).GetComponent< Text> ().enabled =false;
			VarManager.heartsButton.GetComponentInChildren<UnityEngine.UI.Text> ().text = "∞";
		}
		VarManager.coinsButton.GetComponentInChildren<UnityEngine.UI.Text> ().text = "" + (int)VarManager.scor;
		VarManager.starsButton.GetComponentInChildren<UnityEngine.UI.Text> ().text = "" + VarManager.stars;
		Debug.Log ("Porneste minijoc!!");
		openMinigame=true;
		Vector3 position = new Vector3 (0.0f, 0.0f, 0);
		Transform popUp = Instantiate (popMinigame, position, popMinigame.rotation);
		// Capped at 2, so the next offer's startPack shifts up by at most two.
		if (VarManager.inAppNumber < 2)		//numaram pretul pachetului la urmatoarea luna
			VarManager.inAppNumber += 1;
		VarManager.inAppBol = true;
		SaveLoadManager.Save ();
	}
		
	/// <summary>
	/// Only one purchase request is sent until Update sees it finish.
	/// </summary>
	private void CumparaPachetDeal(){
		if (!bolCumpara) {
			bolCumpara = true;
			alesPack = 1;
			Purchaser.BuyProductID (VarManager.packInApp [startPack]);
		}
	}

	private static void enableButtons(){
		EnableDisableManager.enableButtons2();
	}

	private static void disableButtons(){
		EnableDisableManager.disableButtons3();
	}
}
