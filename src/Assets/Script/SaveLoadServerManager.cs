using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class SaveLoadServerManager : MonoBehaviour {
	public static PlayerState data = new PlayerState();
	public static void Save() { }
	public static void LoadDateServer() { }
	public static void VerifyFirstLoad() { }
}
