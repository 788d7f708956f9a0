// Stand-in for Unity's UnityEngine.EventSystems: EventSystem.current always exists; whether the pointer
// is over a UI object is a flag the host sets (EventSystem.pointerOverGameObject).
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem current_;

        /// <summary>Host hook: what IsPointerOverGameObject answers (default false).</summary>
        public static bool pointerOverGameObject;

        /// <summary>The EventSystem in use; a default one is made when none was set.</summary>
        public static EventSystem current
        {
            get => current_ ??= new EventSystem();
            set => current_ = value;
        }

        public bool IsPointerOverGameObject() => pointerOverGameObject;
        public bool IsPointerOverGameObject(int pointerId) => pointerOverGameObject;    }
}
