/*
 * Shows a pop-up that lists kitchen upgrades three at a time, charges coins for them and writes
 * the new levels into VarManager. Start copies the inspector references into static fields and
 * calls StartLoadPop, which tweens the panel in. CountElemPop asks VerifyPriceUpgrade which of 13
 * fixed entries are on offer and at what price, filters them into parallel lists, and then calls
 * SetElemPop to fill the three slots of the page that starts at nrStart. Button presses go to
 * triggerMenuBehaviorOther, which pages, closes, or calls CumparaElement to buy; the list is
 * rebuilt at once, or after a short animation run from Update for plate and fries items. Every
 * static method works through fields that Start fills, so Start must have run before any of them
 * is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class StartPopUpgradeOther : MonoBehaviour
{
    /// <summary>
    /// Per-slot UI references. SetElemPop indexes them by slot 0..2 on the current page, so each
    /// array needs at least three entries.
    /// </summary>
    public Transform[] elementePop;
    public Transform[] iconPop;
    public Button[] butPackPop;
    public Button[] butNext;
    public Text[] textNamePop;
    public Text[] textValuePop;
    /// <summary>
    /// Sprite tables looked up with the values stored in tipElemAll and tipIconAll.
    /// </summary>
    public Sprite[] elemente;
    public Sprite[] icon;

    /// <summary>
    /// Per-slot background images. SetElemPop uses bgSprite[0] or [1] by icon type, and bgSprite[2]
    /// for entries with no icon or with tipBut 2.
    /// </summary>
    public Transform[] bgPack;
    public Sprite[] bgSprite;
    static Transform[] bgPackPop;
    static Sprite[] bgSpritePop;

    public Button close;
    static Button closeBtn;
    public Transform effect;

    /// <summary>
    /// Panel transform and its parent canvas. The canvas is enabled on open and disabled, then
    /// destroyed, when the close tween finishes.
    /// </summary>
    static Transform pop;
    static Canvas popCanvas;

    /// <summary>
    /// Holds the most recent tween. Open, close and purchase animations all reuse it.
    /// </summary>
    static AbstractGoTween _tweenScale;

    static Transform[] elementeAll;
    static Transform[] iconAll;
    static Sprite[] elementeSprite;
    static Sprite[] iconSprite;
    static Button[] butPack;
    static Button[] butNextPrev;
    static Text[] textName;
    static Text[] textValue;

    /// <summary>
    /// Index in the filtered lists of the entry shown in slot 0. Every assignment keeps it a
    /// multiple of 3: 0, 3, 6 or 9.
    /// </summary>
    static int nrStart;

    /// <summary>
    /// Parallel tables of 13 entries in the fixed order set by CountElemPop. valueElem and
    /// pretElemAll use the same indices.
    /// </summary>
    static int[] tipElemAll;
    static int[] tipIconAll;
    public static float[] pretElemAll;
    static string[] tipUpgradeAll;

    static string[] nameItemAll;

    /// <summary>
    /// Filtered copies of the tables, holding only entries whose valueElem is above 0. tipBut keeps
    /// that valueElem value: 1 for a level step, 2 while the item's level is below 1.
    /// </summary>
    static List<int> tipElem;
    static List<int> tipIcon;
    static List<float> pretElem;
    static List<int> tipBut;
    static List<string> tipUpgrade;

    static List<string> nameItem;


    /// <summary>
    /// Per-entry state from VerifyPriceUpgrade: 0 hides the entry, 1 offers a level step, 2 offers
    /// an item whose level is still below 1.
    /// </summary>
    static int[] valueElem;
    /// <summary>
    /// Number of entries with valueElem above 0, recounted by VerifyPriceUpgrade.
    /// </summary>
    static int nrElemPop;

    static Transform animEffect;

    /// <summary>
    /// bolShop delays the list rebuild after a plate or fries purchase. bolTween blocks all button
    /// presses until that rebuild runs. timpAnim is the delay in seconds, and elemAles is the
    /// pressed slot (0..2) whose item gets animated.
    /// </summary>
    static bool bolShop;
    static bool bolTween;
    static float timpAnim;
    static int elemAles;
    static Vector3 vectAnim;

    public Transform arrow;
    static Transform arrowPrefab;

    /// <summary>
    /// startTimp starts a countdown of timeSta seconds after the open tween ends. timeSta is set to
    /// 2 only here and never reset, so later openings in the same run call ArataCerc on the next
    /// frame.
    /// </summary>
    static bool startTimp;
    static float timeSta=2;

    /// <summary>
    /// For each timed item, the highest level a speed upgrade can reach. VerifyPriceUpgrade fills
    /// it.
    /// </summary>
    static int[] valMaxLevelTimp;

    /// <summary>
    /// Index in the filtered lists of the item the current advice points to. It is used to choose
    /// the first page.
    /// </summary>
    static int nrOrdine;

    /// <summary>
    /// Lets the advice page jump in CountElemPop happen only on the first build after Start. Later
    /// rebuilds keep the page the player is on.
    /// </summary>
    static bool bolFirst;

    /// <summary>
    /// Gates triggerMenuBehaviorOther. It is false during the tutorial until ArataCerc sets it.
    /// </summary>
    private bool clickButtons;

    void Start()
    {
        pop = transform;
        popCanvas = transform.parent.GetComponent<Canvas>();
        // Screen-space-camera mode lets the canvas follow Camera.main, which the open tween
        // positions against.
        popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popCanvas.worldCamera = Camera.main;
        arrowPrefab = arrow;

        elementeAll = new Transform[elementePop.Length];
        iconAll = new Transform[iconPop.Length];
        elementeSprite = new Sprite[elemente.Length];
        iconSprite = new Sprite[icon.Length];
        butPack = new Button[3];
        butNextPrev = new Button[2];
        textName = new Text[3];
        textValue = new Text[3];

        // The static fields take the inspector arrays themselves, so the static methods drive this
        // instance's scene objects.
        elementeAll = elementePop;
        iconAll = iconPop;
        elementeSprite = elemente;
        iconSprite = icon;
        butPack = butPackPop;
        butNextPrev = butNext;
        textName = textNamePop;
        textValue = textValuePop;
        bgPackPop = bgPack;
        bgSpritePop = bgSprite;

        closeBtn = close;


        animEffect = effect;

        bolFirst = true;

        // Tutorial step 14 opens on the third page (filtered index 6). Buying from slot 1 in that
        // step is only accepted while nrStart is 6.
        if (VarManager.pasTutorial == 14)
        {
            nrStart = 6;
        }
        else
        {
            nrStart = 0;
        }
        if (!VarManager.bolTutorial)
        {
            clickButtons = true;
        }
        else
        {
            clickButtons = false;
        }

        nrElemPop = 2;
        // Starts tiny and 20 units left of the camera, so the open tween both grows the panel and
        // slides it into view.
        transform.localScale = new Vector3(0.1f, 0.1f, 0);
        pop.position = new Vector3(VarManager.positionCamera.x - 20, pop.position.y, 0);
        StartLoadPop();
    }

    /// <summary>
    /// Called once by Update, 2 seconds after the panel opens. Only in tutorial step 14 does it
    /// show the highlight circle, place an arrow on slot 0's buy button and unlock clicks.
    /// </summary>
    void ArataCerc()
    {
        if (VarManager.pasTutorial == 14)
        {
            VarManager.bolScaleCerc = true;
            VarManager.scaleCerc = 0.02f;
            Instantiate(arrowPrefab, butPack[0].transform.position, arrowPrefab.rotation);
            LobbyManager.bolShowArrow = false;
            clickButtons = true;
        }
    }

    /// <summary>
    /// Opens the panel. It flags the pop-up as open, rebuilds the list, then tweens scale to 0.8
    /// and position to the camera over 0.5 s. When the tween ends, it starts the tutorial countdown
    /// and logs the open event.
    /// </summary>
    public static void StartLoadPop()
    {
        VarManager.bolPopOther = true;
        popCanvas.enabled = true;
        popCanvas.sortingLayerName = "UI";
        // In the advice flow, other buttons are disabled while this panel is up. The close handler
        // enables them again.
        if (VarManager.bolPop)
        {
            if (AdvicePopPlay.bolPopUpgrade)
            {
                disableButtons();
            }
        }
        // Clears any purchase animation state left from an earlier opening before input is
        // accepted.
        bolShop = false;
        bolTween = false;
        CountElemPop();
        _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig().scale(0.8f, false).position(new Vector3(VarManager.positionCamera.x, VarManager.positionCamera.y, 0), false).setEaseType(GoEaseType.BackOut));
        _tweenScale.setOnCompleteHandler((c) =>
        {
            VarManager.bolAnimObjPopOther = true;
            startTimp = true;

            // Analytics failures are swallowed so that a logging error cannot stop the pop-up from
            // opening.
            try
            {
                FirebaseAnalytics.LogEvent("pop_toolsupgrades_open");
            }
            catch
            {

            }
        });
    }

    /// <summary>
    /// Rebuilds the offer list. It refreshes availability and prices, copies the entries with
    /// valueElem above 0 into the filtered lists, picks the page, then redraws the slots.
    /// </summary>
    static void CountElemPop()
    {

        // Entries 0-1 and 2-3 are the two pans (a faster and a slower step each), 4 the fryer, 5-6
        // the juice makers, 7-9 burger plates and 10-12 fries spots. An icon of -1 means the entry
        // shows no icon.
        tipElemAll = new int[] { 0, 0, 1, 1, 2, 3, 3, 4, 4, 4, 5, 5, 5 };
        tipIconAll = new int[] { 0, 1, 0, 1, 0, 0, 0, -1, -1, -1, -1, -1, -1 };
        tipUpgradeAll = new string[] { "tigaie1V","tigaie1R","tigaie2V","tigaie2R","friteuza","dozator1","dozator2","farfurie2","farfurie3","farfurie4","cartofi2","cartofi3","cartofi4" };

        nameItemAll = new string[] { "Pan 1", "Pan 1", "Pan 2", "Pan 2", "Fryer", "Juice Maker 1", "Juice Maker 2", "Burger Plate 2", "Burger Plate 3", "Burger Plate 4", "Fries Spot 2", "Fries Spot 3", "Fries Spot 4" };

        // Must run before the filter loop, because it allocates valueElem and pretElemAll anew.
        VerifyPriceUpgrade();

        tipElem = new List<int>();
        tipIcon = new List<int>();
        pretElem = new List<float>();
        tipBut = new List<int>();
        tipUpgrade = new List<string>();

        nameItem = new List<string>();

        // Keeps the table order. For example, if only entries 1, 4 and 8 are on offer, the lists
        // have three items and page 0 shows exactly them.
        for (int i = 0; i < valueElem.Length; i++)
        {
            if (valueElem[i] > 0)
            {
                tipElem.Add(tipElemAll[i]);
                tipIcon.Add(tipIconAll[i]);
                pretElem.Add(pretElemAll[i]);
                tipBut.Add(valueElem[i]);
                tipUpgrade.Add(tipUpgradeAll[i]);

                nameItem.Add(nameItemAll[i]);
            }
        }

        
        // On the first build of an advice-driven opening, the page jumps to the one holding the
        // advised item, unless the advice tutorial is running.
        if (VarManager.bolPop && AdvicePopPlay.bolPopUpgrade && bolFirst)
        {
            if (!VarManager.bolTutorialAdvice)
            {
                bolFirst = false;
                switch (VarManager.adviceCurr)
                {
                    case 0:
                        // "tigaie2V" is table entry 2, so after filtering its index is at most 2
                        // and page 0 always holds it.
                        for (int i = 0; i < tipUpgrade.Count; i++)
                        {
                            if (tipUpgrade[i] == "tigaie2V")
                            {
                                nrOrdine = i;
                            }
                        }
                        nrStart = 0;
                        break;
                    case 1:
                        for (int i = 0; i < tipUpgrade.Count; i++)
                        {
                            if (tipUpgrade[i] == "farfurie3")
                            {
                                nrOrdine = i;
                            }
                        }
                        // Maps the index to the start of its page. For example, nrOrdine 4 gives
                        // nrStart 3 and shows filtered items 3..5.
                        if (nrOrdine < 3)
                        {
                            nrStart = 0;
                        }
                        else if (nrOrdine < 6)
                        {
                            nrStart = 3;
                        }
                        else
                        {
                            nrStart = 6;
                        }
                        break;
                    case 2:
                        for (int i = 0; i < tipUpgrade.Count; i++)
                        {
                            if (tipUpgrade[i] == "cartofi2")
                            {
                                nrOrdine = i;
                            }
                        }
                        if (nrOrdine < 3)
                        {
                            nrStart = 0;
                        }
                        else if (nrOrdine < 6)
                        {
                            nrStart = 3;
                        }
                        else if (nrOrdine < 9)
                        {
                            nrStart = 6;
                        }
                        else
                        {
                            nrStart = 9;
                        }
                        break;
                    case 3:
                        for (int i = 0; i < tipUpgrade.Count; i++)
                        {
                            if (tipUpgrade[i] == "dozator2")
                            {
                                nrOrdine = i;
                            }
                        }
                        if (nrOrdine < 3)
                        {
                            nrStart = 0;
                        }
                        else if (nrOrdine < 6)
                        {
                            nrStart = 3;
                        }
                        else
                        {
                            nrStart = 6;
                        }
                        break;
                }
            }
        }
        // Pulls nrStart back to the last page that has items. For example, with 5 items and
        // nrStart 6, the second branch sets it to 3.
        if (tipElem.Count <= 3)
        {
            nrStart = 0;
        }
        else if (tipElem.Count <= 6 && nrStart > 3)
        {
            nrStart = 3;
        }
        else if (tipElem.Count <= 9 && nrStart > 6)
        {
            nrStart = 6;
        }
        else if (tipElem.Count <= 12 && nrStart > 9)
        {
            nrStart = 9;
        }

        SetElemPop();
    }

    /// <summary>
    /// Works out, from VarManager levels, which of the 13 entries are on offer and at what price.
    /// Speed steps cost base × 1.5^(level−1), rounded up; items whose level is below 1 keep their
    /// base price. It also refreshes valMaxLevelTimp and nrElemPop.
    /// </summary>
    public static void VerifyPriceUpgrade()
    {
        nrElemPop = 0;
        valueElem = new int[13];
        pretElemAll = new float[13];

        // One speed step is 0.5 seconds, so the maximum level is the number of steps from
        // timerVerde down to timerVerdeMin, plus 1. For example, 5.0 down to 3.0 gives (2.0 / 0.5)
        // + 1 = 5.
        valMaxLevelTimp = new int[Item.timerVerdeMin.Count];
        for (int i = 0; i < Item.timerVerdeMin.Count; i++)
        {
            valMaxLevelTimp[i] = (int)((Item.timerVerde[i] - Item.timerVerdeMin[i]) / 0.5f) + 1;
        }
        // Base prices come from Item.priceItemsBurger in table order. Entries past that list's
        // length keep 0.
        for (int i = 0; i < Item.priceItemsBurger.Count; i++)
        {
            pretElemAll[i] = Item.priceItemsBurger[i];
        }

        // Pan 1 faster is only offered below its maximum level. For example, base 100 at level 3
        // gives 100 × 1.5 × 1.5 = 225. At level 1 or below, the loop does not run and the base
        // price stays.
        if (VarManager.levelTimpGatit[0] < valMaxLevelTimp[0])
        {
            valueElem[0] = 1;
            for (int i = 0; i < VarManager.levelTimpGatit[0]-1; i++)
            {
                pretElemAll[0] *= 1.5f;
            }
            pretElemAll[0] = Mathf.Ceil(pretElemAll[0]);
        }
        else
        {
            valueElem[0] = 0;
        }
        // Pan 1 slower is always offered; no maximum level is checked.
        valueElem[1] = 1;
        for (int i = 0; i < VarManager.levelTimpGatitRed[0]-1; i++)
        {
            pretElemAll[1] *= 1.5f;
        }
        pretElemAll[1] = Mathf.Ceil(pretElemAll[1]);

        // While pan 2 is not owned, entry 2 offers it at its own base price and its slower step
        // (entry 3) is hidden. Once owned, entry 2 becomes a speed step priced from pan 1's base.
        if (VarManager.levelTigai[1] < 1)
        {
            valueElem[2] = 2;
            valueElem[3] = 0;
        }
        else
        {
            if (VarManager.levelTimpGatit[1] < valMaxLevelTimp[1])
            {
                valueElem[2] = 1;
                pretElemAll[2] = Item.priceItemsBurger[0];
                for (int i = 0; i < VarManager.levelTimpGatit[1]-1; i++)
                {
                    pretElemAll[2] *= 1.5f;
                }
                pretElemAll[2] = Mathf.Ceil(pretElemAll[2]);
            }
            else
            {
                valueElem[2] = 0;
            }
            valueElem[3] = 1;
            for (int i = 0; i < VarManager.levelTimpGatitRed[1]-1; i++)
            {
                pretElemAll[3] *= 1.5f;
            }
            pretElemAll[3] = Mathf.Ceil(pretElemAll[3]);
        }

        // The fryer uses levelTimpGatit[3] but the third maximum, valMaxLevelTimp[2].
        if (VarManager.levelTimpGatit[3] < valMaxLevelTimp[2])
        {
            valueElem[4] = 1;
            for (int i = 0; i < VarManager.levelTimpGatit[3]-1; i++)
            {
                pretElemAll[4] *= 1.5f;
            }
            pretElemAll[4] = Mathf.Ceil(pretElemAll[4]);
        }
        else
        {
            valueElem[4] = 0;
        }

        // Juice maker 1 faster, capped by the fourth maximum.
        if (VarManager.levelPahare[0] < valMaxLevelTimp[3])
        {
            valueElem[5] = 1;
            for (int i = 0; i < VarManager.levelPahare[0]-1; i++)
            {
                pretElemAll[5] *= 1.5f;
            }
            pretElemAll[5] = Mathf.Ceil(pretElemAll[5]);
        }
        else
        {
            valueElem[5] = 0;
        }
        // Juice maker 2: offered at its own base price while its level is below 1. After that it
        // is a speed step priced from juice maker 1's base (entry 5), until the fifth maximum is
        // reached.
        if (VarManager.levelPahare[1] < 1)
        {
            valueElem[6] = 2;
        }
        else if (VarManager.levelPahare[1] < valMaxLevelTimp[4])
        {
            valueElem[6] = 1;

            pretElemAll[6] = Item.priceItemsBurger[5];
            for (int i = 0; i < VarManager.levelPahare[1]-1; i++)
            {
                pretElemAll[6] *= 1.5f;
            }
            pretElemAll[6] = Mathf.Ceil(pretElemAll[6]);
        }
        else
        {
            valueElem[6] = 0;
        }

        // Plates and fries spots have no levels to step through. Each is offered (value 2) only
        // until owned and then hidden.
        if (VarManager.levelFarfurii[1] < 1)
        {
            valueElem[7] = 2;
        }
        else
        {
            valueElem[7] = 0;
        }
        if (VarManager.levelFarfurii[2] < 1)
        {
            valueElem[8] = 2;
        }
        else
        {
            valueElem[8] = 0;
        }
        if (VarManager.levelFarfurii[3] < 1)
        {
            valueElem[9] = 2;
        }
        else
        {
            valueElem[9] = 0;
        }

        if (VarManager.levelCartofi[1] < 1)
        {
            valueElem[10] = 2;
        }
        else
        {
            valueElem[10] = 0;
        }
        if (VarManager.levelCartofi[2] < 1)
        {
            valueElem[11] = 2;
        }
        else
        {
            valueElem[11] = 0;
        }
        if (VarManager.levelCartofi[3] < 1)
        {
            valueElem[12] = 2;
        }
        else
        {
            valueElem[12] = 0;
        }

        for (int i = 0; i < valueElem.Length; i++)
        {
            if (valueElem[i] > 0)
            {
                nrElemPop++;
            }
        }
    }

    /// <summary>
    /// Redraws the three slots for page nrStart. Slots past the end of the list are hidden, as is
    /// the next arrow in that case. The prev/next arrows follow the page position, and the advice
    /// marker on a name is shown only for the item the current advice points to.
    /// </summary>
    static void SetElemPop()
    {
        // Slot index is i − nrStart, always 0..2.
        for (int i = nrStart; i < (3 + nrStart); i++)
        {
            if (i < tipElem.Count)
            {
                // The first page hides prev. The page whose last slot is the last item hides next.
                // A partial last page (for example 5 items, nrStart 3) hides next through the
                // empty-slot branch instead.
                if (nrStart == 0)
                {
                    butNextPrev[0].GetComponent<Image>().enabled = false;
                    butNextPrev[1].GetComponent<Image>().enabled = true;
                }
                if (nrStart == tipElem.Count - 3)
                {
                    butNextPrev[0].GetComponent<Image>().enabled = true;
                    butNextPrev[1].GetComponent<Image>().enabled = false;
                }
                elementeAll[i - nrStart].GetComponent<Image>().sprite = elementeSprite[tipElem[i]];
                // An icon of -1 hides the slot's icon image.
                if (tipIcon[i] > -1)
                {
                    iconAll[i - nrStart].GetComponent<Image>().sprite = iconSprite[tipIcon[i]];
                    iconAll[i - nrStart].GetComponent<Image>().enabled = true;
                }
                else
                {
                    iconAll[i - nrStart].GetComponent<Image>().enabled = false;
                }

                bgPackPop[i - nrStart].GetComponent<Image>().enabled = true;
                // Background 2 is used for entries with no icon and for entries with tipBut 2. The
                // others pick background 0 or 1 by icon type.
                if (tipIcon[i] == -1 || tipBut[i] == 2)
                {
                    bgPackPop[i - nrStart].GetComponent<Image>().sprite = bgSpritePop[2];
                }
                else
                {
                    bgPackPop[i - nrStart].GetComponent<Image>().sprite = bgSpritePop[tipIcon[i]];
                }

                elementeAll[i - nrStart].GetComponent<Image>().SetNativeSize();
                iconAll[i - nrStart].GetComponent<Image>().SetNativeSize();

                // The value text and name marker are cleared first, so the switch below only sets
                // them where they apply; a slot reused from an earlier page keeps nothing stale.
                textValue[i - nrStart].GetComponent<Text>().text = string.Empty;

                textName[i - nrStart].GetComponent<Text>().text = nameItem[i];
                textName[i - nrStart].GetComponentInChildren<Image>().enabled = false;

                // Speed steps get a "faster"/"slower" line. Items with tipBut 2, and all plates
                // and fries spots, keep an empty value line. The name marker is enabled for the
                // advised item when the advice tutorial is not running.
                switch (tipUpgrade[i])
                {
                    case "tigaie1V":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        break;
                    case "tigaie1R":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                        break;
                    case "tigaie2V":
                        if (tipBut[i] == 2)
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                            if (VarManager.adviceBol && VarManager.adviceCurr == 0)
                            {
                                if (!VarManager.bolTutorialAdvice)
                                {
                                    textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                                }
                            }
                        }
                        else
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        }
                        break;
                    case "tigaie2R":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                        break;
                    case "friteuza":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        break;
                    case "dozator1":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        break;
                    case "dozator2":
                        if (tipBut[i] == 2)
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                            if (VarManager.adviceBol && VarManager.adviceCurr == 3)
                            {
                                if (!VarManager.bolTutorialAdvice)
                                {
                                    textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                                }
                            }
                        }
                        else
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        }
                        break;
                    case "farfurie3":
                        if (VarManager.adviceBol && VarManager.adviceCurr == 1)
                        {
                            if (!VarManager.bolTutorialAdvice)
                            {
                                textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            }
                        }
                        break;
                    case "cartofi2":
                        if (VarManager.adviceBol && VarManager.adviceCurr == 2)
                        {
                            if (!VarManager.bolTutorialAdvice)
                            {
                                textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            }
                        }
                        break;
                }

                // The value line's child image shows only when the value text is not empty.
                if (textValue[i - nrStart].GetComponent<Text>().text == string.Empty)
                {
                    textValue[i - nrStart].GetComponentInChildren<Image>().enabled = false;
                }
                else
                {
                    textValue[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                }

                // Items with tipBut 2 also hide the icon that was set above. Both branches write
                // the price into child 2 of the buy button.
                if (tipBut[i] == 2)
                {
                    butPack[i - nrStart].transform.GetChild(2).GetComponent<Text>().text = string.Empty + pretElem[i];
                    iconAll[i - nrStart].GetComponent<Image>().enabled = false;
                }
                else
                {
                    butPack[i - nrStart].transform.GetChild(2).GetComponent<Text>().text = string.Empty + pretElem[i];
                }

                elementeAll[i - nrStart].GetComponent<Image>().enabled = true;
                textName[i - nrStart].GetComponent<Text>().enabled = true;
                textValue[i - nrStart].GetComponent<Text>().enabled = true;
                textValue[i - nrStart].GetComponentInChildren<Image>().enabled = textValue[i - nrStart].GetComponent<Text>().text != string.Empty;
                butPack[i - nrStart].GetComponent<Image>().enabled = true;
                butPack[i - nrStart].transform.GetChild(1).GetComponent<Image>().enabled = true;
                butPack[i - nrStart].transform.GetChild(2).GetComponent<Text>().enabled = true;
                // Child 0 of the buy button is shown only for items with tipBut 2.
                if (tipBut[i] == 2)
                {
                    butPack[i - nrStart].transform.GetChild(0).GetComponent<Image>().enabled = true;
                }
                else
                {
                    butPack[i - nrStart].transform.GetChild(0).GetComponent<Image>().enabled = false;
                }
            }
            else
            {
                // Empty slot: every part of it is hidden. The next arrow is hidden too, because an
                // empty slot means this is the last page.
                elementeAll[i - nrStart].GetComponent<Image>().enabled = false;
                iconAll[i - nrStart].GetComponent<Image>().enabled = false;
                textName[i - nrStart].GetComponent<Text>().enabled = false;
                textValue[i - nrStart].GetComponent<Text>().enabled = false;
                textValue[i - nrStart].GetComponentInChildren<Image>().enabled = false;
                butPack[i - nrStart].GetComponent<Image>().enabled = false;
                butPack[i - nrStart].transform.GetChild(0).GetComponent<Image>().enabled = false;
                butPack[i - nrStart].transform.GetChild(1).GetComponent<Image>().enabled = false;
                butPack[i - nrStart].transform.GetChild(2).GetComponent<Text>().enabled = false;
                butNextPrev[1].GetComponent<Image>().enabled = false;
                textName[i - nrStart].GetComponentInChildren<Image>().enabled = false;
                bgPackPop[i - nrStart].GetComponent<Image>().enabled = false;
            }
        }

        // With three items or fewer there is a single page, so both arrows stay hidden whatever
        // the loop set.
        if (tipElem.Count <= 3)
        {
            butNextPrev[0].GetComponent<Image>().enabled = false;
            butNextPrev[1].GetComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// Button handler. 0 closes, 1..3 buy the item in slot 0..2, 4 goes to the previous page and 5
    /// to the next. All presses are ignored while a purchase animation runs or while clicks are
    /// locked, and during the tutorial only the steps named in each case pass.
    /// </summary>
    public void triggerMenuBehaviorOther(int i)
    {
        if (!bolTween)
        {
            if (clickButtons)
            {
                // Slot index for presses 1..3. CumparaElement and Update use it to place and
                // animate the bought item.
                elemAles = i - 1;
                switch (i)
                {
                    case 0:
                        if (!VarManager.bolTutorial || VarManager.pasTutorial == 15)
                        {
                            if(VarManager.pasTutorial == 15)
                            {
                                VarManager.bolTutorialPop = false;
                                LobbyManager.bolShowArrow = true;
                            }
                            // The close tween shrinks the panel over 0.5 s. The completion handler
                            // then moves it off-screen, hides it, and destroys the whole canvas
                            // object, so the next opening needs a new instance whose Start sets
                            // the statics again.
                            _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig().scale(0.1f, false).setEaseType(GoEaseType.BackIn));
                            _tweenScale.setOnCompleteHandler((d) =>
                            {
                                VarManager.bolAnimObjPopOther = false;

                                pop.position = new Vector3(VarManager.positionCamera.x - 20, pop.position.y, 0);
                                popCanvas.enabled = false;
                                // At tutorial step 15, closing moves the tutorial on to its final
                                // stage. Otherwise the advice flow, if active, is ended and its
                                // buttons enabled again, and the lobby (plus the play pop-up in
                                // the advice flow) recomputes upgrade prices to match the new
                                // levels.
                                if (VarManager.pasTutorial == 15)
                                {
                                    VarManager.pasTutorial++;
                                    LobbyManager.bolShowArrow = true;
                                    LobbyManager.clickLevel = true;
                                    VarManager.bolPopOther = false;
                                    LobbyManager.FinalTutorial();
                                }
                                else
                                {
                                    if (VarManager.bolPop)
                                    {
                                        if (AdvicePopPlay.bolPopUpgrade)
                                        {
                                            AdvicePopPlay.bolPopUpgrade = false;
                                            enableButtons();
                                            VarManager.bolPopOther = false;
                                        }
                                        PopPlayManager.VerifyPriceUpgrade();
                                    }
                                    LobbyManager.VerifyPriceUpgrade();
                                }

                                Destroy(popCanvas.transform.gameObject);
                            });
                            // The close event is logged when the close starts, not when the tween
                            // ends.
                            try
                            {
                                FirebaseAnalytics.LogEvent("pop_toolsupgrades_close");
                            }
                            catch
                            {
                            }
                        }
                        break;
                    case 1:
                        // At tutorial step 14, only the first slot of the page opened by Start is
                        // accepted. That press also removes the tutorial arrow.
                        if (!VarManager.bolTutorial || (VarManager.pasTutorial == 14 && nrStart == 6) || VarManager.pasTutorial == 15)
                        {
                            if (VarManager.pasTutorial == 14)
                            {
                                Destroy(VarManager.arrowObjInst.gameObject);
                                VarManager.bolTutorialPop = false;
                                LobbyManager.bolShowArrow = true;
                            }
                            CumparaElement(nrStart);
                        }
                        break;
                    case 2:
                        if (!VarManager.bolTutorial || VarManager.pasTutorial == 15)
                        {
                            CumparaElement(nrStart + 1);
                        }
                        break;
                    case 3:
                        if (!VarManager.bolTutorial || VarManager.pasTutorial == 15)
                        {
                            CumparaElement(nrStart + 2);
                        }
                        break;
                    case 4:
                        if (!VarManager.bolTutorial || VarManager.pasTutorial == 15)
                        {
                            // Steps back one page, stopping at 0. The next arrow is shown again
                            // because a later page now exists.
                            if (nrStart > 0)
                            {
                                nrStart -= 3;
                            }
                            butNextPrev[1].GetComponent<Image>().enabled = true;
                            SetElemPop();
                        }
                        break;
                    case 5:
                        if (!VarManager.bolTutorial || VarManager.pasTutorial == 15)
                        {
                            // There is no upper bound here. If the new page starts past the list's
                            // end, SetElemPop hides all its slots.
                            nrStart += 3;
                            butNextPrev[0].GetComponent<Image>().enabled = true;
                            SetElemPop();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Buys filtered item i if the coins cover its price. It raises the matching VarManager level,
    /// saves, and refreshes the list, either at once or after the purchase animation. Without
    /// enough coins, outside the tutorial, it opens the no-coins pop-up.
    /// </summary>
    static void CumparaElement(int i)
    {
        // The price is compared with coins equal or higher, so buying with exactly enough coins
        // leaves 0.
        if (pretElem[i] <= VarManager.scor)
        {
            VarManager.scor -= pretElem[i];
            // The event name has the price appended. For example, a price of 150 logs
            // "coins_shopupgrades150".
            Analytics.CustomEvent("coins_shopupgrades" + pretElem[i]);
            switch (tipUpgrade[i])
            {
                
                case "tigaie1V":
                    VarManager.levelTimpGatit[0]++;
                    break;
                case "tigaie1R":
                    VarManager.levelTimpGatitRed[0]++;
                    break;
                // tipBut tells apart a pan 2 purchase from a pan 2 speed step. Only the purchase
                // clears advice 0, runs the advice check again and saves.
                case "tigaie2V":
                    if (tipBut[i] == 2)
                    {
                        VarManager.levelTigai[1]++;

                        VarManager.valueAdvice[0] = false;
                        VerificaAdvice.VerifyAdvice(VarManager.level, 0, 0);
                        SaveLoadManager.Save();
                    }
                    else
                    {
                        VarManager.levelTimpGatit[1]++;
                    }
                    break;
                case "tigaie2R":
                    VarManager.levelTimpGatitRed[1]++;
                    break;
                case "friteuza":
                    VarManager.levelTimpGatit[3]++;
                    break;
                case "dozator1":
                    VarManager.levelPahare[0]++;
                    break;
                // Each juice maker 2 purchase, whether the first one or a later step, clears
                // advice 3 and runs the advice check again.
                case "dozator2":
                    VarManager.levelPahare[1]++;

                    VarManager.valueAdvice[3] = false;
                    VerificaAdvice.VerifyAdvice(VarManager.level, 0, 0);
                    SaveLoadManager.Save();
                    break;
                // Plate and fries purchases set bolShop, so the list rebuild waits for the
                // animation in Update. Buying this plate also moves tutorial step 14 to 15.
                case "farfurie2":
                    VarManager.levelFarfurii[1]++;
                    if (VarManager.pasTutorial == 14)
                    {
                        VarManager.pasTutorial++;
                    }
                    bolShop = true;
                    break;
                case "farfurie3":
                    VarManager.levelFarfurii[2]++;
                    bolShop = true;

                    VarManager.valueAdvice[1] = false;
                    VerificaAdvice.VerifyAdvice(VarManager.level, 0, 0);
                    SaveLoadManager.Save();
                    break;
                case "farfurie4":
                    VarManager.levelFarfurii[3]++;
                    bolShop = true;
                    break;
                case "cartofi2":
                    VarManager.levelCartofi[1]++;
                    bolShop = true;

                    VarManager.valueAdvice[2] = false;
                    VerificaAdvice.VerifyAdvice(VarManager.level, 0, 0);
                    SaveLoadManager.Save();
                    break;
                case "cartofi3":
                    VarManager.levelCartofi[2]++;
                    bolShop = true;
                    break;
                case "cartofi4":
                    VarManager.levelCartofi[3]++;
                    bolShop = true;
                    break;
            }

            // The coin display is rounded up, while scor keeps any fraction.
            VarManager.coinsButton.GetComponentInChildren<Text>().text = string.Empty + Mathf.Ceil(VarManager.scor);

            SaveLoadManager.Save();

            // bolTween locks input until Update's animation ends. The effect spawns 2 units left
            // of, at, or right of the camera for slots 0, 1 and 2.
            if (bolShop)
            {
                bolTween = true;

                switch (elemAles)
                {
                    case 0:
                        vectAnim = new Vector3(Camera.main.transform.position.x - 2, Camera.main.transform.position.y, 0);
                        break;
                    case 1:
                        vectAnim = new Vector3(Camera.main.transform.position.x , Camera.main.transform.position.y, 0);
                        break;
                    case 2:
                        vectAnim = new Vector3(Camera.main.transform.position.x +2, Camera.main.transform.position.y, 0);
                        break;
                }
                Instantiate(animEffect, vectAnim, animEffect.rotation);

                // The delay is 2 s when the tutorial step is 14 at this point, and 1 s otherwise.
                if (VarManager.pasTutorial == 14)
                {
                    timpAnim = 2;
                }
                else
                {
                    timpAnim = 1;
                }
                try
                {
                    FirebaseAnalytics.LogEvent("pop_toolsupgrades_coins_used", "burger", pretElem[i]);
                }
                catch
                {

                }
            }
            else
            {
                // Speed steps and pan or juice maker purchases refresh the list at once, so new
                // prices and items show without delay.
                CountElemPop();
            }
        }
        else
        {
            // During the tutorial a failed purchase does nothing.
            if (!VarManager.bolTutorial)
            {
                openPopNoCoins();
            }
        }
    }

    /// <summary>
    /// Spawns the no-coins pop-up prefab, LobbyManager.popUp[13], at the world origin.
    /// </summary>
    static void openPopNoCoins()
    {
        Vector3 vect = new Vector3(0, 0, 0);
        Instantiate(LobbyManager.popUp[13], vect, LobbyManager.popUp[13].rotation);
    }

    void Update()
    {
        // After the delay, the bought item's slot shrinks to 0 over 0.3 s. When that ends, it is
        // snapped back to scale 1, input is unlocked, and CountElemPop rebuilds the list, which no
        // longer contains the owned item.
        if (bolShop)
        {
            timpAnim -= Time.deltaTime;
            if (timpAnim < 0)
            {
                bolShop = false;
                _tweenScale = Go.to(elementeAll[elemAles].transform, 0.3f, new GoTweenConfig().scale(0, false).setEaseType(GoEaseType.BackIn));
                _tweenScale.setOnCompleteHandler((c) =>
                {//anim item when buy
                    bolTween = false;
                    _tweenScale = Go.to(elementeAll[elemAles].transform, 0.01f, new GoTweenConfig().scale(1, false));
                    CountElemPop();

                });
            }
        }

        // Counts down once after the panel opens, then calls ArataCerc for the tutorial hint.
        if (startTimp)
        {
            timeSta -= Time.deltaTime;
            if(timeSta < 0)
            {
                startTimp = false;
                ArataCerc();
            }
        }
    }
    /// <summary>
    /// Thin wrappers so the static open and close paths can toggle the other buttons through
    /// EnableDisableManager.
    /// </summary>
    private static void enableButtons()
    {
        EnableDisableManager.enableButtons1();
    }
    private static void disableButtons()
    {
        EnableDisableManager.disableButtons1();
    }
}
