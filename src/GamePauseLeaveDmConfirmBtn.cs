/*
 * Leaving a death match from pause forfeits the current bet and returns to the main menu. Gold is
 * clamped at zero: 30 gold with a bet of 50 ends at 0. The result is saved before the analytics
 * event is sent.
 */
using BattleGenerator;
using UnityEngine;
using UnityEngine.EventSystems;

public class GamePauseLeaveDmConfirmBtn : 
  MonoBehaviour,
  IPointerClickHandler,
  IEventSystemHandler
{
  public void OnPointerClick(PointerEventData eventData)
  {
    GameData.GetGameData().CurrentGold -= DeathMatchSettings.CurrentBet;
    if (GameData.GetGameData().CurrentGold < 0)
      GameData.GetGameData().CurrentGold = 0;
    GameData.GetGameData().Save();
    string str = "Menu_DM_low";
    // Difficulties 1 to 3 pick the event name, and any other value keeps the low name.
    switch (StaticBattleGenerator.CurrentBattleParams.ResultHandler.Difficulty)
    {
      case 1:
        str = "Menu_DM_low";
        break;
      case 2:
        str = "Menu_DM_medium";
        break;
      case 3:
        str = "Menu_DM_high";
        break;
    }
    MediatorUnityAnalytics.SendEvent(str, AnalyticEventOnBtnUp.dictionryForAnalityc);
    SceneSwitcher.SwitchScene(Scene.MainMenu);
  }
}
