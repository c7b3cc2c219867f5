/*
 * Gives each test class its own PlayerPrefs file, named through an environment variable, and
 * captures console output into log; tests run one at a time because both are process-wide, and
 * Dispose restores the console and deletes the file.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Starts the game through the player, with its own PlayerPrefs file and the log captured.
	public abstract class Harness : IDisposable
	{
		protected readonly StringWriter log = new StringWriter();
		readonly TextWriter console = Console.Out;
		protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

		protected Harness()
		{
			Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
			Console.SetOut(log);
		}

		protected void Start() { Player.Game.Start(); }
		protected void Run(params string[] commands) { foreach (string c in commands) Player.Game.Do(c); }

		public void Dispose()
		{
			Console.SetOut(console);
			File.Delete(prefs);
		}
	}
}
