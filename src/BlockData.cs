/*
 * The block kinds of a puzzle map record: the fourth field of "col,row,dir,type,length".
 */
public class BlockData
{
	public enum BlockType
	{
		normal = 0,
		player = 1
	}
}
