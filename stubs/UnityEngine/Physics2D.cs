// Stand-in for Unity's 2D colliders: plain flags the scripts set. Taps arrive through Host.Click,
// not through physics, so nothing is computed here.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
