/// <summary>
/// Scenes by their build index.
/// </summary>
public enum Scene
{
    Consent = 0,
    Arena = 1,
    TutorialArena = 2,
    MainMenu = 3
}
