/*
 * Builds each scene's content when Unity loads it: Hook subscribes once to
 * SceneManager.sceneLoaded, and every load passes the scene's build index to Compose.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// Unity's scene loading: composes each scene of the build when SceneManager loads it.
/// </summary>
public static class Scenes
{
    private static bool _hooked;

    public static void Hook()
    {
        // The flag stops repeated calls from adding a second listener, which would compose every
        // scene twice.
        if (_hooked)
            return;
        _hooked = true;
        SceneManager.sceneLoaded += (scene, mode) => Compose(scene.buildIndex);
    }

    public static void Compose(int buildIndex)
    {
        // Build indices outside 0 to 3 compose nothing.
        switch (buildIndex)
        {
            case 0:
                MenuScenes.Consent();
                break;
            case 1:
                BattleScenes.Arena();
                break;
            case 2:
                BattleScenes.TutorialArena();
                break;
            case 3:
                MenuScenes.MainMenu();
                break;
        }
    }
}
