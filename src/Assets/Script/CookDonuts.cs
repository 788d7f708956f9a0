/*
 * Runs one donut through a timed cook in a fryer slot. Start sets the cooking and burn times from
 * the selected fryer's upgrade levels, spawns a timer above the fryer and plays a sound. Update
 * counts down the cooking time, then the burn time. When cooking ends, the sprite switches and the
 * slot's entry in DonutsPlayVar.stareDonuts becomes "bun". When the burn time ends, the entry
 * becomes "ars", the donut is tinted orange, the sound stops and the slot's timer is destroyed.
 */
using UnityEngine;

public class CookDonuts : MonoBehaviour {
	public float cookingTime;
	public float timeRed;
	float diferentaTime;
	public Sprite objGatit;
	public Sprite objArs;
	public Transform timerCook;

	bool gataCook;
	bool bolCook = true;

	// Use this for initialization
	void Start () {
		gataCook = false;


		if (VarManager.bolTutorialDonuts) {
			cookingTime = 3f;
		}
		else {
			// Each cook-speed level above 1 takes 0.5 seconds off the base green time, so level 3
			// cuts 1 second.
			cookingTime = Item.timerVerde [VarManager.intTigaie+5]-0.5f*(VarManager.levelTimpGatitD [VarManager.intTigaie]-1);
		}

		// Each burn level above 1 adds 0.5 seconds before the donut burns.
		timeRed = Item.timerRosu [VarManager.intTigaie+2]+0.5f*(VarManager.levelTimpGatitRedD[VarManager.intTigaie]-1);

		Vector3 pozTimer = new Vector3 (DonutsPlayVar.listFriteuza[VarManager.intTigaie].position.x-0.15f, DonutsPlayVar.listFriteuza[VarManager.intTigaie].position.y+0.55f, 0f);
		Instantiate (timerCook, pozTimer, timerCook.rotation);

		diferentaTime = cookingTime / 5f;

		if (VarManager.bolSound) {
			ClientiManager._audioTigaie.GetComponent<PlaySounds>().PlaySound (8, false);
		}
	}

	// Update is called once per frame
	void Update () {
		if (VarManager.bolLevel && ClientiManager.levelOn && bolCook){
			if (gataCook == false)
			{
				cookingTime -= (Time.deltaTime);
			}
			else
			{
				timeRed -= (Time.deltaTime);
			}

			// A result of -1 means the donut is no longer in a fryer slot, and either branch then
			// clears bolCook, which stops all timing.
			int indice = System.Array.IndexOf (DonutsPlayVar.elemFriteuza, transform);

			if (cookingTime <= 0 && gataCook == false)
			{
				if (indice != -1) {
					if (VarManager.bolTutorialDonuts) {
						ClientiManager.ShowArrow ();
					}
					GetComponent<SpriteRenderer> ().sprite = objGatit;
					DonutsPlayVar.stareDonuts [indice] = "bun";
					gataCook = true;
				} else {
					bolCook = false;
				}
			}

			// In the tutorial, the donut can only burn during tutorial step 1 in slot 1.
			if (VarManager.bolTutorialDonuts == false || (ClientiManager.pasTutorialLevel == 1 && indice == 1)){
				if (timeRed <= 0)
				{
					if (indice != -1) {
						bolCook = false;
						GetComponent<SpriteRenderer> ().sprite = objArs;
						GetComponent<SpriteRenderer> ().color = new Color (1f, 0.5f, 0f);
						DonutsPlayVar.stareDonuts [indice] = "ars";

						if (VarManager.bolSound) {
							ClientiManager._audioTigaie.GetComponent<PlaySounds> ().StopSound ();
						}
						Destroy (ClientiManager.listTimerCook [indice].gameObject);
					} else {
						bolCook = false;
					}
				}
			}
		}
	}
}
