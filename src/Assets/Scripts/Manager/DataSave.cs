/*
 * Saves, loads and deletes JSON game data on an HTTP server keyed by a game id and a user id.
 * Connect stores the server address and ids both on the component and in the static
 * DataSaveStorage, so components added later can pick them up through CanConnect. Save posts the
 * object as JSON. Get downloads asynchronously, overwrites the object's fields, then resumes time
 * and calls SaveLoadServerManager.VerifyFirstLoad. GetAndWait blocks for the same download. Every
 * operation does nothing when CanConnect is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;

public class DataSave : MonoBehaviour
{
    /// <summary>
    /// Static, so only the first instance's GameObject is marked to survive scene loads. Later
    /// instances are left as normal objects.
    /// </summary>
    private static bool created = false;

    // server configuration
    public string instanceGame;
    public string instanceUser;
    public string data;
    public bool connected = false;
    /// <summary>
    /// Each request appends an endpoint path such as "/unitysave.php" to this value.
    /// </summary>
    public string url = "https://connect.savegame.example/unitysave.php"; //server URL

    void Awake()
    {

        ///Make the game object persistent
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;
            Debug.Log("Awake: " + this.gameObject);
        }
    }

    //Connect to the server with the given parameters
    public void Connect(string serverURL, string gameID, string userID)
    {
        url = serverURL;
        instanceGame = gameID;
        instanceUser = userID;
        connected = true;

        DataSaveStorage.url = serverURL;
        DataSaveStorage.instanceGame = gameID;
        DataSaveStorage.instanceUser = userID;
        DataSaveStorage.connected = true;


    }
    //Update the data from the DataSaveStorage
    public void UpdateFromDataSaveStorage()
    {
        if (DataSaveStorage.connected) { 
            this.url = DataSaveStorage.url;
            this.instanceGame = DataSaveStorage.instanceGame;
            this.instanceUser = DataSaveStorage.instanceUser;
            this.connected = true;
        }
    }

    //Test if we can connect to the server with the current configuration
    public bool CanConnect()
    {
        // The first check uses this component's own settings. If they are incomplete, values are
        // copied from DataSaveStorage and checked again, so a component added after another one
        // called Connect can still send requests.
        if (connected && !string.IsNullOrEmpty(instanceGame) && !string.IsNullOrEmpty(instanceUser) && !string.IsNullOrEmpty(url))
        {
            return true;
        }

        if (!connected && DataSaveStorage.connected)
        {
            UpdateFromDataSaveStorage();
        }
        if (connected && !string.IsNullOrEmpty(instanceGame) && !string.IsNullOrEmpty(instanceUser) && !string.IsNullOrEmpty(url))
        {
            return true;
        }

        return false;
    }

    //Save data to server connected with current id 
    public void Save(object obj)
    {
        if (CanConnect())
        {

            Debug.Log("Intra in functia de salvare date????");
            // JsonUtility serializes only the public or serializable fields of obj, so its type
            // has to follow those rules to be saved.
            var json = JsonUtility.ToJson(obj);
            StartCoroutine(UploadData(json));
        }
    }

    IEnumerator UploadData(string json)
    {
        WWWForm form = new WWWForm();
        form.AddField("instanceGame", instanceGame);
        form.AddField("instanceUser", instanceUser);
        form.AddField("data", json);

        UnityWebRequest www = UnityWebRequest.Post(url + "/unitysave.php", form);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log("Eroare salvare:    " + www.error);
        }
        else
        {
            Debug.Log("Form upload complete!");
        }
    }


    //Load data from server connected with current id and set them in the provided object
    public void Get(object obj)
    {
        if (CanConnect())
        {
            StartCoroutine(DownloadData(obj));
        }
    }


    IEnumerator DownloadData(object obj)
    {
        UnityWebRequest www = UnityWebRequest.Get(url + "/unityget.php?instanceGame=" + instanceGame + "&instanceUser=" + instanceUser);
        yield return www.SendWebRequest();

        
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log("Eroare load:     "+www.error);
        }
        else
        {
            Debug.Log("A terminat download:     " + www.downloadHandler.text);

            // An empty body passes this check. Parse errors are swallowed, so the fields stay
            // unchanged and the code below still runs.
            if (www.downloadHandler.text != null)
            {
                try
                {
                    JsonUtility.FromJsonOverwrite(www.downloadHandler.text, obj);
                }
                catch
                {

                }
            }
            // Time scale reset and the first-load check happen only when the request succeeded. A
            // network or HTTP error leaves both untouched.
            Time.timeScale = 1;
            SaveLoadServerManager.VerifyFirstLoad();
        }
    }

    //Download data from the server and wait until done (use for synchronous download); false when no answer came
    public bool GetAndWait(object obj)
    {
        if (CanConnect())
        {
            var downloadData = DownloadDataAndWait();
            // Returns false when the wait ran out or the request reported an error. An empty body
            // still returns true, with obj unchanged.
            if (!downloadData.isDone || !string.IsNullOrEmpty(downloadData.error))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(downloadData.text))
            {
                JsonUtility.FromJsonOverwrite(downloadData.text, obj);
            }
            return true;
        }
        return false;
    }

    public WWW DownloadDataAndWait()
    {
        WWW www = new WWW(url + "/unityget.php?instanceGame=" + instanceGame + "&instanceUser=" + instanceUser);
        int wait = 0;
        // This loop blocks the calling thread with sleeps. If the request is still not done when
        // the cap is reached, the unfinished object is returned, and GetAndWait treats it as a
        // failure.
        while (!www.isDone && wait++ < 200) //cel mult 10 secunde
        {
            System.Threading.Thread.Sleep(50);
        }
        return www;
    }

    public void Delete()
    {
        if (CanConnect())
        {
            StartCoroutine(DeleteData());
        }
    }

    IEnumerator DeleteData()
    {
        // The delete request is a GET whose ids travel in the query string. The server's reply
        // text is only logged.
        UnityWebRequest www = UnityWebRequest.Get(url + "/unitydelete.php?instanceGame=" + instanceGame + "&instanceUser=" + instanceUser);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log(www.downloadHandler.text);
        }
    }


}
