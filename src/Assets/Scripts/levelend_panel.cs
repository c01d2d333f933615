/*
 * Runs the end-of-level panel. Start attaches the panel to the UI camera, hides the four stars,
 * the sparks and the life icon, puts the panel at world x -14 and tweens it to local x 0, then
 * starts LoadPrize as a coroutine. LoadPrize loads the collection asset bundle for the current
 * point, keeps only this level's prize picture and adds a dark copy of it as a shadow. It then
 * grows one to four stars from flurry_timer and saves that count in PlayerPrefs. Star animations
 * and coin sounds are timed by iTween delays and by Invoke of PlayAudioDelayed, so no code waits
 * for them to finish.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class levelend_panel : MonoBehaviour
{
	
		private Camera CameraUI;
		private loader GlobalObject;
		
		private bool loaded=false;
		/// <summary>
		/// Mouse position at the last button press, recorded by Update.
		/// </summary>
		private Vector3 savepos;
		private float panpos;
		private int state=0;
		private int visible_collection;
		
		/// <summary>
		/// Cached transform of this panel, read by Update to tell when the panel sits at world x 0.
		/// </summary>
		private Transform panelpos;
		/// <summary>
		/// coin_snd plays once per earned star through PlayAudioDelayed; whop_snd plays when the
		/// panel slides in.
		/// </summary>
		private AudioSource coin_snd;
		private AudioSource whop_snd;
		
//  Unity overloads
//
//--------------------------------------------------------------
		
    		public virtual void Start ()
			{
				Debug.Log("levelend...................................");
				
				this.CameraUI = GameObject.Find("CameraUI").camera;
				this.GlobalObject = ((loader) GameObject.Find("loader").GetComponent(typeof(loader)));
				
				// Parenting to the UI camera makes the panel move with it; the local z of 1 then
				// puts it one unit in front of that camera.
				this.gameObject.transform.parent = CameraUI.transform;
				
				
				Vector3 panellocal = this.gameObject.transform.localPosition;
				panellocal.z = 1;
				this.gameObject.transform.localPosition = panellocal;
				
				// All four stars start at zero scale, so only the ones LoadPrize tweens back to 1
				// become visible.
				for (int i = 1; i<=4; i++)
				{
					Vector3 starscale = GameObject.Find("star_" + i.ToString()).transform.localScale;
					starscale.x = 0;
					GameObject.Find("star_" + i.ToString()).transform.localScale = starscale;
					starscale = GameObject.Find("star_" + i.ToString()).transform.localScale;
					starscale.y = 0;
					GameObject.Find("star_" + i.ToString()).transform.localScale = starscale;
				
				}
				
				GlobalObject.HideAll(GameObject.Find("sparks"));
			
				this.panelpos = this.gameObject.transform;
				
				this.coin_snd = (GameObject.Find("coin_snd").GetComponent(typeof(AudioSource)) as AudioSource);
				this.whop_snd = (GameObject.Find("whop_snd").GetComponent(typeof(AudioSource)) as AudioSource);
				
				TextMesh levelname = (TextMesh) GameObject.Find("level_name").GetComponent(typeof(TextMesh));
				levelname.text =GlobalObject.Localization("GAME_LEVELEND");
				
				EasyFontTextMesh fbshare = ((EasyFontTextMesh) GameObject.Find("fblogin_txt").GetComponent(typeof(EasyFontTextMesh)));
				fbshare.Text = GlobalObject.Localization("GAME_FACEBOOKSHARE");
				
				Vector3 panelworld = this.gameObject.transform.position;
				panelworld.x = -14;
				this.gameObject.transform.position = panelworld;
				
				// The tween and the whop sound share the 0.2 s delay, so the sound starts with the
				// movement.
				iTween.MoveTo(this.gameObject, new Hashtable {{"x",0},{"time",0.5f},{"delay",0.2f},{"islocal",true},{"easetype","easeOutBack"}}	);
			
			if (GlobalObject.sound_play != 0)
			whop_snd.PlayDelayed(0.2f);
				
				// life flat control
				
				System.DateTime lastshare = new System.DateTime();
				string sdate = PlayerPrefs.GetString("facebooktimer");
				// If the saved text does not parse, lastshare keeps its default value.
				System.DateTime.TryParse(sdate,out lastshare);
				
				Vector3 lifescale = GameObject.Find("life_flat").transform.localScale;
				lifescale.x = 0;
				GameObject.Find("life_flat").transform.localScale = lifescale;
				lifescale = GameObject.Find("life_flat").transform.localScale;
				lifescale.y = 0;
				GameObject.Find("life_flat").transform.localScale = lifescale;
				
				// The life icon grows after 1 s only when no share date is saved or the saved date
				// is not today; a date saved today leaves it at zero scale.
				if (sdate == string.Empty || lastshare.Date != System.DateTime.Now.Date)
				{
					iTween.ScaleTo(GameObject.Find("life_flat"),new Hashtable {{"x",1},{"y",1},{"time",0.5f},{"delay",1},{"islocal",true},{"easetype","easeOutBack"}});
				}
				
				StartCoroutine(	LoadPrize() );
			}
			
			public virtual void Update ()
			{
				// Presses are recorded only while the panel's world x is exactly 0.
				if (this.panelpos.position.x == 0)
				{
					
					if (Input.GetMouseButtonDown(0))
					{
						this.savepos = Input.mousePosition;
					}
					
					if (Input.GetMouseButtonUp(0) && this.state == 0)
					{
					}
					
				}
			}
//--------------------------------------------------------------
		public virtual IEnumerator LoadPrize()
			{
				
				GameObject gobj;
				// Collections hold ten points each: currpoint 11 gives ceil(10/10) = 1, and
				// currpoint 12 gives ceil(1.1) = 2.
				int colnum = (int) Mathf.Ceil((GlobalObject.currpoint - 1) / 10.0f);
				WWW www;
		
				// если двенадцатая коллекция и нет инета то подгружаем левую из streaming
				
					if (colnum >= 11 && GlobalObject.CheckForInternetConnection() == false)
					{
							// Collections 11 and up come from the server, so without a connection
							// the bundled default collection is used.
							www = WWW.LoadFromCacheOrDownload( (Application.streamingAssetsPath + "/Collections/collections_default.unity3d") , 1 );
					}
					else
					{
							// если уже качали эту коллекцию и она привлечеда то тащим из стрима
							if (colnum < 11)
							{
									www = WWW.LoadFromCacheOrDownload( (Application.streamingAssetsPath + "/Collections/collections_" + colnum.ToString() + ".unity3d") , 1 );
							}
							else
							{
								// если ничего не кэшировано тащим с интернета
								www = WWW.LoadFromCacheOrDownload( (GlobalObject.server +"/collections/collections_" +  colnum.ToString() + ".unity3d") , 2 );
							}
					}		
				
				// Wait for download to complete
				yield return www;
				// Any failed load falls back to the default bundle in streaming assets.
				if (www.assetBundle == null)
				{
						www = WWW.LoadFromCacheOrDownload( (Application.streamingAssetsPath + "/Collections/collections_default.unity3d") , 1 );
						yield return www;
				}
			// Create the prefab from the assetBundle
			AssetBundle bundle = www.assetBundle;
			gobj = Instantiate( bundle.mainAsset)  as GameObject;
			gobj.name = "collection_" + colnum.ToString();
			// Unload(false) frees the bundle but keeps the assets the new instance uses.
			bundle.Unload(false);
			www.Dispose();
		// Position of the prize inside its collection, from 1 to 10: currpoint 12 gives 11 -
		// floor(1.09)*10 = 1, and currpoint 21 gives 20 - floor(1.99)*10 = 10.
		int prnum = (int)(GlobalObject.currpoint - 1 - Mathf.Floor((GlobalObject.currpoint-1.10f)/10) * 10);
		
		
		
		// Removes every other numbered child, so only this level's prize stays in the collection.
		deleteChildGameObject(gobj,prnum.ToString()); 
		GameObject prize = GameObject.Find(gobj.name + "/"+ prnum);
		
		gobj.transform.parent = this.gameObject.transform;
	
		// Moves the collection and all its children onto the UI layer.
		GlobalObject.SetLayerRecursively(gobj,LayerMask.NameToLayer("UI"));
		
		Vector3 gobjpos = gobj.transform.localPosition;
		gobjpos.z = -0.2f;
		gobj.transform.localPosition = gobjpos;
		gobjpos = gobj.transform.localPosition;
		gobjpos.x = 0;
		gobj.transform.localPosition = gobjpos;
		
		Vector3 prizepos = prize.transform.localPosition;
		prizepos.x = 0;
		prize.transform.localPosition = prizepos;
		prizepos = prize.transform.localPosition;
		prizepos.y = -1.20f;
		prize.transform.localPosition = prizepos;
		
		// The name is changed before cloning, so the shadow copy carries the new name.
		prize.name = "prize_img";
		
		// The copy is made before ScaleFrom runs on the prize, then it is set to local z 0.1 and x
		// 0 inside the collection.
		GameObject shadow = Instantiate(prize) as GameObject;
		shadow.transform.parent = gobj.transform;
		
		
		Vector3 shadowpos = shadow.transform.localPosition;
		shadowpos.z = 0.1f;
		shadow.transform.localPosition = shadowpos;
		shadowpos = shadow.transform.localPosition;
		shadowpos.x = 0;
		shadow.transform.localPosition = shadowpos;
		
		// renderer.material gives the shadow its own material instance, so making it black at 0.3
		// alpha leaves the prize colour unchanged.
		Color shadowcolor = shadow.renderer.material.color;
		shadowcolor.r = 0;
		shadow.renderer.material.color = shadowcolor;
		shadowcolor = shadow.renderer.material.color;
		shadowcolor.g = 0;
		shadow.renderer.material.color = shadowcolor;
		shadowcolor = shadow.renderer.material.color;
		shadowcolor.b = 0;
		shadow.renderer.material.color = shadowcolor;
		shadowcolor = shadow.renderer.material.color;
		shadowcolor.a = 0.3f;
		shadow.renderer.material.color = shadowcolor;
		
		iTween.ScaleFrom(prize,new Hashtable {{"x",0},{"y",0},{"time",0.5f},{"delay",2},{"islocal",true},{"easetype","easeOutBack"}});
		
		int curscore = 0;
		
		GameObject timer_obj = GameObject.Find("timer_front");
		
				// A higher flurry_timer earns fewer stars: above 30 gives 1, above 10 gives 2, and
				// anything else gives 3. For example, 20 gives 2 stars, at 1 s and 1.4 s.
				if (GlobalObject.flurry_timer > 30)
				{
					iTween.ScaleTo(GameObject.Find("star_1"),new Hashtable {{"x",1},{"y",1},{"time",0.5f},{"delay",1},{"islocal",true},{"easetype","easeOutBack"}});
					Invoke("PlayAudioDelayed",1);
					curscore = 1;
				}	
				else
				{	if (GlobalObject.flurry_timer > 10)
						{
							iTween.ScaleTo(GameObject.Find("star_1"),new Hashtable {{"x",1},{"y",1},{"time",0.5f},{"delay",1},{"islocal",true},{"easetype","easeOutBack"}});
							iTween.ScaleTo(GameObject.Find("star_2"),new Hashtable {{"x",1},{"y",1},{"time",0.5f},{"delay",1.4f},{"islocal",true},{"easetype","easeOutBack"}});
							Invoke("PlayAudioDelayed",1);
							Invoke("PlayAudioDelayed",1.4f);
							curscore = 2;
						}
						else
						{
							iTween.ScaleTo(GameObject.Find("star_1"),new Hashtable {{"x",1},{"y",1},{"time",0.5f},{"delay",1},{"islocal",true},{"easetype","easeOutBack"}});
							iTween.ScaleTo(GameObject.Find("star_2"),new Hashtable {{"x",1},{"y",1},{"time",0.5f},{"delay",1.4f},{"islocal",true},{"easetype","easeOutBack"}});
							iTween.ScaleTo(GameObject.Find("star_3"),new Hashtable {{"x",1},{"y",1},{"time",0.5f},{"delay",1.8f},{"islocal",true},{"easetype","easeOutBack"}});
							Invoke("PlayAudioDelayed",1);
							Invoke("PlayAudioDelayed",1.4f);
							Invoke("PlayAudioDelayed",1.8f);
							curscore = 3;
							
							// The fourth star is given only when no score is stored yet for this
							// point (GetInt returns 0) and first_error is 0.
							if (PlayerPrefs.GetInt("megabonus_" + (GlobalObject.currpoint - 1)) == 0 && GlobalObject.first_error == 0)
							{
								 curscore = 4;						
								iTween.ScaleTo(GameObject.Find("star_4"),new Hashtable {{"x",1},{"y",1},{"time",0.5f},{"delay",2.0f},{"islocal",true},{"easetype","easeOutBack"}});
								iTween.ScaleFrom(GameObject.Find("sparks"),new Hashtable {{"x",0},{"y",0},{"time",0.5f},{"delay",2.0f},{"islocal",true},{"easetype","easeOutBack"}});
								GlobalObject.ShowAll(GameObject.Find("sparks"));
							}
						
						}
						
				}
			// The score is stored under the point's key. Any stored score is at least 1, so a
			// replay of this point cannot reach the fourth star.
			PlayerPrefs.SetInt("megabonus_" + (GlobalObject.currpoint - 1),curscore);
			PlayerPrefs.Save();
		}
//--------------------------------------------------------------
		public virtual void PlayAudioDelayed ()
			{
				// Called by name through Invoke, once for each star, at that star's delay.
				if (GlobalObject.sound_play != 0)
				coin_snd.Play();
			}
//--------------------------------------------------------------
		public virtual void deleteChildGameObject (GameObject fromGameObject, string withName)
		{
			// The collection's children must be named 1 to 10.
			int childCount = 10;
			for (int i = 1; i <= childCount; i++)
			{
					GameObject childGameObject = GameObject.Find(fromGameObject.name + "/"+i);
				
					// Every child except the one named withName is destroyed. Destroy takes effect
					// at the end of the frame.
					if (childGameObject.name != withName)
					{
						UnityEngine.Object.Destroy(childGameObject);
					}
			
			}
		}
//--------------------------------------------------------------
}
