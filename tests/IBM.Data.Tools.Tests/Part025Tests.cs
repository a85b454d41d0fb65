// Part 025: the provider's start (its object factory, a data connection to the DB2 server through
// it) and the rules it rests on (the server platform that picks the connection class, the message
// strings with their inserts).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.VisualStudio.Data;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part025Tests
	{
		private static readonly Guid DB2Provider = new Guid("39B21764-295F-4DA0-88AF-41EF43E72AFB");

		static Part025Tests()
		{
			Installation.Register();
		}

		private static DataProviderObjectFactory Factory()
		{
			VSProviderObjectFactory factory = new VSProviderObjectFactory();
			new DataProvider(DB2Provider, new Dictionary<string, object> { { "InvariantName", "IBM.Data.DB2" } }, factory);
			return factory;
		}

		[Fact]
		public void TheFactoryMakesTheConnectionSupportOfItsProvider()
		{
			VSConnectionSupport support = Factory().CreateObject(typeof(DataConnectionSupport)) as VSConnectionSupport;

			Assert.NotNull(support);
			Assert.Equal("IBM.Data.DB2", support.InvariantName);
		}

		[Fact]
		public void ADataConnectionOpensOnTheDB2ServerAndKnowsItsPlatform()
		{
			string connectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			DataConnectionManager connections = new DataConnectionManager(
				new DataConnectionFactory(new DataProviderManager(Factory().DataProvider), null));
			DataConnection connection = connections.GetDataConnection(DB2Provider, connectionString, false);

			connection.Open();

			VSConnectionSupport support = (VSConnectionSupport)connection.ConnectionSupport;
			Assert.Equal(DataConnectionState.Open, connection.State);
			Assert.StartsWith("DB2/", support.DbPlatformName);
			Assert.Equal("DB2/LUW", UIUtilities.getServerPlatformType(support.DbPlatformName));

			// Its data source information: DDEX's standard properties from the open connection,
			// the provider's own, and no value for one the provider adds without a branch.
			DB2DataSourceInformation information = new DB2DataSourceInformation(connection);
			Assert.Equal("DB2/NT", information["DataSourceName"]);
			Assert.Equal(support.DbPlatformName, information["DataSourceProductName"]);
			Assert.Equal("10.05.0000", information["DataSourceVersion"]);
			Assert.Equal("\"", information["IdentifierOpenQuote"]);
			Assert.Null(information["IndexSupported"]);
		}

		[Fact]
		public void AddConnectionDiscoversTheServerWithItsPortAndTheServersDatabases()
		{
			VSProvider provider = new VSProviderFactory().CreateProvider("IBM.Data.DB2");
			DataSet servers = provider.GetDiscoveryServers().GetDiscoveredObjectDataSet();
			Assert.Equal(new[] { "127.0.0.1:50000" }, servers.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["ServerName"]));

			// As the page hands them on: the host and the port of the server chosen.
			DataSet databases = provider.GetDiscoveryDatabases().GetDiscoveredObjectDataSet("127.0.0.1", "50000", "db2inst1", "db2inst1");
			Assert.Contains("SAMPLE", databases.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["DbName"]));
		}

		[Theory]
		[InlineData("DB2AS400", "DB2/I")]
		[InlineData("db2", "DB2/ZOS")]
		[InlineData("IDS/UNIX64", "IDS")]
		[InlineData("IDS_NT", "INFORMIX")]
		public void TheServerTypeNamesThePlatformOfTheConnectionClass(string serverType, string platform)
		{
			Assert.Equal(platform, UIUtilities.getServerPlatformType(serverType));
		}

		[Fact]
		public void AMessageTakesItsInsertsInOrderAndAnUnknownOneSaysSo()
		{
			Assert.Equal("Getting Tables from SAMPLE...", CNLS.loadString("TaskGettingFromDatabase", new[] { "Tables", "SAMPLE" }));
			Assert.Equal("UnknownID", CNLS.loadString("NoSuchMessage"));
		}
	}
}
