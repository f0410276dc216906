/*
 * The stage solver. FindSolutionBFS searches breadth first from the given board, where one move
 * slides one block any number of free cells, until the player block reaches the clear column. It
 * returns the least number of moves and the boards from the start (on top) to the cleared one,
 * or null when no sequence of moves clears the board.
 */
using System.Collections.Generic;

public static class Puzzle
{
	public static BoardSolution FindSolutionBFS(Board _board)
	{
		HashSet<Board> knownBoards = new HashSet<Board>();
		Queue<BoardMove> queue = new Queue<BoardMove>();
		BoardMove start = new BoardMove { Board = _board.Clone(), MoveCount = 0, PreviousMove = null, KnownBoards = knownBoards };
		knownBoards.Add(start.Board);
		queue.Enqueue(start);

		while (queue.Count > 0)
		{
			BoardMove move = queue.Dequeue();
			if (move.Board.IsCleared(move.Board._blocks[0]._col))
			{
				return CreateSolution(move);
			}

			for (int i = 0; i < move.Board._blocks.Length; i++)
			{
				Board.Movement range = move.Board.CalculateMovement(i);
				Block block = move.Board._blocks[i];
				bool horizontal = block.Orientation == BlockOrientation.Orientation.Horizontal;
				int first = horizontal ? block._col - range.Left : block._row - range.Up;
				int last = horizontal ? block._col + range.Right : block._row + range.Down;
				int current = horizontal ? block._col : block._row;
				for (int value = first; value <= last; value++)
				{
					if (value == current)
					{
						continue;
					}
					Board next = move.Board.Clone();
					next.AddNewValue(i, value);
					if (move.KnownBoards.Add(next))
					{
						queue.Enqueue(new BoardMove { Board = next, MoveCount = move.MoveCount + 1, PreviousMove = move, KnownBoards = move.KnownBoards });
					}
				}
			}
		}
		return null;
	}

	private static BoardSolution CreateSolution(BoardMove _last)
	{
		BoardSolution solution = new BoardSolution { MoveCount = _last.MoveCount, Moves = new Stack<Board>() };
		for (BoardMove move = _last; move != null; move = move.PreviousMove)
		{
			solution.Moves.Push(move.Board);
		}
		return solution;
	}
}
