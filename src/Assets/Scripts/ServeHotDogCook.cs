/*
 * Handles clicks on a cooked fries item in the hot-dog stage. A click serves the item to the first
 * customer, in arrival order, whose order lists an entry equal to the item's state in
 * HotDogPlayVar.stareCartofi. The item then flies to that order icon, is replaced by a check mark
 * and destroyed. With no match, a quick double click throws it into the trash instead. Both paths
 * set the item's state entry to "empty".
 */
using UnityEngine;

public class ServeHotDogCook : MonoBehaviour {

	Vector2 pozReteta;
	/// <summary>
	/// Either animation sets _tweenObj and nothing clears it, so once the item is moving
	/// OnMouseDown ignores further clicks.
	/// </summary>
	private AbstractGoTween _tweenObj;
	private AbstractGoTween _tweenGunoi;
	public Transform checkIcon;
	private int slot, elemente, slotCartofi;
	private GameObject gunoi;
	private bool clickedBol;
    private int clicked;
    float clickTime;

    float clickDelay = 0.5f;
    bool verifBol = true;

    void Start () {
		// Only instances with this clone name register in elemCartofi, and slotCartofi keeps the
		// index used to read and reset the item's state.
		if (name == "cartofiGataHD(Clone)") {
			HotDogPlayVar.elemCartofi[VarManager.intCartofi] = transform;
        }
        slotCartofi = VarManager.intCartofi;
        gunoi = GameObject.FindGameObjectWithTag("Gunoi");
        clickedBol = false;
        clicked = 0;
    }

    void OnMouseDown(){
		if (_tweenObj == null && ClientiManager.levelOn && VarManager.bolLevel && ClientiManager.bolClickObj) {
            if (!VarManager.bolTutorialHD || (ClientiManager.pasPrepFood > 4 && ClientiManager.bolClickObj)) {
                verifBol = true;
                // verifBol stays true until a match is found. The break below only leaves the
                // inner loop, so this flag stops later customers from being served by the same
                // item.
                for (int i = 0; i < ClientiManager.ordineAparitie.Count; i++) {
                    if (verifBol) {
                        slot = ClientiManager.ordineAparitie[i];
                        elemente = ClientiManager.elementeCerute[ClientiManager.ordineAparitie[i]];
                        // A customer can be served only with items still requested and a slot that
                        // is not in the empty, venit, pleaca or servePower state.
                        if (elemente > 0 && ClientiManager.numeComenzi[slot].Count > 0 && ClientiManager.stareSlot[slot] != "empty" && ClientiManager.stareSlot[slot] != "venit" && ClientiManager.stareSlot[slot] != "pleaca" && ClientiManager.stareSlot[slot] != "servePower") {
                            for (int j = 0; j < elemente; j++) {
                                if (ClientiManager.numeComenzi[slot][j] == HotDogPlayVar.stareCartofi[slotCartofi]) {
                                    // Setting the entry to "null" keeps it from matching another
                                    // item while this one is still flying.
                                    ClientiManager.numeComenzi[slot][j] = "null";
                                    verifBol = false;
                                    AnimMancare(i, j, slot);
                                    if (VarManager.bolTutorialHD) {
                                        ClientiManager.bolClickObj = false;
                                        if (ClientiManager.pasPrepFood == 5) {
                                            Destroy(VarManager.popTexteObj.gameObject);
                                        }
                                        Destroy(VarManager.arrowObjInst.gameObject);
                                        VarManager.bolTutorialPop = false;

                                        ClientiManager.bolShowArrow = true;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

                // With no customer served, clicks are counted. The first click stores its time,
                // and a second within 0.5 s sends the item to the trash. A second click after 1 s
                // resets the count. A second click between 0.5 s and 1 s leaves the count at 2, so
                // the third click resets it to 0.
                if (verifBol) {
                    clicked++;

                    if (clicked == 1) {
                        clickTime = Time.time;
                    } if (clicked > 1 && Time.time - clickTime < clickDelay) {
                        clicked = 0;
                        clickTime = 0;
                        clickedBol = true;

                        AnimCartofiGunoi();
                    } else if (clicked > 2 || Time.time - clickTime > 1) {
                        clicked = 0;
                    }
                }
            }
        }
	}

	void AnimCartofiGunoi(){
		_tweenObj = Go.to (transform, 0.3f, new GoTweenConfig ().position (new Vector3 (gunoi.transform.position.x, gunoi.transform.position.y, 0)));
		_tweenObj.setOnCompleteHandler (c => {

			HotDogPlayVar.stareCartofi[slotCartofi] = "empty";

            // Unity delays Destroy until the end of the frame, so the sound and the trash tweens
            // below still start.
            Destroy(gameObject);

            if (VarManager.bolSound) {
                ClientiManager._audioS.GetComponent<PlaySounds>().PlaySound(5, false);
            }
			// The trash grows to 1.2 scale and returns to 1, taking 0.3 s each way.
			_tweenGunoi = Go.to (gunoi.transform, 0.3f, new GoTweenConfig ().scale(1.2f));
			_tweenGunoi.setOnCompleteHandler (d => {
				_tweenGunoi = Go.to (gunoi.transform, 0.3f, new GoTweenConfig ().scale(1f));
			});
		});
	}


	void AnimMancare(int i, int j, int slotC){

		// These flags stay true while the item flies and are cleared in the completion handler
		// only when VarManager.bolLevel still holds.
		ClientiManager.tweenBolSlot [slotC] = true;
		HotDogPlayVar.tweenFoodBol = true;
		// The item moves to the customer's j-th order icon and shrinks to half scale in 0.3 s.
		_tweenObj = Go.to (transform, 0.3f, new GoTweenConfig ().position (new Vector3 (ClientiManager.comenziCeruteAll [slotC] [j].position.x, ClientiManager.comenziCeruteAll [slotC] [j].position.y, 0)).scale(0.5f));
		_tweenObj.setOnCompleteHandler (c => {
			if (VarManager.bolLevel) {
				pozReteta = new Vector2 (ClientiManager.comenziCeruteAll [slotC] [j].position.x, ClientiManager.comenziCeruteAll [slotC] [j].position.y);
				VarManager.slotClient = slotC;
				Instantiate (checkIcon, pozReteta, checkIcon.rotation);

				Destroy (ClientiManager.comenziCeruteAll [slotC] [j].gameObject);
				ClientiManager.tweenBolSlot [slotC] = false;

				try {
				} catch {
					print ("error");
				}

				// The item's own index in elemCartofi selects which state entry is reset to
				// "empty".
				int indexT = System.Array.IndexOf (HotDogPlayVar.elemCartofi, transform);

				HotDogPlayVar.stareCartofi [indexT] = "empty";
				Destroy (gameObject);

				HotDogPlayVar.tweenFoodBol = false;

            }
        });
	}
}
