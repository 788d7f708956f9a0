/*
 * Shared state of the sandwich station, kept in statics: the state string of each pan, oven,
 * plate, glass and the toaster, what lies on them, and the lists of their transforms. The static
 * Start has to run before a level. It replaces every collection and sets each slot from its
 * VarManager level: level 0 gives "block" and any other level gives "empty".
 */
using System.Collections.Generic;
using UnityEngine;

public class SandwichPlayVar : MonoBehaviour {

    public static Transform[] elemTigaie, elemCuptor;
    public static Transform elemToaster, toasterObj;
    public static Sprite[] spriteCuptor, spriteUsa;     // the ovens off, their doors open (the level's first look)
    public static string[] stareFarfurie, stareTigaie, stareCuptor, starePahare, stareFriptura;
    public static string toaster = "empty";
    public static List<Transform> objCuptor, objTigaie;
    public static List<Transform>[] objAllFarfurie;
    public static List<Transform> listTigaie = new List<Transform>(), listFarfurie = new List<Transform>(),
                                  listPahare = new List<Transform>(), listCuptor = new List<Transform>();
    public static bool intializareElem = true;
    public static bool tweenFoodBol = false;

	// Use this for initialization
	public static void Start () {
        intializareElem = true;
        tweenFoodBol = false;

        // New lists rather than Clear, so the last level's transforms are not carried into this
        // one.
        listTigaie = new List<Transform>();
        listFarfurie = new List<Transform>();
        listPahare = new List<Transform>();
        listCuptor = new List<Transform>();

        objTigaie = new List<Transform>();
        objCuptor = new List<Transform>();
        // Fixed sizes: 4 plates, 3 ovens, 2 pans and 2 glasses; the VarManager level arrays read
        // below need at least as many entries.
        objAllFarfurie = new List<Transform>[4];

        elemTigaie = new Transform[2];
        elemCuptor = new Transform[3];
        elemToaster = null;

        stareFriptura = new string[2];
        stareTigaie = new string[2];
        stareFarfurie = new string[4];
        stareCuptor = new string[3];
        starePahare = new string[2];

        // For example, levelToaster 0 gives "block" and a toaster that cannot be used;
        // levelToaster 1 gives "empty".
        toaster = VarManager.levelToaster == 0 ? "block" : "empty";

        for (int i = 0; i < 4; i++)
        {
            stareFarfurie[i] = VarManager.levelFarfuriiS[i] == 0 ? "block" : "empty";
            objAllFarfurie[i] = new List<Transform>();
        }
        for (int i = 0; i < 3; i++)
        {
            stareCuptor[i] = VarManager.levelCuptor[i] == 0 ? "block" : "empty";
        }
        for (int i = 0; i < 2; i++)
        {
            stareTigaie[i] = VarManager.levelTigaiS[i] == 0 ? "block" : "empty";
            starePahare[i] = VarManager.levelPahareS[i] == 0 ? "block" : "empty";
        }
    }
}
