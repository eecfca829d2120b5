using System;

public static class NotificationController
{
    public static void InitialiseNotificationsPlugin()
    {
        throw new NotImplementedException();
    }
}
