/*
 * Flies a coin sprite to a target over half a second, picking the target and final scale by
 * VarManager.bolFinalFail. When the tween completes it writes the score to the coins button and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimCoinsUI : MonoBehaviour {

	AbstractGoTween _tween;
    // Use this for initialization
    void Start () {
        Debug.Log("VarManager.bolFinalFail:   " + VarManager.bolFinalFail);
        if (VarManager.bolFinalFail == true)
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 0);
            _tween = Go.to(transform,0.5f, new GoTweenConfig()
                .position(EndDayFail.vectTweenCoins, isRelative: false)
                .scale(0.7f, isRelative: false));
        }
        else
        {
            _tween = Go.to(transform, 0.5f, new GoTweenConfig()
             .position(EndDayManager.vectTween, isRelative: false)
             .scale(0.3f, isRelative: false));
        }

        

        _tween.setOnCompleteHandler((c) =>
        {
            // The int cast truncates the score, so 12.9 shows as 12.
            VarManager.coinsButton.GetComponentInChildren<Text>().text = "" + (int)VarManager.scor;
            Destroy(transform.gameObject);
        });
	}
	
	
}   
