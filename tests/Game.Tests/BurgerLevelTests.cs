using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Jobs 4 (a burger level: customers, cooking, serving, payment, combos, time), 5 (level won), 6 (level failed).
    public class BurgerLevelTests : LevelTest
    {
        /// <summary>
        /// Station 0 and level 1 go to LevelTest, which builds the HUD and sets the level before
        /// this body runs.
        /// </summary>
        public BurgerLevelTests() : base(0, 1)                  // level 1: goal 60, 6 customers, 90 s, 12 coins + 2 tips each
        {
            // Each array has 1 in its first two entries and 0 after them, which matches
            // PlayerStep: it only looks at indices 0 and 1 of the plates, fries spots and glasses.
            VarManager.levelFarfurii = new[] { 1, 1, 0, 0 }; VarManager.levelCartofi = new[] { 1, 1, 0, 0 };
            VarManager.levelTigai = new[] { 1, 1 }; VarManager.levelPahare = new[] { 1, 1 };
            // Runs last because the station it builds reads the arrays above. The hook it installs
            // rebuilds SceneBurger at every reload, so later scenes get the same station.
            StartScene("SceneBurger");
        }

        // the SceneBurger station: the pans, plates, glasses, fryer, ingredient boxes and their prefabs
        protected override void BuildStation()
        {
            // PlayerStep and the rosie check match orders by these dish names. Each icon has one
            // child per ingredient: "burgerRosie" adds "rosieBun" to the plain burger, while
            // "cartofi" and "suc" have no children.
            cm.retete = new[] { Icon("burger", "chiflaHamburgerBottom", "hamburgerBun", "chiflaHamburgerTop"), Icon("burgerRosie", "chiflaHamburgerBottom", "hamburgerBun", "rosieBun", "chiflaHamburgerTop"), Icon("cartofi"), Icon("suc") };
            // BurgerStation also creates the pans, plates, glasses, fryer and cm.ingrediente; the
            // identity `place` leaves every object where it was made.
            cm.cutiiIngrediente = new[] { BurgerStation("rosieBun", go => go.transform) };   // locked in a new game
        }

        /// <summary>
        /// For example, {"full", "empty", "full"} with "full" gives 2.
        /// </summary>
        static int Count(string[] stari, string s) => stari.Count(x => x == s);

        // one look of the player: cook what the first waiting customer ordered, serve it all at once when it's ready
        static void PlayerStep()
        {
            // This is the first slot in order of appearance whose state is "full"; with none, -1
            // ends the look without a click.
            int slot = ClientiManager.ordineAparitie.FirstOrDefault(x => ClientiManager.stareSlot[x] == "full", -1);
            if (slot < 0) return;
            // Only the first elementeCerute[slot] names make up the order; any further names in
            // the list are ignored.
            var cere = ClientiManager.numeComenzi[slot].Take(ClientiManager.elementeCerute[slot]).ToList();
            // Each kind is capped at 2, the number of plates, pans and glasses used. For example,
            // the order burger, burger, suc gives burgeri 2, cartofi 0 and suc 1.
            int burgeri = Math.Min(2, cere.Count(n => n == "burger")), cartofi = Math.Min(2, cere.Count(n => n == "cartofi")), suc = Math.Min(2, cere.Count(n => n == "suc"));
            var plates = Enumerable.Range(0, 2).Where(p => BurgerPlayVar.stareFarfurie[p] == "full").ToList();
            // A plate counts as a finished burger only once it holds a "hamburgerBun(Clone)".
            int gataB = plates.Count(p => BurgerPlayVar.objAllFarfurie[p].Any(t => t.name == "hamburgerBun(Clone)"));
            // Only one click per look, so a two-burger order takes two looks to fill both plates.
            if (plates.Count < burgeri) Host.Click(Host.Find("chiflaHamburgerBottom"));
            // Patties on pans and patties already on plates both count toward the order, so a
            // cooked patty isn't started twice.
            if (Count(BurgerPlayVar.stareTigaie, "full") + gataB < burgeri) Host.Click(Host.Find("hamburgerBun"));
            for (int i = 0; i < 2; i++)
                if (BurgerPlayVar.stareFriptura[i] == "bun") Host.Click(BurgerPlayVar.elemTigaie[i]);
            // A fryer that isn't "empty" counts as one batch on its way.
            if (Count(BurgerPlayVar.stareCartofi, "full") + (BurgerPlayVar.friteuza == "empty" ? 0 : 1) < cartofi) Host.Click(Host.Find("cartofi_nefacuti"));
            // Glasses neither "empty" nor "block" count as filling or full; when more are needed,
            // the first empty glass is clicked by its "pahar" name.
            if (BurgerPlayVar.starePahare.Count(x => x != "empty" && x != "block") < suc) Host.Click(Host.Find("pahar" + Array.IndexOf(BurgerPlayVar.starePahare, "empty")));
            // Serving waits until every part of the order is ready, so the customer gets the whole
            // order in one look.
            if (gataB >= burgeri && Count(BurgerPlayVar.stareCartofi, "full") >= cartofi && Count(BurgerPlayVar.starePahare, "full") >= suc)
            {
                foreach (int p in plates.Take(burgeri)) Host.Click(Host.Find("farfurie" + p));
                // `n` stops the clicks at the number ordered, leaving any extra full portions for
                // the next customer.
                for (int i = 0, n = 0; i < 2 && n < cartofi; i++)
                    if (BurgerPlayVar.stareCartofi[i] == "full") { Host.Click(BurgerPlayVar.elemCartofi[i]); n++; }
                for (int i = 0, n = 0; i < 2 && n < suc; i++)
                    if (BurgerPlayVar.starePahare[i] == "full") { Host.Click(Host.Find("pahar" + i)); n++; }
                // Half a second runs between serving and the next look.
                Host.Run(0.5f);
            }
        }

        [Fact]
        public void BurgerLevelPlayedToTheWinPopUp_ThenItsButtons()
        {
            // Score, hearts and stars are read before play, so the asserts below check the change
            // each one gets.
            float scor = VarManager.scor;
            int hearts = VarManager.hearts, stars = VarManager.stars, maxItems = 0;
            // A set, so each coin or combo object counts once, though it is seen on many looks.
            var seen = new System.Collections.Generic.HashSet<GameObject>();
            Host.Frame();
            Assert.Equal("60", cm.txtGoal.text);
            // Each pass runs 0.1 s; the loop ends when the won level loads the Lobby.
            while (!Host.RunUntil(() => SceneName() == "Lobby", 0.1f))
            {
                // LevelTest sets levelElementeClienti to 3 each, so the largest order seen must be
                // 3.
                maxItems = Math.Max(maxItems, ClientiManager.elementeCerute.Max());
                Assert.DoesNotContain(ClientiManager.numeComenzi.SelectMany(l => l), n => n == "burgerRosie");   // rosie is locked
                // Each animCoin is one customer paid; combos show as combo2 or combo3 clones.
                seen.UnionWith(Host.AllObjects.Where(o => o.name.StartsWith("animCoin") || o.name.StartsWith("combo")));
                PlayerStep();
            }
            int paid = seen.Count(o => o.name.StartsWith("animCoin")), combo2 = seen.Count(o => o.name == "combo2(Clone)"), combo3 = seen.Count(o => o.name == "combo3(Clone)");
            Assert.Equal(3, maxItems);
            Assert.True(combo2 + combo3 > 0, "no combo");
            // For example, 5 paid customers and one combo2 give 5 × 15 + 10 = 85.
            Assert.Equal(paid * (12 + 2 + 1) + combo2 * 10 + combo3 * 20, VarManager.earnLevel);   // pay + level tips + waiter tip, combos
            Assert.Equal("" + (int)VarManager.earnLevel, VarManager.txtCoins1.text);             // the level's coin display
            Assert.InRange(Time.time, 89f, 92f);                   // the time ran out at 90 s
            Assert.True(VarManager.earnLevel >= 60, "earned " + VarManager.earnLevel);
            // One frame lets the Lobby start, and the win pop-up is found in it.
            Host.Frame();
            EndDayManager pop = UnityEngine.Object.FindObjectOfType<EndDayManager>();
            Assert.NotNull(pop);                                   // the win pop-up, in the Lobby
            // The score gains the integer part of the earnings.
            Assert.Equal(scor + (int)VarManager.earnLevel, VarManager.scor);
            // A value of 2 marks level 1 as won.
            Assert.Equal(2, VarManager.levelsValue[0]);
            Assert.Equal(1, VarManager.levelsValue[1]);            // next level open
            Assert.Equal(2, VarManager.level);
            Assert.Equal(stars + 1, VarManager.stars);
            Assert.Equal(hearts, VarManager.hearts);

            // This score is the baseline for the pop-up's buttons.
            float dupaCastig = VarManager.scor;
            pop.triggerMenuBehavior(3);                            // deal pack: the store answers unpaid
            Host.Run(0.5f);
            // The purchase finished without success, so no coins are given.
            Assert.True(Purchaser.finalCumpara && !Purchaser.succesBol);
            Assert.Equal(dupaCastig, VarManager.scor);
            pop.triggerMenuBehavior(0);                            // double coins by a rewarded video
            // The video doubles the level's coins by adding earnLevel once more.
            Assert.Equal(dupaCastig + (int)VarManager.earnLevel, VarManager.scor);
            pop.triggerMenuBehavior(1);                            // continue
            Host.Run(1f);
            Assert.Null(UnityEngine.Object.FindObjectOfType<EndDayManager>());
            AssertNoErrors();
        }

        [Fact]
        public void LastLevelWon_SavedAndCredited_ThePlaneStarts()
        {
            // Only SceneBurger is rebuilt by the hook, so this Lobby is empty and the win pop-up
            // is made by hand.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
            Host.Frame();
            VarManager.statieCurenta = 5; VarManager.hartaCurenta = 2;
            VarManager.level = 300; VarManager.earnLevel = 500;  // island 3's last, at the pizza station
            // 100 empty entries, enough to cover the level set here.
            LobbyManager.levelsAll = LobbyManager.levelsIn = new GameObject[100];
            float scor = VarManager.scor;
            int stars = VarManager.stars;
            // Instantiating the win pop-up runs its end-of-level work for level 300.
            UnityEngine.Object.Instantiate(cm.popEndDay);
            Host.Frame();
            AssertNoErrors();
            Assert.True(VarManager.animAvionBol);
            // Reading the save back shows that the level's mark, the score and the star were all
            // written to disk.
            SaveLoadManager.Load();
            Assert.Equal((2, scor + 500, stars + 1), (VarManager.levelsValue[299], VarManager.scor, VarManager.stars));
        }

        [Fact]
        public void ReplayWinOpensTheReplayPopUp_ItsDealPackAndContinue()
        {
            // Level 1 already has 2, so the win shows the replay pop-up and not EndDayManager.
            VarManager.levelsValue[0] = 2;                         // level 1 already won
            // The level lasts 1 s, so the Lobby loads within the 2 s below.
            VarManager.timeLevel = 1;
            // The replay pop-up is built by hand: a coins text, three coins and a pack button with
            // seven children.
            GameObject final = Make("popEndDayFinal", typeof(Canvas));
            EndDayLevelFinal f = Child(final, "pop", typeof(EndDayLevelFinal)).GetComponent<EndDayLevelFinal>();
            Transform ui = Kids(f.gameObject, "coins", "coinsObj", "pack");
            Kids(ui.GetChild(1).gameObject, "c0", "c1", "c2"); Kids(ui.GetChild(2).gameObject, "p0", "p1", "p2", "p3", "p4", "p5", "p6");
            f.txtCoins = ui.GetChild(0).GetComponent<Text>(); f.coinsObj = ui.GetChild(1); f.packBtn = ui.GetChild(2); f.locCoin = ui;
            f.pack = new Sprite[0]; f.coinsPrefab = Prefab("coinWin").transform; f.popMinigame = Prefab("PopMinigame").transform;
            Child(f.gameObject, "zoom", typeof(AnimZoomIn)).GetComponent<AnimZoomIn>().delayScale = 3;   // starts the count, then the coins
            cm.popEndDayFinal = Host.MakePrefab(final).transform;
            Host.Frame();
            // Set after the first frame, so 70 is what the level ends with.
            VarManager.earnLevel = 70;                             // earned in the level
            float scor = VarManager.scor;
            int stars = VarManager.stars;
            Assert.True(Host.RunUntil(() => SceneName() == "Lobby", 2f));
            Host.Frame();
            EndDayLevelFinal pop = UnityEngine.Object.FindObjectOfType<EndDayLevelFinal>();
            Assert.NotNull(pop);
            Assert.Null(UnityEngine.Object.FindObjectOfType<EndDayManager>());
            // A replay adds the coins but no star, and the level stays at 1.
            Assert.Equal((scor + 70, stars, 1), (VarManager.scor, VarManager.stars, VarManager.level));
            // The pack button's seventh child shows the price.
            Assert.Equal("$14.99", pop.packBtn.GetChild(6).GetComponent<Text>().text);
            Assert.True(CoinsFly(pop.coinsObj), "a coin not flown");

            pop.triggerMenuBehavior(2);                            // deal pack: answered unpaid
            Host.Frame();
            // An unpaid answer gives no coins and no unlimited hearts.
            Assert.Equal((scor + 70, false), (VarManager.scor, VarManager.heartsUnlimited));
            StandardPurchasingModule.approveNextPurchase = true;
            pop.triggerMenuBehavior(2);
            Host.Frame();
            // The paid pack gives 3500 coins, 3 stars, unlimited hearts for 30 and one counted
            // purchase.
            Assert.Equal((scor + 70 + 3500, stars + 3, true, 30, 1), (VarManager.scor, VarManager.stars, VarManager.heartsUnlimited, VarManager.unlimitedHour, VarManager.inAppNumber));
            Assert.NotNull(Host.Find("PopMinigame(Clone)"));
            pop.triggerMenuBehavior(1);                            // continue
            Host.Run(1f);
            Assert.Null(UnityEngine.Object.FindObjectOfType<EndDayLevelFinal>());
            UnityEngine.Object.Instantiate(cm.popEndDayFinal);    // the next replay won: its coins fly as well
            Host.Frame();
            Assert.True(CoinsFly(UnityEngine.Object.FindObjectOfType<EndDayLevelFinal>().coinsObj), "a coin not flown");
            AssertNoErrors();
        }

        [Fact]
        public void UnservedCustomersLeaveUnpaid_LevelFails_ThenExtraTimeRetryAndExit()
        {
            // A 25 s level with nobody served.
            VarManager.timeLevel = 25;
            VarManager.waitWaiterLevel = 5;
            VarManager.hearts = 5;
            Host.Frame();
            // Waits for a customer to sit down.
            Assert.True(Host.RunUntil(() => ClientiManager.stareSlot.Contains("full"), 15f));
            Assert.True(Host.RunUntil(() => ClientiManager.stareSlot.Contains("pleaca"), 10f));   // patience over: leaves
            Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<EndDayFail>() != null, 20f));
            // Nobody was paid and the level is off.
            Assert.Equal(0, VarManager.earnLevel);
            Assert.False(ClientiManager.levelOn);

            // 30 seconds more for coins: the level goes on, then ends again
            VarManager.scor = Item.pretExtraTimp;
            // One second passes before the button is pressed.
            Host.Run(1f);
            // The score is exactly the price, so it drops to 0 here.
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(2);
            Assert.True(Host.RunUntil(() => ClientiManager.levelOn, 3f));
            // About 30 s are added to the level's clock.
            Assert.InRange(ClientiManager.timpLevel, 28f, 30f);
            Assert.Equal(0, VarManager.scor);
            VarManager.dateTimeExtra = DateTime.Now.AddMinutes(-10);   // 10 minutes on: the doubled price is halved again
            Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<EndDayFail>() != null, 31f));
            // The added time runs all the way out.
            Assert.InRange(ClientiManager.timpLevel, -0.1f, 0f);

            // not enough coins now: the no-coins pop-up; the button shows the price it charges
            Host.Run(1f);
            // The button shows the price it now charges, back to pretExtraTimp.
            Assert.Equal("" + Item.pretExtraTimp, UnityEngine.Object.FindObjectOfType<EndDayFail>().btGet.GetChild(1).GetComponentInChildren<Text>().text);
            // With a score of 0, the button opens the no-coins pop-up instead of adding time.
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(2);
            Assert.NotNull(Host.Find("popNoCoins(Clone)"));
            Assert.True(ClientiManager.timpLevel <= 0);

            // retry: a heart, the level again (a second tap while it closes costs none)
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(1);
            // One frame lets the first tap start closing the pop-up before the second tap.
            Host.Frame();
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(1);
            Host.Run(1f);
            // Hearts go from 5 to 4: one heart, not two.
            Assert.Equal(4, VarManager.hearts);
            Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
            Assert.Equal("SceneBurger", SceneName());
            Assert.True(ClientiManager.levelOn);
            // The reloaded 25 s level fails again.
            Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<EndDayFail>() != null, 30f));

            // exit: a heart, the Lobby (a second tap while it closes costs none)
            Host.Run(1f);
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(0);
            // As with retry, the second tap lands while the pop-up closes.
            Host.Frame();
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(0);
            Host.Run(1f);
            // Hearts go from 4 to 3 for the exit.
            Assert.Equal(3, VarManager.hearts);
            Assert.Equal("Lobby", SceneName());
            AssertNoErrors();
        }

        [Fact]
        public void FailWithEarnings_TheirCoinsFlyOnEachFailPopUp()
        {
            // A 3 s level, so the fail pop-up shows within the 5 s below.
            VarManager.timeLevel = 3;
            Child(cm.popEndDayFail.GetChild(0).gameObject, "zoom", typeof(AnimZoomIn)).GetComponent<AnimZoomIn>().delayScale = 5;   // starts the count, then the coins
            Host.Frame();
            // 20 is below the goal of 60, so the level fails with earnings.
            VarManager.earnLevel = 20;                             // short of the goal (60)
            Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<EndDayFail>() != null, 5f));
            Assert.True(CoinsFly(UnityEngine.Object.FindObjectOfType<EndDayFail>().coinsObj), "a coin not flown");
            // The fail pop-up shows what was earned.
            Assert.Equal("20", UnityEngine.Object.FindObjectOfType<EndDayFail>().txtEarnFail.text);

            VarManager.scor = Item.pretExtraTimp;                  // 30 seconds more, then the level fails again
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(2);
            Assert.True(Host.RunUntil(() => ClientiManager.levelOn, 3f));
            // The fail pop-up after the extra time must fly its coins again.
            Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<EndDayFail>() != null, 31f));
            Assert.True(CoinsFly(UnityEngine.Object.FindObjectOfType<EndDayFail>().coinsObj), "a coin not flown");
            AssertNoErrors();
        }

        // the earnings' coins, hidden until each flies to the coin counter: true once all three have flown and are hidden again
        static bool CoinsFly(Transform coins)
        {
            var shown = new System.Collections.Generic.HashSet<int>();
            // Every coin is hidden first, so only coins that the pop-up shows are counted.
            foreach (Transform c in coins) c.GetComponent<SpriteRenderer>().enabled = false;
            // Each of the first three coins must be seen shown at some point within 5 s, and then
            // all of them must be hidden within 1 s.
            return Host.RunUntil(() => { for (int i = 0; i < 3; i++) if (coins.GetChild(i).GetComponent<SpriteRenderer>().enabled) shown.Add(i); return shown.Count == 3; }, 5f)
                && Host.RunUntil(() => !coins.Cast<Transform>().Any(c => c.GetComponent<SpriteRenderer>().enabled), 1f);
        }
    }
}
