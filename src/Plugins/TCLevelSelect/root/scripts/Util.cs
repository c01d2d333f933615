using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public static class Util {
	public static Texture friendTexture;

	public static List<object> DeserializeScores (string json) {
		List<object> scores = new List<object>();
		using (JsonDocument doc = JsonDocument.Parse(json)) {
			JsonElement data;
			if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("data", out data) && data.ValueKind == JsonValueKind.Array) {
				foreach (JsonElement entry in data.EnumerateArray()) {
					scores.Add(ToObject(entry));
				}
			}
		}
		return scores;
	}

	public static Dictionary<string, string> GetFriend (List<object> list, int i) {
		Dictionary<string, object> entry = list[i] as Dictionary<string, object>;
		Dictionary<string, object> user = null;
		object userobj;
		if (entry != null && entry.TryGetValue("user", out userobj)) user = userobj as Dictionary<string, object>;
		Dictionary<string, string> friend = new Dictionary<string, string>();
		friend["score"] = Field(entry, "score");
		friend["id"] = Field(user, "id");
		friend["first_name"] = Field(user, "first_name");
		return friend;
	}

	public static string GetPictureURL (string id, int w, int h, string type) {
		string url = "/" + id + "/picture?width=" + w + "&height=" + h;
		if (!string.IsNullOrEmpty(type)) url += "&type=" + type;
		return url;
	}

	public static void FriendPictureCallback (FBResult result) {
		if (result.Error == null) friendTexture = result.Texture;
	}

	private static string Field (Dictionary<string, object> dict, string key) {
		object val;
		if (dict == null || !dict.TryGetValue(key, out val) || val == null) return string.Empty;
		return Convert.ToString(val, CultureInfo.InvariantCulture);
	}

	private static object ToObject (JsonElement el) {
		switch (el.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty prop in el.EnumerateObject()) dict[prop.Name] = ToObject(prop.Value);
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in el.EnumerateArray()) list.Add(ToObject(item));
				return list;
			case JsonValueKind.String:
				return el.GetString();
			case JsonValueKind.Number:
				long l;
				if (el.TryGetInt64(out l)) return l;
				return el.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
