/*
 * Runs on each spawned hot-dog station item. Every item except the ketchup, mayo and two muffin
 * clones slides 1 unit down over 0.2 s through a GoKit tween. Each item then registers its
 * transform in a HotDogPlayVar slot or list chosen by its clone name. Update tears down the tween
 * once the level stops.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public class ClickObjHotDog : MonoBehaviour
{

    AbstractGoTween _tweenScale;
    Vector3 vectorPos;

    // Start is called before the first frame update
    void Start()
    {
        if (this.name != "ketchupHD(Clone)" && this.name != "maionezaHD(Clone)" && this.name != "muffin1HD(Clone)" && this.name != "muffin2HD(Clone)")
        {
            vectorPos = new Vector3(this.transform.position.x, this.transform.position.y - 1f, 0f);
            _tweenScale = Go.to(this.transform, 0.2f, new GoTweenConfig()
                .position(vectorPos));
        }

        if (this.name == "hotdog(Clone)")
        {
            HotDogPlayVar.objTigaie.Add(this.transform);
            // A hot dog goes both in the objTigaie list and in the slot at the current
            // VarManager.intTigaie.
            HotDogPlayVar.elemTigaie[VarManager.intTigaie] = this.transform;
        }
        else if (this.name == "cartofiHD(Clone)")
        {
            HotDogPlayVar.elemFriteuza[VarManager.intFriteuza] = this.transform;
            // The fryer index is copied now, so the completion handler marks the slot fries
            // arrived in, not whatever intFriteuza holds when the slide ends.
            int friteuza = VarManager.intFriteuza;
            _tweenScale.setOnCompleteHandler(c =>
            {
                HotDogPlayVar.stareFriteuza[friteuza] = "full";
            });
            
        }
        else if (this.name == "muffin1HD(Clone)")
        {
            HotDogPlayVar.cioco1 = this.transform;
            this.GetComponent<SpriteRenderer>().enabled = false;
        }
        else if(this.name == "muffin2HD(Clone)")
        {
            HotDogPlayVar.cioco2 = this.transform;
            this.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
			// Every other tweened item is appended to the list for the plate at
			// VarManager.intFarfurie.
			HotDogPlayVar.objAllFarfurie[VarManager.intFarfurie].Add(this.transform);
        }
    }

    void Update()
    {
        if (!VarManager.bolLevel)
        {
            try
            {
                // The four untweened items have a null _tweenScale, and the catch absorbs that as
                // well as any error from repeated destroys on later frames.
                _tweenScale.destroy();
            }
            catch { }
        }
    }
}
