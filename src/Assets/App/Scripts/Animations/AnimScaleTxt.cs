/*
 * Works like AnimScale, but its trigger is the object's own SpriteRenderer being enabled. While
 * enabled, it bounces from 0 to 0.9 with no delay, then loops between scaleOut1 and scaleOut2, one
 * second per leg. When the renderer is disabled, it destroys the tween and hides the object. Start
 * also stores this transform in VarManager.txtWaitTornada.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimScaleTxt : MonoBehaviour {
	public int tipScale;
	AbstractGoTween _tweenScale;
	float scaleIn;
	float scaleOut1;
	float scaleOut2;
	/// <summary>
	/// True while idle, so each change of the renderer's state is handled once.
	/// </summary>
	bool startAnim = true;
	Transform _thisObj;

	// Use this for initialization
	void Start () {
		scaleIn = transform.localScale.x;
		// tipScale 0 gives 0.9 then 1; otherwise 1 then 0.9.
		if(tipScale == 0) {
			scaleOut1 = 0.9f;
			scaleOut2 = 1f;
		} else {
			scaleOut2 = 0.9f;
			scaleOut1 = 1f;
		}
		_thisObj = transform;
		transform.localScale = new Vector3(0f, 0f, 0f);
		VarManager.txtWaitTornada = transform;
	}

	// Update is called once per frame
	void Update () {
		// Needs a SpriteRenderer on this object, which is looked up every frame.
		if(transform.GetComponent<SpriteRenderer>().enabled == true) {
			if(startAnim == true) {
				startAnim = false;
				AnimScale3();
			}
		} else {
			if(startAnim == false) {
				startAnim = true;
				_tweenScale.destroy();
				_thisObj.localScale = new Vector3(0f, 0f, 0f);
			}
		}
	}

	void AnimScale3() {
		_tweenScale = Go.to(transform, 0.3f, new GoTweenConfig().scale(0.9f,false).setEaseType(GoEaseType.BounceInOut));
		_tweenScale.setOnCompleteHandler((c) => {
			AnimScale1();
		});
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
