/*
 * Drives a looping background scene. One sprite walks left and right forever, a second sprite
 * makes repeated flights with pauses between them, and the sprites in lumini blink on at random.
 * Start launches the walk and picks the first light. Update then runs the light counters and the
 * pause timer each frame. Tween completion handlers chain each movement to the next.
 */
using UnityEngine;

public class AnimDonutsBg : MonoBehaviour {
	public Transform animCatel;
	public Transform animPescarus;

	public Transform[] lumini;

	AbstractGoTween _tweenCatel;
	AbstractGoTween _tweenPescarus;
	/// <summary>
	/// Path index 0..2 from Random.Range, whose int upper bound is exclusive; drawn once for the
	/// outbound flight and again for the return start point.
	/// </summary>
	int directiePescarus;
	Vector3 vectCatel;
	Vector3 vectPescarus;
	/// <summary>
	/// Light counters are in frames, decremented once per Update rather than by time, so their real
	/// duration depends on frame rate.
	/// </summary>
	int[] timpApareLumina;
	int[] timpStaLumina;
	bool[] bolLumina;
	int luminaAleasa;
	/// <summary>
	/// Seconds left before the next flight; the timer runs only while bolStatic is true, meaning
	/// the flying sprite is idle.
	/// </summary>
	float timpStatic = 3f;
	bool bolStatic = true;

	// Use this for initialization
	void Start () {
		animCatel1 ();
		timpApareLumina = new int[lumini.Length];
		timpStaLumina = new int[lumini.Length];
		// lumini must hold at least one entry, since Update indexes luminaAleasa unconditionally.
		bolLumina = new bool[lumini.Length];

		for (int i = 0; i < lumini.Length;i++) {
			bolLumina [i] = false;
		}

		seteazaValoriLumini ();
	}

	// Update is called once per frame
	void Update () {
		// Only the chosen light counts down to appear; a start value of 2 turns it on at the third
		// frame because the check is < 0. If the chosen light is already on, this waits until it
		// turns off.
		if (bolLumina [luminaAleasa] == false) {
			timpApareLumina [luminaAleasa]--;
			if (timpApareLumina [luminaAleasa] < 0) {
				bolLumina [luminaAleasa] = true;
				lumini [luminaAleasa].GetComponent<SpriteRenderer> ().enabled = true;
				// The next light is picked as soon as one turns on, so several lights can be lit
				// at once, each with its own stay counter.
				seteazaValoriLumini ();
			}
		}

		for (int i = 0; i < lumini.Length; i++) {
			if (bolLumina [i] == true) {
				timpStaLumina [i]--;
				if (timpStaLumina [i] < 0) {
					bolLumina [i] = false;
					lumini[i].GetComponent<SpriteRenderer> ().enabled = false;
				}
			}
		}

		// bolStatic stays false until the return tween in animPescarus4 completes, so flights
		// never overlap.
		if (bolStatic) {
			timpStatic -= Time.deltaTime;
			if (timpStatic < 0) {
				bolStatic = false;
				directiePescarus = Random.Range (0, 3);
				if (directiePescarus == 0) {
					animPescarus1 ();
				}
				if (directiePescarus == 1) {
					animPescarus2 ();
				}
				if (directiePescarus == 2) {
					animPescarus3 ();
				}
			}
		}
	}

	void seteazaValoriLumini () {
		luminaAleasa = Random.Range (0, lumini.Length);
		// Appear delay is 2..39 frames and stay time 5..14 frames; picking a light that is still
		// on resets its stay counter.
		timpApareLumina [luminaAleasa] = Random.Range (2, 40);
		timpStaLumina [luminaAleasa] = Random.Range (5, 15);
	}

	void animCatel1 () {
		animCatel.GetComponent<SpriteRenderer> ().flipX = false;
		vectCatel = new Vector3 (-10f, 1.3f, 0f);
		// Each walk tween's completion starts the opposite one, giving an endless 25 s
		// back-and-forth between x = -10 and x = 10 with the sprite flipped per direction.
		_tweenCatel = Go.to (animCatel, 25f, new GoTweenConfig ().position (vectCatel, false));
		_tweenCatel.setOnCompleteHandler((c)=>{
			animCatel2();
		});
	}

	void animCatel2 () {
		animCatel.GetComponent<SpriteRenderer> ().flipX = true;
		vectCatel = new Vector3 (10f, 1.3f, 0f);
		_tweenCatel = Go.to (animCatel, 25f, new GoTweenConfig ().position (vectCatel, false));
		_tweenCatel.setOnCompleteHandler((c)=>{
			animCatel1();
		});
	}


	void animPescarus1 () {
		animPescarus.GetComponent<SpriteRenderer> ().flipX = false;
		vectPescarus = new Vector3 (10f, 1.5f, 0f);
		_tweenPescarus = Go.to (animPescarus, 5f, new GoTweenConfig ().position (vectPescarus, false));
		_tweenPescarus.setOnCompleteHandler((c)=>{
			animPescarus4();
		});
	}

	void animPescarus2 () {
		animPescarus.GetComponent<SpriteRenderer> ().flipX = true;
		vectPescarus = new Vector3 (-2f, 5f, 0f);
		_tweenPescarus = Go.to (animPescarus, 10f, new GoTweenConfig ().position (vectPescarus, false));
		_tweenPescarus.setOnCompleteHandler((c)=>{
			animPescarus4();
		});
	}

	void animPescarus3 () {
		animPescarus.GetComponent<SpriteRenderer> ().flipX = true;
		vectPescarus = new Vector3 (-6f, 3f, 0f);
		_tweenPescarus = Go.to (animPescarus, 10f, new GoTweenConfig ().position (vectPescarus, false));
		_tweenPescarus.setOnCompleteHandler((c)=>{
			animPescarus4();
		});
	}

	void animPescarus4 () {
		// Jumps to one of three random start points, so the return leg may begin away from where
		// the outbound flight ended.
		setPozPescarus ();
		vectPescarus = new Vector3 (1f, 1.6f, 0f);
		_tweenPescarus = Go.to (animPescarus, 5f, new GoTweenConfig ().position (vectPescarus, false));
		_tweenPescarus.setOnCompleteHandler((c)=>{
			animPescarus.GetComponent<SpriteRenderer> ().flipX = false;
			// Later pauses are 1 s, shorter than the initial 3 s.
			timpStatic = 1f;
			bolStatic = true;
		});
	}

	void setPozPescarus () {
		directiePescarus = Random.Range (0, 3);

		if (directiePescarus == 0) {
			animPescarus.position = new Vector3 (10f, 3f, 0f);
			animPescarus.GetComponent<SpriteRenderer> ().flipX = true;
		}
		if (directiePescarus == 1) {
			animPescarus.position = new Vector3 (-2f, 5f, 0f);
			animPescarus.GetComponent<SpriteRenderer> ().flipX = false;
		}
		if (directiePescarus == 2) {
			animPescarus.position = new Vector3 (-6f, 3f, 0f);
			animPescarus.GetComponent<SpriteRenderer> ().flipX = false;
		}
	}
}
