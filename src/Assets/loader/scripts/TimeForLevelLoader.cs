using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TimeForLevelLoader : MonoBehaviour {
	public virtual int loadTimeForLevel (int level) {
		TextAsset timeforlevel = Resources.Load("timeforlevel") as TextAsset;
		List<int> times = new List<int>();
		foreach (string line in timeforlevel.text.Split("\n"[0])) {
			if (line.Trim() != string.Empty) times.Add(int.Parse(line.Trim()));
		}
		int index = level - 1;
		if (index < 0) index = 0;
		if (index > times.Count - 1) index = times.Count - 1;
		return times[index];
	}
}
