/*
 * Pulses the object between 0.9 and 1 while the active scene is "Lobby" and
 * VarManager.levelsValue[level] equals 1. The first time that condition fails after the pulse has
 * started, the component disables itself and destroys the tween. It leaves the scale wherever the
 * tween stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimScaleLevel : MonoBehaviour {
	/// <summary>
	/// Index into VarManager.levelsValue, so it must be within that array's bounds.
	/// </summary>
	public int level;
	AbstractGoTween _tweenScale;
	float scaleIn;
	float scaleOut1;
	float scaleOut2;
	bool startAnim = true;
	Transform _thisObj;

	// Use this for initialization
	void Start () {
		scaleIn = transform.localScale.x;
		scaleOut1 = 0.9f;
		scaleOut2 = 1f;
		_thisObj = transform;
	}

	// Update is called once per frame
	void Update () {
		if(VarManager.levelsValue[level] == 1 && SceneManager.GetActiveScene().name == "Lobby") {
				if(startAnim == true) {
					startAnim = false;
					AnimScale1();
				}
		} else {
			if(startAnim == false) {
				startAnim = true;
				// Disabling stops Update, so the pulse cannot restart unless something re-enables
				// the component.
				GetComponent<AnimScaleLevel>().enabled = false;
				_tweenScale.destroy();
			}
		}
	}

	void AnimScale1() {
		_tweenScale = Go.to(_thisObj, 1f, new GoTweenConfig().scale(scaleOut1,false));
		_tweenScale.setOnCompleteHandler((c) => {
			AnimScale2();
		});
	}

	void AnimScale2() {
		_tweenScale = Go.to(_thisObj, 1f, new GoTweenConfig().scale(scaleOut2,false));
		_tweenScale.setOnCompleteHandler((c) => {
			AnimScale1();
		});
	}
}
