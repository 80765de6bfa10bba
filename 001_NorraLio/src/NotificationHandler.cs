// SKELETON: signatures only; issue 4 writes the behaviour.
using UnityEngine;

public class NotificationHandler : MonoBehaviour
{
	public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }
	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode) { }
}
