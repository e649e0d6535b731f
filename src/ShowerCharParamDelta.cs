/*
 * Draws a pair of bars comparing a character stat's saved value with its current value, read from
 * a MainCharacteraramsDelta on a parent object. Every half second, ReDraw scales the chosen stat
 * and sets both fill amounts. It then colors the bars by whether the stat rose, fell or stayed,
 * and puts the longer bar behind. An optional text shows current over maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowerCharParamDelta : MonoBehaviour {


    private MainCharacteraramsDelta _data;

    [SerializeField]
    private Image _saved;

    [SerializeField]
    private Image _current;

    public enum CharParamTypes
    {
        Strength,
        Speed,
        Armor,
        Health,
        Endurance
    }

    public Text ValueText;

    [SerializeField]
    private Color _savedColor = new Color(0, 1, 1, 1);
    [SerializeField]
    private Color _savedColorUp = new Color(0, 1, 0, 1);
    [SerializeField]
    private Color _savedColorDown = new Color(1, 0, 0, 1);

    [SerializeField]
    private Color _plusColor = new Color(0, 0.5f, 0, 1);
    [SerializeField]
    private Color _minusColor = new Color(0.5f, 0, 0, 1);

    public CharParamTypes ParamType;

    // Use this for initialization
    void Start ()
    {
        _data = GetComponentInParent<MainCharacteraramsDelta>();
        // Polls every 0.5 seconds starting now, instead of reacting to events.
        InvokeRepeating("ReDraw", 0, 0.5f);
    }

    void ReDraw()
    {
        // Without a MainCharacteraramsDelta above this object, nothing is drawn.
        if (_data == null)
        {
            return;
        }
        float corrSavedValue = 0;
        float corrCurrentValue = 0;
        float maxValue = 100;
        switch (ParamType)
        {
            case CharParamTypes.Strength:
                // Strength, speed and armor are scaled by 10 before dividing by their maximum:
                // strength 6.1 gives 61 of 122, a fill of 0.5.
                corrSavedValue = _data.SavedStrength*10;
                corrCurrentValue = _data.CurrentStrength*10;
                maxValue = 122;
                break;
            case CharParamTypes.Speed:
                corrSavedValue = _data.SavedSpeed*10;
                corrCurrentValue = _data.CurrentSpeed*10;
                maxValue = 10;
                break;
            case CharParamTypes.Armor:
                corrSavedValue = _data.SavedArmor*10;
                corrCurrentValue = _data.CurrentArmor*10;
                maxValue = 70;
                break;
            case CharParamTypes.Health:
                corrSavedValue = _data.SavedHealth;
                corrCurrentValue = _data.CurrentHealth;
                maxValue = 30;
                break;
            case CharParamTypes.Endurance:
                corrSavedValue = _data.SavedEndurance;
                corrCurrentValue = _data.CurrentEndurance;
                maxValue = 30;
                break;
        }

        // Image.fillAmount clamps values above the maximum to 1.
        _current.fillAmount = corrCurrentValue/maxValue;
        _saved.fillAmount = corrSavedValue / maxValue;

        if (corrCurrentValue > corrSavedValue)
        {
            _current.color = _plusColor;
            _saved.color = _savedColorUp;

            // Sibling 0 is drawn first, so the longer current bar sits behind the saved one and
            // only its gain shows past it.
            _current.transform.SetSiblingIndex(0);
        }
        else
        {
            _saved.color = _minusColor;
            // When the values are equal the bars overlap fully, and the current bar takes the
            // plain saved color.
            if (corrCurrentValue == corrSavedValue)
            {
                _current.color = _savedColor;
            }
            else
            {
                _current.color = _savedColorDown;
            }

            _saved.transform.SetSiblingIndex(0);
        }

        if (ValueText != null)
        {
            // #0 rounds the current value to a whole number; the maximum is printed as is.
            ValueText.text = string.Format("{0:#0}/{1}", corrCurrentValue, maxValue);

            // Text coloring treats values within 0.001 as equal, while the bar colors above
            // compare exactly.
            if (Mathf.Abs(corrCurrentValue - corrSavedValue) < 0.001f)
            {
                ValueText.color = _savedColor;
            }
            else if (corrCurrentValue > corrSavedValue)
            {
                ValueText.color = _savedColorUp;
            }
            else
            {
                ValueText.color = _savedColorDown;
            }
        }
    }
}
