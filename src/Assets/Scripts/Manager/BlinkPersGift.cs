/*
 * Shows the first child's UI Image for 0.3 seconds after each random wait of 2 to 4 seconds, but
 * only while VarManager.giftTeamVideo is true. While that flag is false, the timer freezes.
 */
using UnityEngine;

public class BlinkPersGift : MonoBehaviour
{
    private float timeBlink;
    private bool blink, bolTutorial;
    // Start is called before the first frame update
    void Start()
    {
        timeBlink = Random.Range(2, 5);
    }

    // Update is called once per frame
    void Update()
    {
        if(VarManager.giftTeamVideo == true)
        {
            timeBlink -= Time.deltaTime;

            if (!blink)
            {
                if (timeBlink < 0)
                {
                    blink = true;
                    // The child is changed only if this Image is enabled, but blink still flips,
                    // so a hidden parent skips that phase's toggle.
                    if (GetComponent<UnityEngine.UI.Image>().enabled == true)
                    {
                        transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
                    }
                    timeBlink = 0.3f;
                }
            }
            else
            {
                if (timeBlink < 0)
                {
                    blink = false;

                    if (GetComponent<UnityEngine.UI.Image>().enabled == true)
                    {
                        transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
                    }
                    timeBlink = Random.Range(2, 5);
                }
            }
        }
    }
}
