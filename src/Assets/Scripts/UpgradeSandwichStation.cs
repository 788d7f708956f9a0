/*
 * Runs the sandwich-mode kitchen upgrade popup. Start copies the inspector references into static
 * fields, and StartLoadPop scales the canvas into view. CountElemPop then asks VerifyPriceUpgrade
 * which of 16 fixed upgrade entries are on offer and at what price, filters them into parallel
 * lists, and SetElemPop draws three of them per page starting at nrStart. Button presses reach
 * triggerMenuBehaviorOther, which closes the popup, pages by three, or hands a list index to
 * CumparaElement. A purchase spends VarManager.scor, raises the matching VarManager level, saves,
 * and rebuilds the lists: at once for most entries, or for plate spots after Update has played a
 * one-second effect and a shrink tween. All working state is static, so each Start overwrites it
 * and the static methods act on the most recently started popup.
 */
using System;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


public class UpgradeSandwichStation : MonoBehaviour
    {
        public Transform[] elementePop;//element dupa care se face upgrade
        public Transform[] iconPop;//element care se adauga
        /// <summary>
        /// The three buy buttons, one per on-screen slot. Child 0 is an Image shown only for
        /// purchase entries, child 1 is an Image, and child 2 is the Text that shows the price.
        /// </summary>
        public Button[] butPackPop;
        /// <summary>
        /// Index 0 is the previous-page arrow and index 1 the next-page arrow; SetElemPop shows or
        /// hides them by enabling their Image.
        /// </summary>
        public Button[] butNext;
        public Text[] textNamePop;
        public Text[] textValuePop;
        /// <summary>
        /// Station sprites, indexed by the tipElem table values 0–5, so this array needs at least
        /// six entries.
        /// </summary>
        public Sprite[] elemente;
        /// <summary>
        /// Icon sprites, indexed by tipIcon values 0 and 1; a tipIcon of -1 hides the icon instead.
        /// </summary>
        public Sprite[] icon;
        public Transform[] bgPack;
        /// <summary>
        /// Slot backgrounds: indices 0 and 1 follow tipIcon, and index 2 is used for entries
        /// without an icon or still to be purchased.
        /// </summary>
        public Sprite[] bgSprite;
        /// <summary>
        /// Static twins of the inspector fields. StartLoadPop, CountElemPop, SetElemPop and
        /// CumparaElement are static and reach the scene objects only through these, so Start must
        /// have run first.
        /// </summary>
        private static Transform[] bgPackPop;
        private static Sprite[] bgSpritePop;
        public Button close;
        private static Button closeBtn;
        /// <summary>
        /// Effect prefab instantiated when a plate spot is bought.
        /// </summary>
        public Transform effect;
        private static Transform pop;
        private static Canvas popCanvas;
        private static AbstractGoTween _tweenScale;
        private static Transform[] elementeAll;
        private static Transform[] iconAll;
        private static Sprite[] elementeSprite;
        private static Sprite[] iconSprite;
        private static Button[] butPack;
        private static Button[] butNextPrev;
        private static Text[] textName;
        private static Text[] textValue;
        private static int[] tipElemAll;
        private static int[] tipIconAll;
        /// <summary>
        /// Prices for the 17 table indices, filled by VerifyPriceUpgrade. Entries 0–15 line up with
        /// the tables built in CountElemPop.
        /// </summary>
        public static float[] pretElemAll;
        private static string[] tipUpgradeAll;
        private static string[] nameItemAll;
        /// <summary>
        /// Parallel filtered lists: the same index in each list describes the same offered entry,
        /// in table order.
        /// </summary>
        private static List<int> tipElem;
        private static List<int> tipIcon;
        private static List<float> pretElem;
        /// <summary>
        /// 1 means the entry is offered as an upgrade; 2 means it is a purchase that unlocks the
        /// station.
        /// </summary>
        private static List<int> tipBut;
        private static List<string> tipUpgrade;
        private static List<string> nameItem;
        /// <summary>
        /// Per table entry: 0 hidden, 1 upgrade, 2 purchase. Only entries above zero reach the
        /// lists.
        /// </summary>
        private static int[] valueElem;
        /// <summary>
        /// Index of the first list entry shown; kept at a multiple of three by paging and by the
        /// clamp in CountElemPop.
        /// </summary>
        private static int nrStart;
        private static int nrElemPop;
        private static Transform animEffect;
        /// <summary>
        /// Set by a plate-spot purchase; while true, Update counts timpAnim down before the slot
        /// animation and list rebuild.
        /// </summary>
        private static bool bolShop;
        /// <summary>
        /// Blocks every button in triggerMenuBehaviorOther from a plate purchase until its shrink
        /// tween completes.
        /// </summary>
        private static bool bolTween;
        private static float timpAnim;
        /// <summary>
        /// Slot 0–2 of the last buy button pressed, taken as the button index minus one; picks the
        /// effect position and the slot to shrink.
        /// </summary>
        private static int elemAles;
        private static Vector3 vectAnim;
        public Transform arrow;
        private static Transform arrowPrefab;
        private static float timeSta = 1.5f;
        private static bool startTimp;
        /// <summary>
        /// Per timer index, the level count allowed before an upgrade stops being offered.
        /// </summary>
        private static int[] valMaxLevelTimp;
        /// <summary>
        /// List position of the entry a tutorial advice step points at; used only to choose the
        /// opening page.
        /// </summary>
        private static int nrOrdine;
        /// <summary>
        /// Lets CountElemPop jump to the tutorial page once after each Start, not on the rebuilds
        /// that follow purchases.
        /// </summary>
        private static bool bolFirst;

        /// <summary>
        /// Unity calls this once when the popup starts. It must run before any static method here,
        /// because they all use the references it stores.
        /// </summary>
        private void Start()
        {
            
            pop = transform;
            // The Canvas belongs to the popup's parent. Switching it to camera space on the main
            // camera makes it render through that camera while the tweens move the popup by world
            // position.
            popCanvas = transform.parent.GetComponent<Canvas>();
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
            
            // After these assignments, the static fields refer to the inspector arrays themselves,
            // so the arrays allocated above are replaced. The per-slot arrays (elementePop,
            // iconPop, butPackPop, textNamePop, textValuePop, bgPack) must each hold at least
            // three entries for SetElemPop.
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
            
            // nrStart 0 opens on the first page unless the tutorial jump in CountElemPop moves it.
            bolFirst = true;
            nrStart = 0;
            nrElemPop = 2;
            // Starts at scale 0.1 and 20 units left of the camera's x, so the StartLoadPop tween
            // both grows it to 0.8 and slides it onto VarManager.positionCamera.
            transform.localScale = new Vector3(0.1f, 0.1f, 0);
            pop.position = new Vector3(VarManager.positionCamera.x - 20, pop.position.y, 0);
            StartLoadPop();
        }

        private void ArataCerc()
        {
            
        }

        /// <summary>
        /// Shows the canvas, rebuilds the entry lists and plays the 0.5-second opening tween. On
        /// completion it sets VarManager.bolAnimObjPopOther and logs the open event. bolShop and
        /// bolTween are cleared first so each opening starts with input unlocked and no pending
        /// plate animation.
        /// </summary>
        public static void StartLoadPop()
        {
            VarManager.bolPopOther = true;
            popCanvas.enabled = true;
            popCanvas.sortingLayerName = "UI";
            // Under a play-mode tutorial popup, this calls disableButtons. The close handler calls
            // enableButtons under the same two flags and then clears bolPopUpgrade.
            if (VarManager.bolPop && AdvicePopPlay.bolPopUpgrade) disableButtons();
            bolShop = false;
            bolTween = false;
            CountElemPop();
            _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig().scale(0.8f).position(new Vector3(VarManager.positionCamera.x,VarManager.positionCamera.y,0))
                .setEaseType(GoEaseType.BackOut));
            _tweenScale.setOnCompleteHandler(delegate(AbstractGoTween c)
            {
                VarManager.bolAnimObjPopOther = true;
                // Any analytics exception is swallowed, so a logging failure cannot break out of
                // the completion handler after the flag is already set.
                try
                {
                    FirebaseAnalytics.LogEvent("pop_toolsupgrades_open");
                }
                catch {}
            });
        }

        /// <summary>
        /// Rebuilds the list of offered entries from current levels, chooses the page, and redraws
        /// it. It runs on open and after every purchase, immediately or from Update's tween
        /// handler.
        /// </summary>
        private static void CountElemPop()
        {
            // Four parallel tables with one column per entry 0–15. tipElem picks the station
            // sprite, tipIcon picks the icon and background (-1 for none), tipUpgrade gives the
            // key switched on in SetElemPop and CumparaElement, and nameItem gives the label.
            // Their order must match the valueElem and pretElemAll indices set in
            // VerifyPriceUpgrade.
            var tipElemAllVect = new []{0,0,1,1,2,2,3,3,3,3,3,3,4,5,5,5};
            var tipIconAllVect = new []{ 0, 1, 0, 1, 0, 0, 0, 1, 0, 1, 0, 1, 0, -1, -1, -1};
            var tipUpgradeAllVect = new []{"tigaie1V","tigaie1R","tigaie2V","tigaie2R","dozator1",
                "dozator2","cuptor1V","cuptor1R","cuptor2V","cuptor2R","cuptor3V","cuptor3R","toaster","farfurie2",
                "farfurie3","farfurie4"};
            var nameItemAllVect = new []{ "Eggs Fryer 1","Eggs Fryer 1","Eggs Fryer 2","Eggs Fryer 2","Juice Maker 1 ","Juice Maker 2",
                "Oven 1","Oven 1","Oven 2","Oven 2","Oven 3","Oven 3","Toaster","Plate Spot 2","Plate Spot 3","Plate Spot 4"};
            tipElemAll = tipElemAllVect;
            tipIconAll = tipIconAllVect;
            tipUpgradeAll = tipUpgradeAllVect;
            nameItemAll = nameItemAllVect;
            // Must run before the filter loop, because it refills valueElem and pretElemAll for
            // the current levels.
            VerifyPriceUpgrade();
            tipElem = new List<int>();
            tipIcon = new List<int>();
            pretElem = new List<float>();
            tipBut = new List<int>();
            tipUpgrade = new List<string>();
            nameItem = new List<string>();
            // Keeps only entries whose valueElem is above zero, so a list index no longer equals a
            // table index. For example, if only entries 4, 6 and 7 are offered, tipUpgrade becomes
            // dozator1, cuptor1V, cuptor1R, and the second slot of page 0 buys cuptor1V.
            for (var i = 0; i < valueElem.Length; i++)
            {
                if (valueElem[i] <= 0) continue;
                tipElem.Add(tipElemAll[i]);
                tipIcon.Add(tipIconAll[i]);
                pretElem.Add(pretElemAll[i]);
                tipBut.Add(valueElem[i]);
                tipUpgrade.Add(tipUpgradeAll[i]);
                nameItem.Add(nameItemAll[i]);
            }

            // On the first build after Start during a tutorial popup, this finds where the entry
            // named by the current advice step (14–21) sits in the filtered list. If that key is
            // not in the list, nrOrdine keeps whatever value it already had.
            if (VarManager.bolPop && AdvicePopPlay.bolPopUpgrade && bolFirst)
            {
                bolFirst = false;
                switch (VarManager.adviceCurr)
                {
                        case 14:
                            for (var i = 0; i < tipUpgrade.Count; i++)
                            {
                                if (tipUpgrade[i] == "farfurie2") nrOrdine = i;
                            }
                            break;
                        case 15:
                            for (var i = 0; i < tipUpgrade.Count; i++)
                            {
                                if (tipUpgrade[i] == "cuptor2V") nrOrdine = i;
                            }
                            break;
                        case 16:
                            for (var i = 0; i < tipUpgrade.Count; i++)
                            {
                                if (tipUpgrade[i] == "cuptor1V") nrOrdine = i;
                            }
                            break;
                        case 17:
                            for (var i = 0; i < tipUpgrade.Count; i++)
                            {
                                if (tipUpgrade[i] == "farfurie3") nrOrdine = i;
                            }
                            break;
                        case 18:
                            for (var i = 0; i < tipUpgrade.Count; i++)
                            {
                                if (tipUpgrade[i] == "dozator2") nrOrdine = i;
                            }
                            break;
                        case 19:
                            for (var i = 0; i < tipUpgrade.Count; i++)
                            {
                                if (tipUpgrade[i] == "tigaie2V") nrOrdine = i;
                            }
                            break;
                        case 20:
                            for (var i = 0; i < tipUpgrade.Count; i++)
                            {
                                if (tipUpgrade[i] == "farfurie4") nrOrdine = i;
                            }
                            break;
                        case 21:
                            for (var i = 0; i < tipUpgrade.Count; i++)
                            {
                                if (tipUpgrade[i] == "cuptor3V") nrOrdine = i;
                            }
                            break;
                }

                // Rounds nrOrdine down to a multiple of three, capped at 15. For example, nrOrdine
                // 7 gives nrStart 6, so the target shows in the second slot of that page.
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
                else if (nrOrdine < 15)
                {
                    nrStart = 12;
                }
                else nrStart = 15;
                
            }

            // Pulls nrStart back when the list has shrunk, for instance after a purchase hides an
            // entry. With 5 entries and nrStart 6, the first test fails and the second sets
            // nrStart to 3. With three or fewer entries the page is always 0.
            if(tipElem.Count<=3){
                nrStart = 0;
            }
            else if(tipElem.Count<=6 && nrStart>3){
                nrStart = 3;
            }
            else if(tipElem.Count<=9 && nrStart>6){
                nrStart = 6;
            }
            else if (tipElem.Count <= 12 && nrStart>9){
                nrStart = 9;
            }
            else if(tipElem.Count<=15 && nrStart>12){
                nrStart = 12;
            }
            // Draws the chosen page from the lists just rebuilt.
            SetElemPop();
        }

        /// <summary>
        /// Marks each of the 16 entries as hidden (0), offered as an upgrade (1) or offered as an
        /// unlocking purchase (2), and prices it. An upgrade price is its base times 1.5 for every
        /// level above 1, rounded up. A base of 100 at level 3 becomes 100 × 1.5 × 1.5 = 225, and a
        /// base of 10 at level 3 becomes 22.5, stored as 23. Purchase prices stay at their base.
        /// The method may also clear advice step 16 and save, and it leaves nrElemPop counting the
        /// offered entries.
        /// </summary>
        public static void VerifyPriceUpgrade()
        {
            nrElemPop = 0;
            valueElem = new int[16];
            // Item.priceItemsSandwich is copied in index for index, so it may hold at most 17
            // values. Each entry takes its base from the same index unless a branch below
            // reassigns it.
            pretElemAll = new float[17];
            valMaxLevelTimp = new int[Item.timerVerdeMin.Count];
            for (var i = 0; i < Item.timerVerdeMin.Count; i++)
            {
                // Number of half-second steps between timerVerde and timerVerdeMin, plus one.
                // Values 5 and 3 give (2 / 0.5) + 1 = 5, so levels below 5 can still be upgraded.
                // The cast truncates: 4.2 and 3 give 2 + 1 = 3. Indices 10–17 of this array are
                // the limits compared below.
                valMaxLevelTimp[i] = (int) ((Item.timerVerde[i] - Item.timerVerdeMin[i])/0.5f)+1;
            }

            for (var i = 0; i < Item.priceItemsSandwich.Count; i++)
            {
                pretElemAll[i] = Item.priceItemsSandwich[i];
            }
            
            Debug.Log("VarManager.valueIngredientS[5]:   "+VarManager.valueIngredientS[5]);
            // Entry 0 is offered only while its level is under valMaxLevelTimp[10] and
            // VarManager.valueIngredientS[5] is 1. Its price is raised once per level above 1.
            if (VarManager.levelTimpGatitS[0] < valMaxLevelTimp[10] && VarManager.valueIngredientS[5]==1)
            {
                valueElem[0] = 1;
                for (var i = 0; i < VarManager.levelTimpGatitS[0] - 1; i++)
                {
                    pretElemAll[0] *= 1.5f;
                }

                pretElemAll[0] = Mathf.Ceil(pretElemAll[0]);
            }
            else
            {
                valueElem[0] = 0;
            }

            // Entry 1 has no level limit and is offered whenever valueIngredientS[5] is 1. Its
            // price is scaled even when the entry stays hidden.
            if (VarManager.valueIngredientS[5] == 1)
            {
                valueElem[1] = 1;
            }

            for (var i = 0; i < VarManager.levelTimpGatitRedS[0] - 1; i++)
            {
                pretElemAll[1] *= 1.5f;
            }

            pretElemAll[1] = Mathf.Ceil(pretElemAll[1]);
            
            // Entries 2 and 3 hinge on levelTigaiS[1]. While it is 0, entry 2 is a purchase at its
            // unscaled base and entry 3 is hidden. Once it is owned, entry 2 becomes an upgrade
            // priced from entry 0's base, and entry 3 appears. Without ingredient 5, both stay 0.
            if (VarManager.levelTigaiS[1] < 1 && VarManager.valueIngredientS[5] == 1)
            {
                valueElem[2] = 2;
                valueElem[3] = 0;
            }
            else
            {
                if (VarManager.levelTimpGatitS[1] < valMaxLevelTimp[11] && VarManager.valueIngredientS[5]==1)
                {
                    valueElem[2] = 1;
                    pretElemAll[2] = Item.priceItemsSandwich[0];
                    for (var i = 0; i < VarManager.levelTimpGatitS[1] - 1; i++)
                    {
                        pretElemAll[2] *= 1.5f;
                    }

                    pretElemAll[2] = Mathf.Ceil(pretElemAll[2]);
                }
                else
                {
                    valueElem[2] = 0;
                }


                if (VarManager.valueIngredientS[5] == 1)
                {
                    valueElem[3] = 1;
                }

                for (var i = 0; i < VarManager.levelTimpGatitRedS[1] - 1; i++)
                {
                    pretElemAll[3] *= 1.5f;
                }

                pretElemAll[3] = Mathf.Ceil(pretElemAll[3]);
            }

            
            
            // Entry 4 has no ingredient condition; its limit is valMaxLevelTimp[12].
            if (VarManager.levelPahareS[0] < valMaxLevelTimp[12])
            {
                valueElem[4] = 1;
                for (var i = 0; i < VarManager.levelPahareS[0] - 1; i++)
                {
                    pretElemAll[4] *= 1.5f;
                }

                pretElemAll[4] = Mathf.Ceil(pretElemAll[4]);
            }
            else
            {
                valueElem[4] = 0;
            }
            
            // Entry 5 is a purchase while levelPahareS[1] is 0. After that, the same counter
            // tracks its upgrades, priced from entry 4's base.
            if (VarManager.levelPahareS[1] < 1)
            {
                valueElem[5] = 2;
            }
            else
            {
                if (VarManager.levelPahareS[1] < valMaxLevelTimp[13])
                {
                    valueElem[5] = 1;
                    pretElemAll[5] = Item.priceItemsSandwich[4];
                    for (var i = 0; i < VarManager.levelPahareS[1] - 1; i++)
                    {
                        pretElemAll[5] *= 1.5f;
                    }

                    pretElemAll[5] = Mathf.Ceil(pretElemAll[5]);
                }
                else
                {
                    valueElem[5] = 0;
                }
            }
            
            
            // Entry 6 is limited by valMaxLevelTimp[14].
            if (VarManager.levelTimpGatitS[2] < valMaxLevelTimp[14])
            {
                valueElem[6] = 1;
                for (var i = 0; i < VarManager.levelTimpGatitS[2] - 1; i++)
                {
                    pretElemAll[6] *= 1.5f;
                }

                pretElemAll[6] = Mathf.Ceil(pretElemAll[6]);
            }
            else
            {
                valueElem[6] = 0;
                // Once entry 6 can no longer be bought, a pending advice step 16, which
                // CumparaElement would otherwise clear on a cuptor1V purchase, is cleared here,
                // and VerifyAdvice and a save run.
                if (VarManager.valueAdvice[16])
                {
                    VarManager.valueAdvice[16] = false;
                    VerificaAdvice.VerifyAdvice(VarManager.level, 2, 14);
                    SaveLoadManager.Save();
                }
            }

            // Entry 7 is offered at every level.
            valueElem[7] = 1;
            for (var i = 0; i < VarManager.levelTimpGatitRedS[2] - 1; i++)
            {
                pretElemAll[7] *= 1.5f;
            }

            pretElemAll[7] = Mathf.Ceil(pretElemAll[7]);
            
            // Entries 8–9 and 10–11 follow one pattern, for levelCuptor[1] and levelCuptor[2].
            // While the level is 0, the first entry is a purchase and its pair is hidden.
            // Afterwards the first entry is an upgrade priced from entry 6's base, shown beside an
            // always-offered second entry.
            if (VarManager.levelCuptor[1] < 1)
            {
                valueElem[8] = 2;
                valueElem[9] = 0;
            }
            else
            {
                if (VarManager.levelTimpGatitS[3] < valMaxLevelTimp[15])
                {
                    valueElem[8] = 1;
                    pretElemAll[8] = Item.priceItemsSandwich[6];
                    for (var i = 0; i < VarManager.levelTimpGatitS[3] - 1; i++)
                    {
                        pretElemAll[8] *= 1.5f;
                    }

                    pretElemAll[8] = Mathf.Ceil(pretElemAll[8]);
                }
                else
                {
                    valueElem[8] = 0;
                }


                valueElem[9] = 1;
                for (var i = 0; i < VarManager.levelTimpGatitRedS[3] - 1; i++)
                {
                    pretElemAll[9] *= 1.5f;
                }

                pretElemAll[9] = Mathf.Ceil(pretElemAll[9]);
            }

            // Same pattern as entries 8–9, with limit valMaxLevelTimp[16] and the timing level at
            // index 4.
            if (VarManager.levelCuptor[2] < 1)
            {
                valueElem[10] = 2;
                valueElem[11] = 0;
            }
            else
            {
                if (VarManager.levelTimpGatitS[4] < valMaxLevelTimp[16])
                {
                    valueElem[10] = 1;
                    pretElemAll[10] = Item.priceItemsSandwich[6];
                    for (var i = 0; i < VarManager.levelTimpGatitS[4] - 1; i++)
                    {
                        pretElemAll[10] *= 1.5f;
                    }

                    pretElemAll[10] = Mathf.Ceil(pretElemAll[10]);
                }
                else
                {
                    valueElem[10] = 0;
                }

                valueElem[11] = 1;
                for (var i = 0; i < VarManager.levelTimpGatitRedS[4] - 1; i++)
                {
                    pretElemAll[11] *= 1.5f;
                }

                pretElemAll[11] = Mathf.Ceil(pretElemAll[11]);
            }


            // Entry 12 needs valueIngredientS[3] to be 1. It is a purchase at level 0, then an
            // upgrade priced from priceItemsSandwich[16] up to valMaxLevelTimp[17].
            if (VarManager.levelToaster < 1 && VarManager.valueIngredientS[3] == 1)
            {
                valueElem[12] = 2;
            }
            else if (VarManager.levelToaster < valMaxLevelTimp[17] && VarManager.valueIngredientS[3] == 1)
            {
                valueElem[12] = 1;
                pretElemAll[12] = Item.priceItemsSandwich[16];
                for (var i = 0; i < VarManager.levelToaster - 1; i++)
                {
                    pretElemAll[12] *= 1.5f;
                }

                pretElemAll[12] = Mathf.Ceil(pretElemAll[12]);
            }
            else
            {
                valueElem[12] = 0;
            }

            // Entries 13–15 are purchases only. Each is offered while its levelFarfuriiS slot is
            // 0, hidden once bought, and never scaled.
            if (VarManager.levelFarfuriiS[1] < 1)
            {
                valueElem[13] = 2;
            }
            else
            {
                valueElem[13] = 0;
            }

            if (VarManager.levelFarfuriiS[2] < 1)
            {
                valueElem[14] = 2;
            }
            else
            {
                valueElem[14] = 0;
            }

            if (VarManager.levelFarfuriiS[3] < 1)
            {
                valueElem[15] = 2;
            }
            else
            {
                valueElem[15] = 0;
            }
            for (var i = 0; i < valueElem.Length; i++)
            {
                if (valueElem[i] > 0) nrElemPop++;
            }
        }

        /// <summary>
        /// Fills the three on-screen slots: slot k shows list entry nrStart + k, and slots past the
        /// end of the list are blanked. It also sets the arrows. Previous is hidden on page 0. Next
        /// is hidden on the last full page or whenever a slot is empty. Both are hidden when there
        /// are three or fewer entries.
        /// </summary>
        private static void SetElemPop()
        {
            for (var i = nrStart; i < 3 + nrStart; i++)
            {
                if (i < tipElem.Count)
                {
                    // These arrow checks repeat for every filled slot. For example, with 6 entries
                    // and nrStart 3, nrStart equals Count − 3, so the previous arrow shows and the
                    // next arrow hides.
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

                    // tipIcon -1 marks entries without an icon; these hide the icon Image instead
                    // of assigning a sprite.
                    if (tipIcon[i] > -1)
                    {
                        iconAll[i - nrStart].GetComponent<Image>().sprite = iconSprite[tipIcon[i]];
                        iconAll[i - nrStart].GetComponent<Image>().enabled = true;
                    }
                    else
                    {
                        iconAll[i - nrStart].GetComponent<Image>().enabled = false;
                    }

                    elementeAll[i - nrStart].GetComponent<Image>().SetNativeSize();
                    iconAll[i - nrStart].GetComponent<Image>().SetNativeSize();
                    // The value text is cleared first. Cases below that set no text, the plate
                    // spots and purchases, leave it empty, and the check after the switch then
                    // hides its child Image.
                    textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                    textName[i - nrStart].GetComponent<Text>().text = nameItem[i];
                    // The hint Image under the name is hidden here. A case below turns it on only
                    // when VarManager.adviceBol is set and adviceCurr is the step that
                    // CountElemPop maps to this key.
                    textName[i - nrStart].GetComponentInChildren<Image>().enabled = false;
                    
                    bgPackPop[i - nrStart].GetComponent<Image>().enabled = true;
                    // Index 2 is used for entries without an icon or still to be purchased; other
                    // entries take the sprite matching tipIcon 0 or 1.
                    if (tipIcon[i] == -1 || tipBut[i]==2) bgPackPop[i - nrStart].GetComponent<Image>().sprite = bgSpritePop[2];
                    else bgPackPop[i - nrStart].GetComponent<Image>().sprite = bgSpritePop[tipIcon[i]];
                    
                    // The "V" keys, dozator1 and toaster read as faster, the "R" keys read as
                    // slower, and purchase entries show no value text.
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
                                if (VarManager.adviceBol && VarManager.adviceCurr == 19)
                                    textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            }
                            else
                            {
                                textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                            }
                            break;
                        case "tigaie2R":
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                            break;
                        case "dozator1":
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                            break;
                        case "dozator2":
                            if (tipBut[i] == 2)
                            {
                                textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                                if (VarManager.adviceBol && VarManager.adviceCurr == 18)
                                    textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            }
                            else
                            {
                                textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                            }
                            break;
                        case "cuptor1V":
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                            if (VarManager.adviceBol && VarManager.adviceCurr == 16)
                                textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            break;
                        case "cuptor1R":
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                            break;
                        case "cuptor2V":
                            if (tipBut[i] == 2)
                            {
                                textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                                if (VarManager.adviceBol && VarManager.adviceCurr == 15)
                                    textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            }
                            else
                            {
                                textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                            }
                            break;
                        case "cuptor2R":
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                            break;
                        case "cuptor3V":
                            if (tipBut[i] == 2)
                            {
                                textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                                if (VarManager.adviceBol && VarManager.adviceCurr == 21)
                                    textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            }
                            else
                            {
                                textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                            }
                            break;
                        case "cuptor3R":
                            textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS SLOWER";
                            break;
                        case "toaster":
                            if (tipBut[i] == 2)
                            {
                                textValue[i - nrStart].GetComponent<Text>().text = string.Empty;
                            }
                            else
                            {
                                textValue[i - nrStart].GetComponent<Text>().text = "0.5 SECONDS FASTER";
                            }
                            break;
                        case "farfurie2":
                            if (VarManager.adviceBol && VarManager.adviceCurr == 14)
                                textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            break;
                        case "farfurie3":
                            if (VarManager.adviceBol && VarManager.adviceCurr == 17)
                                textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            break;
                        case "farfurie4":
                            if (VarManager.adviceBol && VarManager.adviceCurr == 20)
                                textName[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                            break;
                    }

                    if (textValue[i - nrStart].GetComponent<Text>().text == string.Empty)
                        textValue[i - nrStart].GetComponentInChildren<Image>().enabled = false;
                    else textValue[i - nrStart].GetComponentInChildren<Image>().enabled = true;
                    // Both branches show the price. A purchase entry also hides its icon,
                    // overriding the icon setting above.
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
                    // Repeats the rule above: the value text's child Image shows only when the
                    // text is not empty.
                    textValue[i - nrStart].GetComponentInChildren<Image>().enabled = textValue[i - nrStart].GetComponent<Text>().text != string.Empty;
                    butPack[i - nrStart].GetComponent<Image>().enabled = true;
                    butPack[i - nrStart].transform.GetChild(1).GetComponent<Image>().enabled = true;
                    butPack[i - nrStart].transform.GetChild(2).GetComponent<Text>().enabled = true;
                    
                    // Child 0 of the buy button marks purchase entries only.
                    if(tipBut[i]==2) butPack[i - nrStart].transform.GetChild(0).GetComponent<Image>().enabled = true;
                    else butPack[i - nrStart].transform.GetChild(0).GetComponent<Image>().enabled = false;
                }
                else
                {
                    // Past the end of the list, every part of the slot is hidden, along with the
                    // next arrow, since no later page exists.
                    elementeAll[i - nrStart].GetComponent<Image>().enabled = false;
                    iconAll[i - nrStart].GetComponent<Image>().enabled = false;
                    textName[i - nrStart].GetComponent<Text>().enabled = false;
                    textName[i - nrStart].GetComponentInChildren<Image>().enabled = false;
                    textValue[i - nrStart].GetComponent<Text>().enabled = false;
                    textValue[i - nrStart].GetComponentInChildren<Image>().enabled = false;
                    butPack[i - nrStart].GetComponent<Image>().enabled = false;
                    butPack[i - nrStart].transform.GetChild(0).GetComponent<Image>().enabled = false;
                    butPack[i - nrStart].transform.GetChild(1).GetComponent<Image>().enabled = false;
                    butPack[i - nrStart].transform.GetChild(2).GetComponent<Text>().enabled = false;
                    butNextPrev[1].GetComponent<Image>().enabled = false;
                    bgPackPop[i - nrStart].GetComponent<Image>().enabled = false;
                }
            }

            // With three or fewer entries there is only one page, so both arrows hide regardless
            // of the per-slot checks above.
            if (tipElem.Count <= 3)
            {
                butNextPrev[0].GetComponent<Image>().enabled = false;
                butNextPrev[1].GetComponent<Image>().enabled = false;
            }
        }

        

        /// <summary>
        /// Entry point for the popup's buttons, which pass an index. 0 closes, 1–3 buy the entry in
        /// slot 0–2 of the current page, and 4 and 5 page back and forward by three. Every press is
        /// ignored while bolTween holds the plate-purchase animation.
        /// </summary>
        public void triggerMenuBehaviorOther(int i)
        {
            if (bolTween) return;
            elemAles = i - 1;
            switch (i)
            {
                case 0:
                    // Closing and buying are refused during the sandwich tutorial. Paging (4 and
                    // 5) checks VarManager.bolTutorial instead.
                    if (!VarManager.bolTutorialSandwich)
                    {
                        _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig().scale(0.1f)
                            .setEaseType(GoEaseType.BackIn));
                        // After the shrink, the handler parks the popup left of the camera and
                        // hides the canvas. It releases the tutorial button lock if it was taken
                        // and reruns the PopPlayManager and LobbyManager price checks so they see
                        // the new levels. It then destroys the canvas object, which is this
                        // popup's parent, so the popup goes with it.
                        _tweenScale.setOnCompleteHandler(delegate(AbstractGoTween c)
                        {
                            VarManager.bolAnimObjPopOther = false;
                            pop.position = new Vector3(VarManager.positionCamera.x - 20, pop.position.y, 0);
                            popCanvas.enabled = false;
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
                            Object.Destroy(popCanvas.transform.gameObject);
                        });
                        try
                        {
                            FirebaseAnalytics.LogEvent("pop_toolsupgrades_close");
                        }
                        catch {}
                    }
                    break;
                case 1:
                    if (!VarManager.bolTutorialSandwich)
                        CumparaElement(nrStart);
                    break;
                case 2:
                    if (!VarManager.bolTutorialSandwich)
                        CumparaElement(nrStart + 1);  
                    break;
                case 3:
                    if (!VarManager.bolTutorialSandwich)
                        CumparaElement(nrStart + 2);
                    break;
                case 4:
                    if (!VarManager.bolTutorial)
                    {
                        // Never goes below 0. The next arrow is shown again because stepping back
                        // always leaves a later page.
                        if (nrStart > 0) nrStart -= 3;
                        butNextPrev[1].GetComponent<Image>().enabled = true;
                        SetElemPop();
                    }
                    break;
                case 5:
                    if (!VarManager.bolTutorial)
                    {
                        // Adds three without a bound of its own. SetElemPop hides the next arrow
                        // once the page reaches the end of the list.
                        nrStart += 3;
                        butNextPrev[0].GetComponent<Image>().enabled = true;
                        SetElemPop();
                    }
                    break;
            }
        }
        /// <summary>
        /// Buys list entry i if VarManager.scor covers pretElem[i]; otherwise it opens the
        /// not-enough-coins popup. The key and tipBut decide which VarManager level rises. For
        /// tigaie2V, cuptor2V and cuptor3V, a purchase (tipBut 2) unlocks the station and an
        /// upgrade raises its timing level. dozator2 and toaster use one counter for both. When the
        /// entry is the target of a pending advice step, that step is cleared, VerifyAdvice runs
        /// and the game saves.
        /// </summary>
        private static void CumparaElement(int i)
        {
            if (pretElem[i] <= VarManager.scor)
            {
                VarManager.scor -= pretElem[i];
                switch (tipUpgrade[i])
                {
                    case "tigaie1V":
                        VarManager.levelTimpGatitS[0]++;
                        break;
                    case "tigaie1R":
                        VarManager.levelTimpGatitRedS[0]++;
                        break;
                    case "tigaie2V":
                        if (tipBut[i] == 2)
                        {
                            VarManager.levelTigaiS[1]++;
                            if (VarManager.valueAdvice[19])
                            {
                                VarManager.valueAdvice[19] = false;
                                VerificaAdvice.VerifyAdvice(VarManager.level, 2, 14);
                                SaveLoadManager.Save();
                            }
                        }
                        else VarManager.levelTimpGatitS[1]++;
                        break;
                    case "tigaie2R":
                        VarManager.levelTimpGatitRedS[1]++;
                        break;
                    case "dozator1":
                        VarManager.levelPahareS[0]++;
                        break;
                    case "dozator2":
                        VarManager.levelPahareS[1]++;
                        if (VarManager.valueAdvice[18])
                        {
                            VarManager.valueAdvice[18] = false;
                            VerificaAdvice.VerifyAdvice(VarManager.level, 2, 14);
                            SaveLoadManager.Save();
                        }
                        break;
                    case "cuptor1V":
                        VarManager.levelTimpGatitS[2]++;
                        // Unlike the other advice checks, this one also requires the advice to be
                        // on screen and its current step to be 16.
                        if (VarManager.adviceBol && VarManager.adviceCurr == 16 && VarManager.valueAdvice[16])
                        {
                            VarManager.valueAdvice[16] = false;
                            VerificaAdvice.VerifyAdvice(VarManager.level, 2, 14);
                            SaveLoadManager.Save();
                        }
                        break;
                    case "cuptor1R":
                        VarManager.levelTimpGatitRedS[2]++;
                        break;
                    case "cuptor2V":
                        if (tipBut[i] == 2)
                        {
                            VarManager.levelCuptor[1]++;
                            if (VarManager.valueAdvice[15])
                            {
                                VarManager.valueAdvice[15] = false;
                                VerificaAdvice.VerifyAdvice(VarManager.level, 2, 14);
                                SaveLoadManager.Save();
                            }
                        }
                        else VarManager.levelTimpGatitS[3]++;
                        break;
                    case "cuptor2R":
                        VarManager.levelTimpGatitRedS[3]++;
                        break;
                    case "cuptor3V":
                        if (tipBut[i] == 2)
                        {
                            VarManager.levelCuptor[2]++;
                            if (VarManager.valueAdvice[21])
                            {
                                VarManager.valueAdvice[21] = false;
                                VerificaAdvice.VerifyAdvice(VarManager.level, 2, 14);
                                SaveLoadManager.Save();
                            }
                        }
                        else VarManager.levelTimpGatitS[4]++;
                        break;
                    case "cuptor3R":
                        VarManager.levelTimpGatitRedS[4]++;
                        break;
                    case "toaster":
                        VarManager.levelToaster++;
                        SaveLoadManager.Save();
                        break;
                    case "farfurie2":
                        VarManager.levelFarfuriiS[1]++;
                        if (VarManager.valueAdvice[14])
                        {
                            VarManager.valueAdvice[14] = false;
                            VerificaAdvice.VerifyAdvice(VarManager.level, 2, 14);
                            SaveLoadManager.Save();
                        }
                        // Plate spots set bolShop, which defers the list rebuild to Update until
                        // the effect has played.
                        bolShop = true;
                        break;
                    case "farfurie3":
                        VarManager.levelFarfuriiS[2]++;
                        bolShop = true;
                        if (VarManager.valueAdvice[17])
                        {
                            VarManager.valueAdvice[17] = false;
                            VerificaAdvice.VerifyAdvice(VarManager.level, 2, 14);
                            SaveLoadManager.Save();
                        }
                        break;
                    case "farfurie4":
                        VarManager.levelFarfuriiS[3]++;
                        bolShop = true;
                        if (VarManager.valueAdvice[20])
                        {
                            VarManager.valueAdvice[20] = false;
                            VerificaAdvice.VerifyAdvice(VarManager.level, 2, 14);
                            SaveLoadManager.Save();
                        }
                        break;
                }

                // Saves after every purchase, even when no case matched, then refreshes the coin
                // counter with the score rounded up.
                SaveLoadManager.Save();
                VarManager.coinsButton.GetComponentInChildren<Text>().text = string.Empty + Mathf.Ceil(VarManager.scor);
                // For a plate spot, input is locked and the effect spawns at the camera's x
                // shifted by −2, 0 or +2 for slot 0, 1 or 2. Update then counts timpAnim down from
                // 1 second. Only this path logs the coins-used event; other purchases rebuild the
                // lists at once.
                if (bolShop)
                {
                    bolTween = true;
                    switch (elemAles)
                    {
                        case 0:
                            vectAnim = new Vector3(Camera.main.transform.position.x - 2,
                                Camera.main.transform.position.y, 0);
                            break;
                        case 1:
                            vectAnim = new Vector3(Camera.main.transform.position.x,
                                Camera.main.transform.position.y, 0);
                            break;
                        case 2:
                            vectAnim = new Vector3(Camera.main.transform.position.x + 2,
                                Camera.main.transform.position.y, 0);
                            break;
                    }

                    Instantiate(animEffect, vectAnim, animEffect.rotation);
                    timpAnim = 1;
                    try
                    {
                        FirebaseAnalytics.LogEvent("pop_toolsupgrades_coins_used", "sandwich", pretElem[i]);
                    }
                    catch {}
                }
                else CountElemPop();
            }
            else
            {
                openPopNoCoins();
            }
        }

        /// <summary>
        /// Spawns LobbyManager.popUp[13] at the world origin, using that prefab's own rotation.
        /// </summary>
        private static void openPopNoCoins()
        {
            Vector3 pos = new Vector3(0,0,0);
            Instantiate(LobbyManager.popUp[13],pos, LobbyManager.popUp[13].rotation);
        }
        
        /// <summary>
        /// Per-frame timers. After a plate purchase, once timpAnim passes 0, the bought slot
        /// shrinks to scale 0 over 0.3 seconds. The completion handler unlocks input, snaps the
        /// slot back to full scale and rebuilds the lists, so the bought plate spot, now hidden by
        /// VerifyPriceUpgrade, has left the page when the slot reappears.
        /// </summary>
        private void Update()
        {
            if (bolShop)
            {
                timpAnim -= Time.deltaTime;
                if (timpAnim < 0)
                {
                    bolShop = false;
                    _tweenScale = Go.to(elementeAll[elemAles].transform,0.3f,new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));
                    _tweenScale.setOnCompleteHandler(delegate(AbstractGoTween c)
                    {
                        bolTween = false;
                        _tweenScale = Go.to(elementeAll[elemAles].transform,0.01f,new GoTweenConfig().scale(1));

                        CountElemPop();
                    });
                }
            }

            // While startTimp is set, timeSta counts down from its 1.5-second start, and ArataCerc
            // runs once when it passes zero, clearing startTimp.
            if (startTimp)
            {
                timeSta -= Time.deltaTime;
                if (timeSta < 0)
                {
                    startTimp = false;
                    ArataCerc();
                }
            }
        }
        /// <summary>
        /// Static wrapper, so the close handler can call EnableDisableManager.enableButtons1.
        /// </summary>
        private static void enableButtons()
        {
            EnableDisableManager.enableButtons1();
        }
        /// <summary>
        /// Static wrapper, so StartLoadPop can call EnableDisableManager.disableButtons1.
        /// </summary>
        private static void disableButtons()
        {
            EnableDisableManager.disableButtons1();
        }
    }
