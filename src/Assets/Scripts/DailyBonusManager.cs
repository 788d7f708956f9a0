using System;
using UnityEngine;
using UnityEngine.UI;

// The daily bonus: a new bonus each calendar day (VarManager.bolDailyBonus), a 7-day streak (VarManager.nrBonus) that
// starts again when a day is missed; VarManager.dateBonus is the day of the last bonus. The pop-up (VarManager.popDaily,
// opened by LobbyManager.showDailyBonus) shows the seven days and gives today's bonus on "collect".
public class DailyBonusManager : MonoBehaviour {

	public Transform[] zile;		// the seven days: Image, Text with the bonus
	public Transform[] animIdle;	// idle items shown over today's bonus (AnimIdleItems)

	public static bool bolAnimIdle = false;

	static int[] coinsBonus = new int[] {50, 100, 150, 200, 250, 300, 500};
	static int[] starsBonus = new int[] {0, 0, 1, 0, 1, 0, 3};

	Transform pop;
	Canvas popCanvas;
	AbstractGoTween _tweenScale;
	float timpAnim = 0.5f;

	// at the Lobby's start: is there a new bonus today, and was a day missed?
	public static void VerificaBonus() {
		double zileTrecute = (DateTime.Now.Date - VarManager.dateBonus.Date).TotalDays;
		if (zileTrecute >= 2) {
			VarManager.nrBonus = 0;
		}
		if (zileTrecute >= 1 && !VarManager.bolDailyBonus) {
			VarManager.bolDailyBonus = true;
			SaveLoadManager.Save();
		}
	}

	void Start () {

		pop = this.transform;
		popCanvas = this.transform.parent.GetComponent<Canvas>();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;

		transform.localScale = new Vector3(0.1f, 0.1f, 0);

		for (int i = 0; i < zile.Length; i++) {
			if (starsBonus[i] > 0) {
				zile[i].GetComponentInChildren<Text>().text = "" + coinsBonus[i] + " + " + starsBonus[i] + " stars";
			} else {
				zile[i].GetComponentInChildren<Text>().text = "" + coinsBonus[i];
			}
			zile[i].GetComponent<Image>().color = (i == VarManager.nrBonus) ? Color.white : Color.gray;
		}

		StartLoadPop();

	}//void Start () {}

	void StartLoadPop() {

		popCanvas.enabled = true;
		VarManager.bolPopOther = true;
		EnableDisableManager.disableButtons2();

		_tweenScale = Go.to(pop, 0.5f, new GoTweenConfig()
			.scale(0.8f)
			.setEaseType(GoEaseType.ElasticOut)
		);
		_tweenScale.setOnCompleteHandler(c => {
			VarManager.bolAnimObjPop = true;
			bolAnimIdle = true;
		});

	}//void StartLoadPop(){}

	void Update () {

		if (bolAnimIdle && animIdle.Length > 0) {
			timpAnim -= Time.deltaTime;
			if (timpAnim < 0) {
				Vector3 vectPoz = new Vector3(zile[VarManager.nrBonus].position.x, zile[VarManager.nrBonus].position.y + 1f, 0);
				Instantiate(animIdle[0], vectPoz, animIdle[0].rotation);
				timpAnim = 0.8f;
			}
		}

	}//void Update () {}

	public void triggerMenuBehaviorOther(int i) {

		switch (i) {
			case 0: // X close
				ClosePop();
				break;

			case 1: // collect today's bonus
				if (VarManager.bolDailyBonus) {
					VarManager.scor += coinsBonus[VarManager.nrBonus];
					VarManager.stars += starsBonus[VarManager.nrBonus];
					VarManager.nrBonus = (VarManager.nrBonus + 1) % coinsBonus.Length;
					VarManager.bolDailyBonus = false;
					VarManager.dateBonus = DateTime.Now;
					SaveLoadManager.Save();

					VarManager.coinsButton.GetComponentInChildren<Text>().text = "" + (int)VarManager.scor;
					VarManager.starsButton.GetComponentInChildren<Text>().text = "" + VarManager.stars;
					VarManager.dailyButton.GetChild(0).GetComponent<Image>().enabled = false;

					LobbyManager.VerifyPriceUpgrade();
					LobbyManager.VerifyStars();
				}
				ClosePop();
				break;
		}

	}

	void ClosePop() {

		bolAnimIdle = false;

		_tweenScale = Go.to(pop, 0.5f, new GoTweenConfig()
			.scale(0.1f)
			.setEaseType(GoEaseType.ElasticIn)
		);
		_tweenScale.setOnCompleteHandler(c => {
			VarManager.bolAnimObjPop = false;
			VarManager.bolPopOther = false;
			EnableDisableManager.enableButtons2();
			Destroy(popCanvas.transform.gameObject);
		});

	}
}
