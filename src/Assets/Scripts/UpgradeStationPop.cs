using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

// What the upgrade pop-ups of the Burger & Donuts, Hot Dog and Pizza stations share, built as UpgradeDonutsStation: the
// page of three items, buying, closing, the no-coins pop-up and the buy animation. The station's class gives its item
// table, its prices (Preturi, kept static in the station's class: LobbyManager and PopPlayManager read them there) and
// what a purchase raises.
public abstract class UpgradeStationPop : MonoBehaviour
{
    /// <summary>
    /// Slot arrays, indexed 0..2 on the page: elementePop, iconPop, butPackPop, textNamePop,
    /// textValuePop and bgPack. butNext[0] shows when there is an earlier page, butNext[1] when
    /// there is a later one.
    /// </summary>
    public Transform[] elementePop;
    public Transform[] iconPop;
    public Button[] butPackPop;
    public Button[] butNext;
    public Text[] textNamePop;
    public Text[] textValuePop;
    /// <summary>
    /// elemente is indexed by the tipElemAll values and icon by tipIcon (0 or 1). bgSprite is
    /// indexed by tipIcon, or by 2 for a buy offer or an item with no icon.
    /// </summary>
    public Sprite[] elemente;
    public Sprite[] icon;
    public Transform[] bgPack;
    public Sprite[] bgSprite;
    public Transform effect;

    Transform pop;
    Canvas popCanvas;
    AbstractGoTween _tweenScale;
    /// <summary>
    /// List index of the first item on the page; it always stays a multiple of 3.
    /// </summary>
    int nrStart;

    // per item: sprite, icon (0 faster, 1 slower, -1 none), upgrade, name, and the advice (VarManager.valueAdvice) it follows
    int[] tipElemAll;
    int[] tipIconAll;
    string[] tipUpgradeAll;
    string[] nameItemAll;
    int[] adviceAll;
    string numeStatie;

    /// <summary>
    /// Parallel lists of the offered items only (valueElem &gt; 0), in table order. indexElem maps
    /// each one back to its index in the ...All tables, and tipBut holds its valueElem.
    /// </summary>
    List<int> indexElem;
    List<int> tipElem;
    List<int> tipIcon;
    List<float> pretElem;
    List<int> tipBut;
    List<string> tipUpgrade;
    List<string> nameItem;

    /// <summary>
    /// bolShop means the buy animation is pending in Update. bolTween blocks every button until
    /// that animation ends. elemAles is the slot 0..2 last pressed.
    /// </summary>
    bool bolShop;
    bool bolTween;
    float timpAnim;
    int elemAles;
    Vector3 vectAnim;
    bool bolFirst;

    // the station's prices worked out afresh (its VerifyPriceUpgrade)
    protected abstract Preturi VerifyPrice();

    // the station's tutorial is running: the pop-up does not answer
    protected abstract bool Tutorial();

    // raises the level of the item bought (loc: a new spot bought, not an upgrade)
    protected abstract void Cumpara(string tipUpgrade, bool loc);

    // an advice followed: the next advice of the station
    protected abstract void VerifyAdvice();

    /// <summary>
    /// The tables given by the station are all indexed the same way as Preturi.valueElem.
    /// </summary>
    protected void StartPop(int[] tipElemAll, int[] tipIconAll, string[] tipUpgradeAll, string[] nameItemAll, int[] adviceAll, string numeStatie)
    {
        this.tipElemAll = tipElemAll;
        this.tipIconAll = tipIconAll;
        this.tipUpgradeAll = tipUpgradeAll;
        this.nameItemAll = nameItemAll;
        this.adviceAll = adviceAll;
        this.numeStatie = numeStatie;

        pop = transform;
        popCanvas = transform.parent.GetComponent<Canvas>();
        popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popCanvas.worldCamera = Camera.main;

        nrStart = 0;
        bolFirst = true;

        // Starts small and 20 units left of the camera; the tween then grows it to 0.8 and centres
        // it on the camera.
        transform.localScale = new Vector3(0.1f, 0.1f, 0f);
        pop.position = new Vector3(VarManager.positionCamera.x - 20f, pop.position.y, 0f);

        VarManager.bolPopOther = true;
        popCanvas.enabled = true;
        popCanvas.sortingLayerName = "UI";
        // When opened from the advice badge during play, the game's buttons stay disabled until
        // close, which re-enables them under the same test.
        if (VarManager.bolPop && AdvicePopPlay.bolPopUpgrade)
        {
            DisableButtons();
        }
        bolShop = false;
        bolTween = false;
        CountElemPop();

        _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig().scale(0.8f, false).position(new Vector3(VarManager.positionCamera.x, VarManager.positionCamera.y, 0f), false).setEaseType(GoEaseType.BackOut));
        _tweenScale.setOnCompleteHandler(c =>
        {
            VarManager.bolAnimObjPopOther = true;
            // A failing Firebase call is swallowed, so the open still completes.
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
    /// Rebuilt after every purchase, because a purchase changes the prices and which items are
    /// offered.
    /// </summary>
    void CountElemPop()
    {
        Preturi preturi = VerifyPrice();

        indexElem = new List<int>();
        tipElem = new List<int>();
        tipIcon = new List<int>();
        pretElem = new List<float>();
        tipBut = new List<int>();
        tipUpgrade = new List<string>();
        nameItem = new List<string>();
        for (int i = 0; i < preturi.valueElem.Length; i++)
        {
            if (preturi.valueElem[i] > 0)
            {
                indexElem.Add(i);
                tipElem.Add(tipElemAll[i]);
                tipIcon.Add(tipIconAll[i]);
                pretElem.Add(preturi.pretElemAll[i]);
                tipBut.Add(preturi.valueElem[i]);
                tipUpgrade.Add(tipUpgradeAll[i]);
                nameItem.Add(nameItemAll[i]);
            }
        }

        // opened from the advice badge: start at the page of the advised item
        if (VarManager.bolPop && AdvicePopPlay.bolPopUpgrade && bolFirst)
        {
            // Only on the first build, so a later purchase does not jump back to the advised page.
            bolFirst = false;
            for (int i = 0; i < indexElem.Count; i++)
            {
                if (adviceAll[indexElem[i]] == VarManager.adviceCurr)
                {
                    // Start of the page holding item i, e.g. i = 4 gives 3. If several items
                    // follow the advice, the last one found wins.
                    nrStart = i / 3 * 3;
                }
            }
        }
        // Keeps the page in range after a purchase shrinks the list. With 4 items and page 3, if
        // one stops being offered, 3 remain and the page becomes 0. An empty list stays at 0.
        nrStart = Mathf.Min(nrStart, Mathf.Max(0, (tipElem.Count - 1) / 3 * 3));
        SetElemPop();
    }

    // the prices of a station's items (its Item.priceItems list, x1.5 per level bought) and which of them are offered
    protected class Preturi
    {
        public int[] valueElem; // 0 not offered, 1 upgrade, 2 buy
        /// <summary>
        /// Copied from priceItems by index. Only Pret changes a price, so a buy-once offer keeps
        /// its list price.
        /// </summary>
        public float[] pretElemAll;
        List<float> priceItems;
        int[] valMaxLevelTimp;

        public Preturi(int nrElem, List<float> priceItems)
        {
            this.priceItems = priceItems;
            valueElem = new int[nrElem];
            pretElemAll = new float[nrElem];
            valMaxLevelTimp = new int[Item.timerVerdeMin.Count];
            for (int i = 0; i < Item.timerVerdeMin.Count; i++)
            {
                // Levels a faster upgrade can reach: one per 0.5 s from timerVerde down to
                // timerVerdeMin, plus one. Going from 5 s to 3 s gives 4 + 1 = 5, so levels below
                // 5 are offered.
                valMaxLevelTimp[i] = (int)((Item.timerVerde[i] - Item.timerVerdeMin[i]) / 0.5f) + 1;
            }
            for (int i = 0; i < priceItems.Count; i++)
            {
                pretElemAll[i] = priceItems[i];
            }
        }

        // "faster" upgrade of item k, up to the fastest time of timer slot
        public void Timp(int k, int pretBaza, int level, int slot)
        {
            if (level < valMaxLevelTimp[slot])
            {
                valueElem[k] = 1;
                Pret(k, pretBaza, level);
            }
            else
            {
                valueElem[k] = 0;
            }
        }

        // "slower to burn" upgrade of item k
        public void Red(int k, int level)
        {
            valueElem[k] = 1;
            // The slower upgrade is priced from priceItems[k], the item's own index.
            Pret(k, k, level);
        }

        // a second pan / fryer spot / oven: bought first (kV), then its faster (kV) and slower to burn (kR) upgrades
        public void Loc(int kV, int kR, int levelLoc, int pretBaza, int levelV, int levelR, int slot)
        {
            // Until the spot is bought, only its buy offer shows; after that, its two upgrades
            // take its place.
            if (levelLoc < 1)
            {
                valueElem[kV] = 2;
                valueElem[kR] = 0;
            }
            else
            {
                Timp(kV, pretBaza, levelV, slot);
                Red(kR, levelR);
            }
        }

        // a plate / box spot, bought once
        public void Spot(int k, int levelLoc)
        {
            valueElem[k] = levelLoc < 1 ? 2 : 0;
        }

        /// <summary>
        /// priceItems[pretBaza] times 1.5 for each level above 1, rounded up once at the end. At
        /// level 3, 100 gives 225; at level 0 or 1 it stays 100.
        /// </summary>
        void Pret(int k, int pretBaza, int level)
        {
            pretElemAll[k] = priceItems[pretBaza];
            for (int i = 0; i < level - 1; i++)
            {
                pretElemAll[k] *= 1.5f;
            }
            pretElemAll[k] = Mathf.Ceil(pretElemAll[k]);
        }
    }

    void SetElemPop()
    {
        // Fills the three slots from nrStart; a slot past the end of the list is hidden with
        // everything in it.
        for (int i = nrStart; i < 3 + nrStart; i++)
        {
            int j = i - nrStart;
            if (i < tipElem.Count)
            {
                // No back arrow on the first page and no forward arrow when exactly three items
                // remain. On a short last page, the empty-slot branch hides forward.
                if (nrStart == 0)
                {
                    butNext[0].GetComponent<Image>().enabled = false;
                    butNext[1].GetComponent<Image>().enabled = true;
                }
                if (nrStart == tipElem.Count - 3)
                {
                    butNext[0].GetComponent<Image>().enabled = true;
                    butNext[1].GetComponent<Image>().enabled = false;
                }

                elementePop[j].GetComponent<Image>().sprite = elemente[tipElem[i]];
                elementePop[j].GetComponent<Image>().SetNativeSize();
                elementePop[j].GetComponent<Image>().enabled = true;
                // The speed icon and its value text show only for an upgrade, never for a buy
                // offer or an item without an icon.
                if (tipIcon[i] > -1 && tipBut[i] != 2)
                {
                    iconPop[j].GetComponent<Image>().sprite = icon[tipIcon[i]];
                    iconPop[j].GetComponent<Image>().SetNativeSize();
                    iconPop[j].GetComponent<Image>().enabled = true;
                }
                else
                {
                    iconPop[j].GetComponent<Image>().enabled = false;
                }
                bgPack[j].GetComponent<Image>().enabled = true;
                bgPack[j].GetComponent<Image>().sprite = tipIcon[i] == -1 || tipBut[i] == 2 ? bgSprite[2] : bgSprite[tipIcon[i]];

                textNamePop[j].text = nameItem[i];
                textNamePop[j].enabled = true;
                // The advice marker under the name shows while advice is on and this item follows
                // the current advice.
                textNamePop[j].GetComponentInChildren<Image>().enabled = VarManager.adviceBol && adviceAll[indexElem[i]] == VarManager.adviceCurr;

                if (tipBut[i] == 2 || tipIcon[i] == -1)
                {
                    textValuePop[j].text = string.Empty;
                }
                else
                {
                    textValuePop[j].text = tipIcon[i] == 0 ? "0.5 SECONDS FASTER" : "0.5 SECONDS SLOWER";
                }
                textValuePop[j].enabled = true;
                textValuePop[j].GetComponentInChildren<Image>().enabled = textValuePop[j].text != string.Empty;

                butPackPop[j].GetComponent<Image>().enabled = true;
                // Child 0 marks a buy offer; child 2 shows the price.
                butPackPop[j].transform.GetChild(0).GetComponent<Image>().enabled = tipBut[i] == 2;
                butPackPop[j].transform.GetChild(1).GetComponent<Image>().enabled = true;
                butPackPop[j].transform.GetChild(2).GetComponent<Text>().text = string.Empty + pretElem[i];
                butPackPop[j].transform.GetChild(2).GetComponent<Text>().enabled = true;
            }
            else
            {
                elementePop[j].GetComponent<Image>().enabled = false;
                iconPop[j].GetComponent<Image>().enabled = false;
                bgPack[j].GetComponent<Image>().enabled = false;
                textNamePop[j].enabled = false;
                textNamePop[j].GetComponentInChildren<Image>().enabled = false;
                textValuePop[j].enabled = false;
                textValuePop[j].GetComponentInChildren<Image>().enabled = false;
                butPackPop[j].GetComponent<Image>().enabled = false;
                butPackPop[j].transform.GetChild(0).GetComponent<Image>().enabled = false;
                butPackPop[j].transform.GetChild(1).GetComponent<Image>().enabled = false;
                butPackPop[j].transform.GetChild(2).GetComponent<Text>().enabled = false;
                butNext[1].GetComponent<Image>().enabled = false;
            }
        }

        // One page needs no arrows; this runs after the loop so it overrides what the loop set.
        if (tipElem.Count <= 3)
        {
            butNext[0].GetComponent<Image>().enabled = false;
            butNext[1].GetComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// Button handler: 0 closes, 1–3 buy the item in that slot, 4 and 5 page back and forward.
    /// Ignored during the buy animation and the station's tutorial.
    /// </summary>
    public void triggerMenuBehaviorOther(int i)
    {
        if (!bolTween && !Tutorial())
        {
            elemAles = i - 1;
            switch (i) //The value of i corresponds to the button index.
            {
                case 0: //"Close" button was clicked.
                    _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig().scale(0.1f, false).setEaseType(GoEaseType.BackIn));
                    // After the shrink, the pop-up is hidden off to the left and the upgrade
                    // badges are re-evaluated with the new prices. Then its whole canvas object is
                    // destroyed.
                    _tweenScale.setOnCompleteHandler(c =>
                    {
                        VarManager.bolAnimObjPopOther = false;
                        pop.position = new Vector3(VarManager.positionCamera.x - 20f, pop.position.y, 0f);
                        popCanvas.enabled = false;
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
                        Destroy(popCanvas.transform.gameObject);
                    });
                    try
                    {
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_toolsupgrades_close");
                    }
                    catch
                    {
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // List index = page start + slot.
                    CumparaElement(nrStart + i - 1);
                    break;
                case 4:
                    if (nrStart > 0)
                    {
                        nrStart -= 3;
                    }
                    butNext[1].GetComponent<Image>().enabled = true;
                    SetElemPop();
                    break;
                case 5:
                    nrStart += 3;
                    butNext[0].GetComponent<Image>().enabled = true;
                    SetElemPop();
                    break;
            }
        }
    }

    /// <summary>
    /// i is a list index. The price is compared with the unrounded coin score; too few coins opens
    /// the no-coins pop-up and changes nothing.
    /// </summary>
    void CumparaElement(int i)
    {
        if (pretElem[i] <= VarManager.scor)
        {
            VarManager.scor -= pretElem[i];
            // The price is part of the event name, e.g. "coins_shopupgrades150".
            Analytics.CustomEvent("coins_shopupgrades" + pretElem[i]);
            Cumpara(tipUpgrade[i], tipBut[i] == 2);
            int advice = adviceAll[indexElem[i]];
            // An advice counts once: it is cleared only while still pending, and then the station
            // moves on to its next one.
            if (advice > -1 && VarManager.valueAdvice[advice])
            {
                VarManager.valueAdvice[advice] = false;
                VerifyAdvice();
            }
            // Items without a speed icon get the one-second effect and shrink before the list is
            // rebuilt; upgrades rebuild at once.
            bolShop = tipIcon[i] == -1;
            SaveLoadManager.Save();
            VarManager.coinsButton.GetComponentInChildren<Text>().text = string.Empty + Mathf.Ceil(VarManager.scor);
            if (bolShop)
            {
                bolTween = true;
                // Places the effect over the pressed slot, 2 units per slot from the camera's
                // centre: slot 0 at -2, 1 at 0, 2 at +2.
                vectAnim = new Vector3(Camera.main.transform.position.x + 2f * (elemAles - 1), Camera.main.transform.position.y, 0f);
                Instantiate(effect, vectAnim, effect.rotation);
                timpAnim = 1f;
                try
                {
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_toolsupgrades_coins_used", numeStatie, pretElem[i]);
                }
                catch
                {
                }
            }
            else
            {
                CountElemPop();
            }
        }
        else
        {
            openPopNoCoins();
        }
    }

    static void openPopNoCoins()
    {
        Vector3 vectPoz = new Vector3(0f, 0f, 0f);
        Instantiate(LobbyManager.popUp[13], vectPoz, LobbyManager.popUp[13].rotation);
    }

    void Update()
    {
        // Counts down the effect's second in scaled time, then shrinks the pressed slot in 0.3 s.
        // When that ends, input reopens, the slot is restored to full size and the page is
        // rebuilt.
        if (bolShop)
        {
            timpAnim -= Time.deltaTime;
            if (timpAnim < 0f)
            {
                bolShop = false;
                _tweenScale = Go.to(elementePop[elemAles].transform, 0.3f, new GoTweenConfig().scale(0f, false).setEaseType(GoEaseType.BackIn));
                _tweenScale.setOnCompleteHandler(c =>
                {
                    bolTween = false;
                    _tweenScale = Go.to(elementePop[elemAles].transform, 0.01f, new GoTweenConfig().scale(1f, false));
                    CountElemPop();
                });
            }
        }
    }

    static void EnableButtons()
    {
        EnableDisableManager.enableButtons1();
    }

    static void DisableButtons()
    {
        EnableDisableManager.disableButtons1();
    }
}
