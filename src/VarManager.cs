using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

using Firebase.Analytics;

//Firebase
using Firebase;

[System.Serializable]

public class VarManager : MonoBehaviour
{

    public static string myVarTest = "testVar";
    public static Text scorText;
    public static float scor = 0;

    public static int hartaCurenta;
    public static Transform baraCook;

    public static int[] levelVitezaClienti;
    public static int[] levelTimpAsteptareClienti;
    public static int[] levelCoinsClienti;
    public static int[] levelElementeClienti;

    public static int[] levelTimpGatit;
    public static int[] levelTimpGatitRed;
    public static int[] levelFarfurii;
    public static int[] levelTigai;
    public static int[] levelPahare;
    public static int[] levelCartofi;

    public static int[] levelTimpGatitD;
    public static int[] levelTimpGatitRedD;
    public static int[] levelFarfuriiD;
    public static int[] levelFriteuzaD;
    public static int[] levelFrappe;
    public static int levelAparatFrappe;
    public static bool bolTutorialDonuts = false;

    public static int[] levelTimpGatitS;
    public static int[] levelTimpGatitRedS;
    public static int[] levelFarfuriiS;
    public static int[] levelTigaiS;
    public static int[] levelPahareS;
    public static int[] levelCuptor;
    public static int levelToaster;
    public static bool bolTutorialSandwich = false;

    public static int intCuptor = 0;

    public static int[] levelTimpGatitBD;
    public static int[] levelTimpGatitRedBD;
    public static int[] levelFarfuriiB;
    public static int[] levelFarfuriiBD;
    public static int[] levelTigaiBD;
    public static int[] levelPahareBD;
    public static int[] levelFriteuzaBD;
    public static bool bolTutorialBD = false;
    public static int intFriteuza = 0;
    public static int intFarfurieD = 0;

    public static int[] levelTimpGatitHD;
    public static int[] levelTimpGatitRedHD;
    public static int[] levelTigaiHD;
    public static int[] levelAparatFrappeHD;
    public static int[] levelFriteuzaHD;
    public static int[] levelFarfuriiHD;
    public static int[] levelFrappeHD;
    public static int[] levelCartofiHD;
    public static bool bolTutorialHD = false;

    public static int[] levelTimpGatitP;
    public static int[] levelTimpGatitRedP;
    public static int[] levelFarfuriiP;
    public static int[] levelFarfuriiPizzaP;
    public static int[] levelTigaiP;
    public static int[] levelPahareP;
    public static int[] levelCuptorP;
    public static int[] levelStandP;
    public static int levelDozatorP;
    public static bool bolTutorialPizza = false;
    public static int intFarfuriePizza = 0;


    public static int[] levelsValue;  //0 timp gatit, 1 irosesc, 2 nr farfurii, 3 nr tigai, 4 nr pahare, 5- cartofi vitrina, 6-cuptor, 7-toaster, 8-friteuza donut,9-farfurie donut, 10-donuts timp gatit, 11-donuts timpijirosit, 12-friteuza banane, 13-farfurie banane, 14-tigai banane, 15-queses, 16- queses pana se strica, 17- frittaty tigai, 18- frittay reduce, 19- frittay farfurie, 20-frittay dozator, 21-timp gatit hd, 22-tiagi hd, 23-aparat frappe hd, 24-friteuza hd, 25-timp iresit hd, 26-farfurii hd, 27- frappe nr, 28-cartofi hd, 29- tigai p, 30-pahar p, 31-timp p, 32- timp p iresit, 33- nr farfurii p, 34- farfurii pizza p, 35- cuptor stand p, 36-cuptor p, 37- dozator p

    public static float timpGatit = 10f;
    public static float timpAparitie = 20f;
    public static float timpAsteptare = 15f;


    public static float[] timpAsteptareClienti;
    public static int[] valueStation;
    public static int intTigaie = 0;
    public static int intCartofi;
    public static int intFarfurie;
    public static int intPahar;

    public static int slotClient;
    public static float lengthSound;
    //level 
    public static int level = 1;
    public static float goalLevel = 50;
    public static float earnLevel;
    public static float waitersLevel = 10;
    public static float timeLevel = 75;
    public static float timeBetweenWaitersLevel = 6;
    public static float earnWaiterLevel = 10;
    public static float waitWaiterLevel = 15;
    public static float extraTipsLevel = 0;
    //pune bolean sa execute o singura data
    public static bool bolLevel = false;
    //final level
    public static bool bolFinal = false;
    public static bool bolFinalEx = false;
    public static bool bolFinalFail = false;
    public static bool bolLoad = false;
    public static bool bolSound = true;

    public static int stars;
    //vieti
    public static int hearts;
    public static Canvas popLoad;
    public static Canvas popNori;
    public static Canvas popPrivacy;
    public static Canvas popSaveLoad;
    public static Text txtLoad;

    public static Transform popAnimAvion;
    public static bool bolPop = false;
    public static bool bolPopOther = false;
    public static bool bolPopPower = false;
    public static bool heartsUnlimited = false;  //vieti nelimitate
    public static bool heartsTime = false;  //timpul pentru vieti
    public static bool bolAnimObj = false;  //anim shake la obs

    public static bool bolAnimScaleDouble = false;

    public static Button shopButton;
    public static Button teamButton;
    public static Button coinsButton;
    public static Button heartsButton;
    public static Button starsButton;
    public static Button playButton;
    public static Transform dailyButton;
    public static Transform mapsButton;
    public static Transform noAdsButton;
    public static Transform giftTeamButton;
    public static Button fbButton;
    public static float procentLoad;
    public static string packCoins;


    // date privind timpul pentru refill viata 

    public static DateTime dateTimeStart;

    public static DateTime dateTimeExtra;
    public static bool firstBolExtraTime = false;
    public static int nrExtraTime;  //intervalul de minute la care se aplica reducere
    public static int priceExtraTime;  //pretul timp extra la finish level


    public static Vector3 positionCamera;

    public static int clientPlecat;  //nr client plecat pt a sti sa creasca patramelul urmator
    public static int indexClient;
    public static bool[] bolAnimUpgrade;

    public static bool bolAnimObjPop = false;
    public static bool bolAnimObjPopOther = false;
    public static bool bolAnimScale = false;
    public static bool bolTutorial = false;  // porneste tutorial

    public static int pasTutorial = 1;  //pasul din tutorial

    public static bool pierdeViata = false;  //cand returneaza gresit pierde viata
    public static Transform popTexteObj;
    public static Transform arrowObjInst;

    public static int slotRetete = 0;  //0- burgerini, 1- donuts, 2- sandwich, 3- banane, 4-hotdog,5-prajituri
    public static Transform checkObj;
    public static bool bolFinalText = false;

    public static int statieCurenta = 0; // 0- gatire, 1-donuts,2-sandwich

    public static int locFrappe = 0;  //0- burger, 1- dondut, 2-banane, 3-hotodg
    public static int tipWaiter = 0;  //0-bani 2xbani 3xbani fara bani 20% carduri 40% carduri 100% carduri 2xcarduri incantare inghet inghetare in curs extra timp la timp verificat timp ver corect;
    public static float scaleCerc;
    public static int tipCombo = 0; //0-combo bani pat1, 1-combo carduri_fara bani pat2
    public static int[] nrAdviceStatie;
    public static int adviceCurr;
    public static bool[] valueAdvice;
    public static bool bolScaleCerc = false;  //anim cand nu gasesti ing
    public static bool adviceBol = false;  //anim cand nu gasesti ing
    public static int nrAdvice = 41;

    public static int[] valueIngredientB;
    public static int[] valueIngredientD;
    public static int[] valueIngredientS;
    public static int[] valueIngredientBD;
    public static int[] valueIngredientHD;
    public static int[] valueIngredientP;

    public static Transform adviceObj;
    public static bool bolTutorialAdvice = false;

    public static bool bolTutorialPop = false;

    public static DateTime dateVideo;

    public static bool doubleVideo = true;
    public static bool bolShowVideo = false;

    public static bool firstBol = true;  //in play button prefab

    public static bool inAppBol = false;
    public static int inAppNumber;
    public static bool animPower = false;
    public static bool connectFB = false;
    public static bool firstConnectBol = true;
    public static bool changeFbStatus = false;

    public static int nrIntrariJoc = 0;
    public static int nrIntrariJocAll = 0;

    public static bool bolDailyBonus = false;
    public static int nrBonus = 0;
    public static DateTime dateBonus;

    public static Transform popDaily;

    public static bool bolRate = false;

    public static Text txtTimp;
    public static Text txtClienti1;
    public static Text txtCoins1;
    public static Text txtCoins2;

    public static Transform bgCoins;
    public static Transform bgCustomers;
    public static Transform bgTime;
    public static Transform timeObj;


    public static Canvas canvasUIStation;

    public static int power;
    public static float powerProccent;

    public static bool giftBol = false;
    public static bool testBol = false;

    //anim tornade
    public static bool animAvionBol = false;
    public static bool animAvionPistaBol = false;

    public static int unlimitedHour;


    public static bool bolLoadServer = false;

    public static int[] tipAnimIdle;   //pt roata

    public static bool bolTutorialTornada = false;

    public static bool bolPowerUp = false;  //sa nu dea 2 putere d eunde in cand

    public static GameObject goDataSave;
    public static string userName;
    public static DataSave dataSever;
    public static int butFb = 0;  //conect fb in lobby

    public static bool bolPopPrivacy = false;
    public static bool firstOpenGame = true;

    public static bool firstShowAds = true;


    public static bool giftTeamVideo = false;   //tre la primit bonus

    public static Transform txtWaitTornada;
    public static int[] valueMaps;
    public static bool bolLoadMain = true;
    public static string sceneIntName;

    public static DateTime dataStartCadouTornada = DateTime.Now;
    public static bool cadouTornadaTimp = false;  //daca nu iei mai mult de un cadou in 24 ore
    public static bool adsActive;  //sa nu mai dea ads pana completeaza in fb google register

    public static double minSpentGame;
    public static double hourSpentGame;
    public static string emailMe;
    public static bool gdprAccept = false;

    public static DateTime startTimeGame;

    public static DateTime dateStartInterstital;
    public static DateTime dateStartPromoInapp;
    public static DateTime dataStartGift;

    public static bool bolGiftTeam = false;
    public static bool firstStartGift = false;  //prima data ca deschide jocul pt cadou
    public static int nrUpgrade;  //cand creste numarul de ingrediente apare descriere power ul

    public static string[] packInApp;
    public static string[] pricePackInApp;
    public static int nrAfisarePack; //de cate ori se afiseaza packul promo dupa ce se da ads
    public static string clasaVideo = null;

    public static bool bolPopVideo = false;  //sa nu mai dea play pana nu revine din video
    public static int intrariRate = 0;  //de cate ori joci rate

    public static int nrVideoday = 0;
    public static Canvas popGdpr;
    public static DateTime dataStartVideo;  //pentru nr de videouri maxim pe zi
}


public class VerifyVideoDay : MonoBehaviour
{
    public static bool videoBol = false;

    static DateTime dateTimeSpent;

    public static bool VerificaVideo() {
        if (VarManager.nrVideoday > 0)  //daca ai facut videouri trebuie sa verifice daca a trecut ziua
        {
            VerificaZiua();
        }
        if ( VarManager.nrVideoday < Item.nrVideo)
        {
            if (VarManager.nrVideoday == 0 || VarManager.nrVideoday == Item.nrVideo-1)  //start cu ziua!
            {
                VarManager.dataStartVideo = DateTime.Now;
            }
            videoBol = true;
            VarManager.nrVideoday++;
            SaveLoadManager.Save();
        }
        else if (VarManager.nrVideoday >= Item.nrVideo)
        {
            videoBol = false;
            Vector3 va = new Vector3(0, 0, 0);
            MonoBehaviour.Instantiate(LobbyManager.popUp[30], va, LobbyManager.popUp[30].rotation);
        }
        return videoBol;
    }

    static void VerificaZiua()
    {
        dateTimeSpent = DateTime.Now;
        double days = (dateTimeSpent - VarManager.dataStartVideo).Days;
        if (days > 0)
        {
            VarManager.nrVideoday = 0;
            VarManager.dataStartVideo = DateTime.Now;
            SaveLoadManager.Save();
        }
    }
}
