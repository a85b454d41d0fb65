// The registry component, run as its installer runs it (a process; the exit code is the
// result): /backup moves userOptions.xml and each Visual Studio version's Server Explorer view to the
// temp folder and /restore moves them back; /checkprovider finds the DB2 stand-in its config
// registers and answers 9, its version being compatible.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part002Tests
	{
		/// <summary>
		/// A program of the solution, in its project's bin folder of the tests' own configuration.
		/// </summary>
		internal static string Program(string project, string file)
		{
			string tests = Path.GetDirectoryName(typeof(Part002Tests).Assembly.Location);
			return Path.Combine(tests.Replace(Path.Combine("tests", "IBM.Data.Tools.Tests"), project), file);
		}

		/// <summary>
		/// Runs the program under Mono with the given environment variables (name, value, ...) and
		/// returns its exit code.
		/// </summary>
		internal static int Run(string program, string arguments, params string[] environment)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + program + "\" " + arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			for (int i = 0; i < environment.Length; i += 2)
			{
				start.EnvironmentVariables[environment[i]] = environment[i + 1];
			}
			using (Process process = Process.Start(start))
			{
				process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		private static string Folder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "RegistryComponent" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		private static int Run002(string mode, string appData, string temp)
		{
			return Run(Program("CommonToolsRegistryComponent", "CommonToolsRegistryComponent.exe"), mode,
				"APPDATA", appData, "TMPDIR", temp, "MONO_REGISTRY_PATH", Path.Combine(temp, "registry"), "MONO_IOMAP", "all");
		}

		[Fact]
		public void BackupMovesTheUserOptionsAndEachVersionsServerExplorerViewToTheTempFolderAndRestoreMovesThemBack()
		{
			string appData = Folder(), temp = Folder();
			string options = Path.Combine(appData, "IBM", "vsnet2005", "userOptions.xml");
			string view10 = Path.Combine(appData, "Microsoft", "VisualStudio", "10.0", "ServerExplorer", "DefaultView.SEView");
			string view14 = Path.Combine(appData, "Microsoft", "VisualStudio", "14.0", "ServerExplorer", "DefaultView.SEView");
			foreach (string file in new string[] { options, view10, view14 })
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllText(file, file);
			}

			Assert.Equal(0, Run002("/backup", appData, temp));
			Assert.False(File.Exists(view10) || File.Exists(view14) || File.Exists(options));
			Assert.Equal(view14, File.ReadAllText(Path.Combine(temp, "DefaultView.SEView_14.0")));

			Assert.Equal(0, Run002("/restore", appData, temp));
			Assert.Equal(view10, File.ReadAllText(view10));
			Assert.Equal(view14, File.ReadAllText(view14));
			Assert.Equal(options, File.ReadAllText(options));
		}

		[Fact]
		public void CheckProviderFindsTheDB2StandInCompatible()
		{
			string temp = Folder();
			Assert.Equal(9, Run002("/checkprovider", Folder(), temp));
		}
	}
}
