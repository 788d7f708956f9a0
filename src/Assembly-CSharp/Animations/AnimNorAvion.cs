/*
 * Moves the object by tween in one of four ways chosen by tipAnim, passing control on through
 * shared flags and scene loads. Mode 0 moves it to the stored camera position and, for the object
 * named norJos, enables VarManager.popNori. Mode 1 waits 0.5 s, flies 20 right and 10 down over 3
 * s, then loads Harta and destroys VarManager.popAnimAvion. Mode 2 pushes it 10 right and 5 up,
 * and any other value pushes it 10 left and 5 down and then calls HartaGameManager.FinalAnimNori.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimNorAvion : MonoBehaviour {

	public int tipAnim;

	private AbstractGoTween _tween;
	private Vector3 vectTween;
	private Vector3 vectIn;
	/// <summary>
	/// Set while the return tween runs, so Update does not restart it each frame.
	/// </summary>
	private bool bolBack = false;

	void Start () {

		if (tipAnim == 0) {
			
			vectTween = new Vector3 (VarManager.positionCamera.x, VarManager.positionCamera.y, 0);

			Debug.Log (transform.localPosition);

			_tween = Go.to (transform, 1f, new GoTweenConfig ()
				.position (vectTween)
			);
			_tween.setOnCompleteHandler ((c) => {

				if (transform.name == "norJos") {

					VarManager.popNori.enabled = true;

				}

			} );

		} else if(tipAnim == 1){

			vectTween = new Vector3 (VarManager.positionCamera.x + 20, VarManager.positionCamera.y - 10, 0);

			_tween = Go.to (transform, 3f, new GoTweenConfig ()
				.position (vectTween)
				.setDelay(0.5f)
			);
			_tween.setOnCompleteHandler ((c) => {

				SceneManager.LoadScene ("Harta");

				VarManager.animAvionBol = false;
				Destroy(VarManager.popAnimAvion.gameObject);

			} );

		} else if(tipAnim == 2){

			vectIn = new Vector3 (transform.position.x, transform.position.y, 0);
			vectTween = new Vector3 (transform.position.x + 10, transform.position.y+5, 0);

			Debug.Log (transform.localPosition);

			_tween = Go.to (transform, 1f, new GoTweenConfig ()
				.position (vectTween)
			);

		} else {

			vectIn = new Vector3 (transform.position.x, transform.position.y, 0);
			vectTween = new Vector3 (transform.position.x - 10, transform.position.y-5, 0);

			Debug.Log (transform.localPosition);

			_tween = Go.to (transform, 1f, new GoTweenConfig ()
				.position (vectTween)
			);
			_tween.setOnCompleteHandler ((c) => {

				HartaGameManager.FinalAnimNori ();

			} );

		}
	}
	
	void Update () {

		// The return starts only in the Harta scene, once HartaGameManager.animNoriBack is raised.
		if (SceneManager.GetActiveScene ().name == "Harta") {

			if (HartaGameManager.animNoriBack && !bolBack) {

				BackNoriHarta ();

			}

		}

	}

	void BackNoriHarta() {

		bolBack = true;
		_tween = Go.to (transform, 1f, new GoTweenConfig ()
			.position (vectIn)
		);
		_tween.setOnCompleteHandler ((c) => {

			bolBack = false;
			// The shared flag is cleared here so that no object starts another return after the
			// scene changes.
			HartaGameManager.animNoriBack = false;

			// The load flags are raised before Lobby loads.
			VarManager.bolLoad = true;
			VarManager.popLoad.enabled = true;

			SceneManager.LoadScene ("Lobby");

		} );

	}

}
