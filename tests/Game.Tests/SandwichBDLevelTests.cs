/*
 * Plays the first level at the sandwich station and at the burger-donuts station to the win pop-up
 * with a scripted player. Statie holds the shared helpers: numbered station objects, a check for
 * an ingredient clone on a plate, the first waiting customer's order, and a tap by object name.
 * Each test class sets its unlock arrays, starts its scene and builds the station through Scena.
 * The test lets one item burn, and on each PlayUntilLobby step throws it away once or takes one
 * action by a fixed priority. It then checks the earnings, the served customers and that the burnt
 * item was destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    static class Statie
    {
        // n station objects tapped through ClickObjStatie (plates, glasses, pans, fryers), named n0, n1...
        public static Transform[] Objs(string n, int k) => Enumerable.Range(0, k).Select(i => new GameObject(n + i, typeof(SpriteRenderer), typeof(ClickObjStatie)).transform).ToArray();

        /// <summary>
        /// Matches clone names such as mozzarella(Clone); the null check skips entries whose
        /// objects are gone.
        /// </summary>
        public static bool Has(List<Transform> farfurie, string nume) => farfurie.Any(t => t != null && t.name == nume + "(Clone)");

        // the first waiting customer's order (its dishes), empty if none waits
        public static List<string> Comanda()
        {
            // ordineAparitie lists slots in arrival order; the first one marked full is taken, or
            // -1 when none is.
            int slot = ClientiManager.ordineAparitie.FirstOrDefault(x => ClientiManager.stareSlot[x] == "full", -1);
            // Only the first elementeCerute[slot] names count, e.g. a value of 2 takes the first
            // two dishes of that slot's list.
            return slot < 0 ? new List<string>() : ClientiManager.numeComenzi[slot].Take(ClientiManager.elementeCerute[slot]).ToList();
        }

        public static void Tap(string box) => Host.Click(Host.Find(box));
    }

    // Job 4 at the sandwich station (SceneSandwich): croissants baked in the ovens, filled, served with juice; a burnt egg thrown away.
    public class SandwichLevelTests : LevelTest
    {
        public SandwichLevelTests() : base(2, 41)            // the station's first level: goal 100, 7 customers, 100 s, 16 coins + 3 tips each
        {
            // Plates, ovens and glasses are unlocked, while the second pan stays at 0.
            VarManager.levelFarfuriiS = new[] { 1, 1, 1, 1 }; VarManager.levelCuptor = new[] { 1, 1, 1 };
            VarManager.levelTigaiS = new[] { 1, 0 }; VarManager.levelPahareS = new[] { 1, 1 };
            VarManager.valueIngredientS = new[] { 1, 0, 0, 0, 0, 1 };     // mozzarella and eggs unlocked, no toast yet
            StartScene("SceneSandwich");
        }

        protected override void BuildStation() => Scena(cm);

        internal static void Scena(ClientiManager cm)      // also the sandwich tutorial's scene
        {
            // Each ingredient prefab gets a SpriteRenderer and ClickObjSandwich plus whatever
            // extra types are passed.
            Func<string, Type[], Transform> ing = (n, t) => Prefab(n, new[] { typeof(SpriteRenderer), typeof(ClickObjSandwich) }.Concat(t).ToArray()).transform;
            Type[] gatit = { typeof(CookFoodSandwich), typeof(ClickObjStatie) };
            // The raw croissant, egg and bread cook, so they also get the cooking and station
            // scripts; the finished croissant does not.
            Transform croissant = ing("croissantCrud", gatit), ou = ing("ouCrud", gatit), gata = ing("croissantGata", new Type[0]), paine = ing("paineCruda", gatit);
            Kids(gata.gameObject, "top"); Kids(paine.gameObject, "felie");
            paine.GetComponent<CookFoodSandwich>().timerCartofi = Timer("timerToaster", typeof(TimerCartofi));
            croissant.GetComponent<CookFoodSandwich>().timerCook = Timer("timerCuptor", typeof(TimerCookCuptor));
            ou.GetComponent<CookFoodSandwich>().timerCook = Timer("timerCook", typeof(TimerCook));
            // Three recipes: croissant from the finished croissant and mozzarella, micDejun from
            // egg and bread, and suc on its own.
            cm.retete = new[] { Icon("croissant", "croissantGata", "mozzarella"), Icon("micDejun", "ouCrud", "paineCruda"), Icon("suc") };
            cm.ingrediente = new[] { croissant, ou, gata, ing("mozzarella", new Type[0]), paine };
            cm.animDozator = Timer("timerDozator", typeof(TimerDozator));
            cm.cuptoare = Enumerable.Range(0, 3).Select(i => Kids(Make("cuptor" + i, typeof(SpriteRenderer)), "usa")).ToArray();
            cm.tigai = Statie.Objs("tigaie", 2); cm.farfurii = Statie.Objs("farfurie", 4); cm.pahare = Statie.Objs("pahar", 2);
            cm.toaster = Make("toaster").transform;
            // A separate box of that name, which Statie.Tap clicks to start a croissant.
            Make("croissantCrud", typeof(ClickObjStatie));
            cm.cutiiIngrediente = new[] { "mozzarella", "sunca", "rosii", "paineCruda", "salata", "ouCrud" }.Select(n => Make(n, typeof(ClickObjStatie)).transform).ToArray();
        }

        [Fact]
        public void SandwichLevelPlayedToTheWinPopUp_BurntEggThrownAway()
        {
            Host.Frame();
            Statie.Tap("ouCrud");                               // an egg left on the pan: fried at 8 s, burnt at 14 s
            Transform ouArs = null;
            int cuCroissant = 0, cuSuc = 0;
            var seen = new HashSet<GameObject>();
            bool won = PlayUntilLobby(() =>
            {
                Assert.DoesNotContain(ClientiManager.numeComenzi.SelectMany(l => l), n => n == "micDejun");   // no toast yet
                // Coin and combo objects are gathered into a set on every step, so each one counts
                // once however many steps it lasts.
                seen.UnionWith(Host.AllObjects.Where(o => o.name.StartsWith("animCoin") || o.name.StartsWith("combo")));
                // Once the egg on pan 0 burns, it is clicked and remembered, and that step takes
                // no other action.
                if (ouArs is null && SandwichPlayVar.stareFriptura[0] == "ars") { ouArs = SandwichPlayVar.elemTigaie[0]; Host.Click(ouArs); return; }
                var cere = Statie.Comanda();
                // Capped at three croissants and two juices, e.g. an order of croissant,
                // croissant, suc gives cr 2 and suc 1.
                int cr = Math.Min(3, cere.Count(n => n == "croissant")), suc = Math.Min(2, cere.Count(n => n == "suc"));
                var plates = Enumerable.Range(0, 4).Where(p => SandwichPlayVar.stareFarfurie[p] == "full").ToList();
                var gata = plates.Where(p => Statie.Has(SandwichPlayVar.objAllFarfurie[p], "mozzarella")).ToList();
                int bun = Array.IndexOf(SandwichPlayVar.stareCuptor, "bun");
                // Priority: move a baked croissant when a plate is empty, top plates missing
                // mozzarella, start croissants until ovens in use plus plates cover the order,
                // fill glasses, and serve only when ready plates and full glasses cover it.
                if (bun != -1 && SandwichPlayVar.stareFarfurie.Contains("empty")) Host.Click(SandwichPlayVar.elemCuptor[bun]);
                else if (plates.Count > gata.Count) Statie.Tap("mozzarella");
                else if (SandwichPlayVar.stareCuptor.Count(s => s != "empty") + plates.Count < cr) Statie.Tap("croissantCrud");
                else if (SandwichPlayVar.starePahare.Count(s => s != "empty") < suc) Statie.Tap("pahar" + Array.IndexOf(SandwichPlayVar.starePahare, "empty"));
                else if (cere.Count > 0 && gata.Count >= cr && SandwichPlayVar.starePahare.Count(s => s == "full") >= suc)
                {
                    foreach (int p in gata.Take(cr)) Host.Click(Host.Find("farfurie" + p));
                    for (int i = 0, n = 0; i < 2 && n < suc; i++)
                        if (SandwichPlayVar.starePahare[i] == "full") { Host.Click(Host.Find("pahar" + i)); n++; }
                    // Counts customers who got at least one croissant or at least one juice, not
                    // the items themselves.
                    cuCroissant += Math.Sign(cr); cuSuc += Math.Sign(suc);
                    Host.Run(0.5f);
                }
            });
            Assert.True(won, "earned " + VarManager.earnLevel);
            int paid = seen.Count(o => o.name.StartsWith("animCoin")), combo2 = seen.Count(o => o.name == "combo2(Clone)"), combo3 = seen.Count(o => o.name == "combo3(Clone)");
            Assert.True(cuCroissant >= 2 && cuSuc >= 2, "customers served croissants " + cuCroissant + ", juice " + cuSuc);
            // Each coin animation is worth 16 + 3 + 1 = 20, plus the combo bonuses, e.g. 6 paid
            // and one combo2 make 120 + valCombo2[2].
            Assert.Equal(paid * (16 + 3 + 1) + combo2 * Item.valCombo2[2] + combo3 * Item.valCombo3[2], VarManager.earnLevel);
            Host.Frame();
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<EndDayManager>());
            // "is not null" checks the field was set, and Unity's == null also reports destroyed
            // objects, so together they show the egg was destroyed.
            Assert.True(ouArs is not null && ouArs == null, "the burnt egg went to the garbage");   // tapped, then destroyed
            AssertNoErrors();
        }
    }

    // Job 4 at the burger-donuts station (SceneBurgerDonuts): burgers and frosted donuts served; a burnt donut thrown away.
    public class BurgerDonutsLevelTests : LevelTest
    {
        public BurgerDonutsLevelTests() : base(3, 61)        // the station's first level: goal 120, 8 customers, 100 s, 18 coins + 3 tips each
        {
            // Pans, both kinds of plates and all four fryers are unlocked, while both glasses stay
            // at 0.
            VarManager.levelTigaiBD = new[] { 1, 1 }; VarManager.levelFarfuriiB = new[] { 1, 1, 1 }; VarManager.levelFarfuriiBD = new[] { 1, 1, 1 };
            VarManager.levelFriteuzaBD = new[] { 1, 1, 1, 1 }; VarManager.levelPahareBD = new[] { 0, 0 };
            // Only ingredient flags 2 and 3 are set, which is why the loop asserts that cheese
            // burgers and juice never appear in orders.
            VarManager.valueIngredientBD = new int[13]; VarManager.valueIngredientBD[2] = VarManager.valueIngredientBD[3] = 1;   // donuts, pink cream
            StartScene("SceneBurgerDonuts");
        }

        protected override void BuildStation() => Scena(cm);

        internal static void Scena(ClientiManager cm)      // also the burger-donuts tutorial's scene
        {
            Func<string, Type[], Transform> ing = (n, t) => Prefab(n, new[] { typeof(SpriteRenderer), typeof(ClickObjBurgerDonuts) }.Concat(t).ToArray()).transform;
            Type[] gatit = { typeof(CookBurgerDonuts), typeof(ClickObjStatie) };
            Transform carne = ing("carneBD", gatit), gogoasa = ing("gogoasaBD", gatit);
            Kids(carne.gameObject, "c0", "c1");
            foreach (CookBurgerDonuts c in new[] { carne, gogoasa }.Select(t => t.GetComponent<CookBurgerDonuts>()))
            {
                // Both cooking items get both the burger timer and the donut timer.
                c.timerCookB = Timer("timerCook", typeof(TimerCook)); c.timerCookD = Timer("timerCookDonuts", typeof(TimerCookDonuts));
            }
            // Four recipes: burger, cheese burger, pink donut and suc, each listing the ingredient
            // names it needs.
            cm.retete = new[] { Icon("burger", "chiflaJosBD", "carneBD", "chiflaSusBD"), Icon("burgerCascaval", "chiflaJosBD", "carneBD", "cascavalBD", "chiflaSusBD"), Icon("gogoasaRoz", "gogoasaBD", "crema_rozBD"), Icon("suc") };
            cm.ingrediente = new[] { carne, gogoasa, ing("chiflaJosBD", new Type[0]), ing("chiflaSusBD", new Type[0]), ing("cascavalBD", new Type[0]), ing("crema_rozBD", new Type[0]) };
            cm.tigai = Statie.Objs("tigaie", 2); cm.farfurii = Statie.Objs("farfurie", 3); cm.farfuriiDonuts = Statie.Objs("farfurieD", 3);
            cm.friteuze = Statie.Objs("friteuza", 4); cm.pahare = Statie.Objs("pahar", 2); cm.animDozator = Timer("timerDozator", typeof(TimerDozator));
            foreach (string box in new[] { "chiflaJosBD", "carneBD" }) Make(box, typeof(ClickObjStatie));
            cm.cutiiIngrediente = new[] { "dozatorBD", "cascavalBD", "gogoasaBD", "crema_rozBD" }.Select(n => Make(n, typeof(ClickObjStatie)).transform).ToArray();
        }

        [Fact]
        public void BurgerDonutsLevelPlayedToTheWinPopUp_BurntDonutThrownAway()
        {
            Host.Frame();
            Statie.Tap("gogoasaBD");                            // a donut left in fryer 0: fried at 8 s, burnt at 14 s
            Transform arsa = null;
            int cuBurger = 0, cuGogoasa = 0;
            var seen = new HashSet<GameObject>();
            bool won = PlayUntilLobby(() =>
            {
                Assert.DoesNotContain(ClientiManager.numeComenzi.SelectMany(l => l), n => n == "burgerCascaval" || n == "suc");   // locked
                seen.UnionWith(Host.AllObjects.Where(o => o.name.StartsWith("animCoin")));
                if (arsa is null && BurgerDonutsPlayVar.stareDonuts[0] == "ars") { arsa = BurgerDonutsPlayVar.elemFriteuza[0]; Host.Click(arsa); return; }
                var cere = Statie.Comanda();
                // Up to three burgers and three donuts are handled per order.
                int burgeri = Math.Min(3, cere.Count(n => n == "burger")), gogosi = Math.Min(3, cere.Count(n => n == "gogoasaRoz"));
                var platesB = Enumerable.Range(0, 3).Where(p => BurgerDonutsPlayVar.stareFarfurie[p] == "full").ToList();
                var platesD = Enumerable.Range(0, 3).Where(p => BurgerDonutsPlayVar.stareFarfurieDonuts[p] == "full").ToList();
                var gataB = platesB.Where(p => Statie.Has(BurgerDonutsPlayVar.objAllFarfurie[p], "carneBD")).ToList();
                var gataD = platesD.Where(p => Statie.Has(BurgerDonutsPlayVar.objAllFarfurieDonuts[p], "crema_rozBD")).ToList();
                // Until the burnt donut is found, only fryers 1 to 3 are used, leaving fryer 0 to
                // burn; after that, all four are used.
                var friteuze = Enumerable.Range(arsa is null ? 1 : 0, arsa is null ? 3 : 4).ToList();     // fryer 0 kept for the burnt donut
                int bun = friteuze.FirstOrDefault(i => BurgerDonutsPlayVar.stareDonuts[i] == "bun", -1);
                // Priority: move cooked meat when a bun plate lacks it, move a fried donut to an
                // empty donut plate, cream bare donuts, lay buns, start meat, start donuts, and
                // serve only when ready plates cover both counts.
                if (Array.IndexOf(BurgerDonutsPlayVar.stareFriptura, "bun") is int t && t != -1 && platesB.Count > gataB.Count) Host.Click(BurgerDonutsPlayVar.elemTigaie[t]);
                else if (bun != -1 && BurgerDonutsPlayVar.stareFarfurieDonuts.Contains("empty")) Host.Click(BurgerDonutsPlayVar.elemFriteuza[bun]);
                else if (platesD.Count > gataD.Count) Statie.Tap("crema_rozBD");
                else if (platesB.Count < burgeri) Statie.Tap("chiflaJosBD");
                else if (BurgerDonutsPlayVar.stareTigaie.Count(s => s == "full") + gataB.Count < burgeri) Statie.Tap("carneBD");
                else if (friteuze.Count(i => BurgerDonutsPlayVar.stareFriteuza[i] == "full") + platesD.Count < gogosi) Statie.Tap("gogoasaBD");
                else if (cere.Count > 0 && gataB.Count >= burgeri && gataD.Count >= gogosi)
                {
                    foreach (int p in gataB.Take(burgeri)) Host.Click(Host.Find("farfurie" + p));
                    foreach (int p in gataD.Take(gogosi)) Host.Click(Host.Find("farfurieD" + p));
                    // Counts customers who got burgers or donuts, not the items, then waits half a
                    // second.
                    cuBurger += Math.Sign(burgeri); cuGogoasa += Math.Sign(gogosi);
                    Host.Run(0.5f);
                }
            });
            Assert.True(won, "earned " + VarManager.earnLevel);
            Assert.True(cuBurger >= 2 && cuGogoasa >= 2, "customers served burgers " + cuBurger + ", donuts " + cuGogoasa);
            // At least six distinct coin animations must have appeared.
            Assert.True(seen.Count >= 6, "paid " + seen.Count);
            Host.Frame();
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<EndDayManager>());
            Assert.True(arsa is not null && arsa == null, "the burnt donut went to the garbage");
            AssertNoErrors();
        }
    }
}
