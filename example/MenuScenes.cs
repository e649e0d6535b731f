using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// The consent and main menu scenes and the menu screens, with the fields their scripts read.
public static class MenuScenes
{
    /// <summary>
    /// The game's mixer, with its music and effect groups.
    /// </summary>
    public static readonly AudioMixerGroup MusicMixer = new AudioMixerGroup();
    public static readonly AudioMixerGroup EffectMixer = new AudioMixerGroup(MusicMixer.audioMixer);

    public static void Consent()
    {
        GameObject root = new GameObject("Consent");
        root.SetActive(false);
        root.AddComponent<QualityAutoSetter>();
        AudioSetter(root);
        SceneSwitcher switcher = root.AddComponent<SceneSwitcher>();
        // Disabled in the scene: GdprDialog enables it once its handlers are attached.
        root.AddComponent<GeoCountry>().enabled = false;
        GdprDialog gdpr = root.AddComponent<GdprDialog>();
        gdpr.Switcher = switcher;
        gdpr.Dialog = Child(root.transform, "GdprDialog");
        ButtonAt(gdpr.Dialog.transform, "Accept").onClick.AddPersistentListener(gdpr, "Accept");
        ButtonAt(gdpr.Dialog.transform, "PrivacyPolicy").onClick.AddPersistentListener(gdpr, "OpenPrivacyPolicy");
        gdpr.Dialog.SetActive(false);
        root.SetActive(true);
    }

    /// <summary>
    /// Children of MainMenuManager's object: 0 the spawn point, 1-4 the main, fight pit, armory
    /// (Back, ArmoryPoint with OpenStats, StatsPoint with OpenItems) and preferences panels (Back,
    /// SettingsPoint, Tutorial).
    /// </summary>
    public static void MainMenu()
    {
        GameObject root = new GameObject("MainMenu");
        root.SetActive(false);
        AudioSetter(root);
        Transform spawn = Child(root.transform, "PlayerSpawnPoint").transform;
        spawn.position = new Vector3(0, 0, 3);
        GameObject main = Child(root.transform, "MainPanel");
        GameObject fightPit = Child(root.transform, "FightPitPanel");
        GameObject armory = Child(root.transform, "ArmoryPanel");
        GameObject preferences = Child(root.transform, "PreferencesPanel");
        MainMenuManager manager = root.AddComponent<MainMenuManager>();
        Host.Set(manager, "_playerSpawnPoint", spawn);
        Host.Set(manager, "_mainMenu", main);
        Host.Set(manager, "_fightPit", fightPit);
        Host.Set(manager, "_armory", armory);
        Host.Set(manager, "_preferences", preferences);

        TopBar(main.transform);
        ButtonAt(main.transform, "FightPit").onClick.AddPersistentListener(manager, "OnFightPit");
        ButtonAt(main.transform, "Armory").onClick.AddPersistentListener(manager, "OnArmory");
        ButtonAt(main.transform, "Preferences").onClick.AddPersistentListener(manager, "OnPreferences");
        foreach (GameObject panel in new[] { fightPit, armory, preferences })
        {
            panel.SetActive(false);
            Button back = ButtonAt(panel.transform, "Back");
            back.onClick.AddPersistentListener(manager, "OnMainMenu");
            back.gameObject.AddComponent<KeyboardBackButton>();
        }
        // The fight pit: the story's next stage and the death match at each difficulty.
        ButtonAt(fightPit.transform, "Play").onClick.AddListener(BattleGenerator.TournamentAdapterStatic.StartCurrentBattle);
        DeathMatchSettings deathMatch = fightPit.AddComponent<DeathMatchSettings>();
        for (int difficulty = 1; difficulty <= 3; difficulty++)
        {
            int chosen = difficulty;
            ButtonAt(fightPit.transform, "DeathMatch" + chosen).onClick.AddListener(() => deathMatch.StartDeathMatch(chosen));
        }
        // The armory panel loads the items or the stat screen, each at its own point, so the item
        // preview is gone while the stats are open; it opens again on the items. Its camera stays
        // in the scene.
        ArmoryScreens.Camera(root);
        GameObject items = Child(armory.transform, "ArmoryPoint");
        GameObject stats = Child(armory.transform, "StatsPoint");
        Host.Set(items.AddComponent<LoadRectPrefubAtPoint>(), "_prefub", ArmoryScreens.Armory());
        Host.Set(stats.AddComponent<LoadRectPrefubAtPoint>(), "_prefub", CharacterScreens.CharacterStats());
        stats.SetActive(false);
        Switch(ButtonAt(items.transform, "OpenStats"), items, stats);
        Switch(ButtonAt(stats.transform, "OpenItems"), stats, items);
        Switch(armory.transform.GetChild(0).GetComponent<Button>(), stats, items);
        // The settings window is loaded while the preferences panel is open.
        Host.Set(Child(preferences.transform, "SettingsPoint").AddComponent<LoadRectPrefubAtPoint>(), "_prefub", SettingsWindow());
        ButtonAt(preferences.transform, "Tutorial").onClick.AddPersistentListener(preferences.AddComponent<TutorialRestarter>(), "RestartTutorila");
        root.SetActive(true);
    }

    /// <summary>
    /// The gold and glory labels (children 0 and 1).
    /// </summary>
    public static GameObject TopBar(Transform parent)
    {
        GameObject bar = Child(parent, "TopBar");
        Child(bar.transform, "Gold").AddComponent<Text>().gameObject.AddComponent<CurrentGoldShower>();
        Child(bar.transform, "Glory").AddComponent<Text>().gameObject.AddComponent<CurrentGloryShower>();
        return bar;
    }

    /// <summary>
    /// The window menu: the default window opens the armory window, which opens the shop window.
    /// Children: 0 the title, 1 the window container, 2 Back, 3 Settings (the settings window).
    /// </summary>
    public static GladiatorMainMenu.MainMenuManager WindowMenu()
    {
        RectTransform shop = Window("ShopWindow", null);
        RectTransform armory = Window("ArmoryWindow", shop);
        RectTransform main = Window("MainWindow", armory);
        GameObject root = new GameObject("WindowMenu");
        root.SetActive(false);
        root.AddComponent<Canvas>();
        Text title = Child(root.transform, "Title").AddComponent<Text>();
        RectTransform container = Child(root.transform, "Container").AddComponent<RectTransform>();
        Button back = ButtonAt(root.transform, "Back");
        back.gameObject.AddComponent<KeyboardBackButton>();
        GameObject setting = ButtonAt(root.transform, "Settings").gameObject;
        Host.Set(setting.AddComponent<GladiatorMainMenu.ShowMenuWindowBtn>(), "_windowPrefub", SettingsWindow());
        GladiatorMainMenu.MainMenuManager manager = root.AddComponent<GladiatorMainMenu.MainMenuManager>();
        Host.Set(manager, "_defaultWindow", main);
        Host.Set(manager, "_containerForWindow", container);
        Host.Set(manager, "_backButton", back.gameObject);
        Host.Set(manager, "_settingButton", setting);
        Host.Set(manager, "_titleText", title);
        root.SetActive(true);
        return manager;
    }

    // A window prefab; with next set it holds a button that opens next.
    private static RectTransform Window(string name, RectTransform next)
    {
        GameObject window = Host.Prefab(name);
        window.AddComponent<RectTransform>();
        if (next != null)
        {
            GameObject open = ButtonAt(window.transform, "Open" + next.name).gameObject;
            Host.Set(open.AddComponent<GladiatorMainMenu.ShowMenuWindowBtn>(), "_windowPrefub", next);
        }
        return (RectTransform)window.transform;
    }

    /// <summary>
    /// The settings window prefab. Children: 0 sensitivity, 1 camera angle, 2 music, 3 effects,
    /// 4 quality (its caption child 0), 5 withdraw consent, 6 rate the app (Android only), 7 privacy policy.
    /// </summary>
    public static RectTransform SettingsWindow()
    {
        GameObject window = Host.Prefab("SettingsWindow");
        window.AddComponent<RectTransform>();
        window.AddComponent<QualityAutoSetter>();
        GladiatorMenuSetting setting = window.AddComponent<GladiatorMenuSetting>();
        setting.MusicMixer = MusicMixer;
        setting.EffectMixer = EffectMixer;
        setting.SensitivitySlider = Child(window.transform, "Sensitivity").AddComponent<Slider>();
        setting.CameraAngleSlider = Child(window.transform, "CameraAngle").AddComponent<Slider>();
        setting.MusicToggle = Child(window.transform, "MusicOff").AddComponent<Toggle>();
        setting.EffectsToggle = Child(window.transform, "EffectsOff").AddComponent<Toggle>();

        Dropdown quality = Child(window.transform, "Quality").AddComponent<Dropdown>();
        quality.captionText = Child(quality.transform, "Caption").AddComponent<Text>();
        quality.onValueChanged.AddPersistentListener(quality.gameObject.AddComponent<QualityDropdown>(), "ChangeValue");

        GdprWithdraw withdraw = window.AddComponent<GdprWithdraw>();
        Button withdrawButton = ButtonAt(window.transform, "WithdrawConsent");
        withdrawButton.onClick.AddPersistentListener(withdraw, "Withdraw");
        withdraw.HideIfNotGdpr = new[] { withdrawButton.gameObject };

        GameObject rate = Child(window.transform, "RateApp");
        rate.AddComponent<Image>();
        Host.Set(rate.AddComponent<BtnFofInstantiatePrefub>(), "_prefub", RateDialog());
        rate.AddComponent<VisibleByPlatform>().platforms = new[] { RuntimePlatform.Android };
        ButtonAt(window.transform, "PrivacyPolicy").onClick.AddPersistentListener(withdraw, "OpenPrivacyPolicy");
        return (RectTransform)window.transform;
    }

    /// <summary>
    /// Sets the saved volume on the game's mixer when the scene starts.
    /// </summary>
    public static void AudioSetter(GameObject go)
    {
        AudioSetterOnStart audio = go.AddComponent<AudioSetterOnStart>();
        Host.Set(audio, "_musicMixer", MusicMixer);
        Host.Set(audio, "_effectMixer", EffectMixer);
    }

    // The rate dialog prefab: RateAppDialog on its panel closes the whole dialog; Escape closes it.
    // Panel children: 0 Close, 1-5 the marks.
    private static Transform RateDialog()
    {
        GameObject dialog = Host.Prefab("RateAppDialog");
        GameObject panel = Child(dialog.transform, "Panel");
        RateAppDialog rate = panel.AddComponent<RateAppDialog>();
        Button close = ButtonAt(panel.transform, "Close");
        close.onClick.AddPersistentListener(rate, "Close");
        close.gameObject.AddComponent<KeyboardBackButton>();
        for (int mark = 1; mark <= 5; mark++)
            ButtonAt(panel.transform, "Rate" + mark).onClick.AddPersistentListener(rate, "Rate", mark);
        return dialog.transform;
    }

    /// <summary>
    /// The tutorial's finger hints under parent: the click finger (child 0) over the attack
    /// button and the swipe finger (child 1) over the joystick.
    /// </summary>
    public static GameObject Hints(Transform parent, RectTransform attack, RectTransform joystick)
    {
        GameObject hints = Child(parent, "Hints");
        hints.SetActive(false);

        GameObject clickFinger = Child(hints.transform, "ClickFinger");
        clickFinger.AddComponent<RectTransform>();
        ButtonClickHint click = clickFinger.AddComponent<ButtonClickHint>();
        click.Target = attack;
        Animator clickAnimator = clickFinger.AddComponent<Animator>();
        clickAnimator.runtimeAnimatorController = new RuntimeAnimatorController("FingerUp", 0.3f)
            .AddState("FingerDown", 0.3f)
            .AddTransition("FingerUp", "FingerDown", "down", true)
            .AddTransition("FingerDown", "FingerUp", "down", false);
        Host.Set(click, "_animator", clickAnimator);

        GameObject swipeFinger = Child(hints.transform, "SwipeFinger");
        swipeFinger.AddComponent<RectTransform>();
        swipeFinger.AddComponent<JoystickSwipeHint>().Target = joystick;
        Child(swipeFinger.transform, "Hand").AddComponent<Animator>().runtimeAnimatorController =
            new RuntimeAnimatorController("Swipe", 0.5f).AddTransition(null, "Swipe", "reset");
        hints.SetActive(true);
        return hints;
    }

    private static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent, false);
        return child;
    }

    // The button hides one point and shows the other.
    private static void Switch(Button button, GameObject hide, GameObject show)
    {
        button.onClick.AddPersistentListener(hide, "SetActive", false);
        button.onClick.AddPersistentListener(show, "SetActive", true);
    }

    private static Button ButtonAt(Transform parent, string name)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }
}
