/*
 * Switches this UI Image between text[0] and text[1] every half second while the Image is enabled,
 * and pauses otherwise. The first switch, after 0.5 seconds, shows text[0], and text needs at
 * least two sprites.
 */
using UnityEngine;

public class ChangeText : MonoBehaviour
{
    public Sprite[] text;
    float timpSta;
    int pozitie;
    // Start is called before the first frame update
    void Start()
    {
        pozitie = 0;
        timpSta = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<UnityEngine.UI.Image>().enabled == true)
        {
            timpSta -= Time.deltaTime;

            if (timpSta < 0)
            {
                GetComponent<UnityEngine.UI.Image>().sprite = text[pozitie];

                timpSta = 0.5f;

                if (pozitie == 0)
                {
                    pozitie = 1;
                }
                else
                {
                    pozitie = 0;
                }
            }
        }
    }
}
