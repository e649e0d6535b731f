/*
 * Exercises the character model and its screens on the shared game data: the stat card in the
 * armory, the gold-deficit popup and shop, the preview bars, the bot spawner, slot carrying rules,
 * and save and reload. Each test starts from the base reset plus ArmoryTests.ResetShop and uses
 * ArmoryTests helpers to open the armory with given gold and to find objects by name. Carried
 * items are compared as ordered "slot appearance" strings.
 */
using System.Collections.Generic;
using System.Linq;
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ModelTests : GameTest
{
    public ModelTests()
    {
        ArmoryTests.ResetShop();
    }

    /// <summary>
    /// Nothing is cached in a field, so each access calls GetGameData again.
    /// </summary>
    private static GameData Data
    {
        get { return GameData.GetGameData(); }
    }

    /// <summary>
    /// Each carried object becomes its slot, a space and its appearance number, e.g. RIGHT_HAND 0.
    /// The list keeps the order of AllCarringObjects, and the assertions compare it in order.
    /// </summary>
    private static List<string> Carried(HumanCharacter human)
    {
        return human.ClosedOnHuman.AllCarringObjects.Select(c => c.Slot + " " + c.CarredRPGGameObject.Appearance).ToList();
    }

    /// <summary>
    /// Takes the first child with each slash-separated name; First throws when a name is missing,
    /// so the test fails at the lookup.
    /// </summary>
    private static GameObject Child(Component parent, string path)
    {
        Transform found = parent.transform;
        foreach (string name in path.Split('/'))
            found = Enumerable.Range(0, found.childCount).Select(found.GetChild).First(c => c.name == name);
        return found.gameObject;
    }

    /// <summary>The stat screen opened from the armory panel.</summary>
    private static CharacterParamsCard StatScreen(Transform menu)
    {
        Host.Click(ArmoryTests.Find(menu, "OpenStats"));
        Host.Frame();
        return Object.FindObjectOfType<CharacterParamsCard>();
    }

    [Fact]
    public void StatScreenInTheArmorysPlaceChargesConfirmedUpgradesCancelsAndLeavesThePreviewUnworn()
    {
        // The armory preview dresses the live character differently from the save, so the list
        // read from the save is the baseline for what stays worn.
        Scenes.Hook();
        Transform menu = ArmoryTests.OpenArmory(1000, 0);
        List<string> worn = Carried(GameData.ReadSave().MainCharacter);
        Assert.NotEqual(worn, Carried(Data.MainCharacter));
        CharacterParamsCard card = StatScreen(menu);
        // The stat card takes the armory manager's place, and with 1000 gold Strength shows
        // neither its money marker nor its max marker.
        Assert.Null(Object.FindObjectOfType<ArmoryManager>());
        Assert.False(Child(card, "Strength/Money").activeSelf || Child(card, "Strength/AtMax").activeSelf);
        // Health and Strength are confirmed, then a further Health click is cancelled. Health
        // shows 11, 200 of the 1000 gold is spent, and the save holds 11, 11 and 800 with the worn
        // items rather than the preview.
        Host.Click(Child(card, "Health"));
        Host.Click(Child(card, "Strength"));
        Host.Click(Child(card, "Total/Confirm"));
        Host.Click(Child(card, "Health"));
        Host.Click(Child(card, "Total/Cancel"));
        Assert.Equal("11", Child(card, "Health/Value").GetComponent<Text>().text);
        Assert.Equal(800, card.Residue);
        GameData saved = GameData.ReadSave();
        Assert.Equal(new[] { 11f, 11f, 800f }, new[] { saved.MainCharacter.MaxHealth, saved.MainCharacter.MaxSterngth, (float)saved.CurrentGold });
        Assert.Equal(worn, Carried(saved.MainCharacter));
        // Hidden and shown again, the card still counts the upgrade pending.
        Host.Click(Child(card, "Health"));
        int residue = card.Residue;
        card.gameObject.SetActive(false);
        card.gameObject.SetActive(true);
        Assert.Equal(residue, card.Residue);

        // Back to the items; leaving the panel from the stats and coming again opens on the items.
        Host.Click(ArmoryTests.Find(menu, "OpenItems"));
        Host.Frame();
        Assert.Equal(XLocalization.Get("hatchet"), ArmoryTests.Find<Text>(menu, "itemName").text);
        StatScreen(menu);
        // Leaving through Back while the stats show and opening Armory again brings back the item
        // view, not the card.
        Host.Click(Child(menu, "ArmoryPanel/Back"));
        Host.Click(ArmoryTests.Find(menu, "Armory"));
        Host.Frame();
        Assert.NotNull(Object.FindObjectOfType<ArmoryManager>());
        Assert.Null(Object.FindObjectOfType<CharacterParamsCard>());

        // The battle's first warrior carries the saved items and the confirmed strength of 11, not
        // the armory preview.
        Host.Click(Child(menu, "ArmoryPanel/Back"));
        Host.Click(ArmoryTests.Find(menu, "FightPit"));
        Host.Click(ArmoryTests.Find(menu, "Play"));
        Host.Frame();
        Host.Frame();
        HumanCharacter player = ((BattleGenerator.BattleSPCommandMatch)BattleGenerator.StaticBattleGenerator.CurrentBattleParams).Wariors[0][0];
        Assert.Equal(worn, Carried(player));
        Assert.Equal(11, player.MaxSterngth);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UpgradeBeyondTheResidueOffersTheShortGoldInTheShopUntilAClickOutside()
    {
        // With 50 gold the Endurance upgrade is refused. The popup shows 50 short, the same 50 is
        // kept in InAppsManager.difficitGold, and endurance stays 10.
        CharacterParamsCard card = StatScreen(ArmoryTests.OpenArmory(50, 0));
        Host.Click(Child(card, "Endurance"));
        GameObject panel = Child(Object.FindObjectOfType<CharacterParamsInAppPanel>(), "InAppPanel");
        Assert.True(panel.activeSelf);
        Assert.Equal("50", Child(panel.transform, "Amount").GetComponent<Text>().text);
        Assert.Equal(50, InAppsManager.difficitGold);
        Assert.Equal(10, Data.MainCharacter.MaxEndurence);

        // The popup's button opens the shop on the deficit; a pack is answered unpaid; the shop closes.
        Host.Click(Child(panel.transform, "OpenInAppsPanelButton"));
        Host.Frame();
        InAppsManager shop = InAppsManager.Instance;
        Assert.Contains("50", ArmoryTests.Find<Text>(shop, "Description").text);
        Host.Click(ArmoryTests.Find(shop, "BuyButton"));
        Host.Frame();
        Host.Click(ArmoryTests.Find(shop, "CloseButton"));
        // Unity's == counts the destroyed shop as null, and gold stays 50 because the pack was
        // answered unpaid.
        Assert.True(InAppsManager.Instance == null);
        Assert.Equal(50, Data.CurrentGold);
        Assert.Empty(Host.Errors);
        Host.Run(0.4f);

        // After 0.4 s, a press at the origin leaves the popup open, while one at (500, 500) closes
        // it and resets the deficit to 0.
        Host.MouseDown(0, Vector3.zero);
        Host.Frame();
        Assert.True(panel.activeSelf);
        Host.MouseDown(0, new Vector3(500, 500, 0));
        Host.Frame();
        Assert.False(panel.activeSelf);
        Assert.Equal(0, InAppsManager.difficitGold);
    }

    [Fact]
    public void PreviewingAStrongerWeaponShowsTheStrengthBarHigher()
    {
        // With no gold, previewing the two-hand item makes the first bar read 55/122 in green with
        // a darker green fill, while the second bar's text turns red.
        Transform menu = ArmoryTests.OpenArmory(0, 0);
        Host.Click(ArmoryTests.Find(menu, "OnTwoHand"));
        Host.Run(0.5f);
        MainCharacteraramsDelta bars = Object.FindObjectOfType<MainCharacteraramsDelta>();

        ShowerCharParamDelta strength = bars.GetComponentsInChildren<ShowerCharParamDelta>()[0];
        Assert.Equal("55/122", strength.ValueText.text);
        Assert.Equal(new Color(0, 1, 0, 1), strength.ValueText.color);
        Assert.Equal(new Color(0, 0.5f, 0, 1), Child(strength, "Current").GetComponent<Image>().color);
        Assert.Equal(new Color(1, 0, 0, 1), bars.GetComponentsInChildren<ShowerCharParamDelta>()[1].ValueText.color);
    }

    [Fact]
    public void BotConfiguratorSpawnsABotWithItsArmourWeaponsAndAIMask()
    {
        // With Fraction 2, Armor 1, OneHand 2 and Shield 0, the bot carries CLOTHES 5, RIGHT_HAND
        // 2 and LEFT_HAND 2, gets mask 9 from blocking and kicking, and spawns at (5, 0, 0).
        BotConfigurator bot = CharacterScreens.Bot(new Vector3(5, 0, 0));
        bot.Fraction = 2;
        bot.Armor = 1;
        bot.OneHand = 2;
        bot.Shield = 0;
        bot.CanBlock = true;
        bot.CanKick = true;
        Transform body = bot.Spawn();
        HumanCharacter human = RPGGOTransformsManager.GetRPGGO(body) as HumanCharacter;
        Assert.Equal(new[] { "CLOTHES 5", "RIGHT_HAND 2", "LEFT_HAND 2" }, Carried(human));
        Assert.Equal(9, human.AILevelMask);
        Assert.Equal(new Vector3(5, 0, 0), body.position);

        // Setting TwoHand to 3 on the same configurator replaces both hand items with TWO_HANDS 3.
        bot.TwoHand = 3;
        human = RPGGOTransformsManager.GetRPGGO(bot.Spawn()) as HumanCharacter;
        Assert.Equal(new[] { "CLOTHES 5", "TWO_HANDS 3" }, Carried(human));
    }

    [Fact]
    public void SlotsTakeTheirKindAndTwoHandsExcludeTheOthers()
    {
        HumanCharacter human = new HumanCharacter(Vector3.zero, Quaternion.identity, 10, 80);
        Weapon sword = RPGObjectsAsset.Instance.GetWeapon(1, WeaponType.One_Handed);
        Weapon shield = RPGObjectsAsset.Instance.GetWeapon(0, WeaponType.Shield);
        Weapon spear = RPGObjectsAsset.Instance.GetWeapon(2, WeaponType.Two_Handed);
        // A slot takes only its kind: a shield fails in RIGHT_HAND and a sword fails in CLOTHES.
        Assert.False(human.ClosedOnHuman.TryCarryObject(CarringType.RIGHT_HAND, shield));
        Assert.False(human.ClosedOnHuman.TryCarryObject(CarringType.CLOTHES, sword));
        Assert.True(human.ClosedOnHuman.TryCarryObject(CarringType.RIGHT_HAND, sword));
        Assert.True(human.ClosedOnHuman.TryCarryObject(CarringType.LEFT_HAND, shield));
        Assert.Same(human, shield.CarredBy);

        // The spear in TWO_HANDS drops both sword and shield and clears their CarredBy. The shield
        // in LEFT_HAND then drops the spear in turn.
        Assert.True(human.ClosedOnHuman.TryCarryObject(CarringType.TWO_HANDS, spear));
        Assert.Equal(new[] { "TWO_HANDS 2" }, Carried(human));
        Assert.Null(sword.CarredBy);
        Assert.Null(shield.CarredBy);

        human.ClosedOnHuman.TryCarryObject(CarringType.LEFT_HAND, shield);
        Assert.Equal(new[] { "LEFT_HAND 0" }, Carried(human));
        Assert.Null(spear.CarredBy);
    }

    [Fact]
    public void SaveAndReloadKeepGoldProgressStatsAndCarriedItems()
    {
        Assert.Equal(new[] { "RIGHT_HAND 0", "CLOTHES 0" }, Carried(Data.MainCharacter));
        Cloth armour = RPGObjectsAsset.Instance.GetCloth(3);
        Data.AddPurchasedItem(armour);
        StaticCharacterCustomizator.ClothObject(armour);
        Data.CurrentGold = 750;
        Data.CurrentProgress = 4;
        Data.MainCharacter.MaxSterngth = 13;
        StaticCharacterCustomizator.Save();
        // Gold is changed to 1 after Save, so reading 750 after Unload shows it came from the
        // save. The worn armour must be one of the purchased items, carried by the reloaded
        // character.
        Data.CurrentGold = 1;
        StaticCharacterCustomizator.Unload();

        Assert.Equal(750, Data.CurrentGold);
        Assert.Equal(4, Data.CurrentProgress);
        Assert.Equal(13, Data.MainCharacter.MaxSterngth);
        Assert.Equal(new[] { "RIGHT_HAND 0", "CLOTHES 3" }, Carried(Data.MainCharacter));
        RPGGameObject worn = StaticCharacterCustomizator.HasObjectIn(CarringType.CLOTHES);
        Assert.Contains(worn, Data.GetPurchasedItems());
        Assert.Same(Data.MainCharacter, worn.CarredBy);
    }
}
