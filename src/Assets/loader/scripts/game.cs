/*
 * Runs one level of a find-the-hidden-goal game on top of a persistent loader object. Start starts
 * the LoadLevel coroutine, waits until it finishes, and then looks up the scene objects and sounds
 * and applies the saved tutorial step. Update reads presses, drags the lupa view, hit-tests HUD
 * buttons by their distance from the press point, and checks taps against up to three goal
 * objects. A repeating Timer invoke raises GlobalObject.flurry_timer once per second until time
 * runs out. The integer popupon decides which input is accepted, and invoked methods such as
 * BlurOn, SetPopupState, Victory, Loose, LoadMenu and Reload move it between the popup, play,
 * pause and end states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class game : MonoBehaviour
{
	/// <summary>
	/// Screen position of the last press. While the lupa is being dragged it is moved forward every
	/// frame, so each drag delta covers one frame only. Every button hit test uses this press
	/// point, not the release point.
	/// </summary>
	private Vector3 savepos;
	/// <summary>
	/// Press position that stays fixed for the whole press. A release within 0.2 UI units of it
	/// counts as a tap on the scene rather than a drag.
	/// </summary>
	private Vector3 oldpos;
	/// <summary>
	/// Stays 0 until FindCorners runs after the level has been instantiated. Until then Update
	/// returns at once and ignores all input.
	/// </summary>
	private int game_started;
	/// <summary>
	/// Set once half the level time has passed, so the blood overlay fade and the clock sound start
	/// only once per level.
	/// </summary>
	private bool bloodPulseActive;

	/// <summary>
	/// Seconds allowed for the level, filled in by loadTimeForLevel. TimerTick ends the level when
	/// GlobalObject.flurry_timer reaches this value.
	/// </summary>
	private int timer;
	/// <summary>
	/// Seconds left on the lupa. It is set to 21 on activation and counted down by LupeTimer, and
	/// any non-zero value blocks activating another lupa.
	/// </summary>
	private int lupe_timer;
	/// <summary>
	/// Level number captured in Start. Analytics use it because Victory raises
	/// GlobalObject.currpoint before the menu is reached.
	/// </summary>
	private int flurry_level;
	/// <summary>
	/// Set to 1 when the player leaves through the prompt's yes button, so LoadMenu reports the
	/// result as Close.
	/// </summary>
	private int flurry_exit;
	/// <summary>
	/// Set to 1 when time runs out. LoadMenu checks it last, so Fail overrides every other result.
	/// </summary>
	private int flurry_timeup;
	/// <summary>
	/// Counts taps that hit no goal. LoadMenu reports the count as MissClicks.
	/// </summary>
	private int flurry_missclicks;


	private string popup_panel;
	/// <summary>
	/// Set to 0 on each press and to 1 by the button handlers. The scene-tap handling in Update
	/// runs only if it is still 0 on release, so a button press is never also treated as a goal hit
	/// or a miss.
	/// </summary>
	private int state;
	/// <summary>
	/// Blur direction that Update applies every frame: 1 lowers blurSpread and then schedules
	/// BlurOff, 2 raises it to 0.7, and 0 leaves it alone.
	/// </summary>
	private int bluron;
	/// <summary>
	/// Input mode. 0 is play. 1 is set by SetPopupState once the intro popup is up, and a tap
	/// dismisses the popup. 2 blocks scene taps during pause and end sequences. 3 and 33 mark a
	/// loss or level-end popup whose tap leads to reload, shop or menu. 5 is a tutorial popup. 30,
	/// 70 and 88 match none of the tap branches, so nothing is handled while they hold.
	/// </summary>
	private int popupon;
	/// <summary>
	/// Monocle zoom step. -1 means unused since the last find, each eye press adds 1 up to 4, and a
	/// find resets it to -1. LoadMenu and Reload report this value plus one as the use count.
	/// </summary>
	private float monocle_scale;
	/// <summary>
	/// Set to 1 while the monocle should be shown and cleared on a find. PauseOff uses it to
	/// restart MonoclOn after a pause has hidden the monocle.
	/// </summary>
	private int monocle_isactive;
	/// <summary>
	/// Set to 1 while MonoclOn is animating. The eye button ignores presses until it returns to 0.
	/// </summary>
	private int monocle_scaling;
	/// <summary>
	/// Number of the goal that MonoclOn zooms toward, which is the lowest-numbered goal not yet
	/// found.
	/// </summary>
	private int monocle_curzombie;
	/// <summary>
	/// Becomes 1 on the first LupeTimer tick, one second after activation. Dragging moves the lupa
	/// only after that.
	/// </summary>
	private int lupa_isactive;
	/// <summary>
	/// Strip kept clear of taps at the right screen edge. FindCorners sets it to 0.45 on wide
	/// screens and to 0 otherwise.
	/// </summary>
	private float rightborder;
	/// <summary>
	/// Number of goal objects in the level, counted by FindCorners and lowered on each find. When
	/// it reaches 0, Victory follows.
	/// </summary>
	private int zombiecount;
	private loader GlobalObject;
	private Camera CameraUI;
	private Camera CameraMonocle;
	private GameObject lupa_obj;
	private GameObject monocle_obj;
	private GameObject timer_obj;
	private int time_state;
	/// <summary>
	/// Tutorial step, mirrored in the tutorial PlayerPrefs key. Steps 1 and 2 show the hand hint on
	/// the eye button, step 3 lets the lupe button work during the tutorial popup, and 5 is final.
	/// It is set to -1 before EndTutorial when a find, a loss or a time-up interrupts the tutorial.
	/// </summary>
	private int tutorial_state;
	/// <summary>
	/// Counts lupa activations in this level. LoadMenu and Reload report the count as Lupe-Used.
	/// </summary>
	private int lupe_isused;
	/// <summary>
	/// Set to 1 by LoadLevel when it finishes, whether or not the level loaded. Start polls it and
	/// then looks for the level object to tell success from failure.
	/// </summary>
	private int loadederror;
	private BlurEffect blur;
	private AudioSource find_snd;
	private AudioSource but_snd;
	private AudioSource error_snd;
	private AudioSource whop_snd;
	private AudioSource clock_snd;
	private AudioSource winner_snd;
	private AudioSource fone_snd;
	private GameManager gm;

	/// <summary>
	/// Unity creates MonoBehaviours itself, so this only sets starting values. popupon 2 keeps goal
	/// taps off until the intro popup has been dismissed, and monocle_scale -1 marks the monocle as
	/// unused.
	/// </summary>
	public game()
	{
		popup_panel = "popup";
		popupon = 2;
		monocle_scale = -1f;
		tutorial_state = 1;
	}

	/// <summary>
	/// Reads the allowed seconds for GlobalObject.currpoint from the TimeForLevelLoader component
	/// on the Controllers object. Start calls it before a currpoint of 0 is raised to 1, so it sees
	/// the value as it stood.
	/// </summary>
	public virtual void loadTimeForLevel()
	{
		var controllers = GameObject.Find("Controllers");
		var timeForLevelLoader = (TimeForLevelLoader)controllers.GetComponent("TimeForLevelLoader");

		timer = timeForLevelLoader.loadTimeForLevel(GlobalObject.currpoint);
		Debug.Log("levelnum: " + GlobalObject.currpoint + " time for level: " + timer);
	}

	/// <summary>
	/// Runs as a coroutine. It starts the one-second Timer invoke and the LoadLevel coroutine, then
	/// waits in 0.1 second steps until loadederror becomes non-zero. If no object named level
	/// exists after that, this game object is destroyed and the main map is shown again; otherwise
	/// the scene objects are set up.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		bloodPulseActive = false;

		var controller = GameObject.Find("AllControllers");
		gm = (GameManager)controller.GetComponent("GameManager");

		this.blur = (BlurEffect)Camera.main.GetComponent(typeof(BlurEffect));
		GlobalObject = (loader)GameObject.Find("loader").GetComponent(typeof(loader));

		loadTimeForLevel();

		// Cancelling first keeps a second repeating Timer from running alongside one left by an
		// earlier call.
		CancelInvoke("Timer");
		InvokeRepeating("Timer", 1, 1);

		// Level 0 is played as level 1, and oldpoint records the level being played.
		if (GlobalObject.currpoint == 0)
		{
			GlobalObject.currpoint = 1;
		}
		GlobalObject.oldpoint = GlobalObject.currpoint;
		this.flurry_level = GlobalObject.currpoint;
		GlobalObject.flurry_timer = 0;

		if (GlobalObject.currpoint == 10)
		{
			MAT.trackAction("Level_10", false, 0.0, string.Empty);
		}
		// LoadLevel sets loadederror on every exit, which ends the wait loop below.
		StartCoroutine_Auto(this.LoadLevel(GlobalObject.currpoint));

		while (this.loadederror == 0)
		{
			yield return new WaitForSeconds(0.1f);
		}
		// A failed load leaves no level object, so the game object is torn down just as LoadMenu
		// does.
		if (GameObject.Find("level") == null)
		{
			UnityEngine.Object.Destroy(this.gameObject);
			Resources.UnloadUnusedAssets();
			if (this.GlobalObject.main_map)
			{
				this.GlobalObject.main_map.SetActive(true);
			}
		}
		else
		{
			// Makes the black overlay fully opaque at once and parks the prompt and popup panels
			// at x 12, so they can slide in later with MoveTo.
			GameObject obj = GameObject.Find("black");
			Boo.Lang.Hash val = new Boo.Lang.Hash();
			val.Add("alpha", 1f);
			val.Add("time", 0);
			val.Add("easetype", "linear");
			iTween.FadeTo(obj, val);
			GameObject promt = GameObject.Find("promt");
			promt.transform.position = new Vector3(12, promt.transform.position.y, promt.transform.position.z);
			GameObject popup = GameObject.Find(this.popup_panel);
			popup.transform.position = new Vector3(12, popup.transform.position.y, popup.transform.position.z);
			// For these three exact screen widths, the popup and the prompt are drawn at 1.1
			// scale.
			if (Screen.width == 1136 ||
				Screen.width == 960 ||
				Screen.width == 480)
			{
				GameObject.Find(this.popup_panel).transform.localScale = new Vector3(1.1f, 1.1f, GameObject.Find(this.popup_panel).transform.localScale.z);
				promt.transform.localScale = new Vector3(1.1f, 1.1f, promt.transform.localScale.z);
			}
			// The blood overlay stays invisible until TimerTick passes half the level time.
			GameObject bloodOverlay = GameObject.Find("blood_s");
			Boo.Lang.Hash val2 = new Boo.Lang.Hash();
			val2.Add("alpha", 0);
			val2.Add("time", 0);
			val2.Add("easetype", "linear");
			iTween.FadeTo(bloodOverlay, val2);
			this.CameraUI = GameObject.Find("CameraUI").camera;
			this.CameraMonocle = GameObject.Find("CameraMonocle").camera;
			this.timer_obj = GameObject.Find("timer_front_s");
			this.lupa_obj = GameObject.Find("lupa");
			this.lupa_obj.SetActive(false);
			this.monocle_obj = GameObject.Find("monocle");
			this.monocle_obj.SetActive(false);
			this.find_snd = GameObject.Find("find_snd").GetComponent(typeof(AudioSource)) as AudioSource;
			this.but_snd = GameObject.Find("click_snd").GetComponent(typeof(AudioSource)) as AudioSource;
			this.error_snd = GameObject.Find("error_snd").GetComponent(typeof(AudioSource)) as AudioSource;
			this.whop_snd = GameObject.Find("whop_snd").GetComponent(typeof(AudioSource)) as AudioSource;
			this.clock_snd = GameObject.Find("clock_snd").GetComponent(typeof(AudioSource)) as AudioSource;
			this.winner_snd = GameObject.Find("winner_snd").GetComponent(typeof(AudioSource)) as AudioSource;
			this.fone_snd = GameObject.Find("fone_snd").GetComponent(typeof(AudioSource)) as AudioSource;
			// PlayerPrefs.GetInt returns 0 for a missing key, so music and sound stay off until
			// their prefs are set to a non-zero value. When music is on, it starts playing and
			// fades to full volume over one second.
			if (PlayerPrefs.GetInt("musicplay") == 0)
			{
				GameObject.Find("music_off").renderer.enabled = true;
				GlobalObject.MusicOff();
			}
			else
			{
				this.fone_snd.Play();
				Boo.Lang.Hash val4 = new Boo.Lang.Hash();
				val4.Add("volume", 1);
				val4.Add("time", 1);
				iTween.AudioTo(this.fone_snd.gameObject, val4);
			}
			if (PlayerPrefs.GetInt("soundplay") == 0)
			{
				GameObject.Find("snd_off").renderer.enabled = true;
				GlobalObject.sound_play = 0;
			}
			// Parks overfon 0.6 beyond the left edge and scull_icon 0.6 beyond the right edge. The
			// left edge is taken as the negated x of the screen's right edge in world units.
			// OverFonOn later moves scull_icon back inside.
			GameObject overfon = GameObject.Find("overfon");
			overfon.transform.position = new Vector3(-Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f, overfon.transform.position.y, overfon.transform.position.z);
			GameObject but_lives = GameObject.Find("scull_icon");
			but_lives.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f, but_lives.transform.position.y, but_lives.transform.position.z);
			// A saved step 4 becomes 5. A saved step 3 becomes 4 if the lupe has never been used,
			// otherwise 5. The 4 check runs first, so a saved 3 ends this method at 4, not 5.
			this.tutorial_state = PlayerPrefs.GetInt("tutorial");
			if (this.tutorial_state == 4)
			{
				this.tutorial_state = 5;
				PlayerPrefs.SetInt("tutorial", 5);
				PlayerPrefs.Save();
			}
			if (this.tutorial_state == 3)
			{
				if (PlayerPrefs.GetInt("lupeused") == 0)
				{
					this.tutorial_state = 4;
				}
				else
				{
					this.tutorial_state = 5;
					PlayerPrefs.SetInt("tutorial", 5);
					PlayerPrefs.Save();
				}
			}
			// gm.character 2 selects the woman_ sprite set and any other value the man_ set.
			string styleName = "man_";
			if (gm.character == 2)
			{
				styleName = "woman_";
			}
			GameObject popupspr = GameObject.Find("man");
			SpriteRenderer popupsprren = (SpriteRenderer)popupspr.GetComponent(typeof(SpriteRenderer));
			popupsprren.sprite = (Sprite)Resources.Load("Textures/Mans/" + styleName + "search", typeof(Sprite));
			// Refreshes the lives, eyes and lupes displays and resets first_error for the new
			// level.
			GlobalObject.SetLives();
			GlobalObject.SetEyes();
			GlobalObject.SetLupes();
			this.GlobalObject.first_error = 0;
		}
	}

	/// <summary>
	/// Stops the level clock whenever Unity sends this message. If play is running and the pause
	/// button is showing, it pauses with the pause icon shown, just as a tap on the pause button
	/// would.
	/// </summary>
	public virtual void OnApplicationPause()
	{
		this.CancelInvoke("Timer");
		Debug.Log("Pause");
		if (this.popupon == 0 && GameObject.Find("but_pause").renderer.enabled)
		{
			GameObject.Find("icon_pause").renderer.enabled = true;
			this.PauseOn();
		}
	}

	/// <summary>
	/// Each frame, this drags the lupa while the button is held and handles Escape. On release it
	/// hit-tests the HUD buttons in a fixed else-if order and treats an unclaimed short tap as a
	/// goal search. The blur ramp set by bluron runs at the end of every frame.
	/// </summary>
	public virtual void Update()
	{
		if (this.game_started == 0)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			savepos = Input.mousePosition;
			oldpos = savepos;
			state = 0;
		}
		// Dragging needs a held button, play mode, a visible lupa and at least one LupeTimer tick.
		// The lupa moves by the world delta since the last frame, and its texture offset moves by
		// 0.08 and 0.14 of that delta so the magnified view follows it. savepos is then moved
		// forward so the next delta starts from here.
		if (Input.GetMouseButton(0) && popupon == 0 && this.lupa_obj.activeSelf && this.lupa_isactive != 0)
		{
			float dx = Camera.main.ScreenToWorldPoint(savepos).x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			float dy = Camera.main.ScreenToWorldPoint(savepos).y - Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
			this.lupa_obj.transform.position = new Vector3(this.lupa_obj.transform.position.x - dx, this.lupa_obj.transform.position.y, this.lupa_obj.transform.position.z);
			this.lupa_obj.transform.position = new Vector3(this.lupa_obj.transform.position.x, this.lupa_obj.transform.position.y - dy, this.lupa_obj.transform.position.z);
			this.lupa_obj.renderer.material.mainTextureOffset = this.lupa_obj.renderer.material.mainTextureOffset - new Vector2(dx * 0.08f, dy * 0.14f);
			this.savepos = Input.mousePosition;
			// Each move is undone on its axis when it leaves the allowed range: x relative to
			// CameraMonocle beyond the screen half width, texture offset y outside -0.06 to 0.87,
			// or texture offset x outside 0 to 0.85. For example, a dx of 0.5 is reverted by
			// adding 0.5 back to the position and 0.04 back to offset x.
			if (this.lupa_obj.transform.position.x - this.CameraMonocle.transform.position.x < -Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x || !(this.lupa_obj.transform.position.x - this.CameraMonocle.transform.position.x <= Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x))
			{
				this.lupa_obj.transform.position = new Vector3(this.lupa_obj.transform.position.x + dx, this.lupa_obj.transform.position.y, this.lupa_obj.transform.position.z);
				this.lupa_obj.renderer.material.mainTextureOffset = this.lupa_obj.renderer.material.mainTextureOffset + new Vector2(dx * 0.08f, 0.0f);
			}
			if (this.lupa_obj.renderer.material.mainTextureOffset.y < -0.06f || !(this.lupa_obj.renderer.material.mainTextureOffset.y <= 0.87f))
			{
				this.lupa_obj.transform.position = new Vector3(this.lupa_obj.transform.position.x, this.lupa_obj.transform.position.y + dy, this.lupa_obj.transform.position.z);
				this.lupa_obj.renderer.material.mainTextureOffset = this.lupa_obj.renderer.material.mainTextureOffset + new Vector2(0.0f, dy * 0.14f);
			}
			if (this.lupa_obj.renderer.material.mainTextureOffset.x < 0 || !(this.lupa_obj.renderer.material.mainTextureOffset.x <= 0.85f))
			{
				this.lupa_obj.transform.position = new Vector3(this.lupa_obj.transform.position.x + dx, this.lupa_obj.transform.position.y, this.lupa_obj.transform.position.z);
				this.lupa_obj.renderer.material.mainTextureOffset = this.lupa_obj.renderer.material.mainTextureOffset + new Vector2(dx * 0.08f, 0.0f);
			}
		}
		// In play mode, Escape acts like the close button when a but_close object exists;
		// otherwise it opens the exit prompt.
		if (Input.GetKeyDown(KeyCode.Escape) && popupon == 0)
		{
			if (GameObject.Find("but_close"))
			{
				if (GlobalObject.sound_play != 0)
				{
					this.but_snd.Play();
					this.whop_snd.Play();
				}
				this.state = 1;
				GlobalObject.SetLives();
				GlobalObject.SetEyes();
				GlobalObject.SetLupes();
				if (GameObject.Find("panel_shop"))
				{
					if (GameObject.Find("panel_shop").transform.position.x == 0)
					{
						Boo.Lang.Hash val23 = new Boo.Lang.Hash();
						val23.Add("x", 15);
						val23.Add("time", 0.5f);
						val23.Add("islocal", true);
						val23.Add("easetype", "easeInSine");
						iTween.MoveTo(GameObject.Find("panel_shop"), val23);
					}
					if (!GameObject.Find("icon_pause").renderer.enabled)
					{
						this.PauseOff();
					}
				}
				// With no lives left, closing leads to the menu after the 0.7 second fade;
				// otherwise the HUD slides back in.
				if (GlobalObject.lives == 0)
				{
					ScreenFade.Fade(Color.black, 0, 1f, 0.5f, 0, true);
					this.Invoke("LoadMenu", 0.7f);
				}
				else
				{
					this.OverFonOn(1);
				}
			}
			else
			{
				this.ShowPromt();
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			// A button counts as hit when the press point lies within 0.7 world units of it, or
			// 0.4 for the smaller buttons below, ignoring z. The points are taken in CameraUI
			// space, and only the first match in the chain is handled.
			if (!(GetDistance(GameObject.Find("but_pause").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.7f))
			{
				if (popupon == 0 || popupon == 2)
				{
					state = 1;
					// Pause toggles only in play or blocked mode and only while flurry_timer is
					// below 42. Whether the pause button is visible decides which way it toggles.
					if (!(GlobalObject.flurry_timer >= 42))
					{
						if (GlobalObject.sound_play != 0)
						{
							this.but_snd.Play();
						}
						if (GameObject.Find("but_pause").renderer.enabled)
						{
							GameObject.Find("icon_pause").renderer.enabled = true;
							this.PauseOn();
						}
						else
						{
							this.PauseOff();
						}
					}
				}
			}
			else if (!(GetDistance(GameObject.Find("but_lupe").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.7f))
			{
				state = 1;
				// A new lupa needs no lupa showing, play mode or the step 3 tutorial popup, at
				// least one lupe, and lupe_timer back at 0. With zero lupes the tap opens the shop
				// instead.
				if (!this.lupa_obj.activeSelf)
				{
					if (popupon == 0 || (popupon == 5 && tutorial_state == 3))
					{
						if (GlobalObject.lupes > 0 && this.lupe_timer == 0)
						{
							if (GlobalObject.sound_play != 0)
							{
								this.but_snd.Play();
							}
							this.lupa_obj.SetActive(true);
							GlobalObject.ShowAll(this.lupa_obj);
							// Gives 21 seconds of use. LupeTimer first runs one second later, and
							// lupa_isactive stays 0 until then, so the lupa cannot be dragged
							// while it slides in.
							this.lupe_timer = 21;
							GlobalObject.SetLupes(-1);
							this.lupa_obj.transform.position = new Vector3(-1.05f, 0, this.lupa_obj.transform.position.z);
							this.lupa_obj.transform.position = new Vector3(lupa_obj.transform.position.x, 0, lupa_obj.transform.position.z);
							this.lupa_obj.renderer.material.mainTextureOffset = new Vector2(0.37f, 0.4f);
							// This runs after SetActive(true) because UpdateTextures finds the
							// lupa by name, and GameObject.Find only returns active objects.
							this.UpdateTextures();
							this.lupe_isused++;
							this.lupa_isactive = 0;
							PlayerPrefs.SetInt("lupeused", 1);
							PlayerPrefs.Save();
							if (GlobalObject.currpoint == 1)
							{
								iTween.Stop(lupa_obj);
							}
							this.CancelInvoke("LupeOff");
							this.CancelInvoke("LupeTimer");
							this.Invoke("LupeTimer", 1);
							if (GlobalObject.sound_play != 0)
							{
								this.whop_snd.Play();
							}
							// The lupa starts at x -1.05 with a fixed texture offset. It is then
							// shifted by the level's x and slides in from local x -12 over 0.5
							// seconds.
							lupa_obj.transform.position = new Vector3(lupa_obj.transform.position.x + GameObject.Find("level").transform.position.x, lupa_obj.transform.position.y, lupa_obj.transform.position.z);
							Boo.Lang.Hash val = new Boo.Lang.Hash();
							val.Add("x", -12);
							val.Add("time", 0.5f);
							val.Add("islocal", true);
							val.Add("easetype", "easeOutBack");
							iTween.MoveFrom(this.lupa_obj, val);
						}
						else if (GlobalObject.lupes == 0)
						{
							Dictionary<string, string> parms = new Dictionary<string, string>();
							parms["Place"] = "LupeButton";
							FlurryAnalytics.Instance().LogEvent("ShopView", parms, false);
							this.ShowShop();
						}
					}
				}
			}
			else if (!(GetDistance(GameObject.Find("but_eye").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.7f))
			{
				state = 1;
				// The eye button waits for any running MonoclOn to finish. Each accepted press
				// spends an eye and raises monocle_scale, which must be below 4 before the
				// increment. Starting from -1, that allows five presses: -1 to 0, 1, 2, 3 and 4. A
				// value above 1 ends the tutorial step, and zero eyes opens the shop.
				if (this.monocle_scaling == 0)
				{
					if (popupon == 0 || (popupon == 5 && (tutorial_state == 1 || tutorial_state == 2)))
					{
						if (GlobalObject.eyes > 0)
						{
							if (!(this.monocle_scale >= 4))
							{
								if (GlobalObject.sound_play != 0)
								{
									this.but_snd.Play();
								}
								GlobalObject.SetEyes(-1);
								this.monocle_scale += 1;
								if (!(this.monocle_scale <= 1))
								{
									this.EndTutorial();
								}
								this.StartCoroutine_Auto(this.MonoclOn());
								// On level 1 at tutorial step 1 or 2, the press also ends the
								// step. If the tutorial popup is up, play resumes, the popup
								// slides out and popupon becomes 88.
								if (GlobalObject.currpoint == 1)
								{
									if (tutorial_state == 1 || tutorial_state == 2)
									{
										this.EndTutorial();
										if (popupon == 5)
										{
											this.PauseOff();
											if (GlobalObject.sound_play != 0)
											{
												this.whop_snd.Play();
											}
											Boo.Lang.Hash val29 = new Boo.Lang.Hash();
											val29.Add("x", 12);
											val29.Add("time", 0.5f);
											val29.Add("islocal", true);
											val29.Add("easetype", "easeInSine");
											iTween.MoveTo(GameObject.Find(this.popup_panel), val29);
											popupon = 88;
										}
									}
								}
							}
						}
						else if (GlobalObject.eyes == 0)
						{
							Dictionary<string, string> parms = new Dictionary<string, string>();
							parms["Place"] = "MonocleButton";
							FlurryAnalytics.Instance().LogEvent("ShopView", parms, false);
							this.ShowShop();
						}
					}
				}
			}
			else if (!(GetDistance(GameObject.Find("but_lives").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.7f))
			{
				// The lives button only opens the shop and logs where the shop was opened from.
				if (popupon == 0 || popupon == 2)
				{
					if (GlobalObject.sound_play != 0)
					{
						this.but_snd.Play();
					}
					state = 1;
					Dictionary<string, string> parms = new Dictionary<string, string>();
					parms["Place"] = "LivesButton";
					FlurryAnalytics.Instance().LogEvent("ShopView", parms, false);
					this.ShowShop();
				}
			}
			else if (!(GetDistance(GameObject.Find("but_props").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.7f))
			{
				// Each props, music or sound press restarts the three-second PropsOff countdown.
				// The props panel slides to local x 1 when its x is negative, and back to -2
				// otherwise.
				if (popupon == 0 || popupon == 2)
				{
					if (GlobalObject.sound_play != 0)
					{
						this.but_snd.Play();
					}
					PropsOff(3);
					state = 1;
					if (!(GameObject.Find("prop_back").transform.localPosition.x >= 0))
					{
						Boo.Lang.Hash val6 = new Boo.Lang.Hash();
						val6.Add("x", 1);
						val6.Add("time", 0.5f);
						val6.Add("islocal", true);
						val6.Add("easetype", "easeOutBack");
						iTween.MoveTo(GameObject.Find("prop_back"), val6);
					}
					else
					{
						Boo.Lang.Hash val8 = new Boo.Lang.Hash();
						val8.Add("x", -2);
						val8.Add("time", 0.5f);
						val8.Add("islocal", true);
						val8.Add("easetype", "easeInSine");
						iTween.MoveTo(GameObject.Find("prop_back"), val8);
					}
				}
			}
			else if (!(GetDistance(GameObject.Find("but_music").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.4f))
			{
				if (GlobalObject.sound_play != 0)
				{
					this.but_snd.Play();
				}
				PropsOff(3);
				state = 1;
				if (GameObject.Find("music_off").renderer.enabled)
				{
					GameObject.Find("music_off").renderer.enabled = false;
					GlobalObject.MusicOn();
				}
				else
				{
					Dictionary<string, string> parms = new Dictionary<string, string>();
					FlurryAnalytics.Instance().LogEvent("Music-Off", parms, false);
					GameObject.Find("music_off").renderer.enabled = true;
					GlobalObject.MusicOff();
				}
			}
			else if (!(GetDistance(GameObject.Find("but_snd").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.4f))
			{
				if (GlobalObject.sound_play != 0)
				{
					this.but_snd.Play();
				}
				PropsOff(3);
				state = 1;
				if (GameObject.Find("snd_off").renderer.enabled)
				{
					GameObject.Find("snd_off").renderer.enabled = false;
					GlobalObject.SoundOn();
				}
				else
				{
					Dictionary<string, string> parms = new Dictionary<string, string>();
					FlurryAnalytics.Instance().LogEvent("Sound-Off", parms, false);
					GameObject.Find("snd_off").renderer.enabled = true;
					GlobalObject.SoundOff();
				}
			}
			else if (!(GetDistance(GameObject.Find("but_menu").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.4f))
			{
				if (GlobalObject.sound_play != 0)
				{
					this.but_snd.Play();
				}
				this.ShowPromt();
			}
			else if (!(GetDistance(GameObject.Find("but_yes").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.4f))
			{
				if (GlobalObject.sound_play != 0)
				{
					this.but_snd.Play();
					this.whop_snd.Play();
				}
				state = 1;
				Boo.Lang.Hash val16 = new Boo.Lang.Hash();
				val16.Add("x", 12);
				val16.Add("time", 0.5f);
				val16.Add("islocal", true);
				val16.Add("easetype", "easeInSine");
				iTween.MoveTo(GameObject.Find("promt"), val16);
				ScreenFade.Fade(Color.black, 0, 1f, 0.5f, 0, true);
				if (GlobalObject.lives > 0)
				{
					GlobalObject.SetLives(-1);
					PlayerPrefs.SetInt("megabonus_" + GlobalObject.currpoint, 1);
					PlayerPrefs.Save();
					this.flurry_exit = 1;
				}
				this.Invoke("LoadMenu", 0.7f);
			}
			else if (!(GetDistance(GameObject.Find("but_no").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.4f))
			{
				if (GlobalObject.sound_play != 0)
				{
					this.but_snd.Play();
					this.whop_snd.Play();
				}
				state = 1;
				Boo.Lang.Hash val18 = new Boo.Lang.Hash();
				val18.Add("x", 12);
				val18.Add("time", 0.5f);
				val18.Add("islocal", true);
				val18.Add("easetype", "easeInSine");
				iTween.MoveTo(GameObject.Find("promt"), val18);
				OverFonOn(1);
				PauseOff();
			}
			else if (GameObject.Find("but_close"))
			{
				if (!(GlobalObject.GetDistance(GameObject.Find("but_close").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.9f))
				{
					if (GlobalObject.sound_play != 0)
					{
						this.but_snd.Play();
						this.whop_snd.Play();
					}
					state = 1;
					GlobalObject.SetLives();
					GlobalObject.SetEyes();
					GlobalObject.SetLupes();
					if (GameObject.Find("panel_shop"))
					{
						if (GameObject.Find("panel_shop").transform.position.x == 0)
						{
							Boo.Lang.Hash val23 = new Boo.Lang.Hash();
							val23.Add("x", 15);
							val23.Add("time", 0.5f);
							val23.Add("islocal", true);
							val23.Add("easetype", "easeInSine");
							iTween.MoveTo(GameObject.Find("panel_shop"), val23);
						}
						if (!GameObject.Find("icon_pause").renderer.enabled)
						{
							this.PauseOff();
						}
					}
					if (GlobalObject.lives == 0)
					{
						ScreenFade.Fade(Color.black, 0, 1f, 0.5f, 0, true);
						this.Invoke("LoadMenu", 0.7f);
					}
					else
					{
						this.OverFonOn(1);
					}
				}
			}
			// This check sits outside the else-if chain, so it runs whenever but_facebook exists
			// and the press was within 0.8 of it. The post text is the localized GAME_FACEBOOKTEXT
			// key with the facebooktxt pref appended.
			if (GameObject.Find("but_facebook"))
			{
				if (!(GlobalObject.GetDistance(GameObject.Find("but_facebook").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.8f))
				{
					if (GlobalObject.sound_play != 0)
					{
						this.but_snd.Play();
					}
					GlobalObject.FBloginPlace = "ResultScreen";
					GlobalObject.PostImage(GlobalObject.Localization("GAME_FACEBOOKTEXT" + PlayerPrefs.GetInt("facebooktxt").ToString()));
				}
			}
			// Only presses that no button claimed reach this point.
			if (state == 0)
			{
				// Dismissing the intro popup sets popupon to 70 so no further tap is handled.
				// After one second, SetPopupStateZero reopens play and restarts the clock. The
				// blur ramps down, and the HUD and timer slide in. On level 1 at tutorial step 1,
				// popupon is set to 5 instead, StartTutorial is scheduled for one second later,
				// and the eye and lupe counters are hidden.
				if (popupon == 1)
				{
					if (GlobalObject.sound_play != 0)
					{
						this.whop_snd.Play();
					}
					popupon = 70;
					Invoke("SetPopupStateZero", 1);
					bluron = 1;
					Boo.Lang.Hash val = new Boo.Lang.Hash();
					val.Add("x", 12);
					val.Add("time", 0.5f);
					val.Add("islocal", true);
					val.Add("easetype", "easeInSine");
					iTween.MoveTo(GameObject.Find(this.popup_panel), val);
					GameObject obj = GameObject.Find("black");
					Boo.Lang.Hash val2 = new Boo.Lang.Hash();
					val2.Add("alpha", 0);
					val2.Add("time", 0.5f);
					val2.Add("easetype", "easeInOutSine");
					iTween.FadeTo(obj, val2);
					this.OverFonOn(0);
					if (tutorial_state == 1 && GlobalObject.currpoint == 1)
					{
						popupon = 5;
						Invoke("StartTutorial", 1f);
						GameObject.Find("eye_noti").renderer.enabled = false;
						GameObject.Find("num_eyes").renderer.enabled = false;
						GameObject.Find("lupe_noti").renderer.enabled = false;
						GameObject.Find("num_lupes").renderer.enabled = false;
					}
				}
				else if (popupon == 3 || popupon == 33)
				{
					if (GlobalObject.sound_play != 0)
					{
						this.but_snd.Play();
						this.whop_snd.PlayDelayed(0.2f);
					}
					blur.enabled = true;
					bluron = 2;
					if (GameObject.Find("panel_levelend"))
					{
						Boo.Lang.Hash val32 = new Boo.Lang.Hash();
						val32.Add("x", 14);
						val32.Add("time", 0.5f);
						val32.Add("islocal", true);
						val32.Add("easetype", "easeInSine");
						iTween.MoveTo(GameObject.Find("panel_levelend"), val32);
					}
					Boo.Lang.Hash val34 = new Boo.Lang.Hash();
					val34.Add("x", 12);
					val34.Add("time", 0.5f);
					val34.Add("islocal", true);
					val34.Add("easetype", "easeInSine");
					iTween.MoveTo(GameObject.Find(this.popup_panel), val34);
					if (!(GetDistance(GameObject.Find(this.popup_panel + "/reload").transform.position, CameraUI.ScreenToWorldPoint(savepos)) >= 0.4f))
					{
						if (GlobalObject.lives == 0)
						{
							this.Invoke("ShowShop", 0.7f);
						}
						else
						{
							ScreenFade.Fade(Color.black, 0, 1f, 0.5f, 0, true);
							this.Invoke("Reload", 0.7f);
						}
					}
					else if (GlobalObject.lives == 0 && popupon == 3)
					{
						this.Invoke("ShowShop", 0.7f);
					}
					else
					{
						ScreenFade.Fade(Color.black, 0, 1f, 0.5f, 0, true);
						this.Invoke("LoadMenu", 0.7f);
					}
					popupon = 2;
				}
				else if (!(GetDistance(CameraUI.ScreenToWorldPoint(Input.mousePosition), CameraUI.ScreenToWorldPoint(oldpos)) >= 0.2f))
				{
					if (this.lupa_obj.activeSelf)
					{
						lupe_timer = 0;
						this.state = 1;
						this.LupeTimer();
					}
					// A tap searches for goals only in play mode, only when the error marker's x
					// scale is back at 0, and only inside the play area. That area runs from 0.45
					// inside the left edge to rightborder inside the right edge.
					if (popupon == 0 && GameObject.Find("error").transform.localScale.x == 0 && Camera.main.ScreenToWorldPoint(savepos).x < Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - rightborder)
					{
						if (Camera.main.ScreenToWorldPoint(savepos).x > -Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.45f)
						{
							var bMissClick = false;
							// Goals 1 to 3 are tested in order, each against its own radius.
							// bMissClick stops further tests after the first hit.
							for (var countgoal = 1; countgoal <= 3; countgoal++)
							{
								if (GameObject.Find("goal_" + countgoal.ToString()) && !bMissClick)
								{
									goal goalrad = (goal)GameObject.Find("goal_" + countgoal.ToString()).GetComponent(typeof(goal));
									if (!(GetDistance(GameObject.Find("goal_" + countgoal.ToString()).transform.position, Camera.main.ScreenToWorldPoint(savepos)) >= goalrad.radius))
									{
										// With no lives, a hit opens the out-of-lives popup. One
										// second later popupon becomes 3, so the next tap leads to
										// the shop.
										if (GlobalObject.lives == 0)
										{
											if (GlobalObject.sound_play != 0)
											{
												this.whop_snd.Play();
											}
											this.Invoke("BlurOff", 0.6f);
											this.OverFonOff();
											this.SetPopupText(this.GlobalObject.Localization("GAME_ENDLIVES"));
											this.CancelInvoke("Timer");
											popupon = 2;
											bMissClick = true;
											Boo.Lang.Hash val37 = new Boo.Lang.Hash();
											val37.Add("x", 0);
											val37.Add("time", 0.5f);
											val37.Add("islocal", true);
											val37.Add("easetype", "easeOutBack");
											iTween.MoveTo(GameObject.Find(this.popup_panel), val37);
											Boo.Lang.Hash val39 = new Boo.Lang.Hash();
											val39.Add("alpha", 0.4f);
											val39.Add("time", 0.5f);
											val39.Add("easetype", "easeInOutSine");
											iTween.FadeTo(GameObject.Find("black"), val39);
											this.Invoke("SetPopupShop", 1);
										}
										else
										{
											if (GlobalObject.sound_play != 0)
											{
												this.find_snd.Play();
											}
											// On a find, the goal is shown, the monocle and lupa
											// are hidden and the tutorial ends. The radius is set
											// to 0 so the same goal cannot match again. The blood
											// particles play at the goal's x and y, the counter
											// drops, and the monocle is reset to unused.
											GameObject wmonocle = GameObject.Find("goal_" + countgoal.ToString());
											wmonocle.renderer.enabled = true;
											if (monocle_obj.activeSelf)
											{
												this.monocle_obj.SetActive(false);
											}
											if (this.lupa_obj.activeSelf)
											{
												this.lupa_obj.SetActive(false);
											}
											Invoke("BlurOff", 0.6f);
											tutorial_state = -1;
											EndTutorial();
											Boo.Lang.Hash val44 = new Boo.Lang.Hash();
											val44.Add("alpha", 0);
											val44.Add("time", 0.5f);
											val44.Add("easetype", "easeInOutSine");
											iTween.FadeTo(GameObject.Find("black"), val44);
											goalrad.radius = 0;
											GameObject blood = GameObject.Find("Blood_Explosion/Blood_Main");
											ParticleSystem bloods = (ParticleSystem)blood.GetComponent("ParticleSystem");
											bloods.Play();
											blood.transform.parent.transform.position = new Vector3(wmonocle.transform.position.x, blood.transform.parent.transform.position.y, blood.transform.parent.transform.position.z);
											blood.transform.parent.transform.position = new Vector3(blood.transform.parent.transform.position.x, wmonocle.transform.position.y, blood.transform.parent.transform.position.z);
											zombiecount--;
											this.monocle_scale = -1;
											this.monocle_isactive = 0;
											EasyFontTextMesh textzombie = (EasyFontTextMesh)GameObject.Find("num_zombies").GetComponent("EasyFontTextMesh");
											textzombie.Text = zombiecount.ToString();
											// When the last goal is found, the HUD leaves, the
											// clock and tutorial are stopped, and Victory runs two
											// seconds later.
											if (zombiecount == 0)
											{
												OverFonOff();
												CancelInvoke("Timer");
												CancelInvoke("StartTutorial");
												Invoke("Victory", 2);
												popupon = 2;
											}
											bMissClick = true;
											if (GlobalObject.lives > 0)
											{
												GlobalObject.SetLives(-1);
											}
										}
									}
								}
							}
							// A miss shows the error marker at the press point at local z 4. It
							// scales up to 1 over 0.5 seconds and back to 0 after a one-second
							// delay. Since searches need the marker's x scale at 0, further
							// searches are blocked for about 1.5 seconds.
							if (!bMissClick)
							{
								if (GlobalObject.sound_play != 0)
								{
									this.error_snd.Play();
								}
								GameObject.Find("error").transform.position = Camera.main.ScreenToWorldPoint(savepos);
								GameObject.Find("error").transform.localPosition = new Vector3(GameObject.Find("error").transform.localPosition.x, GameObject.Find("error").transform.localPosition.y, 4);
								Boo.Lang.Hash val39 = new Boo.Lang.Hash();
								val39.Add("x", 1);
								val39.Add("y", 1);
								val39.Add("time", 0.5f);
								val39.Add("islocal", true);
								val39.Add("easetype", "easeOutSine");
								iTween.ScaleTo(GameObject.Find("error"), val39);
								Boo.Lang.Hash val = new Boo.Lang.Hash();
								val.Add("x", 0);
								val.Add("y", 0);
								val.Add("time", 0.5f);
								val.Add("delay", 1);
								val.Add("islocal", true);
								val.Add("easetype", "easeInSine");
								iTween.ScaleTo(GameObject.Find("error"), val);
								Dictionary<string, string> parms = new Dictionary<string, string>();
								FlurryAnalytics.Instance().LogEvent("Miss-Click", parms, false);
								flurry_missclicks++;
								if (GlobalObject.first_error == 0)
								{
									GlobalObject.first_error = 1;
								}
								// With more than two lives, the lives button pulses twice between
								// 1.7 and 1.2 over two seconds.
								if (GlobalObject.lives > 2)
								{
									Boo.Lang.Hash val2 = new Boo.Lang.Hash();
									val2.Add("x", 1.7f);
									val2.Add("y", 1.7f);
									val2.Add("time", 0.5f);
									val2.Add("islocal", true);
									val2.Add("easetype", "easeOutSine");
									iTween.ScaleTo(GameObject.Find("but_lives"), val2);
									Boo.Lang.Hash val3 = new Boo.Lang.Hash();
									val3.Add("x", 1.2f);
									val3.Add("y", 1.2f);
									val3.Add("time", 0.5f);
									val3.Add("delay", 0.5f);
									val3.Add("islocal", true);
									val3.Add("easetype", "easeInSine");
									iTween.ScaleTo(GameObject.Find("but_lives"), val3);
									Boo.Lang.Hash val4 = new Boo.Lang.Hash();
									val4.Add("x", 1.7f);
									val4.Add("y", 1.7f);
									val4.Add("time", 0.5f);
									val4.Add("delay", 1.0f);
									val4.Add("islocal", true);
									val4.Add("easetype", "easeOutSine");
									iTween.ScaleTo(GameObject.Find("but_lives"), val4);
									Boo.Lang.Hash val5 = new Boo.Lang.Hash();
									val5.Add("x", 1.2f);
									val5.Add("y", 1.2f);
									val5.Add("time", 0.5f);
									val5.Add("delay", 1.5f);
									val5.Add("islocal", true);
									val5.Add("easetype", "easeInSine");
									iTween.ScaleTo(GameObject.Find("but_lives"), val5);
								}
								// Above one life, a miss costs one life; if that leaves exactly
								// one, the lives button pulses in a loop. With one life or fewer,
								// the level is lost: the tutorial ends, the clock and tutorial
								// invokes stop, and Loose runs one second later.
								if (GlobalObject.lives > 1)
								{
									GlobalObject.SetLives(-1);
									if (GlobalObject.lives == 1)
									{
										iTween.Stop(GameObject.Find("but_lives"));
										GameObject.Find("but_lives").transform.localScale = new Vector3(1.2f, 1.2f, 1);
										Boo.Lang.Hash val6 = new Boo.Lang.Hash();
										val6.Add("x", 1.5f);
										val6.Add("y", 1.5f);
										val6.Add("time", 0.5f);
										val6.Add("islocal", true);
										val6.Add("looptype", "loop");
										val6.Add("easetype", "easeInOutSine");
										iTween.ScaleTo(GameObject.Find("but_lives"), val6);
									}
								}
								else
								{
									if (GlobalObject.sound_play != 0)
									{
										this.whop_snd.Play();
									}
									this.Invoke("BlurOff", 0.6f);
									this.OverFonOff();
									this.SetPopupText(this.GlobalObject.Localization("GAME_ENDLIVES"));
									this.tutorial_state = -1;
									this.EndTutorial();
									this.CancelInvoke("Timer");
									this.CancelInvoke("StartTutorial");
									Invoke("Loose", 1);
									popupon = 2;
								}
							}
						}
					}
				}
			}
		}
		// bluron 1 lowers blurSpread by 0.05 per frame, so the ramp length depends on the frame
		// rate: from 0.7 it takes about 13 frames to reach 0.05. From then on, BlurOff is
		// scheduled each frame until it runs and clears bluron.
		if (bluron == 1)
		{
			if (!(blur.blurSpread <= 0.05f))
			{
				blur.blurSpread = blur.blurSpread - 0.05f;
			}
			else
			{
				this.Invoke("BlurOff", 0.6f);
			}
		}
		// bluron 2 raises blurSpread to 0.7 and then clears bluron, except while the monocle is
		// shown, when it stays at 2.
		if (bluron == 2)
		{
			if (!(blur.blurSpread >= 0.7f))
			{
				blur.blurSpread = blur.blurSpread + 0.05f;
			}
			else
			{
				if (monocle_obj.activeSelf)
				{
					return;
				}
				else
				{
					bluron = 0;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Shows the monocle with blur and a dimmed background, then picks the target goal. It animates
	/// one zoom step from monocle_scale - 1 up to monocle_scale, in 0.1 increments every 0.05
	/// seconds: about ten frames over half a second.
	/// </summary>
	public virtual IEnumerator MonoclOn()
	{
		this.monocle_obj.SetActive(true);
		this.blur.enabled = true;
		this.bluron = 2;
		this.monocle_isactive = 1;
		this.monocle_scaling = 1;
		// Each later check overwrites the earlier ones, so goal 1 wins when several goals are
		// still hidden.
		if (GameObject.Find("goal_3") != null && !GameObject.Find("goal_3").renderer.enabled)
		{
			this.monocle_curzombie = 3;
		}
		if (GameObject.Find("goal_2") != null && !GameObject.Find("goal_2").renderer.enabled)
		{
			this.monocle_curzombie = 2;
		}
		if (!GameObject.Find("goal_1").renderer.enabled)
		{
			this.monocle_curzombie = 1;
		}
		float monstep = this.monocle_scale - 1;
		GameObject monobj = GameObject.Find("monopoint_" + this.monocle_curzombie.ToString());

		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("alpha", 0.4f);
		val.Add("time", 0.5f);
		val.Add("easetype", "easeInOutSine");
		iTween.FadeTo(GameObject.Find("black"), val);
		// Visible goals within 3 units of the target's monopoint, together with all their
		// children, move to the UI layer; the rest go back to Default.
		for (int i = 1; i <= 3; i++)
		{
			GameObject goalobj = GameObject.Find("goal_" + i.ToString());
			if (goalobj && monobj)
			{
				if (goalobj.renderer.enabled && !(Vector3.Distance(goalobj.transform.position, monobj.transform.position) >= 3))
				{
					this.SetLayerRecursively(goalobj, "UI");
				}
				else
				{
					this.SetLayerRecursively(goalobj, "Default");
				}
			}
		}
		if (monobj)
		{
			while (monstep < this.monocle_scale)
			{
				this.UpdateTextures();
				// The monocle sits at the monopoint minus a quarter of the monopoint-to-goal
				// vector per step. At monstep 0 it is on the monopoint, and at 4 it is on the
				// goal.
				float dx = (monobj.transform.position.x - GameObject.Find("goal_" + this.monocle_curzombie.ToString()).transform.position.x) / 4;
				float dy = (monobj.transform.position.y - GameObject.Find("goal_" + this.monocle_curzombie.ToString()).transform.position.y) / 4;
				this.monocle_obj.transform.position = new Vector3(monobj.transform.position.x - dx * monstep, this.monocle_obj.transform.position.y, this.monocle_obj.transform.position.z);
				this.monocle_obj.transform.position = new Vector3(this.monocle_obj.transform.position.x, monobj.transform.position.y - dy * monstep, this.monocle_obj.transform.position.z);
				// scl is 12 at monstep 0 and 6.4 at monstep 4. That gives an object scale of 7.68
				// down to 4.096 and a texture scale x of 0.6 down to 0.32.
				float scl = 12 - monstep * 1.4f ;
				// The offset maps the monocle's position relative to the level into texture space
				// and shifts it by the current texture scale, which is read before this step sets
				// the new one. For a monocle at the level's x with texture scale x 0.6, offset x
				// is 0.475 - 0.025 * 11 = 0.2.
				this.monocle_obj.renderer.material.mainTextureOffset = new Vector2((this.monocle_obj.transform.position.x 
				                                                                    - GameObject.Find("level").transform.position.x) * 0.078125f
				                                                                   +0.475f -0.025f*( this.monocle_obj.renderer.material.mainTextureScale.x /0.05f - 1)  , this.monocle_obj.renderer.material.mainTextureOffset.y);
				this.monocle_obj.renderer.material.mainTextureOffset = new Vector2(this.monocle_obj.renderer.material.mainTextureOffset.x, (this.monocle_obj.transform.position.y
				                                                                                                                             - GameObject.Find("level").transform.position.y) * 0.130208f
				                                                                   +0.453f -0.0411f * ( this.monocle_obj.renderer.material.mainTextureScale.x /0.05f - 1)
				                                                                                          );
				
				this.monocle_obj.renderer.material.mainTextureScale = new Vector2(0.05f * scl, this.monocle_obj.renderer.material.mainTextureScale.y);
				this.monocle_obj.renderer.material.mainTextureScale = new Vector2(this.monocle_obj.renderer.material.mainTextureScale.x, 0.083f * scl);
				this.monocle_obj.transform.localScale = new Vector3(0.64f * scl, this.monocle_obj.transform.localScale.y, this.monocle_obj.transform.localScale.z);
				this.monocle_obj.transform.localScale = new Vector3(this.monocle_obj.transform.localScale.x, 0.64f * scl, this.monocle_obj.transform.localScale.z);
				// monstep adds up in float steps, so the loop ends when the sum first reaches
				// monocle_scale. monocle_scaling is cleared only after that, which lets the eye
				// button work again.
				monstep += 0.1f;
				yield return new WaitForSeconds(0.05f);
			}
			this.monocle_scaling = 0;
		}
	}

	/// <summary>
	/// Distance in the xy plane only. Both z values are zeroed on the local copies, so depth
	/// differences between cameras and objects do not affect hit tests.
	/// </summary>
	public virtual float GetDistance(Vector3 vec1, Vector3 vec2)
	{
		vec1.z = 0;
		vec2.z = 0;
		return Vector3.Distance(vec1, vec2);
	}

	/// <summary>
	/// Loads the levelend scene additively. One second later, PopupOnLevelEnd sets popupon to 33 so
	/// the next tap is handled as a level-end popup.
	/// </summary>
	public virtual void LoadLevelEnd()
	{
		this.Invoke("PopupOnLevelEnd", 1);
		Application.LoadLevelAdditive("levelend");
	}

	public virtual void PopupOnLevelEnd()
	{
		this.popupon = 33;
	}

	/// <summary>
	/// Stops every pending invoke on this component, including Timer. It then dims and blurs,
	/// raises and saves currpoint, and passes the new currpoint to GlobalObject.SetScore when
	/// FB.IsLoggedIn is true. The level-end scene loads 0.5 seconds later, and currpoint_try
	/// restarts at 1.
	/// </summary>
	public virtual void Victory()
	{
		CancelInvoke();
		if (GlobalObject.sound_play != 0)
		{
			winner_snd.PlayDelayed(0.5f);
		}
		popupon = 30;
		blur.enabled = true;
		bluron = 2;
		GlobalObject.currpoint = GlobalObject.currpoint + 1;
		PlayerPrefs.SetInt("currpoint", GlobalObject.currpoint);
		PlayerPrefs.Save();
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("alpha", 0.4f);
		val.Add("time", 0.5f);
		val.Add("easetype", "easeInOutSine");
		iTween.FadeTo(GameObject.Find("black"), val);
		if (FB.IsLoggedIn)
		{
			GlobalObject.SetScore(GlobalObject.currpoint);
		}
		this.Invoke("LoadLevelEnd", 0.5f);
		GlobalObject.currpoint_try = 1;
	}

	public virtual void SetPopupShop()
	{
		this.popupon = 3;
	}

	/// <summary>
	/// Ends the level as a loss. It spends a life, stops pending invokes, plays the scream chosen
	/// by gm.character and fades the music out. It sets popupon to 3, saves megabonus 1 for the
	/// level, hides the monocle and lupa, swaps the popup figure to the loser sprite and slides it
	/// in. currpoint_try grows by one.
	/// </summary>
	public virtual void Loose()
	{
		GlobalObject.SetLives(-1);
		CancelInvoke();
		string gen;
		AudioSource scream_snd;
		if (GlobalObject.sound_play != 0)
		{
			whop_snd.Play();
			gen = "m";
			if (gm.character == 2)
			{
				gen = "f";
			}
			scream_snd = (AudioSource)GameObject.Find("scream_snd_" + gen).GetComponent(typeof(AudioSource));
			scream_snd.PlayDelayed(0.5f);
		}
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("volume", 0);
		val.Add("time", 1);
		iTween.AudioTo(this.fone_snd.gameObject, val);
		popupon = 3;
		this.blur.enabled = true;
		bluron = 2;
		PlayerPrefs.SetInt("megabonus_" + GlobalObject.currpoint, 1);
		PlayerPrefs.Save();
		if (this.monocle_obj.activeSelf)
		{
			this.monocle_obj.SetActive(false);
		}
		if (this.lupa_obj.activeSelf)
		{
			this.lupa_obj.SetActive(false);
		}
		gen = "man_";
		if (gm.character == 2)
		{
			gen = "woman_";
		}
		GameObject popupspr = GameObject.Find(this.popup_panel + "/man");
		SpriteRenderer popupsprren = (SpriteRenderer)popupspr.GetComponent(typeof(SpriteRenderer));
		popupsprren.sprite = (Sprite)Resources.Load("Textures/Mans/" + gen + "loser", typeof(Sprite));

		GameObject popup = GameObject.Find(this.popup_panel);
		Boo.Lang.Hash val11 = new Boo.Lang.Hash();
		val11.Add("x", 0);
		val11.Add("time", 0.5f);
		val11.Add("islocal", true);
		val11.Add("easetype", "easeOutBack");
		iTween.MoveTo(popup, val11);

		Boo.Lang.Hash val13 = new Boo.Lang.Hash();
		val13.Add("alpha", 0.4f);
		val13.Add("time", 0.5f);
		val13.Add("easetype", "easeInOutSine");
		iTween.FadeTo(GameObject.Find("black"), val13);
		GlobalObject.currpoint_try = GlobalObject.currpoint_try + 1;
	}

	/// <summary>
	/// Runs 1.5 seconds after the level loads. It slides the intro popup in with dim and blur, and
	/// one second later SetPopupState makes the popup dismissable.
	/// </summary>
	public virtual void BlurOn()
	{
		if (GlobalObject.sound_play != 0)
		{
			this.whop_snd.Play();
		}
		this.blur.enabled = true;
		GameObject popup = GameObject.Find(this.popup_panel);
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("x", 0);
		val.Add("time", 0.5f);
		val.Add("islocal", true);
		val.Add("easetype", "easeOutBack");
		iTween.MoveTo(popup, val);
		Boo.Lang.Hash val15 = new Boo.Lang.Hash();
		val15.Add("alpha", 0.4f);
		val15.Add("time", 0.5f);
		val15.Add("easetype", "easeInOutSine");
		iTween.FadeTo(GameObject.Find("black"), val15);
		this.Invoke("SetPopupState", 1);
	}

	/// <summary>
	/// Stops the clock while the intro popup waits and sets popupon to 1, so the next unclaimed tap
	/// dismisses the popup.
	/// </summary>
	public virtual void SetPopupState()
	{
		CancelInvoke("Timer");
		Debug.Log("SET POPUP STATE = 1");
		popupon = 1;
	}

	/// <summary>
	/// Reopens play and restarts the one-second clock. The cancel comes first so two Timer invokes
	/// never run at once.
	/// </summary>
	public virtual void SetPopupStateZero()
	{
		CancelInvoke("Timer");
		InvokeRepeating("Timer", 1, 1);
		this.popupon = 0;
	}

	/// <summary>
	/// Switches the blur off and clears bluron, which ends Update's per-frame ramp.
	/// </summary>
	public virtual void BlurOff()
	{
		blur.enabled = false;
		bluron = 0;
	}

	/// <summary>
	/// Slides the HUD buttons to 0.6 inside the left screen edge, with delays from 0 to 0.4 seconds
	/// in steps of 0.1, and scull_icon to 0.9 inside the right edge. Running tweens on these
	/// objects are stopped first. With st 0, the timer bar also rises from local y -2.1 after one
	/// second. The lives display refreshes two seconds later.
	/// </summary>
	public virtual void OverFonOn(int st)
	{
		iTween.Stop(GameObject.Find("but_lives"));
		iTween.Stop(GameObject.Find("but_pause"));
		iTween.Stop(GameObject.Find("but_eye"));
		iTween.Stop(GameObject.Find("but_lupe"));
		iTween.Stop(GameObject.Find("but_props"));
		iTween.Stop(GameObject.Find("scull_icon"));
		GameObject but_lives = GameObject.Find("but_lives");
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f);
		val.Add("time", 0.5f);
		val.Add("delay", 0);
		val.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_lives, val);
		GameObject but_pause = GameObject.Find("but_pause");
		Boo.Lang.Hash val2 = new Boo.Lang.Hash();
		val2.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f);
		val2.Add("time", 0.5f);
		val2.Add("delay", 0.1f);
		val2.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_pause, val2);
		GameObject but_eye = GameObject.Find("but_eye");
		Boo.Lang.Hash val3 = new Boo.Lang.Hash();
		val3.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f);
		val3.Add("time", 0.5f);
		val3.Add("delay", 0.2f);
		val3.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_eye, val3);
		GameObject but_lupe = GameObject.Find("but_lupe");
		Boo.Lang.Hash val4 = new Boo.Lang.Hash();
		val4.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f);
		val4.Add("time", 0.5f);
		val4.Add("delay", 0.3f);
		val4.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_lupe, val4);
		GameObject but_props = GameObject.Find("but_props");
		Boo.Lang.Hash val5 = new Boo.Lang.Hash();
		val5.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f);
		val5.Add("time", 0.5f);
		val5.Add("delay", 0.4f);
		val5.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_props, val5);
		GameObject but_scull = GameObject.Find("scull_icon");
		Boo.Lang.Hash val6 = new Boo.Lang.Hash();
		val6.Add("x", CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.9f);
		val6.Add("time", 0.5f);
		val6.Add("delay", 0.4f);
		val6.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_scull, val6);
		if (st == 0)
		{
			GameObject timer = GameObject.Find("timer_back");
			Boo.Lang.Hash val7 = new Boo.Lang.Hash();
			val7.Add("y", -2.1f);
			val7.Add("time", 0.5f);
			val7.Add("delay", 1);
			val7.Add("islocal", true);
			val7.Add("easetype", "easeOutSine");
			iTween.MoveFrom(timer, val7);
		}
		GlobalObject.Invoke("SetLives", 2);
	}

	/// <summary>
	/// Mirrors OverFonOn, sliding the HUD buttons 0.6 beyond the left edge and scull_icon 0.6
	/// beyond the right edge. It also slides the props panel back to local x -2 and returns visible
	/// goals to the Default layer.
	/// </summary>
	public virtual void OverFonOff()
	{
		iTween.Stop(GameObject.Find("but_lives"));
		iTween.Stop(GameObject.Find("but_pause"));
		iTween.Stop(GameObject.Find("but_eye"));
		iTween.Stop(GameObject.Find("but_lupe"));
		iTween.Stop(GameObject.Find("but_props"));
		iTween.Stop(GameObject.Find("scull_icon"));
		GameObject but_lives = GameObject.Find("but_lives");
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f);
		val.Add("time", 0.5f);
		val.Add("delay", 0);
		val.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_lives, val);
		GameObject but_pause = GameObject.Find("but_pause");
		Boo.Lang.Hash val2 = new Boo.Lang.Hash();
		val2.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f);
		val2.Add("time", 0.5f);
		val2.Add("delay", 0.1f);
		val2.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_pause, val2);
		GameObject but_eye = GameObject.Find("but_eye");
		Boo.Lang.Hash val3 = new Boo.Lang.Hash();
		val3.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f);
		val3.Add("time", 0.5f);
		val3.Add("delay", 0.2f);
		val3.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_eye, val3);
		GameObject but_lupe = GameObject.Find("but_lupe");
		Boo.Lang.Hash val4 = new Boo.Lang.Hash();
		val4.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f);
		val4.Add("time", 0.5f);
		val4.Add("delay", 0.3f);
		val4.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_lupe, val4);
		GameObject but_props = GameObject.Find("but_props");
		Boo.Lang.Hash val5 = new Boo.Lang.Hash();
		val5.Add("x", -CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f);
		val5.Add("time", 0.5f);
		val5.Add("delay", 0.4f);
		val5.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_props, val5);
		GameObject but_scull = GameObject.Find("scull_icon");
		Boo.Lang.Hash val6 = new Boo.Lang.Hash();
		val6.Add("x", CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f);
		val6.Add("time", 0.5f);
		val6.Add("delay", 0);
		val6.Add("easetype", "easeOutBack");
		iTween.MoveTo(but_scull, val6);
		GameObject props = GameObject.Find("prop_back");
		Boo.Lang.Hash val7 = new Boo.Lang.Hash();
		val7.Add("x", -2);
		val7.Add("time", 0.5f);
		val7.Add("islocal", true);
		val7.Add("easetype", "easeInSine");
		iTween.MoveTo(props, val7);
		int i;
		GameObject goalrad;
		for (i = 1; i <= 3; i++)
		{
			goalrad = GameObject.Find("goal_" + i.ToString());
			if (goalrad)
			{
				if (goalrad.renderer.enabled)
				{
					goalrad.layer = LayerMask.NameToLayer("Default");
				}
			}
		}
	}

	/// <summary>
	/// Chooses a bundle version, loads level_&lt;levnum&gt;.unity3d through the cache and
	/// instantiates its main asset as the child named level. Every exit sets loadederror to 1, so
	/// Start stops waiting.
	/// </summary>
	public virtual IEnumerator LoadLevel(int levnum)
	{
		int version = 1;
		GameObject levelContainer = null;
		
		
		// Config entry levnum - 1 is split at ':' and its second field is parsed as the version;
		// for example, a:3 gives 3. A null entry keeps 1, and any exception, such as a missing
		// index or a bad number, also falls back to 1.
		try {
			if (GlobalObject.config [levnum - 1] != null) {
				version = int.Parse (GlobalObject.config [levnum - 1].Split (":" [0])[1]);
			}
		} catch (System.Exception) {
			
			version = 1;
		}
		
		// Levels above 70 need a connection; without one, an error box is shown and the screen
		// fades to black.
		if (levnum > 70 && !GlobalObject.CheckForInternetConnection())
		{
			NativeDialogs.Instance.ShowMessageBox(PlayerPrefs.GetString("errortop"), PlayerPrefs.GetString("errortxt"), new string[] { "OK" }, true, DialogClosed);
			ScreenFade.Fade(Color.black, 0, 1f, 0.5f, 0, true);
			this.loadederror = 1;
			yield break;
		}
		WWW www;
		// A version above 1, with a connection, downloads from GlobalObject.server and caches the
		// file under that version. Otherwise the copy under streamingAssetsPath is used with
		// version 1.
		if (version > 1 && GlobalObject.CheckForInternetConnection ()) {
			www = WWW.LoadFromCacheOrDownload (GlobalObject.server + "/levels/level_" + levnum + ".unity3d", version);
		} else {
			www = WWW.LoadFromCacheOrDownload (Application.streamingAssetsPath + "/Levels/level_" + levnum + ".unity3d", 1);
		}
	          
		
		yield return www;
		
		AssetBundle assetBundle = www.assetBundle;
		if (assetBundle == null)
		{
			NativeDialogs.Instance.ShowMessageBox(PlayerPrefs.GetString("errortop"), PlayerPrefs.GetString("errortxt"), new string[] { "OK" }, true, DialogClosed);
			this.loadederror = 1;
			yield break;
		}
		// Start, MonoclOn and FindCorners look this object up by the name level. Unload(false)
		// frees the bundle but keeps the instantiated objects.
		levelContainer = UnityEngine.Object.Instantiate(assetBundle.mainAsset) as GameObject;
		levelContainer.name = "level";
		levelContainer.transform.parent = this.gameObject.transform;
		assetBundle.Unload(false);
		www.Dispose();
		this.FindCorners();
		SetPopupText(GlobalObject.LocalizationLevel("GAME_FIND_LEVEL"));
		Invoke("BlurOn", 1.5f);
		loadederror = 1;
	}

	/// <summary>
	/// Runs once per second through Timer. The time-up check uses the count before this call's
	/// increment; the cells are drawn afterwards, and then the count is raised. With timer 60, the
	/// call that sees 60 ends the level after seconds 0 to 59 have been drawn.
	/// </summary>
	public virtual void TimerTick()
	{
		if (GlobalObject.flurry_timer >= timer)
		{
			CancelInvoke();
			Invoke("BlurOff", 0.6f);
			this.OverFonOff();
			this.tutorial_state = -1;
			this.EndTutorial();
			this.flurry_timeup = 1;
			this.SetPopupText(this.GlobalObject.Localization("GAME_ENDOFTIME"));
			GameObject.Find(this.popup_panel + "/reload").renderer.enabled = true;
			GameObject.Find(this.popup_panel + "/exit_big").renderer.enabled = true;
			GameObject reload = GameObject.Find(this.popup_panel + "/reload");
			Boo.Lang.Hash val = new Boo.Lang.Hash();
			val.Add("x", 0);
			val.Add("y", 0);
			val.Add("time", 0.5f);
			val.Add("delay", 1.8f);
			val.Add("islocal", true);
			val.Add("easetype", "easeOutBack");
			iTween.ScaleFrom(reload, val);
			GameObject exit = GameObject.Find(this.popup_panel + "/exit_big");
			Boo.Lang.Hash val2 = new Boo.Lang.Hash();
			val2.Add("x", 0);
			val2.Add("y", 0);
			val2.Add("time", 0.5f);
			val2.Add("delay", 2);
			val2.Add("islocal", true);
			val2.Add("easetype", "easeOutBack");
			iTween.ScaleFrom(exit, val2);
			// Loose runs one second later; popupon 2 blocks taps until it sets 3.
			this.Invoke("Loose", 1);
			popupon = 2;
		}
		this.ShowTimerCellsForTime((int)GlobalObject.flurry_timer, this.timer);
		// timer / 2 is integer division, so with timer 45 the blood pulse starts when the count is
		// 22.
		if (!this.bloodPulseActive && GlobalObject.flurry_timer >= this.timer / 2)
		{
			this.bloodPulseActive = true;
			GameObject bloodOverlay = GameObject.Find("blood_s");
			Boo.Lang.Hash val3 = new Boo.Lang.Hash();
			val3.Add("alpha", 1);
			val3.Add("time", 3);
			val3.Add("easetype", "linear");
			iTween.FadeTo(bloodOverlay, val3);
			this.Invoke("BloodPulse", 3.1f);
			if (GlobalObject.sound_play != 0)
			{
				this.clock_snd.Play();
			}
		}
		if (GlobalObject.flurry_timer == this.timer)
		{
			Debug.Log("Hide MASK");
			GameObject.Find("but_pause/Mask_ps").renderer.enabled = false;
		}
		GlobalObject.flurry_timer = GlobalObject.flurry_timer + 1;
	}

	/// <summary>
	/// Hands drawing to gm.showTimerCells on timer_front_s, starting at 45 degrees.
	/// </summary>
	public virtual void ShowTimerCellsForTime(int currentTimer, int maxTimer)
	{
		var fromAngle = 45;
		gm.showTimerCells(timer_obj, currentTimer, maxTimer, fromAngle);
	}


	/// <summary>
	/// Target of the repeating invoke. Every start, pause, popup and end path cancels or
	/// reschedules it by this name.
	/// </summary>
	public virtual void Timer()
	{
		TimerTick();
	}

	/// <summary>
	/// Starts an endless ping-pong fade of the blood overlay toward 0.8, after TimerTick's
	/// three-second fade-in.
	/// </summary>
	public virtual void BloodPulse()
	{
		GameObject bloodOverlay = GameObject.Find("blood_s");
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("alpha", 0.8f);
		val.Add("time", 0.5f);
		val.Add("looptype", "pingpong");
		val.Add("easetype", "easeInOutBack");
		iTween.FadeTo(bloodOverlay, val);
	}

	/// <summary>
	/// Hides both hand hints on every level, then advances the step on level 1 only. Steps 1 to 2
	/// and 2 to 3 each schedule StartTutorial two seconds later. Step 3 to 5 shows the lupe
	/// counters again and reopens play after one second. The new step is written to the tutorial
	/// pref for 3 and 5; other values change nothing.
	/// </summary>
	public virtual void EndTutorial()
	{
		GameObject.Find("but_eye/hand").renderer.enabled = false;
		GameObject.Find("but_lupe/hand").renderer.enabled = false;
		if (GlobalObject.currpoint > 1)
		{
			return;
		}
		if (tutorial_state == 1)
		{
			tutorial_state = 2;
			this.Invoke("StartTutorial", 2);
			GameObject.Find("eye_noti").renderer.enabled = false;
			GameObject.Find("num_eyes").renderer.enabled = false;
			GameObject.Find("lupe_noti").renderer.enabled = false;
			GameObject.Find("num_lupes").renderer.enabled = false;
			return;
		}
		if (tutorial_state == 2)
		{
			tutorial_state = 3;
			this.Invoke("StartTutorial", 2);
			PlayerPrefs.SetInt("tutorial", tutorial_state);
			GameObject.Find("lupe_noti").renderer.enabled = false;
			GameObject.Find("num_lupes").renderer.enabled = false;
			return;
		}
		if (tutorial_state == 3)
		{
			tutorial_state = 5;
			GameObject.Find("lupe_noti").renderer.enabled = true;
			GameObject.Find("num_lupes").renderer.enabled = true;
			this.Invoke("SetPopupStateZero", 1);
			PlayerPrefs.SetInt("tutorial", tutorial_state);
			return;
		}
	}

	/// <summary>
	/// Works on level 1 only. Step 3 goes to EndTutorial, which finishes the tutorial. Otherwise
	/// the popup figure switches to the finger sprite. For steps 1, 2 and 4, play pauses and the
	/// popup slides in with the GAME_TUTORIAL_ text for the step, and steps 1 and 2 also animate
	/// the hand on the eye button.
	/// </summary>
	public virtual void StartTutorial()
	{
        
		if (GlobalObject.currpoint > 1)
		{
			return;
		}
		if (tutorial_state == 3)
		{
			EndTutorial();
			return;
		}
		else
		{
			string ttexstyle = "man_";
			if (gm.character == 2)
			{
				ttexstyle = "woman_";
			}
			GameObject popupspr = GameObject.Find(this.popup_panel + "/man");
			SpriteRenderer popupsprren = (SpriteRenderer)popupspr.GetComponent(typeof(SpriteRenderer));
			popupsprren.sprite = (Sprite)Resources.Load("Textures/Mans/" + ttexstyle + "finger", typeof(Sprite));
			if (tutorial_state > 0 && tutorial_state < 5)
			{
		        
				this.PauseOn();
				popupon = 5;
				if (GlobalObject.sound_play != 0)
				{
					this.whop_snd.Play();
				}
				PlayerPrefs.SetInt("tutorial", tutorial_state);
				this.SetPopupText(GlobalObject.Localization("GAME_TUTORIAL_" + tutorial_state.ToString()));
				Boo.Lang.Hash val = new Boo.Lang.Hash();
				val.Add("x", 0);
				val.Add("time", 0.5f);
				val.Add("islocal", true);
				val.Add("easetype", "easeOutBack");
				iTween.MoveTo(GameObject.Find(this.popup_panel), val);
				GameObject obj = GameObject.Find("black");
				Boo.Lang.Hash val2 = new Boo.Lang.Hash();
				val2.Add("alpha", 0.4f);
				val2.Add("time", 0.5f);
				val2.Add("easetype", "easeInOutSine");
				iTween.FadeTo(obj, val2);
				if (tutorial_state == 1 || tutorial_state == 2)
				{
					GameObject.Find("but_eye/hand").renderer.enabled = true;
					Boo.Lang.Hash val3 = new Boo.Lang.Hash();
					val3.Add("x", GameObject.Find("but_eye/hand").transform.localPosition.x + 0.1f);
					val3.Add("time", 0.5f);
					val3.Add("islocal", true);
					val3.Add("looptype", "pingpong");
					val3.Add("easetype", "easeInOutSine");
					iTween.MoveTo(GameObject.Find("but_eye/hand"), val3);
				}
			}

			Dictionary<string, string> parms = new Dictionary<string, string>();
			parms["Level"] = this.flurry_level.ToString();
			if (tutorial_state == 1 || tutorial_state == 2)
			{
				FlurryAnalytics.Instance().LogEvent("Tutorial-Eye", parms, false);
			}

		}
	}

	/// <summary>
	/// Each call while the lupa is shown hides the riska_ object numbered by lupe_timer and
	/// schedules itself one second later. Activation at 21 therefore hides riska_21 down to riska_1
	/// over 21 seconds. At 0 the lupa slides out, and LupeOff deactivates it a second later; with
	/// no lupa shown, the call only clears the counter.
	/// </summary>
	public virtual void LupeTimer()
	{
		if (lupa_obj.activeSelf)
		{
			if (lupe_timer > 0)
			{
				this.lupa_isactive = 1;
				GameObject.Find("riska_" + lupe_timer.ToString()).renderer.enabled = false;
				lupe_timer--;
				this.Invoke("LupeTimer", 1);
				return;
			}
			else
			{
				if (GlobalObject.sound_play != 0)
				{
					this.whop_snd.Play();
				}
				Boo.Lang.Hash val = new Boo.Lang.Hash();
				val.Add("x", -12);
				val.Add("time", 0.5f);
				val.Add("islocal", true);
				val.Add("easetype", "easeInSine");
				iTween.MoveTo(this.lupa_obj, val);
				this.Invoke("LupeOff", 1);
				lupa_isactive = 0;
				lupe_timer = 0;
				return;
			}
		}
		else
		{
			lupe_timer = 0;
			return;
		}
	}

	public virtual void LupeOff()
	{
		lupa_obj.SetActive(false);
	}

	/// <summary>
	/// Stops the clock, lowers the music to 0.2, swaps the pause and play buttons, dims, blurs and
	/// sets popupon to 2. The monocle and lupa are hidden but monocle_isactive is kept, so PauseOff
	/// can show the monocle again. Goals go back to the Default layer.
	/// </summary>
	public virtual void PauseOn()
	{
		this.CancelInvoke("Timer");
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("volume", 0.2f);
		val.Add("time", 1);
		iTween.AudioTo(this.fone_snd.gameObject, val);
		GameObject.Find("but_pause").renderer.enabled = false;
		GameObject.Find("but_play").renderer.enabled = true;
		GameObject obj = GameObject.Find("black");
		Boo.Lang.Hash val2 = new Boo.Lang.Hash();
		val2.Add("alpha", 0.4f);
		val2.Add("time", 0.5f);
		val2.Add("easetype", "easeInOutSine");
		iTween.FadeTo(obj, val2);
		popupon = 2;
		this.blur.enabled = true;
		bluron = 2;
		if (monocle_obj.activeSelf)
		{
			this.monocle_obj.SetActive(false);
		}
		if (this.lupa_obj.activeSelf)
		{
			this.lupa_obj.SetActive(false);
		}
		for (int i = 1; i <= 3; i++)
		{
			GameObject goalrad = GameObject.Find("goal_" + i.ToString());
			if (goalrad)
			{
				if (goalrad.renderer.enabled)
				{
					goalrad.layer = LayerMask.NameToLayer("Default");
				}
			}
		}
		this.CancelInvoke("Timer");
	}

	/// <summary>
	/// Restarts the clock with its first tick one second from now, restores full music volume and
	/// sets popupon to 0. It then either replays MonoclOn, which reruns the last zoom step, or
	/// ramps the blur out and removes the dim. The direct Timer call at the end counts one second
	/// at once.
	/// </summary>
	public virtual void PauseOff()
	{
		this.CancelInvoke("Timer");
		InvokeRepeating("Timer", 1, 1);
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("volume", 1);
		val.Add("time", 1);
		iTween.AudioTo(this.fone_snd.gameObject, val);
		popupon = 0;
		if (this.monocle_isactive == 1)
		{
			this.StartCoroutine_Auto(this.MonoclOn());
		}
		else
		{
			this.bluron = 1;
			Boo.Lang.Hash val2 = new Boo.Lang.Hash();
			val2.Add("alpha", 0);
			val2.Add("time", 0.5f);
			val2.Add("easetype", "easeInOutSine");
			iTween.FadeTo(GameObject.Find("black"), val2);
		}
		GameObject.Find("but_pause").renderer.enabled = true;
		GameObject.Find("but_play").renderer.enabled = false;
		GameObject.Find("icon_pause").renderer.enabled = false;
		this.Timer();
	}

	/// <summary>
	/// Acts as a debounce: each call cancels any pending PropsOff and schedules it again by name
	/// after time seconds.
	/// </summary>
	public virtual void PropsOff(float time)
	{
		this.CancelInvoke("PropsOff");
		this.Invoke("PropsOff", time);
	}

	/// <summary>
	/// Slides the props panel back to local x -2.
	/// </summary>
	public virtual void PropsOff()
	{
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("x", -2);
		val.Add("time", 0.5f);
		val.Add("islocal", true);
		val.Add("easetype", "easeInSine");
		iTween.MoveTo(GameObject.Find("prop_back"), val);
	}

	/// <summary>
	/// Reports analytics for the finished level and fades the music. It then destroys this game
	/// object, unloads unused assets and reactivates the main map if one is set.
	/// </summary>
	public virtual void LoadMenu()
	{
		// Pads the level number to three digits: 7 becomes 007, 42 becomes 042 and 123 stays 123.
		String flevel = string.Empty;
		if (flurry_level < 10)
		{
			flevel = "00" + flurry_level;
		}
		else if (flurry_level < 100)
		{
			flevel = "0" + flurry_level;
		}
		else if (flurry_level >= 100)
		{
			flevel = "" + flurry_level;
		}
		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms["Count"] = (this.monocle_scale + 1).ToString();
		parms["Level"] = flevel;
		if (this.monocle_scale >= 0)
		{
			FlurryAnalytics.Instance().LogEvent("Monocle-Used", parms, false);
		}

		parms = new Dictionary<string, string>();
		parms["Count"] = this.lupe_isused.ToString();
		parms["Level"] = flevel;
		if (lupe_isused > 0)
		{
			FlurryAnalytics.Instance().LogEvent("Lupe-Used", parms, false);
		}

		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("volume", 0);
		val.Add("time", 1);
		iTween.AudioTo(this.fone_snd.gameObject, val);
		string result = string.Empty;
		// The result comes from the saved megabonus value, 1 to 4. A prompt exit overrides it with
		// Close, and a time-up, checked last, overrides it with Fail. Any other value leaves the
		// result empty.
		int bonusResult = PlayerPrefs.GetInt("megabonus_" + this.flurry_level);
		if (bonusResult == 1)
		{
			result = "1_Star";
		}
		if (bonusResult == 2)
		{
			result = "2_Stars";
		}
		if (bonusResult == 3)
		{
			result = "3_Stars";
		}
		if (bonusResult == 4)
		{
			result = "Super_Star";
		}
		if (this.flurry_exit == 1)
		{
			result = "Close";
		}
		if (this.flurry_timeup == 1)
		{
			result = "Fail";
		}
		parms = new Dictionary<string, string>();
		parms["Level"] = flevel;
		parms["Result"] = result;
		parms["Attempts"] = GlobalObject.currpoint_try.ToString();
		parms["MissClicks"] = this.flurry_missclicks.ToString();
		parms["LivesCount"] = PlayerPrefs.GetInt("lives").ToString();
		parms["MonoclesCount"] = PlayerPrefs.GetInt("eyes").ToString();
		parms["LupesCount"] = PlayerPrefs.GetInt("lupes").ToString();
		// Time is flurry_timer times 1.4, rounded up to a multiple of ten: a count of 23 gives
		// 32.2, which becomes 40.
		parms["Time"] = (Mathf.Ceil(GlobalObject.flurry_timer*1.4f/10)*10).ToString();
		FlurryAnalytics.Instance().LogEvent("LevelEnd", parms, false);
        
		parms = new Dictionary<string, string>();
		parms["Count"] = PlayerPrefs.GetInt("gamesession").ToString();
		parms["Level"] = flevel;
		FlurryAnalytics.Instance().LogEvent("GameSession", parms, false);
        
		UnityEngine.Object.Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
		if (GlobalObject.main_map)
		{
			GlobalObject.main_map.SetActive(true);
		}
	}

	/// <summary>
	/// Sends the same monocle and lupe analytics as LoadMenu plus a Reload event and counts another
	/// attempt. It then destroys this object and loads the Game scene additively, so a fresh
	/// instance runs Start again.
	/// </summary>
	public virtual void Reload()
	{
		String flevel = string.Empty;
		if (flurry_level < 10)
		{
			flevel = "00" + flurry_level;
		}
		else if (flurry_level < 100)
		{
			flevel = "0" + flurry_level;
		}
		else if (flurry_level >= 100)
		{
			flevel = "" + flurry_level;
		}
		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms["Count"] = (this.monocle_scale + 1).ToString();
		parms["Level"] = flevel;
		if (this.monocle_scale >= 0)
		{
			FlurryAnalytics.Instance().LogEvent("Monocle-Used", parms, false);
		}

		parms = new Dictionary<string, string>();
		parms["Count"] = this.lupe_isused.ToString();
		parms["Level"] = flevel;
		if (lupe_isused > 0)
		{
			FlurryAnalytics.Instance().LogEvent("Lupe-Used", parms, false);
		}
		parms = new Dictionary<string, string>();
		FlurryAnalytics.Instance().LogEvent("Reload", parms, false);
		GlobalObject.currpoint_try = GlobalObject.currpoint_try + 1;
		UnityEngine.Object.Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
		Application.LoadLevelAdditive("Game");
	}

	/// <summary>
	/// Writes the text of the txt child of the popup panel.
	/// </summary>
	public virtual void SetPopupText(string text)
	{
		TextMesh textpop = (TextMesh)GameObject.Find(this.popup_panel + "/txt").GetComponent(typeof(TextMesh));
		textpop.text = text;
	}

	/// <summary>
	/// Points the monocle and lupa materials at the level_fon sprite's texture, so both show the
	/// current level. Inactive objects are not found and are left unchanged.
	/// </summary>
	public virtual void UpdateTextures()
	{
		GameObject fon = GameObject.Find("level_fon");
		SpriteRenderer fonren = (SpriteRenderer)fon.GetComponent(typeof(SpriteRenderer));
		if (GameObject.Find("monocle"))
		{
			GameObject loup = GameObject.Find("monocle");
			loup.renderer.material.mainTexture = fonren.sprite.texture;
		}
		if (GameObject.Find("lupa"))
		{
			GameObject loup = GameObject.Find("lupa");
			loup.renderer.material.mainTexture = fonren.sprite.texture;
		}
	}

	/// <summary>
	/// Pauses, hides the HUD and marks the press as handled before showing the shop.
	/// </summary>
	public virtual void ShowShop()
	{
		this.PauseOn();
		if (GlobalObject.sound_play != 0)
		{
			this.whop_snd.PlayDelayed(0.5f);
		}
		this.state = 1;
		this.OverFonOff();
		// The Shop scene loads additively the first time. After that, the existing panel_shop
		// slides to x 0 after 0.5 seconds, and the close handling slides it back to 15.
		if (GameObject.Find("panel_shop") == null)
		{
			Application.LoadLevelAdditive("Shop");
		}
		else
		{
			Boo.Lang.Hash val = new Boo.Lang.Hash();
			val.Add("x", 0);
			val.Add("time", 0.5f);
			val.Add("delay", 0.5f);
			val.Add("islocal", true);
			val.Add("easetype", "easeOutBack");
			iTween.MoveTo(GameObject.Find("panel_shop"), val);
		}
	}

	/// <summary>
	/// Callback for the message boxes in LoadLevel; it ignores the pressed button.
	/// </summary>
	internal void DialogClosed(string button)
	{
	}

	/// <summary>
	/// Pauses, hides the hints and the pause icon, fills in the localized exit text, hides the HUD
	/// and slides the prompt in after 0.5 seconds.
	/// </summary>
	public virtual void ShowPromt()
	{
		PauseOn();
		GameObject.Find("but_eye/hand").renderer.enabled = false;
		GameObject.Find("but_lupe/hand").renderer.enabled = false;
		GameObject.Find("icon_pause").renderer.enabled = false;
		TextMesh textpop = (TextMesh)GameObject.Find("promt/txt").GetComponent(typeof(TextMesh));
		textpop.text = GlobalObject.Localization("MAIN_EXIT");
        
		if (GlobalObject.sound_play != 0)
		{
			this.whop_snd.PlayDelayed(0.5f);
		}
		this.state = 1;
		this.OverFonOff();
		Boo.Lang.Hash val = new Boo.Lang.Hash();
		val.Add("x", 0);
		val.Add("time", 0.5f);
		val.Add("delay", 0.5f);
		val.Add("islocal", true);
		val.Add("easetype", "easeOutBack");
		iTween.MoveTo(GameObject.Find("promt"), val);
	}

	/// <summary>
	/// Fits the level to the screen aspect ratio, hides and counts the goals, fades the screen in
	/// and finally sets game_started so Update begins handling input.
	/// </summary>
	public virtual void FindCorners()
	{
		float scx = Screen.width;
		float scy = Screen.height;
		float camx = GameObject.Find("level").transform.position.x;
		// Above an aspect ratio of 1.67, such as 1136 by 640 at about 1.78, the side panels go
		// 0.45 inside each edge and that strip is excluded from taps. Otherwise, such as 960 by
		// 640 at 1.5, the level shifts so the left edge of level_fon lines up with the left screen
		// edge.
		if (!(scx / scy <= 1.67f))
		{
			float bright = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.45f;
			GameObject.Find("back_right").transform.position = new Vector3(bright, GameObject.Find("back_right").transform.position.y, GameObject.Find("back_right").transform.position.z);
			float bleft = -Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.45f;
			GameObject.Find("back_left").transform.position = new Vector3(bleft, GameObject.Find("back_left").transform.position.y, GameObject.Find("back_left").transform.position.z);
			rightborder = 0.45f;
		}
		else
		{
			float fonwidth = -Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + GameObject.Find("level_fon").renderer.bounds.size.x / 2;
			GameObject.Find("level").transform.position = new Vector3(fonwidth, GameObject.Find("level").transform.position.y, GameObject.Find("level").transform.position.z);
			rightborder = 0;
		}
		// Each goal present in the level starts hidden and adds one to zombiecount, so a level may
		// have one to three goals.
		if (GameObject.Find("goal_1"))
		{
			GameObject.Find("goal_1").renderer.enabled = false;
			zombiecount++;
		}
		if (GameObject.Find("goal_2"))
		{
			GameObject.Find("goal_2").renderer.enabled = false;
			zombiecount++;
		}
		if (GameObject.Find("goal_3"))
		{
			GameObject.Find("goal_3").renderer.enabled = false;
			zombiecount++;
		}
		EasyFontTextMesh textzombie = (EasyFontTextMesh)GameObject.Find("num_zombies").GetComponent("EasyFontTextMesh");
		textzombie.Text = zombiecount.ToString();
		Resources.UnloadUnusedAssets();
		ScreenFade.Fade(Color.black, 1, 0.0f, 0.5f, 1, true);
		this.game_started = 1;
	}

	/// <summary>
	/// Sets the named layer on the object and on every descendant, walking the children
	/// depth-first.
	/// </summary>
	public virtual void SetLayerRecursively(GameObject obj, string newLayer)
	{
		obj.layer = LayerMask.NameToLayer(newLayer);
		if (obj.transform.childCount > 0)
		{
			foreach (Transform child in obj.transform)
			{
				SetLayerRecursively(child.gameObject, newLayer);
			}
		}
	}
}
