// Stands in for the EasyFont text plugin's EasyFontTextMesh: a text component that prints each text it is given.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	string text = "";

	public string Text
	{
		get { return text; }
		set
		{
			if (text != value) Debug.Log("[text] " + Player.PathOf(gameObject) + ": " + value);
			text = value;
		}
	}
}
