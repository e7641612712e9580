/*
 * Runs each game scenario end to end. Play starts the example in a new temporary folder seeded
 * with the given PlayerPrefs text, writes the commands and closes input so the example's read loop
 * ends. It then collects every printed line and reads the prefs file the example writes when it
 * exits. Shown, Vec and Count pick lines and numbers out of that output for the asserts. A test
 * must call Play before reading the prefs field, which Play fills.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test runs the example, as a process in a fresh folder, with commands as a user types them
/// ("; " between them), and checks what it printed and the PlayerPrefs.txt it left.
/// </summary>
public class GameTests {
	/// <summary>
	/// Filled by the last Play. xUnit makes a new instance for each test, so tests do not share it.
	/// </summary>
	string prefs;

	string[] Play (string commands, string startPrefs = "") {
		string dir = Directory.CreateTempSubdirectory ().FullName;
		File.WriteAllText (Path.Combine (dir, "PlayerPrefs.txt"), startPrefs);
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "Example.dll")) {
			WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true
		};
		using Process p = Process.Start (start);
		// Each "; " becomes a line break. Closing input then gives the example's ReadLine a null,
		// which ends its loop.
		p.StandardInput.Write (commands.Replace ("; ", "\n"));
		p.StandardInput.Close ();
		// Reading all output before WaitForExit keeps the child from blocking on a full output
		// pipe.
		string[] lines = p.StandardOutput.ReadToEnd ().Split ('\n', StringSplitOptions.RemoveEmptyEntries);
		p.WaitForExit ();
		// The file is read only after exit, since the example writes it on Save and when its
		// process exits.
		prefs = File.ReadAllText (Path.Combine (dir, "PlayerPrefs.txt"));
		return lines;
	}

	static string[] Shown (string[] lines, string name) {
		// The " (" after the name is where the position starts, so "Camera" matches only the
		// object of exactly that name.
		return lines.Where (l => l.StartsWith (name + " (")).ToArray ();
	}

	/// <summary>A vector of a `show` line: key "" is the position, "v" the velocity, "w" the angular velocity.</summary>
	static float[] Vec (string line, string key) {
		// Key "" matches the first " (", which is the position; "v" and "w" match " v(" and " w(".
		// For example, " v(1.00, -2.00, 0.00)" gives [1, -2, 0] for "v".
		string s = Regex.Match (line, " " + key + @"\(([^)]*)\)").Groups [1].Value;
		return s.Split (", ").Select (x => float.Parse (x, CultureInfo.InvariantCulture)).ToArray ();
	}

	static int Count (string[] lines, string line) {
		return lines.Count (l => l == line);
	}

	/// <summary>
	/// The second of waiting covers the 0.4 s delay before the level loads and the following frame
	/// that starts its scripts.
	/// </summary>
	const string level1 = "click level 1; wait 1; ";

	[Fact]
	public void MenuFlashesPansAndSavesSettings () {
		string[] o = Play ("show; wait 1; show; click play; wait 1; show; escape; wait 1; click settings; wait 1; show; escape; wait 1; show; click leaderboard; wait 1; show; escape; wait 1; show");
		string[] flash = Shown (o, "Flash");
		Assert.EndsWith ("a=1.00", flash [0]);
		Assert.True (float.Parse (flash [1].Split ("a=") [1], CultureInfo.InvariantCulture) <= 0);
		// Checks the menu camera's x and y after each step: play pans to x 30, settings to y -40,
		// leaderboard to y 40, and escape brings it back each time.
		Assert.Equal (new[] { "0 0", "0 0", "30 0", "0 -40", "0 0", "0 40", "0 0" },
			Shown (o, "Camera").Select (l => Vec (l, "") [0] + " " + Vec (l, "") [1]));
		Assert.Equal (1, Count (o, "PlayerPrefs.Save"));
	}

	[Fact]
	public void LevelButtonPansAndLoadsItsLevel () {
		string[] o = Play ("click level 2; wait 0.2; show; wait 1");
		Assert.True (Vec (Shown (o, "Camera") [0], "") [0] > 0);
		Assert.Contains ("SceneManager.LoadScene 2", o);
		Assert.Contains ("GoogleAnalyticsV3.LogScreen Level2", o);
	}

	[Fact]
	public void TouchesTurnTheWorldAndCount () {
		string[] o = Play (level1 + "show; touch left 1; show; touch right 2; show");
		Assert.Equal (new[] { "\"1/0\"", "\"2/0\"" }, Shown (o, "TouchText").Skip (1).Select (l => l.Split (") ") [1]));
		string[] world = Shown (o, "World");
		// The third argument is a precision: both sides are rounded to one decimal before
		// comparing.
		Assert.Equal (10, Vec (world [1], "w") [2], 1);
		Assert.Equal (-10, Vec (world [2], "w") [2], 1);
		string[] block = Shown (o, "Block2");
		Assert.True (Vec (block [0], "v") [0] > 0 && Vec (block [1], "v") [0] < Vec (block [0], "v") [0]);
	}

	[Fact]
	public void KnobAndCrystalCompleteTheLevel () {
		string[] o = Play (level1 + "touch left 0.1; knob; wait 1; show; crystal; show");
		Assert.EndsWith ("\"Complete  +9.9\"", Shown (o, "ScorePlus") [0]);
		Assert.Contains ("touchMin1=1", prefs);
		Assert.Contains ("scoreOnLevel1=9.9", prefs);
		Assert.Contains ("levelsComplete=1", prefs);
		Assert.Contains ("AudioSource.Play PressAu", o);
		Assert.True (Vec (Shown (o, "Buttons") [0], "") [0] < 100);
		Assert.Contains ("ParticleSystem.Play", o);
		Assert.True (Vec (Shown (o, "Crystal") [1], "v") [1] > 0);
	}

	[Fact]
	public void FallRestartsAndEverythingGlidesBack () {
		// A fall drops both to y -100. After 0.1 s they are still low, and after 2.5 s they are
		// back at their start heights of -5 and 5.
		string[] o = Play (level1 + "touch left 0.1; fall box; fall player; wait 0.1; show; wait 2.5; show");
		Assert.EndsWith ("\"0/0\"", Shown (o, "TouchText") [0]);
		Assert.Equal (1, Count (o, "AudioSource.Play LostAu"));
		Assert.Equal (1, Count (o, "InterstitialAd.LoadAd YOUR_AD_UNIT_ID"));
		string[] box = Shown (o, "Box"), player = Shown (o, "Player");
		Assert.True (Vec (box [0], "") [1] < -40 && Vec (player [0], "") [1] < -40);
		Assert.Equal (-5, Vec (box [1], "") [1], 0);
		Assert.Equal (5, Vec (player [1], "") [1], 0);
	}

	[Fact]
	public void NextLevelThenBackToLevelSelect () {
		string[] o = Play (level1 + "click next; wait 1; escape; wait 0.45; show; wait 1; show");
		Assert.Contains ("SceneManager.LoadScene 2", o);
		Assert.Contains ("SceneManager.LoadScene 0", o);
		string[] camera = Shown (o, "Camera");
		Assert.InRange (Vec (camera [0], "") [0], 31, 52);
		Assert.Equal (30, Vec (camera [1], "") [0]);
		Assert.Equal (1, Count (o, "PlayGamesPlatform.Activate"));
	}

	[Fact]
	public void AdRequestedThenShownThenPausedForAMinute () {
		string[] o = Play (level1 + "click restart; wait 3; click restart; wait 10; click restart; wait 60; click restart");
		Assert.Equal (new[] { "LoadAd", "Show", "LoadAd" },
			o.Where (l => l.StartsWith ("InterstitialAd.LoadAd") || l.StartsWith ("InterstitialAd.Show")).Select (l => l.Split (' ') [0].Split ('.') [1]));
		Assert.Equal (4, Count (o, "AudioSource.Play LostAu"));
	}

	[Fact]
	public void OneAnalyticsObjectLogsEveryLevel () {
		string[] o = Play (level1 + "knob; escape; wait 1; click level 2; wait 1");
		Assert.Contains ("GoogleAnalyticsV3.LogScreen Level1", o);
		Assert.Contains ("GoogleAnalyticsV3.LogEvent Level Complete 1 1", o);
		Assert.Equal (1, Count (o, "One GAv3 Destroyed"));
		Assert.Contains ("GoogleAnalyticsV3.LogScreen Level2", o);
	}

	[Fact]
	public void SignInUnlocksByTotalAndLeaderboardGetsTenTimesIt () {
		// The saved scores total 300.07, and the leaderboard gets 3000, ten times the total with
		// the fraction dropped. Split('_')[3] takes the fourth part of each achievement id.
		string[] o = Play ("wait 0.1; click leaderboard; click achievements", "scoreOnLevel1=150\nscoreOnLevel2=150.07\n");
		Assert.Contains ("PlayGamesPlatform.Authenticate", o);
		Assert.Equal (new[] { "1", "2", "3" },
			o.Where (l => l.StartsWith ("PlayGamesPlatform.ReportProgress")).Select (l => l.Split (' ') [1].Split ('_') [3]));
		Assert.Equal (new[] { "PlayGamesPlatform.ReportScore 3000 YOUR_LEADERBOARD_ID", "PlayGamesPlatform.ShowLeaderboardUI YOUR_LEADERBOARD_ID" },
			o.Where (l => l.EndsWith ("YOUR_LEADERBOARD_ID")));
		Assert.Contains ("PlayGamesPlatform.ShowAchievementsUI", o);
	}

	[Fact]
	public void Score_BestKeptClampedAndEachLevelCountedOnce () {
		// Each "touch left 0.02" holds the finger for one frame and releases it for one, so all
		// 101 count as new touches.
		string touches = string.Concat (Enumerable.Repeat ("touch left 0.02; ", 101));
		string[] o = Play (level1 + "touch left 0.1; touch left 0.1; knob; touch left 0.1; show; click restart; wait 2.5; "
			+ "touch left 0.1; touch left 0.1; touch left 0.1; knob; show; escape; wait 1; click level 2; wait 1; " + touches + "knob");
		Assert.Equal (new[] { "\"2/0\"", "\"3/2\"" }, Shown (o, "TouchText").Select (l => l.Split (") ") [1]));
		// Both completions of level 1 show +9.8, although the second took three touches. The saved
		// best stays 9.8, and 101 touches on level 2 save 0.1.
		Assert.Equal (new[] { "\"Complete  +9.8\"", "\"Complete  +9.8\"" }, Shown (o, "ScorePlus").Select (l => l.Split (") ") [1]));
		Assert.Contains ("touchMin1=2", prefs);
		Assert.Contains ("scoreOnLevel1=9.8", prefs);
		Assert.Contains ("scoreOnLevel2=0.1", prefs);
		Assert.Contains ("levelsComplete=2", prefs);
	}

	[Fact]
	public void Harmless_SecondRestartAndRestartAfterCompletionAreSilentAndKnobFiresOnce () {
		string[] o = Play (level1 + "click restart; click restart; wait 2.5; knob; knob; click restart; wait 2.5; show");
		Assert.Equal (1, Count (o, "AudioSource.Play LostAu"));
		Assert.Equal (1, Count (o, "InterstitialAd.IsLoaded YOUR_AD_UNIT_ID"));
		Assert.Equal (1, Count (o, "AudioSource.Play PressAu"));
		Assert.Equal (1, Vec (Shown (o, "Knob") [0], "") [1], 1);
	}

	[Fact]
	public void Escape_QuitsOnlyWhenPressedTwiceWithinTwoSeconds () {
		// The first two escapes are 2.5 s apart, so nothing quits and show still prints. The third
		// comes 0.5 s after the second and quits, so the Quit line is the last output, since the
		// read loop then stops.
		string[] o = Play ("escape; wait 2.5; escape; show; wait 0.5; escape; show");
		Assert.NotEmpty (Shown (o, "Camera"));
		Assert.Equal ("Application.Quit", o.Last ());
	}
}
