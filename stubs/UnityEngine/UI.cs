// Stand-in for Unity's UnityEngine.UI widgets. They draw nothing; they keep their state (text, colours,
// values) in serialized fields, so Instantiate copies it, and raise their events as the engine does.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_ResizeTextMaxSize = 40;
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int resizeTextMaxSize { get => m_ResizeTextMaxSize; set => m_ResizeTextMaxSize = value; }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get => m_Texture; set => m_Texture = value; }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        /// <summary>Interactable itself and not inside a CanvasGroup that turns interaction off.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            // Every enclosing CanvasGroup is checked; Unity stops at a group whose
            // ignoreParentGroups is set.
            foreach (var group in GetComponentsInParent<CanvasGroup>())
                if (group.enabled && !group.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here; Unity's Button reacts only to the left button.
            if (isActiveAndEnabled && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // As with Button, any pointer button flips the toggle, where Unity takes only the left
            // one.
            if (isActiveAndEnabled && IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>A horizontal bar: the handle sits along its parent's width at value (0 left, 1 right); dragging moves it.</summary>
    public class Scrollbar : Selectable, IDragHandler
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        public RectTransform handleRect;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp01(value);
                PlaceHandle(v);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        void PlaceHandle(float v)
        {
            if (handleRect == null || !(handleRect.parent is RectTransform area)) return;
            var p = handleRect.localPosition;
            // The handle is moved by its local x position; Unity places the handle by setting its
            // anchors and also sizes it from the bar's size setting.
            handleRect.localPosition = new Vector3(area.rect.xMin + area.rect.width * v, p.y, p.z);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!IsInteractable() || handleRect == null || !(handleRect.parent is RectTransform area) || area.rect.width <= 0f) return;
            float x = area.InverseTransformPoint(eventData.position).x;
            value = (x - area.rect.xMin) / area.rect.width;
        }
    }

    /// <summary>Scrolls its content inside the viewport; normalized positions are worked out from their rects, as in the engine.</summary>
    public class ScrollRect : MonoBehaviour, IDragHandler
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;

        public float horizontalNormalizedPosition { get => GetNormalized(0); set => SetNormalized(0, value); }
        public float verticalNormalizedPosition { get => GetNormalized(1); set => SetNormalized(1, value); }

        RectTransform View => viewport != null ? viewport : (RectTransform)transform;

        // the content's extent along an axis, in the view's local space
        void Extent(int axis, out float contentMin, out float hidden, out float viewMin)
        {
            var view = View;
            var r = content.rect;
            Vector3 a = view.InverseTransformPoint(content.TransformPoint(new Vector3(r.xMin, r.yMin)));
            Vector3 b = view.InverseTransformPoint(content.TransformPoint(new Vector3(r.xMax, r.yMax)));
            contentMin = Mathf.Min(a[axis], b[axis]);
            float contentSize = Mathf.Abs(b[axis] - a[axis]);
            viewMin = axis == 0 ? view.rect.xMin : view.rect.yMin;
            hidden = contentSize - (axis == 0 ? view.rect.width : view.rect.height);
        }

        float GetNormalized(int axis)
        {
            if (content == null) return 0f;
            Extent(axis, out float contentMin, out float hidden, out float viewMin);
            if (hidden <= 0f) return viewMin > contentMin ? 1f : 0f;
            return (viewMin - contentMin) / hidden;
        }

        void SetNormalized(int axis, float value)
        {
            if (content == null) return;
            Extent(axis, out float contentMin, out float hidden, out float viewMin);
            if (hidden <= 0f) return;
            var shift = Vector3.zero;
            shift[axis] = viewMin - value * hidden - contentMin;
            var view = View;
            content.position += view.TransformPoint(shift) - view.TransformPoint(Vector3.zero);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            // The raw pointer delta is added to the content's world position and the result is
            // clamped to the ends; Unity turns the pointer into the content's local space and,
            // with its default elastic movement, lets the content overshoot and spring back.
            content.position += new Vector3(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f, 0f);
            if (horizontal) horizontalNormalizedPosition = Mathf.Clamp01(horizontalNormalizedPosition);
            if (vertical) verticalNormalizedPosition = Mathf.Clamp01(verticalNormalizedPosition);
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public Text textComponent;

        /// <summary>The typed text; the text component shows it.</summary>
        public string text
        {
            get => m_Text;
            set
            {
                m_Text = value ?? "";
                if (textComponent != null) textComponent.text = m_Text;
            }
        }
    }
}
