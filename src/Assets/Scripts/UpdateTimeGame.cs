/*
 * Drives three wall-clock timers every frame from shared static state in VarManager: a countdown
 * to a team gift, a played-minutes counter kept locally, and the heart refill timer. Update does
 * nothing in the Main scene while MainManager.bolLoad is true, and runs in every other scene. Each
 * timer compares DateTime.Now against a start time stored in VarManager, writes its countdown text
 * into buttons held there, and calls SaveLoadManager.Save after changing state. Hearts refill one
 * per minHearts minutes up to five, and unlimited hearts end once VarManager.unlimitedHour minutes
 * have passed since dateTimeStart.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

using Firebase;
using Firebase.Analytics;

using Assets.SimpleAndroidNotifications;

public class UpdateTimeGame : MonoBehaviour {

	System.DateTime dateTime2;
	System.DateTime dateTimeSpent;

    AbstractGoTween _tweenAnim;

    /// <summary>
    /// Minutes needed to earn one heart; used both for the countdown text and for how many hearts a
    /// long absence earns.
    /// </summary>
    static int minHearts = 30;

    int minuteRamase;
    int oreRamase;
    int secRamase;
    static bool bolPrimeste = true;

	// Use this for initialization
	void Start () {

	}

	void OnApplicationQuit()
	{
        FirebaseAnalytics.LogEvent("quit_app");
	}
	
    // Update is called once per frame
    void Update()
    {

        if ((VarManager.sceneIntName == "Main" && !MainManager.bolLoad) || VarManager.sceneIntName != "Main")
        {
            // One timestamp per frame, shared by the gift countdown and the played-time counter.
            dateTimeSpent = System.DateTime.Now;
            if (VarManager.bolGiftTeam && !VarManager.giftTeamVideo)   //primire cadou, scenele diferite de meniu
            {
                double hourGift = (dateTimeSpent - VarManager.dataStartGift).TotalHours;
                double minGift = (dateTimeSpent - VarManager.dataStartGift).TotalMinutes;
                // Seconds is the 0-59 seconds component, not total seconds, so it pairs with the
                // whole elapsed minutes for the countdown.
                double secGift = (dateTimeSpent - VarManager.dataStartGift).Seconds;
                if (minGift >= Item.minGiftTeam)
                {
                    VarManager.giftTeamVideo = true;
                }
                else
                {
                    // Example: minGiftTeam 120 and 30.5 minutes elapsed gives minRemain 90,
                    // oreRamase 1, minuteRamase 90-60-1 = 29 and secRamase 59-30 = 29, shown as
                    // "1h 29m 29s".
                    int minRemain = Item.minGiftTeam - (int)minGift;
                    minuteRamase = 0;
                    oreRamase = minRemain / 60;
                    secRamase = 59 - (int)secGift;
                    // With minRemain 60, oreRamase is 1 and the minutes part would be -1, so it
                    // borrows an hour instead, showing 0h 59m.
                    if (minRemain == oreRamase * 60)  //daca secundele sunt 0, ia din min
                    {
                        oreRamase--;
                        minuteRamase = 59;
                    }
                    else
                    {
                        minuteRamase = minRemain - (oreRamase * 60) - 1;
                    }
                }


                if (VarManager.giftTeamVideo)
                {
                    VarManager.giftTeamButton.GetChild(3).GetComponent<Text>().text = "collect gift";
                    // The gift button's first child image is enabled only in the Lobby and only
                    // while the button itself is visible.
                    if (SceneManager.GetActiveScene().name == "Lobby" && VarManager.giftTeamButton.GetComponent<Image>().enabled)
                    {
                        VarManager.giftTeamButton.GetChild(0).GetComponent<Image>().enabled = true;
                    }
                }
                else
                {
                    VarManager.giftTeamButton.GetChild(3).GetComponent<Text>().text = "" + oreRamase + "h " + minuteRamase + "m " + secRamase + "s";
                }

            } //primire cadou

            // logare timpul petrecut in joc pastrat local
            double minute = (dateTimeSpent - VarManager.startTimeGame).TotalMinutes;
            // Resetting startTimeGame to now drops any extra time, so a gap of several minutes
            // between frames adds only one minute.
            if (minute >= 1)
            {
                VarManager.startTimeGame = System.DateTime.Now;
                VarManager.minSpentGame++;
                Debug.Log("Timp petrecut in joc:  " + VarManager.minSpentGame);
                SaveLoadManager.Save();
            }

            // verific vietile
            if (VarManager.hearts >= 5 && !VarManager.heartsUnlimited)  //daca sunt 5 vieti si nu sunt nelimitate opreste timer vieti
            {
                VarManager.heartsTime = false;
            }



            if (VarManager.heartsTime)
            {
                dateTime2 = System.DateTime.Now;
                // vieti nelimitate
                if (VarManager.heartsUnlimited)
                {
                    VarManager.heartsButton.transform.GetChild(1).GetComponent<Text>().enabled = false;

                    VarManager.heartsButton.GetComponentInChildren<Text>().fontSize = 50;
                    VarManager.heartsButton.GetComponentInChildren<Text>().text = "∞";

                    double hour = (dateTime2 - VarManager.dateTimeStart).TotalHours;  //din minute in ore
                    double minute2 = (dateTime2 - VarManager.dateTimeStart).TotalMinutes;

                    // unlimitedHour is compared with elapsed minutes, not hours.
                    if (minute2 > VarManager.unlimitedHour)
                    {
                        VarManager.heartsUnlimited = false;
                    }

                    // Save runs on every frame while unlimited hearts are active.
                    SaveLoadManager.Save();
                }
                else  // vieti limitate
                {
                    VarManager.heartsButton.GetComponentInChildren<Text>().fontSize = 35;

                    double minute2 = (dateTime2 - VarManager.dateTimeStart).TotalMinutes;
                    double sec2 = (dateTime2 - VarManager.dateTimeStart).Seconds;  //secunde ramase
                    // Example: 12.25 minutes elapsed gives sec2 15, remainMin 30-1-12 = 17 and
                    // remainSec 44, shown as "17m 44s".
                    int remainMin = minHearts - 1 - (int)minute2; //minute ramase
                    int remainSec = 59 - (int)sec2; //secunde ramase


                    VarManager.heartsButton.transform.GetChild(1).GetComponent<Text>().text = "" + remainMin + "m " + remainSec + "s";
                    // Uses strict greater-than, so no heart is added at exactly 30.0 minutes.
                    // Example: 65 minutes gives q = 2; if hearts stay below five, dateTimeStart
                    // moves ahead 60 minutes, keeping 5 minutes of progress toward the next heart.
                    if (minute2 > minHearts)
                    {
                        int q = (int)minute2 / minHearts;
                        VarManager.hearts += q;

                        if (VarManager.hearts > 5)
                        {
                            VarManager.hearts = 5;
                        }
                        if (VarManager.hearts < 5)
                        {
                            VarManager.dateTimeStart = VarManager.dateTimeStart.AddMinutes(q * minHearts);
                        }
                        else                             //opreste notificarea cand am 5 vieti
                        {
                            // On reaching the cap, the lives notification is cancelled and the
                            // timer stops, which hides the countdown label below in this same
                            // frame.
                            NotificationGame.CancelNotificationLives();
                            VarManager.heartsTime = false;
                        }
                    }
                    if (!VarManager.heartsTime)  //  opreste animatia si viteza de primit
                    {
                        bolPrimeste = false;
                        VarManager.heartsButton.transform.GetChild(1).GetComponent<Text>().enabled = false;
                    }


                    VarManager.heartsButton.GetComponentInChildren<Text>().text = "" + VarManager.hearts + "/5";
                    SaveLoadManager.Save();
                }
            }
            else
            {
                VarManager.heartsButton.transform.GetChild(1).GetComponent<Text>().enabled = false;
            }

        }
	}

    /// <summary>
    /// Puts the button's third child at MainManager.vectPozFinHeart, then, if the heart button is
    /// visible, shows it and tweens it over five seconds to scale 1 at vectPozInHeart.
    /// </summary>
    void AnimPrimeste()
    {
        VarManager.heartsButton.transform.GetChild(2).transform.localPosition = MainManager.vectPozFinHeart;

        if (VarManager.heartsButton.GetComponent<Image>().enabled)
        {
            VarManager.heartsButton.transform.GetChild(2).GetComponent<Image>().enabled = true;
            
            _tweenAnim = Go.to(VarManager.heartsButton.transform.GetChild(2).transform, 5.0f, new GoTweenConfig().scale(1f).position(MainManager.vectPozInHeart));  ///maresc
            
        }
    }
}
