/*
 * Holds static state for the donuts station: slot transforms, string states per plate, fryer and
 * frappe spot, item lists and tweens, read and written by the serving scripts. Start rebuilds all
 * of it, and the arrays stay null until it runs. Slot states begin as "block" when the matching
 * VarManager level entry is 0 and as "empty" otherwise.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class DonutsPlayVar : MonoBehaviour
{

    public static int selectedSlot = 0;
    /// <summary>
    /// Frappe spot transforms, filled by ServeFrappe at index VarManager.locFrappe. A spot's state
    /// in stareFrappe goes back to "empty" once its cup is served.
    /// </summary>
    public static Transform[] elemFrappe;
    public static Transform[] elemFriteuza;
	public static string[] stareFarfurie;
    public static string[] stareFriteuza;
    public static string[] stareFrappe;
    public static string[] stareDonuts;

    public static string stareDozator = "empty";
    public static List<Transform> listFriteuza = new List<Transform>();
    public static List<Transform> listFarfurie = new List<Transform>();
    public static List<Transform> listLocFrappe = new List<Transform>();

    public static AbstractGoTween[] _tweenObj;
    public static float cookingTime = 8f;
    public static float redCookTime = 3f;
    public static float dozatorTime = 8f;

    public static bool intializareElem = true;
    /// <summary>
    /// Set while a frappe is flying to a customer order, and cleared when that tween completes.
    /// </summary>
    public static bool tweenFoodBol = false;

    public static List<Transform> objFriteuza;
    public static List<Transform> objFarfurie;
	public static List<Transform>[] objAllFarfurie;
	
    /// <summary>
    /// Fixed sizes: four plates, fryers and donut states, three frappe spots, and six tweens. Any
    /// per-slot index used elsewhere must stay inside these bounds.
    /// </summary>
    public static void Start()
    {
        intializareElem = true;
        tweenFoodBol = false;

        listFriteuza = new List<Transform>();
        listFarfurie = new List<Transform>();
        listLocFrappe = new List<Transform>();

        objFriteuza = new List<Transform>();
        objFarfurie = new List<Transform>();
		objAllFarfurie = new List<Transform>[4];

        elemFriteuza = new Transform[4];
        elemFrappe = new Transform[3];
        _tweenObj = new AbstractGoTween[6];

        stareFarfurie = new string[4];
        stareFriteuza = new string[4];
        stareFrappe = new string[3];
        stareDonuts = new string[4];

        stareDozator = "empty";

        for (int i = 0; i < 4; i++)
        {
            if (VarManager.levelFarfuriiD[i] == 0)
            {
                stareFarfurie[i] = "block";
            }
            else
            {
                stareFarfurie[i] = "empty";
            }
			// Each plate slot gets its own list of the items placed on it.
			objAllFarfurie[i] = new List<Transform>();

            if (VarManager.levelFriteuzaD[i] == 0)
            {
                stareFriteuza[i] = "block";
            }
            else
            {
                stareFriteuza[i] = "empty";
            }
        }

        for (int i = 0; i < 3; i++)
        {
            if (VarManager.levelFrappe[i] == 0)
            {
                stareFrappe[i] = "block";
            }
            else
            {
                stareFrappe[i] = "empty";
            }
        }

    }
}
