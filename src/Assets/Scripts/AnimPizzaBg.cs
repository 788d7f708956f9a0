/*
 * Moves the animCatel sprite endlessly between x = -10 and x = 10 at height 1.5, each 25-second
 * tween's completion handler starting the opposite leg.
 */
using UnityEngine;

public class AnimPizzaBg : MonoBehaviour {
	public Transform animCatel;
	private AbstractGoTween _tweenCatel;
	private Vector3 vectCatel;

	void Start () {
		animCatel1 ();
	}

	void animCatel1(){
		// Unflipped on the leftward leg; animCatel2 sets flipX for the return.
		animCatel.GetComponent<SpriteRenderer> ().flipX = false;
		vectCatel = new Vector3 (-10, 1.5f, 0);
		_tweenCatel = Go.to (animCatel, 25f, new GoTweenConfig ().position (vectCatel));
		_tweenCatel.setOnCompleteHandler(c => {
			animCatel2 ();
		});
	}

	void animCatel2(){
		animCatel.GetComponent<SpriteRenderer> ().flipX = true;
		vectCatel = new Vector3 (10, 1.5f, 0);
		_tweenCatel = Go.to (animCatel, 25f, new GoTweenConfig ().position (vectCatel));
		_tweenCatel.setOnCompleteHandler(c => {
			animCatel1 ();
		});
	}
}
