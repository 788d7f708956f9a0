using UnityEngine;
using UnityEngine.UI;

// The lobby's part of the first-run tutorial (VarManager.bolTutorial, pasTutorial):
// step 1 types the welcome text, then step 2 points at the first level (LoadLevel moves on to step 3 and sets
// bolFinalPas4: the text closes); the arrow bobs while bolAnimArrow; back from a tutorial level won (steps 5, 11, 17),
// once its win pop-up has closed, the next text pop-up (LobbyManager.popUp[9], TutorialTextManager: steps 6, 12, 18)
// opens; at step 22 the tutorial is over. Then the first advice shown on the lobby's icon opens the advice text.
public class LobbyTutorialManager : MonoBehaviour {

	public Text txtTutorial;		// the welcome text
	public Transform pers;			// the chef (Image; AnimZoomTutorial sets animText when it has popped in)

	public static bool bolAnimArrow, animText, bolFinalPas4;

	static Canvas popCanvas;
	static string texte = "Hi chef! Welcome to your first food truck. Tap the first level and let's start cooking!";
	int litera;
	bool textNou;
	float timpArrow;
	Vector3 posArrow;
	Transform arrowAnim;

	void Start () {

		popCanvas = transform.parent.GetComponent<Canvas>();
		animText = false;
		bolFinalPas4 = false;
		bolAnimArrow = false;
		litera = 0;
		TutorialTextManager.finalText = false;	// left set by the last text of the level

		if (VarManager.bolTutorial && VarManager.pasTutorial <= 2) {
			popCanvas.enabled = true;
			pers.GetComponent<Image>().enabled = true;
			txtTutorial.text = string.Empty;
			VarManager.bolAnimScale = true;
		} else {
			popCanvas.enabled = false;
			pers.GetComponent<Image>().enabled = false;
			// back from a tutorial level won (its win pop-up, EndDayManager, is open: step 5 → 6 is its Continue)
			textNou = VarManager.bolTutorial && (VarManager.bolFinal && (VarManager.pasTutorial == 5 || VarManager.pasTutorial == 11 || VarManager.pasTutorial == 17) || VarManager.pasTutorial == 6);
		}
	}

	void Update () {

		if (animText) {
			if (litera < texte.Length) {
				txtTutorial.text += texte[litera];
				litera++;
			} else {
				animText = false;
				if (VarManager.pasTutorial == 1) {
					VarManager.pasTutorial++;
					SaveLoadManager.Save();
				}
				LobbyManager.ShowArrowTutorial(0);
				bolAnimArrow = true;
			}
		}

		if (bolFinalPas4) {
			bolFinalPas4 = false;
			popCanvas.enabled = false;
			pers.GetComponent<Image>().enabled = false;
		}

		// the arrow shown now bobs over its target
		if (bolAnimArrow && VarManager.arrowObjInst != null) {
			if (arrowAnim != VarManager.arrowObjInst) {
				arrowAnim = VarManager.arrowObjInst;
				posArrow = arrowAnim.position;
				timpArrow = 0;
			}
			timpArrow += Time.deltaTime;
			arrowAnim.position = new Vector3(posArrow.x, posArrow.y + 0.2f * Mathf.Sin(timpArrow * 6f), posArrow.z);
		}

		// the win pop-up has closed (LobbyManager.SetLevels clears bolFinal): the next text pop-up
		if (textNou && !VarManager.bolFinal) {
			textNou = false;
			if (VarManager.pasTutorial != 6) {
				VarManager.pasTutorial++;
				SaveLoadManager.Save();
			}
			TextTutorial();
		}

		// step 6 ("first goal done") is followed by step 7 ("upgrade your waiters")
		if (VarManager.bolTutorial && VarManager.pasTutorial == 6 && TutorialTextManager.finalText) {
			TutorialTextManager.finalText = false;
			Destroy(VarManager.popTexteObj.gameObject);
			VarManager.pasTutorial++;
			SaveLoadManager.Save();
			TextTutorial();
		}

		if (VarManager.bolTutorial && VarManager.pasTutorial >= 22) {
			VarManager.bolTutorial = false;
			LobbyManager.clickLevel = true;
			SaveLoadManager.Save();
		}

		// after the tutorial, the first advice on the lobby's advice icon (LobbyManager): its text points there
		// (TutorialTextManager) until the icon is tapped (MainManager.OpenAdvice)
		if (VarManager.bolTutorialAdvice && !VarManager.bolTutorialTornada && !VarManager.bolTutorialPop && VarManager.adviceObj.GetComponent<Image>().enabled
			&& !VarManager.bolPop && !VarManager.bolPopOther && !VarManager.bolFinal && !VarManager.animAvionBol) {
			VarManager.bolTutorialPop = true;
			TextTutorial();
		}
	}

	static void TextTutorial() {

		Instantiate(LobbyManager.popUp[9], Vector3.zero, LobbyManager.popUp[9].rotation);
	}
}
