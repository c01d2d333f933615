/*
 * Plays levels through Run and checks what the game leaves behind: popup texts, PlayerPrefs counts
 * such as lives, megabonus_2 and currpoint, and which objects exist, show or are scaled. Run.Level
 * gives each test a new profile with 35 lives unless told otherwise, then taps from the map into
 * the level, so the numbers below count from that stock.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void QuickWinWithoutMissGivesFourStarsAndTheNextLevel()
	{
		Run.Level(2);
		Assert.Equal("3", GameObject.Find("num_zombies").GetComponent<EasyFontTextMesh>().Text);
		// A share timer a year old leaves the daily share reward open, and the life_flat mark is
		// expected to show below.
		PlayerPrefs.SetString("facebooktimer", string.Format("{0:yyyy/MM/dd HH:mm:ss}", System.DateTime.Now.AddYears(-1)));
		// Three goals found quickly without a miss: currpoint moves to 3, level 2 scores four
		// stars and the first collection's prize appears.
		Run.Play("tap goal_1", "tap goal_2", "tap goal_3", "wait 6");
		Assert.Equal(3, PlayerPrefs.GetInt("currpoint"));
		Assert.Equal(4, PlayerPrefs.GetInt("megabonus_2"));
		Assert.Equal(1, GameObject.Find("star_4").transform.localScale.x);
		Assert.NotNull(GameObject.Find("collection_1/prize_img"));
		Assert.Equal(1, GameObject.Find("life_flat").transform.localScale.x);
		// Tapping the screen centre closes the result and takes the player back to the map.
		Run.Play("tap 512 384", "wait 2");
		Assert.NotNull(GameObject.Find("Map"));
		Assert.Null(GameObject.Find("Game"));
	}

	[Fact]
	public void BackOnTheMapAfterTheTenthLevelOfACollection()
	{
		Run.Level(3);
		Run.Play("tap goal_1", "tap goal_2", "tap goal_3", "wait 6");
		// Pretending the win moved the player from point 10 to 11 makes the map announce a new
		// collection, with its popup at x 0.
		Run.Loader.oldpoint = 10;
		Run.Loader.currpoint = 11;
		Run.Play("tap 512 384", "wait 2");
		Assert.Equal(Run.Loader.MAIN_NEWCOLLECTION_M_EN, Run.Text("popup/txt"));
		Assert.Equal(0, GameObject.Find("popup").transform.position.x);
	}

	[Fact]
	public void MissCostsACartridgeShowsTheMarkAndTakesTheFourthStar()
	{
		Run.Level(2);
		PlayerPrefs.SetString("facebooktimer", string.Format("{0:yyyy/MM/dd HH:mm:ss}", System.DateTime.Now));
		// Tapping an empty spot is a miss: lives fall from 35 to 34 and the error mark shows.
		Run.Play("tap 300 100", "wait 0.7");
		Assert.Equal(34, PlayerPrefs.GetInt("lives"));
		Assert.Equal(1, GameObject.Find("error").transform.localScale.x);
		// After a miss the best result is three stars.
		Run.Play("wait 1.5", "tap goal_1", "tap goal_2", "tap goal_3", "wait 6");
		Assert.Equal(3, PlayerPrefs.GetInt("megabonus_2"));
		Assert.Equal(0, GameObject.Find("life_flat").transform.localScale.x);
	}

	[Fact]
	public void SlowWinGivesOneStarSilentlyWhenSoundIsOff()
	{
		Run.Level(2);
		Run.Loader.SoundOff();
		// Sixty seconds spent before the goals are found leave one star, and with sound off
		// neither the clock nor the coin sound plays.
		Run.Play("wait 60");
		Assert.False(GameObject.Find("clock_snd").GetComponent<AudioSource>().isPlaying);
		Run.Play("tap goal_1", "tap goal_2", "tap goal_3", "wait 6");
		Assert.Equal(1, PlayerPrefs.GetInt("megabonus_2"));
		Assert.False(GameObject.Find("coin_snd").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TimeUpEndsTheLevelAndReloadReplaysIt()
	{
		Run.Level(2);
		GameObject cells = GameObject.Find("timer_front_s");
		Run.Play("wait 58");
		Assert.Equal(6, cells.transform.Cast<Transform>().Count(cell => !cell.renderer.enabled));
		Run.Play("wait 60");
		Assert.Equal("Time is up!", Run.Text("popup/txt"));
		Assert.Equal(1, PlayerPrefs.GetInt("megabonus_2"));
		// Reload is expected to replay level 2: currpoint_try reaches 3, the level time is printed
		// again and Game loads a second time.
		Run.Play("wait 3", "tap popup/reload", "wait 2");
		Assert.Equal(3, Run.Loader.currpoint_try);
		Assert.Equal("levelnum: 2 time for level: 115", Run.Printed.Split('\n').Last(l => l.StartsWith("levelnum")).Trim());
		Assert.Equal(2, Run.Printed.Split('\n').Count(l => l.StartsWith("[scene] Game")));
	}

	[Fact]
	public void OutOfCartridgesEndsTheLevel()
	{
		// With only one cartridge, a single miss empties the stock and ends the level, and closing
		// that popup opens the shop.
		Run.Level(2, 1);
		Run.Play("tap 300 100", "wait 2");
		Assert.Equal("I ran out of\nall cartridges!\nWait until\nI find some more.", Run.Text("popup/txt"));
		Assert.Equal(0, PlayerPrefs.GetInt("lives"));
		Run.Play("tap 512 384", "wait 2");
		Assert.NotNull(GameObject.Find("panel_shop"));
	}

	[Fact]
	public void FlashlightAndSight()
	{
		Run.Level(2);
		Run.Play("tap but_eye", "wait 1");
		// Each tool costs one from the new stock: eyes go from 17 to 16 and lupes from 15 to 14.
		// The lupa lasts past 21 seconds but is gone by 24.
		Assert.Equal(16, PlayerPrefs.GetInt("eyes"));
		Assert.True(GameObject.Find("monocle").activeSelf);
		Run.Play("tap goal_1", "tap but_lupe", "wait 1");
		Assert.Equal(14, PlayerPrefs.GetInt("lupes"));
		Assert.NotNull(GameObject.Find("lupa"));
		Run.Play("wait 20");
		Assert.NotNull(GameObject.Find("lupa"));
		Run.Play("wait 3");
		Assert.Null(GameObject.Find("lupa"));
	}

	[Fact]
	public void PauseStopsTheClockAndQuitCostsACartridge()
	{
		Run.Level(2);
		Run.Play("tap but_pause", "wait 1");
		// flurry_timer serves as the level clock here: it must not move during 3 seconds of pause
		// and must advance by more than 2 of the 3 seconds after play resumes.
		float clock = Run.Loader.flurry_timer;
		Run.Play("wait 3");
		Assert.Equal(clock, Run.Loader.flurry_timer);
		Run.Play("tap but_play", "wait 3");
		Assert.True(Run.Loader.flurry_timer > clock + 2);
		Run.Play("key escape", "wait 1.5");
		Assert.Equal("Really quit?", Run.Text("promt/txt"));
		Run.Play("tap promt/but_yes", "wait 1");
		Assert.Equal(34, PlayerPrefs.GetInt("lives"));
		Assert.NotNull(GameObject.Find("Map"));
	}

	[Fact]
	public void FirstLevelTeachesTheFlashlight()
	{
		Run.Level(1);
		Run.Play("wait 1.5");
		Assert.Equal(Run.Loader.GAME_TUTORIAL_1_EN, Run.Text("popup/txt"));
		Assert.True(GameObject.Find("but_eye/hand").renderer.enabled);
		Run.Play("tap but_eye", "wait 3");
		Assert.Equal(Run.Loader.GAME_TUTORIAL_2_EN, Run.Text("popup/txt"));
	}

	[Fact]
	public void NewerLevelComesFromTheServer()
	{
		// Level 3 is expected to arrive newer from the server. With server set to a path that does
		// not exist, tapping point 3 keeps the player on the map.
		Run.Level(3);
		Assert.StartsWith("Updated level!", Run.Text("popup/txt"));
		Run.Start();
		Run.Loader.server = "/missing";
		Run.Loader.currpoint = 3;
		Run.OnMap();
		Run.Play("tap 3", "wait 4");
		Assert.Null(GameObject.Find("Game"));
		Assert.NotNull(GameObject.Find("Map"));
	}

	[Fact]
	public void WithoutAConnectionTheShippedLevelLoads()
	{
		Run.Start();
		// With the probe unreachable, the shipped level 3 loads and shows its goal text.
		Run.Loader.probe = "file:///missing/config.txt";
		Run.Loader.currpoint = 3;
		Run.OnMap();
		Run.Play("tap 3", "wait 4");
		Assert.StartsWith("Find 3 zombies", Run.Text("popup/txt"));
	}

	[Fact]
	public void ShareFromTheLevelEndGivesCartridgesOnceADayAndRotatesTheTexts()
	{
		Run.Level(2);
		// A failed post changes no lives but moves facebooktxt to 1. The first share after a win
		// posts text 1 and adds 2 lives. A second share posts text 2 with facebooktxt at 3. A
		// success after the timer is set a year back adds 5 lives, from 34 to 39.
		Run.Loader.PostCallback(new FBResult { Error = "network" });
		Assert.Equal(new[] { 35, 1 }, new[] { PlayerPrefs.GetInt("lives"), PlayerPrefs.GetInt("facebooktxt") });
		Run.Play("tap goal_1", "tap goal_2", "tap goal_3", "wait 6", "tap but_facebook", "wait 1");
		Assert.Contains("[facebook] feed: " + Run.Loader.GAME_FACEBOOKTEXT1_EN, Run.Printed);
		Assert.Equal(37, PlayerPrefs.GetInt("lives"));
		Run.Play("wait 2", "tap 3", "wait 4", "tap 512 384", "wait 1.5", "tap goal_1", "tap goal_2", "tap goal_3", "wait 6", "tap but_facebook", "wait 1");
		Assert.Contains("[facebook] feed: " + Run.Loader.GAME_FACEBOOKTEXT2_EN, Run.Printed);
		Assert.Equal(34, PlayerPrefs.GetInt("lives"));
		Assert.Equal(3, PlayerPrefs.GetInt("facebooktxt"));
		PlayerPrefs.SetString("facebooktimer", string.Format("{0:yyyy/MM/dd HH:mm:ss}", System.DateTime.Now.AddYears(-1)));
		Run.Loader.PostCallback(new FBResult());
		Assert.Equal(39, PlayerPrefs.GetInt("lives"));
	}

	[Fact]
	public void VictoryPostsTheScoreWhenLoggedIn()
	{
		Run.Level(2);
		Run.Loader.CallFBLogin();
		Run.Play("tap goal_1", "tap goal_2", "tap goal_3", "wait 3");
		Assert.Contains("init score...............................3", Run.Printed);
	}

	[Fact]
	public void TimeForALevelComesFromTheShippedAsset()
	{
		Run.Level(2);
		// For level 2 the asset gives 60, not the 50 passed in.
		Assert.Equal(60, GameObject.Find("Controllers").GetComponent<TimeForLevelLoader>().loadTimeForLevel(50));
	}
}
