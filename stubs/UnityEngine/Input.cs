// Stand-in for Unity's Input (mouse button 0 only): the host holds the pointer with Press, moves it by setting
// mousePosition and lets go with Release; the button is "down" only in the first frame it is held.
namespace UnityEngine
{
    public static class Input
    {
        static bool held;
        static int pressFrame;

        public static Vector3 mousePosition { get; set; }

        public static void Press(Vector3 position) { mousePosition = position; held = true; pressFrame = Time.frameCount + 1; }
        public static void Release() => held = false;

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && Time.frameCount == pressFrame;
    }
}
