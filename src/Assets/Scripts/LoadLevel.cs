/*
 * Drives the lobby flow from a tap on a level marker to loading that dish's play scene.
 * OnMouseDown filters the tap through tutorial and popup state, sets VarManager.level and calls
 * LoadPopPlay. LoadPopPlay works out the current station and shows the matching popup. PlayGame
 * starts the loading overlay, picks the client difficulty tier, applies tutorial equipment levels
 * and loads the station's scene. ClosePop instead clears the popup flag and resets the level index
 * from levelsValue. All shared state lives in static fields of VarManager, LobbyManager and Item.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour {

    int level;
    public Canvas popPlayCanvas;

    private static Canvas pop;
    private static Vector3 vectPoz;

    void Start()
    {
        pop = popPlayCanvas;
    }


    void OnMouseDown()
    {
        // Taps are ignored while VarManager.animAvionBol is set.
        if (!VarManager.animAvionBol)
        {
            // This is the marker's local index within LobbyManager.levelsIn, and combined with
            // hartaCurenta it becomes a global index into levelsValue.
            level = Array.IndexOf(LobbyManager.levelsIn, gameObject);
            // && binds tighter than ||, so the test reads (not over UI and level unlocked) or
            // tutorial active. During the tutorial a tap passes here even over UI or on a locked
            // level. Example: with 20 entries in levelsAll, hartaCurenta 1 and local index 3,
            // levelsValue[23] is checked.
            if (!EventSystem.current.IsPointerOverGameObject() && VarManager.levelsValue[level + LobbyManager.levelsAll.Length * VarManager.hartaCurenta] > 0 || VarManager.bolTutorial)
            {
                if (gameObject.GetComponent<SpriteRenderer>().enabled && !VarManager.bolTutorialPop)
                {
                    if (!VarManager.bolTutorial || VarManager.pasTutorial > 1)
                    {
                        if (LobbyManager.clickLevel)
                        {
                            // Tutorial step 2 on the first level advances to step 3 and saves. The
                            // same tap then passes the step-3 check below and opens the popup.
                            if (VarManager.pasTutorial == 2 && level == 0)
                            {
                                VarManager.pasTutorial++;
                                Destroy(VarManager.arrowObjInst.gameObject);
                                VarManager.bolTutorialPop = false;
                                LobbyManager.bolShowArrow = true;
                                LobbyTutorialManager.bolAnimArrow = false;
                                LobbyTutorialManager.bolFinalPas4 = true;
                                SaveLoadManager.Save();
                            }

                            if (!VarManager.bolPop && !VarManager.bolPopOther && !VarManager.bolFinal)
                            {
                                level = Array.IndexOf(LobbyManager.levelsIn, gameObject);
                                // During the tutorial only the expected level opens: level 0 at
                                // step 3, level 1 at step 10 and level 2 at step 16.
                                if (!VarManager.bolTutorial || (VarManager.pasTutorial == 3 && level == 0 || (VarManager.pasTutorial == 10 && level == 1) || (VarManager.pasTutorial == 16 && level == 2)))
                                {
                                    // Steps 10 and 16 remove the guiding arrow and advance here,
                                    // while step 3 is advanced in PlayGame.
                                    if (VarManager.pasTutorial == 10 || VarManager.pasTutorial == 16)
                                    {
                                        Destroy(VarManager.arrowObjInst.gameObject);
                                        VarManager.bolTutorialPop = false;
                                        LobbyManager.bolShowArrow = true;
                                        VarManager.pasTutorial++;
                                    }
                                    // This is the one-based global level, so the example above
                                    // (local 3, map 1, 20 per map) gives 24.
                                    VarManager.level = level + 1 + LobbyManager.levelsAll.Length * VarManager.hartaCurenta;
                                    LoadPopPlay();
                                
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public static void LoadPopPlay()
        {
            // Entries of numberLevelsNext are treated as the start levels of the stations, and the
            // station is the i with next[i] <= level < next[i+1]. With starts 1, 31 and 61, level
            // 40 gives station 1. A level outside every range leaves statieCurenta unchanged.
            for (int i = 0; i < Item.numberLevelsNext.Count - 1; i++)
            {
                if (VarManager.level >= Item.numberLevelsNext[i] && VarManager.level < Item.numberLevelsNext[i + 1])
                {
                    VarManager.statieCurenta = i;
                }
            }

            // levelsValue is zero-based, hence level - 1. A value of 0 or less shows no popup and
            // leaves the buttons enabled.
            if (VarManager.levelsValue[VarManager.level - 1] > 0)
            {
                // Stations 0–5 have scenes in PlayGame, and higher stations get popUp entry 29
                // instead.
                if (VarManager.statieCurenta < 6)
                {
                    // With lives left, balancing is set up, bolPop is set so further level taps
                    // are blocked, and popUp entry 11 is spawned. With no lives, two analytics
                    // events are sent and popUp entry 3 opens with popAles set to 5.
                    if (VarManager.hearts > 0)
                    {
                        BalanceGameBehaviour.Start();
                        VarManager.bolPop = true;
                        vectPoz = new Vector3(0, 0, 0);
                        Instantiate(LobbyManager.popUp[11], vectPoz, LobbyManager.popUp[11].rotation);
                           
                    }
                    else
                    {
                        Analytics.CustomEvent("no_more_lives");
                        Analytics.CustomEvent("no_lives");
                        vectPoz = new Vector3(0, 0, 0);
                        PopPlayManager.popAles = 5;
                        Instantiate(LobbyManager.popUp[3], vectPoz, LobbyManager.popUp[3].rotation);
                    }
                }
                else
                {
                    vectPoz = new Vector3(0, 0, 0);
                    Instantiate(LobbyManager.popUp[29], vectPoz, LobbyManager.popUp[29].rotation);
                }
                // This runs for all three popup branches, including the no-lives case.
                EnableDisableManager.disableButtons2();
            }
        }

        public static void PlayGame()
        {
            VarManager.playButton.GetComponent<Image>().enabled = false;
            VarManager.dailyButton.GetComponent<Image>().enabled = false;
            VarManager.mapsButton.GetComponent<Image>().enabled = false;
            VarManager.noAdsButton.GetComponent<Image>().enabled = false;
        
        VarManager.bolPop = false;
            // Setting bolLoad with procentLoad reset to zero starts the counter in
            // LoadProcentManager, which clears bolLoad and hides popLoad when it reaches 100.
            VarManager.procentLoad = 0f;
            VarManager.popLoad.enabled = true;
            VarManager.bolLoad = true;
            VarManager.bolFinalEx = false;
            VarManager.bolFinalFail = false;

            // Every dish's play variables are flagged for reinitialisation, whichever scene is
            // loaded.
            BurgerPlayVar.intializareElem = true;
            DonutsPlayVar.intializareElem = true;
            SandwichPlayVar.intializareElem = true;
            BurgerDonutsPlayVar.intializareElem = true;
            HotDogPlayVar.intializareElem = true;
            PizzaPlayVar.intializareElem = true;
            LobbyManager.bolPlayBtn = false;
            VarManager.adviceObj.GetComponent<Image>().enabled = false;
            for (int i = 0; i < VarManager.adviceObj.childCount; i++)
            {
                VarManager.adviceObj.GetChild(i).GetComponent<Image>().enabled = false;
            }


            // The client tier comes from two thresholds per station, offset by the station's start
            // level minus one. Example: station 0 starting at 1 with thresholds 5 and 12 gives
            // tier 1 for level 3, tier 2 for level 7 and tier 3 for level 15.
            if (VarManager.level >= Item.numberElementsLevels[2 * VarManager.statieCurenta ] + Item.numberLevelsNext[VarManager.statieCurenta ] - 1 && VarManager.level < Item.numberElementsLevels[1 + 2 *VarManager.statieCurenta] + Item.numberLevelsNext[VarManager.statieCurenta] - 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    VarManager.levelElementeClienti[i] = 2;
                }
            }
            else if (VarManager.level >= Item.numberElementsLevels[1 + 2*VarManager.statieCurenta] + Item.numberLevelsNext[VarManager.statieCurenta]-1)
            {
                for (int i = 0; i < 4; i++)
                {
                    VarManager.levelElementeClienti[i] = 3;
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    VarManager.levelElementeClienti[i] = 1;
                }
            }


            // Only stations 0–5 have a case, and any other value loads no scene.
            switch (VarManager.statieCurenta)
            {
                case 0:
                    if (VarManager.bolTutorial)
                    {
                        // Step 3 becomes step 4 and is saved before the step-4 check, so the first
                        // tutorial play applies the fixed setup below in the same call.
                        if (VarManager.pasTutorial == 3)
                        {
                            VarManager.pasTutorial++;
                            SaveLoadManager.Save();
                        }
                        if (VarManager.pasTutorial == 4)
                        {
                            // These tutorial values replace the tier chosen above with fixed
                            // settings.
                            VarManager.waitWaiterLevel = 40;

                            for (int i = 0; i < 4; i++)
                            {
                                VarManager.levelElementeClienti[i] = 3;
                                VarManager.levelFarfurii[i] = 1;
                                VarManager.levelCartofi[i] = 1;
                                if (i < 2)
                                {
                                    VarManager.levelPahare[i] = 1;
                                    VarManager.levelTigai[i] = 1;
                                }
                            }
                        }
                        SaveLoadManager.Save();
                    }
                    SceneManager.LoadScene("SceneBurger");
                    break;
                case 1:
                    // Each dish's tutorial flag forces a fixed starting equipment set before its
                    // scene loads, and the loops cover only the slots that dish uses.
                    if (VarManager.bolTutorialDonuts)
                    {
                        VarManager.waitWaiterLevel = 40;

                        for (int i = 0; i < 4; i++)
                        {
                            VarManager.levelElementeClienti[i] = 2;
                            VarManager.levelFarfuriiD[i] = 1;
                            VarManager.levelFriteuzaD[i] = 1;
                            if (i < 3)
                            {
                                VarManager.levelFrappe[i] = 1;
                            }
                        }
                    }

                    SceneManager.LoadScene("SceneDonuts");
                    break;
                case 2:
                    if (VarManager.bolTutorialSandwich)
                    {
                        VarManager.levelToaster = 1;

                        for (int i = 0; i < 4; i++)
                        {
                            VarManager.levelFarfuriiS[i] = 1;
                            if (i < 3)
                            {
                                VarManager.levelCuptor[i] = 1;
                            }
                            if (i < 2)
                            {
                                VarManager.levelPahareS[i] = 1;
                                VarManager.levelTigaiS[i] = 1;
                            }
                        }
                    }
                    SceneManager.LoadScene("SceneSandwich");
                    break;
                case 3:
                    if (VarManager.bolTutorialBD)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            VarManager.levelFarfuriiBD[i] = 1;
                            VarManager.levelFarfuriiB[i] = 1;
                            if (i < 2)
                            {
                                VarManager.levelPahareBD[i] = 1;
                                VarManager.levelTigaiBD[i] = 1;
                            }
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            VarManager.levelFriteuzaBD[i] = 1;
                        }
                    }
                    SceneManager.LoadScene("SceneBurgerDonuts");
                    break;
                case 4:
                    if (VarManager.bolTutorialHD)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            VarManager.levelFarfuriiHD[i] = 1;
                            VarManager.levelFrappeHD[i] = 1;
                            if (i < 2)
                            {
                                VarManager.levelTigaiHD[i] = 1;
                                VarManager.levelAparatFrappeHD[i] = 1;
                                VarManager.levelFriteuzaHD[i] = 1;
                            }
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            VarManager.levelCartofiHD[i] = 1;
                        }
                    }
                    SceneManager.LoadScene("SceneHotDog");
                    break;
                case 5:
                    if (VarManager.bolTutorialPizza)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            VarManager.levelFarfuriiPizzaP[i] = 1;
                            VarManager.levelFarfuriiP[i] = 1;
                            VarManager.levelPahareP[i] = 1;
                            VarManager.levelCuptorP[i] = 1;
                            if (i < 2)
                            {
                                VarManager.levelTigaiP[i] = 1;
                                VarManager.levelStandP[i] = 1;
                            }
                        }
                        VarManager.levelDozatorP = 1;
                    }
                    SceneManager.LoadScene("ScenePizza");
                    break;
            }
    }

    public static void ClosePop()
    {
        VarManager.bolPop = false;
        // Only the first levelsAll.Length entries, the first map, are scanned, and the last entry
        // equal to 2 wins. With 20 levels, a 2 at index 7 sets level 8, and a 2 at the final index
        // 19 sets level 19 so the value stays in range.
        for (int i = 0; i < LobbyManager.levelsAll.Length; i++)
        {
            if (VarManager.levelsValue[i] == 2)
            {
                    if (i < LobbyManager.levelsAll.Length - 1)
                    {
                        VarManager.level = i + 1;
                    }
                    else
                    {
                        VarManager.level = i;
                    }
            }
        }

        EnableDisableManager.enableLoad();
    }
}
