/*
 * Holds the shared static state of the pizza stage and rebuilds it in Start. Start reallocates
 * every list and array. It then sets each station slot's state string to "block" when its
 * VarManager level is 0 and "empty" otherwise. Fixed sizes give two pans, three ovens, three
 * glasses, three plate and pizza-plate slots, two pizza stands, ten ingredient slots and six tween
 * slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class PizzaPlayVar : MonoBehaviour {

    /// <summary>
    /// After Start these arrays hold only null entries; Start fixes their sizes but fills none of
    /// them.
    /// </summary>
    public static Transform[] elemTigaie, elemCuptor, elemPahar, elemPizza, ingredientePizza;
    public static string[] starePizza, stareFarfurie, stareFarfuriePizza, stareTigaie, stareCuptor, starePahare, stareFriptura;
    public static AbstractGoTween[] _tweenObj;
    public static List<Transform> objCuptor, objTigaie, objFarfurie, objFarfuriePizza;
    public static List<Transform>[] objAllFarfurie;
    public static int intPizza;
    public static string dozator="empty";
    public static int selectedSlot = 0;
    public static List<Transform> listTigaie = new List<Transform>(), listFarfurie = new List<Transform>(),
                                  listFarfuriePizza = new List<Transform>(), listPahare = new List<Transform>(), listCuptor = new List<Transform>();
    public static float cookingTime = 8f, redCookTime = 4f, dozatorTime = 8f;
    public static bool intializareElem = true;
    public static bool tweenFoodBol = false;

	// Use this for initialization
	public static void Start () {
        intializareElem = true;
        tweenFoodBol = false;

        listTigaie = new List<Transform>();
        listFarfurie = new List<Transform>();
        listPahare = new List<Transform>();
        listCuptor = new List<Transform>();
        listFarfuriePizza = new List<Transform>();

        objTigaie = new List<Transform>();
        objFarfurie = new List<Transform>();
        objCuptor = new List<Transform>();
        objFarfuriePizza = new List<Transform>();
        objAllFarfurie = new List<Transform>[3];

        elemTigaie = new Transform[2];
        elemCuptor = new Transform[3];
        elemPahar = new Transform[3];
        elemPizza = new Transform[2];
        ingredientePizza = new Transform[10];
        _tweenObj = new AbstractGoTween[6];

        // stareFriptura is sized here, but its entries stay null.
        stareFriptura = new string[2];
        stareTigaie = new string[2];
        stareFarfurie = new string[3];
        stareFarfuriePizza = new string[3];
        stareCuptor = new string[3];
        starePahare = new string[3];
        starePizza = new string[2];

        starePizza[0] = "empty";
        // The second pizza stand opens only when its level is exactly 1; any other value,
        // including 2, leaves it "block".
        if(VarManager.levelStandP[1] == 1)
        {
            starePizza[1] = "empty";
        }
        else
        {
            starePizza[1] = "block";
        }

        if(VarManager.levelDozatorP == 0)
        {
            dozator = "block";
        }
        else
        {
            dozator = "empty";
        }

        for (int i = 0; i < 3; i++)
        {
            if(VarManager.levelFarfuriiP[i] == 0)
            {
                stareFarfurie[i] = "block";
            }
            else
            {
                stareFarfurie[i] = "empty";
            }

            // Each of the three plate slots gets its own empty list here, and this is the only
            // place objAllFarfurie's lists are created.
            objAllFarfurie[i] = new List<Transform>();

            if (VarManager.levelFarfuriiPizzaP[i] == 0)
            {
                stareFarfuriePizza[i] = "block";
            }
            else
            {
                stareFarfuriePizza[i] = "empty";
            }

            if (VarManager.levelCuptorP[i] == 0)
            {
                stareCuptor[i] = "block";
            }
            else
            {
                stareCuptor[i] = "empty";
            }

            if (VarManager.levelPahareP[i] == 0)
            {
                starePahare[i] = "block";
            }
            else
            {
                starePahare[i] = "empty";
            }
        }
        for (int i = 0; i < 2; i++)
        {
            if (VarManager.levelTigaiP[i] == 0)
            {
                stareTigaie[i] = "block";
            }
            else
            {
                stareTigaie[i] = "empty";
            }
        }

        // These assignments come after the level checks, so after Start the first pan and the
        // dispenser are "empty" regardless of levelTigaiP[0] or levelDozatorP.
        stareTigaie[0] = "empty";
        dozator = "empty";
    }
}
