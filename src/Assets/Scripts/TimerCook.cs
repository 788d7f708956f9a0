/*
 * Runs a two-phase cooking timer on a UI Image fill: a green phase whose length shrinks with
 * upgrades, then a red phase whose length grows with them. Start reads the slot index from
 * VarManager.intTigaie and registers the parent transform in ClientiManager.listTimerCook under
 * that index. It then computes both durations from Item.timerVerde and Item.timerRosu, using
 * per-station offsets. Update fills the image while the level is running. When the green phase
 * ends, it swaps the parent's first two child sprites and restarts the fill for the red phase,
 * which runs once and then leaves the timer full.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCook : MonoBehaviour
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
    /// Guards the switch to the red phase so it happens only once; once this is false, an expired
    /// timer does nothing more.
    /// </summary>
    bool bollNext = true;
    bool bolTutorial;

    void Start()
    {
        bolTutorial = false;
        
        indexTimer = VarManager.intTigaie;
        // Entries are keyed by slot, so a later timer on the same slot overwrites the earlier
        // reference.
        ClientiManager.listTimerCook[indexTimer] = transform.parent.transform;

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
            // HotDog
            case 4:
                if(VarManager.bolTutorialHD == true)
                {
                    bolTutorial = true;
                }
                break;
            // Pizza
            case 5:
                if(VarManager.bolTutorialPizza == true)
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
            // Each station uses its own block of timerVerde. For example, slot 1 on the Sanwich
            // station reads timerVerde[11] and levelTimpGatitS[1]. The result is the base minus
            // 0.5 s per level above 1.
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
                    timpGatit = Item.timerVerde[indexTimer+18] - 0.5f*(VarManager.levelTimpGatitBD[indexTimer]-1);
                    break;
                // HotDog
                case 4:
                    timpGatit = Item.timerVerde[indexTimer+26] - 0.5f*(VarManager.levelTimpGatitHD[indexTimer]-1);
                    break;
                // Pizza
                case 5:
                    timpGatit = Item.timerVerde[indexTimer+32] - 0.5f*(VarManager.levelTimpGatitP[indexTimer]-1);
                    break;
            }
        }

        // The red duration is computed even in tutorial but used only outside it. It adds 0.5 s
        // per level above 1, so a base of 4 s at level 2 lasts 4.5 s.
        switch (VarManager.statieCurenta)
        {
            // Clasic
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
                timp2Gatit = Item.timerRosu[indexTimer+12] + 0.5f*(VarManager.levelTimpGatitRedBD[indexTimer]-1);
                break;
            // HotDog
            case 4:
                timp2Gatit = Item.timerRosu[indexTimer+18] + 0.5f*(VarManager.levelTimpGatitRedHD[indexTimer]-1);
                break;
            // Pizza
            case 5:
                timp2Gatit = Item.timerRosu[indexTimer+20] + 0.5f*(VarManager.levelTimpGatitRedP[indexTimer]-1);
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
                fillImg.fillAmount = time2 / timeAmt;
            }
            else
            {
                // Tutorial timers stop after the green phase and never show the red sprites.
                if(bolTutorial == true)
                {
                    bollNext = false;
                }
                else
                {
                    if(bollNext == true)
                    {
                        bollNext = false;

                        // Relies on the parent's first two children being the back and front
                        // images of the timer.
                        transform.parent.transform.GetChild(0).GetComponent<Image>().sprite = timerBack;
                        transform.parent.transform.GetChild(1).GetComponent<Image>().sprite = timerFront;
                        

                        timeAmt = timp2Gatit;
                        time = timeAmt;
                        // time2 must be reset so the fill ratio starts again from 0 against the
                        // new red duration.
                        time2 = 0;
                        fillImg.fillAmount = 0;
                    }
                }
            }
        }
    }
}
