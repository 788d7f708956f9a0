/*
 * A clickable juice glass. When pressed during an active level, it finds the first customer slot,
 * in ordineAparitie order, whose order still holds "suc", and marks that item served. It then
 * tweens onto that order icon, and on completion swaps the icon for a check mark, frees its cup
 * position and destroys itself. All coordination runs through static fields on ClientiManager,
 * VarManager, PizzaPlayVar and DonutsPlayVar.
 */
using UnityEngine;


public class ServeJuice : MonoBehaviour {

    private AbstractGoTween _tweenObj;
    public Transform checkIcon;
    private Vector2 pozReteta;
    private static int slot, elemente;
    private bool verifBol=true;
    // Use this for initialization
    void Start()
    {
        // Registers the glass at index locFrappe; the completion handler later finds that index
        // with Array.IndexOf to free the cup position.
        PizzaPlayVar.elemPahar[VarManager.locFrappe] = transform;
        // Each position index draws one layer lower, so position 2 sits two layers below position
        // 0.
        transform.GetComponent<SpriteRenderer>().sortingOrder -= VarManager.locFrappe;
    }

    void OnMouseDown()
    {
        // A non-null _tweenObj means this glass is already flying, which blocks a second serve.
        if (_tweenObj == null && ClientiManager.levelOn && VarManager.bolLevel && ClientiManager.bolClickObj)
        {
            // During the pizza tutorial, clicks only count at step 6.
            if(!VarManager.bolTutorialPizza || (ClientiManager.pasPrepFood==6 && ClientiManager.bolClickObj))
            {
                Debug.Log("ServeJuice ClientiManager.pasPrepFood:   "+ClientiManager.pasPrepFood);
                if(ClientiManager.pasPrepFood==6)
                {
                    ClientiManager.bolClickObj=false;
                    Destroy(VarManager.popTexteObj.gameObject);
                    Destroy(VarManager.arrowObjInst.gameObject);
                }
                verifBol=true;
                // Once a match clears verifBol, the remaining slots are skipped, so one click
                // serves at most one item.
                for (int i = 0; i < ClientiManager.ordineAparitie.Count; i++)
                {
                    if(verifBol)
                    {
                        slot = ClientiManager.ordineAparitie[i];
                        elemente = ClientiManager.elementeCerute[ClientiManager.ordineAparitie[i]];
                        if (elemente > 0 && ClientiManager.numeComenzi[slot].Count > 0 && ClientiManager.stareSlot[slot] != "empty" && ClientiManager.stareSlot[slot] != "venit"
                        && ClientiManager.stareSlot[slot] != "pleaca" && ClientiManager.stareSlot[slot] != "servePower")
                        {
                            for (int j = 0; j < elemente; j++)
                            {

                                if (ClientiManager.numeComenzi[slot][j] == "suc")
                                {
                                    // Overwriting with "null" keeps a later glass from matching
                                    // the same item.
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

    void AnimMancare(int i, int j, int slotC)
    {
        ClientiManager.tweenBolSlot[slotC] = true;
        if(VarManager.statieCurenta==1)
        {
            DonutsPlayVar.tweenFoodBol = true;
        }
        else
        {
            PizzaPlayVar.tweenFoodBol = true;
        }
        _tweenObj = Go.to(transform, 0.3f, new GoTweenConfig().position(new Vector3(ClientiManager.comenziCeruteAll[slotC][j].position.x, ClientiManager.comenziCeruteAll[slotC][j].position.y, 0)).scale(0.5f));
        _tweenObj.setOnCompleteHandler(c =>
        {
            // If the level ended mid-tween, the glass is left as is and nothing is cleaned up.
            if (VarManager.bolLevel)
            {
                pozReteta = new Vector2(ClientiManager.comenziCeruteAll[slotC][j].position.x, ClientiManager.comenziCeruteAll[slotC][j].position.y);
                VarManager.slotClient = slotC;
                Instantiate(checkIcon, pozReteta, checkIcon.rotation);
                 Destroy(ClientiManager.comenziCeruteAll[slotC][j].gameObject);
                ClientiManager.tweenBolSlot[slotC] = false;
                int tmpIndex = System.Array.IndexOf(PizzaPlayVar.elemPahar, transform);
                PizzaPlayVar.starePahare[tmpIndex] = "empty";
                if(VarManager.statieCurenta==1)
                {
                    DonutsPlayVar.tweenFoodBol = false;
                }
                else
                {
                    PizzaPlayVar.tweenFoodBol = false;
                }
                Destroy(this.gameObject);
            }
        });
    }
}
