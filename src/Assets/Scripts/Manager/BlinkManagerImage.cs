/*
 * Makes the first child's UI Image appear for 0.3 seconds after a random wait of 2 to 4 seconds.
 * Start checks the current station index once and reads that station's tutorial flag. Update runs
 * the cycle only while loading, that tutorial flag or another popup is active. The timer counts
 * down only while this object's own Image is enabled.
 */
using UnityEngine;

public class BlinkManagerImage : MonoBehaviour
{
    private float timeBlink;
    private bool blink, bolTutorial;
    // Start is called before the first frame update
    void Start()
    {
        timeBlink = Random.Range(2, 5);
        bolTutorial = false;
        // Indexes 0 to 5 each read their own tutorial flag. Any other index leaves bolTutorial
        // false, so blinking then depends only on the load and popup flags.
        switch (VarManager.statieCurenta)
        {
            case 0:
                if (VarManager.bolTutorial==true)
                {
                    bolTutorial = true;
                }
                break;

            case 1:
                if (VarManager.bolTutorialDonuts == true)
                {
                    bolTutorial = true;
                }
                break;

            case 2:
                if (VarManager.bolTutorialSandwich == true)
                {
                    bolTutorial = true;
                }
                break;

            case 3:
                if (VarManager.bolTutorialBD == true)
                {
                    bolTutorial = true;
                }
                break;

            case 4:
                if (VarManager.bolTutorialHD == true)
                {
                    bolTutorial = true;
                }
                break;

            case 5:
                if (VarManager.bolTutorialPizza == true)
                {
                    bolTutorial = true;
                }
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(VarManager.bolLoad || bolTutorial || VarManager.bolPopOther)
        { 
            // While the Image is hidden the timer pauses without resetting, so the wait resumes
            // where it stopped.
            if (GetComponent<UnityEngine.UI.Image>().enabled == true)
            {
                timeBlink -= Time.deltaTime;

                if (!blink)
                {
                    if (timeBlink < 0)
                    {
                        blink = true;

                        transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;

                        timeBlink = 0.3f;
                    }
                }
                else
                {
                    if (timeBlink < 0)
                    {
                        blink = false;

                        transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;

                        timeBlink = Random.Range(2, 5);
                    }
                }
            }
        }
    }
}
