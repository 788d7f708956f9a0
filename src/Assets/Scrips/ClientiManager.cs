using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Manager of a cooking level, one in each station scene: the station's state, the customers (slots, orders, patience
// timers), the taps that no script of their own handles, the payment, the level clock and the end of the level.
public class ClientiManager : MonoBehaviour {
	public Transform[] clienti;			// client prefabs clients_1Idle, clients_2Idle, clients_3Idle (Clienti)
	public Transform timerClient;		// patience-timer prefab (Canvas, a child with TimerClientsManager)
	public Transform[] retete;			// order-icon prefabs (Retete), named as the dish; a main dish has one child per ingredient
	public Transform[] ingrediente;		// ingredient prefabs (ClickObjBurger), named as the box tapped for them
	public Transform[] cutiiIngrediente;	// the ingredient boxes unlocked by VarManager.valueIngredientB, in that order
	public Transform checkIcon;			// dish served (CheckObjManager)
	public Transform animCoin;			// payment (AnimManager "animCoin")
	public Transform extraCoins;		// waiter tips (Canvas, a child with AnimExtraCoins)
	public Transform combo2, combo3;	// combo bonus (AnimTweenCombo)
	public Transform hurryUp;			// hurry-up warning (HurryUpManager)
	public Transform popEndDay, popEndDayFinal, popEndDayFail;	// win (first time, replay) and fail pop-ups (Canvas, a child with the script)
	public Transform popPower, popHearts;	// power and lives pop-ups opened by EndDayFail
	public Transform animDozator;		// juice dispenser (AnimDozator)
	public Transform[] tigai, farfurii, pahare, farfuriiCartofi;	// the station's pans, plates, glasses and fries plates
	public Transform friteuza;			// fryer
	public GameObject audioS, audioTigaie, audioFriteuza;	// PlaySounds
	public Text txtCoins, txtGoal;		// coins earned in the level, goal
	public Transform timeObj;			// level clock (TimerLevelManager)

	public static string[] stareSlot;
	public static List<string>[] numeComenzi;
	public static List<Transform>[] comenziCeruteAll;
	public static int[] elementeCerute, nrComenzi, directieClienti;
	public static bool[] servitClient, combo, tweenBolSlot;
	public static DateTime[] timeServire;
	public static float[] pozX;
	public static Transform[] listTimer, listTimerCook, listTimerCookCuptor, listTimerCookDonuts, listTimerDozator, listClienti;
	public static AbstractGoTween[] listTweenTimer = new AbstractGoTween[3];
	public static List<int> ordineAparitie, ordineClientiScena, tipClienti, ordineAparitieClienti;
	public static GameObject _audioS, _audioTigaie, _audioFriteuza;
	public static Transform popHeartsP, popGetPower, manaTutorial;
	public static int pasPrepFood, pasTutorialLevel, slotLiber, choice, clientVerificat, indexTipClient;
	public static float timpLevel;
	public static bool levelOn, bolClickObj, bolShowArrow, bolArrowTutorial, bolServe, bolAparut, animTime, bolServePower, bolTutorial;

	private static Transform[] clientiPref, retetePref, ingredientePref, cutiiPref;
	private static Transform timerPref, checkPref, coinPref, extraCoinsPref, combo2Pref, combo3Pref, hurryPref;
	private static Transform popWin, popWinFinal, popFail, popLobby, dozatorPref, friteuzaObj;
	private static Transform timeObjGame;
	private static Vector3 scaleTime;
	private static AbstractGoTween _tweenTime;
	private static float timpAparitie;
	private static int nrClienti;
	private static int farfurieApasata;
	private static float timpApasare;

	private const float pozYClient = 0.5f;
	private const float pozYReteta = 2.3f;

	void Start () {
		clientiPref = clienti;
		timerPref = timerClient;
		retetePref = retete;
		ingredientePref = ingrediente;
		cutiiPref = cutiiIngrediente;
		checkPref = checkIcon;
		coinPref = animCoin;
		extraCoinsPref = extraCoins;
		combo2Pref = combo2;
		combo3Pref = combo3;
		hurryPref = hurryUp;
		popWin = popEndDay;
		popWinFinal = popEndDayFinal;
		popFail = popEndDayFail;
		popGetPower = popPower;
		popHeartsP = popHearts;
		dozatorPref = animDozator;
		friteuzaObj = friteuza;
		_audioS = audioS;
		_audioTigaie = audioTigaie;
		_audioFriteuza = audioFriteuza;
		VarManager.txtCoins1 = txtCoins;
		VarManager.txtCoins2 = txtGoal;
		VarManager.timeObj = timeObj;
		timeObjGame = timeObj;
		scaleTime = timeObj.localScale;

		bolTutorial = false;
		switch (VarManager.statieCurenta) {
		case 0:
			if (VarManager.bolTutorial && VarManager.pasTutorial == 4) {
				bolTutorial = true;
			}
			if (BurgerPlayVar.intializareElem) {
				BurgerPlayVar.Start ();
			}
			for (int i = 0; i < tigai.Length; i++) {
				BurgerPlayVar.listTigaie.Add (tigai [i]);
			}
			for (int i = 0; i < farfurii.Length; i++) {
				BurgerPlayVar.listFarfurie.Add (farfurii [i]);
			}
			for (int i = 0; i < pahare.Length; i++) {
				BurgerPlayVar.listPahare.Add (pahare [i]);
			}
			for (int i = 0; i < farfuriiCartofi.Length; i++) {
				BurgerPlayVar.listFarfurieCartofi.Add (farfuriiCartofi [i]);
			}
			for (int i = 0; i < cutiiIngrediente.Length; i++) {
				cutiiIngrediente [i].gameObject.SetActive (VarManager.valueIngredientB [i] == 1);
			}
			break;
		case 1:
			if (VarManager.bolTutorialDonuts) {
				bolTutorial = true;
			}
			if (DonutsPlayVar.intializareElem) {
				DonutsPlayVar.Start ();
			}
			break;
		case 2:
			if (VarManager.bolTutorialSandwich) {
				bolTutorial = true;
			}
			if (SandwichPlayVar.intializareElem) {
				SandwichPlayVar.Start ();
			}
			break;
		case 3:
			if (VarManager.bolTutorialBD) {
				bolTutorial = true;
			}
			if (BurgerDonutsPlayVar.intializareElem) {
				BurgerDonutsPlayVar.Start ();
			}
			break;
		case 4:
			if (VarManager.bolTutorialHD) {
				bolTutorial = true;
			}
			if (HotDogPlayVar.intializareElem) {
				HotDogPlayVar.Start ();
			}
			break;
		case 5:
			if (VarManager.bolTutorialPizza) {
				bolTutorial = true;
			}
			if (PizzaPlayVar.intializareElem) {
				PizzaPlayVar.Start ();
			}
			break;
		}

		stareSlot = new string[] { "empty", "empty", "empty" };
		numeComenzi = new List<string>[3];
		comenziCeruteAll = new List<Transform>[3];
		for (int i = 0; i < 3; i++) {
			numeComenzi [i] = new List<string> ();
			comenziCeruteAll [i] = new List<Transform> ();
		}
		elementeCerute = new int[3];
		nrComenzi = new int[3];
		directieClienti = new int[] { 1, 0, 0 };
		pozX = new float[] { -2.5f, 0f, 2.5f };
		servitClient = new bool[3];
		combo = new bool[3];
		tweenBolSlot = new bool[3];
		timeServire = new DateTime[3];
		listTimer = new Transform[3];
		listClienti = new Transform[3];
		listTweenTimer = new AbstractGoTween[3];
		listTimerCook = new Transform[4];
		listTimerCookCuptor = new Transform[3];
		listTimerCookDonuts = new Transform[4];
		listTimerDozator = new Transform[3];
		ordineAparitie = new List<int> ();
		tipClienti = new List<int> ();
		ordineAparitieClienti = new List<int> ();
		ordineClientiScena = new List<int> { 0, 1, 2 };

		VarManager.earnLevel = 0;
		VarManager.tipAnimIdle = new int[3];
		VarManager.intTigaie = 0;
		VarManager.intFarfurie = 0;
		VarManager.intPahar = 0;
		VarManager.intFriteuza = 0;
		VarManager.intFarfurieD = 0;

		pasPrepFood = 0;
		pasTutorialLevel = 0;
		bolShowArrow = false;
		bolArrowTutorial = false;
		bolAparut = false;
		bolServe = false;
		bolServePower = VarManager.power > 0 && !bolTutorial;
		animTime = false;
		levelOn = true;
		bolClickObj = true;
		timpLevel = VarManager.timeLevel;
		timpAparitie = 0;
		nrClienti = 0;
		farfurieApasata = -1;
		_tweenTime = null;

		VarManager.txtCoins2.text = "" + (int)VarManager.goalLevel;
		ActualizeazaCoin ();
	}

	void Update () {
		if (VarManager.bolLevel && levelOn) {
			timpLevel -= Time.deltaTime;
			if (timpLevel <= 10 && !animTime) {
				animTime = true;
				Instantiate (hurryPref, new Vector3 (0, 0, 0), hurryPref.rotation);
			}
			if (timpLevel <= 0) {
				FinalLevel ();
			} else {
				timpAparitie -= Time.deltaTime;
				if (timpAparitie <= 0 && !bolAparut && nrClienti < VarManager.waitersLevel && ordineClientiScena.Count > 0) {
					int slot = Array.IndexOf (stareSlot, "empty");
					if (slot != -1) {
						timpAparitie = VarManager.timeBetweenWaitersLevel;
						AparitieClient (slot);
					}
				}
			}
		}
	}

	// a customer comes to the free slot: its order, the client, its patience timer and its order icons
	// (their Start reads slotLiber and choice: no other customer before bolAparut is cleared by Clienti.Start)
	void AparitieClient (int slot) {
		slotLiber = slot;
		choice = UnityEngine.Random.Range (0, 4);
		int tipClient = ordineClientiScena [UnityEngine.Random.Range (0, ordineClientiScena.Count)];
		ordineClientiScena.Remove (tipClient);

		List<Transform> reteteLibere = new List<Transform> ();
		for (int i = 0; i < retetePref.Length; i++) {
			if (RetetaDeblocata (retetePref [i])) {
				reteteLibere.Add (retetePref [i]);
			}
		}
		elementeCerute [slot] = UnityEngine.Random.Range (1, VarManager.levelElementeClienti [choice] + 1);
		numeComenzi [slot] = new List<string> ();
		comenziCeruteAll [slot] = new List<Transform> ();
		nrComenzi [slot] = 0;
		combo [slot] = false;
		servitClient [slot] = false;
		tweenBolSlot [slot] = false;
		ordineAparitie.Add (slot);
		tipClienti.Add (choice);
		ordineAparitieClienti.Add (tipClient);
		bolAparut = true;
		nrClienti++;

		float pozStart = -6f;
		if (directieClienti [slot] == 0) {
			pozStart = 6f;
		}
		Instantiate (clientiPref [tipClient], new Vector3 (pozStart, pozYClient, 0), clientiPref [tipClient].rotation);
		Instantiate (timerPref, new Vector3 (pozX [slot] + 1.2f, pozYReteta, 0), timerPref.rotation);
		for (int j = 0; j < elementeCerute [slot]; j++) {
			Transform reteta = reteteLibere [UnityEngine.Random.Range (0, reteteLibere.Count)];
			numeComenzi [slot].Add (reteta.name);
			Vector3 vectReteta = new Vector3 (pozX [slot] - 0.4f * (elementeCerute [slot] - 1) + 0.8f * j, pozYReteta, 0);
			Instantiate (reteta, vectReteta, reteta.rotation);
		}
	}

	// a dish can be ordered when the station can make it: fries and juice need a fries plate and a glass,
	// a main dish needs every ingredient unlocked (its box shown)
	static bool RetetaDeblocata (Transform reteta) {
		switch (VarManager.statieCurenta) {
		case 0:
			if (reteta.name == "cartofi") {
				return Array.Exists (BurgerPlayVar.stareCartofi, s => s != "block");
			}
			if (reteta.name == "suc") {
				return Array.Exists (BurgerPlayVar.starePahare, s => s != "block");
			}
			break;
		}
		for (int i = 0; i < reteta.childCount; i++) {
			for (int k = 0; k < cutiiPref.Length; k++) {
				if (cutiiPref [k].name == reteta.GetChild (i).name && !cutiiPref [k].gameObject.activeSelf) {
					return false;
				}
			}
		}
		return true;
	}

	public static void ShowArrow() { }	// tutorial arrows: left to the station tutorials (not called outside them)
	public static void ShowPopText() { }	// tutorial texts: left to the station tutorials (not called outside them)

	public static void ActualizeazaCoin () {
		VarManager.txtCoins1.text = "" + (int)VarManager.earnLevel;
	}

	public static void FinalDozator(int index) { }	// dispenser finished: only a tutorial step (sandwich, pizza), left to the station tutorials

	// the level goes on after a pop-up (power shop, extra time): the clock warning again if the time was raised, the power button
	public static void GetTimeVideo () {
		if (!animTime) {
			OpresteTimp ();
		}
		bolServePower = VarManager.power > 0 && !bolTutorial;
	}

	// the order of the slot is complete: the customer pays (tips, combo) and leaves after the coin animation
	// (each check of the order calls it: the customer pays once, while still in ordineAparitie)
	public static void verificaComenzi (int slot) {
		int index = ordineAparitie.IndexOf (slot);
		if (index == -1) {
			return;
		}
		clientVerificat = slot;
		indexTipClient = tipClienti [index];
		VarManager.indexClient = indexTipClient;
		Vector3 vectClient = new Vector3 (listClienti [slot].position.x, listClienti [slot].position.y + 1.5f, 0);

		VarManager.earnLevel += VarManager.earnWaiterLevel + VarManager.extraTipsLevel;
		if (VarManager.levelCoinsClienti [indexTipClient] > 1) {
			VarManager.earnLevel += VarManager.levelCoinsClienti [indexTipClient] - 1;
			Instantiate (extraCoinsPref, new Vector3 (vectClient.x + 0.8f, vectClient.y, 0), extraCoinsPref.rotation);
		}
		if (combo [slot]) {
			combo [slot] = false;
			VarManager.tipCombo = elementeCerute [slot];
			if (VarManager.tipCombo == 2) {
				Instantiate (combo2Pref, vectClient, combo2Pref.rotation);
			} else {
				Instantiate (combo3Pref, vectClient, combo3Pref.rotation);
			}
		}
		ActualizeazaCoin ();
		Instantiate (coinPref, vectClient, coinPref.rotation);

		ordineAparitie.RemoveAt (index);
		tipClienti.RemoveAt (index);
	}

	public static void ServeClients(int slot) { }	// tornado power: left to the power-up issue (AnimTornade, bolServePower, bolServe)
	public static void FinalToaster() { }	// sandwich toaster finished: only a tutorial step, left to the station tutorials
	public static void VerificaTutorial() { }	// a customer left: next scripted customer of a station tutorial, left to the station tutorials

	// the hurry-up warning is over: the level clock pulses until the end
	public static void FinalHurryUp () {
		if (levelOn) {
			_tweenTime = Go.to (timeObjGame, 0.3f, new GoTweenConfig ().scale (scaleTime * 1.2f).setIterations (-1, GoLoopType.PingPong));
		}
	}

	static void OpresteTimp () {
		if (_tweenTime != null) {
			_tweenTime.destroy ();
			_tweenTime = null;
			timeObjGame.localScale = scaleTime;
		}
	}

	// quit the level (settings): its tweens stop before the Lobby loads
	public static void destroyAll () {
		levelOn = false;
		for (int i = 0; i < 3; i++) {
			if (listTweenTimer [i] != null) {
				listTweenTimer [i].destroy ();
			}
		}
		OpresteTimp ();
		if (VarManager.statieCurenta == 0) {
			for (int i = 0; i < BurgerPlayVar._tweenObj.Length; i++) {
				if (BurgerPlayVar._tweenObj [i] != null) {
					BurgerPlayVar._tweenObj [i].destroy ();
				}
			}
		}
	}

	// the time is over: goal reached → the Lobby and its win pop-up; missed → the fail pop-up here (it may give more time)
	static void FinalLevel () {
		levelOn = false;
		timpLevel = 0;
		if (VarManager.earnLevel >= VarManager.goalLevel) {
			VarManager.bolLevel = false;
			if (VarManager.levelsValue [VarManager.level - 1] != 2) {
				VarManager.bolFinal = true;
				popLobby = popWin;
			} else {
				popLobby = popWinFinal;
			}
			destroyAll ();
			SceneManager.sceneLoaded += LobbyIncarcat;
			SceneManager.LoadScene ("Lobby");
		} else {
			OpresteTimp ();
			Instantiate (popFail, new Vector3 (0, 0, 0), popFail.rotation);
		}
	}

	static void LobbyIncarcat (Scene scene, LoadSceneMode mode) {
		SceneManager.sceneLoaded -= LobbyIncarcat;
		Instantiate (popLobby, new Vector3 (0, 0, 0), popLobby.rotation);
	}

	// a tap on a station object without a script of its own (ClickObjStatie): ingredient box, plate, glass, food on a pan
	public static void ClickObj (Transform obj) {
		if (levelOn && VarManager.bolLevel && bolClickObj) {
			switch (VarManager.statieCurenta) {
			case 0:
				ClickBurger (obj);
				break;
			// 2 sandwich, 3 burger-donuts: their taps go here too
			}
		}
	}

	static void ClickBurger (Transform obj) {
		int index = BurgerPlayVar.listFarfurie.IndexOf (obj);
		if (index != -1) {
			ServeFarfurie (index);
			return;
		}
		index = BurgerPlayVar.listPahare.IndexOf (obj);
		if (index != -1) {
			if (BurgerPlayVar.starePahare [index] == "empty") {
				BurgerPlayVar.starePahare [index] = "tween";
				VarManager.intPahar = index;
				Instantiate (dozatorPref, obj.position, dozatorPref.rotation);
			} else if (BurgerPlayVar.starePahare [index] == "full") {
				ServeSuc (index);
			}
			return;
		}
		index = Array.IndexOf (BurgerPlayVar.elemTigaie, obj);
		if (index != -1) {
			ClickFriptura (index);
			return;
		}
		for (int i = 0; i < ingredientePref.Length; i++) {
			if (ingredientePref [i].name == obj.name) {
				PuneIngredient (ingredientePref [i]);
				return;
			}
		}
	}

	// an ingredient goes onto a free pan, the fryer or a plate (its ClickObjBurger registers it there)
	static void PuneIngredient (Transform ingredient) {
		Vector3 vectSus = new Vector3 (0, 1, 0);
		switch (ingredient.name) {
		case "hamburgerBun":
			for (int i = 0; i < BurgerPlayVar.stareTigaie.Length; i++) {
				if (BurgerPlayVar.stareTigaie [i] == "empty") {
					BurgerPlayVar.stareTigaie [i] = "full";
					BurgerPlayVar.stareFriptura [i] = "crud";
					VarManager.intTigaie = i;
					Instantiate (ingredient, BurgerPlayVar.listTigaie [i].position + vectSus, ingredient.rotation);
					break;
				}
			}
			break;
		case "cartofi_nefacuti":
			if (BurgerPlayVar.friteuza == "empty") {
				BurgerPlayVar.friteuza = "tween";
				Instantiate (ingredient, friteuzaObj.position + vectSus, ingredient.rotation);
			}
			break;
		case "chiflaHamburgerBottom":
			for (int i = 0; i < BurgerPlayVar.stareFarfurie.Length; i++) {
				if (BurgerPlayVar.stareFarfurie [i] == "empty") {
					BurgerPlayVar.stareFarfurie [i] = "full";
					VarManager.intFarfurie = i;
					Instantiate (ingredient, BurgerPlayVar.listFarfurie [i].position + vectSus, ingredient.rotation);
					Transform chiflaSus = Array.Find (ingredientePref, t => t.name == "chiflaHamburgerTop");
					Instantiate (chiflaSus, BurgerPlayVar.listFarfurie [i].position + vectSus, chiflaSus.rotation);
					break;
				}
			}
			break;
		default:
			for (int i = 0; i < BurgerPlayVar.stareFarfurie.Length; i++) {
				if (BurgerPlayVar.stareFarfurie [i] == "full" && !PeFarfurie (i, ingredient.name)) {
					VarManager.intFarfurie = i;
					Vector3 vectLoc = BurgerPlayVar.listFarfurie [i].position + new Vector3 (0, 0.1f * BurgerPlayVar.objAllFarfurie [i].Count, 0);
					if (ingredient.name != "maionezaBun" && ingredient.name != "mustarBun") {
						vectLoc += vectSus;
					}
					Instantiate (ingredient, vectLoc, ingredient.rotation);
					break;
				}
			}
			break;
		}
	}

	static bool PeFarfurie (int farfurie, string nume) {
		return BurgerPlayVar.objAllFarfurie [farfurie].Exists (t => t != null && t.name == nume + "(Clone)");
	}

	// the patty on pan i: cooked → onto a plate that has a bun and no patty; burnt → the garbage
	static void ClickFriptura (int index) {
		Transform friptura = BurgerPlayVar.elemTigaie [index];
		if (BurgerPlayVar.stareFriptura [index] == "bun") {
			for (int i = 0; i < BurgerPlayVar.stareFarfurie.Length; i++) {
				if (BurgerPlayVar.stareFarfurie [i] == "full" && !PeFarfurie (i, "hamburgerBun")) {
					EliberezTigaie (index);
					Destroy (listTimerCook [index].gameObject);
					Vector3 vectLoc = BurgerPlayVar.listFarfurie [i].position + new Vector3 (0, 0.1f * BurgerPlayVar.objAllFarfurie [i].Count, 0);
					BurgerPlayVar.objAllFarfurie [i].Add (friptura);
					Go.to (friptura, 0.2f, new GoTweenConfig ().position (vectLoc, false));
					break;
				}
			}
		} else if (BurgerPlayVar.stareFriptura [index] == "ars") {
			EliberezTigaie (index);
			Destroy (friptura.gameObject);
			if (VarManager.bolSound) {
				_audioS.GetComponent<PlaySounds> ().PlaySound (5, false);
			}
		}
	}

	static void EliberezTigaie (int index) {
		BurgerPlayVar.objTigaie.Remove (BurgerPlayVar.elemTigaie [index]);
		BurgerPlayVar.elemTigaie [index] = null;
		BurgerPlayVar.stareTigaie [index] = "empty";
		BurgerPlayVar.stareFriptura [index] = "empty";
		if (VarManager.bolSound && Array.IndexOf (BurgerPlayVar.stareTigaie, "full") == -1) {
			_audioTigaie.GetComponent<PlaySounds> ().StopSound ();
		}
	}

	// the first waiting customer (order of arrival) with a dish not yet served that fits: its slot and the index of the dish
	static bool CautaComanda (Func<int, int, bool> potrivit, out int slot, out int indexReteta) {
		for (int i = 0; i < ordineAparitie.Count; i++) {
			slot = ordineAparitie [i];
			if (elementeCerute [slot] > 0 && numeComenzi [slot].Count > 0 && stareSlot [slot] != "empty" && stareSlot [slot] != "venit" && stareSlot [slot] != "pleaca" && stareSlot [slot] != "servePower") {
				for (int j = 0; j < elementeCerute [slot]; j++) {
					if (numeComenzi [slot] [j] != "null" && potrivit (slot, j)) {
						indexReteta = j;
						return true;
					}
				}
			}
		}
		slot = -1;
		indexReteta = -1;
		return false;
	}

	// a finished plate: served to the first customer whose order icon has exactly its ingredients;
	// tapped twice in a row without such a customer, it goes to the garbage
	static void ServeFarfurie (int farfurie) {
		if (BurgerPlayVar.stareFarfurie [farfurie] != "full") {
			return;
		}
		List<string> continut = new List<string> ();
		for (int i = 0; i < BurgerPlayVar.objAllFarfurie [farfurie].Count; i++) {
			continut.Add (BurgerPlayVar.objAllFarfurie [farfurie] [i].name.Replace ("(Clone)", ""));
		}
		continut.Sort ();
		int slot, j;
		if (CautaComanda ((s, k) => AceleasiIngrediente (comenziCeruteAll [s] [k], continut), out slot, out j)) {
			numeComenzi [slot] [j] = "null";
			BurgerPlayVar.stareFarfurie [farfurie] = "tween";
			List<Transform> obiecte = new List<Transform> (BurgerPlayVar.objAllFarfurie [farfurie]);
			BurgerPlayVar.objAllFarfurie [farfurie].Clear ();
			for (int i = 0; i < obiecte.Count; i++) {
				obiecte [i].GetComponent<SpriteRenderer> ().enabled = true;
				if (i > 0) {
					Go.to (obiecte [i], 0.3f, new GoTweenConfig ().position (comenziCeruteAll [slot] [j].position, false).scale (0.5f, false));
				}
			}
			AnimMancare (obiecte [0], slot, j, farfurie, () => {
				for (int i = 1; i < obiecte.Count; i++) {
					Destroy (obiecte [i].gameObject);
				}
				BurgerPlayVar.stareFarfurie [farfurie] = "empty";
			});
			farfurieApasata = -1;
		} else if (farfurieApasata == farfurie && Time.time - timpApasare < 0.5f) {
			farfurieApasata = -1;
			for (int i = 0; i < BurgerPlayVar.objAllFarfurie [farfurie].Count; i++) {
				Destroy (BurgerPlayVar.objAllFarfurie [farfurie] [i].gameObject);
			}
			BurgerPlayVar.objAllFarfurie [farfurie].Clear ();
			BurgerPlayVar.stareFarfurie [farfurie] = "empty";
			if (VarManager.bolSound) {
				_audioS.GetComponent<PlaySounds> ().PlaySound (5, false);
			}
		} else {
			farfurieApasata = farfurie;
			timpApasare = Time.time;
		}
	}

	static bool AceleasiIngrediente (Transform reteta, List<string> continut) {
		if (reteta == null || reteta.childCount != continut.Count) {
			return false;
		}
		List<string> ingredienteReteta = new List<string> ();
		for (int i = 0; i < reteta.childCount; i++) {
			ingredienteReteta.Add (reteta.GetChild (i).name);
		}
		ingredienteReteta.Sort ();
		for (int i = 0; i < continut.Count; i++) {
			if (ingredienteReteta [i] != continut [i]) {
				return false;
			}
		}
		return true;
	}

	// a full glass: the juice goes to the first customer who ordered "suc", the glass is empty again
	static void ServeSuc (int pahar) {
		int slot, j;
		if (CautaComanda ((s, k) => numeComenzi [s] [k] == "suc", out slot, out j)) {
			numeComenzi [slot] [j] = "null";
			BurgerPlayVar.starePahare [pahar] = "empty";
			Transform suc = Instantiate (BurgerPlayVar.listPahare [pahar], BurgerPlayVar.listPahare [pahar].position, BurgerPlayVar.listPahare [pahar].rotation);
			AnimMancare (suc, slot, j, 4 + pahar, () => { });
		}
	}

	// the dish flies to its order icon; there the check (CheckObjManager) counts it for the customer
	static void AnimMancare (Transform mancare, int slotC, int j, int indexTween, Action final) {
		tweenBolSlot [slotC] = true;
		BurgerPlayVar.tweenFoodBol = true;
		Vector3 vectReteta = comenziCeruteAll [slotC] [j].position;
		BurgerPlayVar._tweenObj [indexTween] = Go.to (mancare, 0.3f, new GoTweenConfig ().position (vectReteta, false).scale (0.5f, false));
		BurgerPlayVar._tweenObj [indexTween].setOnCompleteHandler (c => {
			if (VarManager.bolLevel) {
				VarManager.slotClient = slotC;
				Instantiate (checkPref, vectReteta, checkPref.rotation);
				Destroy (comenziCeruteAll [slotC] [j].gameObject);
				tweenBolSlot [slotC] = false;
				final ();
				Destroy (mancare.gameObject);
				BurgerPlayVar.tweenFoodBol = false;
			}
		});
	}
}
