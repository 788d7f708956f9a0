/*
 * Serves finished fries to a customer when the fries are clicked. Start registers the clone in
 * BurgerPlayVar.elemCartofi at VarManager.intCartofi, which Cook_food sets just before spawning
 * it. OnMouseDown walks the customers in ordineAparitie order and takes the first active slot
 * whose order still lists "cartofi". AnimMancare then flies the fries onto that order icon. When
 * the flight ends, it places a check icon, removes the order icon and the fries, and frees the
 * fries slot.
 */
using System;
using UnityEngine;

public class Make_Food : MonoBehaviour
{
    AbstractGoTween _tweenObj;
    public Transform checkIcon;
    Vector2 pozReteta;
    /// <summary>
    /// These are static, so every instance shares them; they are only scratch values inside
    /// OnMouseDown.
    /// </summary>
    static int slot;
    static int elemente;
    bool verifBol = true;

    // Start is called before the first frame update
    void Start()
    {
        if (name == "cartofiGata(Clone)")
        {
            BurgerPlayVar.elemCartofi[VarManager.intCartofi] = transform;
        }
    }
    private void OnMouseDown()
    {
        // A non-null _tweenObj means these fries are already flying, so further clicks are
        // ignored.
        if (_tweenObj == null && ClientiManager.levelOn && VarManager.bolLevel && ClientiManager.bolClickObj)
        {
            // Until tutorial step 4 is passed, a click counts only once ClientiManager.pasPrepFood
            // has reached 10.
            if(!VarManager.bolTutorial || VarManager.pasTutorial > 4 || ClientiManager.pasPrepFood == 10)
            {
                verifBol = true;
                for (int i = 0; i < ClientiManager.ordineAparitie.Count; i++)
                {
                    // After the first match, verifBol stays false, so the outer loop runs on but
                    // does nothing.
                    if (verifBol)
                    {
                        slot = ClientiManager.ordineAparitie[i];
                        elemente = ClientiManager.elementeCerute[ClientiManager.ordineAparitie[i]];
                        // Customers in the "empty", "venit", "pleaca" or "servePower" state are
                        // skipped.
                        if (elemente > 0 && ClientiManager.numeComenzi[slot].Count > 0 && ClientiManager.stareSlot[slot] != "empty" && ClientiManager.stareSlot[slot] != "venit" && ClientiManager.stareSlot[slot] != "pleaca" && ClientiManager.stareSlot[slot] != "servePower")
                        {
                            for (int j = 0; j < elemente; j++)
                            {
                                if (ClientiManager.numeComenzi[slot][j] == "cartofi")
                                {
                                    // Marking the entry "null" stops a later click from matching
                                    // the same order item.
                                    ClientiManager.numeComenzi[slot][j] = "null";
                                    verifBol = false;
                                    AnimMancare(i, j, slot);

                                    if(VarManager.pasTutorial == 4)
                                    {
                                        ClientiManager.bolClickObj = false;
                                        Destroy(VarManager.arrowObjInst.gameObject);
                                        VarManager.bolTutorialPop = false;
                                        ClientiManager.bolShowArrow = true;
                                    }
                                    // Leaves only the inner loop; verifBol stops the outer one.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    void AnimMancare(int i, int j, int slotC)
    {
        //Anim
        ClientiManager.tweenBolSlot[slotC] = true;
        BurgerPlayVar.tweenFoodBol = true;
        // Flies in 0.3 seconds to the icon's position and shrinks to an absolute scale of 0.5.
        _tweenObj = Go.to(transform, 0.3f, new GoTweenConfig().position(new Vector3(ClientiManager.comenziCeruteAll[slotC][j].position.x, ClientiManager.comenziCeruteAll[slotC][j].position.y, 0), false).scale(0.5f, false));
        _tweenObj.setOnCompleteHandler(c =>
        {
            // If the level has ended before the flight finishes, nothing is cleaned up and both
            // flags stay true.
            if (VarManager.bolLevel)
            {
                pozReteta = new Vector2(ClientiManager.comenziCeruteAll[slotC][j].position.x, ClientiManager.comenziCeruteAll[slotC][j].position.y);
                VarManager.slotClient = slotC;
                Instantiate(checkIcon, pozReteta, checkIcon.rotation);
                Destroy(ClientiManager.comenziCeruteAll[slotC][j].gameObject);
                ClientiManager.tweenBolSlot[slotC] = false;
                // This relies on Start having put this transform into elemCartofi; the slot it
                // finds is reset to "empty".
                int index = Array.IndexOf(BurgerPlayVar.elemCartofi, transform);
                BurgerPlayVar.stareCartofi[index] = "empty";
                Destroy(gameObject);
                BurgerPlayVar.tweenFoodBol = false;
            }
        });
    }
}
