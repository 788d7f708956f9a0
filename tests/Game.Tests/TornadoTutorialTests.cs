/*
 * Holds a base class for tutorial tests and two test classes built on it. TutorialTest adds the
 * tutorial prefabs and helpers: they place station objects on a grid, wait until the arrow sits on
 * a given object, tap it, and read the open pop-up's text. TornadoTutorialTests builds a burger
 * scene with a power button, tornado, power shop and a power bar on the fail pop-up. It then tests
 * buying, using and earning the tornado power, the tornado tutorial, and the burger tutorial step
 * by step. DonutsTutorialTests builds the donuts station and plays its tutorial. Each tutorial
 * test ends by checking that SaveLoadManager.Load restores the finished state.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // A level with the tutorial prefabs (arrow, text pop-up, "wait" text); taps follow the arrow.
    public abstract class TutorialTest : LevelTest
    {
        /// <summary>
        /// Station and level only pass through to LevelTest.
        /// </summary>
        protected TutorialTest(int statie, int level) : base(statie, level) { }

        protected void AddTutorial()
        {
            // The arrow is a prefab, not a scene object, and carries AnimCercTutorial.
            cm.arrowTutorial = Prefab("arrow", typeof(SpriteRenderer), typeof(AnimCercTutorial)).transform;
            // The text pop-up is a Canvas with a "pop" child holding TutorialTextManager, nine
            // "pers" images and three "bg" images whose "txt" children fill bgText. The whole
            // thing becomes a prefab through Host.MakePrefab.
            GameObject pop = Make("popTutorial", typeof(Canvas));
            TutorialTextManager t = Child(pop, "pop", typeof(TutorialTextManager)).GetComponent<TutorialTextManager>();
            t.pers = Enumerable.Range(0, 9).Select(i => Child(t.gameObject, "pers" + i, typeof(Image)).transform).ToArray();
            t.bgText = Enumerable.Range(0, 3).Select(i => Kids(Child(t.gameObject, "bg" + i, typeof(Image)), "txt")).ToArray();
            // persAll gets an empty array rather than staying null.
            t.persAll = new Sprite[0];
            cm.popTutorial = Host.MakePrefab(pop).transform;
            // Unlike the arrow and the pop-up, the "wait" text is made with Make, not Prefab.
            cm.txtAsteptare = Make("txtWait", typeof(SpriteRenderer), typeof(AnimScaleTxt)).transform;
        }

        // station objects, each at its own place: the arrow shows which
        protected static int y;
        /// <summary>
        /// Five objects per row: y = 7 goes to (2, 1, 0), and y then becomes 8.
        /// </summary>
        protected static Transform At(GameObject go) { go.transform.position = new Vector3(y % 5, y++ / 5, 0); return go.transform; }
        /// <summary>
        /// Objs("farfurie", 4) makes farfurie0 to farfurie3, each clickable and each on the next
        /// grid spot.
        /// </summary>
        protected static Transform[] Objs(string n, int k) => Enumerable.Range(0, k).Select(i => At(Make(n + i, typeof(SpriteRenderer), typeof(ClickObjStatie)))).ToArray();
        protected static Transform Find(string name) => Host.Find(name).transform;
        /// <summary>
        /// Full counts the customer slots whose state is "full".
        /// </summary>
        protected static int Full() => ClientiManager.stareSlot.Count(s => s == "full");

        // waits for the arrow on the object, then taps it
        protected static void Tap(Transform obj)
        {
            // The arrow must sit at exactly obj's position, which At makes unique; on a timeout
            // the message gives the object's name and the food step.
            Assert.True(Host.RunUntil(() => ClientiManager.bolArrowTutorial && VarManager.arrowObjInst != null
                && VarManager.arrowObjInst.position == obj.position, 15f), "no arrow on " + obj.name + " at step " + ClientiManager.pasPrepFood);
            Host.Click(obj.gameObject);
            Host.Frame();                                       // the arrow of the step done goes
        }
        /// <summary>
        /// Looks up the object by name, then taps it like a transform.
        /// </summary>
        protected static void Tap(string name) => Tap(Find(name));

        // the text of the pop-up just opened, once typed
        protected static string Text()
        {
            // The pop-up must exist and the arrow flag must be up.
            Assert.True(Host.RunUntil(() => VarManager.popTexteObj != null && ClientiManager.bolArrowTutorial, 15f));
            // First throws if the pop-up has no enabled Text.
            return VarManager.popTexteObj.GetComponentsInChildren<Text>().First(x => x.enabled).text;
        }
    }

    // Jobs 12 (tornado power: bought, earned on the fail pop-up, used in a level) and 19 (the burger tutorial).
    public class TornadoTutorialTests : TutorialTest
    {
        /// <summary>
        /// Station 0, level 1; the equipment and waiter wait below are set before StartScene builds
        /// the scene.
        /// </summary>
        public TornadoTutorialTests() : base(0, 1)              // level 1: goal 60, 12 coins + 2 tips + 1 waiter tip a customer
        {
            // levelFarfurii and levelCartofi share one four-slot array, as do levelTigai and
            // levelPahare with two slots.
            VarManager.levelFarfurii = VarManager.levelCartofi = new[] { 1, 1, 1, 1 };   // as LoadLevel sets them for the tutorial
            VarManager.levelTigai = VarManager.levelPahare = new[] { 1, 1 }; VarManager.waitWaiterLevel = 40;
            StartScene("SceneBurger");
        }

        // SceneBurger with the burger of the tutorial (bun, patty, mayo), the power button, tornado, power shop and tutorial prefabs
        protected override void BuildStation()
        {
            // Three recipes: a burger from four parts (bottom bun, patty, mayo, top bun), fries
            // and a drink.
            cm.retete = new[] { Icon("burgerMaioneza", "chiflaHamburgerBottom", "hamburgerBun", "maionezaBun", "chiflaHamburgerTop"), Icon("cartofi"), Icon("suc") };
            // At is passed as the placement, so the burger station's objects take their spots on
            // the shared grid.
            BurgerStation("maionezaBun", At);

            // The tornado is a prefab; the tests wait for its clone, "tornada(Clone)", to vanish.
            cm.tornada = Prefab("tornada", typeof(SpriteRenderer), typeof(AnimTornade)).transform;
            GameObject bt = Make("btPower", typeof(Image), typeof(Button));
            // The icon sits under "fill", which is where the dimming check looks: "fill/icon".
            Child(Child(bt, "fill", typeof(Image), typeof(PowerFillManager)), "icon", typeof(Image));
            bt.GetComponent<Button>().onClick.AddListener(cm.ClickPower);   // the inspector's wiring
            cm.btPower = bt.transform;
            GameObject shop = Make("popPower", typeof(Canvas));
            // The shop's script has two packs, each with "t" children, and one idle animation.
            PopGetPowerup p = Child(shop, "pop", typeof(PopGetPowerup)).GetComponent<PopGetPowerup>();
            p.pack = new[] { Kids(Child(p.gameObject, "pack1"), "t"), Kids(Child(p.gameObject, "pack5"), "t") };
            p.animIdle = new[] { Prefab("idle").transform };
            cm.popPower = Host.MakePrefab(shop).transform;
            // The fail pop-up's script is on the first child of cm.popEndDayFail; it gets a
            // "power" bar with a text and a fill and the fireworks prefab.
            EndDayFail f = cm.popEndDayFail.GetChild(0).GetComponent<EndDayFail>();
            GameObject bar = Child(f.gameObject, "power"); Child(bar, "txt", typeof(Text)); Child(bar, "fill", typeof(Image), typeof(PowerFillManager));
            f.btPower = bar.transform; f.animFire = Prefab("fireworksPower").transform;
            AddTutorial();
        }

        [Fact]
        public void TornadoBoughtWithCoins_UsedOnTheWaitingCustomers_EarnedOnTheFailPopUp()
        {
            // No power, 1200 coins, the power bar at 80 and 35 time units for the level.
            VarManager.power = 0; VarManager.scor = 1200; VarManager.powerProccent = 80; VarManager.timeLevel = 35;
            Host.Frame();
            Host.Click(cm.btPower.gameObject);                  // no power: the shop opens, the level waits
            Assert.False(ClientiManager.levelOn);
            // One second lets the shop finish opening before its buttons are pressed.
            Host.Run(1f);
            PopGetPowerup shop = UnityEngine.Object.FindObjectOfType<PopGetPowerup>();
            shop.triggerMenuBehaviorOther(1);                   // 1 for 1000 coins
            // 1200 - 1000 leaves 200 coins and one power.
            Assert.Equal(1, VarManager.power); Assert.Equal(200, VarManager.scor);
            // 200 coins are less than 3500, so power and coins stay put and popNoCoins opens.
            shop.triggerMenuBehaviorOther(2);                   // 5 for 3500: too few coins
            Assert.True(VarManager.power == 1 && VarManager.scor == 200 && Host.Find("popNoCoins(Clone)") != null);
            // Button 0 closes the shop; a second later the level runs again with the power ready
            // to serve.
            shop.triggerMenuBehaviorOther(0);
            Host.Run(1f);
            Assert.True(ClientiManager.levelOn && ClientiManager.bolServePower);

            // Waits for at least two customers to be seated, then records which of the first three
            // slots hold them.
            Assert.True(Host.RunUntil(() => Full() >= 2, 25f));
            int[] served = Enumerable.Range(0, 3).Where(s => ClientiManager.stareSlot[s] == "full").ToArray();
            float earn = VarManager.earnLevel;
            // With one power the button fires the tornado instead of opening the shop.
            Host.Click(cm.btPower.gameObject);
            Assert.Equal(0, VarManager.power);
            Assert.Equal(0.7f, cm.btPower.Find("fill/icon").GetComponent<Image>().color.a, 2);   // the button dims: no power left
            Assert.True(Host.RunUntil(() => Host.Find("tornada(Clone)") == null, 4f));
            // Every served slot pays 15, e.g. two slots add 30 to the earnings taken before the
            // tap.
            Assert.Equal(earn + served.Length * 15, VarManager.earnLevel);
            // The served customers then leave.
            Assert.True(Host.RunUntil(() => served.All(s => ClientiManager.stareSlot[s] == "pleaca"), 3f));

            // Nothing else is served, so the level runs out and the fail pop-up appears.
            Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<EndDayFail>() != null, 30f));   // goal missed
            // The bar fills from 80 to 100, turns into one power, resets to 0 and plays the
            // fireworks.
            Assert.True(Host.RunUntil(() => VarManager.power == 1, 5f));   // the power bar fills to 100 %: a power
            Assert.Equal(0, VarManager.powerProccent);
            Assert.NotNull(Host.Find("fireworksPower(Clone)"));
            AssertNoErrors();
        }

        [Fact]
        public void TornadoTutorial_TextThenArrowOnThePowerButton_ThenCleared()
        {
            // A short waiter wait of 5 (40 in the constructor) with one power ready.
            VarManager.bolTutorialTornada = true; VarManager.power = 1; VarManager.waitWaiterLevel = 5;   // kept waiting by the tutorial
            Host.Frame();
            // The tornado text comes once all three slots are full.
            Assert.True(Host.RunUntil(() => Full() == 3, 60f));
            Assert.Equal("Click this icon whenever you need help!", Text());
            Tap(cm.btPower);
            // After the tornado clears, every slot is empty and the 45 coins are the whole
            // earnings.
            Assert.True(Host.RunUntil(() => Host.Find("tornada(Clone)") == null, 4f));
            Assert.Equal(0, Full());
            Assert.Equal(3 * 15, VarManager.earnLevel);                  // all three served and paid
            // The tutorial flag clears, the power-up flag is set and the one power is used up.
            Assert.True(!VarManager.bolTutorialTornada && VarManager.bolPowerUp && VarManager.power == 0);
            // The flag goes back to true before the load, so the assert shows the cleared value
            // was saved.
            VarManager.bolTutorialTornada = true;
            SaveLoadManager.Load();
            Assert.False(VarManager.bolTutorialTornada);
            AssertNoErrors();
        }

        [Fact]
        public void BurgerTutorialPlayedArrowByArrow_ThenClearedAndSaved()
        {
            // Starts the burger tutorial at step 4.
            VarManager.bolTutorial = true; VarManager.pasTutorial = 4;
            Host.Frame();
            Assert.Equal("What are you waiting for? Let's prepare the burger!", Text());
            // The first customer's order, in the order the game lists it.
            Assert.Equal(new[] { "burgerMaioneza", "suc", "cartofi" }, ClientiManager.numeComenzi[0]);
            Tap("hamburgerBun");
            Host.Click(Find("pahar1").gameObject);              // not the arrow's: nothing
            // Glass 1 stays empty after the stray tap.
            Assert.Equal("empty", BurgerPlayVar.starePahare[1]);
            Tap("chiflaHamburgerBottom");
            Tap("cartofi_nefacuti");
            Tap("pahar0");                                      // the juice starts, the arrow stays on it until it is full
            Tap("pahar0");
            // The juice is still filling, and the food step is 4.
            Assert.Equal(4, ClientiManager.pasPrepFood);
            Assert.True(Host.RunUntil(() => BurgerPlayVar.starePahare[0] == "full", 5f));
            Host.Click(Find("pahar0").gameObject);              // served
            // The patty is taken from the first pan through the runtime element, not by name.
            Tap(BurgerPlayVar.elemTigaie[0]);
            Assert.Equal("Not healthy but tasty! Let's add some mayo!", Text());
            Tap("maionezaBun");
            Tap("farfurie0");
            Tap(BurgerPlayVar.elemCartofi[0]);
            // The first customer is done: tutorial level 1 with one full slot.
            Assert.True(Host.RunUntil(() => ClientiManager.pasTutorialLevel == 1 && Full() == 1, 20f));   // the second customer

            Assert.Equal(new[] { "burgerMaioneza", "cartofi" }, ClientiManager.numeComenzi[0]);
            Tap("hamburgerBun");
            Tap("chiflaHamburgerBottom");
            // The second bottom-bun tap puts an extra bun on plate 1, which the double tap at the
            // pop-up's hint throws away.
            Tap("chiflaHamburgerBottom");
            Tap("cartofi_nefacuti");
            Tap(BurgerPlayVar.elemTigaie[0]);
            Assert.Equal("Double tap on an item to throw it away!", Text());
            Tap("farfurie1"); Tap("farfurie1");                 // the extra plate goes to the garbage
            Assert.Equal("empty", BurgerPlayVar.stareFarfurie[1]);
            Tap("maionezaBun");
            Tap("farfurie0");
            // Fries from fryer 0 are served only once they are done.
            Assert.True(Host.RunUntil(() => BurgerPlayVar.stareCartofi[0] == "full", 5f));
            Tap(BurgerPlayVar.elemCartofi[0]);
            // Step 5 marks the burger tutorial as done.
            Assert.True(Host.RunUntil(() => VarManager.pasTutorial == 5, 20f));
            Assert.True(Host.RunUntil(() => ClientiManager.stareSlot.Contains("venit"), 10f));   // the level's own customers
            // Resetting to 0 and loading proves step 5 was saved.
            VarManager.pasTutorial = 0;
            SaveLoadManager.Load();
            Assert.Equal(5, VarManager.pasTutorial);
            AssertNoErrors();
        }
    }

    // Job 19 at the donuts station: its tutorial (VarManager.bolTutorialDonuts), forced equipment as LoadLevel sets it.
    public class DonutsTutorialTests : TutorialTest
    {
        /// <summary>
        /// Station 1, level 21; the flag and equipment below are set before StartScene.
        /// </summary>
        public DonutsTutorialTests() : base(1, 21)
        {
            VarManager.bolTutorialDonuts = true; VarManager.waitWaiterLevel = 40;
            // levelFarfuriiD and levelFriteuzaD share one four-slot array, as do the two cook-time
            // arrays.
            VarManager.levelFarfuriiD = VarManager.levelFriteuzaD = new[] { 1, 1, 1, 1 }; VarManager.levelFrappe = new[] { 1, 1, 1 };
            VarManager.levelTimpGatitD = VarManager.levelTimpGatitRedD = new[] { 1, 1, 1, 1 }; VarManager.levelAparatFrappe = 1;
            StartScene("SceneDonuts");
        }

        protected override void BuildStation()
        {
            // ing makes an ingredient prefab with a SpriteRenderer, ClickObjDonuts and any extra
            // components in t.
            Func<string, Type[], Transform> ing = (n, t) => Prefab(n, new[] { typeof(SpriteRenderer), typeof(ClickObjDonuts) }.Concat(t).ToArray()).transform;
            // The raw dough also cooks (CookDonuts with its own timer) and acts as a station box.
            Transform dough = ing("gogoasa", new[] { typeof(CookDonuts), typeof(ClickObjStatie) });
            dough.GetComponent<CookDonuts>().timerCook = Timer("timerCook", typeof(TimerCook));
            // The finished frappe is wired to the TimerFrappe on the frappe timer's second child,
            // like the hot dog station.
            Transform frappe = Prefab("frappeGata", typeof(SpriteRenderer), typeof(ServeFrappe)).transform, timer = Timer("timerFrappe", typeof(TimerFrappe));
            frappe.GetComponent<ServeFrappe>().checkIcon = check;
            timer.GetChild(1).GetComponent<TimerFrappe>().objGata = frappe;
            // Four recipes: decorated donut, plain donut, cream donut and frappe.
            cm.retete = new[] { Icon("gogoasaDecorata", "gogoasa", "ciocolata", "crema alba", "cocos"), Icon("gogoasa", "gogoasa"), Icon("gogoasaCrema", "gogoasa", "crema alba"), Icon("frappe") };
            DonutsFoodControl d = Make("DonutsFoodControl").AddComponent<DonutsFoodControl>();
            // The dough comes first, then the three toppings.
            d.ingrediente = new[] { dough, ing("crema alba", new Type[0]), ing("ciocolata", new Type[0]), ing("cocos", new Type[0]) };
            // 4 fryers, 4 plates and 3 frappe spots, each on the next grid spot.
            d.friteuze = Objs("friteuza", 4); d.farfurii = Objs("farfurie", 4); d.locFrappe = Objs("locFrappe", 3);
            // The frappe machine's "pahar" children become aparatFrappe.
            d.aparatFrappe = Kids(At(Make("aparatFrappe", typeof(Animator), typeof(ClickObjStatie))).gameObject, "pahar");
            d.timerFrappe = timer;
            // The four boxes come after the equipment, so they take later grid spots.
            foreach (string box in new[] { "gogoasa", "crema alba", "ciocolata", "cocos" }) At(Make(box, typeof(ClickObjStatie)));
            AddTutorial();
        }

        [Fact]
        public void DonutsTutorialPlayedArrowByArrow_ThenClearedAndSaved()
        {
            Host.Frame();
            Assert.Equal("Raw donuts are not eatable. Tap the donuts to start cooking them!", Text());
            // The first customer orders a decorated donut and a plain one.
            Assert.Equal(new[] { "gogoasaDecorata", "gogoasa" }, ClientiManager.numeComenzi[0]);
            // Two taps on the dough box fill two fryers.
            Tap("gogoasa"); Tap("gogoasa");
            Tap(DonutsPlayVar.elemFriteuza[0]);                 // fried: onto a plate each
            Tap(DonutsPlayVar.elemFriteuza[1]);
            Assert.Equal("Fiasco of tastes! Tap the chocolate to add some flavour!", Text());
            Tap("ciocolata");
            Tap("crema alba");
            Assert.Equal("Yummy!!! Tap the coconut spices for extra taste!", Text());
            Tap("cocos");
            Tap("farfurie0");
            Tap("farfurie1");
            // The first customer is done: tutorial level 1 with one full slot.
            Assert.True(Host.RunUntil(() => ClientiManager.pasTutorialLevel == 1 && Full() == 1, 20f));   // the second customer

            Assert.Equal(new[] { "gogoasaCrema", "frappe" }, ClientiManager.numeComenzi[0]);
            Tap("gogoasa"); Tap("gogoasa");
            Assert.Equal("Frappe and donuts, SUGAR RUSH! Tap the frappe to mix it!", Text());
            Tap("aparatFrappe");
            Tap(DonutsPlayVar.elemFriteuza[0]);
            // The transform is kept before the tap because the fryer slot is cleared to null.
            Transform burnt = DonutsPlayVar.elemFriteuza[1];
            Tap(burnt);                                         // the donut left in the fryer burns: to the garbage
            Assert.Null(DonutsPlayVar.elemFriteuza[1]);
            Tap("crema alba");
            Tap("farfurie0");
            // The frappe is served only once its first spot is full.
            Assert.True(Host.RunUntil(() => DonutsPlayVar.stareFrappe[0] == "full", 5f));
            Tap(DonutsPlayVar.elemFrappe[0]);
            // The donuts flag clears when the second customer is served.
            Assert.True(Host.RunUntil(() => !VarManager.bolTutorialDonuts, 20f));
            VarManager.bolTutorialDonuts = true;
            SaveLoadManager.Load();
            Assert.False(VarManager.bolTutorialDonuts);
            AssertNoErrors();
        }
    }
}
