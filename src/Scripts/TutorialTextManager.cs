/*
 * Shows a tutorial speech popup. On start it reads the global tutorial progress to pick one of a
 * fixed set of hint lines and one of three bubble backgrounds, grows the popup with a tween, and
 * then types the line out one character per frame. When the whole line is shown it raises
 * completion flags, points arrows at the next target, and for some steps moves the global tutorial
 * counter forward. Start must run first: it fills the static arrays and text that SetText and
 * Update read, and typing is only switched on when the scale tween completes. Most state is
 * static, so every instance shares it and the latest Start overwrites it.
 */
using UnityEngine.UI;
using UnityEngine;

public class TutorialTextManager : MonoBehaviour
{
    /// <summary>
    /// Character images, grouped three per background. The index used is character + background *
    /// 3, so with backgrounds 0 to 2 up to nine entries are read.
    /// </summary>
    public Transform[] pers;
    public Sprite[] persAll;
    /// <summary>
    /// Bubble backgrounds, each with a child Text that receives the typed line. bgAles, from 0 to
    /// 2, picks one of them.
    /// </summary>
    public Transform[] bgText;
    private static Canvas popCanvas;
    private static Transform pop = null;
    private static AbstractGoTween _tweenScale;
    private static string[] texte;

    /// <summary>
    /// pas indexes texte, litera is the next character to type, lungimeText is the line length,
    /// bgAles is the chosen bubble and persAles the random character. These fields are static, so
    /// pas and bgAles keep the previous popup's values when no branch in Start assigns them.
    /// </summary>
    private static int pas, litera, lungimeText, bgAles, persAles;
    /// <summary>
    /// Per-frame counter that Update checks before it types each character.
    /// </summary>
    private static float procent;
    /// <summary>
    /// animText turns typing on, and finalText reports that the full line has been typed. Both are
    /// public and static so other scripts can read them.
    /// </summary>
    public static bool animText, finalText;

    private static UnityEngine.UI.Text txtTutorial;
    private static Transform[] persPop;
    private static Sprite[] persAllSprite;
    private static Transform[] bgTextPop;

    /// <summary>
    /// True when the tutorial for the current station is active. It turns on the circle animation
    /// once the line is complete.
    /// </summary>
    private bool bolTutorial;
    // Start is called before the first frame update
    void Start()
    {
        // Cached in the static field so the static tween code can scale this popup.
        pop = transform;
        popCanvas = transform.parent.GetComponent<Canvas>();
        // Screen-space-camera mode makes the canvas render through the main camera instead of as
        // an overlay.
        popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popCanvas.worldCamera = Camera.main;
        // The popup starts at a tenth of its size with z at 0, and the tween in StartLoadPop grows
        // it.
        this.transform.localScale = new Vector3(0.1f, 0.1f, 0f);

        // Publishes the popup canvas transform so other scripts can reach it.
        VarManager.popTexteObj = popCanvas.transform;

        // Reset here because the field is static and the previous popup may have left it true.
        finalText = false;

        // Stations 0 to 5 each set bolTutorial only when their own tutorial flag is on; station 0
        // counts when pasTutorial is 4. Any other station value leaves bolTutorial false.
        switch (VarManager.statieCurenta)
        {
            case 0:
                if (VarManager.pasTutorial == 4)
                {
                    bolTutorial = true;
                }
                break;
            case 1:
                if (VarManager.bolTutorialDonuts)
                {
                    bolTutorial = true;
                }
                break;
            case 2:
                if (VarManager.bolTutorialSandwich)
                {
                    bolTutorial = true;
                }
                break;
            case 3:
                if (VarManager.bolTutorialBD)
                {
                    bolTutorial = true;
                }
                break;
            case 4:
                if (VarManager.bolTutorialHD)
                {
                    bolTutorial = true;
                }
                break;
            case 5:
                if (VarManager.bolTutorialPizza)
                {
                    bolTutorial = true;
                }
                break;
        }
        if (bolTutorial)
        {
            ClientiManager.ShowArrow();
            ClientiManager.bolArrowTutorial = false;
        }

        // Each of these independent ifs overwrites pas and bgAles when it matches, so the last
        // match wins, and the tornada block near the end overrides all of them. A pasPrepFood
        // value with no case leaves both values unchanged.
        if (VarManager.pasTutorial == 4)
        {
            if (ClientiManager.pasTutorialLevel == 0)
            {
                // The food-prep step selects the line. For example, step 2 gives pas 1, the fryer
                // hint, shown on bubble 2.
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 0;
                        bgAles = 0;
                        break;
                    case 2:
                        pas = 1;
                        bgAles = 2;
                        break;
                    case 3:
                        pas = 2;
                        bgAles = 0;
                        break;
                    case 7:
                        pas = 3;
                        bgAles = 0;
                        break;
                    case 8:
                        pas = 4;
                        bgAles = 2;
                        break;
                }
            }
            else
            {
                // On any later level of the first tutorial, the double-tap hint at index 5 is
                // shown.
                pas = 5;
                bgAles = 0;
            }
        }
        if (VarManager.pasTutorial == 6)
        {
            pas = 6;
            bgAles = 1;
        }
        if (VarManager.pasTutorial == 7)
        {
            pas = 7;
            bgAles = 1;
        }
        if (VarManager.pasTutorial == 8)
        {
            pas = 8;
            bgAles = 2;
        }
        if (VarManager.pasTutorial == 12)
        {
            pas = 9;
            bgAles = 1;
            ClientiManager.bolArrowTutorial = false;
        }
        if (VarManager.pasTutorial == 18)
        {
            pas = 10;
            bgAles = 0;
        }
        if (VarManager.pasTutorial == 20)
        {
            pas = 11;
            bgAles = 1;
        }

        if (VarManager.bolTutorialDonuts)
        {
            if (ClientiManager.pasTutorialLevel == 0)
            {
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 13;
                        bgAles = 0;
                        break;
                    case 4:
                        pas = 14;
                        bgAles = 0;
                        break;
                    case 6:
                        pas = 15;
                        bgAles = 1;
                        break;
                }
            }
            else
            {
                pas = 16;
                bgAles = 2;
            }
        }
        if (VarManager.bolTutorialSandwich)
        {
            if (ClientiManager.pasTutorialLevel == 0)
            {
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 17;
                        bgAles = 2;
                        break;
                    case 1:
                        pas = 18;
                        bgAles = 2;
                        break;
                    case 2:
                        pas = 19;
                        bgAles = 2;
                        break;
                }
            }
            else
            {
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 20;
                        bgAles = 0;
                        break;
                    case 1:
                        pas = 21;
                        bgAles = 0;
                        break;
                    case 2:
                        pas = 22;
                        bgAles = 0;
                        break;
                    case 3:
                        pas = 23;
                        bgAles = 0;
                        break;
                    case 5:
                        pas = 24;
                        bgAles = 0;
                        break;
                }
            }
        }
        if (VarManager.bolTutorialBD)
        {
            if (ClientiManager.pasTutorialLevel == 0)
            {
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 25;
                        bgAles = 0;
                        break;
                    case 1:
                        pas = 26;
                        bgAles = 0;
                        break;
                    case 2:
                        pas = 27;
                        bgAles = 0;
                        break;
                    case 3:
                        pas = 28;
                        bgAles = 0;
                        break;
                    case 4:
                        pas = 29;
                        bgAles = 0;
                        break;
                }
            }
            else
            {
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 30;
                        bgAles = 2;
                        break;
                    case 2:
                        pas = 31;
                        bgAles = 0;
                        break;
                    case 3:
                        pas = 32;
                        bgAles = 2;
                        break;
                    case 5:
                        pas = 33;
                        bgAles = 2;
                        break;
                    case 7:
                        pas = 34;
                        bgAles = 2;
                        break;
                    case 9:
                        pas = 35;
                        bgAles = 2;
                        break;
                }
            }
        }
        if (VarManager.bolTutorialHD)
        {
            if (ClientiManager.pasTutorialLevel == 0)
            {
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 36;
                        bgAles = 0;
                        break;
                    case 1:
                        pas = 37;
                        bgAles = 0;
                        break;
                    case 2:
                        pas = 38;
                        bgAles = 0;
                        break;
                    case 3:
                        pas = 39;
                        bgAles = 0;
                        break;
                    case 4:
                        pas = 40;
                        bgAles = 2;
                        break;
                    case 5:
                        pas = 41;
                        bgAles = 0;
                        break;
                }
            }
            else
            {
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 42;
                        bgAles = 2;
                        break;
                    case 2:
                        pas = 43;
                        bgAles = 0;
                        break;
                    case 3:
                        pas = 44;
                        bgAles = 2;
                        break;
                    case 5:
                        pas = 45;
                        bgAles = 2;
                        break;
                }
            }
        }

        if (VarManager.bolTutorialPizza)
        {
            if (ClientiManager.pasTutorialLevel == 0)
            {
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 47;
                        bgAles = 2;
                        break;
                    case 1:
                        pas = 48;
                        bgAles = 2;
                        break;
                    case 2:
                        pas = 49;
                        bgAles = 2;
                        break;
                    case 3:
                        pas = 50;
                        bgAles = 2;
                        break;
                    case 4:
                        pas = 52;
                        bgAles = 2;
                        break;
                    case 5:
                        pas = 53;
                        bgAles = 2;
                        break;
                }
            }
            else
            {
                switch (ClientiManager.pasPrepFood)
                {
                    case 0:
                        pas = 54;
                        bgAles = 0;
                        break;
                    case 1:
                        pas = 55;
                        bgAles = 2;
                        break;
                    case 2:
                        pas = 56;
                        bgAles = 2;
                        break;
                    case 4:
                        pas = 57;
                        bgAles = 2;
                        break;
                    case 5:
                        pas = 58;
                        bgAles = 0;
                        break;
                    case 6:
                        pas = 59;
                        bgAles = 2;
                        break;
                    case 7:
                        pas = 60;
                        bgAles = 0;
                        break;
                }
            }
        }

        if (VarManager.bolTutorialAdvice && !VarManager.bolTutorial && !VarManager.bolTutorialTornada)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby")
            {
                pas = 12;
                bgAles = 0;
                VarManager.bolTutorialPop = true;
                ClientiManager.bolArrowTutorial = false;
                EnableDisableManager.disableButtons2();
            }
        }
        if (VarManager.bolTutorialTornada)
        {
            pas = 46;
            bgAles = 0;
        }
            // The inspector arrays are copied into static fields because SetText is static and
            // cannot read instance fields. This must happen before SetText runs.
            persPop = pers;
        persAllSprite = persAll;
        bgTextPop = bgText;

        // Every character and bubble is hidden first, so only the pair that SetText enables stays
        // visible.
        for(int i = 0; i < persPop.Length; i++)
        {
            persPop[i].GetComponent<Image>().enabled = false;
        }
        for (int i = 0; i < bgTextPop.Length; i++)
        {
            bgTextPop[i].GetComponent<Image>().enabled = false;
            bgTextPop[i].GetComponentInChildren<Text>().enabled = false;
        }
        // Indices 0 to 60 match the pas values set above. A pas outside that range would throw in
        // SetText.
        texte = new string[] {
            "What are you waiting for? Let's prepare the burger!",
            "Yummy, french fries! Tap the fryer and let's prepare some french fries!",
            "There is no burger without a bun! Always tap a bun before preparing a burger!",
            "Not healthy but tasty! Let's add some mayo!",
            "Don't let the waiters waiting! Tap the burger to serve it!",
            "Double tap on an item to throw it away!",
            "Congrats chef! You've managed to complete the first goal!",
            "Chef, here you can upgrade your waiters skills!",
            "Let's upgrade the tips received skill",
            "Here, you can upgrade your tools for all the food trucks you will own during the game.",
            "If you need more coins you can always get some from here!",
            "Lives are lost when goals are not achieved. Here you can get more lives when you need them.",
            "Hey chef, you can always check our opinions and advices here!",
            "Raw donuts are not eatable. Tap the donuts to start cooking them!",
            "Fiasco of tastes! Tap the chocolate to add some flavour!",
            "Yummy!!! Tap the coconut spices for extra taste!",
            "Frappe and donuts, SUGAR RUSH! Tap the frappe to mix it!",
            "Tap a raw croissant to add it to the oven!",
            "It's ready! Get the croissant out of the oven!",
            "Mozzarella....mmmm...tasty...add it!",
            "Late breakfast? Tap the eggs to fry them!",
            "Bread gets you fat! Let's toast it!",
            "OMG! Bread, eggs and juice? Ok....tap the juice to prepare it!",
            "Let's place the food on the plate!",
            "Don't forget about the juice!",
            "Tap the meat to cook it for our customers!",
            "Tap a bun to prepare the plate for the burger recipe!",
            "I think our meat is ready, let's add it to the burger.",
            "Don't forget about the cheese for extra taste.",
            "Let's serve the dish now...",
            "Let's fry the donuts!",
            "While waiting for the donuts, let's start the juice mixer to pour some juice.",
            "The donuts are ready, let's get them out of the fryer!",
            "Let's add some pink flavour with spices",
            "We need the other donut with chocolate and coconut flavour",
            "Let's serve all the ingredients now, if you move fast you will get a combo!",
            "Tap the meat to get it ready for the hotdog",
            "Let's prepare the plate before the meat is ready, by adding a bun on it",
            "Hurry up, the meat is burning!",
            "Our customer requested onions on his hotdog, please don't forget about it.",
            "Add some ketchup sauce for extra flavour.",
            "Everything is complete...what are you waiting for? Tap to serve the food chef!",
            "Let's prepare the fries chef!",
            "While waiting for the fries to get ready, let's start preparing the frappe for our customer.",
            "Fryes are always better with a sauce!",
            "Well i think we have all the order ready! Let's try a combo now.",
            "Click this icon whenever you need help!",
            "Tap the white sauce to place it on the pizza",
            "Let's add some salami before adding it to the oven",
            "Hurry up, add some mushrooms!",
            "Let's add the pizza to the oven now! Tap on the pizza!",
            "Prepare the juice while waiting for the pizza to cook.",
            "The pizza is ready! Get it out of the oven!",
            "Tap the pizza to serve them.",
            "Let's prepare the salmon!",
            "While waiting for the salmon to get ready, let's prepare the pizza by adding red sauce.",
            "Let's add the cheese and meatballs now!",
            "Tap it to add it to the oven!",
            "Well i think the salmon is ready now, put it on a plate",
            "The pizza is ready too!",
            "Let's serve the order now"};
        // SetText must run after texte is built because it reads texte[pas].Length. StartLoadPop
        // then starts the tween whose completion turns typing on.
        SetText();
        StartLoadPop();
    }
    /// <summary>
    /// Resets the typing counters, shows one random character with the chosen bubble, and clears
    /// that bubble's text. For example, bgAles 2 and persAles 1 enable pers[7].
    /// </summary>
    private static void SetText()
    {
        procent = 0;
        litera = 0;
        // With integer arguments the upper bound is exclusive, so the result is 0, 1 or 2.
        persAles = UnityEngine.Random.Range(0, 3);
        persPop[persAles + bgAles * 3].GetComponent<Image>().enabled = true;
        bgTextPop[bgAles].GetComponent<Image>().enabled = true;
        bgTextPop[bgAles].GetComponentInChildren<Text>().enabled = true;
        txtTutorial = bgTextPop[bgAles].GetComponentInChildren<Text>();
        // Cleared so Update builds the line up from empty.
        txtTutorial.text = string.Empty;
        lungimeText = texte[pas].Length;
    }
    // Update is called once per frame
    void Update()
    {
        // Nothing happens until the tween completion handler sets animText.
        if (animText)
        {
            // With a step of 1, procent stays a whole number, so the check passes every frame and
            // one character is added per frame. A 40-character line takes 40 frames to type, and
            // the finishing branch runs on the 41st.
            procent += 1f;
            if (procent == (int)procent)
            {
                if (litera < lungimeText)
                {
                    
                    // Appends the next character of the selected line. Each append builds a new
                    // string.
                    txtTutorial.text += texte[pas][litera];
                    litera++;

                    
                }
                else
                {
                    // Clearing animText makes this completion branch run only once per line.
                    animText = false;
                    finalText = true;
                    VarManager.bolFinalText = true;
                    ClientiManager.bolArrowTutorial = true;
                    if (bolTutorial)
                    {
                        AnimCercTutorial.animCerc = true;
                    }
                    if (VarManager.bolTutorialTornada)
                    {
                        ClientiManager.ShowArrow();
                    }
                    // Tutorial step 7 points the lobby arrow at button 0 once its line is typed.
                    if(VarManager.pasTutorial==7)
                    {
                        LobbyManager.ShowArrowButTutorial(0);
                    }
                    // Each increment moves pasTutorial to a value that no later if tests (13, 19
                    // or 21), so at most one of these steps advances per line.
                    if (VarManager.pasTutorial == 12)
                    {
                        VarManager.pasTutorial++;
                        AnimCercTutorial.animCerc = true;
                    }
                    if (VarManager.pasTutorial == 18)
                    {
                        VarManager.pasTutorial++;
                        LobbyManager.ShowArrowButTutorial(2);
                    }
                    if (VarManager.pasTutorial == 20)
                    {
                        VarManager.pasTutorial++;
                        LobbyManager.ShowArrowButTutorial(3);
                    }
                    // Step 8 points at the waiter team and lets it accept a click.
                    if (VarManager.pasTutorial == 8)
                    {
                        PopWaiterTeam.ShowArrow();
                        PopWaiterTeam.bolClick = true;
                    }
                    // The same advice condition as in Start; the circle animation starts once the
                    // advice line is fully shown.
                    if (VarManager.bolTutorialAdvice && !VarManager.bolTutorial && !VarManager.bolTutorialTornada)
                    {
                        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby")
                        {
                            AnimCercTutorial.animCerc = true;
                        }
                    }
                }
            }

        }

    }
    /// <summary>
    /// Enables the canvas and scales the popup up. Typing is started from the tween's completion
    /// handler, not from here.
    /// </summary>
    private void StartLoadPop()
    {
        popCanvas.enabled = true;
        // A 0.5-second elastic-out tween to scale 1 on the cached popup transform, held in a
        // static field.
        _tweenScale = Go.to(pop, .5f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.ElasticOut));
        _tweenScale.setOnCompleteHandler((c) =>
        {
            // Typing begins only after the popup reaches full size.
            animText = true;
            if (VarManager.pasTutorial == 12)
            {
                // During step 12 the arrow points at lobby button 1 while the line types; Update
                // advances the step to 13 when the line ends.
                LobbyManager.ShowArrowButTutorial(1);
            }
            if (VarManager.bolTutorialAdvice && !VarManager.bolTutorial && !VarManager.bolTutorialTornada)
            {
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby")
                {
                    // The advice popup in the Lobby points the arrow at button 5.
                    LobbyManager.ShowArrowButTutorial(5);
                }
            }
        });

    }
}
