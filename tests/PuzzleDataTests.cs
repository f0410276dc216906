/*
 * Checks the shipped data. Every stage of every level must be solved by the breadth-first solver
 * in exactly the minimum moves stored for it, and stage ids must run on from one level to the
 * next, starting at 1. Each localization row must have one non-empty cell for each header column.
 */
using System;
using System.IO;
using System.Linq;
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
			// Each level must start at the id right after the last id of the level before.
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

	[Fact]
	public void EveryTextIsGivenInEachLanguageOfTheHeaderAndKeepsItsPlaceholder()
	{
		var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "data", "Localization.txt"));
		int columns = lines[0].Split(',').Length;
		// Rows are split on every comma, so a text that contains a comma adds a cell and fails the
		// column count.
		foreach (var cells in lines.Skip(1).Select(l => l.Split(',')))
		{
			Assert.Equal(columns, cells.Length);
			Assert.All(cells, c => Assert.NotEqual("", c));
			// cells[1] sets the rule: every later language column must have {0} exactly when that
			// cell has it.
			Assert.All(cells.Skip(2), c => Assert.Equal(cells[1].Contains("{0}"), c.Contains("{0}")));
		}
	}
}
