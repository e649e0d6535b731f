/*
 * Switches to the tutorial arena scene when RestartTutorila is called.
 */
using UnityEngine;

public class TutorialRestarter : MonoBehaviour {

    public void RestartTutorila()
    {
        SceneSwitcher.SwitchScene(Scene.TutorialArena);
    }

}
