/*
 * Plays a short idle animation on a spawned item and destroys the item when it finishes or when no
 * popup wants idle animations. Start picks a random speed of 1 to 3 and a jump count of 2 to 4,
 * then tipAnim chooses the chain. Mode 0 pops the item up from zero scale, zigzags it up-right and
 * up-left until nrAnim reaches maxAnim, then shrinks it away. Mode 1 bobs it between two points
 * with no end. Each step starts the next from its tween's completion handler.
 */
using UnityEngine;
using System;

public class AnimIdleItems : MonoBehaviour {

	public int tipAnim = 0;					// 0 = scale , 1 = position

	private AbstractGoTween _tween;

	private int nrAnim = 0;					// nr anim jump
	private int maxAnim = 0;				// nr anim jump

	private int directie = 1;

	private Vector3 vectorPos;
	private int viteza = 0;

	private Vector3 posIn;
	private Vector3 posOut;


	void Start () {

		nrAnim = 0;
		directie = 1;
		viteza = UnityEngine.Random.Range (1, 4);
		maxAnim = UnityEngine.Random.Range (2, 5);

		if (tipAnim == 0) {
			
			transform.localScale = new Vector3 (0, 0, 0);
			AnimScale ();
		} else {
			
			posIn = new Vector3 (transform.position.x, transform.position.y, 0);

			posOut = new Vector3 (transform.position.x, transform.position.y + 0.5f, 0);

			AnimPosition1 ();
		}

	}

	void Update () {

		// All three popup flags must be false for the item to be removed, so any one of them still
		// set keeps it alive.
		if ( !PopShopCoinsStars.bolAnimIdle && !DailyBonusManager.bolAnimIdle && !PopGetPowerup.bolAnimIdle) {
			
			_tween.destroy ();

			Destroy (this.transform.gameObject);

		}

	}

	private void AnimScale() {

		// A whole-second delay of 0 to 4 staggers when the items pop in.
		int delay = UnityEngine.Random.Range (0, 5);

		_tween = Go.to (transform, 0.1f, new GoTweenConfig ()
			.scale (1)
			.setDelay(delay)
		);
		_tween.setOnCompleteHandler ((c) => {

			AnimPos1 ();

		} );
	}

	private void AnimPos1() {

		vectorPos = new Vector3 (transform.position.x + 0.3f, transform.position.y + 0.3f, 0);

		// The duration scales with viteza: at viteza 3 this leg takes 0.6 s.
		_tween = Go.to (transform, 0.2f * viteza, new GoTweenConfig ()
			.position (vectorPos)
		);
		_tween.setOnCompleteHandler ((c) => {

			// Between legs only the shop popup's flag is checked, not the three that Update
			// checks.
			if (PopShopCoinsStars.bolAnimIdle) {

				AnimPos2 ();

			} else {

				Destroy (this.transform.gameObject);

			}

		} );
	}

	private void AnimPos2() {

		nrAnim++;

		// The offset is taken from the current spot. With the previous leg, each pair of legs nets
		// 0.3 left and 0.6 up, so the item climbs with every jump.
		vectorPos = new Vector3 (transform.position.x - 0.6f, transform.position.y + 0.3f, 0);

		_tween = Go.to (transform, 0.3f * viteza, new GoTweenConfig ()
			.position (vectorPos)
		);
		_tween.setOnCompleteHandler ((c) => {

			if (PopShopCoinsStars.bolAnimIdle) {

				// Example: with maxAnim 3 the item makes three up-right/up-left pairs and then
				// scales out.
				if (nrAnim < maxAnim) {
					
					AnimPos1 ();
					
				} else {

					AnimScaleOut ();

				}

			} else {

				Destroy (this.transform.gameObject);

			}

		} );
	}

	private void AnimScaleOut() {

		_tween = Go.to (transform, 0.1f, new GoTweenConfig ()
			.scale (0)
		);
		_tween.setOnCompleteHandler ((c) => {

			Destroy (this.transform.gameObject);

		} );
	}

	private void AnimPosition1() {

		_tween = Go.to (transform, 1f, new GoTweenConfig ()
			.position (posOut)
		);
		_tween.setOnCompleteHandler ((c) => {

			AnimPosition2 ();

		} );

	}

	private void AnimPosition2() {

		_tween = Go.to (transform, 1f, new GoTweenConfig ()
			.position (posIn)
		);
		_tween.setOnCompleteHandler ((c) => {

			AnimPosition1 ();

		} );

	}
}
