/*
 * Unity engine stand-in: events, pointer events and the UI parts the game uses (Image, Text,
 * Button, Slider, Toggle, ToggleGroup, Dropdown). Nothing is drawn; the start prints them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Supplies listener lists, pointer-event interfaces and UI controls that are changed only
    /// through their setters. Slider, Toggle and Dropdown raise their change events only when the
    /// stored value really changes. Graphic moves its own alpha toward the fade target on each
    /// Update.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> Listeners = new List<Delegate>();

        public void RemoveAllListeners() { Listeners.Clear(); }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in Listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        private float _alpha = 1f, _fadeTo = 1f, _fadeSpeed;
        private bool _fadeUnscaled;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>The alpha that cross-fading has reached.</summary>
        public float Alpha { get { return _alpha; } }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            _fadeTo = alpha;
            _fadeUnscaled = ignoreTimeScale;
            _fadeSpeed = duration > 0f ? Mathf.Abs(alpha - _alpha) / duration : float.MaxValue;
            if (duration <= 0f) _alpha = alpha;
        }

        private void Update()
        {
            _alpha = Mathf.MoveTowards(_alpha, _fadeTo, _fadeSpeed * (_fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime));
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public bool wholeNumbers;
        private float _min, _max = 1f, _value;

        public float minValue { get { return _min; } set { _min = value; this.value = _value; } }
        public float maxValue { get { return _max; } set { _max = value; this.value = _value; } }

        /// <summary>Clamped to the range, whole when asked; a change is reported.</summary>
        public float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, _min, _max);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        /// <summary>
        /// allowSwitchOff is never read in this stub, so the last toggle of a group can be turned
        /// off, which Unity prevents when it is false.
        /// </summary>
        public bool allowSwitchOff;
        internal readonly List<Toggle> Toggles = new List<Toggle>();
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool _isOn;
        private ToggleGroup _group;

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group != null) _group.Toggles.Remove(this);
                _group = value;
                if (value != null) value.Toggles.Add(this);
            }
        }

        /// <summary>Turning one on turns the others of its group off.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (value && _group != null)
                    foreach (Toggle other in _group.Toggles.Where(t => t != this).ToArray()) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        private int _value;

        public int value
        {
            get { return _value; }
            set
            {
                int v = Mathf.Clamp(value, 0, Mathf.Max(0, options.Count - 1));
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
