/*
 * Builds the armory view's objects in code and hands each script its references through named
 * fields. Camera places the armory camera and its fixed view points under the menu root it is
 * given. Armory assembles the panel prefab: a manager and a card panel that point at each other, a
 * card, a buy panel, tab and sorting buttons, the stat bars and a gold label. The private builders
 * return the component their caller stores, so each object is wired as soon as it is created.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The armory panel's content in the main menu: tabs, card pager, one card, the stat bars, gold
/// label; and the armory camera, which stays in the menu scene.
/// </summary>
public static class ArmoryScreens
{
    /// <summary>
    /// The camera starts at StartView's own point, (0, 1.6, 3). Each view gets its own transform:
    /// the one-hand view sits at x 1, the two-hand view at x -1 and the shield view at (1.2, 1,
    /// 0.5), while (0, 1, 0) goes into _transformForLockAt.
    /// </summary>
    public static void Camera(GameObject root)
    {
        ArmoryMenuCameraController camera = ShopScreens.Add<ArmoryMenuCameraController>(root, "ArmoryCamera");
        camera.transform.position = new Vector3(0f, 1.6f, 3f);
        Host.Set(camera, "_startCameraTransform", Point(root, "StartView", new Vector3(0f, 1.6f, 3f)));
        Host.Set(camera, "_characterStartCameraTransform", Point(root, "CharacterView", new Vector3(0f, 1.4f, 2f)));
        Host.Set(camera, "_transformForCameraWithOneHandWeapon", Point(root, "OneHandView", new Vector3(1f, 1.2f, 1.5f)));
        Host.Set(camera, "_transformForCameraWithTwoHandWeapon", Point(root, "TwoHandView", new Vector3(-1f, 1.2f, 1.5f)));
        Host.Set(camera, "_transformForCameraWithShield", Point(root, "ShieldView", new Vector3(1.2f, 1f, 0.5f)));
        Host.Set(camera, "_transformForLockAt", Point(root, "LookAt", new Vector3(0f, 1f, 0f)));
    }

    /// <summary>
    /// The armory prefab, loaded while the armory panel is open.
    /// </summary>
    public static RectTransform Armory()
    {
        GameObject root = Host.Prefab("Armory");
        // The RectTransform cast on return depends on this component taking the place of the plain
        // Transform.
        root.AddComponent<RectTransform>();

        ArmoryManager manager = ShopScreens.Add<ArmoryManager>(root, "ArmoryManager");
        ItemCardPanelManager panel = ShopScreens.Add<ItemCardPanelManager>(root, "CardPanel");
        Button previous = ShopScreens.Add<Button>(root, "PreviousButton");
        // Both pager buttons call ChangeCard, previous passing true and next passing false, so
        // only the boolean picks the direction.
        previous.onClick.AddPersistentListener(panel, "ChangeCard", true);
        Button next = ShopScreens.Add<Button>(root, "NextButton");
        next.onClick.AddPersistentListener(panel, "ChangeCard", false);
        Host.Set(panel, "_previousButton", previous);
        Host.Set(panel, "_nextButton", next);
        Host.Set(panel, "_cardInfo", Card(root));
        Host.Set(panel, "_armoryManager", manager);
        // The card panel and the manager each get a field pointing at the other.
        Host.Set(manager, "_itemCardPanelManager", panel);
        Host.Set(manager, "_buyPanelPrefab", BuyPanel());

        // Each tab's index is cast to ArmoryManager.ArmoryState, so this array must keep that
        // enum's order: OnOneHand is 0 and OnArmor 3. The same string names the manager method the
        // click calls.
        string[] tabs = { "OnOneHand", "OnTwoHand", "OnShield", "OnArmor" };
        for (int i = 0; i < tabs.Length; i++)
        {
            Button tab = ShopScreens.Add<Button>(root, tabs[i]);
            tab.onClick.AddPersistentListener(manager, tabs[i]);
            tab.gameObject.AddComponent<ArmoryTabElement>().CurrentTabState = (ArmoryManager.ArmoryState)i;
        }
        // The sorting tabs store their index as a plain int (OnAll 0, OnStore 1, OnEquip 2), and
        // each click calls the panel method of the same name.
        string[] sorting = { "OnAll", "OnStore", "OnEquip" };
        for (int i = 0; i < sorting.Length; i++)
        {
            Button tab = ShopScreens.Add<Button>(root, sorting[i]);
            tab.onClick.AddPersistentListener(panel, sorting[i]);
            Host.Set(tab.gameObject.AddComponent<ArmorySortingTab>(), "_currentTabState", i);
        }

        CharacterScreens.StatBars(root.transform);
        // Program finds this label by the name GoldLabel among the children of the card's parent.
        ShopScreens.Add<Text>(root, "GoldLabel").gameObject.AddComponent<CurrentGoldShower>();
        return (RectTransform)root.transform;
    }

    private static BuyPanel BuyPanel()
    {
        GameObject prefab = Host.Prefab("BuyPanel");
        BuyPanel panel = prefab.AddComponent<BuyPanel>();
        Host.Set(panel, "_textMain", ShopScreens.Add<Text>(prefab, "Text"));
        // Substring(1) drops the leading underscore, so the field _buttonAccept receives a button
        // named buttonAccept.
        foreach (string button in new[] { "_buttonAccept", "_buttonCancel", "_buttonOk" })
            Host.Set(panel, button, ShopScreens.Add<Button>(prefab, button.Substring(1)));
        return panel;
    }

    private static ItemCardBase Card(GameObject parent)
    {
        ItemCardBase card = ShopScreens.Add<ItemCardBase>(parent, "Card");
        GameObject go = card.gameObject;
        // The icons are plain child objects, while the texts below carry Text. Every object is
        // named after its field without the underscore, so _itemName becomes itemName, the name
        // Program uses to read the card's title.
        foreach (string icon in new[] { "_silverArenaIcon", "_goldArenaIcon", "_lockItem", "_goldIcon" })
            Host.Set(card, icon, ShopScreens.Child(go, icon.Substring(1)));
        foreach (string text in new[] { "_itemName", "_itemPrice", "_cardStateInfoText", "_boughtText", "_notFoundInfoText" })
            Host.Set(card, text, ShopScreens.Add<Text>(go, text.Substring(1)));
        Button buy = ShopScreens.Add<Button>(go, "BuyButton");
        Host.Set(card, "_buyButton", buy);
        Host.Set(card, "_buttonText", ShopScreens.Add<Text>(buy.gameObject, "ButtonText"));
        Button reward = ShopScreens.Add<Button>(go, "RewardButton");
        // Only the reward button gets a click listener here; the buy button is just stored in
        // _buyButton.
        reward.onClick.AddPersistentListener(card, "RewardButtonWork");
        Host.Set(card, "_rewardButton", reward);
        Host.Set(card, "_inAppButton", ShopScreens.OpenInAppsButton(go.transform, true));
        Host.Set(card, "_weaponIcon", ShopScreens.Add<Image>(go, "WeaponIcon"));
        return card;
    }

    /// <summary>
    /// This sets the world position, so the point lands at position wherever parent sits.
    /// </summary>
    private static Transform Point(GameObject parent, string name, Vector3 position)
    {
        Transform point = ShopScreens.Child(parent, name).transform;
        point.position = position;
        return point;
    }
}
