using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using IBM.Selnetec.BaseForms;
using IBM.Selnetec.Installer;
using IBM.Selnetec.Interop;

namespace GimInstaller
{
	/// <summary>
	/// Main program class.
	/// </summary>
	/// <remarks>
	/// The main program class.
	/// </remarks>
	internal class Program
	{
		private const string ProductName = "Windows GIM";
		private const string CompanyName = "IBM";
		private static GimInstaller m_Installer;
		
		/// <summary>
		/// This is the main entry point for the application.
		/// </summary>
		/// <remarks>
		/// This is the main entry point for the application.
		/// </remarks>
		[STAThread]
		public static int Main(string[] args)
		{
			// The using block disposes the installer when Main returns, including when Run throws.
			m_Installer = new GimInstaller(ProductName, CompanyName, "10.6.0.148");
			EventWaitHandle splashEvent;
			Assembly assembly;

			using (GimInstaller installer = m_Installer)
			{
				// Attempt at reducing install startup time by JIT compiling all of these assemblies before showing the splash screen.
				// Without doing this we see the splash image, then we can see the installer take a few seconds to display as it is being loaded by the jitter.
				// The biggest part of the delay is loading the 6 DLLs from the disk. This is not much we can do about that the first time, but subsequent
				// installs the DLLs will already be cached.
				assembly = Assembly.GetExecutingAssembly(); JitAssembly(assembly);
				// The DLLs are loaded from the installer's own folder, whatever the current working directory is.
				string baseDir = AppDomain.CurrentDomain.BaseDirectory;
				assembly = Assembly.LoadFrom(System.IO.Path.Combine(baseDir, "IBM.Selnetec.BaseForms.dll")); JitAssembly(assembly);
				assembly = Assembly.LoadFrom(System.IO.Path.Combine(baseDir, "IBM.Selnetec.Diagnostics.dll")); JitAssembly(assembly);
				assembly = Assembly.LoadFrom(System.IO.Path.Combine(baseDir, "IBM.Selnetec.Installer.dll")); JitAssembly(assembly);
				assembly = Assembly.LoadFrom(System.IO.Path.Combine(baseDir, "IBM.Selnetec.Interop.dll")); JitAssembly(assembly);
				assembly = Assembly.LoadFrom(System.IO.Path.Combine(baseDir, "IBM.Selnetec.IO.dll")); JitAssembly(assembly);
				// Now that the installer is finally JIT compiled, display the splash screen as soon as possible.
				try
				{
					// Signalling this event tells the splash screen the installer has finished
					// preloading; it is opened and set before the Done event is waited on.
					splashEvent = EventWaitHandle.OpenExisting("GIMInstallerRunning#Event");
					splashEvent.Set();
					splashEvent.Close();

					splashEvent = EventWaitHandle.OpenExisting("GIMInstallerSplash#Done");
					// Blocks until the splash signals it is finished, with no timeout, so the
					// installer window does not appear over the splash screen.
					splashEvent.WaitOne();
					splashEvent.Close();
				}
				catch (WaitHandleCannotBeOpenedException)
				{
					// The splash events do not exist; continue without waiting for the splash screen.
				}

				// Run the GIM Installer Application
				installer.Run(null);
			}

			// Main always returns 0; failures inside Run are not reflected in the exit code.
			return 0;
		}

		private static void JitAssembly(Assembly assembly)
		{
			// GetTypes throws ReflectionTypeLoadException if any type fails to load, and that is
			// not caught here, so startup fails.
			foreach (var type in assembly.GetTypes())
			{
				// DeclaredOnly prevents inherited methods from being prepared again once for every
				// derived type.
				foreach (var method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					try
					{
						// Forces JIT compilation now, so the cost is paid before the splash is
						// signalled rather than when the window is first drawn.
						RuntimeHelpers.PrepareMethod(method.MethodHandle);
					}
					catch (Exception)
					{
						// Some methods cannot be prepared, they are native methods or abstract methods.
						// This is expected, just ignore those failures.
					}
				}
			}
		}
	}	// End of Class "Program"
}
