using UnityEngine;

// The advice badge of PopPlay (PopPlayManager.imgAdvice, shown by LoadPopAdvice). A tap opens the upgrade pop-up of the
// station (LobbyManager.popUp[5/10/18/19/21/24]) with bolPopUpgrade set: the pop-up opens at the advised item and, when it
// closes, gives the buttons back and clears bolPopUpgrade. The tips advice (11) opens the waiters' pop-up instead.
public class AdvicePopPlay : MonoBehaviour {
	public static bool bolPopUpgrade;

	static int[] popStatie = { 5, 10, 18, 19, 21, 24 };

	void OnMouseDown() {
		if (VarManager.bolPop && VarManager.adviceBol && VarManager.adviceCurr != 5 && !VarManager.bolPopOther && !VarManager.bolTutorialPop) {
			int p = popStatie[VarManager.statieCurenta];
			if (VarManager.adviceCurr == 11) {
				PopPlayManager.popAles = 3;
				p = 2;
			} else {
				bolPopUpgrade = true;
			}
			Instantiate(LobbyManager.popUp[p], Vector3.zero, LobbyManager.popUp[p].rotation);
		}
	}
}
