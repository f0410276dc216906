/*
 * Drives stage play through Player, in a separate game process for each run, and checks the
 * printed board, the clear panel, hints and level progress. One test instead raises EasyTouch
 * events directly in the test process, on a new TouchChecker, with no picked object.
 */
using System.Linq;
using Xunit;

public class PlayTests
{
	[Fact]
	public void StageOnePlayedInTheLeastMovesAndThenWithExtraMovesAndAnUndoGivesFewerStars()
	{
		using var player = new Player();
		string o = player.Play(Player.AtStageOne("drag 2 -1", "drag 0 5", "press btnReplay", "press states1",
			"drag 7 -1", "drag 7 1", "drag 7 -1", "drag 7 1", "drag 1 -1", "press btnUnDo", "drag 2 -1", "drag 0 5", "press btnNext"));
		Assert.Contains("PanelClear/lblResult: Perfect\n  PanelClear/lblMove: Moves: 2", o);
		// After five moves the undo takes the count back to 4 and prints the board as it was
		// before the last drag.
		Assert.Contains("moves: 5\n  866.4.\n  8..24.\n  00.21. >", o);
		Assert.Contains("moves: 4\n  866.4.\n  8..24.\n  00.2.. >", o);
		// The undone move is not counted, but the four back-and-forth drags are: 4 moves after the
		// undo plus the 2 solving drags make 6, and that gives Great, not Perfect.
		Assert.Contains("PanelClear/lblResult: Great\n  PanelClear/lblMove: Moves: 6", o);
		// The best stays 2, because the later 6-move clear does not beat it.
		Assert.Contains("gameController/lblBestMoves: 2/2", o);
		Assert.Contains("gameController/lblStage: 2", o);
		Assert.Contains("[log] StopDrag - 7", o); // outside hint mode a drag ends through BlockMovement's drag path
	}

	[Fact]
	public void ATouchAndDragWhereNoBlockIsPickedDoNothing()
	{
		// Passes as long as none of the events throws when no block is under the touch.
		new UnityEngine.GameObject("touchChecker").AddComponent<TouchChecker>();
		EasyTouch.TouchStart(null, UnityEngine.Vector3.zero);
		EasyTouch.TouchDown(null, UnityEngine.Vector3.zero);
		EasyTouch.DragStart(null, UnityEngine.Vector3.zero);
		EasyTouch.DragEnd(null, UnityEngine.Vector3.zero);
		EasyTouch.TouchUp(null, UnityEngine.Vector3.zero);
	}

	[Fact]
	public void AHintShowsTheSolversFirstMoveAndWithNoneLeftTheHintPopupOffersTheShop()
	{
		using var player = new Player();
		// Each round goes back to stage 1, opens stage 2 again and uses one more hint. Four rounds
		// use up the hints that are left.
		var hintAgain = new[] { "press btnStagePrev", "press btnOK", "press btnStageNext", "press states0", "press btnOK" };
		string o = player.Play(Player.AtStageOne(new[] { "drag 2 -1", "drag 0 5", "press btnNext", "press states0", "press btnOK" }
			.Concat(Enumerable.Repeat(hintAgain, 4).SelectMany(c => c))));
		Assert.Contains("hint: block 2 to row 0, col 3", o);
		Assert.Contains("hint: block 7 to row 3, col 5", o);
		// The count stops at 0 and never goes below it (see the next assert), and the popup then
		// offers the shop.
		Assert.Contains("btnHint/lblHintNum: 0", o);
		Assert.Contains("buttons: btnCancel btnShop on", o);
		Assert.DoesNotContain("lblHintNum: -", o);
	}

	[Fact]
	public void ClearingAllOfLevelOneOpensLevelTwoRewardsItsHintStagesAndEndsWithTheAllClearPopup()
	{
		using var player = new Player();
		// Each string solves one stage of the first level, in order; each comma-separated pair
		// becomes one drag command.
		var solutions = new[] { "2 -1,0 5", "7 1,0 3", "3 1,10 -1,0 4", "2 -2,8 -1,6 1,0 5", "2 -1,5 -2,10 1,0 3", "2 2,3 1,6 -2,0 5" };
		var closeTheChain = new[] { "press btnClose", "press btnClose", "press btnClose", "press btnClose", "press btnClose", "press btnNo", "press btnClose" };
		// After each stage's drags, the popups that follow the clear are closed and btnNext starts
		// the next stage; the last three commands leave for the menus.
		string o = player.Play(Player.AtStageOne(solutions.SelectMany(s => s.Split(',').Select(m => "drag " + m).Concat(closeTheChain).Append("press btnNext"))
			.Concat(new[] { "back", "press btnStages", "back" })));
		Assert.Contains("popups: levelUp\n  PanelLevelup/lblDesc: Advanced", o);
		// The attendance reward is random, so it is read from the first screen and the later hint
		// counts are checked relative to it.
		int hints = int.Parse(System.Text.RegularExpressions.Regex.Match(o, "PanelAttendance/lblHintCount: \\+(\\d+)").Groups[1].Value);
		// The 2 extra hints appear on a stage that is not cleared yet (best shown as -), and that
		// stage's minimum is 4.
		Assert.Contains("btnHint/lblHintNum: " + (hints + 2) + "\n  gameController/lblBestMoves: -/4", o);
		// A later stage adds 3 more hints, so its count is the attendance reward + 2 + 3.
		Assert.Contains("btnHint/lblHintNum: " + (hints + 2 + 3) + "\n  gameController/lblBestMoves: -/5", o);
		Assert.Contains("popups: StageAllClear\n  PanelStageAllClear/lblLevel: Beginner\n  PanelStageAllClear/lblStage: 6 / 6", o);
		Assert.Contains("gameController/lblLevel: Advanced\n  gameController/lblStage: 1", o);
		Assert.Contains("selectButtons0/lblStage: 6/6\n  selectButtons1/lblStage: 0/6", o);
	}
}
