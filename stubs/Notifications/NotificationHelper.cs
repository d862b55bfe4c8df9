// Stands in for Assets.SimpleAndroidNotifications: records the notifications it is asked to schedule and prints them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Star }

	public static class NotificationHelper
	{
		public static readonly List<(TimeSpan Delay, string Title, string Message)> Scheduled = new List<(TimeSpan, string, string)>();

		public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
		{
			// The colour and icon arguments go unused here; the plugin styles the small icon with
			// them.
			Scheduled.Add((delay, title, message));
			Console.WriteLine("notification in " + delay + ": " + title + " - " + message);
			return Scheduled.Count;
		}

		public static void CancelAll()
		{
			Scheduled.Clear();
			Console.WriteLine("notifications cancelled");
		}
	}
}
