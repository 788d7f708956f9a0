/*
 * Drifts the object 100 units right over 90 seconds and back again. Each leg starts the next one
 * only if the active scene is named Lobby.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimLobbyBalon : MonoBehaviour {

	private AbstractGoTween _tween;
	private Vector3 posIn;
	private Vector3 posOut;

	void Start () {

		posIn = new Vector3 (transform.position.x, transform.position.y, 0);
		posOut = new Vector3 (transform.position.x + 100, transform.position.y , 0);

		AnimPosition1 ();
	}

	void Update () {

	}

	private void AnimPosition1() {

		_tween = Go.to (transform, 90f, new GoTweenConfig ()
			.position (posOut)
		);
		_tween.setOnCompleteHandler ((c) => {

			// If a leg finishes in any other scene, no new tween is started and the drift stops.
			if (SceneManager.GetActiveScene ().name == "Lobby") {

				AnimPosition2 ();

			}

		} );

	}

	private void AnimPosition2() {

		_tween = Go.to (transform, 90f, new GoTweenConfig ()
			.position (posIn)
		);
		_tween.setOnCompleteHandler ((c) => {

			if (SceneManager.GetActiveScene ().name == "Lobby") {

				AnimPosition1 ();

			}

		} );
	}
}
