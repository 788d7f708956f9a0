/*
 * Runs the same green-then-red fill timer as the pan timer, but keyed by the fryer slot
 * VarManager.intFriteuza and registered in ClientiManager.listTimerCookDonuts. Durations come from
 * Item.timerVerde and Item.timerRosu with per-station offsets, and only stations 0 to 3 are
 * handled. When the green phase ends outside tutorial, the parent's first two child sprites switch
 * to the red pair and the fill restarts once for the red duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCookDonuts : MonoBehaviour
{
    public Sprite timerBack;
    public Sprite timerFront;

    Image fillImg;

    float timeAmt;
    float time;
    float timpGatit;
    float timp2Gatit;
    float time2;
    int indexTimer;
    /// <summary>
    /// Cleared on the first expiry, so the red phase is started only once.
    /// </summary>
    bool bolNext = true;
    bool bolTutorial;

    void Start()
    {
        bolTutorial = false;
        indexTimer = VarManager.intFriteuza;
        // Registers the parent so ClientiManager can reach this fryer's timer by slot; a newer
        // timer on the same slot replaces the older entry.
        ClientiManager.listTimerCookDonuts[indexTimer] = transform.parent.transform;

        // Decides the 3 second tutorial duration; Classic additionally needs tutorial step 4.
        switch (VarManager.statieCurenta)
        {
            // Classic
            case 0:
                if(VarManager.bolTutorial == true && VarManager.pasTutorial == 4)
                {
                    bolTutorial = true;
                }
                break;
            // Donuts
            case 1:
                if(VarManager.bolTutorialDonuts == true)
                {
                    bolTutorial = true;
                }
                break;
            // Sanwich
            case 2:
                if(VarManager.bolTutorialSandwich == true)
                {
                    bolTutorial = true;
                }
                break;
            // BakeryDonuts
            case 3:
                if(VarManager.bolTutorialBD == true)
                {
                    bolTutorial = true;
                }
                break;
        }


        if(bolTutorial == true)
        {
            timpGatit = 3.0f;
        }
        else
        {
            switch (VarManager.statieCurenta)
            {
                // Clasic
                case 0:
                    timpGatit = Item.timerVerde[indexTimer] - 0.5f*(VarManager.levelTimpGatit[indexTimer]-1);
                    break;
                // Donuts
                case 1:
                    timpGatit = Item.timerVerde[indexTimer+5] - 0.5f*(VarManager.levelTimpGatitD[indexTimer]-1);
                    break;
                // Sanwich
                case 2:
                    timpGatit = Item.timerVerde[indexTimer+10] - 0.5f*(VarManager.levelTimpGatitS[indexTimer]-1);
                    break;
                // BakeryDonuts
                case 3:
                    // BakeryDonuts fryer slots sit after the station's other slots: slot 0 reads
                    // timerVerde[22] and levelTimpGatitBD[2], and slot 1 reads timerVerde[23] and
                    // levelTimpGatitBD[3].
                    timpGatit = Item.timerVerde[indexTimer+22] - 0.5f*(VarManager.levelTimpGatitBD[indexTimer+2]-1);
                    break;
            }
        }

        switch (VarManager.statieCurenta)
        {
            // Classic
            case 0:
                timp2Gatit = Item.timerRosu[indexTimer] + 0.5f*(VarManager.levelTimpGatitRed[indexTimer]-1);
                break;
            // Donuts
             case 1:
                timp2Gatit = Item.timerRosu[indexTimer+2] + 0.5f*(VarManager.levelTimpGatitRedD[indexTimer]-1);
                break;
            // Sanwich
            case 2:
                timp2Gatit = Item.timerRosu[indexTimer+6] + 0.5f*(VarManager.levelTimpGatitRedS[indexTimer]-1);
                break;
            // BakeryDonuts
            case 3:
                // The red entry uses offset 14 with the same +2 level index, adding 0.5 s per
                // level above 1.
                timp2Gatit = Item.timerRosu[indexTimer+14] + 0.5f*(VarManager.levelTimpGatitRedBD[indexTimer+2]-1);
                break;
        }

        timeAmt = timpGatit;

        fillImg = GetComponent<Image>();  
        time = timeAmt;
        fillImg.fillAmount = 0;
    }

    
    void Update()
    {
        if(VarManager.bolLevel == true && ClientiManager.levelOn == true) 
        {
            if(time > 0)
            {
                time -= Time.deltaTime;
                time2 += Time.deltaTime;
                // Elapsed over total, so the fill climbs to 1 as the phase ends.
                fillImg.fillAmount = time2 / timeAmt;
            }
            else
            {
                if(bolTutorial == true)
                {
                    // In tutorial the timer simply stays at its end state, with no red phase.
                    bolNext = false;
                }
                else
                {
                    if(bolNext == true)
                    {
                        bolNext = false;

                        transform.parent.transform.GetChild(0).GetComponent<Image>().sprite = timerBack;
                        transform.parent.transform.GetChild(1).GetComponent<Image>().sprite = timerFront;
                        
                        // Restarts the counters for the red phase; without resetting time2, the
                        // fill would start above 1.
                        timeAmt = timp2Gatit;
                        time = timeAmt;
                        time2 = 0;
                        fillImg.fillAmount = 0;
                    }
                }
            }
        }
    }
}
