using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
public class VerificaAdvice : MonoBehaviour {
	public static void VerifyAdvice(int level, int statie, int firstAdvice) { }
}
