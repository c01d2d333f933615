// Stands in for Unity's BlurEffect image effect (Pro standard assets) on the main camera.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
	public float blurSpread;
}
