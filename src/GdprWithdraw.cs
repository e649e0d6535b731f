/*
 * On the settings screen, hides HideIfNotGdpr when the stored state is 1, the value GdprDialog
 * writes for an approved country. Withdraw stores the rejected value and reloads the main menu.
 */
using UnityEngine;

public class GdprWithdraw : MonoBehaviour
{
  public GameObject[] HideIfNotGdpr;

  private void Start()
  {
    if (PlayerPrefs.GetInt("GdprState") != 1)
      return;
    foreach (GameObject gameObject in this.HideIfNotGdpr)
      gameObject.SetActive(false);
  }

  public void Withdraw()
  {
    PlayerPrefs.SetInt("GdprState", 3);
    SceneSwitcher.SwitchScene(Scene.MainMenu);
  }

  public void OpenPrivacyPolicy()
  {
    Application.OpenURL("http://privacy.example/PrivacyPolicy.pdf");
  }
}
