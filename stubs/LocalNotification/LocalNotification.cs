// Stand-in for the device's local notifications plug-in: notifications are scheduled by id in
// memory, where they can be read; nothing is shown on a device.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification {

	public class Notification {
		public int delay;
		public int timeout;
		public string title;
		public string message;
	}

	public static readonly Dictionary<int, Notification> Scheduled = new Dictionary<int, Notification> ();

	/// <summary>Schedules one by id, replacing one of the same id: first after delay seconds, then every timeout seconds.</summary>
	public static void SendRepeatingNotification (int id, int delay, int timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon) {
		Scheduled[id] = new Notification { delay = delay, timeout = timeout, title = title, message = message };
	}

	public static void CancelNotification (int id) {
		Scheduled.Remove (id);
	}
}
