/*
 * Holds the game's configuration as static, writable fields that every script reading them shares.
 * The fixed lists are set when the type is first touched. The loader-filled lists start empty and
 * the loader-filled ints start at 0, and MainManager.Awake runs the three loaders at the start of
 * its Awake so that later readers see loaded values. The per-station combo and balance lists hold
 * six entries each, so only station indexes 0 to 5 are valid in them.
 */
using System.Collections.Generic;

// The game's config and balance data: the ItemLoadXML* loaders fill the timer, ingredient and marketing values
// from Resources (cookingTime, stepIngredients, marketingVars); the lists no loader fills are set here.
public static class Item
{
    //ItemLoadXMLTimer
    public static List<float> timerVerde = new List<float>();
    /// <summary>
    /// This list is empty until the loader runs, so indexing it earlier throws
    /// ArgumentOutOfRangeException rather than returning 0.
    /// </summary>
    public static List<float> timerRosu = new List<float>();
    public static List<float> timerVerdeMin = new List<float>();

    //ItemLoadXMLStep
    public static List<int> levelIngredienteB = new List<int>();
    /// <summary>
    /// These lists are also empty until the step loader has run, and any read before then finds
    /// zero entries.
    /// </summary>
    public static List<int> levelIngredienteD = new List<int>();
    public static List<int> levelIngredienteS = new List<int>();
    public static List<int> levelIngredienteBD = new List<int>();
    public static List<int> levelIngredienteHD = new List<int>();
    public static List<int> levelIngredienteP = new List<int>();

    //ItemLoadXMLMarketing
    public static int pretExtraTimp;
    public static int oreExtraTimp;
    public static int min2x;
    public static int intrariJoc;
    public static int minGift;
    public static int startAds;
    public static int minAds;
    public static int minGiftTeam;
    public static int ziuaNext;
    public static int lunaNext;
    /// <summary>
    /// This field is null until the loader sets it, unlike the int fields beside it, which read 0.
    /// </summary>
    public static string numeNext;
    public static int nrOriPack;
    public static int minPromoInapp;
    public static int oreTornada;
    public static int nrVideo;
    public static int nrSpot;

    //first level of each station (burger, donuts, sandwich, burger-donuts, hot dog, pizza, next), then past the last level
    public static List<float> numberLevelsNext = new List<float> { 1, 21, 41, 61, 81, 101, 121, 301 };
    //per station: level inside the station from which orders have 2, then 3 dishes
    public static List<int> numberElementsLevels = new List<int> { 3, 8, 3, 8, 3, 8, 3, 8, 3, 8, 3, 8 };
    //level at which each advice (VarManager.valueAdvice) is given
    public static List<int> levelAdvices = new List<int> {
        2, 3, 4, 6, 8,
        22, 23, 24, 26, 28, 30, 32, 34, 36,
        42, 43, 44, 46, 48, 50, 52, 54,
        62, 63, 64, 66, 68, 70, 72,
        82, 83, 84, 86, 88, 90,
        102, 103, 104, 106, 108, 110 };
    public static List<float> timeProcent = new List<float> { 20, 20, 20, 20, 20, 20 };
    public static List<float> valCombo2 = new List<float> { 10, 12, 14, 16, 18, 20 };
    /// <summary>
    /// Each value in this list is twice the combo-2 value at the same index, e.g. 20 against 10 for
    /// the first station and 40 against 20 for the sixth.
    /// </summary>
    public static List<float> valCombo3 = new List<float> { 20, 24, 28, 32, 36, 40 };

    /// <summary>
    /// The price lists differ in length (13, 14, 17, 18, 15 and 18 entries), so an index that fits
    /// one station's list can be out of range in another station's list.
    /// </summary>
    public static List<float> priceItemsBurger = new List<float> { 100, 80, 150, 120, 100, 120, 200, 250, 300, 200, 250, 300, 350 };
    public static List<float> priceItemsDonuts = new List<float> { 150, 200, 120, 150, 180, 200, 250, 300, 250, 300, 350, 400, 300, 350 };
    public static List<float> priceItemsSandwich = new List<float> { 200, 150, 200, 150, 180, 220, 250, 200, 250, 300, 350, 300, 350, 400, 450, 300, 400 };
    public static List<float> priceItemsBurgerDonuts = new List<float> { 250, 200, 300, 250, 220, 350, 250, 200, 300, 250, 350, 300, 400, 350, 400, 450, 400, 450 };
    public static List<float> priceItemsHotdog = new List<float> { 300, 250, 350, 300, 280, 400, 300, 450, 400, 450, 400, 450, 400, 450, 500 };
    public static List<float> priceItemsPizza = new List<float> { 350, 300, 400, 350, 320, 450, 500, 350, 300, 450, 350, 500, 400, 550, 450, 500, 500, 550 };

    //balance: base value per station
    public static List<float> goalList = new List<float> { 60, 80, 100, 120, 140, 160 };
    public static List<float> waitersList = new List<float> { 6, 7, 7, 8, 8, 9 };
    public static List<float> timeList = new List<float> { 90, 90, 100, 100, 110, 110 };
    public static List<float> timeBetweenWaitersList = new List<float> { 6, 6, 6, 5, 5, 5 };
    public static List<float> earnWaiterList = new List<float> { 12, 14, 16, 18, 20, 22 };
    public static List<float> waitWaiterList = new List<float> { 30, 30, 32, 32, 34, 34 };
    public static List<float> extraTipsList = new List<float> { 2, 2, 3, 3, 4, 4 };
    //balance: growth per level
    public static List<float> goalBalanceList = new List<float> { 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f };
    public static List<float> waitersBalanceList = new List<float> { 1.03f, 1.03f, 1.03f, 1.03f, 1.03f, 1.03f };
    public static List<float> timeBalanceList = new List<float> { 1.02f, 1.02f, 1.02f, 1.02f, 1.02f, 1.02f };
    /// <summary>
    /// Factors below 1, here and in waitWaiterBalanceList, shrink a value multiplied by them
    /// instead of growing it, e.g. 6 × 0.99 = 5.94.
    /// </summary>
    public static List<float> timeBetweenWaitersBalanceList = new List<float> { 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f };
    public static List<float> earnWaiterBalanceList = new List<float> { 1.02f, 1.02f, 1.02f, 1.02f, 1.02f, 1.02f };
    public static List<float> waitWaiterBalanceList = new List<float> { 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f };
    //balance: growth on every tenth level
    public static List<float> goalBalanceListDif = new List<float> { 1.15f, 1.15f, 1.15f, 1.15f, 1.15f, 1.15f };
    public static List<float> waitersBalanceListDif = new List<float> { 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f };
    public static List<float> timeBalanceListDif = new List<float> { 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f };
    /// <summary>
    /// The every-tenth-level factors are steeper than the per-level factors in the same position,
    /// e.g. 0.97 here against 0.99 per level, and 1.15 against 1.05 for the goal.
    /// </summary>
    public static List<float> timeBetweenWaitersBalanceListDif = new List<float> { 0.97f, 0.97f, 0.97f, 0.97f, 0.97f, 0.97f };
    public static List<float> earnWaiterBalanceListDif = new List<float> { 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f };
    public static List<float> waitWaiterBalanceListDif = new List<float> { 0.97f, 0.97f, 0.97f, 0.97f, 0.97f, 0.97f };
}
