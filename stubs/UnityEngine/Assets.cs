// Stand-in for Unity 4's content loading: Resources, WWW, AssetBundle and PlayerPrefs, reading plain files; prefabs are text (Prefab).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Prefab
	{
		public static GameObject Parse(string text) { return Build(text, false)[0]; }
		public static GameObject Spawn(string text)
		{
			List<GameObject> roots = Build(text, true);
			foreach (GameObject go in roots) Player.Awaken(go);
			return roots[0];
		}

		static List<GameObject> Build(string text, bool inScene)
		{
			var roots = new List<GameObject>();
			var byPath = new Dictionary<string, GameObject>();
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] parts = line.Split('|').Select(p => p.Trim()).ToArray();
				string path = parts[0];
				int slash = path.LastIndexOf('/');
				GameObject go = new GameObject(path.Substring(slash + 1), inScene);
				if (slash >= 0) go.transform.parent = byPath[path.Substring(0, slash)].transform;
				else roots.Add(go);
				byPath[path] = go;
				go.transform.localPosition = (Vector3)Value(typeof(Vector3), parts.Length > 1 && parts[1].Length > 0 ? parts[1] : "0 0 0");
				for (int i = 2; i < parts.Length; i++)
				{
					string[] head = parts[i].Split(new[] { ':' }, 2);
					string type = head[0].Trim();
					object target = type == "GameObject" ? go : type == "Transform" ? (object)go.transform : go.GetComponent(type) ?? Add(go, type);
					if (head.Length > 1) foreach (string field in head[1].Split(';').Where(f => f.Contains('='))) Set(target, field);
				}
				if (!go.renderer) Add(go, "SpriteRenderer");
			}
			return roots;
		}

		static Component Add(GameObject go, string type)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type) ?? a.GetType("UnityEngine." + type)).FirstOrDefault(x => x != null);
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = go;
			go.components.Add(c);
			return c;
		}

		static void Set(object target, string assignment)
		{
			string[] kv = assignment.Split(new[] { '=' }, 2);
			string name = kv[0].Trim();
			FieldInfo f = target.GetType().GetField(name);
			if (f != null) { f.SetValue(target, Value(f.FieldType, kv[1].Trim())); return; }
			PropertyInfo p = target.GetType().GetProperty(name);
			p.SetValue(target, Value(p.PropertyType, kv[1].Trim()));
		}

		static object Value(Type type, string s)
		{
			if (type == typeof(string)) return s.Replace("\\n", "\n");
			if (type == typeof(Vector3))
			{
				float[] v = s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
			}
			if (type.IsEnum) return Enum.Parse(type, s);
			if (type == typeof(Sprite)) return new Sprite { name = s };
			return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}
	}

	public static class Resources
	{
		static readonly string root = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset) && type.IsInstanceOfType(asset)) return asset;
			string dir = Path.Combine(root, Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (file.EndsWith(".prefab")) asset = Prefab.Parse(File.ReadAllText(file));
			else if (file.EndsWith(".txt")) asset = new TextAsset { text = File.ReadAllText(file) };
			else asset = new Sprite();
			asset.name = Path.GetFileName(path);
			loaded[path] = asset;
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>
		/// Empty body: nothing is unloaded, unlike Unity, which frees assets that are no longer
		/// referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class WWW : IDisposable
	{
		public string text = "";
		public AssetBundle assetBundle;

		public WWW(string url)
		{
			string file = LocalFile(url);
			if (File.Exists(file)) text = File.ReadAllText(file);
		}

		WWW() { }

		/// <summary>
		/// The version is ignored and nothing is cached; the bundle's main asset is a parsed text
		/// prefab.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW();
			string file = LocalFile(url);
			if (File.Exists(file)) www.assetBundle = new AssetBundle { mainAsset = Prefab.Parse(File.ReadAllText(file)) };
			return www;
		}

		static string LocalFile(string url) { return url.StartsWith("file://") ? url.Substring(7) : url.Contains("://") ? "" : url; }

		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		public Object mainAsset;
		/// <summary>
		/// Empty body: nothing is unloaded, unlike Unity.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class PlayerPrefs
	{
		static string path;
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string file
		{
			get { return path; }
			set
			{
				path = value;
				prefs.Clear();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] p = line.Split('\t');
						prefs[p[0]] = p[1] == "i" ? (object)int.Parse(p[2]) : p[2].Replace("\\n", "\n");
					}
			}
		}

		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int i ? i : 0; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void Save()
		{
			if (path == null) return;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i\t" : "s\t") + p.Value.ToString().Replace("\n", "\\n")));
		}
	}
}
