/*
 * Lights sprites one at a time in turn while the Lobby scene is active, taking turns through the
 * shared LobbyManager.ordineJoystick counter. The instance whose nrOrdine matches shows its sprite
 * for 1.5 seconds, then hides it and advances the counter, which wraps from 4 back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimLobbyJoystick : MonoBehaviour {

	public int nrOrdine;

	private float timpAnim;
	private string stareAnim;

	void Start () {
		
		timpAnim = 1.5f;

		if (GetComponent<SpriteRenderer> ().enabled) {

			stareAnim = "on";

		} else {

			stareAnim = "off";

		}
	}

	void Update () {

		if (SceneManager.GetActiveScene ().name == "Lobby") {

			if (LobbyManager.ordineJoystick == nrOrdine) {

				if (stareAnim == "off") {

					GetComponent<SpriteRenderer> ().enabled = true;
					stareAnim = "on";
					timpAnim = 1.5f;

				} else {

					timpAnim = timpAnim - Time.deltaTime;

					if (timpAnim < 0) {

						if (LobbyManager.ordineJoystick < 4) {

							LobbyManager.ordineJoystick++;

						} else {

							LobbyManager.ordineJoystick = 1;

						}

						stareAnim = "off";
						GetComponent<SpriteRenderer> ().enabled = false;

					}

				}

			}

		}

	}
}
