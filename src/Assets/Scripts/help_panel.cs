/*
 * Runs a swipeable help panel attached to the UI camera. Start slides the panel in and starts the
 * LoadHelp coroutine. LoadHelp downloads one asset bundle per help page, lays the pages 10 units
 * apart under "hparent", and builds a row of page dots plus a "page_on" marker. Once every page
 * has loaded, Update turns horizontal drags into moves of "hparent" and updates the help text. The
 * field state blocks further swipes until StateOff, invoked 0.6 s later, moves the marker to the
 * new dot. LateUpdate clips "CameraPan" each frame to the screen area between the panel's left and
 * right edges.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class help_panel : MonoBehaviour {

    /// <summary>
    /// Number of pages that LoadHelp fetches and that swipes can reach; it also sets the spacing of
    /// the dot row.
    /// </summary>
    private int help_pages = 5;
    /// <summary>
    /// Counts pages that LoadHelp has instantiated; swiping stays disabled until it equals
    /// help_pages.
    /// </summary>
    private int loaded_help_pages;
    private Camera CameraUI;
    private loader GlobalObject;
    private bool loaded;
    
    private Vector3 savepos;
    private float panpos;
    private int state; // 0 - idle, 1 - move
    /// <summary>
    /// Zero-based index of the page in view; the help text uses visible_help+1.
    /// </summary>
    private int visible_help;
    
    private Transform panelpos;
    private Transform pan_left;
    private Transform pan_right;
    
    private GameObject hparent;
    
    private GameObject closebut;
    private GameManager gm;
    
    public virtual void Start() {
        GameObject ac = GameObject.Find("AllControllers");
        gm = (GameManager)ac.GetComponent("GameManager");
        
        Debug.Log("help...................................");
        CameraUI = GameObject.Find("CameraUI").camera;
        GlobalObject = (loader)GameObject.Find("loader").GetComponent(typeof(loader));
        closebut = GameObject.Find(gameObject.name + "/but_close");
        hparent = GameObject.Find("hparent");
        
        // Parenting to the UI camera makes the later local moves and the z of 1 relative to that
        // camera.
        gameObject.transform.parent = CameraUI.transform;
        Vector3 lpos = gameObject.transform.localPosition;
        lpos.z = 1;
        gameObject.transform.localPosition = lpos;
        pan_left = GameObject.Find(gameObject.name + "/panel_left").transform;
        pan_right = GameObject.Find(gameObject.name + "/panel_right").transform;
        panelpos = gameObject.transform;
        
        // The panel starts at world x 14 and tweens to local x 0 after a 0.5 s delay, so it slides
        // in from the right.
        Vector3 pos = gameObject.transform.position;
        pos.x = 14;
        gameObject.transform.position = pos;
        iTween.MoveTo(gameObject, new Hashtable {{"x", 0}, {"time", 0.5f}, {"delay", 0.5f}, {"islocal", true}, {"easetype", "easeOutBack"}});
        StartCoroutine(LoadHelp());
    }
    
    public virtual void Update() {
        // Input and the close button are handled only while the panel's world x is exactly 0,
        // which is where the slide-in ends; at any other x the close button is hidden.
        if (panelpos.position.x == 0) {
            if (Input.GetMouseButtonDown(0)) {
                // The press position is the reference point for measuring how far a drag has
                // moved.
                savepos = Input.mousePosition;
            }
            
            if (Input.GetMouseButton(0) && state == 0 && loaded_help_pages == help_pages) {
                // A drag of more than 1 world unit to the left moves to the next page, unless the
                // last page is already shown.
                if (!(CameraUI.ScreenToWorldPoint(savepos).x-CameraUI.ScreenToWorldPoint(Input.mousePosition).x <= 1) && visible_help < help_pages-1) {
                    // Pages sit 10 units apart (see LoadHelp), so shifting the parent by 10 brings
                    // the next page into view.
                    iTween.MoveTo(hparent, new Hashtable {{"x", hparent.transform.localPosition.x-10}, {"time", 0.5f}, {"islocal", true}, {"easetype", "easeInOutSine"}});
                    // Resetting savepos makes the right-swipe check below see a zero difference,
                    // so both branches cannot fire in one frame.
                    savepos = Input.mousePosition;
                    state = 1;
                    visible_help += 1;
                    
                    ((TextMesh) GameObject.Find("panel_help/help_info").GetComponent(typeof(TextMesh)))
                        .text = GlobalObject.LocalizationHelp("MAIN_HELPTXT", visible_help+1);
                    
                    // The 0.6 s delay is longer than the 0.5 s tween, so a new swipe cannot start
                    // while the pages are still moving.
                    Invoke("StateOff", 0.6f);
                    // The marker shrinks while the pages move and grows again in StateOff at its
                    // new dot.
                    iTween.ScaleTo(GameObject.Find("panel_help/page_on"), new Hashtable {{"x", 0.1f}, {"y", 0.1f}, {"time", 0.5f}, {"islocal", true}, {"easetype", "easeInSine"}});
                }
                
                // The mirror case: a drag of more than 1 unit to the right goes back a page,
                // unless the first page is shown.
                if (!(CameraUI.ScreenToWorldPoint(savepos).x-CameraUI.ScreenToWorldPoint(Input.mousePosition).x >= -1) && visible_help > 0) {
                    iTween.MoveTo(hparent, new Hashtable {{"x", hparent.transform.localPosition.x+10}, {"time", 0.5f}, {"islocal", true}, {"easetype", "easeInOutSine"}});
                    savepos = Input.mousePosition;
                    state = 1;
                    visible_help -= 1;
                    ((TextMesh) GameObject.Find("panel_help/help_info").GetComponent(typeof(TextMesh)))
                        .text = GlobalObject.LocalizationHelp("MAIN_HELPTXT", visible_help+1);
                    
                    Invoke("StateOff", 0.6f);
                    iTween.ScaleTo(GameObject.Find("panel_help/page_on"), new Hashtable {{"x", 0.1f}, {"y", 0.1f}, {"time", 0.5f}, {"islocal", true}, {"easetype", "easeInSine"}});
                }
            }
            
            // Each time the panel comes back to x 0, the button is switched on and scaled up from
            // 0.1 to a scale of 1.
            if (!closebut.activeSelf) {
                closebut.SetActive(true);
                Vector3 scale = closebut.transform.localScale;
                scale.x = 1;
                closebut.transform.localScale = scale;
                scale = closebut.transform.localScale;
                scale.y = 1;
                closebut.transform.localScale = scale;
                iTween.ScaleFrom(closebut, new Hashtable {
                    {"x", 0.1f},
                    {"y", 0.1f},
                    {"time", 0.5f},
                    {"islocal", true},
                    {"easetype", "easeOutBack"}
                });
            }
        } else {
            closebut.SetActive(false);
        }
    }
    
    public virtual void LateUpdate() {
    	// Turns pan_left's screen x into a viewport x and uses the viewport distance between the
    	// two edges as the width, so "CameraPan" draws only across the panel.
    	GameObject.Find(gameObject.name + "/CameraPan").camera.rect = convertCameraRect(CameraUI.WorldToScreenPoint(pan_left.position).x, 0f, CameraUI.WorldToViewportPoint(pan_right.position).x-CameraUI.WorldToViewportPoint(pan_left.position).x, 0f);
    }
    
    public virtual void StateOff() {
        state = 0;
        // Centres the dot row on 0 with 0.2 spacing; with 5 pages, page 0 gives 0 - 0.4 = -0.4,
        // page 2 gives 0 and page 4 gives 0.4.
        float delta = visible_help*0.2f - (help_pages-1)*0.2f/2;
        Vector3 pagePos = GameObject.Find("panel_help/page_on").transform.localPosition;
        pagePos.x = delta;
        GameObject.Find("panel_help/page_on").transform.localPosition = pagePos;
        
        iTween.ScaleTo(GameObject.Find("panel_help/page_on"),
            new Hashtable {
                {"x", 1.2f},
                {"y", 1.2f},
                {"time", 0.5f},
                {"islocal", true},
                {"easetype", "easeOutBack"}
            }
        );
    }
    
    /// <summary>
    /// Loads pages one at a time, so loaded_help_pages rises gradually and swiping waits for the
    /// last one.
    /// </summary>
    public virtual IEnumerator LoadHelp() {
        string chr = "_m";
        // Bundle names take a "_m" or "_f" suffix for the first three pages only; from page 4 on,
        // chr is empty, e.g. "help_2_f" but "help_5".
        if (gm.character==2) {
            chr = "_f";
        }
        
        int cc = 0;
        
        while (!(cc >= help_pages)) {
            GameObject gobj= null;
            int colnum = cc+1;
            if (colnum>3) {
                chr = string.Empty;
            }
            WWW www = WWW.LoadFromCacheOrDownload(Application.streamingAssetsPath + "/Help/help_" + colnum.ToString() + chr + ".unity3d", 1);
            // Yielding the WWW pauses the coroutine until the bundle is available.
            yield return www;
            AssetBundle bundle = www.assetBundle;
            gobj = UnityEngine.Object.Instantiate(bundle.mainAsset) as GameObject;
            gobj.name = "help_" + colnum.ToString();
            // Unload(false) frees the bundle but keeps the instantiated copy.
            bundle.Unload(false);
            www.Dispose();
            
            gobj.transform.parent = GameObject.Find("hparent").transform;
            GlobalObject.SetLayerRecursively(gobj, LayerMask.NameToLayer("HelpPanel"));
            // set position
            Vector3 gpos = gobj.transform.localPosition;
            gpos.y = gpos.y + 0.1f;
            // The x of cc*10 matches the 10-unit step in Update.
            gpos.x = cc*10;
            gpos.z = -0.1f;
            gobj.transform.localPosition = gpos;
            
            // create page
            GameObject page = new GameObject();
            page.AddComponent(typeof(SpriteRenderer));
            ((SpriteRenderer) page.GetComponent(typeof(SpriteRenderer))).sprite = (Sprite) Resources.Load("Textures/page_off", typeof(Sprite));
            page.transform.parent = gameObject.transform;
            GlobalObject.SetLayerRecursively(page, LayerMask.NameToLayer("HelpPanel"));
            page.name = "page_" + colnum.ToString();
            
            // Same formula as in StateOff, so each dot sits where the marker lands for that page.
            float delta = cc*0.2f - (help_pages-1) * 0.2f/2;
            
            Vector3 ppos = page.transform.localPosition;
            ppos.x = delta;
            ppos.y = -2.7f;
            // set position of page
            ppos.z = -0.1f;
            page.transform.localPosition = ppos;
            
            iTween.ScaleTo(page,
                new Hashtable {
                    {"x", 1.2f},
                    {"y", 1.2f},
                    {"time", 0.5f},
                    {"islocal", true},
                    {"easetype", "easeOutBack"}
                }
            );
            
            // The first page's text is set as soon as it loads, before any swipe.
            if (cc==0) {
                ((TextMesh) GameObject.Find("panel_help/help_info").GetComponent(typeof(TextMesh)))
                    .text = GlobalObject.LocalizationHelp("MAIN_HELPTXT", 1);
            }
            
            loaded_help_pages += 1;
            cc++;
        }
        
        // The marker is created after all the dots, at the first dot's position (-0.4 with 5
        // pages), with a z that differs from theirs.
        GameObject pageOn = new GameObject();
        pageOn.AddComponent(typeof(SpriteRenderer));
        ((SpriteRenderer) pageOn.GetComponent(typeof(SpriteRenderer))).sprite = (Sprite) Resources.Load("Textures/page_on", typeof(Sprite));
        pageOn.transform.parent = gameObject.transform;
        GlobalObject.SetLayerRecursively(pageOn, LayerMask.NameToLayer("HelpPanel"));
        pageOn.name = "page_on";
        
        float delta1 = -((help_pages-1) * 0.2f)/2;
        
        Vector3 onpos = pageOn.transform.localPosition;
        onpos.x = delta1;
        onpos.y = -2.7f;
        // set position of page_on
        onpos.z = -0.2f;
        pageOn.transform.localPosition = onpos;
        
        iTween.ScaleTo(pageOn,
            new Hashtable {
                {"x", 1.2f},
                {"y", 1.2f},
                {"time", 0.5f},
                {"islocal", true},
                {"easetype", "easeOutBack"}
            }
        );
    }
    
    public virtual Rect convertCameraRect(float lx, float ly, float w, float h) {
		// Only the x offset is converted from pixels; the height is fixed at 1 and h is ignored.
		lx = lx/Screen.width;
		ly = ly/Screen.height;
        return new Rect(lx, ly, w, 1f);
	}
    
    public virtual void Main() {
    }
}
