using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

// "Lobby" scene manager: the level map of the current island, the HUD (kept by MainManager), the pop-up prefabs
// (also used from the station scenes), the tutorial arrows, the interstitials and the daily bonus.
public class LobbyManager : MonoBehaviour {

	public Transform[] popUpAll;		// pop-up prefabs, see the indices used by the pop-ups
	public GameObject[] levels;			// the level nodes of the island (SpriteRenderer, LoadLevel), in order
	public Transform arrow;				// tutorial arrow prefab (AnimCercTutorial)
	public Transform[] fireworks;		// fireworks prefabs (AnimManager)
	public Transform popDailyBonus;		// daily bonus pop-up prefab (DailyBonusManager)
	public GameObject audioS;			// lobby sounds (PlaySounds)
	public Transform popAvionAll;		// plane canvas prefab (PopLoadMaps tipPop 0, the plane AnimNorAvion tipAnim 1)
	public Transform popUnlockStationAll;	// new food truck pop-up prefab (a Canvas, a child with PopUnlockStation)

	public static Transform[] popUp;
	public static GameObject[] levelsAll;
	public static GameObject[] levelsIn;
	public static List<LineRenderer> lineRenderer;
	public static GameObject _audioS;
	public static Transform popAvion, popUnlockStation;
	public static bool bolShowArrow, clickLevel, bolPlayBtn, bolSetLevels;
	public static bool initLine = true;
	public static int ordineJoystick = 1, ordineSemafor = 1, levelCurent = 1;

	static Transform arrowPrefab;
	static Transform[] fireworksAll;
	static int nrDeschiseAfisate;		// open levels drawn on the map; one more is drawn with DrawLine

	// a new Lobby: the kept HUD answers again (the plane to the islands map left it off); the pop-ups opened here
	// turn it off in their Start
	void Awake () {
		EnableDisableManager.enableButtons2();
	}

	void Start () {

		// The previous scene name, kept for the music check at the end of Start.
		string sceneIn = VarManager.sceneIntName;
		VarManager.sceneIntName = SceneManager.GetActiveScene().name;
		MainManager.bolLoad = false;

		popUp = popUpAll;
		levelsAll = levels;
		levelsIn = levels;
		_audioS = audioS;
		arrowPrefab = arrow;
		fireworksAll = fireworks;
		popAvion = popAvionAll;
		popUnlockStation = popUnlockStationAll;
		VarManager.popDaily = popDailyBonus;

		// Index 0 is the shop badge and index 1 the team badge. The array must exist before
		// VerifyPriceUpgrade and VerifyStars write to it.
		VarManager.bolAnimUpgrade = new bool[2];

		// the path lines of this scene register in their Start (DrawLineFull), before or after this one
		if (initLine) {
			// initLine is static, so the list is made only on the first Lobby start of the
			// session.
			initLine = false;
			lineRenderer = new List<LineRenderer>();
		}
		// Update then calls SetLevels on a later frame, after every Start of the scene has run.
		bolSetLevels = false;
		// With 0 shown, the first SetLevels draws all open levels at once, with no DrawLine
		// animation.
		nrDeschiseAfisate = 0;
		bolShowArrow = true;
		clickLevel = true;
		bolPlayBtn = true;
		ordineJoystick = 1;
		ordineSemafor = 1;

		VarManager.coinsButton.GetComponentInChildren<Text>().text = "" + (int)VarManager.scor;
		VarManager.starsButton.GetComponentInChildren<Text>().text = "" + VarManager.stars;
		if (VarManager.heartsUnlimited) {
			VarManager.heartsButton.GetComponentInChildren<Text>().text = "∞";
		} else {
			VarManager.heartsButton.GetComponentInChildren<Text>().text = "" + VarManager.hearts + "/5";
		}
		VarManager.playButton.GetComponent<Image>().enabled = true;		// hidden in the stations (LoadLevel.PlayGame)
		VarManager.dailyButton.GetComponent<Image>().enabled = true;
		VarManager.mapsButton.GetComponent<Image>().enabled = true;
		// The no-ads button shows only while ads are active.
		VarManager.noAdsButton.GetComponent<Image>().enabled = VarManager.adsActive;

		VerifyPriceUpgrade();
		VerifyStars();

		DailyBonusManager.VerificaBonus();
		VarManager.dailyButton.GetChild(0).GetComponent<Image>().enabled = VarManager.bolDailyBonus;

		// after the tutorial: the first start's gift (unlimited lives, PopGiftLives), or the tornado gift once
		// Item.oreTornada hours have passed since the last level won or tornado gift taken
		if (!VarManager.bolTutorial && !VarManager.bolFinal && !VarManager.bolFinalEx) {
			if (VarManager.giftBol) {
				Instantiate(popUp[6], Vector3.zero, popUp[6].rotation);
			} else if ((DateTime.Now - VarManager.dataStartCadouTornada).TotalHours >= Item.oreTornada) {
				Instantiate(popUp[7], Vector3.zero, popUp[7].rotation);
			}
		}

		// back from a station: the lobby music again
		if (sceneIn != null && sceneIn.StartsWith("Scene")) {
			SoundOnOff.LoadSound();
		}
	}

	void Update () {

		// after every Start of the scene: the path lines (DrawLineFull) are registered
		if (!bolSetLevels) {
			SetLevels();
		}

		// the advice icon while an advice is pending (cf. PopPlayManager.LoadPopAdvice: none for 5), after the tutorial,
		// until a level loads (LoadLevel.PlayGame hides it)
		if (bolPlayBtn) {
			bool adviceOn = VarManager.adviceBol && VarManager.adviceCurr != 5 && !VarManager.bolTutorial;
			VarManager.adviceObj.GetComponent<Image>().enabled = adviceOn;
			for (int i = 0; i < VarManager.adviceObj.childCount; i++) {
				VarManager.adviceObj.GetChild(i).GetComponent<Image>().enabled = adviceOn;
			}
		}
	}

	// the map of island VarManager.hartaCurenta from VarManager.levelsValue (0 locked, 1 open, 2 done):
	// open levels and the path to them are shown; a level opened since the last call is reached by DrawLine, then AnimCoin
	public static void SetLevels() {

		int nrDeschise = 0;
		for (int i = 0; i < levelsIn.Length; i++) {
			// levelsValue is flat, with one block of levelsAll.Length entries per island; node 5
			// of island 2 with 20 nodes is index 45. nrDeschise is the highest open node + 1, and
			// gaps are ignored.
			if (VarManager.levelsValue[i + levelsAll.Length * VarManager.hartaCurenta] > 0) {
				nrDeschise = i + 1;
			}
		}

		// Example: 4 were shown and 5 are now open. Nodes 0..3 are shown, DrawLine runs from node
		// 3 to node 4, and AnimCoin then reveals node 4.
		bool levelNou = nrDeschiseAfisate > 0 && nrDeschise > nrDeschiseAfisate;
		int nrAfisate = levelNou ? nrDeschise - 1 : nrDeschise;

		for (int i = 0; i < levelsIn.Length; i++) {
			levelsIn[i].GetComponent<SpriteRenderer>().enabled = i < nrAfisate;
		}
		// Line i joins node i to node i + 1 and is drawn only when both nodes show.
		for (int i = 0; i < lineRenderer.Count && i + 1 < levelsIn.Length; i++) {
			lineRenderer[i].enabled = i + 1 < nrAfisate;
			if (i + 1 < nrAfisate) {
				DrawLineFull.StartDrawLine(levelsIn[i].transform, levelsIn[i + 1].transform, i);
			}
		}

		// levelCurent is 1-based and is at least 1 even when nothing is open.
		levelCurent = nrDeschise > 0 ? nrDeschise : 1;
		// This is updated before DrawLine starts, because AnimCoin reads the new count.
		nrDeschiseAfisate = nrDeschise;

		if (levelNou) {
			DrawLine.StartDrawLine(levelsIn[nrDeschise - 2].transform, levelsIn[nrDeschise - 1].transform);
		}

		// the map was built and the win pop-up closed on it (EndDayManager): the island's last level won → the plane
		// flies to the islands map (Harta), a station's last level won → its next food truck is unlocked; both (level 100):
		// the unlock comes when the next island's map is built, the level having moved on to its first
		if (bolSetLevels) {
			VarManager.bolFinal = false;	// the win pop-up has closed: the level nodes answer taps again
		}
		if (bolSetLevels && VarManager.animAvionBol) {
			VarManager.animAvionPistaBol = true;
			Instantiate(popAvion, Vector3.zero, popAvion.rotation);
		} else if ((bolSetLevels || VarManager.level == levelsAll.Length * VarManager.hartaCurenta + 1) && VarManager.statieCurenta < 5 && VarManager.level == (int)Item.numberLevelsNext[VarManager.statieCurenta + 1]) {
			Instantiate(popUnlockStation, Vector3.zero, popUnlockStation.rotation);
		}

		// The first pass after a Start sees bolSetLevels false, so only the first-level-of-island
		// case can show the unlock there.
		bolSetLevels = true;
	}

	// DrawLine reached the level just opened: it appears
	public static void AnimCoin() {

		Transform level = levelsIn[nrDeschiseAfisate - 1].transform;
		level.GetComponent<SpriteRenderer>().enabled = true;
		Vector3 scaleIn = level.localScale;
		level.localScale = new Vector3(0.1f, 0.1f, 0);
		Go.to(level, 0.5f, new GoTweenConfig().scale(scaleIn).setEaseType(GoEaseType.BackOut));

		int linie = nrDeschiseAfisate - 2;
		if (linie < lineRenderer.Count) {
			lineRenderer[linie].enabled = true;
			DrawLineFull.StartDrawLine(levelsIn[linie].transform, level, linie);
		}
	}

	// fireworks nr (1..8) of the level won, around the camera
	public static void animFireworksFct(int nr) {

		// The x offset is (nr % 4 − 1.5) × 1.5, so nr 1, 2, 3, 4 sit at −0.75, 0.75, 2.25, −2.25.
		// Rows are at +1.5 for nr ≤ 4 and at −0.5 above that.
		Vector3 vectPoz = new Vector3(VarManager.positionCamera.x + ((nr % 4) - 1.5f) * 1.5f,
			VarManager.positionCamera.y + (nr <= 4 ? 1.5f : -0.5f), 0);
		// Taking nr modulo the prefab count keeps any nr ≥ 0 in range.
		Transform fireworksAles = fireworksAll[nr % fireworksAll.Length];
		Instantiate(fireworksAles, vectPoz, fireworksAles.rotation);
	}

	// badge on the lobby shop button: an upgrade of an open station is affordable (cf. PopPlayManager.VerifyPriceUpgrade)
	public static void VerifyPriceUpgrade() {

		bool bolUpg = false;
		for (int statie = 0; statie < 6; statie++) {
			// A station counts as open once its first level (1-based in numberLevelsNext) is open.
			if (VarManager.levelsValue[(int)Item.numberLevelsNext[statie] - 1] > 0) {
				float[] pret = PretStatie(statie);
				for (int i = 0; i < pret.Length; i++) {
					if (pret[i] <= VarManager.scor) {
						bolUpg = true;
					}
				}
			}
		}
		bolUpg = bolUpg && !VarManager.bolTutorial;
		VarManager.shopButton.transform.GetChild(0).GetComponent<Image>().enabled = bolUpg;
		VarManager.shopButton.transform.GetChild(1).GetComponent<Image>().enabled = bolUpg;
		VarManager.bolAnimUpgrade[0] = bolUpg;
	}

	static float[] PretStatie(int statie) {

		switch (statie) {
			case 0:
				StartPopUpgradeOther.VerifyPriceUpgrade();
				return StartPopUpgradeOther.pretElemAll;
			case 1:
				UpgradeDonutsStation.VerifyPriceUpgrade();
				return UpgradeDonutsStation.pretElemAll;
			case 2:
				UpgradeSandwichStation.VerifyPriceUpgrade();
				return UpgradeSandwichStation.pretElemAll;
			case 3:
				UpgradeBurgerDonutsStation.VerifyPriceUpgrade();
				return UpgradeBurgerDonutsStation.pretElemAll;
			case 4:
				UpgradeHotdogStation.VerifyPriceUpgrade();
				return UpgradeHotdogStation.pretElemAll;
			default:
				UpgradePizzaStation.VerifyPriceUpgrade();
				return UpgradePizzaStation.pretElemAll;
		}
	}

	// badge on the lobby team button: a waiter upgrade is affordable with the stars (cf. PopPlayManager.VerifyStars)
	public static void VerifyStars() {

		bool bolUpg = false;
		for (int i = 0; i < 3; i++) {
			// The cost restarts for each waiter as base × 1.2^(level − 1), rounded up. Speed at
			// level 3 gives 1.44, so 2 stars.
			float[] cost = new [] { 1.0f, 2.0f, 1.0f };
			int[] levelSkill = new [] { VarManager.levelVitezaClienti[i], VarManager.levelCoinsClienti[i], VarManager.levelTimpAsteptareClienti[i] };
			for (int j = 0; j < 3; j++) {
				for (int k = 0; k < levelSkill[j] - 1; k++) {
					cost[j] *= 1.2f;
				}
				if (Mathf.Ceil(cost[j]) <= VarManager.stars) {
					bolUpg = true;
				}
			}
		}
		bolUpg = bolUpg && !VarManager.bolTutorial;
		VarManager.teamButton.transform.GetChild(0).GetComponent<Image>().enabled = bolUpg;
		VarManager.teamButton.transform.GetChild(1).GetComponent<Image>().enabled = bolUpg;
		VarManager.bolAnimUpgrade[1] = bolUpg;
	}

	// tutorial arrow over a HUD button: 0 team, 1 shop, 2 coins, 3 hearts, 4 stars, 5 advice
	public static void ShowArrowButTutorial(int but) {

		Transform[] butoane = new Transform[] {
			VarManager.teamButton.transform, VarManager.shopButton.transform, VarManager.coinsButton.transform,
			VarManager.heartsButton.transform, VarManager.starsButton.transform, VarManager.adviceObj };
		PopPlayManager.bolclick = true;
		ShowArrow(butoane[but].position);
	}

	// tutorial arrow over level node nr (0-based) of the island
	public static void ShowArrowTutorial(int level) {

		Vector3 v = levelsIn[level].transform.position;
		ShowArrow(new Vector3(v.x, v.y + 1f, 0));
	}

	static void ShowArrow(Vector3 vectPoz) {

		VarManager.bolScaleCerc = true;
		VarManager.scaleCerc = 0.02f;
		VarManager.arrowObjInst = Instantiate(arrowPrefab, vectPoz, arrowPrefab.rotation);
	}

	public static void HideArrowButTutorial() {

		if (VarManager.arrowObjInst != null) {
			Destroy(VarManager.arrowObjInst.gameObject);
		}
	}

	// the upgrade step of the lobby tutorial is done: on to the third level
	public static void FinalTutorial() {

		clickLevel = true;
		ShowArrowTutorial(2);
	}

	// after a level: an interstitial when ads are on and agreed, from level Item.startAds, at most every Item.minAds
	// minutes; after Item.intrariJoc game starts without a purchase, the promo pack (PopInter) first, at most every
	// Item.minPromoInapp minutes
	public static void ShowInterstitial() {

		// after enough level ends, the rate pop-up (PopRateManager) instead of an ad
		if (VarManager.bolRate && !VarManager.bolTutorial && VarManager.intrariRate >= 3) {
			// The return means no ad at this level end.
			Instantiate(popUp[23], Vector3.zero, popUp[23].rotation);
			return;
		}

		if (VarManager.adsActive && VarManager.gdprAccept && VarManager.level >= Item.startAds
			&& (DateTime.Now - VarManager.dateStartInterstital).TotalMinutes >= Item.minAds) {

			if (VarManager.nrIntrariJoc >= Item.intrariJoc
				&& (DateTime.Now - VarManager.dateStartPromoInapp).TotalMinutes >= Item.minPromoInapp) {
				// The promo replaces the ad; dateStartInterstital stays as is.
				VarManager.dateStartPromoInapp = DateTime.Now;
				PopInter.openPopInter();
			} else {
				showInterAds();
			}
		}
	}

	public static void showInterAds() {

		if (VarManager.adsActive && Advertisement.IsReady()) {
			Advertisement.Show();
			// The timestamp is set only when an ad actually showed, so a not-ready ad is tried
			// again at the next level end.
			VarManager.dateStartInterstital = DateTime.Now;
		}
	}

	public static void OpenPopNoAds() {

		Instantiate(popUp[26], Vector3.zero, popUp[26].rotation);
	}

	public static void showDailyBonus() {

		Instantiate(VarManager.popDaily, Vector3.zero, VarManager.popDaily.rotation);
	}
}
