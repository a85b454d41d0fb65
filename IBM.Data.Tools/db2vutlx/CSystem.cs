using System.Runtime.InteropServices;
using System.Text;

namespace IBM.Data.Tools.db2vutlx
{
	/// <summary>
	/// Summary description for CSystem.
	/// </summary>
	public class CSystem
	{
		public CSystem()
		{
		}

		// Returns the db2path.
		public static string getDB2Path()
		{
			// The buffer holds 1024 characters. Its capacity is passed to the native call as the
			// size limit.
			StringBuilder buffer = new StringBuilder(1024);
			// Without the native library the path is unknown: null.
			try { vsnGetDB2Path(buffer, buffer.Capacity); }
			catch (System.DllNotFoundException) { return null; }
			// An empty buffer gives an empty string, not null.
			return buffer.ToString();
		}

		// Get the path from db2Util dll.
		[DllImport("db2vutil91.dll", 
			  EntryPoint="vsnGetDB2Path",
			  CharSet=CharSet.Ansi)]
		private static extern int vsnGetDB2Path(StringBuilder buffer, int bufferSz);

	}
}
