/*
 * Cooks one pan item or one fryer donut. Start sets the cooking and burn times from Item's base
 * timers and the upgrade levels, places a timer prefab beside the slot, and plays sound 8. Update
 * counts the cooking time down, then the burn time. It writes "bun" and then "ars" into
 * BurgerDonutsPlayVar's per-slot state arrays.
 */
using UnityEngine;

public class CookBurgerDonuts : MonoBehaviour {

	public float cookingTime;
	public float timeRed;
	private float diferentaTime;
	private bool gataCook;
	private bool bolCook = true;

	public Sprite objGatit;
	public Sprite objArs;
	public Transform timerCookB;
	public Transform timerCookD;

	void Start () {

		gataCook = false;
		if (VarManager.bolTutorialBD) 
		{
			// The burger-donut tutorial uses a fixed 3 s cook for either item.
			cookingTime = 3f;
		}
		else if( name == "gogoasaBD(Clone)" )
		{
			// Each upgrade level above 1 shortens cooking by 0.5 s; for example, a base of 5 s at
			// level 3 gives 5 − 0.5 × 2 = 4 s. Donuts index the shared tables with offsets 22 and
			// 2, pan items with 18 and 0.
			cookingTime = Item.timerVerde [VarManager.intFriteuza + 22] - 0.5f * (VarManager.levelTimpGatitBD[VarManager.intFriteuza + 2] - 1);
		}
		else 
		{
			cookingTime = Item.timerVerde [VarManager.intTigaie + 18] - 0.5f * (VarManager.levelTimpGatitBD[VarManager.intTigaie] - 1);
		}

		if (name == "gogoasaBD(Clone)") 
		{
			// The burn margin instead grows by 0.5 s per level, so a base of 3 s at level 3 gives
			// 4 s.
			timeRed = Item.timerRosu [VarManager.intFriteuza + 14] + 0.5f * (VarManager.levelTimpGatitRedBD [VarManager.intFriteuza + 2] - 1);
			Vector3 posCLick = new Vector3 (BurgerDonutsPlayVar.listFriteuza [VarManager.intFriteuza].position.x - 0.15f,
			                                BurgerDonutsPlayVar.listFriteuza [VarManager.intFriteuza].position.y + 0.55f,
			                                0);
			
			Instantiate (timerCookD, posCLick, timerCookD.rotation);
		} 
		else 
		{
			timeRed = Item.timerRosu [VarManager.intTigaie + 12] + 0.5f * (VarManager.levelTimpGatitRedBD [VarManager.intTigaie] - 1) ;
			Vector3 posCLick = new Vector3(BurgerDonutsPlayVar.listTigaie[VarManager.intTigaie].position.x - 0.5f, 
			                               BurgerDonutsPlayVar.listTigaie[VarManager.intTigaie].position.y, 
			                               0);
			Instantiate(timerCookB, posCLick, timerCookB.rotation);
		}
		diferentaTime = cookingTime / 5f;

		if (VarManager.bolSound) 
		{
			ClientiManager._audioTigaie.GetComponent<PlaySounds> ().PlaySound (8, false);
		}
	}

	void Update () 
	{
		if (VarManager.bolLevel && ClientiManager.levelOn && bolCook) 
		{
			// Burn time only runs once the item is cooked, so it burns timeRed seconds after
			// turning done.
			if (gataCook == false) 
			{
				cookingTime -= Time.deltaTime;
			} 
			else 
			{
				timeRed -= Time.deltaTime;
			}
			if( name == "gogoasaBD(Clone)" )
			{
				// The slot is looked up every frame; -1 means the donut has left elemFriteuza, and
				// cooking stops for good.
				int k = System.Array.IndexOf (BurgerDonutsPlayVar.elemFriteuza, transform);
				if(cookingTime <= 0f && gataCook == false)
			    {
					if( k != -1)
					{
					  GetComponent<SpriteRenderer> ().sprite = objGatit;
						BurgerDonutsPlayVar.stareDonuts[k] = "bun";
					  gataCook = true;
					}
					else
					{
						bolCook = false;
					}
				}
				
				// In the tutorial, items never burn.
				if(!VarManager.bolTutorialBD)
				{
					if(timeRed <= 0f)
					{
						if( k != -1)
						{
							bolCook = false;
							GetComponent<SpriteRenderer> ().sprite = objArs;
							BurgerDonutsPlayVar.stareDonuts[k] = "ars";
							if(VarManager.bolSound)
							{
								ClientiManager._audioTigaie.GetComponent<PlaySounds> ().StopSound ();
							}
							Destroy (ClientiManager.listTimerCookDonuts[k].gameObject);
							
						}
						else
						{
							bolCook = false;
						}
					}
				}
			}
			else
			{
				// Pan items follow the same flow, using elemTigaie, stareFriptura and
				// listTimerCook.
				int i = System.Array.IndexOf (BurgerDonutsPlayVar.elemTigaie, transform);
				if(cookingTime <= 0f && gataCook == false)
				{
					if( i != -1)
					{
						GetComponent<SpriteRenderer> ().sprite = objGatit;
						BurgerDonutsPlayVar.stareFriptura[i] = "bun";
						gataCook = true;
					}
					else
					{
						bolCook = false;
					}
				}
				
				if(!VarManager.bolTutorialBD)
				{
					if(timeRed <= 0f)
					{
						if( i != -1)
						{
							bolCook = false;
							GetComponent<SpriteRenderer> ().sprite = objArs;
							BurgerDonutsPlayVar.stareFriptura[i] = "ars";
							if(VarManager.bolSound)
							{
								ClientiManager._audioTigaie.GetComponent<PlaySounds> ().StopSound ();
							}
							Destroy (ClientiManager.listTimerCook[i].gameObject);
							
						}
						else
						{
							bolCook = false;
						}
					}
				}
			}
		}
	}
}
