/*
 * Drives the shop, promo, rewarded-video, gift and notification pop-ups through their button
 * callbacks and checks the static game state that results. The constructor resets the shared
 * statics: purchase approval, recorded notifications, tutorial flags and the pop-up table. It then
 * builds the purchaser and the HUD. Each test assembles a pop-up from the Pop, Pack and GiftPrefab
 * helpers, advances with Host.Frame, triggers a button index and asserts on VarManager fields,
 * recorded ads and notifications. Several tests end by overwriting values and calling
 * SaveLoadManager.Load to show the results were saved.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Jobs 9 (purchases, rewarded videos), 10 (gifts), 20 (notifications).
    public class PurchaseGiftTests : GameTest
    {
        public PurchaseGiftTests()
        {
            // Purchases are answered unpaid unless this flag is set again just before them, and
            // the tests set it before each purchase that should go through.
            StandardPurchasingModule.approveNextPurchase = false;
            // Both lists are static and outlive a test, so they are emptied here; later asserts
            // use Last() and Contains on them and would otherwise see another test's
            // notifications.
            NotificationManager.scheduled.Clear();
            NotificationManager.cancelled.Clear();
            VarManager.bolTutorial = false;
            VarManager.pasTutorial = 0;
            Make("Purchaser", typeof(Purchaser));
            GameManager();                                      // the kept HUD
            VarManager.popGdpr = Make("PopGDPR", typeof(Canvas)).GetComponent<Canvas>();
            // The consent canvas starts hidden so the rewarded-video test can tell that a missing
            // consent opened it.
            VarManager.popGdpr.enabled = false;
            // Each test gets a fresh table; the tests fill slot 28 with the gift-all prefab and
            // slot 30 with the video-limit prefab.
            LobbyManager.popUp = new Transform[31];
            Host.Frame();
        }

        // a pop-up: a Canvas with the pop's script on its child
        static T Pop<T>(string name) where T : Component
        {
            // The script sits on a child named Pop under its own Canvas, so whether a pop-up is
            // shown is read from its parent's Canvas, as the promo test does.
            return Child(Make(name, typeof(Canvas)), "Pop", typeof(T)).GetComponent<T>();
        }

        /// <summary>
        /// Builds an Image root with children P0 to P(n-1), each holding a Text and an Image; the
        /// price the tests read is on the last child, e.g. GetChild(6) of a 7-child pack or
        /// GetChild(5) of a 6-child one.
        /// </summary>
        static Transform Pack(int children)
        {
            GameObject p = Make("Pack", typeof(Image));
            for (int i = 0; i < children; i++) Child(p, "P" + i, typeof(Text), typeof(Image));
            return p.transform;
        }

        /// <summary>
        /// Every element is a separate pack, e.g. Packs(6, 7) gives six roots of seven children
        /// each.
        /// </summary>
        static Transform[] Packs(int n, int children) => Enumerable.Range(0, n).Select(_ => Pack(children)).ToArray();

        static Transform Prefab(string name) => Host.MakePrefab(name).transform;

        // the gift pop-up prefab (PopGiftLives / PopGiftAll / tornado gift: same script, told apart by name)
        static Transform GiftPrefab(string name)
        {
            GameObject canvas = Make(name, typeof(Canvas));
            PopGiftLives gift = Child(canvas, "Pop", typeof(PopGiftLives)).GetComponent<PopGiftLives>();
            gift.txtGift = Child(gift.gameObject, "TxtGift", typeof(Text)).GetComponent<Text>();
            gift.txtLives = Child(gift.gameObject, "TxtLives", typeof(Text)).GetComponent<Text>();
            gift.icon = Child(gift.gameObject, "Icon", typeof(Image)).transform;
            // The icon's first child carries the gift amount as text; the gift test parses it
            // through icon.GetChild(0).
            Child(gift.icon.gameObject, "Value", typeof(Text));
            gift.giftAll = new[] { new Sprite(), new Sprite(), new Sprite() };
            return Host.MakePrefab(canvas).transform;
        }

        [Fact]
        public void PurchasesGiveExactlyTheirPackOnlyWhenThePaymentGoesThrough()
        {
            PopShopCoinsStars shop = Pop<PopShopCoinsStars>("PopShopCoinsStars");
            shop.pack = Packs(6, 7);
            Host.Frame();
            // Prices appear after one frame and are checked before any purchase: pack[1] shows
            // $7.99.
            Assert.Equal("$7.99", shop.pack[1].GetChild(6).GetComponent<Text>().text);
            float coins = VarManager.scor;
            int stars = VarManager.stars;

            // With approval off, coins, stars and inAppNumber must all stay where they were.
            shop.triggerMenuBehaviorOther(2);   // answered unpaid
            Host.Frame();
            Assert.Equal((coins, stars, 0), (VarManager.scor, VarManager.stars, VarManager.inAppNumber));

            StandardPurchasingModule.approveNextPurchase = true;
            shop.triggerMenuBehaviorOther(2);
            Host.Frame();
            // The approved purchase gives 1700 coins and one star and counts inAppNumber up to 1,
            // and this pack does not switch on unlimited lives.
            Assert.Equal((coins + 1700, stars + 1, 1, false), (VarManager.scor, VarManager.stars, VarManager.inAppNumber, VarManager.heartsUnlimited));
            // The HUD coin button must show the new total as plain text, e.g. the value of coins +
            // 1700.
            Assert.Equal("" + (coins + 1700), VarManager.coinsButton.GetComponentInChildren<Text>().text);

            // hearts shop: 5 lives, then 48 hours of unlimited lives, whose end is notified
            VarManager.hearts = 1;
            PopShopHearts hearts = Pop<PopShopHearts>("PopShopHearts");
            hearts.pack = Packs(3, 6);
            hearts.popMinigame = Prefab("PopMinigame");
            Host.Frame();
            Assert.Equal("$1.99", hearts.pack[1].GetChild(5).GetComponent<Text>().text);
            StandardPurchasingModule.approveNextPurchase = true;
            hearts.triggerMenuBehaviorOther(2);
            Host.Frame();
            // scor moved from coins + 1700 to coins + 1900, so the 5-lives pack also gave 200
            // coins.
            Assert.Equal((5, coins + 1900), (VarManager.hearts, VarManager.scor));
            StandardPurchasingModule.approveNextPurchase = true;
            hearts.triggerMenuBehaviorOther(3);
            Host.Frame();
            Assert.True(VarManager.heartsUnlimited);
            // 2880 is 48 × 60, so the counter holds the 48 hours in minutes; the end-of-unlimited
            // notification must be due between 47.9 and 48 hours, a margin for the time the test
            // has taken.
            Assert.Equal(2880, VarManager.unlimitedHour);
            Assert.InRange(NotificationManager.scheduled.Last().delay.TotalHours, 47.9, 48);

            // no ads
            PopNoAds noAds = Pop<PopNoAds>("PopNoAds");
            noAds.pack = Packs(2, 2);
            Host.Frame();
            StandardPurchasingModule.approveNextPurchase = true;
            noAds.triggerMenuBehaviorOther(1);
            Host.Frame();
            Assert.False(VarManager.adsActive);
            // Buying no-ads also hides the image on the HUD's no-ads button.
            Assert.False(VarManager.noAdsButton.GetComponent<Image>().enabled);

            // Wrong values are written over the bought state, so Load can only pass by restoring
            // the saved coins + 1900, ads off and unlimited lives on.
            VarManager.scor = 0; VarManager.adsActive = true; VarManager.heartsUnlimited = false;
            SaveLoadManager.Load();
            Assert.Equal((coins + 1900, false, true), (VarManager.scor, VarManager.adsActive, VarManager.heartsUnlimited));
            AssertNoErrors();
        }

        [Fact]
        public void PromoPackAfterEnoughGameStartsIsSoldThenTheAdShows()
        {
            PopInter inter = Pop<PopInter>("PopInter");
            inter.packBtn = Pack(4);
            Child(inter.packBtn.GetChild(3).gameObject, "Price", typeof(Text));
            inter.butoaneUI = Packs(3, 1);
            Host.Frame();
            // Ads on, consent given, and level and game-start count at Item's thresholds, so
            // ShowInterstitial opens the promo pack first and the ad waits until it closes.
            VarManager.adsActive = VarManager.gdprAccept = true;
            VarManager.level = Item.startAds;
            VarManager.nrIntrariJoc = Item.intrariJoc;
            LobbyManager.ShowInterstitial();                   // a level ended
            // The pop's parent Canvas tells whether the promo is on screen.
            Canvas canvas = inter.transform.parent.GetComponent<Canvas>();
            Assert.True(canvas.enabled);
            Assert.Equal("$14.99", inter.packBtn.GetChild(3).GetChild(0).GetComponent<Text>().text);
            float coins = VarManager.scor;
            int stars = VarManager.stars;

            inter.triggerMenuBehaviorOther(1);                 // answered unpaid
            Host.Frame();
            // An unpaid answer changes nothing and leaves the promo open.
            Assert.Equal((coins, stars, false, true), (VarManager.scor, VarManager.stars, VarManager.heartsUnlimited, canvas.enabled));
            StandardPurchasingModule.approveNextPurchase = true;
            inter.triggerMenuBehaviorOther(1);
            Host.Frame();
            // The paid promo gives 3500 coins, three stars and unlimited lives with the counter at
            // 30, and the pop-up closes.
            Assert.Equal((coins + 3500, stars + 3, true, 30, false), (VarManager.scor, VarManager.stars, VarManager.heartsUnlimited, VarManager.unlimitedHour, canvas.enabled));
            Assert.Equal(new[] { "" }, Advertisement.shown);  // the interstitial, once the pop-up closed
            AssertNoErrors();
        }

        [Fact]
        public void RewardedVideoNeedsConsentAndStopsAtTheDaysLimit()
        {
            VarManager.hearts = 2;
            float coins = VarManager.scor;
            PopShopHearts shop = Pop<PopShopHearts>("PopShopHearts");
            shop.pack = Packs(3, 6);
            Host.Frame();

            // Without consent, the video button opens the consent canvas and shows no ad.
            VarManager.gdprAccept = false;
            shop.triggerMenuBehaviorOther(1);
            Assert.True(VarManager.popGdpr.enabled);
            Assert.Empty(Advertisement.shown);

            VarManager.gdprAccept = true;
            VarManager.nrVideoday = 0;
            shop.triggerMenuBehaviorOther(1);
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.shown);
            // One rewarded video takes hearts from 2 to 3, adds 50 coins and counts the day's
            // videos from 0 to 1; the hearts button then reads 3/5.
            Assert.Equal((3, coins + 50, 1), (VarManager.hearts, VarManager.scor, VarManager.nrVideoday));
            Assert.Equal("3/5", VarManager.heartsButton.GetComponentInChildren<Text>().text);

            // With the day's count at the limit and the window started now, the button opens the
            // limit pop-up from slot 30; shown keeps its single entry and hearts stay at 3.
            VarManager.nrVideoday = Item.nrVideo;
            VarManager.dataStartVideo = DateTime.Now;
            LobbyManager.popUp[30] = Prefab("PopVideoLimit");
            shop.triggerMenuBehaviorOther(1);
            Assert.Single(Advertisement.shown);
            Assert.Equal(3, VarManager.hearts);
            Assert.NotNull(GameObject.Find("PopVideoLimit(Clone)"));
            AssertNoErrors();
        }

        [Fact]
        public void GiftsAreGivenAndSaved()
        {
            // team gift: counts down, then its video opens the random gift
            VarManager.bolGiftTeam = true;
            VarManager.giftTeamVideo = false;
            VarManager.gdprAccept = true;
            VarManager.nrVideoday = 0;
            // The start is one minute short of the team gift's wait, so after two frames the video
            // is still locked and the countdown shows zero hours and zero minutes.
            VarManager.dataStartGift = DateTime.Now.AddMinutes(-Item.minGiftTeam + 1);
            PopGiftTeam team = Pop<PopGiftTeam>("PopGiftTeam");
            team.pack = Packs(2, 2);
            team.packGift = Pack(5);
            LobbyManager.popUp[28] = GiftPrefab("PopGiftAll");
            Host.Frame(); Host.Frame();
            Assert.False(VarManager.giftTeamVideo);
            Assert.StartsWith("0h 0m ", team.packGift.GetChild(4).GetComponent<Text>().text);
            // Now the full wait has passed, so the next frame unlocks the video and enables the
            // first image in packGift.
            VarManager.dataStartGift = DateTime.Now.AddMinutes(-Item.minGiftTeam);
            Host.Frame();
            Assert.True(VarManager.giftTeamVideo);
            Assert.True(team.packGift.GetChild(0).GetComponent<Image>().enabled);

            // Button 1 opens the gift-all prefab from slot 28, which the test then finds by its
            // PopGiftLives script.
            team.triggerMenuBehaviorOther(1);
            Host.Frame();
            PopGiftLives all = UnityEngine.Object.FindObjectOfType<PopGiftLives>();
            int value = int.Parse(all.icon.GetChild(0).GetComponent<Text>().text);
            // Hearts are reset to 1 and coins and stars are snapshotted, so the three gains must
            // add up to the shown amount whichever reward was drawn, e.g. 50 paid as 50 coins
            // gives 50 + 0 + 0.
            VarManager.hearts = 1;
            float coins = VarManager.scor;
            int stars = VarManager.stars;
            all.triggerMenuBehavior(2);
            Assert.Equal(value, (int)(VarManager.scor - coins) + (VarManager.stars - stars) + (VarManager.hearts - 1));
            Assert.False(VarManager.giftTeamVideo);
            // Taking the gift locks the video again and schedules the next team-gift notification
            // exactly minGiftTeam minutes ahead.
            Assert.Equal(TimeSpan.FromMinutes(Item.minGiftTeam), NotificationManager.scheduled.Last().delay);
            Host.Frame();

            // first-run gift: unlimited lives
            Assert.True(VarManager.giftBol);
            // The same script as the gift-all pop-up, told apart by the prefab name; here it is
            // the first-run gift, pending while giftBol is true.
            UnityEngine.Object.Instantiate(GiftPrefab("PopGiftLives"));
            Host.Frame();
            PopGiftLives lives = UnityEngine.Object.FindObjectOfType<PopGiftLives>();
            Assert.Equal(Item.minGift + "min unlimited", lives.txtGift.text);
            lives.triggerMenuBehavior(0);
            // Accepting clears giftBol and starts unlimited lives with the counter set to minGift.
            Assert.Equal((false, true, Item.minGift), (VarManager.giftBol, VarManager.heartsUnlimited, VarManager.unlimitedHour));
            Host.Frame();

            // tornado gift
            UnityEngine.Object.Instantiate(GiftPrefab("PopGiftTornada"));
            Host.Frame();
            // Button 1 on the tornado-named copy gives one power-up and sets both power-up flags.
            UnityEngine.Object.FindObjectOfType<PopGiftLives>().triggerMenuBehavior(1);
            Assert.Equal((1, true, true), (VarManager.power, VarManager.bolPowerUp, VarManager.cadouTornadaTimp));

            // A snapshot of everything the gifts touched; the numbers are overwritten with -1
            // while the two flags are left as they are, so Load must bring back the saved numbers
            // and leave the flags unchanged.
            var kept = (VarManager.scor, VarManager.stars, VarManager.hearts, VarManager.giftBol, VarManager.unlimitedHour, VarManager.power, VarManager.giftTeamVideo);
            VarManager.scor = VarManager.stars = VarManager.hearts = VarManager.power = VarManager.unlimitedHour = -1;
            SaveLoadManager.Load();
            Assert.Equal(kept, (VarManager.scor, VarManager.stars, VarManager.hearts, VarManager.giftBol, VarManager.unlimitedHour, VarManager.power, VarManager.giftTeamVideo));
            AssertNoErrors();
        }

        [Fact]
        public void LosingAHeartSchedulesTheLivesNotificationAndAFullSetCancelsIt()
        {
            Host.SetScene("SceneBurger");
            ClientiManager.listTweenTimer = new AbstractGoTween[3];   // a level is running
            SettingsBehaviour settings = Make("Settings", typeof(SettingsBehaviour)).GetComponent<SettingsBehaviour>();
            settings._popSettings = Make("PopSettings", typeof(Canvas)).GetComponent<Canvas>();
            settings._popPrivacy = Make("PopPrivacy", typeof(Canvas)).GetComponent<Canvas>();
            settings._popSave = Make("PopSave", typeof(Canvas)).GetComponent<Canvas>();
            Host.Frame();

            settings.triggerMenuBehavir(2);   // quit the level: a heart is lost
            Assert.Equal(4, VarManager.hearts);
            // The quit drops hearts from 5 to 4 and schedules a lives notification 30 minutes out;
            // its id is kept to check the cancel later.
            NotificationManager.Scheduled lives = NotificationManager.scheduled.Last();
            Assert.Equal(TimeSpan.FromMinutes(30), lives.delay);
            // One more frame and the quit lands on the Lobby scene.
            Host.Frame();
            Assert.Equal("Lobby", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

            VarManager.sceneIntName = "Lobby";
            // A timer start 31 minutes back passes the 30-minute refill once, so the new
            // UpdateTimeGame brings hearts back to 5 and cancels the pending lives notification.
            VarManager.dateTimeStart = DateTime.Now.AddMinutes(-31);
            Make("UpdateTime", typeof(UpdateTimeGame));
            Host.Frame();
            Assert.Equal(5, VarManager.hearts);
            Assert.Contains(lives.id, NotificationManager.cancelled);
            AssertNoErrors();
        }
        [Fact]
        public void LevelWonReschedulesTheTornadoGiftAndSellsTheDealPack()
        {
            NotificationGame.CadouTornada();   // from the previous win
            // This id must show up among the cancelled notifications once the win pop-up has run.
            int oldGift = NotificationManager.scheduled.Last().id;
            LobbyManager.levelsAll = LobbyManager.levelsIn = new GameObject[20];
            VarManager.level = 20;             // the island's last and the burger station's last
            EndDayManager.animTextBol = false;
            EndDayManager win = Pop<EndDayManager>("PopEndDay");
            // One Text serves every label the pop-up writes, since only the deal price and the
            // state are checked.
            win.txtGoal = Pack(1).GetComponentInChildren<Text>(); win.txtEarn = win.txtGoal; win.txtStars = win.txtGoal; win.txtCoins = win.txtGoal; win.txtPret = win.txtGoal;
            win.starsObj = Pack(2); win.starsObj.GetChild(0).gameObject.AddComponent<Animator>();
            win.coinsObj = Pack(3); win.packBtn = Pack(7); win.doubleBtn = Pack(1);
            win.locStar = win.locCoin = Pack(0);
            win.spriteDouble = new[] { new Sprite(), new Sprite() };
            win.pack = new Sprite[0];
            win.popMinigame = Prefab("PopMinigame");
            Host.Frame();
            // The win pop-up's first frame replaces the tornado notification with one due
            // oreTornada hours ahead, prices the deal on packBtn's seventh child and moves level
            // to 21.
            Assert.Contains(oldGift, NotificationManager.cancelled);
            Assert.Equal(TimeSpan.FromHours(Item.oreTornada), NotificationManager.scheduled.Last().delay);
            Assert.Equal("$14.99", win.packBtn.GetChild(6).GetComponent<Text>().text);
            Assert.Equal((21, true, true), (VarManager.level, VarManager.animAvionBol, VarManager.bolTutorialDonuts));   // the plane, then the unlock

            float coins = VarManager.scor;
            int stars = VarManager.stars;
            win.triggerMenuBehavior(3);   // answered unpaid
            Host.Frame();
            Assert.Equal((coins, stars, false), (VarManager.scor, VarManager.stars, VarManager.heartsUnlimited));
            StandardPurchasingModule.approveNextPurchase = true;
            win.triggerMenuBehavior(3);
            Host.Frame();
            // The deal pays like the promo pack: 3500 coins, three stars and unlimited lives at
            // 30, with one in-app purchase counted, and the minigame pop-up opens afterwards.
            Assert.Equal((coins + 3500, stars + 3, true, 30, 1), (VarManager.scor, VarManager.stars, VarManager.heartsUnlimited, VarManager.unlimitedHour, VarManager.inAppNumber));
            Assert.NotNull(GameObject.Find("PopMinigame(Clone)"));
            AssertNoErrors();
        }
    }
}
