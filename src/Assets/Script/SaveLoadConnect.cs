/*
 * Persists the connection flag, user name and first-connect flag from VarManager to a binary file
 * under Application.persistentDataPath and restores them. Save copies the static fields into a
 * serializable holder. Load reads the holder back, or sets defaults when no file exists yet.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary; //pentru salvare
using System.IO; //pentru salvare

public class SaveLoadConnect : MonoBehaviour
{
    /// <summary>
    /// Marked serializable so BinaryFormatter can write it; Save and Load must fill and read the
    /// same three fields.
    /// </summary>
    [System.Serializable]
    private class PlayerDataConnect
    {
        public bool connectFB;
        public string userName;
        public bool firstConnect;
    }
    public static void Save()
    {
        BinaryFormatter b = new BinaryFormatter();
        using FileStream f = File.Create(Application.persistentDataPath + "/dataConnect1.dat");
        PlayerDataConnect p = new PlayerDataConnect();
        //salvare date
        p.connectFB = VarManager.connectFB;
        p.userName = VarManager.userName;
        p.firstConnect = VarManager.firstConnectBol;
        b.Serialize(f, p);
        f.Close();

    }
    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/dataConnect1.dat"))
        {
            BinaryFormatter b = new BinaryFormatter();
            using FileStream f = File.Open(Application.persistentDataPath + "/dataConnect1.dat", FileMode.Open);
            PlayerDataConnect p = (PlayerDataConnect)b.Deserialize(f);
            f.Close();
            //incarcare date
            VarManager.connectFB = p.connectFB;
            VarManager.userName = p.userName;
            VarManager.firstConnectBol = p.firstConnect;
        }
        else
        {
            // No file yet: start unlinked, with an empty name and the first-connect flag set.
            VarManager.connectFB = false;
            VarManager.userName = string.Empty;
            VarManager.firstConnectBol = true;
        }
    }
}
