/*
 * Floats the object 0.1 units up from its start and back, one second each way, with AnimPosition1
 * and AnimPosition2 starting each other on completion so the loop never ends.
 */
using UnityEngine;

public class AnimLevelUnlock : MonoBehaviour {

	Transform pop;

	AbstractGoTween _tween;
	Vector3 posIn;
	Vector3 posOut;

	void Start () {

		pop = transform;

		posIn = new Vector3 (transform.position.x, transform.position.y, 0);
		posOut = new Vector3 (transform.position.x, transform.position.y + 0.1f, 0);

		AnimPosition1 ();
	}

	private void AnimPosition1() {

		_tween = Go.to (pop, 1f, new GoTweenConfig ()
			.position (posOut)
		);
		_tween.setOnCompleteHandler ((c) => {

			Debug.Log (posOut);

			AnimPosition2 ();

		} );

	}

	private void AnimPosition2() {

		_tween = Go.to (pop, 1f, new GoTweenConfig ()
			.position (posIn)
		);
		_tween.setOnCompleteHandler ((c) => {

			AnimPosition1 ();

		} );

	}
}
