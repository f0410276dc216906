using Xunit;

public class PuzzleDataTests
{
	[Fact]
	public void EveryShippedStageIsSolvedInItsStoredMinimumMoves()
	{
		TablePuzzle table = TablePuzzle.instance;
		table.Init();
		int nextId = 1;
		for (Qualetro.Level level = Qualetro.Level.beginner; level <= Qualetro.Level.ultimate; level++)
		{
			Assert.Equal(nextId, table.GetStartStageId(level));
			Assert.True(table.GetPuzzelCount(level) > 0);
			for (int id = table.GetStartStageId(level); id <= table.GetEndStageID(level); id++)
			{
				BoardSolution solution = Puzzle.FindSolutionBFS(table.GetPuzzle(level, id));
				Assert.NotNull(solution);
				Assert.Equal(table.GetMinMove(level, id), solution.MoveCount);
			}
			nextId = table.GetEndStageID(level) + 1;
		}
	}
}
