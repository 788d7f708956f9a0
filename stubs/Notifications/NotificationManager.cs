// Stand-in for the Simple Android Notifications plugin (namespace Assets.SimpleAndroidNotifications): plain, written
// from the game's NotificationGame. Nothing reaches a device: it records the scheduled and the cancelled notifications.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public static class NotificationManager
	{
		public class Scheduled
		{
			public int id;
			public TimeSpan delay;
		}

		// every notification sent, in order; ids of the cancelled ones
		public static readonly List<Scheduled> scheduled = new List<Scheduled>();
		public static readonly List<int> cancelled = new List<int>();
		private static int nextId = 1;

		public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor)
		{
			Scheduled n = new Scheduled { id = nextId++, delay = delay };
			scheduled.Add(n);
			Debug.Log("Notification " + n.id + " in " + delay + ": " + title + " - " + message);
			return n.id;
		}

		public static void Cancel(int id)
		{
			cancelled.Add(id);
		}
	}
}
