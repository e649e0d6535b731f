/// <summary>
/// The states of an ad button; it is in one of them at a time.
/// </summary>
public enum AdButtonState
{
    NoInternet,
    TimerActive,
    AdNotFound,
    FullActive
}
