/*
 * Builds the two battle scenes from plain objects. Arena lays out team and death match spawn
 * points, crowd and torch effects, a floor with its NavMesh and varied props, and a camera rig.
 * TutorialArena places one player spawn and a bot. Both call GameEnd for the shared hud and
 * end-of-battle panels, and TutorialArena then adds finger hints over two of that hud's buttons.
 * The private builders create each panel as a prefab and return what the caller stores, while
 * Button and Child create named objects under a parent.
 */
using BattleGenerator;
using TPC_Controller;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The battle scenes: the arena (build index 1) and the tutorial arena (2).
/// </summary>
public static class BattleScenes
{
    public static void Arena()
    {
        MenuScenes.AudioSetter(new GameObject("Audio"));
        // One revive dialog prefab is built here and handed to both spawn systems below.
        GameObject revive = ReviveDialog();
        // Team n spawns at the points of group n-1.
        GameObject teams = new GameObject("TeamSpawn");
        for (int g = 0; g < 2; g++)
        {
            GameObject group = Child(teams, "Team" + (g + 1));
            // x is 3*i - 8 for i from 0 to 5, giving -8, -5, -2, 1, 4 and 7, three apart. Team1
            // stands at z -10 and Team2 at z 10, so the two lines are 20 apart.
            for (int i = 0; i < 6; i++)
                Child(group, "Point" + i).transform.position = new Vector3(3 * i - 8, 0, g == 0 ? -10 : 10);
        }
        teams.AddComponent<CommandMathSpawnSystem>().ReviveDialogPrefab = revive;

        GameObject free = new GameObject("DeathMatchSpawn");
        for (int i = 0; i < 8; i++)
        {
            Transform point = Child(free, "Point" + i).transform;
            // Rotating (0, 0, 15) in 45-degree steps about the up axis gives eight points on a
            // circle of radius 15: i 0 is (0, 0, 15), i 2 is (15, 0, 0) and i 4 is (0, 0, -15).
            point.position = Quaternion.Euler(0, 45 * i, 0) * new Vector3(0, 0, 15);
        }
        free.AddComponent<DeathMathSpawnSystem>().ReviveDialogPrefab = revive;

        GameEnd();
        new GameObject("Fps").AddComponent<FpsWatcher>();

        GameObject fans = new GameObject("Fans");
        fans.AddComponent<AudioSource>();
        Host.Set(fans.AddComponent<FansController>(), "_clips", new AudioClip[] { Clip("Cheer"), Clip("Roar"), Clip("Boo"), Clip("Clap") });

        GameObject torch = new GameObject("Torch");
        torch.AddComponent<ParticleSystem>();
        torch.AddComponent<AudioSource>().clip = Clip("Fire");
        torch.AddComponent<RandomParticlePlayer>().Toggle = true;

        // The floor carries the NavMesh and the props the arena seed varies.
        GameObject floor = new GameObject("Floor");
        // The rebaker is given the NavMeshSurface added to the same floor object.
        floor.AddComponent<NavMeshRebaker>().Surface = floor.AddComponent<NavMeshSurface>();
        GameObject crates = Child(floor, "Crates");
        // The crate group sits at x 5 and each crate at local x i, so the crates form a row from
        // world x 5 to 8.
        crates.transform.position = new Vector3(5, 0, 0);
        for (int i = 0; i < 4; i++)
        {
            GameObject crate = Child(crates, "Crate" + i);
            crate.transform.localPosition = new Vector3(i, 0, 0);
            crate.AddComponent<RandomRotator>().RotateBox = true;
        }
        // RandomSelector sits on the group, while each crate carries its own RandomRotator.
        crates.AddComponent<RandomSelector>();
        for (int i = 0; i < 4; i++)
        {
            GameObject barrel = Child(floor, "Barrel" + i);
            // Barrels use world positions: a row at x -5 with z 0, 2, 4 and 6.
            barrel.transform.position = new Vector3(-5, 0, 2 * i);
            barrel.AddComponent<RandomSpawner>();
            barrel.AddComponent<RandomRotator>().RotateAroundUp = true;
        }

        GameObject pivot = new GameObject("CameraPivot");
        pivot.AddComponent<CameraTurner>();
        // The camera is a child of the pivot, so CameraTurner and CameraAutoOffseter act on
        // different transforms.
        Child(pivot, "Camera").AddComponent<CameraAutoOffseter>();
    }

    public static void TutorialArena()
    {
        MenuScenes.AudioSetter(new GameObject("Audio"));
        GameObject tutorial = new GameObject("Tutorial");
        tutorial.AddComponent<TutorialInitializer>();
        GameObject spawn = new GameObject("PlayerSpawn");
        // The player starts at z -5 and the bot at z 5, 10 apart on one line.
        spawn.transform.position = new Vector3(0, 0, -5);
        spawn.AddComponent<PlayerSpawnPoint>();
        GameObject bot = new GameObject("TutorialBot");
        bot.transform.position = new Vector3(0, 0, 5);
        BotConfigurator config = bot.AddComponent<BotConfigurator>();
        config.Fraction = 2;
        config.MaxHealth = 5;
        bot.AddComponent<AutoSpawner>();
        // GameEnd must run before Hints, because the hints take the hud's Joystick (child 0) and
        // Attack (child 1).
        Transform hud = GameEnd();
        // Hints takes the attack button first, so child 1 is passed before child 0.
        GameObject hints = MenuScenes.Hints(tutorial.transform, (RectTransform)hud.GetChild(1), (RectTransform)hud.GetChild(0));
        // hud.parent is the GameEnd object. This replaces the one-element _hideOnEnd array GameEnd
        // set with one that also holds the hints.
        Host.Set(hud.parent.GetComponent<GameEndController>(), "_hideOnEnd", new[] { hud.gameObject, hints });
    }

    /// <summary>
    /// The battle's UI: the hud (child 0: Joystick, Attack, Pause) hides at the end, the panels
    /// open under it; Escape closes the rate dialog.
    /// </summary>
    private static Transform GameEnd()
    {
        GameEndController end = new GameObject("GameEnd").AddComponent<GameEndController>();
        GameObject hud = Child(end.gameObject, "Hud");
        hud.AddComponent<Canvas>();
        // The joystick sets the Horizontal and Vertical axes (Host.SetAxis).
        RectTransform joystick = Child(hud, "Joystick").AddComponent<RectTransform>();
        joystick.position = new Vector3(150, 150, 0);
        joystick.sizeDelta = new Vector2(200, 200);
        GameObject attack = Child(hud, "Attack");
        attack.AddComponent<Image>();
        // Attack uses a code listener that calls TPCStaticActionListner.Attack directly, unlike
        // Pause, whose persistent listener calls TogglePause on the controller.
        attack.AddComponent<Button>().onClick.AddListener(TPCStaticActionListner.Attack);
        attack.transform.position = new Vector3(600, 100, 0);
        Button(hud, "Pause", end, "TogglePause");
        // Both result panels come from one builder and differ only in the prefab name; the
        // controller stores each panel's transform.
        Host.Set(end, "_vctrPanelPrefub", ResultPanel("VictoryPanel").transform);
        Host.Set(end, "_deadPanelPrefub", ResultPanel("DeadPanel").transform);
        Host.Set(end, "_pausePanelPrefub", PausePanel().transform);
        Host.Set(end, "_hideOnEnd", new GameObject[] { hud });
        GameObject rate = Host.Prefab("RateApp");
        RateAppDialog dialog = Child(rate, "Dialog").AddComponent<RateAppDialog>();
        Button(dialog.gameObject, "Close", dialog, "Close").gameObject.AddComponent<KeyboardBackButton>();
        for (int mark = 1; mark <= 5; mark++)
            Child(dialog.gameObject, "Rate" + mark).AddComponent<Button>().onClick.AddPersistentListener(dialog, "Rate", mark);
        // The controller gets the prefab's root, not the Dialog child where RateAppDialog sits.
        end.RateAppDialogPrefab = rate;
        return hud.transform;
    }

    /// <summary>
    /// A battle result window: its children are the win panel (0), the lose panel (1), Menu (2)
    /// and Next (3).
    /// </summary>
    private static GameObject ResultPanel(string name)
    {
        GameObject panel = Host.Prefab(name);
        BatleResultWindow window = panel.AddComponent<BatleResultWindow>();
        Host.Set(window, "_panelWin", Child(panel, "Win"));
        Host.Set(window, "_panelLose", Child(panel, "Lose"));
        foreach (string button in new[] { "_btnMenu", "_btnNext" })
            Host.Set(window, button, Child(panel, button.Substring(4)).AddComponent<Button>());
        return panel;
    }

    /// <summary>
    /// The pause panel: Buttons (Back 0, Menu 1) and the hidden death match Confirm (Leave 0,
    /// Back 1).
    /// </summary>
    private static GameObject PausePanel()
    {
        GameObject panel = Host.Prefab("PausePanel");
        GameObject buttons = Child(panel, "Buttons");
        GameObject confirm = Child(panel, "Confirm");
        GameObject back = Child(buttons, "Back");
        // Each back button gets its own GamePauseBackBtn and a listener calling its Back; the
        // confirm group's Back below repeats this.
        back.AddComponent<Button>().onClick.AddPersistentListener(back.AddComponent<GamePauseBackBtn>(), "Back");
        GamePauseMenuBtn menu = Child(buttons, "Menu").AddComponent<GamePauseMenuBtn>();
        // Menu's fields list the Buttons group to hide and Confirm to show. Because Confirm is set
        // inactive at the end, the panel starts with only Back and Menu visible.
        Host.Set(menu, "_hideElements", new GameObject[] { buttons });
        Host.Set(menu, "_showElements", new GameObject[] { confirm });
        Child(confirm, "Leave").AddComponent<GamePauseLeaveDmConfirmBtn>();
        GameObject stay = Child(confirm, "Back");
        stay.AddComponent<Button>().onClick.AddPersistentListener(stay.AddComponent<GamePauseBackBtn>(), "Back");
        confirm.SetActive(false);
        return panel;
    }

    /// <summary>
    /// The revive offer: ForAds (0), ForGold (1) with its price, Reject (2) under the dialog.
    /// </summary>
    private static GameObject ReviveDialog()
    {
        GameObject root = Host.Prefab("ReviveDialog");
        GameObject panel = Child(root, "Panel");
        ReviveCharacterDialog dialog = panel.AddComponent<ReviveCharacterDialog>();
        // The ForAds button's listener calls ForAd, and the Cost child under ForGold holds the
        // Text for the gold price.
        dialog.ForAdsButton = Button(panel, "ForAds", dialog, "ForAd");
        dialog.GoldCostText = Child(Button(panel, "ForGold", dialog, "ForGold").gameObject, "Cost").AddComponent<Text>();
        Button(panel, "Reject", dialog, "OnRejected");
        dialog.InAppManagerPrefab = ShopScreens.InAppsWindow();
        return root;
    }

    /// <summary>
    /// Adds an Image beside the Button and a persistent listener that calls method on target with
    /// no argument.
    /// </summary>
    private static Button Button(GameObject parent, string name, Object target, string method)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddPersistentListener(target, method);
        return button;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Passing false keeps local coordinates, so a child starts at its parent's origin until a
        // position is set.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private static AudioClip Clip(string name)
    {
        // The clip carries only the name set here.
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }
}
