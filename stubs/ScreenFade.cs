// Stands in for the ScreenFade full-screen fade plugin.
using UnityEngine;

public static class ScreenFade
{
	public static void Fade(Color color, float from, float to, float time, float delay, bool b)
	{
		Debug.Log("[fade] " + from + " -> " + to);
	}
}
