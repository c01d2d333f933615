/*
 * Destroys the GameObject it is attached to deadTime seconds after the component wakes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DeadTime : MonoBehaviour
{
	public float deadTime;
	
    public virtual void Awake()
    {
        GameObject.Destroy(gameObject,deadTime);
    }
    
    public virtual void Main()
    {
    }
}
