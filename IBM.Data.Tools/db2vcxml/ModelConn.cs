/*
 * One data connection of the model: its name, the database alias and server, the user and
 * password, the owners and default schema, the connection string, timeout, prefetch and online
 * flags, and the platform name and version. XmlObjectUtil reads it from and writes it to the
 * DATACONNECTION attributes of the user cache; every value is kept as given.
 */
namespace IBM.Data.Tools.db2vcxml
{
	public class ModelConn
	{
		public string ConnName { get; set; }
		public string DatabaseAliasName { get; set; }
		public string DbType { get; set; }
		public int Timeout { get; set; }
		public bool Prefetch { get; set; }
		public string ServerName { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public string DefaultOwner { get; set; }
		public DbPlatformName PlatformName { get; set; }
		public DbPlatformVersion PlatformVersion { get; set; }
		public string ConnString { get; set; }
		public string DefaultPackageOwner { get; set; }
		public string DefaultBuildOwner { get; set; }
		public string DefaultSchema { get; set; }
		public bool IsOnline { get; set; }

		public ModelConn()
		{
		}

		public ModelConn(string connName, string databaseAliasName, string userName, string password, string defaultOwner)
		{
			ConnName = connName;
			DatabaseAliasName = databaseAliasName;
			UserName = userName;
			Password = password;
			DefaultOwner = defaultOwner;
		}

		/// <summary>
		/// The order of the DATACONNECTION attributes as setModelConnFromNode reads them.
		/// </summary>
		public ModelConn(string connName, string databaseAliasName, string dbType, int timeout, bool prefetch,
			string serverName, string userName, string password, string defaultOwner,
			DbPlatformName platformName, DbPlatformVersion platformVersion, string connString,
			string defaultPackageOwner, string defaultBuildOwner)
		{
			ConnName = connName;
			DatabaseAliasName = databaseAliasName;
			DbType = dbType;
			Timeout = timeout;
			Prefetch = prefetch;
			ServerName = serverName;
			UserName = userName;
			Password = password;
			DefaultOwner = defaultOwner;
			PlatformName = platformName;
			PlatformVersion = platformVersion;
			ConnString = connString;
			DefaultPackageOwner = defaultPackageOwner;
			DefaultBuildOwner = defaultBuildOwner;
		}

		/// <summary>
		/// A copy whose values can be changed without touching this connection.
		/// </summary>
		public ModelConn Clone()
		{
			return (ModelConn)MemberwiseClone();
		}
	}
}
