/*
 * Drives the game's boot, background clock, Lobby and daily bonus scripts through the Host frame
 * loop and checks their effects on VarManager statics, the active scene, spawned pop-up clones and
 * the save file. Each test builds its scene objects by hand: BootMain builds the player's Main
 * scene and runs it for a tenth of a second, while BuildLobby adds the kept HUD when it is absent,
 * a LobbyManager, level nodes, lines and pop-up prefabs, then runs one frame. Taps go through
 * Host.Click and drags through Input.Press, mousePosition and Release across frames. A scene load
 * applies at the end of a frame, so a Host.Frame follows each action before the scene name is
 * read. Host.Reset between phases stands for a new run of the program, and every test ends with
 * AssertNoErrors.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Jobs 1 (boot), 2 (background clock), 3 (Lobby: level map → level-start pop-up → station), 11 (daily bonus).
    public class BootLobbyTests : GameTest
    {
        /// <summary>
        /// The file a first boot must create; the boot test checks that it exists before the GDPR
        /// pop-up is even answered.
        /// </summary>
        string SaveFile => Path.Combine(dataDir, "dataCookingUrbanFoodAlpha.dat");

        static T Get<T>(GameObject go) where T : Component => go.GetComponent<T>();

        // The Main scene's start objects, as the player makes them; returns the GDPR pop-up.
        static PopGDPR BootMain()
        {
            Program.BuildMain();
            // A tenth of a second of frames is enough for a boot whose save already holds an
            // accepted consent to reach the Lobby, as the second phase of the boot test shows.
            Host.Run(0.1f);
            return UnityEngine.Object.FindObjectOfType<PopGDPR>();
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void Boot_FirstStartAsksGdprThenLobby_SecondStartReadsSaveWithoutAsking(int answer)
        {
            // Boot fills these lists, and the test expects exactly 38 entries, so they are emptied
            // first to count only this boot's entries.
            Item.timerVerde.Clear(); Item.timerRosu.Clear(); Item.timerVerdeMin.Clear();
            VarManager.gdprAccept = false;
            PopGDPR gdpr = BootMain();

            Assert.Equal(38, Item.timerVerde.Count);
            Assert.True(File.Exists(SaveFile));
            Assert.True(VarManager.popGdpr.enabled);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);

            // Answer 0 accepts (gdprAccept turns true) and answer 1 declines; either way one more
            // frame applies the requested Lobby load.
            gdpr.triggerMenuBehaviorOther(answer);
            Host.Frame();
            Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
            Assert.Equal(answer == 0, VarManager.gdprAccept);
            AssertNoErrors();

            // a new run of the program: the statics are read back from the save
            Host.Reset();
            // The statics are zeroed so that the asserts below can only pass if the values come
            // back from the save: two boots give nrIntrariJocAll 2, and only a declined consent
            // shows the pop-up again and keeps the scene on Main.
            VarManager.gdprAccept = false;
            VarManager.nrIntrariJocAll = 0;
            BootMain();
            Assert.Equal(2, VarManager.nrIntrariJocAll);
            Assert.Equal(answer != 0, VarManager.popGdpr.enabled);
            Assert.Equal(answer == 0 ? "Lobby" : "Main", SceneManager.GetActiveScene().name);
            AssertNoErrors();
        }

        [Fact]
        public void Clock_RefillsHearts_EndsUnlimitedLives_CountsGiftAndPlaytime()
        {
            GameManager(typeof(UpdateTimeGame));
            Button hearts = VarManager.heartsButton;
            Transform gift = VarManager.giftTeamButton;
            VarManager.sceneIntName = "Lobby";

            VarManager.hearts = 3;
            VarManager.heartsTime = true;
            // Times are set relative to DateTime.Now so that a single frame sees them as elapsed;
            // 31 minutes turn 3 hearts into 4 and the label into "4/5", and 61 minutes later fill
            // them to 5 and clear heartsTime.
            VarManager.dateTimeStart = DateTime.Now.AddMinutes(-31);
            VarManager.bolGiftTeam = true;
            VarManager.giftTeamVideo = false;
            // One minute past minGiftTeam makes the team gift ready: giftTeamVideo turns true and
            // the fourth child's text reads "collect gift".
            VarManager.dataStartGift = DateTime.Now.AddMinutes(-Item.minGiftTeam - 1);
            // A game started 1.5 minutes ago adds one minute to minSpentGame, 10 to 11, and the
            // frame must also save it, because the test zeroes the value and reloads it from the
            // file.
            VarManager.startTimeGame = DateTime.Now.AddMinutes(-1.5);
            VarManager.minSpentGame = 10;
            Host.Frame();

            Assert.Equal(4, VarManager.hearts);
            Assert.Equal("4/5", hearts.GetComponentInChildren<Text>().text);
            Assert.True(VarManager.giftTeamVideo);
            Assert.Equal("collect gift", gift.GetChild(3).GetComponent<Text>().text);
            VarManager.minSpentGame = 0;
            SaveLoadManager.Load();
            Assert.Equal(11, VarManager.minSpentGame);

            VarManager.dateTimeStart = DateTime.Now.AddMinutes(-61);
            Host.Frame();
            Assert.Equal(5, VarManager.hearts);
            Assert.False(VarManager.heartsTime);

            // With unlimitedHour 10 and a start 11 minutes ago, one frame ends the unlimited
            // lives.
            VarManager.heartsUnlimited = true;
            VarManager.heartsTime = true;
            VarManager.unlimitedHour = 10;
            VarManager.dateTimeStart = DateTime.Now.AddMinutes(-11);
            Host.Frame();
            Assert.False(VarManager.heartsUnlimited);
            AssertNoErrors();
        }

        [Fact]
        public void Lobby_AfterTheTutorial_OpensTheFirstStartGift_ThenTheTornadoGiftWhenItsHoursHavePassed()
        {
            // giftBol opens the first-start gift; in the second run, with giftBol false and the
            // tornado start oreTornada hours back, only the tornado gift opens.
            VarManager.giftBol = true;
            BuildLobby(1);
            Assert.NotNull(Host.Find("PopGiftLives(Clone)"));

            Host.Reset();
            VarManager.giftBol = false;
            VarManager.dataStartCadouTornada = DateTime.Now.AddHours(-Item.oreTornada);
            BuildLobby(1);
            Assert.Null(Host.Find("PopGiftLives(Clone)"));
            Assert.NotNull(Host.Find("PopGiftTornada(Clone)"));
            AssertNoErrors();
        }

        // The kept HUD, then the Lobby's start objects: LobbyManager, `levels` level nodes and the pop-up prefabs the jobs open.
        internal static LobbyManager BuildLobby(int levels, Action<LobbyManager> more = null)
        {
            // The HUD is made only when CanvasHUD is absent, so a test that already built it keeps
            // its own.
            if (Host.Find("CanvasHUD") == null) GameManager();
            Host.SetScene("Lobby");
            LobbyManager.initLine = true;
            LobbyManager lm = Get<LobbyManager>(Make("LobbyManager", typeof(LobbyManager)));
            lm.levels = new GameObject[levels];
            for (int i = 0; i < levels; i++)
            {
                // Level i sits at x = 2i, and each level after the first gets a line object, so n
                // levels give n - 1 lines.
                lm.levels[i] = Make("level" + i, typeof(SpriteRenderer), typeof(LoadLevel));
                lm.levels[i].transform.position = new Vector3(2 * i, 0, 0);
                if (i > 0) Make("line" + i, typeof(LineRenderer), typeof(DrawLineFull));
            }
            // Only slots 3 (hearts shop), 6 and 7 (gifts) and 11 (level start) are filled; the
            // tests find the opened pop-ups by their "(Clone)" names.
            lm.popUpAll = new Transform[31];
            lm.popUpAll[3] = Host.MakePrefab("PopHearts").transform;
            lm.popUpAll[11] = PopPlayPrefab();
            lm.popUpAll[6] = Host.MakePrefab("PopGiftLives").transform;
            lm.popUpAll[7] = Host.MakePrefab("PopGiftTornada").transform;
            lm.popDailyBonus = DailyPrefab();
            // Cleared so that no tutorial or open pop-up swallows taps; the drag test shows that
            // bolPop set to true blocks camera moves.
            VarManager.bolTutorial = false;
            VarManager.bolPop = VarManager.bolPopOther = VarManager.bolTutorialPop = false;
            // The hook runs before the frame, so its changes are in place when that frame runs.
            more?.Invoke(lm);
            Host.Frame();
            return lm;
        }

        // PopPlay: a canvas whose child has PopPlayManager and the texts, buttons and images its Start fills.
        static Transform PopPlayPrefab()
        {
            GameObject canvas = new GameObject("PopPlay", typeof(Canvas));
            GameObject pop = Child(canvas, "pop", typeof(PopPlayManager));
            PopPlayManager pm = Get<PopPlayManager>(pop);
            Text T(string n) => Get<Text>(Child(pop, n, typeof(Text)));
            Transform I(string n, GameObject parent) => Child(parent, n, typeof(Image)).transform;
            // Each child gets the component that its field is typed as, so that PopPlayManager can
            // fill the texts, buttons and images when it opens.
            pm.levelTxt = T("level"); pm.heartsTxt = T("hearts"); pm.timeTxt = T("time"); pm.goalTxt = T("goal");
            foreach (string n in new[] { "shop", "team", "play" })
            {
                GameObject b = Child(pop, n, typeof(Image), typeof(Button));
                // Each button gets two Image children, named b0 and b1.
                I("b0", b); I("b1", b);
                if (n == "shop") pm.shopBtn = Get<Button>(b); else if (n == "team") pm.teamBtn = Get<Button>(b); else pm.playBtn = Get<Button>(b);
            }
            pm.btLogin = I("login", pop); pm.raze = I("raze", pop); pm.iconPop = I("icon", pop);
            pm.btPower = I("power", pop); I("p0", pm.btPower.gameObject); Child(pm.btPower.gameObject, "pt", typeof(Text));
            pm.imgAdvice = I("advice", pop); I("a0", pm.imgAdvice.gameObject); Child(pm.imgAdvice.gameObject, "at", typeof(Text));
            pm.iconAll = new Sprite[6];
            // The returned prefab is the template; what the player sees is its clone.
            return Host.MakePrefab(canvas).transform;
        }

        static Transform DailyPrefab()
        {
            GameObject canvas = new GameObject("PopDaily", typeof(Canvas));
            DailyBonusManager daily = Get<DailyBonusManager>(Child(canvas, "pop", typeof(DailyBonusManager)));
            daily.zile = new Transform[7];
            // Each day is an Image object with a Text child; taking the parent of that Text gives
            // the day's object.
            for (int i = 0; i < 7; i++) daily.zile[i] = Child(Child(canvas, "day" + i, typeof(Image)), "txt", typeof(Text)).transform.parent;
            daily.animIdle = new Transform[0];
            return Host.MakePrefab(canvas).transform;
        }

        static GameObject Clone(string name) => GameObject.Find(name + "(Clone)");

        [Fact]
        public void Lobby_TapUnlockedLevel_OpensPopPlay_PlayLoadsStation_LockedLevelDoesNothing()
        {
            LobbyManager lm = BuildLobby(3);
            // Only the first of three levels is drawn as unlocked, and the tap on level 1 below
            // opens nothing.
            Assert.True(Get<SpriteRenderer>(lm.levels[0]).enabled);
            Assert.False(Get<SpriteRenderer>(lm.levels[1]).enabled);
            Assert.True(LobbyManager.bolSetLevels);

            Host.Click(lm.levels[1]);
            Host.Frame();
            Assert.Null(Clone("PopPlay"));

            Host.Click(lm.levels[0]);
            // One second lets the pop-up open and fill its texts: full hearts show "5/5", the goal
            // is shown as an int and the time rounded up with Ceil.
            Host.Run(1f);
            PopPlayManager pm = Clone("PopPlay").GetComponentInChildren<PopPlayManager>();
            Assert.Equal("LEVEL 1", pm.levelTxt.text);
            Assert.Equal("5/5", pm.heartsTxt.text);
            Assert.Equal("" + (int)VarManager.goalLevel, pm.goalTxt.text);
            Assert.Equal("" + Mathf.Ceil(VarManager.timeLevel), pm.timeTxt.text);
            Assert.False(VarManager.coinsButton.interactable);

            // Choice 0 is play; the next frame applies the load of SceneBurger.
            pm.triggerMenuBehavior(0);
            Host.Frame();
            Assert.Equal("SceneBurger", SceneManager.GetActiveScene().name);
            AssertNoErrors();
        }

        [Fact]
        public void Lobby_DragMovesTheCamera_NotPastItsEdge_NorUnderAPopUp()
        {
            // A saved accepted consent lets Main go straight to the Lobby, and the BuildScene hook
            // builds the player's Lobby objects when that scene loads.
            VarManager.gdprAccept = true;
            SaveLoadManager.Save();
            Host.BuildScene = name => { if (name == "Lobby") Program.BuildLobby(); };
            BootMain();                                         // the player's Main scene, then its Lobby
            Assert.True(Host.RunUntil(() => LobbyManager.bolSetLevels, 2f));
            VarManager.bolTutorial = VarManager.bolTutorialPop = VarManager.bolPop = VarManager.bolPopOther = false;
            Host.Frame();
            Camera cam = Camera.main;
            // Press at from in one frame, move to to in the next; the camera is expected to move
            // by half the world distance the pointer crossed, in the opposite direction, so a drag
            // 60 px to the left moves it right.
            float Drag(float from, float to)                    // held in one frame, moved in the next
            {
                Input.Press(new Vector3(from, 300, 0));
                Host.Frame();
                float origin = cam.ScreenToWorldPoint(new Vector3(from, 0, 0)).x, x = cam.transform.position.x;
                Input.mousePosition = new Vector3(to, 300, 0);
                float expected = x + (origin - cam.ScreenToWorldPoint(new Vector3(to, 0, 0)).x) * 0.5f;
                Host.Frame();
                Input.Release();
                return expected;
            }
            float start = cam.transform.position.x;
            float moved = Drag(640, 580);                       // to the left: the camera goes right
            Assert.True(moved > start);
            Assert.Equal(moved, cam.transform.position.x, 4);
            Assert.Equal(cam.transform.position, VarManager.positionCamera);
            // Dragging across the whole screen would pass outerRight, so the camera stays where
            // the first drag left it.
            Assert.True(Drag(1280, 0) > cam.GetComponent<LobbyCameraControl>().outerRight);
            Assert.Equal(moved, cam.transform.position.x, 4);   // past outerRight: stays
            // With a pop-up open, the same drag that moved the camera before leaves it in place.
            VarManager.bolPop = true;
            Drag(640, 580);
            Assert.Equal(moved, cam.transform.position.x, 4);
            AssertNoErrors();
        }

        [Fact]
        public void Lobby_NoHearts_OpensHeartsShopInstead()
        {
            // With no hearts, tapping an unlocked level opens the hearts shop instead of the
            // level-start pop-up.
            VarManager.hearts = 0;
            LobbyManager lm = BuildLobby(2);
            Host.Click(lm.levels[0]);
            Host.Frame();
            Assert.NotNull(Clone("PopHearts"));
            Assert.Null(Clone("PopPlay"));
            AssertNoErrors();
        }

        [Fact]
        public void DailyBonus_NewDayShowsBadge_CollectGivesTodaysBonus_MissedDayRestartsStreak()
        {
            // A bonus date from yesterday, with the streak at 2, shows the badge; collecting then
            // gives 150 coins and a star, raises the streak to 3 and saves today's date, as the
            // reload shows.
            VarManager.dateBonus = DateTime.Now.AddDays(-1);
            VarManager.bolDailyBonus = false;
            VarManager.nrBonus = 2;
            float coins = VarManager.scor;
            int stars = VarManager.stars;
            BuildLobby(1);
            Assert.True(VarManager.bolDailyBonus);
            Assert.True(VarManager.dailyButton.GetChild(0).GetComponent<Image>().enabled);

            Host.Click(VarManager.dailyButton);
            Host.Run(0.6f);
            // Choice 1 collects the bonus; the next 0.6 s of frames close the pop-up.
            Clone("PopDaily").GetComponentInChildren<DailyBonusManager>().triggerMenuBehaviorOther(1);
            Host.Run(0.6f);
            Assert.Null(Clone("PopDaily"));
            Assert.Equal(coins + 150, VarManager.scor);
            Assert.Equal(stars + 1, VarManager.stars);
            Assert.False(VarManager.bolDailyBonus);
            SaveLoadManager.Load();
            Assert.Equal(3, VarManager.nrBonus);
            Assert.Equal(DateTime.Now.Date, VarManager.dateBonus.Date);

            // On the same day no new bonus is offered; a date three days old offers one again and
            // resets the streak to 0.
            DailyBonusManager.VerificaBonus();
            Assert.False(VarManager.bolDailyBonus);
            VarManager.dateBonus = DateTime.Now.AddDays(-3);
            DailyBonusManager.VerificaBonus();
            Assert.True(VarManager.bolDailyBonus);
            Assert.Equal(0, VarManager.nrBonus);
            VarManager.nrBonus = 1;                         // shown and closed, not collected: the missed days restart it too
            DailyBonusManager.VerificaBonus();
            Assert.Equal(0, VarManager.nrBonus);
            AssertNoErrors();
        }
    }
}
