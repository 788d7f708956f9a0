using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Controller of the pizza station (ScenePizza): its pizza stands, ovens, pans, plates, pizza plates and juice dispenser,
// and the taps that reach it through ClickObjStatie → ClientiManager.ClickObj: a baked pizza from its oven onto a free pizza
// plate (burnt: the garbage), the fish onto a free pan, a cooked fish onto a free plate (burnt: the garbage), a garnish onto a
// plate with a fish, a topping onto a raw pizza, a finished plate or pizza plate served, the juice dispenser started. A raw
// pizza on a stand is tapped itself (ClickObjPizza: into a free oven, twice: the garbage); the stand gets a new one (SetPizzaObject).
// (ClientiManager's Awake allocates PizzaPlayVar before this Start fills it.)
public class PizzaFoodControl : MonoBehaviour {
	public Transform pizza;				// raw pizza prefab (ClickObjPizza, CookFoodPizza, a Collider2D), named "pizza"
	public Transform[] ingrediente;		// ingredient prefabs, named as the box tapped for them: "pesteCrud" (the fish) and the plate's garnishes
										// have ClickObjPizza, the pizza's toppings (children of the raw pizza) have not
	public Transform[] standuri, cuptoare, tigai, farfurii, farfuriiPizza, pahare;	// 2 stands, 3 ovens, 2 pans, 3 plates, 3 pizza plates, 3 glasses
	public Transform gunoi;				// the garbage can
	public Transform dozatorSuc;		// the juice dispenser (child 4: its pouring juice, Animator and SpriteRenderer)
	public Transform timerFrappe;		// the dispenser's timer prefab (Canvas, a child with TimerFrappe)

	public static Transform gunoiGame, paharDozator;

	private static Transform pizzaPref, timerFrappePref;
	private static Transform[] ingredientePref, standuriObj;
	private static List<Transform>[] objFarfuriiPizza;	// what each pizza plate holds (the pizza)

	IEnumerator Start () {
		pizzaPref = pizza;
		ingredientePref = ingrediente;
		standuriObj = standuri;
		gunoiGame = gunoi;
		paharDozator = dozatorSuc;
		timerFrappePref = timerFrappe;
		PizzaPlayVar.listCuptor.AddRange (cuptoare);
		PizzaPlayVar.listTigaie.AddRange (tigai);
		PizzaPlayVar.listFarfurie.AddRange (farfurii);
		PizzaPlayVar.listFarfuriePizza.AddRange (farfuriiPizza);
		PizzaPlayVar.listPahare.AddRange (pahare);
		objFarfuriiPizza = new List<Transform>[farfuriiPizza.Length];
		for (int i = 0; i < objFarfuriiPizza.Length; i++) {
			objFarfuriiPizza [i] = new List<Transform> ();
		}
		// a pizza on each open stand; one a frame: its ClickObjPizza reads PizzaPlayVar.intPizza in its Start
		for (int i = 0; i < PizzaPlayVar.starePizza.Length; i++) {
			if (PizzaPlayVar.starePizza [i] == "empty") {
				SetPizzaObject (i);
				yield return null;
			}
		}
	}

	// a new raw pizza on stand slot (the last one went into an oven or the garbage)
	public static void SetPizzaObject (int slot) {
		PizzaPlayVar.intPizza = slot;
		PizzaPlayVar.starePizza [slot] = "full";
		Instantiate (pizzaPref, standuriObj [slot].position, pizzaPref.rotation);
	}

	public static void ClickObj (Transform obj) {
		int index = PizzaPlayVar.listFarfurie.IndexOf (obj);
		if (index != -1) {
			ClientiManager.ServeFarfurie (PizzaPlayVar.stareFarfurie, PizzaPlayVar.objAllFarfurie, index, index);
			return;
		}
		index = PizzaPlayVar.listFarfuriePizza.IndexOf (obj);
		if (index != -1) {
			ClientiManager.ServeFarfurie (PizzaPlayVar.stareFarfuriePizza, objFarfuriiPizza, index, 3 + index);
			return;
		}
		index = PizzaPlayVar.listCuptor.IndexOf (obj);
		if (index != -1) {
			ClickCuptor (index);
			return;
		}
		index = Array.IndexOf (PizzaPlayVar.elemTigaie, obj);
		if (index != -1) {
			ClickPeste (index);
			return;
		}
		if (obj == paharDozator) {
			// one juice at a time, when a glass is free (TimerFrappe fills it)
			if (PizzaPlayVar.dozator == "empty" && Array.IndexOf (PizzaPlayVar.starePahare, "empty") != -1) {
				PizzaPlayVar.dozator = "full";
				paharDozator.GetChild (4).GetComponent<Animator> ().enabled = true;
				paharDozator.GetChild (4).GetComponent<SpriteRenderer> ().enabled = true;
				Instantiate (timerFrappePref, paharDozator.position + new Vector3 (0.6f, 0.8f, 0), timerFrappePref.rotation);
			}
			return;
		}
		Transform ingredient = Array.Find (ingredientePref, t => t.name == obj.name);
		if (ingredient == null) {
			return;
		}
		Vector3 vectSus = new Vector3 (0, 1, 0);	// ClickObjPizza drops it 1 down
		int i;
		if (ingredient.name == "pesteCrud") {
			i = Array.IndexOf (PizzaPlayVar.stareTigaie, "empty");
			if (i != -1) {
				PizzaPlayVar.stareTigaie [i] = "full";
				PizzaPlayVar.stareFriptura [i] = "crud";
				VarManager.intTigaie = i;
				Instantiate (ingredient, PizzaPlayVar.listTigaie [i].position + vectSus, ingredient.rotation);
			}
		} else if (ingredient.GetComponent<ClickObjPizza> () == null) {
			// a topping (ClickObjPizza would put it on a plate) onto the first raw pizza on a stand without it: it bakes with it
			for (i = 0; i < PizzaPlayVar.elemPizza.Length; i++) {
				Transform pizzaCruda = PizzaPlayVar.elemPizza [i];
				if (PizzaPlayVar.starePizza [i] == "full" && pizzaCruda != null && pizzaCruda.Find (ingredient.name + "(Clone)") == null) {
					Instantiate (ingredient, pizzaCruda.position, ingredient.rotation).SetParent (pizzaCruda);
					break;
				}
			}
		} else {
			i = ClientiManager.AlegeFarfurie (PizzaPlayVar.stareFarfurie, PizzaPlayVar.objAllFarfurie, f => !ClientiManager.PeFarfurie (f, ingredient.name), false);
			if (i != -1) {
				VarManager.intFarfurie = i;
				Vector3 vectLoc = PizzaPlayVar.listFarfurie [i].position + new Vector3 (0, 0.1f * PizzaPlayVar.objAllFarfurie [i].Count, 0);
				Instantiate (ingredient, vectLoc + vectSus, ingredient.rotation);
			}
		}
	}

	// the pizza in oven i: baked → onto a free pizza plate (the oven is free when it got there: "tweenFarfurie" stops its
	// CookFoodPizza meanwhile); burnt → the garbage
	static void ClickCuptor (int index) {
		Transform pizzaGata = PizzaPlayVar.elemCuptor [index];
		if (PizzaPlayVar.stareCuptor [index] == "bun") {
			int farfurie = ClientiManager.AlegeFarfurie (PizzaPlayVar.stareFarfuriePizza, objFarfuriiPizza, f => false, true);
			if (farfurie != -1) {
				PizzaPlayVar.stareCuptor [index] = "tweenFarfurie";
				Destroy (ClientiManager.listTimerCookCuptor [index].gameObject);
				objFarfuriiPizza [farfurie].Add (pizzaGata);
				foreach (Transform topping in pizzaGata) {
					objFarfuriiPizza [farfurie].Add (topping);	// served as the order icon names it: the pizza and its toppings
				}
				Go.to (pizzaGata, 0.2f, new GoTweenConfig ().position (PizzaPlayVar.listFarfuriePizza [farfurie].position, false)).setOnCompleteHandler (c => ElibereazaCuptor (index));
			}
		} else if (PizzaPlayVar.stareCuptor [index] == "ars") {
			ElibereazaCuptor (index);
			Destroy (pizzaGata.gameObject);
			ClientiManager.PlayTrash ();
		}
	}

	static void ElibereazaCuptor (int index) {
		PizzaPlayVar.objCuptor.Remove (PizzaPlayVar.elemCuptor [index]);
		PizzaPlayVar.elemCuptor [index] = null;
		PizzaPlayVar.stareCuptor [index] = "empty";
	}

	// the fish on pan i: cooked → onto a free plate; burnt → the garbage
	static void ClickPeste (int index) {
		Transform peste = PizzaPlayVar.elemTigaie [index];
		if (PizzaPlayVar.stareFriptura [index] == "bun") {
			int farfurie = ClientiManager.AlegeFarfurie (PizzaPlayVar.stareFarfurie, PizzaPlayVar.objAllFarfurie, f => false, true);
			if (farfurie != -1) {
				ElibereazaTigaie (index);
				Destroy (ClientiManager.listTimerCook [index].gameObject);
				ClientiManager.MutaPeFarfurie (peste, PizzaPlayVar.listFarfurie [farfurie], PizzaPlayVar.objAllFarfurie [farfurie]);
			}
		} else if (PizzaPlayVar.stareFriptura [index] == "ars") {
			ElibereazaTigaie (index);
			Destroy (peste.gameObject);
			ClientiManager.PlayTrash ();
		}
	}

	static void ElibereazaTigaie (int index) {
		PizzaPlayVar.objTigaie.Remove (PizzaPlayVar.elemTigaie [index]);
		PizzaPlayVar.elemTigaie [index] = null;
		PizzaPlayVar.stareTigaie [index] = "empty";
		PizzaPlayVar.stareFriptura [index] = "empty";
		if (VarManager.bolSound && Array.IndexOf (PizzaPlayVar.stareTigaie, "full") == -1) {
			ClientiManager._audioTigaie.GetComponent<PlaySounds> ().StopSound ();
		}
	}
}
