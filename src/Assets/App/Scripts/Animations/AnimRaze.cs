/*
 * Runs two endless, independent loops from Start. One pulses the scale between 0.8 and 1 every
 * half second. The other rotates the object about z between 180 and 0 degrees, taking 2.5 seconds
 * per turn. Each tween's completion handler starts the next one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimRaze : MonoBehaviour {
	AbstractGoTween _tweenScale;
	AbstractGoTween _tweenRotation;
	Transform _thisObj;
	Vector3 vectorRot;
	int directie;
	/// <summary>
	/// Static and shared by every instance; it becomes true the first time any instance finishes
	/// shrinking, and nothing here resets it.
	/// </summary>
	public static bool bolAnimAdvice = false;

	// Use this for initialization
	void Start () {
		_thisObj = transform;
		AnimCombo1();
		directie = 0;
		AnimRotation();
	}

	void AnimRotation() {
		// Flips directie before each turn: the first call targets 180 degrees, the next 0, and so
		// on.
		if(directie == 1) {directie = 0;} else {directie = 1;}
		vectorRot = new Vector3(0f, 0f, directie*180);
		_tweenRotation = Go.to(_thisObj, 2.5f, new GoTweenConfig().rotation(vectorRot,false));
		_tweenRotation.setOnCompleteHandler((c) => {
			AnimRotation();
		});
	}

	void AnimCombo1() {
		_tweenScale = Go.to(_thisObj, 0.5f, new GoTweenConfig().scale(0.8f,false));
		_tweenScale.setOnCompleteHandler((c) => {
			AnimCombo2();
		});
	}

	void AnimCombo2() {
		if(!bolAnimAdvice) {
			bolAnimAdvice = true;
		}
		_tweenScale = Go.to(_thisObj, 0.5f, new GoTweenConfig().scale(1f,false));
		_tweenScale.setOnCompleteHandler((c) => {
			AnimCombo1();
		});
	}
}
