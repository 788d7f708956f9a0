// Stand-in for Unity's engine (UnityEngine): Camera (an orthographic view: screen pixels <-> world units),
// written from the game's callers; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float depth { get; set; } = -1f;
        /// <summary>The screen size in pixels (settable here; the host decides the device).</summary>
        public int pixelWidth { get; set; } = 1280;
        public int pixelHeight { get; set; } = 720;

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
        public static Camera[] allCameras
        {
            get
            {
                var l = new List<Camera>();
                foreach (var o in Engine.ActiveObjectsOfType(typeof(Camera))) if (((Camera)o).enabled) l.Add((Camera)o);
                return l.ToArray();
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
