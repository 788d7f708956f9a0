using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class PizzaFoodControl : MonoBehaviour {
	public static Transform gunoiGame, paharDozator;
	public static void SetPizzaObject(int slot) { }
}
