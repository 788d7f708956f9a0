/*
 * Gives spawned effects their behaviour according to their clone name. Star and coin icons fly to
 * EndDayManager.vectTween while shrinking, pulse the matching UI button to 0.8 and back to 0.7,
 * write the new total into its text and destroy themselves. Fireworks play a sound when sound is
 * on, using the Lobby or the game audio source. Every other clone is destroyed after two seconds,
 * and an animCoin clone first marks customer slots as leaving in ClientiManager.stareSlot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimManager : MonoBehaviour {

	AbstractGoTween _tween;

	private int client;
	private int index;

	private float timpAnim = 2f;

	void Start () {

		// The names carry Unity's (Clone) suffix, so these checks match only instances created
		// with Instantiate from prefabs of those names.
		if (name == "stars(Clone)" || name == "coins(Clone)") {
			
			_tween = Go.to (transform, 0.3f, new GoTweenConfig ()
				.scale(0.3f)
				.position(EndDayManager.vectTween)
			);
			_tween.setOnCompleteHandler ((c) => {

				ScaleUpElemUI ();
			
			} );

		} else if (name == "fireworks(Clone)" || name == "fireworks2(Clone)") {

			if (VarManager.bolSound) {

				if (SceneManager.GetActiveScene ().name == "Lobby") {

					LobbyManager._audioS.GetComponent<PlaySounds> ().PlaySound (1, false);

				} else {

					ClientiManager._audioS.GetComponent<PlaySounds> ().PlaySound (16, false);

				}

			}

		}

		if (name == "animCoin(Clone)") {

			// The slot index is captured at spawn, so the later Update acts on the customer
			// checked when this coin appeared even if clientVerificat changes in the meantime.
			client = ClientiManager.clientVerificat;
			index = VarManager.indexClient;

			Debug.Log (ClientiManager.listTweenTimer [client]);

		}

	}

	void  ScaleUpElemUI() {

		if (name == "stars(Clone)") {
			
			_tween = Go.to (VarManager.starsButton.transform, 0.1f, new GoTweenConfig ()
				.scale (0.8f)
			);

		} else {
			
			_tween = Go.to (VarManager.coinsButton.transform, 0.1f, new GoTweenConfig ()
				.scale (0.8f)
			);
		}
		_tween.setOnCompleteHandler ((c) => {

			ScaleDownElemUI ();

		} );

	}

	void  ScaleDownElemUI() {

		if (name == "stars(Clone)") {

			_tween = Go.to (VarManager.starsButton.transform, 0.1f, new GoTweenConfig ()
				.scale (0.7f)
			);

		} else {
			
			_tween = Go.to (VarManager.coinsButton.transform, 0.1f, new GoTweenConfig ()
				.scale (0.7f)
			);
		}
		_tween.setOnCompleteHandler ((c) => {

			if (name == "stars(Clone)") {

				VarManager.starsButton.GetComponentInChildren<Text> ().text = "" + VarManager.stars;

			} else {
				
				// The score is cast to int before display, dropping any fractional part.
				VarManager.coinsButton.GetComponentInChildren<Text> ().text = "" + (int)VarManager.scor;
			}
			
			Destroy (this.gameObject);

		} );

	}
	
	void Update () {

		// Stars and coins are left out here because their tween chain destroys them.
		if (name != "stars(Clone)" && name != "coins(Clone)") {
			
			timpAnim = timpAnim - Time.deltaTime;

			if (timpAnim < 0) {

				if (name == "animCoin(Clone)") {

					// When bolServe is set, the flag is consumed and every slot in verificatGata
					// moves to animPleaca. Otherwise only the captured slot moves, and only if it
					// is not already in animPleaca or pleaca.
					if (ClientiManager.bolServe) {

						ClientiManager.bolServe = false;

						for (int i = 0; i < ClientiManager.stareSlot.Length; i++) {

							if (ClientiManager.stareSlot [i] == "verificatGata") {

								ClientiManager.stareSlot [i] = "animPleaca";

							}

						}

					} else {

						if (ClientiManager.stareSlot [client] != "animPleaca" && ClientiManager.stareSlot [client] != "pleaca") {

							ClientiManager.stareSlot [client] = "animPleaca";

						}

					}

				}

				Destroy (this.gameObject);

			}

		}

	}
 
}
