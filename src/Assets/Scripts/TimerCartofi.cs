/*
 * Fills a UI Image from 0 to 1 over a cooking time, then destroys the timer's parent object. Start
 * checks whether the current station is in its tutorial, which fixes the time at 3 seconds.
 * Otherwise it derives the time from Item.timerVerde and an upgrade level. Update advances the
 * fill only while VarManager.bolLevel and ClientiManager.levelOn are both true, so the timer
 * freezes whenever either is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCartofi : MonoBehaviour
{
    Image fillImg;

    float timeAmt;
    float time;
    float timpGatit;
    float time2;
    bool bolTutorial;

    void Start()
    {
        bolTutorial = false;

        // Only the Classic station also requires tutorial step 4; the others need just their own
        // tutorial flag.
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
        }


        if(bolTutorial == true)
        {
            timpGatit = 3.0f;
        }
        else
        {
            switch (VarManager.statieCurenta)
            {
                // Classic
                case 0:
                    // Each upgrade level above 1 takes 0.5 s off the base time: a base of 6 s at
                    // level 3 gives 6 - 0.5*2 = 5 s.
                    timpGatit = Item.timerVerde[2] - 0.5f*(VarManager.levelTimpGatit[3]-1); 
                    break;
                // Donuts
                case 1:
                    break;
                // Sanwich
                case 2:
                    timpGatit = Item.timerVerde[17] - 0.5f*(VarManager.levelToaster-1); 
                    break;
                // BakeryDonuts
                case 3:
                    break;
                // HotDog
                case 4:
                    // The fryer index picks both the timerVerde entry (offset 28) and the HotDog
                    // level entry (offset 2).
                    timpGatit = Item.timerVerde[VarManager.intFriteuza+28] - 0.5f*(VarManager.levelTimpGatitHD[2+VarManager.intFriteuza]-1); 
                    break;
            }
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
                // time counts down to decide when to stop, while time2 counts up from 0 for the
                // fill ratio, so fillAmount rises as the time runs out.
                time2 += Time.deltaTime;
                fillImg.fillAmount = time2 / timeAmt;
            }
            else
            {
                // Removes the whole timer UI, not just this Image.
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
