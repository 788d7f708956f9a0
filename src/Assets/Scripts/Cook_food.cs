/*
 * Runs the cooking timer of an item on a pan or in the fryer. Start sets cookingTime and timeRed
 * from the Item timer tables and the VarManager upgrade levels, spawns a timer visual and starts
 * the cooking sound. Update counts down only while the level is running. Finished fries are moved
 * as a new objGata instance into the first empty fries slot, and the fryer is freed. A patty swaps
 * its sprite and becomes "bun", then later burns to "ars" outside the early tutorial. Once bolCook
 * is false, Update does nothing more.
 */
using System;
using UnityEngine;

public class Cook_food : MonoBehaviour
{
    /// <summary>
    /// Public, but Start always overwrites both timers before Update uses them.
    /// </summary>
    public float cookingTime;
    public float timeRed;
    float diferentaTime;
    public Sprite objGatit;
    public Transform objGata;
    public Transform timerCook;
    public Transform timerCartofi;
    /// <summary>
    /// Records whether a free fries slot was found on this pass; it is reset to false afterwards.
    /// </summary>
    bool bolTween = false;
    Vector2 vectLoc;

    /// <summary>
    /// bolCook gates all of Update; gataCook switches the countdown from cookingTime to timeRed.
    /// </summary>
    bool bolCook = true;
    bool gataCook = false;

    // Start is called before the first frame update
    void Start()
    {
        gataCook = false;
        if (name == "cartofi_nefacuti(Clone)")
        {
            if (VarManager.bolTutorial && VarManager.pasTutorial == 4)
            {
                cookingTime = 3;
            }
            else
            {
                // Each upgrade level above 1 removes half a second. Example: timerVerde[2] = 10
                // and levelTimpGatit[3] = 3 give 10 - 0.5 * 2 = 9 seconds.
                cookingTime = Item.timerVerde[2] - 0.5f * (VarManager.levelTimpGatit[3] - 1);
            }
            // Each level above 1 adds half a second of grace time before burning.
            timeRed = Item.timerVerde[2] + 0.5f * (VarManager.levelTimpGatitRed[3] - 1);
            Instantiate(timerCartofi, new Vector3(-4.5f, 0.3f, 0), timerCartofi.rotation);
        }
        else
        {
            if (VarManager.bolTutorial && VarManager.pasTutorial == 4)
            {
                cookingTime = 3;
            }
            else
            {
                // VarManager.intTigaie is read here and below, so it must name this item's pan
                // before the item is instantiated.
                cookingTime = Item.timerVerde[VarManager.intTigaie] - 0.5f * (VarManager.levelTimpGatit[VarManager.intTigaie] - 1);
            }
            timeRed = Item.timerRosu[VarManager.intTigaie] + 0.5f * (VarManager.levelTimpGatitRed[VarManager.intTigaie] - 1);
            // Places the timer 0.15 to the left of the pan and 0.55 above it.
            Vector3 vectAux = new Vector3(BurgerPlayVar.listTigaie[VarManager.intTigaie].position.x - 0.15f, BurgerPlayVar.listTigaie[VarManager.intTigaie].position.y + 0.55f, 0);
            Instantiate(timerCook, vectAux, timerCook.rotation);
        }
        diferentaTime = cookingTime / 5;

        if (VarManager.bolSound)
        {
            if (name == "cartofi_nefacuti(Clone)")
            {
                ClientiManager._audioFriteuza.GetComponent<PlaySounds>().PlaySound(8, false);
            }
            else
            {
                ClientiManager._audioTigaie.GetComponent<PlaySounds>().PlaySound(8, false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // If either the level or ClientiManager.levelOn is off, both timers freeze, so pausing
        // does not cook or burn food.
        if (VarManager.bolLevel && ClientiManager.levelOn && bolCook)
        {
            //Animatia pentru mancarea gatita
            if (!gataCook)
            {
                cookingTime -= Time.deltaTime;
            }
            //Animatia pentru mancarea gatita - se ard
            else
            {
                timeRed -= Time.deltaTime;
            }
            //Daca mancarea e cartofi prajiti, nu se mai ard
            if (name == "cartofi_nefacuti(Clone)")
            {
                // The fries switch to the cooked sprite one second before they finish.
                if (cookingTime <= 1 && !gataCook)
                {
                    GetComponent<SpriteRenderer>().sprite = objGatit;
                }
                if (cookingTime <= 0)
                {
                    bolCook = false;
                    // Takes the first slot by index that is "empty", so "block" and "full" slots
                    // are skipped.
                    for (int i = 0; i < BurgerPlayVar.stareCartofi.Length; i++)
                    {
                        if (BurgerPlayVar.stareCartofi[i] == "empty")
                        {
                            bolTween = true;
                            BurgerPlayVar.stareCartofi[i] = "full";
                            // Destroy takes effect at the end of the frame, so the rest of this
                            // block still runs.
                            Destroy(GetComponent<Transform>().gameObject);
                            if (VarManager.bolSound)
                            {
                                ClientiManager._audioFriteuza.GetComponent<PlaySounds>().StopSound();
                            }
                            VarManager.intCartofi = i;
                            vectLoc = new Vector2(BurgerPlayVar.listFarfurieCartofi[i].position.x, BurgerPlayVar.listFarfurieCartofi[i].position.y + 0.3f);

                            Instantiate(objGata, vectLoc, objGata.rotation);

                            break;
                        }
                    }
                    // With no free slot, the fries are thrown away, but the fryer is still freed
                    // below.
                    if (!bolTween)
                    {
                        Destroy(gameObject);
                    }
                    BurgerPlayVar.friteuza = "empty";
                    bolTween = false;
                }
            }
            else
            {
                // The result is -1 when this transform is not registered in elemTigaie. In that
                // case the item stops cooking without changing any state.
                int index = Array.IndexOf(BurgerPlayVar.elemTigaie, transform);
                if (cookingTime <= 0 && !gataCook)
                {
                    if (index != -1)
                    {
                        if (VarManager.bolTutorial && VarManager.pasTutorial == 4 && ClientiManager.bolShowArrow)
                        {
                            ClientiManager.ShowArrow();
                        }
                        GetComponent<SpriteRenderer>().sprite = objGatit;
                        BurgerPlayVar.stareFriptura[index] = "bun";
                        gataCook = true;
                    }
                    else
                    {
                        bolCook = false;
                    }
                }
                // Burning is turned off through tutorial step 4.
                if (!VarManager.bolTutorial || VarManager.pasTutorial > 4)
                {
                    // timeRed only counts down after gataCook, so burning is measured from the
                    // moment the patty is done. Example: cook 8 and red 4 means it burns 12
                    // seconds after it starts.
                    if (timeRed <= 0)
                    {
                        if (index != -1)
                        {
                            bolCook = false;
                            GetComponent<SpriteRenderer>().color = new Color(1, 0.5f, 0);
                            BurgerPlayVar.stareFriptura[index] = "ars";
                            if (VarManager.bolSound)
                            {
                                ClientiManager._audioTigaie.GetComponent<PlaySounds>().StopSound();
                            }

                            // ClientiManager.listTimerCook is indexed by pan, so this removes the
                            // timer of this patty's pan.
                            Destroy(ClientiManager.listTimerCook[index].gameObject);
                        }
                        else
                        {
                            bolCook = false;
                        }
                    }
                }
            }
        }
    }
}
