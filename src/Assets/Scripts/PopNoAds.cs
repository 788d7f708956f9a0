/*
 * Opens a world-space pop-up offering a no-ads purchase and a gift package, starts the chosen
 * purchase through Purchaser and applies it once Update sees the purchase finish. Closing scales
 * the pop-up down, or closes at once when the minigame pop-up is opening, then moves it aside,
 * restores lobby buttons and destroys the canvas object.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PopNoAds : MonoBehaviour {
    public Button close;
    public Transform[] pack;
    public Transform popMinigame;
    private Transform pop;
    private Canvas popCanvas;
    public static bool bolAnimIdle = false;
    private AbstractGoTween _tweenScale;
    private Vector3 originalPos;
    private Button[] but;
    private Vector3 vectPoz;
    private float timpAnim = 0.5f;
    public Transform arrow;
    private bool bolOtherOpen;
    private static Color tmpColor;
	private float[] costPack;
	private bool openMinigame;
	private bool bolCumpara;
	private int alesPack;


	// Use this for initialization
	void Start () {
		pop = this.transform;
        popCanvas = this.transform.parent.GetComponent<Canvas>();
        popCanvas.renderMode = RenderMode.WorldSpace;
        popCanvas.worldCamera = Camera.main;
		openMinigame = false;
		costPack = new float[2]{2.99f, 2.99f};
        bolCumpara = false;

        Analytics.CustomEvent("pop_no_ads_open");
        StartLoadPop();
	}

    // Update is called once per frame
    void Update()
    {
        // Clears bolCumpara before reading the result, so each finished purchase is handled once.
        if (bolCumpara && Purchaser.finalCumpara)
        {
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
    }


	private void StartLoadPop(){
		VarManager.bolPopOther = true;
		popCanvas.enabled = true;
		LoadDatePop ();
		disableButtons ();
		VarManager.bolAnimObjPop = true;
		bolAnimIdle = true;
		// Firebase errors are swallowed so analytics failures can't interrupt the pop-up.
		try {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("pop_noads_open");
		} catch {}
	}

	private void LoadDatePop(){
		// Price entry 15 belongs to the no-ads pack and entry 13 to the gift package.
		pack [0].GetChild (1).GetComponentInChildren<Text> ().text = VarManager.pricePackInApp[15];
		pack [1].GetChild (1).GetComponentInChildren<Text> ().text = VarManager.pricePackInApp[13];
	}

	public void triggerMenuBehaviorOther(int i){
		switch (i) {
		case 0:
			// During the tutorial, closing works only at step 21, which also advances the tutorial
			// and removes the guide arrow.
			if (!VarManager.bolTutorial || VarManager.pasTutorial == 21) {
				if (VarManager.pasTutorial == 21) {
					VarManager.pasTutorial++;
					Destroy (VarManager.arrowObjInst.gameObject);
					VarManager.bolTutorialPop = false;
					LobbyManager.bolShowArrow = true;
				}
                AnimScalePos.animBol = false;
                ClosePop ();
				try {
					Firebase.Analytics.FirebaseAnalytics.LogEvent ("pop_noads_close");
				} catch {}
			}
		break;
		case 1:
		// Buttons 1 and 2 map to packs 0 and 1; buying is blocked during the tutorial.
		case 2:
			if (!VarManager.bolTutorial) {
				CumparaPachet (i - 1);
			}
		break;
		}
	}

	private void FinalBuyPack(){
		// Pack 0 turns ads off and hides the no-ads button; pack 1 sets openMinigame before
		// closing so the close skips the tween, then spawns the minigame pop-up at the origin.
		switch (alesPack) {
		case 0:
            VarManager.adsActive = false;
            VarManager.noAdsButton.GetComponent<Image>().enabled = false;
            ClosePop();
			try {
				Firebase.Analytics.FirebaseAnalytics.LogEvent ("pop_noads_inapp_completed");
			} catch{}
		break;
		case 1:
			openMinigame = true;
			ClosePop ();
			Vector3 vectPoz = new Vector3(0f,0f,0f);
			Instantiate (popMinigame , vectPoz, popMinigame.rotation);
		break;
		}
		VarManager.inAppBol = true;
		SaveLoadManager.Save ();
	}

	private void ClosePop(){
        bolAnimIdle = false;
		if (openMinigame) {
			ClosePopButton ();
		} else {
			// Shrinks to a tenth of its size over half a second and finishes closing only when the
			// tween completes.
			_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig ().scale (0.1f).setEaseType (GoEaseType.BackIn));
			_tweenScale.setOnCompleteHandler ((c) =>
				{
					ClosePopButton ();
				});
		}
	}
    private void ClosePopButton()
    {
		Analytics.CustomEvent ("pop_no_ads_close");
        // Moves the pop-up 20 units left of the camera in the Lobby, or to x = -20 elsewhere,
        // before it is destroyed.
        if (SceneManager.GetActiveScene().name == "Lobby")
        {
            pop.position = new Vector3(VarManager.positionCamera.x - 20, pop.position.y, 0f);
            LobbyManager.VerifyPriceUpgrade();
            LobbyManager.VerifyStars();
        }
        else
        {
            pop.position = new Vector3(-20, pop.position.y, 0);
        }
        VarManager.bolPopOther = false;
        VarManager.bolAnimObjPop = false;

        // Buttons come back only in the Lobby and only when neither another pop-up nor the
        // minigame is opening.
        if (SceneManager.GetActiveScene().name == "Lobby" && !bolOtherOpen && !openMinigame)
        {
            enableButtons();
        }

        Destroy(popCanvas.transform.gameObject);
    }

	/// <summary>
	/// The pack is recorded so FinalBuyPack knows what to grant; the bolCumpara check keeps a
	/// second purchase from starting while one is pending.
	/// </summary>
	private void CumparaPachet(int i){
		alesPack = i;
		switch (i) {
		case 0:
            if (!bolCumpara)
            {
                bolCumpara = true;
                Purchaser.BuyProductID("noads");
			}
		break;
		case 1:
            if (!bolCumpara)
            {
                bolCumpara = true;
                Purchaser.BuyProductID("5giftpackage");
			}
		break;
		}
		SaveLoadManager.Save ();
	}
	private void enableButtons(){
		EnableDisableManager.enableButtons1();
	}
	private void disableButtons(){
		EnableDisableManager.disableButtons2();
	}
}
