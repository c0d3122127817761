/*
 * Returns a list of the local notifications that are scheduled.
 */
using System.Collections.Generic;

namespace Belsavel.Core
{
    public interface ILocalNotificationCollector
    {
        List<ILocalNotification> FetchScheduledLocalNotification();
    }
}
