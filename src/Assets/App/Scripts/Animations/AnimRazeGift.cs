/*
 * Rotates the object endlessly about z, alternating between 180 and 0 degrees every 2.5 seconds.
 * Each tween's completion handler starts the next turn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimRazeGift : MonoBehaviour {
	AbstractGoTween _tweenRotation;
	Transform _thisObj;
	Vector3 vectorRot;
	int directie;
	public static bool bolAnimAdvice = false;

	// Use this for initialization
	void Start () {
		_thisObj = transform;
		directie = 0;
		AnimRotation();
	}

	void AnimRotation() {
		// Toggling first means the first turn targets 180 degrees.
		if(directie == 1) {directie = 0;} else {directie = 1;}
		vectorRot = new Vector3(0f, 0f, directie*180);
		_tweenRotation = Go.to(_thisObj, 2.5f, new GoTweenConfig().rotation(vectorRot,false));
		_tweenRotation.setOnCompleteHandler((c) => {
			AnimRotation();
		});
	}
}
