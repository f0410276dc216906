/*
 * The 6 x 6 board of one stage. _blocks[0] is the player block, which leaves by the exit on the
 * right edge of its row: it may slide one cell past the edge, to the clear column, and no other
 * block may. CalculateMovement tells how many free cells a block has on each side along its
 * axis, AddNewValue moves a block to a new column (horizontal) or row (vertical), and boards are
 * equal when all their blocks lie on the same cells.
 */
public class Board
{
	public const int SIZE = 6;

	public struct Movement
	{
		public int Left;
		public int Right;
		public int Up;
		public int Down;
	}

	public Block[] _blocks;

	public Block[] Blocks { get { return _blocks; } }

	public Board(Block[] _blockArray)
	{
		_blocks = _blockArray;
	}

	/// <summary>
	/// The player block's column once it has left the board.
	/// </summary>
	public static int GetClearCol()
	{
		return SIZE - 1;
	}

	public bool IsCleared(int _playerCol)
	{
		return _playerCol >= GetClearCol();
	}

	public Block AddNewValue(int _blockId, int _value)
	{
		Block block = _blocks[_blockId];
		if (block.Orientation == BlockOrientation.Orientation.Horizontal)
		{
			block._col = _value;
		}
		else
		{
			block._row = _value;
		}
		_blocks[_blockId] = block;
		return block;
	}

	public Block SetExitValue()
	{
		return AddNewValue(0, GetClearCol());
	}

	public Movement CalculateMovement(int _blockId)
	{
		Block block = _blocks[_blockId];
		Movement movement = new Movement();
		if (block.Orientation == BlockOrientation.Orientation.Horizontal)
		{
			int end = (_blockId == 0) ? GetClearCol() + block.Length : SIZE;
			while (IsFree(block._row, block._col - movement.Left - 1, _blockId)) { movement.Left++; }
			while (block._col + block.Length + movement.Right < end && IsFree(block._row, block._col + block.Length + movement.Right, _blockId)) { movement.Right++; }
		}
		else
		{
			while (IsFree(block._row - movement.Up - 1, block._col, _blockId)) { movement.Up++; }
			while (IsFree(block._row + block.Length + movement.Down, block._col, _blockId)) { movement.Down++; }
		}
		return movement;
	}

	public Board Clone()
	{
		return new Board((Block[])_blocks.Clone());
	}

	public override bool Equals(object _obj)
	{
		Board other = _obj as Board;
		if (other == null || other._blocks.Length != _blocks.Length)
		{
			return false;
		}
		for (int i = 0; i < _blocks.Length; i++)
		{
			if (!_blocks[i].Equals(other._blocks[i]))
			{
				return false;
			}
		}
		return true;
	}

	public override int GetHashCode()
	{
		int hash = 17;
		for (int i = 0; i < _blocks.Length; i++)
		{
			hash = hash * 31 + _blocks[i].GetHashCode();
		}
		return hash;
	}

	/// <summary>
	/// A cell is free when it lies on the board and no block but _ignoreId covers it. The player's
	/// row is open past the right edge.
	/// </summary>
	private bool IsFree(int _row, int _col, int _ignoreId)
	{
		if (_row < 0 || _col < 0 || _row >= SIZE)
		{
			return false;
		}
		if (_col >= SIZE)
		{
			return _row == _blocks[0]._row;
		}
		for (int i = 0; i < _blocks.Length; i++)
		{
			if (i == _ignoreId)
			{
				continue;
			}
			Block other = _blocks[i];
			bool horizontal = other.Orientation == BlockOrientation.Orientation.Horizontal;
			int lastRow = horizontal ? other._row : other._row + other.Length - 1;
			int lastCol = horizontal ? other._col + other.Length - 1 : other._col;
			if (other._row <= _row && _row <= lastRow && other._col <= _col && _col <= lastCol)
			{
				return false;
			}
		}
		return true;
	}
}
