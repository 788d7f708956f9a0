/*
 * Drives a power fill bar from the saved power values in VarManager. Start shows either the stored
 * percentage or a full bar, and sets a target 20 points above the current percentage when
 * VarManager.bolPop is false. Update raises the fill by 0.5 per frame toward that target. When the
 * target is reached, SetNewPower commits the 20 points, turns 100 into one power unit and saves.
 * Static fields let UpdateButtonFill refresh the last started instance, so Start must have run
 * before it is called.
 */
using UnityEngine;
using UnityEngine.UI;


public class PowerFillManager : MonoBehaviour {

    public Text txtPower;
    private static Image fillImg;
    private float proccFin, proccIn;
    private bool bolAnim;
    private static Transform thisObj;
    private static Color tmpColor;

	// Use this for initialization
	void Start () {

        fillImg = GetComponent<Image>();
        thisObj=transform;
        // The real percentage shows while either pop flag is set or no power unit is held;
        // otherwise the bar is drawn full.
        if (VarManager.bolPop || VarManager.bolPopOther || VarManager.power < 1)
        {
            fillImg.fillAmount = VarManager.powerProccent / 100f;
        }
        else
        {
            fillImg.fillAmount = 1;
        }
        proccIn = VarManager.powerProccent;
        if(!VarManager.bolPop)
        {
            proccFin = VarManager.powerProccent + 20f;
        }
        bolAnim=true;
        if(VarManager.bolPop || VarManager.bolPopOther)
        {
            transform.parent.GetComponentInChildren<Text>().text = "" + VarManager.power + " x";
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (!VarManager.bolPop && VarManager.bolPopOther && VarManager.animPower)
        {
            // Animates only once the parent has reached full horizontal scale. Example: going from
            // 40 to 60 takes 40 frames of 0.5 each.
            if (transform.parent.localScale.x == 1 && bolAnim)
            {
                if (proccIn < proccFin)
                {
                    proccIn += 0.5f;
                    fillImg.fillAmount = proccIn / 100f;
                }
                else
                {
                    bolAnim = false;
                    SetNewPower();
                }
            }
        }
	}

    void SetNewPower()
    {
        VarManager.powerProccent += 20f;
        // Example: 80 plus 20 reaches 100, which resets to 0, adds one power unit, empties the bar
        // and plays the fireworks.
        if (VarManager.powerProccent == 100f)
        {
            VarManager.powerProccent = 0;
            VarManager.power += 1;
            fillImg.fillAmount = VarManager.powerProccent / 100f;
            EndDayFail.animFireworksPower();
        }
        SaveLoadManager.Save();

        if(txtPower!=null)
        {
            txtPower.text = "" + VarManager.power + " x";

        }
        // Cleared so the Update condition no longer holds for this or any later instance until
        // something sets it again.
        VarManager.animPower = false;
    }

    public static void UpdateButtonFill()
    {
        for (int i = 0; i < thisObj.childCount; i++)
        {
            tmpColor = thisObj.GetChild(i).GetComponent<Image>().color;
            // Child images are dimmed to alpha 0.7 when power cannot be served, none is held, or
            // the tutorial is running, and are fully opaque otherwise.
            if (!ClientiManager.bolServePower || VarManager.power < 1 || ClientiManager.bolTutorial)
            {
                tmpColor.a = 0.7f;
            }
            else
            {
                tmpColor.a = 1f;
            }
            thisObj.GetChild(i).GetComponent<Image>().color = tmpColor;
        }
        if (VarManager.bolPop || VarManager.bolPopOther || VarManager.power < 1)
        {
            fillImg.fillAmount = VarManager.powerProccent / 100f;
        }
        else
        {
            fillImg.fillAmount = 1;
        }

        if (VarManager.bolPop || VarManager.bolPopOther)
        {
            thisObj.parent.GetComponentInChildren<Text>().text = "" + VarManager.power + " x";
        }

    }
}
