/*
 * Slides the object 11 units right over 3 seconds with a tween and destroys it when the tween
 * completes; meanwhile, each frame it serves client slots 0 to 2 as its x passes each slot's
 * ClientiManager.pozX entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class AnimTornade : MonoBehaviour {

	AbstractGoTween _tweenTornade;
	int slotVerif = 0;
    Vector3 vectFinal;
    
    void Start () {
		slotVerif = 0;
		vectFinal = new Vector3(this.transform.position.x + 11, this.transform.position.y, 0f);
    	_tweenTornade = Go.to(transform, 3f, new GoTweenConfig().position(vectFinal));
    	_tweenTornade.setOnCompleteHandler( ( c ) => {
    	    Destroy(this.gameObject);
		});
    }
	
	void Update () {
	    if(slotVerif<3){
            // Slots are checked in order, at most one per frame.
            if(this.transform.position.x>=ClientiManager.pozX[slotVerif]){
                ClientiManager.ServeClients(slotVerif);
                slotVerif++;
            }
        }
	}
}
