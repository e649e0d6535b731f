// Stand-in for the device's local notifications: keeps each scheduled notification and its delay in
// seconds (a new one of a kind replaces the last).
using System.Collections.Generic;

public static class NotifyController
{
    public static readonly Dictionary<NotificationType, int> Scheduled = new Dictionary<NotificationType, int>();

    public static void SetNotificationStatic(NotificationType type, int seconds)
    {
        Scheduled[type] = seconds;
    }
}
