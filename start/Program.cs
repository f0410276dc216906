// The start: boots the game as its scenes would and reads typed commands from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		World.Boot();
		var c = new Commands( Console.Out );
		c.Show();
		string line;
		while( !c.quit && ( line = Console.ReadLine() ) != null ) c.Run( line );
	}
}
