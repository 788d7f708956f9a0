/*
 * Static fields holding two instance strings, a URL and a connected flag.
 */
using UnityEngine;

public static class DataSaveStorage
{
    public static string instanceGame;
    public static string instanceUser;
    public static string url;
    public static bool connected;
}
