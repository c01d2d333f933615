/*
 * Checks the start scene through Run: the stock a new profile gets, what a second start keeps from
 * saved prefs, texts for each language and character, the character choice, settings, help pages
 * and prompts, and two small components. Run.Start(fresh: false) reuses the prefs file, so values
 * saved before it carry over.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartSetsTheStockOnceAndASecondStartGoesOn()
	{
		Run.Start();
		// A new profile starts with 35 lives, 17 eyes and 15 lupes.
		Assert.Equal(new[] { 35, 17, 15, 1, 1 }, new[] { PlayerPrefs.GetInt("lives"), PlayerPrefs.GetInt("eyes"), PlayerPrefs.GetInt("lupes"), PlayerPrefs.GetInt("tutorial"), PlayerPrefs.GetInt("gamesession") });
		Assert.Equal("3:2", Run.Loader.config[2]);
		Assert.True(Run.Loader.isInit);
		// Main only loads after the first second has been played.
		Assert.DoesNotContain("[scene] Main", Run.Printed);
		Run.Play("wait 1");
		Assert.Contains("[scene] Main", Run.Printed);
		PlayerPrefs.SetInt("lives", 20);
		PlayerPrefs.SetInt("currpoint", 3);
		PlayerPrefs.SetInt("facebook", 1);
		PlayerPrefs.Save();
		// The restart keeps 20 lives, counts gamesession up to 2, resumes at point 3 and logs back
		// into Facebook because facebook was saved as 1.
		Run.Start(fresh: false);
		Assert.Equal(new[] { 20, 2, 3 }, new[] { PlayerPrefs.GetInt("lives"), PlayerPrefs.GetInt("gamesession"), Run.Loader.currpoint });
		Assert.True(FB.IsLoggedIn);
	}

	[Fact]
	public void TextsFollowTheLanguageAndTheCharacter()
	{
		Run.Start("ru-RU");
		Run.Play("wait 1");
		Assert.Equal("Выберите персонажа", Run.Text("touchtostart"));
		Run.Play("tap female_select", "wait 3", "tap but_info", "wait 2");
		Assert.Equal(2, Run.Manager.character);
		// Picking the female character switches gendered texts, such as the victory text, to their
		// female form.
		Assert.Equal(Run.Loader.GAME_VICTORY_F_RU, Run.Loader.Localization("GAME_VICTORY"));
		Assert.Contains("Я", Run.Text("panel_help/help_info"));
		// German has no texts of its own here, so English texts in the male form are expected.
		Run.Start("de-DE");
		Assert.Equal("Select character", Run.Loader.Localization("MAIN_TOUCH"));
		Assert.Equal(Run.Loader.GAME_VICTORY_M_EN, Run.Loader.Localization("GAME_VICTORY"));
	}

	[Fact]
	public void PickingACharacterGrowsThePlayButton()
	{
		Run.Start();
		Run.Play("wait 1", "tap female_select", "wait 1");
		Assert.Equal(2, Run.Manager.character);
		// Only the chosen portrait shows, and the play button grows to full size.
		Assert.True(GameObject.Find("female_select").renderer.enabled);
		Assert.False(GameObject.Find("male_select").renderer.enabled);
		Assert.Equal(1, GameObject.Find("play_big").transform.localScale.x);
		Run.Play("tap play_big", "wait 2");
		Assert.NotNull(GameObject.Find("Map"));
	}

	[Fact]
	public void TheHelpOverAPortraitKeepsTheCharacter()
	{
		Run.Start();
		// The help panel opened over the portraits takes the later tap, so character 1 stays and
		// the female portrait stays hidden.
		Run.Play("wait 4", "tap male_select", "wait 1", "tap but_info", "wait 2", "tap female_select", "wait 1");
		Assert.Equal(1, Run.Manager.character);
		Assert.False(GameObject.Find("female_select").renderer.enabled);
	}

	[Fact]
	public void AButtonOffScreenCannotBeTapped()
	{
		Run.Start();
		// At this point the music button is off screen, so the host refuses the tap and musicplay
		// stays at 1.
		Run.Play("wait 4", "tap but_music", "wait 1");
		Assert.Contains("[host] but_music is not on screen", Run.Printed);
		Assert.Equal(1, PlayerPrefs.GetInt("musicplay"));
	}

	[Fact]
	public void SettingsMusicAndSoundAreKept()
	{
		Run.Start();
		Run.Play("wait 4", "tap but_props", "wait 1");
		// prop_back sits at x 1 when open and is expected back at -2 after the toggles and 4
		// seconds.
		Assert.Equal(1, GameObject.Find("prop_back").transform.localPosition.x);
		Run.Play("tap but_music", "wait 0.5", "tap but_snd", "wait 4");
		Assert.False(Run.Loader.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(-2, GameObject.Find("prop_back").transform.localPosition.x);
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("musicplay"), PlayerPrefs.GetInt("soundplay") });
		Run.Play("tap but_props", "wait 1", "tap but_music", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("musicplay"));
		Assert.True(Run.Loader.GetComponent<AudioSource>().isPlaying);
		PlayerPrefs.Save();
		// The sound choice survives a restart from the same prefs file.
		Run.Start(fresh: false);
		Run.Play("wait 1");
		Assert.True(GameObject.Find("snd_off").renderer.enabled);
		Assert.Equal(0, Run.Loader.sound_play);
	}

	[Fact]
	public void HelpFacebookPromptAndQuit()
	{
		Run.Start();
		Run.Play("wait 4", "tap but_info", "wait 2");
		Assert.Equal(0, GameObject.Find("panel_help").transform.position.x);
		Run.Play("tap but_close", "wait 1");
		// The help panel sits at x 0 when open and at 15 when closed.
		Assert.Equal(15, GameObject.Find("panel_help").transform.position.x);
		Run.Play("wait 1", "tap but_facebook", "wait 1");
		Assert.Equal("Login in", Run.Text("promt/txt"));
		Assert.True(FB.IsLoggedIn);
		Run.Play("wait 1", "tap but_info", "wait 10", "tap but_close", "wait 1");
		Assert.Equal(15, GameObject.Find("panel_help").transform.position.x);
		Run.Play("wait 1", "tap but_exit");
		Assert.True(Player.quit);
	}

	[Fact]
	public void HelpPagesSwipeBothWays()
	{
		Run.Start();
		Run.Play("wait 4", "tap but_info", "wait 2");
		string first = Run.Text("panel_help/help_info");
		Run.Play("drag 700 400 200 400", "wait 1", "drag 700 400 200 400", "wait 1");
		// Two left swipes reach the third help page with the marker at 0, and two right swipes
		// bring back the first page with the marker at -0.4.
		Assert.Equal(Run.Loader.LocalizationHelp("MAIN_HELPTXT", 3), Run.Text("panel_help/help_info"));
		Assert.Equal(0, GameObject.Find("panel_help/page_on").transform.localPosition.x, 3);
		Run.Play("drag 200 400 700 400", "wait 1", "drag 200 400 700 400", "wait 1");
		Assert.Equal(first, Run.Text("panel_help/help_info"));
		Assert.Equal(-0.4f, GameObject.Find("panel_help/page_on").transform.localPosition.x, 3);
	}

	[Fact]
	public void DeadTimeAndGizmos()
	{
		Run.Start();
		Prefab.Spawn("blood | 0 0 0 | DeadTime: deadTime=1");
		Run.Play("wait 0.5");
		Assert.NotNull(GameObject.Find("blood"));
		Run.Play("wait 1");
		// With deadTime=1 the blood is still there at 0.5 seconds and is removed by 1.5.
		Assert.Null(GameObject.Find("blood"));
		Gizmos.wireSpheres.Clear();
		GameObject blood = new GameObject("zombie");
		blood.AddComponent<goal>().OnDrawGizmos();
		blood.AddComponent<monocle>().OnDrawGizmos();
		// Clearing wireSpheres first puts goal's radius at index 0 and monocle's at index 1.
		Assert.Equal(new[] { 0.2f, 3.7f }, new[] { Gizmos.wireSpheres[0].Value, Gizmos.wireSpheres[1].Value });
	}
}
