/*
 * Makes the object bob up and down while the shared flag VarManager.bolAnimObjPop is true. On the
 * first frame the flag is seen, Update records the resting position and two points 0.1 units below
 * and above it. AnimPos1 and AnimPos2 then hand off to each other through completion handlers, one
 * second per leg. When the flag clears, Update destroys the running tween and snaps the object
 * back to the resting point.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimPosition : MonoBehaviour {
	public int tipScale;
	AbstractGoTween _tweenScale;
	AbstractGoTween _tween;
	Vector3 posIn;
	Vector3 posOut1;
	Vector3 posOut2;
	/// <summary>
	/// True while idle, so the setup runs once per rising edge of the flag and the teardown once
	/// per falling edge.
	/// </summary>
	bool startAnim = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(VarManager.bolAnimObjPop == true) {
			if(startAnim == true) {
				startAnim = false;
				Debug.Log("Start anim position?????");
				posIn = new Vector3(transform.position.x, transform.position.y, 0f);
				// The tipScale value picks the first direction: 0 goes down first. For example, y
				// = 2 gives 1.9 then 2.1; any other value gives 2.1 then 1.9.
				if(tipScale == 0) {
					posOut1 = new Vector3(transform.position.x, transform.position.y - 0.1f, 0f);
					posOut2 = new Vector3(transform.position.x, transform.position.y + 0.1f, 0f);
				} else {
					posOut1 = new Vector3(transform.position.x, transform.position.y + 0.1f, 0f);
					posOut2 = new Vector3(transform.position.x, transform.position.y - 0.1f, 0f);
				}
				AnimPos1();
			}
		} else {
			if(startAnim == false) {
				startAnim = true;
				// The running leg is destroyed first so its completion handler cannot queue
				// another leg after the snap back.
				_tweenScale.destroy();
				_tween = Go.to(transform, 0.01f, new GoTweenConfig().position(posIn,false));
			}
		}
	}

	void AnimPos1() {
		_tweenScale = Go.to(transform, 1f, new GoTweenConfig().position(posOut1,false));
		// The chain stops by itself once the flag is false when a leg ends.
		_tweenScale.setOnCompleteHandler((c) => {
			if(VarManager.bolAnimObjPop == true) {
				AnimPos2();
			}
		});
	}

	void AnimPos2() {
		_tweenScale = Go.to(transform, 1f, new GoTweenConfig().position(posOut2,false));
		_tweenScale.setOnCompleteHandler((c) => {
			if(VarManager.bolAnimObjPop == true) {
				AnimPos1();
			}
		});
	}
}
