using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class Purchaser : MonoBehaviour {
	public static bool finalCumpara, succesBol;
	public static void BuyProductID(string productId) { }
}
