using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class UpgradePizzaStation : MonoBehaviour {
	public static float[] pretElemAll;
	public static void VerifyPriceUpgrade() { }
}
