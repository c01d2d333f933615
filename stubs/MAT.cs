// Stands in for the MobileAppTracking (MAT) ad-tracking plugin: prints each tracked install and action.
using UnityEngine;

public static class MAT
{
	public static void trackInstall()
	{
		Debug.Log("[mat] install");
	}

	public static void trackAction(string eventName, bool isIAP, double revenue, string currency)
	{
		Debug.Log("[mat] action " + eventName);
	}
}
