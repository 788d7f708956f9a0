/*
 * Saves and restores the player's whole game state, moving it between the static VarManager fields
 * and a single binary file under Application.persistentDataPath. Save copies each field into a
 * PlayerState object and serializes it with BinaryFormatter. When VarManager.connectFB is true,
 * Save also calls SaveLoadServerManager.Save. Load first allocates every VarManager array at a
 * fixed size. It then either overwrites those arrays with the ones read from the file, or, when no
 * file exists, sets the tutorial flag and calls LoadNewDate to fill starting values. LoadNewDate
 * writes by index into the arrays Load just allocated, so it depends on that allocation running
 * first.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary; //pentru salvare
using System.IO; //pentru salvare

/// <summary>
/// Only static members are used, so callers go through the class name and never need an instance in
/// a scene.
/// </summary>
public class SaveLoadManager : MonoBehaviour
{

    /// <summary>
    /// File.Create truncates any existing file, so each call replaces the previous save completely
    /// rather than appending to it.
    /// </summary>
    public static void Save()
    {
        BinaryFormatter b = new BinaryFormatter();
        using FileStream f = File.Create(Application.persistentDataPath + "/dataCookingUrbanFoodAlpha.dat");
        // Some PlayerState names differ from their VarManager counterparts (gdprAccep, soundBol,
        // firstConnect-style pairs), so every pair has to be matched by hand here and again in
        // Load.
        PlayerState p = new PlayerState();
        //salvare date
        p.pasTutorial = VarManager.pasTutorial;
        p.gdprAccep = VarManager.gdprAccept;
        p.intrariRate = VarManager.intrariRate;
        p.nrVideoday = VarManager.nrVideoday;
        p.dataStartVideo = VarManager.dataStartVideo;
        p.dataStartCadouTornada = VarManager.dataStartCadouTornada;
        p.cadouTornadaTimp = VarManager.cadouTornadaTimp;
        p.nrUpgrade = VarManager.nrUpgrade;
        p.nrAfisarePack = VarManager.nrAfisarePack;
        p.soundBol = VarManager.bolSound;
        p.scor = VarManager.scor;
        // Arrays are handed over by reference, not copied, so the file holds their contents as
        // they are when Serialize runs below.
        p.valueMaps = VarManager.valueMaps;

        p.inAppNumber = VarManager.inAppNumber;
        p.nrIntrariJoc = VarManager.nrIntrariJoc;
        p.nrIntrariJocAll = VarManager.nrIntrariJocAll;
        p.bolGiftTeam = VarManager.bolGiftTeam;
        p.giftTeamVideo = VarManager.giftTeamVideo;
        p.dataStartGift = VarManager.dataStartGift;
        p.firstStartGift = VarManager.firstStartGift;
        p.levelVitezaClienti = VarManager.levelVitezaClienti;
        p.levelTimpAsteptareClienti = VarManager.levelTimpAsteptareClienti;
        p.levelCoinsClienti = VarManager.levelCoinsClienti;
        p.levelElementeClienti = VarManager.levelElementeClienti;
        p.levelTimpGatit = VarManager.levelTimpGatit;
        p.levelTimpGatitRed = VarManager.levelTimpGatitRed;
        p.levelFarfurii = VarManager.levelFarfurii;
        p.levelTigai = VarManager.levelTigai;
        p.levelPahare = VarManager.levelPahare;
        p.levelCartofi = VarManager.levelCartofi;
        p.level = VarManager.level;
        p.levelsValue = VarManager.levelsValue;
        p.stars = VarManager.stars;
        p.hearts = VarManager.hearts;
        p.packCoins = VarManager.packCoins;
        p.heartsUnlimited = VarManager.heartsUnlimited;
        p.heartsTime = VarManager.heartsTime;
        p.dateTimeStart = VarManager.dateTimeStart;
        p.valueStation = VarManager.valueStation;
        p.bolTutorial = VarManager.bolTutorial;
        p.adviceBol = VarManager.adviceBol;
        p.adviceCurr = VarManager.adviceCurr;
        p.valueAdvice = VarManager.valueAdvice;
        p.bolTutorialAdvice = VarManager.bolTutorialAdvice;

        p.inAppBol = VarManager.inAppBol;
        p.bolDailyBonus = VarManager.bolDailyBonus;
        p.nrBonus = VarManager.nrBonus;
        p.dateBonus = VarManager.dateBonus;
        p.bolRate = VarManager.bolRate;
        p.adsActive = VarManager.adsActive;
        p.hourSpentGame = VarManager.hourSpentGame;
        p.minSpentGame = VarManager.minSpentGame;
        p.emailMe = VarManager.emailMe;
        p.dateTimeExtra = VarManager.dateTimeExtra;
        p.firstBolExtraTime = VarManager.firstBolExtraTime;

        p.nrExtraTime = VarManager.nrExtraTime;
        p.priceExtraTime = VarManager.priceExtraTime;
        p.valueIngredientB = VarManager.valueIngredientB;
        p.valueIngredientD = VarManager.valueIngredientD;
        p.valueIngredientS = VarManager.valueIngredientS;
        p.valueIngredientBD = VarManager.valueIngredientBD;
        p.valueIngredientHD = VarManager.valueIngredientHD;
        //start donuts
        p.levelTimpGatitD = VarManager.levelTimpGatitD;
        p.levelTimpGatitRedD = VarManager.levelTimpGatitRedD;
        p.levelFarfuriiD = VarManager.levelFarfuriiD;
        p.levelFriteuzaD = VarManager.levelFriteuzaD;
        p.levelFrappe = VarManager.levelFrappe;
        p.levelAparatFrappe = VarManager.levelAparatFrappe;
        p.bolTutorialDonuts = VarManager.bolTutorialDonuts;

        //start sandwich
        p.levelTimpGatitS = VarManager.levelTimpGatitS;
        p.levelTimpGatitRedS = VarManager.levelTimpGatitRedS;
        p.levelFarfuriiS = VarManager.levelFarfuriiS;
        p.levelTigaiS = VarManager.levelTigaiS;
        p.levelPahareS = VarManager.levelPahareS;
        p.levelCuptor = VarManager.levelCuptor;
        p.bolTutorialSandwich = VarManager.bolTutorialSandwich;
        p.levelToaster = VarManager.levelToaster;
        //start BDonuts
        p.levelTimpGatitBD = VarManager.levelTimpGatitBD;
        p.levelTimpGatitRedBD = VarManager.levelTimpGatitRedBD;
        p.levelFarfuriiB = VarManager.levelFarfuriiB;
        p.levelFarfuriiBD = VarManager.levelFarfuriiBD;
        p.levelTigaiBD = VarManager.levelTigaiBD;
        p.levelPahareBD = VarManager.levelPahareBD;
        p.levelFriteuzaBD = VarManager.levelFriteuzaBD;
        p.bolTutorialBD = VarManager.bolTutorialBD;
        //start Hotdog
        p.levelTimpGatitHD = VarManager.levelTimpGatitHD;
        p.levelTimpGatitRedHD = VarManager.levelTimpGatitRedHD;
        p.levelTigaiHD = VarManager.levelTigaiHD;
        p.levelAparatFrappeHD = VarManager.levelAparatFrappeHD;
        p.levelFriteuzaHD = VarManager.levelFriteuzaHD;
        p.levelFarfuriiHD = VarManager.levelFarfuriiHD;
        p.levelFrappeHD = VarManager.levelFrappeHD;
        p.levelCartofiHD = VarManager.levelCartofiHD;
        p.bolTutorialHD = VarManager.bolTutorialHD;

        //start Pizza
        p.levelTimpGatitP = VarManager.levelTimpGatitP;
        p.levelTimpGatitRedP = VarManager.levelTimpGatitRedP;
        p.levelFarfuriiP = VarManager.levelFarfuriiP;
        p.levelFarfuriiPizzaP = VarManager.levelFarfuriiPizzaP;
        p.levelTigaiP = VarManager.levelTigaiP;
        p.levelPahareP = VarManager.levelPahareP;
        p.levelCuptorP = VarManager.levelCuptorP;
        p.levelDozatorP = VarManager.levelDozatorP;
        p.levelStandP = VarManager.levelStandP;
        p.bolTutorialPizza = VarManager.bolTutorialPizza;
        p.valueIngredientP = VarManager.valueIngredientP;
        p.testBol = VarManager.testBol;
        p.giftBol = VarManager.giftBol;
        p.unlimitedHour = VarManager.unlimitedHour;
        p.power = VarManager.power;
        p.powerProccent = VarManager.powerProccent;
        p.bolTutorialTornada = VarManager.bolTutorialTornada;
        p.bolPowerUp = VarManager.bolPowerUp;



        // Serialize writes the whole PlayerState graph, including every array it references, in
        // one pass.
        b.Serialize(f, p);
        // Close releases the file before the server save below, so the local write is finished
        // before that call starts.
        f.Close();
        //save on server
        if (VarManager.connectFB)
        {
            // The server copy is sent only when connectFB is set, the flag restored by
            // SaveLoadConnect.Load; without it only the local file is written.
            SaveLoadServerManager.Save();
        }
    }

    /// <summary>
    /// Arrays are allocated before the file check. On the file path every one of them is then
    /// overwritten by the deserialized array, whose length comes from the file and not from the
    /// sizes written here. On the new-game path these sizes are what LoadNewDate fills.
    /// </summary>
    public static void Load()
    {
        // These sizes must match the loop bounds in LoadNewDate. Its i < 4 loop writes the
        // length-4 arrays, its i < 2 and i < 3 branches write the length-2 and length-3 ones, and
        // its later loops cover 6, 5, 300 and 10. An index past a length here would throw
        // IndexOutOfRangeException there.
        VarManager.valueMaps = new int[3];
        VarManager.levelVitezaClienti = new int[4];
        VarManager.levelTimpAsteptareClienti = new int[4];
        VarManager.levelCoinsClienti = new int[4];
        VarManager.levelElementeClienti = new int[4];
        VarManager.levelTimpGatit = new int[4];
        VarManager.levelTimpGatitRed = new int[4];
        VarManager.levelFarfurii = new int[4];
        VarManager.levelTigai = new int[2];
        VarManager.levelPahare = new int[2];
        VarManager.levelCartofi = new int[4];
        // 300 slots; on a new game LoadNewDate sets only index 0 to 1.
        VarManager.levelsValue = new int[300];
        VarManager.valueStation = new int[10];
        VarManager.levelTimpGatitD = new int[4];
        VarManager.levelTimpGatitRedD = new int[4];
        VarManager.levelFarfuriiD = new int[4];
        VarManager.levelFriteuzaD = new int[4];
        VarManager.levelFrappe = new int[3];
        //start sandwich
        VarManager.levelTimpGatitS = new int[6];
        VarManager.levelTimpGatitRedS = new int[6];
        VarManager.levelFarfuriiS = new int[4];
        VarManager.levelTigaiS = new int[2];
        VarManager.levelPahareS = new int[2];
        VarManager.levelCuptor = new int[3];
        //start BDonuts
        VarManager.levelTimpGatitBD = new int[6];
        VarManager.levelTimpGatitRedBD = new int[6];
        VarManager.levelFarfuriiB = new int[3];
        VarManager.levelFarfuriiBD = new int[3];
        VarManager.levelTigaiBD = new int[2];
        VarManager.levelPahareBD = new int[2];
        VarManager.levelFriteuzaBD = new int[4];
        // Reset here as well, so it is false before either branch runs; the file path then
        // overwrites it with the saved value.
        VarManager.bolTutorialBD = false;
        //start Hotdog
        VarManager.levelTimpGatitHD = new int[4];
        VarManager.levelTimpGatitRedHD = new int[4];
        VarManager.levelTigaiHD = new int[2];
        VarManager.levelAparatFrappeHD = new int[2];
        VarManager.levelFriteuzaHD = new int[2];
        VarManager.levelFarfuriiHD = new int[3];
        VarManager.levelFrappeHD = new int[3];
        VarManager.levelCartofiHD = new int[4];
        // Sized by VarManager.nrAdvice instead of a literal, and LoadNewDate's last loop runs over
        // the same count.
        VarManager.valueAdvice = new bool[VarManager.nrAdvice];
        VarManager.valueIngredientB = new int[8];
        VarManager.valueIngredientD = new int[5];
        VarManager.valueIngredientS = new int[6];
        // Allocated with 8 entries, but on the new-game path LoadNewDate replaces it with a
        // 13-entry array, so a fresh game ends up with 13 slots here.
        VarManager.valueIngredientBD = new int[8];
        VarManager.valueIngredientHD = new int[12];
        VarManager.valueIngredientP = new int[11];
        //Pizza
        VarManager.levelTimpGatitP = new int[5];
        VarManager.levelTimpGatitRedP = new int[5];
        VarManager.levelFarfuriiP = new int[3];
        VarManager.levelFarfuriiPizzaP = new int[3];
        VarManager.levelTigaiP = new int[2];
        VarManager.levelPahareP = new int[3];
        VarManager.levelCuptorP = new int[3];
        VarManager.levelStandP = new int[2];


        // The same path string as in Save, so Load reads exactly the file Save writes.
        if (File.Exists(Application.persistentDataPath + "/dataCookingUrbanFoodAlpha.dat"))
        {
            BinaryFormatter b = new BinaryFormatter();
            using FileStream f = File.Open(Application.persistentDataPath + "/dataCookingUrbanFoodAlpha.dat", FileMode.Open);
            // The cast expects the file to hold a PlayerState graph. Deserialize throws if the
            // stream is empty or holds another type, and the exception passes straight to the
            // caller.
            PlayerState p = (PlayerState)b.Deserialize(f);
            f.Close();

            //incarcare date

            VarManager.bolTutorial = p.bolTutorial;
            VarManager.bolSound = p.soundBol;
            VarManager.pasTutorial = p.pasTutorial;
            VarManager.intrariRate = p.intrariRate;
            VarManager.nrVideoday = p.nrVideoday;
            VarManager.dataStartVideo = p.dataStartVideo;
            VarManager.dataStartCadouTornada = p.dataStartCadouTornada;
            VarManager.cadouTornadaTimp = p.cadouTornadaTimp;
            VarManager.nrUpgrade = p.nrUpgrade;
            VarManager.nrAfisarePack = p.nrAfisarePack;
            VarManager.gdprAccept = p.gdprAccep;
            VarManager.scor = p.scor;
            VarManager.valueMaps = p.valueMaps;
            VarManager.levelVitezaClienti = p.levelVitezaClienti;
            VarManager.levelTimpAsteptareClienti = p.levelTimpAsteptareClienti;
            VarManager.levelCoinsClienti = p.levelCoinsClienti;
            VarManager.levelElementeClienti = p.levelElementeClienti;
            VarManager.levelTimpGatit = p.levelTimpGatit;
            VarManager.levelTimpGatitRed = p.levelTimpGatitRed;
            VarManager.levelFarfurii = p.levelFarfurii;
            VarManager.levelTigai = p.levelTigai;
            VarManager.levelPahare = p.levelPahare;
            VarManager.levelCartofi = p.levelCartofi;
            VarManager.level = p.level;
            VarManager.levelsValue = p.levelsValue;
            VarManager.stars = p.stars;
            VarManager.hearts = p.hearts;
            VarManager.packCoins = p.packCoins;
            VarManager.heartsUnlimited = p.heartsUnlimited;
            VarManager.heartsTime = p.heartsTime;
            VarManager.dateTimeStart = p.dateTimeStart;
            VarManager.valueStation = p.valueStation;
            //start donuts
            VarManager.levelTimpGatitD = p.levelTimpGatitD;
            VarManager.levelTimpGatitRedD = p.levelTimpGatitRedD;
            VarManager.levelFarfuriiD = p.levelFarfuriiD;
            VarManager.levelFriteuzaD = p.levelFriteuzaD;
            VarManager.levelFrappe = p.levelFrappe;
            VarManager.levelAparatFrappe = p.levelAparatFrappe;
            VarManager.bolTutorialDonuts = p.bolTutorialDonuts;

            VarManager.adviceBol = p.adviceBol;
            VarManager.adviceCurr = p.adviceCurr;
            // valueAdvice keeps the length it was saved with, even if VarManager.nrAdvice now
            // differs from the count used to allocate it above.
            VarManager.valueAdvice = p.valueAdvice;
            VarManager.bolTutorialAdvice = p.bolTutorialAdvice;
            VarManager.inAppBol = p.inAppBol;
            VarManager.bolDailyBonus = p.bolDailyBonus;
            VarManager.nrBonus = p.nrBonus;
            VarManager.dateBonus = p.dateBonus;
            VarManager.bolRate = p.bolRate;
            VarManager.adsActive = p.adsActive;
            VarManager.hourSpentGame = p.hourSpentGame;
            VarManager.minSpentGame = p.minSpentGame;
            VarManager.emailMe = p.emailMe;
            VarManager.inAppNumber = p.inAppNumber;

            VarManager.nrIntrariJoc = p.nrIntrariJoc;
            VarManager.nrIntrariJocAll = p.nrIntrariJocAll;
            VarManager.bolGiftTeam = p.bolGiftTeam;
            VarManager.giftTeamVideo = p.giftTeamVideo;
            VarManager.dataStartGift = p.dataStartGift;
            VarManager.firstStartGift = p.firstStartGift;

            
            VarManager.valueIngredientB = p.valueIngredientB;
            VarManager.valueIngredientD = p.valueIngredientD;
            VarManager.valueIngredientS = p.valueIngredientS;
            VarManager.valueIngredientBD = p.valueIngredientBD;
            VarManager.valueIngredientHD = p.valueIngredientHD;
            VarManager.testBol = p.testBol;
            VarManager.giftBol = p.giftBol;
            VarManager.unlimitedHour = p.unlimitedHour;
            VarManager.power = p.power;
            VarManager.powerProccent = p.powerProccent;
            VarManager.dateTimeExtra = p.dateTimeExtra;
            VarManager.firstBolExtraTime = p.firstBolExtraTime;
            VarManager.nrExtraTime = p.nrExtraTime;
            // The extra-time fields restore both the timestamp and the current price, so a price
            // raised during play survives a restart.
            VarManager.priceExtraTime = p.priceExtraTime;
            //start sandwich
            VarManager.levelTimpGatitS = p.levelTimpGatitS;
            VarManager.levelTimpGatitRedS = p.levelTimpGatitRedS;
            VarManager.levelFarfuriiS = p.levelFarfuriiS;
            VarManager.levelTigaiS = p.levelTigaiS;
            VarManager.levelPahareS = p.levelPahareS;
            VarManager.levelCuptor = p.levelCuptor;
            VarManager.bolTutorialSandwich = p.bolTutorialSandwich;
            VarManager.levelToaster = p.levelToaster;
            //start BDonuts
            VarManager.levelTimpGatitBD = p.levelTimpGatitBD;
            VarManager.levelTimpGatitRedBD = p.levelTimpGatitRedBD;
            VarManager.levelFarfuriiB = p.levelFarfuriiB;
            VarManager.levelFarfuriiBD = p.levelFarfuriiBD;
            VarManager.levelTigaiBD = p.levelTigaiBD;
            VarManager.levelPahareBD = p.levelPahareBD;
            VarManager.levelFriteuzaBD = p.levelFriteuzaBD;
            VarManager.bolTutorialBD = p.bolTutorialBD;
            //start Hotdog
           
            VarManager.levelTimpGatitHD = p.levelTimpGatitHD;
            VarManager.levelTimpGatitRedHD = p.levelTimpGatitRedHD;
            VarManager.levelTigaiHD = p.levelTigaiHD;
            VarManager.levelAparatFrappeHD = p.levelAparatFrappeHD;
            VarManager.levelFriteuzaHD = p.levelFriteuzaHD;
            VarManager.levelFarfuriiHD = p.levelFarfuriiHD;
            VarManager.levelFrappeHD = p.levelFrappeHD;
            VarManager.levelCartofiHD = p.levelCartofiHD;
            VarManager.bolTutorialHD = p.bolTutorialHD;
            //pizza
            VarManager.levelTimpGatitP = p.levelTimpGatitP;
            VarManager.levelTimpGatitRedP = p.levelTimpGatitRedP;
            VarManager.levelFarfuriiP = p.levelFarfuriiP;
            VarManager.levelFarfuriiPizzaP = p.levelFarfuriiPizzaP;
            VarManager.levelTigaiP = p.levelTigaiP;
            VarManager.levelPahareP = p.levelPahareP;
            VarManager.levelCuptorP = p.levelCuptorP;
            VarManager.levelDozatorP = p.levelDozatorP;
            VarManager.levelStandP = p.levelStandP;
            VarManager.bolTutorialPizza = p.bolTutorialPizza;
            VarManager.valueIngredientP = p.valueIngredientP;
            VarManager.bolTutorialTornada = p.bolTutorialTornada;
            VarManager.bolPowerUp = p.bolPowerUp;

        }
        else
        {
            // bolTutorial is set only on this path; LoadNewDate leaves it untouched, so a game
            // with no save file starts with it true.
            VarManager.bolTutorial = true;

            LoadNewDate();
        }

    }
    /// <summary>
    /// Only writes a fixed log message; it reads and changes no VarManager state.
    /// </summary>
    static void LoadDateSandwich()//functii noi
    {


        UnityEngine.Debug.Log("LoadDateS5");
    }

    /// <summary>
    /// Fills the starting state of a new game. Scalars are set directly, and the arrays allocated
    /// in Load are filled by index. The valueIngredient arrays are allocated again here, and in one
    /// case with a different length.
    /// </summary>
    static void LoadNewDate()
    {
        VarManager.nrUpgrade = 0;
        VarManager.nrAfisarePack = 0;
        // valueMaps becomes [1, 0, 0]: only the first entry starts at 1.
        VarManager.valueMaps[0] = 1;
        VarManager.valueMaps[1] = 0;
        VarManager.valueMaps[2] = 0;
        VarManager.scor = 200;
        VarManager.level = 1;
        VarManager.stars = 1;
        VarManager.hearts = 5;
        // packCoins gets the four-character text "null", not a null reference, so code reading it
        // always sees a string.
        VarManager.packCoins = "null";
        VarManager.heartsUnlimited = false;
        VarManager.heartsTime = false;
        // Each DateTime field in this method (dateTimeStart, dateBonus, dataStartGift,
        // dateTimeExtra) is seeded with the local time of the first launch.
        VarManager.dateTimeStart = System.DateTime.Now;
        VarManager.levelAparatFrappe = 1;
        VarManager.adviceBol = false;
        VarManager.adviceCurr = 0;
        VarManager.bolTutorialAdvice = true;
        VarManager.inAppBol = false;
        VarManager.bolRate = true;
        VarManager.adsActive = true;
        VarManager.hourSpentGame = 0;
        VarManager.minSpentGame = 0;
        VarManager.emailMe = string.Empty;
        VarManager.dateBonus = System.DateTime.Now;
        VarManager.bolDailyBonus = false;
        VarManager.nrBonus = 0;
        VarManager.levelToaster = 0;
        VarManager.bolTutorialDonuts = false;
        VarManager.bolTutorialSandwich = false;
        VarManager.bolTutorialBD = false;
        VarManager.bolTutorialHD = false;
        VarManager.bolTutorialPizza = false;
        VarManager.valueIngredientB = new int[8];
        VarManager.valueIngredientD = new int[5];
        VarManager.valueIngredientS = new int[6];
        // Replaces the 8-entry array allocated in Load, so after a new game valueIngredientBD has
        // 13 zeroed slots.
        VarManager.valueIngredientBD = new int[13];// + frappe si friteuza
        VarManager.valueIngredientHD = new int[12];
        VarManager.valueIngredientP = new int[11];
        VarManager.inAppNumber = 0;
        VarManager.nrIntrariJoc = 0;
        VarManager.nrIntrariJocAll = 0;
        VarManager.bolGiftTeam = false;
        VarManager.giftTeamVideo = false;
        VarManager.dataStartGift = System.DateTime.Now;
        VarManager.firstStartGift = true;

        VarManager.testBol = true;
        VarManager.giftBol = true;
        VarManager.unlimitedHour = 0;
        VarManager.power = 0;
        VarManager.powerProccent = 0;
        VarManager.dateTimeExtra = System.DateTime.Now;
        VarManager.firstBolExtraTime = true;
        VarManager.nrExtraTime = 0;
        // priceExtraTime starts from Item.pretExtraTimp and from then on is saved and loaded on
        // its own, independent of that value.
        VarManager.priceExtraTime = Item.pretExtraTimp;
        VarManager.bolPowerUp = false;
        VarManager.bolTutorialTornada = false;

        // levelDozatorP has no allocation in Load, so it is set here as a single value of 1.
        VarManager.levelDozatorP = 1;

        // One pass over indices 0 to 3 seeds arrays of lengths 4, 3 and 2 together, and the i < 2
        // and i < 3 guards keep the shorter arrays in range. Traced through: levelFarfurii ends
        // [1,0,0,0], levelTigai [1,0], levelFrappe [1,0,0] and levelFriteuzaD [1,1,0,0].
        for (int i =0; i < 4; i++)
        {
            VarManager.levelVitezaClienti[i] = 1;
            VarManager.levelTimpAsteptareClienti[i] = 1;
            VarManager.levelCoinsClienti[i] = 1;
            VarManager.levelElementeClienti[i] = 1;
            VarManager.levelTimpGatit[i] = 1;
            VarManager.levelTimpGatitRed[i] = 1;
            VarManager.levelTimpGatitD[i] = 1;
            VarManager.levelTimpGatitRedD[i] = 1;
            VarManager.levelTimpGatitHD[i] = 1;
            VarManager.levelTimpGatitRedHD[i] = 1;
            // levelCartofiHD starts all zero, unlike levelCartofi, whose index 0 starts at 1.
            VarManager.levelCartofiHD[i] = 0;

            if (i == 0)
            {
                VarManager.levelFarfurii[i] = 1;
                VarManager.levelCartofi[i] = 1;
                VarManager.levelFarfuriiD[i] = 1;
                VarManager.levelFarfuriiS[i] = 1;
            }
            else
            {
                VarManager.levelFarfurii[i] = 0;
                VarManager.levelCartofi[i] = 0;
                VarManager.levelFarfuriiD[i] = 0;
                VarManager.levelFarfuriiS[i] = 0;
            }
            // levelFriteuzaBD is zero at every index, including 0.
            VarManager.levelFriteuzaBD[i] = 0;
           
            if(i< 2)
            {
                // levelTigaiS gets 0 at both indices, so unlike levelTigai its first entry does
                // not start at 1.
                VarManager.levelTigaiS[i] = 0;
                VarManager.levelFriteuzaD[i] = 1;
                VarManager.levelPahareBD[i] = 0;
                VarManager.levelAparatFrappeHD[i] = 0;
                VarManager.levelFriteuzaHD[i] = 0;
                if(i==0)
                {
                    VarManager.levelPahare[i] = 1;
                    VarManager.levelTigai[i] = 1;
                    VarManager.levelPahareS[i] = 1;
                    VarManager.levelTigaiBD[i] = 1;
                    VarManager.levelTigaiHD[i] = 1;
                    VarManager.levelTigaiP[i] = 1;
                    VarManager.levelStandP[i] = 1;
                }
                else
                {
                    VarManager.levelPahare[i] = 0;
                    VarManager.levelTigai[i] = 0;
                    VarManager.levelPahareS[i] = 0;
                    VarManager.levelTigaiBD[i] = 0;
                    VarManager.levelTigaiHD[i] = 0;
                    VarManager.levelTigaiP[i] = 0;
                    VarManager.levelStandP[i] = 0;
                }
            }
            else
            {
                // Only indices 2 and 3 reach this branch.
                VarManager.levelFriteuzaD[i] = 0;
            }
            if (i < 3)
            {
                
                // levelFarfuriiBD and levelFrappeHD are zero at all three indices, while the
                // arrays in the branch below get 1 at index 0.
                VarManager.levelFarfuriiBD[i] = 0;               
                VarManager.levelFrappeHD[i] = 0;

                if (i==0)
                {
                    VarManager.levelFrappe[i] = 1;
                    VarManager.levelCuptor[i] = 1;
                    VarManager.levelFarfuriiB[i] = 1;
                    VarManager.levelFarfuriiHD[i] = 1;
                    VarManager.levelFarfuriiP[i] = 1;
                    VarManager.levelFarfuriiPizzaP[i] = 1;
                    VarManager.levelPahareP[i] = 1;
                    VarManager.levelCuptorP[i] = 1;
                }
                else
                {
                    VarManager.levelFrappe[i] = 0;
                    VarManager.levelCuptor[i] = 0;
                    VarManager.levelFarfuriiB[i] = 0;
                    VarManager.levelFarfuriiHD[i] = 0;
                    VarManager.levelFarfuriiP[i] = 0;
                    VarManager.levelFarfuriiPizzaP[i] = 0;
                    VarManager.levelPahareP[i] = 0;
                    VarManager.levelCuptorP[i] = 0;
                }
            }

           
           
        }
        // The sandwich and BD cooking-time arrays have 6 entries, and the pizza ones only 5. The i
        // < 5 guard stops the pizza writes at index 4, and every entry written ends at 1.
        for (int i = 0; i < 6; i++)
        {
            VarManager.levelTimpGatitS[i] = 1;
            VarManager.levelTimpGatitRedS[i] = 1;
            VarManager.levelTimpGatitBD[i] = 1;
            VarManager.levelTimpGatitRedBD[i] = 1;
            if (i< 5)
            {
                VarManager.levelTimpGatitP[i] = 1;
                VarManager.levelTimpGatitRedP[i] = 1;
            }
        }
        // levelsValue becomes a single 1 followed by 299 zeros.
        for (int i = 0; i < 300; i++)
        {
            if (i == 0)
            {
                VarManager.levelsValue[i] = 1;
            }
            else
            {
                VarManager.levelsValue[i] = 0;
            }
        }
        // valueStation becomes [1,1,1,1,1,1,0,0,0,0]: six ones, then four zeros.
        for(int i =0; i < 10; i++)
        {
            if(i<6)
            {
                VarManager.valueStation[i] = 1;
            }
            else
            {
                VarManager.valueStation[i] = 0;
            }
           
        }
        // Every advice flag starts true, looping over the same nrAdvice count that Load used to
        // size the array.
        for (int i = 0; i < VarManager.nrAdvice; i++)
        {
            VarManager.valueAdvice[i] = true;
        }
    }
}
