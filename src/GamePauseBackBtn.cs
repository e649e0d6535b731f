/*
 * Button handler that toggles the pause panel on the scene's GameEndController.
 */
using UnityEngine;

public class GamePauseBackBtn : MonoBehaviour
{
  public void Back()
  {
    GameEndController objectOfType = Object.FindObjectOfType<GameEndController>();
    objectOfType.TogglePause();
  }
}
