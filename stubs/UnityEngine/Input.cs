// Stand-in for Unity's Input (mouse only): scripted by the host with Input.SetMouse; a button is "down"
// only in the frame where it became held.
namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] held = new bool[3], heldLastFrame = new bool[3], down = new bool[3];

        public static Vector3 mousePosition { get; private set; }

        /// <summary>Host hook: where the pointer is and whether the button is held (takes effect at the next frame's start).</summary>
        public static void SetMouse(Vector3 position, bool held, int button = 0)
        {
            mousePosition = position;
            Input.held[button] = held;
        }

        public static bool GetMouseButton(int button) => Valid(button) && heldLastFrame[button];
        public static bool GetMouseButtonDown(int button) => Valid(button) && down[button];

        static bool Valid(int button) => button >= 0 && button < 3;

        /// <summary>Called by Host.Frame at the start of each frame: the held state seen during this frame.</summary>
        internal static void NextFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                down[i] = held[i] && !heldLastFrame[i];
                heldLastFrame[i] = held[i];
            }
        }

        /// <summary>Called by Host.Reset: no button held, pointer at (0,0,0), pointer not over UI.</summary>
        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) held[i] = heldLastFrame[i] = down[i] = false;
            mousePosition = Vector3.zero;
            EventSystems.EventSystem.pointerOverGameObject = false;
        }
    }
}
