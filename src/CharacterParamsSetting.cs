/*
 * Drives one stat row (health, strength or endurance, picked by _type) in the armory upgrade menu.
 * Update derives a state from the stat value in the game data and the free gold in
 * CharacterParamsCard.Residue. It reconfigures the buttons and labels only when that state
 * changes. Click either books an upgrade with CharacterParamsCard and raises the stat in the game
 * data at once, or opens CharacterParamsInAppPanel with the missing gold. The value and price text
 * refresh on enable, after each purchase, on card cancel and when the in-app store closes.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using EasyMobile;
using System.Globalization;

public class CharacterParamsSetting : MonoBehaviour {


    [SerializeField]
    private Text _value;

    [SerializeField]
    private Text _price;

    [SerializeField]
    private GameObject _buttonPlus;

    [SerializeField]
    private Image _buttonMoney;

    [SerializeField]
    private GameObject _coinIcon;

    [SerializeField]
    private Text _atMaxText;

    [SerializeField]
    private ParamType _type;

    /// <summary>
    /// Stats at or above 30 count as maxed: no price is shown and the button is disabled.
    /// </summary>
    private const int _limit = 30;

    private int _multiplier = 100;

    /// <summary>
    /// Starts as Availible, the enum default. So if the first computed state is Availible, Update
    /// changes nothing and the row keeps its scene setup.
    /// </summary>
    private ParameterState _currentState;

    private Button _button;


    private enum ParamType
    {
        Health,
        Strength,
        Endurance
    }

    private void OnEnable()
    {
        UpdateCurrentValue();
    }

    private void Start()
    {
        // Needs CharacterParamsCard.Instance to be set already, which happens in the card's
        // OnEnable. Both subscriptions are removed in OnDestroy.
        CharacterParamsCard.Instance.OnCancelEvent += UpdateCurrentValue;
        InAppsManager.OnEndManager += UpdateCurrentValue;
        _button = GetComponent<Button>();
    }

    private enum ParameterState
    {
        Availible,
        InsufficentGold,
        AtMaximum
    }

    private void Update()
    {
        ParameterState newState = CalculateState();
        if (newState == _currentState)
        {
            return;
        }

        switch (newState)
        {
            case ParameterState.Availible:
                _button.interactable = true;
                _price.gameObject.SetActive(true);
                _buttonPlus.SetActive(true);
                _buttonMoney.gameObject.SetActive( false);
                _coinIcon.SetActive(true);
                _atMaxText.gameObject.SetActive(false);
                break;
            case ParameterState.InsufficentGold:
                _button.interactable = true;
                _price.gameObject.SetActive(true);
                _buttonPlus.SetActive(false);
                _buttonMoney.gameObject.SetActive(true);
                _coinIcon.SetActive(true);
                _atMaxText.gameObject.SetActive(false);
                break;
            case ParameterState.AtMaximum:
                _button.interactable = false;
                _price.gameObject.SetActive(false);
                _buttonPlus.SetActive(false);
                _buttonMoney.gameObject.SetActive(false);
                _coinIcon.SetActive(false);
                _atMaxText.gameObject.SetActive(true);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        _currentState = newState;
    }

    public void Click()
    {
        switch (_currentState)
        {
            case ParameterState.InsufficentGold:
                // Deficit shown in the offer panel: a price of 300 with 120 gold free gives 180.
                int diff = CurrentPrice() - CharacterParamsCard.Instance.Residue;
                CharacterParamsInAppPanel.Instance.Show((Vector2) GetComponent<RectTransform>().position, diff, _buttonMoney);
                break;
            case ParameterState.Availible:
                switch (_type)
                {
                    case ParamType.Health:
                        // The price is read before SetCurrentValue raises the stat, so each step
                        // is charged at the level being left: going from 12 to 13 costs 300.
                        CharacterParamsCard.Instance.UpdateHealthCounter(CurrentPrice());
                        break;
                    case ParamType.Strength:
                        CharacterParamsCard.Instance.UpdateStrengthCounter(CurrentPrice());
                        break;
                    case ParamType.Endurance:
                        CharacterParamsCard.Instance.UpdateEnduranceCounter(CurrentPrice());
                        break;
                }
                // The stat rises in the game data immediately, but it is not saved until
                // CharacterParamsCard.ConfirmPurchaseStat.
                SetCurrentValue(GetCurrentValue() + 1);
                UpdateCurrentValue();
                break;
        }
        
    }

    private void UpdateCurrentValue()
    {
        _value.text = GetCurrentValue().ToString(CultureInfo.InvariantCulture);
        if (GetCurrentValue() >= _limit)
        {
            _price.enabled = false;

            return;
        }
        _price.enabled = true;
        _price.text = CurrentPrice().ToString();

        
    }

    private int CurrentPrice()
    {
        // The price grows by 100 per level above 9: value 10 costs 100 and 29 costs 2000. The
        // difference is truncated before multiplying, so 10.5 costs 100.
        return (int) (GetCurrentValue() - 9) * _multiplier;
    } 

    private float GetCurrentValue()
    {
        switch (_type)
        {
            case ParamType.Health:
                return GameData.GetGameData().MainCharacter.MaxHealth;
            case ParamType.Strength:
                return GameData.GetGameData().MainCharacter.MaxSterngth;
            case ParamType.Endurance:
                return GameData.GetGameData().MainCharacter.MaxEndurence;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void SetCurrentValue(float value)
    {
        switch (_type)
        {
            case ParamType.Health:
                GameData.GetGameData().MainCharacter.MaxHealth = value;
                break;
            case ParamType.Strength:
                GameData.GetGameData().MainCharacter.MaxSterngth = value;
                break;
            case ParamType.Endurance:
                GameData.GetGameData().MainCharacter.MaxEndurence = value;
                break;
        }
    }

    private ParameterState CalculateState()
    {
        // The maximum is checked first, so a maxed stat never shows the in-app offer, whatever the
        // gold.
        if(GetCurrentValue()>=_limit)
            return ParameterState.AtMaximum;

        if (CharacterParamsCard.Instance.Residue < CurrentPrice())
        {
            return ParameterState.InsufficentGold;
        }

        return ParameterState.Availible;
    }

    private void OnDestroy()
    {
        CharacterParamsCard.Instance.OnCancelEvent -= UpdateCurrentValue;
        InAppsManager.OnEndManager -= UpdateCurrentValue;
        InAppsManager.difficitGold = 0;
    }
}
