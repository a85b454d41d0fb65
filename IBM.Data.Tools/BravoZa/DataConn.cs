/*
 * DataConn holds the settings for one database connection and serializes them as a DATACONNECTION
 * XML element. It is built in one of two ways: from a VSConnection, by parsing its connection
 * string with the provider's own key names, or from values passed in directly. Either way, its
 * properties are later copied into a DbConnection or a ModelConn. zOptions is a plain holder of
 * build and run option strings. ScriptObj wraps a script's text and runs
 * UIUtilities.CleanupSpecialChars on it whenever the text is set or read.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Windows.Forms;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// DataConn: represents a data connection object
	/// </summary>
	[XmlRoot("DATACONNECTION",IsNullable=false)]
	public class DataConn : Core
	{
        private string connString = null;
        private string invariantName = null;
        private string connectionName = null;
        private string dbPlatformVersion = null;
        private string databaseAliasName = null;
        private string serverPlatform = null;
        private string serverVersion = null;
        private string serverTypeVersionStr = null;
        private VSConnection vsConn = null;//all connections that are created via extension UI will be in this type
        private string serverName = null;
        private string dbPlatformName = null;
        private bool refreshOnLoad = false;
        private string userName = null;
        /// <summary>
        /// Password is marked XmlIgnore, so this value is never written to XML and is null after
        /// deserialization until it is set again.
        /// </summary>
        private string password = null;
        
        /// <summary>
        /// constructor for VSConnection
        /// </summary>
        protected DataConn(VSConnection vsConn, string serverPlatform, string serverVersion)
        {
            // All three arguments must be non-null, and both strings non-empty; otherwise
            // ArgumentException is thrown before any field is assigned.
            if (serverPlatform == null || serverPlatform.Length == 0 || serverVersion == null || vsConn == null || serverVersion.Length == 0)
            {
                throw new ArgumentException("DataConn(VSConnection vsConn, string serverPlatform,string serverVersion");
            }

            this.vsConn = vsConn;
            connString = vsConn.DbConnectionInst.ConnectionString;
            this.serverPlatform = serverPlatform;
            this.serverVersion = serverVersion;
			// These go through the virtual properties, so a derived class's override runs here,
			// during construction.
			DbPlatformName = serverPlatform;
			DbPlatformVersion = serverVersion;
            invariantName = vsConn.VsProviderInst.ExtensionName;
            // The default user ID is only a fallback; the user-ID lookup below replaces it when
            // the connection string carries a non-empty user value.
            userName = vsConn.DefaultUserID;

			// The generic builder splits key=value pairs without provider knowledge, and its key
			// lookups ignore case.
			DbConnectionStringBuilder dbConnStrBldr = new DbConnectionStringBuilder();

			// Parsing happens on this assignment, which sits outside the try below, so a malformed
			// string throws its own exception rather than DataConnException.
			dbConnStrBldr.ConnectionString = vsConn.DbConnectionInst.ConnectionString;
            try
            {
                // The database lookup is guarded only by the outer try, so any failure here
                // becomes a DataConnException.
                if (dbConnStrBldr.ContainsKey(vsConn.VsProviderInst.DatabaseProperty) &&
                    dbConnStrBldr[vsConn.VsProviderInst.DatabaseProperty] != null)
                {
                    databaseAliasName = (string)dbConnStrBldr[vsConn.VsProviderInst.DatabaseProperty];
                }
                // The server, user and password lookups each swallow their own failures, leaving
                // just that field at its previous value.
                try
                {
                    // "Server" is a fixed key, unlike the other lookups, which use property names
                    // supplied by the provider.
                    if (dbConnStrBldr.ContainsKey("Server") && dbConnStrBldr["Server"] != null)
                    {
                        serverName = (string)dbConnStrBldr["Server"];
                    }
                }
                catch
                {
                    //do nothing
                }
                try
                {
                    // An empty user value is skipped, so "UID=;" keeps DefaultUserID instead of
                    // blanking it.
                    if (dbConnStrBldr.ContainsKey(vsConn.VsProviderInst.UserIDProperty) &&
                        dbConnStrBldr[vsConn.VsProviderInst.UserIDProperty] != null &&
                        dbConnStrBldr[vsConn.VsProviderInst.UserIDProperty].ToString().Length!= 0)
                    {
                        userName = (string)dbConnStrBldr[vsConn.VsProviderInst.UserIDProperty];
                    }
                }
                catch
                {
                    //do nothing
                }
                try
                {
                    // The password is taken even when it is empty; only a missing or null entry is
                    // skipped.
                    if (dbConnStrBldr.ContainsKey(vsConn.VsProviderInst.PasswordProperty) &&
                        dbConnStrBldr[vsConn.VsProviderInst.PasswordProperty] != null)
                    {
                        password = (string)dbConnStrBldr[vsConn.VsProviderInst.PasswordProperty];
                    }
                }
                catch 
                {
                    //do nothing
                }
                // The display name is "user@alias [platform version]": admin, SAMPLE, P and 9 give
                // "admin@SAMPLE [P 9]". A null alias concatenates as empty, giving "admin@ [P 9]".
                connectionName = userName + "@" + databaseAliasName + " [" + this.serverPlatform + " "
                                + this.serverVersion + "]";
                
            }
            catch (Exception e)
            {
                throw new DataConnException("DatConn: Could not parse connection String", e);

            }
        }
        /// <summary>
        /// Every argument is required to be non-empty. The server platform and version mirror the
        /// db platform values, while alias, server, user and password stay null.
        /// </summary>
        public DataConn(string connName, string dbPlatformName, string dbPlatformVersion, string connStr,
                       string invariantName)
        {
            if (dbPlatformName == null || dbPlatformName.Length == 0
                || dbPlatformVersion == null || dbPlatformVersion.Length == 0
                || connStr == null || connStr.Length == 0 || connName == null || connName.Length == 0
                || invariantName == null || invariantName.Length == 0)
            {
                throw new System.ArgumentException("DataConn");
            }
            this.serverPlatform = dbPlatformName;
            this.serverVersion = dbPlatformVersion;
            this.dbPlatformName = dbPlatformName;
            this.dbPlatformVersion = dbPlatformVersion;
            this.invariantName = invariantName;
            this.ConnString = connStr;
            this.connectionName = connName;
        }
		/// <summary>
		/// initializes the database connection object using connection settings
		/// </summary>
		/// <param name="dbConnection"></param>
		public virtual void InitializeDbConnection(ref DbConnection dbConnection)
		{
		
            // Only the connection string is copied. The ref argument is never reassigned, and a
            // null argument fails when it is dereferenced.
            dbConnection.ConnectionString = this.ConnString;
			
			return;
		}
        /// <summary>
        /// Copies the identity and credential fields into the model; InvariantName becomes the
        /// model's DbType.
        /// </summary>
        public virtual void InitializeModelConnection(ref ModelConn modelConn)
        {
            if (modelConn == null)
            {
                throw new System.ArgumentException("InitializeModelConnection");
            }
            modelConn.ConnName = this.ConnectionName;
            modelConn.ConnString = this.ConnString;
            modelConn.DatabaseAliasName = this.DatabaseAliasName;
            modelConn.DbType = this.InvariantName;
            modelConn.Password = this.Password;
            modelConn.ServerName = this.ServerName;
            modelConn.UserName = this.UserName;
            return;

        }
        /// <summary>
        /// default constructor
        /// </summary>
		public DataConn() 
		{
			
		}
        /// <summary>
        /// The value is built once, as platform + "_" + version (for example "P_9"), and then
        /// cached. Later changes to ServerPlatform or ServerVersion do not change it. Even with
        /// both parts null the result is "_", which is non-empty and so stays cached.
        /// </summary>
        [XmlIgnore()]
        public virtual string ServerTypeVersionStr
        {
            get
            {
                if (serverTypeVersionStr == null || serverTypeVersionStr.Length == 0)
                {
                    serverTypeVersionStr = serverPlatform + "_" + serverVersion;
                }
                return serverTypeVersionStr;
            }
        }
        /// <summary>
        /// The live VSConnection is not persisted, so a deserialized DataConn has none until one is
        /// assigned.
        /// </summary>
        [XmlIgnore()]
        public VSConnection VsConnInst
        {
            get { return vsConn; }
            set { vsConn = value; }
        }
        /// <summary>
        /// Persisted as the DBALIAS attribute; ServerName below is not persisted.
        /// </summary>
        [XmlAttribute("DBALIAS")]
        public string DatabaseAliasName
        {
            get { return databaseAliasName; }
            set { databaseAliasName = value; }
        }
        [XmlIgnore()]
        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }
        /// <summary>
        /// Along with DbPlatformName, this is what the VSConnection constructor fills from its
        /// server platform and version arguments.
        /// </summary>
        [XmlAttribute("DBPLATFORMVERSION")]
        public virtual string DbPlatformVersion
        {
            get { return dbPlatformVersion; }
            set { dbPlatformVersion = value; }
        }
        [XmlAttribute("DBPLATFORMNAME")]
        public virtual string DbPlatformName
        {
          get { return dbPlatformName; }
          set { dbPlatformName = value; }
        }
        /// <summary>
        /// Serialized separately from DBPLATFORMVERSION, although both constructors give it the
        /// same initial value.
        /// </summary>
        [XmlAttribute("ServerVersion")]
        public string ServerVersion
        {
            get { return serverVersion; }
            set { serverVersion = value; }
        }
        [XmlAttribute("ServerPlatform")]
        public string ServerPlatform
        {
            get { return serverPlatform; }
            set { serverPlatform = value; }
        }
        [XmlAttribute("DBCONNNAME")]
        public string ConnectionName
        {
            get { return connectionName; }
            set { connectionName = value; }
        }
        /// <summary>
        /// Holds the provider's extension name when built from a VSConnection, and is written as
        /// the DBTYPE attribute.
        /// </summary>
        [XmlAttribute("DBTYPE")]
        public string InvariantName
        {
            get { return invariantName; }
            set { invariantName = value; }
        }
        /// <summary>
        /// With no name given, the attribute is called RefreshOnLoad and is written as the XML
        /// boolean "true" or "false".
        /// </summary>
        [XmlAttribute(DataType="boolean")]
        public bool RefreshOnLoad
		{
			get {return this.refreshOnLoad;}
			set {this.refreshOnLoad = value;}
		}
        [XmlAttribute("DBUSER")]
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }
        [XmlIgnore()]
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// The full connection string, including any password it contains, is persisted in this
        /// attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("DBCONNSTRING")]
        public string ConnString
        {
            get { return connString; }
            set { connString = value; }
        }
	}
	/// <summary>
	/// Each option is a free-form string with no validation, and all of them start as null.
	/// </summary>
	public class zOptions 
	{
		#region private fields
		private string runTimeOptions;
		private string wLMEnv;
		private string externalUtility;
		private string stayResident;
		private string buildOwner;
		private string preCompileOptions;
		private string compileOptions;
		private string preLinkOptions;
		private string linkOptions;
		private string bindOptions;
		private string buildUtilityList;
		private string buildUtility;
		#endregion
		#region Accessors
		/// <summary>
		/// RunTimeOptions
		/// </summary>
		public string RunTimeOptions
		{
			get{return runTimeOptions;}
			set{runTimeOptions=value;}
		}
		/// <summary>
		/// WLMEnv
		/// </summary>
		public string WLMEnv
		{
			get{return wLMEnv;}
			set{wLMEnv=value;}
		}
		/// <summary>
		/// External Utility
		/// </summary>
		public string ExternalUtility
		{
			get{return externalUtility;}
			set{externalUtility=value;}
		}
		/// <summary>
		/// Stay Resident
		/// </summary>
		public string StayResident
		{
			get{return stayResident;}
			set{stayResident=value;}
		}
		/// <summary>
		/// Build Owner
		/// </summary>
		public string BuildOwner
		{
			get{return buildOwner;}
			set{buildOwner=value;}
		}
		/// <summary>
		/// Pre Compile Options
		/// </summary>
		public string PreCompileOptions
		{
			get{return preCompileOptions;}
			set{preCompileOptions=value;}
		}
		/// <summary>
		/// Compile options
		/// </summary>
		public string CompileOptions
		{
			get{return compileOptions;}
			set{compileOptions=value;}
		}
		/// <summary>
		/// Pre Link options
		/// </summary>
		public string PreLinkOptions
		{
			get{return preLinkOptions;}
			set{preLinkOptions=value;}
		}
		/// <summary>
		/// Link Options
		/// </summary>
		public string LinkOptions
		{
			get{return linkOptions;}
			set{linkOptions=value;}
		}
		/// <summary>
		/// Bind Options
		/// </summary>
		public string BindOptions
		{
			get{return bindOptions;}
			set{bindOptions=value;}
		}
		/// <summary>
		/// Build Utility List
		/// </summary>
		public string BuildUtilityList
		{
			get{return buildUtilityList;}
			set{buildUtilityList=value;}
		}
		/// <summary>
		/// Build Utility
		/// </summary>
		public string BuildUtility
		{
			get{return buildUtility;}
			set{buildUtility=value;}
		}
		#endregion
	}
	/// <summary>
	/// represet a wrapper class for a custom SQL Script
	/// </summary>
	public class ScriptObj : Core
	{
		/// <summary>
		/// Backing text; the accessors below clean it in place through a ref call.
		/// </summary>
		private string scriptText = null;
		/// <summary>
		/// script text
		/// </summary>
		public string ScriptText
		{
			get { 
                // Reading the text also rewrites the stored field, so a get can change what later
                // gets return.
                UIUtilities.CleanupSpecialChars(ref scriptText);
                return scriptText; }
			// The text is cleaned on set as well, so text assigned here is already cleaned when
			// stored.
			set { scriptText = value;
                UIUtilities.CleanupSpecialChars(ref scriptText);
            }
		}
	}
}
