using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Jobs 4 (a burger level: customers, cooking, serving, payment, combos, time), 5 (level won), 6 (level failed).
    public class BurgerLevelTests : GameTest
    {
        ClientiManager cm;

        public BurgerLevelTests()
        {
            UnityEngine.Random.InitState(7);
            StandardPurchasingModule.approveNextPurchase = false;
            VarManager.bolTutorial = false;
            VarManager.pasTutorial = 30;
            VarManager.gdprAccept = true;
            VarManager.bolPopVideo = VarManager.bolRate = false;          // no video-limit pop open, no rate pop due
            VarManager.nrVideoday = 0;
            VarManager.statieCurenta = 0;
            VarManager.level = 1;
            BalanceGameBehaviour.Start();                       // level 1: goal 60, 6 customers, 90 s, 12 coins + 2 tips each
            VarManager.levelElementeClienti = new[] { 3, 3, 3, 3 };
            VarManager.levelCoinsClienti = new[] { 2, 2, 2, 2 };   // waiter upgrade: +1 tip
            VarManager.levelFarfurii = new[] { 1, 1, 0, 0 }; VarManager.levelCartofi = new[] { 1, 1, 0, 0 };
            VarManager.levelTigai = new[] { 1, 1 }; VarManager.levelPahare = new[] { 1, 1 };
            Keep(Make("Main Camera", typeof(Camera))).tag = "MainCamera";
            Keep(Make("Purchaser", typeof(Purchaser)));
            foreach (string n in new[] { "Coins", "Hearts", "Stars", "Play", "Daily", "Maps", "NoAds", "Advice" })
            {
                GameObject b = Keep(Make(n, typeof(Image), typeof(Button)));
                Child(b, n + "0", typeof(Text), typeof(Image)); Child(b, n + "1", typeof(Text), typeof(Image));
            }
            VarManager.coinsButton = Host.Find("Coins").GetComponent<Button>(); VarManager.heartsButton = Host.Find("Hearts").GetComponent<Button>();
            VarManager.starsButton = Host.Find("Stars").GetComponent<Button>(); VarManager.playButton = Host.Find("Play").GetComponent<Button>();
            VarManager.dailyButton = Host.Find("Daily").transform; VarManager.mapsButton = Host.Find("Maps").transform;
            VarManager.noAdsButton = Host.Find("NoAds").transform; VarManager.adviceObj = Host.Find("Advice").transform;
            VarManager.popLoad = Keep(Make("PopLoad", typeof(Canvas))).GetComponent<Canvas>();
            LobbyManager.popUp = new Transform[31];
            LobbyManager.popUp[13] = Prefab("popNoCoins").transform;
            LobbyManager.levelsAll = LobbyManager.levelsIn = Enumerable.Range(0, 10).Select(i => Keep(Make("level" + i, typeof(SpriteRenderer)))).ToArray();
            LobbyManager.lineRenderer = new System.Collections.Generic.List<LineRenderer>();
            Host.BuildScene = name => { if (name == "SceneBurger") { BuildScene(); VarManager.bolLevel = true; } };
            Host.SetScene("SceneBurger");
            BuildScene();
            VarManager.bolLevel = true;                         // the loading bar is done
        }

        static GameObject Keep(GameObject go) { UnityEngine.Object.DontDestroyOnLoad(go); return go; }

        static GameObject Prefab(string name, params Type[] t) => Host.MakePrefab(Make(name, t));

        static Transform Kids(GameObject go, params string[] names)
        {
            foreach (string n in names) Child(go, n, typeof(SpriteRenderer), typeof(Image), typeof(Text), typeof(Animator));
            return go.transform;
        }

        // the SceneBurger fragment: ClientiManager with its prefabs, the pans, plates, glasses, fryer, ingredient boxes
        void BuildScene()
        {
            Sprite s = new Sprite();
            Transform check = Prefab("check", typeof(CheckObjManager)).transform;
            Func<string, string[], Transform> icon = (n, kids) => { GameObject g = Prefab(n, typeof(SpriteRenderer), typeof(Retete)); Kids(g, kids); return g.transform; };
            Func<string, Type[], Transform> timer = (n, t) => { GameObject g = Make(n, typeof(Canvas)); Child(g, "back", typeof(Image)); Child(g, "fill", t); return Host.MakePrefab(g).transform; };
            Type[] img = { typeof(Image) };
            GameObject gata = Prefab("cartofiGata", typeof(SpriteRenderer), typeof(ServeAmericanCook));
            gata.GetComponent<ServeAmericanCook>().checkIcon = check;
            Func<string, Type[], Transform> ing = (n, t) => Prefab(n, new[] { typeof(SpriteRenderer), typeof(ClickObjBurger) }.Concat(t).ToArray()).transform;
            Transform patty = ing("hamburgerBun", new[] { typeof(CookFoodBurger), typeof(ClickObjStatie) }), fries = ing("cartofi_nefacuti", new[] { typeof(CookFoodBurger) });
            patty.GetComponent<CookFoodBurger>().timerCook = timer("timerCook", img.Append(typeof(TimerCook)).ToArray());
            fries.GetComponent<CookFoodBurger>().timerCartofi = timer("timerCartofi", img.Append(typeof(TimerCartofi)).ToArray());
            fries.GetComponent<CookFoodBurger>().objGata = gata.transform;
            GameObject pop = Make("popFail", typeof(Canvas));
            EndDayFail f = Child(pop, "pop", typeof(Image), typeof(EndDayFail)).GetComponent<EndDayFail>();
            Transform ui = Kids(f.gameObject, "goal", "earn", "coins", "try", "login", "get", "coinsObj");
            Kids(f.transform.Find("get").gameObject, "g0", "g1"); Kids(f.transform.Find("coinsObj").gameObject, "c0", "c1", "c2");
            f.txtGoalFail = ui.GetChild(0).GetComponent<Text>(); f.txtEarnFail = ui.GetChild(1).GetComponent<Text>(); f.txtCoinsFail = ui.GetChild(2).GetComponent<Text>();
            f.btTry = ui.GetChild(3); f.btLogin = ui.GetChild(4); f.btGet = ui.GetChild(5); f.coinsObj = ui.GetChild(6); f.locCoin = ui;
            f.coinsPref = Prefab("coin").transform;
            Host.MakePrefab(pop);
            GameObject extra = Make("extraCoins", typeof(Canvas)); Kids(Child(extra, "anim", typeof(AnimExtraCoins)), "txt");
            GameObject hurry = Prefab("hurryUp", typeof(SpriteRenderer), typeof(HurryUpManager)); Kids(hurry, "text");
            GameObject[] clients = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                clients[i] = Prefab("clients_" + (i + 1) + "Idle", typeof(Clienti));
                Clienti c = clients[i].GetComponent<Clienti>();
                c.handIdle = Kids(clients[i], "bubble", "face", "hand").GetChild(2);
                c.animIdle1 = c.animIdle2 = c.animIdle3 = new[] { s, s };
            }

            GameObject go = Make("ClientiManager");
            cm = go.AddComponent<ClientiManager>();
            cm.clienti = clients.Select(c => c.transform).ToArray();
            cm.timerClient = timer("timerClient", img.Append(typeof(TimerClientsManager)).ToArray());
            cm.retete = new[] { icon("burger", new[] { "chiflaHamburgerBottom", "hamburgerBun", "chiflaHamburgerTop" }), icon("burgerRosie", new[] { "chiflaHamburgerBottom", "hamburgerBun", "rosieBun", "chiflaHamburgerTop" }), icon("cartofi", new string[0]), icon("suc", new string[0]) };
            cm.ingrediente = new[] { ing("chiflaHamburgerBottom", new Type[0]), ing("chiflaHamburgerTop", new Type[0]), ing("rosieBun", new Type[0]), patty, fries };
            cm.checkIcon = check;
            cm.animCoin = Prefab("animCoin", typeof(AnimManager)).transform;
            cm.extraCoins = Host.MakePrefab(extra).transform;
            cm.combo2 = Prefab("combo2", typeof(AnimTweenCombo)).transform; cm.combo3 = Prefab("combo3", typeof(AnimTweenCombo)).transform;
            cm.hurryUp = hurry.transform;
            cm.popEndDayFail = pop.transform;
            cm.popEndDay = WinPop();
            cm.popPower = Prefab("popPower").transform; cm.popHearts = Prefab("popHearts").transform;
            cm.animDozator = Prefab("animDozator", typeof(AnimDozator)).transform;
            Func<string, int, Transform[]> objs = (n, k) => Enumerable.Range(0, k).Select(i => Make(n + i, typeof(SpriteRenderer), typeof(ClickObjStatie)).transform).ToArray();
            cm.tigai = objs("tigaie", 2); cm.farfurii = objs("farfurie", 4); cm.pahare = objs("pahar", 2); cm.farfuriiCartofi = objs("farfurieCartofi", 4);
            cm.friteuza = Make("friteuza").transform;
            foreach (string box in new[] { "chiflaHamburgerBottom", "hamburgerBun", "cartofi_nefacuti" }) Make(box, typeof(ClickObjStatie));
            cm.cutiiIngrediente = new[] { Make("rosieBun", typeof(ClickObjStatie)).transform };   // locked in a new game
            cm.txtCoins = Make("txtCoins", typeof(Text)).GetComponent<Text>(); cm.txtGoal = Make("txtGoal", typeof(Text)).GetComponent<Text>();
            cm.timeObj = Make("timeBar", typeof(Image), typeof(TimerLevelManager)).transform;
            for (int i = 0; i < 3; i++)
            {
                GameObject a = Make("audio" + i, typeof(AudioSource), typeof(PlaySounds));
                a.GetComponent<PlaySounds>()._otherMusic = Enumerable.Range(0, 42).Select(_ => new AudioClip(1f)).ToArray();
                a.tag = new[] { "AudioClient", "AudioDozator", "Audio" }[i];
            }
            cm.audioS = cm.audioTigaie = cm.audioFriteuza = Host.Find("audio0");
        }

        // the first-win pop-up (Lobby): a Canvas with EndDayManager on its child
        static Transform WinPop()
        {
            GameObject pop = Make("popEndDay", typeof(Canvas));
            EndDayManager e = Child(pop, "pop", typeof(EndDayManager)).GetComponent<EndDayManager>();
            Transform ui = Kids(e.gameObject, "goal", "earn", "stars", "coins", "pret", "starsObj", "coinsObj", "double", "pack");
            Kids(ui.Find("starsObj").gameObject, "s0", "s1"); Kids(ui.Find("coinsObj").gameObject, "c0", "c1", "c2");
            Kids(ui.Find("double").gameObject, "d0"); Kids(ui.Find("pack").gameObject, "p0", "p1", "p2", "p3", "p4", "p5", "p6");
            e.txtGoal = ui.GetChild(0).GetComponent<Text>(); e.txtEarn = ui.GetChild(1).GetComponent<Text>(); e.txtStars = ui.GetChild(2).GetComponent<Text>();
            e.txtCoins = ui.GetChild(3).GetComponent<Text>(); e.txtPret = ui.GetChild(4).GetComponent<Text>();
            e.starsObj = ui.GetChild(5); e.coinsObj = ui.GetChild(6); e.doubleBtn = ui.GetChild(7); e.packBtn = ui.GetChild(8);
            e.locStar = e.locCoin = ui; e.spriteDouble = new[] { new Sprite(), new Sprite() }; e.pack = new Sprite[0];
            e.coinsPrefab = Prefab("coinWin").transform;
            return Host.MakePrefab(pop).transform;
        }

        static int Count(string[] stari, string s) => stari.Count(x => x == s);

        // one look of the player: cook what the first waiting customer ordered, serve it all at once when it's ready
        static void PlayerStep()
        {
            int slot = ClientiManager.ordineAparitie.FirstOrDefault(x => ClientiManager.stareSlot[x] == "full", -1);
            if (slot < 0) return;
            var cere = ClientiManager.numeComenzi[slot].Take(ClientiManager.elementeCerute[slot]).ToList();
            int burgeri = Math.Min(2, cere.Count(n => n == "burger")), cartofi = Math.Min(2, cere.Count(n => n == "cartofi")), suc = Math.Min(2, cere.Count(n => n == "suc"));
            var plates = Enumerable.Range(0, 2).Where(p => BurgerPlayVar.stareFarfurie[p] == "full").ToList();
            int gataB = plates.Count(p => BurgerPlayVar.objAllFarfurie[p].Any(t => t.name == "hamburgerBun(Clone)"));
            if (plates.Count < burgeri) Host.Click(Host.Find("chiflaHamburgerBottom"));
            if (Count(BurgerPlayVar.stareTigaie, "full") + gataB < burgeri) Host.Click(Host.Find("hamburgerBun"));
            for (int i = 0; i < 2; i++)
                if (BurgerPlayVar.stareFriptura[i] == "bun") Host.Click(BurgerPlayVar.elemTigaie[i]);
            if (Count(BurgerPlayVar.stareCartofi, "full") + (BurgerPlayVar.friteuza == "empty" ? 0 : 1) < cartofi) Host.Click(Host.Find("cartofi_nefacuti"));
            if (BurgerPlayVar.starePahare.Count(x => x != "empty" && x != "block") < suc) Host.Click(Host.Find("pahar" + Array.IndexOf(BurgerPlayVar.starePahare, "empty")));
            if (gataB >= burgeri && Count(BurgerPlayVar.stareCartofi, "full") >= cartofi && Count(BurgerPlayVar.starePahare, "full") >= suc)
            {
                foreach (int p in plates.Take(burgeri)) Host.Click(Host.Find("farfurie" + p));
                for (int i = 0, n = 0; i < 2 && n < cartofi; i++)
                    if (BurgerPlayVar.stareCartofi[i] == "full") { Host.Click(BurgerPlayVar.elemCartofi[i]); n++; }
                for (int i = 0, n = 0; i < 2 && n < suc; i++)
                    if (BurgerPlayVar.starePahare[i] == "full") { Host.Click(Host.Find("pahar" + i)); n++; }
                Host.Run(0.5f);
            }
        }

        [Fact]
        public void BurgerLevelPlayedToTheWinPopUp_ThenItsButtons()
        {
            float scor = VarManager.scor;
            int hearts = VarManager.hearts, stars = VarManager.stars, maxItems = 0;
            var seen = new System.Collections.Generic.HashSet<GameObject>();
            Host.Frame();
            Assert.Equal("60", cm.txtGoal.text);
            while (!Host.RunUntil(() => SceneManagerName() == "Lobby", 0.1f))
            {
                maxItems = Math.Max(maxItems, ClientiManager.elementeCerute.Max());
                Assert.DoesNotContain(ClientiManager.numeComenzi.SelectMany(l => l), n => n == "burgerRosie");   // rosie is locked
                seen.UnionWith(Host.AllObjects.Where(o => o.name.StartsWith("animCoin") || o.name.StartsWith("combo")));
                PlayerStep();
            }
            int paid = seen.Count(o => o.name.StartsWith("animCoin")), combo2 = seen.Count(o => o.name == "combo2(Clone)"), combo3 = seen.Count(o => o.name == "combo3(Clone)");
            Assert.Equal(3, maxItems);
            Assert.True(combo2 + combo3 > 0, "no combo");
            Assert.Equal(paid * (12 + 2 + 1) + combo2 * 10 + combo3 * 20, VarManager.earnLevel);   // pay + level tips + waiter tip, combos
            Assert.Equal("" + (int)VarManager.earnLevel, VarManager.txtCoins1.text);             // the level's coin display
            Assert.InRange(Time.time, 89f, 92f);                   // the time ran out at 90 s
            Assert.True(VarManager.earnLevel >= 60, "earned " + VarManager.earnLevel);
            Host.Frame();
            EndDayManager pop = UnityEngine.Object.FindObjectOfType<EndDayManager>();
            Assert.NotNull(pop);                                   // the win pop-up, in the Lobby
            Assert.Equal(scor + (int)VarManager.earnLevel, VarManager.scor);
            Assert.Equal(2, VarManager.levelsValue[0]);
            Assert.Equal(1, VarManager.levelsValue[1]);            // next level open
            Assert.Equal(2, VarManager.level);
            Assert.Equal(stars + 1, VarManager.stars);
            Assert.Equal(hearts, VarManager.hearts);

            float dupaCastig = VarManager.scor;
            pop.triggerMenuBehavior(3);                            // deal pack: the store answers unpaid
            Host.Run(0.5f);
            Assert.True(Purchaser.finalCumpara && !Purchaser.succesBol);
            Assert.Equal(dupaCastig, VarManager.scor);
            pop.triggerMenuBehavior(0);                            // double coins by a rewarded video
            Assert.Equal(dupaCastig + (int)VarManager.earnLevel, VarManager.scor);
            pop.triggerMenuBehavior(1);                            // continue
            Host.Run(1f);
            Assert.Null(UnityEngine.Object.FindObjectOfType<EndDayManager>());
            AssertNoErrors();
        }

        static string SceneManagerName() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        [Fact]
        public void UnservedCustomersLeaveUnpaid_LevelFails_ThenExtraTimeRetryAndExit()
        {
            VarManager.timeLevel = 25;
            VarManager.waitWaiterLevel = 5;
            VarManager.hearts = 5;
            Host.Frame();
            Assert.True(Host.RunUntil(() => ClientiManager.stareSlot.Contains("full"), 15f));
            Assert.True(Host.RunUntil(() => ClientiManager.stareSlot.Contains("pleaca"), 10f));   // patience over: leaves
            Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<EndDayFail>() != null, 20f));
            Assert.Equal(0, VarManager.earnLevel);
            Assert.False(ClientiManager.levelOn);

            // 30 seconds more for coins: the level goes on, then ends again
            VarManager.scor = Item.pretExtraTimp;
            Host.Run(1f);
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(2);
            Assert.True(Host.RunUntil(() => ClientiManager.levelOn, 3f));
            Assert.InRange(ClientiManager.timpLevel, 28f, 30f);
            Assert.Equal(0, VarManager.scor);
            Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<EndDayFail>() != null, 31f));
            Assert.InRange(ClientiManager.timpLevel, -0.1f, 0f);

            // not enough coins now: the no-coins pop-up
            Host.Run(1f);
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(2);
            Assert.NotNull(Host.Find("popNoCoins(Clone)"));
            Assert.True(ClientiManager.timpLevel <= 0);

            // retry: a heart, the level again
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(1);
            Host.Run(1f);
            Assert.Equal(4, VarManager.hearts);
            Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
            Assert.Equal("SceneBurger", SceneManagerName());
            Assert.True(ClientiManager.levelOn);
            Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<EndDayFail>() != null, 30f));

            // exit: a heart, the Lobby
            Host.Run(1f);
            UnityEngine.Object.FindObjectOfType<EndDayFail>().triggerMenuBehavior(0);
            Host.Run(1f);
            Assert.Equal(3, VarManager.hearts);
            Assert.Equal("Lobby", SceneManagerName());
            AssertNoErrors();
        }
    }
}
