using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by build index. In the consent scene it waits for GdprReady and then opens the
/// main menu.
/// </summary>
public class SceneSwitcher : MonoBehaviour
{
    public bool GdprReady;

    private bool _switched;

    private void Update()
    {
        if (GdprReady && !_switched)
        {
            _switched = true;
            SwitchScene(Scene.Menu);
        }
    }

    public static void SwitchScene(Scene scene)
    {
        SceneManager.LoadScene((int)scene);
    }
}
