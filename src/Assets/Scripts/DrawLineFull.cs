/*
 * Each object carrying a LineRenderer adds its renderer to a shared list on LobbyManager when it
 * starts, and StartDrawLine then picks one by index and stretches it flat between two transforms.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawLineFull : MonoBehaviour
{
    static LineRenderer lineRenderer;

    static Transform origin;
    static Transform destination;


    void Start()
    {
        // The first Start to run while LobbyManager.initLine is set creates a fresh list and
        // clears the flag, so later instances append to that same list instead of replacing it.
        if (LobbyManager.initLine)
        {
            LobbyManager.initLine = false;
            LobbyManager.lineRenderer = new List<LineRenderer>();
        }
        lineRenderer = GetComponent<LineRenderer>();
        LobbyManager.lineRenderer.Add(lineRenderer);
    }
    public static void StartDrawLine(Transform originP, Transform destinationP, int linie)
    {
        origin = originP;
        destination = destinationP;

        // linie must be a valid index into the list filled by Start, and both ends get z = 0.
        LobbyManager.lineRenderer[linie].SetPosition(0, new Vector3(origin.position.x, origin.position.y, 0f));

        LobbyManager.lineRenderer[linie].SetWidth(.65f, .65f);
        LobbyManager.lineRenderer[linie].sortingOrder = 1;

        LobbyManager.lineRenderer[linie].SetPosition(1, new Vector3(destination.position.x, destination.position.y, 0f));

    }
}
