// Stand-in for the device's local-notification service (on Android, the alarm-driven
// notification manager that shows a notice at a later time). It keeps what is scheduled;
// nothing is shown on this machine.
using System;
using System.Collections.Generic;

namespace LocalNotifications
{
    public static class NotificationService
    {
        static readonly Dictionary<int, (DateTime at, string title, string message)> sScheduled = new Dictionary<int, (DateTime, string, string)>();

        /// <summary>The notices scheduled, by id; a notice with an id already in use replaces the old one.</summary>
        internal static IDictionary<int, (DateTime at, string title, string message)> Scheduled { get { return sScheduled; } }

        public static void SetNotification(int id, long delayMs, string title, string message, bool sound, bool vibrate, bool lights, string bigIcon, int bgColor, int executeMode)
        {
            sScheduled[id] = (DateTime.Now.AddMilliseconds(delayMs), title, message);
        }
    }
}
