/*
 * Tests for the lobby map, island travel, station unlocks and scenery animations, with every scene
 * built in code. The small helpers at the top create GameObjects, children and prefabs and turn
 * positions and scales into checks. Each test sets static VarManager and LobbyManager fields, then
 * calls the game's own entry points: SetLevels, clicks, triggerMenuBehavior and LoadPopPlay. It
 * then runs frames until a scene change, a clone or a position is seen. These statics live across
 * tests, so several tests clear the flags they raised before they return.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Obj = UnityEngine.Object;

namespace Game.Tests
{
    // Jobs 17 (island map travel), 18 (new station unlocked, "next station"), 21 (animations).
    public class MapAnimationTests : GameTest
    {
        // a GameObject named n with T (and more components) at (x, y), or a child of p
        static T New<T>(string n, float x = 0, float y = 0, params Type[] more) where T : Component
        {
            // Appending typeof(T) to the extra types makes sure the requested component is among
            // those Make adds, so GetComponent<T> below finds it.
            GameObject go = Make(n, more.Append(typeof(T)).ToArray());
            // z is always 0, which matches the z that At compares against.
            go.transform.position = new Vector3(x, y, 0);
            return go.GetComponent<T>();
        }
        /// <summary>
        /// Works like New, but for a child of p, and sets no position.
        /// </summary>
        static T Add<T>(Component p, string n, params Type[] more) where T : Component =>
            Child(p.gameObject, n, more.Append(typeof(T)).ToArray()).GetComponent<T>();
        /// <summary>
        /// Returns the prefab's Transform, the type the game's prefab fields are declared with.
        /// </summary>
        static Transform Prefab(Component c) => Host.MakePrefab(c.gameObject).transform;
        static string Scene => SceneManager.GetActiveScene().name;
        /// <summary>
        /// Passing on as false starts a renderer hidden, so a test can watch a script switch it on,
        /// as with joy and lumina.
        /// </summary>
        static SpriteRenderer Sr(string n, bool on = true) { SpriteRenderer r = New<SpriteRenderer>(n); r.enabled = on; return r; }

        // frames until each goal was seen true once (after the scripts' Start), with no script error
        static void SeeAll(float max, params Func<bool>[] goals)
        {
            Host.Frame();
            bool[] seen = new bool[goals.Length];
            // seen[i] |= keeps a goal counted once it has held on any frame, so states a tween
            // only passes through still count. For example, pos must be seen at y 2.9 and also at
            // y 3.1.
            Host.RunUntil(() => { for (int i = 0; i < goals.Length; i++) seen[i] |= goals[i](); return seen.All(s => s); }, max);
            // RunUntil's own result is ignored; this assert names the indices of goals never seen,
            // e.g. "not reached: 1,3".
            Assert.True(seen.All(s => s), "not reached: " + string.Join(",", Enumerable.Range(0, seen.Length).Where(i => !seen[i])));
            AssertNoErrors();
        }
        /// <summary>
        /// Checks are to 0.01 units; Scaled reads only the x scale.
        /// </summary>
        static Func<bool> At(Component c, float x, float y) => () => Vector3.Distance(c.transform.position, new Vector3(x, y, 0)) < 0.01f;
        static Func<bool> Scaled(Component c, float s) => () => Mathf.Abs(c.transform.localScale.x - s) < 0.01f;

        // the Lobby's map when a won level's pop-up closes on it (one level node), the kept loading canvas and HUD, a camera
        static void LobbyMap()
        {
            Host.SetScene("Lobby");
            // The same single node serves as both levelsIn and levelsAll.
            LobbyManager.levelsIn = LobbyManager.levelsAll = new[] { Sr("level0").gameObject };
            LobbyManager.lineRenderer = new System.Collections.Generic.List<LineRenderer>();
            LobbyManager.bolSetLevels = true;
            // No pop-up or plane flag is left raised by an earlier test.
            VarManager.bolPop = VarManager.bolPopOther = VarManager.animAvionBol = false;
            VarManager.hartaCurenta = 0;
            GameManager();
            // The MainCamera tag is what Camera.main looks up.
            New<Camera>("Camera").tag = "MainCamera";
        }

        // the islands map: islands 0-2, their signs, the six plane flights, two fireworks, the parting cloud
        static Transform[] Harta(Sprite[] img)
        {
            HartaGameManager h = New<HartaGameManager>("HartaGameManager");
            // Six plane prefabs, each with an Animator on a child named anim.
            h.animAvion = Enumerable.Range(0, 6).Select(i => { var p = New<AnimAvionManager>("avion" + i); Add<Animator>(p, "anim"); return Prefab(p); }).ToArray();
            h.artificii = new[] { Host.MakePrefab("fw0").transform, Host.MakePrefab("fw1").transform };
            Transform Sign(string n) { SpriteRenderer s = Sr(n); Add<SpriteRenderer>(s, "txt"); return s.transform; }
            // Each sign carries a txt child renderer.
            h.panouriI2 = new[] { Sign("semn2") }; h.panouriI3 = new[] { Sign("semn3") }; h.imgInsule = img;
            h.insule = Enumerable.Range(0, 3).Select(i => Sr("insula" + i).transform).ToArray();
            // nrInsula equals the island's index in insule, so insule[i] is the island i a test
            // clicks.
            for (int i = 0; i < 3; i++) h.insule[i].gameObject.AddComponent<InsuleManager>().nrInsula = i;
            New<AnimNorAvion>("nor").tipAnim = 3;
            return h.insule;
        }

        /// <summary>
        /// An island's last level is won, the plane flies to the islands map and back, and the next
        /// island opens and is saved. Then map taps: a locked island ignores the tap, an open one
        /// flies.
        /// </summary>
        [Fact]
        public void Map_IslandWon_PlaneToMap_NextIslandOpenAndSaved_TapOpenIslandTravels_LockedNot()
        {
            LobbyMap();
            PopLoadMaps plane = New<PopLoadMaps>("PopAvion", 0, 0, typeof(Canvas));
            Add<AnimNorAvion>(plane, "avion").tipAnim = 1;
            LobbyManager.popAvion = Prefab(plane);
            // Before the flight; after it the test expects {2,1,0}, so the first two entries each
            // rise by one.
            VarManager.valueMaps = new[] { 1, 0, 0 };
            LobbyManager.popUnlockStation = Host.MakePrefab("PopUnlock").transform;
            // Gives SetLevels room for level indices up to 99.
            LobbyManager.levelsAll = new GameObject[100];
            VarManager.statieCurenta = 4;
            VarManager.level = 101;                         // EndDayManager: level 100, the island's and the hot dog station's last, won
            VarManager.animAvionBol = true;
            LobbyManager.SetLevels();                       // its pop-up's continue
            // The plane flag is raised, but no unlock pop-up yet; it only shows once SetLevels
            // runs on the next map.
            Assert.True(VarManager.animAvionPistaBol);
            Assert.Null(GameObject.Find("PopUnlock(Clone)"));
            Assert.True(Host.RunUntil(() => Scene == "Harta", 4f));
            Assert.False(VarManager.animAvionBol);

            // Six island sprites; island 1 is later expected to show img[4].
            Sprite[] img = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
            Transform[] insule = Harta(img);
            Add<AnimNorAvion>(VarManager.popNori, "norSus").tipAnim = 2;          // a kept cloud goes back once: one Lobby
            int lobbies = 0;
            // The handler stays subscribed for the rest of the test and counts every Lobby load.
            SceneManager.sceneLoaded += (s, m) => lobbies += s.name == "Lobby" ? 1 : 0;
            Assert.True(Host.RunUntil(() => Scene == "Lobby", 8f));                 // clouds, flight, fireworks, clouds back
            Assert.Equal(new[] { 2, 1, 0 }, VarManager.valueMaps);
            Assert.Equal(1, VarManager.hartaCurenta);
            Assert.True(VarManager.popLoad.enabled && LobbyManager.initLine);
            // The extra 1.5 s proves that no second Lobby load follows the first.
            Host.Run(1.5f);
            Assert.Equal(1, lobbies);
            LobbyManager.levelsIn = new[] { Sr("level100").gameObject };
            // With bolSetLevels cleared and a new node, SetLevels runs again, and this time it
            // shows the unlock pop-up.
            LobbyManager.bolSetLevels = false;
            LobbyManager.SetLevels();                       // the next island's map: the station's unlock
            Assert.NotNull(GameObject.Find("PopUnlock(Clone)"));
            // Nulling the array first proves the values read back come from the save.
            VarManager.valueMaps = null;
            SaveLoadManager.Load();
            Assert.Equal(new[] { 2, 1, 0 }, VarManager.valueMaps);

            // the maps button, then island 2 is locked, island 0 is open
            VarManager.bolTutorial = false;
            New<LobbyManager>("LobbyManager").enabled = false;  // the Lobby's start gives the kept HUD back
            Host.Click(VarManager.mapsButton);
            Assert.True(Host.RunUntil(() => Scene == "Harta", 4f));
            insule = Harta(img);
            // Clicks are sent only once the map accepts them.
            Assert.True(Host.RunUntil(() => HartaGameManager.bolClickInsule, 2f));
            Assert.Same(img[4], insule[1].GetComponent<SpriteRenderer>().sprite);
            // Island 2 still has valueMaps 0: the tap leaves bolClickInsule set and spawns no
            // clone of any kind.
            Host.Click(insule[2].gameObject);
            Host.Frame();
            Assert.True(HartaGameManager.bolClickInsule && !Host.AllObjects.Any(o => o.name.EndsWith("(Clone)")));
            Host.Click(insule[0].gameObject);
            Host.Frame();
            Assert.NotNull(GameObject.Find("avion1(Clone)"));
            Assert.True(Host.RunUntil(() => Scene == "Lobby", 4f));
            Assert.Equal(0, VarManager.hartaCurenta);
            Assert.Equal(new[] { 2, 1, 0 }, VarManager.valueMaps);

            // the plane again, from a done island (0) and from the last island's end (2): the islands answer taps
            foreach (int h in new[] { 0, 2 })
            {
                // For h = 0 this gives {2,1,0}; for h = 2 it gives {2,2,1}.
                VarManager.hartaCurenta = h; VarManager.valueMaps = new[] { 2, 1 + h / 2, h / 2 };
                VarManager.animAvionPistaBol = true;
                Host.SetScene("Harta");
                insule = Harta(img);
                Assert.True(Host.RunUntil(() => HartaGameManager.bolClickInsule, 2f));
                Host.Click(insule[0].gameObject);
                Assert.True(Host.RunUntil(() => Scene == "Lobby", 4f));
                Assert.Equal(0, VarManager.hartaCurenta);
            }
            // The flight from island 2 raised its last entry from 1 to 2.
            Assert.Equal(new[] { 2, 2, 2 }, VarManager.valueMaps);
            AssertNoErrors();
        }

        /// <summary>
        /// Winning a station's last level reports an achievement and opens the next station. Past
        /// the last level, a countdown pop-up shows instead.
        /// </summary>
        [Fact]
        public void Station_LastLevelWon_UnlockPopAchievementAndNewStation_PastLastNextStationCountdown()
        {
            LobbyMap();
            PopUnlockStation pop = Add<PopUnlockStation>(New<Canvas>("PopUnlock"), "pop");
            pop.pers = new[] { Add<Image>(pop, "pers0").transform, Add<Image>(pop, "pers1").transform };
            pop.butOpen = Add<Button>(pop, "butOpen", typeof(Image)); pop.txt = Add<Text>(pop, "txt");
            pop.iconPop = Add<Image>(pop, "icon").transform;
            pop.imgtruck = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
            pop.fire = new[] { Host.MakePrefab("fireworks").transform };
            // The Canvas parent becomes the prefab, so the whole pop-up is instantiated with its
            // pop child.
            LobbyManager.popUnlockStation = Prefab(pop.transform.parent);
            PopNextStation next = Add<PopNextStation>(New<Canvas>("PopNext"), "pop");
            next.txtData = Add<Text>(next, "data"); next.txtNume = Add<Text>(next, "nume");
            // Only slots 11 (PopPlay) and 29 (PopNext) are filled.
            LobbyManager.popUp = new Transform[31];
            LobbyManager.popUp[11] = Host.MakePrefab("PopPlay").transform;
            LobbyManager.popUp[29] = Prefab(next.transform.parent);
            Social.ResetStandIn(); Social.SetLocalUser("g-17", "Chef");
            Social.localUser.Authenticate(null);
            VarManager.statieCurenta = 0;
            VarManager.level = 21;                          // EndDayManager: level 20, the burger station's last, won
            VarManager.levelsValue[20] = VarManager.levelsValue[120] = 1;
            VarManager.hearts = 5;
            VarManager.bolTutorial = false;

            LobbyManager.SetLevels();
            Host.Run(0.6f);
            // Exactly one report: the id, 100 percent and success.
            Assert.Equal(("ACHIEVEMENT_ID_STATION_1", 100.0, true), Social.reported.Single());
            PopUnlockStation shown = Obj.FindObjectOfType<PopUnlockStation>();
            // The test presses only after the text animation ends and the open button's image is
            // shown.
            Assert.True(Host.RunUntil(() => !shown.animText && shown.butOpen.GetComponent<Image>().enabled, 8f));
            Assert.EndsWith("donuts lovers happy too!", shown.txt.text);
            shown.triggerMenuBehavior();
            Host.Frame();
            Assert.Equal(1, VarManager.statieCurenta);      // the donuts station's first level, its level-start pop-up
            Assert.NotNull(GameObject.Find("PopPlay(Clone)"));
            Assert.Null(Obj.FindObjectOfType<PopUnlockStation>());
            // The latest analytics event records the unlock.
            Assert.StartsWith("unlock_achievement", Firebase.Analytics.FirebaseAnalytics.events.Last());

            // past the last station (level 121): the "next station" countdown, to the config's day and month still to come
            VarManager.level = 121;
            LoadLevel.LoadPopPlay();
            Host.Frame();
            PopNextStation ns = Obj.FindObjectOfType<PopNextStation>();
            // The config's month and day at midnight this year.
            DateTime due = new DateTime(DateTime.Now.Year, Item.lunaNext, Item.ziuaNext);
            // A date already passed, including today because Now is past midnight, moves to next
            // year. At noon with the date two days ahead, TotalDays is 1.5 and truncates to 1.
            int days = (int)((due < DateTime.Now ? due.AddYears(1) : due) - DateTime.Now).TotalDays;
            Assert.InRange(days, 0, 365);
            Assert.Equal("Sushi Bar", ns.txtNume.text);
            Assert.StartsWith(days + " day", ns.txtData.text);
            // The countdown text never shows a negative number.
            Assert.DoesNotContain("-", ns.txtData.text);
            ns.triggerMenuBehaviorOther();
            Host.Run(0.6f);
            // Closing the pop-up destroys it and clears bolPopOther.
            Assert.True(Obj.FindObjectOfType<PopNextStation>() == null && !VarManager.bolPopOther);
            AssertNoErrors();
            Social.ResetStandIn();
            // bolPop is cleared so later tests don't start with a pop-up open.
            VarManager.bolPop = false;
        }

        /// <summary>
        /// Level reveal timing, the boat, the unlock marker, level scaling and joysticks lit in
        /// turn.
        /// </summary>
        [Fact]
        public void Animations_LobbyScenery()
        {
            Host.SetScene("Lobby");
            VarManager.levelsValue[0] = 1;
            SpriteRenderer next = New<SpriteRenderer>("level1", 0.5f);     // a level opened half a unit on: it appears once the path line reached it
            LobbyManager.levelsIn = LobbyManager.levelsAll = new[] { Sr("level0").gameObject, next.gameObject };
            LobbyManager.lineRenderer = new System.Collections.Generic.List<LineRenderer>();
            LobbyManager.SetLevels();
            New<DrawLine>("lineNew", 0, 0, typeof(LineRenderer));
            Host.Frame();
            // Level 1 is opened, and SetLevels runs again to draw the path to it.
            VarManager.levelsValue[1] = 1;
            LobbyManager.SetLevels();
            Host.Run(0.5f);
            // Together with the next assert, this bounds the reveal to between 0.5 and 1.5 s.
            Assert.False(next.enabled);
            Assert.True(Host.RunUntil(() => next.enabled, 1f));
            LobbyManager.ordineJoystick = 1;
            SpriteRenderer[] joy = Enumerable.Range(1, 4).Select(i => Sr("joy" + i, false)).ToArray();
            // nrOrdine runs from 1 to 4; the goal is that the fourth one gets lit.
            for (int i = 0; i < 4; i++) joy[i].gameObject.AddComponent<AnimLobbyJoystick>().nrOrdine = i + 1;    // lit one after another
            SeeAll(6f, At(New<AnimLobbyBoat>("boat"), 0, -0.3f), At(New<AnimLevelUnlock>("unlock", 5), 5, 0.1f),
                Scaled(New<AnimScaleLevel>("level"), 0.9f), () => joy[3].enabled);
        }

        /// <summary>
        /// Each station background's animated pieces reach their target positions, lights and
        /// Animator plays.
        /// </summary>
        [Fact]
        public void Animations_StationBackgrounds()
        {
            Anim_bg_burger b = New<Anim_bg_burger>("bgBurger");
            b.animCatel = Sr("catelB").transform; b.animFluture = Sr("flutureB").transform;
            AnimDonutsBg d = New<AnimDonutsBg>("bgDonuts");
            d.animCatel = Sr("catelD").transform; d.animPescarus = Sr("pescarusD").transform;
            SpriteRenderer lumina = Sr("lumina", false); d.lumini = new[] { lumina.transform };
            AnimPizzaBg p = New<AnimPizzaBg>("bgPizza"); p.animCatel = Sr("catelP").transform;
            AnimSandwichBg s = New<AnimSandwichBg>("bgSandwich");
            // The fish has an Animator and a renderer on one object, so its goal checks both a
            // play and a y of exactly 0.7.
            Animator peste = New<Animator>("peste", 0, 0, typeof(SpriteRenderer));
            s.animPeste = peste.transform; s.animFluture = Sr("flutureS").transform; s.animPescarus = Sr("pescarusS").transform;
            Anim_bg_bd bd = New<Anim_bg_bd>("bgBD");
            bd.animCrab = Make("crab").transform; bd.animPescarus = Sr("pescarusBD").transform;
            // The crab's Animator sits on a child of the crab transform.
            Animator crab = Add<Animator>(bd.animCrab, "anim");
            SeeAll(26f, At(b.animCatel, -10, 1.5f), At(b.animFluture, 3.75f, 1.65f), At(d.animCatel, -10, 1.3f),
                At(d.animPescarus, 1, 1.6f), () => lumina.enabled, At(p.animCatel, -10, 1.5f), At(s.animFluture, -2.4f, 1.6f),
                At(s.animPescarus, 0.28f, 1.4f), () => peste.playCount > 0 && peste.transform.position.y == 0.7f,
                At(bd.animPescarus, -1.4f, 2), () => crab.playCount > 0);
        }

        /// <summary>
        /// Pop-up zoom, position bobbing, blinking and text swapping while the pop-up flags are on.
        /// </summary>
        [Fact]
        public void Animations_PopUpZoomAndIdle()
        {
            VarManager.bolAnimObj = VarManager.bolAnimObjPop = VarManager.bolAnimObjPopOther = true;
            AnimZoomInPop2 zoom2 = New<AnimZoomInPop2>("zoom2");
            // zoom2 starts at 0.8 and must be seen at 0.8.
            zoom2.transform.localScale = new Vector3(0.8f, 0.8f, 0);
            AnimPosition pos = New<AnimPosition>("pos", 3, 3);
            SpriteRenderer eye = Add<SpriteRenderer>(New<BlinkManager>("blink", 0, 0, typeof(SpriteRenderer)), "eye"); eye.enabled = false;
            ChangeText change = New<ChangeText>("txt", 0, 0, typeof(Image));
            change.text = new[] { new Sprite(), new Sprite() };
            // pos starts at (3,3) and must be seen both 0.1 below and 0.1 above it.
            SeeAll(5f, Scaled(New<AnimZoomIn>("zoom"), 1), Scaled(zoom2, 0.8f), Scaled(New<AnimZoomInPop3>("zoom3"), 1),
                Scaled(New<AnimScale>("scale", 0, 0, typeof(Image)), 0.9f), At(pos, 3, 2.9f), At(pos, 3, 3.1f),
                Scaled(New<AnimIdlePosition>("idle"), 1), () => eye.enabled, () => change.GetComponent<Image>().sprite == change.text[1]);
            AnimIdlePosition idle = New<AnimIdlePosition>("idle2", 2, 3);         // its pop-up closes before it has grown
            Host.Run(0.5f);
            // Clearing the flag halfway must leave idle2 at its start point (2,3).
            VarManager.bolAnimObjPop = false;
            Host.Run(0.1f);
            Assert.True(At(idle, 2, 3)());
            // All animation flags are cleared for later tests.
            VarManager.bolAnimObj = VarManager.bolAnimObjPop = VarManager.bolAnimObjPopOther = false;
        }

        /// <summary>
        /// Coin, extra-coin, heart and combo effects finish, destroy themselves and update the
        /// counters.
        /// </summary>
        [Fact]
        public void Animations_RewardAndComboEffects()
        {
            GameManager();
            Text coinsTxt = VarManager.coinsButton.GetComponentInChildren<Text>();
            VarManager.txtCoins1 = New<Text>("txtCoins1");
            // scor 345 is what the coins button text is expected to show at the end.
            VarManager.scor = 345; VarManager.bolFinalFail = false;
            EndDayManager.vectTween = new Vector3(2, 3, 0);
            AnimCoinsUI coin = New<AnimCoinsUI>("coin");
            Canvas extraCanvas = New<Canvas>("extra");
            AnimExtraCoins extra = Add<AnimExtraCoins>(extraCanvas, "pop");
            Add<Text>(Add<Image>(extra, "bg"), "txt");
            ClientiManager.indexTipClient = 0; VarManager.levelCoinsClienti[0] = 3;
            EndDayFail.bolAnimHeart = true;
            CrushHeart heart = New<CrushHeart>("heart");
            // earnLevel starts at 10, so the combo adds exactly valCombo2[0].
            VarManager.statieCurenta = 0; VarManager.tipCombo = 2; VarManager.pasTutorial = 30; VarManager.earnLevel = 10;
            Transform combo = Obj.Instantiate(Prefab(New<AnimTweenCombo>("combo2")));
            ComboAnimManager comboAnim = New<ComboAnimManager>("comboAnim");
            Host.Frame();
            Assert.Equal("+ 2", extra.GetComponentInChildren<Text>().text);
            // A destroyed Unity object compares equal to null, so coin == null means the coin
            // effect removed itself.
            SeeAll(8f, () => coin == null && coinsTxt.text == "345", () => extraCanvas == null, () => heart.transform.position.y < -9,
                () => combo == null && VarManager.earnLevel == 10 + Item.valCombo2[0], Scaled(comboAnim, 0.7f));
            // The earnings text shows earnLevel truncated to an int.
            Assert.Equal("" + (int)VarManager.earnLevel, VarManager.txtCoins1.text);
            // The heart flag is cleared for later tests.
            EndDayFail.bolAnimHeart = false;
        }

        /// <summary>
        /// The tutorial hand, text zoom and circle pointer each register themselves and animate.
        /// </summary>
        [Fact]
        public void Animations_TutorialPointers()
        {
            AnimManaTutorial hand = New<AnimManaTutorial>("hand", 0, 0, typeof(SpriteRenderer));
            hand.frame1 = new Sprite(); hand.frame2 = new Sprite();
            AnimZoomTutorial text = New<AnimZoomTutorial>("text", 0, 0, typeof(Image));
            VarManager.bolAnimScale = VarManager.bolScaleCerc = true;
            VarManager.scaleCerc = 0.02f;
            LobbyTutorialManager.animText = false;
            AnimCercTutorial cerc = New<AnimCercTutorial>("cerc");
            // The circle must both become the arrow instance and grow past 1.1.
            SeeAll(2f, () => ClientiManager.manaTutorial == hand.transform && hand.GetComponent<SpriteRenderer>().sprite == hand.frame2,
                () => Scaled(text, 1)() && LobbyTutorialManager.animText, () => VarManager.arrowObjInst == cerc.transform && cerc.transform.localScale.x > 1.1f);
            // animText is cleared for later tests.
            LobbyTutorialManager.animText = false;
        }

        /// <summary>
        /// Loading clouds and heart blink during a scene change.
        /// </summary>
        [Fact]
        public void Animations_LoadingAndClouds()
        {
            // norJos is expected to end at this camera position.
            VarManager.positionCamera = new Vector3(4, 2, 0);
            VarManager.popNori = New<Canvas>("CanvasNori"); VarManager.popNori.enabled = false;
            AnimNorAvion norJos = New<AnimNorAvion>("norJos");       // tipAnim 0: closes on the camera
            // norSus starts at (1,1) and must reach (11,6), moving +10 in x and +5 in y.
            AnimNorAvion norSus = New<AnimNorAvion>("norSus", 1, 1); norSus.tipAnim = 2;
            VarManager.bolLoad = true;
            VarManager.sceneIntName = "Lobby";                      // the scene being left
            AnimNorLoading nor = New<AnimNorLoading>("norLoad", 0, 0, typeof(Image));
            Image norStatic = New<Image>("norStatic"); nor.norStatic = norStatic.transform;
            Image heartFull = Add<Image>(New<BlinkManagerImage>("heartLoad", 0, 0, typeof(Image)), "full"); heartFull.enabled = false;
            // nor must reach (850,450) and also be seen back at the origin with the static cloud
            // shown.
            SeeAll(5f, () => VarManager.popNori.enabled && At(norJos, 4, 2)(), At(norSus, 11, 6), At(nor, 850, 450),
                () => norStatic.enabled && At(nor, 0, 0)(), () => heartFull.enabled);
            // bolLoad is cleared for later tests.
            VarManager.bolLoad = false;
        }
    }
}
