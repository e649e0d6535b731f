/*
 * Death dialog that offers a revive for a rewarded ad or for gold, or ends the battle. The static
 * GoldCost, ShowedCount and AdAvailible values are shared by every instance and carry over between
 * deaths. Reviving restores the player's stats, and Update then waits until a ragdoll-to-stand
 * action exists. When it does, Update starts it, raises OnRevived and removes the dialog.
 * Rejecting the dialog reports the battle as finished instead. While the dialog is open, any
 * TutorialInitializer is hidden, and OnDestroy shows it again.
 */
using System;
using AdapterRPGtoTPC;
using BattleGenerator;
using DZ_RPG_Engine;
using PrilaVo.AdvertisingManager;
using TPC_Controller;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;
using UnityEngine.UI;

public class ReviveCharacterDialog : MonoBehaviour
{
  public Action OnRevived;
  public static int GoldCost;
  public static int ShowedCount;
  public static bool AdAvailible;
  public GameObject InAppManagerPrefab;
  public Button ForAdsButton;
  public Text GoldCostText;
  private TutorialInitializer _tutInit;
  private bool _tryStanding;

  private void Start()
  {
    // Refreshes the price display when the in-app manager ends, since the player may have bought
    // gold. OnDestroy removes this handler.
    InAppsManager.OnEndManager += new System.Action(this.OnEndInappManager);
    ++ReviveCharacterDialog.ShowedCount;
    string eventName = "Death_Window_Open_" + (GameData.GetGameData().CurrentProgress + 1);
    MediatorUnityAnalytics.SendEvent(eventName, AnalyticEventOnBtnUp.dictionryForAnalityc);
    this.OnEndInappManager();
    // The ad button appears only if ads are still allowed, the device is online and a rewarded
    // video is ready.
    bool flag = ReviveCharacterDialog.AdAvailible && AdsManager.IsInternetConection() && AdsManager.Instance.IsReadyRewardedVideo(UnityPlacementIDs.rewardedVideo);
    this.ForAdsButton.gameObject.SetActive(flag);
    this._tutInit = UnityEngine.Object.FindObjectOfType<TutorialInitializer>();
    if (!((UnityEngine.Object) this._tutInit != (UnityEngine.Object) null))
      return;
    this._tutInit.gameObject.SetActive(false);
  }

  private void OnEndInappManager()
  {
    this.GoldCostText.text = ReviveCharacterDialog.GoldCost.ToString();
    bool flag = GameData.GetGameData().CurrentGold >= ReviveCharacterDialog.GoldCost;
    // Dims the price to half opacity when the player cannot afford it.
    this.GoldCostText.GetComponentInParent<Image>().color = new Color(1f, 1f, 1f, flag ? 1f : 0.5f);
  }

  private void Update()
  {
    // Stays idle until DoRevive sets _tryStanding and the player's ragdoll-to-stand action is
    // available. It then acts once and destroys the dialog.
    if (!this._tryStanding || (object) TPCStaticActionListner.TPCHuman.Actions.Moving.RagdollToStand == null)
      return;
    ((TPCAbstractAction) TPCStaticActionListner.TPCHuman.Actions.Moving.RagdollToStand).StartAction((object) null);
    if (this.OnRevived != null)
      this.OnRevived();
    UnityEngine.Object.Destroy((UnityEngine.Object) this.transform.parent.gameObject);
  }

  public void ForAd()
  {
    string eventName = "Death_Window_Ads_" + (object) (GameData.GetGameData().CurrentProgress + 1) + "_" + (object) ReviveCharacterDialog.ShowedCount;
    MediatorUnityAnalytics.SendEvent(eventName, AnalyticEventOnBtnUp.dictionryForAnalityc);
    // DoRevive is passed as the reward callback, so the revive happens only when the ad service
    // calls it.
    AdsManager.Instance.ShowRewardedVideo(new AdsManager.RewardedVideoDelegate(this.DoRevive), UnityPlacementIDs.recoveryAfterDeath);
    // Clearing this shared flag hides the ad option in later dialogs until other code sets it
    // again.
    ReviveCharacterDialog.AdAvailible = false;
    this.StopAllCoroutines();
  }

  public void ForGold()
  {
    if (GameData.GetGameData().CurrentGold < ReviveCharacterDialog.GoldCost)
    {
      // Gold shortfall for the shop, for example a cost of 100 with 30 gold gives 70.
      InAppsManager.difficitGold = ReviveCharacterDialog.GoldCost - GameData.GetGameData().CurrentGold;
      InAppsManager.showDificitGoldMessage = true;
      UnityEngine.Object.Instantiate<GameObject>(this.InAppManagerPrefab);
    }
    else
    {
      // Integer percentage of a win's gold reward. A cost of 100 against a reward of 400 logs 25.
      int num1 = 100 * ReviveCharacterDialog.GoldCost / StaticBattleGenerator.CurrentBattleParams.ResultHandler.GoldForWin;
      string eventName = "Death_Window_" + (object) (GameData.GetGameData().CurrentProgress + 1) + "_Gold_" + (object) num1;
      MediatorUnityAnalytics.SendEvent(eventName, AnalyticEventOnBtnUp.dictionryForAnalityc);
      GameData.GetGameData().CurrentGold -= ReviveCharacterDialog.GoldCost;
      GameData.GetGameData().Save();
      // Each paid revive doubles the next price, so 100 becomes 200 and then 400.
      ReviveCharacterDialog.GoldCost *= 2;
      this.DoRevive();
      this.StopAllCoroutines();
    }
  }

  public void OnRejected()
  {
    string eventName = "Death_Window_Close_" + (GameData.GetGameData().CurrentProgress + 1);
    MediatorUnityAnalytics.SendEvent(eventName, AnalyticEventOnBtnUp.dictionryForAnalityc);
    this.Close();
  }

  private void Close()
  {
    // The false passed alongside the battle params and frag count ends the battle without a
    // revive.
    StaticBattleGenerator.Finish(new BattleGenerator.BattleResult(StaticBattleGenerator.CurrentBattleParams, false, StaticBattleGenerator.CurrentFragsCount));
    UnityEngine.Object.Destroy((UnityEngine.Object) this.transform.parent.gameObject);
  }

  private void DoRevive()
  {
    // Finds the player's RPG data through the player's transform and refills health and endurance
    // before the stand-up in Update.
    HumanCharacter rpggo = RPGGOTransformsManager.GetRPGGO(((InteractiveObject) TPCStaticActionListner.TPCHuman).ObjTransform) as HumanCharacter;
    rpggo.CurrentHealth = rpggo.MaxHealth;
    rpggo.CurrentEndurence = rpggo.MaxEndurence;
    this._tryStanding = true;
    ((InteractiveObject) TPCStaticActionListner.TPCHuman).ObjTransform.GetComponent<HumanAdapter>().UndeadDelay = 5f;
  }

  private void OnDestroy()
  {
    if ((UnityEngine.Object) this._tutInit != (UnityEngine.Object) null)
      this._tutInit.gameObject.SetActive(true);
    InAppsManager.OnEndManager -= new System.Action(this.OnEndInappManager);
  }
}
