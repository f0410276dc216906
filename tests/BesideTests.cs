/*
 * Plays the whole game through Player and checks the printed screens and the engine log for the
 * features around the puzzle: daily attendance, locked player rewards, the unpaid shop, ads,
 * options that are kept, sign-in and analytics, and saved progress. Each test gets its own Player,
 * and so an empty save folder of its own. Each Play call starts a new game process on that same
 * folder, so a second Play in one test acts as a restart that reads back what the first saved.
 * Player.Save edits the saved values between runs, for example to make the next run fall on a new
 * day.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class BesideTests
{
	/// <summary>
	/// Keeps only the output from the last time command was echoed onward, so an assert sees only
	/// what followed it; if command never appears, LastIndexOf gives -1 and Substring throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	static string After(string o, string command) { return o.Substring(o.LastIndexOf(command)); }
	/// <summary>
	/// The two drags clear stage 1 in its least moves (PlayTests sees Perfect and Moves: 2 for
	/// them), and the two presses answer the screens that follow the clear.
	/// </summary>
	static readonly string[] ClearStageOne = { "drag 2 -1", "drag 0 5", "press btnOK", "press btnNo" };

	[Fact]
	public void AttendanceRewardsOncePerDayAndANextDayStartsTheStreak()
	{
		using var player = new Player();
		Assert.Contains("popups: attendance", player.Play(Player.AfterAttendance()));
		// The second run starts on the same day as the first, so the saved run date keeps the
		// popup from opening again.
		Assert.DoesNotContain("popups: attendance", player.Play("show"));
		// Writing back yesterday's year and day of year makes the next run see a new day; this
		// also holds across a year change: on 1 January it writes the previous year and day 365 or
		// 366.
		var yesterday = DateTime.Now.AddDays(-1);
		player.Save("User.RunTimeYear", yesterday.Year);
		player.Save("User.RunTimeDay", yesterday.DayOfYear);
		string o = player.Play(Player.AfterAttendance("press btnPlayerSelect", "scroll 2", "press playerSelectButtons0/btnLock"));
		Assert.Contains("popups: attendance", o);
		// [1-9] only checks that the first digit of the reward is nonzero, so any positive count
		// passes.
		Assert.Matches("PanelAttendance/lblHintCount: \\+[1-9]", o);
		// After the second day the two-day condition counts one day, (1 / 2).
		Assert.Contains("PanelLockPlayerInfo/lblCondition: Play 2 days\n  PanelLockPlayerInfo/lblConditionState: (1 / 2)", o);
	}

	[Fact]
	public void ALockedPlayerShowsItsNeedAndIsWonByPlayingThreeStages()
	{
		using var player = new Player();
		// Each repeat is ClearStageOne plus btnReplay, 5 commands, so the three copies flatten to
		// 15 commands that play stage 1 three times before going back to unlock player 1.
		string o = player.Play(Player.AfterAttendance(new[] { "press btnPlayerSelect", "press btnLock", "press btnClose", "press btnClose", "press btnPlay",
			"press selectButtons0/btn", "press StageButton0/btnSelect" }
			.Concat(Enumerable.Repeat(ClearStageOne.Append("press btnReplay"), 3).SelectMany(c => c))
			.Concat(new[] { "press btnPause", "press btnStages", "back", "back", "press btnPlayerSelect", "press playerSelectButtons1/btnUnlock", "press btnClose" })));
		// Read before any stage is played, so the count is still (0 / 3).
		Assert.Contains("PanelLockPlayerInfo/lblCondition: Play 3 stages\n  PanelLockPlayerInfo/lblConditionState: (0 / 3)", o);
		Assert.Contains("popups: playerReward\n  PanelPlayerReward/lblCondition: Play 3 stages", o);
		Assert.Contains("PanelPlayerSelect/lblNum: 2 / 8\n  shown: playerSelectButtons2/selectMark", o);
		// After cuts the output to what follows the unlock press, so the select mark shown on
		// button 2 earlier cannot satisfy this assert.
		Assert.Contains("shown: playerSelectButtons1/selectMark", After(o, "> press playerSelectButtons1/btnUnlock"));
		// A new process reads the save, so the unlocked player staying selected shows it was
		// stored.
		Assert.Contains("PanelPlayerSelect/lblNum: 2 / 8\n  shown: playerSelectButtons1/selectMark", player.Play("press btnPlayerSelect"));
	}

	[Fact]
	public void APurchaseIsRefusedRestoreFindsNothingTheBannerComesAfterThirtySecondsAndARewardedAdDoublesTheAttendance()
	{
		using var player = new Player();
		string o = player.Play("press on", "press btnClose", "press btnShop", "press items0/btnBuy", "press btnRestore", "press btnNoAds", "press btnClose", "wait 30", "show");
		// Only 2, 4 or 6 match, and the \n that follows limits the reward to one digit.
		Assert.Matches("PanelAttendance/lblHintCount: \\+[246]\n", o);
		// The digit is compared with the saved User.Hint below, so the reward shown must also be
		// the one stored.
		string hints = Regex.Match(o, "PanelAttendance/lblHintCount: \\+(\\d)").Groups[1].Value;
		Assert.Contains("purchase of pidCash001 declined: unpaid", o);
		Assert.Contains("restore: nothing to restore", o);
		Assert.DoesNotContain("popups: shop, RestoreDone", o);
		// IndexOf finds the echo of the wait command, so the banner must not be mentioned anywhere
		// before the 30 seconds pass.
		Assert.DoesNotContain("ad banner", o.Substring(0, o.IndexOf("> wait 30")));
		Assert.Contains("ad banner: showing", After(o, "> show"));
		// The save file holds one key, a tab and a value per line, the same format Player.Save
		// writes.
		Assert.Contains("User.Hint\t" + hints, System.IO.File.ReadAllText(System.IO.Path.Combine(player.save, "playerprefs.txt")));
	}

	[Fact]
	public void LanguageAndMusicChosenInTheOptionsRelabelTheScreensAndAreKeptAfterARestart()
	{
		using var player = new Player();
		string o = player.Play(Player.AfterAttendance("press btnOption", "press toggleBgm", "press btnCredit", "press btnClose", "press btnLanguage", "press ko/btnLanguage",
			"press btnClose", "press btnPrev", "press btnPlay", "press selectButtons0/btn"));
		Assert.Contains("popups: credit", o);
		// The music line says muted right after the toggle, so the music choice takes effect at
		// once.
		Assert.Contains("shown: toggleBgm/imgOff toggleSfx/imgOn\nmusic: Pizz Menu BASIC LOOP (muted)", o);
		Assert.Contains("shown: ko/selectMark", o);
		Assert.Contains("SceneSelectStage/lblLevel: 초급", o);
		// This second run starts on the options saved by the first run and turns the music back
		// on.
		o = player.Play("press btnOption", "press toggleBgm", "press btnPrev", "press btnPlay", "press selectButtons1/btn");
		// The toggle still reads off when this run opens the options, so the muted choice outlived
		// the restart.
		Assert.Contains("shown: toggleBgm/imgOff toggleSfx/imgOn", o);
		Assert.Contains("shown: toggleBgm/imgOn toggleSfx/imgOn\nmusic: Pizz Menu BASIC LOOP\n", o);
		// The level lock panel is still in Korean in the new process, so the language choice was
		// saved too.
		Assert.Contains("PanelLockLevelInfo/lblLevelName: 중급", o);
	}

	[Fact]
	public void SignInAchievementsAndAnalyticsGoToTheStandIns()
	{
		using var player = new Player();
		// AtStageOne enters stage 1, and each of the ten repeats clears it and replays, so ten
		// games end before the player leaves for the menu and the leaderboard.
		string o = player.Play(Player.AtStageOne(Enumerable.Repeat(ClearStageOne.Append("press btnReplay"), 10).SelectMany(c => c)
			.Concat(new[] { "press btnPause", "press btnStages", "back", "back", "press btnLeaderboard" })));
		Assert.Contains("Social.localUser.Authenticate", o);
		Assert.Equal(11, Regex.Matches(o, "Flurry.LogEvent PLAY_GAME \\[level, beginner\\],\\[stage, 1\\]\n").Count); // stage 1 and ten replays, each once
		// Ten finished games are enough to report progress on the achievement for ten plays.
		Assert.Contains("ReportProgress ACHIEVEMENT_PLAY_GAMES_10", o);
		Assert.Contains("ShowLeaderboardUI", o);
	}

	[Fact]
	public void ClearedStagesStarsAndHintsSurviveARestart()
	{
		using var player = new Player();
		// The first run clears stage 1 and saves. The hint count shown there is captured so the
		// second run can be checked against it.
		string first = player.Play(Player.AtStageOne("drag 2 -1", "drag 0 5"));
		string hints = Regex.Match(first, "btnHint/lblHintNum: (\\d+)").Groups[1].Value;
		// Both runs fall on the same day, so the attendance popup must not open again.
		string o = player.Play("press btnPlay", "press selectButtons0/btn", "press StageButton1/btnSelect");
		Assert.DoesNotContain("popups: attendance", o);
		// One of six stages is cleared, and its three stars count out of 6 × 3 = 18.
		Assert.Contains("SceneSelectStage/lblClearStage: 1/6\n  SceneSelectStage/lblStar: 3 / 18", o);
		// Stage 1 shows all three stars and its clear mark; stage 2 is open and stage 3 still
		// locked.
		Assert.Contains("shown: StageButton0/stars0 StageButton0/stars1 StageButton0/stars2 StageButton0/clearObj StageButton2/lockObj", o);
		Assert.Contains("gameController/lblStage: 2", o);
		// None of these gameController objects is printed on entering stage 2, so nothing from the
		// first run's stage is left showing.
		Assert.DoesNotMatch("gameController/(transObj|Solvingobj|HintArrow)", o);
		Assert.Contains("btnHint/lblHintNum: " + hints + "\n", o);
	}
}
