/*
 * Decides at startup whether the consent dialog must appear, using the stored state and the
 * GeoCountry component's country detection. The stored value is read as 0 when it has never been
 * written. For states with no acceptance on record, a GDPR country or a failed detection stores
 * the rejected value and shows Dialog. For the other two states, the same events accept straight
 * away. An approved country stores 1, and both Accept and approval set Switcher.GdprReady.
 */
using System;
using UnityEngine;

public class GdprDialog : MonoBehaviour
{
  public SceneSwitcher Switcher;
  public GameObject Dialog;

  public void Start()
  {
    GdprState gdprState = (GdprState) PlayerPrefs.GetInt("GdprState");
    GeoCountry component = this.GetComponent<GeoCountry>();
    switch (gdprState)
    {
      case GdprState.NotChecked:
      case GdprState.Rejected:
        component.OnCountryApproved += new Action(this.CountryApproved);
        component.OnGDPRCountryDetected += new Action(this.CountryRejected);
        component.OnFailedDetectCountry += new Action(this.CountryRejected);
        break;
      case GdprState.NotEuCountry:
      case GdprState.Accepted:
        component.OnCountryApproved += new Action(this.CountryApproved);
        component.OnGDPRCountryDetected += new Action(this.Accept);
        component.OnFailedDetectCountry += new Action(this.Accept);
        break;
    }
    // GeoCountry is enabled only after its handlers are attached.
    component.enabled = true;
  }

  private void CountryRejected()
  {
    // The same value GdprWithdraw writes on withdrawal.
    PlayerPrefs.SetInt("GdprState", 3);
    this.Dialog.SetActive(true);
  }

  private void CountryApproved()
  {
    PlayerPrefs.SetInt("GdprState", 1);
    this.Switcher.GdprReady = true;
  }

  public void Accept()
  {
    PlayerPrefs.SetInt("GdprState", 2);
    this.Switcher.GdprReady = true;
  }

  public void OpenPrivacyPolicy()
  {
    Application.OpenURL("http://privacy.example/PrivacyPolicy.pdf");
  }
}
