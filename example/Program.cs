// The start: loads the level, then reads typed commands, one a line, and after each prints what the
// log said, the active panels, every active label's text and the pictures shown.
using System;

public static class Program
{
	public static void Main()
	{
		Level.Start();
		Console.WriteLine(Level.Screen());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				Level.Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			Console.WriteLine(Level.Screen());
		}
	}
}
