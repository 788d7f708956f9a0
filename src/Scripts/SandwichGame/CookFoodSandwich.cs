/*
 * Runs the cooking countdown for one food item in the sandwich level. Start picks a branch by the
 * object's clone name, sets cookingTime and timeRed from the Item tables and VarManager upgrade
 * levels (or 3 seconds in the tutorial), and spawns a timer object next to the item's station.
 * While the level runs, Update counts cookingTime down, then timeRed once the item is done. At
 * zero it changes the sprites and writes "bun" or "ars" into the shared SandwichPlayVar state
 * arrays, at the item's index in elemTigaie or elemCuptor.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using Firebase.Analytics;

public class CookFoodSandwich : MonoBehaviour
{
	public float cookingTime;
	public float timeRed;
	private float diferentaTime;
	public Sprite objGatit;
	public Sprite objGatit2;
	public Transform objGata;
	public Transform timerCook;
	public Transform timerCartofi;
	private bool bolTween;
	/// <summary>
	/// While false, Update counts nothing down; cooking is either paused or finished for good.
	/// </summary>
	private bool bolCook = true;
	/// <summary>
	/// Once true, the countdown switches from cookingTime to timeRed, so the item can go on to
	/// burn.
	/// </summary>
	private bool gataCook;
	/// <summary>
	/// The cuptor slot taken in Start; Update later reads stareCuptor at this slot to resume
	/// cooking.
	/// </summary>
	private int indexThis;
	private void Start ()
	{
		gataCook = false;
		if (name == "paineCruda(Clone)") 
			{
				if (VarManager.bolTutorialSandwich)
							{
								cookingTime = 3;
							}
							else
							{
								// Each toaster level above 1 removes half a second, e.g. level 3
								// gives timerVerde[17] minus 1.
								cookingTime = Item.timerVerde[17] - 0.5f * (VarManager.levelToaster - 1);
							}
							// Each upgrade level above 1 adds half a second, so level 3 gives
							// timerRosu[11] plus 1.
							timeRed = Item.timerRosu[11] + (0.5f * (VarManager.levelTimpGatitRedS[5] - 1));
								Instantiate(timerCartofi,new Vector3(1.4f,-1.5f,0),timerCartofi.rotation);
		}
		else if (name == "croissantCrud(Clone)")
		{
				indexThis = VarManager.intCuptor;
					if (VarManager.bolTutorialSandwich)
							{
								cookingTime = 3;
							}
							else
							{
								// The slot number is shifted into each table, e.g. intCuptor 0
								// reads timerVerde[14] and levelTimpGatitS[2].
								cookingTime = Item.timerVerde[VarManager.intCuptor + 14] - 0.5f * (VarManager.levelTimpGatitS[VarManager.intCuptor + 2] - 1);
							}
							timeRed = Item.timerRosu[VarManager.intCuptor + 8] + (0.5f * (VarManager.levelTimpGatitRedS[VarManager.intCuptor + 2] - 1));
					
					// This item starts paused; Update sets bolCook again only when its slot reads
					// "full".
					bolCook = false;
					Vector3 positionTimer = new Vector3(SandwichPlayVar.listCuptor[indexThis].position.x + 0.7f,SandwichPlayVar.listCuptor[indexThis].position.y + 0.26f,0);
					Instantiate(timerCook,positionTimer,timerCook.rotation);
		}
		else
		{
			if (VarManager.bolTutorialSandwich)
							{
								cookingTime = 3;
							}
							else
							{
								cookingTime = Item.timerVerde[VarManager.intTigaie + 10] - 0.5f * (VarManager.levelTimpGatitS[VarManager.intTigaie] - 1);
							}
							timeRed = Item.timerRosu[VarManager.intTigaie + 6] + (0.5f * (VarManager.levelTimpGatitRedS[VarManager.intTigaie] - 1));
					Vector3 positionTimer = new Vector3(SandwichPlayVar.listTigaie[VarManager.intTigaie].position.x - 0.55f,SandwichPlayVar.listTigaie[VarManager.intTigaie].position.y +  0.18f,0);
					Instantiate(timerCook,positionTimer,timerCook.rotation);
		}
		diferentaTime = cookingTime/5;
		if(VarManager.bolSound)
		{
		 	if(name == "ouCrud(Clone)")
		 	{
		 		ClientiManager._audioFriteuza.GetComponent<PlaySounds>().PlaySound(8,false);
		 	}
		}
		
		
	}
	
	private void Update ()
	{

		// Both flags must hold, otherwise every countdown freezes.
		if(VarManager.bolLevel && ClientiManager.levelOn)
		{
			if(bolCook)
			{
			if(!gataCook)
			{
			cookingTime -= Time.deltaTime;
			}else
			{
			timeRed -= Time.deltaTime;
			}
			
			if(name == "paineCruda(Clone)")
			{
				// The cooked sprites appear one second before the cooking ends.
				if(cookingTime <= 1 && !gataCook)
				{
					GetComponent<SpriteRenderer>().sprite = objGatit;
					transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = objGatit2;
				}
				
				if(cookingTime <= 0)
				{
					bolCook = false;
					SandwichPlayVar.toaster = "bun";
					transform.position  = new Vector3(transform.position.x,transform.position.y + 0.2f,0);
					transform.GetChild(0).transform.position  = new Vector3(transform.GetChild(0).transform.position.x - 0.05f,transform.GetChild(0).transform.position.y - 0.085f,0);
					// The paineCruda branch has no burn phase: gataCook is never set, and cooking
					// stops at this point.
					ClientiManager.FinalToaster();

					bolTween = false;
				}
				
			
			}
			else if(name == "ouCrud(Clone)")
			{
				
				// Looked up every frame; a value of -1 means the item has left the elemTigaie
				// array, so cooking stops without writing any state.
				int index = Array.IndexOf(SandwichPlayVar.elemTigaie,transform);

				if(cookingTime <= 0 && !gataCook)
				{
					if(index != -1)
					{
						GetComponent<SpriteRenderer>().sprite = objGatit;
						
						SandwichPlayVar.stareFriptura[index] = "bun";
						gataCook = true;
					}else
					{
						bolCook = false;
					}
				}
				// In the tutorial nothing burns, because timeRed is never checked.
				if(!VarManager.bolTutorialSandwich)
				{
					if(timeRed <= 0)
					{
						if(index != -1)
						{
						bolCook = false;
						GetComponent<SpriteRenderer>().sprite = objGatit2;
						
						SandwichPlayVar.stareFriptura[index] = "ars";
						if(VarManager.bolSound)
						{
							ClientiManager._audioFriteuza.GetComponent<PlaySounds>().StopSound();
						}
						Destroy(ClientiManager.listTimerCook[index].gameObject);
						}else
						{
							bolCook = false;
						}
					}
				}
			
			}else
			{
				
				int index = Array.IndexOf(SandwichPlayVar.elemCuptor,transform);
				// The countdown is held while this slot is "tween" or "empty", but it still runs
				// for an item with no slot.
				if(index == -1 || (SandwichPlayVar.stareCuptor[index] != "tween" && SandwichPlayVar.stareCuptor[index] != "empty"))
				{

					if(cookingTime <= 0 && !gataCook)
				{
					if(index != -1)
					{
						if(VarManager.bolTutorialSandwich)
						{
							ClientiManager.ShowPopText();
						}
						GetComponent<SpriteRenderer>().sprite = objGatit;
						
						SandwichPlayVar.stareCuptor[index] = "bun";
						gataCook = true;
					}else
					{
						bolCook = false;
					}
				}
				if(!VarManager.bolTutorialSandwich)
				{
					if(timeRed <= 0)
					{
						if(index != -1)
						{
						bolCook = false;
						// A burnt item in the cuptor is tinted orange instead of getting a new
						// sprite.
						GetComponent<SpriteRenderer>().color = new Color(1,0.5f,0);
						
						SandwichPlayVar.stareCuptor[index] = "ars";
						
						Destroy(ClientiManager.listTimerCookCuptor[index].gameObject);
						}else
						{
							bolCook = false;
						}
					}
					}
				}
			
			}
			}
			else
			{
			// Only the croissantCrud item can be paused and then resumed here.
			if(name == "croissantCrud(Clone)")
			{
				if(SandwichPlayVar.stareCuptor[indexThis] == "full")
				{
					bolCook = true;
				}
			}
			}
		}
		

	}
}
