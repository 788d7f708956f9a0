using UnityEngine;

public class DataSaveGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        VarManager.goDataSave = gameObject;


    }
}
