/*
 * Holds static, shared state for a burger-and-donut play mode: station slot lists, per-slot state
 * strings, tween slots and cooking timers. Other code reads and changes these fields directly.
 * Start rebuilds all of this state. Each slot's state begins as "block" when its VarManager level
 * is 0, and as "empty" otherwise. Start must run before the arrays are used, because they stay
 * null until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class BurgerDonutsPlayVar : MonoBehaviour 
{
	public static int selectedSlot = 0;

	public static List<Transform> listTigaie = new List<Transform> ();
	public static List<Transform> listFarfurie = new List<Transform> ();
	public static List<Transform> listPahare = new List<Transform> ();
	public static List<Transform> listFriteuza = new List<Transform> ();
	public static List<Transform> listFarfurieDonuts = new List<Transform> ();

	/// <summary>
	/// Start sets the sizes of these arrays: 2 pans and 4 fryers. The state arrays get 2, 3 or 4
	/// entries.
	/// </summary>
	public static Transform[] elemTigaie;
	public static Transform[] elemFriteuza;

	public static string[] stareFarfurie;
	public static string[] stareTigaie;
	public static string[] starePahare;
	public static string[] stareFarfurieDonuts;
	public static string[] stareFriteuza;
	public static string[] stareFriptura;
	public static string[] stareDonuts;
	
	public static AbstractGoTween[] _tweenObj;
	
	public static List<Transform> objTigaie;
	public static List<Transform> objFarfurie;
	public static List<Transform>[] objAllFarfurie;
	public static List<Transform> objFriteuza;
	public static List<Transform> objFarfurieDonuts;
	public static List<Transform>[] objAllFarfurieDonuts;

	public static float cookingTime = 8f;
	public static float redCookTime = 4f;
	public static float dozatorTime = 8f;

	public static bool intializareElem = true;
	public static bool tweenFoodBol = false;

	public static void Start()
	{
		intializareElem = true;
		tweenFoodBol = false;
		
		listTigaie = new List<Transform> ();
		listFarfurie = new List<Transform> ();
		listPahare = new List<Transform> ();
		objTigaie = new List<Transform> ();
		objFarfurie = new List<Transform> ();
		listFarfurieDonuts = new List<Transform> ();
		listFriteuza = new List<Transform> ();

		// Each of the three per-plate lists is created inside the first loop, so an entry is null
		// until that loop reaches it.
		objAllFarfurie = new List<Transform> [3];
		objAllFarfurieDonuts = new List<Transform> [3];

		elemTigaie = new Transform[2];
		elemFriteuza = new Transform[4];

		objFriteuza = new List<Transform> ();
		objFarfurieDonuts = new List<Transform> ();
		
		_tweenObj = new AbstractGoTween[6];
		
		stareFarfurie = new string [3];
		stareTigaie = new string[2];
		// Start gives stareFriptura and stareDonuts no values, so every entry stays null.
		stareFriptura = new string[2];
		starePahare = new string[2];
		stareFarfurieDonuts = new string [3];
		stareFriteuza = new string[4];
		stareDonuts = new string[4];

		// The VarManager arrays need at least three entries. For example, levelFarfuriiB {0,2,1}
		// gives stareFarfurie {"block","empty","empty"}.
		for (int m = 0; m < 3; m++) 
		{
			if (VarManager.levelFarfuriiB [m] == 0) 
			{
				stareFarfurie [m] = "block";
			} else 
			{
				stareFarfurie[m] = "empty";
			}

			if (VarManager.levelFarfuriiBD [m] == 0) 
			{
				stareFarfurieDonuts [m] = "block";
			} else 
			{
				stareFarfurieDonuts[m] = "empty";
			}
			objAllFarfurie[m] = new List<Transform> ();
			objAllFarfurieDonuts[m] = new List<Transform> ();
		}

		// Pans and cups share one loop because both have two slots, read from indexes 0 and 1.
		for (int n = 0; n < 2; n++) 
		{
			if (VarManager.levelTigaiBD [n] == 0) 
			{
				stareTigaie [n] = "block";
			} else 
			{
				stareTigaie[n] = "empty";
			}

			if (VarManager.levelPahareBD [n] == 0) 
			{
				starePahare [n] = "block";
			} else 
			{
				starePahare[n] = "empty";
			}
		}

		// The fryers have four slots, so levelFriteuzaBD needs at least four entries.
		for (int n = 0; n < 4; n++) 
		{
			if (VarManager.levelFriteuzaBD [n] == 0) 
			{
				stareFriteuza [n] = "block";
			} else 
			{
				stareFriteuza[n] = "empty";
			}
		}
	}

}
