/*
 * Plays the first level of each of four later stations as a tutorial, tapping whatever the arrow
 * points at until that station's tutorial flag clears. Start picks the station and level, fills
 * every equipment level and ingredient value with ones, sets only the matching tutorial flag and
 * starts the scene. The BuildStation override reuses each station's level-test scene, then adds
 * the tutorial's extra ingredients, recipes and boxes and the tutorial prefabs. The theory
 * collects each distinct pop-up text, checks how many appeared, and checks that
 * SaveLoadManager.Load restores the cleared flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Job 19 at the sandwich, burger-donuts, hot dog and pizza stations: the station's first level with its tutorial flag, the
    // equipment LoadLevel forces for it, the station's scene fragment with the tutorial's extra boxes and the tutorial prefabs.
    public class StationTutorialTests : TutorialTest
    {
        /// <summary>
        /// The 2 and 41 only reach the base constructor; each theory case writes its own station
        /// and level through Start before its scene starts.
        /// </summary>
        public StationTutorialTests() : base(2, 41) { }

        /// <summary>
        /// Ones(4) gives {1, 1, 1, 1}, so every slot of an equipment array starts at level 1.
        /// </summary>
        static int[] Ones(int n) => Enumerable.Repeat(1, n).ToArray();

        /// <summary>
        /// Station 2 reads the sandwich flag, 3 BD and 4 HD; any other value, 5 included, falls
        /// through to the pizza flag.
        /// </summary>
        static bool Flag(int statie) => statie == 2 ? VarManager.bolTutorialSandwich : statie == 3 ? VarManager.bolTutorialBD : statie == 4 ? VarManager.bolTutorialHD : VarManager.bolTutorialPizza;

        void Start(int statie, int level)
        {
            // Station and level are set before BalanceGameBehaviour.Start runs, and the waiter
            // wait and flags are written after it, so those later values replace anything that
            // call set.
            VarManager.statieCurenta = statie; VarManager.level = level;
            BalanceGameBehaviour.Start();
            VarManager.waitWaiterLevel = 40;
            // Exactly one of the four flags ends up true: the one for statie, e.g. only
            // bolTutorialPizza for 5.
            VarManager.bolTutorialSandwich = statie == 2; VarManager.bolTutorialBD = statie == 3; VarManager.bolTutorialHD = statie == 4; VarManager.bolTutorialPizza = statie == 5;
            // A chained assignment shares one array: levelPahareS and levelTigaiS are the same
            // instance, so writing a slot through one name changes the other.
            VarManager.levelToaster = 1; VarManager.levelFarfuriiS = Ones(4); VarManager.levelCuptor = Ones(3); VarManager.levelPahareS = VarManager.levelTigaiS = Ones(2);
            VarManager.levelFarfuriiBD = VarManager.levelFarfuriiB = Ones(3); VarManager.levelPahareBD = VarManager.levelTigaiBD = Ones(2); VarManager.levelFriteuzaBD = Ones(4);
            VarManager.levelFarfuriiHD = VarManager.levelFrappeHD = Ones(3); VarManager.levelTigaiHD = VarManager.levelAparatFrappeHD = VarManager.levelFriteuzaHD = Ones(2);
            VarManager.levelCartofiHD = Ones(4); VarManager.levelTimpGatitHD = VarManager.levelTimpGatitRedHD = Ones(4);
            VarManager.valueIngredientS = Ones(6); VarManager.valueIngredientBD = Ones(13);
            VarManager.levelFarfuriiPizzaP = VarManager.levelFarfuriiP = VarManager.levelPahareP = VarManager.levelCuptorP = Ones(3); VarManager.levelTigaiP = VarManager.levelStandP = Ones(2);
            VarManager.levelDozatorP = 1; VarManager.levelTimpGatitP = VarManager.levelTimpGatitRedP = Ones(5);
            // statie 2 to 5 becomes index 0 to 3 into the scene names, e.g. 4 gives "SceneHotDog";
            // any other statie throws IndexOutOfRangeException.
            StartScene(new[] { "SceneSandwich", "SceneBurgerDonuts", "SceneHotDog", "ScenePizza" }[statie - 2]);
        }

        protected override void BuildStation()
        {
            // ing turns a name and a click script into a prefab with a SpriteRenderer and returns
            // its transform.
            Func<string, Type, Transform> ing = (n, t) => Prefab(n, typeof(SpriteRenderer), t).transform;
            switch (VarManager.statieCurenta)
            {
                case 2:
                    // Sandwich needs nothing beyond the level test's own scene.
                    SandwichLevelTests.Scena(cm);
                    break;
                case 3:
                    BurgerDonutsLevelTests.Scena(cm);
                    // The two tutorial ingredients are appended, not substituted, so the level
                    // scene's ingredient order stays the same.
                    cm.ingrediente = cm.ingrediente.Concat(new[] { "crema_neagraBD", "dec_cocosBD" }.Select(n => ing(n, typeof(ClickObjBurgerDonuts)))).ToArray();
                    cm.retete = cm.retete.Concat(new[] { Icon("gogoasaRozCocos", "gogoasaBD", "crema_rozBD", "dec_cocosBD"), Icon("gogoasaCioco", "gogoasaBD", "crema_neagraBD", "dec_cocosBD") }).ToArray();
                    // One box per new ingredient; the loop at the end gives each box its own spot.
                    foreach (string box in new[] { "crema_neagraBD", "dec_cocosBD" }) Make(box, typeof(ClickObjStatie));
                    break;
                case 4:
                    HotDogLevelTests.Scena(cm, check);
                    // The hot dog ingredient list lives on the scene's HotDogFoodControl, not on
                    // cm, so the new onion prefab is appended there.
                    HotDogFoodControl h = UnityEngine.Object.FindObjectOfType<HotDogFoodControl>();
                    h.ingrediente = h.ingrediente.Append(ing("ceapaHD", typeof(ClickObjHotDog))).ToArray();
                    Make("ceapaHD", typeof(ClickObjStatie));
                    cm.retete = cm.retete.Append(Icon("hotdogCeapa", "chiflaHD", "hotdog", "ceapaHD", "ketchupHD")).ToArray();
                    // The finished frappe is wired as the objGata of the TimerFrappe on the
                    // timer's second child, so a full timer has an object to show.
                    Transform frappe = ing("frappeGata", typeof(ServeFrappe));
                    frappe.GetComponent<ServeFrappe>().checkIcon = check;
                    h.timerFrappe = Timer("timerFrappe", typeof(TimerFrappe));
                    h.timerFrappe.GetChild(1).GetComponent<TimerFrappe>().objGata = frappe;
                    // The first ToArray makes both machines before any "pahar" child is added;
                    // each machine gets one child with a SpriteRenderer and an Animator.
                    h.aparateFrappe = Enumerable.Range(0, 2).Select(i => Make("aparatFrappe" + i, typeof(Animator), typeof(ClickObjStatie))).ToArray()
                        .Select(a => { Child(a, "pahar", typeof(SpriteRenderer), typeof(Animator)); return a.transform; }).ToArray();
                    break;
                case 5:
                    string[] toppings = { "sosAlb", "salam", "ciuperci", "sosRosu", "cascaval", "chiftele" };
                    PizzaFoodControl p = PizzaLevelTests.Scena(cm, check);
                    // These six toppings are bare SpriteRenderer prefabs, appended after the level
                    // scene's pizza ingredients.
                    p.ingrediente = p.ingrediente.Concat(toppings.Select(n => Prefab(n, typeof(SpriteRenderer)).transform)).ToArray();   // no ClickObjPizza: onto the pizza
                    foreach (string box in toppings) Make(box, typeof(ClickObjStatie));
                    cm.retete = cm.retete.Concat(new[] { Icon("pizzaAlba", "pizza", "sosAlb", "salam", "ciuperci"), Icon("pizzaRosie", "pizza", "sosRosu", "cascaval", "chiftele"), Icon("peste", "pesteCrud") }).ToArray();
                    break;
            }
            // This runs after the switch, so the boxes each case just made are spread out too.
            foreach (ClickObjStatie o in UnityEngine.Object.FindObjectsOfType<ClickObjStatie>()) At(o.gameObject);   // the arrow tells them apart
            // The tutorial prefabs come last, after every station object exists.
            AddTutorial();
        }

        // every tap follows the arrow (on all the station objects under it: only its target takes a tutorial tap), every text is read
        [Theory]
        [InlineData(2, 41, 8)]
        [InlineData(3, 61, 11)]
        [InlineData(4, 81, 10)]
        [InlineData(5, 101, 13)]
        public void StationTutorialPlayedArrowByArrow_ThenClearedAndSaved(int statie, int level, int texte)
        {
            // The constructor's station 2 scene is replaced by the one this case starts.
            Start(statie, level);
            Host.Frame();
            var seen = new List<string>();
            int taps = 0;
            // Each pass handles one arrow: wait for it, record the text, tap, advance a frame.
            while (Flag(statie))
            {
                // Either the flag cleared or an arrow is up; the failure message names the
                // tutorial level and food step where it stopped.
                Assert.True(Host.RunUntil(() => !Flag(statie) || (ClientiManager.bolArrowTutorial && VarManager.arrowObjInst != null), 20f),
                    $"stuck at level {ClientiManager.pasTutorialLevel}, step {ClientiManager.pasPrepFood}");
                // The tutorial can finish during the wait, and then there is no arrow to tap.
                if (!Flag(statie)) break;
                // The text is the first enabled Text under the pop-up, or null when no pop-up is
                // open or none is enabled.
                string text = VarManager.popTexteObj == null ? null : VarManager.popTexteObj.GetComponentsInChildren<Text>().FirstOrDefault(x => x.enabled)?.text;
                // Steps that repeat a text count once, so seen holds distinct texts in the order
                // they appeared.
                if (text != null && !seen.Contains(text)) seen.Add(text);
                Vector3 p = VarManager.arrowObjInst.position;
                // Every object at exactly the arrow's position that has one of the four click
                // scripts gets a click. ToList takes a snapshot first, so clicks that add or
                // remove objects don't disturb the loop.
                foreach (GameObject o in Host.AllObjects.Where(o => o.transform.position == p && (o.GetComponent<ClickObjStatie>() || o.GetComponent<ServeHotDogCook>() || o.GetComponent<ServeFrappe>() || o.GetComponent<ClickObjPizza>())).ToList())
                    Host.Click(o);
                Host.Frame();
                // 400 taps is a ceiling that stops a tutorial caught in a loop.
                Assert.True(++taps < 400, "too many taps");
            }
            // texte is per station, e.g. 11 distinct texts at station 3.
            Assert.Equal(texte, seen.Count);                    // every step with a text showed it
            Assert.True(ClientiManager.pasTutorialLevel == 1 && VarManager.earnLevel > 0);   // both scripted customers paid
            Assert.True(Host.RunUntil(() => ClientiManager.stareSlot.Contains("venit"), 15f));   // the level's own customers
            // Setting all four flags to true before the load shows that the station's cleared flag
            // was saved.
            VarManager.bolTutorialSandwich = VarManager.bolTutorialBD = VarManager.bolTutorialHD = VarManager.bolTutorialPizza = true;
            SaveLoadManager.Load();
            Assert.False(Flag(statie));
            AssertNoErrors();
        }
    }
}
