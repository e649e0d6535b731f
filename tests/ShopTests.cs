/*
 * Drives the gold shop window through the test host: opening it from the armory with a shortfall,
 * failing and retrying a purchase, failing offline, picking packs by gold amount, and earning gold
 * from an ad. Each test clicks named objects with Host.Click and finds them through the
 * ArmoryTests helpers. Host.Frame advances the scene so that failures, rewards and destroyed
 * panels show up before each assertion.
 */
using PrilaVo.AdvertisingManager;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    private const string Pack1000 = "com.lornemex.gom.gold1000";

    /// <summary>
    /// xUnit builds a new instance for every fact, so this reset runs before each test and no shop
    /// state carries over between them.
    /// </summary>
    public ShopTests()
    {
        ArmoryTests.ResetShop();
    }

    [Fact]
    public void GoldShopOffersThePackForTheShortfallAndRetriesAnUnpaidPurchase()
    {
        // The hatchet costs 300 of the 100 held: 200 short.
        Transform armory = ArmoryTests.OpenArmory(100, 0);
        // With a connection the failed purchase below offers a retry, while the offline test shows
        // only an Ok button.
        AdsManager.Instance.SetConnection(true);
        Host.Click(ArmoryTests.Find(armory, "OpenInAppsPanelButton"));
        Host.Frame();
        InAppsManager window = InAppsManager.Instance;
        Assert.Equal(Pack1000, ArmoryTests.Find<IAPButton>(window, "BuyButton").productId);
        string description = ArmoryTests.Find<Text>(window, "Description").text;
        // 100 gold is held against a cost of 300, so the text must name the 200 shortfall, the
        // 1000-gold pack that covers it and that pack's price.
        Assert.True(description.Contains("200") && description.Contains("1000") && description.Contains("$0.99"), description);

        Host.Click(ArmoryTests.Find(window, "BuyButton"));
        GameObject spinner = ArmoryTests.Find(window, "Spinner");
        Assert.True(spinner.activeSelf);
        // The frame after the click ends the attempt unpaid, so the spinner hides and the error
        // panel appears with a retry for the same pack.
        Host.Frame();
        Assert.False(spinner.activeSelf);
        InAppsErrorPanel error = window.GetComponentInChildren<InAppsErrorPanel>();
        Assert.Equal(Pack1000, ArmoryTests.Find<IAPButton>(error, "RepeatButton").productId);
        Assert.False(ArmoryTests.Find(error, "OkButton").activeSelf);

        Host.Frame();
        Host.Click(ArmoryTests.Find(error, "RepeatButton"));
        // CompletePurchase stands in for the store paying, so the 100 held plus 1000 bought gives
        // 1100.
        Assert.True(IAPButton.IAPButtonStoreManager.CompletePurchase(Pack1000));
        Host.Frame();
        Assert.Equal(1100, GameData.GetGameData().CurrentGold);
        // Unity's overloaded equality reports a destroyed object as null, so this checks that the
        // error panel was removed after the payment.
        Assert.True(error == null);

        // Closing the window redraws the card, which the gold now buys.
        Host.Click(ArmoryTests.Find(window, "CloseButton"));
        Assert.True(InAppsManager.Instance == null);
        Assert.True(ArmoryTests.Find(armory, "BuyButton").activeSelf);
    }

    [Fact]
    public void OfflineFailureOnlyInformsAndNoShortfallHidesTheDeficitPanel()
    {
        // The flag is set, but with no gold shortfall the deficit panel still stays hidden.
        InAppsManager.showDificitGoldMessage = true;
        GameObject window = Object.Instantiate(ShopScreens.InAppsWindow());
        Host.Frame();
        Assert.False(ArmoryTests.Find(window.transform, "BuyDificitGoldPanel").activeSelf);

        Host.Click(ArmoryTests.Find(window.transform, "gold5000"));
        Host.Frame();
        InAppsErrorPanel error = window.GetComponentInChildren<InAppsErrorPanel>();
        Assert.Equal(XLocalization.Get("internetErrorTitle"), ArmoryTests.Find<Text>(error, "Title").text);
        Assert.True(ArmoryTests.Find(error, "OkButton").activeSelf);
        Assert.False(ArmoryTests.Find(error, "RepeatButton").activeSelf);
        Assert.Equal(0, GameData.GetGameData().CurrentGold);
    }

    [Fact]
    public void PackIsTheSmallestCoveringTheGoldElseTheLargest()
    {
        InAppsManager window = Object.Instantiate(ShopScreens.InAppsWindow()).GetComponent<InAppsManager>();
        // 1000 matches the 1000 pack exactly, 1001 exceeds it so the 5000 pack follows, and 30001
        // exceeds every pack so the largest is used; an unknown id maps to 0 gold.
        Assert.Equal(Pack1000, window.GetProductIDByGold(1000));
        Assert.Equal("com.lornemex.gom.gold5000", window.GetProductIDByGold(1001));
        Assert.Equal("com.lornemex.gom.gold30000", window.GetProductIDByGold(30001));
        Assert.Equal(20000, window.GetGoldByProductID("com.lornemex.gom.gold20000"));
        Assert.Equal(0, window.GetGoldByProductID("unknown"));
    }

    [Fact]
    public void AdGoldNeedsAConnectionThenPaysTheArenaAndStartsTheCooldown()
    {
        GameObject window = Object.Instantiate(ShopScreens.InAppsWindow());
        Host.Frame();
        InAppsAdReward reward = window.GetComponentInChildren<InAppsAdReward>();
        // The ad button starts in NoInternet, and its wrong-state button opens the internet error
        // panel.
        Assert.Equal(AdButtonState.NoInternet, reward.CurrentAdButtonState);
        Host.Click(ArmoryTests.Find(window.transform, "UncorrectButton"));
        InAppsAdErrorPanel error = window.GetComponentInChildren<InAppsAdErrorPanel>();
        Assert.Equal(XLocalization.Get("internetErrorTitle"), ArmoryTests.Find<Text>(error, "Title").text);

        AdsManager.Instance.SetConnection(true);
        AdsManager.Instance.LoadAd(UnityPlacementIDs.buyMoneyMagazine);
        Host.Frame();
        Assert.Equal(AdButtonState.FullActive, reward.CurrentAdButtonState);
        Host.Click(ArmoryTests.Find(window.transform, "CorrectButton"));
        // EndAd(true) reports a finished ad, and the following frame pays 10 gold, starts the
        // timer state and schedules the adsInApp notification.
        AdsManager.Instance.EndAd(true);
        Host.Frame();

        Assert.Equal(10, GameData.GetGameData().CurrentGold);
        Assert.Equal(AdButtonState.TimerActive, reward.CurrentAdButtonState);
        Assert.Equal(10800, NotifyController.Scheduled[NotificationType.adsInApp]);
    }
}
