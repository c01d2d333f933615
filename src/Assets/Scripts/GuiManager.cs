/*
 * On each left-button release, picks the male or female figure if the tap lies within one world
 * unit of it, comparing x and y only. The choice is stored in the GameManager on the same object,
 * only the chosen figure's renderer is shown, and play_big is scaled up with an iTween animation.
 * Taps are ignored when no male_select object is active or while the main camera's BlurEffect is
 * enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class GuiManager : MonoBehaviour {
	private GameManager gm;

	public virtual void Start () {
		gm = (GameManager)GetComponent("GameManager");
	}

	public virtual string getStateJS () {
		return "Normal";
	}

	public virtual void Update () {
		if (!Input.GetMouseButtonUp(0)) return;
		GameObject male = GameObject.Find("male_select");
		if (male == null || ((BlurEffect)Camera.main.GetComponent(typeof(BlurEffect))).enabled) return;
		GameObject female = GameObject.Find("female_select");
		Vector3 tappos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (GetDistance(male.transform.position, tappos) < 1) {
			SelectCharacter(1, male, female);
		} else if (GetDistance(female.transform.position, tappos) < 1) {
			SelectCharacter(2, female, male);
		}
	}

	private void SelectCharacter (int character, GameObject selected, GameObject other) {
		gm.character = character;
		selected.renderer.enabled = true;
		other.renderer.enabled = false;
		iTween.ScaleTo(GameObject.Find("play_big"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "islocal", true, "easetype", "easeOutBack"));
	}

	private float GetDistance (Vector3 vec1, Vector3 vec2) {
		vec1.z = 0;
		vec2.z = 0;
		return Vector3.Distance(vec1, vec2);
	}
}
