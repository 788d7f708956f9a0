using UnityEngine;

// Chooses the upgrade advice that the PopPlay badge and the upgrade pop-ups show (VarManager.adviceBol, adviceCurr).
// The advices are numbered by station inside VarManager.valueAdvice (true = not followed yet): burger 0-4, donuts 5-13,
// sandwich 14-21, burger & donuts 22-28, hot dog 29-34, pizza 35-40. Item.levelAdvices[k] is the level from which advice k is given.
public class VerificaAdvice : MonoBehaviour {

	// first advice of each station
	static int[] primulAdvice = { 0, 5, 14, 22, 29, 35 };

	// level: the level to be played next; statie: its station; firstAdvice: the first advice of the station to consider.
	// The advice is the first one not followed yet whose level is reached; none left clears the badge.
	public static void VerifyAdvice(int level, int statie, int firstAdvice) {
		int ultimulAdvice = statie + 1 < primulAdvice.Length ? primulAdvice[statie + 1] : VarManager.nrAdvice;
		VarManager.adviceBol = false;
		for (int k = firstAdvice; k < ultimulAdvice; k++) {
			if (VarManager.valueAdvice[k] && level >= Item.levelAdvices[k]) {
				VarManager.adviceBol = true;
				VarManager.adviceCurr = k;
				break;
			}
		}
	}
}
