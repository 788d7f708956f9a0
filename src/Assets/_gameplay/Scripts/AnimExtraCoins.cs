/*
 * Pops a reward label in with an elastic scale-up, then raises it while shrinking, and finally
 * destroys the parent Canvas object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimExtraCoins : MonoBehaviour {

    AbstractGoTween _tweenScale;
    Transform _thisObj;
    Vector3 vectorPos;
    int tipClient;
	// Use this for initialization
	void Start () {
        _thisObj = transform;
        tipClient = ClientiManager.indexTipClient;
        // Shows the client type's coin level minus one, so a level of 3 reads "+ 2".
        gameObject.transform.GetChild(0).GetComponentInChildren<Text>().text = "+ " + (VarManager.levelCoinsClienti[tipClient] - 1);
        // The rise target is fixed here at Start, one unit above the position at that moment.
        vectorPos = new Vector3(_thisObj.position.x, _thisObj.position.y + 1f, 0f);
        _thisObj.localScale = new Vector3(0.1f, 0.1f, 0);
        _tweenScale = Go.to(_thisObj, 0.7f, new GoTweenConfig()
            .scale(1f, isRelative: false)
            .setEaseType(GoEaseType.ElasticOut));
        _tweenScale.setOnCompleteHandler((c) => AnimCombo1());
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void AnimCombo1()
    {
        _tweenScale = Go.to(_thisObj, 0.2f, new GoTweenConfig()
             .position(vectorPos, isRelative: false)
             .scale(0.1f, isRelative: false));
        _tweenScale.setOnCompleteHandler((c) => Destroy(transform.parent.GetComponent<Canvas>().gameObject));
    }
}
