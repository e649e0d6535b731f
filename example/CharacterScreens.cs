using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character screens: the stat upgrade screen with the stat comparison bars, and a bot's spawn
/// point, with the objects and serialized fields their scripts read.
/// </summary>
public static class CharacterScreens
{
    /// <summary>
    /// The stat screen prefab: the card with its pending counters, the total card (Confirm,
    /// Cancel) and the Health, Strength and Endurance buttons; the gold shortage popup (the child
    /// "InAppPanel" of "Popup") with its gold shop button; the bars.
    /// </summary>
    public static RectTransform CharacterStats()
    {
        GameObject root = Host.Prefab("CharacterStats");
        root.AddComponent<RectTransform>();
        CharacterParamsCard card = Child(root.transform, "Card").AddComponent<CharacterParamsCard>();
        GameObject total = Child(card.transform, "Total");
        Host.Set(card, "_totalCard", total);
        Host.Set(card, "_totalText", Label(total.transform, "TotalGold"));
        Host.Set(card, "_healthCounterText", Label(card.transform, "HealthCounter"));
        Host.Set(card, "_strengthCounterText", Label(card.transform, "StrengthCounter"));
        Host.Set(card, "_enduranceCounterText", Label(card.transform, "EnduranceCounter"));
        ButtonAt(total.transform, "Confirm").onClick.AddPersistentListener(card, "ConfirmPurchaseStat");
        ButtonAt(total.transform, "Cancel").onClick.AddPersistentListener(card, "CancelPurchaseStat");
        string[] stats = { "Health", "Strength", "Endurance" };
        for (int i = 0; i < stats.Length; i++)
        {
            Button button = ButtonAt(card.transform, stats[i]);
            CharacterParamsSetting setting = button.gameObject.AddComponent<CharacterParamsSetting>();
            Host.Set(setting, "_type", i);
            Host.Set(setting, "_value", Label(button.transform, "Value"));
            Host.Set(setting, "_price", Label(button.transform, "Price"));
            Host.Set(setting, "_buttonPlus", Child(button.transform, "Plus"));
            Image money = Child(button.transform, "Money").AddComponent<Image>();
            Text atMax = Label(button.transform, "AtMax");
            // Built in the Available look, which Update keeps until the state changes.
            money.gameObject.SetActive(false);
            atMax.gameObject.SetActive(false);
            Host.Set(setting, "_buttonMoney", money);
            Host.Set(setting, "_coinIcon", Child(button.transform, "Coin"));
            Host.Set(setting, "_atMaxText", atMax);
            button.onClick.AddPersistentListener(setting, "Click");
        }

        CharacterParamsInAppPanel popup = Child(root.transform, "Popup").AddComponent<CharacterParamsInAppPanel>();
        GameObject panel = Child(popup.transform, "InAppPanel");
        panel.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 200);
        Host.Set(popup, "_inAppPanel", panel);
        Host.Set(popup, "_amountText", Label(panel.transform, "Amount"));
        ShopScreens.OpenInAppsButton(panel.transform, true);
        StatBars(root.transform);
        return (RectTransform)root.transform;
    }

    /// <summary>
    /// One bar pair a stat, children in ShowerCharParamDelta.CharParamTypes order.
    /// </summary>
    public static void StatBars(Transform parent)
    {
        GameObject root = Child(parent, "StatBars");
        root.AddComponent<MainCharacteraramsDelta>();
        foreach (ShowerCharParamDelta.CharParamTypes type in System.Enum.GetValues(typeof(ShowerCharParamDelta.CharParamTypes)))
        {
            ShowerCharParamDelta bar = Child(root.transform, type.ToString()).AddComponent<ShowerCharParamDelta>();
            bar.ParamType = type;
            Host.Set(bar, "_saved", Child(bar.transform, "Saved").AddComponent<Image>());
            Host.Set(bar, "_current", Child(bar.transform, "Current").AddComponent<Image>());
            bar.ValueText = Label(bar.transform, "Value");
        }
    }

    /// <summary>
    /// A bot's spawn point; its public fields are set as in the inspector.
    /// </summary>
    public static BotConfigurator Bot(Vector3 position)
    {
        GameObject point = new GameObject("BotSpawnPoint");
        point.transform.position = position;
        return point.AddComponent<BotConfigurator>();
    }

    private static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent, false);
        return child;
    }

    private static Text Label(Transform parent, string name)
    {
        return Child(parent, name).AddComponent<Text>();
    }

    private static Button ButtonAt(Transform parent, string name)
    {
        return Child(parent, name).AddComponent<Button>();
    }
}
