/// <summary>
/// Scenes by their build index. MainMenu names the consent scene, which goes on to the menu once
/// consent is stored, so a withdrawn consent is asked again on the way back to the menu.
/// </summary>
public enum Scene
{
    Consent = 0,
    Arena = 1,
    TutorialArena = 2,
    Menu = 3,
    MainMenu = Consent
}
