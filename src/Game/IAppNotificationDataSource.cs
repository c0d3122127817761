/*
 * Supplies this app's scheduled local notifications as a list of AppScheduleLocalNotification.
 */
using System.Collections.Generic;

// App Specific Notification DataSource
namespace Belsavel.Game
{
    public interface IAppNotificationDataSource
    {
        List<AppScheduleLocalNotification> GetScheduledNotification();
    }
}
