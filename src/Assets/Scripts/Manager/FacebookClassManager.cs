using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

// Facebook connect: the login button of the settings pop-up (btLogin, onClick → ConnectFacebook) joins the account to
// the save server; the privacy pop-up deletes the online data and disconnects.
public class FacebookClassManager : MonoBehaviour
{
    void Start()
    {
        if (!FB.IsInitialized)
        {
            FB.Init();
        }
        SaveLoadConnect.Load();
    }

    public void ConnectFacebook()
    {
        if (VarManager.connectFB)
        {
            return;
        }
        if (!FB.IsInitialized)
        {
            FB.Init(ConnectFacebook);
            return;
        }
        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email" }, AuthCallback);
    }

    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            //contul de pe server este al utilizatorului facebook
            VarManager.userName = AccessToken.CurrentAccessToken.UserId;
            SaveLoadConnect.Save();
            LoadCoonectFB.Load();
        }
        else
        {
            Debug.Log("Facebook login anulat");
        }
    }

    public static void LoadDataAfterConnect()
    {
        if (VarManager.firstConnectBol)
        {
            //prima conectare: salvarea de pe device urca pe server
            VarManager.firstConnectBol = false;
            VarManager.connectFB = true;
            VarManager.changeFbStatus = true;
            VarManager.butFb = 0;
            SaveLoadConnect.Save();
            SaveLoadManager.Save();
        }
        else
        {
            //serverul are o salvare: se descarca, apoi jucatorul alege (PopSaveLoadData)
            SaveLoadServerManager.Load();
        }
    }

    public static void DeleteFacebookDate()
    {
        if (!VarManager.connectFB)
        {
            return;
        }
        SaveLoadServerManager.DataServer().Delete();

        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }
        VarManager.connectFB = false;
        VarManager.firstConnectBol = true;
        VarManager.userName = string.Empty;
        DataSaveStorage.connected = false;
        VarManager.changeFbStatus = true;
        VarManager.butFb = 0;
        SaveLoadConnect.Save();
    }
}
