/*
 * Hides the object at scale 0. Once VarManager.bolAnimObjPopOther turns true, it bounces to full
 * size after 0.1 × delayScale seconds. startAnim is never reset, so this plays once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimZoomInPop3 : MonoBehaviour {
	public float delayScale;
	AbstractGoTween _tweenScale;
	bool startAnim = true;

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(0f,0f,0f);
	}
	
	// Update is called once per frame
	void Update () {
		if(VarManager.bolAnimObjPopOther == true) {
			if(startAnim == true) {
				startAnim = false;
				AnimScale();
			}
		} else {
		}
	}

	void AnimScale() {
		// For example, delayScale 3 gives a 0.3 second delay.
		_tweenScale = Go.to(transform, 0.3f, new GoTweenConfig().scale(1f,false).setEaseType(GoEaseType.BounceInOut).setDelay(0.1f*delayScale));
		_tweenScale.setOnCompleteHandler((c) => {
			
		});
	}
}
