using System;
using UnityEngine;

// Controller of the donuts station (SceneDonuts): its fryers, plates and frappe machine, and the taps that reach it
// through ClickObjStatie → ClientiManager.ClickObj: the dough into a free fryer, a fried donut onto a free plate (burnt: the
// garbage), a cream or a decoration onto a plate with a donut, a finished plate served, the frappe machine started.
// (ClientiManager's Awake allocates DonutsPlayVar before this Start fills it.)
public class DonutsFoodControl : MonoBehaviour {
	public Transform[] ingrediente;		// ingredient prefabs (ClickObjDonuts), named as the box tapped for them; "gogoasa" is the dough
	public Transform[] friteuze, farfurii, locFrappe;	// the 4 fryers, the 4 plates, the places of the 3 frappe glasses
	public Transform aparatFrappe;		// the frappe machine (Animator; child 0 its glass: SpriteRenderer, Animator)
	public Transform timerFrappe;		// the machine's timer prefab (Canvas, a child with TimerFrappe)

	public static Transform dozator;

	private static Transform[] ingredientePref;
	private static Transform timerFrappePref;

	void Start () {
		ingredientePref = ingrediente;
		timerFrappePref = timerFrappe;
		dozator = aparatFrappe;
		DonutsPlayVar.listFriteuza.AddRange (friteuze);
		DonutsPlayVar.listFarfurie.AddRange (farfurii);
		DonutsPlayVar.listLocFrappe.AddRange (locFrappe);
	}

	public static void ClickObj (Transform obj) {
		int index = DonutsPlayVar.listFarfurie.IndexOf (obj);
		if (index != -1) {
			ClientiManager.ServeFarfurie (DonutsPlayVar.stareFarfurie, DonutsPlayVar.objAllFarfurie, index, index);
			return;
		}
		index = Array.IndexOf (DonutsPlayVar.elemFriteuza, obj);
		if (index != -1) {
			ClickGogoasa (index);
			return;
		}
		if (obj == dozator) {
			// the machine makes one frappe at a time, when a place for its glass is free (TimerFrappe puts it there)
			if (DonutsPlayVar.stareDozator == "empty" && Array.IndexOf (DonutsPlayVar.stareFrappe, "empty") != -1) {
				DonutsPlayVar.stareDozator = "full";
				dozator.GetComponent<Animator> ().enabled = true;
				dozator.GetChild (0).GetComponent<Animator> ().enabled = true;
				Instantiate (timerFrappePref, dozator.position + new Vector3 (0.6f, 0.8f, 0), timerFrappePref.rotation);
			}
			return;
		}
		Transform ingredient = Array.Find (ingredientePref, t => t.name == obj.name);
		if (ingredient == null) {
			return;
		}
		Vector3 vectSus = new Vector3 (0, 1, 0);	// ClickObjDonuts drops it 1 down
		int i;
		if (ingredient.name == "gogoasa") {
			i = Array.IndexOf (DonutsPlayVar.stareFriteuza, "empty");
			if (i != -1) {
				DonutsPlayVar.stareFriteuza [i] = "full";
				DonutsPlayVar.stareDonuts [i] = "crud";
				VarManager.intTigaie = i;	// CookDonuts and its timer (TimerCook) read the fryer there
				VarManager.intFriteuza = i;
				Instantiate (ingredient, DonutsPlayVar.listFriteuza [i].position + vectSus, ingredient.rotation);
			}
		} else {
			i = ClientiManager.AlegeFarfurie (DonutsPlayVar.stareFarfurie, DonutsPlayVar.objAllFarfurie, f => !ClientiManager.PeFarfurie (f, ingredient.name), false);
			if (i != -1) {
				VarManager.intFarfurie = i;
				Vector3 vectLoc = DonutsPlayVar.listFarfurie [i].position + new Vector3 (0, 0.1f * DonutsPlayVar.objAllFarfurie [i].Count, 0);
				Instantiate (ingredient, vectLoc + vectSus, ingredient.rotation);
			}
		}
	}

	// the donut in fryer i: fried → onto a free plate; burnt → the garbage
	static void ClickGogoasa (int index) {
		Transform gogoasa = DonutsPlayVar.elemFriteuza [index];
		if (DonutsPlayVar.stareDonuts [index] == "bun") {
			int farfurie = ClientiManager.AlegeFarfurie (DonutsPlayVar.stareFarfurie, DonutsPlayVar.objAllFarfurie, f => false, true);
			if (farfurie != -1) {
				ElibereazaFriteuza (index);
				Destroy (ClientiManager.listTimerCook [index].gameObject);
				ClientiManager.MutaPeFarfurie (gogoasa, DonutsPlayVar.listFarfurie [farfurie], DonutsPlayVar.objAllFarfurie [farfurie]);
			}
		} else if (DonutsPlayVar.stareDonuts [index] == "ars") {
			ElibereazaFriteuza (index);
			Destroy (gogoasa.gameObject);
			ClientiManager.PlayTrash ();
		}
	}

	static void ElibereazaFriteuza (int index) {
		DonutsPlayVar.objFriteuza.Remove (DonutsPlayVar.elemFriteuza [index]);
		DonutsPlayVar.elemFriteuza [index] = null;
		DonutsPlayVar.stareFriteuza [index] = "empty";
		DonutsPlayVar.stareDonuts [index] = "empty";
		if (VarManager.bolSound && Array.IndexOf (DonutsPlayVar.stareFriteuza, "full") == -1) {
			ClientiManager._audioTigaie.GetComponent<PlaySounds> ().StopSound ();
		}
	}
}
