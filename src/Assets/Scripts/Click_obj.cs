/*
 * Runs once when an ingredient clone spawns and registers it in BurgerPlayVar according to its
 * clone name. Every clone except the four sauce and topping names slides 1 unit down in 0.2
 * seconds. A patty goes into the pan lists, raw fries into the fryer, the two cioco items into
 * their hidden slots, and anything else into the current plate's list. During tutorial step 4, the
 * slide's completion handler moves ClientiManager.pasPrepFood forward and shows the next arrow or
 * pop text.
 */
using UnityEngine;

public class Click_obj : MonoBehaviour
{
    AbstractGoTween _tweenScale;
    Vector3 vectorPos;

    // Start is called before the first frame update
    void Start()
    {
        // The four excluded names get no tween, so _tweenScale stays null for them. None of the
        // branches below that attach a completion handler match those names.
        if (name != "maionezaBun(Clone)" && name != "mustarBun(Clone)" && name != "cioco1Bun(Clone)" && name != "cioco2Bun(Clone)")
        {
            // Keeps x and drops y by 1; the false flag makes this an absolute target position.
            vectorPos = new Vector3(transform.position.x, transform.position.y - 1, 0);
            _tweenScale = Go.to(transform, 0.2f, new GoTweenConfig().position(vectorPos, false));
        }
        if (name == "castravetiBun(Clone)" || name == "rosieBun(Clone)")
        {
            if (VarManager.bolTutorial && VarManager.pasTutorial == 4)
            {
                _tweenScale.setOnCompleteHandler(c =>
                {
                    ClientiManager.bolShowArrow = true;
                    ClientiManager.pasPrepFood++;
                    ClientiManager.ShowArrow();
                });
            }
        }
        if (name == "chiflaHamburgerBottom(Clone)" || name == "hamburgerBun(Clone)")
        {
            if (VarManager.bolTutorial && VarManager.pasTutorial == 4)
            {
                _tweenScale.setOnCompleteHandler(c =>
                {
                    ClientiManager.bolShowArrow = true;
                    ClientiManager.pasPrepFood++;
                    // Example: if this handler raises pasPrepFood to 2 in tutorial level 0, pop
                    // text is shown. A value of 3 or 4 shows the arrow, and 5 or more shows it
                    // only when pan 0's patty is "bun".
                    if (ClientiManager.pasPrepFood == 2 && ClientiManager.pasTutorialLevel == 0)
                    {
                        ClientiManager.ShowPopText();
                    }
                    else if(ClientiManager.pasPrepFood < 5)
                    {
                        ClientiManager.ShowArrow();
                    }
                    else if (ClientiManager.bolShowArrow && BurgerPlayVar.stareFriptura[0] == "bun")
                    {
                        ClientiManager.ShowArrow();
                    }
                });
            }
        }
        if (name == "chiflaHamburgerTop(Clone)")
        {
            // The top bun is spawned hidden.
            GetComponent<SpriteRenderer>().enabled = false;
        }
        if (name == "hamburgerBun(Clone)")
        {
            BurgerPlayVar.objTigaie.Add(transform);
            // VarManager.intTigaie must already point at the chosen pan, because Cook_food later
            // finds this patty by its place in elemTigaie.
            BurgerPlayVar.elemTigaie[VarManager.intTigaie] = transform;
        }
        else if (name == "cartofi_nefacuti(Clone)")
        {
            BurgerPlayVar.elemFriteuza = transform;
            _tweenScale.setOnCompleteHandler(c =>
            {
                if (VarManager.bolTutorial && VarManager.pasTutorial == 4)
                {
                    ClientiManager.bolShowArrow = true;
                    ClientiManager.pasPrepFood++;
                    if (ClientiManager.pasTutorialLevel == 0)
                    {
                        ClientiManager.ShowPopText();
                    }
                    else
                    {
                        ClientiManager.ShowArrow();
                    }
                }
                // The fryer counts as full only after the slide ends, not at spawn.
                BurgerPlayVar.friteuza = "full";
            });
        }
        else if (name == "cioco1Bun(Clone)")
        {
            BurgerPlayVar.cioco1 = transform;
            GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (name == "cioco2Bun(Clone)")
        {
            BurgerPlayVar.cioco2 = transform;
            GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            // Every other name ends up here, the bottom bun included, so BurgerPlayVar.Start must
            // already have allocated the list for this plate index.
            BurgerPlayVar.objAllFarfurie[VarManager.intFarfurie].Add(transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame while the level is off. The empty catch swallows any exception,
        // including the NullReferenceException from clones that never got a tween.
        if (!VarManager.bolLevel)
        {
            try
            {
                _tweenScale.destroy();
            }
            catch
            {

            }
        }
    }
}
