/*
 * Bobs the object 0.3 units down and back in five-second legs while the Lobby scene is active.
 * Update uses startAnim as a latch: entering the Lobby starts the loop once. Leaving it destroys
 * the running tween and resets the latch, so the loop starts again on return.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimLobbyBoat : MonoBehaviour {

	private AbstractGoTween _tween;
	private Vector3 posIn;
	private Vector3 posOut;

	private bool startAnim = false;

	void Start () {

		posIn = new Vector3 (transform.position.x, transform.position.y, 0);
		posOut = new Vector3 (transform.position.x, transform.position.y - 0.3f, 0);

		startAnim = true;

	}

	void Update () {

		if (SceneManager.GetActiveScene ().name == "Lobby") {

			if (startAnim) {

				startAnim = false;

				AnimPosition1 ();
			}

		} else {

			if (!startAnim) {
				
				_tween.destroy ();

				startAnim = true;

			}

		}

	}

	private void AnimPosition1() {

		_tween = Go.to (transform, 5f, new GoTweenConfig ()
			.position (posOut)
		);
		_tween.setOnCompleteHandler ((c) => {

			AnimPosition2 ();

		} );

	}

	private void AnimPosition2() {

		_tween = Go.to (transform, 5f, new GoTweenConfig ()
			.position (posIn)
		);
		_tween.setOnCompleteHandler ((c) => {

			AnimPosition1 ();

		} );
	}
}
