using System;
using System.Diagnostics;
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

		/// <summary>
		/// Starts the host as a program of its own, in a new working folder, so the game's static
		/// state starts afresh as in a new session (no level fetched by an earlier run), and
		/// returns what it printed.
		/// </summary>
		public static string RunProgram(params string[] args)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, WorkingDirectory = Directory.CreateTempSubdirectory().FullName };
			start.ArgumentList.Add(typeof(Host.Program).Assembly.Location);
			foreach (string arg in args)
			{
				start.ArgumentList.Add(arg);
			}
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
				Assert.DoesNotContain("Exception", output);
				return output;
			}
		}
	}
}
