/*
 * Checks the map scene through Run: the welcome popup and scrolling, the cartridge refill, which
 * points open a level, the quit prompt, the collections and bonus panels, Facebook friends, the
 * shop and the low-cartridge notification. Giving Run.Loader.config a longer array makes more
 * points or collections reachable.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	[Fact]
	public void MapOpensWithItsWelcomeAndScrolls()
	{
		Run.Start();
		Run.ToMap();
		Assert.Equal(Run.Loader.MAIN_WELCOME_M_EN, Run.Text("popup/txt"));
		Assert.NotNull(GameObject.Find("100"));
		Assert.NotNull(GameObject.Find("mapobject"));
		Run.Play("tap 512 384", "wait 1");
		// The closed welcome popup moves to x 12, and the shop button slides in to -4.52.
		Assert.Equal(12, GameObject.Find("popup").transform.position.x);
		Assert.Equal(-4.52f, GameObject.Find("but_shop").transform.position.x, 3);
		float bottom = Camera.main.transform.position.y;
		// Dragging down at the bottom of the map leaves the camera where it is, while dragging up
		// scrolls it by more than 5 units.
		Run.Play("drag 500 100 500 700");
		Assert.Equal(bottom, Camera.main.transform.position.y);
		Run.Play("drag 500 700 500 100");
		Assert.True(Camera.main.transform.position.y > bottom + 5);
		Run.Start();
		// With 130 config entries, point 121 is built under maproot_3.
		Run.Loader.config = new string[130];
		Run.ToMap();
		Assert.NotNull(GameObject.Find("maproot_3/Points/121"));
	}

	[Fact]
	public void CartridgesRefillWhileAway()
	{
		Run.Start();
		PlayerPrefs.SetInt("lives", 10);
		PlayerPrefs.SetString("livespushed", string.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now.AddMinutes(-1)));
		Run.Loader.lives = 10;
		// Ten lives with the push time a minute past refill to 15 on entering the map, and
		// livespushed is cleared.
		Run.ToMap();
		Assert.Equal(15, PlayerPrefs.GetInt("lives"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("livespushed"));
		PlayerPrefs.SetInt("lives", 13);
		PlayerPrefs.SetString("livespushed", string.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now.AddMinutes(15)));
		Run.Loader.lives = 13;
		// With the push time 15 minutes ahead, lives stay at 13 and the countdown text is printed.
		Run.Play("tap 512 384", "wait 1.5");
		Assert.Equal(13, PlayerPrefs.GetInt("lives"));
		Assert.Contains("[text] Map/gui/lives_back/time_lives: 4:5", Run.Printed);
	}

	[Fact]
	public void CurrentPointStartsItsLevel()
	{
		Run.Start();
		Run.OnMap();
		// Only the current point, which is 1 on a new profile, opens a level. Fourteen upward
		// drags bring point 101 into view, yet tapping it opens no level.
		Run.Play("tap 2", "wait 1");
		Assert.Null(GameObject.Find("Game"));
		Run.Play("tap 1", "wait 1");
		Assert.NotNull(GameObject.Find("Game"));
		Assert.Null(GameObject.Find("Map"));
		Run.Start();
		Run.Loader.currpoint = 101;
		Run.OnMap();
		Run.Play(Enumerable.Repeat("drag 500 700 500 100", 14).ToArray());
		Run.Play("tap 101", "wait 1");
		Assert.Null(GameObject.Find("Game"));
	}

	[Fact]
	public void QuitPromptAnswers()
	{
		Run.Start();
		Run.OnMap();
		Run.Play("key escape", "wait 1.5");
		Assert.Equal("Really quit?", Run.Text("promt/txt"));
		Run.Play("tap promt/but_no", "wait 1");
		Assert.Equal(12, GameObject.Find("promt").transform.position.x);
		Run.Play("key escape", "wait 1.5", "tap promt/but_yes");
		Assert.True(Player.quit);
	}

	[Fact]
	public void CollectionsLightThePrizesWon()
	{
		Run.Start();
		Run.Loader.currpoint = 3;
		Run.OnMap();
		Run.Play("tap but_prize", "wait 3");
		Assert.Equal("Survival kit", Run.Text("collection_name"));
		// With currpoint 3, the prizes of points 1 and 2 are opaque and the third stays at alpha
		// 0.3.
		Assert.Equal(new[] { 1f, 1f, 0.3f }, new[] { 1, 2, 3 }.Select(i => GameObject.Find("collection_1/colobj_" + i).renderer.material.color.a));
		Run.Play("tap but_close", "wait 1");
		Assert.Equal(15, GameObject.Find("panel_collections").transform.position.x);
		// Raising config and currpoint to 110 lights the ninth object of collection 11.
		Run.Loader.config = new string[110];
		Run.Loader.currpoint = 110;
		Run.Play("tap but_prize", "wait 3");
		Assert.Equal(1, GameObject.Find("collection_11/colobj_9").renderer.material.color.a);
	}

	[Fact]
	public void BonusPanelShowsTheRateTexts()
	{
		Run.Start();
		Run.OnMap();
		Run.Play("tap bonus_star", "wait 2");
		Assert.Equal(Run.Loader.MAIN_RATEDESC_EN, Run.Text("panel_bonus/bonus_info"));
	}

	[Fact]
	public void FriendsShowOnTheirPointsAndInTheirPanel()
	{
		Run.Start();
		Run.OnMap();
		Run.Play("tap but_facebook", "wait 1");
		// Logging in brings four friends, with a photo on point 3 and none on point 4, and point
		// 2's panel lists Boris and Dmitry. Logging out through my_foto hides the photos, brings
		// but_facebook back and moves my_foto past x 5.12.
		Assert.Equal(4, Run.Loader.friends.Count);
		Assert.True(GameObject.Find("3/frfoto").renderer.enabled);
		Assert.False(GameObject.Find("4/frfoto").renderer.enabled);
		Run.Play("tap 2/frfoto", "wait 2");
		Assert.Equal("Level 2", Run.Text("panel_friends/level_name"));
		Assert.Equal(new[] { "Boris", "Dmitry" }, new[] { Run.Text("friend_1/name_txt"), Run.Text("friend_3/name_txt") });
		Run.Play("tap but_close", "wait 1", "tap my_foto", "wait 1.5", "tap promt/but_yes", "wait 1");
		Assert.False(FB.IsLoggedIn);
		Assert.False(GameObject.Find("3/frfoto").renderer.enabled);
		Assert.Equal(-4.52f, GameObject.Find("but_facebook").transform.position.x, 3);
		Assert.True(GameObject.Find("my_foto").transform.position.x > 5.12f);
	}

	[Fact]
	public void ShopOfferIsRefusedWithThePurchaseError()
	{
		Run.Start();
		Run.OnMap();
		Run.Play("tap but_shop", "wait 2", "tap shop_item_eyes/item_info/buy", "wait 1", "tap shop_item_eyes/item_price/buy_2");
		// The purchase always answers with the purchase error, so eyes stay at 17.
		Assert.Contains("[dialog] Error!: Your last payment failed. Please, try again later.", Run.Printed);
		Assert.Equal(17, PlayerPrefs.GetInt("eyes"));
	}

	[Fact]
	public void FewCartridgesScheduleANotification()
	{
		Run.Start();
		Run.ToMap();
		// SetLives(-22) takes 35 down to 13 and schedules the push text about 20 minutes ahead;
		// the range of 19 to 21 allows for run time.
		Run.Loader.SetLives(-22);
		Assert.Equal("13", GameObject.Find("num_lives").GetComponent<EasyFontTextMesh>().Text);
		Assert.Equal(Run.Loader.MAIN_PUSH_M_EN, ELANManager.Scheduled[0].text);
		Assert.InRange((ELANManager.Scheduled[0].due - DateTime.Now).TotalMinutes, 19, 21);
	}
}
