/*
 * Runs an upgrade popup that offers up to 14 fixed catalogue upgrades (fryer spots, boxes, a
 * frappe maker and frappe spots), works out which are on offer and what each costs from the saved
 * VarManager levels and Item data, shows them three per page, and spends coins when one is bought.
 * Start stores the inspector references in static fields and opens the popup. StartLoadPop then
 * calls CountElemPop, which calls VerifyPriceUpgrade and then SetElemPop, to rebuild the filtered
 * lists and draw the current page. Buttons go through triggerMenuBehaviorOther to paging, closing
 * or CumparaElement, which raises a level, saves, and then either rebuilds at once or waits for a
 * short effect that Update times. State lives in static fields, so the static methods only work
 * after Start has set the canvas and UI references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// MonoBehaviour on the popup object whose parent holds the Canvas; the per-slot arrays below are
/// indexed 0..2 by SetElemPop.
/// </summary>
public class UpgradeDonutsStation : MonoBehaviour
{
    /// <summary>
    /// Per-slot parts of the three visible entries: item image, variant icon, buy button, name text
    /// and effect text, all addressed as list index minus nrStart.
    /// </summary>
    public Transform[] elementePop;
    public Transform[] iconPop;
    public Button[] butPackPop;
    /// <summary>
    /// butNext[0] is hidden on the first page and butNext[1] on the last, so they act as previous
    /// and next.
    /// </summary>
    public Button[] butNext;
    public Text[] textNamePop;
    public Text[] textValuePop;
    /// <summary>
    /// elemente is picked by tipElemAll values 0..4 and icon by tipIconAll values 0..1.
    /// </summary>
    public Sprite[] elemente;
    public Sprite[] icon;
    public Transform[] bgPack;
    /// <summary>
    /// bgSprite entries 0 and 1 match the two icon variants; entry 2 is used for purchases and for
    /// entries with no variant.
    /// </summary>
    public Sprite[] bgSprite;
    static Sprite[] bgSpritePop;
    public Button close;
    static Button closeBtn;
    /// <summary>
    /// Effect prefab instantiated over the bought slot before that slot shrinks.
    /// </summary>
    public Transform effect;

    /// <summary>
    /// Static handles set in Start so the static methods can reach the popup without an instance.
    /// </summary>
    static Transform pop;
    static Canvas popCanvas;
    /// <summary>
    /// Holds the tween started last: open, close, or the shrink and regrow of a bought slot.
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
    /// List index of the first entry on the visible page, kept at a multiple of 3 by the paging
    /// buttons and the clamps in CountElemPop.
    /// </summary>
    static int nrStart;

    /// <summary>
    /// Catalogue arrays of 14 entries in one shared order: item sprite type, variant icon (-1 for
    /// none), upgrade key and display name.
    /// </summary>
    static int[] tipElemAll;
    static int[] tipIconAll;
    /// <summary>
    /// Price per catalogue slot, recomputed from base prices and levels by VerifyPriceUpgrade.
    /// </summary>
    public static float[] pretElemAll;
    static string[] tipUpgradeAll;
    static string[] nameItemAll;
    /// <summary>
    /// Filtered parallel lists holding only the catalogue slots with an offer code above 0, in
    /// catalogue order; display and purchase code index these, not the 14-slot arrays.
    /// </summary>
    static List<int> tipElem;
    static List<int> tipIcon;
    static List<float> pretElem;
    /// <summary>
    /// Keeps each offered entry's code: 1 raises a level on something owned, 2 buys the item
    /// itself.
    /// </summary>
    static List<int> tipBut;
    static List<string> tipUpgrade;
    static List<string> nameItem;
    /// <summary>
    /// Offer code per catalogue slot: 0 hidden, 1 level upgrade, 2 purchase.
    /// </summary>
    static int[] valueElem;
    /// <summary>
    /// Number of catalogue slots with a non-zero code, recounted in each VerifyPriceUpgrade.
    /// </summary>
    static int nrElemPop;

    static Transform animEffect;
    /// <summary>
    /// bolShop marks a pending buy effect that Update counts down; bolTween blocks all menu input
    /// until the bought slot has shrunk and regrown.
    /// </summary>
    static bool bolShop;
    static bool bolTween;
    static float timpAnim;
    /// <summary>
    /// Page slot 0..2 of the last pressed button, taken from the menu id minus 1.
    /// </summary>
    static int elemAles;
    static Vector3 vectAnim;

    /// <summary>
    /// Per item, the number of half-second steps between its timer and its minimum timer, plus one;
    /// used as the level cap for timer upgrades.
    /// </summary>
    static int[] valMaxLevelTimp;

    /// <summary>
    /// Position in the filtered list of the upgrade the current advice points to; being static, it
    /// keeps its value across rebuilds.
    /// </summary>
    static int nrOrdine;
    /// <summary>
    /// Lets the advice page jump happen once per Start, so later rebuilds keep the page the player
    /// chose.
    /// </summary>
    static bool bolFirst;


    // Start is called before the first frame update
    void Start()
    {
        // The popup itself and its parent canvas are stored for the static methods, which read
        // only these static copies.
        pop = transform;
        popCanvas = transform.parent.GetComponent<Canvas>();
        // Camera space with the main camera lets the popup be tweened in world units around
        // VarManager.positionCamera.
        popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popCanvas.worldCamera = Camera.main;

        elementeAll = new Transform[elementePop.Length];
        iconAll = new Transform[iconPop.Length];
        elementeSprite = new Sprite[elemente.Length];
        iconSprite = new Sprite[icon.Length];
        butPack = new Button[3];
        butNextPrev = new Button[2];
        textName = new Text[3];
        textValue = new Text[3];
        valMaxLevelTimp = new int[Item.timerVerdeMin.Count];

        // Array assignment shares the inspector arrays rather than copying them, so both names
        // refer to the same arrays.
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

        // Open on the first page.
        nrStart = 0;
        nrElemPop = 2;

        // Arms the one-time advice page jump in CountElemPop.
        bolFirst = true;

        // Starts tiny and 20 units left of the camera, so the opening tween in StartLoadPop grows
        // it to 0.8 and slides it onto the camera position.
        transform.localScale = new Vector3(0.1f, 0.1f, 0f);
        pop.position = new Vector3(VarManager.positionCamera.x - 20f, pop.position.y, 0f);

        StartLoadPop();
    }

    /// <summary>
    /// Per-slot background images, filled from bgPack in Start.
    /// </summary>
    static Transform[] bgPackPop = null;

    /// <summary>
    /// Opens the popup: shows the canvas, rebuilds the lists and page, then runs a 0.5 s elastic
    /// tween to scale 0.8 at the camera position. It reads pop and popCanvas, so Start must have
    /// run first.
    /// </summary>
    public static void StartLoadPop()
    {
        VarManager.bolPopOther = true;
        popCanvas.enabled = true;
        // When opened from the advice popup, other screen buttons are disabled; the close handler
        // re-enables them and clears bolPopUpgrade.
        if (VarManager.bolPop && AdvicePopPlay.bolPopUpgrade)
        {
            DisableButtons();
        }
        popCanvas.sortingLayerName = "UI";

        // Clears any pending buy effect and input lock left from a previous opening.
        bolShop = false;
        bolTween = false;
        CountElemPop();

        _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig().scale(0.8f, false).position(new Vector3(VarManager.positionCamera.x, VarManager.positionCamera.y, 0f), false).setEaseType(GoEaseType.ElasticOut));
        // Runs once the popup has arrived at the camera.
        _tweenScale.setOnCompleteHandler(c =>
        {
            VarManager.bolAnimObjPopOther = true;

            // On tutorial step 14 the animator on child 3 of the first buy button is enabled and
            // played from time 0 on layer 0; on any other step it is disabled.
            if (VarManager.pasTutorial == 14)
            {
                butPack[0].transform.GetChild(3).GetComponent<Animator>().enabled = true;
                butPack[0].transform.GetChild(3).GetComponent<Animator>().Play(string.Empty, 0, 0f);
            }
            else
            {
                butPack[0].transform.GetChild(3).GetComponent<Animator>().enabled = false;
                butPack[0].transform.GetChild(3).GetComponent<Animator>().StopPlayback();
            }
            // Any exception from analytics logging is swallowed so it never stops the rest of the
            // handler.
            try
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_toolsupgrades_open");
            }
            catch
            {
            }
        });
    }

    /// <summary>
    /// Rebuilds the offer: reloads the catalogue, recomputes codes and prices, copies the offered
    /// slots into the filtered lists, picks the page and redraws it.
    /// </summary>
    static void CountElemPop()
    {
        // These arrays, valueElem and pretElemAll must all stay 14 long and in the same order,
        // since the loop below reads them by the same index.
        tipElemAll = new int[14] { 0, 1, 1, 2, 2, 1, 1, 2, 2, 3, 3, 3, 4, 4 };
        tipIconAll = new int[14] { 0, 0, 1, 0, 1, 0, 1, 0, 1, -1, -1, -1, -1, -1 };
        tipUpgradeAll = new string[14] { "dozator", "friteuza1V", "friteuza1R", "friteuza2V", "friteuza2R", "friteuza3V", "friteuza3R", "friteuza4V", "friteuza4R", "farfurie2", "farfurie3", "farfurie4", "frappe2", "frappe3" };
        nameItemAll = new string[14] { "Frappe Maker", "Fryer 1: Spot 1", "Fryer 1: Spot 1", "Fryer 1: Spot 2", "Fryer 1: Spot 2", "Fryer 2: Spot 1", "Fryer 2: Spot 1", "Fryer 2: Spot 2", "Fryer 2: Spot 2", "Donuts Box 2", "Donuts Box 3", "Donuts Box 4", "Frappe Spot 2", "Frappe Spot 3" };
        VerifyPriceUpgrade();

        tipElem = new List<int>();
        tipIcon = new List<int>();
        pretElem = new List<float>();
        tipBut = new List<int>();
        tipUpgrade = new List<string>();
        nameItem = new List<string>();
        // Example: codes {0, 1, 1, 2, 0, ...} keep catalogue slots 1, 2 and 3 as list entries 0, 1
        // and 2.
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

        // Only the first build after Start during an advice popup jumps to the page holding the
        // advised upgrade.
        if (VarManager.bolPop && AdvicePopPlay.bolPopUpgrade && bolFirst)
        {
            bolFirst = false;
            // Each advice number maps to one upgrade key and the loop stores that key's list
            // index. If the key is not offered, or the advice number has no case, nrOrdine keeps
            // its earlier value.
            switch (VarManager.adviceCurr)
            {
                case 6:
                    for (int i = 0; i < tipUpgrade.Count; i++)
                    {
                        if (tipUpgrade[i] == "farfurie2")
                        {
                            nrOrdine = i;
                        }
                    }
                    break;
                case 7:
                    for (int i = 0; i < tipUpgrade.Count; i++)
                    {
                        if (tipUpgrade[i] == "friteuza1V")
                        {
                            nrOrdine = i;
                        }
                    }
                    break;
                case 8:
                    for (int i = 0; i < tipUpgrade.Count; i++)
                    {
                        if (tipUpgrade[i] == "friteuza3V")
                        {
                            nrOrdine = i;
                        }
                    }
                    break;
                case 9:
                    for (int i = 0; i < tipUpgrade.Count; i++)
                    {
                        if (tipUpgrade[i] == "frappe2")
                        {
                            nrOrdine = i;
                        }
                    }
                    break;
                case 10:
                    for (int i = 0; i < tipUpgrade.Count; i++)
                    {
                        if (tipUpgrade[i] == "farfurie3")
                        {
                            nrOrdine = i;
                        }
                    }
                    break;
                case 12:
                    for (int i = 0; i < tipUpgrade.Count; i++)
                    {
                        if (tipUpgrade[i] == "farfurie4")
                        {
                            nrOrdine = i;
                        }
                    }
                    break;
                case 13:
                    for (int i = 0; i < tipUpgrade.Count; i++)
                    {
                        if (tipUpgrade[i] == "friteuza4V")
                        {
                            nrOrdine = i;
                        }
                    }
                    break;
            }

            // Rounds the index down to its page start, e.g. nrOrdine 7 gives nrStart 6 and the
            // entry lands in slot 1.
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
            else if (nrOrdine < 12)
            {
                nrStart = 9;
            }
            else
            {
                nrStart = 12;
            }
        }

        // Pulls nrStart back when the list has shrunk, e.g. after a buy leaves 6 entries with
        // nrStart 6, it becomes 3, so the page is not empty. With 3 or fewer entries there is only
        // one page.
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
    /// Derives each catalogue slot's offer code and price from VarManager levels and Item data; it
    /// also resets nrElemPop and recounts it at the end.
    /// </summary>
    public static void VerifyPriceUpgrade()
    {
        nrElemPop = 0;
        valueElem = new int[14];
        pretElemAll = new float[14];
        valMaxLevelTimp = new int[Item.timerVerdeMin.Count];
        // Example: a timer of 5 with a minimum of 3 gives (2 / 0.5) + 1 = 5; the int cast drops
        // any partial step.
        for (int i = 0; i < Item.timerVerdeMin.Count; i++)
        {
            valMaxLevelTimp[i] = (int)((Item.timerVerde[i] - Item.timerVerdeMin[i]) / 0.5f) + 1;
        }

        // Starts from the base prices; slots past the end of Item.priceItemsDonuts stay 0.
        for (int i = 0; i < Item.priceItemsDonuts.Count; i++)
        {
            pretElemAll[i] = Item.priceItemsDonuts[i];
        }

        // Slot 0 is offered while its level is below cap entry 9 and valueIngredientD[2] is 1.
        if (VarManager.levelAparatFrappe < valMaxLevelTimp[9] && VarManager.valueIngredientD[2] == 1)
        {
            valueElem[0] = 1;
            // The price grows by 1.5 for each level above 1, then rounds up: a base of 10 at level
            // 3 is 10 × 1.5 × 1.5 = 22.5, stored as 23. At level 1 the loop does not run.
            for (int i = 0; i < VarManager.levelAparatFrappe - 1; i++)
            {
                pretElemAll[0] *= 1.5f;
            }
            pretElemAll[0] = Mathf.Ceil(pretElemAll[0]);
        }
        else
        {
            valueElem[0] = 0;
        }

        // Slot 1 is a timer upgrade capped by entry 5 of valMaxLevelTimp.
        if (VarManager.levelTimpGatitD[0] < valMaxLevelTimp[5])
        {
            valueElem[1] = 1;
            for (int i = 0; i < VarManager.levelTimpGatitD[0] - 1; i++)
            {
                pretElemAll[1] *= 1.5f;
            }
            pretElemAll[1] = Mathf.Ceil(pretElemAll[1]);
        }
        else
        {
            valueElem[1] = 0;
        }

        // Slot 2 has no cap check and is offered on every rebuild.
        valueElem[2] = 1;
        for (int i = 0; i < VarManager.levelTimpGatitRedD[0] - 1; i++)
        {
            pretElemAll[2] *= 1.5f;
        }
        pretElemAll[2] = Mathf.Ceil(pretElemAll[2]);

        // Slots 3 to 8 come in pairs per extra fryer unit. While levelFriteuzaD at that index is
        // below 1, the first slot of the pair is a purchase (code 2) at its own base price and the
        // second is hidden.
        if (VarManager.levelFriteuzaD[1] < 1)
        {
            valueElem[3] = 2;
            valueElem[4] = 0;
        }
        else
        {
            // Once owned, the first slot becomes a timer upgrade priced from base entry 1 with the
            // same 1.5 growth, and the second slot is offered with a price grown from its own
            // base.
            if (VarManager.levelTimpGatitD[1] < valMaxLevelTimp[6])
            {
                valueElem[3] = 1;
                pretElemAll[3] = Item.priceItemsDonuts[1];
                for (int i = 0; i < VarManager.levelTimpGatitD[1] - 1; i++)
                {
                    pretElemAll[3] *= 1.5f;
                }
                pretElemAll[3] = Mathf.Ceil(pretElemAll[3]);
            }
            else
            {
                valueElem[3] = 0;
            }

            valueElem[4] = 1;
            for (int i = 0; i < VarManager.levelTimpGatitRedD[1] - 1; i++)
            {
                pretElemAll[4] *= 1.5f;
            }
            pretElemAll[4] = Mathf.Ceil(pretElemAll[4]);
        }

        // Same pattern for the next unit, capped by entry 7.
        if (VarManager.levelFriteuzaD[2] < 1)
        {
            valueElem[5] = 2;
            valueElem[6] = 0;
        }
        else
        {
            if (VarManager.levelTimpGatitD[2] < valMaxLevelTimp[7])
            {
                valueElem[5] = 1;
                pretElemAll[5] = Item.priceItemsDonuts[1];
                for (int i = 0; i < VarManager.levelTimpGatitD[2] - 1; i++)
                {
                    pretElemAll[5] *= 1.5f;
                }
                pretElemAll[5] = Mathf.Ceil(pretElemAll[5]);
            }
            else
            {
                valueElem[5] = 0;
            }

            valueElem[6] = 1;
            for (int i = 0; i < VarManager.levelTimpGatitRedD[2] - 1; i++)
            {
                pretElemAll[6] *= 1.5f;
            }
            pretElemAll[6] = Mathf.Ceil(pretElemAll[6]);
        }

        // Same pattern for the last unit, capped by entry 8.
        if (VarManager.levelFriteuzaD[3] < 1)
        {
            valueElem[7] = 2;
            valueElem[8] = 0;
        }
        else
        {
            if (VarManager.levelTimpGatitD[3] < valMaxLevelTimp[8])
            {
                valueElem[7] = 1;
                pretElemAll[7] = Item.priceItemsDonuts[1];
                for (int i = 0; i < VarManager.levelTimpGatitD[3] - 1; i++)
                {
                    pretElemAll[7] *= 1.5f;
                }
                pretElemAll[7] = Mathf.Ceil(pretElemAll[7]);
            }
            else
            {
                valueElem[7] = 0;
            }

            valueElem[8] = 1;
            for (int i = 0; i < VarManager.levelTimpGatitRedD[3] - 1; i++)
            {
                pretElemAll[8] *= 1.5f;
            }
            pretElemAll[8] = Mathf.Ceil(pretElemAll[8]);
        }

        // Slots 9 to 11 are one-off purchases, offered with code 2 only while the matching
        // levelFarfuriiD entry is below 1, at their base price.
        if (VarManager.levelFarfuriiD[1] < 1)
        {
            valueElem[9] = 2;
        }
        else
        {
            valueElem[9] = 0;
        }

        if (VarManager.levelFarfuriiD[2] < 1)
        {
            valueElem[10] = 2;
        }
        else
        {
            valueElem[10] = 0;
        }

        if (VarManager.levelFarfuriiD[3] < 1)
        {
            valueElem[11] = 2;
        }
        else
        {
            valueElem[11] = 0;
        }

        // Slots 12 and 13 follow the same rule but also need valueIngredientD[2] to be 1.
        if (VarManager.levelFrappe[1] < 1 && VarManager.valueIngredientD[2] == 1)
        {
            valueElem[12] = 2;
        }
        else
        {
            valueElem[12] = 0;
        }

        if (VarManager.levelFrappe[2] < 1 && VarManager.valueIngredientD[2] == 1)
        {
            valueElem[13] = 2;
        }
        else
        {
            valueElem[13] = 0;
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
    /// Draws the page starting at nrStart into the three UI slots; slots past the end of the list
    /// are hidden.
    /// </summary>
    static void SetElemPop()
    {
        for (int i = nrStart; i < 3 + nrStart; i++)
        {
            if (i < tipElem.Count)
            {
                // On the first page only next shows; when nrStart equals Count - 3 only previous
                // shows. Example: 6 entries at nrStart 3 hides next. On any other page the arrows
                // keep their current state.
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

                // tipElem picks the item sprite; tipIcon picks the variant icon, or hides it when
                // -1.
                elementeAll[i - nrStart].GetComponent<Image>().sprite = elementeSprite[tipElem[i]];
                if (tipIcon[i] > -1)
                {
                    iconAll[i - nrStart].GetComponent<Image>().sprite = iconSprite[tipIcon[i]];
                    iconAll[i - nrStart].GetComponent<Image>().enabled = true;
                }
                else
                {
                    iconAll[i - nrStart].GetComponent<Image>().enabled = false;
                }

                // Resizes both images to fit their new sprites.
                elementeAll[i - nrStart].GetComponent<Image>().SetNativeSize();
                iconAll[i - nrStart].GetComponent<Image>().SetNativeSize();
                textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                textName[i - nrStart].GetComponent<Text>().text = nameItem[i];
                // The first Image on the name text or its children is an advice marker; it starts
                // hidden and is turned on below only for the entry the current advice points to.
                textName[i - nrStart].GetComponentInChildren<Image>().enabled = false;
                bgPackPop[i - nrStart].GetComponent<Image>().enabled = true;
                // The background uses entry 2 for purchases or entries without a variant,
                // otherwise the sprite that matches the variant icon.
                if (tipIcon[i] == -1 || tipBut[i] == 2)
                {
                    bgPackPop[i - nrStart].GetComponent<Image>().sprite = bgSpritePop[2];
                }
                else
                {
                    bgPackPop[i - nrStart].GetComponent<Image>().sprite = bgSpritePop[tipIcon[i]];
                }

                // Sets the effect label and advice marker by key. The 0.5 seconds matches the
                // half-second step behind valMaxLevelTimp; purchases of a fryer unit (tipBut 2)
                // get no effect label.
                switch (tipUpgrade[i])
                {
                    case "dozator":
                        if (VarManager.valueIngredientD[2] == 1)
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        }
                        else
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                        }
                        break;
                    case "friteuza1V":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        if (VarManager.adviceBol && VarManager.adviceCurr == 7)
                        {
                            textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                        }
                        break;
                    case "friteuza1R":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                        break;
                    case "friteuza2V":
                        if (tipBut[i] == 2)
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                        }
                        else
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        }
                        break;
                    case "friteuza2R":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                        break;
                    case "friteuza3V":
                        if (tipBut[i] == 2)
                        {
                            if (VarManager.adviceBol && VarManager.adviceCurr == 8)
                            {
                                textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            }
                            textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                        }
                        else
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        }
                        break;
                    case "friteuza3R":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                        break;
                    case "friteuza4V":
                        if (tipBut[i] == 2)
                        {
                            if (VarManager.adviceBol && VarManager.adviceCurr == 13)
                            {
                                textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            }
                            textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                        }
                        else
                        {
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                        }
                        break;
                    case "friteuza4R":
                        textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                        break;
                    case "farfurie2":
                        if (VarManager.adviceBol && VarManager.adviceCurr == 6)
                        {
                            textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                        }
                        break;
                    case "farfurie3":
                        if (VarManager.adviceBol && VarManager.adviceCurr == 10)
                        {
                            textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                        }
                        break;
                    case "farfurie4":
                        if (VarManager.adviceBol && VarManager.adviceCurr == 12)
                        {
                            textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                        }
                        break;
                    case "frappe2":
                        if (VarManager.adviceBol && VarManager.adviceCurr == 9)
                        {
                            textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                        }
                        break;
                }

                // Hides the label's backing image when the effect text is empty.
                if (textValue[i - nrStart].GetComponent<Text>().text == string.Empty)
                {
                    textValue[i - nrStart].GetComponentInChildren<Image>().enabled = false;
                }
                else
                {
                    textValue[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                }

                // The price label is child 2 of the buy button; purchases also hide the variant
                // icon.
                if (tipBut[i] == 2)
                {
                    butPack[i - nrStart].transform.GetChild(2).GetComponent<Text>().text = string.Empty + pretElem[i];
                    iconAll[i - nrStart].GetComponent<Image>().enabled = false;
                }
                else
                {
                    butPack[i - nrStart].transform.GetChild(2).GetComponent<Text>().text = string.Empty + pretElem[i];
                }

                // Re-enables every part of an occupied slot, since a previous page may have hidden
                // it.
                elementeAll[i - nrStart].GetComponent<Image>().enabled = true;
                textName[i - nrStart].GetComponent<Text>().enabled = true;
                textValue[i - nrStart].GetComponent<Text>().enabled = true;
                textValue[i - nrStart].GetComponentInChildren<Image>().enabled = textValue[i - nrStart].GetComponent<Text>().text != string.Empty;
                butPack[i - nrStart].GetComponent<Image>().enabled = true;
                butPack[i - nrStart].transform.GetChild(1).GetComponent<Image>().enabled = true;
                butPack[i - nrStart].transform.GetChild(2).GetComponent<Text>().enabled = true;
                // Child 0 of the buy button shows only for purchases.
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
                // Empty slot: hide all its parts. Because the list indexes are contiguous, an
                // empty slot means this is the last page, so next is hidden too.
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

        // With a single page, both arrows are hidden.
        if (tipElem.Count <= 3)
        {
            butNextPrev[0].GetComponent<Image>().enabled = false;
            butNextPrev[1].GetComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// Handles every popup button by id: 0 close, 1 to 3 buy slot 0 to 2, 4 previous page, 5 next
    /// page. All ids are ignored while a buy effect holds bolTween.
    /// </summary>
    public void triggerMenuBehaviorOther(int i)
    {
        if (!bolTween)
        {
            elemAles = i - 1;
            switch (i) //The value of i corresponds to the button index.
            {
                case 0: //"Close" button was clicked.
                    if (!VarManager.bolTutorialDonuts)
                    {
                        // Close shrinks the popup to 0.1 over 0.5 s, and the rest runs when that
                        // tween ends; it does nothing during the donuts tutorial.
                        _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig().scale(0.1f, false).setEaseType(GoEaseType.ElasticIn));
                        _tweenScale.setOnCompleteHandler(c =>
                        {
                            VarManager.bolAnimObjPopOther = false;
                            // Parks the popup off-screen and hides the canvas before the other
                            // managers refresh.
                            pop.position = new Vector3(VarManager.positionCamera.x - 20f, pop.position.y, 0f);
                            popCanvas.enabled = false;

                            // If opened by the advice popup, restores the buttons disabled on
                            // open; then PopPlayManager and LobbyManager recompute their own
                            // prices.
                            if (VarManager.bolPop)
                            {
                                if (AdvicePopPlay.bolPopUpgrade)
                                {
                                    AdvicePopPlay.bolPopUpgrade = false;
                                    EnableButtons();
                                    VarManager.bolPopOther = false;
                                }
                                PopPlayManager.VerifyPriceUpgrade();
                            }
                            LobbyManager.VerifyPriceUpgrade();

                            // The whole canvas object is destroyed, so the next opening needs a
                            // new instance, whose Start runs again.
                            Destroy(popCanvas.transform.gameObject);
                        });
                        try
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_toolsupgrades_close");
                        }
                        catch
                        {
                        }
                    }
                    break;
                case 1:
                    // Buy buttons pass list indexes, offset by the page start.
                    CumparaElement(nrStart);
                    break;
                case 2:
                    CumparaElement(nrStart + 1);
                    break;
                case 3:
                    CumparaElement(nrStart + 2);
                    break;
                case 4:
                    // Previous: steps back a page unless already at 0, and shows next again.
                    if (nrStart > 0)
                    {
                        nrStart -= 3;
                    }
                    butNextPrev[1].GetComponent<Image>().enabled = true;
                    SetElemPop();
                    break;
                case 5:
                    // Next: steps forward a page and shows previous again; SetElemPop then hides
                    // next on the last page.
                    nrStart += 3;
                    butNextPrev[0].GetComponent<Image>().enabled = true;
                    SetElemPop();
                    break;
            }
        }
    }

    /// <summary>
    /// Buys the filtered entry at list index i if the player has enough coins: deducts the price,
    /// raises the matching VarManager level, saves, updates the coin label and rebuilds the page,
    /// either at once or after the effect in Update.
    /// </summary>
    static void CumparaElement(int i)
    {
        if (pretElem[i] <= VarManager.scor)
        {
            VarManager.scor -= pretElem[i];
            // The event name carries the price, e.g. a price of 50 logs coins_shopupgrades50.
            Analytics.CustomEvent("coins_shopupgrades" + pretElem[i]);
            // Each key raises one level. Buys that match an advice clear that advice flag,
            // re-check advice and save at once.
            switch (tipUpgrade[i])
            {
                case "dozator":
                    if (VarManager.valueIngredientD[2] == 1)
                    {
                        VarManager.levelAparatFrappe++;
                    }
                    break;
                case "friteuza1V":
                    VarManager.levelTimpGatitD[0]++;
                    if (VarManager.valueAdvice[7])
                    {
                        VarManager.valueAdvice[7] = false;
                        VerificaAdvice.VerifyAdvice(VarManager.level, 1, 6);
                        SaveLoadManager.Save();
                    }
                    break;
                case "friteuza1R":
                    VarManager.levelTimpGatitRedD[0]++;
                    break;
                case "friteuza2V":
                    // The same key either buys the unit (code 2) or raises its timer level.
                    if (tipBut[i] == 2)
                    {
                        VarManager.levelFriteuzaD[1]++;
                    }
                    else
                    {
                        VarManager.levelTimpGatitD[1]++;
                    }
                    if (VarManager.valueAdvice[7])
                    {
                        VarManager.valueAdvice[7] = false;
                        VerificaAdvice.VerifyAdvice(VarManager.level, 1, 6);
                        SaveLoadManager.Save();
                    }
                    break;
                case "friteuza2R":
                    VarManager.levelTimpGatitRedD[1]++;
                    break;
                case "friteuza3V":
                    if (tipBut[i] == 2)
                    {
                        VarManager.levelFriteuzaD[2]++;
                        VarManager.valueAdvice[8] = false;
                        VerificaAdvice.VerifyAdvice(VarManager.level, 1, 6);
                        SaveLoadManager.Save();
                    }
                    else
                    {
                        VarManager.levelTimpGatitD[2]++;
                    }
                    break;
                case "friteuza3R":
                    VarManager.levelTimpGatitRedD[2]++;
                    break;
                case "friteuza4V":
                    if (tipBut[i] == 2)
                    {
                        VarManager.levelFriteuzaD[3]++;
                        VarManager.valueAdvice[13] = false;
                        VerificaAdvice.VerifyAdvice(VarManager.level, 1, 6);
                        SaveLoadManager.Save();
                    }
                    else
                    {
                        VarManager.levelTimpGatitD[3]++;
                    }
                    break;
                case "friteuza4R":
                    VarManager.levelTimpGatitRedD[3]++;
                    break;
                case "farfurie2":
                    VarManager.levelFarfuriiD[1]++;
                    VarManager.valueAdvice[6] = false;
                    VerificaAdvice.VerifyAdvice(VarManager.level, 1, 6);
                    SaveLoadManager.Save();
                    // bolShop makes this buy play the slot effect before the page rebuilds.
                    bolShop = true;
                    break;
                case "farfurie3":
                    VarManager.levelFarfuriiD[2]++;
                    VarManager.valueAdvice[10] = false;
                    VerificaAdvice.VerifyAdvice(VarManager.level, 1, 6);
                    SaveLoadManager.Save();
                    bolShop = true;
                    break;
                case "farfurie4":
                    VarManager.levelFarfuriiD[3]++;
                    VarManager.valueAdvice[12] = false;
                    VerificaAdvice.VerifyAdvice(VarManager.level, 1, 6);
                    SaveLoadManager.Save();
                    bolShop = true;
                    break;
                case "frappe2":
                    VarManager.levelFrappe[1]++;
                    VarManager.valueAdvice[9] = false;
                    VerificaAdvice.VerifyAdvice(VarManager.level, 1, 6);
                    SaveLoadManager.Save();
                    bolShop = true;
                    break;
                case "frappe3":
                    VarManager.levelFrappe[2]++;
                    bolShop = true;
                    break;
            }
            // Saves after every buy, so the coin change is stored even for keys that did not save
            // above.
            SaveLoadManager.Save();
            VarManager.coinsButton.GetComponentInChildren<Text>().text = string.Empty + Mathf.Ceil(VarManager.scor);
            // Effect path: lock input, place the effect over the bought slot (left, middle or
            // right, 2 units apart around the camera) and give it 1 second before Update shrinks
            // the slot.
            if (bolShop)
            {
                bolTween = true;
                switch (elemAles)
                {
                    case 0:
                        vectAnim = new Vector3(Camera.main.transform.position.x - 2f, Camera.main.transform.position.y, 0f);
                        break;
                    case 1:
                        vectAnim = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0f);
                        break;
                    case 2:
                        vectAnim = new Vector3(Camera.main.transform.position.x + 2f, Camera.main.transform.position.y, 0f);
                        break;
                }
                Instantiate(animEffect, vectAnim, animEffect.rotation);
                timpAnim = 1f;
                try
                {
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_toolsupgrades_coins_used", "donuts", pretElem[i]);
                }
                catch
                {
                }
            }
            else
            {
                // Without an effect, rebuild at once so the bought entry's new price or removal
                // shows.
                CountElemPop();
            }
        }
        else
        {
            // Not enough coins: opens the no-coins popup and nothing is spent.
            openPopNoCoins();
        }
    }

    /// <summary>
    /// Instantiates LobbyManager.popUp entry 13 at the world origin.
    /// </summary>
    static void openPopNoCoins()
    {
        Vector3 vectPoz = new Vector3(0f, 0f, 0f);
        Instantiate(LobbyManager.popUp[13], vectPoz, LobbyManager.popUp[13].rotation);
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down the buy effect; after 1 second it shrinks the bought slot over 0.3 s, then
        // restores its scale, releases input and rebuilds the page.
        if (bolShop)
        {
            timpAnim -= Time.deltaTime;
            if (timpAnim < 0f)
            {
                bolShop = false;
                _tweenScale = Go.to(elementeAll[elemAles].transform, 0.3f, new GoTweenConfig().scale(0f, false).setEaseType(GoEaseType.ElasticIn));
                _tweenScale.setOnCompleteHandler(c =>
                {
                    bolTween = false;
                    // Regrows in 0.01 s so the slot is ready for whichever entry the rebuild
                    // places there.
                    _tweenScale = Go.to(elementeAll[elemAles].transform, 0.01f, new GoTweenConfig().scale(1f, false));
                    CountElemPop();
                });
            }
        }
    }

    /// <summary>
    /// Thin wrappers over EnableDisableManager, used when the popup opens and closes from the
    /// advice popup.
    /// </summary>
    static void EnableButtons()
    {
        EnableDisableManager.enableButtons1();
    }

    static void DisableButtons()
    {
        EnableDisableManager.disableButtons1();
    }
}
