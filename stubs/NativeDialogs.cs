// Stands in for the NativeDialogs plugin's message box: prints the dialog and answers with its first button.
using System;
using UnityEngine;

public class NativeDialogs
{
	public static readonly NativeDialogs Instance = new NativeDialogs();

	public void ShowMessageBox(string title, string message, string[] buttons, bool cancelable, Action<string> callback)
	{
		Debug.Log("[dialog] " + title + ": " + message + " [" + string.Join(", ", buttons) + "]");
		callback(buttons[0]);
	}
}
