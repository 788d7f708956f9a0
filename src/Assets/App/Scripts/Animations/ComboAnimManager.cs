/*
 * Spawns a combo or gift object with a bounce from 0.5 to full scale. Objects not named
 * "cadou(Clone)" then pulse between 0.7 and 1 without end. A "cadou(Clone)" instead waits one
 * second from Start, hides its sprite and starts its first child's Animator. It then flies to a
 * fixed point, adds 120 to VarManager.earnLevel, refreshes the coin display, saves and destroys
 * itself. FinalAnim holds a separate reward path, described at its definition.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class ComboAnimManager : MonoBehaviour {
	AbstractGoTween _tweenScale;
	Transform _thisObj;
	Vector3 vectorPos;
	/// <summary>
	/// Counts how many times the pulse has grown back; each AnimCombo2 call adds one.
	/// </summary>
	int nrAnim;
	/// <summary>
	/// The countdown for the gift object, in seconds; Update subtracts frame time from it.
	/// </summary>
	float timpCombo = 1;
	/// <summary>
	/// Guards the gift sequence so it fires once, even though timpCombo keeps going negative.
	/// </summary>
	bool bolTimer = true;

	// Use this for initialization
	void Start () {
		bolTimer = true;
		_thisObj = transform;
		vectorPos = new Vector3(_thisObj.position.x, _thisObj.position.y+0.7f, 0f);
		nrAnim = 0;
		// A z scale of 0 is set here, but the tween sets the scale uniformly to 1.
		_thisObj.localScale = new Vector3(0.5f, 0.5f, 0f);
		_tweenScale = Go.to(_thisObj, 0.5f, new GoTweenConfig().scale(1f,false).setEaseType(GoEaseType.BounceInOut));
		_tweenScale.setOnCompleteHandler((c) => {
			// The gift skips the pulse, so its flight is not fought by a competing scale tween.
			if(_thisObj.name != "cadou(Clone)") {
				AnimCombo1();
			}
		});
	}
	
	// Update is called once per frame
	void Update () {
		if(_thisObj.name == "cadou(Clone)") {
			timpCombo -= Time.deltaTime;
			if(timpCombo < 0 && bolTimer == true) {
				bolTimer = false;
				_thisObj.GetComponent<SpriteRenderer>().enabled = false;
				AnimCombo();
			}
		}
	}

	void AnimCombo() {
		// The child Animator must exist at index 0. It is enabled before Play so the state change
		// takes effect.
		_thisObj.GetChild(0).GetComponent<Animator>().enabled = true;
		_thisObj.GetChild(0).GetComponent<Animator>().Play("", 0, 0);
		// A fixed world position, unlike the 0.7-unit rise stored in Start.
		vectorPos = new Vector3(-1.3f, 2.6f, 0f);
		_tweenScale = Go.to(_thisObj, 0.5f, new GoTweenConfig().position(vectorPos,false));
		_tweenScale.setOnCompleteHandler((c) => {
			// The award is added before the save, so the stored value includes it.
			VarManager.earnLevel += 120;
			ClientiManager.ActualizeazaCoin();
			SaveLoadManager.Save();
			Destroy(_thisObj.gameObject);
		});
	}

	void AnimCombo1() {
		_tweenScale = Go.to(_thisObj, 0.3f, new GoTweenConfig().scale(0.7f,false));
		_tweenScale.setOnCompleteHandler((c) => {
			AnimCombo2();
		});
	}

	void AnimCombo2() {
		nrAnim++;
		_tweenScale = Go.to(_thisObj, 0.3f, new GoTweenConfig().scale(1f,false));
		_tweenScale.setOnCompleteHandler((c) => {
			AnimCombo1();
		});
	}

	/// <summary>
	/// Moves to vectorPos over one second, then awards coins: 120 in tutorial step 11, otherwise 1
	/// when tipCombo is 2 and 2 for any other combo type. It then saves and destroys the object.
	/// </summary>
	void FinalAnim() {
		_tweenScale = Go.to(_thisObj, 1f, new GoTweenConfig().position(vectorPos,false));
		_tweenScale.setOnCompleteHandler((c) => {
			if(VarManager.pasTutorial == 11) {
				VarManager.earnLevel += 120;
			} else {
				if(VarManager.tipCombo == 2) {
					VarManager.earnLevel += 1;
				} else {
					VarManager.earnLevel += 2;
				}
			}
			ClientiManager.ActualizeazaCoin();
			SaveLoadManager.Save();
			Destroy(_thisObj.gameObject);
		});
	}
}
