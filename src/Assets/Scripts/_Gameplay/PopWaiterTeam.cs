/*
 * Runs the waiter team upgrade popup: it shows the chosen waiter, prices three upgrades, spends
 * stars on them and guides tutorial steps 8 and 9. Start copies inspector references into static
 * fields so the static StartLoadPop, SetValuePop and ShowArrow can run without an instance. A
 * purchase raises a level in VarManager, plays an effect and sets animBol. That blocks input until
 * Update's timer ends and SetValuePop reprices. Closing destroys the canvas, then either advances
 * the tutorial or calls PopPlayManager.VerifyStars.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.ZestKit;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class PopWaiterTeam: MonoBehaviour {
	public int tipPop;

	public Button[] packBt;
	public Sprite[] waiter;
	public Image imgWaiter;
	public Text numeWaiter;
	public Text[] textPop;
	public Button close;

	public Transform effect;

	private static Button[] pack;
	private static Sprite[] waiterSprite;
	private static Image waiterImg;
	private static Text waiterNume;
	private static Text[] txtAll;
	private static Transform pop;
	private static Canvas popCanvas;
	private static AbstractGoTween _tweenScale;
	private static float[] cost;
	private static string[] nameW = null;
	private static int clientUpgrade;
	private static Transform animEffect;
	private static float timpAnim;
	private static bool animBol=false;
	private static Vector3 vectAnim;
	private static Button closeBtn;
	public Transform arrow;
	private static Transform arrowPrefab;
	private string[] tipOspatar;
	public static bool bolClick;

	void Start () {
		pop = transform;
		popCanvas = transform.parent.GetComponent<Canvas> ();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;

		waiterImg = imgWaiter;
		waiterNume = numeWaiter;

		animEffect = effect;
		closeBtn = close;
		// During the tutorial bolClick starts false; SetValuePop sets it at step 9 so the close
		// button works.
		if (VarManager.bolTutorial) {
			bolClick = false;
		} else {
			bolClick = true;
		}

		arrowPrefab = arrow;

		// Both arrays are indexed by the waiter number clientUpgrade: tipOspatar names the
		// analytics parameter and nameW the shown name.
		tipOspatar = new string[]{ "female_redhead", "female_blonde", "male_barney" };
		nameW = new string[]{ "AVA", "ABIGAIL", "BARNEY" };

		pack = new Button[3];
		waiterSprite = new Sprite[3];
		txtAll = new Text[textPop.Length];

		// pack and waiterSprite hold three entries, so packBt may have at most three buttons and
		// waiter needs at least as many sprites.
		for (int i = 0; i < packBt.Length; i++) {
			pack[i] = packBt [i];
			waiterSprite [i] = waiter [i];
		}

		for (int i = 0; i < textPop.Length; i++) {
			txtAll [i] = textPop [i];
		}

		transform.localScale = new Vector3 (0.1f, 0.1f, 0);
		StartLoadPop ();
	}

	public static void StartLoadPop(){
		animBol = false;
		clientUpgrade = PopOtherTip.clientTeam;
		waiterImg.GetComponent<Image> ().sprite = waiterSprite [clientUpgrade];
		waiterImg.GetComponent<Image> ().SetNativeSize ();
		waiterNume.text = nameW [clientUpgrade];
		
		popCanvas.enabled = true;
		// The panel starts 20 units left of the camera; the tween slides it onto the camera
		// position while growing to 0.8.
		pop.position = new Vector3(VarManager.positionCamera.x - 20,pop.position.y,0);

		SetValuePop ();

		_tweenScale = Go.to (pop, 0.5f, 
			new GoTweenConfig().scale(0.8f,false).position(new Vector3(VarManager.positionCamera.x,VarManager.positionCamera.y,0),false).setEaseType(GoEaseType.BackOut));
		_tweenScale.setOnCompleteHandler ((c) => {			
			VarManager.bolAnimObjPopOther=true;
			if(VarManager.pasTutorial == 8){
				Vector3 posObj = new Vector3(0,0,0);
				Instantiate (LobbyManager.popUp[9],posObj,LobbyManager.popUp[9].rotation);
			}
			try{
				FirebaseAnalytics.LogEvent (
					"pop_teamupgrades_open"
				);
			}catch{

			}
		});
	}

	public static void ShowArrow(){
		VarManager.bolScaleCerc = true;
		VarManager.scaleCerc = 0.02f;
		Instantiate (arrowPrefab, pack [1].transform.position, arrowPrefab.rotation); 
		LobbyManager.bolShowArrow = false;
	}

	private static void SetValuePop(){
		// Each base price is multiplied by 1.2 once per level above 1, then rounded up: speed
		// level 4 gives 1.728 → 2, coins level 3 gives 2.88 → 3. A level of 1 or below keeps the
		// base price.
		cost = new float[]{ 1, 2, 1};
		if (VarManager.levelVitezaClienti [clientUpgrade] > 1) {
			for (int i = 0; i < (VarManager.levelVitezaClienti [clientUpgrade]) - 1; i++) {
				cost [0] *= 1.2f;
			}
		}
		if (VarManager.levelCoinsClienti [clientUpgrade] > 1) {
			for (int i = 0; i < (VarManager.levelCoinsClienti [clientUpgrade]) - 1; i++) {
				cost [1] *= 1.2f;
			}
		}
		if (VarManager.levelTimpAsteptareClienti [clientUpgrade] > 1) {
			for (int i = 0; i < (VarManager.levelTimpAsteptareClienti [clientUpgrade]) - 1; i++) {
				cost [2] *= 1.2f;
			}
		}

		for (int i = 0; i < pack.Length; i++) {
			cost [i] = Mathf.Ceil (cost [i]);
			pack [i].GetComponentInChildren<Text> ().text = string.Empty + cost [i];
		}

		// Speed shows 10% plus 2% per level above 1 (level 4 → 16%), coins equal the level, and
		// wait time is half the level in seconds (level 3 → +1.5 SECONDS).
		txtAll [0].text = string.Empty + (10 + (VarManager.levelVitezaClienti [clientUpgrade] - 1) * 2) + "%";
		txtAll [1].text = "+" + VarManager.levelCoinsClienti [clientUpgrade] + " COINS";
		txtAll [2].text = "+" + (0.5 * VarManager.levelTimpAsteptareClienti [clientUpgrade]) + " SECONDS";

		// At step 9 the arrow moves to the close button and bolClick lets case 0 close the panel
		// during the tutorial.
		if (VarManager.pasTutorial == 9) {
			Instantiate (arrowPrefab, closeBtn.transform.position, arrowPrefab.rotation); 
			LobbyManager.bolShowArrow = false;
			bolClick = true;
		}
	}

	public void triggerMenuBehaviorOther(int i){
		// While animBol is set an effect is playing and cost is stale, so every click, close
		// included, is ignored until Update reprices.
		if (!animBol) {
			switch (i) {
			case 0:
				if (!VarManager.bolTutorial || (VarManager.pasTutorial == 9 && bolClick==true)) {
					// Clearing bolClick makes the step 9 close run once; the tutorial arrow is
					// removed before the shrink starts.
					if (VarManager.pasTutorial == 9) {
						bolClick = false;
						Destroy (VarManager.arrowObjInst.gameObject);
						VarManager.bolTutorialPop = false;
					}
					_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig ().scale (0.1f, false).setEaseType (GoEaseType.BackIn));
					_tweenScale.setOnCompleteHandler ((c) => {
						VarManager.bolAnimObjPopOther = false;
						Destroy (popCanvas.transform.gameObject);

						// After the canvas is destroyed, step 9 advances the tutorial and shows
						// the next arrow; otherwise VarManager.bolPop sends control to
						// PopPlayManager.VerifyStars.
						if (VarManager.pasTutorial == 9) {
							LobbyManager.bolShowArrow = true;
							VarManager.pasTutorial++;
							LobbyManager.ShowArrowTutorial (1);
							LobbyManager.clickLevel = true;
						} else if (VarManager.bolPop) {
							PopPlayManager.VerifyStars ();
						}
					});
				}

				try{
					FirebaseAnalytics.LogEvent (
						"pop_teamupgrades_close"
					);
				}catch{

				}
				break;
			case 1:
				if (!VarManager.bolTutorial) {
					// Speed, coins and wait-time purchases place their effect left of, at and
					// right of the camera; each sets a one-second animBol lock.
					if (VarManager.stars >= (int)cost [0]) {
						UnityEngine.Analytics.Analytics.CustomEvent ("stars_waitersupgrades" + cost [0]);
						VarManager.stars -= (int)cost [0];
						VarManager.levelVitezaClienti [clientUpgrade]++;
						vectAnim = new Vector3 (Camera.main.transform.position.x - 2f, Camera.main.transform.position.y, 0);
						Instantiate (animEffect, vectAnim, animEffect.rotation);
						timpAnim = 1;
						animBol = true;

						try{
							FirebaseAnalytics.LogEvent (
								"pop_teamupgrades_stars_used",
								tipOspatar[clientUpgrade],
								cost[0]
							);
						}catch{

						}
					} else {
						openPopNoStars ();
					}
				}
				break;
			case 2:
				if (!VarManager.bolTutorial || VarManager.pasTutorial == 8) {
					if (bolClick == true) {
						if (VarManager.stars >= (int)cost [1]) {
							UnityEngine.Analytics.Analytics.CustomEvent ("stars_waitersupgrades" + cost [1]);
							VarManager.stars -= (int)cost [1];
							VarManager.levelCoinsClienti [clientUpgrade]++;

							// At station 1 the first coins upgrade clears the one-shot
							// valueAdvice[11], calls VerifyAdvice and saves at once.
							if (VarManager.valueAdvice [11] && VarManager.statieCurenta == 1) {
								VarManager.valueAdvice [11] = false;
								VerificaAdvice.VerifyAdvice (VarManager.level, 1, 6);
								SaveLoadManager.Save ();
							}

							vectAnim = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
							Instantiate (animEffect, vectAnim, animEffect.rotation);
							timpAnim = 1;
							animBol = true;

							// Step 8 removes its text and arrow, moves to step 9 and stretches the
							// lock to 2 seconds, after which SetValuePop places the close arrow.
							if (VarManager.pasTutorial == 8) {
								bolClick = false;
								Destroy (VarManager.popTexteObj.gameObject);
								Destroy (VarManager.arrowObjInst.gameObject);
								VarManager.bolTutorialPop = false;
								LobbyManager.bolShowArrow = true;
								VarManager.pasTutorial++;
								timpAnim = 2;
							}

							try{
								FirebaseAnalytics.LogEvent (
									"pop_teamupgrades_stars_used",
									tipOspatar[clientUpgrade],
									cost[1]
								);
							}catch{

							}
						} else {
							openPopNoStars ();
						}
					}
				}
				break;
			case 3:
				if (!VarManager.bolTutorial) {
					if (VarManager.stars >= (int)cost [2]) {
						UnityEngine.Analytics.Analytics.CustomEvent ("stars_waitersupgrades" + cost [2]);

						VarManager.stars -= (int)cost [2];
						VarManager.levelTimpAsteptareClienti [clientUpgrade]++;
						vectAnim = new Vector3 (Camera.main.transform.position.x + 2f, Camera.main.transform.position.y, 0);
						Instantiate (animEffect, vectAnim, animEffect.rotation);
						timpAnim = 1;
						animBol = true;

						try{
							FirebaseAnalytics.LogEvent (
								"pop_teamupgrades_stars_used",
								tipOspatar[clientUpgrade],
								cost[2]
							);
						}catch{

						}
					} else {
						openPopNoStars ();
					}
				}
				break;
			}
			// Runs after every handled click, including close and refused purchases: it refreshes
			// the stars label and saves, and outside the tutorial it calls
			// PopOtherTip.LoadDatePop(3).
			VarManager.starsButton.GetComponentInChildren<Text> ().text = string.Empty + VarManager.stars;
			SaveLoadManager.Save ();
			if (!VarManager.bolTutorial) {
				PopOtherTip.LoadDatePop (3);
			}
		}
	}

	private static void openPopNoStars(){
		Vector3 posObj = new Vector3(0,0,0);
		Instantiate (LobbyManager.popUp[14],posObj,LobbyManager.popUp[14].rotation);
	}

	void Update () {
		if (animBol) {
			timpAnim -= Time.deltaTime;
			// When the effect time runs out, input is released and SetValuePop shows the new
			// prices and labels.
			if (timpAnim < 0) {
				animBol = false;
				SetValuePop ();
			}
		}
	}
}
