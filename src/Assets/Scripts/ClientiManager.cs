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
	public Transform[] ingrediente;		// ingredient prefabs (Click_obj), named as the box tapped for them
	public Transform[] cutiiIngrediente;	// the ingredient boxes unlocked by VarManager.valueIngredientB, in that order
	public Transform checkIcon;			// dish served (CheckObjManager)
	public Transform animCoin;			// payment (AnimManager "animCoin")
	public Transform extraCoins;		// waiter tips (Canvas, a child with AnimExtraCoins)
	public Transform combo2, combo3;	// combo bonus (AnimTweenCombo)
	public Transform hurryUp;			// hurry-up warning (HurryUpManager)
	public Transform popEndDay, popEndDayFinal, popEndDayFail;	// win (first time, replay) and fail pop-ups (Canvas, a child with the script)
	public Transform popPower, popHearts;	// power and lives pop-ups opened by EndDayFail
	public Transform animDozator;		// juice dispenser (Anim_dozator)
	public Transform[] tigai, farfurii, pahare, farfuriiCartofi;	// the station's pans, plates, glasses and fries plates
	public Transform friteuza;			// fryer
	public Transform[] cuptoare, friteuze, farfuriiDonuts;	// sandwich ovens; burger-donuts fryers and donut plates
	public Transform toaster;			// sandwich toaster
	public GameObject audioS, audioTigaie, audioFriteuza;	// PlaySounds
	public Text txtCoins, txtGoal;		// coins earned in the level, goal
	public Transform timeObj;			// level clock (TimerLevelManager)
	public Transform tornada;			// tornado power prefab (AnimTornade)
	public Transform btPower;			// the level's power button (PowerFillManager on its fill; its onClick: ClickPower)
	public Transform arrowTutorial;		// tutorial arrow prefab (AnimCercTutorial)
	public Transform popTutorial;		// tutorial text pop-up prefab (Canvas, a child with TutorialTextManager)
	public Transform txtAsteptare;		// "wait for the customers" text (AnimScaleTxt), shown in the tutorials until they come

	/// <summary>
	/// The per-customer arrays hold three entries, one per counter slot, and are indexed by slot.
	/// </summary>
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

	/// <summary>
	/// Static copies of the inspector fields, so the static methods called from other scripts can
	/// reach them. They are set in Start.
	/// </summary>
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
	private static Transform tornadaPref, btPowerObj, arrowPref, popTextPref, tintaTutorial;
	private static bool tapTutorial;

	private const float pozYClient = 0.5f;
	private const float pozYReteta = 2.3f;

	// the station's state (its PlayVar) is made before any Start fills it: the station's controller (HotDogFoodControl,
	// PizzaFoodControl, DonutsFoodControl) fills its lists in its own Start, and the Starts run in no set order
	void Awake () {
		// Only station ids 0 to 5 are handled; any other value leaves every PlayVar as it was.
		switch (VarManager.statieCurenta) {
		case 0:
			if (BurgerPlayVar.intializareElem) {
				BurgerPlayVar.Start ();
			}
			break;
		case 1:
			if (DonutsPlayVar.intializareElem) {
				DonutsPlayVar.Start ();
			}
			break;
		case 2:
			if (SandwichPlayVar.intializareElem) {
				SandwichPlayVar.Start ();
			}
			break;
		case 3:
			if (BurgerDonutsPlayVar.intializareElem) {
				BurgerDonutsPlayVar.Start ();
			}
			break;
		case 4:
			if (HotDogPlayVar.intializareElem) {
				HotDogPlayVar.Start ();
			}
			break;
		case 5:
			if (PizzaPlayVar.intializareElem) {
				PizzaPlayVar.Start ();
			}
			break;
		}
	}

	void Start () {
		// With one manager per station scene, these statics always point at the current scene's
		// prefabs.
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
		// The clock's scale is taken before any pulse tween, so OpresteTimp can put it back
		// exactly.
		scaleTime = timeObj.localScale;
		tornadaPref = tornada;
		btPowerObj = btPower;
		arrowPref = arrowTutorial;
		popTextPref = popTutorial;

		bolTutorial = false;
		switch (VarManager.statieCurenta) {
		case 0:
			if (VarManager.bolTutorial && VarManager.pasTutorial == 4) {
				bolTutorial = true;
			}
			// The lists are appended to, so they hold only this scene's objects when Awake has
			// just reset the PlayVar.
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
				// A box shows only when its unlock value is 1. RetetaDeblocata reads activeSelf,
				// so this must happen before the first customer, which comes in the first Update.
				cutiiIngrediente [i].gameObject.SetActive (VarManager.valueIngredientB [i] == 1);
			}
			break;
		case 1:
			if (VarManager.bolTutorialDonuts) {
				bolTutorial = true;
			}
			for (int i = 0; i < cutiiIngrediente.Length; i++) {
				cutiiIngrediente [i].gameObject.SetActive (VarManager.valueIngredientD [i] == 1);
			}
			break;
		case 2:
			if (VarManager.bolTutorialSandwich) {
				bolTutorial = true;
			}
			SandwichPlayVar.listTigaie.AddRange (tigai);
			SandwichPlayVar.listFarfurie.AddRange (farfurii);
			SandwichPlayVar.listPahare.AddRange (pahare);
			SandwichPlayVar.listCuptor.AddRange (cuptoare);
			SandwichPlayVar.toasterObj = toaster;
			// The sprites found at Start are put back by ElibereazaCuptor each time an oven is
			// emptied.
			SandwichPlayVar.spriteCuptor = Array.ConvertAll (cuptoare, c => c.GetComponent<SpriteRenderer> ().sprite);
			SandwichPlayVar.spriteUsa = Array.ConvertAll (cuptoare, c => c.GetChild (0).GetComponent<SpriteRenderer> ().sprite);
			for (int i = 0; i < cutiiIngrediente.Length; i++) {
				cutiiIngrediente [i].gameObject.SetActive (VarManager.valueIngredientS [i] == 1);
			}
			break;
		case 3:
			if (VarManager.bolTutorialBD) {
				bolTutorial = true;
			}
			BurgerDonutsPlayVar.listTigaie.AddRange (tigai);
			BurgerDonutsPlayVar.listFarfurie.AddRange (farfurii);
			BurgerDonutsPlayVar.listPahare.AddRange (pahare);
			BurgerDonutsPlayVar.listFriteuza.AddRange (friteuze);
			BurgerDonutsPlayVar.listFarfurieDonuts.AddRange (farfuriiDonuts);
			for (int i = 0; i < cutiiIngrediente.Length; i++) {
				cutiiIngrediente [i].gameObject.SetActive (VarManager.valueIngredientBD [i] == 1);
			}
			break;
		case 4:
			if (VarManager.bolTutorialHD) {
				bolTutorial = true;
			}
			for (int i = 0; i < cutiiIngrediente.Length; i++) {
				cutiiIngrediente [i].gameObject.SetActive (VarManager.valueIngredientHD [i] == 1);
			}
			break;
		case 5:
			if (VarManager.bolTutorialPizza) {
				bolTutorial = true;
			}
			for (int i = 0; i < cutiiIngrediente.Length; i++) {
				cutiiIngrediente [i].gameObject.SetActive (VarManager.valueIngredientP [i] == 1);
			}
			break;
		}

		// Three counter slots. "empty" is the only state Update will place a new customer in.
		stareSlot = new string[] { "empty", "empty", "empty" };
		numeComenzi = new List<string>[3];
		comenziCeruteAll = new List<Transform>[3];
		for (int i = 0; i < 3; i++) {
			numeComenzi [i] = new List<string> ();
			comenziCeruteAll [i] = new List<Transform> ();
		}
		elementeCerute = new int[3];
		nrComenzi = new int[3];
		// Slot 0 walks in from the left and the other slots from the right. pozX holds the x of
		// each slot's centre.
		directieClienti = new int[] { 1, 0, 0 };
		pozX = new float[] { -2.5f, 0f, 2.5f };
		servitClient = new bool[3];
		combo = new bool[3];
		tweenBolSlot = new bool[3];
		timeServire = new DateTime[3];
		listTimer = new Transform[3];
		listClienti = new Transform[3];
		listTweenTimer = new AbstractGoTween[3];
		// Four pan cook timers, three oven timers, four fryer timers and three dispenser timers,
		// indexed like their equipment.
		listTimerCook = new Transform[4];
		listTimerCookCuptor = new Transform[3];
		listTimerCookDonuts = new Transform[4];
		listTimerDozator = new Transform[3];
		ordineAparitie = new List<int> ();
		tipClienti = new List<int> ();
		ordineAparitieClienti = new List<int> ();
		// The customer types not yet taken. Update brings a customer only while this list has at
		// least one type.
		ordineClientiScena = new List<int> { 0, 1, 2 };

		VarManager.earnLevel = 0;
		VarManager.tipAnimIdle = new int[3];
		VarManager.intTigaie = 0;
		VarManager.intFarfurie = 0;
		VarManager.intPahar = 0;
		VarManager.intFriteuza = 0;
		VarManager.intFarfurieD = 0;

		pasPrepFood = -1;	// a tutorial's step 0 is its customer's arrival (Clienti)
		pasTutorialLevel = 0;
		tintaTutorial = null;
		// The "wait" text shows in every tutorial until its first customer comes.
		if (bolTutorial || VarManager.bolTutorialTornada) {
			txtAsteptare.GetComponent<SpriteRenderer> ().enabled = true;
		}
		bolShowArrow = false;
		bolArrowTutorial = false;
		bolAparut = false;
		bolServe = false;
		// The power button works only with powers in stock and never in a station tutorial.
		bolServePower = VarManager.power > 0 && !bolTutorial;
		animTime = false;
		levelOn = true;
		bolClickObj = true;
		timpLevel = VarManager.timeLevel;
		// Zero, so the first customer comes on the first frame of the level.
		timpAparitie = 0;
		nrClienti = 0;
		// -1 means no plate is armed for the garbage.
		farfurieApasata = -1;
		_tweenTime = null;

		// The goal is shown truncated to whole coins.
		VarManager.txtCoins2.text = "" + (int)VarManager.goalLevel;
		ActualizeazaCoin ();
		SoundOnOff.LoadSound ();	// the station's music
	}

	void Update () {
		if (bolTutorial && bolShowArrow && bolClickObj) {
			ShowArrow ();	// a tutorial arrow that waits for its object (food still cooking)
		}
		if (VarManager.bolLevel && levelOn) {
			timpLevel -= Time.deltaTime;
			// At 10 seconds left the hurry-up warning is shown, once; animTime keeps it from
			// repeating.
			if (timpLevel <= 10 && !animTime) {
				animTime = true;
				Instantiate (hurryPref, new Vector3 (0, 0, 0), hurryPref.rotation);
			}
			if (timpLevel <= 0) {
				// FinalLevel clears levelOn, so it runs once, unless the fail pop-up gives more
				// time.
				FinalLevel ();
			} else {
				timpAparitie -= Time.deltaTime;
				// bolAparut holds back a second customer until the previous one's Start has read
				// slotLiber and choice.
				if (timpAparitie <= 0 && !bolAparut && nrClienti < VarManager.waitersLevel && ordineClientiScena.Count > 0) {
					int slot = Array.IndexOf (stareSlot, "empty");
					if (slot != -1) {
						// The delay restarts only once a slot is found, so a customer who was held
						// back comes on the first frame a slot frees up.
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
		// Random.Range with ints excludes the maximum, so choice is 0 to 3: the customer's kind,
		// kept in tipClienti.
		choice = UnityEngine.Random.Range (0, 4);
		int tipClient = ordineClientiScena [UnityEngine.Random.Range (0, ordineClientiScena.Count)];
		// The chosen type is taken out of the pool of types still free.
		ordineClientiScena.Remove (tipClient);

		List<Transform> reteteLibere = new List<Transform> ();
		for (int i = 0; i < retetePref.Length; i++) {
			if (RetetaDeblocata (retetePref [i])) {
				reteteLibere.Add (retetePref [i]);
			}
		}
		// From 1 to levelElementeClienti[choice] dishes inclusive. For example, a value of 3 gives
		// 1, 2 or 3.
		elementeCerute [slot] = UnityEngine.Random.Range (1, VarManager.levelElementeClienti [choice] + 1);
		List<Transform> comandaTutorial = bolTutorial ? ComandaTutorial () : null;	// a tutorial customer orders what its steps make
		if (comandaTutorial != null) {
			elementeCerute [slot] = comandaTutorial.Count;
		}
		// New lists for the slot, so nothing from its previous customer carries over.
		numeComenzi [slot] = new List<string> ();
		comenziCeruteAll [slot] = new List<Transform> ();
		nrComenzi [slot] = 0;
		combo [slot] = false;
		servitClient [slot] = false;
		tweenBolSlot [slot] = false;
		// The order of arrival, which CautaComanda serves in. verificaComenzi removes the slot
		// once the customer pays.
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
			// Dishes are drawn with replacement, so one order can name the same dish twice.
			Transform reteta = comandaTutorial != null ? comandaTutorial [j] : reteteLibere [UnityEngine.Random.Range (0, reteteLibere.Count)];
			numeComenzi [slot].Add (reteta.name);
			// The icons are centred on the slot, 0.8 apart. For example, 3 dishes at slot 1 (x 0)
			// sit at -0.8, 0 and 0.8.
			Vector3 vectReteta = new Vector3 (pozX [slot] - 0.4f * (elementeCerute [slot] - 1) + 0.8f * j, pozYReteta, 0);
			Instantiate (reteta, vectReteta, reteta.rotation);
		}
	}

	// a dish can be ordered when the station can make it: fries and juice need a fries plate and a glass,
	// a main dish needs every ingredient unlocked (its box shown)
	static bool RetetaDeblocata (Transform reteta) {
		// The station's side dishes depend on their equipment. Every other dish falls through to
		// the ingredient check below.
		switch (VarManager.statieCurenta) {
		case 0:
			if (reteta.name == "cartofi") {
				return Array.Exists (BurgerPlayVar.stareCartofi, s => s != "block");
			}
			if (reteta.name == "suc") {
				return Array.Exists (BurgerPlayVar.starePahare, s => s != "block");
			}
			break;
		case 1:
			if (reteta.name == "frappe") {
				return Array.Exists (DonutsPlayVar.stareFrappe, s => s != "block");
			}
			break;
		case 2:
			if (reteta.name == "suc") {
				return Array.Exists (SandwichPlayVar.starePahare, s => s != "block");
			}
			break;
		case 3:
			if (reteta.name == "suc") {
				return Array.Exists (BurgerDonutsPlayVar.starePahare, s => s != "block");
			}
			break;
		case 4:
			if (reteta.name == "cartofi") {
				return Array.Exists (HotDogPlayVar.stareCartofi, s => s != "block");
			}
			if (reteta.name == "frappe") {
				return Array.Exists (HotDogPlayVar.stareFrappe, s => s != "block");
			}
			break;
		case 5:
			if (reteta.name == "suc") {
				return Array.Exists (PizzaPlayVar.starePahare, s => s != "block");
			}
			break;
		}
		// A main dish is locked when a child has a hidden box of the same name. A child with no
		// box of its name never locks it.
		for (int i = 0; i < reteta.childCount; i++) {
			for (int k = 0; k < cutiiPref.Length; k++) {
				if (cutiiPref [k].name == reteta.GetChild (i).name && !cutiiPref [k].gameObject.activeSelf) {
					return false;
				}
			}
		}
		return true;
	}

	// ---- the station tutorials (a station's first level: VarManager.bolTutorial with pasTutorial 4, bolTutorialDonuts ...)
	// and the tornado tutorial (VarManager.bolTutorialTornada). A station tutorial has two levels (pasTutorialLevel 0, 1) of
	// one scripted customer each; pasPrepFood is the step, advanced by whoever does it (Clienti on arrival, the ingredients'
	// own scripts, the checks, ClientiManager for the taps it handles), who then shows the next arrow (ShowArrow) or text.
	// The steps of a level: what the arrow points at ("" none: the step ends by itself; +name: an ingredient box;
	// pahar, tigaie, farfurie0/1, cartofi: glass 0, the cooked food on pan 0, plate 0/1, the fries ready)
	static readonly string[][] pasiBurger = {
		new[] { "+hamburgerBun", "+chiflaHamburgerBottom", "+cartofi_nefacuti", "pahar", "pahar", "", "tigaie", "+maionezaBun", "farfurie0", "", "cartofi" },
		new[] { "+hamburgerBun", "+chiflaHamburgerBottom", "+chiflaHamburgerBottom", "+cartofi_nefacuti", "tigaie", "farfurie1", "farfurie1", "+maionezaBun", "farfurie0", "", "cartofi" } };
	/// <summary>
	/// When ClickTutorial advances to one of these steps, it opens the step's text instead of the
	/// arrow.
	/// </summary>
	static readonly int[][] texteBurger = { new[] { 7, 8 }, new[] { 5 } };	// steps reached by a tap here that open their text first
	/// <summary>
	/// These boxes' Click_obj advances the step itself, so ClickTutorial must not advance it a
	/// second time.
	/// </summary>
	static readonly string[] scriptBurger = { "hamburgerBun", "chiflaHamburgerBottom", "cartofi_nefacuti", "castravetiBun", "rosieBun" };	// advanced by Click_obj
	// donuts (friteuzaN: the fried donut in fryer N, arsa1: the burnt one in fryer 1, +toppingN: the box of the N-th
	// decoration of the first dish other than the dough and the white cream, dozator: the frappe machine, frappe: one ready)
	static readonly string[][] pasiDonuts = {
		new[] { "+gogoasa", "+gogoasa", "friteuza0", "friteuza1", "+topping0", "+crema alba", "+topping1", "farfurie0", "", "farfurie1" },
		new[] { "+gogoasa", "+gogoasa", "dozator", "friteuza0", "arsa1", "+crema alba", "farfurie0", "", "frappe" } };
	static readonly int[][] texteDonuts = { new[] { 4 }, new int[0] };
	// sandwich (cuptor0: the baked croissant in oven 0, whose CookFoodSandwich opens the text; toaster: the toast ready;
	// tigaie: the fried egg on pan 0); burger-donuts (farfurieDN: donut plate N; a donut holds one cream); hot dog (dozator:
	// frappe machine 0, cartofi: the fries ready, frappe: one ready; fries and frappe are served by their own scripts, whose
	// check then advances the step); "" after a serve that leaves the order incomplete: its check advances the step
	static readonly string[][] pasiSandwich = {
		new[] { "+croissantCrud", "cuptor0", "+mozzarella", "farfurie0" },
		new[] { "+ouCrud", "+paineCruda", "pahar", "tigaie", "toaster", "pahar", "", "farfurie0" } };
	static readonly int[][] texteSandwich = { new[] { 2 }, new[] { 1, 2, 3, 5 } };
	static readonly string[][] pasiBD = {
		new[] { "+carneBD", "+chiflaJosBD", "tigaie", "+cascavalBD", "farfurie0" },
		new[] { "+gogoasaBD", "+gogoasaBD", "pahar", "friteuza0", "friteuza1", "+crema_rozBD", "+dec_cocosBD", "+crema_neagraBD", "+dec_cocosBD", "farfurieD0", "", "farfurieD1", "", "pahar" } };
	static readonly int[][] texteBD = { new[] { 1, 2, 3, 4 }, new[] { 2, 3, 5, 7, 9 } };
	static readonly string[][] pasiHotDog = {
		new[] { "+hotdog", "+chiflaHD", "tigaie", "+ceapaHD", "+ketchupHD", "farfurie0" },
		new[] { "+cartofiHD", "+chiflaHD", "dozator", "+ketchupHD", "+hotdog", "cartofi", "tigaie", "frappe", "farfurie0" } };
	static readonly int[][] texteHotDog = { new[] { 1, 2, 3, 4, 5 }, new[] { 2, 3, 5 } };
	// pizza (pizza: the raw pizza on stand 0, tapped into an oven by its ClickObjPizza, which opens the next text; cuptor0: the
	// baked pizza in oven 0; farfuriePizza0: pizza plate 0); no juice: no text asks for it (ServeJuice serves at step 6 only)
	static readonly string[][] pasiPizza = {
		new[] { "+sosAlb", "+salam", "+ciuperci", "pizza", "cuptor0", "farfuriePizza0" },
		new[] { "+pesteCrud", "+sosRosu", "+cascaval", "+chiftele", "pizza", "tigaie", "cuptor0", "farfurie0", "", "farfuriePizza0" } };
	static readonly int[][] textePizza = { new[] { 1, 2, 3, 5 }, new[] { 1, 2, 4, 6, 7 } };

	/// <summary>
	/// Null for a station without steps; callers check for it before indexing.
	/// </summary>
	static string[][] PasiTutorial () {
		switch (VarManager.statieCurenta) {
		case 0:
			return pasiBurger;
		case 1:
			return pasiDonuts;
		case 2:
			return pasiSandwich;
		case 3:
			return pasiBD;
		case 4:
			return pasiHotDog;
		case 5:
			return pasiPizza;
		}
		return null;
	}

	static int[][] TextePas () {
		// Indexed by station id, so statieCurenta must be 0 to 5.
		return new[] { texteBurger, texteDonuts, texteSandwich, texteBD, texteHotDog, textePizza } [VarManager.statieCurenta];
	}

	// an ingredient whose own script advances the step once it is placed (ClickObjDonuts: all of them)
	static bool PasDeScript (string ingredient) {
		return VarManager.statieCurenta == 1 || (VarManager.statieCurenta == 0 && Array.IndexOf (scriptBurger, ingredient) != -1);
	}

	// the scripted order of the tutorial customer (null: a station without a script orders as usual)
	static List<Transform> ComandaTutorial () {
		switch (VarManager.statieCurenta) {
		case 0:
			// Reteta matches by ingredient set, so the order of the names here does not matter. It
			// gives null when no order prefab has exactly these ingredients.
			Transform burger = Reteta ("chiflaHamburgerBottom", "hamburgerBun", "maionezaBun", "chiflaHamburgerTop");
			if (pasTutorialLevel == 0) {
				return new List<Transform> { burger, Fel ("suc"), Fel ("cartofi") };
			}
			return new List<Transform> { burger, Fel ("cartofi") };
		case 1:
			if (pasTutorialLevel == 0) {
				return new List<Transform> { GogoasaTutorial (), Reteta ("gogoasa") };
			}
			return new List<Transform> { Reteta ("gogoasa", "crema alba"), Fel ("frappe") };
		case 2:
			if (pasTutorialLevel == 0) {
				return new List<Transform> { Reteta ("croissantGata", "mozzarella") };
			}
			return new List<Transform> { Reteta ("ouCrud", "paineCruda"), Fel ("suc") };
		case 3:
			if (pasTutorialLevel == 0) {
				return new List<Transform> { Reteta ("chiflaJosBD", "carneBD", "cascavalBD", "chiflaSusBD") };
			}
			return new List<Transform> { Reteta ("gogoasaBD", "crema_rozBD", "dec_cocosBD"), Reteta ("gogoasaBD", "crema_neagraBD", "dec_cocosBD"), Fel ("suc") };
		case 4:
			if (pasTutorialLevel == 0) {
				return new List<Transform> { Reteta ("chiflaHD", "hotdog", "ceapaHD", "ketchupHD") };
			}
			return new List<Transform> { Reteta ("chiflaHD", "hotdog", "ketchupHD"), Fel ("cartofi"), Fel ("frappe") };
		case 5:
			if (pasTutorialLevel == 0) {
				return new List<Transform> { Reteta ("pizza", "sosAlb", "salam", "ciuperci") };
			}
			return new List<Transform> { Reteta ("pesteCrud"), Reteta ("pizza", "sosRosu", "cascaval", "chiftele") };
		}
		return null;
	}

	// the decorated donut of the donuts tutorial: the dough, the white cream and two decorations
	static Transform GogoasaTutorial () {
		// The first order prefab with four children that include the dough and the white cream;
		// null if there is none.
		return Array.Find (retetePref, r => r.childCount == 4 && r.Find ("gogoasa") != null && r.Find ("crema alba") != null);
	}

	/// <summary>
	/// Sorted so AceleasiIngrediente can compare the two lists position by position.
	/// </summary>
	static Transform Reteta (params string[] ingrediente) {
		List<string> lista = new List<string> (ingrediente);
		lista.Sort ();
		return Array.Find (retetePref, r => AceleasiIngrediente (r, lista));
	}

	static Transform Fel (string nume) {
		return Array.Find (retetePref, r => r.name == nume);
	}

	// what the arrow of the current step points at; null while there is nothing to tap yet
	static Transform TintaTutorial () {
		if (!bolTutorial) {
			// Outside the station tutorials, only the tornado tutorial has an arrow, and it points
			// at the power button.
			return VarManager.bolTutorialTornada ? btPowerObj : null;
		}
		string[][] pasi = PasiTutorial ();
		// There is no target while taps are off, before the customer arrives (-1), or past the
		// last step.
		if (pasi == null || !bolClickObj || pasPrepFood < 0 || pasPrepFood >= pasi [pasTutorialLevel].Length) {
			return null;
		}
		string pas = pasi [pasTutorialLevel] [pasPrepFood];
		if (pas.StartsWith ("+")) {
			// GameObject.Find returns only active objects, so a hidden box gives null and no
			// arrow.
			GameObject cutie = GameObject.Find (pas.StartsWith ("+topping") ? Decoratiune (NrPas (pas)) : pas.Substring (1));
			return cutie == null ? null : cutie.transform;
		}
		switch (VarManager.statieCurenta) {
		case 0:
			return TintaBurger (pas);
		case 1:
			return TintaDonuts (pas);
		case 2:
			return TintaSandwich (pas);
		case 3:
			return TintaBD (pas);
		case 4:
			return TintaHotDog (pas);
		}
		// Station 5 and any other id fall through to pizza.
		return TintaPizza (pas);
	}

	/// <summary>
	/// The arrow waits (null) until the food is ready.
	/// </summary>
	static Transform Gata (bool gata, Transform obiect) {
		return gata ? obiect : null;
	}

	static Transform TintaSandwich (string pas) {
		switch (pas) {
		case "cuptor0":
			return Gata (SandwichPlayVar.stareCuptor [0] == "bun", SandwichPlayVar.elemCuptor [0]);
		case "tigaie":
			return Gata (SandwichPlayVar.stareFriptura [0] == "bun", SandwichPlayVar.elemTigaie [0]);
		case "toaster":
			return Gata (SandwichPlayVar.toaster == "bun", SandwichPlayVar.elemToaster);
		case "farfurie0":
			return SandwichPlayVar.listFarfurie [0];
		case "pahar":
			return SandwichPlayVar.listPahare [0];
		}
		return null;
	}

	static Transform TintaBD (string pas) {
		switch (pas) {
		case "tigaie":
			return Gata (BurgerDonutsPlayVar.stareFriptura [0] == "bun", BurgerDonutsPlayVar.elemTigaie [0]);
		case "friteuza0":
		case "friteuza1":
			return Gata (BurgerDonutsPlayVar.stareDonuts [NrPas (pas)] == "bun", BurgerDonutsPlayVar.elemFriteuza [NrPas (pas)]);
		case "farfurie0":
			return BurgerDonutsPlayVar.listFarfurie [0];
		case "farfurieD0":
		case "farfurieD1":
			return BurgerDonutsPlayVar.listFarfurieDonuts [NrPas (pas)];
		case "pahar":
			return BurgerDonutsPlayVar.listPahare [0];
		}
		return null;
	}

	static Transform TintaHotDog (string pas) {
		switch (pas) {
		case "tigaie":
			return Gata (HotDogPlayVar.stareFriptura [0] == "bun", HotDogPlayVar.elemTigaie [0]);
		case "dozator":
			return HotDogFoodControl.dozator [0];
		case "cartofi":
			return Gata (HotDogPlayVar.stareCartofi [0] == "cartofi", HotDogPlayVar.elemCartofi [0]);
		case "frappe":
			return Gata (HotDogPlayVar.stareFrappe [0] == "full", HotDogPlayVar.elemFrappe [0]);
		case "farfurie0":
			return HotDogPlayVar.listFarfurie [0];
		}
		return null;
	}

	static Transform TintaPizza (string pas) {
		switch (pas) {
		case "pizza":
			return Gata (PizzaPlayVar.starePizza [0] == "full", PizzaPlayVar.elemPizza [0]);
		case "cuptor0":
			return Gata (PizzaPlayVar.stareCuptor [0] == "bun", PizzaPlayVar.listCuptor [0]);
		case "tigaie":
			return Gata (PizzaPlayVar.stareFriptura [0] == "bun", PizzaPlayVar.elemTigaie [0]);
		case "farfurie0":
			return PizzaPlayVar.listFarfurie [0];
		case "farfuriePizza0":
			return PizzaPlayVar.listFarfuriePizza [0];
		}
		return null;
	}

	static Transform TintaBurger (string pas) {
		switch (pas) {
		case "pahar":
			return BurgerPlayVar.listPahare [0];
		case "tigaie":
			return BurgerPlayVar.stareFriptura [0] == "bun" ? BurgerPlayVar.elemTigaie [0] : null;
		case "farfurie0":
			return BurgerPlayVar.listFarfurie [0];
		case "farfurie1":
			return BurgerPlayVar.listFarfurie [1];
		case "cartofi":
			return BurgerPlayVar.stareCartofi [0] == "full" ? BurgerPlayVar.elemCartofi [0] : null;
		}
		return null;
	}

	static Transform TintaDonuts (string pas) {
		switch (pas) {
		case "friteuza0":
		case "friteuza1":
			return DonutsPlayVar.stareDonuts [NrPas (pas)] == "bun" ? DonutsPlayVar.elemFriteuza [NrPas (pas)] : null;
		case "arsa1":
			return DonutsPlayVar.stareDonuts [1] == "ars" ? DonutsPlayVar.elemFriteuza [1] : null;
		case "farfurie0":
		case "farfurie1":
			return DonutsPlayVar.listFarfurie [NrPas (pas)];
		case "dozator":
			return DonutsFoodControl.dozator;
		case "frappe":
			return DonutsPlayVar.stareFrappe [0] == "full" ? DonutsPlayVar.elemFrappe [0] : null;
		}
		return null;
	}

	static int NrPas (string pas) {
		// Only the last character is read as a digit, so "friteuza1" gives 1. Only one-digit
		// indexes work.
		return pas [pas.Length - 1] - '0';
	}

	// the k-th decoration of the tutorial's decorated donut (its ingredients other than the dough and the white cream)
	static string Decoratiune (int k) {
		List<string> decoratiuni = new List<string> ();
		foreach (Transform ingredient in GogoasaTutorial ()) {
			if (ingredient.name != "gogoasa" && ingredient.name != "crema alba") {
				decoratiuni.Add (ingredient.name);
			}
		}
		// The decorations are taken in the prefab's child order; k past the count throws.
		return decoratiuni [k];
	}

	// the arrow of the current step (VarManager.arrowObjInst, destroyed by whoever ends the step); when its object isn't
	// there yet (food cooking) bolShowArrow stays set and the cook calls again. A serve script of the station tutorials turns
	// the taps off (bolClickObj) until its check or the pop-up it opens shows the next step's arrow.
	public static void ShowArrow () {
		// The station tutorials from sandwich on turn taps back on here, after a serve script
		// turned them off.
		if (bolTutorial && VarManager.statieCurenta > 1 && levelOn) {
			bolClickObj = true;
		}
		Transform tinta = TintaTutorial ();
		if (tinta == null) {
			return;
		}
		// At most one arrow exists at a time.
		if (VarManager.arrowObjInst != null) {
			Destroy (VarManager.arrowObjInst.gameObject);
		}
		// bolShowArrow is cleared only once an arrow is placed, so Update keeps retrying while the
		// target is still null.
		bolShowArrow = false;
		tintaTutorial = tinta;
		VarManager.bolScaleCerc = true;
		VarManager.scaleCerc = 0.02f;
		VarManager.arrowObjInst = Instantiate (arrowPref, tinta.position, arrowPref.rotation);
		VarManager.bolTutorialPop = true;
		if (manaTutorial != null) {
			// The hand, when present, follows the arrow.
			manaTutorial.position = tinta.position;
		}
	}

	// the text of the current step (TutorialTextManager picks it and shows the step's arrow)
	public static void ShowPopText () {
		Instantiate (popTextPref, new Vector3 (0, 0, 0), popTextPref.rotation);
	}

	// a tap in a scripted tutorial: only on the arrow's object, once the text is read; a tap that changed something
	// ends the step (arrow and text go); the step advances here unless the placed ingredient's own script advances it
	static void ClickTutorial (Transform obj) {
		// Any tap off the arrow's object, or before the text is read, is ignored.
		if (obj != tintaTutorial || !bolArrowTutorial || !levelOn || !VarManager.bolLevel || !bolClickObj) {
			return;
		}
		// The kind of step is read before the tap, since the placed ingredient's own script may
		// advance pasPrepFood.
		bool cutie = PasiTutorial () [pasTutorialLevel] [pasPrepFood].StartsWith ("+");
		// This snapshot tells whether the tap changed anything; a tap on a box always ends the
		// step.
		string stare = StareStatie ();
		// tapTutorial lets the nested ClickObj do the tap instead of coming back here.
		tapTutorial = true;
		ClickObj (obj);
		tapTutorial = false;
		// A tap that changed nothing (for example, a plate no customer wants) keeps the step and
		// its arrow.
		if (!cutie && stare == StareStatie ()) {
			return;
		}
		tintaTutorial = null;
		Destroy (VarManager.arrowObjInst.gameObject);
		VarManager.bolTutorialPop = false;
		if (VarManager.popTexteObj != null) {
			Destroy (VarManager.popTexteObj.gameObject);
		}
		// When the step advances here, bolShowArrow is set so the arrow is retried if its object
		// isn't ready yet.
		if (!cutie || !PasDeScript (obj.name)) {
			bolShowArrow = true;
			pasPrepFood++;
			if (Array.IndexOf (TextePas () [pasTutorialLevel], pasPrepFood) != -1) {
				ShowPopText ();
			} else {
				ShowArrow ();
			}
		}
	}

	// what a tap on a station object can change: plates, glasses, pans, the plate tapped once for the garbage
	static string StareStatie () {
		switch (VarManager.statieCurenta) {
		case 0:
			// farfurieApasata is part of the state, so a first tap that arms a plate for the
			// garbage counts as a change.
			return farfurieApasata + string.Join (",", BurgerPlayVar.stareFarfurie) + string.Join (",", BurgerPlayVar.starePahare) + string.Join (",", BurgerPlayVar.stareFriptura);
		case 1:
			return farfurieApasata + string.Join (",", DonutsPlayVar.stareFarfurie) + string.Join (",", DonutsPlayVar.stareFriteuza) + DonutsPlayVar.stareDozator;
		case 2:
			return farfurieApasata + string.Join (",", SandwichPlayVar.stareFarfurie) + string.Join (",", SandwichPlayVar.starePahare) + string.Join (",", SandwichPlayVar.stareTigaie) + string.Join (",", SandwichPlayVar.stareCuptor) + SandwichPlayVar.toaster;
		case 3:
			return farfurieApasata + string.Join (",", BurgerDonutsPlayVar.stareFarfurie) + string.Join (",", BurgerDonutsPlayVar.stareFarfurieDonuts) + string.Join (",", BurgerDonutsPlayVar.starePahare) + string.Join (",", BurgerDonutsPlayVar.stareTigaie) + string.Join (",", BurgerDonutsPlayVar.stareFriteuza);
		case 4:
			return farfurieApasata + string.Join (",", HotDogPlayVar.stareFarfurie) + string.Join (",", HotDogPlayVar.stareTigaie) + string.Join (",", HotDogPlayVar.stareDozator);
		case 5:
			return farfurieApasata + string.Join (",", PizzaPlayVar.stareFarfurie) + string.Join (",", PizzaPlayVar.stareFarfuriePizza) + string.Join (",", PizzaPlayVar.stareCuptor) + string.Join (",", PizzaPlayVar.stareTigaie);
		}
		return "";
	}

	// the tutorial is over: its flag cleared and saved, the level goes on with its own customers
	static void FinalTutorial () {
		bolTutorial = false;
		switch (VarManager.statieCurenta) {
		case 0:
			// The burger tutorial is one step of pasTutorial; the other stations each have their
			// own flag.
			VarManager.pasTutorial++;
			// the equipment lent for the tutorial (LoadLevel.PlayGame) goes back to a new game's: the lobby tutorial sells plate 2
			for (int i = 1; i < 4; i++) {
				VarManager.levelFarfurii [i] = 0;
				VarManager.levelCartofi [i] = 0;
			}
			VarManager.levelPahare [1] = 0;
			VarManager.levelTigai [1] = 0;
			break;
		case 1:
			VarManager.bolTutorialDonuts = false;
			break;
		case 2:
			VarManager.bolTutorialSandwich = false;
			break;
		case 3:
			VarManager.bolTutorialBD = false;
			break;
		case 4:
			VarManager.bolTutorialHD = false;
			break;
		case 5:
			VarManager.bolTutorialPizza = false;
			break;
		}
		// Saved, so the tutorial doesn't run again in the next game.
		SaveLoadManager.Save ();
		bolClickObj = true;
		bolServePower = VarManager.power > 0;
	}

	public static void ActualizeazaCoin () {
		VarManager.txtCoins1.text = "" + (int)VarManager.earnLevel;
	}

	// a dispenser finished (sandwich, pizza): in a tutorial, the arrow that waited for it
	public static void FinalDozator (int index) {
		if (bolTutorial) {
			bolShowArrow = true;
			ShowArrow ();
		}
	}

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
		// -1 once the customer has paid, so repeated checks of the same order do nothing.
		int index = ordineAparitie.IndexOf (slot);
		if (index == -1) {
			return;
		}
		clientVerificat = slot;
		indexTipClient = tipClienti [index];
		VarManager.indexClient = indexTipClient;
		Vector3 vectClient = new Vector3 (listClienti [slot].position.x, listClienti [slot].position.y + 1.5f, 0);

		// Pay is base plus tips, and a customer type whose coin level is above 1 adds level - 1.
		// For example, 10 + 2 with coin level 3 gives 14.
		VarManager.earnLevel += VarManager.earnWaiterLevel + VarManager.extraTipsLevel;
		if (VarManager.levelCoinsClienti [indexTipClient] > 1) {
			VarManager.earnLevel += VarManager.levelCoinsClienti [indexTipClient] - 1;
			Instantiate (extraCoinsPref, new Vector3 (vectClient.x + 0.8f, vectClient.y, 0), extraCoinsPref.rotation);
		}
		if (combo [slot]) {
			combo [slot] = false;
			// The combo animation follows the number of dishes: 2 shows combo2 and any other count
			// shows combo3.
			VarManager.tipCombo = elementeCerute [slot];
			if (VarManager.tipCombo == 2) {
				Instantiate (combo2Pref, vectClient, combo2Pref.rotation);
			} else {
				Instantiate (combo3Pref, vectClient, combo3Pref.rotation);
			}
		}
		ActualizeazaCoin ();
		Instantiate (coinPref, vectClient, coinPref.rotation);

		// Removed here so CautaComanda no longer offers this customer dishes.
		ordineAparitie.RemoveAt (index);
		tipClienti.RemoveAt (index);
	}

	// the power button: one power sends a tornado across the counter (AnimTornade: ServeClients as it passes each slot);
	// without powers the power shop opens (PopGetPowerup) and the level waits until it is closed
	public void ClickPower () {
		if (levelOn && VarManager.bolLevel && bolClickObj && !bolTutorial) {
			if (VarManager.power > 0) {
				// bolServePower blocks a second tornado until ServeClients passes slot 2.
				if (bolServePower) {
					VarManager.power--;
					bolServePower = false;
					bolServe = true;
					if (VarManager.bolTutorialTornada) {
						if (VarManager.arrowObjInst != null) {
							Destroy (VarManager.arrowObjInst.gameObject);
						}
						if (VarManager.popTexteObj != null) {
							Destroy (VarManager.popTexteObj.gameObject);
						}
						VarManager.bolTutorialPop = false;
					}
					SaveLoadManager.Save ();
					PowerFillManager.UpdateButtonFill ();
					// The tornado starts left of slot 0, at the customers' height.
					Instantiate (tornadaPref, new Vector3 (-5.5f, pozYClient, 0), tornadaPref.rotation);
				}
			} else {
				// levelOn off stops the clock and new customers while the shop is open.
				levelOn = false;
				Instantiate (popGetPower, new Vector3 (0, 0, 0), popGetPower.rotation);
			}
		}
	}

	// the tornado passes the slot: a waiting customer gets all of its order at once and pays (the first coin animation then
	// sends every served customer away: bolServe); past the last slot the power button works again
	public static void ServeClients (int slot) {
		// Only a waiting customer ("full") is served, and never while one of its dishes is in
		// flight.
		if (stareSlot [slot] == "full" && !tweenBolSlot [slot]) {
			for (int j = 0; j < elementeCerute [slot]; j++) {
				// "null" marks a dish already served, whose icon AnimMancare has destroyed.
				if (numeComenzi [slot] [j] != "null") {
					numeComenzi [slot] [j] = "null";
					Destroy (comenziCeruteAll [slot] [j].gameObject);
				}
			}
			// The whole order counts as delivered.
			nrComenzi [slot] = elementeCerute [slot];
			if (listTweenTimer [slot] != null) {
				listTweenTimer [slot].destroy ();
			}
			Destroy (listTimer [slot].gameObject);
			stareSlot [slot] = "verificatGata";
			verificaComenzi (slot);
		}
		// Slot 2 is the last slot the tornado passes.
		if (slot == 2) {
			if (VarManager.bolTutorialTornada) {
				VarManager.bolTutorialTornada = false;	// its customers were kept waiting (TimerClientsManager) until now
				VarManager.bolPowerUp = true;
				SaveLoadManager.Save ();
			}
			bolServePower = VarManager.power > 0 && !bolTutorial;
			PowerFillManager.UpdateButtonFill ();
		}
	}

	// the toaster finished (sandwich): in a tutorial, the arrow that waited for it
	public static void FinalToaster () {
		if (bolTutorial) {
			bolShowArrow = true;
			ShowArrow ();
		}
	}

	// a customer left: in a tutorial, its second level's scripted customer, or after it the tutorial's end; the next
	// customer then comes (Update: the tutorial customers keep bolAparut set)
	public static void VerificaTutorial () {
		if (bolTutorial) {
			if (pasTutorialLevel == 0) {
				pasTutorialLevel = 1;
				// -1 waits for the second level's customer; its arrival starts step 0.
				pasPrepFood = -1;
				bolClickObj = true;
			} else {
				FinalTutorial ();
			}
			bolAparut = false;
		}
	}

	// the hurry-up warning is over: the level clock pulses until the end
	public static void FinalHurryUp () {
		if (levelOn) {
			// Iterations of -1 loop forever, ping-ponging the clock to 1.2 times its size every
			// 0.3 s.
			_tweenTime = Go.to (timeObjGame, 0.3f, new GoTweenConfig ().scale (scaleTime * 1.2f).setIterations (-1, GoLoopType.PingPong));
		}
	}

	static void OpresteTimp () {
		if (_tweenTime != null) {
			_tweenTime.destroy ();
			_tweenTime = null;
			// The scale goes back to the one saved in Start, so a stopped pulse leaves the clock
			// normal.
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
		for (int i = 0; i < BurgerPlayVar._tweenObj.Length; i++) {	// the dishes of every station fly through AnimMancare
			if (BurgerPlayVar._tweenObj [i] != null) {
				BurgerPlayVar._tweenObj [i].destroy ();
			}
		}
	}

	// the time is over: goal reached → the Lobby and its win pop-up; missed → the fail pop-up here (it may give more time)
	static void FinalLevel () {
		levelOn = false;
		timpLevel = 0;
		if (VarManager.earnLevel >= VarManager.goalLevel) {
			VarManager.bolLevel = false;
			// The level is 1-based. A value of 2 means already won before: the replay pop-up,
			// without bolFinal.
			if (VarManager.levelsValue [VarManager.level - 1] != 2) {
				VarManager.bolFinal = true;
				popLobby = popWin;
			} else {
				popLobby = popWinFinal;
			}
			destroyAll ();
			// The pop-up must be made in the Lobby: loading a scene in single mode destroys what
			// this scene instantiates. The handler is subscribed before the load.
			SceneManager.sceneLoaded += LobbyIncarcat;
			SceneManager.LoadScene ("Lobby");
		} else {
			OpresteTimp ();
			Instantiate (popFail, new Vector3 (0, 0, 0), popFail.rotation);
		}
	}

	static void LobbyIncarcat (Scene scene, LoadSceneMode mode) {
		// Unsubscribed first, so the pop-up comes only once.
		SceneManager.sceneLoaded -= LobbyIncarcat;
		Instantiate (popLobby, new Vector3 (0, 0, 0), popLobby.rotation);
	}

	// a tap on a station object without a script of its own (ClickObjStatie): ingredient box, plate, glass, food on a pan
	public static void ClickObj (Transform obj) {
		// In a scripted tutorial, every tap goes through ClickTutorial, which calls back here with
		// tapTutorial set.
		if (bolTutorial && PasiTutorial () != null && !tapTutorial) {
			ClickTutorial (obj);
			return;
		}
		if (levelOn && VarManager.bolLevel && bolClickObj) {
			switch (VarManager.statieCurenta) {
			case 0:
				ClickBurger (obj);
				break;
			case 1:
				DonutsFoodControl.ClickObj (obj);
				break;
			case 2:
				ClickSandwich (obj);
				break;
			case 3:
				ClickBurgerDonuts (obj);
				break;
			case 4:
				HotDogFoodControl.ClickObj (obj);
				break;
			case 5:
				PizzaFoodControl.ClickObj (obj);
				break;
			}
		}
	}

	static void ClickBurger (Transform obj) {
		// The tap is matched against plates first, then glasses, then the food on a pan, and last
		// the boxes by name.
		int index = BurgerPlayVar.listFarfurie.IndexOf (obj);
		if (index != -1) {
			ServeFarfurie (BurgerPlayVar.stareFarfurie, BurgerPlayVar.objAllFarfurie, index, index);
			return;
		}
		index = BurgerPlayVar.listPahare.IndexOf (obj);
		if (index != -1) {
			if (BurgerPlayVar.starePahare [index] == "empty") {
				BurgerPlayVar.starePahare [index] = "tween";
				// The VarManager int* indexes are set just before Instantiate, to tell the new
				// object which equipment it belongs to.
				VarManager.intPahar = index;
				Instantiate (dozatorPref, obj.position, dozatorPref.rotation);
			} else if (BurgerPlayVar.starePahare [index] == "full") {
				ServeSuc (BurgerPlayVar.starePahare, BurgerPlayVar.listPahare, index);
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

	// an ingredient goes onto a free pan, the fryer or a plate (its Click_obj registers it there)
	static void PuneIngredient (Transform ingredient) {
		Vector3 vectSus = new Vector3 (0, 1, 0);
		switch (ingredient.name) {
		case "hamburgerBun":
			// The patty goes on the first empty pan. With both pans busy, the tap does nothing.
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
			// The fryer takes one batch at a time; "tween" holds it until the fries are in.
			if (BurgerPlayVar.friteuza == "empty") {
				BurgerPlayVar.friteuza = "tween";
				Instantiate (ingredient, friteuzaObj.position + vectSus, ingredient.rotation);
			}
			break;
		case "chiflaHamburgerBottom":
			for (int i = 0; i < BurgerPlayVar.stareFarfurie.Length; i++) {
				// The bottom bun claims the first free plate and brings the top bun with it.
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
				// Every other ingredient goes on the first plate in use that does not have it yet,
				// so a plate holds at most one of each.
				if (BurgerPlayVar.stareFarfurie [i] == "full" && !PeFarfurie (i, ingredient.name)) {
					VarManager.intFarfurie = i;
					// Items stack 0.1 higher each. Sauces start at the plate; the others start 1
					// above it.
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
		// Placed items carry the "(Clone)" suffix Unity adds to instantiated objects.
		return BurgerPlayVar.objAllFarfurie [farfurie].Exists (t => t != null && t.name == nume + "(Clone)");
	}

	// the patty on pan i: cooked → onto a plate that has a bun and no patty; burnt → the garbage
	static void ClickFriptura (int index) {
		Transform friptura = BurgerPlayVar.elemTigaie [index];
		if (BurgerPlayVar.stareFriptura [index] == "bun") {
			for (int i = 0; i < BurgerPlayVar.stareFarfurie.Length; i++) {
				// A cooked patty goes only onto a plate in use without one. If no plate fits, it
				// stays on the pan.
				if (BurgerPlayVar.stareFarfurie [i] == "full" && !PeFarfurie (i, "hamburgerBun")) {
					EliberezTigaie (index);
					Destroy (listTimerCook [index].gameObject);
					Vector3 vectLoc = BurgerPlayVar.listFarfurie [i].position + new Vector3 (0, 0.1f * BurgerPlayVar.objAllFarfurie [i].Count, 0);
					// Added before the tween, so an item placed during the flight stacks above it.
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
		// The sizzle stops only when no pan holds food.
		if (VarManager.bolSound && Array.IndexOf (BurgerPlayVar.stareTigaie, "full") == -1) {
			_audioTigaie.GetComponent<PlaySounds> ().StopSound ();
		}
	}

	// the first waiting customer (order of arrival) with a dish not yet served that fits: its slot and the index of the dish
	static bool CautaComanda (Func<int, int, bool> potrivit, out int slot, out int indexReteta) {
		for (int i = 0; i < ordineAparitie.Count; i++) {
			slot = ordineAparitie [i];
			// A customer arriving, leaving or being served by the tornado takes no dish.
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
	// tapped twice in a row without such a customer, it goes to the garbage (indexTween: the plate's slot in the serve tweens,
	// one per plate of the station, also what tells the same plate tapped twice)
	public static void ServeFarfurie (string[] stareFarfurie, List<Transform>[] objAllFarfurie, int farfurie, int indexTween) {
		if (stareFarfurie [farfurie] != "full") {
			return;
		}
		List<string> continut = new List<string> ();
		for (int i = 0; i < objAllFarfurie [farfurie].Count; i++) {
			// The names lose "(Clone)" and are sorted, to compare with the icon's children.
			continut.Add (objAllFarfurie [farfurie] [i].name.Replace ("(Clone)", ""));
		}
		continut.Sort ();
		int slot, j;
		if (CautaComanda ((s, k) => AceleasiIngrediente (comenziCeruteAll [s] [k], continut), out slot, out j)) {
			// The dish is marked at once, so a second plate cannot aim at the same icon.
			numeComenzi [slot] [j] = "null";
			// "tween" makes the plate ignore taps while its food flies.
			stareFarfurie [farfurie] = "tween";
			List<Transform> obiecte = new List<Transform> (objAllFarfurie [farfurie]);
			objAllFarfurie [farfurie].Clear ();
			for (int i = 0; i < obiecte.Count; i++) {
				obiecte [i].GetComponent<SpriteRenderer> ().enabled = true;
				// Item 0 carries the check through AnimMancare; the others fly along and are
				// destroyed when it lands.
				if (i > 0) {
					Go.to (obiecte [i], 0.3f, new GoTweenConfig ().position (comenziCeruteAll [slot] [j].position, false).scale (0.5f, false));
				}
			}
			AnimMancare (obiecte [0], slot, j, indexTween, () => {
				for (int i = 1; i < obiecte.Count; i++) {
					Destroy (obiecte [i].gameObject);
				}
				stareFarfurie [farfurie] = "empty";
			});
			farfurieApasata = -1;
		} else if (farfurieApasata == indexTween && Time.time - timpApasare < 0.5f) {
			farfurieApasata = -1;
			for (int i = 0; i < objAllFarfurie [farfurie].Count; i++) {
				Destroy (objAllFarfurie [farfurie] [i].gameObject);
			}
			objAllFarfurie [farfurie].Clear ();
			stareFarfurie [farfurie] = "empty";
			if (VarManager.bolSound) {
				_audioS.GetComponent<PlaySounds> ().PlaySound (5, false);
			}
		} else {
			// A first tap only arms the plate; a tap on another plate re-arms.
			farfurieApasata = indexTween;
			timpApasare = Time.time;
		}
	}

	static bool AceleasiIngrediente (Transform reteta, List<string> continut) {
		// Both lists are sorted and of equal length, so the compare is a multiset match;
		// duplicates must match in number.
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

	// a full glass: the juice goes to the first customer who ordered "suc", the glass is empty again (its serve tween
	// after the plates' six: 3 + 3 at burger-donuts)
	static void ServeSuc (string[] starePahare, List<Transform> listPahare, int pahar) {
		int slot, j;
		// The first customer by arrival who still waits for juice.
		if (CautaComanda ((s, k) => numeComenzi [s] [k] == "suc", out slot, out j)) {
			numeComenzi [slot] [j] = "null";
			starePahare [pahar] = "empty";
			// A copy of the glass flies to the customer; the glass itself is empty at once and can
			// be filled again.
			Transform suc = Instantiate (listPahare [pahar], listPahare [pahar].position, listPahare [pahar].rotation);
			AnimMancare (suc, slot, j, 6 + pahar, () => { });
		}
	}

	// the dish flies to its order icon; there the check (CheckObjManager) counts it for the customer
	static void AnimMancare (Transform mancare, int slotC, int j, int indexTween, Action final) {
		// tweenBolSlot keeps the tornado off this slot until the dish lands.
		tweenBolSlot [slotC] = true;
		BurgerPlayVar.tweenFoodBol = true;
		Vector3 vectReteta = comenziCeruteAll [slotC] [j].position;
		BurgerPlayVar._tweenObj [indexTween] = Go.to (mancare, 0.3f, new GoTweenConfig ().position (vectReteta, false).scale (0.5f, false));
		BurgerPlayVar._tweenObj [indexTween].setOnCompleteHandler (c => {
			// If the level has ended, landing does nothing: the check, the icon and the dish are
			// left as they are.
			if (VarManager.bolLevel) {
				VarManager.slotClient = slotC;
				Instantiate (checkPref, vectReteta, checkPref.rotation);
				Destroy (comenziCeruteAll [slotC] [j].gameObject);
				tweenBolSlot [slotC] = false;
				final ();
				// The flying dish is destroyed after final, which removes the items that flew with
				// it.
				Destroy (mancare.gameObject);
				BurgerPlayVar.tweenFoodBol = false;
			}
		});
	}

	// a glass of the sandwich or burger-donuts station: empty → the dispenser fills it (TimerDozator), full → served
	static void ClickPahar (string[] starePahare, List<Transform> listPahare, int index) {
		if (starePahare [index] == "empty") {
			starePahare [index] = "tween";
			VarManager.intPahar = index;
			Instantiate (dozatorPref, listPahare [index].position, dozatorPref.rotation);
		} else if (starePahare [index] == "full") {
			ServeSuc (starePahare, listPahare, index);
		}
	}

	public static bool PeFarfurie (List<Transform> farfurie, string nume) {
		return farfurie.Exists (t => t != null && t.name == nume + "(Clone)");
	}

	// a cooked item flies onto a plate, on top of what is there
	public static void MutaPeFarfurie (Transform mancare, Transform farfurie, List<Transform> continut) {
		// The height comes from the count before the item is added, so each item lands 0.1 above
		// the last.
		Vector3 vectLoc = farfurie.position + new Vector3 (0, 0.1f * continut.Count, 0);
		continut.Add (mancare);
		Go.to (mancare, 0.2f, new GoTweenConfig ().position (vectLoc, false));
	}

	// the first plate of the station in use that fits, else a free one (then in use): -1 if none
	public static int AlegeFarfurie (string[] stareFarfurie, List<Transform>[] objAllFarfurie, Func<List<Transform>, bool> potrivit, bool liberaPermisa) {
		for (int i = 0; i < stareFarfurie.Length; i++) {
			if (stareFarfurie [i] == "full" && potrivit (objAllFarfurie [i])) {
				return i;
			}
		}
		// A free plate is claimed here (set "full"), so the caller must put something on it.
		int libera = liberaPermisa ? Array.IndexOf (stareFarfurie, "empty") : -1;
		if (libera != -1) {
			stareFarfurie [libera] = "full";
		}
		return libera;
	}

	public static void PlayTrash () {
		if (VarManager.bolSound) {
			_audioS.GetComponent<PlaySounds> ().PlaySound (5, false);
		}
	}

	// sandwich (statie 2): plates, glasses, the croissant in an oven, the egg on a pan, the toast, the ingredient boxes
	static void ClickSandwich (Transform obj) {
		int index = SandwichPlayVar.listFarfurie.IndexOf (obj);
		if (index != -1) {
			ServeFarfurie (SandwichPlayVar.stareFarfurie, SandwichPlayVar.objAllFarfurie, index, index);
			return;
		}
		index = SandwichPlayVar.listPahare.IndexOf (obj);
		if (index != -1) {
			ClickPahar (SandwichPlayVar.starePahare, SandwichPlayVar.listPahare, index);
			return;
		}
		index = Array.IndexOf (SandwichPlayVar.elemCuptor, obj);
		if (index != -1) {
			ClickCroissant (index);
			return;
		}
		index = Array.IndexOf (SandwichPlayVar.elemTigaie, obj);
		if (index != -1) {
			ClickOu (index);
			return;
		}
		if (obj == SandwichPlayVar.elemToaster) {
			// the toast: onto a breakfast plate (no croissant) without toast, or a free plate
			int farfurie = SandwichPlayVar.toaster == "bun" ? FarfurieMicDejun ("paineCruda") : -1;
			if (farfurie != -1) {
				SandwichPlayVar.toaster = "empty";
				SandwichPlayVar.elemToaster = null;
				MutaPeFarfurie (obj, SandwichPlayVar.listFarfurie [farfurie], SandwichPlayVar.objAllFarfurie [farfurie]);
			}
			return;
		}
		for (int i = 0; i < ingredientePref.Length; i++) {
			if (ingredientePref [i].name == obj.name) {
				PuneIngredientSandwich (ingredientePref [i], obj);
				return;
			}
		}
	}

	// a box: the raw croissant into a free oven, the egg onto a free pan, the bread into the toaster (their ClickObjSandwich
	// registers them there), a filling onto a plate with a croissant that hasn't it yet
	static void PuneIngredientSandwich (Transform ingredient, Transform cutie) {
		int i;
		switch (ingredient.name) {
		case "croissantCrud":
			i = Array.IndexOf (SandwichPlayVar.stareCuptor, "empty");
			if (i != -1) {
				// The oven stays "tween" until the croissant's own script takes it.
				SandwichPlayVar.stareCuptor [i] = "tween";
				VarManager.intCuptor = i;
				Instantiate (ingredient, cutie.position, ingredient.rotation);
			}
			break;
		case "ouCrud":
			i = Array.IndexOf (SandwichPlayVar.stareTigaie, "empty");
			if (i != -1) {
				SandwichPlayVar.stareTigaie [i] = "full";
				SandwichPlayVar.stareFriptura [i] = "crud";
				VarManager.intTigaie = i;
				Instantiate (ingredient, SandwichPlayVar.listTigaie [i].position, ingredient.rotation);
			}
			break;
		case "paineCruda":
			if (SandwichPlayVar.toaster == "empty") {
				SandwichPlayVar.toaster = "full";
				Instantiate (ingredient, SandwichPlayVar.toasterObj.position, ingredient.rotation);
			}
			break;
		default:
			// A filling never opens a new plate: it goes only onto a croissant plate that lacks
			// it.
			i = AlegeFarfurie (SandwichPlayVar.stareFarfurie, SandwichPlayVar.objAllFarfurie, f => PeFarfurie (f, "croissantGata") && !PeFarfurie (f, ingredient.name), false);
			if (i != -1) {
				VarManager.intFarfurie = i;
				// One unit above the plate, plus 0.1 for each item already there.
				Vector3 vectLoc = SandwichPlayVar.listFarfurie [i].position + new Vector3 (0, 1 + 0.1f * SandwichPlayVar.objAllFarfurie [i].Count, 0);
				Instantiate (ingredient, vectLoc, ingredient.rotation);
			}
			break;
		}
	}

	static int FarfurieMicDejun (string nume) {
		// A breakfast plate is any in-use plate without a croissant and without this item; failing
		// that, a free one.
		return AlegeFarfurie (SandwichPlayVar.stareFarfurie, SandwichPlayVar.objAllFarfurie, f => !PeFarfurie (f, "croissantGata") && !PeFarfurie (f, nume), true);
	}

	// the croissant in oven i: baked → onto a free plate (croissantGata shows there when it lands); burnt → the garbage
	static void ClickCroissant (int index) {
		Transform croissant = SandwichPlayVar.elemCuptor [index];
		if (SandwichPlayVar.stareCuptor [index] == "bun") {
			// The predicate is always false, so the croissant always claims a free plate.
			int farfurie = AlegeFarfurie (SandwichPlayVar.stareFarfurie, SandwichPlayVar.objAllFarfurie, f => false, true);
			if (farfurie != -1) {
				ElibereazaCuptor (index);
				Destroy (listTimerCookCuptor [index].gameObject);
				VarManager.intFarfurie = farfurie;
				Vector3 vectLoc = SandwichPlayVar.listFarfurie [farfurie].position;
				Transform gata = Array.Find (ingredientePref, t => t.name == "croissantGata");
				// croissantGata appears on the plate at once; the flying croissant is destroyed
				// when it lands.
				Instantiate (gata, vectLoc, gata.rotation);
				Go.to (croissant, 0.2f, new GoTweenConfig ().position (vectLoc, false)).setOnCompleteHandler (c => Destroy (croissant.gameObject));
			}
		} else if (SandwichPlayVar.stareCuptor [index] == "ars") {
			ElibereazaCuptor (index);
			Destroy (croissant.gameObject);
			PlayTrash ();
		}
	}

	static void ElibereazaCuptor (int index) {
		SandwichPlayVar.objCuptor.Remove (SandwichPlayVar.elemCuptor [index]);
		SandwichPlayVar.elemCuptor [index] = null;
		SandwichPlayVar.stareCuptor [index] = "empty";
		// The sprites saved in Start are put back on the oven and its door.
		SandwichPlayVar.listCuptor [index].GetComponent<SpriteRenderer> ().sprite = SandwichPlayVar.spriteCuptor [index];
		SandwichPlayVar.listCuptor [index].GetChild (0).GetComponent<SpriteRenderer> ().sprite = SandwichPlayVar.spriteUsa [index];
	}

	// the egg on pan i: fried → onto a breakfast plate without an egg, or a free plate; burnt → the garbage
	static void ClickOu (int index) {
		Transform ou = SandwichPlayVar.elemTigaie [index];
		if (SandwichPlayVar.stareFriptura [index] == "bun") {
			int farfurie = FarfurieMicDejun ("ouCrud");
			if (farfurie != -1) {
				ElibereazaTigaieSandwich (index);
				Destroy (listTimerCook [index].gameObject);
				MutaPeFarfurie (ou, SandwichPlayVar.listFarfurie [farfurie], SandwichPlayVar.objAllFarfurie [farfurie]);
			}
		} else if (SandwichPlayVar.stareFriptura [index] == "ars") {
			ElibereazaTigaieSandwich (index);
			Destroy (ou.gameObject);
			PlayTrash ();
		}
	}

	static void ElibereazaTigaieSandwich (int index) {
		SandwichPlayVar.objTigaie.Remove (SandwichPlayVar.elemTigaie [index]);
		SandwichPlayVar.elemTigaie [index] = null;
		SandwichPlayVar.stareTigaie [index] = "empty";
		SandwichPlayVar.stareFriptura [index] = "empty";
		if (VarManager.bolSound && Array.IndexOf (SandwichPlayVar.stareTigaie, "full") == -1) {
			// The sandwich pans sizzle on the fryer source; it stops when no pan holds food.
			_audioFriteuza.GetComponent<PlaySounds> ().StopSound ();
		}
	}

	// burger-donuts (statie 3): burger plates, donut plates, glasses, the meat on a pan, the donut in a fryer, the boxes
	static void ClickBurgerDonuts (Transform obj) {
		int index = BurgerDonutsPlayVar.listFarfurie.IndexOf (obj);
		if (index != -1) {
			ServeFarfurie (BurgerDonutsPlayVar.stareFarfurie, BurgerDonutsPlayVar.objAllFarfurie, index, index);
			return;
		}
		index = BurgerDonutsPlayVar.listFarfurieDonuts.IndexOf (obj);
		if (index != -1) {
			// Donut plates use serve tweens 3 and up, after the burger plates.
			ServeFarfurie (BurgerDonutsPlayVar.stareFarfurieDonuts, BurgerDonutsPlayVar.objAllFarfurieDonuts, index, 3 + index);
			return;
		}
		index = BurgerDonutsPlayVar.listPahare.IndexOf (obj);
		if (index != -1) {
			ClickPahar (BurgerDonutsPlayVar.starePahare, BurgerDonutsPlayVar.listPahare, index);
			return;
		}
		index = Array.IndexOf (BurgerDonutsPlayVar.elemTigaie, obj);
		if (index != -1) {
			ClickCarne (index);
			return;
		}
		index = Array.IndexOf (BurgerDonutsPlayVar.elemFriteuza, obj);
		if (index != -1) {
			ClickGogoasa (index);
			return;
		}
		for (int i = 0; i < ingredientePref.Length; i++) {
			if (ingredientePref [i].name == obj.name) {
				PuneIngredientBD (ingredientePref [i]);
				return;
			}
		}
	}

	// a box: the meat onto a free pan, the donut into a free fryer, the bun onto a free burger plate, a cream or a
	// decoration onto a donut plate, the rest onto a burger plate (their ClickObjBurgerDonuts registers them and drops them 1 down)
	static void PuneIngredientBD (Transform ingredient) {
		Vector3 vectSus = new Vector3 (0, 1, 0);
		int i;
		switch (ingredient.name) {
		case "carneBD":
			i = Array.IndexOf (BurgerDonutsPlayVar.stareTigaie, "empty");
			if (i != -1) {
				BurgerDonutsPlayVar.stareTigaie [i] = "full";
				BurgerDonutsPlayVar.stareFriptura [i] = "crud";
				VarManager.intTigaie = i;
				Instantiate (ingredient, BurgerDonutsPlayVar.listTigaie [i].position + vectSus, ingredient.rotation);
			}
			break;
		case "gogoasaBD":
			i = Array.IndexOf (BurgerDonutsPlayVar.stareFriteuza, "empty");
			if (i != -1) {
				BurgerDonutsPlayVar.stareFriteuza [i] = "full";
				BurgerDonutsPlayVar.stareDonuts [i] = "crud";
				VarManager.intFriteuza = i;
				Instantiate (ingredient, BurgerDonutsPlayVar.listFriteuza [i].position + vectSus, ingredient.rotation);
			}
			break;
		case "chiflaJosBD":
			// The predicate is always false, so the bottom bun always claims a free burger plate.
			i = AlegeFarfurie (BurgerDonutsPlayVar.stareFarfurie, BurgerDonutsPlayVar.objAllFarfurie, f => false, true);
			if (i != -1) {
				VarManager.intFarfurie = i;
				Instantiate (ingredient, BurgerDonutsPlayVar.listFarfurie [i].position + vectSus, ingredient.rotation);
				Transform chiflaSus = Array.Find (ingredientePref, t => t.name == "chiflaSusBD");
				Instantiate (chiflaSus, BurgerDonutsPlayVar.listFarfurie [i].position + vectSus, chiflaSus.rotation);
			}
			break;
		default:
			if (ingredient.name.StartsWith ("crema_") || ingredient.name.StartsWith ("dec_")) {
				bool crema = ingredient.name.StartsWith ("crema_");	// one cream a donut
				// Creams and decorations go only onto donut plates in use, one of each name and
				// one cream per donut.
				i = AlegeFarfurie (BurgerDonutsPlayVar.stareFarfurieDonuts, BurgerDonutsPlayVar.objAllFarfurieDonuts, f => !PeFarfurie (f, ingredient.name) && !(crema && f.Exists (t => t != null && t.name.StartsWith ("crema_"))), false);
				if (i != -1) {
					VarManager.intFarfurieD = i;
					Vector3 vectLoc = BurgerDonutsPlayVar.listFarfurieDonuts [i].position + new Vector3 (0, 0.1f * BurgerDonutsPlayVar.objAllFarfurieDonuts [i].Count, 0);
					Instantiate (ingredient, vectLoc + vectSus, ingredient.rotation);
				}
			} else {
				// Any other ingredient goes onto a burger plate in use that lacks it, and never
				// opens a plate.
				i = AlegeFarfurie (BurgerDonutsPlayVar.stareFarfurie, BurgerDonutsPlayVar.objAllFarfurie, f => !PeFarfurie (f, ingredient.name), false);
				if (i != -1) {
					VarManager.intFarfurie = i;
					Vector3 vectLoc = BurgerDonutsPlayVar.listFarfurie [i].position + new Vector3 (0, 0.1f * BurgerDonutsPlayVar.objAllFarfurie [i].Count, 0);
					Instantiate (ingredient, vectLoc + vectSus, ingredient.rotation);
				}
			}
			break;
		}
	}

	// the meat on pan i: cooked → onto a burger plate that has a bun and no meat; burnt → the garbage
	static void ClickCarne (int index) {
		Transform carne = BurgerDonutsPlayVar.elemTigaie [index];
		if (BurgerDonutsPlayVar.stareFriptura [index] == "bun") {
			// Cooked meat goes onto a burger plate in use without meat. If none fits, it stays on
			// the pan.
			int farfurie = AlegeFarfurie (BurgerDonutsPlayVar.stareFarfurie, BurgerDonutsPlayVar.objAllFarfurie, f => !PeFarfurie (f, "carneBD"), false);
			if (farfurie != -1) {
				ElibereazaTigaieBD (index);
				Destroy (listTimerCook [index].gameObject);
				MutaPeFarfurie (carne, BurgerDonutsPlayVar.listFarfurie [farfurie], BurgerDonutsPlayVar.objAllFarfurie [farfurie]);
			}
		} else if (BurgerDonutsPlayVar.stareFriptura [index] == "ars") {
			ElibereazaTigaieBD (index);
			Destroy (carne.gameObject);
			PlayTrash ();
		}
	}

	static void ElibereazaTigaieBD (int index) {
		BurgerDonutsPlayVar.objTigaie.Remove (BurgerDonutsPlayVar.elemTigaie [index]);
		BurgerDonutsPlayVar.elemTigaie [index] = null;
		BurgerDonutsPlayVar.stareTigaie [index] = "empty";
		BurgerDonutsPlayVar.stareFriptura [index] = "empty";
		OpresteSfaraitBD ();
	}

	// the donut in fryer i: fried → onto a free donut plate; burnt → the garbage
	static void ClickGogoasa (int index) {
		Transform gogoasa = BurgerDonutsPlayVar.elemFriteuza [index];
		if (BurgerDonutsPlayVar.stareDonuts [index] == "bun") {
			// The predicate is always false, so a fried donut always claims a free donut plate.
			int farfurie = AlegeFarfurie (BurgerDonutsPlayVar.stareFarfurieDonuts, BurgerDonutsPlayVar.objAllFarfurieDonuts, f => false, true);
			if (farfurie != -1) {
				ElibereazaFriteuza (index);
				Destroy (listTimerCookDonuts [index].gameObject);
				MutaPeFarfurie (gogoasa, BurgerDonutsPlayVar.listFarfurieDonuts [farfurie], BurgerDonutsPlayVar.objAllFarfurieDonuts [farfurie]);
			}
		} else if (BurgerDonutsPlayVar.stareDonuts [index] == "ars") {
			ElibereazaFriteuza (index);
			Destroy (gogoasa.gameObject);
			PlayTrash ();
		}
	}

	static void ElibereazaFriteuza (int index) {
		BurgerDonutsPlayVar.objFriteuza.Remove (BurgerDonutsPlayVar.elemFriteuza [index]);
		BurgerDonutsPlayVar.elemFriteuza [index] = null;
		BurgerDonutsPlayVar.stareFriteuza [index] = "empty";
		BurgerDonutsPlayVar.stareDonuts [index] = "empty";
		OpresteSfaraitBD ();
	}

	// the pans and fryers sizzle on one source (CookBurgerDonuts): it stops when nothing is left on them
	static void OpresteSfaraitBD () {
		// Both the pans and the fryers must be empty before the sound stops.
		if (VarManager.bolSound && Array.IndexOf (BurgerDonutsPlayVar.stareTigaie, "full") == -1 && Array.IndexOf (BurgerDonutsPlayVar.stareFriteuza, "full") == -1) {
			_audioTigaie.GetComponent<PlaySounds> ().StopSound ();
		}
	}
}
