// Stand-in for the Informix ADO.NET provider's trace facility (IfxTrace): entry, exit and data
// records of numbered probes, written to the file that environment variable IFX_TRACE_FILE names
// (trace off when it is not set).
using System;
using System.IO;
using System.Text;

namespace IBM.Data.Informix
{
	internal static class IfxTrace
	{
		/// <summary>Formats of the data values a record carries.</summary>
		internal const uint TRACE_DATA_FORMAT_STRING = 1;
		internal const uint TRACE_DATA_FORMAT_INT32 = 2;
		internal const uint TRACE_DATA_FORMAT_BOOLEAN = 3;

		private static readonly object s_lock = new object();
		private static readonly string s_file = Environment.GetEnvironmentVariable("IFX_TRACE_FILE");

		internal static bool IsTraceOn()
		{
			return !string.IsNullOrEmpty(s_file);
		}

		/// <summary>Writes one record: kind, probe id, then each (format, value) pair of data.</summary>
		private static void Write(string kind, uint id, object[] data)
		{
			if (!IsTraceOn())
				return;
			StringBuilder sb = new StringBuilder();
			sb.Append(DateTime.Now.ToString("HH:mm:ss.fff")).Append(' ').Append(kind).Append(" 0x").Append(id.ToString("X8"));
			for (int i = 0; i + 1 < data.Length; i += 2)
				sb.Append(" [").Append(data[i]).Append("] ").Append(data[i + 1] == null ? "(null)" : data[i + 1].ToString());
			lock (s_lock)
			{
				try
				{
					File.AppendAllText(s_file, sb.ToString() + Environment.NewLine);
				}
				catch (IOException)
				{
				}
			}
		}

		internal static void PDEntry(uint id) { Write("entry", id, new object[0]); }
		internal static void PDEntry(uint id, uint f1, object d1) { Write("entry", id, new object[] { f1, d1 }); }
		internal static void PDEntry(uint id, uint f1, object d1, uint f2, object d2) { Write("entry", id, new object[] { f1, d1, f2, d2 }); }
		internal static void PDEntry(uint id, uint f1, object d1, uint f2, object d2, uint f3, object d3) { Write("entry", id, new object[] { f1, d1, f2, d2, f3, d3 }); }
		internal static void PDEntry(uint id, uint f1, object d1, uint f2, object d2, uint f3, object d3, uint f4, object d4) { Write("entry", id, new object[] { f1, d1, f2, d2, f3, d3, f4, d4 }); }
		internal static void PDExit(uint id) { Write("exit", id, new object[0]); }
		internal static void PDExit(uint id, uint f1, object d1) { Write("exit", id, new object[] { f1, d1 }); }
		internal static void PDData(uint id, uint f1, object d1) { Write("data", id, new object[] { f1, d1 }); }
	}
}
