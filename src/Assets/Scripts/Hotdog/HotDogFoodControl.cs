using System;
using UnityEngine;

// Controller of the hot dog station (SceneHotDog): its pans, fryers, plates and frappe machines, and the taps that reach it
// through ClickObjStatie → ClientiManager.ClickObj: the sausage onto a free pan, the bun onto a free plate, a cooked sausage
// onto a plate with a bun (burnt: the garbage), a sauce or topping onto a plate, the fries into a free fryer (CookFoodHotDog
// puts them on a fries plate, ServeHotDogCook serves them), a finished plate served, a frappe machine started.
// (ClientiManager's Awake allocates HotDogPlayVar before this Start fills it.)
public class HotDogFoodControl : MonoBehaviour {
	public Transform[] ingrediente;		// ingredient prefabs (ClickObjHotDog), named as the box tapped for them
	public Transform[] tigai, friteuze, farfurii, farfuriiCartofi, locFrappe;	// 2 pans, 2 fryers, 3 plates, 4 fries plates, 3 frappe places
	public Transform[] aparateFrappe;	// the 2 frappe machines (Animator; child 0 its glass: SpriteRenderer, Animator)
	public Transform timerFrappe;		// a machine's timer prefab (Canvas, a child with TimerFrappe)

	public static Transform[] dozator;

	private static Transform[] ingredientePref;
	private static Transform timerFrappePref;

	void Start () {
		ingredientePref = ingrediente;
		timerFrappePref = timerFrappe;
		dozator = aparateFrappe;
		HotDogPlayVar.listTigaie.AddRange (tigai);
		HotDogPlayVar.listFriteuza.AddRange (friteuze);
		HotDogPlayVar.listFarfurie.AddRange (farfurii);
		HotDogPlayVar.listFarfurieCartofi.AddRange (farfuriiCartofi);
		HotDogPlayVar.listLocFrappe.AddRange (locFrappe);
	}

	public static void ClickObj (Transform obj) {
		int index = HotDogPlayVar.listFarfurie.IndexOf (obj);
		if (index != -1) {
			ClientiManager.ServeFarfurie (HotDogPlayVar.stareFarfurie, HotDogPlayVar.objAllFarfurie, index, index);
			return;
		}
		index = Array.IndexOf (HotDogPlayVar.elemTigaie, obj);
		if (index != -1) {
			ClickCarnat (index);
			return;
		}
		index = Array.IndexOf (dozator, obj);
		if (index != -1) {
			// a machine starts when a place is free for its glass and for those of the machines already running (TimerFrappe)
			int locuri = Array.FindAll (HotDogPlayVar.stareFrappe, s => s == "empty").Length;
			int pornite = Array.FindAll (HotDogPlayVar.stareDozator, s => s == "full").Length;
			if (HotDogPlayVar.stareDozator [index] == "empty" && locuri > pornite) {
				HotDogPlayVar.stareDozator [index] = "full";
				VarManager.intPahar = index;
				obj.GetComponent<Animator> ().enabled = true;
				obj.GetChild (0).GetComponent<Animator> ().enabled = true;
				Instantiate (timerFrappePref, obj.position + new Vector3 (0.6f, 0.8f, 0), timerFrappePref.rotation);
			}
			return;
		}
		Transform ingredient = Array.Find (ingredientePref, t => t.name == obj.name);
		if (ingredient == null) {
			return;
		}
		Vector3 vectSus = new Vector3 (0, 1, 0);	// ClickObjHotDog drops it 1 down (not the sauces)
		int i;
		switch (ingredient.name) {
		case "hotdog":
			i = Array.IndexOf (HotDogPlayVar.stareTigaie, "empty");
			if (i != -1) {
				HotDogPlayVar.stareTigaie [i] = "full";
				HotDogPlayVar.stareFriptura [i] = "crud";
				VarManager.intTigaie = i;
				Instantiate (ingredient, HotDogPlayVar.listTigaie [i].position + vectSus, ingredient.rotation);
			}
			break;
		case "cartofiHD":
			i = Array.IndexOf (HotDogPlayVar.stareFriteuza, "empty");
			if (i != -1) {
				HotDogPlayVar.stareFriteuza [i] = "tween";
				VarManager.intFriteuza = i;
				Instantiate (ingredient, HotDogPlayVar.listFriteuza [i].position + vectSus, ingredient.rotation);
			}
			break;
		case "chiflaHD":
			i = ClientiManager.AlegeFarfurie (HotDogPlayVar.stareFarfurie, HotDogPlayVar.objAllFarfurie, f => false, true);
			if (i != -1) {
				VarManager.intFarfurie = i;
				Instantiate (ingredient, HotDogPlayVar.listFarfurie [i].position + vectSus, ingredient.rotation);
			}
			break;
		default:
			i = ClientiManager.AlegeFarfurie (HotDogPlayVar.stareFarfurie, HotDogPlayVar.objAllFarfurie, f => !ClientiManager.PeFarfurie (f, ingredient.name), false);
			if (i != -1) {
				VarManager.intFarfurie = i;
				Vector3 vectLoc = HotDogPlayVar.listFarfurie [i].position + new Vector3 (0, 0.1f * HotDogPlayVar.objAllFarfurie [i].Count, 0);
				if (ingredient.name != "ketchupHD" && ingredient.name != "maionezaHD") {
					vectLoc += vectSus;
				}
				Instantiate (ingredient, vectLoc, ingredient.rotation);
			}
			break;
		}
	}

	// the sausage on pan i: cooked → onto a plate that has a bun and no sausage; burnt → the garbage
	static void ClickCarnat (int index) {
		Transform carnat = HotDogPlayVar.elemTigaie [index];
		if (HotDogPlayVar.stareFriptura [index] == "bun") {
			int farfurie = ClientiManager.AlegeFarfurie (HotDogPlayVar.stareFarfurie, HotDogPlayVar.objAllFarfurie, f => !ClientiManager.PeFarfurie (f, "hotdog"), false);
			if (farfurie != -1) {
				ElibereazaTigaie (index);
				Destroy (ClientiManager.listTimerCook [index].gameObject);
				ClientiManager.MutaPeFarfurie (carnat, HotDogPlayVar.listFarfurie [farfurie], HotDogPlayVar.objAllFarfurie [farfurie]);
			}
		} else if (HotDogPlayVar.stareFriptura [index] == "ars") {
			ElibereazaTigaie (index);
			Destroy (carnat.gameObject);
			ClientiManager.PlayTrash ();
		}
	}

	static void ElibereazaTigaie (int index) {
		HotDogPlayVar.objTigaie.Remove (HotDogPlayVar.elemTigaie [index]);
		HotDogPlayVar.elemTigaie [index] = null;
		HotDogPlayVar.stareTigaie [index] = "empty";
		HotDogPlayVar.stareFriptura [index] = "empty";
		if (VarManager.bolSound && Array.IndexOf (HotDogPlayVar.stareTigaie, "full") == -1) {
			ClientiManager._audioTigaie.GetComponent<PlaySounds> ().StopSound ();
		}
	}
}
