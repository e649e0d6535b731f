/*
 * Builds the in-app gold window and the button that opens it. The window is a Canvas that holds an
 * InAppsManager, a loading spinner, a hidden deficit panel, five gold pack buttons, a close button
 * and an ad reward section. It also has two separate error panel prefabs. Parts are handed to
 * components through Host.Set, which takes the target field's name as a string, and button events
 * are bound as listeners given by method name. A renamed field or method therefore breaks the
 * wiring without any compile error.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The in-app gold window prefab (gold packs, deficit panel, spinner, rewarded-ad gold) and the
/// button that opens it.
/// </summary>
public static class ShopScreens
{
    public static OpenInAppsPanelButton OpenInAppsButton(Transform parent, bool showDeficit)
    {
        // The OpenInAppsPanelButton sits on the same child object as the Button it is added
        // beside.
        OpenInAppsPanelButton open = Add<Button>(parent.gameObject, "OpenInAppsPanelButton").gameObject.AddComponent<OpenInAppsPanelButton>();
        // InAppsWindow runs again on every call, so each opening button is given the result of its
        // own build.
        open.Prefub = InAppsWindow().transform;
        open.ShowDeficit = showDeficit;
        return open;
    }

    public static GameObject InAppsWindow()
    {
        GameObject window = Host.Prefab("InAppsWindow");
        window.AddComponent<Canvas>();
        InAppsManager manager = window.AddComponent<InAppsManager>();
        InAppsLoadingSpinner spinner = Add<InAppsLoadingSpinner>(window, "LoadingSpinner");
        GameObject wheel = Child(spinner.gameObject, "Spinner");
        // The wheel starts hidden and reaches the spinner only through its _spinner field.
        wheel.SetActive(false);
        Host.Set(spinner, "_spinner", wheel.transform);

        GameObject deficit = Child(window, "BuyDificitGoldPanel");
        deficit.SetActive(false);
        BuyDificitGoldPanel deficitPanel = deficit.AddComponent<BuyDificitGoldPanel>();
        Host.Set(deficitPanel, "_description", Add<Text>(deficit, "Description"));
        // The deficit panel's buy button gets a null product id, unlike the pack buttons below,
        // but it starts the spinner and reports to the manager in the same way.
        Host.Set(deficitPanel, "_buyBtn", PackButton(deficit, "BuyButton", null, manager, spinner));
        // Each amount names both the button and its product id; for example, "5000" gives a button
        // named gold5000 whose id is the shared prefix followed by 5000.
        foreach (string gold in new[] { "1000", "5000", "10000", "20000", "30000" })
            PackButton(window, "gold" + gold, "com.lornemex.gom.gold" + gold, manager, spinner);
        Add<Button>(window, "CloseButton").onClick.AddPersistentListener(manager, "OnClose");
        Host.Set(manager, "_buyDificitGoldPanel", deficit);

        // The error panel is its own prefab root rather than a child of the window, and the
        // manager holds it in _errorPanelPrefab.
        GameObject error = Host.Prefab("InAppsErrorPanel");
        InAppsErrorPanel errorPanel = error.AddComponent<InAppsErrorPanel>();
        Host.Set(errorPanel, "_errorTitleText", Add<Text>(error, "Title"));
        Host.Set(errorPanel, "_errorDescriptionText", Add<Text>(error, "Description"));
        Host.Set(errorPanel, "_closeButton", CloseButton(error, "CloseButton", errorPanel));
        // Both the close button and the OK button call the panel's OnClose.
        Host.Set(errorPanel, "_okeyButton", CloseButton(error, "OkButton", errorPanel));
        // The repeat button carries an IAPButton with no product id set, and a completed purchase
        // goes to the error panel's OnCompletePurchased, not to the manager.
        IAPButton repeat = Add<Button>(error, "RepeatButton").gameObject.AddComponent<IAPButton>();
        repeat.onPurchaseComplete.AddPersistentListener(errorPanel, "OnCompletePurchased");
        Host.Set(errorPanel, "_repeatButton", repeat);
        Host.Set(manager, "_errorPanelPrefab", errorPanel);

        AdReward(window);
        return window;
    }

    private static void AdReward(GameObject window)
    {
        // The reward section is a child of the window; its ad error panel below is a separate
        // prefab that the reward holds.
        InAppsAdReward reward = Add<InAppsAdReward>(window, "InAppsAdReward");
        GameObject go = reward.gameObject;
        Host.Set(reward, "_timerText", Add<Text>(go, "Timer"));
        Host.Set(reward, "_titleText", Add<Text>(go, "Title"));
        Button correct = Add<Button>(go, "CorrectButton");
        correct.onClick.AddPersistentListener(reward, "ShowRewardVideo");
        Button uncorrect = Add<Button>(go, "UncorrectButton");
        uncorrect.onClick.AddPersistentListener(reward, "OnRewardError");
        Host.Set(reward, "_correctButton", correct);
        Host.Set(reward, "_uncorrectButton", uncorrect);
        Host.Set(reward, "_lockIcon", Child(go, "LockIcon"));

        GameObject error = Host.Prefab("InAppsAdErrorPanel");
        InAppsAdErrorPanel errorPanel = error.AddComponent<InAppsAdErrorPanel>();
        Host.Set(errorPanel, "_errorTitleText", Add<Text>(error, "Title"));
        Host.Set(errorPanel, "_errorDescriptionText", Add<Text>(error, "Description"));
        // This close button is bound to OnClose but is not stored in any field.
        CloseButton(error, "CloseButton", errorPanel);
        Host.Set(reward, "_adRewardErrorPanelPrefab", error);
    }

    private static Button PackButton(GameObject parent, string name, string productId, InAppsManager manager, InAppsLoadingSpinner spinner)
    {
        // A click first starts the spinner, and the IAPButton on the same object reports
        // completion or failure to the manager.
        Button button = Add<Button>(parent, name);
        button.onClick.AddPersistentListener(spinner, "StartSpin");
        IAPButton iap = button.gameObject.AddComponent<IAPButton>();
        iap.productId = productId;
        iap.onPurchaseComplete.AddPersistentListener(manager, "OnCompletePurchased");
        iap.onPurchaseFailed.AddPersistentListener(manager, "OnPurchaseFailed");
        return button;
    }

    private static Button CloseButton(GameObject parent, string name, MonoBehaviour panel)
    {
        Button button = Add<Button>(parent, name);
        button.onClick.AddPersistentListener(panel, "OnClose");
        return button;
    }

    internal static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Passing false keeps the child's local position, rotation and scale at their defaults, so
        // the child sits at its parent's origin.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    internal static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }
}
