/*
 * Chooses the button sprite from the VarManager connection flags at start. It then refreshes the
 * sprite every frame while VarManager.changeFbStatus is set. Each refreshing frame increments the
 * shared counter VarManager.butFb, and the flag is cleared once that counter equals a target set
 * by the scene and popup state.
 */
using UnityEngine;

public class ChangeSpriteFB : MonoBehaviour
{
    public Sprite[] buttonSprite;
    static float timeChange = 1;

    // Start is called before the first frame update
    void Start()
    {
        // The sprite order is index 1 for connectFB, otherwise 0 for firstConnectBol, otherwise 2,
        // so buttonSprite needs at least three entries.
        if (VarManager.connectFB == true)
        {
            GetComponent<UnityEngine.UI.Image>().sprite = buttonSprite[1];
        }
        else if (VarManager.firstConnectBol == true)
        {
            GetComponent<UnityEngine.UI.Image>().sprite = buttonSprite[0];
        }
        else
        {
            GetComponent<UnityEngine.UI.Image>().sprite = buttonSprite[2];
        }
        // This resizes the RectTransform to the chosen sprite's pixel size.
        GetComponent<UnityEngine.UI.Image>().SetNativeSize();

        timeChange = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (VarManager.changeFbStatus == true)
        {
            // Outside the Lobby and Main scenes the flag clears when butFb reaches 2. Inside them
            // it needs 3, or 4 while bolPop is set. Every instance increments the same counter.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Lobby" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Main")
            {
                VarManager.butFb++;


                if (VarManager.butFb == 2)
                {
                   VarManager.changeFbStatus = false;
                }
                }
            else {
                VarManager.butFb++;
                Debug.Log("VarManager.butFb:    "+VarManager.butFb);
                if (VarManager.bolPop == false)
                {
                    if (VarManager.butFb == 3)
                    {
                        VarManager.changeFbStatus = false;
                    }
                }
                else
                {
                    if (VarManager.butFb == 4)
                    {
                        VarManager.changeFbStatus = false;
                    }
                }
                
            }

            if (VarManager.connectFB==true)
            {
                GetComponent<UnityEngine.UI.Image>().sprite = buttonSprite[1];
            }else if (VarManager.firstConnectBol == true)
            {
                GetComponent<UnityEngine.UI.Image>().sprite = buttonSprite[0];
            }
            else
            {
                GetComponent<UnityEngine.UI.Image>().sprite = buttonSprite[2];
            }

            GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        }
    }
}
