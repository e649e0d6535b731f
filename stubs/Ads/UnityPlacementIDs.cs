// Stand-in for the ad service's placement ids (PrilaVo.AdvertisingManager).
namespace PrilaVo.AdvertisingManager
{
    public enum UnityPlacementIDs
    {
        buyMoneyMagazine,
        getItemMarket,
        rewardedVideo,
        recoveryAfterDeath
    }
}
