/*
 * Blinks the sprite on and off at random intervals while the Lobby scene is active. stareAnim
 * mirrors the renderer's enabled state as read in Start, and each toggle draws a new whole-second
 * wait of 1 to 3 seconds.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class AnimLobbyOnOff : MonoBehaviour {

	private float timpAnim;
	private string stareAnim;

	void Start () {
		
		if (GetComponent<SpriteRenderer> ().enabled) {

			stareAnim = "on";

		} else {

			stareAnim = "off";

		}

		timpAnim = UnityEngine.Random.Range (1, 4);

	}
	
	void Update () {

		if (SceneManager.GetActiveScene ().name == "Lobby") {

			timpAnim = timpAnim - Time.deltaTime;

			if (timpAnim < 0) {

				if (stareAnim == "on") {

					stareAnim = "off";
					GetComponent<SpriteRenderer> ().enabled = false;

				} else {
					
					stareAnim = "on";
					GetComponent<SpriteRenderer> ().enabled = true;
				}

				timpAnim = UnityEngine.Random.Range (1, 4);

			}

		}

	}
}
