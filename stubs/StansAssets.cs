// Stand-ins for Stan's Assets device services: the singleton holder, immersive mode (no navigation
// bar here) and local notifications, which are kept as pending and printed.
using System.Collections.Generic;
using UnityEngine;

public static class SA_Singleton<T> where T : new ()
{
	public static readonly T instance = new T ();
}

public class ImmersiveMode
{
	public void EnableImmersiveMode ()
	{
	}
}

public class UM_NotificationController
{
	public readonly List<(string message, int seconds)> pending = new List<(string, int)> ();

	public void CancelAllLocalNotifications ()
	{
		pending.Clear ();
		Debug.Log ("Notifications: all cancelled");
	}

	public void ScheduleLocalNotification (string message, int seconds)
	{
		pending.Add ((message, seconds));
		Debug.Log ("Notification in " + seconds + " s: " + message);
	}
}
