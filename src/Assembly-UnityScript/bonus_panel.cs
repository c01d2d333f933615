/*
 * Slides the rating/bonus panel in under the UI camera and shows its close button once the panel
 * arrives. Start finds the scene objects by name and fills their localized text through the loader
 * component. It then places the panel off to the right and starts an iTween slide back to x 0.
 * Update watches that x, hiding the close button while the panel is elsewhere and popping it in
 * when the panel sits at 0.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class bonus_panel : MonoBehaviour
{
	private Camera CameraUI;
	
	private loader GlobalObject;
	
	private bool loaded = false;
	
	private Vector3 savepos;
	
	private float panpos;
	
	private int state = 0;
	
	private Transform panelpos;
	
	private Transform pan_left;
	
	private Transform pan_right;
	
	private GameObject bnsparent;
	
	private GameObject closebut;
	
	public virtual void Start()
	{
		Debug.Log("help...................................");
		CameraUI = GameObject.Find("CameraUI").camera;
		GlobalObject = (loader)GameObject.Find("loader").GetComponent(typeof(loader)); //loader is name of the global script - dont remane
		closebut = GameObject.Find(gameObject.name + "/but_close");
		bnsparent = GameObject.Find("bnsparent");
		// Parenting to the UI camera makes the local position camera-relative, and z 1 keeps the
		// panel in front of it.
		gameObject.transform.parent = CameraUI.transform;
		Vector3 localPos = gameObject.transform.localPosition;
		localPos.z = 1;
		gameObject.transform.localPosition = localPos;
		pan_left = GameObject.Find(gameObject.name + "/panel_left").transform;
		pan_right = GameObject.Find(gameObject.name + "/panel_right").transform;
		EasyFontTextMesh efont = (EasyFontTextMesh)GameObject.Find("rate_txt").GetComponent(typeof(EasyFontTextMesh));
		efont.Text = GlobalObject.Localization("MAIN_RATE");
		TextMesh panletext = (TextMesh)GameObject.Find("panel_bonus/bonus_info").GetComponent(typeof(TextMesh));
		panletext.text = GlobalObject.Localization("MAIN_RATEDESC");
		panelpos = gameObject.transform;
		// Starting at x 14 and tweening to local x 0 after a 0.5 s delay gives an easeOutBack
		// slide in from the right.
		Vector3 startPos = gameObject.transform.position;
		startPos.x = 14;
		gameObject.transform.position = startPos;
		Hash moveArgs = new Hash();
		moveArgs.Add("x", 0);
		moveArgs.Add("time", 0.5f);
		moveArgs.Add("delay", 0.5f);
		moveArgs.Add("islocal", true);
		moveArgs.Add("easetype", "easeOutBack");
		iTween.MoveTo(gameObject, moveArgs);
	}
	
	public virtual void Update()
	{
		if (panelpos.position.x == 0)
		{
			if (Input.GetMouseButtonDown(0))
			{
				savepos = Input.mousePosition;
			}
			// The activeSelf check makes the scale pop play only on the frame the button is first
			// shown.
			if (!closebut.activeSelf)
			{
				closebut.SetActive(true);
				Hash scaleArgs = new Hash();
				scaleArgs.Add("x", 0.1f);
				scaleArgs.Add("y", 0.1f);
				scaleArgs.Add("time", 0.5f);
				scaleArgs.Add("islocal", true);
				scaleArgs.Add("easetype", "easeOutBack");
				iTween.ScaleFrom(closebut, scaleArgs);
			}
		}
		else
		{
			closebut.SetActive(false);
		}
	}
	
	public virtual void Main()
	{
	}
}
