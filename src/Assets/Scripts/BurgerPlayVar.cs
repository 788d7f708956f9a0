/*
 * Holds the static, game-wide state of the burger level that the other scripts read and write. It
 * keeps Transforms for the stations (pans, plates, cups, fries slots, fryer) and per-slot state
 * strings. The code sets those strings to "block", "empty", "full", "bun" or "ars". The static
 * Start rebuilds every collection and sets each slot's first state from the VarManager upgrade
 * levels. This clears anything left from an earlier level, since static fields outlive the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class BurgerPlayVar : MonoBehaviour
{
    /// <summary>
    /// Holds "empty" or "full". Click_obj sets it to "full" once raw fries have slid into place,
    /// and Cook_food sets it back to "empty" when they finish.
    /// </summary>
    public static string friteuza = "empty";
    public static int selectedSlot = 0;
    public static List<Transform> listTigaie = new List<Transform>();
    public static List<Transform> listFarfurie = new List<Transform>();
    public static List<Transform> listPahare = new List<Transform>();
    public static List<Transform> listFarfurieCartofi = new List<Transform>();
    /// <summary>
    /// Indexed by VarManager.intTigaie when a patty spawns; Cook_food finds its own pan with
    /// Array.IndexOf on this array.
    /// </summary>
    public static Transform[] elemTigaie = new Transform[2];
    public static Transform[] elemCartofi = new Transform[4];
    public static Transform elemFriteuza;
    public static Transform cioco1;
    public static Transform cioco2;
    /// <summary>
    /// The array sizes fix the station counts: 4 plates, 2 pans, 4 fries slots, 2 cups and 2
    /// patties, one per pan.
    /// </summary>
    public static string[] stareFarfurie = new string[4];
    public static string[] stareTigaie = new string[2];
    public static string[] stareCartofi = new string[4];
    public static string[] starePahare = new string[2];
    /// <summary>
    /// Cook_food sets an entry to "bun" when the patty is cooked and "ars" when it burns; Start
    /// leaves every entry null.
    /// </summary>
    public static string[] stareFriptura = new string[2];
    public static AbstractGoTween[] _tweenObj = new AbstractGoTween[8];
    public static float cookingTime = 8;
    public static float redCookTime = 4;
    public static float dozatorTime = 8;
    public static bool intializareElem = true;
    public static bool tweenFoodBol = false;

    public static List<Transform> objTigaie = new List<Transform>();
    public static List<Transform> objFarfurie = new List<Transform>();
    /// <summary>
    /// Each element stays null until Start allocates it, and Click_obj adds ingredients to the list
    /// at VarManager.intFarfurie.
    /// </summary>
    public static List<Transform>[] objAllFarfurie = new List<Transform>[4];

    // Start is called before the first frame update
    public static void Start()
    {
        intializareElem = true;
        tweenFoodBol = false;
        friteuza = "empty";
        listTigaie = new List<Transform>();
        listFarfurie = new List<Transform>();
        listPahare = new List<Transform>();
        listFarfurieCartofi = new List<Transform>();
        objTigaie = new List<Transform>();
        objFarfurie = new List<Transform>();
        objAllFarfurie = new List<Transform>[4];
        elemTigaie = new Transform[2];
        elemCartofi = new Transform[4];
        _tweenObj = new AbstractGoTween[8];
        stareFarfurie = new string[4];
        stareTigaie = new string[2];
        stareCartofi = new string[4];
        stareFriptura = new string[2];
        starePahare = new string[2];
        // The counts 4 and 2 are hard-coded to match the array sizes, so each VarManager level
        // array needs at least that many entries.
        for (int i = 0; i < 4; i++)
        {
            // Level 0 locks a slot. For example, levelFarfurii {1, 1, 0, 0} gives stareFarfurie
            // {"empty", "empty", "block", "block"}.
            if (VarManager.levelFarfurii[i] == 0)
            {
                stareFarfurie[i] = "block";
            }
            else
            {
                stareFarfurie[i] = "empty";
            }
            objAllFarfurie[i] = new List<Transform>();
            if (VarManager.levelCartofi[i] == 0)
            {
                stareCartofi[i] = "block";
            }
            else
            {
                stareCartofi[i] = "empty";
            }
        }
        for (int i = 0; i < 2; i++)
        {
            if (VarManager.levelTigai[i] == 0)
            {
                stareTigaie[i] = "block";
            }
            else
            {
                stareTigaie[i] = "empty";
            }
            if (VarManager.levelPahare[i] == 0)
            {
                starePahare[i] = "block";
            }
            else
            {
                starePahare[i] = "empty";
            }
        }
    }
}
