using UnityEngine;

// The tutorial arrow/circle: registers itself as VarManager.arrowObjInst (the pop-ups destroy it when the step is done)
// and pulses by VarManager.scaleCerc each frame, at once when bolScaleCerc was set before it was made, or when animCerc asks.
public class AnimCercTutorial : MonoBehaviour {

	public static bool animCerc;

	private Vector3 scaleIn;
	private float scaleCerc;
	private bool bolAnim;
	private float timpAnim;
	private int directie;

	void Start () {

		VarManager.arrowObjInst = transform;

		scaleIn = transform.localScale;
		scaleCerc = VarManager.scaleCerc;
		timpAnim = 0.5f;
		directie = 1;
		bolAnim = VarManager.bolScaleCerc;
		VarManager.bolScaleCerc = false;
	}

	void Update () {

		if (animCerc) {

			animCerc = false;
			bolAnim = true;

		}

		if (bolAnim) {

			timpAnim -= Time.deltaTime;

			if (timpAnim < 0) {

				timpAnim = 0.5f;
				directie = -directie;

				if (directie == 1) {
					transform.localScale = scaleIn;
				}
			}

			transform.localScale += new Vector3 (scaleCerc, scaleCerc, 0) * directie;
		}
	}
}
