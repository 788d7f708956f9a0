/*
 * Handles clicks on the map's islands. An island numbered below 5 is only clickable when its
 * VarManager.valueMaps entry is above zero: a different island starts the plane animation from the
 * current map to it, and the current island finishes at once through FinalAnimAvion. Island 5 and
 * above always finish on the current map. Each accepted click needs animNoriBack false and
 * bolClickInsule true. At start, island 5 hides its sprite while animAvionPistaBol is set.
 */
using UnityEngine;

public class InsuleManager : MonoBehaviour
{
    public int nrInsula;
    // Start is called before the first frame update
    void Start()
    {
        if (nrInsula == 5)
        {
            if (VarManager.animAvionPistaBol)
            {
                this.transform.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                this.transform.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    void OnMouseDown()
    {
        Debug.Log("Ia trigger pe insule????");
        if (nrInsula < 5)
        {
            if (!HartaGameManager.animNoriBack && VarManager.valueMaps[nrInsula] > 0 && HartaGameManager.bolClickInsule)
            {
                // Clearing the flag makes every later click a no-op until it is set true again.
                HartaGameManager.bolClickInsule = false;
                if (nrInsula != VarManager.hartaCurenta)
                {
                    HartaGameManager.insula = nrInsula;
                    HartaGameManager.AnimAvionInsula(VarManager.hartaCurenta, nrInsula);
                }
                else if (!HartaGameManager.animNoriBack)
                {
                    HartaGameManager.insula = VarManager.hartaCurenta;
                    HartaGameManager.FinalAnimAvion();
                }
            }
        }
        else if (!HartaGameManager.animNoriBack && HartaGameManager.bolClickInsule)
        {
            HartaGameManager.bolClickInsule = false;
            HartaGameManager.insula = VarManager.hartaCurenta;
            HartaGameManager.FinalAnimAvion();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
