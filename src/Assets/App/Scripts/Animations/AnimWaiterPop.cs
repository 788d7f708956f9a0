/*
 * Slides the object up into place from 3 units below, but only if VarManager.tipWaiter equals this
 * object's tipAnim. Any other object's sprite is hidden and stays shifted down. When
 * PopPlayManager.popAles is 2, the end of the slide sets AnimScalePos.animBol and so starts those
 * pop animations.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimWaiterPop : MonoBehaviour {
	public int tipAnim;
	AbstractGoTween _tweenPos;
	Vector3 vectpoz;

	// Use this for initialization
	void Start () {
		// Records the designed position first, because the next line moves the object away from
		// it.
		vectpoz = new Vector3(transform.position.x, transform.position.y, 0f);
		transform.position = new Vector3(transform.position.x, transform.position.y-3f, 0f);
		if(VarManager.tipWaiter == tipAnim) {
			_tweenPos = Go.to(transform, 0.5f, new GoTweenConfig().position(vectpoz,false));
			if(PopPlayManager.popAles == 2) {
				_tweenPos.setOnCompleteHandler((c) => {
					AnimScalePos.animBol = true;
				});
			}
		} else {
			transform.GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
