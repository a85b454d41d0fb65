// Stand-in for the server platforms the shared connection string mapping (StandIn.ConnectionStringMap)
// asks about, in the Informix provider: an Informix connection is always to the Informix server's
// database it names, whatever its ServerType keyword says.
using System;

namespace IBM.Data.StandIn
{
	internal static class Platform
	{
		/// <summary>The DB2 platform a connection string asks for: none for an Informix connection.</summary>
		internal static string ServerType(string connectionString)
		{
			return null;
		}

		/// <summary>The server database of a database name: the name itself.</summary>
		internal static string Database(string database, string serverType)
		{
			return database;
		}
	}
}
