// Stands in for the Unity engine: the UI event system, which holds the selected object, and the event data and handler types.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>
    /// current is the most recently enabled event system that is still enabled (and not destroyed).
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> Enabled = new List<EventSystem>();

        public bool sendNavigationEvents = true;

        public static EventSystem current
        {
            get
            {
                Enabled.RemoveAll(eventSystem => eventSystem == null);
                return Enabled.Count > 0 ? Enabled[Enabled.Count - 1] : null;
            }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        protected virtual void OnEnable()
        {
            Enabled.Add(this);
        }

        protected virtual void OnDisable()
        {
            Enabled.Remove(this);
        }
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
    }
}
