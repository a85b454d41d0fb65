/*
 * The name the task code uses for a data connection: a ModelConn read through Get methods, with
 * Platform and Version for its platform name and version.
 */
namespace IBM.Data.Tools.db2vcxml
{
	public class ConnectionInfo : ModelConn
	{
		public DbPlatformName Platform
		{
			get { return PlatformName; }
		}

		public DbPlatformVersion Version
		{
			get { return PlatformVersion; }
		}

		public string GetName() { return ConnName; }
		public string GetDatabaseName() { return DatabaseAliasName; }
		public string GetServerName() { return ServerName; }
		public string GetUserId() { return UserName; }
		public string UserId() { return UserName; }
		public string GetPassword() { return base.Password; }
		public new string Password() { return base.Password; }
		public DbPlatformName GetPlatformName() { return PlatformName; }
		public DbPlatformVersion GetPlatformVersion() { return PlatformVersion; }
	}
}
