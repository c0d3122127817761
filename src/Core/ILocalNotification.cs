/*
 * Read-only content of a local notification: message, header, summary text, time remaining, and
 * integer type and category.
 */
using System;

namespace Belsavel.Core
{
    public interface ILocalNotification
    {
        string NotificationMessage { get; }
        int TimeRemaining { get; }
        string Header { get; }
        int Type { get; }
        int Category { get; }
        string SummaryText { get; }
    }
}
