/// <summary>
/// The local-notification plug-in has nothing to schedule here, so initialising it only takes the
/// call.
/// </summary>
public static class NotificationController
{
    public static void InitialiseNotificationsPlugin()
    {
    }
}
