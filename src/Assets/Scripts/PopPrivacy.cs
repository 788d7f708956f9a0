/*
 * Shows a data and privacy popup. While VarManager.bolPopPrivacy is set, Update rebuilds the
 * display every half second through LoadDatePop. LoadDatePop works out the player's next level and
 * station, then either lists the stored account data with a clear button or hides the data and
 * offers a login button, depending on connectFB. Buttons go through triggerMenuBehaviorOther,
 * which closes the popup, deletes linked account data or opens external privacy pages, and saves
 * game state after every press.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopPrivacy : MonoBehaviour 
{
	public Text[] textDate;
	
	public Transform btLogin,btClear;

	Transform pop;
	Canvas popCanvas;
	AbstractGoTween _tweenScale;
	Vector3 vectPoz;
	int level,levelServer,statieServer;
	string[] texteT;
	bool bolLoad,bolTutorial;
	/// <summary>
	/// Refresh period in seconds for reloading the displayed data.
	/// </summary>
	float timeUpdate = 0.5f;
	void Start () 
	{

		pop = transform;
		popCanvas = transform.parent.GetComponent<Canvas>();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;

		texteT = new [] { "current level: ", "lives in game: ", "coins available: ", "stars available: ", "email: " , "time spent in game: ", "ads active: " };
		timeUpdate = 0.5f;
		bolLoad = false;
	}

	void Update () {
		// bolLoad latches one load and resets 0.5 s later, so LoadDatePop runs again about twice a
		// second while bolPopPrivacy stays set.
		if(VarManager.bolPopPrivacy && !bolLoad)
		{
			bolLoad = true;
			LoadDatePop();
		}

		if(bolLoad)
		{
			timeUpdate -= Time.deltaTime;

			if(timeUpdate < 0)
			{
				timeUpdate = 0.5f;
				bolLoad = false;
			}
		}
	}

	void LoadDatePop()
	{
		// The tutorial state counts as on if the active scene's own tutorial flag is set or the
		// global tutorial flag is set; it hides both buttons below.
		bolTutorial = false;


			switch(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
			{
				case "SceneDonuts":
		            if(VarManager.bolTutorialDonuts)
		            {
		            	bolTutorial = true;
		            }
				break;
				case "SceneSandwich":
		            if(VarManager.bolTutorialSandwich)
		            {
		            	bolTutorial = true;
		            }
                break;
                case "SceneBurgerDonuts":
		            if(VarManager.bolTutorialBD)
		            {
		            	bolTutorial = true;
		            }
				break;
				case "SceneHotDog":
		            if(VarManager.bolTutorialHD)
		            {
		            	bolTutorial = true;
		            }
				break;
				case "ScenePizza":
		            if(VarManager.bolTutorialPizza)
		            {
		            	bolTutorial = true;
		            }
				break;
			}
		if(VarManager.bolTutorial)
		{
			bolTutorial = true;
		}
		// Uses the same next-level rule as PopPlayManager's menu case 9, so level ends up 1-based.
		for(int i = 0; i < LobbyManager.levelsAll.Length ;i++)
		{
			if(VarManager.levelsValue[i + (LobbyManager.levelsAll.Length*VarManager.hartaCurenta)] == 2)
			{
				if(i < LobbyManager.levelsAll.Length-1)
				{
					level = i + (LobbyManager.levelsAll.Length*VarManager.hartaCurenta)+1;
				}else
				{
					level = i + (LobbyManager.levelsAll.Length*VarManager.hartaCurenta);
				}
			}else
			{
				if(i == 0)
				{
					level = i + (LobbyManager.levelsAll.Length*VarManager.hartaCurenta);
				}
			}
		}
		level++;

		// Maps the level to a station through the boundary list: with boundaries 1, 21, 41, level
		// 25 falls in [21, 41) and selects station 1. A level at or past the last boundary leaves
		// statieCurenta unchanged.
		for(int i = 0; i < Item.numberLevelsNext.Count - 1 ;i++)
		{
			if(level >= Item.numberLevelsNext[i] && level < Item.numberLevelsNext[i + 1])
			{
				VarManager.statieCurenta = i;
			}
		}
		for(int i = 0; i < Item.numberLevelsNext.Count - 1 ;i++)
		{
			if(levelServer >= Item.numberLevelsNext[i] && levelServer < Item.numberLevelsNext[i + 1])
			{
				statieServer = i;
			}
		}

		// When connected, the clear button is shown unless a tutorial is running, and seven lines
		// are filled, so textDate needs at least seven entries.
		if(VarManager.connectFB)
		{
			if(bolTutorial)
			{
				btLogin.GetComponent<Image>().enabled = false;
				btClear.GetComponent<Image>().enabled = false;
			}else
			{
				btLogin.GetComponent<Image>().enabled = false;
				btClear.GetComponent<Image>().enabled = true;
			}
			for(int i = 0;i < textDate.Length;i++)
			{
				textDate[i].GetComponentInChildren<Text>().enabled = true;
			}
			textDate[0].GetComponentInChildren<Text>().text = "current level: "+level;
			textDate[1].GetComponentInChildren<Text>().text = "lives in game: "+VarManager.hearts;
			textDate[2].GetComponentInChildren<Text>().text = "coins available: "+VarManager.scor;
			textDate[3].GetComponentInChildren<Text>().text = "stars available: "+VarManager.stars;
			textDate[4].GetComponentInChildren<Text>().text = "email: "+VarManager.emailMe;
			textDate[5].GetComponentInChildren<Text>().text = "time spent in game: "+VarManager.minSpentGame+" minutes";

			if(VarManager.adsActive)
			{
				textDate[6].GetComponentInChildren<Text>().text = "ads active: yes";
			}else
			{
				textDate[6].GetComponentInChildren<Text>().text = "ads active: no";
			}
		}else
		{
			// When not connected, the login button is shown unless a tutorial is running, and all
			// data lines are hidden.
			if(bolTutorial)
			{
				btLogin.GetComponent<Image>().enabled = false;
				btClear.GetComponent<Image>().enabled = false;
			}else
			{
				btLogin.GetComponent<Image>().enabled = true;
				btClear.GetComponent<Image>().enabled = false;
			}
			
			for(int i = 0;i < textDate.Length;i++)
			{
				textDate[i].GetComponentInChildren<Text>().enabled = false;
			}
		}
	}
	/// <summary>
	/// Setting bolPopOther makes PopPlayManager.triggerMenuBehavior ignore every button.
	/// </summary>
	void StartLoadPop()
	{
		VarManager.bolPopOther = true;
		popCanvas.enabled = true;
	}
	public void triggerMenuBehaviorOther(int i)
	{
		switch(i)
		{
			case 0:
				if(!VarManager.bolTutorial)
				{
					ClosePop();
				}
				break;
			case 1:
				// Resetting bolLoad makes the next Update reload at once, so the popup shows the
				// state after deletion.
				bolLoad = false;
				FacebookClassManager.DeleteFacebookDate();
				break;
			case 2:
				LinkPartners(i);
				break;
			case 3:
				LinkPartners(i);
				break;
			case 4:
				LinkPartners(i);
				break;
			case 5:
				LinkPartners(i);
				break;
		}
		// Runs for every index, including ones no case handles.
		SaveLoadManager.Save();
	}

	void LinkPartners(int i)
	{
		switch(i)
		{
			//  ONLINE BACKUP ACCOUNT
			case 2:
				Application.OpenURL("https://firebase.google.com/support/privacy/");
				break;
			
			// ADS NETWORK
			case 3:
				Application.OpenURL("https://support.google.com/admob/answer/6128543?hl=en");
				break;

			// APPLICATION USE ANALYTICS	
			case 4:
				Application.OpenURL("https://unity3d.com/legal/privacy-policy");
				break;

			// SOCIAL SCREEN APPEARANCE	
			case 5:
				Application.OpenURL("https://www.facebook.com/policy.php");
				break;

		}
	}

	/// <summary>
	/// Clearing bolPopPrivacy stops Update from reloading. bolPopOther is left as it is.
	/// </summary>
	void ClosePop()
	{
		VarManager.popPrivacy.enabled = false;
		VarManager.bolPopPrivacy = false;
		bolLoad = false;
	}

	void enableButtons()
	{
		EnableDisableManager.enableButtons1();
	}

	void disableButtons()
	{
		EnableDisableManager.disableButtons1();
	}
}
