/*
 * Runs the settings, privacy and cloud-save flows against an in-process SaveServer. The
 * constructor points LoadCoonectFB at that server, saves a fresh local state and builds the first
 * device's objects through NewDevice. Each test connects an account by clicking the wired login
 * button. Because the server answers on its own threads, each test then polls with Until and reads
 * the stored save back through OnServer. NewDevice with a folder name stands for a second or third
 * device sharing the account. Dispose puts the shared static URL and connection flags back, so the
 * next test starts unconnected. SettingsQuitLevelTests plays the settings pop-up inside a running
 * burger level, down to quitting to the Lobby.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Jobs 13-15: settings pop-up, privacy screen, Facebook connect and the cloud save (against the save-server stand-in).
    public class SettingsCloudTests : GameTest, IDisposable
    {
        /// <summary>
        /// Key passed to every server.Get; the assertions only find saves stored under it.
        /// </summary>
        const string Game = "GAME_ID_PLACEHOLDER";
        /// <summary>
        /// One server per test instance; Dispose shuts it down before the statics are reset.
        /// </summary>
        readonly SaveServer server = new SaveServer();
        /// <summary>
        /// These four are reassigned by each NewDevice call, so after a device switch they point at
        /// the new device's objects.
        /// </summary>
        SettingsBehaviour settings;
        PopPrivacy privacy;
        PopSaveLoadData saveData;
        GameObject btLogin;

        public SettingsCloudTests()
        {
            // Set before anything connects, so uploads from this test reach its own server.
            LoadCoonectFB.urlServer = server.Url;
            LobbyManager.levelsAll = new GameObject[20];
            VarManager.hartaCurenta = 0;
            VarManager.bolTutorial = false;
            // Writes the state set just above to the current data folder before the first device's
            // objects are built.
            SaveLoadManager.Save();
            NewDevice(null);
        }

        /// <summary>
        /// Because the class lists IDisposable itself, this `new` method is the one the interface
        /// call reaches. It stops the server first and calls base.Dispose last.
        /// </summary>
        public new void Dispose()
        {
            server.Dispose();
            // urlServer, connectFB and connected are statics, so they are reset here for whichever
            // test runs next.
            LoadCoonectFB.urlServer = "https://connect.savegame.example";
            VarManager.connectFB = false;
            DataSaveStorage.connected = false;
            base.Dispose();
        }

        /// <summary>
        /// Creates n children named Text0 to Text{n-1}, each with a Text, in index order; n = 2
        /// gives Text0 and Text1.
        /// </summary>
        static Text[] Texts(GameObject parent, int n)
        {
            Text[] t = new Text[n];
            for (int i = 0; i < n; i++) t[i] = Child(parent, "Text" + i, typeof(Text)).GetComponent<Text>();
            return t;
        }

        // The objects the scripts look up: the save-server holder, the settings pop-up with its login button
        // (onClick → FacebookClassManager.ConnectFacebook, as wired in the scene) and the privacy and save-conflict pop-ups.
        // folder != null: another device (a fresh data folder, a new game).
        void NewDevice(string folder)
        {
            // With a folder, the host is reset and the save path moves to dataDir/folder before
            // Load, so the new device starts from that folder's save. With null, the current data
            // is kept.
            if (folder != null)
            {
                Host.Reset();
                Host.Quiet = true;
                Application.persistentDataPath = Path.Combine(dataDir, folder);
                Directory.CreateDirectory(Application.persistentDataPath);
                SaveLoadManager.Load();
                // Cleared again after Load, as the constructor does before Save.
                VarManager.bolTutorial = false;
            }
            // Every device begins logged out: FB state reset and storage marked unconnected.
            FB.ResetStandIn();
            DataSaveStorage.connected = false;
            Make("DataSave", typeof(DataSaveGame));
            settings = Make("Settings", typeof(SettingsBehaviour)).GetComponent<SettingsBehaviour>();
            settings._popSettings = Make("PopSettings", typeof(Canvas)).GetComponent<Canvas>();
            settings._popPrivacy = Make("PopPrivacyCanvas", typeof(Canvas)).GetComponent<Canvas>();
            settings._popSave = Make("PopSaveCanvas", typeof(Canvas)).GetComponent<Canvas>();
            // Both start hidden; the tests assert they only become enabled once triggered.
            settings._popSave.enabled = settings._popPrivacy.enabled = false;
            settings.cube = Child(settings._popSettings.gameObject, "Cube").transform;
            settings.btExit = Child(settings._popSettings.gameObject, "BtExit", typeof(Image)).transform;
            settings.txtLogin = Child(settings._popSettings.gameObject, "TxtLogin", typeof(Image)).transform;
            btLogin = Child(settings._popSettings.gameObject, "BtLogin", typeof(Image), typeof(Button), typeof(FacebookClassManager));
            // With this wiring, Connect's click on btLogin runs ConnectFacebook.
            btLogin.GetComponent<Button>().onClick.AddListener(btLogin.GetComponent<FacebookClassManager>().ConnectFacebook);
            settings.btLogin = btLogin.transform;

            privacy = Child(settings._popPrivacy.gameObject, "PopPrivacy", typeof(PopPrivacy)).GetComponent<PopPrivacy>();
            // Seven texts; the privacy test reads index 2 for the coins line.
            privacy.textDate = Texts(privacy.gameObject, 7);
            privacy.btLogin = Child(privacy.gameObject, "BtLogin", typeof(Image)).transform;
            privacy.btClear = Child(privacy.gameObject, "BtClear", typeof(Image)).transform;

            saveData = Child(settings._popSave.gameObject, "PopSaveLoad", typeof(PopSaveLoadData)).GetComponent<PopSaveLoadData>();
            // Index 0 shows the server's save and index 1 the device's. In the cloud test, [0]
            // reads "1234" and [1] reads "200".
            saveData.textNamePop = Texts(saveData.gameObject, 2);
            saveData.textCoinsPop = Texts(saveData.gameObject, 2);
            saveData.textStarsPop = Texts(saveData.gameObject, 2);
            // One frame before any test acts on the freshly built objects.
            Host.Frame();
        }

        /// <summary>
        /// Null when the server holds nothing for the user, so Until(() =&gt; OnServer(x) != null)
        /// waits for the upload to land.
        /// </summary>
        SaveLoadServerManager.PlayerDataServer OnServer(string user)
        {
            string json = server.Get(Game, user);
            return json == null ? null : JsonUtility.FromJson<SaveLoadServerManager.PlayerDataServer>(json);
        }

        // frames until cond holds (the save server answers on its own threads), at most 10 s
        static bool Until(Func<bool> cond)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!cond())
            {
                if (clock.Elapsed.TotalSeconds > 10) return false;
                Host.Frame();
                Thread.Sleep(5);
            }
            return true;
        }

        void Connect(string user)
        {
            // The display name is derived from the id, e.g. "7" gives "Player 7".
            FB.SetLocalUser(user, "Player " + user);
            Host.Click(btLogin);
        }

        [Fact]
        public void PrivacyShowsAccountDataAndDeletesIt()
        {
            VarManager.scor = 321;
            Connect("7");
            Assert.True(Until(() => OnServer("7") != null));

            settings.triggerMenuBehavir(5);
            Host.Frame();
            Assert.True(settings._popPrivacy.enabled);
            Assert.Equal("coins available: 321", privacy.textDate[2].text);
            Assert.True(privacy.btClear.GetComponent<Image>().enabled);
            Assert.False(privacy.btLogin.GetComponent<Image>().enabled);

            privacy.triggerMenuBehaviorOther(1);
            // The delete goes through a server thread, so the test polls until the save is gone.
            Assert.True(Until(() => server.Get(Game, "7") == null));
            Host.Frame();
            Assert.False(VarManager.connectFB);
            Assert.False(privacy.textDate[2].enabled);
            Assert.True(privacy.btLogin.GetComponent<Image>().enabled);
            AssertNoErrors();
        }

        [Theory]
        [InlineData(119)]                                       // the pizza station's last level won: the next station's first
        [InlineData(299)]                                       // the last level won
        public void ServerSaveWithTheLastLevelWonIsOffered(int won)
        {
            VarManager.scor = 1234;
            VarManager.levelsValue[won] = 2;
            Connect("1002");
            Assert.True(Until(() => OnServer("1002") != null));
            // A fresh device on the same account, so the connect below meets an existing server
            // save.
            NewDevice("device2");
            Connect("1002");
            Assert.True(Until(() => saveData.textCoinsPop[0].text == "1234"));
            Assert.EndsWith("LEVEL " + (won + 2), saveData.textNamePop[0].text);
            AssertNoErrors();
        }

        [Fact]
        public void ConnectUploadsThenAnotherDeviceChoosesServerOrDeviceSave()
        {
            VarManager.scor = 1234;
            VarManager.stars = 9;
            for (int i = 0; i < 5; i++) VarManager.levelsValue[i] = 2;
            Connect("1001");
            Assert.True(Until(() => OnServer("1001") != null));
            Assert.True(VarManager.connectFB);
            Assert.Equal(1234f, OnServer("1001").scor);
            Assert.False(settings._popSave.enabled);

            // another device, same account: the server's save is offered and chosen
            NewDevice("device2");
            // A new game in an empty folder reads 200 coins; the pop-up later shows this as the
            // device's value.
            Assert.Equal(200f, VarManager.scor);
            // the save server can't be reached: the account stays unconnected and nothing goes up over its save
            LoadCoonectFB.urlServer = "http://127.0.0.1:1";
            Connect("1001");
            // Checked without Until: the failed connect leaves connectFB false straight away.
            Assert.False(VarManager.connectFB);
            LoadCoonectFB.urlServer = server.Url;
            Connect("1001");
            Assert.True(Until(() => saveData.textCoinsPop[0].text == "1234"));
            Assert.True(settings._popSave.enabled);
            Assert.Equal("200", saveData.textCoinsPop[1].text);
            // Option 1 takes the server save; the Load below proves it reached local storage.
            saveData.triggerMenuBehaviorOther(1);
            Assert.False(settings._popSave.enabled);
            SaveLoadManager.Load();
            Assert.Equal(1234f, VarManager.scor);
            Assert.Equal(9, VarManager.stars);
            Assert.Equal(2, VarManager.levelsValue[4]);

            // a third device keeps its own save: that one goes up
            NewDevice("device3");
            VarManager.scor = 555;
            Connect("1001");
            Assert.True(Until(() => saveData.textCoinsPop[0].text == "1234"));
            // Option 2 keeps the device save, so 555 replaces 1234 on the server. Level 4 reads 0
            // there because device3's new game has no wins.
            saveData.triggerMenuBehaviorOther(2);
            Assert.True(Until(() => OnServer("1001").scor == 555f));
            Assert.Equal(0, OnServer("1001").levelsValue[4]);
            AssertNoErrors();
        }
    }

    // Job 13 as the player builds it: boot → Lobby → the burger station → settings (pause, sound) → quit → Lobby.
    public class SettingsQuitLevelTests : LevelTest
    {
        readonly SettingsBehaviour settings;

        public SettingsQuitLevelTests() : base(0, 1, boot: true)
        {
            VarManager.giftBol = false;                         // the first start's gift was taken (the player's Lobby has no pop-ups)
            // the settings pop-up, on the kept GameManager of the Main scene (it keeps its canvases itself)
            settings = UnityEngine.Object.FindObjectOfType<MainManager>().gameObject.AddComponent<SettingsBehaviour>();
            settings._popSettings = Make("PopSettings", typeof(Canvas)).GetComponent<Canvas>();
            settings._popPrivacy = Make("PopPrivacy", typeof(Canvas)).GetComponent<Canvas>();
            settings._popSave = Make("PopSave", typeof(Canvas)).GetComponent<Canvas>();
            // Created in this order so GetChild(0) to GetChild(3) below match Cube, BtExit,
            // BtLogin and TxtLogin; reordering the names breaks those assignments.
            foreach (string n in new[] { "Cube", "BtExit", "BtLogin", "TxtLogin" }) Child(settings._popSettings.gameObject, n, typeof(Image));
            settings.cube = settings._popSettings.transform.GetChild(0); settings.btExit = settings._popSettings.transform.GetChild(1);
            settings.btLogin = settings._popSettings.transform.GetChild(2); settings.txtLogin = settings._popSettings.transform.GetChild(3);
            StartScene("SceneBurger");
        }

        protected override void BuildStation()
        {
            cm.retete = new[] { Icon("burger", "chiflaHamburgerBottom", "hamburgerBun", "chiflaHamburgerTop"), Icon("cartofi"), Icon("suc") };
            cm.cutiiIngrediente = new[] { BurgerStation("rosieBun", go => go.transform) };
        }

        [Fact]
        public void SettingsPauseSoundAndQuitLevel()
        {
            // Opening settings must freeze time (timeScale 0) and closing it must restore 1. The
            // sound toggle is read back through Load, and quitting from the pop-up returns to the
            // Lobby one heart down.
            Host.Run(5f);                                       // customers come and order
            Assert.Equal("SceneBurger", SceneName());
            Assert.Contains("full", ClientiManager.stareSlot);
            Assert.False(VarManager.playButton.GetComponent<Image>().enabled);

            settings.triggerMenuBehavir(0);
            Assert.True(settings._popSettings.enabled);
            Assert.Equal(0f, Time.timeScale);
            PlaySounds fx = ClientiManager._audioS.GetComponent<PlaySounds>();
            // Looping sound 3, then one-shot 5; after 1.5 s the source must have stopped.
            fx.PlaySound(3, true);
            fx.PlaySound(5);                                    // a one-shot after a looping sound is heard once
            Host.Run(1.5f);
            Assert.False(fx.GetComponent<AudioSource>().isPlaying);
            settings.triggerMenuBehavir(1);
            Assert.False(settings._popSettings.enabled);
            Assert.Equal(1f, Time.timeScale);

            SoundOnOff sound = settings.GetComponent<SoundOnOff>();
            // Each toggle is saved; Load re-reads it to prove the stored value flipped.
            sound.PlayPauseMusic();
            SaveLoadManager.Load();
            Assert.False(VarManager.bolSound);
            Assert.Same(sound.OffSprite, sound.but.image.sprite);
            sound.PlayPauseMusic();
            SaveLoadManager.Load();
            Assert.True(VarManager.bolSound);

            settings.triggerMenuBehavir(0);
            // Menu action 0 opens the pop-up and action 2 quits the level; the Run gives the Lobby
            // time to load.
            settings.triggerMenuBehavir(2);
            Host.Run(1f);
            Assert.Equal("Lobby", SceneName());
            // The quit costs a heart, shown as 4 of 5 and also stored.
            Assert.Equal("4/5", VarManager.heartsButton.GetComponentInChildren<Text>().text);
            SaveLoadManager.Load();
            Assert.Equal(4, VarManager.hearts);
            Assert.All(new Component[] { VarManager.playButton, VarManager.dailyButton, VarManager.mapsButton }, b => Assert.True(b.GetComponent<Image>().enabled));
            AssertNoErrors();
        }
    }
}
