/*
 * Animates a gift in a loop of bobs and a shake, and opens it when clicked. Start stores three
 * points from the object's start position and begins a chain of GoKit tweens; each tween's
 * completion handler starts the next, and the running tween is always kept in _tween. The
 * animShake flag picks the branch. While it is true, the whole object bobs, rises, grows and
 * shakes. OnMouseDown clears it, swaps the sprite, flies the heart up and spawns the fire effect,
 * and after that the loop shakes only the heart.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimGiftLives : MonoBehaviour {

	public Transform gift;
	public Transform heart;

	public Sprite giftOpen;

	private Transform pop;
	public Transform fire;

	private AbstractGoTween _tween;
	private AbstractGoTween _tweenOut;
	private Vector3 posIn;
	private Vector3 posOut;
	private Vector3 posOutHeart;

	/// <summary>
	/// Counts finished bob cycles: AnimPosition2 increments it and AnimPosition4 resets it, so
	/// three bobs come before each shake.
	/// </summary>
	private int iteratie = 0;
	private bool animShake;

	void Start () {

		pop = transform;

		posIn = new Vector3 (transform.position.x, transform.position.y, 0);
		posOut = new Vector3 (transform.position.x, transform.position.y + 0.5f, 0);
		posOutHeart = new Vector3 (transform.position.x, transform.position.y + 1.1f, 0);

		iteratie = 0;
		animShake = true;

		AnimPosition1 ();
	}

	void OnMouseDown(){

		if (animShake) {

			// The running tween is destroyed so that only the snap-back tween drives the chain
			// from here.
			_tween.destroy ();

			iteratie = 0;

			_tween = Go.to (pop, 0.1f, new GoTweenConfig ()
				.position (posIn)
				.scale (1)
			);
			_tween.setOnCompleteHandler ((c) => {

				AnimPosition1 ();

			} );

			// Clearing the flag switches AnimPosition2 and AnimPosition4 to the heart branch and
			// makes later clicks do nothing.
			animShake = false;

			gift.GetComponent<Image> ().sprite = giftOpen;

			_tweenOut = Go.to (heart.transform, 0.5f, new GoTweenConfig ()
				.position (posOutHeart)
			);
			_tweenOut.setOnCompleteHandler ((c) => {

				VarManager.bolAnimObj = true;

			} );

			Vector3 fireV = new Vector3 (transform.position.x, transform.position.y, 0);
			Instantiate (fire, fireV, fire.rotation);
		}
	}

	private void AnimPosition1() {

		_tween = Go.to (pop, 1f, new GoTweenConfig ()
			.position (posOut)
		);
		_tween.setOnCompleteHandler ((c) => {

			AnimPosition2 ();

		} );

	}

	private void AnimPosition2() {

		iteratie++;

		_tween = Go.to (pop, 1f, new GoTweenConfig ()
			.position (posIn)
		);
		_tween.setOnCompleteHandler ((c) => {

			// Trace: over three up-down bobs iteratie goes 1, 2, 3. At 3, with animShake true, the
			// chain moves on to rise and grow; otherwise it goes straight to the heart shake.
			if (iteratie < 3) {

				AnimPosition1 ();

			} else if (animShake) {
					
				AnimPosition3 ();
					
			} else {

				AnimPosition4 ();
			}

		} );

	}

	private void AnimPosition3() {

		_tween = Go.to (pop, 1f, new GoTweenConfig ()
			.position (posOut)
			.scale (1.3f)
		);
		_tween.setOnCompleteHandler ((c) => {

			AnimPosition4 ();

		} );

	}

	private void AnimPosition4() {

		if (animShake) {
			
			_tween = Go.to (pop, 1f, new GoTweenConfig ()
				.shake( new Vector3(10,1,10), GoShakeType.Eulers,1 )
			);

		} else {

			_tween = Go.to (heart.transform, 1f, new GoTweenConfig ()
				.shake( new Vector3(10,1,10), GoShakeType.Eulers,1 )
			);

		}

		_tween.setOnCompleteHandler ((c) => {

			iteratie = 0;

			// Both branches lead back to AnimPosition1, but while animShake is true the object
			// first returns to posIn at scale 1 through AnimPosition5.
			if(animShake){
				AnimPosition5 ();	
			}else{
				AnimPosition1 ();
			}

		} );

	}

	private void AnimPosition5() {

		_tween = Go.to (pop, 1f, new GoTweenConfig ()
			.position (posIn)
			.scale (1)
		);
		_tween.setOnCompleteHandler ((c) => {

			AnimPosition1 ();

		} );

	}
}
