/*
 * Shows a shop pop-up for tornado power-ups. Start sets two coin prices, places the pop-up 20
 * units left of the lobby camera, or at x = -10 in other scenes, and tweens it in while it grows
 * from 0.1 to 0.8 scale. When that tween ends, a static flag lets Update spawn an idle effect
 * above a random pack every 0.8 seconds. Button presses either close the pop-up, which resets the
 * shared flags, resumes the level and destroys the canvas, or spend coins on 1 or 5 power. Update
 * also polls Purchaser for the end of an in-app purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Firebase;
using Firebase.Analytics;

public class PopGetPowerup : MonoBehaviour {

	public Transform[] animIdle, pack;

	Transform popGet;
	Canvas popCanvas;

	float timpAnim = 0.5f;
	int butAles, animAles, directie, distanta;

	int[] pricePack;

	bool bolCumpara;

    AbstractGoTween _tweenScale;
    Vector3 vectPoz;

	void Start () {

		popGet = this.transform;
		popCanvas = this.transform.parent.GetComponent<Canvas>();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;

		transform.localScale = new Vector3(0.1f, 0.1f, 0);

		// Button cases 1 and 2 read pricePack[i-1], so button 1 costs 1000 and button 2 costs
		// 3500.
		pricePack = new int[] {1000, 3500};
		bolCumpara = false;

		// pack must have no more than two entries, because pricePack holds only two prices.
		for (int i = 0; i < pack.Length; i++) {
			pack[i].GetComponentInChildren<Text>().text = "" + pricePack[i];
		}

		if(SceneManager.GetActiveScene().name == "Lobby"){
		    popGet.position = new Vector3(VarManager.positionCamera.x - 20, popGet.position.y, 0);
		}
		else{
			popGet.position = new Vector3(-10, popGet.position.y, 0);
		}
	
		StartLoadPop();

	}//void Start () {}

	void StartLoadPop(){

		popCanvas.enabled = true;
		VarManager.bolPopPower = true;//pentru animatie maner

		if(SceneManager.GetActiveScene().name == "Lobby"){
			_tweenScale = Go.to(popGet, 0.5f, new GoTweenConfig()
				.scale( 0.8f )
				.position( new Vector3( VarManager.positionCamera.x, VarManager.positionCamera.y, 0), false)
				.setEaseType( GoEaseType.ElasticOut )
			);
		}
		else{
			_tweenScale = Go.to(popGet, 0.5f, new GoTweenConfig()
				.scale( 0.8f )
				.position( new Vector3( 0, 0, 0), false)
				.setEaseType( GoEaseType.ElasticOut )
			);
		}


			// Idle effects begin only after the entry tween ends, and animAles restarts at 0.
			_tweenScale.setOnCompleteHandler( c => {
				VarManager.bolAnimObjPop = true;//pentru animatie pop
				bolAnimIdle = true;
				animAles = 0;

			});


	}//void StartLoadPop(){}

	void AnimIdle(){
		// Integer Random.Range excludes its upper bound, so butAles and directie are 0 or 1 and
		// distanta is 0, 1 or 2. For example, directie 1 with distanta 2 puts the effect 0.8 left
		// of the pack and 1.5 above it.
		butAles = Random.Range(0,2);
		directie = Random.Range(0,2); //dreapta-stanga
		distanta = Random.Range(0,3);

		if(directie == 0){
			vectPoz = new Vector3(pack[butAles].transform.position.x + (0.4f * distanta), pack[butAles].transform.position.y + 1.5f, 0);
		}
		else{
			vectPoz = new Vector3(pack[butAles].transform.position.x - (0.4f * distanta), pack[butAles].transform.position.y + 1.5f, 0);
		}

		Instantiate(animIdle[0], vectPoz, animIdle[0].rotation);

		// animAles alternates 0, 1, 0, 1 on each call.
		if(animAles < 1){
			animAles++;
		}
		else{
			animAles = 0;
		}

	}//void AnimIdle(){}

	/// <summary>
	/// Static, so it is shared by every instance. The entry tween sets it and the close button
	/// clears it.
	/// </summary>
	public static bool bolAnimIdle = false;

	void Update () {

		// The first effect appears after the initial 0.5 seconds, and later effects follow every
		// 0.8 seconds.
		if(bolAnimIdle){
			timpAnim -= Time.deltaTime;
			if(timpAnim < 0){
				AnimIdle();
				timpAnim = 0.8f;
			}
		}


		// While bolCumpara is set, checks every frame until Purchaser reports the purchase
		// finished, then acts on the result only once.
		if(bolCumpara){
			if(Purchaser.finalCumpara){
				bolCumpara = false;
				if(Purchaser.succesBol){
					FinalBuyPack();
				}else{
					Debug.Log("Nu poate sa cumpere!!!");
				}				
			}
		}


	}//void Update () {}


	public void triggerMenuBehaviorOther(int i){

	    switch (i) {
	    	case 0: //X close

			    Time.timeScale = 1f;
				AnimScalePos.animBol = false;
				bolAnimIdle = false;
                _tweenScale = Go.to(popGet, 0.5f, new GoTweenConfig()
                    .scale(0.1f)
                    .setEaseType( GoEaseType.ElasticIn )
                );

                // The scene-dependent reset runs only after the shrink tween finishes, and the
                // canvas is destroyed last.
                _tweenScale.setOnCompleteHandler( c => {

					if(SceneManager.GetActiveScene().name == "Lobby"){
					    popGet.position = new Vector3(VarManager.positionCamera.x - 20, popGet.position.y, 0);
					}
					else{
						popGet.position = new Vector3(-20f, popGet.position.y, 0); 

						// Outside the lobby the level resumes unless it has already failed.
						if(!VarManager.bolFinalFail){
						    ClientiManager.levelOn = true;
							ClientiManager.GetTimeVideo();
						}
					}

					if(VarManager.bolPop){
						PopPlayManager.VerificaPower();
					}

					//animatii manager
					VarManager.bolAnimObjPop = false;

					//exit putere
					VarManager.bolPopPower = false;

					//refresh butoane pachete putere
					PowerFillManager.UpdateButtonFill();

                    Destroy(popCanvas.transform.gameObject);
                });   

	    	break;

			case 1: // small pack
			case 2: // big pack

				// The pack is bought only if scor covers its price. For example, choosing the 3500
				// pack with scor 3000 opens the no-coins pop-up.
				if(pricePack[i-1] <= VarManager.scor){
					switch(i-1){
						case 0:
							VarManager.power += 1;
							Analytics.CustomEvent("tornado_bought1");

							try {
                                FirebaseAnalytics.LogEvent("coins_used_tornado_x1");
                            }catch{

                            }
						break;

						case 1:
							Analytics.CustomEvent("tornado_bought5");
							VarManager.power += 5;

							try {
                                FirebaseAnalytics.LogEvent("coins_used_tornado_x5");
                            }catch{

                            }
						break;
					}


					// Coins are deducted after the power is credited, then saved and shown rounded
					// up.
					VarManager.scor -= pricePack[i-1];

					//salvare si actualizare value coins
					SaveLoadManager.Save();
					VarManager.coinsButton.GetComponentInChildren<Text>().text = "" + Mathf.Ceil(VarManager.scor);

					//refresh butoane pachete putere
					PowerFillManager.UpdateButtonFill();


				}
				else{
					Time.timeScale = 1f;
					openPopNoCoins();

				}
			break;



	    }

		// Saves for every index, including close.
		SaveLoadManager.Save();

	}//public void triggerMenuBehaviorOther(int i){}			


	private void FinalBuyPack(){//called after user's purchase sucessful

		VarManager.inAppBol = true;
		SaveLoadManager.Save();
	}//void FinalBuyPack(){}


	private void openPopNoCoins(){
		Vector3 vectPoz = new Vector3(0f, 0f, 0f);
		Instantiate (LobbyManager.popUp[13], vectPoz, LobbyManager.popUp[13].rotation);
	}//void openPopNoCoins(){}


	/// <summary>
	/// Grants one power and saves at once.
	/// </summary>
	private void OnShowCompleted() {
		VarManager.power += 1;
		SaveLoadManager.Save();
	}//void OnShowCompleted() {}


}//public class PopGetPowerup : MonoBehaviour {}
