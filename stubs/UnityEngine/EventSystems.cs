// Stand-in for Unity's UnityEngine.EventSystems: the EventSystem (selection), pointer event data and the
// handler interfaces; plus StandIn.Pointer, a finger for the start and tests that sends clicks and drags
// to the handlers the way the engine's input module does (found up the parent chain, enabled ones only).
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_Current;
        GameObject selected;

        /// <summary>The scene's event system; one is made on first use when the scene has none.</summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
        }

        public GameObject currentSelectedGameObject => selected;
        public void SetSelectedGameObject(GameObject selected) => this.selected = selected;

        void OnEnable() { if (s_Current == null) s_Current = this; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public GameObject pointerEnter;
        public Vector2 position;
        public Vector2 delta;
        public Camera enterEventCamera;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace StandIn
{
    /// <summary>A finger on the screen. Screen positions are world positions (a UI without a camera).</summary>
    public static class Pointer
    {
        /// <summary>Where the finger is now (for Input.mousePosition).</summary>
        public static Vector2 Position { get => Input.mousePosition; private set => Input.mousePosition = value; }

        /// <summary>Presses and releases on target: OnPointerDown, then OnPointerClick (a Button's onClick).
        /// Returns false when nothing took the press (target inactive, behind a CanvasGroup that lets rays through, no handler).</summary>
        public static bool Click(GameObject target)
        {
            if (!Reachable(target)) return false;
            Position = target.transform.position;
            var data = new PointerEventData(EventSystem.current) { position = Position, pointerEnter = target };
            var downHandler = Handler<IPointerDownHandler>(target);
            var pressed = downHandler ?? Handler<IPointerClickHandler>(target);
            EventSystem.current.SetSelectedGameObject(pressed);
            if (downHandler != null) Execute<IPointerDownHandler>(downHandler, h => h.OnPointerDown(data));
            var clickHandler = Handler<IPointerClickHandler>(target);
            if (clickHandler != null && clickHandler == pressed) Execute<IPointerClickHandler>(clickHandler, h => h.OnPointerClick(data));
            return pressed != null;
        }

        /// <summary>Drags from one object onto another: OnBeginDrag, OnPointerExit (leaving from), OnDrag and OnEndDrag
        /// with pointerEnter = to. Returns false when nothing on from (or its parents) takes drags.</summary>
        public static bool Drag(GameObject from, GameObject to)
        {
            if (!Reachable(from)) return false;
            var dragged = Handler<IDragHandler>(from);
            if (dragged == null) return false;
            Position = from.transform.position;
            var data = new PointerEventData(EventSystem.current) { position = Position, pointerEnter = from };
            Execute<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
            for (var t = from.transform; t != null && (to == null || !to.transform.IsChildOf(t)); t = t.parent)
                Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(data));
            var end = to != null ? (Vector2)to.transform.position : Position;
            data.delta = end - Position;
            data.position = Position = end;
            data.pointerEnter = to;
            Execute<IDragHandler>(dragged, h => h.OnDrag(data));
            Execute<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
            return true;
        }

        static bool Reachable(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            foreach (var group in target.GetComponentsInParent<CanvasGroup>())
                if (group.enabled && !group.blocksRaycasts) return false;
            return true;
        }

        static GameObject Handler<T>(GameObject target)
        {
            for (var t = target.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Length > 0) return t.gameObject;
            return null;
        }

        static T[] Handlers<T>(GameObject g) =>
            Array.FindAll(g.GetComponents<T>(), h => !(h is Behaviour b) || b.isActiveAndEnabled);

        static void Execute<T>(GameObject g, Action<T> send)
        {
            if (g == null) return;
            foreach (var h in Handlers<T>(g))
            {
                try { send(h); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }
    }
}
