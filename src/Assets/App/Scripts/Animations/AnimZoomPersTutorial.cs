/*
 * Zooms a tutorial character to full size when VarManager.bolAnimScale is raised, its Image is
 * enabled and it is still smaller than 1. The same Update also runs an independent blink timer.
 * Every 2 to 4 seconds it shows the first child's Image for 0.3 seconds, but only while this
 * object's Image is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

public class AnimZoomPersTutorial : MonoBehaviour {
	public float delayScale;
	AbstractGoTween _tweenScale;
	bool startAnim = true;
	float timeBlink;
	bool blink;

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(0f, 0f, 0f);
		// The integer overload returns 2, 3 or 4 seconds.
		timeBlink = UnityEngine.Random.Range(2, 5);
	}
	
	// Update is called once per frame
	void Update () {
		if(VarManager.bolAnimScale == true && transform.GetComponent<Image>().enabled == true && transform.localScale.x < 1f) {
			// Clears the shared flag right away, so only this object's Update acts on the request.
			VarManager.bolAnimScale = false;
			if(startAnim == true) {
				startAnim = false;
				AnimScale();
			}
		} else {
			if(startAnim == false) {
				startAnim = true;
			}
		}

		// The blink alternates between two phases: waiting for a random 2 to 4 seconds, then
		// showing for 0.3 seconds.
		timeBlink -= Time.deltaTime;
		if(blink == false) {
			if(timeBlink < 0) {
				blink = true;
				if(transform.GetComponent<Image>().enabled == true) {
					transform.GetChild(0).GetComponent<Image>().enabled = true;
				}
				timeBlink = 0.3f;
			}
		} else {
			if(timeBlink < 0) {
				blink = false;
				if(transform.GetComponent<Image>().enabled == true) {
					transform.GetChild(0).GetComponent<Image>().enabled = false;
				}
				timeBlink = UnityEngine.Random.Range(2, 5);
			}
		}
	}

	void AnimScale() {
		_tweenScale = Go.to(transform, 0.3f, new GoTweenConfig().scale(1f,false).setEaseType(GoEaseType.BounceInOut).setDelay(0.1f));
		_tweenScale.setOnCompleteHandler((c) => {
			LobbyTutorialManager.animText = true;
			// Resetting here lets a later raise of the flag trigger again, but only while the
			// scale is still below 1.
			startAnim = true;
		});
	}
}
