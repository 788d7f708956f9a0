/*
 * Replays the object's Animator from time 0 on layer 0 at random whole-second intervals of 2 to 5.
 * The countdown runs only while the Lobby scene is active, and Start disables the Animator so
 * nothing plays before the first countdown ends.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class AnimLobbyDoll : MonoBehaviour {

	private float timpAnim;

	void Start () {

		this.transform.GetComponent <Animator>().StopPlayback();
		this.transform.GetComponent<Animator> ().enabled = false;

		timpAnim = UnityEngine.Random.Range (2, 6);

	}

	void Update () {

		if (SceneManager.GetActiveScene ().name == "Lobby") {

			timpAnim = timpAnim - Time.deltaTime;

			if (timpAnim < 0) {

				this.transform.GetComponent <Animator>().Play(string.Empty, 0, 0.0f);
				this.transform.GetComponent<Animator> ().enabled = true;

				timpAnim = UnityEngine.Random.Range (2, 6);

			}

		}

	}
												
}
