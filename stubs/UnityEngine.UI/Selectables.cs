// Stand-in for UnityEngine.UI's selectables (Selectable, Button, Toggle, Slider, InputField, Dropdown): setting a value raises its change event (the dropdown has none: it keeps its options count and clamps its value).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Selectables here have no visual state: colors, spriteState and targetGraphic are stored but
    /// never applied, so interactable and selection change behavior only, never appearance.
    /// </summary>
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : UIBehaviour, IMoveHandler
    {
        private static readonly List<Selectable> s_Selectables = new List<Selectable>();

        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white };
        public SpriteState spriteState { get; set; }

        public virtual bool IsInteractable() { return interactable; }

        protected virtual void OnEnable() { s_Selectables.Add(this); }
        protected virtual void OnDisable() { s_Selectables.Remove(this); }

        /// <summary>
        /// There is no navigation setting here, so every selectable navigates automatically, and
        /// distances are measured between transform positions rather than from rect edges to rect
        /// centers as Unity does.
        /// </summary>
        public virtual void OnMove(AxisEventData eventData)
        {
            Selectable next = null;
            switch (eventData.moveDir)
            {
                case MoveDirection.Left: next = Find(Vector3.left); break;
                case MoveDirection.Right: next = Find(Vector3.right); break;
                case MoveDirection.Up: next = Find(Vector3.up); break;
                case MoveDirection.Down: next = Find(Vector3.down); break;
            }
            if (next != null && next.IsActive())
            {
                eventData.Use();
                eventData.selectedObject = next.gameObject;
            }
        }

        // Automatic navigation: the nearest selectable that lies in the direction.
        private Selectable Find(Vector3 dir)
        {
            Vector3 worldDir = transform.rotation * dir;
            Selectable best = null;
            float bestScore = 0f;
            foreach (Selectable other in s_Selectables)
            {
                if (other == this || !other.IsInteractable()) continue;
                Vector3 delta = other.transform.position - transform.position;
                float dot = Vector3.Dot(worldDir, delta);
                if (dot <= 0f) continue;
                float score = dot / delta.sqrMagnitude;
                if (score > bestScore)
                {
                    bestScore = score;
                    best = other;
                }
            }
            return best;
        }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        private void Press()
        {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }

        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        private bool m_IsOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }

        private void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        private void InternalToggle()
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        private float m_MinValue;
        private float m_MaxValue = 1f;
        private float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get { return m_MinValue; } set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value, true); } } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value, true); } } }
        public virtual float value { get { return m_Value; } set { Set(value, true); } }

        protected virtual void Set(float input, bool sendCallback)
        {
            float newValue = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_Value == newValue) return;
            m_Value = newValue;
            if (sendCallback) onValueChanged.Invoke(newValue);
        }
    }

    public class InputField : Selectable, ISelectHandler, IDeselectHandler
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        private string m_Text = string.Empty;

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public bool isFocused { get; private set; }
        public string text { get { return m_Text; } set { SetText(value, true); } }

        private void SetText(string value, bool sendCallback)
        {
            value = value ?? string.Empty;
            if (m_Text == value) return;
            m_Text = value;
            if (sendCallback) onValueChanged.Invoke(m_Text);
        }

        /// <summary>
        /// Focus is immediate here, whereas Unity's field gains it in its next late update; no
        /// typing is simulated, so text changes only through the text property.
        /// </summary>
        public void ActivateInputField() { if (IsActive() && IsInteractable()) isFocused = true; }

        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }

        public virtual void OnSelect(BaseEventData eventData) { ActivateInputField(); }
        public virtual void OnDeselect(BaseEventData eventData) { DeactivateInputField(); }
    }

    public class Dropdown : Selectable
    {
        private List<string> m_Options = new List<string>();
        private int m_Value;

        /// <summary>
        /// Options can only be added, never read back or cleared, and no caption text is refreshed
        /// as Unity's dropdown does.
        /// </summary>
        public int value { get { return m_Value; } set { Set(value); } }

        private void Set(int input)
        {
            if (m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
        }

        public void AddOptions(List<string> options) { m_Options.AddRange(options); }
    }
}
