using UnityEngine;
using LocalNotifications;

/// <summary>
/// Schedules a local notification on the device, shown after the given delay even when the game
/// is closed.
/// </summary>
public static class NotificationHandler
{
	/// <summary>
	/// How precisely the device keeps the time: Inexact lets it group the notice with others to
	/// save battery.
	/// </summary>
	public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

	/// <summary>
	/// delay is in seconds from now. A notice with the id of one still pending replaces it. The
	/// colour is passed on as 0xRRGGBB.
	/// </summary>
	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
	{
		int color = bgColor.r * 65536 + bgColor.g * 256 + bgColor.b;
		NotificationService.SetNotification(id, delay * 1000, title, message, sound, vibrate, lights, bigIcon, color, (int)executeMode);
	}
}
