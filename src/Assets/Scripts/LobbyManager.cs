using System.Collections.Generic;
using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class LobbyManager : MonoBehaviour {
	public static Transform[] popUp;
	public static GameObject[] levelsAll;
	public static GameObject[] levelsIn;
	public static List<LineRenderer> lineRenderer;
	public static GameObject _audioS;
	public static bool bolShowArrow, initLine, clickLevel, bolPlayBtn, bolSetLevels;
	public static int ordineJoystick = 1, ordineSemafor = 1, levelCurent = 1;

	public static void VerifyPriceUpgrade() { }
	public static void VerifyStars() { }
	public static void ShowArrowButTutorial(int but) { }
	public static void ShowArrowTutorial(int level) { }
	public static void HideArrowButTutorial() { }
	public static void ShowInterstitial() { }
	public static void SetLevels() { }
	public static void FinalTutorial() { }
	public static void animFireworksFct(int nr) { }
	public static void OpenPopNoAds() { }
	public static void AnimCoin() { }
	public static void showInterAds() { }
	public static void showDailyBonus() { }
}
