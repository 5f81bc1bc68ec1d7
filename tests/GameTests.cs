/*
 * Tests the game's scripts against its UnityEngine classes, a parse-server and a user server, both
 * reached through environment settings. State carries over between tests: statics such as
 * InstancePool and Windows stay, and PlayerPrefs lives in a file, so tests needing a fresh start
 * call DeleteAll. Helpers start a script as a scene would, capture console output, set the server
 * config and fake the time of the last config fetch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using Constants;
using UnityEngine;
using Xunit;

// One class, so one collection: the game's state is static and the tests run one at a time.
public class GameTests {
	/// <summary>
	/// Reads PARSE_SERVER_URL, PARSE_APPLICATION_ID, PARSE_MASTER_KEY or USER_SERVER_LOG from the
	/// environment; an unset name gives null.
	/// </summary>
	static string Setting(string name) { return Environment.GetEnvironmentVariable(name); }

	/// <summary>
	/// AddComponent runs Awake at once and SendMessage then runs Start; each call makes a new
	/// GameObject, so two calls act as two separate starts.
	/// </summary>
	static GameObject StartOn<T>() where T : Component, new() {
		var scene = new GameObject();
		scene.AddComponent<T>();
		scene.SendMessage("Start");
		return scene;
	}

	/// <summary>
	/// Debug.Log writes to Console, so swapping Console.Out captures it; the finally restores the
	/// real output even when the action throws.
	/// </summary>
	static string Log(Action action) {
		var console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	/// <summary>
	/// Changing the server config through /config needs the master key; EnsureSuccessStatusCode
	/// makes a refused request fail the test at once.
	/// </summary>
	static void SetVersion(string version) {
		var request = new HttpRequestMessage(HttpMethod.Put, Setting("PARSE_SERVER_URL") + "/config");
		request.Headers.Add("X-Parse-Application-Id", Setting("PARSE_APPLICATION_ID"));
		request.Headers.Add("X-Parse-Master-Key", Setting("PARSE_MASTER_KEY"));
		request.Content = new StringContent("{\"params\":{\"ActualVersionAndroid\":\"" + version + "\",\"list\":[\"a\",\"b\"]}}");
		new HttpClient().Send(request).EnsureSuccessStatusCode();
	}

	// Starts a WellalorConfig whose last fetch was that long ago; says whether it fetched.
	static bool Fetched(TimeSpan ago) {
		// The stored text is compared below, so any change to it counts as a fetch.
		var last = DateTime.Now.Subtract(ago).ToString();
		ObscuredPrefs.SetString("parse_config_last_update", last);
		StartOn<WellalorConfig>();
		// The fetch ends on another thread, so this polls up to 30 times 100 ms, three seconds in
		// all, for the stored time to change.
		for (var i = 0; i < 30 && ObscuredPrefs.GetString("parse_config_last_update") == last; i++) Thread.Sleep(100);
		return ObscuredPrefs.GetString("parse_config_last_update") != last;
	}

	[Fact]
	public void EverySetOfTheControlTypeNotifiesItsListeners() {
		var values = new List<ControllType>();
		Action<ControllType> listener = values.Add;
		Default.ControlTypeChanged += listener;
		Default.controllType = ControllType.TILT;
		Default.controllType = ControllType.TILT;
		Default.ControlTypeChanged -= listener;
		Assert.Equal(new[] { ControllType.TILT, ControllType.TILT }, values);
	}

	[Fact]
	public void ConfigIsFetchedAtMostOnceAnHourAndOnlyAFetchRecordsTheTime() {
		SetVersion("1.05");
		// Two hours is past the hour, so the start fetches 1.05; thirty minutes is within it, so
		// 1.06 is not fetched and 1.05 stays.
		Assert.True(Fetched(TimeSpan.FromHours(2)));
		Assert.Equal("1.05", WellalorConfig.Get("ActualVersionAndroid", "1.00"));
		Assert.Equal(new[] { "a", "b" }, WellalorConfig.GetStringList("list"));
		Assert.Equal("none", WellalorConfig.Get("missing", "none"));
		Assert.Empty(WellalorConfig.GetStringList("missing"));
		SetVersion("1.06");
		Assert.False(Fetched(TimeSpan.FromMinutes(30)));
		Assert.Equal("1.05", WellalorConfig.Get<string>("ActualVersionAndroid"));

		var server = Setting("PARSE_SERVER_URL");
		// Nothing listens on port 1, so the fetch fails and the written time must stay; the
		// finally restores the address for later tests.
		Environment.SetEnvironmentVariable("PARSE_SERVER_URL", "http://127.0.0.1:1/parse");
		try { Assert.False(Fetched(TimeSpan.FromHours(2))); }
		finally { Environment.SetEnvironmentVariable("PARSE_SERVER_URL", server); }
	}

	[Fact]
	public void AnOlderBuildIsOfferedTheDownload() {
		// Against build version 1.00, a server 1.05 opens a "New version" window whose OK opens
		// the store link and closes it; a server 1.00 opens none.
		SetVersion("1.05");
		Assert.True(Fetched(TimeSpan.FromHours(2)));
		var log = Log(() => { StartOn<ActualVersionChecker>(); Windows.GetLastWindow().OnOkClick(); });
		Assert.Contains("[New version]", log);
		Assert.Contains("OpenURL " + BundleUtilities.BundleLink, log);
		Assert.Null(Windows.GetLastWindow());
		SetVersion("1.00");
		Assert.True(Fetched(TimeSpan.FromHours(2)));
		StartOn<ActualVersionChecker>();
		Assert.Null(Windows.GetLastWindow());
	}

	[Fact]
	public void AnEndedRaceIsCreditedOnce() {
		var manager = new RaceManager();
		var gold = (int)DataModel.PlayerInfo.Gold;
		var race = manager.StartRace();
		race.Drive(1000);
		race.NearMiss();
		race.NearMiss();
		// Aborting twice must credit gold once: the balance rises by exactly race.Gold, 1000 × 0.1
		// × 20 + 2 × 5 = 2010, and the saved raceManager entry holds 1510 points.
		manager.AbortRace();
		manager.AbortRace();
		Assert.Equal(1000 * 0.1f * 20 + 2 * 5, race.Gold);
		Assert.Equal(1000 * 0.1f * 15 + 2 * 5, race.PointsWithBonus);
		Assert.Equal(gold + race.Gold, (int)DataModel.PlayerInfo.Gold);
		Assert.Contains("\"points\":1510", PlayerPrefs.GetString("raceManager"));
	}

	[Fact]
	public void APausedRaceGainsNothingAndAnExitedOneIsCreditedWhenReplaced() {
		var manager = new RaceManager();
		// ExitRace before any StartRace must throw with "Race is not created".
		Assert.Equal("Race is not created", Assert.Throws<Exception>(manager.ExitRace).Message);
		var gold = (int)DataModel.PlayerInfo.Gold;
		var race = manager.StartRace();
		manager.PauseRace(true);
		race.Drive(500);
		manager.PauseRace(false);
		race.Drive(100);
		manager.ExitRace();
		manager.StartRace();
		manager.AbortRace();
		// The 500 m driven while paused are dropped, leaving 100; the second race drives nothing,
		// so the gold rise equals the first race's gold.
		Assert.Equal(100, race.Distance);
		Assert.Equal(gold + race.Gold, (int)DataModel.PlayerInfo.Gold);
	}

	[Fact]
	public void YesGivesGoldAndRatingEndsThePrompts() {
		// DeleteAll clears saved prompt state; ForceShow opens the prompt at once, its OK adds 30
		// gold and opens a second window whose OK opens the store link, after which CanShow is
		// false.
		PlayerPrefs.DeleteAll();
		var gold = (int)ObreDor.InstancePool.Get<PlayerInfo>().Gold;
		RateMeController.ForceShow();
		Windows.GetLastWindow().OnOkClick();
		Assert.Equal(gold + 30, (int)DataModel.PlayerInfo.Gold);
		Assert.Contains("OpenURL " + BundleUtilities.BundleLink, Log(Windows.GetLastWindow().OnOkClick));
		Assert.False(RateMeController.CanShow());
	}

	[Fact]
	public void ThePromptWaitsForLaunchesAndEndsWhenDeclined() {
		PlayerPrefs.DeleteAll();
		StartOn<RateMeController>();
		StartOn<RateMeController>();
		RateMeController.StartShow();
		// After two starts StartShow opens nothing; after a third it opens the prompt.
		Assert.Null(Windows.GetLastWindow());
		StartOn<RateMeController>();
		RateMeController.StartShow();
		Windows.GetLastWindow().OnCancelClick();
		// Cancel on the first question leads to a window whose OK opens a mailto link.
		Assert.Contains("OpenURL mailto:", Log(Windows.GetLastWindow().OnOkClick));
		RateMeController.StartShow();
		Windows.GetLastWindow().OnOkClick();
		// OK on the first question then Cancel on the second declines, so the next StartShow opens
		// nothing.
		Windows.GetLastWindow().OnCancelClick();
		RateMeController.StartShow();
		Assert.Null(Windows.GetLastWindow());
	}

	[Fact]
	public void TheFirstAdsManagerShowsAdsAndLaterOnesAreDestroyed() {
		var scene = new GameObject();
		var first = scene.AddComponent<InterstitialAdsManager>();
		first.admobKey = "test";
		scene.SendMessage("Start");
		// closed starts at 0 only when an ad can show, so equal to 1 proves the callback ran
		// exactly once.
		var closed = InterstitialAdsManager.CanShow() ? 0 : -1;
		InterstitialAdsManager.ShowInterstitial(() => closed++);
		Assert.Equal(1, closed);
		var launches = RateMeController.LaunchCount;
		var other = new GameObject();
		other.AddComponent<RateMeController>();
		other.AddComponent<InterstitialAdsManager>();
		other.SendMessage("Start");
		Assert.Same(first, InterstitialAdsManager.Instance);
		// SendMessage copies the component list when it starts, so an unchanged LaunchCount means
		// the second object's components were already gone before Start was sent.
		Assert.Equal(launches, RateMeController.LaunchCount);
	}

	[Fact]
	public void BonusesAreSortedAndPickedByWeightAndAZeroWeightNever() {
		var items = new[] { 10f, 70f, 20f }.Select(percent => new BonusItem { Percent = percent }).ToArray();
		var picks = new int[3];
		for (var i = 0; i < 10000; i++) picks[ProbabilityController.ChoiceRandom(items)]++;
		Assert.Equal(new[] { 70f, 20f, 10f }, items.Select(item => item.Percent));
		// ChoiceRandom must sort items high first and return an index into the sorted array; 10000
		// picks at 70/20/10 should land near 7000 and 1000, within 300 and 200.
		Assert.InRange(picks[0], 6700, 7300);
		Assert.InRange(picks[2], 800, 1200);
		// A zero weight must never be picked, checked over 10000 draws.
		for (var i = 0; i < 10000; i++) Assert.NotEqual(1, ProbabilityController.GetRandom(new[] { 50f, 0f, 50f }));
	}

	[Fact]
	public void UserDataIsSentOnceAndAFailedSendIsRetried() {
		Func<int> users = () => File.ReadAllLines(Setting("USER_SERVER_LOG")).Count(line => line.StartsWith("user"));
		var proxy = HttpClient.DefaultProxy;
		// HttpClient.DefaultProxy applies to clients made afterwards, so this first send goes
		// through a proxy where nothing listens and fails.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		SaveUserData.SendToServer(new UnityUserData());
		HttpClient.DefaultProxy = proxy;
		var sent = users();
		SaveUserData.SendToServer(new UnityUserData());
		SaveUserData.SendToServer(new UnityUserData());
		// The server log must gain exactly one user over two sends: the failed send is retried
		// once, and a sent user is not sent again.
		Assert.Equal(sent + 1, users());
	}
}
