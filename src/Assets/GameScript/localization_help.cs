/*
 * Unity component holding one RU and one EN help string, both empty by default.
 */
using UnityEngine;

[System.Serializable]
public class localization_help : MonoBehaviour {
	public string MAIN_HELPTXT_RU="";
	public string MAIN_HELPTXT_EN="";
}
