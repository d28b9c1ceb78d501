/*
 * Runs the slot game headless and checks it from the outside. Each test builds the scene with
 * Host, drives it by Host.Click, Host.Wait and Engine.Step, then reads the text dump from
 * Host.Screen, the lines printed to the captured console, the values saved through
 * SecurityPlayerPrefs, and private Game fields reached by reflection. The constructor points the
 * saved-data folder and every WWW request at local resources before any Build, and Dispose undoes
 * both. Tests run one at a time because environment variables, Console.Out and the random
 * generator are shared by the whole process.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the game through the host's scene, as the start command does, with a folder of
/// saved settings of its own and WWW pointed at a cross-promotion server on this machine.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// The store link the game opens, read from a private static field and prefixed as the OpenURL
	/// stub prints it; the Android link is expected because the stub's platform is Android.
	/// </summary>
	private static readonly string STORE_LINK = "OpenURL: " + typeof(Game).GetField("REVIEW_URL_ANDROID", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	/// <summary>
	/// Started once for the class on first use; its host:port goes into WWW_REDIRECT, so every WWW
	/// request lands on this local server.
	/// </summary>
	private static readonly string server = StartServer();
	/// <summary>
	/// xUnit makes a new instance per test, so each test gets an empty folder and starts as a first
	/// launch with no saved settings.
	/// </summary>
	private readonly string folder = Directory.CreateTempSubdirectory("slot-game-test").FullName;
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;

	public GameTests()
	{
		// Set before any Build, since Application.dataPath reads the variable on every access and
		// so decides where PlayerPrefs and the cache live.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
		Environment.SetEnvironmentVariable("WWW_REDIRECT", server);
		UnityEngine.Random.InitState(7);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}

	private static string StartServer()
	{
		// Port 0 lets the system choose a free port, which app.Urls reports after Start.
		WebApplication app = CrossPromo.Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
		app.Start();
		return new Uri(app.Urls.First()).Authority;
	}

	// The value shown just above a caption, as CREDITS, BET and WINNINGS are laid out.
	private static string Shown(string caption)
	{
		// Trims every line, finds the one that is exactly the quoted caption and returns the line
		// above it without quotes: the lines "300" then "CREDITS" give 300. A caption that is not
		// shown, or that sits on the first line, gives null, which tests use to check that a popup
		// is closed.
		string[] lines = Host.Screen().Split('\n').Select(line => line.Trim()).ToArray();
		int index = Array.IndexOf(lines, "\"" + caption + "\"");
		return index > 0 ? lines[index - 1].Trim('"') : null;
	}

	private static int ShownNumber(string caption)
	{
		// AllowThousands lets a value with group separators, such as 1,000, parse; a caption that
		// is not shown makes Parse throw on null.
		return int.Parse(Shown(caption), NumberStyles.AllowThousands);
	}

	private static T Field<T>(Game game, string name)
	{
		// Reads a private instance field by name; for an array the result is the game's own
		// object, so later changes to its elements show through it.
		return (T)typeof(Game).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
	}

	private static void SetField(Game game, string name, object value)
	{
		typeof(Game).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, value);
	}

	private static string ReelRows()
	{
		// Joins the trimmed screen lines that name reel item sprites into one string that captures
		// the visible symbols for a before-and-after comparison.
		return string.Join(",", Host.Screen().Split('\n').Where(line => line.Contains("Images/item_")).Select(line => line.Trim()));
	}

	[Fact]
	public void StartShowsCreditsBetAndWinnings()
	{
		Host.Build();

		Assert.Equal("300", Shown("CREDITS"));
		Assert.Equal("3", Shown("BET"));
		Assert.Equal("0", Shown("WINNINGS"));
	}

	[Fact]
	public void SpinTakesTheBetStopsLeftToRightOnTheChosenStopsAndPays()
	{
		Game game = Host.Build();
		int[] status = Field<int[]>(game, "reel_status");

		Assert.True(Host.Click("bt_spin"));
		// The bet of 3 comes off at once: 300 - 3 = 297.
		Assert.Equal("297", Shown("CREDITS"));
		Host.Click("bt_spin");
		Assert.Equal("297", Shown("CREDITS"));
		for (int frame = 0; frame < 360; frame++)
		{
			Engine.Step(Host.FRAME);
			// Checked on every frame: no reel may have a larger reel_status than the reel to its
			// right, so the reels stop from left to right.
			Assert.True(status[0] <= status[1] && status[1] <= status[2], "a reel stopped before the one on its left");
		}

		int win = ShownNumber("WINNINGS");
		Assert.Equal(297 + win, ShownNumber("CREDITS"));
		int[][] reel = Field<int[][]>(game, "reel");
		int[] index = Field<int[]>(game, "reel_index");
		Reel[] reels = Field<Reel[]>(game, "reels");
		for (int i = 0; i < reels.Length; i++)
			Assert.Equal("Images/item_" + reel[i][index[i]], reels[i].transform.GetChild(1).GetComponent<Image>().sprite.name);
		Assert.Equal(297 + win, SecurityPlayerPrefs.GetInt("Credit", 0));
		Assert.Equal(1, SecurityPlayerPrefs.GetInt("SpinCount", 0));
		Assert.Equal(index[0] + "|" + index[1] + "|" + index[2], SecurityPlayerPrefs.GetString("Reel", null));
	}

	[Fact]
	public void MaxBetBetsUpToThreeOfWhatIsLeftThenSpins()
	{
		SecurityPlayerPrefs.SetInt("Credit", 2);
		SecurityPlayerPrefs.SetInt("Bet", 1);
		Host.Build();

		// With 2 credits, Max Bet can bet only 2 of the 3 and then spins: 2 - 2 = 0 credits.
		Host.Click("bt_betmax");

		Assert.Equal("2", Shown("BET"));
		Assert.Equal("0", Shown("CREDITS"));
	}

	[Fact]
	public void BetOneCyclesOneToThreeAndWaitsForTheSpin()
	{
		Host.Build();

		foreach (string bet in new[] { "1", "2", "3", "1" })
		{
			Host.Click("bt_betone");
			Assert.Equal(bet, Shown("BET"));
		}
		Host.Click("bt_spin");
		Host.Click("bt_betone");
		Assert.Equal("1", Shown("BET"));
	}

	[Fact]
	public void TooLittleCreditOpensTheFreeCreditsPopup()
	{
		SecurityPlayerPrefs.SetInt("Credit", 2);
		Host.Build();
		Assert.Null(Shown("CURRENT CREDITS"));

		Host.Click("bt_spin");
		// Credit 2 is below the bet of 3, so nothing is taken and the popup shows the 2 credits
		// instead.
		Assert.Equal("2", Shown("CREDITS"));
		Assert.Equal("2", Shown("CURRENT CREDITS"));

		SecurityPlayerPrefs.SetInt("Credit", 0);
		Host.Build();
		Host.Click("bt_betmax");
		Assert.Equal("0", Shown("CURRENT CREDITS"));
	}

	[Fact]
	public void RestartRestoresCreditsBetReelsAndBonusTimes()
	{
		Host.Build();
		string hourly = SecurityPlayerPrefs.GetString("hourly", null);
		Host.Click("bt_betone");
		Host.Click("bt_spin");
		Host.Wait(6);
		string credits = Shown("CREDITS");
		string rows = ReelRows();

		Host.Build();

		Assert.Equal(credits, Shown("CREDITS"));
		Assert.Equal("1", Shown("BET"));
		Assert.Equal(rows, ReelRows());
		Assert.Equal(hourly, SecurityPlayerPrefs.GetString("hourly", null));
	}

	[Fact]
	public void DueHourlyAndDailyBonusesPayOnceThenLock()
	{
		SecurityPlayerPrefs.SetString("hourly", DateTime.UtcNow.AddMinutes(-1).ToString());
		SecurityPlayerPrefs.SetString("daily", DateTime.UtcNow.AddMinutes(-1).ToString());
		Host.Build();
		Host.Click("bt_free");

		Assert.True(Host.Click("Get 50 Credits"));
		// The second click finds the bonus locked; the payouts add up as 300 + 50 = 350, then 350
		// + 250 = 600.
		Assert.False(Host.Click("Get 50 Credits"));
		Assert.Equal("350", Shown("CREDITS"));
		Assert.True(Host.Click("Get 250 Credits"));
		Assert.Equal("600", Shown("CREDITS"));
		Assert.Equal("600", Shown("CURRENT CREDITS"));
		// Matching only up to the tens digit of the seconds lets the test take up to ten seconds
		// after the timers restart.
		Assert.Contains("\"00:59:5", Host.Screen());
		Assert.Contains("\"23:59:5", Host.Screen());
		Assert.Equal(600, SecurityPlayerPrefs.GetInt("Credit", 0));
	}

	[Fact]
	public void FirstStartLocksTheBonusesAndAWatchedAdPays20()
	{
		Host.Build();
		Host.Click("bt_free");

		Assert.False(Host.Click("Get 50 Credits"));
		Assert.False(Host.Click("Get 250 Credits"));
		Assert.Contains("\"00:09:5", Host.Screen());
		Assert.Contains("\"00:59:5", Host.Screen());
		Assert.True(Host.Click("WATCH AD & GET 20"));
		Assert.Contains("Unity Ads: rewardedVideo", output.ToString());
		Assert.Equal("320", Shown("CREDITS"));
		Assert.False(Host.Click("WATCH AD & GET 20"));
		Assert.Contains("\"Next ad in 04:5", Host.Screen());
	}

	[Fact]
	public void ClosingTheFreeCreditsPopupShowsTheInterstitialFirst()
	{
		Host.Build();
		Host.Click("bt_free");

		Host.Click("bt_close");

		Assert.Contains("AdMob interstitial", output.ToString());
		Assert.Null(Shown("CURRENT CREDITS"));
	}

	[Fact]
	public void SettingsOpensAchievementsLeaderboardAndReviewThenCloses()
	{
		Host.Build();
		Host.Click("bt_setting");

		Assert.True(Host.Click("Achievements"));
		Assert.Contains("Achievements: ", output.ToString());
		Assert.True(Host.Click("Leaderboard"));
		Assert.Contains("Leaderboard LEADERBOARD_ID: ", output.ToString());
		Assert.True(Host.Click("Write Review"));
		Assert.Contains(STORE_LINK, output.ToString());
		Assert.True(Host.Click("bt_close"));
		Assert.Contains("AdMob interstitial", output.ToString());
		Assert.DoesNotContain("Write Review", Host.Screen());
	}

	[Fact]
	public void AWinReportsItsAchievementAndTheLifetimeWinnings()
	{
		SecurityPlayerPrefs.SetInt("WinAll", 1000000);
		Game game = Host.Build();
		for (int spin = 0; spin < 50 && ShownNumber("WINNINGS") == 0; spin++)
		{
			Host.Click("bt_spin");
			Host.Wait(6);
		}
		int type = Field<int[]>(game, "win_type")[0];

		Host.Click("bt_leader");
		Host.Click("bt_setting");
		Host.Click("Achievements");

		Assert.Contains("Leaderboard LEADERBOARD_ID: " + (1000000 + ShownNumber("WINNINGS")), output.ToString());
		if (type <= 8)
			Assert.Contains("ACHIEVEMENT_ID_" + type + " 100%", output.ToString());
	}

	[Fact]
	public void ReviewPromptLaterClosesItAndRateNowOpensTheStoreAndIsRemembered()
	{
		SecurityPlayerPrefs.SetInt("SpinCount", 51);
		Host.Build();

		foreach (string answer in new[] { "Later", "Rate Now" })
		{
			// Opens and closes the free credits popup, at most 200 times, until the review prompt
			// appears.
			for (int i = 0; i < 200 && !Host.Screen().Contains("\"Rate Now\""); i++)
			{
				Host.Click("bt_free");
				Host.Click("bt_close");
			}
			Assert.True(Host.Click(answer));
			Assert.DoesNotContain("Rate Now", Host.Screen());
		}

		// Splitting on the link gives one more piece than there are matches, so exactly one store
		// link was opened, by Rate Now.
		Assert.Equal(1, output.ToString().Split(STORE_LINK).Length - 1);
		Assert.Equal("True", SecurityPlayerPrefs.GetString("isReview", null));
	}

	[Fact]
	public void PauseSchedulesRemindersAndGreetingsAndResumeCancelsTheBonusReminders()
	{
		Host.Build();

		Engine.Pause(true);
		string log = output.ToString();
		foreach (int id in new[] { 1, 2, 3, 9, 101, 107 })
			Assert.Contains("notification " + id + " at ", log);
		// Notification 101 is due on 1 January: this year's date when today is that day, otherwise
		// next year's.
		Assert.Contains("notification 101 at " + (DateTime.Now.DayOfYear > 1 ? DateTime.Now.Year + 1 : DateTime.Now.Year) + "-01-01", log);
		Assert.DoesNotContain("notification 205 at", log);

		Engine.Pause(false);
		Assert.Contains("notification 1 cancelled", output.ToString());
		Assert.Contains("notification 2 cancelled", output.ToString());
	}

	[Fact]
	public void SecondStartShowsTheCrossPromotionBannerThatOpensItsLink()
	{
		Host.Build();
		Host.Wait(0.1f);
		Assert.False(Host.Click("Banner"));

		Host.Build();
		Host.Wait(0.1f);

		Assert.True(Host.Click("Banner"));
		Assert.Contains("OpenURL: market://details?id=com.example.", output.ToString());
		Assert.False(Host.Click("Banner"));
		Assert.Single(Directory.GetFiles(Application.temporaryCachePath));
	}

	[Fact]
	public void PayTable()
	{
		Game game = Host.Build();
		MethodInfo getWin = typeof(Game).GetMethod("GetWin", BindingFlags.Instance | BindingFlags.NonPublic, new[] { typeof(int[][]), typeof(int), typeof(int) });
		(int[] line, int bet, int win, int type)[] cases = {
			(new[] { 1, 1, 1 }, 1, 1000, 1), (new[] { 1, 1, 1 }, 2, 2500, 1), (new[] { 1, 1, 1 }, 3, 4000, 1),
			(new[] { 1, 2, 2 }, 3, 2500, 2), (new[] { 2, 1, 2 }, 2, 1600, 2),
			(new[] { 1, 2, 5 }, 1, 180, 6), (new[] { 5, 2, 2 }, 1, 120, 6), (new[] { 2, 0, 1 }, 3, 0, 0),
			(new[] { 2, 7, 7 }, 1, 20, 8), (new[] { 3, 1, 4 }, 2, 240, 5), (new[] { 5, 6, 2 }, 1, 10, 10), (new[] { 1, 8, 0 }, 1, 15, 11), (new[] { 0, 0, 2 }, 1, 0, 0),
			(new[] { 3, 3, 3 }, 2, 160, 3), (new[] { 4, 4, 4 }, 1, 60, 4), (new[] { 3, 4, 3 }, 1, 40, 5), (new[] { 5, 5, 5 }, 1, 30, 6),
			(new[] { 6, 6, 6 }, 1, 20, 7), (new[] { 7, 7, 7 }, 1, 10, 8), (new[] { 8, 8, 8 }, 1, 10, 9), (new[] { 5, 6, 7 }, 2, 10, 10),
			(new[] { 8, 0, 8 }, 1, 5, 11), (new[] { 0, 8, 0 }, 3, 6, 12), (new[] { 0, 3, 5 }, 3, 0, 100),
		};
		foreach ((int[] line, int bet, int win, int type) in cases)
		{
			SetField(game, "win", 0);
			SetField(game, "payline_win", new int[1][]);
			// Each reel becomes the column {0, symbol, 0}, so the tested symbol sits at index 1 of
			// every column.
			int[][] items = line.Select(symbol => new[] { 0, symbol, 0 }).ToArray();

			getWin.Invoke(game, new object[] { items, 1, bet });

			// Sample cases: three 1s pay 1000 at bet 1, 2500 at bet 2 and 4000 at bet 3, all as
			// type 1; (0, 3, 5) pays 0 with type 100.
			Assert.True(win == Field<int>(game, "win") && type == Field<int[]>(game, "win_type")[0], "(" + string.Join(",", line) + ") at bet " + bet);
		}
	}
}
