// Stand-in for the Informix ADO.NET provider's IfxConnPool: the debug information given to the
// connections opened from now on (the session manager's address the routines report to).
using System;

namespace IBM.Data.Informix
{
	public sealed class IfxConnPool
	{
		private static readonly object s_lock = new object();
		private static string s_debugInfo = "";

		private IfxConnPool()
		{
		}

		/// <summary>The debug information given to the connections opened from now on ("" or null: none).</summary>
		public static void SetDebugInfo(string debugInfo)
		{
			lock (s_lock)
				s_debugInfo = debugInfo ?? "";
		}

		internal static string DebugInfo
		{
			get
			{
				lock (s_lock)
					return s_debugInfo;
			}
		}
	}
}
