// Stand-in for Unity: UnityEngine.SceneManagement. A load happens at the end of the frame: the
// scene's objects are destroyed, then sceneLoaded is raised for the host to compose the new scene.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single = 0, Additive = 1 }

public struct Scene
{
    internal Scene(int buildIndex) { this.buildIndex = buildIndex; }

    public int buildIndex { get; }
}

public static class SceneManager
{
    private static Scene _active;

    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

    public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);

    // Scenes are known by build index only, so a name is its index written out.
    public static void LoadScene(string sceneName)
    {
        if (int.TryParse(sceneName, out int index))
            Host.LoadScene(index);
        else
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
    }

    public static Scene GetActiveScene() => _active;
    internal static void Clear() => _active = new Scene(0);

    internal static void Loaded(int index)
    {
        _active = new Scene(index);
        sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
    }
}
