using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // Job 19, the Lobby part: a new game's lobby tutorial, VarManager.pasTutorial 1 → 22, by the arrows and texts it shows,
    // then the advice tutorial (bolTutorialAdvice) on the first advice.
    public class LobbyTutorialTests : GameTest
    {
        /// <summary>
        /// One arrow prefab, shared by the Lobby and by every pop-up field named "arrow".
        /// </summary>
        static readonly Transform arrow = Host.MakePrefab(Make("Arrow", typeof(AnimCercTutorial))).transform;
        /// <summary>
        /// "at" is the pop-up's slot in LobbyManager.popUpAll, and "name" is what Clone and Press
        /// look it up by.
        /// </summary>
        static readonly (int at, string name, Type script)[] pops = { (0, "PopStore", typeof(PopStore)), (1, "PopShop", typeof(PopShopCoinsStars)),
            (2, "PopTeam", typeof(PopOtherTip)), (3, "PopHearts", typeof(PopShopHearts)), (4, "PopWaiter", typeof(PopWaiterTeam)),
            (5, "PopUpgrade", typeof(StartPopUpgradeOther)), (9, "PopText", typeof(TutorialTextManager)) };
        /// <summary>
        /// Built in the order of pops, so prefabs[i] is the prefab for pops[i].
        /// </summary>
        readonly Transform[] prefabs = pops.Select(p => Pop(p.name, p.script)).ToArray();
        readonly Transform winPrefab = Pop("PopWin", typeof(EndDayManager));
        LobbyManager lm;

        // a part of a pop-up: image, text, button and animator, with 7 such children (parts read by index)
        static GameObject Node(GameObject parent, string name, int depth = 1)
        {
            GameObject n = Child(parent, name, typeof(Image), typeof(Text), typeof(Button), typeof(Animator));
            // Depth 1 adds 7 leaf children named name0 to name6, and depth 0 adds none, so one
            // call makes 8 objects.
            for (int i = 0; i < 7 * depth; i++) Node(n, name + i, 0);
            return n;
        }

        // a pop-up prefab: a Canvas holding the pop with its script, whose public parts are nodes (3 per array)
        static Transform Pop(string name, Type script)
        {
            // The script sits on the canvas's first child "pop": Press reads GetChild(0), and the
            // test finds "pop/…" paths.
            GameObject canvas = Make(name, typeof(Canvas)), pop = Child(canvas, "pop");
            Component s = pop.AddComponent(script);
            foreach (FieldInfo f in script.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t;
                // Tested before the type, so a field named arrow gets the shared prefab whatever
                // its type is.
                if (f.Name == "arrow") f.SetValue(s, arrow);
                else if (e == typeof(Sprite)) f.SetValue(s, Enumerable.Range(0, 10).Select(_ => new Sprite()).ToArray());
                else if (!typeof(Component).IsAssignableFrom(e)) continue;
                else if (!t.IsArray) f.SetValue(s, Node(pop, f.Name).GetComponent(t));
                else
                {
                    Array a = Array.CreateInstance(e, f.Name == "pers" ? 9 : 3);   // TutorialTextManager: 3 chefs × 3 backgrounds
                    bool pack = f.Name == "packAll" || f.Name == "butPackPop";     // the buttons the tutorial points at by name
                    // The pack buttons are named btPack1 to btPack3, counting from 1. Other
                    // elements get the field name with an index counting from 0.
                    for (int i = 0; i < a.Length; i++) a.SetValue(Node(pop, pack ? "btPack" + (i + 1) : f.Name + i).GetComponent(e), i);
                    f.SetValue(s, a);
                }
            }
            return Host.MakePrefab(canvas).transform;
        }

        // the Lobby (4 level nodes, the HUD, the tutorial's chef and text) in the tutorial
        void Lobby()
        {
            // Built again after each level, since PlayAndWin leaves for the burger scene.
            lm = BootLobbyTests.BuildLobby(4, l =>
            {
                VarManager.bolTutorial = true;
                VarManager.pricePackInApp = new string[16];
                // The tag is what Camera.main finds.
                Make("Main Camera", typeof(Camera)).tag = "MainCamera";
                Make("DrawLine", typeof(LineRenderer), typeof(DrawLine));
                l.arrow = arrow;
                for (int i = 0; i < pops.Length; i++) l.popUpAll[pops[i].at] = prefabs[i];
                GameObject canvas = Make("CanvasTutorial", typeof(Canvas));
                LobbyTutorialManager t = Child(canvas, "tutorial", typeof(LobbyTutorialManager)).GetComponent<LobbyTutorialManager>();
                t.txtTutorial = Child(canvas, "txt", typeof(Text)).GetComponent<Text>();
                t.pers = Child(canvas, "chef", typeof(Image), typeof(AnimZoomTutorial)).transform;
            });
        }

        /// <summary>
        /// Unity names an instantiated copy after its prefab, with "(Clone)" appended.
        /// </summary>
        static GameObject Clone(string name) => GameObject.Find(name + "(Clone)");

        static void Press(string pop, int i)
        {
            // The script on the pop-up's first child: EndDayManager answers triggerMenuBehavior,
            // the others triggerMenuBehaviorOther, each taking the button index.
            MonoBehaviour s = Clone(pop).transform.GetChild(0).GetComponent<MonoBehaviour>();
            s.GetType().GetMethod(s is EndDayManager ? "triggerMenuBehavior" : "triggerMenuBehaviorOther").Invoke(s, new object[] { i });
            Host.Run(2.1f);
        }

        // a lobby button, tappable only while its Button is interactable
        static void Tap(Component button)
        {
            // The message is the button's name, so a failure shows which tap it was.
            Assert.True(button.GetComponent<Button>().interactable, button.name);
            Host.Click(button);
            Host.Run(0.6f);
        }

        // the arrow shows on the tap that follows, the text pop-up of a step has typed itself out
        static void Step(int pas, string text = null)
        {
            // Waits for the typing to end, then some Text in the text pop-up must equal the line
            // exactly.
            if (text != null) Assert.True(Host.RunUntil(() => TutorialTextManager.finalText, 10f) && Clone("PopText").GetComponentsInChildren<Text>().Any(x => x.text == text), text);
            // Waits up to 10 s for both the step and a live arrow. A step can hold while pop-ups
            // change, as 8 and 14 do.
            Assert.True(Host.RunUntil(() => VarManager.pasTutorial == pas && VarManager.arrowObjInst != null, 10f), "step " + pas);
        }

        // the level node tapped, Play: the burger station (level 1: its tutorial's last customer leaves, step 5); back with the level won
        void PlayAndWin(int level)
        {
            Host.Click(lm.levels[level]);
            Host.Run(0.6f);
            // Button 0 of the level-start pop-up is Play. The scene switch is checked one frame
            // later.
            Clone("PopPlay").GetComponentInChildren<PopPlayManager>().triggerMenuBehavior(0);
            Host.Frame();
            Assert.Equal("SceneBurger", SceneManager.GetActiveScene().name);
            if (level == 0)
            {
                // Puts the burger tutorial on its last customer and runs its check, which moves
                // the lobby tutorial to step 5.
                ClientiManager.bolTutorial = true;
                ClientiManager.pasTutorialLevel = 1;
                ClientiManager.VerificaTutorial();
                Assert.Equal(5, VarManager.pasTutorial);
            }
            // Earnings equal to the goal, so the day ends won.
            VarManager.earnLevel = VarManager.goalLevel;
            VarManager.bolFinal = true;
            Lobby();
            // The win pop-up opens over a freshly built Lobby, as it would after a day.
            Object.Instantiate(winPrefab);
            Host.Frame();
            Press("PopWin", 1);   // Continue
        }

        [Fact]
        public void NewGame_LobbyTutorial_FromWelcomeToTheHeartsShop_ThenTheFirstAdvice_EndsAndIsSaved()
        {
            // Relies on the static state of a new game.
            Assert.True(VarManager.bolTutorial && VarManager.pasTutorial == 1);   // a new game
            Lobby();
            Step(2);   // the welcome typed, the arrow on level 1
            // Only x is compared: the arrow stands over level 1's node.
            Assert.Equal(lm.levels[0].transform.position.x, VarManager.arrowObjInst.position.x);
            PlayAndWin(0);
            Step(7, "Chef, here you can upgrade your waiters skills!");
            Tap(VarManager.teamButton);
            Step(8);
            Press("PopTeam", 3);
            Step(8, "Let's upgrade the tips received skill");
            Press("PopWaiter", 2);
            // The tutorial's upgrade raises waiter skill 2 to level 2.
            Assert.Equal(2, VarManager.levelCoinsClienti[2]);
            Step(9);
            Press("PopWaiter", 0);
            Step(10);
            PlayAndWin(1);
            Step(13, "Here, you can upgrade your tools for all the food trucks you will own during the game.");
            Tap(VarManager.shopButton);
            Step(14);
            Press("PopStore", 1);
            Step(14);
            Press("PopUpgrade", 1);
            // Step 15 and plate 2 at level 1, checked in one assertion.
            Assert.Equal((15, 1), (VarManager.pasTutorial, VarManager.levelFarfurii[1]));   // plate 2 bought
            Press("PopUpgrade", 0);
            Step(16);
            PlayAndWin(2);
            Step(19, "If you need more coins you can always get some from here!");
            Tap(VarManager.coinsButton);
            Press("PopShop", 0);
            Step(21, "Lives are lost when goals are not achieved. Here you can get more lives when you need them.");
            Tap(VarManager.heartsButton);
            Press("PopHearts", 0);

            // The hearts shop ends the lobby tutorial and closes its own pop-up.
            Assert.False(VarManager.bolTutorial);
            Assert.Null(Clone("PopHearts"));

            // the first advice (pan 2, given at level 1's win) on the advice icon: its text and arrow; the icon opens
            // PopPlay, whose advice badge opens the burger tools at the pan
            Step(22, "Hey chef, you can always check our opinions and advices here!");
            Assert.Equal(VarManager.adviceObj.position.x, VarManager.arrowObjInst.position.x);
            // adviceCurr 0 is the first advice.
            Assert.Equal((true, 0), (VarManager.adviceBol, VarManager.adviceCurr));
            Tap(VarManager.adviceObj);
            Host.Run(0.6f);
            Assert.Null(Clone("PopText"));
            Assert.True(VarManager.arrowObjInst == null);
            GameObject badge = Clone("PopPlay").transform.Find("pop/advice").gameObject;
            Assert.True(badge.GetComponent<Image>().enabled);
            // The badge is given its click script here.
            badge.AddComponent<AdvicePopPlay>();
            Host.Click(badge);
            Host.Run(0.6f);
            Text pan = Clone("PopUpgrade").transform.Find("pop/textNamePop2").GetComponent<Text>();
            Assert.Equal("Pan 2", pan.text);
            Assert.True(pan.GetComponent<Image>().enabled);   // the advised item's marker
            // Reload from the save: the finished tutorial and step 22 must have been kept.
            SaveLoadManager.Load();
            Assert.False(VarManager.bolTutorial);
            Assert.Equal(22, VarManager.pasTutorial);
            Assert.False(VarManager.bolTutorialAdvice);
            AssertNoErrors();
        }
    }
}
