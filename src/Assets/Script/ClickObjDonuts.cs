/*
 * Slides a newly spawned food object down 1 unit over 0.2 s and registers it as a fryer item or on
 * the current plate, advancing tutorial steps when the slide ends.
 */
using UnityEngine;

public class ClickObjDonuts : MonoBehaviour {
	AbstractGoTween _tweenScale;
	Vector3 vectorPos;

	// Use this for initialization
	void Start () {
		vectorPos = new Vector3 (transform.position.x, transform.position.y-1f, 0f);
		_tweenScale = Go.to (transform, 0.2f, new GoTweenConfig ().position  (vectorPos, false));


		// Non-fryer tutorial items advance pasPrepFood; the white-cream item at tutorial level 0
		// shows the pop text instead of the arrow.
		if (transform.name != "gogoasa(Clone)" && VarManager.bolTutorialDonuts) {
				_tweenScale.setOnCompleteHandler ((c) => {
				ClientiManager.bolShowArrow = true;	
				ClientiManager.pasPrepFood++;
				if (ClientiManager.pasTutorialLevel == 0 && transform.name == "crema alba(Clone)") {
					ClientiManager.ShowPopText ();
				}
				else {
					ClientiManager.ShowArrow ();
				}
			});
		}

		if (transform.name == "gogoasa(Clone)") {
			DonutsPlayVar.objFriteuza.Add (transform);
			// Fryer items go both into the list and into the slot at VarManager.intTigaie.
			DonutsPlayVar.elemFriteuza [VarManager.intTigaie] = transform;
			if (VarManager.bolTutorialDonuts) {
				_tweenScale.setOnCompleteHandler ((c) => {
					ClientiManager.bolShowArrow = true;	
					ClientiManager.pasPrepFood++;
					if (ClientiManager.pasPrepFood == 1) {
						ClientiManager.ShowArrow ();
					}
					else
					if (ClientiManager.pasPrepFood == 2 && ClientiManager.pasTutorialLevel == 1)
					{
						ClientiManager.ShowPopText ();
					}
				});
			}
		}
		else {
			// All other items join the list for the plate at VarManager.intFarfurie.
			DonutsPlayVar.objAllFarfurie [VarManager.intFarfurie].Add (transform);
		}
	}

	// Update is called once per frame
	void Update () {
		if (!VarManager.bolLevel) {
			try{
				// Runs every frame while bolLevel is false; any exception from destroy is
				// swallowed.
				_tweenScale.destroy ();
			}
			catch {

			}
		}
	}
}
