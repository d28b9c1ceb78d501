// Stand-in for the phone's local notifications (the Mobile Notifications package,
// Unity.Notifications.Android): keeps the scheduled notifications by id and prints each one
// scheduled or cancelled.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
	public class AndroidNotification
	{
		public string Title;
		public string Text;
		public DateTime FireTime;
	}

	public static class AndroidNotificationCenter
	{
		private static readonly Dictionary<int, AndroidNotification> scheduled = new Dictionary<int, AndroidNotification>();

		public static void SendNotificationWithExplicitID(AndroidNotification notification, string channelId, int id)
		{
			scheduled[id] = notification;
			Console.WriteLine("notification " + id + " at " + notification.FireTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + notification.Title + " - " + notification.Text);
		}

		public static void CancelScheduledNotification(int id)
		{
			if (scheduled.Remove(id))
				Console.WriteLine("notification " + id + " cancelled");
		}
	}
}
