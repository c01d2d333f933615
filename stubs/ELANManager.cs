// Stands in for the ELAN local-notifications plugin: keeps the scheduled notifications and prints them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ELANManager
{
	public class Notification
	{
		public int id;
		public string text;
		public DateTime due;
	}

	public static readonly List<Notification> Scheduled = new List<Notification>();
	static int lastId;

	/// <summary>
	/// Only stored and printed here; the plugin schedules a real device notification.
	/// </summary>
	public static int SendNotification(string title, string text, int delaySeconds)
	{
		Notification n = new Notification { id = ++lastId, text = text, due = DateTime.Now.AddSeconds(delaySeconds) };
		Scheduled.Add(n);
		Debug.Log("[notification] #" + n.id + " in " + delaySeconds + " s: " + title + ": " + text);
		return n.id;
	}

	public static void CancelLocalNotification(int id)
	{
		Scheduled.RemoveAll(n => n.id == id);
		Debug.Log("[notification] #" + id + " cancelled");
	}
}
