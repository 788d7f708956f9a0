/*
 * Remembers the object's starting scale, then hides it. Once VarManager.bolAnimObjPop is true, it
 * bounces back to that scale after 0.1 × delayScale seconds. This happens only once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimZoomInPop2 : MonoBehaviour {
	public float delayScale;
	AbstractGoTween _tweenScale;
	float scaleIn;
	bool startAnim = true;

	// Use this for initialization
	void Start () {
		// A zero or negative x scale would zoom to nothing or flip the object, so 1 is used
		// instead.
		if(transform.localScale.x > 0) {
			scaleIn = transform.localScale.x;
		} else {
			scaleIn = 1f;
		}
		transform.localScale = new Vector3(0f,0f,0f);
	}
	
	// Update is called once per frame
	void Update () {
		if(VarManager.bolAnimObjPop == true) {
			if(startAnim == true) {
				startAnim = false;
				AnimScale();
			}
		} else {
		}
	}

	void AnimScale() {
		// The remembered x value is applied uniformly, so a non-uniform original scale becomes
		// uniform.
		_tweenScale = Go.to(transform, 0.3f, new GoTweenConfig().scale(scaleIn,false).setEaseType(GoEaseType.BounceInOut).setDelay(0.1f*delayScale));
		_tweenScale.setOnCompleteHandler((c) => {
			
		});
	}
}
