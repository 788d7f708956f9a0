/*
 * Shows a promotional in-app pack pop-up listing coins, stars and unlimited-hearts time, buys the
 * pack through Purchaser and grants the reward. Start fills the static references and the pack
 * tables, so the static openPopInter and SeteazaButoane need an instance to have started first.
 * openPopInter refreshes the counters, fills the pack texts, shows the canvas and disables other
 * buttons. A buy sets bolCumpara, Update waits for Purchaser to finish, then FinalBuyPack grants,
 * saves and closes.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class PopInter : MonoBehaviour {
	public Transform packBtn;
	public Transform[] butoaneUI;
	private static Transform pop;
	private static Canvas popCanvas;
	private static Transform pack;

	// pentru butoane si texte randomizabil
	private static int[] coinsPack;
	private static int[] starsPack;
	private static int[] hourPack;
	private static int ales;
	private bool bolCumpara = false; // se foloseste pentru a bloca optiunile de cumparare ce mai pot fi utilizate
	public static Transform[] butoaneAll;

	// Use this for initialization
	void Start () {
		pop = this.transform;
		popCanvas = this.transform.parent.GetComponent<Canvas> ();
		pack = packBtn;
		coinsPack = new int[3] {
			3500,
			9000,
			19000
		};
		starsPack = new int[3] {
			3,
			10,
			21
		};
		// Index 0 is in minutes and indexes 1 and 2 are in hours, matching the MIN and HOUR labels
		// and the conversion in FinalBuyPack.
		hourPack = new int[3] {
			30,
			1,
			12
		};
		butoaneAll = butoaneUI;
		// Keeps the pop-up canvas across scene loads, so the static references stay usable.
		DontDestroyOnLoad (popCanvas);
	}

	/// <summary>
	/// Slots 0, 1 and 2 of butoaneAll show coins, stars and hearts; hearts read as the infinity
	/// sign while unlimited, otherwise as a count out of five.
	/// </summary>
	public static void SeteazaButoane(){
		if (VarManager.heartsUnlimited) {
			butoaneAll [2].GetComponentInChildren<Text> ().text = "∞";
		} else {
			butoaneAll [2].GetComponentInChildren<Text> ().text = string.Empty + VarManager.hearts +"/5";
		}
		butoaneAll [0].GetComponentInChildren<Text> ().text = string.Empty +VarManager.scor;
		butoaneAll [1].GetComponentInChildren<Text> ().text = string.Empty +VarManager.stars;

		VarManager.coinsButton.GetComponentInChildren<Text> ().text = string.Empty +VarManager.scor;
		if (VarManager.heartsUnlimited) {
			VarManager.heartsButton.GetComponentInChildren<Text> ().text = "∞";
		} else {
			VarManager.heartsButton.GetComponentInChildren<Text> ().text = string.Empty +VarManager.hearts +"/5";
		}
		VarManager.starsButton.GetComponentInChildren<Text> ().text = string.Empty +VarManager.stars;
	}

    // Update is called once per frame
    void Update()
    {
        // Purchaser finishes asynchronously; this acts only while this pop-up has a purchase
        // pending, and clears bolCumpara first so each result is handled once.
        if (bolCumpara && Purchaser.finalCumpara)
        {
            bolCumpara = false;
            if (Purchaser.succesBol)
            {
                FinalBuyPack();
            }
            else {
                Debug.Log("Nu poate sa cumpere!!!");
            }
        }
    }


    public static void openPopInter(){
		SeteazaButoane ();

        if (!VarManager.inAppBol)
        {
            ales = 0;
        } else {
            if (VarManager.nrAfisarePack < Item.nrOriPack)
            {
                ales = 2;
            }
            else if (VarManager.nrAfisarePack < Item.nrOriPack * 2)
            {
                ales = 1;
            }
            else
            {
                ales = 0;
            }

            // The display counter climbs to three times nrOriPack, then resets to 0 on the next
            // opening, and is saved each time.
            if (VarManager.nrAfisarePack < Item.nrOriPack * 3)
            {
                VarManager.nrAfisarePack++;
            }
            else
            {
                VarManager.nrAfisarePack = 0;
            }

            SaveLoadManager.Save();
        }
        // The pack shown comes from VarManager.inAppNumber, which must be 0, 1 or 2 to index the
        // three-entry tables.
        ales = VarManager.inAppNumber;
        pack.GetChild(0).GetComponent<Text>().text = "x " + coinsPack[ales];
        pack.GetChild(1).GetComponent<Text>().text = "x " + starsPack[ales];
		if (ales == 0) {
			pack.GetChild (2).GetComponent<Text> ().text = string.Empty + hourPack [ales] + " MIN UNLIMITED";
		} else if (ales == 1) {
			pack.GetChild (2).GetComponent<Text> ().text = string.Empty + hourPack [ales] + " HOUR UNLIMITED";
		} else {
			pack.GetChild (2).GetComponent<Text> ().text = string.Empty + hourPack [ales] + " HOURS UNLIMITED";
		}

        // These packs' prices and product IDs sit at offset 10 in VarManager's arrays, so pack 2
        // uses entry 12.
        pack.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty + VarManager.pricePackInApp[10 + ales];
        
        popCanvas.enabled = true;
		VarManager.bolPopOther = true;
		disableButtons ();
    }

	public void triggerMenuBehaviorOther(int i){
        if (i == 0)
        {
            ClosePop();
        }
        else {
            CumparaPachetPromo();
        }
    }

    private void CumparaPachetPromo()
    {
        // Taps are ignored while a purchase is pending, so only one BuyProductID call is
        // outstanding.
        if (!bolCumpara)
        {
            bolCumpara = true;
            Purchaser.BuyProductID(VarManager.packInApp[10 + ales]);
        }
    }

    private void FinalBuyPack()
    {
        SeteazaButoane();
        VarManager.scor += coinsPack[ales];
        VarManager.stars += starsPack[ales];
        VarManager.inAppBol = true;

        // A fresh timer starting now with zero minutes is set only if hearts aren't already
        // unlimited; otherwise the new time adds to what remains.
        if (!VarManager.heartsUnlimited)
        {
            VarManager.heartsUnlimited = true;
            VarManager.heartsTime = true;
            VarManager.dateTimeStart = System.DateTime.Now;
			VarManager.unlimitedHour = 0;
        }
			
		// Converts to minutes: pack 0 adds 30, pack 1 adds 60 and pack 2 adds 720.
		if (ales == 0) {
			VarManager.unlimitedHour += hourPack [ales];
		} else {
			VarManager.unlimitedHour += hourPack [ales] * 60;
		}
        VarManager.heartsButton.transform.GetChild(1).GetComponent<Text>().enabled = false;
        VarManager.heartsButton.GetComponentInChildren<Text>().text = "∞";
        VarManager.coinsButton.GetComponentInChildren<Text>().text = string.Empty + (int)VarManager.scor;
        VarManager.starsButton.GetComponentInChildren<Text>().text = string.Empty + VarManager.stars;
		SaveLoadManager.Save ();

        ClosePop();
    }

    /// <summary>
    /// Hides the canvas, restores the buttons disabled on opening, then asks LobbyManager to show
    /// an interstitial ad.
    /// </summary>
    private static void ClosePop()
    {
        VarManager.bolPopOther = false;
        popCanvas.enabled = false;
        enableButtons();
        LobbyManager.showInterAds();
    }

    private static void enableButtons()
    {
        EnableDisableManager.enableButtons1();
    }

	private static void disableButtons()
    {
        EnableDisableManager.disableButtons2();
    }
}
