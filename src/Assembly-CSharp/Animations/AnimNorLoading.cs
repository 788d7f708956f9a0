/*
 * Plays a cloud transition during scene loading. The Image stays hidden until VarManager.bolLoad
 * is true and VarManager.sceneIntName differs from the active scene. GoNor then jumps the cloud
 * 850 by 450 units away, in a direction set by tipAnim, and tweens it back over one second; after
 * that it is hidden and norStatic is shown. bolAnim stops the flight from repeating within one
 * load, and once bolLoad clears, bolAnim is reset and norStatic hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AnimNorLoading : MonoBehaviour {

	public int tipAnim;
	public Transform norStatic;

	private AbstractGoTween _tween;
	private Vector3 vectTween;
	private Vector3 vectIn;

	private bool bolAnim;	// starAnim nori de inceput, nu poate fi repetat
	private bool startBol;
	private string sceneIn;

	void Start () {

		startBol = true;
		bolAnim = true;

		transform.GetComponent<Image> ().enabled = false;
	}
	
	void GoNor() {

		// The current position is saved first as the point the cloud returns to.
		vectIn = new Vector3 (transform.position.x, transform.position.y, 0);

		transform.GetComponent<Image> ().enabled = true;
		norStatic.GetComponent<Image> ().enabled = false;

		if (tipAnim == 0) {
			
			vectTween = new Vector3 (transform.position.x + 850, transform.position.y + 450, 0);

		} else {
			
			vectTween = new Vector3 (transform.position.x - 850, transform.position.y - 450, 0);

		}

		// pozitia asteptata
		_tween = Go.to (transform, 0.01f, new GoTweenConfig ()
			.position (vectTween)
		);
		_tween.setOnCompleteHandler ((c) => {

			transform.GetComponent<Image> ().enabled = true;

			AnimNori ();

		} );

	}

	void Update () {

		if (VarManager.bolLoad) {
			
			if (VarManager.sceneIntName != SceneManager.GetActiveScene ().name && bolAnim) {

				bolAnim = false;
				GoNor ();

			}

		} else {

			if (bolAnim == false) {

				bolAnim = true;

				startBol = true;

				norStatic.GetComponent<Image> ().enabled = false;

			}

		}

	}

	void AnimNori(){

		Debug.Log ("VectIn Nor  " + transform.name + "  :    " + vectIn);

		_tween = Go.to (transform, 1f, new GoTweenConfig ()
			.position (vectIn)
		);
		_tween.setOnCompleteHandler ((c) => {

			transform.GetComponent<Image> ().enabled = false;
			norStatic.GetComponent<Image> ().enabled = true;

		} );

	}

}
