// Stand-in for Unity's engine (UnityEngine): Camera (an orthographic view: screen pixels <-> world units),
// written from the game's callers; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float orthographicSize = 5f;
        /// <summary>The screen size in pixels.</summary>
        const int pixelWidth = 1280, pixelHeight = 720;

        /// <summary>The first enabled camera tagged "MainCamera", else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var o in Engine.ActiveObjectsOfType(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (!c.enabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    first ??= c;
                }
                return first;
            }
        }

        float UnitsPerPixel => 2f * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position; var u = UnitsPerPixel;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * u, c.y + (p.y - pixelHeight / 2f) * u, c.z + p.z);
        }
    }
}
