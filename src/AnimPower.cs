/*
 * Fills the attached Image from empty to full at 5 percent per frame, reaching full after 20
 * frames, then destroys the parent object on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimPower : MonoBehaviour {
    private Image fillImg;
    private float proccIn;

	void Start () {
		fillImg = GetComponent<Image>();
		proccIn = 0;
		fillImg.fillAmount = proccIn;	
	}
	
	// Update is called once per frame
	void Update () {
		if(proccIn < 100){
		    proccIn+=5f;
		    fillImg.fillAmount = proccIn/100f;
		 }else{
			Destroy(this.transform.parent.gameObject);
		}
	}
}
