using System;
using System.Diagnostics;
using System.IO;

namespace GlowBricks.Tests
{
	// Runs the host program (example/) on a script, in a process of its own with its own save folder,
	// as a player would: the game's singletons start fresh in each run.
	public sealed class Host : IDisposable
	{
		/// <summary>
		/// One folder per Host, so Run calls on the same Host share a save, which the restart tests
		/// rely on, while separate Hosts never do.
		/// </summary>
		public readonly string DataDir = Path.Combine(Path.GetTempPath(), "glowbricks-test-" + Guid.NewGuid().ToString("N"));

		public string Run(string script, string lang = "C")
		{
			Directory.CreateDirectory(DataDir);
			string scriptFile = Path.Combine(DataDir, "script.txt");
			File.WriteAllText(scriptFile, script);
			var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
			info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GlowBricksHost.dll"));
			info.ArgumentList.Add(scriptFile);
			info.Environment["GLOWBRICKS_DATA"] = DataDir;
			info.Environment["LANG"] = lang;
			using (var process = Process.Start(info))
			{
				// Stderr is drained in the background while stdout is read. Reading either stream
				// to its end first could stall the child once the other pipe's buffer fills.
				var error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output + error.Result;
			}
		}

		public void Dispose()
		{
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}
}
