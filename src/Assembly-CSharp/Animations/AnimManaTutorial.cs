/*
 * Flickers a tutorial sprite between two frames and registers its transform in
 * ClientiManager.manaTutorial on Start. After a first 0.5 s wait, nrAnim steps from 1 to 4:
 * frame2, frame1 and frame2 for 0.3 s each, then frame1 held for 2 s before the cycle restarts.
 */
using UnityEngine;

public class AnimManaTutorial : MonoBehaviour {

	public Sprite frame1;
	public Sprite frame2;

	private int nrAnim;

	private float timeSta = 0.5f;

	void Start () {
		
		ClientiManager.manaTutorial = this.transform;

		nrAnim = 0;

	}

	void Update () {

		timeSta = timeSta - Time.deltaTime;

		if (timeSta < 0) {

			nrAnim++;

			if (nrAnim == 1 || nrAnim == 3) {
				
				this.transform.GetComponent<SpriteRenderer> ().sprite = frame2;

				timeSta = 0.3f;

			}

			if (nrAnim == 2) {

				this.transform.GetComponent<SpriteRenderer> ().sprite = frame1;

				timeSta = 0.3f;

			}

			if (nrAnim == 4) {

				this.transform.GetComponent<SpriteRenderer> ().sprite = frame1;

				timeSta = 2f;

				nrAnim = 0;

			}

		}

	}
}
