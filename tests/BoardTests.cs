/*
 * Tests Board's sliding limits and exit handling, and Puzzle's breadth-first solver, on small
 * hand-built boards. Player(col) makes the horizontal length-2 block that every board holds at
 * index 0. Only that block can leave by the exit: its Right count runs one column past where the
 * other horizontal blocks stop, and IsCleared reads its column.
 */
using Xunit;
using static BlockOrientation.Orientation;

public class BoardTests
{
	private static Block Player(int _col) { return new Block(Horizontal, 2, _col, 2); }

	[Fact]
	public void SlidingStopsAtBlocksAndEdges()
	{
		Board board = new Board(new[] { Player(0), new Block(Vertical, 1, 3, 2), new Block(Horizontal, 5, 0, 2) });
		Board.Movement player = board.CalculateMovement(0);
		// The player is already at the left edge, and one step right brings it against block 1.
		Assert.Equal(0, player.Left);
		Assert.Equal(1, player.Right);
		Board.Movement blocker = board.CalculateMovement(1);
		Assert.Equal(1, blocker.Up);
		Assert.Equal(3, blocker.Down);
		// Only the player block may pass the right edge.
		Assert.Equal(4, board.CalculateMovement(2).Right);
	}

	[Fact]
	public void PlayerLeavesByTheExitAndClears()
	{
		Board board = new Board(new[] { Player(1) });
		Assert.Equal(4, board.CalculateMovement(0).Right);
		Assert.False(board.IsCleared(board.Blocks[0]._col));
		// SetExitValue moves the player block into the exit and returns it; its column becomes
		// GetClearCol.
		Block moved = board.SetExitValue();
		Assert.Equal(Board.GetClearCol(), moved._col);
		Assert.True(board.IsCleared(board.Blocks[0]._col));
	}

	[Fact]
	public void SolverFindsTheLeastMovesAndThePathFromTheStart()
	{
		Board start = new Board(new[] { Player(0), new Block(Vertical, 1, 3, 2), new Block(Vertical, 3, 4, 3) });
		BoardSolution solution = Puzzle.FindSolutionBFS(start);
		Assert.Equal(2, solution.MoveCount);
		Board[] path = solution.Moves.ToArray();
		// The path holds the start board and one board for each move, so two moves give three
		// boards.
		Assert.Equal(3, path.Length);
		Assert.Equal(start, path[0]);
		// The first move has to shift block 1, which stands in the player's way.
		Assert.NotEqual(start.Blocks[1], path[1].Blocks[1]);
		Assert.True(path[2].IsCleared(path[2].Blocks[0]._col));
	}

	[Fact]
	public void BoardWithNoWayOutHasNoSolution()
	{
		Board board = new Board(new[] { Player(0), new Block(Vertical, 0, 3, 3), new Block(Vertical, 3, 3, 3) });
		Assert.Null(Puzzle.FindSolutionBFS(board));
	}
}
