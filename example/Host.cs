using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host
{
	public const float frame = 1f / 30;

	public static void Start(string prefs)
	{
		Player.Reset();
		FB.Reset();
		Screen.width = 1024;
		Screen.height = 768;
		Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets");
		PlayerPrefs.file = prefs;
		string scenes = Path.Combine(AppContext.BaseDirectory, "scenes");
		foreach (string file in Directory.GetFiles(scenes, "*.txt"))
		{
			string text = File.ReadAllText(file);
			string name = Path.GetFileNameWithoutExtension(file);
			// The lambda captures this iteration's name and text, so each scene is built from its
			// own file, and only when that scene is loaded.
			Player.scenes[name] = () => Build(name, text);
		}
		Player.LoadScene("first");
		// Scene "first" must contain an active object named loader that has a loader component, or
		// this line throws.
		loader GlobalObject = GameObject.Find("loader").GetComponent<loader>();
		GlobalObject.server = Path.Combine(AppContext.BaseDirectory, "server");
		GlobalObject.probe = "file://" + GlobalObject.server + "/levels/config.txt";
	}

	static void Build(string name, string text)
	{
		GameObject root = Prefab.Spawn(text);
		if (name == "Map")
		{
			GameObject maproot = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("maproot"));
			maproot.name = "maproot";
			maproot.transform.parent = GameObject.Find("Map").transform;
		}
	}

	public static void Run(TextReader input)
	{
		string line;
		while (!Player.quit && (line = input.ReadLine()) != null) Play(line);
		Console.WriteLine("[host] exceptions: " + Player.exceptions);
	}

	public static void Play(string line)
	{
		Console.WriteLine("> " + line);
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		if (w[0] == "wait") Wait(F(w[1]));
		else if (w[0] == "key") { Input.keyDown = KeyCode.Escape; Frame(); }
		else if (w[0] == "drag") Drag(new Vector3(F(w[1]), F(w[2]), 0), new Vector3(F(w[3]), F(w[4]), 0));
		else if (w.Length == 3) Drag(new Vector3(F(w[1]), F(w[2]), 0), new Vector3(F(w[1]), F(w[2]), 0));
		else
		{
			GameObject go = GameObject.Find(w[1]);
			// A missing object gets (-1, -1), so it is reported as off screen instead of being
			// tapped.
			Vector3 p = go == null ? new Vector3(-1, -1, 0) : CameraOf(go).WorldToScreenPoint(go.transform.position);
			if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) Console.WriteLine("[host] " + w[1] + " is not on screen");
			else Drag(p, p);
		}
	}

	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds && !Player.quit; t += frame) Frame();
	}

	static void Drag(Vector3 from, Vector3 to)
	{
		Input.mousePosition = from;
		Input.mouseDown = Input.mouseHeld = true;
		Frame();
		// Equal points make a tap, with one press frame and one release frame. Otherwise ten moves
		// follow; for example, (0,0) to (100,0) visits x = 10, 20 and so on up to 100.
		for (int i = 1; i <= 10 && !from.Equals(to); i++)
		{
			Input.mousePosition = Vector3.Lerp(from, to, i / 10f);
			Frame();
		}
		Input.mouseHeld = false;
		Input.mouseUp = true;
		Frame();
	}

	static void Frame() { Player.Frame(frame); }

	static Camera CameraOf(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.gameObject.tag == "UI" || t.gameObject.name == "CameraUI") return GameObject.Find("CameraUI").camera;
		return Camera.main;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
