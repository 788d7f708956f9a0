/*
 * Each spawned burger-donut piece slides down one unit over 0.2 s. Its transform is filed into a
 * shared BurgerDonutsPlayVar collection chosen by its clone name: pan, fryer, donut plate or
 * burger plate.
 */
using UnityEngine;

public class ClickObjBurgerDonuts : MonoBehaviour {

	private AbstractGoTween _tweenScale;
	private Vector3 vectorPos;

	void Start () {
		vectorPos = new Vector3(transform.position.x, transform.position.y - 1f, 0); 
		_tweenScale = Go.to(transform, 0.2f, new GoTweenConfig()
		                    .position(vectorPos, false) );
		
		if (name == "chiflaSusBD(Clone)") 
		{
			// The top bun stays invisible after spawning; nothing here turns it back on.
			GetComponent<SpriteRenderer> ().enabled = false;
		}

		if (name == "carneBD(Clone)") 
		{
			BurgerDonutsPlayVar.objTigaie.Add (transform);		
			BurgerDonutsPlayVar.elemTigaie[VarManager.intTigaie] = transform;
			// The meat's two child sprites appear only when the slide finishes.
			_tweenScale.setOnCompleteHandler( (c) =>
			                                 {
				transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
				transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
			} );
		} 
		else if( name == "gogoasaBD(Clone)" )
		{
			BurgerDonutsPlayVar.objFriteuza.Add (transform);
			BurgerDonutsPlayVar.elemFriteuza[VarManager.intFriteuza] = transform;
		}
		else if (name == "crema_albaBD(Clone)" || name == "crema_neagraBD(Clone)" || name == "crema_rozBD(Clone)" 
		         || name == "dec_ciocoBD(Clone)" || name == "dec_cocosBD(Clone)" || name == "dec_fructeBD(Clone)" ) 
		{
			BurgerDonutsPlayVar.objAllFarfurieDonuts[VarManager.intFarfurieD].Add (transform);
		}
		else
		{
			BurgerDonutsPlayVar.objAllFarfurie[VarManager.intFarfurie].Add (transform);
		}
	}
	
	void Update () {
		if (!VarManager.bolLevel) 
		{
			// This runs every frame while the level is off, so destroy can be called on an already
			// destroyed tween; any exception is ignored.
			try
			{
				_tweenScale.destroy ();
			}
			catch
			{
				
			}
		}
	}
}
