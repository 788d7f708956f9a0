using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// "Main" (boot) scene manager: loads the config before anything reads Item, keeps the game's objects
// (sound, background clock, loading and cloud canvases, the HUD) for every scene, asks GDPR once, then loads the Lobby.
public class MainManager : MonoBehaviour {

	public Canvas popLoadCanvas;	// loading screen (LoadProcentManager)
	public Canvas popNoriCanvas;	// clouds of the plane travel (AnimNorAvion)
	public Vector3 pozInHeart;		// heart won flies to the hearts button
	public Vector3 pozFinHeart;		// heart won starts here
	public Canvas hudCanvas;		// the HUD (VarManager's buttons): coins, hearts, stars in every scene, the Lobby's buttons
	public Button btPlay, btShop, btTeam, btCoins, btHearts, btStars, btFb;
	public Transform btDaily, btMaps, btNoAds, btGiftTeam, advice;

	public static bool bolLoad;		// the boot is running (UpdateTimeGame waits)
	public static Vector3 vectPozInHeart, vectPozFinHeart;

	void Awake () {
		bolLoad = true;
		VarManager.sceneIntName = SceneManager.GetActiveScene().name;

		ItemLoadXMLTimer.Load("cookingTime");
		ItemLoadXMLStep.Load("stepIngredients");
		ItemLoadXMLMarketing.Load("marketingVars");

		VarManager.popLoad = popLoadCanvas;
		VarManager.popNori = popNoriCanvas;
		popLoadCanvas.enabled = false;
		popNoriCanvas.enabled = false;
		DontDestroyOnLoad(popLoadCanvas);
		DontDestroyOnLoad(popNoriCanvas);
		DontDestroyOnLoad(hudCanvas);

		VarManager.playButton = btPlay;
		VarManager.shopButton = btShop;
		VarManager.teamButton = btTeam;
		VarManager.coinsButton = btCoins;
		VarManager.heartsButton = btHearts;
		VarManager.starsButton = btStars;
		VarManager.fbButton = btFb;
		VarManager.dailyButton = btDaily;
		VarManager.mapsButton = btMaps;
		VarManager.noAdsButton = btNoAds;
		VarManager.giftTeamButton = btGiftTeam;
		VarManager.adviceObj = advice;
		DontDestroyOnLoad(gameObject);
	}

	IEnumerator Start () {
		vectPozInHeart = pozInHeart;
		vectPozFinHeart = pozFinHeart;

		// the scene's Start (SoundOnOff reads the save) runs first
		yield return null;

		VarManager.startTimeGame = DateTime.Now;
		VarManager.dateStartInterstital = DateTime.Now;
		VarManager.dateStartPromoInapp = DateTime.Now;
		VarManager.nrIntrariJoc++;
		VarManager.nrIntrariJocAll++;
		SaveLoadManager.Save();

		if (!VarManager.gdprAccept) {
			VarManager.popGdpr.enabled = true;
		} else {
			LoadLobby();
		}
	}

	public static void LoadLobby() {
		LobbyManager.initLine = true;
		SceneManager.LoadScene("Lobby");
	}

	// the HUD's maps button (kept, so its targets are here): the plane takes off to the islands map (Harta), where an
	// open island can be picked
	public void OpenMaps() {

		if (!VarManager.bolPop && !VarManager.bolPopOther && !VarManager.bolTutorial && !VarManager.animAvionBol) {
			Instantiate(LobbyManager.popAvion, Vector3.zero, LobbyManager.popAvion.rotation);
		}
	}

	// the advice icon: PopPlay of the island's level to play, whose advice badge (AdvicePopPlay) opens the advised upgrade;
	// the first tap ends the advice tutorial (its text and arrow, opened by LobbyTutorialManager)
	public void OpenAdvice() {

		if (VarManager.adviceObj.GetComponent<Image>().enabled && !VarManager.bolPop && !VarManager.bolPopOther && !VarManager.bolFinal
			&& !VarManager.animAvionBol && (!VarManager.bolTutorialPop || VarManager.bolTutorialAdvice)) {
			if (VarManager.bolTutorialAdvice) {
				if (VarManager.bolTutorialPop) {
					Destroy(VarManager.popTexteObj.gameObject);
					LobbyManager.HideArrowButTutorial();
					VarManager.bolTutorialPop = false;
				}
				VarManager.bolTutorialAdvice = false;
				SaveLoadManager.Save();
			}
			VarManager.level = LobbyManager.levelCurent + LobbyManager.levelsAll.Length * VarManager.hartaCurenta;
			LoadLevel.LoadPopPlay();
		}
	}
}
