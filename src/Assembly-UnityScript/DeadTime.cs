using System;
using UnityEngine;
using Boo.Lang.Runtime;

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
