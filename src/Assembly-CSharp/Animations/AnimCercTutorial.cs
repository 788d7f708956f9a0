using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class AnimCercTutorial : MonoBehaviour {
	public static bool animCerc;
}
