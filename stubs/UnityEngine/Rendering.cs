// Stand-in for Unity's renderers (Renderer, SpriteRenderer, LineRenderer) and Sprite:
// plain data the scripts read and write; nothing is drawn. Written from the game's callers.
using System;

namespace UnityEngine
{
    /// <summary>Something that would be drawn: only its flags and sorting are kept.</summary>
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    /// <summary>A picture asset: a blank placeholder (tests create `new Sprite()` and compare references).</summary>
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public bool flipX { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>A line through points; the points are kept.</summary>
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length)
                throw new ArgumentOutOfRangeException(nameof(index), "LineRenderer.SetPosition index out of bounds");
            points[index] = position;
        }

        [Obsolete("Use startWidth and endWidth")]
        public void SetWidth(float start, float end) { }
    }
}
