// Stand-in for Unity's UI: UnityEngine.UI widgets, UnityEngine.Events and UnityEngine.EventSystems.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }

        internal UnityEvent Copy(Func<Delegate, Delegate> rebind)
        {
            var e = new UnityEvent();
            foreach (var call in calls) e.calls.Add((UnityAction)rebind(call));
            return e;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        bool on;
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(); } }
        public bool interactable { get; set; } = true;
        // The scene's persistent calls, wired by the host; they run on every change of isOn.
        public UnityEvent onValueChanged { get; } = new UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public void StopMovement() { }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>
        /// Always false here, so no pointer counts as over UI; Unity returns true while the pointer
        /// is over an event-system object.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
        /// <summary>
        /// Leaves the list untouched; Unity fills it with every hit under the pointer.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult { }
}
