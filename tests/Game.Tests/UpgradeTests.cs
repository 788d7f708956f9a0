/*
 * Builds upgrade pop-ups from generated parts and presses their buttons to test coins, stars and
 * advice. PopPrefab makes a Canvas with a "pop" child, adds the given script and fills each public
 * instance field from a part factory, usually UpgradePart or a test lambda that falls back to it.
 * Parts are created under popParts, a static that points at the pop being built, so the factories
 * only work inside PopPrefab. Open instantiates a registered LobbyManager.popUp and runs 0.6
 * seconds; Press calls triggerMenuBehaviorOther through reflection. The tests cover station tools,
 * waiter skills, end-of-day advice and the store after the last level.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // Jobs 7 (station upgrades with coins), 8 (waiter upgrades with stars), 19 (upgrade advice).
    public class UpgradeTests : GameTest, IDisposable
    {
        /// <summary>
        /// stationPop, popIndex and panSlot are parallel arrays indexed by statie 0 to 5. Station 3
        /// uses UpgradeBurgerDonutsStation, opened from LobbyManager.popUp[19], and its first pan
        /// is Item.timerVerde[18].
        /// </summary>
        static readonly Type[] stationPop = { typeof(StartPopUpgradeOther), typeof(UpgradeDonutsStation), typeof(UpgradeSandwichStation),
            typeof(UpgradeBurgerDonutsStation), typeof(UpgradeHotdogStation), typeof(UpgradePizzaStation) };
        static readonly int[] popIndex = { 5, 10, 18, 19, 21, 24 };
        static readonly int[] panSlot = { 0, 5, 10, 18, 26, 32 };

        /// <summary>
        /// Every test starts outside the tutorial with no pop-up marked open and no upgrade advice
        /// pending.
        /// </summary>
        public UpgradeTests()
        {
            VarManager.bolTutorial = false;
            Make("Main Camera", typeof(Camera)).tag = "MainCamera";
            VarManager.bolPop = false;
            VarManager.bolPopOther = false;
            AdvicePopPlay.bolPopUpgrade = false;
            GameManager();                                      // the kept HUD
            // 31 pop-up slots; 13 and 14 hold the prefabs opened when coins or stars run short.
            LobbyManager.popUp = new Transform[31];
            LobbyManager.popUp[13] = Host.MakePrefab("PopNoCoins").transform;
            LobbyManager.popUp[14] = Host.MakePrefab("PopNoStars").transform;
        }

        /// <summary>
        /// `new` hides the base Dispose; it clears the pop-up flags, then calls the base.
        /// </summary>
        public new void Dispose()
        {
            VarManager.bolPop = false; // the advice test opens PopPlay's pop-ups
            VarManager.bolPopOther = false;
            AdvicePopPlay.bolPopUpgrade = false;
            base.Dispose();
        }

        // A pop-up prefab: a Canvas holding the pop with its script; the script's public fields get the parts named alike.
        static Transform PopPrefab(string name, Type script, Func<string, Type, object> part)
        {
            GameObject canvas = Make(name, typeof(Canvas));
            // popParts must be set before the field loop, because every Ui call in a factory
            // creates its object under it.
            popParts = Child(canvas, "pop");
            Component pop = popParts.AddComponent(script);
            foreach (var f in script.GetFields().Where(f => !f.IsStatic))
            {
                // Each field gets whatever the factory returns for its name and type; null leaves
                // the field null.
                f.SetValue(pop, part(f.Name, f.FieldType));
            }
            return Host.MakePrefab(canvas).transform;
        }

        static GameObject popParts;
        static GameObject Ui(string name, params Type[] c) { return Child(popParts, name, c); }

        /// <summary>
        /// Creates n objects with indexes 0 to n-1 and returns their T components in order.
        /// </summary>
        static T[] Parts<T>(int n, Func<int, GameObject> make) where T : Component
        {
            return Enumerable.Range(0, n).Select(i => make(i).GetComponent<T>()).ToArray();
        }

        /// <summary>
        /// Parts are matched by field name first: "elementePop" gives elementePop0 to elementePop2.
        /// Sprite arrays get ten new sprites, Button fields get one Button, and any other field
        /// gets null.
        /// </summary>
        static object UpgradePart(string field, Type type)
        {
            switch (field)
            {
                case "elementePop": case "iconPop": case "bgPack":
                    return Parts<Transform>(3, i => Ui(field + i, typeof(Image)));
                case "butPackPop":
                    return Parts<Button>(3, i =>
                    {
                        GameObject b = Ui("btPack" + i, typeof(Image), typeof(Button));
                        // Every pack button has its own "price" text; TextOf returns the first one
                        // found, which is pack 0's.
                        Child(b, "new", typeof(Image)); Child(b, "coin", typeof(Image)); Child(b, "price", typeof(Text)); Child(b, "hand", typeof(Animator));
                        return b;
                    });
                case "butNext": return Parts<Button>(2, i => Ui("btNext" + i, typeof(Image), typeof(Button)));
                case "textNamePop": case "textValuePop":
                    return Parts<Text>(3, i => { GameObject t = Ui(field + i, typeof(Text)); Child(t, "img", typeof(Image)); return t; });
                case "effect": case "arrow": return Host.MakePrefab(field).transform;
            }
            if (type == typeof(Sprite[])) return Enumerable.Range(0, 10).Select(i => new Sprite()).ToArray();
            return type == typeof(Button) ? Ui(field, typeof(Image), typeof(Button)).GetComponent<Button>() : null;
        }

        static GameObject Open(int p)
        {
            GameObject pop = Object.Instantiate(LobbyManager.popUp[p]).gameObject;
            // 0.6 seconds lets the pop-up finish opening before anything reads or presses it.
            Host.Run(0.6f);
            return pop;
        }

        static void Press(GameObject pop, int i)
        {
            // The first MonoBehaviour on the "pop" child is the script PopPrefab added, since the
            // "pop" object is made with no other components.
            MonoBehaviour script = pop.transform.GetChild(0).GetComponent<MonoBehaviour>();
            script.GetType().GetMethod("triggerMenuBehaviorOther").Invoke(script, new object[] { i });
            Host.Frame();
        }

        static string TextOf(GameObject pop, string name)
        {
            // The true argument searches inactive children as well; First throws if no Text has
            // that name.
            return pop.GetComponentsInChildren<Text>(true).First(t => t.name == name).text;
        }

        static int[] PanLevels(int statie)
        {
            // statie 0 to 5 picks that station's cook-time array. The array itself is returned, so
            // writing PanLevels(s)[0] changes VarManager's value.
            return new[] { VarManager.levelTimpGatit, VarManager.levelTimpGatitD, VarManager.levelTimpGatitS,
                VarManager.levelTimpGatitBD, VarManager.levelTimpGatitHD, VarManager.levelTimpGatitP }[statie];
        }

        // how far the station's first cooking timer (TimerCook) fills in one second of play
        static float CookFill(int statie)
        {
            // The station, first pan and a running level are set so the new TimerCook fills for
            // that station's pan.
            VarManager.statieCurenta = statie;
            VarManager.intTigaie = 0;
            VarManager.bolLevel = true;
            ClientiManager.levelOn = true;
            ClientiManager.listTimerCook = new Transform[6];
            GameObject timer = Make("timer");
            Image fill = Child(timer, "fill", typeof(Image), typeof(TimerCook)).GetComponent<Image>();
            // The fill is read after the timer is destroyed; the Image reference still holds its
            // last fillAmount.
            Host.Run(1f);
            Object.Destroy(timer);
            Host.Frame();
            return fill.fillAmount;
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        public void StationToolBoughtWithCoinsMakesCookingFaster(int statie)
        {
            LobbyManager.popUp[popIndex[statie]] = PopPrefab("PopUpgrade", stationPop[statie], UpgradePart);
            // Fixed values for two ingredients, both set before any cook measurement.
            VarManager.valueIngredientS[5] = 1; // sandwich eggs and pizza fish: their pans are in use
            VarManager.valueIngredientP[7] = 1;
            float fillBefore = CookFill(statie);
            VarManager.scor = 1000;
            GameObject pop = Open(popIndex[statie]);
            Assert.Equal("0.5 SECONDS FASTER", TextOf(pop, "textValuePop0"));
            // The price comes from the first pack's "price" text, so the coin check follows
            // whatever price the pop-up shows.
            float price = float.Parse(TextOf(pop, "price"));

            Press(pop, 1);
            // The price is paid in coins, e.g. 1000 - 300 = 700 for a price of 300, and the HUD
            // coin text shows the same number.
            Assert.Equal(1000 - price, VarManager.scor);
            Assert.Equal(2, PanLevels(statie)[0]);
            Assert.Equal("" + (1000 - price), VarManager.coinsButton.GetComponentInChildren<Text>().text);
            // The level is set back to 1 and then loaded to 2, which proves the purchase was
            // saved; the faster fill checks it changed cooking.
            PanLevels(statie)[0] = 1;
            SaveLoadManager.Load();
            Assert.Equal(2, PanLevels(statie)[0]);
            Assert.True(CookFill(statie) > fillBefore);

            // With 1 coin the same button changes nothing and opens PopNoCoins.
            VarManager.scor = 1;
            Press(pop, 1);
            Assert.Equal(1, VarManager.scor);
            Assert.Equal(2, PanLevels(statie)[0]);
            Assert.NotNull(GameObject.Find("PopNoCoins(Clone)"));

            // The top level is one plus the number of 0.5-second steps between the pan's time and
            // its minimum. A gap of 3 gives 3 / 0.5 + 1 = 7.
            int max = (int)((Item.timerVerde[panSlot[statie]] - Item.timerVerdeMin[panSlot[statie]]) / 0.5f) + 1;
            PanLevels(statie)[0] = max;
            VarManager.scor = 100000;
            Object.Destroy(pop);
            pop = Open(popIndex[statie]);
            // At the top level the first line reads SLOWER, and pressing does not raise the level
            // even with 100000 coins.
            Assert.Equal("0.5 SECONDS SLOWER", TextOf(pop, "textValuePop0"));
            Press(pop, 1);
            Assert.Equal(max, PanLevels(statie)[0]);
            AssertNoErrors();
        }

        [Fact]
        public void WaiterSkillsRaisedForStarsRefusedWithout()
        {
            // The team and waiter pop-ups get their lists here; every other field goes to
            // UpgradePart.
            Func<string, Type, object> part = (field, type) =>
            {
                switch (field)
                {
                    case "packAll":
                        return Parts<Transform>(3, i =>
                        {
                            // Each of the three team rows has speed, tips and wait texts, which
                            // the pop-up fills per waiter.
                            GameObject p = Ui("team" + i);
                            foreach (string t in new[] { "speedText", "tipsText", "waitText" }) Child(p, t, typeof(Text));
                            return p;
                        });
                    case "packBt":
                        return Parts<Button>(3, i => { GameObject b = Ui("bt" + i, typeof(Button)); Child(b, "txt", typeof(Text)); return b; });
                    case "textPop": return Parts<Text>(3, i => Ui("txt" + i, typeof(Text)));
                    case "imgWaiter": return Ui(field, typeof(Image)).GetComponent<Image>();
                    case "numeWaiter": return Ui(field, typeof(Text)).GetComponent<Text>();
                }
                return UpgradePart(field, type);
            };
            LobbyManager.popUp[2] = PopPrefab("PopTeam", typeof(PopOtherTip), part);
            LobbyManager.popUp[4] = PopPrefab("PopWaiter", typeof(PopWaiterTeam), part);
            PopPlayManager.popAles = 3;
            VarManager.stars = 5;
            GameObject team = Open(2);
            Press(team, 2); // the second waiter
            GameObject waiter = GameObject.Find("PopWaiter(Clone)");
            Assert.Equal("ABIGAIL", waiter.GetComponentsInChildren<Text>(true).First(t => t.name == "numeWaiter").text);

            // Buttons 1 to 3 raise speed, tips and wait for waiter index 1, with time between
            // presses for the pop-up to settle.
            for (int i = 1; i <= 3; i++)
            {
                Press(waiter, i);
                Host.Run(1.1f);
            }
            // 5 stars minus 1 + 2 + 1 leaves 1.
            Assert.Equal(1, VarManager.stars); // costs 1, 2, 1
            Assert.Equal(2, VarManager.levelVitezaClienti[1]);
            Assert.Equal(2, VarManager.levelCoinsClienti[1]);
            Assert.Equal(2, VarManager.levelTimpAsteptareClienti[1]);
            Assert.Equal("+2 COINS", team.transform.Find("pop/team1/tipsText").GetComponent<Text>().text);
            Assert.Equal("1", VarManager.starsButton.GetComponentInChildren<Text>().text);

            // 1 star is too few, so the tips level stays at 2 and PopNoStars opens.
            Press(waiter, 2); // tips now cost 3 stars
            Assert.Equal(1, VarManager.stars);
            Assert.Equal(2, VarManager.levelCoinsClienti[1]);
            Assert.NotNull(GameObject.Find("PopNoStars(Clone)"));

            // a second list opened over this one: the top closes, then this one, and the lobby answers again
            VarManager.bolAnimUpgrade = new bool[2];            // the Lobby's badges (LobbyManager.Start)
            GameObject top = Open(2);
            // Button 0 closes the top list first, then the one under it; once both are gone
            // bolPopOther is false again.
            Press(top, 0);
            Host.Run(0.6f);
            Press(team, 0);
            Host.Run(0.6f);
            Assert.Null(GameObject.Find("PopTeam(Clone)"));
            Assert.False(VarManager.bolPopOther);
            AssertNoErrors();
        }
        [Fact]
        public void LevelEndNamesTheAdviceAndBuyingItClearsIt()
        {
            Func<string, Type, object> part = (field, type) =>
            {
                // Every Text field gets its own Text named after the field.
                if (type == typeof(Text)) return Ui(field, typeof(Text)).GetComponent<Text>();
                switch (field)
                {
                    // starsObj holds one animated "star" child; doubleBtn holds an image with a
                    // "txt" child.
                    case "starsObj": return Child(Ui(field), "star", typeof(Animator)).transform.parent;
                    case "doubleBtn": return Child(Ui(field, typeof(Image)), "txt", typeof(Text)).transform.parent;
                    case "packBtn":
                        GameObject pack = Ui(field);
                        // txt0 to txt5 go directly under the pack, and txt6 under its "bt" child.
                        for (int i = 0; i < 7; i++) Child(i < 6 ? pack : Child(pack, "bt"), "txt" + i, typeof(Text));
                        return pack.transform;
                }
                return type == typeof(Transform) ? Ui(field).transform : UpgradePart(field, type);
            };
            // Advice is off and the tables the end-of-day pop-up touches are empty arrays, with
            // station 0 selected.
            VarManager.bolTutorialAdvice = false;
            VarManager.pricePackInApp = new string[16];
            LobbyManager.levelsIn = new GameObject[20];
            LobbyManager.levelsAll = new GameObject[20];
            EndDayManager.animTextBol = false;
            VarManager.statieCurenta = 0;
            Object.Instantiate(PopPrefab("PopEndDay", typeof(EndDayManager), part));
            Host.Run(0.6f);
            // After the end-of-day pop-up runs, the level is 2 and advice 0 is pending.
            Assert.Equal(2, VarManager.level);
            Assert.True(VarManager.adviceBol);
            Assert.Equal(0, VarManager.adviceCurr);

            // PopPlay's advice badge opens the burger tools at the advised item: buying the second pan
            LobbyManager.popUp[5] = PopPrefab("PopUpgrade", typeof(StartPopUpgradeOther), UpgradePart);
            // bolPop is true and bolPopOther false, the state the advice badge is clicked in.
            VarManager.bolPop = true;
            VarManager.bolPopOther = false;
            VarManager.scor = 1000;
            Host.Click(Make("imgAdvice", typeof(Image), typeof(AdvicePopPlay)));
            Host.Run(0.6f);
            GameObject pop = GameObject.Find("PopUpgrade(Clone)");
            // The img under the third name text is the advice marker.
            Image marker = pop.transform.Find("pop/textNamePop2/img").GetComponent<Image>();
            Assert.Equal("Pan 2", TextOf(pop, "textNamePop2"));
            Assert.True(marker.enabled);
            // Button 3 buys the second pan: levelTigai[1] goes to 1, the advice clears and the
            // marker hides.
            Press(pop, 3);
            Assert.Equal(1, VarManager.levelTigai[1]);
            Assert.False(VarManager.adviceBol);
            Assert.False(marker.enabled);
            AssertNoErrors();
        }

        [Fact]
        public void StoreAfterTheLastLevelOpensAtThePlayersStation()
        {
            // The store's text lists have three entries each and six empty station sprites;
            // everything else comes from UpgradePart.
            LobbyManager.popUp[0] = PopPrefab("PopStore", typeof(PopStore), (field, type) => field == "textSPop" || field == "textLevelPop"
                ? Parts<Text>(3, i => Ui(field + i, typeof(Text))) : field == "statii" ? new Sprite[6] : UpgradePart(field, type));
            LobbyManager.popUp[24] = PopPrefab("PopUpgrade", typeof(UpgradePizzaStation), UpgradePart);
            // One levelsValue entry is set before the store opens after level 301.
            VarManager.levelsValue[100] = 2;
            VarManager.statieCurenta = 5;
            VarManager.level = 301;                             // the last level (300) won
            GameObject store = Open(0);
            // Opened at station 5, the store's first name reads PIZZA, and button 1 opens that
            // station's upgrade pop-up from popUp[24].
            Assert.Equal("PIZZA", TextOf(store, "textNamePop0"));
            Press(store, 1);
            Assert.NotNull(GameObject.Find("PopUpgrade(Clone)"));
            AssertNoErrors();
        }
    }
}
