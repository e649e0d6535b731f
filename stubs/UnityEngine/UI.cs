// Stand-in for Unity: UnityEngine.UI (Text, Image, Button, Slider, Toggle, Dropdown).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class Graphic : MonoBehaviour
{
    [SerializeField] private Color _color = Color.white;

    public Color color { get { return _color; } set { _color = value; } }
}

public class Text : Graphic
{
    [SerializeField] private string _text = "";

    public string text { get { return _text; } set { _text = value ?? ""; } }
}

public class Image : Graphic
{
    [SerializeField] private Sprite _sprite;
    [SerializeField] private float _fillAmount = 1;

    public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
    public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp(value, 0, 1); } }
}

public struct ColorBlock
{
    public Color normalColor, highlightedColor, pressedColor, disabledColor;
    public float colorMultiplier, fadeDuration;

    public static ColorBlock defaultColorBlock => new ColorBlock
    {
        normalColor = Color.white,
        highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f),
        pressedColor = new Color(0.7843137f, 0.7843137f, 0.7843137f),
        disabledColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 0.5019608f),
        colorMultiplier = 1,
        fadeDuration = 0.1f
    };
}

[RequireComponent(typeof(RectTransform))]
public class Selectable : MonoBehaviour
{
    [SerializeField] private bool _interactable = true;
    [SerializeField] private ColorBlock _colors = ColorBlock.defaultColorBlock;

    public bool interactable { get { return _interactable; } set { _interactable = value; } }
    public ColorBlock colors { get { return _colors; } set { _colors = value; } }
}

/// <summary>
/// Unlike Unity's Button, this one has no pointer-click or submit handler, so nothing in it invokes
/// onClick.
/// </summary>
public class Button : Selectable
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent
    {
    }

    [SerializeField] private ButtonClickedEvent _onClick = new ButtonClickedEvent();

    public ButtonClickedEvent onClick { get { return _onClick; } set { _onClick = value; } }
}

// Setting value raises onValueChanged only when the value changes.
public class Slider : Selectable
{
    [Serializable]
    public class SliderEvent : UnityEvent<float>
    {
    }

    [SerializeField] private float _minValue, _maxValue = 1, _value;
    [SerializeField] private SliderEvent _onValueChanged = new SliderEvent();

    /// <summary>
    /// Changing minValue or maxValue does not re-clamp value here, while Unity's Slider clamps the
    /// current value to the new range.
    /// </summary>
    public float minValue { get { return _minValue; } set { _minValue = value; } }
    public float maxValue { get { return _maxValue; } set { _maxValue = value; } }
    public SliderEvent onValueChanged { get { return _onValueChanged; } set { _onValueChanged = value; } }

    public float value
    {
        get { return _value; }
        set
        {
            float v = Mathf.Clamp(value, _minValue, _maxValue);
            if (v != _value)
            {
                _value = v;
                _onValueChanged.Invoke(v);
            }
        }
    }
}

// A tap flips it.
public class Toggle : Selectable, IPointerClickHandler
{
    [Serializable]
    public class ToggleEvent : UnityEvent<bool>
    {
    }

    [SerializeField] private bool _isOn;
    [SerializeField] private ToggleEvent _onValueChanged = new ToggleEvent();

    public ToggleEvent onValueChanged { get { return _onValueChanged; } set { _onValueChanged = value; } }

    public bool isOn
    {
        get { return _isOn; }
        set
        {
            if (value != _isOn)
            {
                _isOn = value;
                _onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>
    /// Unity's Toggle also ignores clicks from buttons other than the left one and clicks while it
    /// is not active; this one checks only interactable.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (interactable)
            isOn = !isOn;
    }
}

public class Dropdown : Selectable
{
    [Serializable]
    public class OptionData
    {
        [SerializeField] private string _text;

        public OptionData()
        {
        }

        public OptionData(string text)
        {
            _text = text;
        }

        public string text { get { return _text; } set { _text = value; } }
    }

    [Serializable]
    public class DropdownEvent : UnityEvent<int>
    {
    }

    [SerializeField] private Text _captionText;
    [SerializeField] private List<OptionData> _options = new List<OptionData>();
    [SerializeField] private int _value;
    [SerializeField] private DropdownEvent _onValueChanged = new DropdownEvent();

    public Text captionText { get { return _captionText; } set { _captionText = value; } }
    public List<OptionData> options { get { return _options; } set { _options = value; } }
    public DropdownEvent onValueChanged { get { return _onValueChanged; } set { _onValueChanged = value; } }

    // Clamped to the options; onValueChanged only when it changes.
    public int value
    {
        get { return _value; }
        set
        {
            int v = Mathf.Clamp(value, 0, _options.Count - 1);
            if (_options.Count > 0 && v != _value)
            {
                _value = v;
                RefreshShownValue();
                _onValueChanged.Invoke(v);
            }
        }
    }

    // Shows the chosen option's text in the caption.
    public void RefreshShownValue()
    {
        if (_captionText != null)
            _captionText.text = _value < _options.Count ? _options[_value].text : "";
    }
}
