// A plain stand-in of Unity's UI, events, event system and TextMeshPro packages (not their code).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() => new List<UnityAction>(listeners).ForEach(call => call());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0) => new List<UnityAction<T0>>(listeners).ForEach(call => call(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    /// <summary>onClick is what a click calls.</summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        private float current;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>Raises onValueChanged only when the value changes.</summary>
        public float value
        {
            get => current;
            // Any value is stored here, unlike Unity's Slider, which clamps it to minValue and
            // maxValue (0 to 1 by default).
            set
            {
                if (current == value)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        private bool on;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>Raises onValueChanged only when the state changes.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetIsOnWithoutNotify(bool value) => on = value;
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        private string current = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public int caretPosition { get; set; }
        public bool isFocused { get; private set; }

        public string text
        {
            get => current;
            set
            {
                if (current == (value ?? ""))
                    return;
                current = value ?? "";
                onValueChanged.Invoke(current);
            }
        }

        public void ActivateInputField() => isFocused = true;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text { get; set; } = "";
        public void SetText(string sourceText, bool syncTextInputBox = true) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
