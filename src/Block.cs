/*
 * One block on the board: its orientation, the cell of its top-left end and its length in cells.
 * A block is a value: moving it makes a new Block, so an undo record keeps the old place, and two
 * blocks are equal when they lie on the same cells.
 */
public struct Block
{
	public BlockOrientation.Orientation Orientation;
	public int _row;
	public int _col;
	public int Length;

	public Block(BlockOrientation.Orientation _orientation, int _rowValue, int _colValue, int _length)
	{
		Orientation = _orientation;
		_row = _rowValue;
		_col = _colValue;
		Length = _length;
	}

	public int Row { get { return _row; } }
	public int Column { get { return _col; } }

	public override bool Equals(object _obj)
	{
		if (!(_obj is Block))
		{
			return false;
		}
		Block other = (Block)_obj;
		return Orientation == other.Orientation && _row == other._row && _col == other._col && Length == other.Length;
	}

	public override int GetHashCode()
	{
		return (((int)Orientation * 31 + _row) * 31 + _col) * 31 + Length;
	}
}
