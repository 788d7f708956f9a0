// The start: does Unity's part for the game's first scene and no more. It sets the data folder, creates the Main
// scene's start objects (MainManager, the HUD it keeps and what the boot needs), runs frames, prints the log and each
// scene that loads, and turns a typed line into the click it names. When the Lobby loads it builds that scene's start objects.
// Usage: dotnet run --project player [data folder]   (default: the "save" folder next to the program)
// Input, one per line: accept | decline (the GDPR pop-up's buttons), quit. The program ends when stdin closes.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    static GameObject btAccept, btDecline;

    static int Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "save");
        Directory.CreateDirectory(Application.persistentDataPath);
        Console.WriteLine("data folder: " + Application.persistentDataPath);
        var saveServer = new SaveServer();          // the save server stand-in, on this machine
        LoadCoonectFB.urlServer = saveServer.Url;

        Host.BuildScene = name =>
        {
            Console.WriteLine("== scene " + name);
            if (name == "Lobby") BuildLobby();
        };
        Console.WriteLine("== scene Main");
        BuildMain();

        var lines = new ConcurrentQueue<string>();
        bool closed = false;
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Enqueue(line.Trim().ToLowerInvariant());
            closed = true;
        }) { IsBackground = true }.Start();

        bool asked = false;
        float afterClose = 2f;
        while (true)
        {
            Host.Frame();
            Thread.Sleep(15);

            if (!asked && VarManager.popGdpr != null && VarManager.popGdpr.enabled)
            {
                asked = true;
                Console.WriteLine("GDPR: type accept or decline");
            }
            // a line typed ahead waits, while the boot runs, for the GDPR pop-up it answers
            bool waitGdpr = lines.TryPeek(out string next) && (next == "accept" || next == "decline")
                && SceneManager.GetActiveScene().name == "Main" && !asked;
            if (!waitGdpr && lines.TryDequeue(out string cmd))
            {
                if (cmd == "quit") break;
                else if (cmd == "accept") Host.Click(btAccept);
                else if (cmd == "decline") Host.Click(btDecline);
                else if (cmd.Length > 0) Console.WriteLine("unknown input: " + cmd + " (accept, decline, quit)");
            }
            else if (closed && (afterClose -= 1f / 60f) <= 0) break;
        }

        Host.Quit();
        Console.WriteLine("script errors: " + Host.Errors.Count);
        return Host.Errors.Count == 0 ? 0 : 1;
    }

    // Objects are made inactive, filled as the scene file would fill them, then activated (Awake sees its fields).
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    static GameObject Root(GameObject go)
    {
        go.SetActive(true);
        foreach (Transform child in go.transform) Root(child.gameObject);
        return go;
    }

    static T Get<T>(GameObject go) where T : Component => go.GetComponent<T>();

    public static void BuildMain()
    {
        var cam = Root(Obj("Main Camera", null, typeof(Camera)));
        cam.tag = "MainCamera";

        var gdprCanvas = Obj("CanvasGDPR", null, typeof(Canvas));
        Get<Canvas>(gdprCanvas).enabled = false;
        var gdpr = Obj("PopGDPR", gdprCanvas, typeof(PopGDPR));
        btAccept = Obj("btAccept", gdpr, typeof(Image), typeof(Button));
        btDecline = Obj("btDecline", gdpr, typeof(Image), typeof(Button));
        Get<Button>(btAccept).onClick.AddListener(() => Get<PopGDPR>(gdpr).triggerMenuBehaviorOther(0));
        Get<Button>(btDecline).onClick.AddListener(() => Get<PopGDPR>(gdpr).triggerMenuBehaviorOther(1));
        Root(gdprCanvas);

        Root(Obj("Purchaser", null, typeof(Purchaser)));
        var popLoad = Root(Obj("CanvasLoad", null, typeof(Canvas)));
        var popNori = Root(Obj("CanvasNori", null, typeof(Canvas)));

        var manager = Obj("GameManager", null, typeof(AudioSource), typeof(MainManager), typeof(SoundOnOff), typeof(UpdateTimeGame));
        var btSound = Obj("btSound", manager, typeof(Image), typeof(Button));
        var sound = Get<SoundOnOff>(manager);
        sound.but = Get<Button>(btSound);
        sound.OnSprite = new Sprite();
        sound.OffSprite = new Sprite();
        sound._backgroundMusic = new AudioClip();
        sound._backgroundStationMusic = new AudioClip();
        var main = Get<MainManager>(manager);
        main.popLoadCanvas = Get<Canvas>(popLoad);
        main.popNoriCanvas = Get<Canvas>(popNori);
        BuildHud(main);
        Root(manager);
    }

    // The HUD that MainManager keeps for every scene. Its taps go to what is kept with it: the HUD's PopPlayManager
    // (tipPop -1) and MainManager (maps, advice). The tests build the same HUD.
    public static void BuildHud(MainManager main)
    {
        var hud = Obj("CanvasHUD", null, typeof(Canvas), typeof(PopPlayManager));
        var pm = Get<PopPlayManager>(hud);
        pm.tipPop = -1;
        Button Btn(string name, int tap, params string[] children)
        {
            var b = Obj(name, hud, typeof(Image), typeof(Button));
            foreach (var c in children) Obj(c, b, c.StartsWith("txt") ? typeof(Text) : typeof(Image));
            if (tap >= 0) Get<Button>(b).onClick.AddListener(() => pm.triggerMenuBehavior(tap));
            return Get<Button>(b);
        }
        main.hudCanvas = Get<Canvas>(hud);
        main.btPlay = Btn("btPlay", 9);
        main.btShop = Btn("btShop", 2, "badge", "badgeAnim");
        main.btTeam = Btn("btTeam", 4, "badge", "badgeAnim");
        main.btCoins = Btn("btCoins", 3, "txtCoins");
        main.btHearts = Btn("btHearts", 5, "txtHearts", "txtTime", "heart");
        main.btStars = Btn("btStars", 7, "txtStars");
        main.btFb = Btn("btFb", 11);
        main.btDaily = Btn("btDaily", 10, "badge").transform;
        main.btMaps = Btn("btMaps", -1).transform;
        main.btNoAds = Btn("btNoAds", 12).transform;
        main.btGiftTeam = Btn("btGiftTeam", 13, "badge", "pers", "bg", "txtTime").transform;
        main.advice = Btn("btAdvice", -1, "icon").transform;
        Get<Button>(main.btMaps.gameObject).onClick.AddListener(main.OpenMaps);
        Get<Button>(main.advice.gameObject).onClick.AddListener(main.OpenAdvice);
        Root(hud);
    }

    public static void BuildLobby()
    {
        var cam = Obj("Main Camera", null, typeof(Camera), typeof(LobbyCameraControl));
        cam.tag = "MainCamera";
        Get<LobbyCameraControl>(cam).cameraL = Get<Camera>(cam);

        var lobby = Obj("LobbyManager", null, typeof(LobbyManager));
        var lm = Get<LobbyManager>(lobby);

        // the level map: 100 levels per island (VarManager.levelsValue holds 300, VarManager.valueMaps 3 islands)
        lm.levels = new GameObject[100];
        for (int i = 0; i < lm.levels.Length; i++)
        {
            lm.levels[i] = Obj("level" + (i + 1), lobby, typeof(SpriteRenderer), typeof(LoadLevel));
            lm.levels[i].transform.position = new Vector3(i * 2f, (i % 2) * 1.5f, 0);
            if (i > 0) Obj("line" + i, lobby, typeof(LineRenderer), typeof(DrawLineFull));
        }
        Obj("lineNew", lobby, typeof(LineRenderer), typeof(DrawLine));

        lm.popUpAll = new Transform[31];
        lm.fireworks = new Transform[0];

        var arrow = Host.MakePrefab(Obj("arrow", null, typeof(SpriteRenderer), typeof(AnimCercTutorial)));
        arrow.SetActive(true);
        lm.arrow = arrow.transform;
        lm.audioS = Obj("Sounds", lobby, typeof(AudioSource), typeof(PlaySounds));
        Get<PlaySounds>(lm.audioS)._otherMusic = new AudioClip[] { new AudioClip(), new AudioClip() };

        // the lobby tutorial's welcome text
        var tutorialCanvas = Obj("CanvasTutorial", lobby, typeof(Canvas));
        var tutorial = Obj("PopTutorial", tutorialCanvas, typeof(LobbyTutorialManager));
        var lt = Get<LobbyTutorialManager>(tutorial);
        lt.txtTutorial = Get<Text>(Obj("txtTutorial", tutorial, typeof(Text)));
        lt.pers = Obj("pers", tutorial, typeof(Image), typeof(AnimZoomTutorial)).transform;

        Root(cam);
        Root(lobby);
    }
}
