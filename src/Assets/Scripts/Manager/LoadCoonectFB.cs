/*
 * Static helpers that move the connect state through a DataSave component on
 * VarManager.goDataSave. Load connects with VarManager.userName and blocks for the stored record.
 * It sets VarManager.firstConnectBol from that record and then calls
 * FacebookClassManager.LoadDataAfterConnect. Save posts the current flag.
 */
using UnityEngine;

public class LoadCoonectFB : MonoBehaviour
{
    private static DataSave dataSever;
    public static string urlServer = "https://connect.savegame.example"; //server URL (a setting: the save server that keeps the cloud saves)

    [System.Serializable]
    class PlayerDataConnectFB
    {
        public bool firstConnectBol;
        public string userNameConnect;
    }

    public static void ConnectServer()
    {
        if (dataSever == null)
        {
            dataSever = VarManager.goDataSave.AddComponent<DataSave>();
        }
        dataSever.Connect(urlServer, "GAME_ID_PLACEHOLDER", VarManager.userName);
    }

    public static void Save()
    {
        // A new component is added on every call and Connect is never called on it. It can only
        // send if DataSaveStorage already holds connection data, so ConnectServer must have run
        // earlier.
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
        // When no answer comes, firstConnectBol is left unchanged and LoadDataAfterConnect is not
        // called.
        if (!dataSever.GetAndWait(data))
        {
            //serverul nu a raspuns: contul nu se conecteaza si nimic nu urca peste salvarea de pe server
            return;
        }
        Debug.Log("data.userNameConnect:     " + data.userNameConnect);

        // A fresh PlayerDataConnectFB has a null user name, and JsonUtility.FromJsonOverwrite
        // leaves fields missing from the JSON untouched. So null here means no stored record named
        // a user, which counts as a first connection.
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
