// Stands in for the Facebook Unity SDK: a local sign-in, the player's score and a few friends' scores from friends.txt.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);

public class FBResult
{
	public string Text { get; set; }
	public string Error { get; set; }
	public Texture Texture { get; set; }
}

public static class FB
{
	const string PlayerId = "100";
	const string Success = "{\"success\":true}";
	static string score;
	static readonly Queue<Action> answers = new Queue<Action>();
	static bool answering;

	public static bool IsLoggedIn { get; private set; }

	public static void Reset()
	{
		IsLoggedIn = false;
		score = null;
		answers.Clear();
		answering = false;
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		onInitComplete();
	}

	/// <summary>
	/// Logs in at once, with no dialog, and answers with a fixed user id, unlike the real SDK,
	/// which asks the user.
	/// </summary>
	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		Debug.Log("[facebook] login" + (scope == "" ? "" : " " + scope));
		Answer(callback, new FBResult { Text = "{\"id\":\"" + PlayerId + "\",\"first_name\":\"Player\"}" });
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		Debug.Log("[facebook] logout");
	}

	/// <summary>
	/// Answers from local state instead of the Graph API: a picture query returns an empty texture,
	/// a POST stores the score, and other queries return that score plus the friends.txt entries.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
	{
		FBResult result = new FBResult();
		if (!IsLoggedIn) result.Error = "not logged in";
		else if (query.Split('?')[0].Contains("/picture")) result.Texture = new Texture2D();
		else if (method == Facebook.HttpMethod.POST)
		{
			score = formData["score"];
			Debug.Log("[facebook] POST " + query + " score=" + score);
			result.Text = Success;
		}
		else result.Text = Scores();
		Answer(callback, result);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		Debug.Log("[facebook] feed: " + linkDescription);
		Answer(callback, new FBResult { Text = Success });
	}

	public static void PublishInstall(FacebookDelegate callback)
	{
		Answer(callback, new FBResult { Text = Success });
	}

	/// <summary>
	/// Callbacks run before the calling method returns, whereas the real SDK calls back after a
	/// network reply.
	/// </summary>
	static void Answer(FacebookDelegate callback, FBResult result)
	{
		answers.Enqueue(() => callback(result));
		if (answering) return;
		answering = true;
		try { while (answers.Count > 0) answers.Dequeue()(); }
		finally { answering = false; }
	}

	static string Scores()
	{
		List<string> entries = new List<string>();
		if (score != null) entries.Add(Entry(score, "Player", PlayerId));
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "friends.txt")))
		{
			if (line.StartsWith("#")) continue;
			string[] f = line.Split(' ');
			entries.Add(Entry(f[2], f[1], f[0]));
		}
		return "{\"data\":[" + string.Join(",", entries) + "]}";
	}

	static string Entry(string score, string firstName, string id)
	{
		return "{\"score\":" + score + ",\"user\":{\"first_name\":\"" + firstName + "\",\"id\":\"" + id + "\"}}";
	}
}
