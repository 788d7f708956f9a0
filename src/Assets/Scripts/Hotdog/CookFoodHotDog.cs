/*
 * Times one hot-dog food item after it is spawned, either fries (instance named
 * "cartofiHD(Clone)") in a fryer or a pan item. Start picks cooking and burn times from the Item
 * tables and upgrade levels, spawns a timer prefab beside the fryer or pan, and may play the
 * cooking sound. Update only counts down while VarManager.bolLevel, ClientiManager.levelOn and
 * bolCook are all true. Finished fries move to the first free plate, and the fryer slot is freed.
 * Pan items become "bun" when cookingTime runs out, then "ars" once timeRed runs out, except in
 * the tutorial.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CookFoodHotDog : MonoBehaviour
{

    /// <summary>
    /// Counts down to zero for the cooking phase. For pan items, timeRed then counts down the burn
    /// phase once gataCook is set.
    /// </summary>
    public float cookingTime;
    public float timeRed;
    float diferentaTime;
    public Sprite objGatit;
    public Transform objGata;

    public Transform timerCook;
    public Transform timerCartofi;

    bool bolTween = false;
    Vector2 vectLoc;

    bool bolCook = true;
    bool gataCook = false;

    /// <summary>
    /// The fryer slot is saved at Start, so the slot freed later is the one this item started in.
    /// </summary>
    int indexF;

    // Start is called before the first frame update
    void Start()
    {
        // Unity's instance name is the only check that tells fries apart from pan items.
        if (this.name == "cartofiHD(Clone)")
        {
            indexF = VarManager.intFriteuza;
            if (VarManager.bolTutorialHD)
            {
                cookingTime = 3f;
            }
            else
            {
                // Each upgrade level above 1 cuts half a second. For example, a table value of 10
                // at level 3 gives 10 - 0.5 * 2 = 9 seconds.
                cookingTime = Item.timerVerde[(28 + VarManager.intFriteuza)] - (0.5f * (VarManager.levelTimpGatitHD[2 + VarManager.intFriteuza] - 1f));
            }
            timeRed = Item.timerRosu[18] + (0.5f * (VarManager.levelTimpGatitRedHD[0] - 1));

            Vector3 vectPoz = new Vector3(HotDogPlayVar.listFriteuza[indexF].position.x + 0.4f, HotDogPlayVar.listFriteuza[indexF].position.y - 0.2f, 0f);

            Instantiate(timerCartofi, vectPoz, timerCartofi.rotation);
        }
        else
        {
            indexF = VarManager.intFriteuza;
            if (VarManager.bolTutorialHD)
            {
                cookingTime = 3f;
            }
            else
            {
                cookingTime = Item.timerVerde[(26 + VarManager.intTigaie)] - (0.5f * (VarManager.levelTimpGatitHD[VarManager.intTigaie] - 1f));
            }
            // The burn delay grows by half a second per level above 1. For example, a table value
            // of 4 at level 2 gives 4.5 seconds.
            timeRed = Item.timerRosu[18 + VarManager.intTigaie] + (0.5f * (VarManager.levelTimpGatitRedHD[VarManager.intTigaie] - 1));

            Vector3 vectPoz = new Vector3(HotDogPlayVar.listTigaie[VarManager.intTigaie].position.x - 0.15f, HotDogPlayVar.listTigaie[VarManager.intTigaie].position.y + 0.55f, 0f);

            Instantiate(timerCook, vectPoz, timerCook.rotation);


        }

        gataCook = false;

        diferentaTime = cookingTime / 5;

        
        if (VarManager.bolSound)
        {
            if (this.name == "cartofiHD(Clone)")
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
        if (VarManager.bolLevel && ClientiManager.levelOn && bolCook)
        {
            if (!gataCook)
            {
                cookingTime -= Time.deltaTime;
            }
            else
            {
                timeRed -= Time.deltaTime;
            }
            if (this.name == "cartofiHD(Clone)")
            {
                // In the last second of cooking, the sprite already shows the cooked fries.
                if (cookingTime <= 1f && !gataCook)
                {
                    this.GetComponent<SpriteRenderer>().sprite = objGatit;
                }
                if (cookingTime <= 0)
                {
                    bolCook = false;
                    // The first "empty" plate slot takes the fries. Its index goes into
                    // VarManager.intCartofi, and the finished prefab is spawned 0.2 units above
                    // that plate.
                    for (int i = 0; i < HotDogPlayVar.stareCartofi.Length; i++)
                    {
                        if (HotDogPlayVar.stareCartofi[i] == "empty")
                        {
                            bolTween = true;
                            HotDogPlayVar.stareCartofi[i] = "cartofi";
                            // Unity destroys the object at the end of the frame, so the lines
                            // below still run.
                            Destroy(this.GetComponent<Transform>().gameObject);
                            if (VarManager.bolSound)
                            {
                                ClientiManager._audioFriteuza.GetComponent<PlaySounds>().StopSound();
                            }
                            VarManager.intCartofi = i;

                            vectLoc = new Vector2(HotDogPlayVar.listFarfurieCartofi[i].position.x, HotDogPlayVar.listFarfurieCartofi[i].position.y + 0.2f);
                            Instantiate(objGata, vectLoc, objGata.rotation);

                            break;
                        }
                    }
                    // When no plate was free, the fries are discarded.
                    if (!bolTween)
                    {
                        Destroy(this.gameObject);
                    }
                    // The fryer slot is released whether or not a plate was found.
                    HotDogPlayVar.stareFriteuza[indexF] = "empty";
                    bolTween = false;
                }
            }
            else
            {
                // An index of -1 means this item isn't in elemTigaie. It then just stops cooking
                // and no pan state is written.
                int index = Array.IndexOf(HotDogPlayVar.elemTigaie, this.transform);
                if (cookingTime <= 0f && !gataCook)
                {
                    if (index != -1)
                    {
                        this.GetComponent<SpriteRenderer>().color = new Color(1, 0.5f, 0.5f);
                        HotDogPlayVar.stareFriptura[index] = "bun";
                        gataCook = true;
                    }
                    else
                    {
                        bolCook = false;
                    }
                }

                // Burning never happens in the tutorial. Because cookingTime keeps counting during
                // the tutorial, gataCook is the only thing that switches the countdown.
                if (!VarManager.bolTutorialHD && timeRed <= 0f)
                {
                    if (index != -1)
                    {
                        bolCook = false;
                        this.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0);
                        HotDogPlayVar.stareFriptura[index] = "ars";
                        if (VarManager.bolSound)
                        {
                            ClientiManager._audioTigaie.GetComponent<PlaySounds>().StopSound();
                        }
                        // The timer removed is the one in ClientiManager.listTimerCook at the same
                        // pan index.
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
