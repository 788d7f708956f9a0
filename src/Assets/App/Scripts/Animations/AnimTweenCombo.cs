/*
 * Floats a spawned combo object upward once, then destroys it. Clones named "combo2(Clone)" or
 * "combo3(Clone)" rise 0.7 units over 1.5 seconds. They then add coins to VarManager.earnLevel,
 * refresh the coin display and save. Any other clone rises 7 units over 3 seconds and is destroyed
 * with no reward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AnimTweenCombo : MonoBehaviour {
	AbstractGoTween _tweenScale;
	Transform _thisObj;
	Vector3 vectorPos;

	// Use this for initialization
	void Start () {
		_thisObj = transform;
		// Matches the exact instantiated clone names, so renaming a prefab changes which branch
		// runs.
		if(_thisObj.name == "combo2(Clone)" || _thisObj.name == "combo3(Clone)") {
			vectorPos = new Vector3(_thisObj.position.x, _thisObj.position.y+0.7f, 0f);
			_tweenScale = Go.to(_thisObj, 1.5f, new GoTweenConfig().position(vectorPos,false));
			_tweenScale.setOnCompleteHandler((c) => {
				// Tutorial step 11 awards a fixed 120. Otherwise the award comes from
				// Item.valCombo2 or Item.valCombo3, indexed by VarManager.statieCurenta, so that
				// index must be valid for both arrays.
				if(VarManager.pasTutorial == 11) {
					VarManager.earnLevel += 120f;
				} else {
					if(VarManager.tipCombo == 2) {
						VarManager.earnLevel += Item.valCombo2[VarManager.statieCurenta];
					} else {
						VarManager.earnLevel += Item.valCombo3[VarManager.statieCurenta];
					}
				}
				// The coin display is refreshed before saving, and the object is destroyed only
				// after the earnings are stored.
				ClientiManager.ActualizeazaCoin();
				SaveLoadManager.Save();
				Destroy(_thisObj.gameObject);
			});
		} else {
			vectorPos = new Vector3(_thisObj.position.x, _thisObj.position.y+7f, 0f);
			_tweenScale = Go.to(_thisObj, 3f, new GoTweenConfig().position(vectorPos,false));
			_tweenScale.setOnCompleteHandler((c) => {
				Destroy(_thisObj.gameObject);
			});
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
