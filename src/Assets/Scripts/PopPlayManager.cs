/*
 * Drives the level-start popup. Start copies the inspector references into static fields so the
 * static methods can be called from elsewhere to refresh hearts, power and upgrade badges once an
 * instance has set them. StartLoadPop fills the level, hearts, time and goal texts, checks whether
 * any shop or team upgrade is affordable, and tweens the panel in from the left of the camera.
 * Update shows the power highlight when a countdown ends and spawns a tutorial arrow on request.
 * triggerMenuBehavior maps button indices to playing, closing or opening other popups, and
 * tutorial steps decide which buttons respond.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopPlayManager : MonoBehaviour 
{

	/// <summary>
	/// Start does all of its setup only when tipPop is not -1; with -1 the static fields keep
	/// whatever an earlier instance stored.
	/// </summary>
	public int tipPop;
	public Text levelTxt,heartsTxt,timeTxt,goalTxt;
	public Button heartsBtn,closeBtn,shopBtn,teamBtn,playBtn;
	public Transform btLogin,btPower;
	public Transform arrow;
	public Transform raze;
	public Transform iconPop;
	public Sprite[] iconAll;

	public Transform imgAdvice;

	static Transform imgAdviceAll;

	/// <summary>
	/// These statics are filled from the inspector fields in Start, so every static method below
	/// depends on Start having run on an instance with tipPop other than -1; before that the
	/// references are null.
	/// </summary>
	static Text txt1,txt2,txt3,txt4;
	static Button btnShop,btnTeam;
	static Transform pop,razePower = null;
	static Canvas popCanvas;
	static AbstractGoTween _tweenScale;
	/// <summary>
	/// Set by triggerMenuBehavior to record which popup was opened: case 2 writes 1, case 3 writes
	/// 2, case 4 writes 3, cases 5 and 6 both write 5, and case 7 writes 6 while reusing the same
	/// prefab as case 3.
	/// </summary>
	public static int popAles;
	static Vector3 vectPoz;
	static Vector3 originalPos;
	static float[] cost;
	static Transform arrowPrefab;
	/// <summary>
	/// Seconds left before Update ends the arrow wait. It is set to 2 only when the intro tween
	/// completes at tutorial step 3; otherwise it starts from whatever it holds, so the wait can
	/// end on the first frame.
	/// </summary>
	static float timeApar;
	static bool bolArrow;
	static Button play;
	public static bool bolAnimCerc;
	public static bool bolclick;
	// Use this for initialization
	void Start () 
	{
		if(tipPop != -1)
		{
			pop = transform;
			popCanvas = transform.parent.GetComponent<Canvas>();
			// Camera-space rendering with the main camera lets the world positions set below,
			// taken from VarManager.positionCamera, place the panel on screen.
			popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
			popCanvas.worldCamera = Camera.main;
			VarManager.animPower = false;
			bolArrow = true;
			txt1 = levelTxt;
			txt2 = heartsTxt;
			txt3 = timeTxt;
			txt4 = goalTxt;
			btnShop = shopBtn;
			btnTeam = teamBtn;
			play = playBtn;
			arrowPrefab = arrow;
			imgAdviceAll = imgAdvice;
			razePower = raze;

			// During the tutorial the login image is hidden and bolclick starts false, which
			// blocks menu cases 2 and 4 until bolclick is set elsewhere.
			if(VarManager.bolTutorial)
			{
				btLogin.GetComponent<Image>().enabled = false;
				bolclick = false;
			}else
			{
				bolclick = true;
			}
			// The power button's children are Images except the last, which is a Text, so the loop
			// stops one short and the Text is disabled separately.
			if(VarManager.bolTutorialTornada || VarManager.bolPowerUp == false)
			{
				btPower.GetComponent<Image>().enabled = false;
				razePower.GetComponent<Image>().enabled = false;
				for(int j = 0;j < btPower.childCount-1;j++)
				{
					btPower.GetChild(j).transform.GetComponent<Image>().enabled = false;
				}
				btPower.GetChild(btPower.childCount-1).transform.GetComponent<Text>().enabled = false;

			}
			// iconAll is indexed by the current station, so it needs at least one sprite per
			// station index.
			iconPop.transform.GetComponent<Image>().sprite = iconAll[VarManager.statieCurenta];
			originalPos = new Vector3(transform.position.x,transform.position.y,0.0f);
			// The panel starts at scale 0.1 and 20 units left of the camera, so StartLoadPop's
			// tween grows it to 0.8 while sliding it to the camera centre.
			transform.localScale = new Vector3(0.1f,0.1f,0.0f);
			pop.position = new Vector3(VarManager.positionCamera.x-20,pop.position.y,0.0f);
			StartLoadPop();
			LoadPopAdvice();
		}
		
	}

	void Update () 
	{
		// bolAnimCerc is a one-shot request. It is cleared before acting, so the arrow is
		// instantiated once per request.
		if(bolAnimCerc)
		{
			bolAnimCerc = false;
			if(VarManager.bolTutorial)
			{
				if(VarManager.pasTutorial == 3)
				{
					VarManager.bolScaleCerc = true;
					VarManager.scaleCerc = 0.02f;
					Instantiate(arrowPrefab,play.transform.position,arrowPrefab.rotation);
				}
			}
		}
		// After timeApar runs out, the power highlight appears only if the player has power,
		// power-ups are on and the tornada tutorial is off. Start hid the highlight when either of
		// the last two conditions failed.
		if(bolArrow)
		{
			timeApar -= Time.deltaTime;
			if(timeApar < 0)
			{
				bolArrow = false;
				if(VarManager.power > 0)
				{
					if(VarManager.bolPowerUp)
					{
						if(VarManager.bolTutorialTornada == false)
						{
							razePower.GetComponent<Image>().enabled = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the highlight whenever power is above zero, without the power-up and tutorial checks
	/// that Update applies.
	/// </summary>
	public static void VerificaPower()
	{
		if(VarManager.power > 0)
		{
			razePower.GetComponent<Image>().enabled = true;
		}
	}

	/// <summary>
	/// Clamps the stored heart count itself, not just the display: 7 becomes 5 and shows "5/5".
	/// Unlimited hearts show an infinity sign instead.
	/// </summary>
	public static void UpdateHearts()
	{
		if(VarManager.heartsUnlimited != true)
		{
			if(VarManager.hearts > 5)
			{
				VarManager.hearts = 5;
			}
			txt2.text = VarManager.hearts + "/5";
		}else
		{
			txt2.text = "∞";
		}
	}

	/// <summary>
	/// The advice panel is shown only when adviceBol is true and adviceCurr is not 5. Its children
	/// follow the same Image-then-final-Text layout as the power button.
	/// </summary>
	public static void LoadPopAdvice()
	{
		if(VarManager.adviceBol)
		{
			if(VarManager.adviceCurr != 5)
			{
				imgAdviceAll.GetComponent<Image>().enabled = true;
				for(int k = 0;k < imgAdviceAll.childCount-1;k++)
				{
					imgAdviceAll.GetChild(k).transform.GetComponent<Image>().enabled = true;
				}
				imgAdviceAll.GetChild(imgAdviceAll.childCount-1).transform.GetComponent<Text>().enabled = true;
			}else
			{
				imgAdviceAll.GetComponent<Image>().enabled = false;
				for(int k = 0;k < imgAdviceAll.childCount-1;k++)
				{
					imgAdviceAll.GetChild(k).transform.GetComponent<Image>().enabled = false;
				}
				imgAdviceAll.GetChild(imgAdviceAll.childCount-1).transform.GetComponent<Text>().enabled = false;
			}
		}else
		{
			imgAdviceAll.GetComponent<Image>().enabled = false;
			for(int k = 0;k < imgAdviceAll.childCount-1;k++)
			{
				imgAdviceAll.GetChild(k).transform.GetComponent<Image>().enabled = false;
			}
			imgAdviceAll.GetChild(imgAdviceAll.childCount-1).transform.GetComponent<Text>().enabled = false;
		}
	}

	public static void StartLoadPop()
	{
		VarManager.tipWaiter = 0;
		popCanvas.enabled = true;
		txt1.text = "LEVEL "+VarManager.level;
		if(VarManager.heartsUnlimited != true)
		{
			txt2.text = VarManager.hearts + "/5";
		}else
		{
			txt2.text = "∞";
		}
		// The time is rounded up, so 45.2 shows "46". The goal is truncated by the int cast.
		txt3.text = ""+Mathf.Ceil(VarManager.timeLevel);
		txt4.text = ""+(int)VarManager.goalLevel;
		VerifyPriceUpgrade();
		VerifyStars();
		// Over 0.5 s the panel grows elastically to scale 0.8 at the camera position. On
		// completion it enables object animation, and at tutorial step 3 it starts the arrow
		// animation and the 2-second wait that Update counts down.
		_tweenScale = Go.to(pop,0.5f,new GoTweenConfig().scale(0.8f,false).position(new Vector3(VarManager.positionCamera.x,VarManager.positionCamera.y,0.0f),false).setEaseType(GoEaseType.ElasticOut));
		_tweenScale.setOnCompleteHandler(delegate(AbstractGoTween c) {
			VarManager.bolAnimObj = true;
			if(VarManager.bolTutorial)
			{
				if(VarManager.pasTutorial == 3)
				{
					LobbyTutorialManager.bolAnimArrow = true;
					timeApar = 2.0f;
				}
			}
		});

	}
	/// <summary>
	/// First refreshes the current station's price list through that station's own
	/// VerifyPriceUpgrade, then flags an upgrade if any price is at most the coin total. A station
	/// index outside 0–5 leaves the flag false. During the tutorial the shop badge (children 0 and
	/// 1) is always hidden.
	/// </summary>
	public static void VerifyPriceUpgrade()
	{
		bool bolUpg = false;
		switch(VarManager.statieCurenta)
		{
			case 0:
				StartPopUpgradeOther.VerifyPriceUpgrade();
				for(int i = 0;i < StartPopUpgradeOther.pretElemAll.Length;i++)
				{
					if(StartPopUpgradeOther.pretElemAll[i] <= VarManager.scor)
					{
						bolUpg = true;
					}
				}
				break;
			case 1:
				UpgradeDonutsStation.VerifyPriceUpgrade();
					for(int i = 0;i < UpgradeDonutsStation.pretElemAll.Length;i++)
					{
						if(UpgradeDonutsStation.pretElemAll[i] <= VarManager.scor)
						{
							bolUpg = true;
						}
					}
				break;
			case 2:
				UpgradeSandwichStation.VerifyPriceUpgrade();
					for(int i = 0;i < UpgradeSandwichStation.pretElemAll.Length;i++)
					{
						if(UpgradeSandwichStation.pretElemAll[i] <= VarManager.scor)
						{
							bolUpg = true;
						}
					}
				break;
			case 3:
				UpgradeBurgerDonutsStation.VerifyPriceUpgrade();
					for(int i = 0;i < UpgradeBurgerDonutsStation.pretElemAll.Length;i++)
					{
						if(UpgradeBurgerDonutsStation.pretElemAll[i] <= VarManager.scor)
						{
							bolUpg = true;
						}
					}
				break;
			case 4:
				UpgradeHotdogStation.VerifyPriceUpgrade();
				for(int i = 0;i < UpgradeHotdogStation.pretElemAll.Length;i++)
				{
					if(UpgradeHotdogStation.pretElemAll[i] <= VarManager.scor)
					{
						bolUpg = true;
					}
				}
				break;
			case 5:
				UpgradePizzaStation.VerifyPriceUpgrade();
				for(int i = 0;i < UpgradePizzaStation.pretElemAll.Length;i++)
				{
					if(UpgradePizzaStation.pretElemAll[i] <= VarManager.scor)
					{
						bolUpg = true;
					}
				}
				break;
		}
		if(bolUpg == true && !VarManager.bolTutorial)
		{
			btnShop.transform.GetChild(0).transform.GetComponent<Image>().enabled = true;
			btnShop.transform.GetChild(1).transform.GetComponent<Image>().enabled = true;
			VarManager.bolAnimUpgrade[0] = true;
		}else
		{
			btnShop.transform.GetChild(0).transform.GetComponent<Image>().enabled = false;
			btnShop.transform.GetChild(1).transform.GetComponent<Image>().enabled = false;
			VarManager.bolAnimUpgrade[0] = false;
		}
	}

	/// <summary>
	/// For each of three customer slots, the speed, coins and waiting-time upgrades cost 1, 2 and 1
	/// star at level 1. Each cost is multiplied by 1.2 per level above 1 and then rounded up: speed
	/// level 3 gives 1×1.2×1.2=1.44, so 2. If any cost in any slot is affordable, the team badge
	/// turns on.
	/// </summary>
	public static void VerifyStars()
	{
		bool bolUpg = false;
		for(int i = 0;i < 3;i++)
		{
			cost = new [] { 1.0f, 2.0f, 1.0f };
			if(VarManager.levelVitezaClienti[i] > 1)
			{
				for(int j = 0;j < VarManager.levelVitezaClienti[i]-1;j++)
				{
					cost[0] *= 1.2f;
				}
			}
			if(VarManager.levelCoinsClienti[i] > 1)
			{
				for(int j = 0;j < VarManager.levelCoinsClienti[i]-1;j++)
				{
					cost[1] *= 1.2f;
				}
			}
			if(VarManager.levelTimpAsteptareClienti[i] > 1)
			{
				for(int j = 0;j < VarManager.levelTimpAsteptareClienti[i]-1;j++)
				{
					cost[2] *= 1.2f;
				}
			}
			for(int j = 0;j < 3;j++)
			{
				cost[j] = Mathf.Ceil(cost[j]);
			}
			for(int j = 0;j < cost.Length;j++)
			{
				if(cost[j] <= VarManager.stars)
				{
					bolUpg = true;
				}
			}
		}
		if(bolUpg == true && !VarManager.bolTutorial)
		{
			btnTeam.transform.GetChild(0).transform.GetComponent<Image>().enabled = true;
			btnTeam.transform.GetChild(1).transform.GetComponent<Image>().enabled = true;
			VarManager.bolAnimUpgrade[1] = true;
		}else
		{
			btnTeam.transform.GetChild(0).transform.GetComponent<Image>().enabled = false;
			btnTeam.transform.GetChild(1).transform.GetComponent<Image>().enabled = false;
			VarManager.bolAnimUpgrade[1] = false;
		}
	}

	/// <summary>
	/// All buttons are ignored while bolPopOther or bolTutorialPop is set; PopPrivacy's
	/// StartLoadPop sets bolPopOther.
	/// </summary>
	public void triggerMenuBehavior(int i)
	{
		if(!VarManager.bolPopOther && !VarManager.bolTutorialPop)
		{
			switch(i)
			{
				// Playing hides and destroys the popup's canvas object at once, with no closing
				// tween.
				case 0:
					popCanvas.enabled = false;
					VarManager.bolAnimObj = false;
					VarManager.bolAnimScale = false;
					razePower.GetComponent<Image>().enabled = false;
					LoadLevel.PlayGame();
					Destroy(popCanvas.transform.gameObject);
					break;
				// Closing shrinks the panel with an elastic-in tween and runs the cleanup only
				// when the tween completes. It is ignored during the tutorial.
				case 1:
					if(!VarManager.bolTutorial)
					{
						_tweenScale = Go.to(pop,0.5f,new GoTweenConfig().scale(0.1f,false).setEaseType(GoEaseType.ElasticIn));
						_tweenScale.setOnCompleteHandler(delegate(AbstractGoTween c) {
							popCanvas.enabled = false;
							VarManager.bolAnimScale = false;
							VarManager.bolAnimObj = false;
							LoadLevel.ClosePop();
							razePower.GetComponent<Image>().enabled = false;
							Destroy(popCanvas.transform.gameObject);
						});
					}
					
					break;
				// Cases 2–5 open popUp[0] to popUp[3] at the origin. During the tutorial each
				// works only at its own step (13, 19, 7, 21). Cases 2 and 4 advance pasTutorial
				// here; cases 3 and 5 do not.
				case 2:
					if(!VarManager.bolTutorial || (VarManager.pasTutorial == 13 && bolclick))
					{
						vectPoz = new Vector3(0.0f,0.0f,0.0f);
						popAles = 1;
						if(VarManager.pasTutorial == 13)
						{
							Destroy(VarManager.popTexteObj.gameObject);
							LobbyManager.HideArrowButTutorial();
							VarManager.pasTutorial++;
						}
						Instantiate(LobbyManager.popUp[0],vectPoz,LobbyManager.popUp[0].rotation);
					}
					break;
				case 3:
					if(!VarManager.bolTutorial || VarManager.pasTutorial == 19)
					{
						vectPoz = new Vector3(0.0f,0.0f,0.0f);
						popAles = 2;
						if(VarManager.pasTutorial == 19)
						{
							Destroy(VarManager.popTexteObj.gameObject);
							LobbyManager.HideArrowButTutorial();
						}
						Instantiate(LobbyManager.popUp[1],vectPoz,LobbyManager.popUp[1].rotation);
					}
					break;
				case 4:
					if(!VarManager.bolTutorial || (VarManager.pasTutorial == 7 && bolclick))
					{
						vectPoz = new Vector3(0.0f,0.0f,0.0f);
						popAles = 3;
						if(VarManager.pasTutorial == 7)
						{
							Destroy(VarManager.popTexteObj.gameObject);
							LobbyManager.HideArrowButTutorial();
							VarManager.pasTutorial++;
						}
						Instantiate(LobbyManager.popUp[2],vectPoz,LobbyManager.popUp[2].rotation);
					}
					break;
				case 5:
					if(!VarManager.bolTutorial || (VarManager.pasTutorial == 21))
					{
						vectPoz = new Vector3(0.0f,0.0f,0.0f);

						popAles = 5;
						if(VarManager.pasTutorial == 21)
						{
							Destroy(VarManager.popTexteObj.gameObject);
							LobbyManager.HideArrowButTutorial();
						}
						Instantiate(LobbyManager.popUp[3],vectPoz,LobbyManager.popUp[3].rotation);
					}
					break;
				case 6:
					vectPoz = new Vector3(0.0f,0.0f,0.0f);
					popAles = 5;
					Instantiate(LobbyManager.popUp[4],vectPoz,LobbyManager.popUp[4].rotation);
					break;
				case 7:
					if(!VarManager.bolTutorial)
					{
						vectPoz = new Vector3(0.0f,0.0f,0.0f);
						popAles = 6;
						Instantiate(LobbyManager.popUp[1],vectPoz,LobbyManager.popUp[1].rotation);
					}
					break;
				case 8:
					if(!VarManager.bolTutorial)
					{
						vectPoz = new Vector3(0.0f,0.0f,0.0f);
						Instantiate(LobbyManager.popUp[22],vectPoz,LobbyManager.popUp[22].rotation);
					}
					break;
				// Picks the level after the last one marked 2 on the current map, capped at the
				// map's last level, then makes it 1-based. With 10 levels per map on map 1 and
				// levels 10–13 marked 2, the result is 14 and then 15. With none marked it is 10
				// and then 11.
				case 9:
					VarManager.level = 0;
					if(!VarManager.bolPop && !VarManager.bolPopOther && LobbyManager.bolPlayBtn)
					{
						for(int j = 0; j < LobbyManager.levelsAll.Length ;j++)
						{
							if(VarManager.levelsValue[j + (LobbyManager.levelsAll.Length*VarManager.hartaCurenta)] == 2)
							{
								if(j < LobbyManager.levelsAll.Length-1)
								{
									VarManager.level = j + (LobbyManager.levelsAll.Length*VarManager.hartaCurenta)+1;
								}else
								{
									VarManager.level = j + (LobbyManager.levelsAll.Length*VarManager.hartaCurenta);
								}
							}else
							{
								if(j == 0)
								{
									VarManager.level = j + (LobbyManager.levelsAll.Length*VarManager.hartaCurenta);
								}
							}

						}
						VarManager.level++;
						LoadLevel.LoadPopPlay();
					}
					break;
				case 10:
					if(VarManager.bolDailyBonus)
					{
						LobbyManager.showDailyBonus();
					}
					break;
				case 11:
					// Cases 11–13 open their popups only outside the tutorial and only in the
					// scene named "Lobby".
					if(!VarManager.bolTutorial)
					{
						if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby")
						{
							vectPoz = new Vector3(0.0f,0.0f,0.0f);
							Instantiate(LobbyManager.popUp[25],vectPoz,LobbyManager.popUp[25].rotation);
						}
					}
					break;
				case 12:
					if(!VarManager.bolTutorial)
					{
						if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby")
						{
							vectPoz = new Vector3(0.0f,0.0f,0.0f);
							Instantiate(LobbyManager.popUp[26],vectPoz,LobbyManager.popUp[26].rotation);
						}
					}
					break;
				case 13:
					if(!VarManager.bolTutorial)
					{
						if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby")
						{
							vectPoz = new Vector3(0.0f,0.0f,0.0f);
							Instantiate(LobbyManager.popUp[27],vectPoz,LobbyManager.popUp[27].rotation);
						}
					}
					break;
			}
		}
	}
}
