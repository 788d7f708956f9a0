/*
 * Feeds the shared upgrade pop-up eighteen Burger & Donuts items and turns each purchase into a
 * VarManager level. The parallel arrays below hold one item per index and go to StartPop.
 * VerifyPriceUpgrade builds a Preturi over all eighteen items and fills the juice and fryer groups
 * only when their first level is above 0. Cumpara raises the level behind the bought item's key.
 */
using UnityEngine;

// Upgrade pop-up of the Burger & Donuts station (LobbyManager.popUp[19]), built as UpgradeDonutsStation: pans (timer
// slots 18-19), juice makers (20-21, once the juice is unlocked), the four fryer spots (22-25, once the donuts are
// unlocked), burger plates and donut boxes. Prices: Item.priceItemsBurgerDonuts, x1.5 per level bought.
public class UpgradeBurgerDonutsStation : UpgradeStationPop
{
    // per item: sprite, icon (0 faster, 1 slower, -1 none), name, and the advice (VarManager.valueAdvice) it follows
    static int[] tipElemAll = { 0, 0, 1, 1, 2, 3, 4, 4, 4, 4, 5, 5, 5, 5, 6, 6, 7, 7 };
    /// <summary>
    /// All six arrays need 18 entries in the same order; index i of each one describes item i, and
    /// Cumpara's switch must hold each key of tipUpgradeAll.
    /// </summary>
    static int[] tipIconAll = { 0, 1, 0, 1, 0, 0, 0, 1, 0, 1, 0, 1, 0, 1, -1, -1, -1, -1 };
    static string[] tipUpgradeAll = { "tigaie1V", "tigaie1R", "tigaie2V", "tigaie2R", "dozator1", "dozator2", "friteuza1V", "friteuza1R", "friteuza2V", "friteuza2R", "friteuza3V", "friteuza3R", "friteuza4V", "friteuza4R", "farfurie2", "farfurie3", "farfurieD2", "farfurieD3" };
    static string[] nameItemAll = { "Pan 1", "Pan 1", "Pan 2", "Pan 2", "Juice Maker 1", "Juice Maker 2", "Fryer 1: Spot 1", "Fryer 1: Spot 1", "Fryer 1: Spot 2", "Fryer 1: Spot 2", "Fryer 2: Spot 1", "Fryer 2: Spot 1", "Fryer 2: Spot 2", "Fryer 2: Spot 2", "Burger Plate 2", "Burger Plate 3", "Donuts Box 2", "Donuts Box 3" };
    static int[] adviceAll = { -1, -1, 22, -1, -1, 24, -1, -1, 25, -1, 27, -1, -1, -1, 23, 28, 26, -1 };
    /// <summary>
    /// Set to the array of the latest Preturi each time VerifyPriceUpgrade runs; null before the
    /// first run.
    /// </summary>
    public static float[] pretElemAll;
    static Preturi preturi;

    void Start()
    {
        StartPop(tipElemAll, tipIconAll, tipUpgradeAll, nameItemAll, adviceAll, "burgerdonuts");
    }

    public static void VerifyPriceUpgrade()
    {
        preturi = new Preturi(tipElemAll.Length, Item.priceItemsBurgerDonuts);
        pretElemAll = preturi.pretElemAll;

        // Pan 1 has no place level here, so only its two time levels are priced (items 0-1, slot
        // 18). Pan 2 (items 2-3) also passes its place level and 0, the first pan item.
        preturi.Timp(0, 0, VarManager.levelTimpGatitBD[0], 18);
        preturi.Red(1, VarManager.levelTimpGatitRedBD[0]);
        preturi.Loc(2, 3, VarManager.levelTigaiBD[1], 0, VarManager.levelTimpGatitBD[1], VarManager.levelTimpGatitRedBD[1], 19);

        if (VarManager.levelPahareBD[0] > 0)
        {
            preturi.Timp(4, 4, VarManager.levelPahareBD[0], 20);
            if (VarManager.levelPahareBD[1] < 1)
            {
                // With the first juice maker but not the second, item 5 gets the value 2 directly,
                // and Timp is not called for it with slot 21.
                preturi.valueElem[5] = 2;
            }
            else
            {
                preturi.Timp(5, 4, VarManager.levelPahareBD[1], 21);
            }
        }

        if (VarManager.levelFriteuzaBD[0] > 0)
        {
            preturi.Timp(6, 6, VarManager.levelTimpGatitBD[2], 22);
            preturi.Red(7, VarManager.levelTimpGatitRedBD[2]);
            // Fryer spots 2-4: f = 1 gives items 8-9 with levelFriteuzaBD[1], time levels [3] and
            // slot 23. f = 3 gives items 12-13 with index 5 and slot 25. 6 is the first fryer
            // item.
            for (int f = 1; f < 4; f++)
            {
                preturi.Loc(6 + 2 * f, 7 + 2 * f, VarManager.levelFriteuzaBD[f], 6, VarManager.levelTimpGatitBD[2 + f], VarManager.levelTimpGatitRedBD[2 + f], 22 + f);
            }
            // Donut boxes are priced only when the fryer is unlocked; the burger plates below are
            // priced in every case.
            preturi.Spot(16, VarManager.levelFarfuriiBD[1]);
            preturi.Spot(17, VarManager.levelFarfuriiBD[2]);
        }

        preturi.Spot(14, VarManager.levelFarfuriiB[1]);
        preturi.Spot(15, VarManager.levelFarfuriiB[2]);
    }

    protected override Preturi VerifyPrice()
    {
        VerifyPriceUpgrade();
        return preturi;
    }

    protected override bool Tutorial()
    {
        // Tells the shared pop-up whether this station's tutorial flag is set.
        return VarManager.bolTutorialBD;
    }

    protected override void Cumpara(string tipUpgrade, bool loc)
    {
        switch (tipUpgrade)
        {
            case "tigaie1V": VarManager.levelTimpGatitBD[0]++; break;
            case "tigaie1R": VarManager.levelTimpGatitRedBD[0]++; break;
            // loc picks the place (levelTigaiBD) over the speed (levelTimpGatitBD). The keys of
            // pan 1, fryer spot 1 and every R key ignore it, and a key not listed changes nothing.
            case "tigaie2V": if (loc) VarManager.levelTigaiBD[1]++; else VarManager.levelTimpGatitBD[1]++; break;
            case "tigaie2R": VarManager.levelTimpGatitRedBD[1]++; break;
            case "dozator1": VarManager.levelPahareBD[0]++; break;
            case "dozator2": VarManager.levelPahareBD[1]++; break;
            case "friteuza1V": VarManager.levelTimpGatitBD[2]++; break;
            case "friteuza1R": VarManager.levelTimpGatitRedBD[2]++; break;
            case "friteuza2V": if (loc) VarManager.levelFriteuzaBD[1]++; else VarManager.levelTimpGatitBD[3]++; break;
            case "friteuza2R": VarManager.levelTimpGatitRedBD[3]++; break;
            case "friteuza3V": if (loc) VarManager.levelFriteuzaBD[2]++; else VarManager.levelTimpGatitBD[4]++; break;
            case "friteuza3R": VarManager.levelTimpGatitRedBD[4]++; break;
            case "friteuza4V": if (loc) VarManager.levelFriteuzaBD[3]++; else VarManager.levelTimpGatitBD[5]++; break;
            case "friteuza4R": VarManager.levelTimpGatitRedBD[5]++; break;
            case "farfurie2": VarManager.levelFarfuriiB[1]++; break;
            case "farfurie3": VarManager.levelFarfuriiB[2]++; break;
            case "farfurieD2": VarManager.levelFarfuriiBD[1]++; break;
            case "farfurieD3": VarManager.levelFarfuriiBD[2]++; break;
        }
    }

    protected override void VerifyAdvice()
    {
        // With statie 3, VerifyAdvice stops before primulAdvice[4], so only this station's advices
        // are checked.
        VerificaAdvice.VerifyAdvice(VarManager.level, 3, 22);
    }
}
