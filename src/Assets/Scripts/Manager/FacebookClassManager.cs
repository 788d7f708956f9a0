using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class FacebookClassManager : MonoBehaviour {
	public static void LoadDataAfterConnect() { }
	public static void DeleteFacebookDate() { }
}
