using UnityEngine;

public class Anim_dozator : MonoBehaviour
{
    float timpAnim = 4;

    int tmpIndex;
    GameObject _audioS;

    // Start is called before the first frame update
    void Start()
    {
        // The cup index is captured at spawn, so later changes to VarManager.intPahar don't change
        // which cup gets filled.
        tmpIndex = VarManager.intPahar;
        _audioS = GameObject.FindGameObjectWithTag("AudioDozator");
        if (VarManager.bolSound)
        {
            _audioS.GetComponent<PlaySounds>().PlaySound(3, false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        timpAnim -= Time.deltaTime;
        if (timpAnim < 0)
        {
            // Destroy takes effect at the end of the frame, so the line below still runs, 4 s
            // after Start.
            Destroy(gameObject);
            BurgerPlayVar.starePahare[tmpIndex] = "full";
        }
    }
}
