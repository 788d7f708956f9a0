/*
 * Shows a world-space popup naming the next station and counting down, every frame, the days,
 * hours and minutes until its month and day come round. Start binds the parent canvas to the main
 * camera, fills the name and calls StartLoadPop, which raises the shared popup flags, disables the
 * buttons underneath and logs analytics. A menu press outside the tutorial shrinks the popup, then
 * clears those flags, re-enables the buttons and destroys the canvas object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class PopNextStation : MonoBehaviour {
	public Text txtData, txtNume;
	private Transform pop;
	private Canvas popCanvas;
	public static bool bolAnimIdle = false;
	private AbstractGoTween _tweenScale;
	private Vector3 originalPos;
	private Vector3 vectPoz;
	private System.DateTime dateTimeSpent;
	private string dayS, hourS, minuteS;

	// Use this for initialization
	void Start () {
		pop = this.transform;
		popCanvas = this.transform.parent.GetComponent<Canvas> ();
		popCanvas.renderMode = RenderMode.WorldSpace;
		popCanvas.worldCamera = Camera.main;
		txtNume.text = Item.numeNext;
		StartLoadPop ();
	}

	void Update(){
		// The target is midnight of Item.lunaNext/Item.ziuaNext this year; once that moment has
		// passed, even earlier the same day, it moves to next year.
		System.DateTime dateTimeNext = new System.DateTime (System.DateTime.Now.Year, Item.lunaNext, Item.ziuaNext);
		dateTimeSpent = System.DateTime.Now;
		if (dateTimeNext < dateTimeSpent) dateTimeNext = dateTimeNext.AddYears (1);
		// Days are the truncated TotalDays while hours and minutes are remainder components, e.g.
		// now 1 Jan 10:30 and target 3 Jan gives 1.5625 days, shown as "1 day, 13 hours, 30
		// minutes".
		double hours = (dateTimeNext - dateTimeSpent).Hours;
		double days = (dateTimeNext - dateTimeSpent).TotalDays;
		double minutes = (dateTimeNext - dateTimeSpent).Minutes;
		if ((int)days == 1) {
			dayS = "day";
		} else {
			dayS = "days";
		}
		if ((int)hours == 1) {
			hourS = "hour";
		} else {
			hourS = "hours";
		}
		if ((int)minutes == 1) {
			minuteS = "minute";
		} else {
			minuteS = "minutes";
		}
		txtData.text = string.Empty + (int)days + " "+dayS+", " + (int)hours+ " "+hourS+", " + (int)minutes +" "+minuteS;
	}
		

	private void StartLoadPop(){
		VarManager.bolPopOther = true;
		popCanvas.enabled = true;
		disableButtons ();
		VarManager.bolAnimObjPop = true;
		bolAnimIdle = true;

		Analytics.CustomEvent ("game_over_pop");
		// A Firebase exception is swallowed so the popup still opens.
		try {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("game_over", "coins_number", VarManager.scor);
		} catch {
			
		}
	}
		

	public void triggerMenuBehaviorOther(){
		if (!VarManager.bolTutorial) {
            AnimScalePos.animBol = false;
            ClosePop ();
		}
	}

	private void ClosePop(){
		// Flags and buttons stay locked until this half-second shrink completes.
		_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig ().scale (0.1f).setEaseType (GoEaseType.BackIn));
		_tweenScale.setOnCompleteHandler ((c) =>
			{
				ClosePopButton ();
			});
	}
	private void ClosePopButton(){
		VarManager.bolPopOther = false;
		VarManager.bolAnimObjPop = false;
		enableButtons ();
		Destroy (popCanvas.transform.gameObject);
	}

	private void enableButtons()
	{
		EnableDisableManager.enableButtons1();
	}
	private void disableButtons(){
		EnableDisableManager.disableButtons2();
	}
}
