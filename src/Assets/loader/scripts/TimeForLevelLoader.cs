/*
 * Reads a level's time from the timeforlevel text resource, one integer per line; level 1 reads
 * the first line, and levels past the end reuse the last line.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeForLevelLoader : MonoBehaviour
{
	public virtual int loadTimeForLevel(int level)
	{
		TextAsset timeforlevel = (TextAsset)Resources.Load("timeforlevel", typeof(TextAsset));
		string[] times = timeforlevel.text.Trim().Split("\n"[0]);
		return int.Parse(times[Mathf.Min(level, times.Length) - 1]);
	}
}
