/*
 * Serves a frappe cup from one of the frappe spots. Start registers the cup at
 * VarManager.locFrappe in the donuts or hot-dog station's elemFrappe, chosen by
 * VarManager.statieCurenta. On click, the cup finds the first waiting customer, in
 * ClientiManager.ordineAparitie order, whose order lists "frappe", and consumes that entry.
 * AnimMancare then flies the cup onto the order icon. On arrival the icon is swapped for a check
 * mark, the spot goes back to "empty", and the cup is destroyed.
 */
using System;
using UnityEngine;

public class ServeFrappe : MonoBehaviour
{

    AbstractGoTween _tweenObj;

    public Transform checkIcon;
    Vector2 pozReteta;
    /// <summary>
    /// These scratch values are static, so all cups share them. The slot is handed to AnimMancare
    /// as a parameter so its completion handler keeps this cup's value.
    /// </summary>
    static int slot;
    static int elemente;
    bool verifBol = true;

    void Start()
    {

        if (VarManager.statieCurenta == 1)
        {
            DonutsPlayVar.elemFrappe[VarManager.locFrappe] = transform;
        }
        else
        {
            HotDogPlayVar.elemFrappe[VarManager.locFrappe] = transform;

            // Only on the hot-dog station is the cup shrunk to 0.65.
            transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
        }

        Debug.Log("Layer: "+GetComponent<SpriteRenderer>().sortingOrder);
        // Each higher spot index draws one step further back. For example, base order 5 at
        // locFrappe 2 becomes 3.
        GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder - VarManager.locFrappe;
    }

    void OnMouseDown()
    {
        // A non-null _tweenObj means this cup is already in flight, so further clicks on it are
        // ignored until it is destroyed.
        if (_tweenObj == null && ClientiManager.levelOn && VarManager.bolLevel && ClientiManager.bolClickObj)
        {
            if (VarManager.statieCurenta == 1)
            {
                // With the donuts tutorial active, the click counts only at step 8, which also
                // clears the guide arrow and blocks further clicks.
                if (!VarManager.bolTutorialDonuts || ClientiManager.pasPrepFood == 8)
                {

                    if (ClientiManager.pasPrepFood == 8)
                    {
                        ClientiManager.bolClickObj = false;
                        Destroy(VarManager.arrowObjInst.gameObject);
                        ClientiManager.bolShowArrow = true;
                    }

                    // verifBol turns false after the first match, so later customers are skipped
                    // and a cup serves only one order entry.
                    verifBol = true;
                    for (int i = 0; i < ClientiManager.ordineAparitie.Count; i++)
                    {
                        if (verifBol)
                        {
                            slot = ClientiManager.ordineAparitie[i];
                            elemente = ClientiManager.elementeCerute[ClientiManager.ordineAparitie[i]];

                            // A slot qualifies only with a positive count, a non-empty name list
                            // and a state other than "empty", "venit", "pleaca" or "servePower".
                            // The name list must hold at least elemente entries.
                            if (elemente > 0 && ClientiManager.numeComenzi[slot].Count > 0 && ClientiManager.stareSlot[slot] != "empty" && ClientiManager.stareSlot[slot] != "venit" && ClientiManager.stareSlot[slot] != "pleaca" && ClientiManager.stareSlot[slot] != "servePower")
                            {
                                for (int j = 0; j < elemente; j++)
                                {
                                    if (ClientiManager.numeComenzi[slot][j] == "frappe")
                                    {
                                        // The entry becomes "null" right away, so another cup
                                        // clicked during the flight cannot claim it. If no slot
                                        // matches, the cup stays where it is.
                                        ClientiManager.numeComenzi[slot][j] = "null";
                                        verifBol = false;
                                        AnimMancare(i, j, slot);
                                        break;

                                    }
                                }
                            }

                        }

                    }
                }
            }
            else
            {
                // The hot-dog tutorial uses step 7 and also requires ClientiManager.bolClickObj.
                if (!VarManager.bolTutorialHD || (ClientiManager.pasPrepFood == 7 && ClientiManager.bolClickObj))
                {
                    if (ClientiManager.pasPrepFood == 7)
                    {
                        ClientiManager.bolClickObj = false;
                        Destroy(VarManager.arrowObjInst.gameObject);
                        ClientiManager.bolShowArrow = true;
                    }

                    verifBol = true;
                    for (int i = 0; i < ClientiManager.ordineAparitie.Count; i++)
                    {
                        if (verifBol)
                        {
                            slot = ClientiManager.ordineAparitie[i];
                            elemente = ClientiManager.elementeCerute[ClientiManager.ordineAparitie[i]];

                            if (elemente > 0 && ClientiManager.numeComenzi[slot].Count > 0 && ClientiManager.stareSlot[slot] != "empty" && ClientiManager.stareSlot[slot] != "venit" && ClientiManager.stareSlot[slot] != "pleaca" && ClientiManager.stareSlot[slot] != "servePower")
                            {
                                for (int j = 0; j < elemente; j++)
                                {
                                    if (ClientiManager.numeComenzi[slot][j] == "frappe")
                                    {
                                        ClientiManager.numeComenzi[slot][j] = "null";
                                        verifBol = false;
                                        AnimMancare(i, j, slot);
                                        break;

                                    }
                                }
                            }

                        }

                    }
                }
            }
        }


    }

    /// <summary>
    /// j selects the order icon the cup flies to and is later replaced by the check mark. Parameter
    /// i is not read.
    /// </summary>
    void AnimMancare(int i, int j, int slotC)
    {
        // These flags stay set until the tween completes. If VarManager.bolLevel is false by then,
        // the handler skips all cleanup, so they stay set and the cup remains.
        ClientiManager.tweenBolSlot[slotC] = true;
        if (VarManager.statieCurenta == 1)
        {
            DonutsPlayVar.tweenFoodBol = true;
        }
        else
        {
            HotDogPlayVar.tweenFoodBol = true;
        }
        // The cup moves onto the icon at z 0 and halves in scale over 0.3 s.
        _tweenObj = Go.to(this.transform, 0.3f, new GoTweenConfig()
            .position(new Vector3(ClientiManager.comenziCeruteAll[slotC][j].position.x, ClientiManager.comenziCeruteAll[slotC][j].position.y, 0))
            .scale(0.5f)
            );
        _tweenObj.setOnCompleteHandler(c =>
        {
            if (VarManager.bolLevel)
            {
                pozReteta = new Vector2(ClientiManager.comenziCeruteAll[slotC][j].position.x, ClientiManager.comenziCeruteAll[slotC][j].position.y);
                VarManager.slotClient = slotC;
                Instantiate(checkIcon, pozReteta, checkIcon.rotation);
                Destroy(ClientiManager.comenziCeruteAll[slotC][j].gameObject);

                ClientiManager.tweenBolSlot[slotC] = false;

                try
                {
                }
                catch
                {
                    print("error");
                }



                if (VarManager.statieCurenta == 1)
                {
                    // The spot is found by the transform registered in Start, then marked "empty"
                    // so a new frappe can occupy it.
                    int index = Array.IndexOf(DonutsPlayVar.elemFrappe, this.transform);
                    DonutsPlayVar.stareFrappe[index] = "empty";
                    DonutsPlayVar.tweenFoodBol = false;
                }
                else
                {
                    int index = Array.IndexOf(HotDogPlayVar.elemFrappe, this.transform);
                    HotDogPlayVar.stareFrappe[index] = "empty";
                    HotDogPlayVar.tweenFoodBol = false;
                }
                Destroy(this.gameObject);
            }


        });


    }
}
