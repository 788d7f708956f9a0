/*
 * Pans a camera horizontally in the lobby. On the first Update after LobbyManager.bolSetLevels
 * becomes true, it shifts the camera by the current level's x, clamped to [outerLeft, outerRight].
 * After that, holding the mouse drags this object sideways, but only while none of the VarManager
 * blocking flags is set. Each move stores the resulting position in VarManager.positionCamera.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyCameraControl : MonoBehaviour
{
    public Camera cameraL;
    private Vector3 dragOrigin;
    private Vector3 currentPos;
    private Vector3 levelCurrentPos;

    public float x;
    public float y;
    public float width;
    public float height;

    /// <summary>
    /// Ensures the reset to the current level happens only once, on the first frame where the
    /// levels are set.
    /// </summary>
    private bool bolReset;

    public float outerLeft = -5;
    public float outerRight = 5;
    public float panSpeed = 2.0f;
    private float moveSmooth = 0.5f;



    void Start()
    {
        bolReset = true;
    }


    public void ResetCamera ()
    {
        if (cameraL == null)
        {
            cameraL = Camera.main;
        }

        MoveCamera();
    }

    void Update()
    {
        if (LobbyManager.bolSetLevels && bolReset)
        {
            bolReset = false;
            ResetCamera();
        }

        if (!VarManager.animAvionBol && !VarManager.bolPop && !VarManager.bolPopOther && !VarManager.bolTutorial && !VarManager.bolTutorialPop && LobbyManager.bolSetLevels)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Only the screen x is used, and y and z are zeroed after conversion, so dragging
                // affects only the horizontal axis.
                dragOrigin = new Vector3(Input.mousePosition.x, 0, 0);
                dragOrigin = cameraL.ScreenToWorldPoint(dragOrigin);
                dragOrigin = new Vector3(dragOrigin.x, 0, 0);
            }

            if (Input.GetMouseButton(0))
            {
                currentPos = new Vector3(Input.mousePosition.x, 0, 0);
                currentPos = cameraL.ScreenToWorldPoint(currentPos);
                currentPos = new Vector3(currentPos.x, 0, 0);

                // Origin minus current makes the view follow the finger: origin x 2 and current x
                // 3 give pozit.x -1, which scales to a -0.5 step with moveSmooth 0.5.
                Vector3 pozit = dragOrigin - currentPos;

                // A step is applied only if the new x stays strictly inside (outerLeft,
                // outerRight). A step that would cross a bound is dropped entirely rather than
                // clipped to it.
                if ((transform.position.x + (pozit.x * moveSmooth) < outerRight) && (transform.position.x + (pozit.x * moveSmooth) > outerLeft))
                {

                    transform.position += pozit * moveSmooth;
                    VarManager.positionCamera = transform.position;
                }
            }
        }

    }

    void MoveCamera()
    {
        Debug.Log("LobbyManager.levelCurent:   " + LobbyManager.levelCurent);
        // levelCurent is treated as 1-based, so a value of 0 would index levelsIn at -1 and throw.
        levelCurrentPos = new Vector3(LobbyManager.levelsIn[LobbyManager.levelCurent-1].transform.position.x,
            0, 0);

        // Clamps the level x into the bounds, for example -8 with outerLeft -5 becomes -5.
        if (levelCurrentPos.x >= outerLeft && levelCurrentPos.x <= outerRight)
        {
        }
        else if (levelCurrentPos.x < outerLeft)
        {
            levelCurrentPos.x = outerLeft;
        }
        else if (levelCurrentPos.x > outerRight)
        {
            levelCurrentPos.x = outerRight;
        }
        // Adds the offset instead of assigning it, so a camera at x 1 with a level at x 3 ends at
        // x 4. Its y and z stay unchanged because the offset's y and z are 0.
        cameraL.transform.position += levelCurrentPos;
        VarManager.positionCamera = cameraL.transform.position;
    }
}
