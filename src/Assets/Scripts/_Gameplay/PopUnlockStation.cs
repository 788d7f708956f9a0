/*
 * Shows a station-unlock popup. It grows the panel in with a tween, types a congratulation message
 * one character at a time, fires eight fireworks bursts and reports an achievement. When its
 * button is pressed it sets the next level and opens the play popup. VarManager.statieCurenta
 * selects the sprite, message, achievement ID and analytics name, so it must be 0 to 4 to fit the
 * five-entry arrays. The fireworks countdown starts with the first Update, while typing waits for
 * the opening tween to finish.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.ZestKit;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class PopUnlockStation : MonoBehaviour {
	public Transform[] pers;

	public Button butOpen;
	public Text txt;

	public Transform[] fire;

	public Sprite[] imgtruck;
	public Transform iconPop;

	private Transform pop;
	private Canvas popCanvas;
	private AbstractGoTween _tweenScale;

	private string[] texte;
	public bool animText;
	private int litera;
	private int lungimeText;
	private float procent;
	private int persAles;

	private int nrAnim;
	private Vector3 vectAnim;
	private float timeAnim=1;
	private bool animFireBol = true;
	private string[] numeRestaurant;

	void Start () {
		nrAnim = 0;
		pop = transform;
		popCanvas = transform.parent.GetComponent<Canvas> ();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;
		// Start small so the tween in StartLoadPop grows the panel from 0.1 to full size.
		transform.localScale = new Vector3 (0.1f, 0.1f, 0);

		iconPop.GetComponent<Image> ().sprite = imgtruck [VarManager.statieCurenta];

		texte = new string[]{ "Congratulations Chef! It seems we had a perfect team, together we managed to unlock the " +
			"donuts food truck.\nLet's make the donuts lovers happy too!" , 
			"Congratulations Chef! It seems we had a perfect team, together we managed to unlock the " +
			"sandwich food truck.\nLet's make the sandwich lovers happy too!",
			"Congratulations Chef! It seems we had a perfect team, together we managed to unlock the " +
			"burger&donuts food truck.\nLet's make the burger and donuts lovers happy too!",
			"Congratulations Chef! It seems we had a perfect team, together we managed to unlock the " +
			"hotdog food truck.\nLet's make the hotdog lovers happy too!",
			"Congratulations Chef! It seems we had a perfect team, together we managed to unlock the " +
			"pizza food truck.\nLet's make the pizza lovers happy too!"};

		numeRestaurant= new string[]{ "donuts" , 
			"croissant",
			"burgeranddonuts",
			"hotdog",
			"pizza"};


		for (int i = 0; i < pers.Length; i++) {
			pers [i].GetComponent<Image> ().enabled = false;
		}
			
		SetText ();
		StartLoadPop ();
	}
	private void SetText(){
		procent = 0;
		litera = 0;
		for (int i = 0; i < pers.Length; i++) {
			pers [i].transform.localScale = new Vector3 (0, 0, 0);
			pers [i].GetComponent<Image> ().enabled = false;
		}
		// The integer Random.Range excludes its upper bound, so exactly one pers image, index 0 to
		// Length - 1, is shown and all others stay hidden.
		persAles = Random.Range (0, pers.Length);
		pers [persAles].GetComponent<Image> ().enabled = true;

		txt.text = string.Empty;
		lungimeText = texte [VarManager.statieCurenta].Length;
		butOpen.GetComponent<Image> ().enabled = false;
		butOpen.transform.localScale = new Vector3 (0, 0, 0);
	}

	void Update () {
		if (animText) {
			procent += 0.5f;
			// Adding 0.5 is exact in binary floating point, so the sum hits whole numbers on every
			// second frame: 0.5, 1.0, 1.5, 2.0 adds characters 0 and 1 at 1.0 and 2.0.
			if (procent == (int)procent) {
				if (litera < lungimeText) {
					txt.text += texte [VarManager.statieCurenta] [litera];
					litera++;
				} else {
					animText = false;
				}
			}
		}

		if (animFireBol) {
			timeAnim -= Time.deltaTime;
			// Eight bursts (nrAnim 1 to 8) fire 0.3 seconds apart after the first one-second wait;
			// on the next expiry the countdown stops, the open button's image appears and
			// VarManager.bolAnimScale is set.
			if (timeAnim < 0) {
				if (nrAnim < 8) {
					nrAnim++;
					timeAnim = 0.3f;
					animFireworksFct ();
				} else {
					animFireBol = false;
					butOpen.GetComponent<Image> ().enabled = true;
					VarManager.bolAnimScale = true;
				}
			}
		}
	}

	private void animFireworksFct(){
		if (VarManager.bolSound) {
		}
		// Cases are paired so bursts alternate around the camera: 1 and 6 upper left, 2 and 5
		// lower right, 3 and 8 lower left, 4 and 7 upper right.
		switch (nrAnim) {
		case 1:
		case 6:
			vectAnim = new Vector3 (Camera.main.transform.position.x - 5f, Camera.main.transform.position.y + 1, 0);
			break;
		case 2:
		case 5:
			vectAnim = new Vector3 (Camera.main.transform.position.x + 5f, Camera.main.transform.position.y - 1, 0);
			break;
		case 3:
		case 8:
			vectAnim = new Vector3 (Camera.main.transform.position.x - 3, Camera.main.transform.position.y - 1, 0);
			break;
		case 4:
		case 7:
			vectAnim = new Vector3 (Camera.main.transform.position.x + 2, Camera.main.transform.position.y + 1, 0);
			break;
		}

		int randomFire = Random.Range (0, fire.Length);
		Instantiate (fire[randomFire], vectAnim, fire [randomFire].rotation);
	}

	private void StartLoadPop(){
		popCanvas.enabled = true;
		VarManager.bolPopOther = true;
		disableButtons ();
		// The 0.5 second BackOut grow runs first; typing and the achievement report start only in
		// its completion handler.
		this._tweenScale = Go.to (this.pop, 0.5f, new GoTweenConfig ().scale (1f, false).setEaseType (GoEaseType.BackOut));
		this._tweenScale.setOnCompleteHandler ((c) => {
			VarManager.bolAnimScale = true;
			animText = true;
			ReportAchievement ();
		});
	}

	void ReportAchievement(){
		string achievementID="";
		// Stations 0 to 4 map to five achievement IDs; a progress of 100.0 marks it complete, and
		// the callback only logs the result.
		switch (VarManager.statieCurenta) {
		case 0:
			achievementID = "ACHIEVEMENT_ID_STATION_1";
			break;
		case 1:
			achievementID = "ACHIEVEMENT_ID_STATION_2";
			break;
		case 2:
			achievementID = "ACHIEVEMENT_ID_STATION_3";
			break;
		case 3:
			achievementID = "ACHIEVEMENT_ID_STATION_4";
			break;
		case 4:
			achievementID = "ACHIEVEMENT_ID_STATION_5";
			break;
		}
		Social.ReportProgress (achievementID, 100.0, (bool success) => {
			Debug.Log ("ReportProgress: " + success);
		});
	}

	public void triggerMenuBehavior(){
		VarManager.bolPopOther = false;
		LobbyManager.bolPlayBtn = true;
		// The next level is read from Item.numberLevelsNext at the following station, so that
		// array needs an entry at statieCurenta + 1.
		VarManager.level = (int)Item.numberLevelsNext [VarManager.statieCurenta + 1];
		LoadLevel.LoadPopPlay ();
		// Unity defers Destroy to the end of the frame, so the analytics call below still runs;
		// the empty catch keeps a failing Firebase call from interrupting the button handler.
		Destroy (popCanvas.transform.gameObject);

		try{
			FirebaseAnalytics.LogEvent (
				FirebaseAnalytics.EventUnlockAchievement,
				new Parameter(
					FirebaseAnalytics.ParameterAchievementId, numeRestaurant [VarManager.statieCurenta]
				)
			);
		}catch{

		}
	}

	private void enableButtons(){
		EnableDisableManager.enableButtons1 ();
	}
	private void disableButtons(){
		EnableDisableManager.disableButtons2 ();
	}
}
