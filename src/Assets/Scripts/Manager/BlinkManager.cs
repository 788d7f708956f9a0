/*
 * Shows the first child's SpriteRenderer for 0.3 seconds after a random wait of 2 to 4 seconds,
 * then repeats. The child is switched only while this object's own SpriteRenderer is enabled, but
 * the timer keeps cycling either way.
 */
using UnityEngine;

public class BlinkManager : MonoBehaviour
{
    private float timeBlink;
    private bool blink;
    // Start is called before the first frame update
    void Start()
    {
        // This is the integer overload, so the upper bound 5 is excluded and the waits are 2, 3 or
        // 4 whole seconds.
        timeBlink = Random.Range(2, 5);
    }

    // Update is called once per frame
    void Update()
    {
        timeBlink -= Time.deltaTime;

        if (!blink)
        {
            if (timeBlink < 0)
            {
                blink = true;
                if (GetComponent<SpriteRenderer>().enabled == true)
                {
                    transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                }
                timeBlink = 0.3f;
            }
            }
        else
        {
            if (timeBlink < 0)
            {
                blink = false;
                if (GetComponent<SpriteRenderer>().enabled == true)
                {
                    transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
                timeBlink = Random.Range(2, 5);
            }
        }
    }
}
