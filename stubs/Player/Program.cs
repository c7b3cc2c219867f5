// The start: `dotnet run --project stubs/Player` loads scene 0 and reads typed commands, one a line, from standard input.
using System;

namespace Player
{
	static class Program
	{
		static void Main()
		{
			Game.Start();
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!Game.Do(line)) return;
			UnityEngine.Runtime.Quit();
		}
	}
}
