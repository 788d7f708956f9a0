using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Jobs 17 (island map travel), 18 (new station unlocked, "next station"), 21 (animations).
    public class MapAnimationTests : GameTest
    {
        static T Get<T>(GameObject go) where T : Component => go.GetComponent<T>();
        static T Add<T>(GameObject parent, string name, params Type[] more) where T : Component =>
            Get<T>(Child(parent, name, more.Prepend(typeof(T)).ToArray()));
        static string Scene => SceneManager.GetActiveScene().name;
        static Transform Prefab(GameObject go) => Host.MakePrefab(go).transform;

        // frames until each goal has been seen true at least once (after the scripts' Start), and no script error
        static void SeeAll(float max, params Func<bool>[] goals)
        {
            Host.Frame();
            bool[] seen = new bool[goals.Length];
            Host.RunUntil(() => { for (int i = 0; i < goals.Length; i++) seen[i] |= goals[i](); return seen.All(s => s); }, max);
            Assert.True(seen.All(s => s), "not reached: " + string.Join(",", Enumerable.Range(0, seen.Length).Where(i => !seen[i])));
            AssertNoErrors();
        }
        static Func<bool> At(Transform t, float x, float y) => () => Vector3.Distance(t.position, new Vector3(x, y, 0)) < 0.01f;
        static Func<bool> Scaled(Transform t, float s) => () => Mathf.Abs(t.localScale.x - s) < 0.01f;
        static Func<bool> On(Component c) => () => c is Behaviour b ? b.enabled : ((Renderer)c).enabled;
        static Transform Go(string name, float x, float y, params Type[] c)
        {
            Transform t = Make(name, c).transform;
            t.position = new Vector3(x, y, 0);
            return t;
        }

        // the Lobby's map after a won level's pop-up closed on it: one level node, map already built
        static void LobbyMap()
        {
            Host.SetScene("Lobby");
            LobbyManager.levelsIn = LobbyManager.levelsAll = new[] { Make("level0", typeof(SpriteRenderer)) };
            LobbyManager.lineRenderer = new System.Collections.Generic.List<LineRenderer>();
            LobbyManager.bolSetLevels = true;
            VarManager.bolPopOther = VarManager.animAvionBol = false;
            VarManager.popLoad = Get<Canvas>(Make("CanvasLoad", typeof(Canvas)));
            Make("Camera", typeof(Camera)).tag = "MainCamera";
        }

        // the islands map: islands 0-2, their signs, the six plane flights, two fireworks, the parting cloud
        static Transform[] Harta(Sprite[] img)
        {
            HartaGameManager h = Get<HartaGameManager>(Make("HartaGameManager", typeof(HartaGameManager)));
            h.animAvion = Enumerable.Range(0, 6).Select(i =>
            {
                GameObject p = Make("avion" + i, typeof(AnimAvionManager));
                Child(p, "anim", typeof(Animator));
                return Prefab(p);
            }).ToArray();
            h.artificii = new[] { Host.MakePrefab("fw0").transform, Host.MakePrefab("fw1").transform };
            Transform Sign(string n) { GameObject s = Make(n, typeof(SpriteRenderer)); Child(s, n + "txt", typeof(SpriteRenderer)); return s.transform; }
            h.panouriI2 = new[] { Sign("semn2") };
            h.panouriI3 = new[] { Sign("semn3") };
            h.imgInsule = img;
            h.insule = Enumerable.Range(0, 3).Select(i =>
            {
                GameObject ins = Make("insula" + i, typeof(SpriteRenderer), typeof(InsuleManager));
                Get<InsuleManager>(ins).nrInsula = i;
                return ins.transform;
            }).ToArray();
            Get<AnimNorAvion>(Make("nor", typeof(AnimNorAvion))).tipAnim = 3;
            return h.insule;
        }

        [Fact]
        public void Map_IslandWon_PlaneToMap_NextIslandUnlockedAndSaved_TapUnlockedTravels_LockedDoesNothing()
        {
            LobbyMap();
            GameObject plane = Make("PopAvion", typeof(Canvas), typeof(PopLoadMaps));
            Add<AnimNorAvion>(plane, "avion").tipAnim = 1;
            LobbyManager.popAvion = Prefab(plane);
            VarManager.hartaCurenta = 0;
            VarManager.valueMaps = new[] { 1, 0, 0 };
            VarManager.animAvionBol = true;                 // EndDayManager: the island's last level won
            LobbyManager.SetLevels();                       // its pop-up's continue
            Assert.True(VarManager.animAvionPistaBol);
            Assert.True(Host.RunUntil(() => Scene == "Harta", 4f));
            Assert.False(VarManager.animAvionBol);

            Sprite[] img = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
            Transform[] insule = Harta(img);
            Host.Frame();
            Assert.Same(img[3], Get<SpriteRenderer>(insule[0].gameObject).sprite);     // the current island
            Assert.True(Host.RunUntil(() => Scene == "Lobby", 8f));                   // clouds, flight, fireworks, clouds back
            Assert.Equal(new[] { 2, 1, 0 }, VarManager.valueMaps);
            Assert.Equal(1, VarManager.hartaCurenta);
            Assert.True(VarManager.popLoad.enabled && LobbyManager.initLine);
            VarManager.valueMaps = null;
            SaveLoadManager.Load();
            Assert.Equal(new[] { 2, 1, 0 }, VarManager.valueMaps);
            AssertNoErrors();

            // another visit: island 2 is locked, island 0 is open
            SceneManager.LoadScene("Harta");
            Host.Frame();
            insule = Harta(img);
            Assert.True(Host.RunUntil(() => HartaGameManager.bolClickInsule, 2f));
            Assert.Same(img[4], Get<SpriteRenderer>(insule[1].gameObject).sprite);
            Host.Click(insule[2].gameObject);
            Host.Frame();
            Assert.True(HartaGameManager.bolClickInsule);
            Assert.DoesNotContain(Host.AllObjects, o => o.name.StartsWith("avion"));
            Host.Click(insule[0].gameObject);
            Host.Frame();
            Assert.NotNull(GameObject.Find("avion1(Clone)"));
            Assert.True(Host.RunUntil(() => Scene == "Lobby", 4f));
            Assert.Equal(0, VarManager.hartaCurenta);
            Assert.Equal(new[] { 2, 1, 0 }, VarManager.valueMaps);
            AssertNoErrors();
        }

        [Fact]
        public void Station_LastLevelWon_UnlockPopReportsAchievementOpensNewStation_PastLastNextStationCountdown()
        {
            LobbyMap();
            GameObject canvas = Make("PopUnlock", typeof(Canvas));
            PopUnlockStation pop = Add<PopUnlockStation>(canvas, "pop");
            pop.pers = new[] { Add<Image>(pop.gameObject, "pers0").transform, Add<Image>(pop.gameObject, "pers1").transform };
            pop.butOpen = Add<Button>(pop.gameObject, "butOpen", typeof(Image));
            pop.txt = Add<Text>(pop.gameObject, "txt");
            pop.iconPop = Add<Image>(pop.gameObject, "icon").transform;
            pop.imgtruck = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
            pop.fire = new[] { Host.MakePrefab("fireworks").transform };
            LobbyManager.popUnlockStation = Prefab(canvas);
            GameObject next = Make("PopNext", typeof(Canvas));
            PopNextStation np = Add<PopNextStation>(next, "pop");
            np.txtData = Add<Text>(np.gameObject, "data");
            np.txtNume = Add<Text>(np.gameObject, "nume");
            LobbyManager.popUp = new Transform[31];
            LobbyManager.popUp[11] = Host.MakePrefab("PopPlay").transform;
            LobbyManager.popUp[29] = Prefab(next);
            Social.ResetStandIn();
            Social.SetLocalUser("g-17", "Chef");
            Social.localUser.Authenticate(null);
            VarManager.statieCurenta = 0;
            VarManager.level = 21;                          // EndDayManager: level 20, the burger station's last, won
            VarManager.levelsValue[20] = 1;
            VarManager.hearts = 5;

            LobbyManager.SetLevels();
            Host.Run(0.6f);
            Assert.Equal(("ACHIEVEMENT_ID_STATION_1", 100.0, true), Social.reported.Single());
            PopUnlockStation shown = UnityEngine.Object.FindObjectOfType<PopUnlockStation>();
            Assert.True(Host.RunUntil(() => !shown.animText && Get<Image>(shown.butOpen.gameObject).enabled, 8f));
            Assert.EndsWith("donuts lovers happy too!", shown.txt.text);
            shown.triggerMenuBehavior();
            Host.Frame();
            Assert.Equal(1, VarManager.statieCurenta);      // the donuts station's first level, its level-start pop-up
            Assert.Equal(21, VarManager.level);
            Assert.NotNull(GameObject.Find("PopPlay(Clone)"));
            Assert.Null(UnityEngine.Object.FindObjectOfType<PopUnlockStation>());
            Assert.StartsWith("unlock_achievement", Firebase.Analytics.FirebaseAnalytics.events.Last());

            // past the last station (level 121): the "next station" countdown, to the hard-coded year 2018 (slip C9)
            VarManager.level = 121;
            VarManager.levelsValue[120] = 1;
            LoadLevel.LoadPopPlay();
            Host.Frame();
            PopNextStation ns = UnityEngine.Object.FindObjectOfType<PopNextStation>();
            int days = (int)(new DateTime(2018, Item.lunaNext, Item.ziuaNext) - DateTime.Now).TotalDays;
            Assert.Equal("Sushi Bar", ns.txtNume.text);
            Assert.StartsWith(days + " days, -", ns.txtData.text);
            Assert.True(VarManager.bolPopOther);
            ns.triggerMenuBehaviorOther();
            Host.Run(0.6f);
            Assert.Null(UnityEngine.Object.FindObjectOfType<PopNextStation>());
            Assert.False(VarManager.bolPopOther);
            AssertNoErrors();
            Social.ResetStandIn();
        }

        [Fact]
        public void Animations_LobbyScenery()
        {
            Host.SetScene("Lobby");
            Transform boat = Go("boat", 0, 0, typeof(AnimLobbyBoat));
            Transform unlock = Go("unlock", 5, 0, typeof(AnimLevelUnlock));
            Transform level = Go("level", 0, 0, typeof(AnimScaleLevel));
            VarManager.levelsValue[0] = 1;
            LobbyManager.ordineJoystick = 1;
            SpriteRenderer[] joy = Enumerable.Range(1, 4).Select(i =>
            {
                Transform j = Go("joy" + i, 0, 0, typeof(SpriteRenderer), typeof(AnimLobbyJoystick));
                j.GetComponent<AnimLobbyJoystick>().nrOrdine = i;
                j.GetComponent<SpriteRenderer>().enabled = false;
                return j.GetComponent<SpriteRenderer>();
            }).ToArray();
            SeeAll(6f, At(boat, 0, -0.3f), At(unlock, 5, 0.1f), Scaled(level, 0.9f), On(joy[3]), () => LobbyManager.ordineJoystick == 1 && !joy[3].enabled && joy[0].enabled);
        }

        [Fact]
        public void Animations_StationBackgrounds()
        {
            SpriteRenderer Sr(string n) => Make(n, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            AnimBurgerBg b = Get<AnimBurgerBg>(Make("bgBurger", typeof(AnimBurgerBg)));
            b.animCatel = Sr("catelB").transform; b.animFluture = Sr("flutureB").transform;
            AnimDonutsBg d = Get<AnimDonutsBg>(Make("bgDonuts", typeof(AnimDonutsBg)));
            d.animCatel = Sr("catelD").transform; d.animPescarus = Sr("pescarusD").transform;
            SpriteRenderer lumina = Sr("lumina"); lumina.enabled = false;
            d.lumini = new[] { lumina.transform };
            AnimPizzaBg p = Get<AnimPizzaBg>(Make("bgPizza", typeof(AnimPizzaBg)));
            p.animCatel = Sr("catelP").transform;
            AnimSandwichBg s = Get<AnimSandwichBg>(Make("bgSandwich", typeof(AnimSandwichBg)));
            s.animPeste = Make("peste", typeof(SpriteRenderer), typeof(Animator)).transform;
            s.animFluture = Sr("flutureS").transform; s.animPescarus = Sr("pescarusS").transform;
            AnimBDBg bd = Get<AnimBDBg>(Make("bgBD", typeof(AnimBDBg)));
            bd.animCrab = Make("crab"); Child(bd.animCrab.gameObject, "anim", typeof(Animator));
            bd.animPescarus = Sr("pescarusBD").transform;
            SeeAll(26f, At(b.animCatel, -10, 1.5f), At(b.animFluture, 3.75f, 1.65f), At(d.animCatel, -10, 1.3f),
                At(d.animPescarus, 1, 1.6f), On(lumina), At(p.animCatel, -10, 1.5f), At(s.animFluture, -2.4f, 1.6f),
                At(s.animPescarus, 0.28f, 1.4f), () => s.animPeste.GetComponent<Animator>().playCount > 0 && s.animPeste.position.y == 0.7f,
                At(bd.animPescarus, -1.4f, 2), () => bd.animCrab.GetComponentInChildren<Animator>().playCount > 0);
        }

        [Fact]
        public void Animations_PopUpZoomAndIdle()
        {
            VarManager.bolAnimObj = VarManager.bolAnimObjPop = VarManager.bolAnimObjPopOther = true;
            Transform zoom = Go("zoom", 0, 0, typeof(AnimZoomIn));
            Transform zoom2 = Go("zoom2", 0, 0, typeof(AnimZoomInPop2));
            zoom2.localScale = new Vector3(0.8f, 0.8f, 0);
            Transform zoom3 = Go("zoom3", 0, 0, typeof(AnimZoomInPop3));
            Transform scale = Go("scale", 0, 0, typeof(Image), typeof(AnimScale));
            Transform pos = Go("pos", 3, 3, typeof(AnimPosition));
            Transform idle = Go("idle", 0, 0, typeof(AnimIdlePosition));
            Transform blink = Go("blink", 0, 0, typeof(SpriteRenderer), typeof(BlinkManager));
            SpriteRenderer eye = Child(blink.gameObject, "eye", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            eye.enabled = false;
            ChangeText change = Get<ChangeText>(Make("txt", typeof(Image), typeof(ChangeText)));
            change.text = new[] { new Sprite(), new Sprite() };
            SeeAll(5f, Scaled(zoom, 1), Scaled(zoom2, 0.8f), Scaled(zoom3, 1), Scaled(scale, 0.9f), At(pos, 3, 2.9f),
                At(pos, 3, 3.1f), Scaled(idle, 1), On(eye), () => Get<Image>(change.gameObject).sprite == change.text[1]);
            VarManager.bolAnimObj = VarManager.bolAnimObjPop = VarManager.bolAnimObjPopOther = false;
        }

        [Fact]
        public void Animations_RewardAndComboEffects()
        {
            Make("Camera", typeof(Camera)).tag = "MainCamera";
            VarManager.coinsButton = Get<Button>(Make("btCoins", typeof(Image), typeof(Button)));
            Text coinsTxt = Add<Text>(VarManager.coinsButton.gameObject, "txt");
            VarManager.txtCoins1 = Get<Text>(Make("txtCoins1", typeof(Text)));
            VarManager.scor = 345;
            VarManager.bolFinalFail = false;
            EndDayManager.vectTween = new Vector3(2, 3, 0);
            Transform coin = Go("coin", 0, 0, typeof(AnimCoinsUI));
            GameObject extraCanvas = Make("extra", typeof(Canvas));
            Transform extra = Child(extraCanvas, "pop", typeof(AnimExtraCoins)).transform;
            Add<Text>(Child(extra.gameObject, "bg"), "txt");
            ClientiManager.indexTipClient = 0;
            VarManager.levelCoinsClienti[0] = 3;
            EndDayFail.bolAnimHeart = true;
            Transform heart = Go("heart", 0, 0, typeof(CrushHeart));
            VarManager.statieCurenta = 0;
            VarManager.tipCombo = 2;
            VarManager.pasTutorial = 30;
            VarManager.earnLevel = 10;
            GameObject comboPrefab = Host.MakePrefab(Make("combo2", typeof(AnimTweenCombo)));
            Transform combo = UnityEngine.Object.Instantiate(comboPrefab).transform;
            Transform comboAnim = Go("comboAnim", 0, 0, typeof(ComboAnimManager));
            Host.Frame();
            Assert.Equal("+ 2", extra.GetComponentInChildren<Text>().text);
            SeeAll(8f, () => coin == null && coinsTxt.text == "345", () => extraCanvas == null, () => heart.position.y < -9,
                () => combo == null && VarManager.earnLevel == 10 + Item.valCombo2[0], Scaled(comboAnim, 0.7f));
            Assert.Equal("" + (int)VarManager.earnLevel, VarManager.txtCoins1.text);
            EndDayFail.bolAnimHeart = false;
        }

        [Fact]
        public void Animations_TutorialPointers()
        {
            AnimManaTutorial hand = Get<AnimManaTutorial>(Make("hand", typeof(SpriteRenderer), typeof(AnimManaTutorial)));
            hand.frame1 = new Sprite(); hand.frame2 = new Sprite();
            Transform text = Go("text", 0, 0, typeof(Image), typeof(AnimZoomTutorial));
            VarManager.bolAnimScale = true;
            LobbyTutorialManager.animText = false;
            VarManager.bolScaleCerc = true;
            VarManager.scaleCerc = 0.02f;
            Transform cerc = Go("cerc", 0, 0, typeof(AnimCercTutorial));
            SeeAll(2f, () => ClientiManager.manaTutorial == hand.transform && Get<SpriteRenderer>(hand.gameObject).sprite == hand.frame2,
                () => Scaled(text, 1)() && LobbyTutorialManager.animText, () => VarManager.arrowObjInst == cerc && cerc.localScale.x > 1.1f);
            LobbyTutorialManager.animText = false;
        }

        [Fact]
        public void Animations_LoadingAndClouds()
        {
            VarManager.positionCamera = new Vector3(4, 2, 0);
            VarManager.popNori = Get<Canvas>(Make("CanvasNori", typeof(Canvas)));
            VarManager.popNori.enabled = false;
            Get<AnimNorAvion>(Make("norJos", typeof(AnimNorAvion))).tipAnim = 0;
            Transform norSus = Go("norSus", 1, 1, typeof(AnimNorAvion));
            norSus.GetComponent<AnimNorAvion>().tipAnim = 2;
            VarManager.bolLoad = true;
            VarManager.sceneIntName = "Lobby";              // the scene being left
            AnimNorLoading nor = Get<AnimNorLoading>(Make("norLoad", typeof(Image), typeof(AnimNorLoading)));
            Image norStatic = Get<Image>(Make("norStatic", typeof(Image)));
            nor.norStatic = norStatic.transform;
            Image heart = Get<Image>(Make("heartLoad", typeof(Image), typeof(BlinkManagerImage)));
            Image heartFull = Add<Image>(heart.gameObject, "full");
            heartFull.enabled = false;
            SeeAll(5f, () => VarManager.popNori.enabled && At(GameObject.Find("norJos").transform, 4, 2)(), At(norSus, 11, 6),
                At(nor.transform, 850, 450), () => norStatic.enabled && At(nor.transform, 0, 0)(), On(heartFull));
            VarManager.bolLoad = false;
        }
    }
}
