using UnityEngine;

public class LoadCoonectFB : MonoBehaviour
{
    private static DataSave dataSever;

    [System.Serializable]
    class PlayerDataConnectFB
    {
        public bool firstConnectBol;
        public string userNameConnect;
    }

    public static void ConnectServer()
    {
        dataSever = VarManager.goDataSave.AddComponent<DataSave>();
        dataSever.Connect("https://connect.savegame.example", "GAME_ID_PLACEHOLDER", VarManager.userName);
    }

    public static void Save()
    {
        dataSever = VarManager.goDataSave.AddComponent<DataSave>();
        var data = new PlayerDataConnectFB();
        data.firstConnectBol = VarManager.firstConnectBol;
        data.userNameConnect = "ConnectUser";
        dataSever.Save(data);
    }

    public static void Load()
    {
        ConnectServer();
        var data = new PlayerDataConnectFB();
        dataSever.GetAndWait(data);
        Debug.Log("data.userNameConnect:     " + data.userNameConnect);

        if (data.userNameConnect == null)
        {
            VarManager.firstConnectBol = true;
            Debug.Log("Este la prima conectare!!!!!!!!");
        }
        else
        {
            VarManager.firstConnectBol = data.firstConnectBol;
        }

        FacebookClassManager.LoadDataAfterConnect();
    }
}
