// The user options as the tools read them from the user's saved options file, the
// options' connection test of a new user (and what a refused password clears), the connection description and filter as the caches write
// and read them (a connection saved without the user's info, a password the object model keeps once it saved, a filter an earlier version wrote),
// the routine monikers the debugger passes about, and the UserUI folders below a connection's folder, each found by its ID.
using System;
using System.Collections;
using System.IO;
using System.Xml;
using IBM.Data.Tools.db2vcxml;
using Xunit;

// The parts' tests share the add-in's static state (user options, caches, trace switches, the
// per-user folder) and one DB2 server: they run one class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IBM.Data.Tools.Tests
{
	public class Part015Tests : IDisposable
	{
		/// <summary>
		/// Snapshot of the shared options document, taken when the instance is built; xUnit builds
		/// one instance per test, so Dispose puts back what that test found.
		/// </summary>
		private readonly string before = UserSettingsUtil.UserSettingsAsDom.OuterXml;
		private readonly string optionsFile;

		/// <summary>
		/// Creates the IBM\vsnet2005 folder under APPDATA before asking for the options file's
		/// path. The tests write that file straight away, and Directory.CreateDirectory does
		/// nothing if the folder already exists.
		/// </summary>
		public Part015Tests()
		{
			// The options live under APPDATA, which Mono does not set.
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("APPDATA")))
			{
				// An environment variable set here stays for the rest of the process, so later
				// test classes see the same temporary APPDATA.
				Environment.SetEnvironmentVariable("APPDATA", Path.Combine(Path.GetTempPath(), "IBM.Data.Tools.Tests"));
			}
			Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), "IBM", "vsnet2005"));
			optionsFile = FileUtil.getDefaultUserSettingsFile();
		}

		/// <summary>
		/// Deletes the options file and restores the snapshot. File.Delete does not throw when the
		/// file is missing, and an empty snapshot becomes an empty XmlDocument because LoadXml
		/// would throw on an empty string.
		/// </summary>
		public void Dispose()
		{
			File.Delete(optionsFile);
			XmlDocument doc = new XmlDocument();
			if (before.Length != 0)
			{
				doc.LoadXml(before);
			}
			UserSettingsUtil.UserSettingsAsDom = doc;
		}

		/// <summary>The user's options file as the options pages save it, loaded as the provider does.</summary>
		private void SavedOptions(string groups)
		{
			// Each group is wrapped in a userOptions root, with every option written as an element
			// that holds a val attribute.
			File.WriteAllText(optionsFile, "<userOptions>" + groups + "</userOptions>");
			// Reloads the options from the file just written; asserting the load keeps a failed
			// load apart from a failed getter below.
			Assert.True(IBM.Data.Tools.VSCache.Model.InitializeUserOptions());
		}

		[Fact]
		public void SavedOptionsAreReadAsTypedValuesAndAChangedOptionIsSavedForTheNextSession()
		{
			// Three groups; each getter below looks inside the group its option belongs to.
			SavedOptions("<Editor><StatementSeparator val=\"@\"/></Editor>"
				+ "<DBAccess><Timeout val=\"45\"/><SaveUserInfo val=\"True\"/></DBAccess>"
				+ "<Debugger><DaemonHost val=\"localhost\"/><DaemonPort val=\"4553\"/></Debugger>");

			string separator;
			int timeout;
			bool saveUserInfo;
			ushort port;
			// Each getter returns true only when the stored text parses to its type: "45" to int
			// 45, "True" to true, and "4553" to a ushort.
			Assert.True(UserSettingsUtil.getStatementSeparator(out separator));
			Assert.True(UserSettingsUtil.getTimeout(out timeout));
			Assert.True(UserSettingsUtil.getSaveUserInfo(out saveUserInfo));
			Assert.True(UserSettingsUtil.getDebugDaemonPort(out port));
			Assert.Equal("@", separator);
			Assert.Equal(45, timeout);
			Assert.True(saveUserInfo);
			Assert.Equal(4553, port);

			// DaemonHost exists in the file, so setting it succeeds; DoSave then writes the
			// changed document back to the options file.
			Assert.True(UserSettingsUtil.setDebugDaemonHost("debughost"));
			Assert.True(UserSettingsUtil.DoSave());
			// The in-memory document is emptied, so the host read below can only come from the
			// file that InitializeUserOptions reloads.
			UserSettingsUtil.UserSettingsAsXml = "<userOptions/>";
			IBM.Data.Tools.VSCache.Model.InitializeUserOptions();

			string host;
			Assert.True(UserSettingsUtil.getDebugDaemonHost(out host));
			Assert.Equal("debughost", host);
		}

		[Fact]
		public void AnOptionOutsideItsTypeOrMissingFallsBackToItsDefaultAndSaysSo()
		{
			// Every value misses its type: "30s" is no int, 65536 exceeds the ushort maximum of
			// 65535, -1 is negative, "abc" and "yes" parse as neither int nor bool, and the
			// session timeout is empty.
			SavedOptions("<DBAccess><Timeout val=\"30s\"/></DBAccess>"
				+ "<Debugger><DaemonPort val=\"65536\"/><SessionManagerPort val=\"-1\"/><MaxVariableLength val=\"abc\"/>"
				+ "<EnableLogging val=\"yes\"/><SessionTimeout val=\"\"/></Debugger>");

			int timeout, length, sessionTimeout;
			ushort port, managerPort;
			bool log;
			string absent;
			// The getter reports false yet still hands back 30, the timeout's default.
			Assert.False(UserSettingsUtil.getTimeout(out timeout));
			Assert.Equal(30, timeout);
			Assert.False(UserSettingsUtil.getDebugDaemonPort(out port));
			// An out-of-range port comes back as 0.
			Assert.Equal(0, port);
			Assert.False(UserSettingsUtil.getUnifiedDebuggerSessionManagerPort(out managerPort));
			Assert.False(UserSettingsUtil.getDebugMaxVariableLength(out length));
			Assert.False(UserSettingsUtil.getDebugLogXML(out log));
			Assert.False(log);
			Assert.False(UserSettingsUtil.getDebugSessionTimeout(out sessionTimeout));
			// The file has no DaemonHost element at all, so the getter returns false.
			Assert.False(UserSettingsUtil.getDebugDaemonHost(out absent));
			// An option the file lacks is not created by setting it.
			Assert.False(UserSettingsUtil.setDebugDaemonHost("debughost"));
			Assert.False(UserSettingsUtil.getDebugDaemonHost(out absent));
		}

		[Fact]
		public void TheServersPlatformTextIsFoundAmongThePlatformOptionsWhateverItsCase()
		{
			// IDS and LUW hold the same text; the lookups below match the server's text against
			// these values.
			SavedOptions("<DBAccess><Timeout val=\"30\"/><IDS val=\"DB2/LINUXX8664\"/><LUW val=\"DB2/LINUXX8664\"/><OS390 val=\"DB2\"/><AS400 val=\"AS\"/></DBAccess>");

			DbPlatformName platform;
			// The query is lower case yet matches the stored upper-case text, giving UW.
			Assert.True(UserSettingsUtil.getPlatformName("db2/linuxx8664", out platform));
			Assert.Equal(DbPlatformName.UW, platform);
			Assert.True(UserSettingsUtil.getPlatformName("DB2", out platform));
			Assert.Equal(DbPlatformName.OS390, platform);
			// Same lookup through the capitalised GetPlatformName.
			Assert.True(UserSettingsUtil.GetPlatformName("AS", out platform));
			Assert.Equal(DbPlatformName.AS400, platform);
			// A text that no option holds returns false and sets NONE.
			Assert.False(UserSettingsUtil.getPlatformName("DB2/NT", out platform));
			Assert.Equal(DbPlatformName.NONE, platform);
		}

		[Fact]
		public void BothHalvesOfTheOptionsReadTheOneDocumentWhicheverLoadedIt()
		{
			// Loaded through UserSettingsXml and read through the lower-case getter.
			UserSettingsUtil.UserSettingsXml = "<userOptions><DBAccess><Timeout val=\"12\"/></DBAccess><Editor><StatementSeparator val=\"!\"/></Editor></userOptions>";
			int timeout;
			string separator;
			Assert.True(UserSettingsUtil.getTimeout(out timeout));
			Assert.Equal(12, timeout);

			// Loaded through UserSettingsAsXml and read through the capitalised getter.
			UserSettingsUtil.UserSettingsAsXml = "<userOptions><DBAccess><Timeout val=\"13\"/></DBAccess></userOptions>";
			Assert.True(UserSettingsUtil.GetTimeout(out timeout));
			Assert.Equal(13, timeout);
			// The separator from the first document is gone, so the second load replaced the
			// document instead of merging into it.
			Assert.False(UserSettingsUtil.GetStatementSeparator(out separator));
		}

		[Fact]
		public void ASavedPasswordGoesEncryptedBesideTheCacheAndTheObjectModelLoadsItBack()
		{
			// With SaveUserInfo on, the password is saved with the cache.
			SavedOptions("<DBAccess><SaveUserInfo val=\"True\"/></DBAccess>");
			IBM.Data.Tools.db2vmdlx.Model model = IBM.Data.Tools.db2vmdlx.Model.createMaster(null);
			model.addConnection(new ModelConn("P015PWD", "SAMPLE", "db2inst1", "secret", "DB2INST1"), new Filter());
			try
			{
				model.SaveToFileSystem();
				IBM.Data.Tools.db2vmdlx.Model loaded = new IBM.Data.Tools.db2vmdlx.Model();

				// The password file beside the cache must not hold the plain password.
				Assert.DoesNotContain("secret", File.ReadAllText(FileUtil.getDefaultCacheLocation(false) + "/passwords.txt"));
				// A fresh Model reads the cache from disk, so the password it returns comes from
				// that file.
				Assert.True(loaded.Initialize());
				Assert.Equal("secret", loaded.getConnectionInfo("P015PWD").Password);
			}
			finally
			{
				// Removes the connection even on failure, so the shared cache keeps no test
				// connection for later tests.
				model.removeConnection("P015PWD");
			}
		}

		[Fact]
		public void TheObjectModelKeepsAConnectionsPasswordAfterItSavedTheCache()
		{
			SavedOptions("<DBAccess><SaveUserInfo val=\"True\"/></DBAccess>");
			IBM.Data.Tools.db2vmdlx.Model model = IBM.Data.Tools.db2vmdlx.Model.createMaster(null);
			model.addConnection(new ModelConn("P015KEEP", "SAMPLE", "db2inst1", "secret", "DB2INST1"), new Filter());
			try
			{
				model.SaveToFileSystem();

				// Saving takes passwords out of what is written, but the in-memory connection must
				// still hold its own.
				Assert.Equal("secret", model.getConnectionInfo("P015KEEP").Password);
			}
			finally
			{
				model.removeConnection("P015KEEP");
			}
		}

		[Fact]
		public void AConnectionSavedWithoutTheUsersInfoLosesOnlyItsUserAndPassword()
		{
			// With SaveUserInfo off, the user and password must not reach the saved cache.
			SavedOptions("<DBAccess><SaveUserInfo val=\"False\"/></DBAccess>");
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<DATACONNECTIONS><DATACONNECTION DBCONNNAME=\"P015USER\" DBUSER=\"db2inst1\" DBPASSWORD=\"secret\""
				+ " DBCONNSTRING=\"Database=SAMPLE;user Id=db2inst1;password=secret;Connect Timeout=15\"/></DATACONNECTIONS>");
			string passwords;

			// As the caches take the passwords out before they save.
			Assert.True(XmlObjectUtil.removePasswords(ref doc, out passwords));
			XmlElement conn = (XmlElement)doc.DocumentElement.FirstChild;
			Assert.Equal("", conn.GetAttribute("DBUSER"));
			// Only the user Id and password pairs are dropped; the other pairs keep their order.
			Assert.Equal("Database=SAMPLE;Connect Timeout=15", conn.GetAttribute("DBCONNSTRING"));
			Assert.DoesNotContain("secret", passwords);
		}

		[Fact]
		public void TheOptionsConnectionTestOfANewUserGivesTheServersPlatformOrTheServersMessage()
		{
			// With no options file, the load still succeeds, as it does for a new user.
			File.Delete(optionsFile);
			Assert.True(IBM.Data.Tools.VSCache.Model.InitializeUserOptions());
			IBM.Data.DB2.DB2ConnectionStringBuilder cs = new IBM.Data.DB2.DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			// The fields as GetServerInfo puts them into its connection string.
			ConnectionSettings keys = new ConnectionSettings();
			keys.Database = cs.Server;
			keys.Server = cs.Database;
			keys.ServerVersion = cs.UserID;
			keys.dbUser = cs.Password;
			DbPlatformName platform;
			DbPlatformVersion version;
			string target, error;

			// Needs a live server; a LUW server reports UW.
			Assert.True(DbHelper.TryGetServerInfo(keys, out platform, out version, out target, out error));
			Assert.Equal(DbPlatformName.UW, platform);
			keys.dbUser = "wrong";
			// A wrong password is refused with the server's SQL30082N message in error.
			Assert.False(DbHelper.TryGetServerInfo(keys, out platform, out version, out target, out error));
			Assert.Contains("SQL30082N", error);
			// The refused password's handling clears the saved user and password (DBUSER, DBPASSWORD)
			// and takes them out of the saved connection string (DBCONNSTRING); the server stays.
			keys.ClientName = "Database=" + cs.Database + ";Connect Timeout=15;Password=wrong;user Id=" + cs.UserID;
			// The handler returns false; keys and error are passed by ref, so it can change them.
			Assert.False(DbHelper.HandleConnectionError(ref keys, ref error));
			// The field holding the server keeps its value.
			Assert.Equal(cs.Server, keys.Database);
			Assert.Equal("Database=" + cs.Database + ";Connect Timeout=15", keys.ClientName);
			Assert.Equal("", keys.ServerVersion);
			Assert.Equal("", keys.dbUser);
		}

		[Fact]
		public void AConnectionAndItsFilterReadBackFromTheCachesXmlAsTheyWereWritten()
		{
			// A connection with every constructor field set, so the comparison below covers each
			// one.
			ModelConn conn = new ModelConn("SAMPLECONN", "SAMPLE", "DB2", 15, true, "127.0.0.1:50000", "db2inst1", "secret",
				"DB2INST1", DbPlatformName.OS390, DbPlatformVersion.DB_VERSION_8, "Database=SAMPLE", "PKGOWN", "BLDOWN");
			conn.DefaultSchema = "APP";
			Filter filter = new Filter();
			filter.Mode = FilterMode.AND;
			filter.ExcludeSystemSchemas = true;
			filter.UseFilter = false;
			filter.FilterElements = new ArrayList
			{
				new FilterElement(FilterType.SCHEMA, "LIKE", new ArrayList { "DB2%", "APP" }),
				new FilterElement(FilterType.NAME, "NOT LIKE", new ArrayList { "T%" })
			};

			XmlDocument doc = new XmlDocument();
			XmlNode connNode = doc.AppendChild(doc.CreateElement("DATACONNECTION"));
			// Writes the connection's attributes onto connNode before the FILTER child is appended
			// under it.
			XmlObjectUtil.setNodeFromModelConn(doc, conn, ref connNode);
			XmlNode filterNode = connNode.AppendChild(doc.CreateElement("FILTER"));
			XmlObjectUtil.setNodeFromFilter(doc, filter, ref filterNode);
			// The connection is read back from the whole document's XML text, while the filter is
			// read from its node.
			ModelConn read = XmlObjectUtil.setModelConnFromNode(doc.OuterXml);
			Filter readFilter = XmlObjectUtil.setFilterFromNode(filterNode);

			// Comparing two arrays checks all fifteen fields in one assertion.
			Assert.Equal(new object[] { "SAMPLECONN", "SAMPLE", "DB2", 15, true, "127.0.0.1:50000", "db2inst1", "secret", "DB2INST1",
				DbPlatformName.OS390, DbPlatformVersion.DB_VERSION_8, "Database=SAMPLE", "PKGOWN", "BLDOWN", "APP" },
				new object[] { read.ConnName, read.DatabaseAliasName, read.DbType, read.Timeout, read.Prefetch, read.ServerName, read.UserName,
				read.Password, read.DefaultOwner, read.PlatformName, read.PlatformVersion, read.ConnString, read.DefaultPackageOwner,
				read.DefaultBuildOwner, read.DefaultSchema });
			Assert.Equal(FilterMode.AND, readFilter.Mode);
			Assert.True(readFilter.ExcludeSystemSchemas);
			Assert.False(readFilter.UseFilter);
			Assert.Equal(2, readFilter.FilterElements.Count);
			FilterElement second = (FilterElement)readFilter.FilterElements[1];
			Assert.Equal(FilterType.NAME, second.FilterType);
			Assert.Equal("NOT LIKE", second.Criteria);
			// The values come back in the order they were written.
			Assert.Equal(new ArrayList { "DB2%", "APP" }, ((FilterElement)readFilter.FilterElements[0]).Values);
		}

		[Fact]
		public void AFilterAnEarlierVersionWroteWithoutItsModeReadsBackAsOr()
		{
			XmlDocument doc = new XmlDocument();
			// Neither Mode nor ExcludeSystemSchemas is written here.
			doc.LoadXml("<FILTER UseFilter=\"True\"><FILTERELEMENT FILTERTYPE=\"SCHEMA\" CRITERIA=\"LIKE\"><VALUE>DB2%</VALUE></FILTERELEMENT></FILTER>");

			Filter read = XmlObjectUtil.setFilterFromNode(doc.DocumentElement);
			// A null node gives a filter with no elements instead of an exception.
			Filter none = XmlObjectUtil.setFilterFromNode(null);

			Assert.Equal(FilterMode.OR, read.Mode);
			// The missing attribute falls back to the Filter constructor's default.
			Assert.Equal(new Filter().ExcludeSystemSchemas, read.ExcludeSystemSchemas);
			Assert.True(read.UseFilter);
			Assert.Equal(new ArrayList { "DB2%" }, ((FilterElement)Assert.Single(read.FilterElements)).Values);
			Assert.Empty(none.FilterElements);
		}

		[Fact]
		public void EveryFolderBelowAConnectionsFolderIsFoundByItsID()
		{
			XmlDocument dom = new XmlDocument();
			// T1 sits two levels below the CONNECTION folder, C1 and C2 three levels below, and T2
			// is a sibling after T1's nested folders.
			dom.LoadXml("<UserUI><DataConnections><Folder ID=\"P015ROOT\"><Folder ID=\"P015CONN\" type=\"CONNECTION\">"
				+ "<Folder ID=\"P015TABLES\"><Folder ID=\"P015T1\"><Folder ID=\"P015C1\"/><Folder ID=\"P015C2\"/></Folder>"
				+ "<Folder ID=\"P015T2\"/></Folder></Folder></Folder></DataConnections></UserUI>");

			// Folders are registered through an instance, but the lookups below are static, so the
			// registered folders are reached without that instance.
			Assert.True(new UserUIUtil().setAllFolderInfo(dom));
			Assert.Equal("P015T1", UserUIUtil.getObjectFolderFromID("P015T1").ID);
			Assert.Equal("P015C1", UserUIUtil.getObjectFolderFromID("P015C1").ID);
			Assert.Equal("P015T2", UserUIUtil.getObjectFolderFromID("P015T2").ID);
		}

		[Fact]
		public void ARoutineMonikerReadsBackWithoutThePasswordAndItsVariableMonikerToo()
		{
			// The name has a colon and a space, and the connection string carries a PWD pair.
			Moniker moniker = new Moniker(Moniker.SPType, "MY:PROC 1", "DB2INST1", "SQL0101", "Server=127.0.0.1:50000;Database=SAMPLE;PWD=secret;UID=db2inst1",
				"IBM.Data.DB2", "DB2INST1", "V1");
			VariableMoniker variable = new VariableMoniker(Moniker.SPType, "MY:PROC 1", "DB2INST1", "SQL0101", "Database=SAMPLE;Password=x",
				"IBM.Data.DB2", "a:b", "DB2INST1", "V1");

			// Round trip: text from ToString is parsed back by the string constructor.
			Moniker read = new Moniker(moniker.ToString());
			VariableMoniker readVariable = new VariableMoniker(variable.ToString());

			// Same, not Equal: the parsed type is the very static SPType object.
			Assert.Same(Moniker.SPType, read.Type);
			// Only the PWD pair is gone from the connection string; the other pairs keep their
			// order.
			Assert.Equal(new[] { "MY:PROC 1", "DB2INST1", "SQL0101", "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1", "IBM.Data.DB2", "DB2INST1", "V1" },
				new[] { read.Name, read.Schema, read.SpecificName, read.ConnectionString, read.ProviderName, read.SpecificSchema, read.Version });
			// A colon inside the variable name survives the round trip.
			Assert.Equal("a:b", readVariable.VariableName);
			// A Password pair is dropped just as PWD is.
			Assert.Equal("Database=SAMPLE", readVariable.Moniker.ConnectionString);
			Assert.Equal("MY:PROC 1", readVariable.Moniker.Name);
		}

		[Fact]
		public void AMonikerOfAnotherFormIsRefused()
		{
			// A valid UDF moniker whose connection string and version are empty.
			string good = new Moniker(Moniker.UDFType, "F", "S", "SQL1", "", "IBM.Data.DB2", "S", "").ToString();

			// A lower-case type is accepted and maps to the same UDFType object.
			Assert.Same(Moniker.UDFType, new Moniker(good.Replace(":UDF:", ":udf:")).Type);
			// An unknown type is refused.
			Assert.Throws<MonikerFormatException>(() => new Moniker(good.Replace(":UDF:", ":VIEW:")));
			// Replaces the leading "db2sql:" with "db2:", which must be refused.
			Assert.Throws<MonikerFormatException>(() => new Moniker("db2:" + good.Substring("db2sql:".Length)));
			// A trailing extra field is refused.
			Assert.Throws<MonikerFormatException>(() => new Moniker(good + ":extra"));
			// A variable moniker needs its separators; a plain word is refused.
			Assert.Throws<MonikerFormatException>(() => new VariableMoniker("novariable"));
		}
	}
}
