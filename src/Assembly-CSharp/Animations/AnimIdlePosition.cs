/*
 * Pops the object in from zero scale and then bobs it up and down while the shared flag
 * VarManager.bolAnimObjPop is set, and snaps it back to rest at zero scale when the flag clears.
 * Update catches each change of the flag through startAnim. AnimScale grows the object after a
 * one-second delay and records its rest point and two turn points. AnimScale1 and AnimScale2 then
 * start each other from their completion handlers until the flag drops.
 */
using UnityEngine;
using System;

public class AnimIdlePosition : MonoBehaviour {

	private int tipScale = 0;
	private int viteza = 0;

	private AbstractGoTween _tweenScale;
	private AbstractGoTween _tween;
	private Vector3 posIn;
	private Vector3 posOut1;
	private Vector3 posOut2;

	private bool startAnim = true;

	void Start () {

		transform.localScale = new Vector3 (0, 0, 0);

	}

	void Update () {

		if (VarManager.bolAnimObjPop) {

			if (startAnim) {

				startAnim = false;

				// Range with int bounds excludes the top, so tipScale is 0 or 1 and picks whether
				// the first leg goes down or up.
				tipScale = UnityEngine.Random.Range (0, 2);

				// viteza is 1 to 4, so each bob leg lasts 0.7 s to 2.8 s.
				viteza = UnityEngine.Random.Range (1, 5);

				AnimScale ();

			}

		} else {

			if (!startAnim) {

				startAnim = true;

				// startAnim is false only after AnimScale has run, so _tweenScale is already set
				// here.
				_tweenScale.destroy ();

				_tween = Go.to (transform, 0.01f, new GoTweenConfig ()
					.position (posIn)
					.scale (0)
				);

			}

		}

	}

	private void AnimScale() {

		posIn = new Vector3 (transform.position.x, transform.position.y, 0);
		_tweenScale = Go.to (transform, 0.2f, new GoTweenConfig ()
			.scale (1)
			.setDelay(1)
		);
		_tweenScale.setOnCompleteHandler ((c) => {

			// Positions are read again once the scale tween ends, and z is flattened to 0.
			posIn = new Vector3 (transform.position.x, transform.position.y, 0);
			if (tipScale == 0) {

				posOut1 = new Vector3 (transform.position.x, transform.position.y - 0.1f, 0);

				posOut2 = new Vector3 (transform.position.x, transform.position.y + 0.1f, 0);

			} else {

				posOut1 = new Vector3 (transform.position.x, transform.position.y + 0.1f, 0);

				posOut2 = new Vector3 (transform.position.x, transform.position.y - 0.1f, 0);

			}

			AnimScale1 ();

		} );
	}

	private void AnimScale1() {

		_tweenScale = Go.to (transform, 0.7f * viteza, new GoTweenConfig ()
			.position(posOut1)
		);
		_tweenScale.setOnCompleteHandler ((c) => {

			if (VarManager.bolAnimObjPop) {

				AnimScale2 ();

			}

		} );
	}

	private void AnimScale2() {

		_tweenScale = Go.to (transform, 0.7f * viteza, new GoTweenConfig ()
			.position(posOut2)
		);
		_tweenScale.setOnCompleteHandler ((c) => {

			if (VarManager.bolAnimObjPop) {

				AnimScale1 ();

			}

		} );
	}

}
