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
			if (text != value)
			{
				string path = gameObject.name;
				for (Transform t = transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
				Debug.Log("[text] " + path + ": " + value);
			}
			text = value;
		}
	}
}
