// Stand-in for Unity's Canvas and RenderMode: plain settings the scripts write; nothing is laid out or drawn.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
}
