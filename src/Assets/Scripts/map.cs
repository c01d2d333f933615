/*
 * Runs a scrolling level map. Awake adds copies of the maproot prefab when the loader's config has
 * more than 60 or 120 entries, fits the main camera to marker objects, starts one bundle-loading
 * coroutine per ten points and prepares the welcome popup. Update turns drags into clamped
 * vertical camera scrolling and turns short taps into actions chosen by popupon, which records the
 * open overlay. The Show methods dim and blur the map, lower the music and slide the side buttons
 * away before a panel or prompt comes in; BackToMap reverses that. CheckPush calls itself again
 * every second to refill lives and update countdowns.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class map : MonoBehaviour
{
	/// <summary>
	/// Screen position where the current press began. Update compares the release point with it to
	/// tell a tap from a drag, and it hit-tests taps at this point on the UI camera.
	/// </summary>
	private Vector3 savepos;
    /// <summary>
    /// Screen position from the previous drag frame. Each frame the camera moves by the world-space
    /// distance between it and the pointer, and then it is overwritten.
    /// </summary>
    private Vector3 oldpos;
    /// <summary>
    /// Highest camera y allowed while scrolling. FindCorners sets it three units above the position
    /// where the top marker first fits on screen.
    /// </summary>
    private float oldpos_top;
    /// <summary>
    /// Lowest camera y allowed while scrolling. It is the position FindCorners finds where the
    /// bottom marker reaches the screen's lower edge.
    /// </summary>
    private float oldpos_bottom;
    /// <summary>
    /// Shared loader component that holds the level config, lives, sound flag, Facebook flags and
    /// friends list; this script both reads and writes its fields.
    /// </summary>
    private loader GlobalObject;
    /// <summary>
    /// Starts at 0. The first LoadMapObject call for a remote block whose connection check fails
    /// sets it to 1 and returns; while it is 1, the check is skipped.
    /// </summary>
    private int connecterrorstate;
    private Camera CameraUI;
    /// <summary>
    /// Orthographic size that FindCorners leaves after fitting the map to the screen.
    /// </summary>
    private float camsize;
    private float campos;
    /// <summary>
    /// Set to true once friend photos are on the map. It gates the friend-photo hit test and keeps
    /// the Facebook button hidden in OverFonOn. Logout clears it, so Update can show photos again
    /// after the next login.
    /// </summary>
    private bool show_friends;
    /// <summary>
    /// 1 while a panel or prompt opened through a Show method is up, 2 after a level was launched
    /// from the map, otherwise 0. Update consumes 2 on its first frame after the map is active
    /// again.
    /// </summary>
    private int state;
    /// <summary>
    /// Which overlay owns input: 0 none (scrolling and buttons live), 1 text popup, 2 panel or
    /// Facebook login prompt, 50 logout prompt, 51 big prompt, 150 exit prompt. 71 is a short-lived
    /// request telling BlurOn to show the new-collection text.
    /// </summary>
    private int popupon;
    private int loadedmobjs;
    /// <summary>
    /// Blur on the main camera. It is enabled whenever an overlay opens and disabled in BlurOff.
    /// </summary>
    private BlurEffect blur;
    /// <summary>
    /// Click sound, played on button presses when loader.sound_play is nonzero.
    /// </summary>
    private AudioSource but_snd;
    /// <summary>
    /// Whoosh sound, mostly delayed by half a second to match panels that slide in after a 0.5 s
    /// delay.
    /// </summary>
    private AudioSource whop_snd;
    private GameManager gm;

    /// <summary>
    /// Builds the map once at wake, and the order matters. Extra map copies must exist before
    /// lastpoint is looked up, and the top marker must be moved before FindCorners reads it to set
    /// the upper scroll limit.
    /// </summary>
    public virtual void Awake()
    {
        // Every lookup here is by scene object name; if a name does not match, Find returns null
        // and the next member access throws.
        this.gm = (GameManager)GameObject.Find("AllControllers").GetComponent("GameManager");
        this.CameraUI = GameObject.Find("CameraUI").camera;
        this.GlobalObject = (loader)GameObject.Find("loader").GetComponent(typeof(loader));
        // Registers this map object on the loader so other scripts can reach it.
        this.GlobalObject.main_map = this.gameObject;
        this.blur = (BlurEffect)Camera.main.GetComponent(typeof(BlurEffect));
        this.blur.enabled = true;
        this.blur.blurSpread = 0.7f;
        int i;
        // Each maproot copy adds 60 point objects and six map_ sections. Example: with
        // config.Length 130 both blocks run, so maproot_2 holds points 61–120 and map_7–map_12,
        // and maproot_3 holds 121–180 and map_13–map_18.
        if (this.GlobalObject.config.Length > 60)
        {
            var maproot = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("maproot"), new Vector3(0, 0, 0), Quaternion.identity);
            maproot.name = "maproot_2";
            maproot.transform.parent = GameObject.Find("Map").transform;
            // Each copy sits 46.08 units above the previous one in the Map's local space; the
            // third is at 92.16 = 2 × 46.08.
            maproot.transform.localPosition = new Vector3(0, 46.08f, 0);
            // The prefab names its points 1 to 60, so they are renamed right away to keep names
            // unique. Path lookups under maproot_2 work because the copy was renamed first.
            for (i = 1;i <= 60; i++)
            {
                GameObject.Find("maproot_2/Points/" + i.ToString()).name = (60 + i).ToString();
            }
            for (i = 1;i <= 6; i++)
            {
                GameObject.Find("maproot_2/Maps/map_" + i.ToString()).name = "map_" + (6 + i).ToString();
            }
        }
        // Same steps for a third copy. At this point maproot_3 still has the prefab names 1–60 and
        // map_1–map_6, so the paths resolve.
        if (this.GlobalObject.config.Length > 120)
        {
            var maproot = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("maproot"), new Vector3(0, 0, 0), Quaternion.identity);
            maproot.name = "maproot_3";
            maproot.transform.parent = GameObject.Find("Map").transform;
            maproot.transform.localPosition = new Vector3(0, 92.16f, 0);
            for (i = 1;i <= 60; i++)
            {
                GameObject.Find("maproot_3/Points/" + i.ToString()).name = (120 + i).ToString();
            }
            for (i = 1;i <= 6; i++)
            {
                GameObject.Find("maproot_3/Maps/map_" + i.ToString()).name = "map_" + (12 + i).ToString();
            }
        }
        // lastpoint is the point the top marker is placed above: the config length when it is
        // above 100, else 100. Example: length 130 gives 130 (found in maproot_3), length 80 gives
        // 100, and a name that isn't found falls back to 100.
        var lastpoint = 100;
        if (this.GlobalObject.config.Length > 100)
        {
            lastpoint = this.GlobalObject.config.Length;
        }
        if (!GameObject.Find(lastpoint.ToString()))
        {
            lastpoint = 100;
        }
        var toppos = GameObject.Find("top").transform.position;
        // Puts the top marker 0.4 units above the last point; FindCorners then treats it as the
        // upper scroll limit.
        toppos.y = GameObject.Find(lastpoint.ToString()).transform.position.y + 0.4f;
        GameObject.Find("top").transform.position = toppos;
        this.FindCorners();
        // On these exact screen widths the popup and prompt are scaled to 1.1 on x and y.
        if ((Screen.width == 1136) || ((Screen.width == 960) || (Screen.width == 480)))
        {
            GameObject.Find("popup").transform.localScale = new Vector3(1.1f, 1.1f, GameObject.Find("popup").transform.localScale.z);
            GameObject.Find("promt").transform.localScale = new Vector3(1.1f, 1.1f, GameObject.Find("promt").transform.localScale.z);
        }
        // Spins the start object through a full turn every 5 seconds, looping forever at constant
        // speed.
        Hashtable rotateArgs = new Hashtable {
                {
                    "z",
                    -360
                },
                {
                    "time",
                    5
                },
                {
                    "looptype",
                    "loop"
                },
                {
                    "easetype",
                    "linear"
                }
            };
        iTween.RotateAdd(GameObject.Find("start"), rotateArgs);
        this.but_snd = (AudioSource)GameObject.Find("click_snd").GetComponent(typeof(AudioSource));
        this.whop_snd = (AudioSource)GameObject.Find("whop_snd").GetComponent(typeof(AudioSource));
        // Starts one LoadMapObject coroutine for each block of ten points, ceil(lastpoint / 10) in
        // total: 100 gives 10 and 130 gives 13. Coroutine i places its bundle at map_i, and with
        // both copies present those exist up to 18.
        for (i = 1;i <= Mathf.Ceil(lastpoint / 10f); i++)
        {
            this.StartCoroutine_Auto(this.LoadMapObject(i));
        }
        var overfonpos = GameObject.Find("overfon").transform.position;
        // Places overfon 0.6 units beyond the negated right-edge x of the UI camera, and my_foto
        // 0.8 past the right edge. Update later slides my_foto to 0.8 inside that edge once
        // friends are shown.
        overfonpos.x = -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f;
        GameObject.Find("overfon").transform.position = overfonpos;
        var fotopos = GameObject.Find("my_foto").transform.position;
        fotopos.x = this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.8f;
        GameObject.Find("my_foto").transform.position = fotopos;
        // Prepares the welcome text and the idle character sprite for the popup that Start opens.
        // The sprite prefix is woman_ when gm.character is 2, otherwise man_.
        this.SetPopupText(this.GlobalObject.Localization("MAIN_WELCOME"));
        var styleName = "man_";
        if (this.gm.character == 2)
        {
            styleName = "woman_";
        }
        var popupsprren = (SpriteRenderer)GameObject.Find("man").GetComponent(typeof(SpriteRenderer));
        popupsprren.sprite = (Sprite)Resources.Load("Textures/Mans/" + styleName + "idle", typeof(Sprite));
        // Starts the once-per-second lives refresh loop.
        this.CheckPush();
    }

    /// <summary>
    /// Runs after Awake, so the popup already holds the welcome text. BlurOn slides it in and sets
    /// popupon to 1, which blocks scrolling until the popup is tapped away.
    /// </summary>
    public virtual void Start()
    {
        this.BlurOn();
    }

    /// <summary>
    /// Handles input and state each frame. The friend-photo and FBerror blocks at the end run every
    /// frame, with or without input.
    /// </summary>
    public virtual void Update()
    {
        // state 2 means a level was started from this map, and this is the first frame after
        // returning. The new-collection popup opens only when the player advanced from a point
        // that is a multiple of 10: oldpoint 20 with currpoint 21 opens it, oldpoint 20 with
        // currpoint 20 does not.
        if (this.state == 2)
        {
            this.state = 0;
            if ((this.GlobalObject.currpoint > this.GlobalObject.oldpoint) && ((this.GlobalObject.oldpoint % 10) == 0))
            {
                // 71 tells BlurOn to swap in the search sprite and the collection text before it
                // sets popupon to 1.
                this.popupon = 71;
                this.BlurOn();
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            // A press stores its position both as the tap origin and as the drag reference.
            this.savepos = Input.mousePosition;
            this.oldpos = this.savepos;
        }
        if (Input.GetMouseButton(0) && (this.popupon == 0))
        {
            Vector3 scrollpos = Camera.main.transform.position;
            // Moves the camera by the world-space pointer movement since the last frame, inverted
            // so the map follows the finger, then clamps it between the FindCorners limits.
            // Example: a pointer moving 0.5 world units up moves the camera 0.5 down, stopping at
            // oldpos_bottom.
            scrollpos.y = Mathf.Clamp((scrollpos.y + Camera.main.ScreenToWorldPoint(this.oldpos).y) - Camera.main.ScreenToWorldPoint(Input.mousePosition).y, this.oldpos_bottom, this.oldpos_top);
            Camera.main.transform.position = scrollpos;
            this.oldpos = Input.mousePosition;
        }
        // The back key opens the exit prompt only when no overlay is open.
        if (Input.GetKeyDown(KeyCode.Escape) && (this.popupon == 0))
        {
            this.ShowPromtExit();
        }
        // A release counts as a tap only if it lands within 0.2 UI world units of the press point,
        // so a drag never triggers buttons.
        if (Input.GetMouseButtonUp(0) && (this.GlobalObject.GetDistance(this.CameraUI.ScreenToWorldPoint(Input.mousePosition), this.CameraUI.ScreenToWorldPoint(this.savepos)) < 0.2f))
        {
            // UI hits use the press point on the UI camera; map hits use the release point on the
            // main camera, since the map may have scrolled.
            Vector3 uipos = this.CameraUI.ScreenToWorldPoint(this.savepos);
            Vector3 mappos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // popupon 1: any tap closes the text popup.
            if (this.popupon == 1)
            {
                iTween.MoveTo(GameObject.Find("popup"), iTween.Hash("x", 12, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
                this.BackToMap();
            }
            else if ((this.popupon == 50) || (this.popupon == 150))
            {
                // The prompt's yes and no buttons are hit within 0.4 units of their positions.
                bool yes = this.GlobalObject.GetDistance(GameObject.Find("promt/but_yes").transform.position, uipos) < 0.4f;
                if (yes)
                {
                    // 150 is the exit prompt. 50 is the Facebook logout prompt, where yes logs
                    // out, clears the friend photos and slides my_foto back off screen.
                    if (this.popupon == 150)
                    {
                        Application.Quit();
                    }
                    else
                    {
                        this.GlobalObject.FBLogOut();
                        this.HideFriends();
                        this.show_friends = false;
                        iTween.MoveTo(GameObject.Find("my_foto"), iTween.Hash("x", this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.8f, "time", 0.5f, "easetype", "easeInSine"));
                    }
                }
                // Yes or no closes the prompt; a tap anywhere else leaves it open.
                if (yes || (this.GlobalObject.GetDistance(GameObject.Find("promt/but_no").transform.position, uipos) < 0.4f))
                {
                    iTween.MoveTo(GameObject.Find("promt"), iTween.Hash("x", 12, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
                    this.BackToMap();
                }
            }
            else if (this.popupon == 2)
            {
                // popupon 2: only the close button responds. It slides out whichever listed panel
                // sits exactly at x 0, the position panels move to when they are shown.
                if (GameObject.Find("but_close") && (this.GlobalObject.GetDistance(GameObject.Find("but_close").transform.position, uipos) < 0.7f))
                {
                    foreach (string panel in new string[] { "panel_shop", "panel_help", "panel_collections", "panel_bonus", "panel_friends" })
                    {
                        if (GameObject.Find(panel) && (GameObject.Find(panel).transform.position.x == 0))
                        {
                            iTween.MoveTo(GameObject.Find(panel), iTween.Hash("x", 15, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
                        }
                    }
                    this.BackToMap();
                }
            }
            else if (this.popupon == 0)
            {
                // popupon 0: buttons are tested in this order and the first one within 0.7 units
                // wins. The lives button also opens the shop.
                if ((this.GlobalObject.GetDistance(GameObject.Find("but_shop").transform.position, uipos) < 0.7f) || (this.GlobalObject.GetDistance(GameObject.Find("but_lives").transform.position, uipos) < 0.7f))
                {
                    this.ShowShop();
                }
                else if (this.GlobalObject.GetDistance(GameObject.Find("but_props").transform.position, uipos) < 0.7f)
                {
                    // Toggles the props tray: if hidden at a negative local x it slides in to 1,
                    // otherwise back to -2. Either way PropsOff closes it after 3 seconds unless
                    // it is pressed again.
                    if (GameObject.Find("prop_back").transform.localPosition.x < 0)
                    {
                        iTween.MoveTo(GameObject.Find("prop_back"), iTween.Hash("x", 1, "time", 0.5f, "islocal", true, "easetype", "easeOutBack"));
                    }
                    else
                    {
                        iTween.MoveTo(GameObject.Find("prop_back"), iTween.Hash("x", -2, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
                    }
                    this.PropsOff(3);
                }
                else if (this.GlobalObject.GetDistance(GameObject.Find("but_info").transform.position, uipos) < 0.7f)
                {
                    this.ShowHelp();
                }
                else if ((this.GlobalObject.GetDistance(GameObject.Find("but_facebook").transform.position, uipos) < 0.7f) || (this.GlobalObject.GetDistance(GameObject.Find("my_foto").transform.position, uipos) < 0.7f))
                {
                    // The Facebook button and the player's own photo share this branch. When
                    // logged in, it asks to log out. Otherwise it shows the login prompt, starts
                    // the login and arms a 10 s timeout that closes the prompt through FBerror.
                    if (FB.IsLoggedIn)
                    {
                        this.ShowPromtFBout();
                    }
                    else
                    {
                        this.ShowPromtFBin();
                        this.GlobalObject.FBloginPlace = "Map";
                        this.GlobalObject.CallFBLogin();
                        this.Invoke("FaceBookPromtOff", 10);
                    }
                }
                else if (this.GlobalObject.GetDistance(GameObject.Find("but_prize").transform.position, uipos) < 0.7f)
                {
                    // Flags on the loader that the collections panel was opened from the prize
                    // button.
                    this.GlobalObject.prizefrombut = 1;
                    this.ShowPanel("collections", GameObject.Find("panel_collections"));
                }
                else if (this.GlobalObject.GetDistance(GameObject.Find("bonus_star").transform.position, uipos) < 0.7f)
                {
                    this.ShowPanel("bonus", GameObject.Find("panel_bonus"));
                }
                else
                {
                    // Each friend's score is the name of a map point, and its frfoto child is
                    // tested against the map tap within 0.4 units. A hit stores that level on the
                    // loader, destroys any existing panel_friends and loads the friends scene.
                    for (int i = 0; this.show_friends && (i < this.GlobalObject.friends.Count); i++)
                    {
                        string score = Util.GetFriend(this.GlobalObject.friends, i)["score"];
                        GameObject frfoto = GameObject.Find(score + "/frfoto");
                        if ((this.popupon == 0) && frfoto && (this.GlobalObject.GetDistance(frfoto.transform.position, mappos) < 0.4f))
                        {
                            this.GlobalObject.curlevelfriends = int.Parse(score);
                            UnityEngine.Object.Destroy(GameObject.Find("panel_friends"));
                            this.ShowPanel("friends", null);
                        }
                    }
                    // popupon is checked again because a friend-photo hit above has already set it
                    // to 2, so the same tap must not also start a level. Only the current point
                    // can be tapped, and only while it is within the config length.
                    if ((this.popupon == 0) && (this.GlobalObject.currpoint <= this.GlobalObject.config.Length) && (this.GlobalObject.GetDistance(GameObject.Find(this.GlobalObject.currpoint.ToString()).transform.position, mappos) < 0.7f))
                    {
                        // state 2 lets Update show the collection popup when the map comes back.
                        this.state = 2;
                        this.LoadLevel();
                    }
                }
            }
        }
        // Runs when friends become available while show_friends is false. It shows photos on the
        // friends' points and slides my_foto in. If the login prompt is still open (popupon 2), it
        // raises FBerror so the block below closes the prompt in this same frame.
        if (!this.show_friends && FB.IsLoggedIn && (this.GlobalObject.friends != null))
        {
            this.show_friends = true;
            if (this.popupon == 2)
            {
                this.GlobalObject.FBerror = 1;
            }
            iTween.MoveTo(GameObject.Find("my_foto"), iTween.Hash("x", this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.8f, "time", 0.5f, "easetype", "easeOutBack"));
            for (int i = 0; i < this.GlobalObject.friends.Count; i++)
            {
                string score = Util.GetFriend(this.GlobalObject.friends, i)["score"];
                if (GameObject.Find(score + "/frfoto"))
                {
                    GameObject.Find(score + "/frfoto").renderer.enabled = true;
                    GameObject.Find(score + "/frfoto/foto_shadow").renderer.enabled = true;
                }
            }
        }
        // FBerror 1 comes either from a completed login above or from the FaceBookPromtOff
        // timeout. The pending timeout is cancelled and the running prompt tween is stopped so the
        // slide-out doesn't compete with the slide-in.
        if (this.GlobalObject.FBerror == 1)
        {
            this.GlobalObject.FBerror = 0;
            this.CancelInvoke("FaceBookPromtOff");
            iTween.Stop(GameObject.Find("promt"));
            iTween.MoveTo(GameObject.Find("promt"), iTween.Hash("x", 12, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
            this.BackToMap();
        }
    }

    /// <summary>
    /// Opens a panel. With a null panel, the named scene is loaded additively; otherwise the
    /// existing panel slides to x 0 after half a second, while the side buttons leave. popupon 2
    /// means only the close button responds until BackToMap.
    /// </summary>
    public virtual void ShowPanel(string scene, GameObject panel)
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(0.5f);
        }
        iTween.AudioTo(this.GlobalObject.main_music, iTween.Hash("volume", 0.2f, "time", 1));
        this.state = 1;
        this.popupon = 2;
        this.blur.enabled = true;
        iTween.FadeTo(GameObject.Find("black"), iTween.Hash("alpha", 0.4f, "time", 0.5f, "easetype", "easeInOutSine"));
        this.OverFonOff();
        if (panel == null)
        {
            Application.LoadLevelAdditive(scene);
        }
        else
        {
            iTween.MoveTo(panel, iTween.Hash("x", 0, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", "easeOutBack"));
        }
    }

    /// <summary>
    /// Reverses the steps the Show methods share: full music volume, black overlay faded out, side
    /// buttons back and blur off. BlurOff also resets popupon to 0, which re-enables scrolling and
    /// map taps.
    /// </summary>
    public virtual void BackToMap()
    {
        iTween.AudioTo(this.GlobalObject.main_music, iTween.Hash("volume", 1, "time", 1));
        iTween.FadeTo(GameObject.Find("black"), iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeInOutSine"));
        this.OverFonOn();
        this.BlurOff();
        this.state = 0;
    }

    /// <summary>
    /// Loads the decoration bundle for block levnum and places it at the height of map_levnum.
    /// Blocks 1–10 come from StreamingAssets with cache version 1, and blocks from 11 up come from
    /// loader.server with version 2; the cache serves a stored copy only when the version number
    /// matches.
    /// </summary>
    public virtual IEnumerator LoadMapObject(int levnum)
    {
        GameObject gobj = null;
        // Remote blocks stop here when connecterrorstate is 0 and the connection check fails; that
        // first failure sets it to 1.
        if ((levnum >= 11) && ((this.connecterrorstate == 0) && !this.GlobalObject.CheckForInternetConnection()))
        {
            this.connecterrorstate = 1;
            yield break;
        }
        WWW www;
        if ((levnum < 11))
        {
            www = WWW.LoadFromCacheOrDownload(Application.streamingAssetsPath + "/MapObjects/mapobjects_" + levnum.ToString() + ".unity3d", 1);
        }
        else
        {
            www = WWW.LoadFromCacheOrDownload(this.GlobalObject.server + "/mapobjects/mapobjects_" + levnum.ToString() + ".unity3d", 2);
        }
        // Waits until the download or cache read finishes.
        yield return www;
        // Any exception in this block, such as a bad bundle or a missing map_ section, is
        // discarded. That block then has no decoration, and the other coroutines are not affected.
        try
        {
            AssetBundle bundle = www.assetBundle;
            gobj = UnityEngine.Object.Instantiate(bundle.mainAsset) as GameObject;
            gobj.name = "mapobject";
            // Unload(false) frees the bundle's data but keeps the object already instantiated from
            // it.
            bundle.Unload(false);
            www.Dispose();
            this.loadedmobjs = this.loadedmobjs + 1;
            gobj.transform.parent = GameObject.Find("Map").transform;
            // Uses map_levnum's world y as the new object's local y under Map.
            float height = GameObject.Find("map_" + levnum.ToString()).transform.position.y;
            Vector3 gobjpos = gobj.transform.localPosition;
            gobjpos.y = height;
            gobj.transform.localPosition = gobjpos;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Hides the photo on each point named 1 to 999 that is showing one, then drops the friends
    /// list. With friends null, Update shows no photos until the loader provides a list again.
    /// </summary>
    public virtual void HideFriends()
    {
        for (int i = 1;i < 1000; i++)
        {
            GameObject frfoto = GameObject.Find(i.ToString() + "/frfoto");
            if (frfoto && frfoto.renderer.enabled)
            {
                frfoto.renderer.enabled = false;
                GameObject.Find(i.ToString() + "/frfoto/foto_shadow").renderer.enabled = false;
            }
        }
        this.GlobalObject.friends = null;
    }

    /// <summary>
    /// Refreshes lives from the time stored under livespushed and updates the countdown texts. At
    /// the end it schedules itself again one second later.
    /// </summary>
    public virtual void CheckPush()
    {
        System.DateTime pushtime;
        // When the stored string is empty or can't be parsed, pushtime stays DateTime.MinValue.
        System.DateTime.TryParse(PlayerPrefs.GetString("livespushed"), out pushtime);
        int i;
        if (!(PlayerPrefs.GetString("livespushed") == string.Empty))
        {
            // Each of the 15 steps is one life worth timerest minutes. For step i, if pushtime is
            // less than i × timerest minutes away and lives equals 14 − i, the stored lives become
            // 15 − i. Example: timerest 30 and lives 10 match i 4, and a pushtime under 120
            // minutes away gives 11 lives.
            for (i = 14; i >= 0; --i)
                if (((((System.DateTime.Now.AddSeconds(i * this.GlobalObject.timerest * 60) > pushtime) && (this.GlobalObject.lives == (15 - ((i + 1)))))))) 
                {
                    PlayerPrefs.SetInt("lives", 15 - i);
                    // Step 0 means every life is back, so the stored time is cleared and the
                    // pending local notification is cancelled.
                    if (i == 0)
                    {
                        PlayerPrefs.SetString("livespushed", string.Empty);
                        ELANManager.CancelLocalNotification(PlayerPrefs.GetInt("androidpushid"));
                    }
                    // Calls the loader's SetLives after each change to the stored lives.
                    this.GlobalObject.SetLives();
                }
        }
        // The countdown to the next life is the time left to pushtime minus the minutes still owed
        // for the other missing lives. Example: 1 h 35 min 7 s left, 3 missing, timerest 30 gives
        // 95 − 60 = 35, and seconds under 10 get a zero pad, so the text is "35:07".
        var timeleft = pushtime.Subtract(System.DateTime.Now);
        var missinglives = 15 - this.GlobalObject.lives;
        // Countdowns show only while lives are missing and the minutes component of the time left
        // is not negative.
        if ((timeleft.Minutes >= 0) && (missinglives > 0))
        {
            var livestime = ((timeleft.Minutes + (timeleft.Hours * 60)) - ((missinglives - 1) * this.GlobalObject.timerest)).ToString();
            if ((timeleft.Seconds < 10))
            {
                livestime += ":0";
            }
            else
            {
                livestime += ":";
            }
            livestime += timeleft.Seconds.ToString();
            // HUD timer: its text is set and its badge slides to 0.15, but only while the badge
            // isn't already there and no overlay is open.
            if (GameObject.Find("time_lives"))
            {
                if (!((GameObject.Find("lives_back").transform.position.x == 0.15f) || (popupon != 0)))
                {
                    var livestimetxt = (EasyFontTextMesh)GameObject.Find("time_lives").GetComponent("EasyFontTextMesh");
                    livestimetxt.Text = livestime;
                    iTween.ScaleTo(GameObject.Find("time_lives"), new Hashtable {
                                {
                                    "x",
                                    1.2f
                                },
                                {
                                    "y",
                                    1.2f
                                },
                                {
                                    "time",
                                    0.5f
                                },
                                {
                                    "delay",
                                    1.5f
                                },
                                {
                                    "islocal",
                                    true
                                },
                                {
                                    "easetype",
                                    "easeOutBack"
                                }
                            });
                    iTween.MoveTo(GameObject.Find("lives_back"), new Hashtable {
                                {
                                    "x",
                                    0.15f
                                },
                                {
                                    "time",
                                    0.5f
                                },
                                {
                                    "delay",
                                    1
                                },
                                {
                                    "islocal",
                                    true
                                },
                                {
                                    "easetype",
                                    "easeOutBack"
                                }
                            });
                }
            }
            // Shop lives timer, when the shop scene is loaded; its group is shown if hidden.
            if (GameObject.Find("lives"))
            {
                var livestimetxt = (EasyFontTextMesh)GameObject.Find("shop_time_lives").GetComponent("EasyFontTextMesh");
                livestimetxt.Text = livestime;
                if (!GameObject.Find("lives").renderer.enabled)
                {
                    this.GlobalObject.ShowAll(GameObject.Find("lives"));
                }
            }
            // Prompt lives timer: shown at zero lives while the prompt's shop button is visible,
            // otherwise hidden.
            if (GameObject.Find("popup_lives"))
            {
                if ((((this.GlobalObject.lives == 0) && GameObject.Find("but_shop_promt").renderer.enabled)))
                {
                    var livestimetxt = (EasyFontTextMesh)GameObject.Find("popup_time_lives").GetComponent("EasyFontTextMesh");
                    livestimetxt.Text = livestime;
                    if (!GameObject.Find("popup_lives").renderer.enabled)
                    {
                        this.GlobalObject.ShowAll(GameObject.Find("popup_lives"));
                    }
                }
                else
                {
                    if (GameObject.Find("popup_lives").renderer.enabled)
                    {
                        this.GlobalObject.HideAll(GameObject.Find("popup_lives"));
                    }
                }
            }
        }
        else
        {
            // No countdown to show: the HUD timer shrinks and its badge slides to -1.8 unless it
            // is already there, and the shop and prompt timer groups are hidden.
            if (GameObject.Find("time_lives"))
            {
                if ((GameObject.Find("lives_back").transform.position.x != -1.8f))
                {
                    iTween.Stop(GameObject.Find("time_lives"));
                    iTween.ScaleTo(GameObject.Find("time_lives"), new Hashtable {
                                {
                                    "x",
                                    0
                                },
                                {
                                    "y",
                                    0
                                },
                                {
                                    "time",
                                    0.5f
                                },
                                {
                                    "delay",
                                    0
                                },
                                {
                                    "islocal",
                                    true
                                },
                                {
                                    "easetype",
                                    "easeInSine"
                                }
                            });
                    iTween.MoveTo(GameObject.Find("lives_back"), new Hashtable {
                                {
                                    "x",
                                    -1.8f
                                },
                                {
                                    "time",
                                    0.5f
                                },
                                {
                                    "delay",
                                    0.3f
                                },
                                {
                                    "islocal",
                                    true
                                },
                                {
                                    "easetype",
                                    "easeInSine"
                                }
                            });
                }
            }
            if (GameObject.Find("lives") && GameObject.Find("lives").renderer.enabled)
            {
                this.GlobalObject.HideAll(GameObject.Find("lives"));
            }
            if (GameObject.Find("popup_lives") && GameObject.Find("popup_lives").renderer.enabled)
            {
                this.GlobalObject.HideAll(GameObject.Find("popup_lives"));
            }
        }
        // Rescheduling keeps the refresh running once a second.
        Invoke("CheckPush", 1);
    }

    /// <summary>
    /// Sets the text on the object named txt, the popup text that BlurOn shows.
    /// </summary>
    public virtual void SetPopupText(string text)
    {
        var textpop = (TextMesh)GameObject.Find("txt").GetComponent(typeof(TextMesh));
        textpop.text = text;
    }

    /// <summary>
    /// Brings the side buttons back inside the left edge: each moves to the negated right-edge x
    /// plus 0.6, starting 0.1 s apart. Earlier tweens are stopped first so the movements don't
    /// stack.
    /// </summary>
    public virtual void OverFonOn()
    {
        iTween.Stop(GameObject.Find("but_lives"));
        if (!show_friends && GameObject.Find("but_facebook"))
        {
            iTween.Stop(GameObject.Find("but_facebook"));
        }
        iTween.Stop(GameObject.Find("but_shop"));
        iTween.Stop(GameObject.Find("but_props"));
        iTween.Stop(GameObject.Find("bonus_star"));
        // Stop removed the bonus star's wobble, so it is reset to −15° and set to ping-pong to 15°
        // again.
        var starangles = GameObject.Find("bonus_star").transform.eulerAngles;
        starangles.z = -15;
        GameObject.Find("bonus_star").transform.eulerAngles = starangles;
        iTween.RotateTo(GameObject.Find("bonus_star"), new Hashtable {
                    {
                        "z",
                        15
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "islocal",
                        true
                    },
                    {
                        "looptype",
                        "pingpong"
                    },
                    {
                        "easetype",
                        "easeInOutSine"
                    }
                });
        iTween.MoveTo(GameObject.Find("but_lives"), new Hashtable {
                    {
                        "x",
                        -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        iTween.MoveTo(GameObject.Find("but_prize"), new Hashtable {
                    {
                        "x",
                        -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.1f
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        // While friends are shown, the Facebook button stays off screen.
        if (!show_friends)
        {
            iTween.MoveTo(GameObject.Find("but_facebook"), new Hashtable {
                        {
                            "x",
                            -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f
                        },
                        {
                            "time",
                            0.5f
                        },
                        {
                            "delay",
                            0.2f
                        },
                        {
                            "easetype",
                            "easeOutBack"
                        }
                    });
        }
        iTween.MoveTo(GameObject.Find("but_shop"), new Hashtable {
                    {
                        "x",
                        -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.3f
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        iTween.MoveTo(GameObject.Find("but_props"), new Hashtable {
                    {
                        "x",
                        -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.4f
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        // The bonus star moves with the other buttons only when the firststart pref equals 4.
        if ((PlayerPrefs.GetInt("firststart") == 4))
        {
            iTween.MoveTo(GameObject.Find("bonus_star"), new Hashtable {
                        {
                            "x",
                            -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.6f
                        },
                        {
                            "time",
                            0.5f
                        },
                        {
                            "delay",
                            0.2f
                        },
                        {
                            "easetype",
                            "easeOutBack"
                        }
                    });
        }
        // Asks the loader to refresh lives a tenth of a second later.
        this.GlobalObject.Invoke("SetLives", 0.1f);
    }

    /// <summary>
    /// Slides the side buttons 0.6 beyond the negated right-edge x, with the same delays as
    /// OverFonOn. It also closes the props tray and, when the HUD timer exists, shrinks it and
    /// moves its badge to −1.8.
    /// </summary>
    public virtual void OverFonOff()
    {
        iTween.Stop(GameObject.Find("but_lives"));
        iTween.Stop(GameObject.Find("but_shop"));
        iTween.Stop(GameObject.Find("but_props"));
        iTween.Stop(GameObject.Find("bonus_star"));
        iTween.MoveTo(GameObject.Find("but_lives"), new Hashtable {
                    {
                        "x",
                        -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        iTween.MoveTo(GameObject.Find("but_prize"), new Hashtable {
                    {
                        "x",
                        -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.1f
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        iTween.MoveTo(GameObject.Find("but_facebook"), new Hashtable {
                    {
                        "x",
                        -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.2f
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        iTween.MoveTo(GameObject.Find("but_shop"), new Hashtable {
                    {
                        "x",
                        -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.3f
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        iTween.MoveTo(GameObject.Find("but_props"), new Hashtable {
                    {
                        "x",
                        -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.4f
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        if ((PlayerPrefs.GetInt("firststart") == 4))
        {
            iTween.MoveTo(GameObject.Find("bonus_star"), new Hashtable {
                        {
                            "x",
                            -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 0.6f
                        },
                        {
                            "time",
                            0.5f
                        },
                        {
                            "delay",
                            0.2f
                        },
                        {
                            "easetype",
                            "easeOutBack"
                        }
                    });
        }
        iTween.MoveTo(GameObject.Find("prop_back"), new Hashtable {
                    {
                        "x",
                        -2
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "islocal",
                        true
                    },
                    {
                        "easetype",
                        "easeInSine"
                    }
                });
        if (GameObject.Find("time_lives"))
        {
            iTween.Stop(GameObject.Find("time_lives"));
            iTween.Stop(GameObject.Find("lives_back"));
            iTween.ScaleTo(GameObject.Find("time_lives"), new Hashtable {
                        {
                            "x",
                            0
                        },
                        {
                            "y",
                            0
                        },
                        {
                            "time",
                            0.5f
                        },
                        {
                            "islocal",
                            true
                        },
                        {
                            "easetype",
                            "easeInSine"
                        }
                    });
            iTween.MoveTo(GameObject.Find("lives_back"), new Hashtable {
                        {
                            "x",
                            -1.8f
                        },
                        {
                            "time",
                            0.5f
                        },
                        {
                            "islocal",
                            true
                        },
                        {
                            "easetype",
                            "easeInSine"
                        }
                    });
        }
    }

    /// <summary>
    /// Restarts the props auto-close timer. A pending call is cancelled before a new one is
    /// scheduled, so repeated presses keep the tray open for the given time after the last press.
    /// </summary>
    public virtual void PropsOff(float time)
    {
        CancelInvoke("PropsOff");
        Invoke("PropsOff", time);
    }

    /// <summary>
    /// Slides the props tray back to local x −2.
    /// </summary>
    public virtual void PropsOff()
    {
        iTween.MoveTo(GameObject.Find("prop_back"), new Hashtable {
                    {
                        "x",
                        -2
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "islocal",
                        true
                    },
                    {
                        "easetype",
                        "easeInSine"
                    }
                });
    }

    /// <summary>
    /// Fits the main camera to the map markers. The first loop changes the orthographic size in 0.1
    /// steps so the left marker sits near screen x 0, and raises the camera 0.001 at a time until
    /// the bottom marker drops to the screen's bottom edge; that y becomes the lower scroll limit.
    /// </summary>
    public virtual void FindCorners()
    {
        while ((Camera.main.WorldToScreenPoint(GameObject.Find("bottom").transform.position).y > 0))
        {
            if ((Camera.main.WorldToScreenPoint(GameObject.Find("left").transform.position).x < 0))
            {
                Camera.main.orthographicSize = Camera.main.orthographicSize + 0.1f;
            }
            if ((Camera.main.WorldToScreenPoint(GameObject.Find("left").transform.position).x > 0))
            {
                Camera.main.orthographicSize = Camera.main.orthographicSize - 0.1f;
            }
            if ((Camera.main.WorldToScreenPoint(GameObject.Find("bottom").transform.position).y > 0))
            {
                var camerapos = Camera.main.transform.position;
                camerapos.y = camerapos.y + 0.001f;
                Camera.main.transform.position = camerapos;
            }
        }
        this.oldpos_bottom = Camera.main.transform.position.y;
        // Raises the camera until the top marker is no higher than the screen height; that y plus
        // 3 becomes the upper limit. The camera then goes back to the lower limit.
        while ((Camera.main.WorldToScreenPoint(GameObject.Find("top").transform.position).y > Screen.height))
        {
            var camerapos = Camera.main.transform.position;
            camerapos.y = camerapos.y + 0.001f;
            Camera.main.transform.position = camerapos;
        }
        this.oldpos_top = Camera.main.transform.position.y + 3;
        var bottompos = Camera.main.transform.position;
        bottompos.y = this.oldpos_bottom;
        Camera.main.transform.position = bottompos;
        this.camsize = Camera.main.orthographicSize;
    }

    /// <summary>
    /// Slides the text popup in, dims the map and sets popupon to 1. If popupon was 71, the sprite
    /// and text are first switched to the new-collection version, so callers set 71 before calling.
    /// </summary>
    public virtual void BlurOn()
    {
        var styleName = "man_";
        if (this.gm.character == 2)
        {
            styleName = "woman_";
        }
        if (popupon == 71)
        {
            var popupsprren = (SpriteRenderer)GameObject.Find("man").GetComponent(typeof(SpriteRenderer));
            popupsprren.sprite = (Sprite)Resources.Load("Textures/Mans/" + styleName + "search", typeof(Sprite));
            this.SetPopupText(this.GlobalObject.Localization("MAIN_NEWCOLLECTION"));
        }
        this.popupon = 1;
        this.blur.enabled = true;
        if (this.GlobalObject.sound_play != 0)
        {
            this.whop_snd.Play();
        }
        iTween.MoveTo(GameObject.Find("popup"), new Hashtable {
                    {
                        "x",
                        0
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "islocal",
                        true
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        iTween.FadeTo(GameObject.Find("black"), new Hashtable {
                    {
                        "alpha",
                        0.4f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "easetype",
                        "easeInOutSine"
                    }
                });
    }

    /// <summary>
    /// Turns the blur off and hands input back to the map by setting popupon to 0.
    /// </summary>
    public virtual void BlurOff()
    {
        this.blur.blurSpread = 0;
        this.blur.enabled = false;
        this.popupon = 0;
    }

    /// <summary>
    /// Opens the shop the same way ShowPanel opens a panel: it loads the Shop scene additively if
    /// panel_shop is not found, otherwise it slides panel_shop back to x 0.
    /// </summary>
    public virtual void ShowShop()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.whop_snd.PlayDelayed(0.5f);
        }
        iTween.AudioTo(this.GlobalObject.main_music, new Hashtable {
                    {
                        "volume",
                        0.2f
                    },
                    {
                        "time",
                        1
                    }
                });
        this.state = 1;
        this.popupon = 2;
        this.blur.enabled = true;
        iTween.FadeTo(GameObject.Find("black"), new Hashtable {
                    {
                        "alpha",
                        0.4f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "easetype",
                        "easeInOutSine"
                    }
                });
        this.OverFonOff();
        if (GameObject.Find("panel_shop") == null)
        {
            Application.LoadLevelAdditive("Shop");
        }
        else
        {
            iTween.MoveTo(GameObject.Find("panel_shop"), new Hashtable {
                        {
                            "x",
                            0
                        },
                        {
                            "time",
                            0.5f
                        },
                        {
                            "delay",
                            0.5f
                        },
                        {
                            "islocal",
                            true
                        },
                        {
                            "easetype",
                            "easeOutBack"
                        }
                    });
        }
    }

    /// <summary>
    /// Opens help. It loads the help scene additively if panel_help isn't found, otherwise it
    /// slides the existing panel in.
    /// </summary>
    public virtual void ShowHelp()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(0.5f);
        }
        iTween.AudioTo(this.GlobalObject.main_music, new Hashtable {
                    {
                        "volume",
                        0.2f
                    },
                    {
                        "time",
                        1
                    }
                });
        this.popupon = 2;
        this.blur.enabled = true;
        iTween.FadeTo(GameObject.Find("black"), new Hashtable {
                    {
                        "alpha",
                        0.4f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "easetype",
                        "easeInOutSine"
                    }
                });
        this.OverFonOff();
        if (GameObject.Find("panel_help") == null)
        {
            Application.LoadLevelAdditive("help");
        }
        else
        {
            iTween.MoveTo(GameObject.Find("panel_help"), new Hashtable {
                        {
                            "x",
                            0
                        },
                        {
                            "time",
                            0.5f
                        },
                        {
                            "delay",
                            0.5f
                        },
                        {
                            "islocal",
                            true
                        },
                        {
                            "easetype",
                            "easeOutBack"
                        }
                    });
        }
    }

    /// <summary>
    /// Shows the big prompt instead of the normal one. The small frame, yes/no and fb_top renderers
    /// are disabled, promt_big is shown and popupon becomes 51.
    /// </summary>
    public virtual void ShowPromtMegaBoom()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(0.5f);
        }
        iTween.AudioTo(this.GlobalObject.main_music, new Hashtable {
                    {
                        "volume",
                        0.2f
                    },
                    {
                        "time",
                        1
                    }
                });
        var textpop = (TextMesh)GameObject.Find("promt/txt").GetComponent(typeof(TextMesh));
        textpop.text = this.GlobalObject.Localization("MAIN_MEGABOOM");
        GameObject.Find("promt").renderer.enabled = false;
        GameObject.Find("promt/but_yes").renderer.enabled = false;
        GameObject.Find("promt/but_no").renderer.enabled = false;
        GameObject.Find("promt/fb_top").renderer.enabled = false;
        this.GlobalObject.ShowAll(GameObject.Find("promt_big"));
        this.popupon = 51;
        this.blur.enabled = true;
        iTween.FadeTo(GameObject.Find("black"), new Hashtable {
                    {
                        "alpha",
                        0.4f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "easetype",
                        "easeInOutSine"
                    }
                });
        this.OverFonOff();
        iTween.MoveTo(GameObject.Find("promt"), new Hashtable {
                    {
                        "x",
                        0
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.5f
                    },
                    {
                        "islocal",
                        true
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
    }

    /// <summary>
    /// Logout confirmation: the full prompt with yes/no and the Facebook header, with promt_big
    /// hidden. popupon 50 routes Update's yes tap to the logout.
    /// </summary>
    public virtual void ShowPromtFBout()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(0.5f);
        }
        iTween.AudioTo(this.GlobalObject.main_music, new Hashtable {
                    {
                        "volume",
                        0.2f
                    },
                    {
                        "time",
                        1
                    }
                });
        var textpop = (TextMesh)GameObject.Find("promt/txt").GetComponent(typeof(TextMesh));
        textpop.text = this.GlobalObject.Localization("MAIN_FACEBOOKLOGOUT");
        GameObject.Find("promt").renderer.enabled = true;
        GameObject.Find("promt/but_yes").renderer.enabled = true;
        GameObject.Find("promt/but_no").renderer.enabled = true;
        GameObject.Find("promt/fb_top").renderer.enabled = true;
        this.GlobalObject.HideAll(GameObject.Find("promt_big"));
        this.state = 1;
        this.popupon = 50;
        this.blur.enabled = true;
        iTween.FadeTo(GameObject.Find("black"), new Hashtable {
                    {
                        "alpha",
                        0.4f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "easetype",
                        "easeInOutSine"
                    }
                });
        this.OverFonOff();
        iTween.MoveTo(GameObject.Find("promt"), new Hashtable {
                    {
                        "x",
                        0
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.5f
                    },
                    {
                        "islocal",
                        true
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
    }

    /// <summary>
    /// Exit confirmation: yes/no without the Facebook header. popupon 150 makes yes quit the
    /// application.
    /// </summary>
    public virtual void ShowPromtExit()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(0.5f);
        }
        iTween.AudioTo(this.GlobalObject.main_music, new Hashtable {
                    {
                        "volume",
                        0.2f
                    },
                    {
                        "time",
                        1
                    }
                });
        var textpop = (TextMesh)GameObject.Find("promt/txt").GetComponent(typeof(TextMesh));
        textpop.text = this.GlobalObject.Localization("MAIN_EXIT");
        GameObject.Find("promt").renderer.enabled = true;
        GameObject.Find("promt/but_yes").renderer.enabled = true;
        GameObject.Find("promt/but_no").renderer.enabled = true;
        GameObject.Find("promt/fb_top").renderer.enabled = false;
        this.GlobalObject.HideAll(GameObject.Find("promt_big"));
        this.state = 1;
        this.popupon = 150;
        this.blur.enabled = true;
        iTween.FadeTo(GameObject.Find("black"), new Hashtable {
                    {
                        "alpha",
                        0.4f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "easetype",
                        "easeInOutSine"
                    }
                });
        this.OverFonOff();
        iTween.MoveTo(GameObject.Find("promt"), new Hashtable {
                    {
                        "x",
                        0
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.5f
                    },
                    {
                        "islocal",
                        true
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
    }

    /// <summary>
    /// Login-in-progress prompt with only the Facebook header and no buttons. With popupon 2 it
    /// closes through FBerror, set either by a completed login in Update or by the 10 s
    /// FaceBookPromtOff timeout.
    /// </summary>
    public virtual void ShowPromtFBin()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(0.5f);
        }
        iTween.AudioTo(this.GlobalObject.main_music, new Hashtable {
                    {
                        "volume",
                        0.2f
                    },
                    {
                        "time",
                        1
                    }
                });
        var textpop = (TextMesh)GameObject.Find("promt/txt").GetComponent(typeof(TextMesh));
        textpop.text = this.GlobalObject.Localization("MAIN_FACEBOOKLOGIN");
        GameObject.Find("promt/but_yes").renderer.enabled = false;
        GameObject.Find("promt/but_no").renderer.enabled = false;
        GameObject.Find("promt/fb_top").renderer.enabled = true;
        GameObject.Find("promt").renderer.enabled = true;
        this.GlobalObject.HideAll(GameObject.Find("promt_big"));
        this.state = 1;
        this.popupon = 2;
        this.blur.enabled = true;
        iTween.FadeTo(GameObject.Find("black"), new Hashtable {
                    {
                        "alpha",
                        0.4f
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "easetype",
                        "easeInOutSine"
                    }
                });
        this.OverFonOff();
        iTween.MoveTo(GameObject.Find("promt"), new Hashtable {
                    {
                        "x",
                        0
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        0.5f
                    },
                    {
                        "islocal",
                        true
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
    }

    /// <summary>
    /// Timeout target scheduled by Update. Raising FBerror makes the next Update close the login
    /// prompt.
    /// </summary>
    public virtual void FaceBookPromtOff()
    {
        GlobalObject.FBerror = 1;
    }

    /// <summary>
    /// Leaves the map for a level: blur off, this map object deactivated so its Update stops, and
    /// the Game scene loaded on top of the current one.
    /// </summary>
    public virtual void LoadLevel()
    {
        this.blur.enabled = false;
		this.gameObject.SetActive(false);
        Application.LoadLevelAdditive("Game");
    }

    public virtual void Main()
    {
    }

}
