/*
 * Plays whole levels at the donuts, hot dog and pizza stations with a per-frame bot.
 * StationLevelTest shortens the level, and Play hands the station's step to PlayUntilLobby,
 * collecting coin animations as proof of payment. Afterwards Play checks the win pop-up, the dish
 * and side counts, and that the burnt item is gone. Each subclass builds its prefabs in
 * BuildStation and taps one ingredient at the start, leaving it to burn. Its step makes at most
 * one move per frame from the station's PlayVar arrays, in priority order: throw the burnt item,
 * move cooked food on, start missing parts, serve once the order is complete. A separate hot dog
 * test covers fries tapped twice.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 4 at the donuts, hot dog and pizza stations: a level played from ClientiManager's Start through frames and taps to the
    // win pop-up (goal lowered to two or three customers, 60 s); an item left too long burns and is thrown away.
    public abstract class StationLevelTest : LevelTest
    {
        /// <summary>
        /// served counts main dishes and sides counts drinks or fries; both are added in the serve
        /// branch, and Play needs each to reach 1.
        /// </summary>
        protected int served, sides;
        protected Transform burnt;                      // the item left to burn, once thrown away

        /// <summary>
        /// Station, level and goal come from the subclass, e.g. DonutsLevelTests passes 1, 21 and
        /// 30.
        /// </summary>
        protected StationLevelTest(int statie, int level, float goal) : base(statie, level)
        {
            VarManager.levelElementeClienti = new[] { 2, 2, 2, 2 };
            VarManager.goalLevel = goal;
            VarManager.timeLevel = 60;
        }

        /// <summary>
        /// SpriteRenderer always comes first, then the given types; e.g. Ing("crema alba",
        /// typeof(ClickObjDonuts)) gets both.
        /// </summary>
        protected static Transform Ing(string name, params Type[] t) => Prefab(name, new[] { typeof(SpriteRenderer) }.Concat(t).ToArray()).transform;

        /// <summary>
        /// The HashSet counts each coin clone once, though it is seen on many frames. paid.Count
        /// &gt;= 2 therefore needs two distinct coin animations. The 65 s limit leaves a margin
        /// over the 60 s level.
        /// </summary>
        protected void Play(Action step)
        {
            Host.Frame();
            var paid = new System.Collections.Generic.HashSet<GameObject>();
            Assert.True(PlayUntilLobby(() => { paid.UnionWith(Host.AllObjects.Where(o => o.name == "animCoin(Clone)")); step(); }, 65f), "level failed, earned " + VarManager.earnLevel);
            Host.Frame();
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<EndDayManager>());   // the win pop-up, in the Lobby
            Assert.True(paid.Count >= 2 && served >= 1 && sides >= 1, $"paid {paid.Count}, dishes {served}, drinks/sides {sides}");
            // Unity's overloaded == treats a destroyed object as null, so this passes once the
            // thrown item is destroyed.
            Assert.True(burnt == null, "the burnt item was not thrown away");
            AssertNoErrors();
        }

        // the burning item is tapped once burnt: it goes to the garbage and frees its place
        protected bool ThrowBurnt(bool isBurnt, Transform item, Func<bool> freed)
        {
            // Only the first burnt item is handled. Returning true makes the step skip every other
            // action that frame.
            if (burnt != null || !isBurnt) return false;
            burnt = item;
            Host.Click(item.gameObject);
            // freed is checked right after the click, so the place must empty within the click
            // itself.
            Assert.True(freed());
            return true;
        }

        /// <summary>
        /// Counts exact matches, e.g. {"full","empty","full"} with "full" gives 2.
        /// </summary>
        protected static int Count(string[] a, string s) => a.Count(x => x == s);
    }

    public class DonutsLevelTests : StationLevelTest
    {
        public DonutsLevelTests() : base(1, 21, 30)
        {
            VarManager.levelFarfuriiD = new[] { 1, 1, 0, 0 }; VarManager.levelFriteuzaD = new[] { 1, 1, 1, 0 }; VarManager.levelFrappe = new[] { 1, 1, 0 };
            VarManager.levelTimpGatitD = VarManager.levelTimpGatitRedD = new[] { 1, 1, 1, 1 }; VarManager.levelAparatFrappe = 1;
            StartScene("SceneDonuts");
        }

        protected override void BuildStation()
        {
            // The dough doubles as a ClickObjStatie box, so Statie.Tap("gogoasa") can take from
            // it.
            Transform dough = Ing("gogoasa", typeof(ClickObjDonuts), typeof(CookDonuts), typeof(ClickObjStatie));
            dough.GetComponent<CookDonuts>().timerCook = Timer("timerCook", typeof(TimerCook));
            Transform frappe = Ing("frappeGata", typeof(ServeFrappe)), timer = Timer("timerFrappe", typeof(TimerFrappe));
            frappe.GetComponent<ServeFrappe>().checkIcon = check;
            // The frappe timer's second child gets the finished frappe to produce.
            timer.GetChild(1).GetComponent<TimerFrappe>().objGata = frappe;
            cm.retete = new[] { Icon("gogoasaCrema", "gogoasa", "crema alba"), Icon("frappe") };
            DonutsFoodControl d = Make("DonutsFoodControl").AddComponent<DonutsFoodControl>();
            d.ingrediente = new[] { dough, Ing("crema alba", typeof(ClickObjDonuts)) };
            d.friteuze = Statie.Objs("friteuza", 4); d.farfurii = Statie.Objs("farfurie", 4); d.locFrappe = Statie.Objs("locFrappe", 3);
            d.aparatFrappe = Kids(Make("aparatFrappe", typeof(Animator), typeof(ClickObjStatie)), "pahar");
            d.timerFrappe = timer;
            // Ingredient boxes found by name when Statie.Tap is called.
            Make("gogoasa", typeof(ClickObjStatie)); Make("crema alba", typeof(ClickObjStatie));
        }

        [Fact]
        public void DonutsLevelPlayedToTheWinPopUp_BurntDonutThrownAway()
        {
            Host.Frame();
            Statie.Tap("gogoasa");                              // left in fryer 0: fried at 8 s, burnt at 14 s
            Play(() =>
            {
                // Actions, in priority order: move a fried donut to an empty plate, cream a plate
                // lacking it, fry more dough, fill the frappe machine, serve. Orders are capped at
                // 2 of each because only plates and frappe places 0 and 1 are used.
                if (ThrowBurnt(DonutsPlayVar.stareDonuts[0] == "ars", DonutsPlayVar.elemFriteuza[0], () => DonutsPlayVar.stareFriteuza[0] == "empty")) return;
                var cere = Statie.Comanda();
                int g = Math.Min(2, cere.Count(n => n == "gogoasaCrema")), f = Math.Min(2, cere.Count(n => n == "frappe"));
                var plates = Enumerable.Range(0, 2).Where(p => DonutsPlayVar.stareFarfurie[p] == "full").ToList();
                var gata = plates.Where(p => Statie.Has(DonutsPlayVar.objAllFarfurie[p], "crema alba")).ToList();
                // While burnt is null, the search starts at fryer 1, because fryer 0 holds the
                // donut left to burn. Range(1,3) checks fryers 1 to 3, and Range(0,3) fryers 0 to
                // 2.
                int bun = Enumerable.Range(burnt == null ? 1 : 0, 3).FirstOrDefault(i => DonutsPlayVar.stareDonuts[i] == "bun", -1);
                if (bun != -1 && DonutsPlayVar.stareFarfurie.Contains("empty")) Host.Click(DonutsPlayVar.elemFriteuza[bun].gameObject);
                else if (plates.Count > gata.Count) Statie.Tap("crema alba");
                else if (Count(DonutsPlayVar.stareFriteuza, "full") - (burnt == null ? 1 : 0) + plates.Count < g) Statie.Tap("gogoasa");
                else if (Count(DonutsPlayVar.stareFrappe, "full") + (DonutsPlayVar.stareDozator == "full" ? 1 : 0) < f) Statie.Tap("aparatFrappe");
                else if (cere.Count > 0 && gata.Count >= g && Count(DonutsPlayVar.stareFrappe, "full") >= f)
                {
                    foreach (int p in gata.Take(g)) Host.Click(Host.Find("farfurie" + p));
                    foreach (int i in Enumerable.Range(0, 2).Where(i => DonutsPlayVar.stareFrappe[i] == "full").Take(f)) Host.Click(DonutsPlayVar.elemFrappe[i].gameObject);
                    served += g; sides += f;
                    // Half a second lets the served items leave before the next decision.
                    Host.Run(0.5f);
                }
            });
        }
    }

    public class HotDogLevelTests : StationLevelTest
    {
        int cuHotDog;                                   // customers served hot dogs

        public HotDogLevelTests() : base(4, 81, 40)
        {
            // Passes station 4, level 81 and goal 40.
            VarManager.levelTigaiHD = new[] { 1, 1 }; VarManager.levelFarfuriiHD = new[] { 1, 1, 1 }; VarManager.levelFriteuzaHD = new[] { 1, 0 };
            VarManager.levelCartofiHD = new[] { 1, 1, 0, 0 }; VarManager.levelAparatFrappeHD = new[] { 0, 0 }; VarManager.levelFrappeHD = new[] { 0, 0, 0 };
            VarManager.levelTimpGatitHD = VarManager.levelTimpGatitRedHD = new[] { 1, 1, 1, 1 };
            StartScene("SceneHotDog");
        }

        protected override void BuildStation() => Scena(cm, check);

        internal static void Scena(ClientiManager cm, Transform check)     // also the hot dog tutorial's scene
        {
            Transform sausage = Ing("hotdog", typeof(ClickObjHotDog), typeof(CookFoodHotDog), typeof(ClickObjStatie)), fries = Ing("cartofiHD", typeof(ClickObjHotDog), typeof(CookFoodHotDog));
            Transform gata = Ing("cartofiGataHD", typeof(ServeHotDogCook));
            gata.GetComponent<ServeHotDogCook>().checkIcon = check;
            sausage.GetComponent<CookFoodHotDog>().timerCook = Timer("timerCook", typeof(TimerCook));
            fries.GetComponent<CookFoodHotDog>().timerCartofi = Timer("timerCartofi", typeof(TimerCartofi));
            fries.GetComponent<CookFoodHotDog>().objGata = gata;
            cm.retete = new[] { Icon("hotdogKetchup", "chiflaHD", "hotdog", "ketchupHD"), Icon("cartofi"), Icon("frappe") };   // no frappe machine yet
            HotDogFoodControl h = Make("HotDogFoodControl").AddComponent<HotDogFoodControl>();
            h.ingrediente = new[] { sausage, fries, Ing("chiflaHD", typeof(ClickObjHotDog)), Ing("ketchupHD", typeof(ClickObjHotDog)) };
            h.tigai = Statie.Objs("tigaie", 2); h.friteuze = Statie.Objs("friteuza", 2); h.farfurii = Statie.Objs("farfurie", 3);
            // No frappe machines are given, so the step asserts that no customer ever orders a
            // frappe.
            h.farfuriiCartofi = Statie.Objs("farfurieCartofi", 4); h.locFrappe = Statie.Objs("locFrappe", 3); h.aparateFrappe = new Transform[0];
            foreach (string box in new[] { "hotdog", "cartofiHD", "chiflaHD", "ketchupHD" }) Make(box, typeof(ClickObjStatie));
            // The garbage is found by its "Gunoi" tag.
            Make("gunoi").tag = "Gunoi";
        }

        [Fact]
        public void HotDogLevelPlayedToTheWinPopUp_BurntSausageThrownAway()
        {
            Host.Frame();
            Statie.Tap("hotdog");                               // left on pan 0: cooked at 8 s, burnt at 14 s
            Play(() =>
            {
                Assert.DoesNotContain(ClientiManager.numeComenzi.SelectMany(l => l), n => n == "frappe");
                if (ThrowBurnt(HotDogPlayVar.stareFriptura[0] == "ars", HotDogPlayVar.elemTigaie[0], () => HotDogPlayVar.stareTigaie[0] == "empty")) return;
                var cere = Statie.Comanda();
                int h = Math.Min(2, cere.Count(n => n == "hotdogKetchup")), c = Math.Min(2, cere.Count(n => n == "cartofi"));
                var plates = Enumerable.Range(0, 3).Where(p => HotDogPlayVar.stareFarfurie[p] == "full").ToList();
                var cuCarnat = plates.Where(p => Statie.Has(HotDogPlayVar.objAllFarfurie[p], "hotdog")).ToList();
                var gata = cuCarnat.Where(p => Statie.Has(HotDogPlayVar.objAllFarfurie[p], "ketchupHD")).ToList();
                int pan = burnt is null ? 1 : 0;              // "is": pan 0 is free again once its burnt sausage is destroyed
                var cart = Enumerable.Range(0, 2).Where(i => HotDogPlayVar.stareCartofi[i] == "cartofi").ToList();   // served once their Start set elemCartofi
                // Pan 1 gives Range(1,1), pan 1 alone; pan 0 gives pans 0 and 1.
                int bun = Enumerable.Range(pan, 2 - pan).FirstOrDefault(i => HotDogPlayVar.stareFriptura[i] == "bun", -1);
                // Actions, in priority order: sausage onto a plate that lacks one, ketchup, a bun
                // for each hot dog, more sausages, fries, serve.
                if (bun != -1 && plates.Count > cuCarnat.Count) Host.Click(HotDogPlayVar.elemTigaie[bun].gameObject);
                else if (cuCarnat.Count > gata.Count) Statie.Tap("ketchupHD");
                else if (plates.Count < h) Statie.Tap("chiflaHD");
                else if (Count(HotDogPlayVar.stareTigaie, "full") - pan + cuCarnat.Count < h) Statie.Tap("hotdog");
                else if (cart.Count + (HotDogPlayVar.stareFriteuza[0] == "empty" ? 0 : 1) < c) Statie.Tap("cartofiHD");
                else if (cere.Count > 0 && gata.Count >= h && cart.Count >= c && cart.All(i => HotDogPlayVar.elemCartofi[i] != null))
                {
                    foreach (int p in gata.Take(h)) Host.Click(Host.Find("farfurie" + p));
                    foreach (int i in cart.Take(c)) Host.Click(HotDogPlayVar.elemCartofi[i].gameObject);
                    // Only plates whose state became "tween" count as served. cuHotDog counts
                    // serving rounds with at least one.
                    int n = gata.Take(h).Count(p => HotDogPlayVar.stareFarfurie[p] == "tween");   // the plates that found their customer
                    served += n; sides += c; cuHotDog += n > 0 ? 1 : 0;
                    Host.Run(0.5f);
                }
            });
            Assert.True(cuHotDog >= 2, $"{cuHotDog} customers served a hot dog");
        }

        [Fact]
        public void HotDogFriesTappedAgainOnTheirWay_ServeOneOrder()
        {
            // Keeps only the fries recipe, so every order asks for fries.
            cm.retete = new[] { cm.retete[1] };                 // every customer orders fries
            Host.Frame();
            Statie.Tap("cartofiHD");
            // Sums the fries asked for by the occupied slots 0 to 2.
            Func<int> fries = () => Enumerable.Range(0, 3).Where(s => ClientiManager.stareSlot[s] == "full").Sum(s => Count(ClientiManager.numeComenzi[s].ToArray(), "cartofi"));
            // Waits for fries in place 0 to be ready and for at least two fries to be on order.
            Assert.True(Host.RunUntil(() => HotDogPlayVar.elemCartofi[0] != null && fries() >= 2, 30f));
            int left = fries();
            Host.Click(HotDogPlayVar.elemCartofi[0].gameObject);
            Host.Frame();
            Host.Click(HotDogPlayVar.elemCartofi[0].gameObject);  // tapped again on its way to the first order
            // The second tap on fries already in flight must not serve another order: the count
            // drops by exactly one.
            Assert.Equal(left - 1, fries());
            AssertNoErrors();
        }
    }

    public class PizzaLevelTests : StationLevelTest
    {
        /// <summary>
        /// Game time of the last pizza tap; -1 lets the first tap through.
        /// </summary>
        float pizzaTapped = -1;

        /// <summary>
        /// Passes station 5, level 101 and goal 50.
        /// </summary>
        public PizzaLevelTests() : base(5, 101, 50)
        {
            VarManager.levelStandP = new[] { 1, 0 }; VarManager.levelCuptorP = new[] { 1, 1, 0 }; VarManager.levelFarfuriiPizzaP = new[] { 1, 1, 0 };
            VarManager.levelTigaiP = new[] { 1, 0 }; VarManager.levelFarfuriiP = new[] { 1, 0, 0 }; VarManager.levelPahareP = new[] { 1, 1, 0 };
            VarManager.levelDozatorP = 1; VarManager.levelTimpGatitP = VarManager.levelTimpGatitRedP = new[] { 1, 1, 1, 1, 1 };
            StartScene("ScenePizza");
        }

        protected override void BuildStation() => Scena(cm, check);

        internal static PizzaFoodControl Scena(ClientiManager cm, Transform check)   // also the pizza tutorial's scene
        {
            Transform timerCook = Timer("timerCook", typeof(TimerCook));
            Transform pizza = Ing("pizza", typeof(BoxCollider2D), typeof(ClickObjPizza), typeof(CookFoodPizza)), peste = Ing("pesteCrud", typeof(ClickObjPizza), typeof(CookFoodPizza), typeof(ClickObjStatie));
            // The oven timer is set only on the pizza; the pan timer below is shared by the pizza
            // and the fish.
            pizza.GetComponent<CookFoodPizza>().timerCartofi = Timer("timerCuptor", typeof(TimerCookCuptor));
            pizza.GetComponent<CookFoodPizza>().timerCook = peste.GetComponent<CookFoodPizza>().timerCook = timerCook;
            Transform suc = Ing("sucGata", typeof(ServeJuice)), timer = Timer("timerSuc", typeof(TimerFrappe));
            suc.GetComponent<ServeJuice>().checkIcon = check;
            // The juice timer's second child gets the finished juice to produce.
            timer.GetChild(1).GetComponent<TimerFrappe>().objGataSuc = suc;
            cm.retete = new[] { Icon("pizza", "pizza"), Icon("suc") };
            PizzaFoodControl c = Make("PizzaFoodControl").AddComponent<PizzaFoodControl>();
            c.pizza = pizza; c.ingrediente = new[] { peste };
            c.standuri = Statie.Objs("stand", 2); c.cuptoare = Statie.Objs("cuptor", 3); c.tigai = Statie.Objs("tigaie", 2);
            c.farfurii = Statie.Objs("farfurie", 3); c.farfuriiPizza = Statie.Objs("farfuriePizza", 3); c.pahare = Statie.Objs("pahar", 3);
            c.gunoi = Make("gunoi").transform; c.timerFrappe = timer;
            // The dispenser's children d0 to d3 and jet are found by name under dozatorSuc.
            c.dozatorSuc = Kids(Make("dozatorSuc", typeof(ClickObjStatie)), "d0", "d1", "d2", "d3", "jet");
            Make("pesteCrud", typeof(ClickObjStatie));
            return c;
        }

        [Fact]
        public void PizzaLevelPlayedToTheWinPopUp_BurntFishThrownAway()
        {
            Host.Frame();
            Statie.Tap("pesteCrud");                            // left on pan 0: cooked at 8 s, burnt at 14 s
            Play(() =>
            {
                if (ThrowBurnt(PizzaPlayVar.stareFriptura[0] == "ars", PizzaPlayVar.elemTigaie[0], () => PizzaPlayVar.stareTigaie[0] == "empty")) return;
                var cere = Statie.Comanda();
                int p = Math.Min(2, cere.Count(n => n == "pizza")), s = Math.Min(2, cere.Count(n => n == "suc"));
                var plates = Enumerable.Range(0, 2).Where(i => PizzaPlayVar.stareFarfuriePizza[i] == "full").ToList();
                // bun is the first oven with a done pizza, or -1. inOven counts the ovens in any
                // state other than empty or block.
                int bun = Array.IndexOf(PizzaPlayVar.stareCuptor, "bun"), inOven = PizzaPlayVar.stareCuptor.Count(x => x != "empty" && x != "block");
                // Actions, in priority order: a done pizza onto an empty pizza plate, a new pizza
                // into an empty oven, juice from the dispenser, serve.
                if (bun != -1 && PizzaPlayVar.stareFarfuriePizza.Contains("empty")) Host.Click(PizzaPlayVar.listCuptor[bun].gameObject);
                else if (inOven + plates.Count < p && PizzaPlayVar.starePizza[0] == "full" && Time.time - pizzaTapped > 0.6f && PizzaPlayVar.stareCuptor.Contains("empty"))
                {
                    pizzaTapped = Time.time;                    // one tap: into an oven half a second later (two: the garbage)
                    Host.Click(PizzaPlayVar.elemPizza[0].gameObject);
                }
                else if (Count(PizzaPlayVar.starePahare, "full") + (PizzaPlayVar.dozator == "full" ? 1 : 0) < s) Statie.Tap("dozatorSuc");
                else if (cere.Count > 0 && plates.Count >= p && Count(PizzaPlayVar.starePahare, "full") >= s)
                {
                    // Plates 0 and 1 are served first, then up to s full glasses.
                    foreach (int i in plates.Take(p)) Host.Click(Host.Find("farfuriePizza" + i));
                    foreach (int i in Enumerable.Range(0, 2).Where(i => PizzaPlayVar.starePahare[i] == "full").Take(s)) Host.Click(PizzaPlayVar.elemPahar[i].gameObject);
                    served += p; sides += s;
                    Host.Run(0.5f);
                }
            });
        }
    }
}
