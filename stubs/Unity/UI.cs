// Stands in for Unity UI (UnityEngine.UI: Graphic, Text, Image, RawImage, Selectable, Button, Slider, Toggle, ToggleGroup) and
// UnityEngine.EventSystems (UIBehaviour, PointerEventData built by the host, the pointer handler interfaces).
// Nothing is drawn; a UI component gives its object a RectTransform.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    /// <summary>
    /// An empty component here: unlike Unity's, it runs no input modules or raycasts, so pointer
    /// handlers run only when the host calls them.
    /// </summary>
    public class EventSystem : UIBehaviour { }

    // The host builds these (new PointerEventData(null) { position = ..., pointerId = ... }) and calls the handlers.
    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is ignored; Unity's event data keeps it to give the current
        /// input module and selected object.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
        public int pointerId { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }

    // The host clicks with button.onClick.Invoke().
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();
        // Clamped to Unity's default range [0, 1]; a change calls onValueChanged.
        public virtual float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    // As Unity's: a toggle turned on switches the others of its group off; a group keeps one on.
    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;
        public ToggleGroup group { get => m_Group; set { SetToggleGroup(value); m_Group = value; } }
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (!(m_Group is null) && m_Group.isActiveAndEnabled && IsActive())
                    if (m_IsOn || !m_Group.AnyTogglesOn()) { m_IsOn = true; m_Group.NotifyToggleOn(this); }
                onValueChanged.Invoke(m_IsOn);
            }
        }
        protected override void OnEnable() => SetToggleGroup(m_Group);
        protected override void OnDisable() => SetToggleGroup(null);

        void SetToggleGroup(ToggleGroup g)
        {
            if (!(m_Group is null)) m_Group.toggles.Remove(this);
            if (!(g is null) && IsActive() && !g.toggles.Contains(this)) g.toggles.Add(this);
            if (!(g is null) && m_IsOn && IsActive()) g.NotifyToggleOn(this);
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        /// <summary>
        /// There is no allowSwitchOff here, so a group always acts as Unity's does with that flag
        /// false, its default.
        /// </summary>
        [NonSerialized] internal readonly List<Toggle> toggles = new List<Toggle>();
        public void NotifyToggleOn(Toggle toggle) { foreach (var t in toggles.ToArray()) if (t != (object)toggle) t.isOn = false; }
        public bool AnyTogglesOn() => toggles.Exists(t => t.isOn);
        public IEnumerable<Toggle> ActiveToggles() => toggles.Where(t => t.isOn);
    }
}
