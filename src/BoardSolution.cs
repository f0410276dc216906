using System.Collections.Generic;

public class BoardSolution
{
    public int MoveCount { get; set; }
    public Stack<Board> Moves { get; set; }
}
