// Stand-in for the device's local notification plugin: the kinds of notification the game schedules.
public enum NotificationType
{
    adsInApp
}
