using UnityEngine;
using UnityEngine.UI;

// Enables and disables the HUD buttons (VarManager) while pop-ups are open.
// Top: coins, hearts, stars (also in the station scenes). Lobby: play, shop, team, daily, maps, no ads, team gift, facebook.
public class EnableDisableManager : MonoBehaviour {

	// a pop-up over PopPlay or the store closes: the top buttons again, the lobby ones only if PopPlay is closed too
	public static void enableButtons1() {
		SetTop(true);
		if (!VarManager.bolPop) {
			SetLobby(true);
		}
	}

	// a lobby pop-up or an end-of-day pop-up closes
	public static void enableButtons2() {
		SetTop(true);
		SetLobby(true);
	}

	// a pop-up opens over PopPlay or the store (the lobby buttons are already off)
	public static void disableButtons1() {
		SetTop(false);
	}

	// a lobby pop-up opens
	public static void disableButtons2() {
		SetTop(false);
		SetLobby(false);
	}

	// an end-of-day pop-up (or the rate pop-up) opens
	public static void disableButtons3() {
		disableButtons2();
	}

	// PopPlay closes without playing
	public static void enableLoad() {
		enableButtons2();
	}

	static void SetTop(bool on) {
		SetButton(VarManager.coinsButton, on);
		SetButton(VarManager.heartsButton, on);
		SetButton(VarManager.starsButton, on);
	}

	static void SetLobby(bool on) {
		SetButton(VarManager.playButton, on);
		SetButton(VarManager.shopButton, on);
		SetButton(VarManager.teamButton, on);
		SetButton(VarManager.fbButton, on);
		SetButton(VarManager.dailyButton, on);
		SetButton(VarManager.mapsButton, on);
		SetButton(VarManager.noAdsButton, on);
		SetButton(VarManager.giftTeamButton, on);
	}

	// a HUD button that was not built is null
	static void SetButton(Component but, bool on) {
		if (but != null) {
			Button b = but.GetComponent<Button>();
			if (b != null) {
				b.interactable = on;
			}
		}
	}
}
