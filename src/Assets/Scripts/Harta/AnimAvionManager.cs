using UnityEngine;

public class AnimAvionManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(this.transform.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
        {
            HartaGameManager.FinalAnimAvion();
            Destroy(this.transform.gameObject);
        }
    }
}
