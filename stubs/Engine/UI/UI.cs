// Stand-in of the Unity engine (not the real Unity): UnityEngine.UI widgets with their state and events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        [SerializeField] private Material m_Material;
        [NonSerialized] private Material __default;
        public virtual Material material
        {
            get { return m_Material ?? __default ?? (__default = Material.__New("Default UI Material")); }
            set { m_Material = value; }
        }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public int fontSize = 14;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        /// <summary>Lines times the line height (no wrapping).</summary>
        public virtual float preferredHeight { get { return (m_Text.Split('\n').Length) * fontSize * 1.2f; } }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public override bool IsActive() { return base.IsActive() && interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive()) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private bool m_IsOn;

        public ToggleGroup group { get { return m_Group; } set { m_Group = value; if (value != null && m_IsOn) value.__TurnOffOthers(this); } }
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && m_Group != null) m_Group.__TurnOffOthers(this);
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && !(m_IsOn && m_Group != null && !m_Group.allowSwitchOff)) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal void __TurnOffOthers(Toggle on)
        {
            foreach (var b in Runtime.behaviours.ToArray())
                if (b is Toggle t && t != on && t.group == this) t.isOn = false;
        }
    }

    /// <summary>Dragging moves the value by the drag over the slider's width.</summary>
    public class Slider : Selectable, IDragHandler
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        [SerializeField] private float m_Value;
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? Mathf.RoundToInt(value) : value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>
        /// Unity's slider sets the value from where the pointer lies within its fill area, not from
        /// how far it moved.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (IsActive()) value += eventData.delta.x / ((RectTransform)transform).sizeDelta.x * (maxValue - minValue);
        }
    }

    /// <summary>
    /// Text changes only through the text property, and nothing here raises onEndEdit; in Unity,
    /// typing changes the text and leaving the field raises onEndEdit.
    /// </summary>
    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        [SerializeField] protected string m_Text = "";
        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == (value ?? "")) return;
                m_Text = value ?? "";
                onValueChanged.Invoke(m_Text);
            }
        }
    }

    /// <summary>Dragging moves the normalized position by the drag over the part of the content that does not fit, and raises onValueChanged.</summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public RectTransform content;
        public float verticalNormalizedPosition = 1f, horizontalNormalizedPosition;

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData)
        {
            // Only the normalized positions change and content is never moved; in Unity, dragging
            // moves content, with elasticity at the edges, and the positions follow from where it
            // lies.
            if (content == null) return;
            Vector2 view = ((RectTransform)transform).sizeDelta, over = content.sizeDelta - view;
            if (over.y > 0) verticalNormalizedPosition = Mathf.Clamp01(verticalNormalizedPosition - eventData.delta.y / over.y);
            if (over.x > 0) horizontalNormalizedPosition = Mathf.Clamp01(horizontalNormalizedPosition - eventData.delta.x / over.x);
            onValueChanged.Invoke(new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition));
        }
    }

    /// <summary>
    /// Holds the settings only and scales nothing; Unity's CanvasScaler sets the canvas scale from
    /// them.
    /// </summary>
    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}
