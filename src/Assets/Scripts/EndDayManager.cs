/*
 * Runs the popup shown when a level is won. Start copies the inspector references into static
 * fields, fills the deal-pack button from parallel price tables and calls StartLoadPop.
 * StartLoadPop credits the level's coins and one star, unlocks the next level and the current
 * station's ingredients, advances VarManager.level, saves, and tweens the popup in. Update then
 * drives a timed sequence through the shared static nrAnim and timeAnim: an earnings count-up,
 * eight fireworks bursts, then a star and three coins that fly to the lobby counters and pulse
 * them. Button clicks go through triggerMenuBehavior, which starts a rewarded video, starts a
 * purchase that Update then polls on Purchaser, or closes and destroys the popup.
 */
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using System;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class EndDayManager : MonoBehaviour {

    public Text txtGoal;
    public Text txtEarn;
    public Text txtStars;
    public Text txtCoins;

    public Text txtPret;
    /// <summary>
    /// Static copy of txtPret, so that the static SetButtonDouble can change the price label.
    /// </summary>
    private static Text txtPretDouble;

    public Transform starsObj;
    public Transform coinsObj;

    public Button continueBtn;
    public Button closeBtn;
    public Transform doubleBtn;

    public Sprite[] spriteDouble;
    /// <summary>
    /// Static copy of spriteDouble. Index 0 is the video look of the double button and index 1 is
    /// the in-app look.
    /// </summary>
    private static Sprite[] spriteBtnDouble;

    public Transform packBtn;

    public Transform locStar;
    public Transform locCoin;

    public Transform animEffect;
    public Transform[] animFireworks;

    public Transform starsPrefab;
    public Transform coinsPrefab;

    public Transform popMinigame;
    public Sprite[] pack;

    
    /// <summary>
    /// Zero-based index of the highest unlocked level on the current map, found in StartLoadPop. If
    /// no level there is unlocked, it keeps the value from the previous popup.
    /// </summary>
    private static int nextLevel;

    private static Transform pop;
    private static Canvas popCanvas;
    private static Vector3 originalPos;
	/// <summary>
	/// Tween for the whole popup: it grows in from StartLoadPop and shrinks out when the popup is
	/// closed.
	/// </summary>
	private static AbstractGoTween _tweenScale;

    /// <summary>
    /// Static aliases of the four result texts, set in Start so the static StartLoadPop and Update
    /// code can write to them. txt2 and txt4 both show the running count-up.
    /// </summary>
    private static Text txt1;
    private static Text txt2;
    private static Text txt3;
    private static Text txt4;

    private static Sprite[] packSprite;

    private static Transform btPack;

    private static Transform anim1;
    private static Transform[] anim2;

    private static Transform stars;
    private static Transform coins;

    /// <summary>
    /// Phase flags for the Update sequence. The count-up, then fireworks, then flying effects run
    /// one after another, and only one phase is active at a time.
    /// </summary>
    private static bool animEffectBol;
    private static bool animFireBol;
    /// <summary>
    /// Step counter shared by the fireworks burst number, the effect step (0 star animation, 1 star
    /// flight, 2-4 coin flights) and the count of spawned doubling coins. Each phase resets it
    /// before use.
    /// </summary>
    private static int nrAnim;
    private static Vector3 vectAnim;
    /// <summary>
    /// Target point written before each flight and each doubling. It is public static, and nothing
    /// in this class reads it back.
    /// </summary>
    public static Vector3 vectTween;

    private static GameObject _audioS;

    private static Transform starsObjGame;
    private static Transform coinsObjGame;

    private static AbstractGoTween _tween;
    /// <summary>
    /// One tween slot for each of the three coin children, filled at index nrAnim-2 when steps 2 to
    /// 4 run.
    /// </summary>
    private static AbstractGoTween[] _tweenCoins;

    private static Transform loc1;
    private static Transform loc2;
    private static Vector3 vectStar;
    private static Vector3 vectCoin;

    public static bool finalLevelWin;
    /// <summary>
    /// Starts false, and nothing in this class sets it true, so the count-up begins only when
    /// another script sets it.
    /// </summary>
    public static bool animTextBol = false;

    /// <summary>
    /// Current value of the count-up. It rises by one each frame until it reaches earnLevel.
    /// </summary>
    public static int scorCreste = 0;

    /// <summary>
    /// Counts coin flights that have finished. Each completion handler acts on the child at this
    /// index, so the handlers assume the tweens finish in the order they started.
    /// </summary>
    private static int _nrTween;

    private static Button btnCont;

    public Transform arrow;
    private static Transform arrowPrefab;
    private static bool bolScale;

    /// <summary>
    /// One-shot request, cleared on the first Update that sees it, to place the tutorial arrow on
    /// the continue button.
    /// </summary>
    public static bool animCerc;

    public const string path = "dateLevel";

    private DateTime dateTime2;

    private static Vector3 vectBt;
    private static Transform btnDouble;

    public static int delayTween;

    /// <summary>
    /// While true, Update spawns the three coin prefabs that reward a double, using timeAnim for
    /// spacing and nrAnim as the count.
    /// </summary>
    private static bool clickDouble;

    /// <summary>
    /// Parallel pack tables indexed by startPack. The timePack entries at indexes 0-2 are minutes
    /// and the later ones are hours, as the labels in Start and the conversion in FinalBuyPack
    /// show.
    /// </summary>
    private int[] coinsPack;
    private int[] starsPack;
    private int[] timePack;
    private float[] costPack;
    /// <summary>
    /// Decimal copies of the prices, because Analytics.Transaction takes a decimal amount.
    /// </summary>
    private decimal[] costTransaction;

    /// <summary>
    /// Which of the eight packs this popup offers. It must stay within 0..7 for every table lookup.
    /// </summary>
    private int startPack;

    private bool openMinigame;

    /// <summary>
    /// Set when a purchase is requested. It blocks a second request and tells Update to wait for
    /// Purchaser.finalCumpara. alesPack then records what was bought: 0 for the 5x coins, 1 for the
    /// deal pack.
    /// </summary>
    private bool bolCumpara;
    private int alesPack;

    /// <summary>
    /// One-shot timer that plays sound 2 about 0.3 s after the popup opens.
    /// </summary>
    private bool soundBol = true;
    private float timpSound = 0.3f;

    /// <summary>
    /// Countdown that calls LoadAfterVideo when it runs out. Start clears the flag, and nothing in
    /// this class sets it.
    /// </summary>
    private static bool bolFinalVideo;
    private static float timeFinalVideo;

    /// <summary>
    /// Static timer shared by the fireworks, the flying effects and the doubling coins. It starts
    /// at 1 s, so the first fireworks burst comes one second after the count-up ends.
    /// </summary>
    private static float timeAnim = 1.0f;

    void Start()
    {
        VarManager.bolAnimScaleDouble = false;

        _audioS = GameObject.FindGameObjectWithTag("Audio");

        pop = this.transform;
        // The canvas is switched to camera space with the main camera, so that its world position
        // can be tweened in the same units as the camera and sprites.
        popCanvas = this.transform.parent.GetComponent<Canvas>();
        popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popCanvas.worldCamera = Camera.main;

        // Three slots, one for each flying coin in steps 2 to 4.
        _tweenCoins = new AbstractGoTween[3];

        bolFinalVideo = false;

        arrowPrefab = arrow;

        txt1 = txtGoal;
        txt2 = txtEarn;
        txt3 = txtStars;
        txt4 = txtCoins;

        anim1 = animEffect;
        anim2 = animFireworks;

        stars = starsPrefab;
        coins = coinsPrefab;

        starsObjGame = starsObj;
        coinsObjGame = coinsObj;

        loc1 = locStar;
        loc2 = locCoin;

        btnCont = continueBtn;

        btnDouble = doubleBtn;
        spriteBtnDouble = spriteDouble;
        txtPretDouble = txtPret;
        clickDouble = false;

        openMinigame = false;
        bolCumpara = false;

        coinsPack = new int[] { 400, 1700, 3500, 9000, 19000, 27000, 43000, 55000 };
        starsPack = new int[] { 0, 1, 3, 10, 21, 35, 55, 80 };
        timePack = new int[] { 0, 10, 30, 1, 12, 24, 35, 48 };
        costPack = new float[] { 1.69f, 7.99f, 14.99f, 34.99f, 65.99f, 89.99f, 134.99f, 164.99f };
		costTransaction = new decimal[] { 1.69m, 7.99m, 14.99m, 34.99m, 65.99m, 89.99m, 134.99m, 164.99m };

        // The star animator stays off until effect step 0 turns it on and replays it from the
        // start.
        starsObjGame.GetChild(0).GetComponent<Animator>().enabled = false;
        starsObjGame.GetChild(0).GetComponent<Animator>().StopPlayback();

    	btPack = packBtn;

    	packSprite = new Sprite[pack.Length];
		for (int i=0;i<pack.Length;i++) {
			packSprite[i] = pack[i];
		}

		// Example: with inAppNumber 1 and Item.nrSpot 3, startPack is 3, so the button shows x
		// 9000 coins, x 10 stars and "1 HOUR". Because FinalBuyPack caps inAppNumber at 2, the
		// index stays in range only while nrSpot - 1 is at most 5.
		startPack = VarManager.inAppNumber + (Item.nrSpot - 1);
		btPack.GetChild(3).GetComponent<Text>().text = "x " + coinsPack[startPack];
        btPack.GetChild(4).GetComponent<Text>().text = "x " + starsPack[startPack];
        // The unit label follows the timePack split: indexes below 3 are minutes, index 3 holds
        // the single hour, and higher indexes hold several hours.
        if (startPack < 3)
        {
            btPack.GetChild(5).GetComponent<Text>().text = string.Empty + timePack[startPack] + " MIN";
        }
        else if (startPack == 3)
        {
            btPack.GetChild(5).GetComponent<Text>().text = string.Empty + timePack[startPack] + " HOUR";
        }
        else
        {
            btPack.GetChild(5).GetComponent<Text>().text = string.Empty + timePack[startPack] + " HOURS";
        }
        btPack.GetChild(6).GetComponentInChildren<Text>().text = VarManager.pricePackInApp[startPack];

        // The popup starts at 0.1 scale and StartLoadPop's elastic tween grows it to 0.8.
        originalPos = new Vector3(transform.position.x, transform.position.y, 0.0f);
        transform.localScale = new Vector3(0.1f, 0.1f, 0.0f);

        dateTime2 = System.DateTime.Now;
        // Minutes since the last finished rewarded video. Once that reaches Item.min2x, the video
        // offer comes back. For example, a video 45 minutes ago with min2x at 30 sets doubleVideo;
        // FinishVideoRewarded clears it again.
        double t = (dateTime2 - VarManager.dateVideo).TotalMinutes;

        if (t >= Item.min2x)
        {
            VarManager.doubleVideo = true;
        }
        
        // Order matters here. StartLoadPop needs the static references assigned above, and
        // SetButtonDouble needs doubleVideo already decided.
        StartLoadPop();

        SetButtonDouble();
    }

    void Update()
    {
        // Delayed call to LoadAfterVideo, which runs on the first frame after the countdown passes
        // zero.
        if(bolFinalVideo)
        {
            timeFinalVideo -= Time.deltaTime;
            if(timeFinalVideo < 0)
            {
                bolFinalVideo = false;
                LoadAfterVideo();
            }
        }

        if (soundBol)
        {
            timpSound -= Time.deltaTime;
            if (timpSound < 0)
            {
                soundBol = false;
                // Any error from the audio object is swallowed so the popup keeps running.
                try
                {
                    if (VarManager.bolSound)
                    {
                        _audioS.GetComponent<PlaySounds>().PlaySound(2, false);
                    }
                }
                catch
                {

                }
            }
        }
        
        if (animTextBol)
        {
            // The count-up adds one per frame. An earnLevel of 120 therefore takes 120 frames, and
            // then control passes to the fireworks.
            if (scorCreste < (int)VarManager.earnLevel)
            {
                scorCreste++;
                txt2.text = string.Empty + scorCreste;
                txt4.text = string.Empty + scorCreste;
            }
            else
            {
                animTextBol = false;
                animFireBol = true;
            }
        }
        else if (animFireBol)
        {
            timeAnim -= Time.deltaTime;

            if (timeAnim < 0)
            {
                // Bursts 1 to 8 fire 0.3 s apart. When the timer runs out again after burst 8,
                // nrAnim goes back to 0 and effect step 0 starts at once.
                if (nrAnim < 8)
                {
                    nrAnim++;
                    timeAnim = 0.3f;
                    animFireworksFct();
                }
                else
                {
                    timeAnim = 1.0f;
                    nrAnim = 0;
                    animFireBol = false;
                    animEffectBol = true;
                    animEffectFct();
                }
            }
        }
        else if (animEffectBol)
        {
            timeAnim -= Time.deltaTime;

            if (timeAnim < 0)
            {
                // Each time the timer runs out, the next effect step starts. Steps 1 to 4 reset
                // timeAnim to 1 s or 0.1 s themselves, which sets how fast the next step follows.
                timeAnim = 1.0f;
                nrAnim++;

                animEffectFct();
            }
        }

        if (animCerc)
        {
            animCerc = !animCerc;
            // The arrow appears only on tutorial step 5 and only while the lobby allows it.
            // Clearing bolShowArrow stops it from being spawned twice.
            if (VarManager.bolTutorial && VarManager.pasTutorial == 5 && LobbyManager.bolShowArrow)
            {
                VarManager.bolScaleCerc = true;
                VarManager.scaleCerc = 0.02f;

                Instantiate(arrowPrefab, btnCont.transform.position, arrowPrefab.rotation);

                LobbyManager.bolShowArrow = false;
            }
        }

        if (clickDouble)
        {
            // This shares timeAnim with the effect phases. FinalBuyPack and FinishVideoRewarded
            // set it to 0.1 s before they turn clickDouble on.
            timeAnim -= Time.deltaTime;

            if (timeAnim < 0)
            {
                InstantiateCoinsDouble();
            }
        }

        // The purchase result is polled here rather than received by callback. FinalBuyPack runs
        // only when Purchaser reports success.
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

    private void InstantiateCoinsDouble()
    {
        // Three coins are spawned at the double button 0.1 s apart while nrAnim goes 0, 1, 2. The
        // fourth call turns clickDouble off.
        if (nrAnim < 3)
        {
            Instantiate(coins, vectBt, coins.rotation);
            timeAnim = 0.1f;
            nrAnim++;
        }
        else
        {
            clickDouble = false;
        }
    }

    private static void animFireworksFct()
    {
        LobbyManager.animFireworksFct(nrAnim);
    }

    private static void animEffectFct()
    {
        vectAnim = popCanvas.transform.position;

        // Effect steps. Step 0 plays the star animation. Step 1 flies the star to loc1. Steps 2, 3
        // and 4 fly coin children 0, 1 and 2 to loc2.
        switch (nrAnim)
        {
            case 0:
                // This point is relative to the popup canvas. Step 1 replaces it before anything
                // reads it.
                vectAnim = new Vector3(vectAnim.x + 0.5f, vectAnim.y - 0.65f, 0.0f);
                starsObjGame.GetChild(0).GetComponent<Animator>().enabled = true;
                starsObjGame.GetChild(0).GetComponent<Animator>().Play(string.Empty, 0, 0);

                if (VarManager.bolSound)
                {
                    _audioS.GetComponent<PlaySounds>().PlaySound(0);
                }
                break;
            case 1:
                // Remembers where the star sprite starts, so the completion handler can put it
                // back there hidden and at full scale.
                vectAnim = starsObjGame.GetChild(1).transform.position;
                vectTween = new Vector3(Camera.main.transform.position.x + 0.6f, Camera.main.transform.position.y + 2.1f, 0.0f);
                starsObjGame.GetChild(0).GetComponent<Animator>().enabled = false;
                starsObjGame.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                starsObjGame.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                _tween = Go.to(starsObjGame.GetChild(1).transform, 0.3f, new GoTweenConfig()
                    .scale(20, false)
                    .position(new Vector3(loc1.position.x, loc1.position.y, loc1.position.z), false));

                _tween.setOnCompleteHandler((c) =>
                {
                    // Resetting timeAnim here means the coin steps wait a full second after the
                    // star lands.
                    timeAnim = 1.0f;
                    _tween = Go.to(starsObjGame.GetChild(1).transform, 0.01f, new GoTweenConfig()
                    .scale(100, false)
                    .position(new Vector3(vectAnim.x, vectAnim.y, vectAnim.z), false));

                    starsObjGame.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

                    // Setting bolScale lets ScaleUpElemUI pulse the star counter. nrAnim is still
                    // 1 at this point, so the star button is chosen.
                    bolScale = true;
                    ScaleUpElemUI();
                    _nrTween = 0;
                });

                if (VarManager.bolSound)
                {
                    _audioS.GetComponent<PlaySounds>().PlaySound(0);
                }
                break;
            case 2:
            case 3:
            case 4:
                timeAnim = 0.1f;
                // vectAnim is taken only at step 2, from coin child 0. All three coins are
                // therefore sent back to child 0's position after they land.
                if (nrAnim == 2)
                {
                    _nrTween = 0;
                    vectAnim = coinsObjGame.GetChild(0).transform.position;
                }

                vectTween = new Vector3(Camera.main.transform.position.x + 2.5f, Camera.main.transform.position.y + 2.1f, 0.0f);
                coinsObjGame.GetChild(nrAnim-2).GetComponent<SpriteRenderer>().enabled = true;
                _tweenCoins[nrAnim - 2] = Go.to(coinsObjGame.GetChild(nrAnim-2).transform, 0.3f, new GoTweenConfig()
                    .scale(20, false)
                    .position(new Vector3(loc2.position.x, loc2.position.y, loc2.position.z), false));

                // The handler ignores which tween finished and uses _nrTween. Only the third
                // landing sets bolScale, so the coin counter pulses once and earlier calls to
                // ScaleUpElemUI do nothing.
                _tweenCoins[nrAnim - 2].setOnCompleteHandler((c) =>
                {
                    coinsObjGame.GetChild(_nrTween).GetComponent<SpriteRenderer>().enabled = false;
                    _tweenCoins[_nrTween] = Go.to(coinsObjGame.GetChild(_nrTween).transform, 0.01f, new GoTweenConfig()
                        .scale(100, false)
                        .position(new Vector3(vectAnim.x, vectAnim.y, vectAnim.z), false));
                    _nrTween++;
                    if (_nrTween == 3)
                    {
                        bolScale = true;
                    }
                    ScaleUpElemUI();
                });

                // Step 4 is the last one. Ending the phase here stops Update from calling again
                // with nrAnim 5, which no case handles.
                if (nrAnim == 4)
                {
                    animEffectBol = false;
                }
                break;
        }
    }

    private static void ScaleUpElemUI()
    {
        // Runs only when bolScale is set, and clears it at once so that one landing gives one
        // pulse. It grows the chosen lobby counter to 0.8, and ScaleDownElemUI then brings it back
        // to 0.7.
        if (bolScale)
        {
            bolScale = false;

            if (nrAnim == 1)
            {
                _tween = Go.to(VarManager.starsButton.transform, 0.1f, new GoTweenConfig()
                    .scale(0.8f, false));
            }
            else
            {
                _tween = Go.to(VarManager.coinsButton.transform, 0.1f, new GoTweenConfig()
                    .scale(0.8f, false));
            }

            _tween.setOnCompleteHandler((c) =>
            {
                ScaleDownElemUI();
            });
        }
    }

    private static void ScaleDownElemUI()
    {
        // nrAnim 1 means the star landed. Any other value is the coin steps. The counter text is
        // refreshed only after the shrink, so the new total appears at the end of the pulse.
        if (nrAnim == 1)
        {
            _tween = Go.to(VarManager.starsButton.transform, 0.1f, new GoTweenConfig()
                .scale(0.7f, false));

            _tween.setOnCompleteHandler((c) =>
            {
                VarManager.starsButton.GetComponentInChildren<Text>().text = string.Empty + VarManager.stars;
            });
        }
        else
        {
            _tween = Go.to(VarManager.coinsButton.transform, 0.1f, new GoTweenConfig()
                .scale(0.7f, false));

            _tween.setOnCompleteHandler((c) =>
            {
                VarManager.coinsButton.GetComponentInChildren<Text>().text = string.Empty + (int)VarManager.scor;
            });
        }
    }

    private static void SetButtonDouble()
    {
        
        // The double button stays hidden through tutorial step 5. After that it shows either the
        // video offer or the paid 4x offer.
        if (!VarManager.bolTutorial || VarManager.pasTutorial > 5)
        {
            btnDouble.GetComponent<Image>().enabled = true;

            // The video offer is used only while the cooldown has passed and nothing has been
            // bought yet. Once inAppBol is set, the paid offer stays. For example, with earnLevel
            // 50 the video label reads "+ 50" and the paid label reads "+ 200", matching the
            // amounts FinishVideoRewarded and FinalBuyPack add.
            if (VarManager.doubleVideo && !VarManager.inAppBol)
            {
                Debug.Log("Button double");
                btnDouble.GetComponent<Image>().sprite = spriteBtnDouble[0];
                btnDouble.GetChild(0).GetComponent<Text>().text = "+ " + (int)VarManager.earnLevel;
                txtPretDouble.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                Debug.Log("Button Inapp");
                btnDouble.GetComponent<Image>().sprite = spriteBtnDouble[1];
                btnDouble.GetChild(0).GetComponent<Text>().text = "+ " + ((int)VarManager.earnLevel)*4;
                txtPretDouble.GetComponent<Text>().text = "RON 12.99";
            }
            
        }
        else
        {
            btnDouble.GetComponent<Image>().enabled = false;
            txtPretDouble.text = string.Empty;
        }

    }
    
    public static void StartLoadPop()
    {
        // Lobby buttons stay disabled until the close handler in triggerMenuBehavior turns them
        // back on.
        disableButtons();

        finalLevelWin = true;
        VarManager.bolPopOther = true;

        scorCreste = 0;
        nrAnim = 0;

        txt1.text = string.Empty + (int)VarManager.goalLevel;
        txt2.text = "0";
        txt4.text = "0";

        // The credit is applied here, before any animation. The count-up only shows an amount that
        // has already been added.
        VarManager.scor += (int)VarManager.earnLevel;
        VarManager.stars++;
        // VarManager.level is 1-based, so index level-1 is the level just won. In levelsValue, 2
        // marks a level as won and 1 marks it as unlocked.
        VarManager.levelsValue[VarManager.level - 1] = 2;

        //DESBLOCAM CERINTE BUCATI
        if (VarManager.level < VarManager.levelsValue.Length && VarManager.levelsValue[VarManager.level] == 0)
        {
            // Index level is the next level. It is unlocked only if it exists and is still locked
            // (0). The per-station unlocks below run only when that unlock happens.
            VarManager.levelsValue[VarManager.level] = 1;
            switch (VarManager.statieCurenta)
            {
                case 0:
                    // Station 0 compares its ingredient unlock levels directly with the new level.
                    // The other stations add the station's first level, Item.numberLevelsNext[n],
                    // to each entry before comparing.
                    for (int i = 0; i < Item.levelIngredienteB.Count; i++)
                    {
                        if (VarManager.level + 1 == Item.levelIngredienteB[i])
                        {
                            VarManager.valueIngredientB[i] = 1;
                        }
                    }

                    //Tutoriale
                    if (!VarManager.adviceBol)
                    {
                        VerificaAdvice.VerifyAdvice(VarManager.level + 1, 0, 0);
                    }
                    break;
                case 1:
                    for (int i = 0; i < Item.levelIngredienteD.Count; i++)
                    {
                        // Example: level 12 with numberLevelsNext[1] at 10 matches an entry of 4,
                        // since 12 + 2 == 4 + 10.
                        if (VarManager.level + 2 == Item.levelIngredienteD[i] + Item.numberLevelsNext[1])
                        {
                            VarManager.valueIngredientD[i] = 1;
                        }
                    }

                    //Tutoriale
                    if (VarManager.level + 1 == Item.levelAdvices[5])
                    {
                        VerificaAdvice.VerifyAdvice(VarManager.level + 1, 1, 5);
                    }
                    else if(VarManager.level+1 == Item.levelAdvices[6])
                    {
                        // Clearing advice 5 and adviceBol and saving first ensures the next advice
                        // check runs for this level.
                        VarManager.valueAdvice[5] = false;
                        VarManager.adviceBol = false;
                        SaveLoadManager.Save();
                        if (!VarManager.adviceBol)
                        {
                            VerificaAdvice.VerifyAdvice(VarManager.level + 1, 1, 6);
                        }
                    }
                    else if (!VarManager.adviceBol)
                    {
                        VerificaAdvice.VerifyAdvice(VarManager.level + 1, 1, 6);
                    }
                    
                    break;
                case 2:
                    for (int i = 0; i < Item.levelIngredienteS.Count; i++)
                    {
                        if (VarManager.level + 2 == Item.levelIngredienteS[i] + Item.numberLevelsNext[2])
                        {
                            VarManager.valueIngredientS[i] = 1;
                        }
                    }

                    // Equipment is unlocked the first time its ingredient becomes available. The
                    // == 0 check keeps an equipment level that has already been upgraded.
                    if (VarManager.valueIngredientS[5] == 1 && VarManager.levelTigaiS[0] == 0)
                    {
                        VarManager.levelTigaiS[0] = 1;
                    }

                    if (VarManager.valueIngredientS[3] == 1 && VarManager.levelToaster == 0)
                    {
                        VarManager.levelToaster = 1;
                    }

                    //Tutoriale
                    if (!VarManager.adviceBol)
                    {
                        VerificaAdvice.VerifyAdvice(VarManager.level + 1, 2, 14);
                    }
                    break;
                case 3:
                    for (int i = 0; i < Item.levelIngredienteBD.Count; i++)
                    {
                        if (VarManager.level + 2 == Item.levelIngredienteBD[i] + Item.numberLevelsNext[3])
                        {
                            VarManager.valueIngredientBD[i] = 1;
                        }
                    }

                    if (VarManager.valueIngredientBD[0] == 1 && VarManager.levelPahareBD[0] == 0)
                    {
                        VarManager.levelPahareBD[0] = 1;
                    }

                    if (VarManager.valueIngredientBD[2] == 1 && VarManager.levelFriteuzaBD[0] == 0)
                    {
                        VarManager.levelFriteuzaBD[0] = 1;
                        VarManager.levelFarfuriiBD[0] = 1;
                    }

                    //Tutoriale
                    if (!VarManager.adviceBol)
                    {
                        VerificaAdvice.VerifyAdvice(VarManager.level + 1, 3, 22);
                    }
                    break;
                case 4:
                    // Station 4 follows the same pattern: ingredient unlocks, then equipment tied
                    // to ingredients 0 and 4, then its advice check.
                    for (int i = 0; i < Item.levelIngredienteHD.Count; i++)
                    {
                        if (VarManager.level + 2 == Item.levelIngredienteHD[i] + Item.numberLevelsNext[4])
                        {
                            VarManager.valueIngredientHD[i] = 1;
                        }
                    }

                    if (VarManager.valueIngredientHD[0] == 1 && VarManager.levelAparatFrappeHD[0] == 0)
                    {
                        VarManager.levelAparatFrappeHD[0] = 1;
                        VarManager.levelFrappeHD[0] = 1;
                    }

                    if (VarManager.valueIngredientHD[4] == 1 && VarManager.levelFriteuzaHD[0] == 0)
                    {
                        VarManager.levelFriteuzaHD[0] = 1;
                        VarManager.levelCartofiHD[0] = 1;
                    }

                    //Tutoriale
                    if (!VarManager.adviceBol)
                    {
                        VerificaAdvice.VerifyAdvice(VarManager.level + 1, 4, 29);
                    }
                    break;
                case 5:
                    for (int i = 0; i < Item.levelIngredienteP.Count; i++)
                    {
                        if (VarManager.level + 2 == Item.levelIngredienteP[i] + Item.numberLevelsNext[5])
                        {
                            VarManager.valueIngredientP[i] = 1;
                        }
                    }

                    if (VarManager.valueIngredientP[0] == 1 && VarManager.levelDozatorP == 0)
                    {
                        VarManager.levelDozatorP = 1;
                        VarManager.levelPahareP[0] = 1;
                    }

                    if (VarManager.valueIngredientP[7] == 1 && VarManager.levelTigaiP[0] == 0)
                    {
                        VarManager.levelTigaiP[0] = 1;
                        VarManager.levelFarfuriiP[0] = 1;
                    }

                    //Tutoriale
                    if (!VarManager.adviceBol)
                    {
                        VerificaAdvice.VerifyAdvice(VarManager.level + 1, 5, 35);
                    }
                    break;
            }
        }

    	// Scans the current map's block of levels. It starts at levelsAll.Length * hartaCurenta
    	// and checks levelsIn.Length entries. The last unlocked index wins, so nextLevel ends up
    	// as the highest unlocked level on that map.
    	for (int i=0;i<LobbyManager.levelsIn.Length;i++) {
    		if (VarManager.levelsValue[i+LobbyManager.levelsAll.Length*VarManager.hartaCurenta] == 1) {
    			nextLevel = i+LobbyManager.levelsAll.Length*VarManager.hartaCurenta;
    		}
    	}
        
        //ANALITICE
        Analytics.CustomEvent("level_num", new Dictionary<string, object> { { "level_num", VarManager.level } });

        //Facem next level
        if (VarManager.level - LobbyManager.levelsAll.Length * VarManager.hartaCurenta < LobbyManager.levelsIn.Length)
        {
            // While the won level lies inside the current map, play moves on to that highest
            // unlocked level, converted back to 1-based numbering.
            VarManager.level = (nextLevel+1);
        }
        else
        {
            VarManager.level++;     // the next island's first level, reached by the plane
            VarManager.animAvionBol = true;
            Debug.Log("Tb sa porneasca avion???");
        }

        // Reaching the first level of a station turns on that station's tutorial. It also clears
        // adviceBol so that advice checks run again.
        if (VarManager.level == Item.numberLevelsNext[1])
        {
            VarManager.bolTutorialDonuts = true;
            VarManager.adviceBol = false;
        }

        if (VarManager.level == Item.numberLevelsNext[2])
        {
            VarManager.bolTutorialSandwich = true;
            VarManager.adviceBol = false;
        }

        if (VarManager.level == Item.numberLevelsNext[3])
        {
            VarManager.bolTutorialBD = true;
            VarManager.adviceBol = false;
        }

        if (VarManager.level == Item.numberLevelsNext[4])
        {
            VarManager.bolTutorialHD = true;
            VarManager.adviceBol = false;
        }

        if (VarManager.level == Item.numberLevelsNext[5])
        {
            VarManager.bolTutorialPizza = true;
            VarManager.adviceBol = false;
        }

        // The tornado power-up tutorial starts on reaching level 7, but only if it has not been
        // seen yet. It grants one power and saves at once.
        if (VarManager.level == 7 && !VarManager.bolPowerUp)
        {
            VarManager.bolTutorialTornada = true;

            VarManager.power = 1;

            SaveLoadManager.Save();
        }
            
        // The tornado gift notification is cancelled and scheduled again from now, so each level
        // won restarts its timer.
        NotificationGame.CancelNotificationTornada();
        VarManager.dataStartCadouTornada = DateTime.Now;
        NotificationGame.CadouTornada();

        if (VarManager.bolRate)
        {
            VarManager.intrariRate++;
        }

        // Progress is saved before the popup animation starts, so it is not lost if the popup is
        // interrupted.
        SaveLoadManager.Save();

        popCanvas.enabled = true;
        // The popup starts 20 units left of the camera and swings to the origin with an elastic
        // ease while it grows from 0.1 to 0.8.
        pop.position = new Vector3(VarManager.positionCamera.x - 20, pop.position.y, 0);

        _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig()
            .scale(0.8f, false)
            .position(new Vector3(0.0f, 0.0f, 0.0f), false)
            .setEaseType(GoEaseType.ElasticOut));

        // The lobby's animation flag and the star and coin targets are set only after the popup
        // has settled.
        _tweenScale.setOnCompleteHandler((c) => {
            VarManager.bolAnimObj = true;

            vectStar = loc1.transform.position;
            vectCoin = loc2.transform.position;
        });
    }

    public void triggerMenuBehavior(int i)
    {
        // Clicks are ignored while fireworks or flying effects run, or while the video popup is
        // open. The count-up phase does not block them.
        if (!animEffectBol && !animFireBol && !VarManager.bolPopVideo)
        {
            // Button index 0 is the double offer, 1 and 2 close the popup, and 3 buys the deal
            // pack.
            switch (i)
            {
                case 0:
                    if (!VarManager.bolTutorial || VarManager.pasTutorial > 4)
                    {
                        // The doubling coins spawn at the button's own position, with the z value
                        // flattened to 0.
                        vectBt = new Vector3(btnDouble.transform.position.x, btnDouble.transform.position.y, 0);
                        vectTween = new Vector3(loc2.position.x + 2.0f, loc2.position.y, 0);

                        if (VarManager.doubleVideo && !VarManager.inAppBol)
                        {
                            VarManager.clasaVideo = "Endday";
                            // Without GDPR consent, the consent popup opens instead of the video.
                            // The video is shown only when VerifyVideoDay reports one is
                            // available, and its result arrives in FinishVideoRewarded.
                            if (VarManager.gdprAccept)
                            {
                                bool hasVideo = VerifyVideoDay.VerificaVideo();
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
                        }
                        else if (!bolCumpara)
                        {
                            // The paid double flows through the same purchase polling as the deal
                            // pack, with alesPack 0 marking it in FinalBuyPack.
                            bolCumpara = true;
                            alesPack = 0;
                            Purchaser.BuyProductID("coins5x");
                        }
                    }
                    break;
                case 1:
                case 2:
                    if (!VarManager.bolTutorial || VarManager.pasTutorial > 4)
                    {
                        // Closing on tutorial step 5 removes the tutorial arrow, lets the lobby
                        // show its next arrow, and moves the tutorial on one step. A missing arrow
                        // object is ignored.
                        if (VarManager.pasTutorial == 5)
                        {
                            try
                            {
                                Destroy(VarManager.arrowObjInst.gameObject);
                            }
                            catch
                            {

                            }
                            VarManager.bolTutorialPop = false;
                            VarManager.bolAnimScaleDouble = false;

                            LobbyManager.bolShowArrow = true;
                            VarManager.pasTutorial++;
                            SaveLoadManager.Save();
                        }

                        _tweenScale = Go.to(pop, 0.5f,
                        new GoTweenConfig()
                        .scale(0.1f, false)
                        .setEaseType(GoEaseType.ElasticIn));

                        // After the shrink, this hides the canvas, clears the popup flags,
                        // refreshes the lobby levels, re-enables buttons and shows an
                        // interstitial. Then it destroys the popup's canvas object together with
                        // this component.
                        _tweenScale.setOnCompleteHandler((c) => {
                            popCanvas.enabled = false;
                            VarManager.bolPopOther = false;
                            
                            LobbyManager.SetLevels();
                            
                            VarManager.bolAnimObj = false;
                            
                            enableButtons();
                            LobbyManager.ShowInterstitial();
                            Destroy(popCanvas.transform.gameObject);
                        });
                    }
                    break;
                case 3:
                    CumparaPachetDeal();
                    break;
            }
        }
    }

    private void FinalBuyPack()
    {
        if (alesPack == 0)
        {
			// The paid double adds four times the level earnings on top of the earnings
			// StartLoadPop already credited. The same three-coin spawn as the video reward runs
			// afterwards.
			VarManager.scor += 4*(int)VarManager.earnLevel;

			clickDouble = true;
			timeAnim = 0.1f;
			nrAnim = 0;

			try
			{
				Firebase.Analytics.FirebaseAnalytics.LogEvent("inapp_completed_5xcoins");
			}
			catch
			{
            }
            
            Analytics.CustomEvent("5x_coins_purchase_completed");

            // With inAppBol set just below, the button keeps its paid look. This call refreshes
            // the label amounts.
            SetButtonDouble();
        }
        else
        {
			VarManager.scor += coinsPack[startPack];
    		VarManager.stars += starsPack[startPack];

            string packName = "pack" + coinsPack[startPack];
            // Each pack is logged under a name built from its coin count, with its decimal price.
            Analytics.Transaction(packName, costTransaction[startPack], "USD");

            if (startPack > 0)
            {
                // A new unlimited-hearts window starts at zero only if none is running. A purchase
                // during an active window adds to what is left.
                if (!VarManager.heartsUnlimited)
                {
                    VarManager.heartsUnlimited = true;
                    VarManager.heartsTime = true;
                    VarManager.dateTimeStart = System.DateTime.Now;

                    VarManager.unlimitedHour = 0;
                }

                // Time is added in minutes. Index 2 adds 30, and index 4 adds 12 * 60 = 720.
                if (startPack < 3)
                {
                    VarManager.unlimitedHour += timePack[startPack];
                }
                else
                {
                    VarManager.unlimitedHour += timePack[startPack] * 60;
                }

                VarManager.heartsButton.transform.GetChild(1).GetComponent<Text>().enabled = false;
                VarManager.heartsButton.GetComponentInChildren<Text>().text = "∞";
            }

            VarManager.coinsButton.GetComponentInChildren<Text>().text = string.Empty + (int)VarManager.scor;
            VarManager.starsButton.GetComponentInChildren<Text>().text = string.Empty + VarManager.stars;

    		// Each deal purchase moves the next popup's offer up by one pack, until the offset
    		// reaches 2.
    		if (VarManager.inAppNumber < 2)
    		{
    			VarManager.inAppNumber++;
    		}

    		Debug.Log("Porneste minijoc!!");

    		openMinigame = true;
    		Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
			// The minigame popup is spawned at the world origin after a deal purchase.
			Instantiate(popMinigame, pos, popMinigame.rotation);
        }

        // Either purchase marks the player as a buyer. From then on SetButtonDouble shows the paid
        // offer instead of the video.
        VarManager.inAppBol = true;

        SaveLoadManager.Save();
    }

    private void CumparaPachetDeal()
    {
        if (!bolCumpara)
        {
            // The guard blocks a second request while Purchaser has not yet reported a result.
            bolCumpara = true;
            alesPack = 1;
            Purchaser.BuyProductID(VarManager.packInApp[startPack]);
        }
    }

    private void FinishVideoRewarded(ShowResult result)
    {
        // Only a finished video pays out. A skipped or failed one changes nothing, and the offer
        // stays available.
        if (result == ShowResult.Finished)
        {
            VarManager.scor += (int)VarManager.earnLevel;
            VarManager.doubleVideo = false;
            // This timestamp restarts the cooldown that Start compares with Item.min2x.
            VarManager.dateVideo = System.DateTime.Now;
            clickDouble = true;
            timeAnim = 0.1f;
            nrAnim = 0;

            LoadAfterVideo();
        }
    }

    private void LoadAfterVideo()
    {
        Analytics.CustomEvent("double_coins_video");

        // doubleVideo was just cleared, so the button switches to the paid offer.
        SetButtonDouble();

        try
        {
            // Firebase errors are swallowed, so an analytics failure cannot stop the reward flow.
            Firebase.Analytics.FirebaseAnalytics.LogEvent("video_completed_2xcoins");
        }
        catch
        {
        }

        Debug.Log("LoadAfterVideo!!!");
    }

    /// <summary>
    /// Undoes disableButtons, once the close animation has finished.
    /// </summary>
    private static void enableButtons()
    {
        EnableDisableManager.enableButtons2();
    }

    private static void disableButtons()
    {
        EnableDisableManager.disableButtons3();
    }
}
