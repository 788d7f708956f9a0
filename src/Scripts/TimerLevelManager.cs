using UnityEngine.UI;
using UnityEngine;

public class TimerLevelManager : MonoBehaviour
{

    Image fillImg;
    float timeAmt;
    float time, time2;
    // Start is called before the first frame update
    void Start()
    {
        timeAmt = VarManager.timeLevel;
        fillImg = GetComponent<Image>();
        time = timeAmt;
        fillImg.fillAmount = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (time > 0 && ClientiManager.levelOn)
        {
            time -= Time.deltaTime;
            time2 += Time.deltaTime;
            fillImg.fillAmount = time2 / timeAmt;
        }
    }
}
