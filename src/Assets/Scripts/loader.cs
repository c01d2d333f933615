/*
 * Boots the game session and then serves as a shared helper for the rest of it: Start seeds or
 * updates saved progress in PlayerPrefs, begins Facebook setup and the config download, picks a
 * language, and loads the Main scene additively one second later. Localization resolves text by
 * building a field name from a message key, the character's gender and the language code, then
 * reading that public string field by reflection. The lives, flashlight and sight counters are
 * read from PlayerPrefs, adjusted, shown in scene text objects and written back, and a low lives
 * count schedules a local reminder notification. The Facebook methods chain through callbacks:
 * init, then login, then a second login asking for publish rights, then a score fetch and any post
 * that was waiting for login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook;

/// <summary>
/// Persists across scene loads and holds player resources, settings and every localized UI string;
/// other scripts reach it to read text and change counters.
/// </summary>
[Serializable]
public class loader : MonoBehaviour {
	
	/// <summary>
	/// Base URL for the level config file and for the images attached to Facebook posts.
	/// </summary>
	public string server = "http://statics.gamefiles.example/HiddenDead";
	/// <summary>
	/// Opened by CheckForInternetConnection; if it responds, the device counts as online.
	/// </summary>
	public string probe = "http://www.google.com";
	
	public int currpoint;
	public int currpoint_try = 1;
	public int oldpoint;
	public GameObject main_music;
	public int sound_play = 1;
	public int prizefrombut;
	/// <summary>
	/// Lines of the downloaded levels config; GetConfig guarantees at least 100 entries once it
	/// finishes.
	/// </summary>
	public string[] config;
	/// <summary>
	/// Lives, eyes and lupes mirror the PlayerPrefs keys of the same names and are re-read from
	/// them on every Set call.
	/// </summary>
	public int lives;
	public int eyes;
	public int lupes;
	public float flurry_timer;
	public float lives_timer;
	public int first_error;
	public GameObject main_map;
	/// <summary>
	/// Minutes needed to earn back one life; SetLives uses it to time the reminder notification.
	/// </summary>
	public int timerest = 10;
	
	/// <summary>
	/// Used when the system language has no code in LanguageNameToCode, or when no welcome text
	/// exists for the detected code.
	/// </summary>
	public string Default_Language = "EN";
	
	/// <summary>
	/// Localization finds these by name as KEY_LANG, or KEY_F_LANG and KEY_M_LANG for gendered
	/// text, so a new string must be a public field named in that pattern to be found.
	/// </summary>
	public string MAIN_TOUCH_RU = "Выберите персонажа";
	public string MAIN_TOUCH_EN = "Select character";
	public string MAIN_WELCOME_F_RU = "Кругом зомби!\nПора выбираться из\nэтого проклятого города!";
	public string MAIN_WELCOME_M_RU = "Кругом зомби!\nПора выбираться из\nэтого проклятого города!";
	public string MAIN_WELCOME_F_EN = "Zombies are all around!\nIt`s high time to get out\nof this damned city!";
	public string MAIN_WELCOME_M_EN = "Zombies are all around!\nIt`s high time to get out\nof this damned city!";
	public string MAIN_NEWCOLLECTION_F_RU = "Я закончила с этим!\nНужно двигаться дальше";
	public string MAIN_NEWCOLLECTION_M_RU = "Я закончил с этим!\nНужно двигаться дальше";
	public string MAIN_NEWCOLLECTION_F_EN = "I`m done with it!\nLet`s go ahead!";
	public string MAIN_NEWCOLLECTION_M_EN = "I`m done with it!\nLet`s go ahead!";
	public string MAIN_LEVELFRIENDS_RU = "Уровень";
	public string MAIN_LEVELFRIENDS_EN = "Level";
	public string MAIN_HELP_RU = "Помощь";
	public string MAIN_HELP_EN = "Help";
	public string MAIN_EXIT_RU = "Действительно\nвыйти?";
	public string MAIN_EXIT_EN = "Really quit?";
	public string MAIN_PUSH_F_RU = "Я нашла патроны, хватит сидеть на месте, пора продолжать путь!";
	public string MAIN_PUSH_M_RU = "Нашел несколько патронов, хватит сидеть на месте, пора выдвигаться!";
	public string MAIN_PUSH_F_EN = "I`ve found the cartridges! Stop sitting around, it`s high time to move on!";
	public string MAIN_PUSH_M_EN = "I`ve found a few cartridges! Stop sitting around, it`s high time to move on!";
	public string MAIN_FACEBOOKLOGOUT_RU = "Выйти из Facebook?";
	public string MAIN_FACEBOOKLOGOUT_EN = "Logout from Facebook?";
	public string MAIN_FACEBOOKLOGIN_RU = "Авторизуюсь";
	public string MAIN_FACEBOOKLOGIN_EN = "Login in";
	public string MAIN_SHOP_RU = "Магазин";
	public string MAIN_SHOP_EN = "Shop";
	public string MAIN_MEGABOOM_RU = "Желаете сбросить прогресс\nтекущей локации?";
	public string MAIN_MEGABOOM_EN = "Do you want to reset\nthe progress of\nthe current location?";
	public string MAIN_ERRORTOP_RU = "Ошибка соединения!";
	public string MAIN_ERRORTXT_RU = "Для продолжения требуется интернет соединение!\nВключите интернет и перегрузите игру.";
	public string MAIN_ERRORTOP_EN = "Connection Error!";
	public string MAIN_ERRORTXT_EN = "An Internet connection is required to proceed.\nCheck connection and reload the game.";
	public string MAIN_ERRORTOP_PURCHASE_RU = "Ошибка !";
	public string MAIN_ERRORTXT_PURCHASE_RU = "Ошибка проведения платежа, попробуйте позже.";
	public string MAIN_ERRORTOP_PURCHASE_EN = "Error!";
	public string MAIN_ERRORTXT_PURCHASE_EN = "Your last payment failed. Please, try again later.";
	public string MAIN_RATE_RU = "Оцените и получите Бонус!";
	public string MAIN_RATE_EN = "Rate now and get Bonus!";
	public string MAIN_RATEDESC_RU = "Нравится играть в Hidden Dead?\nПожалуйста, оцените нас в магазине и получите пять фонарей бесплатно!";
	public string MAIN_RATEDESC_EN = "Love playing Hidden Dead?\nPlease rate us in the store and get five flashlights for free!";
	
	public string SHOP_LIVES_RU = "Патроны";
	public string SHOP_LIVES_EN = "Cartridges";
	public string SHOP_EYES_RU = "Фонарь";
	public string SHOP_EYES_EN = "Flashlight";
	public string SHOP_LUPES_RU = "Прицел";
	public string SHOP_LUPES_EN = "Sight";
	public string SHOP_BUTTON_RU = "Купить";
	public string SHOP_BUTTON_EN = "Buy";
	public string SHOP_LIVESDESC_RU = "Пока есть патроны я могу находиться среди зомби";
	public string SHOP_LIVESDESC_EN = "As long as I have the cartridges I can stay among the zombies.";
	public string SHOP_EYESDESC_RU = "Фонарь показывает примерное расположение зомби.";
	public string SHOP_EYESDESC_EN = "A flashlight gives an approximate location of a zombie.";
	public string SHOP_LUPESDESC_RU = "Прицел увеличивает изображение, позволяет увидеть мелкие детали";
	public string SHOP_LUPESDESC_EN = "A sight enlarges the image and allows to see little details.";
	
	public string GAME_ENDLIVES_RU = "У меня закончились\nвсе патроны!\nНужно подождать\nпока я найду еще.";
	public string GAME_ENDLIVES_EN = "I ran out of\nall cartridges!\nWait until\nI find some more.";
	public string GAME_VICTORY_F_RU = "Отличная вещица!\nЛишней не будет.";
	public string GAME_VICTORY_M_RU = "Будет мое!\nОбязательно пригодится!";
	public string GAME_VICTORY_F_EN = "Nice thing!\nWould not be\nout of place!";
	public string GAME_VICTORY_M_EN = "Mine!\nIt will come\nin handy!";
	public string GAME_ENDOFTIME_RU = "Время закончилось!";
	public string GAME_ENDOFTIME_EN = "Time is up!";
	public string GAME_SCORE_RU = "Очки";
	public string GAME_SCORE_EN = "Score";
	public string GAME_LEVELEND_RU = "Уровень Пройден";
	public string GAME_LEVELEND_EN = "Level Completed";
	public string GAME_COLLECTIONSEND_RU = "Продолжение следует!\nСледите за обновлениями!";
	public string GAME_COLLECTIONSEND_EN = "To be continued!\nFollow the updates!";
	public string GAME_FACEBOOKSHARE_RU = "Рассказать друзьям";
	public string GAME_FACEBOOKSHARE_EN = "Share to Facebook";
	public string GAME_FACEBOOKTEXT1_RU = "Лучше выстрели, перезаряди и еще раз выстрели, чем не выстрели совсем.";
	public string GAME_FACEBOOKTEXT1_EN = "It`s better to take a shot, overcharge the gun and take a shot one more time than not to take a shot at all.";
	public string GAME_FACEBOOKTEXT2_RU = "Не быстрый, но мертвый.";
	public string GAME_FACEBOOKTEXT2_EN = "Not the quick but still the dead.";
	public string GAME_FACEBOOKTEXT3_RU = "Спасение утопающих - дело рук самих утопающих.";
	public string GAME_FACEBOOKTEXT3_EN = "If you are drowning you are on your own. It’s sink or swim.";
	public string GAME_FACEBOOKTEXT4_RU = "Зомби можно убить в голову. Покупайте шлемы!";
	public string GAME_FACEBOOKTEXT4_EN = "Zombie can be shot in the head. Buy helmets!";
	public string GAME_FACEBOOKTEXT5_RU = "Моя жизнь была полна приключений, пока зомби не укусил меня в колено.";
	public string GAME_FACEBOOKTEXT5_EN = "My life had been full of adventures till the zombie bit my knee.";
	
	public string GAME_TUTORIAL_1_RU = "Используйте фонарь,\nесли зомби сложно найти";
	public string GAME_TUTORIAL_1_EN = "Use a flashlight in case\nyou can`t locate a zombie.";
	public string GAME_TUTORIAL_2_RU = "Вы можете использовать\nфонарь несколько раз!";
	public string GAME_TUTORIAL_2_EN = "You can use a flashlight\nseveral times!";
	public string GAME_TUTORIAL_3_RU = "Используй прицел\nдля облегчения поиска";
	public string GAME_TUTORIAL_3_EN = "Use a sight\nfor better search!";
	
	/// <summary>
	/// Set only by OnInitComplete; CallFBLogin does nothing until it is true.
	/// </summary>
	public bool isInit = false;
	/// <summary>
	/// Score entries built by Util.DeserializeScores from the app scores request; null until that
	/// request succeeds.
	/// </summary>
	public List<object> friends = null;
	public int curlevelfriends = 0;
	/// <summary>
	/// Set to 1 when a login attempt ends logged out while the Map object is present.
	/// </summary>
	public int FBerror = 0;
	
	/// <summary>
	/// Text of a post held back until login succeeds; Callback posts it and PostImage clears it
	/// when it posts directly.
	/// </summary>
	string FBpostMessage = string.Empty;
	
	/// <summary>
	/// Tag sent with login and logout analytics events to mark where the login started, for example
	/// "Auto" when OnInitComplete logs in.
	/// </summary>
	public string FBloginPlace = string.Empty;
	
	GameManager gm;
		
	public void Start () {
		GameObject gamecontroller = GameObject.Find("AllControllers");
		gm = (GameManager)gamecontroller.GetComponent("GameManager");
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad(transform.gameObject);
		
		// first run
		if(PlayerPrefs.GetInt("firststart") == 3) {
			PlayerPrefs.SetInt("firststart", 4);
			PlayerPrefs.Save();
			
		}
		// First launch: writes every default the game reads later, such as 35 lives, 17
		// flashlights and 15 sights, and reports the install once.
		if(PlayerPrefs.GetInt("firststart") == 0) {
			PlayerPrefs.SetInt("firststart", 1);
			PlayerPrefs.SetInt("currpoint", 1);
			PlayerPrefs.SetInt("soundplay", 1);
			PlayerPrefs.SetInt("musicplay", 1);
			PlayerPrefs.SetInt("lives", 35);
			PlayerPrefs.SetInt("lupes", 15);
			PlayerPrefs.SetInt("eyes", 17);
			
			PlayerPrefs.SetInt("tutorial", 1);
			PlayerPrefs.SetInt("lupeused", 0);
			PlayerPrefs.SetString("livespushed", string.Empty);
			
			PlayerPrefs.SetInt("facebook", 0);
			PlayerPrefs.SetInt("facebooktxt", 1);
			PlayerPrefs.SetInt("facebookpostcount", 1);
			PlayerPrefs.SetString("facebooktimer", string.Empty);
			PlayerPrefs.SetInt("facebookinstall", 0);
			
			PlayerPrefs.SetInt("gamesession", 1);
			PlayerPrefs.SetInt("androidpushid", 0);
			PlayerPrefs.Save();
			
			MAT.trackInstall();
		} else {
			// Each later launch adds one to the session count; with gamesession at 4 this launch
			// stores 5.
			PlayerPrefs.SetInt("gamesession", PlayerPrefs.GetInt("gamesession") + 1);
		}
		
		// fb init
		CallFBInit();
		
		// cfg
		StartCoroutine(GetConfig());
		
		// globals
		currpoint = PlayerPrefs.GetInt("currpoint");
		// Counters are loaded after the first-run block so a new player sees the defaults just
		// written.
		lives = PlayerPrefs.GetInt("lives");
		eyes = PlayerPrefs.GetInt("eyes");
		lupes = PlayerPrefs.GetInt("lupes");
		
		// lang
		gm.Current_Language = LanguageNameToCode();
		// if lang not load
		if(Localization("MAIN_WELCOME") == string.Empty) {
			gm.Current_Language = Default_Language;
		}
		// set err messages
		PlayerPrefs.SetString("errortop", Localization("MAIN_ERRORTOP"));
		PlayerPrefs.SetString("errortxt", Localization("MAIN_ERRORTXT"));
		PlayerPrefs.SetString("errorpurchase", Localization("MAIN_ERRORTOP_PURCHASE"));
		PlayerPrefs.SetString("errortxtpurchase", Localization("MAIN_ERRORTXT_PURCHASE"));
		
		main_music = GameObject.Find("loader");
 
		// The delay gives Facebook init and the config download a one-second head start; the
		// additive load keeps this object in the scene.
		Invoke("LoadMain", 1);

	}
	
	/// <summary>
	/// Main is loaded additively so the current scene, including this loader, stays in place.
	/// </summary>
	public void LoadMain() {
		Application.LoadLevelAdditive("Main");
	}
	
	public void MusicOn () {
		gameObject.GetComponent<AudioSource>().Play();
		PlayerPrefs.SetInt("musicplay", 1);
	}
	
	/// <summary>
	/// Also stops the separate fone_snd source, which must exist in the scene when this runs.
	/// </summary>
	public void MusicOff () {
		Debug.Log("music off..................................");
		gameObject.GetComponent<AudioSource>().Stop();
		AudioSource fone = GameObject.Find("fone_snd").GetComponent<AudioSource>();
		fone.Stop();
		PlayerPrefs.SetInt("musicplay", 0);
	}
	
	/// <summary>
	/// Sound effects aren't touched here; sound_play and the soundplay key are what other code
	/// checks before playing.
	/// </summary>
	public void SoundOn () {
		Debug.Log("sound on..................................");
		sound_play = 1;
		PlayerPrefs.SetInt("soundplay", 1);
	}
	
	public void SoundOff () {
		Debug.Log("sound off..................................");
		sound_play = 0;
		PlayerPrefs.SetInt("soundplay", 0);
	}
	
	/// <summary>
	/// Looks up the gendered field first, using F_ only when gm.character is 2 and M_ otherwise,
	/// then the plain field; for "MAIN_HELP" with character 2 in RU, MAIN_HELP_F_RU is missing so
	/// MAIN_HELP_RU is returned. Returns an empty string when neither field exists.
	/// </summary>
	public string Localization (string msg) {
		
		string sex = "M_";
		if(gm.character == 2) {
			sex = "F_";
		}
		
		string lstr = string.Empty;
		// Type.GetField with only a name finds public fields, so private strings never match.
		if(this.GetType().GetField(msg + "_" + sex + gm.Current_Language) != null) {
			lstr = (string)this.GetType().GetField(msg + "_" + sex + gm.Current_Language).GetValue(this);
		}
		string finalstring;

		if(lstr.Length > 0) {
			finalstring = lstr;
		} else {
			if(this.GetType().GetField(msg + "_" + gm.Current_Language) != null) {
				lstr = (string)this.GetType().GetField(msg + "_" + gm.Current_Language).GetValue(this);
			}
			finalstring = lstr;
		}
		
		return(finalstring);
	}
	
	// localization collection
	public string LocalizationCollection (string msg, int num) {
		localization colloc = (localization)GameObject.Find("collection_" + num).GetComponent(typeof(localization));
		return((string)colloc.GetType().GetField(msg + "_" + gm.Current_Language).GetValue(colloc));
	}
	
	// localization help
	public string LocalizationHelp (string msg, int num) {
		localization_help helploc = (localization_help)GameObject.Find("help_" + num).GetComponent(typeof(localization_help));
		return((string)helploc.GetType().GetField(msg + "_" + gm.Current_Language).GetValue(helploc));
	}
	
	// localization level
	public string LocalizationLevel (string msg) {
		localization levelloc = (localization)GameObject.Find("level").GetComponent(typeof(localization));
		return((string)levelloc.GetType().GetField(msg + "_" + gm.Current_Language).GetValue(levelloc));
	}
	
	/// <summary>
	/// Converts the language the device reports into the two-letter suffix used in field names; any
	/// language not listed gets Default_Language.
	/// </summary>
	public string LanguageNameToCode ()
	{
		SystemLanguage lang = SystemLanguage.English;
		string currentlang;
		
		lang = GetSysLang.GetApplicationSystemLanguage ();
		
		if (lang == SystemLanguage.Afrikaans)
				currentlang = "AF";
		else if (lang == SystemLanguage.Arabic)
				currentlang = "AR";
		else if (lang == SystemLanguage.Basque)
				currentlang = "BA";
		else if (lang == SystemLanguage.Belarusian)
				currentlang = "BE";
		else if (lang == SystemLanguage.Bulgarian)
				currentlang = "BG";
		else if (lang == SystemLanguage.Catalan)
				currentlang = "CA";
		else if (lang == SystemLanguage.Chinese)
				currentlang = "ZH";
		else if (lang == SystemLanguage.Czech)
				currentlang = "CS";
		else if (lang == SystemLanguage.Danish)
				currentlang = "DA";
		else if (lang == SystemLanguage.Dutch)
				currentlang = "NL";
		else if (lang == SystemLanguage.English)
				currentlang = "EN";
		else if (lang == SystemLanguage.Estonian)
				currentlang = "ET";
		else if (lang == SystemLanguage.Faroese)
				currentlang = "FA";
		else if (lang == SystemLanguage.Finnish)
				currentlang = "FI";
		else if (lang == SystemLanguage.French)
				currentlang = "FR";
		else if (lang == SystemLanguage.German)
				currentlang = "DE";
		else if (lang == SystemLanguage.Greek)
				currentlang = "EL";
		else if (lang == SystemLanguage.Hebrew)
				currentlang = "HE";
		else if (lang == SystemLanguage.Hungarian)
				currentlang = "HU";
		else if (lang == SystemLanguage.Icelandic)
				currentlang = "IS";
		else if (lang == SystemLanguage.Indonesian)
				currentlang = "ID";
		else if (lang == SystemLanguage.Italian)
				currentlang = "IT";
		else if (lang == SystemLanguage.Japanese)
				currentlang = "JA";
		else if (lang == SystemLanguage.Korean)
				currentlang = "KO";
		else if (lang == SystemLanguage.Latvian)
				currentlang = "LA";
		else if (lang == SystemLanguage.Lithuanian)
				currentlang = "LT";
		else if (lang == SystemLanguage.Hungarian)
			currentlang = "HU";
		else if (lang == SystemLanguage.Vietnamese)
				currentlang = "VI";
		else if (lang == SystemLanguage.Ukrainian)
				currentlang = "UK";
		else if (lang == SystemLanguage.Turkish)
				currentlang = "TR";
		else if (lang == SystemLanguage.Thai)
				currentlang = "TH";
		else if (lang == SystemLanguage.Swedish)
				currentlang = "SW";
		else if (lang == SystemLanguage.Spanish)
				currentlang = "ES";
		else if (lang == SystemLanguage.Slovenian)
				currentlang = "SL";
		else if (lang == SystemLanguage.Slovak)
				currentlang = "SK";
		else if (lang == SystemLanguage.SerboCroatian)
				currentlang = "SH";
		else if (lang == SystemLanguage.Russian)
				currentlang = "RU";
		else if (lang == SystemLanguage.Romanian)
				currentlang = "RO";
		else if (lang == SystemLanguage.Portuguese)
				currentlang = "PT";
		else if (lang == SystemLanguage.Polish)
				currentlang = "PL";
		else if (lang == SystemLanguage.Norwegian)
				currentlang = "NO";
		else
			currentlang = Default_Language;

		return currentlang;
	}
	
	/// <summary>
	/// Drops z so only on-screen distance counts: (0,0,5) and (3,4,-2) are 5 apart.
	/// </summary>
	public float GetDistance (Vector3 vec1, Vector3 vec2) {
		vec1.z = 0;
		vec2.z = 0;
		return Vector3.Distance(vec1, vec2);
	}
	
	/// <summary>
	/// Refreshes the display and reminder from the stored count without changing it.
	/// </summary>
	public void SetLives () {
		SetLives(0);
	}
	
	/// <summary>
	/// The num_lives object must be present; the shop counter is updated only if its object exists.
	/// </summary>
	public void SetLives (int lnum) {
		lives = PlayerPrefs.GetInt("lives");
		lives = lives + lnum;
		EasyFontTextMesh lname = (EasyFontTextMesh)GameObject.Find("num_lives").GetComponent("EasyFontTextMesh");
		lname.Text = lives.ToString();
		if(GameObject.Find("shop_num_lives") != null) {
			lname = (EasyFontTextMesh)GameObject.Find("shop_num_lives").GetComponent("EasyFontTextMesh");
			lname.Text = lives.ToString();
		}
		
		// Any real change clears the pending-reminder mark so a new reminder is timed from the new
		// count.
		if(lnum != 0) {
			PlayerPrefs.SetString("livespushed", string.Empty);
		}
		
		// Below 15 lives with no pending reminder, the old notification is cancelled and a new one
		// set for the time needed to refill to 15: 12 lives with timerest 10 gives 30 minutes.
		if(lives < 15 && PlayerPrefs.GetString("livespushed") == string.Empty) {	
			ELANManager.CancelLocalNotification(PlayerPrefs.GetInt("androidpushid"));
			
			int plustime = (15 - lives) * timerest;
			SetLocalPush(plustime, Localization("MAIN_PUSH"), string.Empty);
			
			// Stores when the reminder will fire; while this is non-empty and lnum is 0, no
			// further reminder is scheduled.
			PlayerPrefs.SetString("livespushed", string.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now.AddSeconds(plustime*60)));
		}
		
		PlayerPrefs.SetInt("lives", lives);
		
		PlayerPrefs.Save();
	}
	
	public void SetEyes () {
		SetEyes(0);
	}
	
	/// <summary>
	/// When num_eyes exists the count is shown and both indicators are hidden at zero. A positive
	/// snum updates the field and display, but the count is written to PlayerPrefs only when snum
	/// is zero or negative.
	/// </summary>
	public void SetEyes (int snum) {
		eyes = PlayerPrefs.GetInt("eyes");
		eyes = eyes + snum;
		if(GameObject.Find("num_eyes") != null) {
			TextMesh eyesname = (TextMesh)GameObject.Find("num_eyes").GetComponent(typeof(TextMesh));
			eyesname.text = eyes.ToString();
			if(eyes == 0) {
				GameObject.Find("eye_noti").renderer.enabled = false;
				GameObject.Find("num_eyes").renderer.enabled = false;
			} else {
				GameObject.Find("eye_noti").renderer.enabled = true;
				GameObject.Find("num_eyes").renderer.enabled = true;
			}
		}
		
		if(snum <= 0) {
			PlayerPrefs.SetInt("eyes", eyes);
			PlayerPrefs.Save();
		}
	}
	
	public void SetLupes () {
		SetLupes(0);
	}
	
	/// <summary>
	/// Same pattern as SetEyes for the sight counter and its lupe_noti and num_lupes objects.
	/// </summary>
	public void SetLupes (int snum) {
		lupes = PlayerPrefs.GetInt("lupes");
		lupes = lupes + snum;
		if(GameObject.Find("num_lupes") != null) {
			TextMesh lupesname = (TextMesh)GameObject.Find("num_lupes").GetComponent(typeof(TextMesh));
			lupesname.text = lupes.ToString();
			if(lupes == 0) {
				GameObject.Find("lupe_noti").renderer.enabled = false;
				GameObject.Find("num_lupes").renderer.enabled = false;
			} else {
				GameObject.Find("lupe_noti").renderer.enabled = true;
				GameObject.Find("num_lupes").renderer.enabled = true;
			}
		}
		
		if(snum <= 0) {
			PlayerPrefs.SetInt("lupes", lupes);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Takes time in minutes and passes seconds; the returned id is stored so SetLives can cancel
	/// this notification before scheduling the next.
	/// </summary>
	public void SetLocalPush (int time, string txt, string act) {
		int pushid = ELANManager.SendNotification("Hidden Dead", txt, time*60);
		PlayerPrefs.SetInt("androidpushid", pushid);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Guarded by isInit so repeated calls after a finished init do nothing; OnInitComplete is the
	/// completion callback.
	/// </summary>
	public void CallFBInit() {
		if(!isInit) {
			Debug.Log ("FB.Init");
			FB.Init(OnInitComplete, OnHideUnity);
		}
	}
	
	/// <summary>
	/// A player who logged in earlier, with the facebook key at 1, is logged in again
	/// automatically.
	/// </summary>
	public void OnInitComplete() {
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		isInit = true;
		if(PlayerPrefs.GetInt("facebook") == 1) {
			FBloginPlace = "Auto";
			CallFBLogin();
		}
	}
	
	/// <summary>
	/// When logged in and online, posts at once with image fbi_N, where N is the facebooktxt index.
	/// Otherwise the text is kept in FBpostMessage and init or login is started, and Callback posts
	/// it after a successful login.
	/// </summary>
	public void PostImage(string postxt) {
		Debug.Log("FB Post image...................................");
		if(FB.IsLoggedIn && CheckForInternetConnection()) {
			FBpostMessage = string.Empty;
			Dictionary<string, string[]> feedProperties = new Dictionary<string, string[]>();
			FB.Feed(
				toId: string.Empty,
				link: "https://play.google.com/store/apps/details?id=com.example.hiddendead",
				linkName: "Hidden Dead",
				linkCaption: string.Empty,
				linkDescription: postxt,
				picture: server + "/FBPostImages/fbi_" + PlayerPrefs.GetInt("facebooktxt") + ".png",
				mediaSource: string.Empty,
				actionName: string.Empty,
				actionLink: string.Empty,
				reference: string.Empty,
				properties: feedProperties,
				callback: PostCallback
			);
		} else {
			FBpostMessage = postxt;
			if(!isInit) {
				CallFBInit();
			}
			if(!FB.IsLoggedIn) {
				CallFBLogin();
			}
		}
	}
	
	/// <summary>
	/// Does nothing when not logged in; the response is only logged by ScoreCallback.
	/// </summary>
	public void SetScore (int scorenum) {
		if(FB.IsLoggedIn) {
			Dictionary<string, string> query = new Dictionary<string, string>();
			query ["score"] = scorenum.ToString();
			FB.API("/me/scores", HttpMethod.POST, ScoreCallback, query);	
			
			Debug.Log ("init score..............................." + scorenum.ToString());
		}
	}
	
	public void OnHideUnity(bool isGameShown) {
	}
	
	public void ScoreCallback (FBResult result) {
	    Debug.Log ("set score..............................." + result.Text);
	}
	
	/// <summary>
	/// A failed post changes nothing. A successful one gives 5 lives at most once per calendar day:
	/// a last post dated yesterday 23:50 makes a post at 00:10 today pay out, and a second post
	/// today doesn't.
	/// </summary>
	public void PostCallback (FBResult result) {
		if (result.Error != null)
		{
		    return;
		}
		Debug.Log ("message posted...............................");
		DateTime resdate = new DateTime();
		string lastpostdate = PlayerPrefs.GetString("facebooktimer");
		// If the stored text can't be parsed, resdate keeps its default value, which is never
		// today's date, so the reward is given.
		DateTime.TryParse(lastpostdate, out resdate);
		if(lastpostdate == string.Empty || resdate.Date != DateTime.Now.Date) {
			SetLives(5);
		}
		
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters["Count"] = PlayerPrefs.GetInt("facebookpostcount").ToString();
		FlurryAnalytics.Instance().LogEvent ("Facebook-Post", parameters);
		PlayerPrefs.SetInt("facebookpostcount", PlayerPrefs.GetInt("facebookpostcount") + 1);
			
		// Cycles the post text and image index through 1 to 5; after 5 comes 1.
		int newtxt = PlayerPrefs.GetInt("facebooktxt") + 1;
		if(newtxt > 5) {
			newtxt = 1;
		}
		PlayerPrefs.SetInt("facebooktxt", newtxt);
		
		PlayerPrefs.SetString("facebooktimer", string.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now));
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Skipped entirely before init has finished.
	/// </summary>
	public void CallFBLogin () {
		if(isInit) {
			FB.Login("", Callback);
		}
	}
	
	/// <summary>
	/// Clears the saved login flag so OnInitComplete won't log in automatically on the next launch.
	/// </summary>
	public void FBLogOut () {
		Debug.Log("facebook out...............................");
		FB.Logout();
		PlayerPrefs.SetInt("facebook", 0);
		PlayerPrefs.Save();
		
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters["Interface"] = FBloginPlace;
		FlurryAnalytics.Instance().LogEvent ("Facebook-Logout", parameters);
	}
		
	/// <summary>
	/// Login happens in two rounds: the first login succeeds while the facebook key is 0, so
	/// publish rights are requested and the key set to 1; the next callback runs the else branch.
	/// An automatic login with the key already 1 goes straight to that branch.
	/// </summary>
	public void Callback(FBResult result)
	{
	    if (result.Error != null)
	    {
			Debug.Log("FB login error");
	    }
		else if(PlayerPrefs.GetInt("facebook") == 0) {
			FB.Login("publish_actions", Callback);
			PlayerPrefs.SetInt("facebook", 1);
			PlayerPrefs.Save();
		}
	    else
	    {
			Dictionary<string, string> query = new Dictionary<string, string>();
			// Requests the app's scores with first names; APICallback stores them in friends.
			FB.API("/app/scores?fields=score,user.limit(100).fields(first_name,id)", HttpMethod.GET, APICallback, query);
			
			if(FB.IsLoggedIn == false) {
				// Dropping the pending post on failure stops PostImage from calling login again
				// from inside this callback.
				FBpostMessage = string.Empty;
				if(GameObject.Find("Map") != null) {
					FBerror = 1;
				}
				PlayerPrefs.SetInt("facebook", 0);
			} else {
				// The install is reported to Facebook once per device, tracked by the
				// facebookinstall key.
				if(PlayerPrefs.GetInt("facebookinstall") == 0) {
					FB.PublishInstall(delegate(FBResult response) { Debug.Log("fb install "); });
					PlayerPrefs.SetInt("facebookinstall", 1);
					PlayerPrefs.Save();
					Debug.Log ("FB PublishInstall");
				}
				Dictionary<string,string> parameters = new Dictionary<string,string>();
				parameters["Interface"] = FBloginPlace;
				FlurryAnalytics.Instance().LogEvent ("Facebook-Login", parameters);
			}
			
			// Sends the post PostImage held back while waiting for login.
			if(FBpostMessage != string.Empty) {
				PostImage(FBpostMessage);
			}
			
			Debug.Log ("facebook " + result.Text);
	    }
	}
	
	/// <summary>
	/// On error friends keeps its previous value.
	/// </summary>
	public void APICallback(FBResult result)
	{
		if (result.Error != null)
		{
		    return;
		}
		Debug.Log("callback " + result.Text);
		friends = Util.DeserializeScores(result.Text);
	}
	
	/// <summary>
	/// Walks the whole transform hierarchy depth-first, giving each descendant the same layer.
	/// </summary>
	public void SetLayerRecursively(GameObject obj, int newLayer)
	{
		obj.layer = newLayer;
		
		foreach (Transform child in obj.transform)
		{
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}
	
	/// <summary>
	/// Every object in the hierarchy needs a renderer, since each one's renderer is enabled without
	/// a check.
	/// </summary>
	public void ShowAll(GameObject obj)
	{
		obj.renderer.enabled = true;
		
		foreach (Transform child in obj.transform)
		{
			ShowAll(child.gameObject);
		}
	}
	
	public void HideAll(GameObject obj)
	{
		// A missing or destroyed root is ignored; children still need renderers.
		if(!obj) return;
		obj.renderer.enabled = false;
		
		foreach (Transform child in obj.transform)
		{
			HideAll(child.gameObject);
		}
	}

	/// <summary>
	/// Runs as a coroutine started from Start, so config stays unset until the download finishes.
	/// </summary>
	public IEnumerator GetConfig () {
		
		WWW www = new WWW(server + "/levels/config.txt");
		yield return www;
		
		try {
			// Splits on the newline character only, so any carriage returns stay at the ends of
			// lines.
			config = www.text.Split("\n"[0]);
		} catch (Exception) {
			
		}
		
		// A file with fewer than 100 lines is replaced entirely by 100 null entries, so later
		// index reads up to 99 stay in range.
		if(config.Length < 100) {
			config = new string[100];
		}
		
		www.Dispose();
	}
	
	/// <summary>
	/// Blocks the caller until the probe URL opens or fails; any exception counts as offline, and
	/// the finally block disposes the client and stream on both paths.
	/// </summary>
	public bool CheckForInternetConnection() {
	    System.Net.WebClient Client = null;
	    System.IO.Stream Stream = null;
	    try {
        	Client = new System.Net.WebClient();
        	Stream = Client.OpenRead(probe);
        	return true;
		} catch {
        	return false;
		} finally {
        	if (Client != null) { Client.Dispose(); }
        	if (Stream  != null) { Stream.Dispose(); }
		}

	}
}
