/*
 * Holds static shared state for the hot dog stage: per-station element arrays, string state
 * arrays, transform lists and default timers. Static fields outlive any instance, so Start must
 * run before the arrays are used. Start rebuilds every list and array, then sets each station's
 * state from its VarManager level: "block" when the level is 0 and "empty" otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class HotDogPlayVar : MonoBehaviour {

	public static Transform[] elemTigaie;
	public static Transform[] elemCartofi;
	public static Transform[] elemFriteuza;
	public static Transform[] elemFrappe;

	public static Transform cioco1;
	public static Transform cioco2;

	/// <summary>
	/// Allocated in Start with 3, 2, 4, 3, 2, 2 and 2 slots respectively; each entry is a state
	/// string such as "block" or "empty".
	/// </summary>
	public static string[] stareFarfurie;
	public static string[] stareTigaie;
	public static string[] stareCartofi;
    public static string[] stareFrappe;
    public static string[] stareFriteuza;
   public static string[] stareDozator;
	public static string[] stareFriptura;

	public static AbstractGoTween[] _tweenObj;

    public static int selectedSlot = 0;

    public static List<Transform> objFriteuza;
	public static List<Transform> objTigaie;
	public static List<Transform> objFarfurie;
	public static List<Transform> objFarfurieCartofi;
    public static List<Transform>[] objAllFarfurie;


    /// <summary>
    /// Created here and again in Start, so calling Start again discards anything added earlier.
    /// </summary>
    public static List<Transform> listFriteuza = new List<Transform>();
    public static List<Transform> listTigaie = new List<Transform>();
    public static List<Transform> listFarfurie = new List<Transform>();
    public static List<Transform> listFarfurieCartofi = new List<Transform>();
    public static List<Transform> listLocFrappe = new List<Transform>();

    public static float cookingTime = 8.0f;
    public static float redCookTime = 4.0f;
    public static float dozatorTime = 8.0f;
    public static bool intializareElem = true, tweenFoodBol = false;

    public static void Start() { 
         
        intializareElem = true;
		tweenFoodBol = false;

		listFriteuza = new List<Transform>();
		listLocFrappe = new List<Transform>();
		listTigaie = new List<Transform>();
		listFarfurie = new List<Transform>();
		listFarfurieCartofi = new List<Transform>();
		objTigaie = new List<Transform>();
		objFarfurie = new List<Transform>();
		objFriteuza = new List<Transform>();
		objFarfurieCartofi = new List<Transform>();
        // Four slots are allocated, but only indices 0 to 2 receive a list in the final loop, so
        // index 3 stays null.
        objAllFarfurie = new List<Transform>[4];

		elemTigaie = new Transform[2];
		elemCartofi = new Transform[4];
		elemFrappe = new Transform[3];
		elemFriteuza = new Transform[2];
		_tweenObj = new AbstractGoTween[6];
		stareCartofi = new string[4];
        stareFarfurie = new string[3];
        stareFrappe = new string[3];
        stareTigaie = new string[2];
        stareFriteuza = new string[2];
        stareDozator = new string[2];
        stareFriptura = new string[2];

        // Example: levelCartofiHD {1,1,0,0} gives stareCartofi {"empty","empty","block","block"}.
        for (int i = 0; i < 4; i++) {
			if (VarManager.levelCartofiHD[i] == 0) {
				stareCartofi[i] = "block";
			} else {
				stareCartofi[i] = "empty";
			}
		}

		// Tigaie, dozator and friteuza each have two slots, so they share one loop.
		for (int i = 0; i < 2; i++) {
			if (VarManager.levelTigaiHD[i] == 0) {
				stareTigaie[i] = "block";
			} else {
				stareTigaie[i] = "empty";
			}
            if (VarManager.levelAparatFrappeHD[i] == 0)
            {
                stareDozator[i] = "block";
            }
            else
            {
                stareDozator[i] = "empty";
            }
            if (VarManager.levelFriteuzaHD[i] == 0)
            {
                stareFriteuza[i] = "block";
            }
            else
            {
                stareFriteuza[i] = "empty";
            }
        }

		// Farfurie and frappe have three slots each; this loop also creates the objAllFarfurie
		// lists that ClickObjPizza adds plates to.
		for (int i = 0; i < 3; i++) {
			if (VarManager.levelFarfuriiHD[i] == 0) {
				stareFarfurie[i] = "block";
			} else {
				stareFarfurie[i] = "empty";
			}
			if (VarManager.levelFrappeHD[i] == 0) {
				stareFrappe[i] = "block";
			} else {
				stareFrappe[i] = "empty";
			}
            objAllFarfurie[i] = new List<Transform>();
        }

	}
}
