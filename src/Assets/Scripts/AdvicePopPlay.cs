using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class AdvicePopPlay : MonoBehaviour {
	public static bool bolPopUpgrade;
}
