/*
 * Calls the native path function through P/Invoke with a 1024-character ANSI buffer and returns
 * whatever text it wrote, an empty string if none (null when the native library is absent).
 */
using System.Text;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Db2Utility
{
	public class Db2PathLocator
	{
		[DllImport("db2vutil91.dll", CharSet=CharSet.Ansi, EntryPoint="vsnGetDB2Path")]
		static extern private int vsnGetDB2Path(StringBuilder path, int pathSize );

		public static string GetInstallPath()
		{
			StringBuilder sb = new StringBuilder(1024);
			// Without the native library the path is unknown: null.
			try { vsnGetDB2Path(sb, sb.Capacity); }
			catch (System.DllNotFoundException) { return null; }
			return(sb.ToString());
		}
	}
}
