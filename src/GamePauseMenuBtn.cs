/*
 * Handles the pause menu button on pointer up. With no battle running it goes straight to the main
 * menu. A positive GameProgress in the battle's result handler is treated as story mode, which
 * logs an analytics event and leaves. Anything else is a death match, where the button swaps the
 * panels instead of leaving.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GamePauseMenuBtn : MonoBehaviour, IPointerUpHandler, IEventSystemHandler
{
  [SerializeField]
  private GameObject[] _hideElements = new GameObject[0];
  [SerializeField]
  private GameObject[] _showElements = new GameObject[0];

  public void OnPointerUp(PointerEventData eventData)
  {
    if (BattleGenerator.StaticBattleGenerator.CurrentBattleParams == null)
      SceneSwitcher.SwitchScene(Scene.MainMenu);
    else if (BattleGenerator.StaticBattleGenerator.CurrentBattleParams.ResultHandler.GameProgress > 0)
      this.OnUpStoryLogic();
    else
      this.OnUpDeathMatchLogic();
  }

  private void OnUpStoryLogic()
  {
    // Names the battle being played, so progress 4 sends "Menu_Story_5".
    string eventName = "Menu_Story_" + (GameData.GetGameData().CurrentProgress + 1);
    MediatorUnityAnalytics.SendEvent(eventName, AnalyticEventOnBtnUp.dictionryForAnalityc);
    SceneSwitcher.SwitchScene(Scene.MainMenu);
  }

  private void OnUpDeathMatchLogic()
  {
    // Hides are applied before shows, so an object listed in both ends up active.
    foreach (GameObject gameObject in this._hideElements)
      gameObject.SetActive(false);
    foreach (GameObject gameObject in this._showElements)
      gameObject.SetActive(true);
  }
}
