/*
 * Feeds the shared upgrade pop-up eighteen Pizza items and turns each purchase into a VarManager
 * level. As in the Burger & Donuts pop-up, parallel arrays describe the items for StartPop,
 * VerifyPriceUpgrade prices them through a Preturi, and Cumpara maps a bought key onto its level.
 * The pan group waits for valueIngredientP[7] and the juice group for valueIngredientP[0], while
 * the ovens, the stand and the plates are priced in every case.
 */
using UnityEngine;

// Upgrade pop-up of the Pizza station (LobbyManager.popUp[24]), built as UpgradeSandwichStation: pans (timer slots
// 32-33, once the fish is unlocked), the juice maker (34) and juice spots once the juice is unlocked, ovens (35-37),
// the second pizza stand, plates and pizza plates. Prices: Item.priceItemsPizza, x1.5 per level bought.
public class UpgradePizzaStation : UpgradeStationPop
{
    // per item: sprite, icon (0 faster, 1 slower, -1 none), name, and the advice (VarManager.valueAdvice) it follows
    static int[] tipElemAll = { 0, 0, 1, 1, 2, 3, 3, 4, 4, 4, 4, 4, 4, 5, 6, 6, 7, 7 };
    /// <summary>
    /// Items 5, 6 and 13-17 have no speed icon: each one adds a place and is priced with Spot.
    /// </summary>
    static int[] tipIconAll = { 0, 1, 0, 1, 0, -1, -1, 0, 1, 0, 1, 0, 1, -1, -1, -1, -1, -1 };
    static string[] tipUpgradeAll = { "tigaie1V", "tigaie1R", "tigaie2V", "tigaie2R", "dozator", "pahar2", "pahar3", "cuptor1V", "cuptor1R", "cuptor2V", "cuptor2R", "cuptor3V", "cuptor3R", "stand2", "farfurie2", "farfurie3", "farfuriePizza2", "farfuriePizza3" };
    static string[] nameItemAll = { "Pan 1", "Pan 1", "Pan 2", "Pan 2", "Juice Maker", "Juice Spot 2", "Juice Spot 3", "Oven 1", "Oven 1", "Oven 2", "Oven 2", "Oven 3", "Oven 3", "Pizza Stand 2", "Plate Spot 2", "Plate Spot 3", "Pizza Plate 2", "Pizza Plate 3" };
    /// <summary>
    /// Item 2, the second pan, follows advice 37; item 9, the second oven, follows advice 35.
    /// </summary>
    static int[] adviceAll = { -1, -1, 37, -1, -1, -1, -1, -1, -1, 35, -1, 39, -1, 36, 38, -1, 40, -1 };
    public static float[] pretElemAll;
    static Preturi preturi;

    void Start()
    {
        StartPop(tipElemAll, tipIconAll, tipUpgradeAll, nameItemAll, adviceAll, "pizza");
    }

    public static void VerifyPriceUpgrade()
    {
        preturi = new Preturi(tipElemAll.Length, Item.priceItemsPizza);
        pretElemAll = preturi.pretElemAll;

        if (VarManager.valueIngredientP[7] == 1)
        {
            preturi.Timp(0, 0, VarManager.levelTimpGatitP[0], 32);
            preturi.Red(1, VarManager.levelTimpGatitRedP[0]);
            preturi.Loc(2, 3, VarManager.levelTigaiP[1], 0, VarManager.levelTimpGatitP[1], VarManager.levelTimpGatitRedP[1], 33);
        }

        if (VarManager.valueIngredientP[0] == 1)
        {
            // There is only one juice maker, so its level is the single levelDozatorP; juice spots
            // 2 and 3 read levelPahareP[1] and [2].
            preturi.Timp(4, 4, VarManager.levelDozatorP, 34);
            preturi.Spot(5, VarManager.levelPahareP[1]);
            preturi.Spot(6, VarManager.levelPahareP[2]);
        }

        // Oven 1 (items 7-8, slot 35) has no place level. Ovens 2 and 3 pass 7, the first oven
        // item, with their own place and time levels and slots 36 and 37.
        preturi.Timp(7, 7, VarManager.levelTimpGatitP[2], 35);
        preturi.Red(8, VarManager.levelTimpGatitRedP[2]);
        preturi.Loc(9, 10, VarManager.levelCuptorP[1], 7, VarManager.levelTimpGatitP[3], VarManager.levelTimpGatitRedP[3], 36);
        preturi.Loc(11, 12, VarManager.levelCuptorP[2], 7, VarManager.levelTimpGatitP[4], VarManager.levelTimpGatitRedP[4], 37);

        // Stand 2, plates 2-3 and pizza plates 2-3 read index 1 and 2 of their level arrays; index
        // 0 is not priced here.
        preturi.Spot(13, VarManager.levelStandP[1]);
        preturi.Spot(14, VarManager.levelFarfuriiP[1]);
        preturi.Spot(15, VarManager.levelFarfuriiP[2]);
        preturi.Spot(16, VarManager.levelFarfuriiPizzaP[1]);
        preturi.Spot(17, VarManager.levelFarfuriiPizzaP[2]);
    }

    protected override Preturi VerifyPrice()
    {
        VerifyPriceUpgrade();
        return preturi;
    }

    protected override bool Tutorial()
    {
        return VarManager.bolTutorialPizza;
    }

    protected override void Cumpara(string tipUpgrade, bool loc)
    {
        switch (tipUpgrade)
        {
            case "tigaie1V": VarManager.levelTimpGatitP[0]++; break;
            case "tigaie1R": VarManager.levelTimpGatitRedP[0]++; break;
            case "tigaie2V": if (loc) VarManager.levelTigaiP[1]++; else VarManager.levelTimpGatitP[1]++; break;
            case "tigaie2R": VarManager.levelTimpGatitRedP[1]++; break;
            case "dozator": VarManager.levelDozatorP++; break;
            case "pahar2": VarManager.levelPahareP[1]++; break;
            case "pahar3": VarManager.levelPahareP[2]++; break;
            case "cuptor1V": VarManager.levelTimpGatitP[2]++; break;
            case "cuptor1R": VarManager.levelTimpGatitRedP[2]++; break;
            // loc picks the oven's place (levelCuptorP[1]) over its speed (levelTimpGatitP[3]).
            // cuptor3V does the same with index 2 and 4, and tigaie2V with the pan arrays.
            case "cuptor2V": if (loc) VarManager.levelCuptorP[1]++; else VarManager.levelTimpGatitP[3]++; break;
            case "cuptor2R": VarManager.levelTimpGatitRedP[3]++; break;
            case "cuptor3V": if (loc) VarManager.levelCuptorP[2]++; else VarManager.levelTimpGatitP[4]++; break;
            case "cuptor3R": VarManager.levelTimpGatitRedP[4]++; break;
            case "stand2": VarManager.levelStandP[1]++; break;
            case "farfurie2": VarManager.levelFarfuriiP[1]++; break;
            case "farfurie3": VarManager.levelFarfuriiP[2]++; break;
            case "farfuriePizza2": VarManager.levelFarfuriiPizzaP[1]++; break;
            case "farfuriePizza3": VarManager.levelFarfuriiPizzaP[2]++; break;
        }
    }

    protected override void VerifyAdvice()
    {
        // statie 5 is the last entry of primulAdvice, so VerifyAdvice scans from 35 up to
        // VarManager.nrAdvice.
        VerificaAdvice.VerifyAdvice(VarManager.level, 5, 35);
    }
}
