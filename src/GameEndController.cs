/*
 * Runs the end of a battle and the in-battle pause panel. Start subscribes OnFinish to
 * StaticBattleGenerator.OnFinish. When the battle ends, OnFinish marks the game ended, adds a
 * TimeScaleLimit and schedules Win or Dead one second later. Win and Dead show the result panel,
 * hide scene objects and may offer a lower quality level; Win may also show the rate-app dialog.
 * Once _isGameEnded is set, TogglePause does nothing.
 */
using BattleGenerator;
using DZTimeScale;
using DZ_RPG_Engine;
using System;
using UnityEngine;

public class GameEndController : MonoBehaviour
{
  [SerializeField]
  private Transform _vctrPanelPrefub;
  [SerializeField]
  private Transform _deadPanelPrefub;
  [SerializeField]
  private Transform _pausePanelPrefub;
  private Transform _pausePanel;
  public GameObject RateAppDialogPrefab;
  [SerializeField]
  private GameObject[] _hideOnEnd = new GameObject[0];
  /// <summary>
  /// Never assigned or read in this class.
  /// </summary>
  private HumanCharacter _userChar;
  private bool _isGameEnded;
  private TimeScaleLimit _scaleLimit;
  /// <summary>
  /// Static, so the low-FPS dialog is offered at most once per app session.
  /// </summary>
  private static bool _fpsChecked;

  private void Start()
  {
    StaticBattleGenerator.OnFinish += new Action<BattleGenerator.BattleResult>(this.OnFinish);
  }

  public void TogglePause()
  {
    if (this._isGameEnded)
      return;
    // Unity's == treats a destroyed panel as null, so after a Destroy the next toggle instantiates
    // a fresh panel.
    if ((UnityEngine.Object) this._pausePanel == (UnityEngine.Object) null)
      this._pausePanel = UnityEngine.Object.Instantiate<Transform>(this._pausePanelPrefub, this.transform, false);
    else
      UnityEngine.Object.Destroy((UnityEngine.Object) this._pausePanel.gameObject);
  }

  private void OnFinish(BattleGenerator.BattleResult result)
  {
    this._isGameEnded = true;
    this._scaleLimit = new TimeScaleLimit(0.3f);
    TimeScaleManager.Add(this._scaleLimit);
    // Invoke looks methods up by name, so renaming Win or Dead silently breaks this.
    if (result.IsPlayerAlive)
      this.Invoke("Win", 1f);
    else
      this.Invoke("Dead", 1f);
    // Unsubscribing here means only the first finish of this battle is handled.
    StaticBattleGenerator.OnFinish -= new Action<BattleGenerator.BattleResult>(this.OnFinish);
  }

  private void OnDestroy()
  {
    // Also unsubscribes, so a controller destroyed before the battle ends is not left as a
    // handler.
    TimeScaleManager.Remove(this._scaleLimit);
    StaticBattleGenerator.OnFinish -= new Action<BattleGenerator.BattleResult>(this.OnFinish);
  }

  private void Win()
  {
    UnityEngine.Object.Instantiate<Transform>(this._vctrPanelPrefub, this.transform, false);
    foreach (GameObject gameObject in this._hideOnEnd)
      gameObject.SetActive(false);
    GameEndController.CheckTooHighQuality();
    this.ShowRateAppIfNeeded();
  }

  private void Dead()
  {
    UnityEngine.Object.Instantiate<Transform>(this._deadPanelPrefub, this.transform, false);
    foreach (GameObject gameObject in this._hideOnEnd)
      gameObject.SetActive(false);
    GameEndController.CheckTooHighQuality();
  }

  private static void CheckTooHighQuality()
  {
    // Runs only for command or death matches, above the lowest quality level, when FpsWatcher has
    // data, and when the dialog has not been offered yet.
    if (!(StaticBattleGenerator.LastResult.StartParams is BattleSPCommandMatch) && !(StaticBattleGenerator.LastResult.StartParams is BattleSPDeathMatch) || (QualitySettings.GetQualityLevel() == 0 || !FpsWatcher.Availible || GameEndController._fpsChecked))
      return;
    // Both thresholds must fail. For example, a second-minimum of 15 with an average of 25 does
    // not trigger the dialog.
    if ((double) FpsWatcher.SecondMinFps < 18.0 && (double) FpsWatcher.AverageFps < 22.0)
    {
      GameEndController._fpsChecked = true;
      MessagesManager.ShowDialog(XLocalization.Get("qualityLowerTitle"), XLocalization.Get("qualityLowerText"), XLocalization.Get("confirm"), XLocalization.Get("cancel"), (Action<bool>) (agreed =>
      {
        if (!agreed)
          return;
        QualitySettingsParam.SavedQualitySetting--;
        QualitySettings.SetQualityLevel(QualitySettingsParam.SavedQualitySetting);
      }));
    }
  }

  private void ShowRateAppIfNeeded()
  {
    if (PlayerPrefs.GetInt("AppRated", 0) == 1)
      return;
    // The prompt appears only when progress exactly equals one of two remote values, which default
    // to 14 and 20.
    bool flag = GameData.GetGameData().CurrentProgress == RemoteSettings.GetInt("RateAppBattle1", 14) || GameData.GetGameData().CurrentProgress == RemoteSettings.GetInt("RateAppBattle2", 20);
    if (!flag)
      return;
    UnityEngine.Object.Instantiate<GameObject>(this.RateAppDialogPrefab);
  }
}
