// Stand-in for Unity's event system (UnityEngine.EventSystems): turns the host's pointer into pointer-down, up and click
// events on the UI object under it, and keeps the selected object.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the UI components. Adding one makes the object's Transform a RectTransform.
    /// </summary>
    public class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>
    /// Marker of the components that receive pointer events.
    /// </summary>
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>
    /// The pointer's state handed to the handlers.
    /// </summary>
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public Vector2 pressPosition { get; set; }
    }

    /// <summary>
    /// One UI object hit by EventSystem.RaycastAll.
    /// </summary>
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// Processes the host's pointer once a frame (EngineHost.PointerOverUi and Input's mouse button 0) and
    /// keeps the selected object. The awake, enabled one is EventSystem.current.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> awakeSystems = new List<EventSystem>();

        /// <summary>
        /// The object that got the pointer-down (or holds the click handler); null while nothing is pressed.
        /// </summary>
        private GameObject pressed;

        public static EventSystem current
        {
            get
            {
                awakeSystems.RemoveAll(system => system == null);
                foreach (EventSystem system in awakeSystems)
                {
                    if (system.isActiveAndEnabled)
                    {
                        return system;
                    }
                }
                return null;
            }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        private void Awake()
        {
            awakeSystems.Add(this);
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            if (EngineHost.PointerOverUi != null)
            {
                raycastResults.Add(new RaycastResult { gameObject = EngineHost.PointerOverUi });
            }
        }

        internal override void EngineEarlyUpdate()
        {
            if (current != this)
            {
                return;
            }
            GameObject over = EngineHost.PointerOverUi;
            if (Input.GetMouseButtonDown(0))
            {
                PointerEventData eventData = NewEventData();
                Selectable selectable = FindUpwards<Selectable>(over);
                currentSelectedGameObject = selectable != null ? selectable.gameObject : null;
                pressed = (FindUpwards<IPointerDownHandler>(over) as Component)?.gameObject;
                if (pressed != null)
                {
                    foreach (IPointerDownHandler handler in Handlers<IPointerDownHandler>(pressed))
                    {
                        Call(() => handler.OnPointerDown(eventData));
                    }
                }
                else
                {
                    pressed = (FindUpwards<IPointerClickHandler>(over) as Component)?.gameObject;
                }
            }
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                GameObject released = pressed;
                pressed = null;
                PointerEventData eventData = NewEventData();
                foreach (IPointerUpHandler handler in Handlers<IPointerUpHandler>(released))
                {
                    Call(() => handler.OnPointerUp(eventData));
                }
                if (IsSelfOrAncestor(released, over))
                {
                    foreach (IPointerClickHandler handler in Handlers<IPointerClickHandler>(released))
                    {
                        Call(() => handler.OnPointerClick(eventData));
                    }
                }
            }
        }

        private PointerEventData NewEventData()
        {
            PointerEventData eventData = new PointerEventData(this);
            eventData.position = Input.mousePosition;
            eventData.pressPosition = Input.mousePosition;
            return eventData;
        }

        private static void Call(Action handlerCall)
        {
            try
            {
                handlerCall();
            }
            catch (Exception e)
            {
                EngineHost.ReportException(e);
            }
        }

        /// <summary>
        /// The first active and enabled component of type T on the object or, failing that, on its parents.
        /// </summary>
        private static T FindUpwards<T>(GameObject start) where T : class
        {
            for (Transform at = start != null ? start.transform : null; at != null; at = at.ParentTransform)
            {
                List<T> found = Handlers<T>(at.gameObject);
                if (found.Count > 0)
                {
                    return found[0];
                }
            }
            return null;
        }

        private static List<T> Handlers<T>(GameObject target)
        {
            List<T> found = new List<T>();
            if (target == null || !target.activeInHierarchy)
            {
                return found;
            }
            foreach (Component component in target.Components.ToArray())
            {
                Behaviour behaviour = component as Behaviour;
                if (component is T handler && component != null && (behaviour == null || behaviour.isActiveAndEnabled))
                {
                    found.Add(handler);
                }
            }
            return found;
        }

        private static bool IsSelfOrAncestor(GameObject ancestor, GameObject target)
        {
            for (Transform at = target != null ? target.transform : null; at != null; at = at.ParentTransform)
            {
                if (at.gameObject == ancestor)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
