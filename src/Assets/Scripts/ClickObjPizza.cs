/*
 * Handles spawned food objects, choosing behaviour by clone name. On Start, a pizza records its
 * slot index from PizzaPlayVar.intPizza, while other items slide down one unit and register in the
 * tigaie or farfurie collections for the current VarManager index. A single click on a pizza plays
 * a squash animation. If no second click follows within 0.5 s, Update sends the pizza to the first
 * empty cuptor through GoPizza; a quick double click instead flies it to the gunoi object and
 * destroys it. In the tutorial, the click advances the tutorial step and sends the pizza straight
 * to an oven.
 */
using UnityEngine;

public class ClickObjPizza : MonoBehaviour {

	private AbstractGoTween _tweenScale, _tweenGunoi, _tweenPizza;
	private Vector3 vectorPos;
	private int intCuptor;
	private bool clickBol, clickedBol;
	private int clicked, intPizza;
	float clickTime;
	float clickDelay = 0.25f;

	void Start () {
		// Instantiated prefabs carry Unity's "(Clone)" name suffix, so these comparisons only
		// match spawned copies.
		if (name != "pizza(Clone)") {
			vectorPos = new Vector3 (transform.position.x, transform.position.y - 1, 0);
			_tweenScale = Go.to (transform, 0.2f, new GoTweenConfig ().position (vectorPos));
		}
		if (name == "pizza(Clone)") {
			// Read once here, so PizzaPlayVar.intPizza must already hold this pizza's slot when
			// Start runs; it indexes both starePizza and elemPizza.
			intPizza = PizzaPlayVar.intPizza;
			PizzaPlayVar.elemPizza[intPizza] = transform;
            clickBol = true;
			clickedBol = false;
            clicked = 0;
		} else if (name == "pesteCrud(Clone)") {
			PizzaPlayVar.objTigaie.Add (transform);
			PizzaPlayVar.elemTigaie [VarManager.intTigaie] = transform;
		} else {
            PizzaPlayVar.objAllFarfurie[VarManager.intFarfurie].Add(transform);
		}
	}


	void OnMouseDown(){
		if (!VarManager.bolTutorialPizza || ((ClientiManager.pasTutorialLevel == 0 && ClientiManager.pasPrepFood == 3) || (ClientiManager.pasTutorialLevel == 1 && ClientiManager.pasPrepFood == 4)) && (ClientiManager.bolClickObj && VarManager.bolLevel && ClientiManager.bolClickObj)) {
			// Clicks are ignored while starePizza is "empty" or "tween", and after clickBol goes
			// false once the pizza has been sent to an oven or the bin.
			if (name == "pizza(Clone)" && clickBol && PizzaPlayVar.starePizza [intPizza] != "empty" && PizzaPlayVar.starePizza [intPizza] != "tween") {
				
				if (VarManager.bolTutorialPizza && ClientiManager.bolClickObj) {
					ClientiManager.bolClickObj = false;
					Destroy (VarManager.popTexteObj.gameObject);
					Destroy (VarManager.arrowObjInst.gameObject);
					VarManager.bolTutorialPop = false;
					ClientiManager.bolShowArrow = true;
					ClientiManager.pasPrepFood++;
					ClientiManager.ShowPopText ();
					GoPizza ();
				} else {
					
					clicked++;

					if (clicked == 1) {
						clickTime = Time.time;
						AnimScalePizza ();
					}

					// Example: a first click at t=10.00 sets clickTime, and a second at t=10.20 is
					// within 0.25 s, so clickedBol bins the pizza; a second click at t=10.40 only
					// resets the counter, so no oven move happens.
					if (clicked > 1 && Time.time - clickTime < clickDelay) {
						clicked = 0;
						clickTime = 0;
						clickedBol = true;

					} else if (clicked > 2 || Time.time - clickTime > clickDelay) {

						clicked = 0;
						clickedBol = false;
					}

					if (clickedBol) {
						Debug.Log ("Arunca la gunoi");
						clickedBol = false;
						AnimPizzaGunoi ();
					}
				}
			}
		}
	}

	void AnimPizzaGunoi(){
		// Destroy is deferred to the end of the frame, so the handler's later lines still run:
		// SetPizzaObject frees the slot index, and the gunoi object pulses to 1.2 and back to 1.
		_tweenScale = Go.to (transform, 0.3f, new GoTweenConfig ().scale(0.5f).position (new Vector3 (PizzaFoodControl.gunoiGame.transform.position.x, PizzaFoodControl.gunoiGame.transform.position.y, 0)));
		_tweenScale.setOnCompleteHandler (c => {
			GetComponent<Collider2D>().enabled = false;
			GetComponent<Collider2D>().isTrigger = false;
			clickBol = false;
			PizzaPlayVar.starePizza [intPizza] = "tween";
			if (VarManager.bolSound) {
				ClientiManager._audioS.GetComponent<PlaySounds> ().PlaySound (5, false);
			}
			Destroy (transform.gameObject);
			PizzaFoodControl.SetPizzaObject(intPizza);
			_tweenGunoi = Go.to (PizzaFoodControl.gunoiGame.transform, 0.3f, new GoTweenConfig ().scale(1.2f));
			_tweenGunoi.setOnCompleteHandler (d => {
				_tweenGunoi = Go.to (PizzaFoodControl.gunoiGame.transform, 0.3f, new GoTweenConfig ().scale(1f));
			});
		});
	}

	void GoPizza(){
		// Takes the first cuptor whose state is "empty"; if none is free, nothing changes and the
		// pizza stays clickable.
		for (int i = 0; i < PizzaPlayVar.listCuptor.Count; i++) {
			if (PizzaPlayVar.stareCuptor [i] == "empty") {
				GetComponent<Collider2D>().enabled = false;
				GetComponent<Collider2D>().isTrigger = false;
				clickBol = false;
				intCuptor = i;
				// Publishes the chosen oven index for CookFoodPizza, which reads it while this
				// pizza's state is "tween".
				VarManager.intCuptor = i;
				PizzaPlayVar.objCuptor.Add (transform);
				PizzaPlayVar.elemCuptor [intCuptor] = transform;
                // The oven stays "tween" during the 0.2 s flight and becomes "full" on arrival;
                // CookFoodPizza starts cooking only on "full".
                PizzaPlayVar.stareCuptor[intCuptor] = "tween";
				PizzaPlayVar.starePizza [intPizza] = "tween";
				vectorPos = new Vector3 (PizzaPlayVar.listCuptor [intCuptor].position.x, PizzaPlayVar.listCuptor [intCuptor].position.y - 0.15f, 0);
				_tweenScale = Go.to (transform, 0.2f, new GoTweenConfig ().scale (0.65f).position (vectorPos));
				_tweenScale.setOnCompleteHandler (c => {
                    PizzaPlayVar.stareCuptor[intCuptor] = "full";
                    Debug.Log("PizzaPlayVar.stareCuptor[intCuptor]:   " + PizzaPlayVar.stareCuptor[intCuptor]);
                });
				break;
			}
		}
	}

	void AnimScalePizza(){
		// Squash and stretch: 1.3×1, then 1×1.3, then back to 1×1, each step 0.05 s and chained
		// through completion handlers.
		Vector3 vectScale = new Vector3 (1.3f, 1f, 0);
		_tweenPizza = Go.to (transform, 0.05f, new GoTweenConfig ().scale(vectScale).setEaseType (GoEaseType.ElasticOut));
		_tweenPizza.setOnCompleteHandler (c => {
			vectScale = new Vector3 (1f, 1.3f, 0);
			_tweenScale = Go.to (transform, 0.05f, new GoTweenConfig ().scale(vectScale).setEaseType (GoEaseType.ElasticOut));
			_tweenScale.setOnCompleteHandler (d => {
				vectScale = new Vector3 (1f, 1f, 0);
				_tweenPizza = Go.to (transform, 0.05f, new GoTweenConfig ().scale(vectScale).setEaseType (GoEaseType.ElasticOut));
			});
		});
	}

	void Update () {
		// If _tweenScale was never assigned, destroy throws, and the empty catch absorbs that.
		if (!VarManager.bolLevel) {
			try {
				_tweenScale.destroy ();
			} catch {

			}
		} else if (clicked == 1) {
			// A lone click not followed by another within 0.5 s is what moves the pizza to an
			// oven.
			if (Time.time - clickTime > 0.5f) {
				Debug.Log ("A asteptat prea mult!!!!");

				clicked = 0;
				clickTime = 0;
				clickedBol = false;
				GoPizza ();
			}
		}
	}




}
