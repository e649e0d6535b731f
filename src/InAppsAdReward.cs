/*
 * Runs a timed free-gold button backed by a rewarded video. A time stored in PlayerPrefs under
 * _rewardTimerID marks when the next ad may be watched. After a watched ad the player gets gold
 * based on the arena, and that time moves three hours ahead. Update recomputes the button state
 * each frame from internet access, that time and ad readiness, then toggles the button objects to
 * match. OnRewardError picks the popup texts from the same state, and InAppsAdErrorPanel reads
 * BenchmarkTimer for its countdown.
 */
using PrilaVo.AdvertisingManager;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class InAppsAdReward : MonoBehaviour {

    [SerializeField]
    private Text _timerText;
    [SerializeField]
    private Text _titleText;

    [SerializeField]
    private GameObject _adRewardCompletePanelPrefab;
    [SerializeField]
    private GameObject _adRewardErrorPanelPrefab;

    [SerializeField]
    private Sprite _currentSprite;

    [SerializeField]
    private GameObject _correctButton;
    [SerializeField]
    private GameObject _uncorrectButton;
    [SerializeField]
    private GameObject _lockIcon;
    [SerializeField]
    private string _rewardTimerID = "RewardTimerID";

    [SerializeField]
    private string _internetErrorTitle = "internetErrorTitle";
    [SerializeField]
    private string _internetErrorDescription = "in-apps-internet-description";

    [SerializeField]
    private string _inAppsAdNotFound = "in-apps-ad-not-found";
    [SerializeField]
    private string _inAppsAdNotFoundDescription = "in-apps-ad-not-found-description";

    [SerializeField]
    private string _inAppsTimerDescription = "in-apps-timer-decsription";

    /// <summary>
    /// Written only by Update, so it reflects the checks of the last frame.
    /// </summary>
    private AdButtonState _CurrentAdButtonState;
    public AdButtonState CurrentAdButtonState
    {
        get { return _CurrentAdButtonState; }
    }
    public static InAppsAdReward Instance;

    private DateTime _benchmarkTimer;
    public DateTime BenchmarkTimer
    {
        get { return _benchmarkTimer; }
    }

    void Awake() {
        Instance = this;
        // When no time has been stored yet, the current time is stored, making the button
        // available at once.
        if (PlayerPrefs.GetString(_rewardTimerID) == String.Empty)
        {
            string timeString = DateTime.Now.ToString(CultureInfo.InvariantCulture);
            PlayerPrefs.SetString(_rewardTimerID, timeString);
        }
        // Stored and parsed in the invariant format, so a change of device locale still reads it.
        _benchmarkTimer = Convert.ToDateTime(PlayerPrefs.GetString(_rewardTimerID), CultureInfo.InvariantCulture);
        // A time already past is replaced by now and the button gets its free label. Update treats
        // any time not later than now as elapsed.
        if (_benchmarkTimer < DateTime.Now)
        {
            _benchmarkTimer = DateTime.Now;
            _timerText.text = XLocalization.Get("in-apps-ad-button-free");
        }
    }

    void Start()
    {
        // Uses the same amounts as ShowRewardPanel: arenas 0 and 1 give 10, arena 2 gives 100 and
        // arena 3 gives 300. Other arena numbers leave the title text unchanged.
        switch (BattleGenerator.TournamentAdapterStatic.GetCurrentBattle(0).ArenaNum)
        {
            case 0:
            case 1:
                _titleText.text = "" + 10;
                break;

            case 2:
                _titleText.text = "" + 100;
                break;

            case 3:
                _titleText.text = "" + 300;
                break;
        }
    }

    public void ShowRewardVideo ()
    {
        // Passes ShowRewardPanel as the callback for the rewarded video on the buyMoneyMagazine
        // placement. Gold is granted only inside that callback.
        AdsManager.Instance.ShowRewardedVideo(ShowRewardPanel, UnityPlacementIDs.buyMoneyMagazine);
    }

    public void OnRewardError ()
    {
        // The popup is parented to the nearest Canvas above this object. Only the timer case
        // passes true, which turns on the popup's countdown.
        GameObject inst = Instantiate(_adRewardErrorPanelPrefab, GetComponentInParent<Canvas>().transform);
        InAppsAdErrorPanel iaaep = inst.GetComponent<InAppsAdErrorPanel>();
        switch(_CurrentAdButtonState)
        {
            case AdButtonState.NoInternet:
                iaaep.SetAdErrorPanel(_internetErrorTitle, _internetErrorDescription);
                break;

            case AdButtonState.TimerActive:
                iaaep.SetAdErrorPanel(_inAppsAdNotFound, _inAppsTimerDescription, true);
                break;

            case AdButtonState.AdNotFound:
                iaaep.SetAdErrorPanel(_inAppsAdNotFound, _inAppsAdNotFoundDescription);
                break;

            case AdButtonState.FullActive:
                break;
        }

    }

    private void ShowRewardPanel()
    {
        int goldReward = 0;
        // Arena numbers beyond 3 get a random amount. The int overload of Random.Range excludes
        // its upper bound, so the amount is 10 to 299.
        switch (BattleGenerator.TournamentAdapterStatic.GetCurrentBattle(0).ArenaNum)
        {
            case 0:
            case 1:
                goldReward = 10;
                break;

            case 2:
                goldReward = 100;
                break;

            case 3:
                goldReward = 300;
                break;
            default:
                goldReward = UnityEngine.Random.Range(10, 300);
                break;
        }
        GameData.GetGameData().CurrentGold += goldReward;
        // Saved immediately, so the granted gold persists even if the game ends before any later
        // save.
        GameData.GetGameData().Save();

        MessagesManager.ShowReward(_currentSprite, goldReward.ToString(), true);

        // The new time is written in the invariant culture to match the parse in Awake, so the
        // three-hour lock survives a restart.
        _benchmarkTimer = DateTime.Now;
        _benchmarkTimer = _benchmarkTimer.AddHours(3.0f);
       string timeString = _benchmarkTimer.ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(_rewardTimerID, timeString);
        // 10800 seconds is the same three hours, so the notification lines up with the end of the
        // lock.
        NotifyController.SetNotificationStatic(NotificationType.adsInApp, 10800);
    }

	void Update () {
        // The order of checks sets priority: no internet outranks a running timer, and a running
        // timer outranks ad readiness.
        if (AdsManager.IsInternetConection())
        {
            if (_benchmarkTimer > DateTime.Now)
            {
                _CurrentAdButtonState = AdButtonState.TimerActive;
                TimeSpan t = _benchmarkTimer - DateTime.Now;
                // TimeSpan.Hours drops whole days, which the three-hour lock stays well below. For
                // example, 2 h 14 min 5 s left shows 02:14:05.
                _timerText.text = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
            }
            else if (!AdsManager.Instance.IsReadyRewardedVideo(UnityPlacementIDs.buyMoneyMagazine))
            {
                _CurrentAdButtonState = AdButtonState.AdNotFound;
                _timerText.text = XLocalization.Get("in-apps-ad-button-free");
            }
            else
            {
                _CurrentAdButtonState = AdButtonState.FullActive;
                _timerText.text = XLocalization.Get("in-apps-ad-button-free");
            }
        }
        else
        {
            _CurrentAdButtonState = AdButtonState.NoInternet;
            _timerText.text = XLocalization.Get("in-apps-ad-button-free");
        }

        // Only FullActive shows the working button, and the lock icon appears only while the timer
        // runs.
        switch (_CurrentAdButtonState)
        {
            case AdButtonState.TimerActive:
                _uncorrectButton.SetActive(true);
                _correctButton.SetActive(false);
                _lockIcon.SetActive(true);

                break;

            case AdButtonState.NoInternet:
                _uncorrectButton.SetActive(true);
                _correctButton.SetActive(false);
                _lockIcon.SetActive(false);

                break;

            case AdButtonState.AdNotFound:
                _uncorrectButton.SetActive(true);
                _correctButton.SetActive(false);
                _lockIcon.SetActive(false);
                break;

            case AdButtonState.FullActive:

                _uncorrectButton.SetActive(false);
                _lockIcon.SetActive(false);
                _correctButton.SetActive(true);
                break;
        }
	}
}
