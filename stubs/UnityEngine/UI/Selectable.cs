// Stand-in for the Unity engine (UnityEngine.UI: Selectable, Button, Toggle, Slider, InputField, Dropdown): not the real engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the interactive controls. Holds the one current selection (Unity's EventSystem):
    /// pressing a control selects it, which deselects the previous one first.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        static Selectable current, queued;
        static bool selecting;

        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                if (!value && current == this) SetSelected(null);
            }
        }

        /// <summary>The target graphic; on scene content it is the Image on the same object.</summary>
        public Image image
        {
            get
            {
                if (m_TargetGraphic == null && gameObject != null && gameObject.blank) m_TargetGraphic = GetComponent<Image>();
                return m_TargetGraphic as Image;
            }
            set { m_TargetGraphic = value; }
        }

        public virtual bool IsInteractable() { return m_Interactable; }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsInteractable()) SetSelected(this);
        }

        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }

        public virtual void Select() { SetSelected(this); }

        /// <summary>A key pressed (Input.PressKey) reaches the selected control: Return or Enter on an input field
        /// ends its editing while the key counts as down.</summary>
        internal static void PressKey(KeyCode key)
        {
            InputField field = current as InputField;
            if (field == null || (key != KeyCode.Return && key != KeyCode.KeypadEnter)) return;
            field.ActivateInputField();
            field.DeactivateInputField();
        }

        /// <summary>Deselects the current control, then selects s. A selection asked for while one
        /// is in progress (e.g. from an onEndEdit listener) runs right after it.</summary>
        internal static void SetSelected(Selectable s)
        {
            if (selecting) { queued = s; return; }
            selecting = true;
            try
            {
                if (s == current) return;
                Selectable prev = current;
                if (prev) prev.OnDeselect(new BaseEventData());
                current = s;
                if (s) s.OnSelect(new BaseEventData());
            }
            finally { selecting = false; }
            if (queued != null)
            {
                Selectable next = queued;
                queued = null;
                SetSelected(next);
            }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>Invokes onClick when the button is active, enabled and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Setting a different value raises onValueChanged.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }

        /// <summary>Flips isOn when active, enabled and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        /// <summary>Clamped to 0..1 (the default range).</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = value;
                if (v < 0f) v = 0f; else if (v > 1f) v = 1f;
                m_Value = v;
            }
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard = 0, IntegerNumber = 2 }
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private ContentType m_ContentType;
        [SerializeField] private bool m_ReadOnly;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        bool focused;

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public ContentType contentType { get { return m_ContentType; } set { m_ContentType = value; } }

        /// <summary>Blocks typing by the user only; code may still set text.</summary>
        public bool readOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; } }

        /// <summary>Setting a different value filters it by the content type (IntegerNumber keeps
        /// digits and a leading '-') and raises onValueChanged.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                if (value == null) value = string.Empty;
                if (m_Text == value) return;
                if (m_ContentType == ContentType.IntegerNumber)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    foreach (char c in value)
                        if ((c >= '0' && c <= '9') || (c == '-' && sb.Length == 0)) sb.Append(c);
                    value = sb.ToString();
                }
                m_Text = value;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>Gives the field focus and selects it.</summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable() || focused) return;
            focused = true;
            SetSelected(this);
        }

        /// <summary>Ends editing: raises onEndEdit with the text if the field had focus.</summary>
        public void DeactivateInputField()
        {
            if (!focused) return;
            focused = false;
            if (IsInteractable()) m_OnEndEdit.Invoke(m_Text);
        }

        /// <summary>Losing the object or the component ends editing, as in Unity.</summary>
        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            if (!focused) ActivateInputField();
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        [SerializeField] private Text m_CaptionText;
        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;

        /// <summary>On scene content without one set, the Text of the child "Label" (Unity's default dropdown).</summary>
        public Text captionText
        {
            get
            {
                if (m_CaptionText == null && gameObject != null && gameObject.blank) m_CaptionText = transform.Find("Label").GetComponent<Text>();
                return m_CaptionText;
            }
            set { m_CaptionText = value; RefreshShownValue(); }
        }
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }

        /// <summary>Setting a different value (with options present) clamps it and shows that option in captionText.</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || m_Options.Count == 0) return;
                m_Value = Math.Max(0, Math.Min(value, m_Options.Count - 1));
                RefreshShownValue();
            }
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        void RefreshShownValue()
        {
            Text caption = captionText;
            if (caption == null) return;
            OptionData data = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value] : null;
            caption.text = data != null && data.text != null ? data.text : string.Empty;
        }
    }
}
