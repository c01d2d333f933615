/*
 * Reads a score list from JSON into nested dictionaries, pulls one friend's score, id and first
 * name out of it, builds a picture request path and keeps the texture that a picture callback
 * brings. GetFriend casts the dictionaries that DeserializeScores builds through ToObject, so it
 * relies on that shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class Util
{
    public static Texture friendTexture;

    public static List<object> DeserializeScores(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            // ToList runs inside the using block, so every JsonElement becomes plain values before
            // the document is disposed.
            return doc.RootElement.GetProperty("data").EnumerateArray().Select(entry => ToObject(entry)).ToList();
        }
    }

    public static Dictionary<string, string> GetFriend(List<object> list, int i)
    {
        Dictionary<string, object> entry = (Dictionary<string, object>)list[i];
        Dictionary<string, object> user = (Dictionary<string, object>)entry["user"];
        Dictionary<string, string> friend = new Dictionary<string, string>();
        friend["score"] = entry["score"].ToString();
        friend["id"] = user["id"].ToString();
        friend["first_name"] = user["first_name"].ToString();
        return friend;
    }

    public static string GetPictureURL(string id, int w, int h, string type)
    {
        // For id "42", 50 and 50 this gives "/42/picture?width=50&height=50".
        return "/" + id + "/picture?width=" + w + "&height=" + h;
    }

    public static void FriendPictureCallback(FBResult result)
    {
        if (result.Error == null)
        {
            friendTexture = result.Texture;
        }
    }

    private static object ToObject(JsonElement el)
    {
        if (el.ValueKind == JsonValueKind.Object)
        {
            return el.EnumerateObject().ToDictionary(prop => prop.Name, prop => ToObject(prop.Value));
        }
        if (el.ValueKind == JsonValueKind.Number)
        {
            return el.GetInt64();
        }
        return el.ToString();
    }
}
