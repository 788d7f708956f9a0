/*
 * Sets up each spawned sandwich item by its clone name, then animates it per frame. In Start an
 * item may slide down one unit, stay hidden briefly as a finished croissant, move into the
 * selected oven slot as a raw croissant, or start in the toaster as bread. Start also registers
 * the item in the matching SandwichPlayVar pan or plate list. While VarManager.bolLevel is true,
 * Update finishes the delayed reveal and the toaster drop; otherwise it tears down the slide
 * tween.
 */
using UnityEngine;

public class ClickObjSandwich : MonoBehaviour {

    private AbstractGoTween _tweenScale;
    public Sprite usaInchisa, cuptorAprins;
    private Vector3 vectorPos;
    private bool bolPaine, bolSandGata;
    private SpriteRenderer spriteRendererComponent;
    private int intCuptor;
    private float timpSand;

	void Start ()
    {
        // Names carry Unity's "(Clone)" suffix from instantiation; the listed items get their own
        // placement below instead of the one-unit drop.
        if(name != "croissantGata(Clone)" && name != "croissantJos(Clone)" && name != "croissantSus(Clone)" && name != "ouCrud(Clone)" 
            && name != "paineCruda(Clone)" && name != "croissantCrud(Clone)")
        {
            vectorPos = new Vector3(transform.position.x, transform.position.y - 1f, 0);
            _tweenScale = Go.to(transform, 0.2f, new GoTweenConfig().position(vectorPos));
        }
        
        if(name == "croissantGata(Clone)")
        {
            bolSandGata = true;
            timpSand = 0.3f;
            transform.GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }

        if (name == "croissantCrud(Clone)")
        {
            // The slot index is copied at spawn, so later changes to VarManager.intCuptor do not
            // redirect the completion handler.
            intCuptor = VarManager.intCuptor;
            SandwichPlayVar.objCuptor.Add(transform);
            SandwichPlayVar.elemCuptor[intCuptor] = transform;
            // The slot reads "tween" during the 0.2-second move and becomes "full" only after the
            // oven sprites are swapped.
            SandwichPlayVar.stareCuptor[intCuptor] = "tween";
            vectorPos = new Vector3(SandwichPlayVar.listCuptor[intCuptor].position.x+0.3f, SandwichPlayVar.listCuptor[intCuptor].position.y-0.05f, 0);
            _tweenScale = Go.to(transform, 0.2f, new GoTweenConfig().position(vectorPos));
            _tweenScale.setOnCompleteHandler(c =>
            {
                SandwichPlayVar.listCuptor[intCuptor].GetComponent<SpriteRenderer>().sprite = cuptorAprins;
                SandwichPlayVar.listCuptor[intCuptor].GetChild(0).GetComponent<SpriteRenderer>().sprite = usaInchisa;
                SandwichPlayVar.stareCuptor[intCuptor] = "full";
            });
        }

        if(name == "paineCruda(Clone)")
        {
            bolPaine = true;
            spriteRendererComponent = transform.GetChild(0).GetComponent<SpriteRenderer>();
            SandwichPlayVar.elemToaster = transform;
            SandwichPlayVar.toaster = "full";
        }

        // Raw eggs go to pan slot VarManager.intTigaie; every other item except raw croissant and
        // raw bread joins plate list VarManager.intFarfurie.
        if(name == "ouCrud(Clone)")//not to be added:   paineCruda(Clone)    croissantCrud(Clone)
        {
            SandwichPlayVar.objTigaie.Add(transform);
            SandwichPlayVar.elemTigaie[VarManager.intTigaie] = transform;
        }
        else if(name!="croissantCrud(Clone)" && name != "paineCruda(Clone)")
        {
            SandwichPlayVar.objAllFarfurie[VarManager.intFarfurie].Add(transform);
        }
 	}

	void Update () {
        if (VarManager.bolLevel)
        {
            if (bolSandGata)
            {
                // Keeps the finished croissant and its first child hidden for 0.3 seconds of
                // active level time.
                timpSand -= Time.deltaTime;
                if (timpSand < 0)
                {
                    bolSandGata = false;
                    transform.GetComponent<SpriteRenderer>().enabled = true;
                    transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            if (bolPaine)
            {
                // The slice drops 0.05 per frame while its child drifts up and right. Example:
                // starting at y = 0, it needs about 35 frames to reach -1.75.
                if (transform.position.y > -1.75f)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y - 0.05f, 0);
                    spriteRendererComponent.transform.position = new Vector3(spriteRendererComponent.transform.position.x + 0.005f, spriteRendererComponent.transform.position.y + 0.0085f, 0);
                }
                else
                {
                    // The toaster was already marked "full" in Start; it is set again when the
                    // drop ends.
                    SandwichPlayVar.toaster = "full";
                    bolPaine = false;
                }
            }
        }
        else
        {
            // This branch runs every frame while the level is inactive. Finished, top, bottom and
            // raw croissants other than croissantCrud, plus raw eggs and raw bread, never get a
            // slide tween, so _tweenScale stays null for them and the empty catch absorbs the
            // resulting exception.
            try
            {
                _tweenScale.destroy();
            }
            catch
            {
            }
        }
	}
}
