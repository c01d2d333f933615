/*
 * Keeps the chosen character and language across scene loads, and hides a timer's leading cells in
 * proportion to current over max.
 */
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
		int cellcount = timer.transform.childCount;
		// With 4 cells, current 3 and max 6, gone is 12 / 6 = 2, so cells 0 and 1 are hidden; the
		// result is capped at the cell count.
		int gone = Mathf.Min(current * cellcount / max, cellcount);
		for (int i = 0; i < cellcount; i++) {
			timer.transform.GetChild(i).renderer.enabled = i >= gone;
		}
	}
}
