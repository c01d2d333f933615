/*
 * Runs a paged collections panel that slides in under the UI camera, loads one asset bundle per
 * ten-item collection, and lets the player swipe between collections. Start tweens the panel into
 * place and starts LoadCollections, which builds collection rows under cparent and page dots, then
 * calls updateCollection to colour reached items. Update only acts once the panel's world x is
 * exactly 0, and steps through the firstview stages: scroll to the last page, reload when the
 * panel returns, and swipe left or right. The state flag blocks new swipes until StateOff runs
 * after each tween.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class collections_panel : MonoBehaviour {
	private Camera CameraUI;
	private loader GlobalObject;
	/// <summary>
	/// Zero-based index of the next collection for LoadCollections to build, so a repeat call only
	/// adds new ones.
	/// </summary>
	private int loaded;
	/// <summary>
	/// Item count reached, clamped to config.Length; pages are Ceil(allpages/10), e.g. 23 gives 3.
	/// </summary>
	private int allpages;
	private Vector3 savepos;
	private float panpos;
	/// <summary>
	/// 1 while a cparent scroll tween is running, 0 once StateOff lets swipes through again.
	/// </summary>
	private int state;
	/// <summary>
	/// Stage flag: updateCollection sets 0, the scroll to the last page sets 1, the panel moving
	/// off x=0 sets 2, and the reload on return sets 3.
	/// </summary>
	private int firstview = -1;
	/// <summary>
	/// Zero-based index of the collection on screen; cparent sits at -visible_collection*10.
	/// </summary>
	private int visible_collection;
	private int lastcollection;
	private Transform panelpos;
	private Transform pan_left;
	private Transform pan_right;
	private GameObject cparent; 
	private GameObject closebut;
	/// <summary>
	/// The panel starts at world x=14 and tweens to local x=0 after 0.5s, and Update waits for that
	/// x=0 before doing anything.
	/// </summary>
	public virtual void Start () {
		Debug.Log("collections...................................");
		CameraUI = GameObject.Find("CameraUI").camera;
		GlobalObject = (loader)GameObject.Find("loader").GetComponent(typeof(loader));
		closebut = GameObject.Find(gameObject.name + "/but_close");
		cparent = GameObject.Find("cparent");
		gameObject.transform.parent = CameraUI.transform;
		Vector3 panellocal = gameObject.transform.localPosition;
		panellocal.z = 1;
		gameObject.transform.localPosition = panellocal;
		pan_left = GameObject.Find(gameObject.name + "/panel_left").transform;
		pan_right = GameObject.Find(gameObject.name + "/panel_right").transform;
		panelpos = gameObject.transform;
		Vector3 startpos = gameObject.transform.position;
		startpos.x = 14;
		gameObject.transform.position = startpos;
		closebut.SetActive(false);
		iTween.MoveTo(gameObject, new Hash{{"x",0},{"time",0.5f},{"delay",0.5f},{"islocal",true},{"easetype","easeOutBack"}});
		StartCoroutine(LoadCollections());

	}
	public virtual void Update () {
		if(panelpos.position.x == 0){
			if(Input.GetMouseButtonDown(0))
			savepos = Input.mousePosition;
			if(firstview == 2){
				firstview = 3;
				iTween.ScaleTo(GameObject.Find("panel_collections/page_on"),new Hash{{"x",0.1f},{"y",0.1f},{"time",0},{"islocal",true},{"easetype","easeInSine"}});
				StartCoroutine(LoadCollections());
			}
			// First arrival after updateCollection: with allpages=23, cparent tweens to
			// x=-(3-1)*10=-20 and visible_collection becomes 2, and text and swipes resume after
			// 1.6s, once the 1s delay and 0.5s tween are done.
			if(firstview == 0){
				firstview = 1;
				iTween.MoveTo(cparent,new Hash{{"x",-(Mathf.Ceil((float)allpages/10)-1)*10},{"time",0.5f},{"delay",1},{"islocal",true},{"easetype","easeInOutSine"}});
				state = 1; 
				visible_collection = (int)(Mathf.Ceil((float)allpages/10)-1);
				if(visible_collection > Mathf.Ceil((float)GlobalObject.config.Length/10)) visible_collection--;
				Invoke("updateText",1.6f);
				Invoke("StateOff",1.6f);
			}
			// A drag of more than one world unit from savepos moves one collection; resetting
			// savepos means the next step needs a fresh one-unit drag.
			if(Input.GetMouseButton(0) && state == 0){
				// Dragging left shows the next collection, up to the last page index
				// Ceil(allpages/10)-1.
				if(CameraUI.ScreenToWorldPoint(savepos).x-CameraUI.ScreenToWorldPoint(Input.mousePosition).x>1 && visible_collection < Mathf.Ceil((float)allpages/10)-1){
					iTween.MoveTo(cparent,new Hash{{"x",cparent.transform.localPosition.x-10},{"time",0.5f},{"islocal",true},{"easetype","easeInOutSine"}});
					savepos = Input.mousePosition; //save last point mouse
					state = 1; 
					visible_collection++;
					updateText(visible_collection+1);
					Invoke("StateOff",0.6f);
					iTween.ScaleTo(GameObject.Find("panel_collections/page_on"),new Hash{{"x",0.1f},{"y",0.1f},{"time",0.5f},{"islocal",true},{"easetype","easeInSine"}});
				}
				// Dragging right shows the previous collection, down to index 0.
				if(CameraUI.ScreenToWorldPoint(savepos).x-CameraUI.ScreenToWorldPoint(Input.mousePosition).x<-1 && visible_collection > 0){
					iTween.MoveTo(cparent,new Hash{{"x",cparent.transform.localPosition.x+10},{"time",0.5f},{"islocal",true},{"easetype","easeInOutSine"}});
					savepos = Input.mousePosition; //save last point mouse
					state = 1;
					visible_collection--;
					updateText(visible_collection+1);
					Invoke("StateOff",0.6f);
					iTween.ScaleTo(GameObject.Find("panel_collections/page_on"),new Hash{{"x",0.1f},{"y",0.1f},{"time",0.5f},{"islocal",true},{"easetype","easeInSine"}});
				}
			}
			if(closebut.activeSelf == false){
				//render close button
				closebut.SetActive(true);
				Vector3 closescale = closebut.transform.localScale;
				closescale.x = 1;
				closescale.y = 1;
				closebut.transform.localScale = closescale;
				iTween.ScaleFrom(closebut, new Hash{{"x",0.1f},{"y",0.1f},{"time",0.5f},{"islocal",true},{"easetype","easeOutBack"}});
				// Runs once per arrival, since the button then stays active; with firstview at 1
				// it recolours and sets firstview back to 0, so the next frame repeats the scroll
				// to the last page.
				if(firstview == 1)updateCollection();
			} //close button
		}else{
			// The panel has left x=0: reset the view to the last page and mark firstview 2 so the
			// next arrival reloads collections.
			if(closebut.activeSelf == true){
				closebut.SetActive(false);
				iTween.MoveTo(cparent,new Hash{{"x",-(Mathf.Ceil((float)allpages/10)-1)*10},{"time",0.5f},{"delay",1},{"islocal",true},{"easetype","easeInOutSine"}});
				updateText((int)Mathf.Ceil((float)allpages/10));
				firstview = 2;
			}
		}
	}
	public virtual void LateUpdate () {
		// Fits the panel's CameraPan viewport between panel_left and panel_right: x is pan_left's
		// screen x turned into a fraction of the screen, width is the viewport x gap.
		GameObject.Find(gameObject.name + "/CameraPan").camera.rect = convertCameraRect(CameraUI.WorldToScreenPoint(pan_left.position).x,0,CameraUI.WorldToViewportPoint(pan_right.position).x - CameraUI.WorldToViewportPoint(pan_left.position).x,0);
	}
	public virtual void StateOff () {
		state = 0;
		Vector3 pageonpos = GameObject.Find("panel_collections/page_on").transform.localPosition;
		// Centres the dot row on 0 with 0.2 spacing: with 3 pages, dots sit at -0.2, 0 and 0.2,
		// and visible_collection 1 puts page_on at 0.
		pageonpos.x = visible_collection*0.2f-(Mathf.Ceil((float)allpages/10)-1)*0.2f/2;
		GameObject.Find("panel_collections/page_on").transform.localPosition = pageonpos;
		iTween.ScaleTo(GameObject.Find("panel_collections/page_on"),new Hash{{"x",1.2f},{"y",1.2f},{"time",0.5f},{"islocal",true},{"easetype","easeOutBack"}});
	}
	public virtual IEnumerator LoadCollections () {
		// Items reached, capped at the configured count; pages needed are Ceil(lastcollection/10).
		lastcollection = GlobalObject.currpoint;
		if(GlobalObject.currpoint > GlobalObject.config.Length) lastcollection = GlobalObject.config.Length;
		int i_p1 = 1;
		for (int i = loaded; i < Mathf.Ceil((float)lastcollection/10) ; i++) {
			GameObject tempobj = null;
			i_p1 = i+1;
			//if GameObject exists skip it
			string parentname = "collection_" + i_p1.ToString();
			if (!GameObject.Find(parentname)) {
				//load collection asset bundle
				WWW _www = null;
				// Collections 11 and up come from the server when online, else the default bundle;
				// 1 to 10 come from streaming assets.
				if (i_p1>=11){
				if(!GlobalObject.CheckForInternetConnection())
					_www = WWW.LoadFromCacheOrDownload(Application.streamingAssetsPath + "/Collections/collections_default.unity3d", 1);
				else _www = WWW.LoadFromCacheOrDownload(GlobalObject.server + "/collections/collections_" + i_p1.ToString() + ".unity3d", 2);
				}
				if (i_p1<11){
					_www = WWW.LoadFromCacheOrDownload(Application.streamingAssetsPath + "/Collections/collections_" + i_p1.ToString() + ".unity3d", 1);
					}
				yield return _www;
				// Any bundle that fails to give an assetBundle is replaced by the default bundle.
				if(_www.assetBundle == null){
					_www = WWW.LoadFromCacheOrDownload(Application.streamingAssetsPath + "/Collections/collections_default.unity3d", 1);
					yield return _www;
				}
				AssetBundle bundle = _www.assetBundle;
				tempobj = (Instantiate(bundle.mainAsset) as GameObject);
				tempobj.name = "collection_" + i_p1.ToString();
				// Unload(false) frees the bundle but keeps the instance just made from it.
				bundle.Unload(false);
				_www.Dispose();
				//load collection row
				tempobj.transform.parent = GameObject.Find("cparent").transform;
				GlobalObject.SetLayerRecursively(tempobj,LayerMask.NameToLayer("ColPanel"));
				//set position of collection in panel 
				Vector3 colpos = tempobj.transform.localPosition;
				// Collections are laid out 10 units apart, matching the 10-unit cparent step used
				// when swiping.
				colpos.x = i*10;
				colpos.z = -0.1f;
				tempobj.transform.localPosition = colpos;
				//clear all object color
				for (int j = 1; j <= 10 ; j++) {

					// Each bundle must hold children named 1 to 10; renaming them to colobj_N is
					// what updateCollection looks up.
					GameObject child = GameObject.Find(tempobj.name + "/" + j.ToString());
					child.name = "colobj_" + j.ToString();
					Color colcolor = child.renderer.material.color; //get color to the object
					colcolor.r = 0;
					colcolor.g = 0;
					colcolor.b = 0;
					colcolor.a = 0.3f;
					child.renderer.material.color = colcolor; //save color

				} //cikle color
				//SET PAGE
				tempobj = new GameObject();
				(tempobj.AddComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = Resources.Load("Textures/page_off", typeof(Sprite)) as Sprite;
				tempobj.transform.parent = gameObject.transform;
				GlobalObject.SetLayerRecursively(tempobj,LayerMask.NameToLayer("ColPanel"));
				tempobj.name = "page_" + i_p1.ToString();
				
				//save pages location
				Vector3 pagepos = tempobj.transform.localPosition;
				// Same centring as StateOff, based on the page count at load time.
				pagepos.x = i*0.2f-(Mathf.Ceil((float)lastcollection/10)-1)*0.2f/2;
				pagepos.y = -2.7f;
				pagepos.z = -0.1f;
				tempobj.transform.localPosition = pagepos;
				iTween.ScaleTo(tempobj,new Hash{{"x",1.2f},{"y",1.2f},{"time",0.5f},{"islocal",true},{"easetype","easeOutBack"}});
			}
		}
		// The page_on marker is made only on the first load.
		if(loaded==0){
			//generate page controller
			GameObject tempobj = new GameObject();
			(tempobj.AddComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = Resources.Load("Textures/page_on", typeof(Sprite)) as Sprite;
			tempobj.transform.parent = gameObject.transform;
			GlobalObject.SetLayerRecursively(tempobj,LayerMask.NameToLayer("ColPanel"));
			tempobj.name = "page_on";
			Vector3 pageonpos = tempobj.transform.localPosition;
			pageonpos.x = -(Mathf.Ceil((float)lastcollection/10)-1)*0.2f/2;
			pageonpos.y = -2.7f;
			pageonpos.z = -0.2f;
			tempobj.transform.localPosition = pageonpos;
		}
		// A later load can add pages, so every dot is re-centred for the new count.
		for (int i=1; i <= Mathf.Ceil((float)lastcollection/10) ;i++) { 
			GameObject page = GameObject.Find("panel_collections/page_" + i.ToString());
			Vector3 pagepos = page.transform.localPosition;
			pagepos.x = (i-1)*0.2f-(Mathf.Ceil((float)lastcollection/10)-1)*0.2f/2;
			page.transform.localPosition = pagepos;
		}
		updateCollection();
		if(GlobalObject.prizefrombut == 0){
			// Without prizefrombut, jumps to page Ceil(lastcollection/10)-1, at least 1: 23 items
			// gives 3 pages, point 2 and cparent x=-10.
			int point = (int)(Mathf.Ceil((float)lastcollection/10)-1);
			if(point<1) point = 1;
			updateText(point);
			Vector3 parentpos = cparent.transform.localPosition;
			parentpos.x = -(point-1)*10;
			cparent.transform.localPosition = parentpos;
			StateOff();
		}
		// i_p1 ends as the last built index plus one, so the next call resumes there; it stays 1
		// if the loop body never ran.
		loaded = i_p1;
		GlobalObject.prizefrombut = 0;
		if(getText()==string.Empty) updateText(1);
		yield return null;
	}
	public virtual void updateCollection () {
		int clobj = 0;
		int maxcolprizes = lastcollection;
		if(GlobalObject.currpoint > GlobalObject.config.Length)maxcolprizes = GlobalObject.config.Length;
		// Goes over every slot of every loaded page, clobj cycling 1 to 10 within each collection.
		for (int i = 1; i <= Mathf.Ceil((float)maxcolprizes/10)*10; i++) {
			clobj++;
			if(clobj>10)clobj = 1;
			GameObject child = GameObject.Find("collection_" + Mathf.Ceil((float)i/10) + "/colobj_" + clobj.ToString());
			// Lit only when i is below maxcolprizes: with 23, items 1 to 22 turn white and 23 to
			// 30 stay dimmed.
			if((maxcolprizes >= i+1)){
				Color colcolor = child.renderer.material.color; //get color to the object
				colcolor.r = 1;
				colcolor.g = 1;
				colcolor.b = 1;
				colcolor.a = 1;
				child.renderer.material.color = colcolor; //save color
			//player reach the point edit color for null collections
			}else{
				Color colcolor = child.renderer.material.color; //get color to the object
				colcolor.r = 0;
				colcolor.g = 0;
				colcolor.b = 0;
				colcolor.a = 0.3f;
				child.renderer.material.color = colcolor; //save color
			}
			
		}
		//light up the last object
		if(GlobalObject.currpoint > GlobalObject.config.Length){
			GameObject child = GameObject.Find("collection_" + Mathf.Ceil((float)maxcolprizes/10) + "/" + "colobj_10");
			Color colcolor = child.renderer.material.color; //get color to the object
			colcolor.r = 1;
			colcolor.g = 1;
			colcolor.b = 1;
			colcolor.a = 1;
			child.renderer.material.color = colcolor; //save color
		}
		if(GlobalObject.currpoint > GlobalObject.config.Length){
			allpages = GlobalObject.config.Length;
		}else{
			allpages = GlobalObject.currpoint;
		}
		// Resetting to 0 makes Update scroll to the last page on its next pass at x=0.
		firstview = 0;
	}
	/// <summary>
	/// Parameterless form so Invoke can call it by name; the index is shown one-based.
	/// </summary>
	public virtual void updateText () {
		updateText(visible_collection+1);
	}
	public virtual void updateText (int num) {
		TextMesh col_number = (TextMesh)GameObject.Find("collection_name").GetComponent(typeof(TextMesh));
		col_number.text = GlobalObject.LocalizationCollection("MAIN_COLLECTION",num);
	}
	public virtual string getText () {
		TextMesh col_number = (TextMesh)GameObject.Find("collection_name").GetComponent(typeof(TextMesh));
		return col_number.text;
	}
	/// <summary>
	/// Only lx is turned from pixels into a screen fraction; w is used as given, h is ignored and
	/// the height is always 1.
	/// </summary>
	public virtual Rect convertCameraRect (float lx, float ly, float w, float h) {
		lx /= Screen.width;
		ly /= Screen.height;
		return new Rect(lx, ly, w, 1);
	}
	public virtual void Main () {
	}
	
}
