/*
 * Runs a lives-shop popup. Start points the parent canvas at the main camera, claims the shared
 * popup flag and fills the in-app price labels. Button presses routed through
 * triggerMenuBehaviorOther then close the popup, play a rewarded ad, or start a store purchase
 * through Purchaser. Purchases finish asynchronously: CumparaPachet records the pack and sets
 * bolCumpara, Update polls Purchaser each frame, and FinalBuyPack grants the reward. Every grant
 * refreshes the hearts and coin labels and saves. Closing moves the popup off-screen, restores the
 * shared VarManager flags and destroys the canvas.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31.Utils;
using UnityEngine.Advertisements;
using Assets.SimpleAndroidNotifications;
using System;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class PopShopHearts : MonoBehaviour {
	public Button close;
	public Transform[] pack;
	public Transform popMinigame;
	Transform pop;
	Canvas popCanvas;
	AbstractGoTween _tweenScale;
	Vector3 originalPos;
	float timpAnim=0.5f;
	Button[] but;
	Vector3 vectPoz;
	public Transform arrow;
	/// <summary>
	/// Set when another popup already held VarManager.bolPopOther at open, so closing this one
	/// leaves that flag set and skips re-enabling lobby buttons.
	/// </summary>
	bool bolOtherOpen;
	static Color tmpColor;
	float[] costPack;
	bool openMinigame;
	bool bolCumpara;
	/// <summary>
	/// Pack chosen by CumparaPachet (1 or 2) and read by FinalBuyPack once the store reports
	/// completion; any value other than 1 takes the 48-hour branch.
	/// </summary>
	int alesPack;
	public static bool bolAnimIdle=false;
	static bool bolFinalVideo;
	static float timeFinalVideo;


	// Use this for initialization
	void Start () {

		pop = gameObject.transform;
		popCanvas = gameObject.transform.parent.GetComponent<Canvas> ();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;
		openMinigame = false;
		costPack = new float[3]{ 0.0f, 1.99f, 5.99f };
		bolCumpara = false;
        Analytics.CustomEvent("shop_lives_open");

		bolFinalVideo = false;

		StartLoadPop ();
	}

	void Update(){
		// Purchaser.finalCumpara signals that the store flow has ended and succesBol whether it
		// succeeded. bolCumpara is cleared first so the result is handled on one frame only, and a
		// failure just allows a new attempt.
		if (bolCumpara && Purchaser.finalCumpara) {
			bolCumpara = false;
            if (Purchaser.succesBol)
            {
                FinalBuyPack();
            }
            else
            {
                Debug.Log("Nu poate sa cumpere!!!");
            }
		}

		// When bolFinalVideo is set, LoadAfterVideo runs once, on the first frame timeFinalVideo
		// drops below zero, because the flag is cleared before the call.
		if (bolFinalVideo) {
			timeFinalVideo -= Time.deltaTime;
			if (timeFinalVideo < 0) {
				bolFinalVideo = false;
				LoadAfterVideo ();
			}
		}


	}



	void StartLoadPop(){
		// If another popup already holds the shared flag, remember that so ClosePopButton will not
		// clear it.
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
		// Tutorial step 21 points an arrow at the close button; case 0 of triggerMenuBehaviorOther
		// advances past this step.
		if (VarManager.pasTutorial == 21) {
			VarManager.bolScaleCerc = true;
			VarManager.scaleCerc = 0.03f;
			Instantiate (arrow, close.transform.position, arrow.rotation);
			LobbyManager.bolShowArrow = false;
		}
        // Analytics exceptions are swallowed so they cannot stop the popup from opening.
        try
        {
            FirebaseAnalytics.LogEvent("pop_livesshop_open");
        }
        catch
        {

        }

    }

	void LoadDatePop(){
		for (int i = 1; i < pack.Length; i++) {
			// Packs from index 1 take their prices from VarManager.pricePackInApp offset by 7, so
			// pack 1 reads entry 8 and pack 2 reads entry 9. Pack 0, the video, keeps its own
			// label. The price goes into the first Text under child 5 of each pack.
			pack [i].GetChild (5).GetComponentInChildren<Text> ().text = VarManager.pricePackInApp [i + 7];
		}
    }
	/// <summary>
	/// Index 0 closes the popup and indexes 1 to 3 choose packs 0 to 2. All input is ignored while
	/// VarManager.bolPopVideo is set, and packs cannot be chosen during the tutorial.
	/// </summary>
	public void triggerMenuBehaviorOther(int i){
		if (!VarManager.bolPopVideo) {
			switch (i) {
			case 0:
				// During the tutorial, closing is allowed only at step 21, and doing so advances
				// the step and removes its arrow.
				if (!VarManager.bolTutorial || VarManager.pasTutorial == 21){
					if (VarManager.pasTutorial == 21) {
						VarManager.pasTutorial++;
						Destroy (VarManager.arrowObjInst.gameObject);
						VarManager.bolTutorialPop = false;
						LobbyManager.bolShowArrow = true;
					}
					AnimScalePos.animBol = false;
					ClosePop ();
				}
				break;
			case 1:
				if (!VarManager.bolTutorial){
					CumparaPachet (0);
				}
				break;
			case 2:
				if (!VarManager.bolTutorial){
					CumparaPachet (1);
				}
				break;
			case 3:
				if (!VarManager.bolTutorial){
					CumparaPachet (2);
				}
				break;
			}
		}
	}

	void ClosePop(){
		bolAnimIdle = false;
		// After the 48-hour purchase sets openMinigame, the popup is dismissed without the shrink
		// tween. Otherwise ClosePopButton runs when the 0.5 s BackIn scale to 0.1 completes.
		if (openMinigame) {
			ClosePopButton ();
		} else {
			_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig().scale(0.1f,false).setEaseType(GoEaseType.BackIn));
			_tweenScale.setOnCompleteHandler( c =>
				{
					ClosePopButton ();	

				});
		}
	}

	void ClosePopButton(){
        Analytics.CustomEvent("shop_lives_close");
        if (SceneManager.GetActiveScene ().name == "Lobby") {
			pop.position = new Vector3 (VarManager.positionCamera.x - 20, pop.position.y, 0.0f);
			LobbyManager.VerifyPriceUpgrade ();
			LobbyManager.VerifyStars ();
		} else {
			pop.position = new Vector3 (-20, pop.position.y, 0.0f);
		}
		if (!bolOtherOpen) {
			VarManager.bolPopOther = false;
		}
		VarManager.bolAnimObjPop = false;
		// Lobby buttons come back only in the Lobby, when no other popup was open and no minigame
		// popup is following.
		if (SceneManager.GetActiveScene ().name == "Lobby" && !bolOtherOpen && !openMinigame) {
			enableButtons ();
		}
		Destroy (popCanvas.transform.gameObject);

        try
        {
            FirebaseAnalytics.LogEvent("pop_livesshop_close");
        }
        catch
        {

        }

    }

	/// <summary>
	/// Pack 0 plays a rewarded ad only when GDPR consent exists and VerifyVideoDay allows one;
	/// without consent it shows the GDPR popup instead. Packs 1 and 2 start a store purchase unless
	/// one is already pending.
	/// </summary>
	void CumparaPachet(int i){
        Debug.Log("Intra iar in CumparaPachet??");
		switch (i) {
		case 0:
            VarManager.clasaVideo = "Hearts";
            if (VarManager.gdprAccept)
            {
                bool hasVideo = VerifyVideoDay.VerificaVideo();
                Debug.Log("Are video pt ziua respectiva???   " + hasVideo);
                if (hasVideo)
                {
                    ShowOptions options = new ShowOptions();
                    options.resultCallback = FinishVideoRewarded;
                    Advertisement.Show("rewardedVideo", options);
                }
            }
            else
            {
                VarManager.popGdpr.enabled = true;
            }
			break;
		case 1:
			if (!bolCumpara) {
				bolCumpara = true;
				Purchaser.BuyProductID ("lives5");
				alesPack = 1;
			}
			break;
		case 2:
			if (!bolCumpara) {
				bolCumpara = true;
				Purchaser.BuyProductID ("lives48hours");
				alesPack = 2;
			}
			break;
		}
		// Labels refresh and progress saves right away, before any ad or purchase result arrives;
		// the grant paths call VerificaHearts again afterwards.
		VerificaHearts ();
		SaveLoadManager.Save ();
	}

	void FinalBuyPack(){
		Debug.Log ("FinalBuyPack??????");
		if (alesPack == 1) {
			VarManager.scor += 200f;
			VarManager.hearts = 5;
            Analytics.CustomEvent("shop_lives_purchase_completed_pack5Lifes");
            Analytics.Transaction("pack5Lifes", 1.99m, "USD");
            try
            {
                FirebaseAnalytics.LogEvent("pop_livesshop_5lives_inapp_completed");
            }
            catch
            {

            }
        } else {
			// Each purchase adds 2880 to unlimitedHour. The start time and counter reset only when
			// unlimited hearts were not already active, so a second purchase extends the current
			// period.
			if (!VarManager.heartsUnlimited) {
				VarManager.heartsUnlimited = true;
				VarManager.heartsTime = true;
				VarManager.dateTimeStart = DateTime.Now;
				VarManager.unlimitedHour = 0;
			}
			VarManager.unlimitedHour += 2880;
            Analytics.CustomEvent("shop_lives_purchase_completed_pack48Unlimited");
            Analytics.Transaction("pack48Unlimited", 5.99m, "USD");
            NotificationGame.ScheduleTimeLives ();
			openMinigame = true;
			ClosePop ();
			Vector3 vectPoz = new Vector3 (0f, 0.0f, 0.0f);
			Instantiate (popMinigame, vectPoz, popMinigame.rotation);

            try
            {
                FirebaseAnalytics.LogEvent("pop_livesshop_24hlives_inapp_completed");
            }
            catch
            {

            }
        }
		VarManager.inAppBol = true;
		VerificaHearts ();
		SaveLoadManager.Save ();
	}

	void FinishVideoRewarded (ShowResult result){
		// Only a fully watched ad grants 50 coins and one heart; any other result gives nothing.
		if (result == ShowResult.Finished) {
			Debug.Log ("A terminat video reward????");
			VarManager.scor += 50f;
			VarManager.hearts += 1;
			LoadAfterVideo();
		}
	}

	void LoadAfterVideo(){
        Analytics.CustomEvent("shop_lives_video_completed");
        VerificaHearts ();
		Debug.Log ("LoadAfterVideo!!!");
        try
        {
            FirebaseAnalytics.LogEvent("pop_livesshop_1lives_video_completed");
        }
        catch
        {

        }

    }

	/// <summary>
	/// Caps hearts at 5 and hides the second child's text when full. Shows ∞ while unlimited, or
	/// "n/5" otherwise (3 hearts shows "3/5"), then writes the score truncated to an int and saves.
	/// </summary>
	static void VerificaHearts(){
		if (VarManager.hearts >= 5) {
			VarManager.hearts = 5;
			VarManager.heartsButton.transform.GetChild (1).GetComponent<Text> ().enabled = false;
		}
		if (VarManager.heartsUnlimited) {
			VarManager.heartsButton.GetComponentInChildren<Text> ().text = "∞";
		} else {
			VarManager.heartsButton.GetComponentInChildren<Text> ().text = "" + VarManager.hearts + "/5";
		}
		VarManager.coinsButton.GetComponentInChildren<Text> ().text = "" + (int)VarManager.scor;
		SaveLoadManager.Save ();
	}

	void enableButtons(){
		EnableDisableManager.enableButtons1 ();
	}

	void disableButtons(){
		EnableDisableManager.disableButtons1 ();
		// When VarManager.bolFinalFail is set, the coin button's image and text are re-enabled
		// after disableButtons1 runs.
		if (VarManager.bolFinalFail) {
			VarManager.coinsButton.GetComponent<Image> ().enabled = true;
			VarManager.coinsButton.GetComponentInChildren<Text> ().enabled = true;
		}
	}
}
