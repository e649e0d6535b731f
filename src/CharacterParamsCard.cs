/*
 * Collects pending stat upgrades bought in the armory menu into a summary card, then either
 * commits or discards them. CharacterParamsSetting buttons call the Update*Counter methods. Each
 * call adds one to a counter, adds the price to the pending total and takes it from Residue, the
 * gold still free to spend. ConfirmPurchaseStat sends analytics, deducts the total from the saved
 * gold and saves. CancelPurchaseStat zeroes everything and raises OnCancelEvent so listeners can
 * redraw. The enabled card is published through the static Instance, which the setting buttons
 * read.
 */
using TPC_Controller;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class CharacterParamsCard : MonoBehaviour
{
    [SerializeField]
    private GameObject _totalCard;

    [SerializeField]
    private Text _healthCounterText;
    [SerializeField]
    private Text _strengthCounterText;
    [SerializeField]
    private Text _enduranceCounterText;
    [SerializeField]
    private Text _totalText;

    private int _healthCounter = 0;
    private int _strengthCounter = 0;
    private int _enduranceCounter = 0;
    private int _totalGold = 0;

    /// <summary>
    /// Gold left after the pending upgrades; CharacterParamsSetting compares each price against it
    /// to choose between buying and the in-app offer.
    /// </summary>
    private int _residue;
    public int Residue
    {
        get { return _residue; }
    }

    /// <summary>
    /// Set on every enable. CharacterParamsSetting.Start subscribes through it, so the card must be
    /// enabled first.
    /// </summary>
    public static CharacterParamsCard Instance;

    public delegate void OnCancelDelegate();
    public event OnCancelDelegate OnCancelEvent;

    private void OnEnable()
    {
        Instance = this;
        _totalText.text = string.Empty + _totalGold;
        // Starts from the saved gold less the upgrades still pending.
        _residue = GameData.GetGameData().CurrentGold - _totalGold;
        
       _healthCounterText.gameObject.SetActive(false);
       _strengthCounterText.gameObject.SetActive(false);
       _enduranceCounterText.gameObject.SetActive(false);
       _totalCard.SetActive(false);

        ArmoryMenuCameraController.Instance.OnCharStatMenu();
        // Hooks the in-app store window so that gold bought there is picked up when it closes;
        // unhooked in OnDisable.
        InAppsManager.OnStartManager += OnInappWindowOpened;
        InAppsManager.OnEndManager += OnInappWindowClosed;

    }

    private void OnDisable()
    {
        InAppsManager.OnStartManager -= OnInappWindowOpened;
        InAppsManager.OnEndManager -= OnInappWindowClosed;
    }

    private void OnInappWindowOpened()
    {
        GameData.Unload();
    }
    private void OnInappWindowClosed()
    {
        // After the store closes, recomputes the free gold from the saved gold, which may now be
        // larger. It then re-applies the pending counters to the character's maxima in the game
        // data obtained after the Unload call.
        _residue = GameData.GetGameData().CurrentGold - _totalGold;
        GameData.GetGameData().MainCharacter.MaxHealth += _healthCounter;
        GameData.GetGameData().MainCharacter.MaxSterngth += _strengthCounter;
        GameData.GetGameData().MainCharacter.MaxEndurence += _enduranceCounter;
    }

    /// <summary>
    /// Each call books one upgrade step at the given price. The three Update*Counter methods differ
    /// only in which counter and label they touch.
    /// </summary>
    public void UpdateHealthCounter(int addedGold)
    {
        _totalCard.SetActive(true);
        _healthCounter += 1;
        _totalGold += addedGold;
        _residue -= addedGold;
        _totalText.text = string.Empty + _totalGold;
        _healthCounterText.gameObject.SetActive(true);
        _healthCounterText.text = string.Empty + _healthCounter;
    }
    public void UpdateStrengthCounter(int addedGold)
    {
        _totalCard.SetActive(true);
        _strengthCounter += 1;
        _totalGold += addedGold;
        _residue -= addedGold;
        _totalText.text = string.Empty + _totalGold;
        _strengthCounterText.gameObject.SetActive(true);
        _strengthCounterText.text = string.Empty + _strengthCounter;
    }
    public void UpdateEnduranceCounter(int addedGold)
    {
        _totalCard.SetActive(true);
        _enduranceCounter += 1;
        _totalGold += addedGold;
        _residue -= addedGold;
        _totalText.text = string.Empty + _totalGold;
        _enduranceCounterText.gameObject.SetActive(true);
        _enduranceCounterText.text = string.Empty + _enduranceCounter;
    }

    public void ConfirmPurchaseStat()
    {
        // Sends one event per level gained, counting down so the labels ascend. With MaxHealth
        // already raised to 12 by two pending steps, i=2 gives Upgrade_HP_11 and i=1 gives
        // Upgrade_HP_12.
        for (float i=_healthCounter;i>0;i--)
            MediatorUnityAnalytics.SendEvent("Upgrade_HP_" + (GameData.GetGameData().MainCharacter.MaxHealth - i+1),
                AnalyticEventOnBtnUp.dictionryForAnalityc);
        for (float i = _strengthCounter; i > 0; i--)
            MediatorUnityAnalytics.SendEvent("Upgrade_ST_" + (GameData.GetGameData().MainCharacter.MaxSterngth - i+1),
                AnalyticEventOnBtnUp.dictionryForAnalityc);
        for (float i = _enduranceCounter; i > 0; i--)
            MediatorUnityAnalytics.SendEvent("Upgrade_EN_" + (GameData.GetGameData().MainCharacter.MaxEndurence - i+1),
                AnalyticEventOnBtnUp.dictionryForAnalityc);
        _healthCounter = 0;
        _strengthCounter = 0;
        _enduranceCounter = 0;
        // Gold is actually deducted and persisted only here; until now it was held back through
        // Residue alone.
        GameData.GetGameData().CurrentGold -= _totalGold;
        GameData.GetGameData().Save();
       
        _totalGold = 0;
        _residue = GameData.GetGameData().CurrentGold;
        _totalText.text = string.Empty + _totalGold;
        

        _healthCounterText.gameObject.SetActive(false);
        _strengthCounterText.gameObject.SetActive(false);
        _enduranceCounterText.gameObject.SetActive(false);
        
        _totalCard.SetActive(false);
        
    }
    public void CancelPurchaseStat()
    {
        _healthCounter = 0;
        _strengthCounter = 0;
        _enduranceCounter = 0;
        _totalGold = 0;
        
        _residue = GameData.GetGameData().CurrentGold;
        _totalText.text = string.Empty + _totalGold;
        

        _healthCounterText.gameObject.SetActive(false);
        _strengthCounterText.gameObject.SetActive(false);
        _enduranceCounterText.gameObject.SetActive(false);

        StaticCharacterCustomizator.Unload();

        // Listeners such as CharacterParamsSetting redraw their values here. The event is raised
        // after the counters and residue have been reset.
        if (OnCancelEvent != null)
        {
            OnCancelEvent();
        }

        _totalCard.SetActive(false);
    }


    private void OnDestroy()
    {
        // Leaving the menu discards any unconfirmed upgrades and returns the camera to its
        // starting view.
        CancelPurchaseStat();
        ArmoryMenuCameraController.Instance.OnStartCamera();
    }
}
