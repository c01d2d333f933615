using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class map : MonoBehaviour
{
	private Vector3 savepos;
    private Vector3 oldpos;
    private float oldpos_top;
    private float oldpos_bottom;
    private loader GlobalObject;
    private int connecterrorstate;
    private Camera CameraUI;
    private float camsize;
    private float campos;
    private bool show_friends;
    private int state;
    private int popupon;
    private int loadedmobjs;
    private BlurEffect blur;
    private AudioSource but_snd;
    private AudioSource whop_snd;
    private GameManager gm;

    public virtual void Awake()
    {
        var _level0 = GameObject.Find("AllControllers");
        this.gm = (GameManager)_level0.GetComponent("GameManager");
        this.CameraUI = GameObject.Find("CameraUI").camera;
        this.GlobalObject = (loader)((GameObject)GameObject.Find("loader")).GetComponent(typeof(loader));
        this.GlobalObject.main_map = this.gameObject;
        this.blur = (BlurEffect)((Component)Camera.main).GetComponent(typeof(BlurEffect));
        ((Behaviour)this.blur).enabled = true;
        this.blur.blurSpread = 0.7f;
        int i;
        if (this.GlobalObject.config.Length > 60)
        {
            var _object = (GameObject)((GameObject)UnityEngine.Object.Instantiate(Resources.Load("maproot"), new Vector3(((float)0), ((float)0), ((float)0)), Quaternion.identity));
            _object.name = "maproot_2";
            _object.transform.parent = GameObject.Find("Map").transform;
            int _level1 = 0;
            Vector3 _level2 = _object.transform.localPosition;
            _level2.x = _level1;
            _object.transform.localPosition = _level2;
            float _level3 = 46.08f;
            Vector3 _level4 = _object.transform.localPosition;
            _level4.y = _level3;
            _object.transform.localPosition = _level4;
            int _level5 = 0;
            Vector3 _level6 = _object.transform.localPosition;
            _level6.z = _level5;
            _object.transform.localPosition = _level6;
            for (i = 1;i <= 60; i++)
            {
                ((GameObject)GameObject.Find(("maproot_2/Points/") + i.ToString())).name = (60 + i).ToString();
            }
            for (i = 1;i <= 6; i++)
            {
                ((GameObject)GameObject.Find(("maproot_2/Maps/map_") + i.ToString())).name = ("map_") + (6 + i).ToString();
            }
        }
        if (this.GlobalObject.config.Length > 120)
        {
            var _object0 = (GameObject)((GameObject)UnityEngine.Object.Instantiate(Resources.Load("maproot"), new Vector3(((float)0), ((float)0), ((float)0)), Quaternion.identity));
            _object0.name = "maproot_3";
            _object0.transform.parent = GameObject.Find("Map").transform;
            int _level7 = 0;
            Vector3 _level8 = _object0.transform.localPosition;
            _level8.x = _level7;
            _object0.transform.localPosition = _level8;
            float _level9 = 92.16f;
            Vector3 _level10 = _object0.transform.localPosition;
            _level10.y = _level9;
            _object0.transform.localPosition = _level10;
            int _level11 = 0;
            Vector3 _level12 = _object0.transform.localPosition;
            _level12.z = _level11;
            _object0.transform.localPosition = _level12;
            for (i = 1;i <= 60; i++)
            {
                ((GameObject)GameObject.Find(("maproot_3/Points/") + i.ToString())).name = (120 + i).ToString();
            }
            for (i = 1;i <= 6; i++)
            {
                ((GameObject)GameObject.Find(("maproot_3/Maps/map_") + i.ToString())).name = ("map_") + (12 + i).ToString();
            }
        }
        var _level13 = 100;
        if (this.GlobalObject.config.Length > 100)
        {
            _level13 = this.GlobalObject.config.Length;
        }
        if (!((bool)((UnityEngine.Object)GameObject.Find(_level13.ToString()))))
        {
            _level13 = 100;
        }
        var _level14 = (float)(GameObject.Find(_level13.ToString()).transform.position.y + 0.4f);
        var _level15 = GameObject.Find("top").transform.position;
        _level15.y = _level14;
        GameObject.Find("top").transform.position = _level15;
        this.FindCorners();
        if ((Screen.width == 1136) || ((Screen.width == 960) || (Screen.width == 480)))
        {
            var _level16 = (float)1.1f;
            var _level17 = GameObject.Find("popup").transform.localScale;
            _level17.x = _level16;
            GameObject.Find("popup").transform.localScale = _level17;
            var _level18 = (float)1.1f;
            var _level19 = GameObject.Find("popup").transform.localScale;
            _level19.y = _level18;
            GameObject.Find("popup").transform.localScale = _level19;
            var _level20 = (float)1.1f;
            var _level21 = GameObject.Find("promt").transform.localScale;
            _level21.x = _level20;
            GameObject.Find("promt").transform.localScale = _level21;
            var _level22 = (float)1.1f;
            var _level23 = GameObject.Find("promt").transform.localScale;
            _level23.y = _level22;
            GameObject.Find("promt").transform.localScale = _level23;
        }
        var _object1 = (GameObject)GameObject.Find("start");
        Hashtable _hashtable = new Hashtable {
                {
                    "z",
                    (int)-360
                },
                {
                    "time",
                    (int)5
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
        iTween.RotateAdd(_object1, _hashtable);
        this.but_snd = (AudioSource)(((AudioSource)GameObject.Find("click_snd").GetComponent(typeof(AudioSource))) as AudioSource);
        this.whop_snd = (AudioSource)(((AudioSource)GameObject.Find("whop_snd").GetComponent(typeof(AudioSource))) as AudioSource);
        for (i = 1;i <= (float)Mathf.Ceil((_level13 / ((float)10))); i++)
        {
            this.StartCoroutine_Auto(this.LoadMapObject(i));
        }
        var _level24 = -this.CameraUI.ScreenToWorldPoint(new Vector3(Screen.width, ((float)0), ((float)0))).x - 0.6f;
        var _level25 = GameObject.Find("overfon").transform.position;
        _level25.x = _level24;
        GameObject.Find("overfon").transform.position = _level25;
        var _level26 = (float)(this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x + 0.8f);
        var _level27 = GameObject.Find("my_foto").transform.position;
        _level27.x = _level26;
        GameObject.Find("my_foto").transform.position = _level27;
        this.SetPopupText(this.GlobalObject.Localization("MAIN_WELCOME"));
        var _level28 = "man_";
        if (this.gm.character == 2)
        {
            _level28 = "woman_";
        }
        var _object2 = (GameObject)GameObject.Find("man");
        var _boo_renderer = (SpriteRenderer)_object2.GetComponent(typeof(SpriteRenderer));
        _boo_renderer.sprite = (Sprite)((Sprite)Resources.Load(("Textures/Mans/") + ((string)_level28) + "idle", typeof(Sprite)));
        this.CheckPush();
    }

    public virtual void Start()
    {
        this.BlurOn();
    }

    public virtual void Update()
    {
        if (this.state == 2)
        {
            this.state = 0;
            if ((this.GlobalObject.currpoint > this.GlobalObject.oldpoint) && ((this.GlobalObject.oldpoint % 10) == 0))
            {
                this.popupon = 71;
                this.BlurOn();
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            this.savepos = Input.mousePosition;
            this.oldpos = this.savepos;
        }
        if (Input.GetMouseButton(0) && (this.popupon == 0))
        {
            Vector3 scrollpos = Camera.main.transform.position;
            scrollpos.y = Mathf.Clamp((scrollpos.y + Camera.main.ScreenToWorldPoint(this.oldpos).y) - Camera.main.ScreenToWorldPoint(Input.mousePosition).y, this.oldpos_bottom, this.oldpos_top);
            Camera.main.transform.position = scrollpos;
            this.oldpos = Input.mousePosition;
        }
        if (Input.GetKeyDown(KeyCode.Escape) && (this.popupon == 0))
        {
            this.ShowPromtExit();
        }
        if (Input.GetMouseButtonUp(0) && (this.GlobalObject.GetDistance(this.CameraUI.ScreenToWorldPoint(Input.mousePosition), this.CameraUI.ScreenToWorldPoint(this.savepos)) < 0.2f))
        {
            Vector3 uipos = this.CameraUI.ScreenToWorldPoint(this.savepos);
            Vector3 mappos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (this.popupon == 1)
            {
                iTween.MoveTo(GameObject.Find("popup"), iTween.Hash("x", 12, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
                this.BackToMap();
            }
            else if ((this.popupon == 50) || (this.popupon == 150))
            {
                bool yes = this.GlobalObject.GetDistance(GameObject.Find("promt/but_yes").transform.position, uipos) < 0.4f;
                if (yes)
                {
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
                if (yes || (this.GlobalObject.GetDistance(GameObject.Find("promt/but_no").transform.position, uipos) < 0.4f))
                {
                    iTween.MoveTo(GameObject.Find("promt"), iTween.Hash("x", 12, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
                    this.BackToMap();
                }
            }
            else if (this.popupon == 2)
            {
                if (((bool)GameObject.Find("but_close")) && (this.GlobalObject.GetDistance(GameObject.Find("but_close").transform.position, uipos) < 0.7f))
                {
                    foreach (string panel in new string[] { "panel_shop", "panel_help", "panel_collections", "panel_bonus", "panel_friends" })
                    {
                        if (((bool)GameObject.Find(panel)) && (GameObject.Find(panel).transform.position.x == 0))
                        {
                            iTween.MoveTo(GameObject.Find(panel), iTween.Hash("x", 15, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
                        }
                    }
                    this.BackToMap();
                }
            }
            else if (this.popupon == 0)
            {
                if ((this.GlobalObject.GetDistance(GameObject.Find("but_shop").transform.position, uipos) < 0.7f) || (this.GlobalObject.GetDistance(GameObject.Find("but_lives").transform.position, uipos) < 0.7f))
                {
                    this.ShowShop();
                }
                else if (this.GlobalObject.GetDistance(GameObject.Find("but_props").transform.position, uipos) < 0.7f)
                {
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
                    this.GlobalObject.prizefrombut = 1;
                    this.ShowPanel("collections", GameObject.Find("panel_collections"));
                }
                else if (this.GlobalObject.GetDistance(GameObject.Find("bonus_star").transform.position, uipos) < 0.7f)
                {
                    this.ShowPanel("bonus", GameObject.Find("panel_bonus"));
                }
                else
                {
                    for (int i = 0; this.show_friends && (i < this.GlobalObject.friends.Count); i++)
                    {
                        string score = Util.GetFriend(this.GlobalObject.friends, i)["score"];
                        GameObject frfoto = GameObject.Find(score + "/frfoto");
                        if ((this.popupon == 0) && ((bool)frfoto) && (this.GlobalObject.GetDistance(frfoto.transform.position, mappos) < 0.4f))
                        {
                            this.GlobalObject.curlevelfriends = int.Parse(score);
                            UnityEngine.Object.Destroy(GameObject.Find("panel_friends"));
                            this.ShowPanel("friends", null);
                        }
                    }
                    if ((this.popupon == 0) && (this.GlobalObject.currpoint <= this.GlobalObject.config.Length) && (this.GlobalObject.GetDistance(GameObject.Find(this.GlobalObject.currpoint.ToString()).transform.position, mappos) < 0.7f))
                    {
                        this.state = 2;
                        this.LoadLevel();
                    }
                }
            }
        }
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
                if ((bool)GameObject.Find(score + "/frfoto"))
                {
                    GameObject.Find(score + "/frfoto").renderer.enabled = true;
                    GameObject.Find(score + "/frfoto/foto_shadow").renderer.enabled = true;
                }
            }
        }
        if (this.GlobalObject.FBerror == 1)
        {
            this.GlobalObject.FBerror = 0;
            this.CancelInvoke("FaceBookPromtOff");
            iTween.Stop(GameObject.Find("promt"));
            iTween.MoveTo(GameObject.Find("promt"), iTween.Hash("x", 12, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
            this.BackToMap();
        }
    }

    public virtual void ShowPanel(string scene, GameObject panel)
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(((float)0.5f));
        }
        iTween.AudioTo(this.GlobalObject.main_music, iTween.Hash("volume", 0.2f, "time", 1));
        this.state = 1;
        this.popupon = 2;
        ((Behaviour)this.blur).enabled = true;
        iTween.FadeTo(GameObject.Find("black"), iTween.Hash("alpha", 0.4f, "time", 0.5f, "easetype", "easeInOutSine"));
        this.OverFonOff();
        if ((UnityEngine.Object)panel == (UnityEngine.Object)null)
        {
            Application.LoadLevelAdditive(scene);
        }
        else
        {
            iTween.MoveTo(panel, iTween.Hash("x", 0, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", "easeOutBack"));
        }
    }

    public virtual void BackToMap()
    {
        iTween.AudioTo(this.GlobalObject.main_music, iTween.Hash("volume", 1, "time", 1));
        iTween.FadeTo(GameObject.Find("black"), iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeInOutSine"));
        this.OverFonOn();
        this.BlurOff();
        this.state = 0;
    }

    public virtual IEnumerator LoadMapObject(int levnum)
    {
        GameObject gobj = null;
        if ((levnum >= 11) && ((this.connecterrorstate == 0) && !this.GlobalObject.CheckForInternetConnection()))
        {
            this.connecterrorstate = 1;
            yield break;
        }
        WWW www;
        if ((levnum < 11))
        {
            string editoraddon = string.Empty;
            www = WWW.LoadFromCacheOrDownload(editoraddon + Application.streamingAssetsPath + "/MapObjects/mapobjects_" + levnum.ToString() + ".unity3d", 1);
        }
        else
        {
            www = WWW.LoadFromCacheOrDownload(this.GlobalObject.server + "/mapobjects/mapobjects_" + levnum.ToString() + ".unity3d", 2);
        }
        yield return www;
        try
        {
            AssetBundle bundle = www.assetBundle;
            gobj = UnityEngine.Object.Instantiate(bundle.mainAsset) as GameObject;
            gobj.name = "mapobject";
            bundle.Unload(false);
            www.Dispose();
            this.loadedmobjs = this.loadedmobjs + 1;
            gobj.transform.parent = GameObject.Find("Map").transform;
            float height = GameObject.Find("map_" + levnum.ToString()).transform.position.y;
            Vector3 tt = gobj.transform.localPosition;
            tt.y = height;
            gobj.transform.localPosition = tt;
        }
        catch (Exception)
        {
        }
    }

    public virtual void HideFriends()
    {
        for (int i = 1;i < 1000; i++)
        {
            GameObject frfoto = GameObject.Find(i.ToString() + "/frfoto");
            if (((bool)((UnityEngine.Object)frfoto)) && frfoto.renderer.enabled)
            {
                frfoto.renderer.enabled = false;
                GameObject.Find(i.ToString() + "/frfoto/foto_shadow").renderer.enabled = false;
            }
        }
        this.GlobalObject.friends = null;
    }

    public virtual void CheckPush()
    {
        bool _level4 = true;
        System.DateTime _level0;
        System.DateTime.TryParse(PlayerPrefs.GetString("livespushed"), out _level0);
        int i;
        if (!(PlayerPrefs.GetString("livespushed") == string.Empty))
        {
            for (i = 14; i >= 0; --i)
                if (((((System.DateTime.Now.AddSeconds(i * this.GlobalObject.timerest * 60) > _level0) && (this.GlobalObject.lives == (15 - ((i + 1)))))))) 
                {
                    PlayerPrefs.SetInt("lives", 15 - i);
                    if (i == 0)
                    {
                        PlayerPrefs.SetString("livespushed", string.Empty);
                        ELANManager.CancelLocalNotification(PlayerPrefs.GetInt("androidpushid"));
                    }
                    this.GlobalObject.SetLives();
                }
        }
        var _level2 = _level0.Subtract(System.DateTime.Now);
        var _level3 = 15 - this.GlobalObject.lives;
        if ((_level2.Minutes >= 0) && (_level3 > 0))
        {
            var _level5 = ((_level2.Minutes + (_level2.Hours * 60)) - ((_level3 - 1) * this.GlobalObject.timerest)).ToString();
            if ((_level2.Seconds < 10))
            {
                _level5 += (":") + "0";
            }
            else
            {
                _level5 += ":";
            }
            var _level6 = (string)((string)_level5 + _level2.Seconds.ToString());
            if (((bool)((UnityEngine.Object)GameObject.Find("time_lives"))))
            {
                if (!((GameObject.Find("lives_back").transform.position.x == 0.15f) || (popupon != 0)))
                {
                    var _level7 = (EasyFontTextMesh)(GameObject.Find("time_lives").GetComponent("EasyFontTextMesh"));
                    _level7.Text = _level6;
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
                                    ((float)1.5f)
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
            if (((bool)((UnityEngine.Object)GameObject.Find("lives"))))
            {
                var _level8 = (EasyFontTextMesh)(GameObject.Find("shop_time_lives").GetComponent("EasyFontTextMesh"));
                _level8.Text = _level6;
                if (!GameObject.Find("lives").renderer.enabled)
                {
                    this.GlobalObject.ShowAll(GameObject.Find("lives"));
                }
            }
            if (((bool)((UnityEngine.Object)GameObject.Find("popup_lives"))))
            {
                if ((((this.GlobalObject.lives == 0) && GameObject.Find("but_shop_promt").renderer.enabled)))
                {
                    var _level9 = (EasyFontTextMesh)(GameObject.Find("popup_time_lives").GetComponent("EasyFontTextMesh"));
                    _level9.Text = _level6;
                    if (!GameObject.Find("popup_lives").renderer.enabled)
                    {
                        this.GlobalObject.ShowAll(GameObject.Find("popup_lives"));
                    }
                }
                else
                {
                    if ((GameObject.Find("popup_lives").renderer.enabled == _level4))
                    {
                        this.GlobalObject.HideAll(GameObject.Find("popup_lives"));
                    }
                }
            }
        }
        else
        {
            if (((bool)((UnityEngine.Object)GameObject.Find("time_lives"))))
            {
                if ((GameObject.Find("lives_back").transform.position.x != -1.8f))
                {
                    iTween.Stop(GameObject.Find("time_lives"));
                    iTween.ScaleTo(GameObject.Find("time_lives"), new Hashtable {
                                {
                                    "x",
                                    (int)0
                                },
                                {
                                    "y",
                                    (int)0
                                },
                                {
                                    "time",
                                    0.5f
                                },
                                {
                                    "delay",
                                    (int)0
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
            if (((((bool)((UnityEngine.Object)GameObject.Find("lives"))) && (GameObject.Find("lives").renderer.enabled == _level4))))
            {
                this.GlobalObject.HideAll(GameObject.Find("lives"));
            }
            if (((((bool)((UnityEngine.Object)GameObject.Find("popup_lives"))) && (GameObject.Find("popup_lives").renderer.enabled == _level4))))
            {
                this.GlobalObject.HideAll(GameObject.Find("popup_lives"));
            }
        }
        Invoke("CheckPush", ((float)1));
    }

    public virtual void SetPopupText(string text)
    {
        var _level0 = (TextMesh)(GameObject.Find("txt").GetComponent(typeof(TextMesh)));
        _level0.text = text;
    }

    public virtual void OverFonOn()
    {
        iTween.Stop(GameObject.Find("but_lives"));
        if ((!show_friends && ((bool)((UnityEngine.Object)GameObject.Find("but_facebook")))))
        {
            iTween.Stop(GameObject.Find("but_facebook"));
        }
        iTween.Stop(GameObject.Find("but_shop"));
        iTween.Stop(GameObject.Find("but_props"));
        iTween.Stop(GameObject.Find("bonus_star"));
        int _level0 = -15;
        var _level1 = GameObject.Find("bonus_star").transform.eulerAngles;
        _level1.z = _level0;
        GameObject.Find("bonus_star").transform.eulerAngles = _level1;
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
        var _level2 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x + 0.6f);
        iTween.MoveTo(GameObject.Find("but_lives"), new Hashtable {
                    {
                        "x",
                        _level2
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        (int)0
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        var _level3 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x + 0.6f);
        iTween.MoveTo(GameObject.Find("but_prize"), new Hashtable {
                    {
                        "x",
                        _level3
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
        if (!show_friends)
        {
            var _level4 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x + 0.6f);
            iTween.MoveTo(GameObject.Find("but_facebook"), new Hashtable {
                        {
                            "x",
                            _level4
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
        var _level5 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x + 0.6f);
        iTween.MoveTo(GameObject.Find("but_shop"), new Hashtable {
                    {
                        "x",
                        _level5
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
        var _level6 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x + 0.6f);
        iTween.MoveTo(GameObject.Find("but_props"), new Hashtable {
                    {
                        "x",
                        _level6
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
            var _level7 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x + 0.6f);
            iTween.MoveTo(GameObject.Find("bonus_star"), new Hashtable {
                        {
                            "x",
                            _level7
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
        this.GlobalObject.Invoke("SetLives", ((float)0.1f));
    }

    public virtual void OverFonOff()
    {
        iTween.Stop(GameObject.Find("but_lives"));
        iTween.Stop(GameObject.Find("but_shop"));
        iTween.Stop(GameObject.Find("but_props"));
        iTween.Stop(GameObject.Find("bonus_star"));
        var _level0 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x - 0.6f);
        iTween.MoveTo(GameObject.Find("but_lives"), new Hashtable {
                    {
                        "x",
                        _level0
                    },
                    {
                        "time",
                        0.5f
                    },
                    {
                        "delay",
                        (int)0
                    },
                    {
                        "easetype",
                        "easeOutBack"
                    }
                });
        var _level1 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x - 0.6f);
        iTween.MoveTo(GameObject.Find("but_prize"), new Hashtable {
                    {
                        "x",
                        _level1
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
        var _level2 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x - 0.6f);
        iTween.MoveTo(GameObject.Find("but_facebook"), new Hashtable {
                    {
                        "x",
                        _level2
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
        var _level3 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x - 0.6f);
        iTween.MoveTo(GameObject.Find("but_shop"), new Hashtable {
                    {
                        "x",
                        _level3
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
        var _level4 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x - 0.6f);
        iTween.MoveTo(GameObject.Find("but_props"), new Hashtable {
                    {
                        "x",
                        _level4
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
            var _level5 = (float)(-this.CameraUI.ScreenToWorldPoint(new Vector3(((float)Screen.width), ((float)0), ((float)0))).x - 0.6f);
            iTween.MoveTo(GameObject.Find("bonus_star"), new Hashtable {
                        {
                            "x",
                            _level5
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
                        (int)-2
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
        if (((bool)((UnityEngine.Object)GameObject.Find("time_lives"))))
        {
            iTween.Stop(GameObject.Find("time_lives"));
            iTween.Stop(GameObject.Find("lives_back"));
            iTween.ScaleTo(GameObject.Find("time_lives"), new Hashtable {
                        {
                            "x",
                            (int)0
                        },
                        {
                            "y",
                            (int)0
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

    public virtual void PropsOff(float time)
    {
        CancelInvoke("PropsOff");
        Invoke("PropsOff", time);
    }

    public virtual void PropsOff()
    {
        iTween.MoveTo(GameObject.Find("prop_back"), new Hashtable {
                    {
                        "x",
                        (int)-2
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
                var _level0 = (float)(Camera.main.transform.position.y + 0.001f);
                var _local0 = (Vector3)(Camera.main.transform.position);
                _local0.y = _level0;
                var _level101 = (Vector3)(Camera.main.transform.position = _local0);
            }
        }
        this.oldpos_bottom = Camera.main.transform.position.y;
        while ((Camera.main.WorldToScreenPoint(GameObject.Find("top").transform.position).y > Screen.height))
        {
            var _level1 = (float)(Camera.main.transform.position.y + 0.001f);
            var _local1 = (Vector3)(Camera.main.transform.position);
            _local1.y = _level1;
            var _level102 = (Vector3)(Camera.main.transform.position = _local1);
        }
        this.oldpos_top = Camera.main.transform.position.y + 3;
        var _level2 = (float)this.oldpos_bottom;
        var _local2 = (Vector3)(Camera.main.transform.position);
        _local2.y = _level2;
        var _level103 = (Vector3)(Camera.main.transform.position = _local2);
        this.camsize = Camera.main.orthographicSize;
    }

    public virtual void BlurOn()
    {
        var _level3 = "man_";
        if (this.gm.character == 2)
        {
            _level3 = "woman_";
        }
        if (popupon == 71)
        {
            var _object = (GameObject)GameObject.Find("man");
            var _boo_renderer = (SpriteRenderer)_object.GetComponent(typeof(SpriteRenderer));
            _boo_renderer.sprite = (Sprite)((Sprite)Resources.Load(("Textures/Mans/") + ((string)_level3) + "search", typeof(Sprite)));
            this.SetPopupText(this.GlobalObject.Localization("MAIN_NEWCOLLECTION"));
        }
        this.popupon = 1;
        ((Behaviour)this.blur).enabled = true;
        if (this.GlobalObject.sound_play != 0)
        {
            this.whop_snd.Play();
        }
        iTween.MoveTo(GameObject.Find("popup"), new Hashtable {
                    {
                        "x",
                        (int)0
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

    public virtual void BlurOff()
    {
        this.blur.blurSpread = 0;
        ((Behaviour)this.blur).enabled = false;
        this.popupon = 0;
    }

    public virtual void ShowShop()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.whop_snd.PlayDelayed(((float)0.5f));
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
        ((Behaviour)this.blur).enabled = true;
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
        if ((UnityEngine.Object)GameObject.Find("panel_shop") == (UnityEngine.Object)null)
        {
            Application.LoadLevelAdditive("Shop");
        }
        else
        {
            iTween.MoveTo(GameObject.Find("panel_shop"), new Hashtable {
                        {
                            "x",
                            (int)0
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

    public virtual void ShowHelp()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(((float)0.5f));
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
        ((Behaviour)this.blur).enabled = true;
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
        if ((UnityEngine.Object)GameObject.Find("panel_help") == (UnityEngine.Object)null)
        {
            Application.LoadLevelAdditive("help");
        }
        else
        {
            iTween.MoveTo(GameObject.Find("panel_help"), new Hashtable {
                        {
                            "x",
                            (int)0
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

    public virtual void ShowPromtMegaBoom()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(((float)0.5f));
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
        var _object = (TextMesh)(GameObject.Find("promt/txt").GetComponent(typeof(TextMesh)));
        _object.text = this.GlobalObject.Localization("MAIN_MEGABOOM");
        GameObject.Find("promt").renderer.enabled = false;
        GameObject.Find("promt/but_yes").renderer.enabled = false;
        GameObject.Find("promt/but_no").renderer.enabled = false;
        GameObject.Find("promt/fb_top").renderer.enabled = false;
        this.GlobalObject.ShowAll(GameObject.Find("promt_big"));
        this.popupon = 51;
        ((Behaviour)this.blur).enabled = true;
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
                        (int)0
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

    public virtual void ShowPromtFBout()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(((float)0.5f));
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
        var _object = (TextMesh)(GameObject.Find("promt/txt").GetComponent(typeof(TextMesh)));
        _object.text = this.GlobalObject.Localization("MAIN_FACEBOOKLOGOUT");
        GameObject.Find("promt").renderer.enabled = true;
        GameObject.Find("promt/but_yes").renderer.enabled = true;
        GameObject.Find("promt/but_no").renderer.enabled = true;
        GameObject.Find("promt/fb_top").renderer.enabled = true;
        this.GlobalObject.HideAll(GameObject.Find("promt_big"));
        this.state = 1;
        this.popupon = 50;
        ((Behaviour)this.blur).enabled = true;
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
                        (int)0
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

    public virtual void ShowPromtExit()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(((float)0.5f));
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
        var _object = (TextMesh)(GameObject.Find("promt/txt").GetComponent(typeof(TextMesh)));
        _object.text = this.GlobalObject.Localization("MAIN_EXIT");
        GameObject.Find("promt").renderer.enabled = true;
        GameObject.Find("promt/but_yes").renderer.enabled = true;
        GameObject.Find("promt/but_no").renderer.enabled = true;
        GameObject.Find("promt/fb_top").renderer.enabled = false;
        this.GlobalObject.HideAll(GameObject.Find("promt_big"));
        this.state = 1;
        this.popupon = 150;
        ((Behaviour)this.blur).enabled = true;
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
                        (int)0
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

    public virtual void ShowPromtFBin()
    {
        if (this.GlobalObject.sound_play != 0)
        {
            this.but_snd.Play();
            this.whop_snd.PlayDelayed(((float)0.5f));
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
        var _object = (TextMesh)(GameObject.Find("promt/txt").GetComponent(typeof(TextMesh)));
        _object.text = this.GlobalObject.Localization("MAIN_FACEBOOKLOGIN");
        GameObject.Find("promt/but_yes").renderer.enabled = false;
        GameObject.Find("promt/but_no").renderer.enabled = false;
        GameObject.Find("promt/fb_top").renderer.enabled = true;
        GameObject.Find("promt").renderer.enabled = true;
        this.GlobalObject.HideAll(GameObject.Find("promt_big"));
        this.state = 1;
        this.popupon = 2;
        ((Behaviour)this.blur).enabled = true;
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
                        (int)0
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

    public virtual void FaceBookPromtOff()
    {
        GlobalObject.FBerror = 1;
    }

    public virtual void LoadLevel()
    {
        ((Behaviour)this.blur).enabled = false;
		((Component)this).gameObject.SetActive(false);
        Application.LoadLevelAdditive("Game");
    }

    public virtual void Main()
    {
    }

}
