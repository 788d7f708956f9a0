/*
 * Allocates six-slot static arrays for pop-up transforms and canvases, then flags them
 * initialized.
 */
using UnityEngine;

public class PopUpManager : MonoBehaviour {
	public static Transform[] popAll=null;
	public static Canvas[] popCanvas;
	public static bool initialized=false;

	public static void Start () {
		popAll= new Transform[6];
		popCanvas= new Canvas[6];
		initialized = true;
	}
}
