// Stand-in for Unity's Input (mouse only): there is no pointer here (taps arrive through Host.Click), so the
// pointer stays at (0,0,0) and no button is ever held or pressed.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;

        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
    }
}
