/*
 * On start, adds this object to the request list of the client slot chosen by
 * ClientiManager.slotLiber, then hides its own sprite and every child sprite.
 */
using UnityEngine;

public class Retete : MonoBehaviour {

	void Start () {
        ClientiManager.comenziCeruteAll[ClientiManager.slotLiber].Add(transform);
        SpriteRenderer[] spriteRenderers = transform.GetComponentsInChildren<SpriteRenderer>();
        transform.GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            spriteRenderers[i].enabled = false;
        }
	}
}
