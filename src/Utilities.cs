using System;
using System.Collections.Generic;
using Unity.Notifications.Android;

/// <summary>
/// Local notifications: AddNotification queues one (a later call with the same id replaces it),
/// SendNotification schedules the queue on the phone, CancelNotification cancels a scheduled one.
/// </summary>
public class Utilities
{
	private const string CHANNEL_ID = "default";
	
	private static Dictionary<int, AndroidNotification> queue = new Dictionary<int, AndroidNotification>();
	
	public static void AddNotification(int id, long delay, string title, string text){
		AndroidNotification notification = new AndroidNotification();
		notification.Title = title;
		notification.Text = text;
		notification.FireTime = DateTime.Now.AddSeconds(delay);
		queue[id] = notification;
	}
	
	public static void SendNotification(){
		foreach(KeyValuePair<int, AndroidNotification> pair in queue)
			AndroidNotificationCenter.SendNotificationWithExplicitID(pair.Value, CHANNEL_ID, pair.Key);
		queue.Clear();
	}
	
	public static void CancelNotification(int id){
		AndroidNotificationCenter.CancelScheduledNotification(id);
	}
}
