/// <summary>
/// Consent state kept in PlayerPrefs under "GdprState".
/// </summary>
public enum GdprState
{
    NotChecked = 0,
    NotEuCountry = 1,
    Accepted = 2,
    Rejected = 3
}
