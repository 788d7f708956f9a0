/*
 * Zooms a tutorial element from 0 to full size when VarManager.bolAnimScale is raised, its Image
 * is enabled and its scale is below 1. It clears that shared flag immediately. On completion it
 * sets LobbyTutorialManager.animText.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimZoomTutorial : MonoBehaviour {
	public float delayScale;
	AbstractGoTween _tweenScale;
	bool startAnim = true;

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(0f,0f,0f);
	}
	
	// Update is called once per frame
	void Update () {
		// Once the object reaches scale 1 the condition fails, so a later raise of the flag is
		// left for other objects.
		if(VarManager.bolAnimScale == true && transform.GetComponent<Image>().enabled == true && transform.localScale.x < 1f) {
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
	}

	void AnimScale() {
		_tweenScale = Go.to(transform, 0.3f, new GoTweenConfig().scale(1f,false).setEaseType(GoEaseType.BounceInOut).setDelay(0.1f));
		_tweenScale.setOnCompleteHandler((c) => {
			LobbyTutorialManager.animText = true;
			startAnim = true;
		});
	}
}
