/*
 * Runs the team-gift pop-up, which offers a free gift after a wait or by rewarded video, plus a
 * paid pack. Start points the canvas at the main camera, logs analytics and calls StartLoadPop,
 * which fills prices, picks the visible controls and disables the lobby buttons. Each frame,
 * Update counts down from VarManager.dataStartGift for Item.minGiftTeam minutes until the video
 * option unlocks, polls Purchaser for a pending purchase and runs a delayed after-video step. The
 * pop-up, canvas, tween and openMinigame are static so the static close methods can reach them;
 * each new instance's Start overwrites them. Closing either tweens the pop-up down or, when a
 * follow-up pop-up is opening, destroys it at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Firebase;
using Firebase.Analytics;


public class PopGiftTeam : MonoBehaviour {

    public Button close;
    public Transform[] pack;
    public Transform packGift, popMinigame;

    static Transform pop = null;
    static Canvas popCanvas;
    static AbstractGoTween _tweenScale;
    Vector3 originalPos;

    Button[] but;
    static Vector3 vectPoz;

	public Transform arrow;
    bool bolOtherOpen;

    static Color tmpColor;

    public static bool bolAnimIdle;
    float timpAnim = 0.5f;

    float[] costPack;
    /// <summary>
    /// True when another pop-up replaces this one, which skips the close tween and keeps the lobby
    /// buttons disabled.
    /// </summary>
    static bool openMinigame;

    System.DateTime dateTimeSpent;

    int minuteRamase, oreRamase, secRamase;

    /// <summary>
    /// True from the purchase request until Purchaser reports completion; it blocks a second
    /// request meanwhile.
    /// </summary>
    bool bolCumpara;
    int alesPack;

    static bool bolFinalVideo;
    static float timeFinalVideo;

	void Start () {

        pop = this.transform;
        popCanvas = this.transform.parent.GetComponent<Canvas>();
        popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popCanvas.worldCamera = Camera.main;


        openMinigame = false;

        costPack = new float[] {2.99f, 2.99f};
        bolCumpara = false;

        Analytics.CustomEvent("pop_gift_team_open");

        bolFinalVideo = false;

        StartLoadPop();

	}//void Start () {}


    void Update () {

        dateTimeSpent = System.DateTime.Now;
        // This block runs only while the gift is active and the video is still locked; setting
        // giftTeamVideo once the wait is over stops it on later frames.
        if(VarManager.bolGiftTeam && !VarManager.giftTeamVideo){
            double hoursPassed = (dateTimeSpent - VarManager.dataStartGift).TotalHours;
            double minutesPassed = (dateTimeSpent - VarManager.dataStartGift).TotalMinutes;
            double secPassed = (dateTimeSpent - VarManager.dataStartGift).Seconds;

            if(minutesPassed >= Item.minGiftTeam){
                VarManager.giftTeamVideo = true;
            }
            else{

                // Example with minGiftTeam 120 and 30.4 minutes passed: minuteLeftFinal 90 gives 1
                // hour and 90 - 60 - 1 = 29 minutes. With 120 left, the exact-hour case gives 1h
                // 59m. Seconds count down as 59 minus the seconds part of the elapsed span.
                int minuteLeftFinal = Item.minGiftTeam - (int)minutesPassed;
                minuteRamase = 0;
                oreRamase = minuteLeftFinal/60;
                secRamase = 59 - (int)secPassed;
                if(minuteLeftFinal == (oreRamase*60)){
                    oreRamase -= 1;
                    minuteRamase = 59;
                }else{
                    minuteRamase = minuteLeftFinal - (oreRamase*60) - 1;
                }
            }

           if(VarManager.giftTeamVideo){
               LoadDatePop();
           }
           else{
                packGift.GetChild(4).GetComponent<Text>().text = "" + oreRamase + "h " + minuteRamase +"m " + secRamase + "s";
           }
        }

        if(bolCumpara){
            // Waits until Purchaser says the purchase finished, then grants the pack only on
            // success.
            if(Purchaser.finalCumpara){
                bolCumpara = false;
                if(Purchaser.succesBol){
                    FinalBuyPack();
                }else{
                    Debug.Log("Nu poate sa cumpere!!!");
                }
            }
        }

        // Counts frame time down and opens the after-video pop-up once the time runs out.
        if(bolFinalVideo){
			timeFinalVideo -= Time.deltaTime;
			if(timeFinalVideo < 0){
				bolFinalVideo = false;
                LoadAfterVideo();
			}
        }

    }//void Update () {}


    void StartLoadPop(){

        VarManager.bolPopOther = true;
        popCanvas.enabled = true;

        LoadDatePop();

        disableButtons();
        VarManager.bolAnimObjPop = true;
        bolAnimIdle = true;

        // Analytics failures are swallowed so they cannot interrupt opening or closing the pop-up.
        try {
            FirebaseAnalytics.LogEvent("pop_teamgift_open");
        }catch{}

    }//void StartLoadPop(){}


    /// <summary>
    /// When the video is unlocked, children 0–2 and the pack[0] image are shown and the countdown
    /// texts (children 3 and 4) are hidden; otherwise the reverse.
    /// </summary>
    void LoadDatePop(){

        pack[1].GetChild(1).GetComponentInChildren<Text>().text = VarManager.pricePackInApp[13];

        if(VarManager.giftTeamVideo){
            packGift.GetChild(0).GetComponent<Image>().enabled = true;
            packGift.GetChild(1).GetComponent<Image>().enabled = true;
            packGift.GetChild(2).GetComponent<Text>().enabled = true;

            pack[0].GetComponent<Image>().enabled = true;

            packGift.GetChild(3).GetComponent<Text>().enabled = false;
            packGift.GetChild(4).GetComponent<Text>().enabled = false;
        }
        else{
            packGift.GetChild(0).GetComponent<Image>().enabled = false;
            packGift.GetChild(1).GetComponent<Image>().enabled = false;
            packGift.GetChild(2).GetComponent<Text>().enabled = false;

            pack[0].GetComponent<Image>().enabled = false;

            packGift.GetChild(3).GetComponent<Text>().enabled = true;
            packGift.GetChild(4).GetComponent<Text>().enabled = true;
        }

    }//void LoadDatePop(){}


    public void triggerMenuBehaviorOther(int i){

        switch (i) {

            case 0: // X butonn        

                // During the tutorial the close button works only at step 21, which advances the
                // step, removes the tutorial arrow and lets the lobby show its arrow again.
                if(!VarManager.bolTutorial || (VarManager.pasTutorial == 21)){

                    if(VarManager.pasTutorial == 21){
                        VarManager.pasTutorial += 1;
                        Destroy(VarManager.arrowObjInst.transform.gameObject);

                        VarManager.bolTutorialPop = false;
                        LobbyManager.bolShowArrow = true;                        
                    }

					AnimScalePos.animBol = false;
                    ClosePop();
                }

            break;

            case 1://video
            // Buttons 1 and 2 map to CumparaPachet indexes 0 (video) and 1 (in-app), but only
            // outside the tutorial.
            case 2://in app

                if(!VarManager.bolTutorial){
				    CumparaPachet(i-1);
                }

            break;



        }

    }//public void triggerMenuBehaviorOther(int i){}


    static void ClosePop(){

        bolAnimIdle = false;

        // With a follow-up pop-up opening, this pop-up is destroyed right away instead of after
        // the shrink tween.
        if(openMinigame){
            ClosePopButton();
        }
        else{

            _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig()
                .scale(0.1f)
				.setEaseType( GoEaseType.ElasticIn )
                );

            _tweenScale.setOnCompleteHandler( c => {
                ClosePopButton();
            });

        }

    }//void ClosePop(){}

    static void ClosePopButton(){

        Analytics.CustomEvent("pop_gift_team_close");

        VarManager.bolPopOther = false;
        VarManager.bolAnimObjPop = false;

        // Lobby buttons come back only when no follow-up pop-up is taking over.
        if(SceneManager.GetActiveScene().name == "Lobby" && !openMinigame){
            enableButtons();
        }

        Destroy(popCanvas.transform.gameObject);

        try {
        FirebaseAnalytics.LogEvent("pop_teamgift_close");
        }catch{}

    }//static void ClosePopButton(){}

    void CumparaPachet(int i){

        switch (i){
            case 0://GetGift video

                VarManager.clasaVideo = "Team";
                // The video plays only after GDPR consent and when VerifyVideoDay allows it;
                // without consent the GDPR pop-up is shown instead.
                if(VarManager.gdprAccept){

                    bool verificVideo = VerifyVideoDay.VerificaVideo();
                    if(verificVideo){
                        var options = new ShowOptions { resultCallback = FinishVideoRewarded };
                        Advertisement.Show("rewardedVideo", options);
                    }
                }
                else{
                    VarManager.popGdpr.enabled = true;
                }

            break;

            case 1://in app

                if(!bolCumpara){
                    bolCumpara = true;
                    Purchaser.BuyProductID("5giftpackage");
                }

            break;

        }

        // Saving runs after either branch, even when no video was shown or a purchase was already
        // pending.
        SaveLoadManager.Save();

    }//void CumparaPachet(int i){}


    private void FinalBuyPack(){//called after user's purchase sucessful
        
        // Set before ClosePop so the pop-up is destroyed immediately and the lobby buttons stay
        // disabled for the minigame pop-up.
        openMinigame = true;
        ClosePop();
        Vector3 vectPoz = new Vector3(0f, 0f, 0f);
        Instantiate(popMinigame, vectPoz, popMinigame.rotation);

        VarManager.inAppBol = true;
        SaveLoadManager.Save();

        try {
        FirebaseAnalytics.LogEvent("pop_teamgift_5gifts_inapp_completed");
        }catch{}

    }//void FinalBuyPack(){}

    private void FinishVideoRewarded(ShowResult result)
    {
        // Only a finished video grants the gift; skipped or failed results do nothing.
        switch(result)
        {
            case ShowResult.Finished:                

                LoadAfterVideo();

                break;

        }
    }//private void FinishVideoRewarded(ShowResult result)


    private void LoadAfterVideo(){
        // Same handoff as FinalBuyPack: set openMinigame first, open popUp[28], then close this
        // pop-up without the tween.
        openMinigame = true;
        vectPoz = new Vector3(0f, 0f, 0f);
        Instantiate(LobbyManager.popUp[28], vectPoz, LobbyManager.popUp[28].rotation);
        ClosePop();

        Debug.Log("LoadAfterVideo!!!");

        try {
        FirebaseAnalytics.LogEvent("pop_teamgift_videocompleted");
        }catch{}

    }//private void LoadAfterVideo(){}


    static void enableButtons(){
        EnableDisableManager.enableButtons1();

    }//static void enableButtons(){}

    void disableButtons(){
        EnableDisableManager.disableButtons2();

    }//void disableButtons(){}

}//public class PopGiftTeam : MonoBehaviour {}
