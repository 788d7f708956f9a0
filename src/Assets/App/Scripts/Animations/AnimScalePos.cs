/*
 * Plays a one-shot pop-and-float once the static animBol is set. Each instance first grows from 0
 * to 0.7 with an elastic ease. It then rises 10 world units while shrinking to 0. Finally its
 * local position is restored to where it began.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

public class AnimScalePos : MonoBehaviour {
	/// <summary>
	/// Static, so a single assignment (for example from AnimWaiterPop) starts every instance at
	/// once.
	/// </summary>
	public static bool animBol = false;
	Vector3 vectPoz;
	Vector3 vectPozIn;
	AbstractGoTween _tweenAnim;
	int delay;
	/// <summary>
	/// Never set back to true, so each instance plays only once.
	/// </summary>
	bool animInimi = true;

	// Use this for initialization
	void Start () {
		vectPozIn = new Vector3(transform.localPosition.x, transform.localPosition.y, 0f);
		transform.localScale = new Vector3(0f, 0f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if(animBol == true && animInimi == true) {
			animInimi = false;
			AnimInimioare();
		}
	}

	void AnimInimioare() {
		// The integer overload returns 0, 1 or 2, giving a start delay of 0, 0.2 or 0.4 seconds.
		delay = UnityEngine.Random.Range(0, 3);
		_tweenAnim = Go.to(transform, 0.5f, new GoTweenConfig().scale(0.7f,false).setEaseType(GoEaseType.ElasticOut).setDelay(0.2f*delay));
		_tweenAnim.setOnCompleteHandler((c) => {
			AnimPozInimioare();
		});
	}

	void AnimPozInimioare() {
		delay = UnityEngine.Random.Range(0, 3);
		vectPoz = new Vector3(transform.position.x, transform.position.y+10f, 0f);
		// The rise lasts 1.5, 2.0 or 2.5 seconds for a delay of 0, 1 or 2.
		_tweenAnim = Go.to(transform, 1.5f+(0.5f*delay), new GoTweenConfig().scale(0f,false).position(vectPoz,false));
		_tweenAnim.setOnCompleteHandler((c) => {
			transform.localPosition = vectPozIn;
		});
	}
}
