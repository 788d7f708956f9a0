/*
 * Runs the waiting timer shown above one client slot. It counts down the client's patience, fills
 * a radial image with the elapsed share, and adds back a fixed bonus each time the client is
 * served. Start reads the slot and client chosen by ClientiManager, registers the parent transform
 * there and sizes the timer from upgrade levels. Update shares per-slot state with ClientiManager
 * through its static arrays, keyed by slot. Below five seconds the parent turns red and pulses
 * through AnimTimer and AnimTimer2, which restart each other; when time runs out the client object
 * is removed unless a tutorial is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerClientsManager : MonoBehaviour
{
    Image fillImg;

    /// <summary>
    /// Full wait length, used as the divisor for the fill ratio.
    /// </summary>
    float timeAmt;
    /// <summary>
    /// Remaining seconds, counting down; time2 counts elapsed seconds up, and the two move by the
    /// same amounts in opposite directions.
    /// </summary>
    float time;
    int slot;
    int indexClient;
    float timpAsteptare;
    float time2;
    /// <summary>
    /// True while the red warning is off; set false when the pulse starts, and back to true when a
    /// serve lifts time to five seconds or more.
    /// </summary>
    bool startTween = true;
    /// <summary>
    /// Once set, it stops the pulse chain in AnimTimer and AnimTimer2 and keeps the
    /// last-half-second cleanup from running twice.
    /// </summary>
    bool destroyTween;
    float procent;
    Color colorIn;
    Vector3 scaleIn;
    bool bolTutorial;

    void Start()
    {
        bolTutorial = false;
        

        // The tutorial flag is true only when the current station's tutorial is active (for
        // Classic, only at tutorial step 4); a tutorial client is not removed when its time runs
        // out.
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


        // Slot and client index come from ClientiManager's current values, so this component must
        // start right after they are set for the new client.
        slot = ClientiManager.slotLiber;
        indexClient = ClientiManager.choice;

        ClientiManager.listTimer[slot] = transform.parent.transform;

        // Example: waitWaiterLevel 10 with a client level of 3 gives 10 + 2*0.5 = 11 seconds.
        timpAsteptare = VarManager.waitWaiterLevel + (VarManager.levelTimpAsteptareClienti[indexClient]-1)*0.5f;
        // This is the bonus added per serve, as a percentage of the wait time; a station value of
        // 10 with 11 seconds of wait gives 1.1 seconds.
        procent = Item.timeProcent[VarManager.statieCurenta]  / 100.0f* timpAsteptare;

        // The original color and scale are saved so the warning pulse can be undone if a serve
        // lifts the time back up.
        colorIn = transform.parent.transform.GetChild(0).GetComponent<Image>().color;
        scaleIn = transform.parent.transform.localScale;

        timeAmt = timpAsteptare;
        fillImg = GetComponent<Image>();  
        time = timeAmt;
        fillImg.fillAmount = 0;

        // The parent canvas starts hidden; nothing in this component turns it back on.
        transform.parent.transform.GetComponent<Canvas>().enabled = false;
    }

    void Update()
    {
        // The timer only advances while a level is active and this slot holds a client.
        if(VarManager.bolLevel == true && ClientiManager.levelOn == true && ClientiManager.stareSlot[slot] == "full") 
        {
            if(ClientiManager.stareSlot[slot] != "verificatGata")
            {
                if(time > 0)
                {
                    time -= Time.deltaTime;
                    time2 += Time.deltaTime;

                    // The serve flag for this slot is cleared here, so each serve adds the bonus
                    // only once.
                    if(ClientiManager.servitClient[slot] == true)
                    {
                        ClientiManager.servitClient[slot] = false;

                        time += procent;
                        time2 -= procent;

                        // Elapsed time is clamped at zero, so the fill does not go negative when
                        // the bonus is larger than the time that has elapsed.
                        if(time2 < 0)
                        {
                            time2 = 0;
                        }

                        // Leaving the warning zone restores the saved colors and scale and
                        // destroys the pulse tween.
                        if(time >= 5.0f && startTween == false)
                        {
                            startTween = true;
                            transform.parent.transform.GetChild(0).GetComponent<Image>().color = colorIn;
                            transform.parent.transform.GetChild(1).GetComponent<Image>().color = colorIn;
                            transform.parent.transform.localScale = scaleIn;
                            ClientiManager.listTweenTimer[slot].destroy();
                        }
                    }

                    fillImg.fillAmount = time2 / timeAmt;

                        // Entering the last five seconds turns both child images red and starts
                        // the pulse once.
                        if(time < 5.0f && startTween == true)
                        {
                            startTween = false;
                            transform.parent.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 0, 0, 1);
                            transform.parent.transform.GetChild(1).GetComponent<Image>().color = new Color(1, 0, 0, 1);
                            AnimTimer();
                        }
                        else if(time < 0.5 && destroyTween == false)
                        {
                            // In the last half second the pulse tween is completed and destroyed
                            // once; any exception is swallowed.
                            destroyTween = true;
                            
                            try
                            {
                                ClientiManager.listTweenTimer[slot].complete();
                                ClientiManager.listTweenTimer[slot].destroy();
                            }
                            catch
                            {
                                
                            }
                            
                        }
                }
                else if(ClientiManager.stareSlot[slot] != "verificat" && ClientiManager.stareSlot[slot] != "verificatGata" && ClientiManager.tweenBolSlot[slot] == false && ClientiManager.stareSlot[slot] != "servePower")
                {
                    // Time is up and the slot is not verified, finished or power-served and has no
                    // tween flagged, so the pulse is stopped first.
                    try
                    {
                        ClientiManager.listTweenTimer[slot].destroy();
                    }
                    catch
                    {
                                
                    }

                    // Outside any tutorial, the client object is destroyed and the slot state is
                    // set to animPleaca.
                    if(!bolTutorial && !VarManager.bolTutorialTornada)
                    {
                        Destroy(transform.parent.transform.gameObject);

                        ClientiManager.stareSlot[slot] = "animPleaca";
                    }
                }
            }
            else
            {
                if(ClientiManager.listTweenTimer[slot] != null)
                {
                    ClientiManager.listTweenTimer[slot].destroy();
                }

                try
                {
                    Destroy(transform.parent.transform.gameObject);
                }
                catch
                {
                    
                }
                
            }
        }
    }

    /// <summary>
    /// Scales the parent up to 0.012 over 0.2 seconds, then hands off to AnimTimer2, which scales
    /// back to 0.01 and calls this again. The loop ends once destroyTween is set; if the level has
    /// stopped, the stored tween is destroyed instead. Each tween is stored in listTweenTimer[slot]
    /// so that Update can complete or destroy it.
    /// </summary>
    void AnimTimer()
    {
        if(destroyTween == false)
        {
            if(VarManager.bolLevel == true)
            {
                ClientiManager.listTweenTimer[slot] = Go.to(transform.parent.transform, 0.2f, new GoTweenConfig().scale(0.012f));
                ClientiManager.listTweenTimer[slot].setOnCompleteHandler(c => // 'c' is the tween object, not needed here
                {
                    AnimTimer2();
                });
            }
            else
            {
                try
                {
                    ClientiManager.listTweenTimer[slot].destroy();
                }
                catch
                {
                    
                }
            }
        }
    }

    /// <summary>
    /// This is the second half of the pulse and mirrors AnimTimer with the smaller scale.
    /// </summary>
    void AnimTimer2()
    {
        if(destroyTween == false)
        {
            if(VarManager.bolLevel == true)
            {
                
                ClientiManager.listTweenTimer[slot] = Go.to(transform.parent.transform, 0.2f, new GoTweenConfig().scale(0.01f));
                ClientiManager.listTweenTimer[slot].setOnCompleteHandler(c => // 'c' is the tween object, not needed here
                {
                    AnimTimer();
                });
            }
            else
            {
                try
                {
                    ClientiManager.listTweenTimer[slot].destroy();
                }
                catch
                {
                    
                }
            }
        }
    }
}
