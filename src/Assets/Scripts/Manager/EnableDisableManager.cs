using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class EnableDisableManager : MonoBehaviour {
	public static void enableButtons1() { }
	public static void enableButtons2() { }
	public static void disableButtons1() { }
	public static void disableButtons2() { }
	public static void disableButtons3() { }
	public static void enableLoad() { }
}
