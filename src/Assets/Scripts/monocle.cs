/*
 * Draws a green wire sphere of radius 3.7 around the object's position as an editor gizmo.
 */
using UnityEngine;

[System.Serializable]
public class monocle : MonoBehaviour {
	private float radius;

	public monocle() {
		radius = 3.7f;
	}

	public virtual void Start () {
	}

	public virtual void OnDrawGizmos () {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(this.transform.position, radius);
	}

	public virtual void Main() {
	}
}
