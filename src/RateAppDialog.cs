/*
 * Rating prompt shown after certain story wins. Opening, rating and closing each send an analytics
 * event tagged with the current progress. Rating opens the store page and sets "AppRated", which
 * stops GameEndController from showing the prompt again. Both buttons destroy the parent object,
 * the dialog's root.
 */
using UnityEngine;

public class RateAppDialog : MonoBehaviour
{
  private void Start()
  {
    string eventName = "Rating_Open_Story_" + GameData.GetGameData().CurrentProgress;
    MediatorUnityAnalytics.SendEvent(eventName, AnalyticEventOnBtnUp.dictionryForAnalityc);
  }

  public void Rate(int rating)
  {
    string eventName = "Rating_Story_" + GameData.GetGameData().CurrentProgress + "_Mark_" + (object) rating;
    MediatorUnityAnalytics.SendEvent(eventName, AnalyticEventOnBtnUp.dictionryForAnalityc);
    Application.OpenURL("market://details?id=com.example.game");
    PlayerPrefs.SetInt("AppRated", 1);
    Object.Destroy((Object) this.transform.parent.gameObject);
  }

  public void Close()
  {
    string eventName = "Rating_Close_Story_" + GameData.GetGameData().CurrentProgress;
    MediatorUnityAnalytics.SendEvent(eventName, AnalyticEventOnBtnUp.dictionryForAnalityc);
    Object.Destroy((Object) this.transform.parent.gameObject);
  }
}
