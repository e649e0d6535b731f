/*
 * Tests the main menu's armory screen by driving it as a player would. Each test clears the shop's
 * static state, then composes the menu with a chosen gold and progress through OpenArmory. It
 * clicks objects found by name and checks the card shown, which buttons are active, the gold and
 * the saved equipment. BattleTests also uses the Find helpers to reach menu buttons. The last test
 * feeds the item catalogue a remote settings file instead.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using BattleGenerator;
using DZ_RPG_Engine;
using PrilaVo.AdvertisingManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArmoryTests : GameTest
{
    public ArmoryTests()
    {
        // The catalogue, ads, scheduled notifications and gold-deficit flags are static and
        // outlive a test, so each test clears them first. The catalogue's _instance is private, so
        // it is nulled through reflection.
        ResetShop();
    }

    internal static void ResetShop()
    {
        typeof(ItemManagerAsset).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AdsManager.Reset();
        NotifyController.Scheduled.Clear();
        InAppsManager.difficitGold = 0;
        InAppsManager.showDificitGoldMessage = false;
    }

    /// <summary>
    /// Searches every descendant, inactive ones included, and takes the first found with exactly
    /// that name. A name used more than once is reached by passing a nearer root, as with Back
    /// under ArmoryPanel. First throws when nothing matches, which fails the test.
    /// </summary>
    internal static T Find<T>(Component root, string name) where T : Component
    {
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).GetComponent<T>();
    }

    internal static GameObject Find(Component root, string name)
    {
        return Find<Transform>(root, name).gameObject;
    }

    /// <summary>The main menu of a new game with this gold and progress, armory open; returns its root.</summary>
    internal static Transform OpenArmory(int gold, int progress)
    {
        // Gold and progress are set and saved before the Armory click, so the armory sees them
        // when it opens.
        Scenes.Compose(3);
        GameData.GetGameData().CurrentGold = gold;
        GameData.GetGameData().CurrentProgress = progress;
        GameData.GetGameData().Save();
        Host.Click(Find(MainMenuManager.Instance, "Armory"));
        Host.Frame();
        return MainMenuManager.Instance.transform;
    }

    private static string Shown(Transform armory)
    {
        return Find<Text>(armory, "itemName").text;
    }

    [Fact]
    public void TwoHandTabLoadsItsCardsAndTurnsTheCamera()
    {
        Transform armory = OpenArmory(0, 0);
        Host.Click(Find(armory, "OnTwoHand"));
        Host.Frame();

        // After the tab click, the tab's own button is disabled and the other one enabled. The 1.5
        // seconds run afterwards give the camera time to reach TwoHandView.
        Assert.Equal(ArmoryManager.ArmoryState.twoHandWeapons, ArmoryManager.Instance.ArmoryCurrentState);
        Assert.Equal(XLocalization.Get("spear"), Shown(armory));
        Assert.False(Find<Button>(armory, "OnTwoHand").interactable);
        Assert.True(Find<Button>(armory, "OnOneHand").interactable);
        Host.Run(1.5f);
        Assert.True(Find<Transform>(armory, "ArmoryCamera").position == Find<Transform>(armory, "TwoHandView").position);
    }

    [Fact]
    public void FiltersAndPagesTheCards()
    {
        // A new game owns the gladius; at arena 1 the hatchet is the last unlocked one-handed item.
        Transform armory = OpenArmory(0, 0);
        GameObject previous = Find(armory, "PreviousButton"), next = Find(armory, "NextButton");
        Assert.Equal(XLocalization.Get("hatchet"), Shown(armory));
        Host.Click(next);
        Assert.Equal(XLocalization.Get("mace"), Shown(armory));
        Assert.True(previous.activeSelf && next.activeSelf);

        // The store filter starts again at the hatchet with no previous arrow. The equipped filter
        // holds only the gladius, so neither arrow shows. With no shield owned, only the not-found
        // text is left.
        Host.Click(Find(armory, "OnStore"));
        Assert.Equal(XLocalization.Get("hatchet"), Shown(armory));
        Assert.False(previous.activeSelf);
        Host.Click(Find(armory, "OnEquip"));
        Assert.Equal(XLocalization.Get("gladius"), Shown(armory));
        Assert.False(previous.activeSelf || next.activeSelf);

        Host.Click(Find(armory, "OnShield"));
        Assert.True(Find(armory, "notFoundInfoText").activeSelf);
        Assert.False(Find(armory, "itemName").activeSelf);
    }

    [Fact]
    public void CardsLockOrOfferGold()
    {
        // The hatchet costs 300 of the 200 held.
        Transform armory = OpenArmory(200, 0);
        Assert.True(Find(armory, "OpenInAppsPanelButton").activeSelf && Find(armory, "RewardButton").activeSelf);
        Assert.False(Find(armory, "BuyButton").activeSelf);

        // The next card is locked behind the silver arena at progress 0, so it offers neither a
        // purchase nor gold.
        Host.Click(Find(armory, "NextButton"));
        Assert.True(Find(armory, "lockItem").activeSelf && Find(armory, "silverArenaIcon").activeSelf);
        Assert.False(Find(armory, "BuyButton").activeSelf || Find(armory, "OpenInAppsPanelButton").activeSelf);
    }

    [Fact]
    public void BuyAsksThroughThePanel()
    {
        Transform armory = OpenArmory(1000, 0);
        // The first Buy is cancelled and must leave no BuyPanel behind. The second is accepted,
        // after which the card reads as equipped.
        Host.Click(Find(armory, "BuyButton"));
        Host.Click(Find(armory, "buttonCancel"));
        Assert.Null(Object.FindObjectOfType<BuyPanel>());
        Host.Click(Find(armory, "BuyButton"));
        Assert.Equal("Do you want to buy a " + XLocalization.Get("hatchet") + " for 300 gold?", Find<Text>(armory, "Text").text);
        Host.Click(Find(armory, "buttonAccept"));
        Assert.Null(Object.FindObjectOfType<BuyPanel>());
        Assert.Equal(XLocalization.Get("equipped"), Find<Text>(armory, "notFoundInfoText").text);

        // The parma, 350.
        Host.Click(Find(armory, "OnShield"));
        Host.Click(Find(armory, "BuyButton"));
        Host.Click(Find(armory, "buttonAccept"));
        // 1000 − 300 for the hatchet − 350 for the parma leaves 350. GameData is unloaded first,
        // so the checks read data fetched again rather than the object the armory changed.
        GameData.Unload();
        Assert.Equal(350, GameData.GetGameData().CurrentGold);
        Assert.Equal(new[] { "CLOTHES 0", "RIGHT_HAND 1", "LEFT_HAND 1" }, GameData.GetGameData().MainCharacter.ClosedOnHuman.AllCarringObjects.Select(c => c.Slot + " " + c.CarredRPGGameObject.Appearance));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LookedAtItemStaysOutOfBattle()
    {
        // The locked mace is only looked at before going to the pit. The player must still fight
        // in the starting gear, right hand 0 and clothes 0.
        Scenes.Hook();
        Transform menu = OpenArmory(0, 0);
        Host.Click(Find(menu, "NextButton"));
        Assert.True(Find(menu, "lockItem").activeSelf);
        Host.Click(Find(Find<Transform>(menu, "ArmoryPanel"), "Back"));
        Host.Click(Find(menu, "FightPit"));
        Host.Click(Find(menu, "Play"));
        Host.Frame();
        Host.Frame();
        HumanCharacter player = ((BattleSPCommandMatch)StaticBattleGenerator.CurrentBattleParams).Wariors[0][0];
        Assert.Equal(new[] { "RIGHT_HAND 0", "CLOTHES 0" }, player.ClosedOnHuman.AllCarringObjects.Select(c => c.Slot + " " + c.CarredRPGGameObject.Appearance));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RewardedAdTopsUpTheGoldForTheItem()
    {
        Transform armory = OpenArmory(100, 0);
        Host.Click(Find(armory, "RewardButton"));
        MessagesManager dialog = Object.FindObjectOfType<MessagesManager>();
        Assert.Contains(dialog.GetComponentsInChildren<Text>(), t => t.text == XLocalization.Get("internetErrorTitle"));

        AdsManager.Instance.SetConnection(true);
        AdsManager.Instance.LoadAd(UnityPlacementIDs.getItemMarket);
        // Gold stays at 100 while the ad runs. When the ad ends watched, the 200 short of the
        // 300-gold hatchet is covered and the whole price is spent, leaving 0 and the hatchet
        // owned.
        Host.Click(Find(armory, "RewardButton"));
        Assert.Equal(100, GameData.GetGameData().CurrentGold);
        AdsManager.Instance.EndAd(true);

        Assert.Equal(0, GameData.GetGameData().CurrentGold);
        Assert.Contains(GameData.GetGameData().GetPurchasedItems(), i => i is Weapon && i.Appearance == 1);
    }

    [Fact]
    public void RemoteItemListOfVersionOneReplacesTheCatalogue()
    {
        // The file is written before the catalogue is first touched after ResetShop, so the
        // catalogue is built from it, with items in file order.
        RemoteSettings.File = Path.GetTempFileName();
        File.WriteAllText(RemoteSettings.File, "{\"remoteSettingsVersion\":1,\"itemCount\":2,\"item0\":\"1|1|2|club|50\",\"item1\":\"3|1|4|toga|80\"}");
        Assert.Equal(new[] { "club", "toga" }, ItemManagerAsset.Instance.AllItems.Select(i => i.ItemName));
        Assert.Equal(ItemType.twoHand, ItemManagerAsset.Instance.AllItems[0].ItemInnerType);

        // A later file of version 2, read by ForceUpdate, leaves the catalogue as version 1 built
        // it.
        File.WriteAllText(RemoteSettings.File, "{\"remoteSettingsVersion\":2,\"itemCount\":1,\"item0\":\"0|1|0|stick|5\"}");
        RemoteSettings.ForceUpdate();
        Assert.Equal(new[] { "club", "toga" }, ItemManagerAsset.Instance.AllItems.Select(i => i.ItemName));
    }
}
