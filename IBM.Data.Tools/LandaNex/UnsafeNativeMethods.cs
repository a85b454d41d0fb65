/*
 * Exposes one native call that sets the command console's default color.
 */
using System.Security;
using System.Runtime.InteropServices;
namespace LandaNex
{
	internal static class UnsafeNativeMethods
	{
		/// <summary>
		/// The runtime loads this library on the first call.
		/// </summary>
		private const string _dllLocation = "db2vls91.dll";
		
		[DllImport(_dllLocation, EntryPoint = "CmdConsoleSetDefaultColor")]
		public static extern void CmdConsoleSetDefaultColor(int color);
	}
}
