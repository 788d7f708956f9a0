using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class LobbyTutorialManager : MonoBehaviour {
	public static bool bolAnimArrow, animText, bolFinalPas4;
}
