using System;
using System.Collections.Generic;
using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class ClientiManager : MonoBehaviour {
	public static string[] stareSlot;
	public static List<string>[] numeComenzi;
	public static List<Transform>[] comenziCeruteAll;
	public static int[] elementeCerute, nrComenzi, directieClienti;
	public static bool[] servitClient, combo, tweenBolSlot;
	public static DateTime[] timeServire;
	public static float[] pozX;
	public static Transform[] listTimer, listTimerCook, listTimerCookCuptor, listTimerCookDonuts, listTimerDozator, listClienti;
	public static AbstractGoTween[] listTweenTimer;
	public static List<int> ordineAparitie, ordineClientiScena, tipClienti, ordineAparitieClienti;
	public static GameObject _audioS, _audioTigaie, _audioFriteuza;
	public static Transform popHeartsP, popGetPower, manaTutorial;
	public static int pasPrepFood, pasTutorialLevel, slotLiber, choice, clientVerificat, indexTipClient;
	public static float timpLevel;
	public static bool levelOn, bolClickObj, bolShowArrow, bolArrowTutorial, bolServe, bolAparut, animTime, bolServePower, bolTutorial;

	public static void ShowArrow() { }
	public static void ShowPopText() { }
	public static void ActualizeazaCoin() { }
	public static void FinalDozator(int index) { }
	public static void GetTimeVideo() { }
	public static void verificaComenzi(int slot) { }
	public static void ServeClients(int slot) { }
	public static void FinalToaster() { }
	public static void VerificaTutorial() { }
	public static void FinalHurryUp() { }
	public static void destroyAll() { }
}
