using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // A cooking level of one station: the HUD kept by MainManager (or the player's boot), the station scene built again at each load:
    // ClientiManager with its generic prefabs (customers, patience timer, check, coins, combos, hurry-up, pop-ups),
    // the station's own objects (BuildStation), the audio objects.
    public abstract class LevelTest : GameTest
    {
        protected ClientiManager cm;
        protected Transform check;                              // the check prefab (CheckObjManager), also for the station's cookers
        protected static readonly Type[] img = { typeof(Image) };

        readonly bool boot;

        protected LevelTest(int statie, int level, bool boot = false)
        {
            // the boot is over: the Main scene's GameManager with the kept HUD and the music, whose Start reads the save, so
            // it runs before the level's state is set
            if (!boot)
            {
                MainManager main = GameManager(typeof(AudioSource), typeof(SoundOnOff));
                main.GetComponent<SoundOnOff>().but = Child(main.gameObject, "btSound", typeof(Image), typeof(Button)).GetComponent<Button>();
                Host.Frame();
            }
            // The seed is set after the GameManager's first frame, so the level's randomness
            // starts from the same point in each test.
            UnityEngine.Random.InitState(7);
            StandardPurchasingModule.approveNextPurchase = false;
            VarManager.bolTutorial = false;
            VarManager.pasTutorial = 30;
            VarManager.gdprAccept = true;
            VarManager.bolPopVideo = VarManager.bolRate = false;          // no video-limit pop open, no rate pop due
            VarManager.nrVideoday = 0;
            VarManager.statieCurenta = statie;
            VarManager.level = level;
            // Balancing runs before the overrides below, so the per-customer item and coin values
            // stay as set here.
            BalanceGameBehaviour.Start();
            // With 3 for every customer, the largest order is 3 items.
            VarManager.levelElementeClienti = new[] { 3, 3, 3, 3 };
            VarManager.levelCoinsClienti = new[] { 2, 2, 2, 2 };   // waiter upgrade: +1 tip
            this.boot = boot;
            if (boot) Program.BuildMain();                      // the player's Main scene: its boot loads the Lobby
            else
            {
                Keep(Make("Main Camera", typeof(Camera))).tag = "MainCamera";
                Keep(Make("Purchaser", typeof(Purchaser)));
            }
            // There are 31 popUp slots and only slot 13 is filled, which is the pop-up EndDayFail
            // opens when there are not enough coins.
            LobbyManager.popUp = new Transform[31];
            LobbyManager.popUp[13] = Prefab("popNoCoins").transform;
            // One array of ten kept level objects serves as both levelsAll and levelsIn.
            LobbyManager.levelsAll = LobbyManager.levelsIn = Enumerable.Range(0, 10).Select(i => Keep(Make("level" + i, typeof(SpriteRenderer)))).ToArray();
            LobbyManager.lineRenderer = new System.Collections.Generic.List<LineRenderer>();
        }

        // the level scene, now (boot: once the player's Lobby has loaded and Play was pressed) and at each (re)load;
        // call it at the end of the subclass's constructor
        protected void StartScene(string scene)
        {
            // The hook rebuilds the whole scene at every load, so a retry gets a new
            // ClientiManager and station. The Lobby is only built in boot mode.
            Host.BuildScene = name =>
            {
                // In boot mode the camera is not kept, so a new one is made with each level load.
                if (name == scene) { BuildScene(); VarManager.bolLevel = true; if (boot) Make("Main Camera", typeof(Camera)).tag = "MainCamera"; }
                else if (name == "Lobby" && boot) Program.BuildLobby();
            };
            if (boot)
            {
                // The boot reads the save, so the state set above must be saved before the Lobby
                // loads.
                SaveLoadManager.Save();                         // the state above, in the save that the boot reads
                Assert.True(Host.RunUntil(() => SceneName() == "Lobby", 1f));
                Host.Frame();                                   // the Lobby's start
                LoadLevel.PlayGame();                           // PopPlay's play
                Host.Frame();
                return;
            }
            Host.SetScene(scene);
            BuildScene();
            VarManager.bolLevel = true;                         // the loading bar is done
        }

        // the station's objects and prefabs: cm.retete, ingrediente, cutiiIngrediente, tigai..., the station's scripts
        protected abstract void BuildStation();

        protected static GameObject Keep(GameObject go) { UnityEngine.Object.DontDestroyOnLoad(go); return go; }

        protected static GameObject Prefab(string name, params Type[] t) => Host.MakePrefab(Make(name, t));

        protected static Transform Kids(GameObject go, params string[] names)
        {
            foreach (string n in names) Child(go, n, typeof(SpriteRenderer), typeof(Image), typeof(Text), typeof(Animator));
            return go.transform;
        }

        // an order-icon prefab named as the dish, one child per ingredient
        protected static Transform Icon(string name, params string[] kids) { GameObject g = Prefab(name, typeof(SpriteRenderer), typeof(Retete)); Kids(g, kids); return g.transform; }

        // a timer prefab: a Canvas with a back image and a fill child carrying the timer script
        protected static Transform Timer(string name, Type script) { GameObject g = Make(name, typeof(Canvas)); Child(g, "back", typeof(Image)); Child(g, "fill", typeof(Image), script); return Host.MakePrefab(g).transform; }

        // the SceneBurger station: pans, plates, glasses, fryer, the boxes and prefabs of the buns, patty, fries and
        // `topping`, each box placed by `place`; returns the topping's box
        protected Transform BurgerStation(string topping, Func<GameObject, Transform> place)
        {
            GameObject gata = Prefab("cartofiGata", typeof(SpriteRenderer), typeof(Make_Food));
            gata.GetComponent<Make_Food>().checkIcon = check;
            // Every ingredient prefab gets a SpriteRenderer and Click_obj, plus any extra types
            // passed in.
            Func<string, Type[], Transform> ing = (n, t) => Prefab(n, new[] { typeof(SpriteRenderer), typeof(Click_obj) }.Concat(t).ToArray()).transform;
            Transform patty = ing("hamburgerBun", new[] { typeof(Cook_food), typeof(ClickObjStatie) }), fries = ing("cartofi_nefacuti", new[] { typeof(Cook_food) });
            patty.GetComponent<Cook_food>().timerCook = Timer("timerCook", typeof(TimerCook));
            fries.GetComponent<Cook_food>().timerCartofi = Timer("timerCartofi", typeof(TimerCartofi));
            fries.GetComponent<Cook_food>().objGata = gata.transform;
            cm.ingrediente = new[] { ing("chiflaHamburgerBottom", new Type[0]), ing("chiflaHamburgerTop", new Type[0]), ing(topping, new Type[0]), patty, fries };
            // Objects are named with their index, such as farfurie0 to farfurie3, which is how
            // PlayerStep finds them.
            Func<string, int, Transform[]> objs = (n, k) => Enumerable.Range(0, k).Select(i => place(Make(n + i, typeof(SpriteRenderer), typeof(ClickObjStatie)))).ToArray();
            cm.tigai = objs("tigaie", 2); cm.farfurii = objs("farfurie", 4); cm.pahare = objs("pahar", 2); cm.farfuriiCartofi = objs("farfurieCartofi", 4);
            cm.friteuza = Make("friteuza").transform;
            foreach (string box in new[] { "chiflaHamburgerBottom", "hamburgerBun", "cartofi_nefacuti" }) place(Make(box, typeof(ClickObjStatie)));
            return place(Make(topping, typeof(ClickObjStatie)));
        }

        protected static string SceneName() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        void BuildScene()
        {
            // One sprite is shared by every customer's idle animation.
            Sprite s = new Sprite();
            check = Prefab("check", typeof(CheckObjManager)).transform;
            GameObject pop = Make("popFail", typeof(Canvas));
            EndDayFail f = Child(pop, "pop", typeof(Image), typeof(EndDayFail)).GetComponent<EndDayFail>();
            // The child order fixes the GetChild indices below: goal 0, earn 1, coins 2, try 3,
            // login 4, get 5, coinsObj 6.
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

            cm = Make("ClientiManager").AddComponent<ClientiManager>();
            cm.clienti = clients.Select(c => c.transform).ToArray();
            cm.timerClient = Timer("timerClient", typeof(TimerClientsManager));
            cm.checkIcon = check;
            cm.animCoin = Prefab("animCoin", typeof(AnimManager)).transform;
            cm.extraCoins = Host.MakePrefab(extra).transform;
            cm.combo2 = Prefab("combo2", typeof(AnimTweenCombo)).transform; cm.combo3 = Prefab("combo3", typeof(AnimTweenCombo)).transform;
            cm.hurryUp = hurry.transform;
            cm.popEndDayFail = pop.transform;
            cm.popEndDay = WinPop();
            cm.popPower = Prefab("popPower").transform; cm.popHearts = Prefab("popHearts").transform;
            cm.animDozator = Prefab("animDozator", typeof(Anim_dozator)).transform;
            // All station arrays start empty before BuildStation, so a station that sets only some
            // of them leaves the rest empty, not null.
            cm.tigai = cm.farfurii = cm.pahare = cm.farfuriiCartofi = cm.cutiiIngrediente = new Transform[0];
            BuildStation();
            cm.txtCoins = Make("txtCoins", typeof(Text)).GetComponent<Text>(); cm.txtGoal = Make("txtGoal", typeof(Text)).GetComponent<Text>();
            cm.timeObj = Make("timeBar", typeof(Image), typeof(TimerLevelManager)).transform;
            for (int i = 0; i < 3; i++)
            {
                GameObject a = Make("audio" + i, typeof(AudioSource), typeof(PlaySounds));
                a.GetComponent<PlaySounds>()._otherMusic = Enumerable.Range(0, 42).Select(_ => new AudioClip(1f)).ToArray();
                // The three audio objects get the tags AudioClient, AudioDozator and Audio in that
                // order.
                a.tag = new[] { "AudioClient", "AudioDozator", "Audio" }[i];
            }
            // All three audio references point to the same object.
            cm.audioS = cm.audioTigaie = cm.audioFriteuza = Host.Find("audio0");
        }

        // the first-win pop-up (Lobby): a Canvas with EndDayManager on its child
        static Transform WinPop()
        {
            GameObject pop = Make("popEndDay", typeof(Canvas));
            EndDayManager e = Child(pop, "pop", typeof(EndDayManager)).GetComponent<EndDayManager>();
            // Child order fixes the indices below, from goal at 0 to pack at 8.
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

        // played until the Lobby loads (the time is up and the goal reached), calling step between looks; false if it failed
        protected static bool PlayUntilLobby(Action step, float maxSeconds = 200f)
        {
            // Play runs in 0.1 s slices, with one player step between them.
            while (!Host.RunUntil(() => SceneName() == "Lobby", 0.1f))
            {
                // A fail pop-up, or time past maxSeconds, stops the loop at once with false.
                if (Time.time > maxSeconds || UnityEngine.Object.FindObjectOfType<EndDayFail>() != null) return false;
                step();
            }
            return true;
        }
    }
}
