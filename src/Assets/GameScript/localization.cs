/*
 * Unity component storing paired RU and EN strings, empty until set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class localization : MonoBehaviour {
	public string GAME_FIND_LEVEL_RU="";
	public string GAME_FIND_LEVEL_EN="";
	public string MAIN_COLLECTION_RU="";
	public string MAIN_COLLECTION_EN="";
}
