using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// "Main" (boot) scene manager: loads the config before anything reads Item, keeps the game's objects
// (sound, background clock, loading and cloud canvases) for every scene, asks GDPR once, then loads the Lobby.
public class MainManager : MonoBehaviour {

	public Canvas popLoadCanvas;	// loading screen (LoadProcentManager)
	public Canvas popNoriCanvas;	// clouds of the plane travel (AnimNorAvion)
	public Vector3 pozInHeart;		// heart won flies to the hearts button
	public Vector3 pozFinHeart;		// heart won starts here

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
}
