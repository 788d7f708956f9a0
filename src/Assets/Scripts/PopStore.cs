/*
 * Shows a station-selection popup that lists food stations three at a time. Start finds the
 * current station from a level and Item.numberLevelsNext, then StartLoadPop scales and moves the
 * popup onto the camera. 1.5 s after that tween ends, Update calls ArataCerc to place a tutorial
 * arrow. LoadDatePop fills the three slots starting at nrStart, and the paging buttons shift
 * nrStart and refill them. Choosing a slot opens that station's popup from LobbyManager.popUp,
 * closing tweens the popup away and restores shared flags, and every button press saves.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31.Utils;

public class PopStore : MonoBehaviour {
	public Sprite[] butSprite;
	public Sprite[] statii;
	public Sprite[] fundalPack;
	public Transform[] bgPack;
	public Transform[] elementePop;
	public Button[] butPackPop;
	public Button[] butNext;
	public Text[] textNamePop;
	public Text[] textSPop;
	public Text[] textLevelPop;
	Transform pop;
	Canvas popCanvas;
	AbstractGoTween _tweenScale;
	float timpAnim=0.5f;
	Button[] but;
	Vector3 vectPoz;
	public Transform arrow;
	Transform arrowPrefab;
	bool startTimp;
	/// <summary>
	/// Delay in seconds between the end of the open tween and ArataCerc; it is never reset, so it
	/// fires once.
	/// </summary>
	float timeSta=1.5f;
	/// <summary>
	/// Station index shown in the first of the three slots; it starts at the current station.
	/// </summary>
	int nrStart;
	int nrElemPop;
	/// <summary>
	/// Gates the first station during the tutorial: false until ArataCerc places the arrow at step
	/// 14, true from the start outside the tutorial.
	/// </summary>
	static bool bolClick;
	string[] numeStatii;
	int level;


	// Use this for initialization
	void Start () {
		// Chooses the level used to find the station: with VarManager.level 7 and bolPop false,
		// level 8 is checked.
		if (VarManager.bolPop) {
			level = VarManager.level;
		} else {
			level = VarManager.level + 1;
		}

		// Picks the i where numberLevelsNext[i] <= level < numberLevelsNext[i+1]. For example,
		// thresholds 1, 10, 20 and level 12 give station 1. A level at or past the last threshold
		// matches nothing and leaves statieCurenta as it was.
		for (int i = 0; i < Item.numberLevelsNext.Count - 1; i++) {
			if (level >= Item.numberLevelsNext [i] && level <Item.numberLevelsNext[i+1]) {
				VarManager.statieCurenta = i;
			}
		}
		pop = gameObject.transform;
		popCanvas = gameObject.transform.parent.GetComponent<Canvas> ();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;
		arrowPrefab = arrow;
		// Starts shrunk and 20 units left of the camera so the open tween grows it and slides it
		// into view.
		gameObject.transform.localScale = new Vector3(0.1f,0.1f,0);
		pop.position = new Vector3 (VarManager.positionCamera.x - 20, pop.position.y, 0.0f);
		nrStart = VarManager.statieCurenta;
		nrElemPop = statii.Length;
		// Names are indexed the same way as the statii sprites and the numberLevelsNext
		// thresholds.
		numeStatii = new string[]{"BURGER","DONUTS","SANDWICH","BURGER&DONUTS","HOTDOG","PIZZA"};
		if (VarManager.bolTutorial) {
			bolClick = false;
		} else {
			bolClick = true;
		}
		StartLoadPop ();
	}

	void Update(){
		if (startTimp) {
			timeSta -= Time.deltaTime;
			if (timeSta < 0) {
				startTimp = false;
				ArataCerc ();

			}


		}

	}


	void ArataCerc(){
		but = pop.GetComponentsInChildren<Button> (true);
		for (int i = 0; i < but.Length; i++) {
			// Only the button named btPack1 at tutorial step 14 gets the arrow and unlocks clicks.
			if (but [i].name == "btPack1" && VarManager.bolTutorial == true && VarManager.pasTutorial == 14) {
				VarManager.bolScaleCerc = true;
				VarManager.scaleCerc = 0.02f;
				Instantiate (arrowPrefab, but [i].transform.position, arrowPrefab.rotation);
				bolClick = true;
				LobbyManager.bolShowArrow = false;
			}
		}
	}
	void StartLoadPop(){
		// Integer Random.Range excludes the upper bound, so the waiter type is 0, 1 or 2.
		int i = Random.Range (0, 3);
		VarManager.tipWaiter = i;
		VarManager.bolPopOther = true;
		popCanvas.enabled = true;
		LoadDatePop ();
		disableButtons ();

		// Grows to scale 0.8 and moves to the camera position over 0.5 s; bolAnimObjPop and the
		// arrow timer start only when this finishes.
		_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig().scale(0.8f,false).position (new Vector3 (VarManager.positionCamera.x, VarManager.positionCamera.y, 0.0f),false).setEaseType(GoEaseType.BackOut));
		_tweenScale.setOnCompleteHandler( c =>
			{
				VarManager.bolAnimObjPop = true;
				startTimp = true;
			});

	}

	void LoadDatePop(){
		if (VarManager.bolTutorial == false) {
			// Outside the tutorial, the previous arrow is hidden on the first page and the next
			// arrow once the last station is visible (nrStart + 3 >= count).
			if (nrStart == 0) {
				butNext [0].transform.GetComponent<Image> ().enabled = false;
				butNext [1].transform.GetComponent<Image> ().enabled = true;
			} else if (nrStart + 3 >= nrElemPop) {
				butNext [0].transform.GetComponent<Image> ().enabled = true;
				butNext [1].transform.GetComponent<Image> ().enabled = false;
			} else {
				butNext [0].transform.GetComponent<Image> ().enabled = true;
				butNext [1].transform.GetComponent<Image> ().enabled = true;
			}
		}
		// Slot k shows station nrStart + k. Slots past the station count have every image and text
		// disabled: with 6 stations and nrStart 4, the third slot is hidden.
		for (int i = nrStart; i < 3 + nrStart; i++) {
			if (i < nrElemPop) {
				switch (numeStatii [i]) {
				case "BURGER":
					butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [1];
					break;
				case "DONUTS":
					// A station shows sprite 1 (unlocked) when the level just before its threshold
					// has a positive levelsValue and its tutorial flag is cleared; burger always
					// shows sprite 1.
					if (VarManager.levelsValue [(int)Item.numberLevelsNext [1] - 1] > 0 && VarManager.bolTutorialDonuts == false) {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [1];
					} else {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [0];
					}
					break;
				case "SANDWICH":
					if (VarManager.levelsValue [(int)Item.numberLevelsNext [2] - 1] > 0 && VarManager.bolTutorialSandwich == false) {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [1];
					} else {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [0];
					}
					break;
				case "BURGER&DONUTS":
					if (VarManager.levelsValue [(int)Item.numberLevelsNext [3] - 1] > 0 && VarManager.bolTutorialBD == false) {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [1];
					} else {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [0];
					}
					break;
				case "HOTDOG":
					if (VarManager.levelsValue [(int)Item.numberLevelsNext [4] - 1] > 0 && VarManager.bolTutorialHD == false) {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [1];
					} else {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [0];
					}
					break;
				case "PIZZA":
					if (VarManager.levelsValue [(int)Item.numberLevelsNext [5] - 1] > 0 && VarManager.bolTutorialPizza == false) {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [1];
					} else {
						butPackPop [i - nrStart].GetComponent<Image> ().sprite = butSprite [0];
					}
					break;
				}
				butPackPop [i - nrStart].GetComponent<Image> ().SetNativeSize ();
				// Only the current station's slot gets the highlighted background.
				if (i == VarManager.statieCurenta) {
					bgPack [i - nrStart].GetComponent<Image> ().sprite = fundalPack [1];
				} else {
					bgPack [i - nrStart].GetComponent<Image> ().sprite = fundalPack [0];
				}
				bgPack [i - nrStart].GetComponent<Image> ().SetNativeSize ();
				elementePop [i - nrStart].GetComponent<Image> ().sprite = statii [i];
				textNamePop [i - nrStart].GetComponent<Text> ().text = numeStatii [i];
				// The label shows the level at which the station begins.
				textLevelPop [i - nrStart].GetComponent<Text> ().text = "LEVEL " + Item.numberLevelsNext [i];
				bgPack [i - nrStart].GetComponent<Image> ().enabled = true;
				elementePop [i - nrStart].GetComponent<Image> ().enabled = true;
				butPackPop [i - nrStart].GetComponent<Image> ().enabled = true;
				textNamePop [i - nrStart].GetComponent<Text> ().enabled = true;
				textSPop [i - nrStart].GetComponent<Text> ().enabled = true;
				textLevelPop [i - nrStart].GetComponent<Text> ().enabled = true;
			} else {
				bgPack [i - nrStart].GetComponent<Image> ().enabled = false;
				elementePop [i - nrStart].GetComponent<Image> ().enabled = false;
				butPackPop [i - nrStart].GetComponent<Image> ().enabled = false;
				textNamePop [i - nrStart].GetComponent<Text> ().enabled = false;
				textSPop [i - nrStart].GetComponent<Text> ().enabled = false;
				textLevelPop [i - nrStart].GetComponent<Text> ().enabled = false;
			}
		}

	}
	/// <summary>
	/// Index 0 closes the popup outside the tutorial, 1 to 3 select slots, and 4 and 5 page back
	/// and forward.
	/// </summary>
	public void triggerMenuBehaviorOther(int i){
		switch (i) {
		case 0:
			if (VarManager.bolTutorial == false) {
				_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig().scale(0.1f,false).setEaseType(GoEaseType.BackIn));
				_tweenScale.setOnCompleteHandler( c =>
					{
						pop.position = new Vector3 (VarManager.positionCamera.x - 20, pop.position.y, 0.0f);
						VarManager.bolPopOther = false;
						VarManager.bolAnimObjPop = false;
						enableButtons ();
						Destroy (popCanvas.transform.gameObject);

					});
			}
			break;
		case 1:
			UpgradeStation (nrStart);
			break;
		case 2:
			UpgradeStation (nrStart + 1);
			break;
		case 3:
			UpgradeStation (nrStart + 2);
			break;
		case 4:
			if (VarManager.bolTutorial == false) {
				if (nrStart > 0) {
					nrStart--;
				}
				// Stepping back always makes more stations available ahead, so the next arrow is
				// shown before the refill.
				butNext [1].GetComponent<Image> ().enabled = true;
				LoadDatePop ();
			}
			break;
		case 5:
			if (VarManager.bolTutorial == false) {
				nrStart++;
				// After stepping forward, LoadDatePop hides the next arrow again if the last
				// station is now visible.
				butNext [0].GetComponent<Image> ().enabled = true;
				LoadDatePop ();
			}
			break;
		}
		// Progress is saved after every press, paging included.
		SaveLoadManager.Save ();
	}
		
	/// <summary>
	/// Receives a station index, not a slot. Each station after the first opens its own
	/// LobbyManager.popUp entry only when it passes the same unlock test LoadDatePop uses for the
	/// sprite.
	/// </summary>
	void UpgradeStation(int s){
		switch (s) {
		case 0:
			// The first station opens freely outside the tutorial. At tutorial step 14 it needs
			// bolClick, and the arrow and this popup are removed before the station popup opens.
			if (VarManager.bolTutorial == false || VarManager.pasTutorial == 14) {
				if (bolClick == true) {
					if (VarManager.pasTutorial == 14) {
						Destroy (VarManager.arrowObjInst.gameObject);
						VarManager.bolTutorialPop = false;
						LobbyManager.bolShowArrow = true;
						VarManager.bolPopOther = false;
						VarManager.bolAnimObjPop = false;
						Destroy (popCanvas.transform.gameObject);
					}
					vectPoz = new Vector3 (0.0f, 0.0f, 0.0f);
					Instantiate (LobbyManager.popUp [5], vectPoz, LobbyManager.popUp [5].rotation);
				}
			}
			break;
		case 1:
			if (VarManager.levelsValue [(int)Item.numberLevelsNext [1] - 1] > 0 &&VarManager.bolTutorialDonuts == false) {
				vectPoz = new Vector3 (0.0f, 0.0f, 0.0f);
				Instantiate (LobbyManager.popUp [10], vectPoz, LobbyManager.popUp [10].rotation);
			}
			break;
		case 2:
			if (VarManager.levelsValue [(int)Item.numberLevelsNext [2] - 1] > 0 && VarManager.bolTutorialSandwich == false) {
				vectPoz = new Vector3 (0.0f, 0.0f, 0.0f);
				Instantiate (LobbyManager.popUp [18], vectPoz, LobbyManager.popUp [18].rotation);
			}
			break;
		case 3:
			if (VarManager.levelsValue [(int)Item.numberLevelsNext [3] - 1] > 0 && VarManager.bolTutorialBD == false) {
				vectPoz = new Vector3 (0.0f, 0.0f, 0.0f);
				Instantiate (LobbyManager.popUp [19], vectPoz, LobbyManager.popUp [19].rotation);
			}
			break;
		case 4:
			if (VarManager.levelsValue [(int)Item.numberLevelsNext [4] - 1] > 0 && VarManager.bolTutorialHD == false) {
				vectPoz = new Vector3 (0.0f, 0.0f, 0.0f);
				Instantiate (LobbyManager.popUp [21], vectPoz, LobbyManager.popUp [21].rotation);
			}
			break;
		case 5:
			if (VarManager.levelsValue [(int)Item.numberLevelsNext [5] - 1] > 0 && VarManager.bolTutorialPizza == false) {
				vectPoz = new Vector3 (0.0f, 0.0f, 0.0f);
				Instantiate (LobbyManager.popUp [24], vectPoz, LobbyManager.popUp [24].rotation);
			}
			break;
		}
	}

	void enableButtons(){
		EnableDisableManager.enableButtons1 ();
	}

	void disableButtons(){
		EnableDisableManager.disableButtons1 ();
	}
}
