/*
 * Keeps the object at scale 0 until VarManager.bolAnimObj is true. It then bounces to full size
 * once, after 0.1 × delayScale seconds. On completion, particular delayScale values act as signals
 * that raise other flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimZoomIn : MonoBehaviour {
	public float delayScale;
	AbstractGoTween _tweenScale;
	/// <summary>
	/// Never reset, so the zoom plays only once per instance.
	/// </summary>
	bool startAnim = true;

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(0f,0f,0f);
	}
	
	// Update is called once per frame
	void Update () {
		if(VarManager.bolAnimObj == true) {
			if(startAnim == true) {
				startAnim = false;
				AnimScale();
			}
		} else {
		}
	}

	void AnimScale() {
		// For example, delayScale 5 waits 0.5 seconds, and delayScale 100 waits 10 seconds.
		_tweenScale = Go.to(transform, 0.3f, new GoTweenConfig().scale(1f,false).setEaseType(GoEaseType.BounceInOut).setDelay(0.1f*delayScale));
		_tweenScale.setOnCompleteHandler((c) => {
			// With delayScale 100 the completion starts AnimScaleDouble objects and shows this
			// Image. In tutorial mode it also sets EndDayManager.animCerc.
			if(delayScale == 100) {
				VarManager.bolAnimScaleDouble = true;
				transform.GetComponent<Image>().enabled = true;
			}
			if(delayScale == 2) {
				VarManager.bolAnimScale = true;
			}
			if(delayScale == 100 && VarManager.bolTutorial == true) {
				EndDayManager.animCerc = true;
			}
			// With delayScale 5, the completion sets a different flag depending on whether
			// bolFinal, bolFinalFail or tutorial step 3 holds. With delayScale 3 it reacts to
			// bolFinalEx.
			if(delayScale == 5 && VarManager.bolFinal == false && VarManager.bolTutorial == true && VarManager.pasTutorial == 3) {
				PopPlayManager.bolAnimCerc = true;
			}
			if(delayScale == 5 && VarManager.bolFinal == true) {
				EndDayManager.animTextBol = true;
			}
			if(delayScale == 3 && VarManager.bolFinalEx == true) {
				EndDayLevelFinal.animTextBol = true;
			}
			if(delayScale == 5 && VarManager.bolFinalFail == true) {
				EndDayFail.animTextBol = true;
			}
		});
	}
}
