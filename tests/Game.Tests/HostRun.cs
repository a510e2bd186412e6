using System;
using System.IO;

using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Starts a host scene as the program does, with the player prefs in the given file (a new one
	/// by default), and returns what it printed.
	/// </summary>
	internal static class HostRun
	{
		public static string Run(params string[] args)
		{
			return RunWithPrefs(Path.GetTempFileName(), args);
		}

		public static string RunWithPrefs(string prefsFile, params string[] args)
		{
			PlayerPrefs.UseFile(prefsFile);
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				Assert.True(Host.Program.Run(args));
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Empty(Engine.exceptions);
			return output.ToString();
		}
	}
}
