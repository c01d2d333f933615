// Stands in for the Flurry analytics plugin: prints each event.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlurryAnalytics
{
	static readonly FlurryAnalytics instance = new FlurryAnalytics();

	public static FlurryAnalytics Instance() { return instance; }

	public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed = false)
	{
		Debug.Log("[flurry] " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
	}
}
