// The add-in as its installer leaves it: its package registered under Visual Studio's key (the tools
// folder is its Codebase's) and loaded, as Visual Studio does before anything of the provider serves.
// Every test class that reaches the provider starts from it, whatever class ran before.
using IBM.Data.Tools.Provider.Package.Common;
using Microsoft.Win32;

namespace IBM.Data.Tools.Tests
{
	internal static class Installation
	{
		internal static void Register()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0\Packages\{1a1d2d85-ed10-48c5-83cf-b916629793cd}"))
			{
				string addIn = typeof(VSServiceProvider).Assembly.Location;
				key.SetValue("Codebase", System.IO.Path.GetDirectoryName(addIn) + @"\" + System.IO.Path.GetFileName(addIn));
			}
			new VSServiceProvider();
		}
	}
}
