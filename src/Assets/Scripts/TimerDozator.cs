/*
 * Times a cup being filled at the dispenser. It plays a dispenser sound and fills a UI Image over
 * the fill duration, then marks the cup full in the current station's state and destroys the
 * timer's parent. Start reads the cup slot from VarManager.intPahar and finds the object tagged
 * AudioDozator, which must exist. It also registers the parent in ClientiManager.listTimerDozator.
 * Update advances only while VarManager.bolLevel and ClientiManager.levelOn are both true.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerDozator : MonoBehaviour
{
    Image fillImg;

    float timeAmt;
    float time;
    float time2;
    int tmpIndex;
    GameObject _audioS;
    bool bolTutorial;
    /// <summary>
    /// Default duration: stations with no case in Start (Donuts, HotDog) keep these 8 seconds
    /// outside tutorial.
    /// </summary>
    float timpAnim = 8;

    void Start()
    {
        bolTutorial = false;
        tmpIndex = VarManager.intPahar;
        _audioS = GameObject.FindGameObjectWithTag("AudioDozator");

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
            timpAnim = 3.0f;
        }
        else
        {
            switch (VarManager.statieCurenta)
            {
                // Classic
                case 0:
                    // Base time minus 0.5 s per level above 1 for this cup: a base of 5 s at level
                    // 2 gives 4.5 s.
                    timpAnim = Item.timerVerde[3+tmpIndex] - 0.5f*(VarManager.levelPahare[tmpIndex]-1);
                    break;
                // Donuts
                case 1:
                    break;
                // Sanwich
                case 2:
                    timpAnim = Item.timerVerde[12+tmpIndex] - 0.5f*(VarManager.levelPahareS[tmpIndex]-1);
                    break;
                // BakeryDonuts
                case 3:
                    timpAnim = Item.timerVerde[20+tmpIndex] - 0.5f*(VarManager.levelPahareBD[tmpIndex]-1);
                    break;
                // Pizza
                case 5:
                    // Pizza uses one dispenser level for every cup rather than a per-cup level.
                    timpAnim = Item.timerVerde[34+tmpIndex] - 0.5f*(VarManager.levelDozatorP-1);
                    break;
            }
        }

        if(VarManager.bolSound == true)
        {
            // Plays clip 3 of that object's PlaySounds, but only when sound is enabled.
            _audioS.GetComponent<PlaySounds>().PlaySound(3, false);
        }

        ClientiManager.listTimerDozator[tmpIndex] = transform.parent.transform;

        timeAmt = timpAnim;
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
                // time counts down to the finish while time2 counts up for the fill ratio
                // time2/timeAmt.
                time -= Time.deltaTime;
                time2 += Time.deltaTime;
                fillImg.fillAmount = time2 / timeAmt;
            }
            else
            {
                // The cup state is a string; only Sanwich also notifies
                // ClientiManager.FinalDozator with the cup slot.
                switch (VarManager.statieCurenta)
                {
                    // Classic
                    case 0:
                        BurgerPlayVar.starePahare[tmpIndex] = "full";
                        break;
                    // Donuts
                    case 1:
                        break;
                    // Sanwich
                    case 2:
                        SandwichPlayVar.starePahare[tmpIndex] = "full";
                        ClientiManager.FinalDozator(tmpIndex);
                        break;
                    // BakeryDonuts
                    case 3:
                        BurgerDonutsPlayVar.starePahare[tmpIndex] = "full";
                        break;
                    // Pizza
                    case 5:
                        PizzaPlayVar.starePahare[tmpIndex] = "full";
                        break;
                }
                
                // Stops the dispenser sound only if it is still playing, before the timer object
                // is removed.
                if(_audioS.GetComponent<PlaySounds>().GetComponent<AudioSource>().isPlaying == true)
                {
                    _audioS.GetComponent<PlaySounds>().StopSound();
                }
                // Destroys the whole timer UI, so this component stops updating after marking the
                // cup once.
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
