/*
 * A radial fill timer for a drink dispenser. Start picks the run length from the current station,
 * its tutorial flag and upgrade level, registers the parent transform in
 * ClientiManager.listTimerDozator[0], and may start a dispenser sound. Update counts down while
 * VarManager.bolLevel and ClientiManager.levelOn are both set, filling the image from 0 toward 1.
 * When time runs out it marks the dispenser empty and the first empty cup slot full, spawns a
 * ready marker above that slot, resets the dispenser visuals, stops the sound and destroys the
 * parent object.
 */
using UnityEngine.UI;
using UnityEngine;

public class TimerFrappe : MonoBehaviour
{
    /// <summary>
    /// objGata is spawned over the filled slot at stations 1 and 4, objGataSuc at every other
    /// station.
    /// </summary>
    public Transform objGata, objGataSuc;
    /// <summary>
    /// Sprite shown on the dispenser's first child after a finished run at stations 1 and 4.
    /// </summary>
    public Sprite paharGol;
    Image fillImg;
    /// <summary>
    /// timpAnim keeps its default of 8 when no tutorial is active and the station is not 1, 4 or 5.
    /// </summary>
    float timeAmt, timpAnim = 8;
    /// <summary>
    /// time counts down from timeAmt to end the run, while time2 counts up from 0 to drive the fill
    /// ratio.
    /// </summary>
    float time, time2;
    GameObject _audioS;
    bool bolTutorial;
    /// <summary>
    /// Set only at station 4, from VarManager.intPahar, and otherwise left at 0, so station 5
    /// always reads timerVerde[34].
    /// </summary>
    int indexD;
    // Start is called before the first frame update
    void Start()
    {
        bolTutorial = false;
        // Each case sets bolTutorial from that station's own tutorial flag, and station 0 also
        // requires tutorial step 4.
        switch (VarManager.statieCurenta)
        {
            case 0:
                if (VarManager.bolTutorial && VarManager.pasTutorial == 4)
                {
                    bolTutorial = true;
                }
                break;
            case 1:
                if (VarManager.bolTutorialDonuts)
                {
                    bolTutorial = true;
                }
                break;
            case 2:
                if (VarManager.bolTutorialSandwich)
                {
                    bolTutorial = true;
                }
                break;
            case 3:
                if (VarManager.bolTutorialBD)
                {
                    bolTutorial = true;
                }
                break;
            case 4:
                if (VarManager.bolTutorialHD)
                {
                    bolTutorial = true;
                }
                indexD = VarManager.intPahar;
                break;
            case 5:
                if (VarManager.bolTutorialPizza)
                {
                    bolTutorial = true;
                }
                break;
        }
        _audioS = GameObject.FindGameObjectWithTag("AudioDozator");
        if (bolTutorial)
        {
            // Tutorial runs last a fixed 3 seconds, whatever the upgrade level.
            timpAnim = 3;
        }
        else
        {
            switch (VarManager.statieCurenta)
            {
                case 1:
                    // Each upgrade level above 1 takes half a second off the base time: a base of
                    // 6 at level 3 gives 6 - 0.5 * 2 = 5 seconds.
                    timpAnim = Item.timerVerde[9] - 0.5f * (VarManager.levelAparatFrappe - 1);
                    break;
                case 4:
                    // Each of the station 4 dispensers has its own base entry (30 + indexD) and
                    // its own upgrade level.
                    timpAnim = Item.timerVerde[30+ indexD] - 0.5f * (VarManager.levelAparatFrappeHD[indexD] - 1);
                    break;
                case 5:
                    timpAnim = Item.timerVerde[34 + indexD] - 0.5f * (VarManager.levelDozatorP - 1);
                    break;
            }
        }
        if (VarManager.bolSound)
        {
            _audioS.GetComponent<PlaySounds>().PlaySound(3, false);
        }


        ClientiManager.listTimerDozator[0] = transform.parent.transform;

        // timeAmt stays fixed for the whole run, so the fill ratio is always measured against the
        // full duration.
        timeAmt = timpAnim;
        fillImg = GetComponent<Image>();
        time = timeAmt;
        fillImg.fillAmount = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // While either flag is false, neither counter moves, so the timer pauses rather than
        // resets.
        if (VarManager.bolLevel && ClientiManager.levelOn)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
                time2 += Time.deltaTime;
                // With timeAmt 5, after 2 seconds time2 is 2 and the image is 0.4 filled.
                fillImg.fillAmount = time2 / timeAmt;
            }
            else
            {
                if (VarManager.statieCurenta == 1)
                {
                    DonutsPlayVar.stareDozator = "empty";
                    // Only the first empty slot is filled. If no slot is empty, no marker spawns,
                    // but the dispenser is still reset below.
                    for (int i=0; i< DonutsPlayVar.stareFrappe.Length;i++)
                    {
                        if (DonutsPlayVar.stareFrappe[i] == "empty")
                        {
                            DonutsPlayVar.stareFrappe[i] = "full";
                            if (VarManager.bolSound)
                            {
                                _audioS.GetComponent<PlaySounds>().StopSound();
                            }
                            // Records the chosen slot index in VarManager.locFrappe.
                            VarManager.locFrappe = i;
                            Vector2 locGata = new Vector2(DonutsPlayVar.listLocFrappe[i].position.x - 0.03f, DonutsPlayVar.listLocFrappe[i].position.y + 0.48f);
                            Instantiate(objGata,locGata , objGata.rotation);
                            break;
                        }
                    }
                    // Stops and disables both the dispenser's animator and its first child's
                    // animator, and sets the child's sprite to the empty cup.
                    DonutsFoodControl.dozator.GetComponent<Animator>().StopPlayback();
                    DonutsFoodControl.dozator.GetComponent<Animator>().enabled = false;
                    DonutsFoodControl.dozator.GetChild(0).GetComponent<SpriteRenderer>().sprite = paharGol;
                    DonutsFoodControl.dozator.GetChild(0).GetComponent<Animator>().StopPlayback();
                    DonutsFoodControl.dozator.GetChild(0).GetComponent<Animator>().enabled = false;
                }
                else if (VarManager.statieCurenta == 4)
                {
                    HotDogPlayVar.stareDozator[indexD] = "empty";
                    for (int i = 0; i < HotDogPlayVar.stareFrappe.Length; i++)
                    {
                        if (HotDogPlayVar.stareFrappe[i] == "empty")
                        {
                            HotDogPlayVar.stareFrappe[i] = "full";
                            if (VarManager.bolSound)
                            {
                                _audioS.GetComponent<PlaySounds>().StopSound();
                            }
                            VarManager.locFrappe = i;
                            Vector2 locGata = new Vector2(HotDogPlayVar.listLocFrappe[i].position.x - 0.04f, HotDogPlayVar.listLocFrappe[i].position.y + 0.36f);
                            Instantiate(objGata, locGata, objGata.rotation);
                            break;
                        }
                    }
                    HotDogFoodControl.dozator[indexD].GetComponent<Animator>().StopPlayback();
                    HotDogFoodControl.dozator[indexD].GetComponent<Animator>().enabled = false;
                    HotDogFoodControl.dozator[indexD].GetChild(0).GetComponent<SpriteRenderer>().sprite = paharGol;
                    HotDogFoodControl.dozator[indexD].GetChild(0).GetComponent<Animator>().StopPlayback();
                    HotDogFoodControl.dozator[indexD].GetChild(0).GetComponent<Animator>().enabled = false;
                }
                else
                {
                    // Every station other than 1 and 4 takes this branch and works on the
                    // PizzaPlayVar state.
                    PizzaPlayVar.dozator = "empty";
                    for (int i = 0; i < PizzaPlayVar.starePahare.Length; i++)
                    {
                        if (PizzaPlayVar.starePahare[i] == "empty")
                        {
                            PizzaPlayVar.starePahare[i] = "full";
                            if (VarManager.bolSound)
                            {
                                _audioS.GetComponent<PlaySounds>().StopSound();
                            }
                            VarManager.locFrappe = i;
                            Vector2 locGata = new Vector2(PizzaPlayVar.listPahare[i].position.x - 0.01f, PizzaPlayVar.listPahare[i].position.y + 0.22f);
                            Instantiate(objGataSuc, locGata, objGataSuc.rotation);
                            break;
                        }
                    }
                    PizzaFoodControl.paharDozator.transform.GetChild(4).GetComponent<Animator>().enabled = false;
                    PizzaFoodControl.paharDozator.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
                    // FinalDozator(0) is called only in this branch, with the same slot 0 used for
                    // listTimerDozator in Start.
                    ClientiManager.FinalDozator(0);
                }
                // The sound is stopped inside the loop only when a slot was filled. This check
                // also stops it whenever the source is still playing.
                if (_audioS.GetComponent<PlaySounds>().GetComponent<AudioSource>().isPlaying)
                {
                    _audioS.GetComponent<PlaySounds>().StopSound();
                }
                // Destroying the parent also removes this timer, so the completion block cannot
                // run a second time.
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
