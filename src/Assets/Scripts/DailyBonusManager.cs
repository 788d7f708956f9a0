using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class DailyBonusManager : MonoBehaviour {
	public static bool bolAnimIdle;
}
