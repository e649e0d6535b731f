/*
 * Tests the battle flow from the main menu through fights to the result screens, and the reward,
 * time-scale, spawn and tournament rules behind it. Each test starts with no battle parameters,
 * ads reset, scenes hooked and GDPR accepted. A sceneLoaded handler records the last build index,
 * and Dispose removes it and fails the test if any error was logged. Helpers start a story battle
 * at a given progress, press menu buttons, deal damage through a body's HumanAdapter, and play a
 * fight with the joystick and the Attack button. Tests then compare gold, progress, dialogs and
 * analytics events with the numbers each step should give.
 */
using System.Collections.Generic;
using System.Linq;
using AdapterRPGtoTPC;
using Assets.TournamentPlatform;
using BattleGenerator;
using DZ_RPG_Engine;
using DZTimeScale;
using TPC_Controller;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests : GameTest, System.IDisposable
{
    /// <summary>
    /// Build index of the last scene loaded, or −1 while none has loaded in this test. The tutorial
    /// expects 2 and the story fight expects 1.
    /// </summary>
    private int _loaded = -1;
    /// <summary>
    /// Kept in a field so Dispose removes the very delegate that was added. sceneLoaded is static,
    /// so a handler left behind would keep writing into a finished test's instance.
    /// </summary>
    private readonly UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, LoadSceneMode> _onLoaded;

    public BattleTests()
    {
        StaticBattleGenerator.CurrentBattleParams = null;
        AdsManager.Reset();
        Scenes.Hook();
        _onLoaded = (scene, mode) => _loaded = scene.buildIndex;
        SceneManager.sceneLoaded += _onLoaded;
        PlayerPrefs.SetInt("GdprState", (int)GdprState.Accepted);
    }

    /// <summary>
    /// xUnit calls this after each test, so every test here also fails if an error was logged.
    /// </summary>
    public void Dispose()
    {
        SceneManager.sceneLoaded -= _onLoaded;
        Assert.Empty(Host.Errors);
    }

    private static GameData Data
    {
        get { return GameData.GetGameData(); }
    }

    /// <summary>
    /// Keys come back in the order sent, with duplicates kept. The reward test compares the whole
    /// sequence.
    /// </summary>
    private static List<string> Events()
    {
        return Analytics.SentEvents.Select(e => e.Key).ToList();
    }

    /// <summary>
    /// Returns null when no active object of that type is in the scene; the tests use this to check
    /// that a dialog has closed.
    /// </summary>
    private static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    private static Transform Body(HumanCharacter hum)
    {
        return RPGGOTransformsManager.GetTransform(hum);
    }

    /// <summary>
    /// The attacker's InteractiveObject is the damage source. The default 100 strikes an enemy
    /// down, while the crowd and delay tests use 1, 0.1 and 3 to wound.
    /// </summary>
    private static void Hit(HumanCharacter victim, HumanCharacter attacker, float damage = 100)
    {
        Body(victim).GetComponent<HumanAdapter>().Hit(new DamageParameters(Body(attacker).GetComponent<InteractiveObject>(), damage));
    }

    /// <summary>
    /// The play button at this progress; the arena is loaded and its spawns done.
    /// </summary>
    private static BattleSPCommandMatch Story(int progress)
    {
        Data.CurrentProgress = progress;
        TournamentAdapterStatic.StartCurrentBattle();
        Host.Frame();
        Host.Frame();
        return (BattleSPCommandMatch)StaticBattleGenerator.CurrentBattleParams;
    }

    /// <summary>
    /// Presses the main menu's buttons in turn; the scene they load is composed and its spawns done.
    /// </summary>
    private static void Press(params string[] buttons)
    {
        // All buttons are clicked within one frame before the two frames run, so ("FightPit",
        // "Play") opens the pit and starts its fight together.
        foreach (string button in buttons)
            Host.Click(ArmoryTests.Find(Find<MainMenuManager>(), button));
        Host.Frame();
        Host.Frame();
    }

    private static void Hud(string button)
    {
        Host.Click(ArmoryTests.Find(Find<GameEndController>(), button));
    }

    /// <summary>
    /// The player walks at the foe with the joystick, if one is given, and presses Attack every
    /// frame until the result window opens.
    /// </summary>
    private static BatleResultWindow Fight(HumanCharacter foe = null)
    {
        // Runs at most 3000 frames of 0.05 s, which is 150 seconds of play.
        for (int frame = 0; frame < 3000 && Find<BatleResultWindow>() == null; frame++)
        {
            Vector3 way = foe == null ? Vector3.zero : Body(foe).position - Body(Data.MainCharacter).position;
            // While the foe is more than 1 away, the joystick takes the unit direction in the
            // ground plane. A way of (3, 0, 4) has magnitude 5 and gives Horizontal 0.6 and
            // Vertical 0.8. Without a foe the way is zero, so the player only attacks.
            if (way.magnitude > 1)
            {
                Host.SetAxis("Horizontal", way.x / way.magnitude);
                Host.SetAxis("Vertical", way.z / way.magnitude);
            }
            Hud("Attack");
            Host.Frame(0.05f);
        }
        // One more frame runs, then the window is returned, or null if 3000 frames passed without
        // one.
        Host.Frame();
        return Find<BatleResultWindow>();
    }

    private static void BackToMenu(BatleResultWindow window)
    {
        // Child 2 of the result window leads back to the menu, which must be there 0.1 seconds
        // later.
        Host.Click(window.transform.GetChild(2).gameObject);
        Host.Run(0.1f);
        Assert.NotNull(Find<MainMenuManager>());
    }

    [Fact]
    public void Story_PlayWalkToTheEnemyStrikeItDownAndGoBackToTheMenu()
    {
        Scenes.Compose(3);
        Host.Frame();
        Press("FightPit", "Play");
        int gold = Data.CurrentGold;
        BattleSPCommandMatch match = (BattleSPCommandMatch)StaticBattleGenerator.CurrentBattleParams;
        BatleResultWindow window = Fight(match.Wariors[1][0]);
        Assert.Equal("VictoryPanel(Clone)", window.name);
        Assert.Equal(1, Data.CurrentProgress);
        // A one-enemy win at progress 0 pays 40 plus 10 for the kill. The two-kill win at progress
        // 2 below gives 60 + 2 * 10.
        Assert.Equal(gold + 40 + 10, Data.CurrentGold);
        // Child 3 shows after a story win but stays hidden after a death-match win.
        Assert.True(window.transform.GetChild(3).gameObject.activeSelf);
        BackToMenu(window);
    }

    [Fact]
    public void DeathMatch2_AStrongPlayerWinsByBlowsAndAWeakOneLosesTheBet()
    {
        Data.MainCharacter.MaxHealth = 1000;
        Data.MainCharacter.MaxSterngth = 200;
        Data.CurrentGold = 1000;
        Scenes.Compose(3);
        Host.Frame();
        Press("FightPit", "DeathMatch2");
        int gold = Data.CurrentGold;
        BatleResultWindow window = Fight();
        Assert.Equal("VictoryPanel(Clone)", window.name);
        Assert.False(window.transform.GetChild(3).gameObject.activeSelf);
        // Gold is read after entering, so the 150 bet is taken later. With 3 frags a win gives
        // gold − 150 + 300 + 60.
        Assert.Equal(gold - 150 + 300 + 20 * StaticBattleGenerator.CurrentFragsCount, Data.CurrentGold);
        BackToMenu(window);

        Data.MainCharacter.MaxHealth = 10;
        Data.MainCharacter.MaxSterngth = 10;
        gold = Data.CurrentGold;
        Press("FightPit", "DeathMatch2");
        Assert.Equal("DeadPanel(Clone)", Fight().name);
        Assert.Equal(gold - 150, Data.CurrentGold);
        // Start events are filtered out, leaving one medium win followed by one medium loss.
        Assert.Equal(new[] { "DM_Win_medium", "DM_Lose_medium" }, Events().Where(e => e.StartsWith("DM_") && !e.Contains("Start")));
    }

    private static void KillEnemies(BattleSPCommandMatch match)
    {
        foreach (HumanCharacter enemy in match.Wariors[1])
            Hit(enemy, match.Wariors[0][0]);
    }

    private static void WinStory(int progress)
    {
        KillEnemies(Story(progress));
        Host.Run(5);
    }

    [Fact]
    public void RateApp_AWinAtProgress14ShowsTheDialogUntilRatedEscapeClosesIt()
    {
        // Rating events carry the progress after the win: winning at 13 gives Story_14, and
        // winning at 19 gives Story_20.
        WinStory(13);
        Assert.Contains("Rating_Open_Story_14", Events());
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Contains("Rating_Close_Story_14", Events());
        Assert.Null(Find<RateAppDialog>());

        WinStory(19);
        // Child 4 gives mark 4, opens the market link and records AppRated. After that, another
        // win at 13 shows no dialog.
        Host.Click(Find<RateAppDialog>().transform.GetChild(4).gameObject);
        Assert.Contains("Rating_Story_20_Mark_4", Events());
        Assert.StartsWith("market://", Application.LastOpenedURL);
        Assert.Equal(1, PlayerPrefs.GetInt("AppRated"));

        WinStory(13);
        Assert.Null(Find<RateAppDialog>());
    }

    [Fact]
    public void Tutorial_PreferencesTutorialPlaysWithItsHintsToTheEndAndBack()
    {
        Scenes.Compose(3);
        Host.Frame();
        int gold = Data.CurrentGold;
        Press("Preferences", "Tutorial");
        // The tutorial loads build index 2. Its hints stay until the fight ends, and it pays no
        // gold.
        Assert.Equal(2, _loaded);
        Assert.IsType<BattleTutorial>(StaticBattleGenerator.CurrentBattleParams);
        Assert.NotNull(Find<ButtonClickHint>());
        Assert.NotNull(Find<JoystickSwipeHint>());
        BatleResultWindow window = Fight();
        Assert.Equal("VictoryPanel(Clone)", window.name);
        Assert.Null(Find<ButtonClickHint>());
        Assert.Null(Find<JoystickSwipeHint>());
        Assert.Equal(gold, Data.CurrentGold);
        BackToMenu(window);
    }

    [Fact]
    public void StoryMatch_TeamsSpawnAtTheirPointsAndTheLastKillWinsASecondLater()
    {
        BattleSPCommandMatch match = Story(2);
        Transform groups = Find<CommandMathSpawnSystem>().transform;
        // Child 1 of each team's spawn group must hold that team's second warrior, within 0.1.
        Assert.InRange(Vector3.Distance(groups.GetChild(0).GetChild(1).position, Body(match.Wariors[0][1]).position), 0, 0.1f);
        Assert.InRange(Vector3.Distance(groups.GetChild(1).GetChild(1).position, Body(match.Wariors[1][1]).position), 0, 0.1f);
        Assert.Equal(2, StaticBattleGenerator.CurrentEnemiesCount);

        KillEnemies(match);
        Assert.Equal(2, StaticBattleGenerator.CurrentFragsCount);
        // Progress changes between 0.9 and 1.1 seconds after the last kill, so the win is applied
        // one second late.
        Host.Run(0.9f);
        Assert.Equal(2, Data.CurrentProgress);
        Host.Run(0.2f);
        Assert.Equal(3, Data.CurrentProgress);
        // 60 + 2 * 10 = 80 is compared as a total, so the test starts from zero gold.
        Assert.Equal(60 + 2 * 10, Data.CurrentGold);
        Assert.Same(match, StaticBattleGenerator.LastResult.StartParams);
    }

    [Fact]
    public void Rewards_HandlerPaysSendsEventsRestartsAndReversesOnce()
    {
        Data.CurrentProgress = 2;
        Data.CurrentGold = 100;
        BattleResultHandler story = new BattleResultHandler(10, 20, 1, 3);
        story.RewardMultiplier = 1.5f;
        story.Execute(new BattleResult(new BattleSPCommandMatch(1, story, new HumanCharacter[0][], 0), true, 3));
        Assert.Equal(175, Data.CurrentGold);
        Assert.Equal(3, Data.CurrentProgress);
        // Reverse undoes the win only once: the second call leaves the 50 set in between, and
        // progress is back at 2.
        story.Reverse();
        Data.CurrentGold = 50;
        story.Reverse();
        Assert.Equal(50, Data.CurrentGold);
        Assert.Equal(2, Data.CurrentProgress);

        // With the fifth argument true, the handler pays again (50 → 80), but progress stays at 2.
        BattleResultHandler restarted = new BattleResultHandler(10, 20, 1, 3, true);
        restarted.Execute(new BattleResult(new BattleSPCommandMatch(1, restarted, new HumanCharacter[0][], 0), true, 1));
        Assert.Equal(80, Data.CurrentGold);
        Assert.Equal(2, Data.CurrentProgress);

        BattleResultHandler dm = new BattleResultHandler(10, 100, 2, 0);
        dm.Execute(new BattleResult(new BattleSPDeathMatch(1, dm, new HumanCharacter[3]), false, 1));
        Assert.Equal(80, Data.CurrentGold);
        // Reverse sends no event, and the restarted handler sends the same Story_Start_3 and
        // Story_Win_3 as the first.
        Assert.Equal(new[] { "Story_Start_3", "Story_Win_3", "Story_Start_3", "Story_Win_3", "DM_Start_medium", "DM_Lose_medium" }, Events());
    }

    [Fact]
    public void BattleEnd_SlowsTimeShowsThePanelLaterHidesTheHudAndAsksToLowerQualityOnce()
    {
        QualitySettings.SetQualityLevel(2);
        QualitySettingsParam.SavedQualitySetting = 2;
        // Runs twice. Both rounds must end at quality 1, but only the first asks, through the
        // MessagesManager dialog whose child 2 is clicked.
        for (int round = 0; round < 2; round++)
        {
            BattleSPCommandMatch match = Story(0);
            Host.Run(4, 0.1f);
            KillEnemies(match);
            // 1.25 seconds after the kills, time runs at 0.3 and only the HUD's first child is up.
            // Four more seconds bring the window and hide that child.
            Host.Run(1.25f, 0.1f);
            Assert.Equal(0.3f, Time.timeScale);
            Assert.Null(Find<BatleResultWindow>());
            Transform end = Find<GameEndController>().transform;
            Assert.True(end.GetChild(0).gameObject.activeSelf);
            Host.Run(4, 0.1f);
            BatleResultWindow window = Find<BatleResultWindow>();
            Assert.Equal("VictoryPanel(Clone)", window.name);
            Assert.True(window.transform.GetChild(0).gameObject.activeSelf);
            Assert.False(window.transform.GetChild(1).gameObject.activeSelf);
            Assert.False(end.GetChild(0).gameObject.activeSelf);
            Assert.Equal(round == 0, Find<MessagesManager>() != null);
            if (round == 0)
                Host.Click(Find<MessagesManager>().transform.GetChild(2).gameObject);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
        }
    }

    [Fact]
    public void Revive_StruckDownThePaidReviveStandsThePlayerUpShortGoldOpensInAppsAndRejectLoses()
    {
        // These values are set so the fight must reset them: entering a battle brings back a
        // 10-gold revive with the ad available.
        ReviveCharacterDialog.ShowedCount = 4;
        ReviveCharacterDialog.AdAvailible = false;
        Scenes.Compose(3);
        Host.Frame();
        Press("FightPit", "Play");
        BattleSPCommandMatch match = (BattleSPCommandMatch)StaticBattleGenerator.CurrentBattleParams;
        Assert.Equal(1, _loaded);
        Assert.Equal(10, ReviveCharacterDialog.GoldCost);
        Assert.True(ReviveCharacterDialog.AdAvailible);
        HumanCharacter player = match.Wariors[0][0];
        Data.CurrentGold = 25;
        // Left alone, the player is struck down by the enemy.
        for (int frame = 0; frame < 1000 && Find<ReviveCharacterDialog>() == null; frame++)
            Host.Frame(0.05f);
        Host.Frame();
        Assert.Equal(0, player.CurrentHealth);
        Assert.Equal(1, ReviveCharacterDialog.ShowedCount);

        // Child 1 pays: 25 − 10 leaves 15 and the next revive costs 20. The player stands back up
        // at full health with an identity local rotation.
        Host.Click(Find<ReviveCharacterDialog>().transform.GetChild(1).gameObject);
        Host.Frame();
        Assert.Equal(15, Data.CurrentGold);
        Assert.Equal(20, ReviveCharacterDialog.GoldCost);
        Assert.Equal(player.MaxHealth, player.CurrentHealth);
        Assert.Equal(Quaternion.identity, Body(player).localRotation);
        Assert.Null(Find<ReviveCharacterDialog>());

        // After 5.1 seconds a 100 hit strikes the player down again. With 15 gold against a 20
        // cost, the paid revive records a deficit of 5 and opens in-app purchases instead.
        Host.Run(5.1f);
        AdsManager.Instance.SetConnection(true);
        Hit(player, match.Wariors[1][0]);
        Host.Run(2.1f);
        Host.Click(Find<ReviveCharacterDialog>().transform.GetChild(1).gameObject);
        Assert.Equal(5, InAppsManager.difficitGold);
        Assert.NotNull(InAppsManager.Instance);

        // Child 2 rejects the revive, so the battle is lost. Four seconds later the dead panel
        // shows with its first child hidden.
        Host.Click(Find<ReviveCharacterDialog>().transform.GetChild(2).gameObject);
        Assert.False(StaticBattleGenerator.LastResult.IsPlayerAlive);
        Host.Run(4);
        Transform window = Find<BatleResultWindow>().transform;
        Assert.Equal("DeadPanel(Clone)", window.name);
        Assert.False(window.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void Pause_BackResumesMenuLeavesStoryAndTheDeathMatchConfirmStaysOrTakesTheBet()
    {
        Data.CurrentGold = 1000;
        Scenes.Compose(3);
        Host.Frame();
        Press("FightPit", "Play");
        // In the story fight, Back closes the pause menu and Menu leaves at once with
        // Menu_Story_1.
        Hud("Pause");
        Host.Click(Find<GamePauseBackBtn>().gameObject);
        Assert.Null(Find<GamePauseBackBtn>());
        Hud("Pause");
        Host.Click(Find<GamePauseMenuBtn>().gameObject);
        Assert.Contains("Menu_Story_1", Events());
        Host.Run(0.1f);

        Press("FightPit", "DeathMatch2");
        int gold = Data.CurrentGold;
        // In the death match, Menu asks for confirmation first. Back from there closes the whole
        // pause, and confirming takes the 150 bet.
        Hud("Pause");
        Assert.Null(Find<GamePauseLeaveDmConfirmBtn>());
        Host.Click(Find<GamePauseMenuBtn>().gameObject);
        Host.Click(Find<GamePauseBackBtn>().gameObject);
        Host.Frame();
        Assert.Null(Find<GamePauseMenuBtn>());
        Hud("Pause");
        Host.Click(Find<GamePauseMenuBtn>().gameObject);
        Host.Click(Find<GamePauseLeaveDmConfirmBtn>().gameObject);
        Assert.Equal(gold - 150, Data.CurrentGold);
        Assert.Contains("Menu_DM_medium", Events());
        Host.Run(0.1f);
        Assert.NotNull(Find<MainMenuManager>());
    }

    [Fact]
    public void PlayerSpawn_PutsTheMainCharacterAtThePointWithFraction1AndFullHealth()
    {
        HumanCharacter main = Data.MainCharacter;
        // The spawn must reset health 1 to full health and fraction mask 3 to mask 1.
        main.CurrentHealth = 1;
        main.FractionMask = 3;
        BattleScenes.TutorialArena();
        Host.Frame();
        Assert.Equal(Find<PlayerSpawnPoint>().transform.position, Body(main).position);
        Assert.Equal(1, main.FractionMask);
        Assert.Equal(main.MaxHealth, main.CurrentHealth);
        Assert.Equal("Player", Body(main).GetChild(0).gameObject.tag);
    }

    private static string Arena(int seed)
    {
        // Host.Reset runs between calls, so both arenas start from the same empty state with only
        // the seed set.
        Host.Reset();
        StaticBattleGenerator.CurrentBattleParams = new BattleSPCommandMatch(1, new BattleResultHandler(0, 0, 1, 1), new HumanCharacter[0][], seed);
        BattleScenes.Arena();
        Host.Frame();
        Host.Frame();
        // The rebaker exists for one frame and is gone the next, and the surface is built just
        // once.
        Assert.NotNull(Find<NavMeshRebaker>());
        Host.Frame();
        Assert.Null(Find<NavMeshRebaker>());
        Transform floor = Find<NavMeshSurface>().transform;
        Assert.Equal(1, floor.GetComponent<NavMeshSurface>().BuildCount);
        Assert.Equal(2, floor.GetChild(0).childCount);
        // Each transform's name with its rotation's x, y and z describes the props placed, so
        // equal strings mean equal layouts.
        return string.Join(";", floor.GetComponentsInChildren<Transform>().Select(t => t.name + t.rotation.x + t.rotation.y + t.rotation.z));
    }

    [Fact]
    public void ArenaVariation_TheSameSeedKeepsTheSamePropsAndTheNavMeshBakesOnce()
    {
        Assert.Equal(Arena(7), Arena(7));
    }

    [Fact]
    public void Crowd_AHitPlaysAClipUnlessOnePlaysAndParticlesStartAndStop()
    {
        BattleSPCommandMatch match = Story(0);
        AudioSource crowd = Find<FansController>().GetComponent<AudioSource>();
        Assert.False(crowd.isPlaying);
        // A hit while nothing plays starts a clip; ten more hits during it leave the same clip.
        Hit(match.Wariors[1][0], match.Wariors[0][0], 1);
        AudioClip clip = crowd.clip;
        Assert.True(crowd.isPlaying);
        for (int i = 0; i < 10; i++)
            Hit(match.Wariors[1][0], match.Wariors[0][0], 0.1f);
        Assert.Same(clip, crowd.clip);

        ParticleSystem particles = Find<RandomParticlePlayer>().GetComponent<ParticleSystem>();
        // One counter spans both loops, capping the wait at 5000 frames to start and 10000 frames
        // in all to stop.
        int frames = 0;
        while (!particles.isPlaying && frames++ < 5000)
            Host.Frame();
        Assert.True(particles.isPlaying);
        while (particles.isPlaying && frames++ < 10000)
            Host.Frame();
        Assert.True(particles.isStopped);
    }

    [Fact]
    public void TimeScale_IsTheLowestLimitAndOneWithNone()
    {
        TimeScaleLimit half = new TimeScaleLimit(0.5f), slow = new TimeScaleLimit(0.2f);
        TimeScaleManager.Add(half);
        TimeScaleManager.Add(slow);
        Assert.Equal(0.2f, Time.timeScale);
        TimeScaleManager.Remove(slow);
        TimeScaleManager.Remove(null);
        Assert.Equal(0.5f, Time.timeScale);
        TimeScaleManager.Remove(half);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HumanAdapter_UndeadDelayBlocksBlowsAndAKillIsToldOnce()
    {
        BattleSPCommandMatch match = Story(0);
        HumanCharacter enemy = match.Wariors[1][0], player = match.Wariors[0][0];
        // UndeadDelay 1 makes the player ignore blows for a second. The first 3-damage hit does
        // nothing, and the one after 1.1 seconds takes 3.
        Body(player).GetComponent<HumanAdapter>().UndeadDelay = 1;
        Hit(player, enemy, 3);
        Assert.Equal(player.MaxHealth, player.CurrentHealth);
        Host.Run(1.1f);
        Hit(player, enemy, 3);
        Assert.Equal(player.MaxHealth - 3, player.CurrentHealth);

        // The second 100 hit lands on a dead enemy and does not raise OnKillingHum again.
        int kills = 0;
        System.Action<HumanCharacter, HumanCharacter> count = (source, victim) => kills++;
        HumanAdapter.OnKillingHum += count;
        Hit(enemy, player);
        Hit(enemy, player);
        HumanAdapter.OnKillingHum -= count;
        Assert.Equal(1, kills);
        Assert.Equal(0, enemy.CurrentHealth);
    }

    [Fact]
    public void Tournament_StagesGoThroughArenas1To3AndProgressNeverFalls()
    {
        Data.CurrentProgress = 7;
        // Stage 0 is arena 1, stage 1 is arena 2, and stage 100 is still arena 3.
        Assert.Equal(1, TournamentAdapterStatic.GetCurrentBattle(0).ArenaNum);
        Assert.Equal(2, TournamentAdapterStatic.GetCurrentBattle(1).ArenaNum);
        Assert.Equal(3, TournamentAdapterStatic.GetCurrentBattle(100).ArenaNum);
        // Progress only rises: 5 is ignored at 7, and 8 lifts it to 8.
        TournamentAdapterStatic.IncreaseGameProgress(5);
        Assert.Equal(7, Data.CurrentProgress);
        TournamentAdapterStatic.IncreaseGameProgress(8);
        Assert.Equal(8, Data.CurrentProgress);
    }
}
