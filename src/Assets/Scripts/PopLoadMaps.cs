/*
 * Sets up a world-space loading pop-up on the main camera; tipPop 0 registers it as the intro
 * plane animation pop and disables buttons, any other value keeps it across scene loads.
 */
using UnityEngine;

public class PopLoadMaps : MonoBehaviour {
	public int tipPop; // 0 - e pentru intro, animatie 
	//1 - e pentru generare mapa, pamant
	private static Transform pop;
	private Canvas popCanvas;

	void Start () {
		VarManager.animAvionBol = true;
		pop = this.transform;
		popCanvas = this.transform.GetComponent<Canvas> ();
			popCanvas.renderMode = RenderMode.WorldSpace;
			popCanvas.worldCamera = Camera.main;
		if (tipPop == 0) {
			VarManager.popAnimAvion = popCanvas.transform;
			disableButtons ();
		} else {
			DontDestroyOnLoad (this.gameObject);
		}
	}

	private void disableButtons()
	{
		EnableDisableManager.disableButtons2();
	}
}
