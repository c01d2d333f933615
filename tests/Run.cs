/*
 * Drives the game for the tests: Start points PlayerPrefs at a prefs file, captures console output
 * for Printed and starts the host, and Play feeds the host script lines such as tap, wait, drag
 * and key. ToMap, OnMap and Level chain those lines so that a test can begin on the map or inside
 * a level.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Run
{
	public static StringWriter output;
	public static string prefs;

	public static void Start(string culture = "en-US", bool fresh = true)
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		// With fresh set to false the previous file is kept, so a second Start reads what the
		// first one saved.
		if (fresh) prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		output = new StringWriter();
		Console.SetOut(output);
		ELANManager.Scheduled.Clear();
		Host.Start(prefs);
		Host.Wait(0.1f);
	}

	public static void Play(params string[] lines) { foreach (string line in lines) Host.Play(line); }

	public static void ToMap(string character = "male_select") { Play("wait 1", "tap " + character, "wait 1", "tap play_big", "wait 2"); }

	public static void OnMap()
	{
		ToMap();
		Play("tap 512 384", "wait 1");
	}

	public static void Level(int level, int lives = 35)
	{
		Start();
		Loader.currpoint = level;
		PlayerPrefs.SetInt("lives", lives);
		OnMap();
		Play("tap " + level, "wait 4", "tap 512 384", "wait 1.5");
	}

	public static loader Loader { get { return GameObject.Find("loader").GetComponent<loader>(); } }
	public static GameManager Manager { get { return GameObject.Find("AllControllers").GetComponent<GameManager>(); } }
	public static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }
	public static string Printed { get { return output.ToString(); } }
}
