/*
 * Animates one shared line growing from an origin transform toward a destination, then calls the
 * lobby coin animation once it arrives. StartDrawLine fixes the start point and arms the static
 * state, and each Update moves the end point forward until the progress counter reaches 1. All
 * state is static, so only one line animates at a time. Start must have cached the LineRenderer
 * before StartDrawLine is called.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour
{
    static LineRenderer lineRenderer;
    private static float counter;
    private static float dist;
    public static float lineDrawSpeed = 3f;

    private static Transform origin;
    private static Transform destination;

    private static bool bolDraw;

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
    }
    public static void StartDrawLine(Transform originP, Transform destinationP)
    {
        origin = originP;
        destination = destinationP;

        lineRenderer.SetPosition(0, new Vector3(origin.position.x, origin.position.y, 0f));

        lineRenderer.SetWidth(.65f, .65f);
        lineRenderer.sortingOrder = 1;

        dist = Vector3.Distance(origin.position, destination.position);
        counter = 0;

        bolDraw = true;
    }


    void Update()
    {
        if (bolDraw)
        {
            if (counter < 1)
            {
                // Progress per second is 3 / lineDrawSpeed, so the default of 3 finishes the line
                // in about one second at any frame rate. Lerp clamps the last frame's overshoot to
                // dist.
                counter += .1f / lineDrawSpeed * 30f * Time.deltaTime;    // .1f / lineDrawSpeed a frame at 30 frames a second

                float x = Mathf.Lerp(0, dist, counter);

                Vector3 pointA = new Vector3(origin.position.x, origin.position.y, 0f);
                Vector3 pointB = new Vector3(destination.position.x, destination.position.y, 0f);

                Vector3 pointAlongLine = x * Vector3.Normalize(pointB - pointA) + pointA;

                lineRenderer.SetPosition(1, pointAlongLine);

            }
            else
            {
                bolDraw = false;
                LobbyManager.AnimCoin();
            }

        }
    }

}
