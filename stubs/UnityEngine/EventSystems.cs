// Stand-in for Unity's UnityEngine.EventSystems: EventSystem.current always exists; the pointer is never
// over a UI object (there is no pointer here: see Input).
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem current_;

        /// <summary>The EventSystem in use, made at first use.</summary>
        public static EventSystem current => current_ ??= new EventSystem();

        public bool IsPointerOverGameObject() => false;
    }
}
