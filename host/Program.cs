// The host: stands in for the Unity player. It starts the game at the title and reads one
// command a line from standard input (see README.md).
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string save = null;
			for (int i = 0; i + 1 < args.Length; i++) { if (args[i] == "--save") { save = args[i + 1]; } }
			Game.Boot(save);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				try
				{
					if (!Game.Command(line)) { return 0; }
				}
				catch (Exception e) { Console.WriteLine("host: " + e.Message); }
			}
			Game.Quit();
			return 0;
		}
	}
}
