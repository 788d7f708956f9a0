/*
 * Shows and runs the failed-level popup. Start copies inspector references into static fields,
 * works out the current extra-time price and then calls StartLoadPop, which credits the level's
 * earnings and tweens the panel in. Update then counts the earned figure up one unit per frame and
 * plays a three-coin fly-out through animEffectFct and the ScaleUp/ScaleDown chain.
 * triggerMenuBehavior handles the buttons: going to the lobby, retrying, buying extra time or
 * opening the power popup. A purchase plays a short coin sequence in Update and finishes in
 * OnShowCompleted, which resumes the level and destroys the popup canvas.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using Firebase.Analytics;
using Assets.SimpleAndroidNotifications;

public class EndDayFail : MonoBehaviour
{
    public Text txtGoalFail;
    public Text txtEarnFail;
    public Text txtCoinsFail;
    public Transform coinsObj;
    public Transform coinsPref;
    public Transform locCoin;
    public Transform btTry;
    public Transform btLogin;
    public Transform animFire;
    /// <summary>
    /// Static so that animFireworksPower can be called without an instance; Start assigns it from
    /// animFire.
    /// </summary>
    public static Transform animFireworks;
    public Transform btGet;
    public Sprite getSprite;
    public Sprite btGetSprite;
    public Transform btPower;
    public static Transform powerBtn;
    /// <summary>
    /// Static copies of inspector fields, filled in Start, so that the static animation methods can
    /// reach them. Any static method that uses them must run after Start.
    /// </summary>
    private static Transform coinsObjGame;
    private static Transform loc2;

    private static Transform popFail;
    private static Canvas popFailCanvas;
    private static Vector3 originalPos;
    public static bool animTextBol;
    private static AbstractGoTween _tweenScale;
    private static Text txt1Fail;
    private static Text txt2Fail;
    private static Text txt3Fail;
    public static int scorCreste;
    private static int _nrTween;
    private static AbstractGoTween _tween;
    /// <summary>
    /// Holds the three coin tweens, indexed 0 to 2 and created in Start.
    /// </summary>
    private static AbstractGoTween[] _tweenCoins;
    private static bool animEffectBol;
    /// <summary>
    /// Seconds left before the next coin step. It starts at 1 s, and each step in animEffectFct
    /// sets it to 0.1 s.
    /// </summary>
    private static float timeAnim = 1;
    private static int nrAnim;
    private static float timeAnimCoins = 1;
    private static int nrAnimCoins;
    private static Vector3 vectAnim;
    public static Vector3 vectTween;
    public static Vector3 vectTweenCoins;
    public static bool bolAnimHeart;
    private static Vector3 vectPoz;
    private static bool bolShowVideo;
    private static Vector3 vectBt;
    /// <summary>
    /// True while a bought extra-time coin sequence is playing. It blocks every button and drives
    /// InstantiateCoinsDouble from Update.
    /// </summary>
    private static bool clickDouble;
    /// <summary>
    /// Set once a close or retry has started, so that a second click cannot start another exit
    /// tween.
    /// </summary>
    private bool clickClose;
    private DateTime dateNow;
    /// <summary>
    /// The extra-time price for this popup. It is computed in Start, shown on btGet, charged in
    /// case 2, and doubled into VarManager in OnShowCompleted.
    /// </summary>
    private int priceExtra;

    void Start()
    {
        popFail = transform;
        // The popup's parent must carry a Canvas, which is switched to camera space so that the
        // popup shares world coordinates with the coin sprites and the main camera.
        popFailCanvas = transform.parent.GetComponent<Canvas>();
        popFailCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popFailCanvas.worldCamera = Camera.main;
        txt1Fail = txtGoalFail;
        txt2Fail = txtEarnFail;
        txt3Fail = txtCoinsFail;
        animFireworks = animFire;
        powerBtn = btPower;
        coinsObjGame = coinsObj;
        Debug.Log("Are inventar pe video???   "+bolShowVideo);
        if (VarManager.bolTutorial)
        {
            btLogin.GetComponent<Image>().enabled = false;
        }
        // On the first purchase cycle the price resets to the base Item.pretExtraTimp. Otherwise
        // the stored price is halved once for each started 10 minutes since dateTimeExtra, but
        // never while it is at or below the base.
        if (VarManager.firstBolExtraTime)
        {
            VarManager.priceExtraTime = Item.pretExtraTimp;
            priceExtra = VarManager.priceExtraTime;
        }
        else
        {
            priceExtra = VarManager.priceExtraTime;
            dateNow = System.DateTime.Now;
            double hourLeft = (dateNow - VarManager.dateTimeExtra).TotalHours;
            double minuteLeft = (dateNow - VarManager.dateTimeExtra).TotalMinutes;
            // Example: base 10, stored price 40 and 25 minutes elapsed give multiple = ceil(2.5) =
            // 3. The price goes 40, then 20, then 10, and the third pass leaves it at 10 because
            // it is not above the base.
            float multiple = Mathf.Ceil((float)(minuteLeft / 10));
            if (minuteLeft >= 10)
            {
                for (int i = 0; i < multiple; i++)
                {
                    if (priceExtra > Item.pretExtraTimp)
                    {
                        priceExtra = priceExtra / 2;
                    }
                }
                // When the price has decayed back to the base, the cycle is flagged as fresh
                // again. The next purchase in OnShowCompleted then restarts the timer.
                if (priceExtra == Item.pretExtraTimp)
                {
                    VarManager.firstBolExtraTime = true;
                }
            }
        }
        SaveLoadManager.Save();
        // The extra-time button and its price label are hidden during the tutorial, matching the
        // tutorial guard in triggerMenuBehavior case 2.
        if (!VarManager.bolTutorial)
        {
            btGet.GetComponent<Image>().enabled = true;
            btGet.GetChild(0).transform.GetComponent<Image>().enabled = true;
            btGet.GetChild(1).GetComponentInChildren<Text>().text = "" + priceExtra;
        }
        else
        {
            btGet.GetComponent<Image>().enabled = false;
            btGet.GetChild(0).transform.GetComponent<Image>().enabled = false;
            btGet.GetChild(1).GetComponentInChildren<Text>().text = "";
        }

        // The retry button is shown only when the current level's entry in levelsValue is 1. level
        // is 1-based, hence the -1.
        if (VarManager.levelsValue[VarManager.level-1] == 1)
        {
            btTry.GetComponent<Image>().enabled = true;
        }
        else
        {
            btTry.GetComponent<Image>().enabled = false;
        }

        loc2 = locCoin;
        _tweenCoins = new AbstractGoTween[3];
        var TestGoal = Math.Round(VarManager.goalLevel, 2);
        var TestEarn = Math.Round(VarManager.earnLevel, 2);

        originalPos = new Vector3(transform.position.x, transform.position.y, 0);
        // The popup starts tiny and off to the left at x = -20. StartLoadPop then tweens it to
        // scale 0.8 at the origin.
        transform.localScale = new Vector3(0.1f, 0.1f, 0);
        popFail.position = new Vector3(-20, popFail.position.y, 0);
        bolAnimHeart = false;
        StartLoadPop();
    }

    void Update()
    {
        // Counts the displayed earnings up by one per frame until they reach the integer part of
        // earnLevel. For example, 25.7 takes 25 frames and stops at 25. Earnings of 0 skip the
        // coin animation entirely.
        if (animTextBol)
        {
            if (scorCreste < (int)VarManager.earnLevel)
            {
                scorCreste++;
                txt2Fail.text = "" + scorCreste;
                txt3Fail.text= "" + scorCreste;
            }
            else
            {
                animTextBol = false;
                if ((int)VarManager.earnLevel > 0)
                {
                    animEffectBol = true;
                }
            }
        }
        else
        {
            // After the count-up ends, animEffectFct fires once when timeAnim first goes negative,
            // and then every 0.1 s, for nrAnim 0, 1 and 2. The third step clears animEffectBol.
            if (animEffectBol)
            {
                timeAnim -= Time.deltaTime;
                if (timeAnim < 0)
                {
                    animEffectFct();
                    nrAnim++;
                }
            }
        }

        // Purchase sequence: InstantiateCoinsDouble is called each time timeAnimCoins runs out,
        // and it sets the next delay itself.
        if (clickDouble)
        {
            timeAnimCoins -= Time.deltaTime;
            if (timeAnimCoins < 0)
            {
                InstantiateCoinsDouble();
            }
        }


    }

    /// <summary>
    /// Steps through nrAnimCoins. Values 0 to 2 spawn a coin prefab at loc2, 0.1 s apart. At 3 it
    /// waits 0.5 s. At 4 it ends the sequence and calls OnShowCompleted.
    /// </summary>
    private void InstantiateCoinsDouble()
    {
        if (nrAnimCoins < 3)
        {
            Instantiate(coinsPref, loc2.position, coinsPref.rotation);
            timeAnimCoins = 0.1f;
            nrAnimCoins++;
        }
        else
        {
            if (nrAnimCoins == 3)
            {
                timeAnimCoins = 0.5f;
                nrAnimCoins++;
            }
            else
            {
                clickDouble = false;
                OnShowCompleted();
            }
        }
    }

    /// <summary>
    /// Reveals coin sprite nrAnim and tweens it to loc2 at scale 20 over 0.3 s. Each completion
    /// snaps a sprite back to vectAnim at scale 100 and hides it.
    /// </summary>
    private static void animEffectFct()
    {
        vectAnim = popFailCanvas.transform.position;
        switch (nrAnim)
        {
            case 0:
            case 1:
            case 2:
                timeAnim = 0.1f;
                // vectAnim is captured only on the first step. Later steps read the canvas
                // position into it instead. The completion handlers read vectAnim when they run,
                // not when they were created.
                if (nrAnim == 0)
                {
                    _nrTween = 0;
                    vectAnim = coinsObjGame.GetChild(0).transform.position;
                }

                vectTween = new Vector3(Camera.main.transform.position.x + 2.5f, Camera.main.transform.position.y + 2.1f, 0);

                coinsObjGame.GetChild(nrAnim).GetComponent<SpriteRenderer>().enabled = true;
                _tweenCoins[nrAnim] = Go.to(coinsObjGame.GetChild(nrAnim).transform, 0.3f, new GoTweenConfig()
                         .scale(20)
                         .position(loc2.position)


                         );
                // The handler indexes sprites by _nrTween, the count of finished tweens, rather
                // than by nrAnim. After the third completion it starts the coins-button pulse.
                _tweenCoins[nrAnim].setOnCompleteHandler((c) =>
                {
                    coinsObjGame.GetChild(_nrTween).transform.GetComponent<SpriteRenderer>().enabled = false;
                    _tweenCoins[_nrTween] = Go.to(coinsObjGame.GetChild(_nrTween).transform, 0.01f, new GoTweenConfig()
                        .scale(100) 
                        .position(vectAnim)           
                        );
                    _nrTween++;
                    if (_nrTween == 3)
                    {
                        ScaleUpElemUI();
                    }
                });
                if (nrAnim == 2)
                {
                    animEffectBol = false;
                }
                break;
        }
    }

    /// <summary>
    /// Spawns a copy of the fireworks prefab at the power button's x and y with z set to 0. It
    /// relies on Start having set animFireworks and powerBtn.
    /// </summary>
    public static void animFireworksPower()
    {
        vectAnim = new Vector3(powerBtn.transform.position.x, powerBtn.transform.position.y, 0);

        Instantiate(animFireworks, vectAnim,  animFireworks.rotation);
    }

    /// <summary>
    /// Hides all three coin sprites and then pulses the coins button: it scales to 0.8 over 0.1 s,
    /// and ScaleDownElemUI returns it to 0.7 and writes the updated score.
    /// </summary>
    private static void ScaleUpElemUI()
    {
        for (int i = 0; i < 3; i++)
        {
            coinsObjGame.GetChild(i).transform.GetComponent<SpriteRenderer>().enabled = false;
        }

        _tween = Go.to(VarManager.coinsButton.transform, 0.1f, new GoTweenConfig()
            .scale(0.8f));
        _tween.setOnCompleteHandler((c) =>
        {
            ScaleDownElemUI();
        });
    }

    private static void ScaleDownElemUI()
    {
        _tween = Go.to(VarManager.coinsButton.transform, 0.1f, new GoTweenConfig()
            .scale(0.7f));
        _tween.setOnCompleteHandler((c) =>
        {
            VarManager.coinsButton.GetComponentInChildren<Text>().text = "" + (int)VarManager.scor;
        });
    }

    /// <summary>
    /// Static so that it can be re-run without an instance, but it reads static fields that only
    /// Start assigns. It sets the end-of-level flags, resets the counters and labels, and credits
    /// earnLevel to the score at once.
    /// </summary>
    public static void StartLoadPop()
    {
        VarManager.bolPopOther = true;
        VarManager.bolFinal = false;
        VarManager.bolFinalFail = true;
        scorCreste = 0;
        nrAnim = 0;
        txt1Fail.text = "" + (int)VarManager.goalLevel;
        txt2Fail.text = "0";
        txt3Fail.text = "0";
        popFailCanvas.enabled = true;
        VarManager.coinsButton.GetComponent<Image>().enabled = true;
        VarManager.coinsButton.GetComponentInChildren<Text>().enabled = true;
        // The integer part of the earnings is added and saved before any animation runs. The coins
        // label only shows the new total when the open tween completes, and again after the pulse.
        VarManager.scor += (int)VarManager.earnLevel;
        SaveLoadManager.Save();
        VarManager.heartsButton.GetComponentInChildren<Text>().text = "" + VarManager.hearts + "/5";
        _tweenScale = Go.to(popFail, 0.5f, new GoTweenConfig()
            .scale(0.8f)
            .position(new Vector3(0, 0, 0))
            .setEaseType(GoEaseType.BackOut)
            );
        // Once the panel has finished opening, it enables the object, heart and power animations
        // that other scripts poll through these flags.
        _tweenScale.setOnCompleteHandler((c) =>
        {
            VarManager.coinsButton.GetComponentInChildren<Text>().text = "" + (int)VarManager.scor;
            VarManager.bolAnimObj = true;
            bolAnimHeart = true;
            VarManager.animPower = true;
        });


    }

    /// <summary>
    /// Button dispatcher. 0 goes to the lobby, 1 retries, 2 buys extra time and 3 opens the power
    /// popup. The first three need the popup's Image to be enabled and no purchase in progress.
    /// Cases 0 and 1 also need no exit already started.
    /// </summary>
    public void triggerMenuBehavior(int i)
    {
        switch (i)
        {
            // Takes a heart, shrinks the popup over 0.5 s and then clears every end-of-level flag.
            // It loads the Lobby and requests an interstitial. pierdeViata is set only when hearts
            // remain and hearts are not unlimited.
            case 0:
                if (transform.GetComponent<Image>().enabled && clickDouble == false && !clickClose)
                {
                    clickClose = true;
                    VarManager.bolLevel = false;
                    VarManager.coinsButton.GetComponent<Image>().enabled = false;
                    VarManager.coinsButton.GetComponentInChildren<Text>().enabled = false;
                    PierdeViata();

                    _tweenScale = Go.to(popFail, 0.5f, new GoTweenConfig()
                        .scale(0.1f)
                        .setEaseType(GoEaseType.BackIn)
                        );
                    _tweenScale.setOnCompleteHandler((c) =>
                    {
                        popFailCanvas.enabled = false;
                        VarManager.bolPopOther = false;
                        VarManager.bolFinal = false;
                        VarManager.bolFinalFail = false;
                        VarManager.bolAnimObj = false;
                        if (!VarManager.heartsUnlimited)
                        {
                            if (VarManager.hearts > 0)
                            {
                                VarManager.pierdeViata = true;
                            }
                        }
                        ClientiManager.levelOn = true;
                        LobbyManager.initLine = true;
                        if (VarManager.bolTutorial)
                        {
                            EnableDisableManager.enableButtons2();
                        }
                        SceneManager.LoadScene("Lobby");
                        LobbyManager.ShowInterstitial();
            
                        Destroy(popFailCanvas.transform.gameObject);
                    });
                }
                break;
            // The heart is taken before the check. If hearts are still above 0, the popup closes,
            // loads the Lobby and starts the level through LoadLevel.PlayGame. Otherwise it opens
            // the hearts popup, with popAles set to 5, and the retry popup stays open.
            case 1:
                if (transform.GetComponent<Image>().enabled && clickDouble == false && !clickClose)
                {

                    VarManager.coinsButton.GetComponent<Image>().enabled = false;
                    VarManager.coinsButton.GetComponentInChildren<Text>().enabled = false;
                    PierdeViata();
                    SaveLoadManager.Save();


                    if (VarManager.hearts > 0)
                    {
                        clickClose = true;
                        VarManager.bolLevel = false;
                        _tweenScale = Go.to(popFail, 0.5f, new GoTweenConfig()
                            .scale(0.1f)
                            .setEaseType(GoEaseType.BackIn)
                            );
                        _tweenScale.setOnCompleteHandler((c) =>
                        {

                            popFailCanvas.enabled = false;
                            VarManager.bolPopOther = false;
                            VarManager.bolFinalFail = false;
                            ClientiManager.levelOn = true;
                            SceneManager.LoadScene("Lobby");
                            LoadLevel.PlayGame();
                
                            Destroy(popFailCanvas.transform.gameObject);
                        });
                    }
                    else
                    {
                        vectPoz = new Vector3(0, 0, 0);
                        PopPlayManager.popAles = 5;

                        Instantiate(ClientiManager.popHeartsP, vectPoz, ClientiManager.popHeartsP.rotation);
                    }
                }
                break;
            // Blocked in the tutorial. If the score covers priceExtra, it deducts and saves the
            // price, logs the purchase and starts the coin sequence. Otherwise it opens the
            // no-coins popup.
            case 2:
                if (transform.GetComponent<Image>().enabled && clickDouble == false&&!clickClose&&!VarManager.bolTutorial)
                {
                    VarManager.coinsButton.GetComponent<Image>().enabled = true;
                    VarManager.coinsButton.GetComponentInChildren<Text>().enabled = true;
                    if (VarManager.scor >= priceExtra)
                    {
                        Analytics.CustomEvent(("coins_extraseconds" + priceExtra));
                        vectTweenCoins = new Vector3(btGet.transform.position.x, btGet.transform.position.y, 0);
                        vectBt = new Vector3(loc2.position.x, loc2.position.y, 0);
                        clickDouble = true;
                        timeAnimCoins = 0.1f; nrAnimCoins = 0;
                        VarManager.scor -= priceExtra;
                        SaveLoadManager.Save();


                        try
                        {
                            // Any exception from Firebase logging is swallowed, so the purchase
                            // still goes ahead.
                            FirebaseAnalytics.LogEvent("coins_used_extratime_" + priceExtra + "coins");
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        Time.timeScale = 1;
                        openPopNoCoins();
                    }
                }
                break;
            case 3:
                if (!clickDouble)
                {
                    vectPoz = new Vector3(0, 0, 0);
                    Instantiate(ClientiManager.popGetPower, vectPoz, ClientiManager.popGetPower.rotation);
                }
                break;
        }
    }

    /// <summary>
    /// Removes one heart unless hearts are unlimited or already at 0. It schedules a lives
    /// notification 1800 s for each missing heart out of 5. For example, 3 hearts left gives 2 ×
    /// 1800 = 3600 s.
    /// </summary>
    private void PierdeViata()
    {
        if (!VarManager.heartsUnlimited)
        {
            if (VarManager.hearts > 0)
            {
                VarManager.hearts--;
                int totalSec = (5 - VarManager.hearts) * 1800;
                NotificationGame.ScheduleLives(totalSec);
                // The refill timer start is recorded only if it is not already running, so an
                // earlier start time is kept.
                if (!VarManager.heartsTime)
                {
                    VarManager.heartsTime = true;
                    VarManager.dateTimeStart = System.DateTime.Now;
                }
            }
        }
    }
    private void openPopNoCoins()
    {
        Debug.Log("openPopNoCoins!!!");
        vectPoz = new Vector3(0, 0, 0);

        // Index 13 of LobbyManager.popUp is used here as the no-coins popup.
        Instantiate(LobbyManager.popUp[13], vectPoz, LobbyManager.popUp[13].rotation);
    }

    /// <summary>
    /// Finishes an extra-time purchase. On a fresh cycle it starts the decay timer, then stores
    /// double the price paid, so that 10 becomes 20. It gives the level 30 seconds and resumes it,
    /// then destroys the popup.
    /// </summary>
    void OnShowCompleted()
    {

        VarManager.coinsButton.GetComponent<Image>().enabled = false;
        VarManager.coinsButton.GetComponentInChildren<Text>().enabled = false;
        if (VarManager.firstBolExtraTime)
        {
            VarManager.firstBolExtraTime = false;
            VarManager.dateTimeExtra = System.DateTime.Now;
        }
        VarManager.priceExtraTime = priceExtra;
        VarManager.priceExtraTime *= 2;
        SaveLoadManager.Save();

        popFailCanvas.enabled = false;
        VarManager.bolPopOther = false;
        ClientiManager.timpLevel= 30;
        VarManager.bolLevel = true;
        ClientiManager.levelOn = true;
        ClientiManager.animTime = false;
        VarManager.bolFinalFail = false;

        
        ClientiManager.GetTimeVideo();

        Destroy(popFailCanvas.gameObject.gameObject);
    }

}
