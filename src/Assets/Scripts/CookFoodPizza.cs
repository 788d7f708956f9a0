/*
 * Runs the cooking timers for food on the tigaie and in the cuptor. A pesteCrud item sets its
 * green and red times at spawn from Item tables and upgrade levels, then spawns a timer prefab. In
 * Update, cookingTime counts down to the objGatit sprite and state "bun", and timeRed then counts
 * down to objGatit2 and "ars". A pizza starts idle, waits until ClickObjPizza marks it "tween",
 * then takes its oven index from VarManager.intCuptor and sets its times once. It starts cooking
 * when that oven turns "full", writing its results to stareCuptor. Time only advances while
 * VarManager.bolLevel and ClientiManager.levelOn are both true.
 */
using UnityEngine;

public class CookFoodPizza : MonoBehaviour {

	public float cookingTime, timeRed;
	float diferentaTime;
	public Sprite objGatit, objGatit2;
    public Transform objGata, timerCook, timerCartofi;
    bool gataCook = false;
    int indexThis;
	bool bolCook = true;
    Vector3 vectPoz, vectCuptor;
	Transform thisObj;

    int indexPizza;
    bool bolInstanta;
    int intPizza;

	void Start () {
		gataCook = false;
		if (name == "pizza(Clone)") {
			bolCook = false;
			bolInstanta = true;
			intPizza = PizzaPlayVar.intPizza;
		} else {
			if (VarManager.bolTutorialPizza) {
				cookingTime = 3;
			} else {
				// Example: with timerVerde[intTigaie+32] = 10 and upgrade level 3, cookingTime =
				// 10 - 0.5*2 = 9 s; each level trims half a second here and adds half a second to
				// timeRed.
				cookingTime = Item.timerVerde [VarManager.intTigaie + 32] - 0.5f * (VarManager.levelTimpGatitP [VarManager.intTigaie] - 1);
			}
			timeRed = Item.timerRosu [VarManager.intTigaie + 20] + 0.5f * (VarManager.levelTimpGatitRedP [VarManager.intTigaie] - 1);
			vectPoz = new Vector3 (PizzaPlayVar.listTigaie [VarManager.intTigaie].position.x - 0.55f, PizzaPlayVar.listTigaie [VarManager.intTigaie].position.y + 0.18f, 0);

			Instantiate (timerCook, vectPoz, timerCook.rotation);
		}

		// Uses whatever cookingTime holds now; for a pizza that is still the serialized value,
		// because its oven times are set later.
		diferentaTime = cookingTime / 5;

		if (VarManager.bolSound && name == "pesteCrud(Clone)") {
			ClientiManager._audioTigaie.GetComponent<PlaySounds> ().PlaySound (8, false);
		}
	}

	void Update () {

		if (VarManager.bolLevel && ClientiManager.levelOn) {

            if (bolCook)
            {
                if (!gataCook)
                {
                    // The green countdown runs first; timeRed only starts decreasing after
                    // gataCook is set.
                    cookingTime -= Time.deltaTime;
                } else {
					timeRed -= Time.deltaTime;
				}


				if (name == "pesteCrud(Clone)") {
					// Looked up every frame. If this transform is no longer in elemTigaie (index
					// -1), cooking stops instead of writing state.
					int indexTigaie = System.Array.IndexOf (PizzaPlayVar.elemTigaie, transform);
					if (cookingTime <= 0 && !gataCook) {
						if (indexTigaie != -1) {
							GetComponent<SpriteRenderer> ().sprite = objGatit;
							PizzaPlayVar.stareFriptura [indexTigaie] = "bun";
							gataCook = true;
                        } else {
                            bolCook = false;
                        }
                    }

					// The red timer is skipped in the tutorial, so items there stop at "bun".
					if (!VarManager.bolTutorialPizza && timeRed <= 0) {
						if (indexTigaie != -1) {
							bolCook = false;
							GetComponent<SpriteRenderer> ().sprite = objGatit2;
							PizzaPlayVar.stareFriptura [indexTigaie] = "ars";
							if (VarManager.bolSound) {
								ClientiManager._audioTigaie.GetComponent<PlaySounds> ().StopSound ();
							}
							// Removes the timer object kept for this pan slot.
							Destroy (ClientiManager.listTimerCook [indexTigaie].gameObject);
						} else {
							bolCook = false;
						}
					}

				} else if (PizzaPlayVar.stareCuptor [indexThis] != "tween" && PizzaPlayVar.stareCuptor[indexThis] != "empty") {
					if (cookingTime <= 0 && !gataCook) {

                        if (indexThis != -1)
                        {
							GetComponent<SpriteRenderer> ().sprite = objGatit;
							PizzaPlayVar.stareCuptor [indexThis] = "bun";
							gataCook = true;

                        } else {
                            
                            bolCook = false;
                        }

                    }

					if (!VarManager.bolTutorialPizza) {
						if (timeRed <= 0) {
							if (indexThis != -1) {
								bolCook = false;

								GetComponent<SpriteRenderer> ().sprite = objGatit2;
								PizzaPlayVar.stareCuptor [indexThis] = "ars";
								Destroy (ClientiManager.listTimerCookCuptor [indexThis].gameObject);
							} else {
								bolCook = false;
							}
						}
						// An oven slot marked "tweenFarfurie" halts further counting.
						if (PizzaPlayVar.stareCuptor [indexThis] == "tweenFarfurie") {
							bolCook = false;
						}
					}
				}
            } else {
               
                // The idle pizza re-reads VarManager.intCuptor each frame until it sees its oven
                // in "tween", where bolInstanta is cleared so the index and times are fixed once.
                if (!gataCook && name == "pizza(Clone)" && PizzaPlayVar.starePizza[intPizza] == "tween") {
				    if (bolInstanta) {
					    indexThis = VarManager.intCuptor;
				    }
                    Debug.Log("PizzaPlayVar.stareCuptor[indexThis]: " + PizzaPlayVar.stareCuptor[indexThis]);
				    if (PizzaPlayVar.stareCuptor[indexThis] == "tween") {
					    if (bolInstanta) {
                            Debug.Log("bolInstanta:   " + bolInstanta);
						    bolInstanta = false;
						    gataCook = false;
						    if (VarManager.bolTutorialPizza) {
							    cookingTime = 3;
						    } else {
							    // Oven indexes are offset by +35 in timerVerde, +22 in timerRosu
							    // and +2 in the upgrade arrays, so oven 0 uses upgrade entry 2.
							    cookingTime = Item.timerVerde [indexThis + 35] - 0.5f * (VarManager.levelTimpGatitP [indexThis + 2] - 1);
						    }
						    timeRed = Item.timerRosu [indexThis + 22] + 0.5f * (VarManager.levelTimpGatitRedP [indexThis + 2] - 1);
						    vectCuptor = new Vector3 (PizzaPlayVar.listCuptor [indexThis].position.x + 0.7f, PizzaPlayVar.listCuptor [indexThis].position.y + 0.26f, 0);
						    Instantiate (timerCartofi, vectCuptor, timerCartofi.rotation);

                            Debug.Log("cookingTime:   " + cookingTime +" timeRed  " + timeRed +" bolCook:  " + bolCook);
                        }

                    } else if (PizzaPlayVar.stareCuptor[indexThis] == "full") {
					    PizzaPlayVar.starePizza[intPizza] = "cuptor";
					    bolCook = true;
					    thisObj = transform;
					    indexPizza = System.Array.IndexOf(PizzaPlayVar.elemCuptor, thisObj);

					    PizzaFoodControl.SetPizzaObject(intPizza);
                        Debug.Log("indexPizza:   " + indexPizza);
                    }
                }
			}
		}
	}

}
