using UnityEngine;

// A tap on a station object that has no script of its own for it (ingredient box, plate, glass, food on a pan):
// ClientiManager.ClickObj decides what it does.
public class ClickObjStatie : MonoBehaviour {

	/// <summary>
	/// Unity sends OnMouseDown only to an object with a collider.
	/// </summary>
	void OnMouseDown () {
		ClientiManager.ClickObj (transform);
	}
}
