/*
 * Declares three public static string fields named for the loaded, saved and error states. Start
 * does nothing.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using UnityEngine.Networking;

public class ConnectManager : MonoBehaviour
{
    public static String LOADED = "connectloaded";
    public static String SAVED = "connectsaved";
    public static String ERROR = "connecterror";

    // Use this for initialization
    void Start()
    {
        
    }
}
