using System;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour {
	public int character = 1;
	public string Current_Language;

	public virtual void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public virtual void showTimerCells (GameObject timer, int current, int max, int fromAngle) {
		if (timer == null) return;
		int cellcount = timer.transform.childCount;
		int gone = cellcount;
		if (max > 0) gone = current * cellcount / max;
		if (gone < 0) gone = 0;
		if (gone > cellcount) gone = cellcount;
		for (int i = 0; i < cellcount; i++) {
			Transform cell = timer.transform.GetChild(i);
			if (cell.renderer != null) cell.renderer.enabled = i >= gone;
		}
	}
}
