// Stand-in for the ad service's AdsManager: no connection and no ad ready until the host says so
// (SetConnection, LoadAd); a shown ad calls its reward only when the host plays it to its end (EndAd).
using System.Collections.Generic;
using PrilaVo.AdvertisingManager;

public class AdsManager
{
    public delegate void RewardedVideoDelegate();

    private static AdsManager _instance;

    private bool _connected;
    private readonly List<UnityPlacementIDs> _ready = new List<UnityPlacementIDs>();
    private RewardedVideoDelegate _shown;

    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new AdsManager();
            return _instance;
        }
    }

    public static bool IsInternetConection()
    {
        return Instance._connected;
    }

    public static bool IsReadyRewardedVideoStatic(UnityPlacementIDs placement)
    {
        return Instance.IsReadyRewardedVideo(placement);
    }

    public bool IsReadyRewardedVideo(UnityPlacementIDs placement)
    {
        return _connected && _ready.Contains(placement);
    }

    public void ShowRewardedVideo(RewardedVideoDelegate onRewarded, UnityPlacementIDs placement)
    {
        if (!IsReadyRewardedVideo(placement))
            return;

        _ready.Remove(placement);
        _shown = onRewarded;
    }

    /// <summary>The host's call: a new start, offline with no ads.</summary>
    public static void Reset()
    {
        _instance = null;
    }

    /// <summary>The host's call: the device goes on or off line; off line drops the loaded ads.</summary>
    public void SetConnection(bool connected)
    {
        _connected = connected;
        if (!connected)
            _ready.Clear();
    }

    /// <summary>The host's call: an ad for the placement has loaded (needs a connection).</summary>
    public void LoadAd(UnityPlacementIDs placement)
    {
        if (_connected && !_ready.Contains(placement))
            _ready.Add(placement);
    }

    /// <summary>The host's call: the ad on screen closes, watched to its end or skipped.</summary>
    public void EndAd(bool watchedToEnd)
    {
        RewardedVideoDelegate shown = _shown;
        _shown = null;
        if (watchedToEnd && shown != null)
            shown();
    }
}
