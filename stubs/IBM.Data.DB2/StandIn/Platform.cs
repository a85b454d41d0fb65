// Stand-in for the DB2 servers other than DB2 for Linux/Unix/Windows: DB2 for z/OS, DB2 for IBM i
// and U2 (UniVerse, UniData). A connection string's ServerType setting names the one a connection
// stands for; the connection then answers with that server type and works on a database of the
// stand-in server that holds that platform's catalog (stubs/IBM.Data.DB2/zoscatalog.sql,
// ibmicatalog.sql, u2catalog.sql), named after the connection's database with the platform's suffix
// (SAMPLE -> SAMPLE_ZOS, SAMPLE_I, SAMPLE_U2).
using System;
using System.Data.Common;
using IBM.Data.DB2;

namespace IBM.Data.StandIn
{
	internal static class Platform
	{
		/// <summary>
		/// The server type a connection string asks for (upper case), or null for DB2 for
		/// Linux/Unix/Windows: DB2 (z/OS), AS or DB2AS400 (IBM i), UNIVERSE or UNIDATA (U2).
		/// </summary>
		internal static string ServerType(string connectionString)
		{
			DbConnectionStringBuilder b = ConnectionStringMap.Parse(connectionString);
			object value;
			if (!b.TryGetValue("ServerType", out value) || value == null || value.ToString().Trim().Length == 0)
				return null;
			string type = value.ToString().Trim().ToUpperInvariant();
			if (DatabaseSuffix(type) == null)
				throw new ArgumentException("ServerType " + value + " is none the stand-in answers as (DB2, AS, DB2AS400, UNIVERSE, UNIDATA).");
			return type;
		}

		/// <summary>The suffix of the server database that holds the platform's catalog.</summary>
		internal static string DatabaseSuffix(string serverType)
		{
			switch (serverType)
			{
			case "DB2": return "_ZOS";
			case "AS":
			case "DB2AS400": return "_I";
			case "UNIVERSE":
			case "UNIDATA": return "_U2";
			default: return null;
			}
		}

		/// <summary>The server database of a DB2 database name for a server type (null: DB2 for Linux/Unix/Windows).</summary>
		internal static string Database(string database, string serverType)
		{
			return serverType == null ? database : database + DatabaseSuffix(serverType);
		}

		/// <summary>The stand-in server's name of a DB2 built-in type (the name itself when the server has none).</summary>
		internal static string ServerTypeName(string db2Type)
		{
			switch (db2Type)
			{
			case "BIGINT": return "int8";
			case "TIMESTAMP WITH TIME ZONE": return "timestamptz";
			default: return db2Type.ToLowerInvariant();
			}
		}

		internal static DB2ServerType Kind(string serverType)
		{
			switch (serverType)
			{
			case "DB2": return DB2ServerType.DB2_390;
			case "AS":
			case "DB2AS400": return DB2ServerType.DB2_400;
			default: return DB2ServerType.DB2_UW;
			}
		}
	}
}
