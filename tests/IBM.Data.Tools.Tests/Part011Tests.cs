// VsMacCfg, run as the installer runs it, on a Framework 2.0 machine.config that the
// registry (Mono's emulation) points at: -register adds the tools' and their satellites' binding
// entries once, a second -register adds nothing, and -unregister takes them all out.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part011Tests
	{
		[Fact]
		public void RegisterAddsTheBindingEntriesOnceAndUnregisterTakesThemOut()
		{
			// A fresh folder under the temp path holds both the Framework tree and the emulated
			// registry, so runs never share a machine.config.
			string folder = Path.Combine(Path.GetTempPath(), "VsMacCfg" + Guid.NewGuid().ToString("N"));
			// The trailing separator stays in the InstallRoot value written below, and
			// machine.config is placed under this root at v2.0.50727\CONFIG.
			string framework = Path.Combine(folder, "Framework") + Path.DirectorySeparatorChar;
			string machineConfig = Path.Combine(framework, "v2.0.50727", "CONFIG", "machine.config");
			// Mono reads the emulated registry from MONO_REGISTRY_PATH, where this folder stands
			// for LocalMachine\software\microsoft\.netframework.
			string key = Path.Combine(folder, "registry", "LocalMachine", "software", "microsoft", ".netframework");
			Directory.CreateDirectory(Path.GetDirectoryName(machineConfig));
			Directory.CreateDirectory(Path.Combine(key, "policy", "v2.0"));
			File.WriteAllText(machineConfig, "<configuration><runtime></runtime></configuration>");
			File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"InstallRoot\" type=\"string\">" + framework + "</value></values>");
			// The policy value 50727 together with InstallRoot leads the program to the v2.0.50727
			// folder made above.
			File.WriteAllText(Path.Combine(key, "policy", "v2.0", "values.xml"), "<values><value name=\"50727\" type=\"string\">50727-50727</value></values>");
			string program = Part002Tests.Program("VsMacCfg", "VsMacCfg.exe");
			// Names and values alternate in this array, and MONO_IOMAP=all lets Mono resolve the
			// program's paths whatever their case or separators.
			string[] environment = { "MONO_REGISTRY_PATH", Path.Combine(folder, "registry"), "MONO_IOMAP", "all" };

			Assert.Equal(0, Part002Tests.Run(program, "-register -toolspath \"" + folder + "\"", environment));
			// The count after the first -register is the baseline that the second -register must
			// leave unchanged.
			int entries = Regex.Matches(File.ReadAllText(machineConfig), "<dependentAssembly").Count;
			Assert.Equal(0, Part002Tests.Run(program, "-register -toolspath \"" + folder + "\"", environment));

			// Eight satellite-assembly entries name Extension.Common.resources, so a duplicate
			// added by the second run would change this count.
			Assert.Equal(8, Regex.Matches(File.ReadAllText(machineConfig), "Extension.Common.resources\"").Count);
			Assert.Equal(entries, Regex.Matches(File.ReadAllText(machineConfig), "<dependentAssembly").Count);
			Assert.Equal(0, Part002Tests.Run(program, "-unregister -toolspath \"" + folder + "\"", environment));
			// Unregistering removes every dependentAssembly element, returning to the empty
			// runtime section written at setup.
			Assert.Equal(0, Regex.Matches(File.ReadAllText(machineConfig), "<dependentAssembly").Count);
		}
	}
}
