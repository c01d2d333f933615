/*
 * Draws a yellow wire sphere of the set radius around this object's position in the editor.
 */
using System;
using UnityEngine;

[Serializable]
public class goal : MonoBehaviour {
	public float radius = 0.2f;
	public virtual void Start () {
	
	}
	
	public virtual void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, radius);
	}
	
	public virtual void Main () {
	}
}
