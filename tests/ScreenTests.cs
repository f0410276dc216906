/*
 * Runs scripted input through a Player and checks its text transcript for the expected screens,
 * label values, popups and music.
 */
using System.Linq;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void TitleToALockedLevelToStageOneAndBackToTheExitPopup()
	{
		using var player = new Player();
		// Each string is one input step, run in order after attendance handling, so reordering
		// them changes which screen each press or back lands on.
		string o = player.Play(Player.AfterAttendance("press btnPlay", "press selectButtons1/btn", "press btnClose",
			"press selectButtons0/btn", "press StageButton0/btnSelect", "back", "press btnStages", "back", "back", "back", "press btnYes"));
		Assert.Contains("AudioController.PlayMusic Pizz Menu BASIC LOOP", o);
		Assert.Contains("screen: SceneSelectLevel", o);
		Assert.Contains("PanelLockLevelInfo/lblCondition: 10 stars", o);
		Assert.Contains("StageButton4/lblStage: 5", o);
		Assert.Contains("gameController/lblStage: 1", o);
		Assert.Contains("popups: pause", o);
		Assert.Contains("popups: exitGame", o);
		Assert.Contains("(the game quit)", o);
	}

	[Fact]
	public void LeavingTheAppMidStagePausesItButNotOnTheClearPopup()
	{
		using var player = new Player();
		string o = player.Play(Player.AtStageOne("away", "press btnResume", "drag 2 -1", "drag 0 5", "away"));
		// The transcript echoes each command after "> ", so this checks that the state printed
		// right after the first away shows the pause popup.
		Assert.Contains("> away\nscreen: SceneGame\npopups: pause\n", o);
		Assert.Contains("> away\nscreen: SceneGame\npopups: clear\n", o);
	}
}
