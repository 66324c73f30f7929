// Part of the stand-in for the Unity engine (not engine code): the UI controls. Clicks come from
// the host through IPointerClickHandler; nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool m_interactable = true;
        private Graphic m_targetGraphic;

        public bool interactable
        {
            get { return m_interactable; }
            set { m_interactable = value; }
        }

        // A placeholder control stands for a scene one, whose target graphic is the Image on its
        // object.
        public Graphic targetGraphic
        {
            get
            {
                if (m_targetGraphic == null && gameObject.m_placeholder)
                {
                    m_targetGraphic = GetComponent<Image>();
                }
                return m_targetGraphic;
            }
            set { m_targetGraphic = value; }
        }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { m_targetGraphic = value; }
        }

        // With no target graphic set, the control uses the graphic on its own object.
        protected override void Awake()
        {
            base.Awake();
            if (m_targetGraphic == null)
            {
                m_targetGraphic = GetComponent<Graphic>();
            }
        }

        public virtual bool IsInteractable()
        {
            return m_interactable;
        }
    }

    // A left click on an active, interactable button invokes onClick.
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // Listeners added at run time are not copied by Instantiate, as in the engine.
        [NonSerialized]
        private ButtonClickedEvent m_onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_onClick; }
            set { m_onClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            {
                return;
            }
            m_onClick.Invoke();
        }
    }

    // A left click on an active, interactable toggle flips isOn; a change of isOn fires
    // onValueChanged.
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_isOn;

        [NonSerialized]
        private ToggleEvent m_onValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return m_onValueChanged; }
            set { m_onValueChanged = value; }
        }

        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value)
                {
                    return;
                }
                m_isOn = value;
                m_onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }
    }

    // The value stays within the default range 0..1; a change fires onValueChanged.
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_value;

        [NonSerialized]
        private SliderEvent m_onValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_onValueChanged; }
            set { m_onValueChanged = value; }
        }

        public virtual float value
        {
            get { return m_value; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (clamped == m_value)
                {
                    return;
                }
                m_value = clamped;
                m_onValueChanged.Invoke(clamped);
            }
        }
    }
}
