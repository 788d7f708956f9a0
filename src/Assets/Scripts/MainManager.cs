using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class MainManager : MonoBehaviour {
	public static bool bolLoad;
	public static Vector3 vectPozInHeart, vectPozFinHeart;
	public static void LoadLobby() { }
}
