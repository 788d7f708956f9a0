using UnityEngine;

// The cloud save: the player's progress kept on the save server (through DataSave) for the connected Facebook account.
public class SaveLoadServerManager : MonoBehaviour
{
    //salvarea asa cum o tine serverul (JsonUtility: campuri publice)
    [System.Serializable]
    public class PlayerDataServer
    {
        public bool firstConnectBol;    // read back by LoadCoonectFB.Load from the same record
        public string userNameConnect;
        public float scor;
        public int stars;
        public int level;
        public int[] levelsValue;
        public int[] valueMaps;
    }

    public static PlayerDataServer data = new PlayerDataServer();

    private static bool bolDownload;   // the server's save is on its way: nothing is uploaded over it

    //the DataSave of the connected account (LoadCoonectFB.ConnectServer keeps the server, game and user in DataSaveStorage)
    public static DataSave DataServer()
    {
        if (!DataSaveStorage.connected)
        {
            LoadCoonectFB.ConnectServer();
        }
        if (VarManager.dataSever == null)
        {
            VarManager.dataSever = VarManager.goDataSave.AddComponent<DataSave>();
        }
        VarManager.dataSever.UpdateFromDataSaveStorage();
        return VarManager.dataSever;
    }

    public static void Save()
    {
        //the player has not yet chosen between the server's save and the device's (PopSaveLoadData)
        if (bolDownload || (VarManager.popSaveLoad != null && VarManager.popSaveLoad.enabled))
        {
            return;
        }

        PlayerDataServer p = new PlayerDataServer();
        //salvare date
        p.firstConnectBol = VarManager.firstConnectBol;
        p.userNameConnect = "ConnectUser";
        p.scor = VarManager.scor;
        p.stars = VarManager.stars;
        p.level = VarManager.level;
        p.levelsValue = VarManager.levelsValue;
        p.valueMaps = VarManager.valueMaps;

        DataServer().Save(p);
    }

    //download the server's save into data; DataSave calls VerifyFirstLoad when it has arrived
    public static void Load()
    {
        bolDownload = true;
        data = new PlayerDataServer();
        DataServer().Get(data);
    }

    public static void VerifyFirstLoad()
    {
        bolDownload = false;
        VarManager.connectFB = true;
        VarManager.changeFbStatus = true;
        VarManager.butFb = 0;
        SaveLoadConnect.Save();

        if (data.levelsValue != null)
        {
            //the server holds a save: the player chooses it or the device's
            VarManager.bolLoadServer = true;
            VarManager.popSaveLoad.enabled = true;
        }
        else
        {
            //nothing saved on the server yet: the device's save goes up
            SaveLoadManager.Save();
        }
    }

    public static void LoadDateServer()
    {
        //incarcare date
        VarManager.scor = data.scor;
        VarManager.stars = data.stars;
        VarManager.level = data.level;
        VarManager.levelsValue = data.levelsValue;
        if (data.valueMaps != null)
        {
            VarManager.valueMaps = data.valueMaps;
        }

        SaveLoadManager.Save();
    }
}
