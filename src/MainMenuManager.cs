/*
 * Switches the main menu between four screens, keeping exactly one of the main menu, fight pit,
 * armory and preferences objects active. On Awake it registers itself as the static instance,
 * saves GameData and places the character at the spawn point. CharacterUpdate can be called again
 * to reload the character there.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
    [SerializeField]
    private Transform _playerSpawnPoint;

    [SerializeField]
    private GameObject _mainMenu, _fightPit, _armory, _preferences;

    public enum MainMenuState { inMainMenu, toFightPit, toArmory, toPreferences }

    public static MainMenuManager Instance;

    private void Awake()
    {
        Instance = this;
        GameData.GetGameData().Save();
        CharacterUpdate();
    }

    public void CharacterUpdate()
    {
        // Uses both the position and the rotation of the spawn point.
        StaticCharacterCustomizator.LoadCharOnScene(_playerSpawnPoint.position, _playerSpawnPoint.rotation);
    }

    private void Start()
    {
    }

    public void OnMainMenu()
    {
        ChangeMainMenuState(MainMenuState.inMainMenu);
    }

    public void OnFightPit()
    {
        ChangeMainMenuState(MainMenuState.toFightPit);
    }

    public void OnArmory()
    {
        ChangeMainMenuState(MainMenuState.toArmory);
    }

    public void OnPreferences()
    {
        ChangeMainMenuState(MainMenuState.toPreferences);
    }

    /// <summary>
    /// Each state sets all four objects, so the result does not depend on which screen was shown
    /// before.
    /// </summary>
    private void ChangeMainMenuState(MainMenuState state)
    {
        switch (state)
        {
            case MainMenuState.inMainMenu:
                _mainMenu.SetActive(true);
                _fightPit.SetActive(false);
                _armory.SetActive(false);
                _preferences.SetActive(false);
                break;
            case MainMenuState.toFightPit:
                _mainMenu.SetActive(false);
                _fightPit.SetActive(true);
                _armory.SetActive(false);
                _preferences.SetActive(false);
                break;
            case MainMenuState.toArmory:
                _mainMenu.SetActive(false);
                _fightPit.SetActive(false);
                _armory.SetActive(true);
                _preferences.SetActive(false);
                break;
            case MainMenuState.toPreferences:
                _mainMenu.SetActive(false);
                _fightPit.SetActive(false);
                _armory.SetActive(false);
                _preferences.SetActive(true);
                break;
        }
    }
}
