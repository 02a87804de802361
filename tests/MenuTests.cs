// The main menu's jobs and its garage, map and Back rules, played through the
// example's scenes: buttons are clicked, and what the player sees or Level/PlayerPrefs keeps is read.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the main menu scene with click, choose and wait commands, then reads which panels and
/// cameras are active, what labels say, what the engine logged and what Level or PlayerPrefs
/// stored. The base constructor resets shared static game state, and this constructor loads the
/// menu and empties the log, so every test starts on the main panel with nothing logged. The small
/// helpers fold scene state into tuples or digit strings so that one Assert.Equal checks several
/// facts at once. The garage tests step through vehicles with next and prev and compare the price
/// label with the three garage buttons.
/// </summary>
public class MenuTests : Play
{
	/// <summary>
	/// Store page address that the share, tweet and rate actions are expected to embed in what they
	/// log.
	/// </summary>
	const string Store = "https://play.google.com/store/apps/details?id=com.selvonex.trainsimulator2015";
	/// <summary>
	/// View reports the index of the first active panel in this array, or -1 when none is active,
	/// so the order fixes the numbers tests expect: 0 main, 4 garage, 5 map.
	/// </summary>
	static readonly string[] panels = { "panel_main", "panel_stats", "panel_about", "panel_settings", "panel_garage", "panel_map" };

	public MenuTests()
	{
		Start("MainMenu");
		// Loading the menu may already log entries, and clearing them lets tests compare the whole
		// log with exact sequences.
		Engine.log.Clear();
	}

	// Shown panel, garage camera, menu camera.
	(int, bool, bool) View() { return (Array.FindIndex(panels, Shown), Shown("garage_camera"), Shown("menu_camera")); }

	/// <summary>
	/// Single throws unless exactly one spawned locomotive clone exists, so switching vehicles must
	/// leave only the new clone in the scene.
	/// </summary>
	string Vehicle() { return Engine.objects.Single(g => g.name.StartsWith("locomotiva") && g.name.EndsWith("(Clone)")).name; }

	/// <summary>
	/// Writes one digit per map_0 to map_4, 1 when shown, so "00100" means only map_2 is visible.
	/// </summary>
	string Maps() { return string.Concat(Enumerable.Range(0, 5).Select(i => Shown("map_" + i) ? 1 : 0)); }

	void Garage(string price, bool select, bool purchase, bool share)
	{
		// Price text and the select, purchase and share-unlock buttons are compared as one tuple,
		// so a failure shows all four.
		Assert.Equal((price, select, purchase, share), (Text("label_vehicle_price"), Shown("btn_select_bus"), Shown("btn_purchase_bus"), Shown("btn_share_unlock_bus")));
	}

	[Fact]
	public void PanelButtonsOpenTheirPanelAndBackReturns()
	{
		// Each button and the panel index it opens; only btn_marfar is expected to set
		// Level.freight to 1.
		var opens = new (string, int)[] { ("stats", 1), ("leaderboards", 1), ("about", 2), ("settings", 3), ("multiplayer", 4), ("marfar", 4), ("personal", 4) };
		foreach (var (button, panel) in opens)
		{
			Do("click btn_" + button);
			// For panel 4 the expected view is (4, true, false), with the garage camera replacing
			// the menu camera; other panels keep the menu camera.
			Assert.Equal(((panel, panel == 4, panel != 4), button == "marfar" ? 1 : 0), (View(), Level.freight));
			Do("click btn_back");
			Assert.Equal((0, false, true), View());
		}
	}

	[Fact]
	public void NextAndPrevBusChangeVehiclePriceAndButtons()
	{
		// With no XP, vehicle 1 is locked behind 5,000 XP and offers both purchase and share,
		// while vehicle 0 is unlocked.
		Do("click btn_personal", "click btn_next_bus");
		Assert.Equal("locomotiva1(Clone)", Vehicle());
		Garage("UNLOCK AT\n5,000 XP", false, true, true);
		Do("click btn_prev_bus");
		Assert.Equal("locomotiva0(Clone)", Vehicle());
		Garage("UNLOCKED", true, false, false);
	}

	[Fact]
	public void SelectedVehicleIsKeptAndShownWhenMenuOpensAgain()
	{
		// 20,000 XP reaches vehicle 3's threshold, so selecting works, moves to panel 5 and stores
		// 3, and reloading the menu spawns that vehicle.
		Level.SetTotalXP(20000);
		Do("click btn_personal", "click btn_next_bus", "click btn_next_bus", "click btn_next_bus", "click btn_select_bus");
		Assert.Equal((5, 3), (View().Item1, Level.GetVehicle()));
		Start("MainMenu");
		Assert.Equal("locomotiva3(Clone)", Vehicle());
		Garage("UNLOCKED", true, false, false);
	}

	[Fact]
	public void PurchasesAskTheStoreWhichAnswersUnpaid()
	{
		// With pays false the billing stub logs each request as not paid, so vehicle 1 keeps its
		// locked view and purchase flag 0.
		Do("click btn_personal", "click btn_next_bus", "click btn_purchase_bus", "click btn_purchase_all_busses", "click btn_remove_ads");
		Assert.Equal(new[] { "Google billing: purchase train1, not paid", "Google billing: purchase unlocktrains, not paid", "Google billing: purchase ads, not paid" }, Engine.log);
		Garage("UNLOCK AT\n5,000 XP", false, true, true);
		Assert.Equal(0, Level.GetPurchasedVehicle(1));
	}

	[Fact]
	public void PaidPurchaseUnlocksTheVehicleAndUnlockAllEvery()
	{
		// With pays true, buying vehicle 2 unlocks it, and the unlock-all purchase also opens
		// vehicles 3 and 4.
		GoogleIAB.Instance().pays = true;
		Do("click btn_personal", "click btn_next_bus", "click btn_next_bus", "click btn_purchase_bus");
		Assert.Equal("Google billing: purchase train2", Engine.log.Last());
		Garage("UNLOCKED", true, false, false);
		Do("click btn_next_bus");
		Garage("UNLOCK AT\n20,000 XP", false, true, false);
		Do("click btn_purchase_all_busses");
		Garage("UNLOCKED", true, false, false);
		Do("click btn_next_bus");
		Garage("UNLOCKED", true, false, false);
	}

	[Fact]
	public void ShareUnlockPostsAndUnlocksVehicle1ForGood()
	{
		Do("click btn_personal", "click btn_next_bus", "click btn_share_unlock_bus");
		// Single also checks that the share logged exactly one entry, and the later next and prev
		// show the unlock is kept.
		Assert.StartsWith("Facebook: post story \"Train Sim 15\", Android, FREE DOWNLOAD!, " + Store, Engine.log.Single());
		Garage("UNLOCKED", true, false, false);
		Do("click btn_next_bus", "click btn_prev_bus");
		Garage("UNLOCKED", true, false, false);
	}

	[Fact]
	public void NextAndPrevMapShowOneMapAndSetLevelMap()
	{
		// Two nexts from map 0 reach map 2, and one prev returns to map 1.
		Do("click btn_next_map", "click btn_next_map");
		Assert.Equal(("00100", 2), (Maps(), Level.map));
		Do("click btn_prev_map");
		Assert.Equal(("01000", 1), (Maps(), Level.map));
	}

	[Fact]
	public void WeatherAndTimeOfDayAreSetAndShowInGameplay()
	{
		string[] weathers = { "clear", "rain", "snow", "fog" };
		// Counting down ends on clear, so each click is checked against its index, which is the
		// value Level.weather takes.
		for (int i = 3; i >= 0; i--)
		{
			Do("click btn_weather_" + weathers[i]);
			Assert.Equal(i, Level.weather);
		}
		Do("click btn_weather_night");
		Assert.Equal(1, Level.night);
		Do("click btn_weather_day");
		Assert.Equal(0, Level.night);
		Do("click btn_weather_rain", "click btn_weather_night", "click btn_start", "wait 0.1");
		// Rain and night chosen in the menu reach gameplay: only weather_rain is active and the
		// sun is hidden.
		Assert.Equal(("0100", false), (string.Concat(weathers.Select(w => Shown("weather_" + w) ? 1 : 0)), Shown("sun")));
	}

	[Fact]
	public void StartLoadsTheChosenMapAndFreerideButtonsTheirMaps()
	{
		// Start goes through LoadGameplay, which after 0.1 seconds loads the chosen map's scene.
		Do("click btn_next_map", "click btn_next_map", "click btn_next_map", "click btn_start");
		Assert.Equal("LoadGameplay", Engine.scene);
		Do("wait 0.1");
		Assert.Equal("Map3", Engine.scene);
		// The freeride buttons aren't in map order: button 0 loads Map1, 1 loads Map2, 2 loads
		// Map0 and 3 loads Map4.
		int[] maps = { 1, 2, 0, 4 };
		for (int i = 0; i < 4; i++)
		{
			Level.loadGame = 0;
			Start("MainMenu");
			Do("click btn_freeride_map" + i, "wait 0.1");
			Assert.Equal("Map" + maps[i], Engine.scene);
		}
	}

	[Fact]
	public void MetricsButtonsSwitchUnitsAndGameplaySpeedFollows()
	{
		Do("click btn_settings_metrics_right");
		Assert.Equal(("MPH", 1), (Text("label_metrics"), Level.GetSpeed()));
		Do("click btn_settings_metrics_left");
		Assert.Equal(("KMH", 0), (Text("label_metrics"), Level.GetSpeed()));
		// Pressing right once more leaves MPH selected for gameplay, so the speed label uses MPH,
		// and the reloaded menu still shows it.
		Do("click btn_settings_metrics_right", "click btn_start", "wait 0.1", "slide btn_slider 0.5", "speed 72", "wait 0.02");
		Assert.Equal("44 MPH", Text("label_speed"));
		Start("MainMenu");
		Assert.Equal("MPH", Text("label_metrics"));
	}

	[Fact]
	public void LinksOpenTheirAddressesRateGoesBackAndQuitQuits()
	{
		// Each link button and the address it is expected to log as "open" plus that address.
		var links = new (string, string)[] {
			("tweet", "https://twitter.com/home?status=" + Store), ("share_google", "https://plus.google.com/share?url=" + Store),
			("about_site", "http://www.selvonex.com/"), ("about_forum", "http://www.selvonex.com/forum/"),
			("about_fb", "https://www.facebook.com/pages/Selvonex-Software/590319171002548"),
			("about_google", "https://plus.google.com/+Selvonex/posts"), ("about_twitter", "http://www.twitter.com/ovilexsoftware") };
		foreach (var (button, url) in links)
		{
			Do("click btn_" + button);
			Assert.Equal("open " + url, Engine.log.Last());
		}
		Do("click btn_about", "click btn_rate");
		// Rate opens the store page, sets GameRated to 1 and returns from the about panel to the
		// main panel.
		Assert.Equal(("open " + Store, 1, 0), (Engine.log.Last(), PlayerPrefs.GetInt("GameRated"), View().Item1));
		Do("click btn_quit");
		Assert.True(Engine.quit && Logged("quit"));
	}

	[Fact]
	public void FacebookShareLoginAndLike()
	{
		Do("click btn_share_fb", "click btn_login_fb", "click btn_like_fb");
		// Without FbLogin, share opens the web sharer; like also records FbLiked.
		Assert.Equal(new[] { "open https://www.facebook.com/sharer/sharer.php?u=" + Store, "Facebook: login", "Facebook: like page 590319171002548" }, Engine.log);
		Assert.Equal(1, PlayerPrefs.GetInt("FbLiked"));
		PlayerPrefs.SetInt("FbLogin", 1);
		Do("click btn_share_fb");
		// Once FbLogin is 1, the same button posts a story instead.
		Assert.StartsWith("Facebook: post story \"Train Sim 15\"", Engine.log.Last());
	}

	[Theory]
	[InlineData("login_google", "login")]
	[InlineData("achievements", "show achievements")]
	[InlineData("view_scores", "show leaderboards")]
	[InlineData("submit_scores", "submit score 12345 to YOUR_LEADERBOARD_ID")]
	public void PlayGamesButtonsLogInFirstThenAct(string button, string act)
	{
		Level.SetTotalXP(12345);
		// The first click only logs in and the second performs the action; 12,345 XP is the score
		// submitted.
		Do("click btn_" + button, "click btn_" + button);
		Assert.Equal(new[] { "Google Play Games: login", "Google Play Games: " + act }, Engine.log);
	}

	[Fact]
	public void LanguagePopupListsKnownLanguagesAndSetsTheChosenOne()
	{
		Assert.Equal(new[] { "English", "Romana" }, Get<UIPopupList>("language").items);
		Do("choose language Romana");
		Assert.Equal("Romana", Localization.language);
		Do("choose language English");
		Assert.Equal("English", Localization.language);
	}

	[Fact]
	public void ButtonActivateShowsAndHidesItsTarget()
	{
		Do("click btn_bus_info");
		Assert.True(Shown("panel_bus_info"));
		Do("click btn_bus_info_close");
		Assert.False(Shown("panel_bus_info"));
	}

	[Fact]
	public void Garage_XpThresholdsUnlockVehicles()
	{
		Level.SetTotalXP(10000);
		Do("click btn_personal", "click btn_next_bus");
		Garage("UNLOCKED", true, false, false);
		Do("click btn_next_bus");
		Garage("UNLOCKED", true, false, false);
		Do("click btn_next_bus");
		Garage("UNLOCK AT\n20,000 XP", false, true, false);
	}

	[Fact]
	public void Garage_WrapsBelow0To13AndShowsComingSoonAbove11()
	{
		// Prev from vehicle 0 wraps to 13; vehicles 12 and 13 show COMING SOON with no buttons,
		// and 11 needs 100,000 XP.
		Do("click btn_personal", "click btn_prev_bus");
		Assert.Equal("locomotiva13(Clone)", Vehicle());
		Garage("COMING SOON!", false, false, false);
		Do("click btn_prev_bus", "click btn_prev_bus");
		Garage("UNLOCK AT\n100,000 XP", false, true, false);
		Do("click btn_next_bus");
		Assert.Equal("locomotiva12(Clone)", Vehicle());
		Garage("COMING SOON!", false, false, false);
		// Next wraps from 13 back to vehicle 0.
		Do("click btn_next_bus", "click btn_next_bus");
		Assert.Equal("locomotiva0(Clone)", Vehicle());
		Garage("UNLOCKED", true, false, false);
	}

	[Fact]
	public void Maps_PrevFromMap0WrapsToMap4()
	{
		// Prev from map 0 wraps to map 4, and next from map 4 wraps to map 0.
		Do("click btn_prev_map");
		Assert.Equal(("00001", 4), (Maps(), Level.map));
		Do("click btn_next_map");
		Assert.Equal(("10000", 0), (Maps(), Level.map));
	}

	[Fact]
	public void Back_FromPanel5GoesToGarageThenMainWithMenuCamera()
	{
		// Select opens the map panel; Back first returns to the garage with its camera, then to
		// the main panel with the menu camera.
		Do("click btn_personal", "click btn_select_bus", "click btn_back");
		Assert.Equal((4, true, false), View());
		Do("click btn_back");
		Assert.Equal((0, false, true), View());
	}
}
