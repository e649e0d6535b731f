/*
 * Drives the menu, consent dialog, settings window, message dialogs, top-bar counters and tutorial
 * hints through the simulated Host, checking scene indices, stored preferences, active objects and
 * sent analytics. xUnit builds a new instance for each test. After the base reset of host and game
 * data, the constructor clears the statics the menus keep between runs: the gold and glory display
 * values, the active back button, the window stack, the frozen flag and the saved quality level.
 * It then deletes all PlayerPrefs, so no test inherits another's state. UI elements are reached by
 * child index paths, so any reordering of a prefab's children breaks these lookups.
 */
using System;
using System.Linq;
using System.Reflection;
using AdapterRPGtoTPC;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest, IDisposable
{
    public MenuTests()
    {
        SetStatic(typeof(CurrentGoldShower), "_currentGold", -1);
        SetStatic(typeof(CurrentGloryShower), "_currentGold", 0);
        SetStatic(typeof(KeyboardBackButton), "_currentActiveButton", null);
        GladiatorMainMenu.MainMenuManager.WindowPrefubsStack.Clear();
        CurrentGoldShower.Frozen = false;
        QualitySettingsParam.SavedQualitySetting = -1;
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// This runs after every test, so a test fails if the host logged any error during it, even
    /// when all its assertions held.
    /// </summary>
    public void Dispose()
    {
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// GetField returns null for a renamed or misspelt field, and SetValue on that null throws.
    /// That makes the constructor fail, and with it every test in the class.
    /// </summary>
    private static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    /// <summary>
    /// Unity's FindObjectOfType returns null once the dialog is destroyed, and the tests use that
    /// null to check that a dialog closed itself.
    /// </summary>
    private static MessagesManager Dialog()
    {
        return UnityEngine.Object.FindObjectOfType<MessagesManager>();
    }

    /// <summary>
    /// GetComponentsInChildren walks depth-first and includes root, so these arrays follow the
    /// order of the dialog's children, e.g. title, body, confirm, cancel.
    /// </summary>
    private static string[] Texts(Component root)
    {
        return root.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    private static GameObject Child(GameObject root, params int[] path)
    {
        return Child(root.transform, path);
    }

    /// <summary>
    /// Each index picks a child of the previous one: Child(menu, 1, 3) is the fourth child of the
    /// second child. GetChild throws on an index out of range, so a changed hierarchy fails here
    /// rather than at the assertion.
    /// </summary>
    private static GameObject Child(Component root, params int[] path)
    {
        Transform t = root.transform;
        foreach (int i in path)
            t = t.GetChild(i);
        return t.gameObject;
    }

    // The main menu as the game loads it; Preferences opens the settings window.
    private static Transform OpenSettings()
    {
        // Each Host.Frame gives the menu a frame to react. The click needs the menu built by the
        // first frame, and the returned settings content under child 4/1/0 needs the second.
        Scenes.Hook();
        Scenes.Compose((int)Scene.Menu);
        Host.Frame();
        Host.Click(Child(MainMenuManager.Instance, 1, 3));
        Host.Frame();
        return Child(MainMenuManager.Instance, 4, 1, 0).transform;
    }

    /// <summary>
    /// The region code is overridden after the consent scene is built but before its first frame,
    /// so the dialog decides with the given region and not the device's.
    /// </summary>
    private static GdprDialog Consent(int state, string region)
    {
        PlayerPrefs.SetInt("GdprState", state);
        MenuScenes.Consent();
        GdprDialog gdpr = UnityEngine.Object.FindObjectOfType<GdprDialog>();
        Host.Set(gdpr.GetComponent<GeoCountry>(), "_regionCode", region);
        Host.Frame();
        return gdpr;
    }

    [Fact]
    public void Job01_ConsentAtFirstStart()
    {
        // "IV" is the invariant region: the device tells no country.
        GdprDialog gdpr = Consent(0, "IV");
        // With state 0 and no country, the dialog shows and state 3 is already stored while it
        // waits. Child 1 opens the policy link, child 0 stores 2, and the next frame loads build
        // index 3.
        Assert.True(gdpr.Dialog.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("GdprState"));
        Host.Click(Child(gdpr.Dialog.transform, 1));
        Assert.Equal("http://privacy.example/PrivacyPolicy.pdf", Application.LastOpenedURL);
        Host.Click(Child(gdpr.Dialog.transform, 0));
        Assert.Equal(2, PlayerPrefs.GetInt("GdprState"));
        Host.Frame();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Each row gives the starting state, the region, the state stored afterwards and the active
    /// scene. State 0 in US becomes 1 with scene 3 loaded. State 3 in DE is kept with scene index
    /// 0, since no answer is clicked here.
    /// </summary>
    [Theory]
    [InlineData(0, "US", 1, 3)]
    [InlineData(3, "DE", 3, 0)]
    [InlineData(2, "US", 1, 3)]
    [InlineData(1, "FR", 2, 3)]
    [InlineData(2, "IV", 2, 3)]
    public void GdprDialogStatesAndCountries(int state, string region, int stored, int scene)
    {
        Consent(state, region);
        Assert.Equal(stored, PlayerPrefs.GetInt("GdprState"));
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Job02_WithdrawConsentAsksAgainInTheEu()
    {
        // With state 1, settings child 5 is hidden. With state 2 it is shown, and clicking it
        // brings the consent dialog back.
        PlayerPrefs.SetInt("GdprState", 1);
        Assert.False(Child(OpenSettings(), 5).activeSelf);
        // Host.Reset empties the scene, so the second OpenSettings composes a new menu that reads
        // the new state.
        Host.Reset();
        PlayerPrefs.SetInt("GdprState", 2);
        Transform window = OpenSettings();
        Host.Click(Child(window, 7));
        Assert.Equal("http://privacy.example/PrivacyPolicy.pdf", Application.LastOpenedURL);
        Host.Click(Child(window, 5));
        Host.Frame();
        GdprDialog gdpr = UnityEngine.Object.FindObjectOfType<GdprDialog>();
        // As in Consent, the region is set after the dialog appears and before the frame that lets
        // it decide.
        Host.Set(gdpr.GetComponent<GeoCountry>(), "_regionCode", "DE");
        Host.Frame();
        Assert.True(gdpr.Dialog.activeSelf);
        Host.Click(Child(gdpr.Dialog, 0));
        Host.Frame();
        // Unity's overloaded != treats a destroyed menu as null, which a plain Assert.NotNull
        // would not.
        Assert.True(MainMenuManager.Instance != null);
    }

    [Fact]
    public void Job03_WindowMenu()
    {
        // The window-stack menu: two clicks on the same child push Armory and then Shop. Each Back
        // pops one window, and at Gladiator the Back button is hidden and Settings is shown.
        GladiatorMainMenu.MainMenuManager menu = MenuScenes.WindowMenu();
        Host.Frame();
        Text title = menu.GetComponentInChildren<Text>();
        GameObject back = Child(menu, 2), settings = Child(menu, 3);
        Assert.Equal("Gladiator", title.text);
        Host.Click(Child(menu, 1, 0, 0));
        Host.Frame();
        Host.Click(Child(menu, 1, 0, 0));
        Assert.Equal("Shop", title.text);
        Assert.True(back.activeSelf);
        Assert.False(settings.activeSelf);
        Host.Click(back);
        Assert.Equal("Armory", title.text);
        Host.Click(back);
        Assert.Equal("Gladiator", title.text);
        Assert.False(back.activeSelf);
        Assert.True(settings.activeSelf);
        Host.Click(settings);
        Host.Frame();
        Assert.Equal("Settings", title.text);
        Assert.NotNull(menu.GetComponentInChildren<GladiatorMenuSetting>());
        Host.Click(back);

        // Escape with no window open brings up the exit confirmation, whose child 2 is Confirm and
        // requests quitting.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(new[] { "Exit", "Do you want to leave the game?", "Confirm", "Cancel" }, Texts(Dialog()));
        Host.Click(Child(Dialog(), 2));
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void MessagesCallBackAndClose()
    {
        bool? answer = null;
        MessagesManager.ShowDialog("title", "text", "yes", "no", a => answer = a);
        // Child 3 is Cancel, so the callback receives false and the dialog destroys itself.
        Host.Click(Child(Dialog(), 3));
        Assert.False(answer);
        Assert.Null(Dialog());

        MessagesManager.ShowReward(null, "100", true);
        // An amount of "100" reads as Reward, +100, OK; child 2 is the OK button.
        Assert.Equal(new[] { "Reward", "+100", "OK" }, Texts(Dialog()));
        Host.Click(Child(Dialog(), 2));
        Assert.Null(Dialog());
        // An unknown localization key comes back unchanged.
        Assert.Equal("no-such-key", XLocalization.Get("no-such-key"));
    }

    [Fact]
    public void Job04_PanelMenu()
    {
        MenuScenes.MainMenu();
        Host.Frame();
        // A new game saves 0 gold, and the main character's body is placed at the menu's first
        // child.
        Assert.Equal(0, GameData.ReadSave().CurrentGold);
        MainMenuManager menu = MainMenuManager.Instance;
        Transform body = RPGGOTransformsManager.GetTransform(GameData.GetGameData().MainCharacter);
        Assert.Equal(Child(menu, 0).transform.position, body.position);

        // Each call must leave exactly one of children 1 to 4 active: FightPit 2, Armory 3,
        // Preferences 4, MainMenu 1. Both Range/Select sequences yield four booleans that are
        // compared in order.
        Action[] calls = { menu.OnFightPit, menu.OnArmory, menu.OnPreferences, menu.OnMainMenu };
        int[] shown = { 2, 3, 4, 1 };
        for (int i = 0; i < calls.Length; i++)
        {
            calls[i]();
            Assert.Equal(Enumerable.Range(1, 4).Select(p => p == shown[i]), Enumerable.Range(1, 4).Select(p => Child(menu, p).activeSelf));
        }
    }

    [Fact]
    public void Job05_EscapePressesTheLatestBackButton()
    {
        // Android is set before the menu is built, because the settings rate button (child 6) is
        // shown only there, as Job33_SmallHelpers checks. The first Escape closes the rating
        // dialog and logs its close event; the second leaves settings for panel 1.
        Application.platform = RuntimePlatform.Android;
        MenuScenes.MainMenu();
        Host.Frame();
        MainMenuManager menu = MainMenuManager.Instance;
        Host.Click(Child(menu, 1, 3));
        Host.Frame();
        Host.Click(Child(menu, 4, 1, 0, 6));
        Host.Frame();
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal("Rating_Close_Story_0", Analytics().Last());
        Assert.True(Child(menu, 4).activeSelf);
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(Child(menu, 1).activeSelf);
        Assert.False(Child(menu, 4).activeSelf);

        // The panel's Back pressed first leaves Escape on the dialog still open.
        Host.Click(Child(menu, 1, 3));
        Host.Frame();
        Host.Click(Child(menu, 4, 1, 0, 6));
        Host.Frame();
        // Child 4/0 is the settings panel's Back. After clicking it, Escape still reaches the
        // rating dialog and destroys it.
        Host.Click(Child(menu, 4, 0));
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Null(UnityEngine.Object.FindObjectOfType<RateAppDialog>());
    }

    private static string[] Analytics()
    {
        return UnityEngine.Analytics.Analytics.SentEvents.Select(e => e.Key).ToArray();
    }

    [Fact]
    public void Job15_GoldAndGloryCounters()
    {
        // Gold counts up over frames instead of jumping. One frame after adding 1000, the shown
        // value lies between 1 and 999, and after Host.Run(3) it reads 1000. Glory shows
        // CurrentProgress.
        GameObject bar = MenuScenes.TopBar(null);
        Host.Frame();
        Text gold = Child(bar, 0).GetComponent<Text>(), glory = Child(bar, 1).GetComponent<Text>();
        Assert.Equal("0", gold.text);
        GameData.GetGameData().CurrentGold += 1000;
        GameData.GetGameData().CurrentProgress = 5;
        Host.Frame();
        Assert.InRange(int.Parse(gold.text), 1, 999);
        Host.Run(3);
        Assert.Equal("1000", gold.text);
        Assert.Equal("5", glory.text);
    }

    [Fact]
    public void Job18_Settings()
    {
        // A stored effects value of 0 shows the toggle on. Clicking it stores 1 and sets the
        // effect mixer to 0, while the music click stores 0.
        PlayerPrefs.SetFloat("_effectSaveString", 0);
        Transform window = OpenSettings();
        GladiatorMenuSetting setting = window.GetComponent<GladiatorMenuSetting>();
        Assert.True(setting.EffectsToggle.isOn);

        setting.SensitivitySlider.value = 0.5f;
        Host.Click(setting.MusicToggle.gameObject);
        Host.Click(setting.EffectsToggle.gameObject);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("_sensitivity"));
        Assert.Equal(0, PlayerPrefs.GetFloat("_musicSaveString"));
        Assert.Equal(1, PlayerPrefs.GetFloat("_effectSaveString"));
        float volume;
        MenuScenes.EffectMixer.audioMixer.GetFloat("effectVolume", out volume);
        Assert.Equal(0, volume);

        // A new start: the mixer as the game's asset holds it, then the first scene.
        MenuScenes.MusicMixer.audioMixer.SetFloat("musicVolume", 0);
        // Two frames after loading the consent scene, the stored music value of 0 from the earlier
        // click has been applied, moving the mixer from 0 to -80.
        SceneManager.LoadScene((int)Scene.Consent);
        Host.Frame();
        Host.Frame();
        MenuScenes.MusicMixer.audioMixer.GetFloat("musicVolume", out volume);
        Assert.Equal(-80, volume);
    }

    [Fact]
    public void Job19_GraphicsQuality()
    {
        Transform window = OpenSettings();
        int auto = QualitySettings.GetQualityLevel();
        Assert.Equal(auto, PlayerPrefs.GetInt("QualitySettings"));
        // Quality is chosen from the hardware: memory under 1000 MB gives 0, fewer than 4
        // processors 1, fewer than 6 processors 2, otherwise 3. For example, 8000 MB with 4 cores
        // gives 2.
        int expected = SystemInfo.systemMemorySize < 1000 ? 0 : SystemInfo.processorCount < 4 ? 1 : SystemInfo.processorCount < 6 ? 2 : 3;
        Assert.Equal(expected, auto);

        Dropdown dropdown = Child(window, 4).GetComponent<Dropdown>();
        Assert.Equal(new[] { "Low", "Medium", "High", "Ultra" }, dropdown.options.Select(o => o.text));
        Assert.Equal(auto, dropdown.value);
        Text caption = Child(dropdown, 0).GetComponent<Text>();
        Assert.Equal(dropdown.options[auto].text, caption.text);
        // Choosing another option (1 if the automatic level was 0, else 0) updates the caption,
        // the active quality level and the stored preference together.
        dropdown.value = auto == 0 ? 1 : 0;
        Assert.Equal(dropdown.options[dropdown.value].text, caption.text);
        Assert.Equal(dropdown.value, QualitySettings.GetQualityLevel());
        Assert.Equal(dropdown.value, PlayerPrefs.GetInt("QualitySettings"));
    }

    [Fact]
    public void Job20_RateTheAppFromTheSettingsWindow()
    {
        Application.platform = RuntimePlatform.Android;
        // Settings child 6 opens the rating dialog; its child 4 opens the store page, stores
        // AppRated as 1 and closes the dialog.
        Host.Click(Child(OpenSettings(), 6));
        Host.Click(Child(UnityEngine.Object.FindObjectOfType<RateAppDialog>(), 4));
        Assert.Equal("market://details?id=com.example.game", Application.LastOpenedURL);
        Assert.Equal(1, PlayerPrefs.GetInt("AppRated"));
        Assert.Null(UnityEngine.Object.FindObjectOfType<RateAppDialog>());
    }

    [Fact]
    public void Job32_Hints()
    {
        // Hint timing: at 0.6 s the attack icon is tinted and the swipe hint sits left of the
        // joystick at the same height. At 1.0 s it is no closer, at 1.2 s the tint is gone, and at
        // 1.6 s the hint sits on the joystick.
        BattleScenes.TutorialArena();
        Transform hud = Child(UnityEngine.Object.FindObjectOfType<GameEndController>(), 0).transform;
        Image attack = Child(hud, 1).GetComponent<Image>();
        Transform joystick = Child(hud, 0).transform, swipe = UnityEngine.Object.FindObjectOfType<JoystickSwipeHint>().transform;
        Host.Run(0.6f);
        Assert.Equal(Color.white * new Color(0.7843137f, 0.7843137f, 0.7843137f, 1), attack.color);
        float offset = joystick.position.x - swipe.position.x;
        Assert.InRange(offset, 1, 100);
        Assert.Equal(joystick.position.y, swipe.position.y);
        Host.Run(0.4f);
        Assert.InRange(joystick.position.x - swipe.position.x, offset, 100);
        Host.Run(0.2f);
        Assert.Equal(Color.white, attack.color);
        Host.Run(0.4f);
        Assert.Equal(joystick.position, swipe.position);
    }

    [Fact]
    public void Job33_SmallHelpers()
    {
        // OnPreferences instances the settings window under menu child 4/1 and OnMainMenu removes
        // it, so the child count goes 1 then 0.
        MenuScenes.MainMenu();
        Host.Frame();
        MainMenuManager menu = MainMenuManager.Instance;
        GameObject point = Child(menu, 4, 1);
        menu.OnPreferences();
        Assert.Equal(1, point.transform.childCount);
        GameObject rate = Child(point, 0, 6);
        Host.Frame();
        Assert.False(rate.activeSelf);
        menu.OnMainMenu();
        Host.Frame();
        Assert.Equal(0, point.transform.childCount);

        // Off Android the rate button stays hidden. On Android it shows, and each click sends one
        // open event, so two clicks give two events.
        Application.platform = RuntimePlatform.Android;
        menu.OnPreferences();
        Host.Frame();
        rate = Child(point, 0, 6);
        Assert.True(rate.activeSelf);
        Host.Click(rate);
        Host.Click(rate);
        Host.Frame();
        Assert.Equal(2, Analytics().Count(e => e == "Rating_Open_Story_0"));
    }
}
