using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class HotDogFoodControl : MonoBehaviour {
	public static Transform[] dozator;
}
