/*
 * Lights sprites one at a time in turn while the Lobby scene is active, taking turns through the
 * shared LobbyManager.ordineSemafor counter. The instance whose nrOrdine matches shows its sprite
 * for 2 seconds, then hides it and advances the counter, which wraps from 3 back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimLobbySemafor : MonoBehaviour {

	public int nrOrdine;

	private float timpAnim;
	private string stareAnim;

	void Start () {
		
		timpAnim = 2f;

		if (GetComponent<SpriteRenderer> ().enabled) {

			stareAnim = "on";

		} else {

			stareAnim = "off";

		}
	}

	void Update () {

		if (SceneManager.GetActiveScene ().name == "Lobby") {

			if (LobbyManager.ordineSemafor == nrOrdine) {

				if (stareAnim == "off") {

					GetComponent<SpriteRenderer> ().enabled = true;
					stareAnim = "on";
					timpAnim = 2f;

				} else {

					timpAnim = timpAnim - Time.deltaTime;

					if (timpAnim < 0) {

						if (LobbyManager.ordineSemafor < 3) {

							LobbyManager.ordineSemafor++;

						} else {

							LobbyManager.ordineSemafor = 1;

						}

						stareAnim = "off";
						GetComponent<SpriteRenderer> ().enabled = false;

					}

				}

			}

		}

	}
}
