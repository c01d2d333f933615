/*
 * Runs the game's start screen. Start lays out and animates the scene, Update turns mouse presses
 * and releases into button actions, and helper methods slide button groups, overlays and panels
 * with iTween. A single integer state ties them together: 0 accepts taps, 1 marks a handled tap
 * until the next press, 2 means the map is loading, 3 means a help or login overlay is open while
 * the blur grows, and 4 means the overlay is closing while the blur shrinks until BlurOff returns
 * to 0. Most scene objects are looked up by name on each use, so every named object must exist in
 * the loaded scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class startscreen : MonoBehaviour{
	/// <summary>
	/// Screen position of the last press; Update hit-tests this press point when the button is
	/// released, not the release point.
	/// </summary>
	private Vector3 savepos;
	private Camera CameraUI;
	/// <summary>
	/// Screen mode as listed in the overview; it starts at 0, so taps work from the first frame.
	/// </summary>
	private int state;
	/// <summary>
	/// Becomes true once a login with a friends list is seen; after that, OverFonOn and OverFonOff
	/// no longer move the login button.
	/// </summary>
	private bool fbloged;
	private loader GlobalObject;
	private AudioSource but_snd;
	private AudioSource whop_snd;
	private BlurEffect blur;
	private GameManager gm;
	private GuiManager guimanager;

	// Use this for initialization
	public virtual void Start () {

		
		GameObject AllControllers = GameObject.Find("AllControllers");
		gm = (GameManager)AllControllers.GetComponent("GameManager");
		guimanager = (GuiManager)AllControllers.GetComponent("GuiManager");

		// Example: 1920x1080 gives about 1.78 and enters the loop, while 1024x768 gives 1.33 and
		// skips it.
		float screenratio = (float)Screen.width/Screen.height;
		if (screenratio > 1.67f) {
			
			// Each pass shrinks the main camera's orthographic size and lowers "name" by the same
			// 0.001, repeating until fon_left's screen x is no longer greater than the negated
			// world x of the screen's right edge.
			while (Camera.main.WorldToScreenPoint(GameObject.Find ("fon_left").transform.position).x>-Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x) {
				Camera.main.orthographicSize = Camera.main.orthographicSize - 0.001f;
				Vector3 namepos = GameObject.Find ("name").transform.position;
				namepos.y = namepos.y - 0.001f;
				GameObject.Find ("name").transform.position = namepos;
			}
			
		}

		CameraUI = GameObject.Find("CameraUI").camera;
		
		GameObject loaderObj = GameObject.Find("loader");
		// GlobalObject stays null when no "loader" object exists; several later calls in this
		// class check for that.
		if(loaderObj != null) GlobalObject = (loader)loaderObj.GetComponent(typeof(loader));

		blur = (BlurEffect)Camera.main.GetComponent(typeof(BlurEffect));
		blur.enabled = false;
		// Blur starts disabled at zero spread; states 3 and 4 ramp it up and down from here.
		blur.blurSpread = 0;

		Vector3 promtpos = GameObject.Find("promt").transform.position;
		// Parks the prompt at local x 12; ShowPromtFBin brings it to 0 and the login response
		// handler sends it back to 12.
		promtpos.x = 12;
		GameObject.Find("promt").transform.position = promtpos;
		Vector3 playscale = GameObject.Find("play_big").transform.localScale;
		playscale.x = 0;
		playscale.y = 0;
		// A zero scale keeps the play button inactive, because its tap only counts once its x
		// scale is exactly 1.
		GameObject.Find("play_big").transform.localScale = playscale;

		GameObject.Find("female_select").renderer.enabled = false;
		GameObject.Find("male_select").renderer.enabled = false;

		TextMesh script = (TextMesh)GameObject.Find("touchtostart").GetComponent(typeof(TextMesh));
		if (GlobalObject != null) script.text = GlobalObject.Localization("MAIN_TOUCH");

		if (GlobalObject != null) {
			but_snd = GameObject.Find("click_snd").GetComponent(typeof(AudioSource)) as AudioSource;
			whop_snd = GameObject.Find("whop_snd").GetComponent(typeof(AudioSource)) as AudioSource;
		}

		// PlayerPrefs.GetInt returns 0 for an unset key, so on a first run both music and sound
		// start switched off.
		if (PlayerPrefs.GetInt("musicplay") == 0) {
			GameObject.Find ("music_off").renderer.enabled = true;
			GlobalObject.MusicOff();
		}

		if (PlayerPrefs.GetInt("soundplay") == 0) {
			GameObject.Find ("snd_off").renderer.enabled = true;
			GlobalObject.sound_play = 0;
		}		

		ScreenFade.Fade(Color.black, 1,0, 0.5f, 1, true);
		iTween.FadeTo(GameObject.Find("black"), iTween.Hash("alpha", 0,"time", 0,"easetype", iTween.EaseType.easeInOutSine));
		
		//part 1
		float lnth = -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x - 0.6f;
		Vector3 overfonpos = GameObject.Find("overfon").transform.position;
		overfonpos.x = lnth;
		GameObject.Find("overfon").transform.position = overfonpos;
		// After a one second delay, slides the side buttons in from the hidden spot with staggered
		// delays of 0.1, 0.2 and 0.3 seconds.
		Invoke("OverFonOn",1);
		
		//part 2 - зашел
		iTween.MoveTo(GameObject.Find("hidden_dead"), iTween.Hash("y", CameraUI.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y-4.5f, "time", 1,"delay",1.5f, "islocal", false, "easetype", iTween.EaseType.easeOutBack));
		
		//name taunting logo
		iTween.ScaleFrom(GameObject.Find("name"), iTween.Hash("x", 0,"y", 0, "time", 1.5f,"delay",2, "islocal", false, "easetype", iTween.EaseType.easeOutBack));
		
		//touchtostart
		iTween.ScaleFrom(GameObject.Find("touchtostart"), iTween.Hash("x", 0,"y", 0, "time", 1f,"delay",2.5f, "islocal", false, "easetype", iTween.EaseType.easeOutBack));
		
		if ((GlobalObject != null) && (PlayerPrefs.GetInt("musicplay") == 1)) GlobalObject.MusicOn();
	}
	
	/// <summary>
	/// Starts an endless ping-pong scale between the logo's current local scale and 0.99, one
	/// second per leg.
	/// </summary>
	public virtual void NameScale()
	{
		iTween.ScaleTo(GameObject.Find("name"), iTween.Hash("x", 0.99f,"y", 0.99f,"time", 1f,"islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if (Input.GetMouseButtonDown(0))
		{
			savepos = Input.mousePosition;
			// A new press ends the state 1 lock, so the coming release is hit-tested again.
			if (state == 1) state = 0;
		}
		
		// Escape, which is also the Android back button, quits at any time.
		if(Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
		
		if (Input.GetMouseButtonUp(0))
		{
			if (state == 0)
			{
				Debug.Log(">>>>>>>> guimanager.getStateJS: "+guimanager.getStateJS());
				// Buttons are tested in a fixed order and only the first match acts. Props, fb and
				// info use radius 0.7, music and sound use 0.4, and play uses 1. Except for exit
				// and play, each test also needs the GUI manager to report "Normal".
				if ((guimanager.getStateJS() == "Normal")&&(GetDistance(GameObject.Find("but_props").transform.position,CameraUI.ScreenToWorldPoint(savepos))<0.7f))
				{
					if (GlobalObject.sound_play != 0) but_snd.Play();
					state =1;
					//part 3 - правое меню появление
					if(GameObject.Find("prop_back").transform.localPosition.x<0) {			
						iTween.MoveTo(GameObject.Find("prop_back"), iTween.Hash("x",1, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));	
					} else {
						iTween.MoveTo(GameObject.Find("prop_back"), iTween.Hash("x",-2, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInSine));
					}
					// Restarts the three second timer that hides the props panel, so any button
					// tap keeps it open a little longer.
					PropsOff(3);
				} else if ((guimanager.getStateJS() == "Normal")&&(GetDistance(GameObject.Find("but_music").transform.position,CameraUI.ScreenToWorldPoint(savepos))<0.4f))
				{
					if (GlobalObject.sound_play != 0) but_snd.Play();
					state =1;
					// The visible music_off icon serves as the stored toggle state, so the icon
					// and the music always flip together.
					if(GameObject.Find ("music_off").renderer.enabled) {
						GameObject.Find ("music_off").renderer.enabled = false;
						GlobalObject.MusicOn();
					} else {
						GameObject.Find ("music_off").renderer.enabled = true;
						GlobalObject.MusicOff();
					}
					//part 1
					PropsOff(3);
				} else if ((guimanager.getStateJS() == "Normal")&&(GetDistance(GameObject.Find("but_snd").transform.position,CameraUI.ScreenToWorldPoint(savepos))<0.4f))
				{
					if (GlobalObject.sound_play != 0) but_snd.Play();
					state =1;
					if(GameObject.Find ("snd_off").renderer.enabled) {
						GameObject.Find ("snd_off").renderer.enabled = false;
						GlobalObject.SoundOn();
					} else {
						GameObject.Find ("snd_off").renderer.enabled = true;
						GlobalObject.SoundOff();
					}
					//part 1
					PropsOff(3);
				} else if ((guimanager.getStateJS() == "Normal")&&(GlobalObject!=null)&&(GlobalObject.GetDistance(GameObject.Find("but_facebook").transform.position,CameraUI.ScreenToWorldPoint(savepos))<0.7f))
				{
					// The login path does not set state 1. ShowPromtFBin sets state 3 instead, and
					// a ten second timer forces the prompt closed if no response arrives.
					ShowPromtFBin();
					GlobalObject.FBloginPlace = "StartScreen";
					GlobalObject.CallFBLogin();
					Invoke("FaceBookPromtOff",10);
				} else if ((GlobalObject!=null)&&(GlobalObject.GetDistance(GameObject.Find("but_exit").transform.position,CameraUI.ScreenToWorldPoint(savepos))<0.7f))
				{
					if (GlobalObject.sound_play != 0) but_snd.Play();
					state =1;
					Application.Quit();
				}
				else if ((guimanager.getStateJS() == "Normal")&&(GetDistance(GameObject.Find("but_info").transform.position,CameraUI.ScreenToWorldPoint(savepos))<0.7f))
				{
					Dictionary<string,string> articleParams = new Dictionary<string, string>();
					articleParams["Interface"] = "StartScren";
					FlurryAnalytics.Instance().LogEvent("Help", articleParams, false);
					
					ShowHelp();
					PropsOff(3);
				}  else if ((GameObject.Find("play_big").transform.localScale.x == 1)&&(GetDistance(GameObject.Find("play_big").transform.position,CameraUI.ScreenToWorldPoint(savepos))<1))
				{
					if (GlobalObject.sound_play != 0) but_snd.Play();
					state = 2;		
					ScreenFade.Fade(Color.black, 0,1, 0.5f, 0, true);
					//mini cancel
					iTween.MoveTo(GameObject.Find("name"), iTween.Hash("y", CameraUI.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y+1.4f, "time", 0.5f,"islocal", true, "easetype", iTween.EaseType.easeInSine));
					iTween.MoveTo(GameObject.Find("hidden_dead"), iTween.Hash("y", -CameraUI.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y-1.4f, "time", 0.5f,"islocal", true, "easetype", iTween.EaseType.easeInSine));
					iTween.ScaleTo(GameObject.Find("play_big"), iTween.Hash("x", 0,"y", 0, "time", 1,"islocal", false, "easetype", iTween.EaseType.easeInSine));
					OverFonOff();
					
					Invoke("LoadMap",0.7f);
					
					
				}
			} //state 0 end 
			// With an overlay open, only a tap within 0.7 of the close button acts. It restores
			// music to full volume, clears the dim layer, slides the buttons back and enters state
			// 4 so the blur shrinks.
			if ((state == 3)&&(GameObject.Find("but_close")))
			{
				if (GlobalObject.GetDistance(GameObject.Find("but_close").transform.position,CameraUI.ScreenToWorldPoint(savepos))<0.7f) {
					if (GlobalObject.sound_play != 0) {
						but_snd.Play();
						whop_snd.Play();
					}
					iTween.AudioTo(GlobalObject.main_music, iTween.Hash("volume", 1, "time", 1)); //create effect with mini max on music
					
					state = 4;
					iTween.FadeTo(GameObject.Find("black"), iTween.Hash("alpha", 0,"time", 0.5f,"easetype", iTween.EaseType.easeInOutSine));

					OverFonOn();
					// The help panel is sent off to local x 15 only when its x is exactly 0, the
					// spot ShowHelp slides it to.
					if (GameObject.Find("panel_help")) if (GameObject.Find("panel_help").transform.position.x == 0) {
						iTween.MoveTo(GameObject.Find("panel_help"), iTween.Hash("x", 15, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInSine));
					}
				}
			} //state 3 end
		} // MouseUp End

		//fb login control - отключение кнопки входа
		if ((!fbloged)&&(FB.IsLoggedIn)&&(GlobalObject.friends != null))
		{
			fbloged = true;
			GlobalObject.FBerror = 1;
			iTween.Stop(GameObject.Find("but_facebook"));
			iTween.MoveTo(GameObject.Find("but_facebook"), iTween.Hash("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x - 0.6f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		}
		
		// Each frame removes 0.05 spread; from 0.7 that takes about 14 frames before BlurOff
		// disables the blur and returns to state 0.
		if (state==4)
		{
			if (blur.blurSpread > 0) blur.blurSpread = blur.blurSpread - 0.05f;
			else BlurOff();
		}
		
		if ((state==3)&&(blur.blurSpread < 0.7f)) blur.blurSpread = blur.blurSpread +0.05f;


		// FBerror set to 1 means a login response or the ten second timeout. It is cleared at once
		// so this block runs a single time, and it closes the prompt the way the close button
		// closes help.
		if ((GlobalObject != null) && (GlobalObject.FBerror == 1))
		{ // fb server responce
			GlobalObject.FBerror = 0;
			CancelInvoke("FaceBookPromtOff");
			iTween.AudioTo(GlobalObject.main_music, iTween.Hash("volume", 1, "time", 1)); //create effect with mini max on music			
			state = 4;
			OverFonOn();
			iTween.FadeTo(GameObject.Find("black"), iTween.Hash("alpha", 0,"time", 0.5f,"easetype", iTween.EaseType.easeInOutSine));
			iTween.MoveTo(GameObject.Find("promt"), iTween.Hash("x", 12, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInSine));
		}
	} // update end
	
	/// <summary>
	/// Cancels any pending PropsOff call before scheduling a new one by name, so only the latest
	/// countdown fires.
	/// </summary>
	public virtual void PropsOff(float time) {
		CancelInvoke("PropsOff");
		Invoke("PropsOff", time);
	}
	
	public virtual void PropsOff()
	{
		iTween.MoveTo(GameObject.Find("prop_back"), iTween.Hash("x",-2, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInSine));
	}
	
	public virtual void BlurOff()
	{
		blur.enabled = false;
		state = 0;
	}
	
	/// <summary>
	/// Slides info, props and, unless logged in, the login button to 0.6 inside the mirrored edge.
	/// Running tweens on them are stopped first so a new move does not fight an old one.
	/// </summary>
	public virtual void OverFonOn()
	{
		iTween.Stop(GameObject.Find("but_info"));
		iTween.Stop(GameObject.Find("but_props"));
		if(!fbloged) {
			iTween.Stop(GameObject.Find("but_facebook"));
			iTween.MoveTo(GameObject.Find("but_facebook"), iTween.Hash("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x + 0.6f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
		}
		iTween.MoveTo(GameObject.Find("but_info"), iTween.Hash("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x + 0.6f, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(GameObject.Find("but_props"), iTween.Hash("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x + 0.6f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.easeOutBack));
	}
	
	/// <summary>
	/// Mirror of OverFonOn that slides the same buttons 0.6 beyond the mirrored edge and also
	/// closes the props panel.
	/// </summary>
	public virtual void OverFonOff()
	{
		iTween.Stop(GameObject.Find("but_info"));
		iTween.Stop(GameObject.Find("but_props"));
		if(!fbloged) {
			iTween.Stop(GameObject.Find("but_facebook"));
			iTween.MoveTo(GameObject.Find("but_facebook"), iTween.Hash("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x - 0.6f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
		}
		iTween.MoveTo(GameObject.Find("but_info"), iTween.Hash("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x - 0.6f, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(GameObject.Find("but_props"), iTween.Hash("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x - 0.6f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.easeOutBack));
		
		iTween.MoveTo(GameObject.Find("prop_back"), iTween.Hash("x",-2, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInSine));

	}
	
	public virtual void ShowHelp() 
	{
		// lower main music volume and play whop
		if (GlobalObject.sound_play != 0) {
			but_snd.Play();
			whop_snd.PlayDelayed(0.5f);
		}
		iTween.AudioTo(GlobalObject.main_music, iTween.Hash("volume", 0.2f, "time", 1)); //create effect with mini max on music
		
		state = 3;
		blur.enabled = true;
		iTween.FadeTo(GameObject.Find("black"), iTween.Hash("alpha", 0.4f,"time", 0.5f,"easetype", iTween.EaseType.easeInOutSine));
		OverFonOff();
		
		// The first call loads the "help" scene on top of this one. Later calls reuse the panel
		// already in the scene and only slide it in.
		if (GameObject.Find("panel_help") == null) Application.LoadLevelAdditive("help");
		else iTween.MoveTo(GameObject.Find("panel_help"), iTween.Hash("x", 0, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
	}
	
	public virtual void ShowPromtFBin() 
	{
		// lower main music volume and play whop
		if (GlobalObject.sound_play != 0) {
			but_snd.Play();
			whop_snd.PlayDelayed(0.5f);
		}
		iTween.AudioTo(GlobalObject.main_music, iTween.Hash("volume", 0.2f, "time", 1)); //create effect with mini max on music
		
		//text
		TextMesh script = (TextMesh)GameObject.Find("promt/txt").GetComponent(typeof(TextMesh));
		script.text = GlobalObject.Localization("MAIN_FACEBOOKLOGIN");
		
		// The yes and no buttons are hidden, so the prompt only displays a message until the
		// response or the timeout closes it.
		GameObject.Find("promt/but_yes").renderer.enabled = false;
		GameObject.Find("promt/but_no").renderer.enabled = false;
		
		state = 3;
		blur.enabled = true;
		iTween.FadeTo(GameObject.Find("black"), iTween.Hash("alpha", 0.4f,"time", 0.5f,"easetype", iTween.EaseType.easeInOutSine));
		OverFonOff();
		
		
		iTween.MoveTo(GameObject.Find("promt"), iTween.Hash("x", 0, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
	}
	
	/// <summary>
	/// Fakes a login response so that Update's FBerror block closes the prompt after the timeout.
	/// </summary>
	public virtual void FaceBookPromtOff() {GlobalObject.FBerror = 1;}
	
	public virtual void LoadMap()
	{
		Application.LoadLevel("Map");
		
	}
	
	/// <summary>
	/// Measures distance in the x-y plane only. For example, (1,1,5) and (4,5,-3) give 5, so the
	/// depth of the tap point does not matter.
	/// </summary>
	public virtual float GetDistance(Vector3 vec1, Vector3 vec2)
	{
		vec1.z = 0;
		vec2.z = 0;
		return Vector3.Distance(vec1,vec2);
	}
}
