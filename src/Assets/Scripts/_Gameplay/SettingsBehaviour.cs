/*
 * Runs the settings pop-up, with actions picked by an index passed to triggerMenuBehavir. Opening
 * the pop-up pauses time and uses the scene name and VarManager tutorial flags to set bolTutorial.
 * bolTutorial hides the exit and login controls, and it also blocks the exit and privacy actions
 * later. Closing the pop-up resumes time and shrinks the canvas back to half scale.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.ZestKit;
using UnityEngine.SceneManagement;
using System;

public class SettingsBehaviour : MonoBehaviour {
	public Canvas _popSettings;
	public Canvas _popPrivacy;
	public Canvas _popSave;
	public Transform cube;
	public Transform btExit;
	public Transform btLogin;
	public Transform txtLogin;

	private AbstractGoTween _tween;

	private bool bolTutorial;

	void Start () {
		_popSettings.enabled = false;
		_popSettings.transform.localScale = new Vector3(0.5f,0.5f,0);
		VarManager.popPrivacy = _popPrivacy;
		VarManager.popSaveLoad = _popSave;

		// Keeps the three canvases alive across scene loads, such as the Lobby load in case 2.
		DontDestroyOnLoad (_popSettings);
		DontDestroyOnLoad (_popPrivacy);
		DontDestroyOnLoad (_popSave);
	}

	public void triggerMenuBehavir(int i){
		switch (i) {
		case 0:
			openPopSettings ();
			break;
		case 1:
			closePopSettings ();
			break;
		case 2:
			// bolTutorial comes from the last openPopSettings call, so during a tutorial this case
			// only closes the pop-up.
			if (!bolTutorial) {
				if (SceneManager.GetActiveScene().name != "Lobby") {
					VarManager.bolLevel=false;
					VarManager.bolFinal = false;
					VarManager.bolPopOther = false;
					LobbyManager.initLine = true;
					// Leaving a level costs a heart unless hearts are unlimited or already zero.
					if (!VarManager.heartsUnlimited && VarManager.hearts > 0) {
						VarManager.hearts--;
						// Allows 30 minutes per missing heart out of five: 5 hearts drop to 4,
						// giving (5-4)*30*60 = 1800 seconds.
						int sec = (5 - VarManager.hearts) * 30 * 60;
						Assets.SimpleAndroidNotifications.NotificationGame.ScheduleLives (sec);
						VarManager.pierdeViata=true;

						// Starts the refill timer only if it is not already running, and shows its
						// countdown text only when the hearts button image is visible.
						if (!VarManager.heartsTime) {
							VarManager.heartsTime = true;
							VarManager.dateTimeStart = System.DateTime.Now;
							if (VarManager.heartsButton.GetComponent<Image> ().enabled) {
								VarManager.heartsButton.transform.GetChild (1).GetComponent<Text> ().enabled = true;
							}
						}
					}

					// Clients are cleared and state is saved before the Lobby loads, and the label
					// shows for example "4/5".
					ClientiManager.destroyAll ();
					SaveLoadManager.Save ();
					VarManager.heartsButton.GetComponentInChildren<Text> ().text = string.Empty + VarManager.hearts + "/5";
					SceneManager.LoadScene("Lobby");
				}
			}
			// Runs even after the load request, which undoes the zero time scale set on opening.
			closePopSettings ();
			break;
		case 3:
			closePopSettings ();
			break;
		case 4:
			break;
		case 5:
			if (!bolTutorial) {
				// The privacy pop-up is refused during tutorials and while animAvionBol is set.
				if (!VarManager.animAvionBol) {
					VarManager.butFb = 0;
					VarManager.bolPopPrivacy = true;
					VarManager.changeFbStatus = true;

					_popPrivacy.enabled = true;
				}
			}
			break;
		}
	}

	private void openPopSettings(){
		// Object clicks are disabled only outside the Main, Lobby and Harta scenes.
		if (SceneManager.GetActiveScene().name != "Main" && 
			SceneManager.GetActiveScene().name != "Lobby" && SceneManager.GetActiveScene().name != "Harta") {
			ClientiManager.bolClickObj = false;
		}

		Time.timeScale = 0;//timpul sta

		_popSettings.enabled = true;
		bolTutorial = false;
		// The scene's own tutorial flag is checked first, then the global VarManager.bolTutorial.
		switch (SceneManager.GetActiveScene().name) {
		case "SceneDonuts":
			if (VarManager.bolTutorialDonuts) {
				bolTutorial = true;
			}
			;
			break;
		case "SceneSandwich":
			if (VarManager.bolTutorialSandwich) {
				bolTutorial = true;
			}
			;
			break;
		case "SceneBurgerDonuts":
			if (VarManager.bolTutorialBD) {
				bolTutorial = true;
			}
			;
			break;
		case "SceneHotDog":
			if (VarManager.bolTutorialHD) {
				bolTutorial = true;
			}
			;
			break;
		case "ScenePizza":
			if (VarManager.bolTutorialPizza) {
				bolTutorial = true;
			}
			;
			break;
		}
		if (VarManager.bolTutorial) {
			bolTutorial = true;
		}
		// Exit is hidden in the Lobby or during tutorials, and login only during tutorials.
		if (SceneManager.GetActiveScene().name == "Lobby" || bolTutorial) {
			btExit.GetComponent<Image> ().enabled = false;
		} else {
			btExit.GetComponent<Image> ().enabled = true;
		}
		if (bolTutorial) {
			btLogin.GetComponent<Image> ().enabled = false;
			txtLogin.GetComponent<Image> ().enabled = false;
		} else {
			btLogin.GetComponent<Image> ().enabled = true;
			txtLogin.GetComponent<Image> ().enabled = true;
		}
		// Grows cube to full scale over half a second.
		_tween = Go.to (cube, 0.5f, new GoTweenConfig ().scale (new Vector3 (1, 1, 0), false));

	}

	private void closePopSettings(){
		// Reverses openPopSettings, re-enabling clicks in the same scenes.
		if (SceneManager.GetActiveScene().name != "Main" && 
			SceneManager.GetActiveScene().name != "Lobby" && SceneManager.GetActiveScene().name != "Harta") {
			ClientiManager.bolClickObj = true;
		}
		Time.timeScale = 1;

		_popSettings.enabled = false;
		// Returns to the half scale set in Start.
		_popSettings.transform.localScale = new Vector3(0.5f,0.5f,0);
	}

	private void onCompleteFunction(){
	}
}
