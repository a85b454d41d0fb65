/*
 * Helpers of server and database discovery: the lists the provider's enumerator returns, as data
 * sets whose XML the cache takes in whole (an Instances document of DBServer rows keyed by
 * ServerName, a Databases document of one row per database), and the time stamp written beside
 * each refreshed part of the cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vcxml
{
	public class DiscoveryUtil
	{
		/// <summary>
		/// One DBServer row per server; ServerName is "host:port" when the port is known, the form
		/// the database lookup splits again.
		/// </summary>
		public static DataSet convertInstancesToDataSet(List<DB2Enumerator.DB2EnumInstance> instances)
		{
			DataSet ds = new DataSet(CacheElem.Instances.ToString());
			DataTable table = ds.Tables.Add(CacheElem.DBServer.ToString());
			table.Columns.Add(CacheElem.ServerName.ToString(), typeof(string));
			if (instances != null)
			{
				foreach (DB2Enumerator.DB2EnumInstance instance in instances)
				{
					string name = instance.Server;
					if (StringUtil.bIsStringValid(instance.Port))
						name += ":" + instance.Port;
					table.Rows.Add(name);
				}
			}
			return ds;
		}

		/// <summary>
		/// One Database row per database, with the server it was found on.
		/// </summary>
		public static DataSet convertDatabasesToDataSet(List<DB2Enumerator.DB2EnumDatabase> databases)
		{
			DataSet ds = new DataSet(CacheElem.Databases.ToString());
			DataTable table = ds.Tables.Add("Database");
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add(CacheElem.ServerName.ToString(), typeof(string));
			if (databases != null)
			{
				foreach (DB2Enumerator.DB2EnumDatabase database in databases)
					table.Rows.Add(database.Database, database.Server);
			}
			return ds;
		}

		public static string getCurrentTimeStamp()
		{
			return DateTime.Now.ToString();
		}
	}
}
