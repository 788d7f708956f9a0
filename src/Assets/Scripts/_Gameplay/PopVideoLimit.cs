/*
 * Shows a countdown popup for the video limit. It renders through the main camera, sets the
 * open-popup flags and disables other buttons. Each frame it writes the time left since
 * VarManager.dataStartVideo. Closing shrinks it with a tween, then clears the flags and destroys
 * its canvas object.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.ZestKit;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class PopVideoLimit : MonoBehaviour {
	public Text txtData;

	private Transform pop;
	private Canvas popCanvas;
	private AbstractGoTween _tweenScale;

	public static bool bolAnimIdle = false;
	private Vector3 originalPos;

	private Vector3 vectPoz;
	private System.DateTime dateTimeSpent;
	private string dayS;
	private string hourS;
	private string minuteS;

	void Start()
	{
		pop = transform;
		popCanvas = transform.parent.GetComponent<Canvas> ();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;

		StartLoadPop ();
	}

	void Update(){

		// Only the Hours, Minutes and Seconds parts of the elapsed span are subtracted from
		// 23:59:59: 1h 15m 30s elapsed shows 22h 44m 29s.
		dateTimeSpent = System.DateTime.Now;
		double hours = (dateTimeSpent - VarManager.dataStartVideo).Hours;
		double minutes = (dateTimeSpent - VarManager.dataStartVideo).Minutes;
		double seconds = (dateTimeSpent - VarManager.dataStartVideo).Seconds;

		int hourz = (23 - (int)hours);
		int minutez = (59 - (int)minutes);
		int secondz = (59 - (int)seconds);
		txtData.text = string.Empty + hourz +"h "+ minutez + "m "+ secondz + "s";
	}

	private void StartLoadPop(){
		VarManager.bolPopVideo = true;
		popCanvas.enabled = true;
		disableButtons ();
		VarManager.bolAnimObjPop = true;
		bolAnimIdle = true;
	}

	public void triggerMenuBehaviorOther(){
		// Closing is ignored during the tutorial; otherwise the panel shrinks to 0.1 over 0.5
		// seconds before ClosePopButton runs.
		if (!VarManager.bolTutorial) {
			AnimScalePos.animBol = false;
			ClosePop ();
		}
	}

	private void ClosePop(){
		this._tweenScale = Go.to (this.pop, 0.5f, new GoTweenConfig().scale (0.1f, false).setEaseType (GoEaseType.BackIn));
		this._tweenScale.setOnCompleteHandler ((c) => {			
			ClosePopButton();
		});
	}

	private void ClosePopButton(){
		VarManager.bolPopVideo = false;
		VarManager.bolAnimObjPop = false;
		Destroy (popCanvas.transform.gameObject);
	}

	private void enableButtons(){
		EnableDisableManager.enableButtons1 ();
	}
	private void disableButtons(){
		EnableDisableManager.disableButtons2 ();
	}
}
