// Stand-in for the DB2 ADO.NET provider's trace facility (DB2Trace): entry, exit and data records
// of numbered probes, written to the file that environment variable DB2_TRACE_FILE names (trace off
// when it is not set).
using System;
using System.IO;
using System.Text;

namespace IBM.Data.DB2
{
	public static class DB2Trace
	{
		private static readonly object s_lock = new object();
		private static string s_file = Environment.GetEnvironmentVariable("DB2_TRACE_FILE");

		/// <summary>Reads the trace setting again.</summary>
		public static void VSAI_CheckDB2Trace()
		{
			s_file = Environment.GetEnvironmentVariable("DB2_TRACE_FILE");
		}

		public static bool IsTraceOn()
		{
			return !string.IsNullOrEmpty(s_file);
		}

		/// <summary>Whether the trace is on for a component (all components are traced together).</summary>
		public static bool IsTraceOn(uint component)
		{
			return IsTraceOn();
		}

		/// <summary>Writes one record: kind, probe id, then each (type, size, value) triple of data.</summary>
		private static void Write(string kind, uint id, string head, object[] data)
		{
			if (!IsTraceOn())
				return;
			StringBuilder sb = new StringBuilder();
			sb.Append(DateTime.Now.ToString("HH:mm:ss.fff")).Append(' ').Append(kind).Append(" 0x").Append(id.ToString("X8"));
			if (head != null)
				sb.Append(' ').Append(head);
			for (int i = 0; i + 2 < data.Length; i += 3)
				sb.Append(" [").Append(data[i]).Append("] ").Append(Format(data[i + 2]));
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

		private static string Format(object value)
		{
			if (value == null)
				return "(null)";
			byte[] bytes = value as byte[];
			if (bytes != null)
				return BitConverter.ToString(bytes, 0, Math.Min(bytes.Length, 64));
			return value.ToString();
		}

		public static void PDEntry(uint id) { Write("entry", id, null, new object[0]); }
		public static void PDEntry1(uint id, uint t1, int s1, object d1) { Write("entry", id, null, new object[] { t1, s1, d1 }); }
		public static void PDEntry2(uint id, uint t1, int s1, object d1, uint t2, int s2, object d2) { Write("entry", id, null, new object[] { t1, s1, d1, t2, s2, d2 }); }
		public static void PDEntry3(uint id, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) { Write("entry", id, null, new object[] { t1, s1, d1, t2, s2, d2, t3, s3, d3 }); }
		public static void PDEntry4(uint id, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4) { Write("entry", id, null, new object[] { t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 }); }
		public static void PDEntry5(uint id, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5) { Write("entry", id, null, new object[] { t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5 }); }
		public static void PDEntry7(uint id, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7) { Write("entry", id, null, new object[] { t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7 }); }

		public static void PDExit(uint id, int rc, ulong level) { Write("exit", id, "rc=" + rc + " level=" + level, new object[0]); }
		public static void PDExit1(uint id, int rc, ulong level, uint t1, int s1, object d1) { Write("exit", id, "rc=" + rc + " level=" + level, new object[] { t1, s1, d1 }); }
		public static void PDExit2(uint id, int rc, ulong level, uint t1, int s1, object d1, uint t2, int s2, object d2) { Write("exit", id, "rc=" + rc + " level=" + level, new object[] { t1, s1, d1, t2, s2, d2 }); }
		public static void PDExit3(uint id, int rc, ulong level, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) { Write("exit", id, "rc=" + rc + " level=" + level, new object[] { t1, s1, d1, t2, s2, d2, t3, s3, d3 }); }

		public static void PDData1(uint id, uint probe, uint t1, int s1, object d1) { Write("data", id, "probe=" + probe, new object[] { t1, s1, d1 }); }
		public static void PDData2(uint id, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2) { Write("data", id, "probe=" + probe, new object[] { t1, s1, d1, t2, s2, d2 }); }
		public static void PDData3(uint id, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) { Write("data", id, "probe=" + probe, new object[] { t1, s1, d1, t2, s2, d2, t3, s3, d3 }); }
		public static void PDData4(uint id, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4) { Write("data", id, "probe=" + probe, new object[] { t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 }); }
		public static void PDData5(uint id, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5) { Write("data", id, "probe=" + probe, new object[] { t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5 }); }
	}
}
