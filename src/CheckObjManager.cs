/*
 * Each instance counts one delivery to the client in the slot named by VarManager.slotClient,
 * updating ClientiManager's per-slot arrays. Start also times multi-item orders for a combo and
 * sets the slot state. After a short delay, Update either passes a complete order to
 * ClientiManager.verificaComenzi or sets the slot back to "full", then destroys the object. If the
 * level is not running, the object is destroyed at once.
 */
using UnityEngine;
using System;

public class CheckObjManager : MonoBehaviour {

	private int clientVerificat;
	private float timpCheck = 0.4f;
	/// <summary>
	/// True when the current station's tutorial is on (station 0 only at tutorial step 4); Update
	/// then advances the tutorial arrow after a partial delivery.
	/// </summary>
	private bool bolTutorial = false;
	void Start () 
	{
		bolTutorial = false;
		switch (VarManager.statieCurenta) 
		{
		case 0:
			if (VarManager.bolTutorial && VarManager.pasTutorial == 4) 
			{
				bolTutorial = true;
			}
			break;
		case 1:
			if (VarManager.bolTutorialDonuts) 
			{
				bolTutorial = true;
			}
			break;
		case 2:
			if (VarManager.bolTutorialSandwich) 
			{
				bolTutorial = true;
			}
			break;
		case 3:
			if (VarManager.bolTutorialBD) 
			{
				bolTutorial = true;
			}
			break;
		case 4:
			if (VarManager.bolTutorialHD) 
			{
				bolTutorial = true;
			}
			break;
		case 5:
			if (VarManager.bolTutorialPizza) 
			{
				bolTutorial = true;
			}
			break;
		}
		VarManager.checkObj = transform;
		// The slot is read once, so Update keeps working on this client even if
		// VarManager.slotClient changes before the delay ends.
		clientVerificat = VarManager.slotClient;
		ClientiManager.nrComenzi [clientVerificat] += 1;
		// For orders of two or more items, each delivery before the last marks the client as
		// served; a one-item order never sets this here.
		if (ClientiManager.elementeCerute [clientVerificat] > 1 && 
		    ClientiManager.nrComenzi [clientVerificat] < ClientiManager.elementeCerute [clientVerificat]) 
		{
			ClientiManager.servitClient [clientVerificat] = true;
		}

		// The first delivery stamps the time and the last one compares against it. For three items
		// delivered at 0 s and 1.2 s, 1.2 ≤ 1.5 sets combo, while 1.6 s would not. The
		// burger-donut and hot-dog tutorials force the combo on.
		if (ClientiManager.elementeCerute [clientVerificat] == 3) 
		{
			if (ClientiManager.nrComenzi [clientVerificat] == 1) 
			{
				ClientiManager.timeServire[clientVerificat] = DateTime.Now;
			}
			if (ClientiManager.nrComenzi [clientVerificat] == 3) 
			{
				DateTime now = DateTime.Now;
				double dif = (now - ClientiManager.timeServire[clientVerificat]).TotalSeconds;
				if (dif <= 1.5) 
				{
					ClientiManager.combo[clientVerificat] = true;
				}

				if( VarManager.bolTutorialBD && VarManager.statieCurenta == 3 )
				{
					ClientiManager.combo[clientVerificat] = true;
				}
				
				if(VarManager.bolTutorialHD && VarManager.statieCurenta == 4)
				{
					ClientiManager.combo[clientVerificat] = true;
				}
			}
		} 
		else if (ClientiManager.elementeCerute [clientVerificat] == 2)  
		{
			if (ClientiManager.nrComenzi [clientVerificat] == 1) 
			{
				ClientiManager.timeServire[clientVerificat] = DateTime.Now;
			}
			if (ClientiManager.nrComenzi [clientVerificat] == 2) 
			{
				DateTime now = DateTime.Now;
				double dif = (now - ClientiManager.timeServire[clientVerificat]).TotalSeconds;
				if (dif <= 1.5) 
				{
					ClientiManager.combo[clientVerificat] = true;
				}
			}
		}

		ClientiManager.stareSlot [clientVerificat] = "verificat";
		if (ClientiManager.nrComenzi [clientVerificat] == ClientiManager.elementeCerute [clientVerificat]) 
		{
			if(ClientiManager.listTweenTimer[clientVerificat] != null)
			{
				ClientiManager.listTweenTimer [clientVerificat].destroy ();
			}
			Destroy (ClientiManager.listTimer [clientVerificat].gameObject);
			ClientiManager.stareSlot [clientVerificat] = "verificatGata";
		}

		if (VarManager.bolSound) 
		{
			ClientiManager._audioS.GetComponent<PlaySounds> ().PlaySound (13, false);
		}
		// This overrides the field's 0.4 start value, so Update waits about 0.3 s.
		timpCheck = 0.3f;
	}
	
	// Update is called once per frame
	void Update () {
		if (VarManager.bolLevel) 
		{
			timpCheck -= Time.deltaTime;

			if(timpCheck < 0)
			{
				if (ClientiManager.nrComenzi [clientVerificat] == ClientiManager.elementeCerute [clientVerificat]) 
				{
					ClientiManager.verificaComenzi (clientVerificat);
				}
				else
				{
					// The order is still incomplete, so the slot goes back to "full" and, in the
					// tutorial, the next arrow step is shown.
					ClientiManager.stareSlot[clientVerificat] = "full";
					if(bolTutorial)
					{
						ClientiManager.bolShowArrow = true;
						ClientiManager.pasPrepFood++;
						ClientiManager.ShowArrow();
					}
				}
					Destroy (this.gameObject);
			}
		} 
		else 
		{
			Destroy(transform.gameObject);
		}
	}
}
