/*
 * Carries the settings for one database connection. Most values sit in private fields behind
 * get/set properties that only store and return them. Options is a public field, and Domain, Realm
 * and Provider are readonly fields. Each constructor overload fills a different subset, and
 * anything an overload does not take keeps its default: null for strings, 0 for dbUID, false for
 * the flags, and the type's default for the platform name and version.
 */
using System.Data.SqlTypes;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace IBM.Data.Tools.db2vcxml
{
    public class ConnectionSettings
    {
        private string m_server;
        private string m_database;
        private int m_dbUID;
        private bool m_dbEnc;
        private string m_schema;
        private string m_serverVersion;
        private string m_dbUser;
        /// <summary>
        /// A public field rather than a property; every overload with parameters assigns it from
        /// a_options.
        /// </summary>
        public string Options;
        /// <summary>
        /// Readonly, so it can be set only inside a constructor. Only the overloads that take
        /// a_domain and a_realm assign it and Realm, and every other overload leaves both null.
        /// </summary>
        public readonly string Domain;
        public readonly string Realm;
        public readonly string Provider;

        private string m_userName;
        private DbPlatformName m_dbPlatformName;
        private DbPlatformVersion m_dbPlatformVersion;

        private string m_clientName;
        private bool m_dbConnectionValid;
        /// <summary>
        /// No constructor takes a password, so this is set only through the Password property and
        /// is returned unchanged.
        /// </summary>
        private string m_password;

        #region Properties
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        public string Server
        {
            get { return m_server; }
            set { m_server = value; }
        }

        public string Database
        {
            get { return m_database; }
            set { m_database = value; }
        }

        public string Schema
        {
            get { return m_schema; }
            set { m_schema = value; }
        }

        public int dbUID
        {
            get { return m_dbUID; }
            set { m_dbUID = value; }
        }

        public bool dbEnc
        {
            get { return m_dbEnc; }
            set { m_dbEnc = value; }
        }

        public string ServerVersion
        {
            get { return m_serverVersion; }
            set { m_serverVersion = value; }
        }

        public string dbUser
        {
            get { return m_dbUser; }
            set { m_dbUser = value; }
        }

        public DbPlatformName dbPlatformName
        {
            get { return m_dbPlatformName; }
            set { m_dbPlatformName = value; }
        }

        public DbPlatformVersion dbPlatformVersion
        {
            get { return m_dbPlatformVersion; }
            set { m_dbPlatformVersion = value; }
        }

        public string ClientName
        {
            get { return m_clientName; }
            set { m_clientName = value; }
        }

        public bool dbConnectionValid
        {
            get { return true; }
            set { m_dbConnectionValid = value; }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Leaves every field at its default so callers can fill the settings through the
        /// properties afterwards. Domain and Realm stay null for the object's lifetime because they
        /// are readonly.
        /// </summary>
        public ConnectionSettings() { }

        /// <summary>
        /// Sets the core fields and the validity flag. Database, the platform fields and ClientName
        /// keep their defaults.
        /// </summary>
        public ConnectionSettings(string a_userName, string a_server, string a_schema, int a_dbUID, bool a_dbEnc, string a_serverVersion, string a_dbUser, string a_options, bool a_dbIsValid)
        {
            // The properties used here only store the value, so no checks or conversions happen on
            // the way in.
            this.ServerVersion = a_serverVersion;
            this.dbUser = a_dbUser;
            this.Server = a_server;
            this.dbUID = a_dbUID;
            this.dbEnc = a_dbEnc;
            this.Schema = a_schema;
            this.UserName = a_userName;
            this.Options = a_options;
            this.m_dbConnectionValid = a_dbIsValid;
        }

        /// <summary>
        /// Same as the previous overload, with a_database inserted after a_dbEnc. Overloads are
        /// told apart only by parameter count and types, and most parameters are strings, so
        /// passing arguments in the wrong order still compiles and lands values in the wrong
        /// settings.
        /// </summary>
        public ConnectionSettings(string a_userName, string a_server, string a_schema, int a_dbUID, bool a_dbEnc, string a_database, string a_serverVersion, string a_dbUser, string a_options, bool a_dbIsValid)
        {
            this.ServerVersion = a_serverVersion;
            this.dbUser = a_dbUser;
            this.Server = a_server;
            this.Database = a_database;
            this.dbUID = a_dbUID;
            this.dbEnc = a_dbEnc;
            this.Schema = a_schema;
            this.UserName = a_userName;
            this.Options = a_options;
            this.m_dbConnectionValid = a_dbIsValid;
        }

        /// <summary>
        /// Adds platform name, platform version and client name to the core fields; Database stays
        /// null.
        /// </summary>
        public ConnectionSettings(string a_userName, string a_server, string a_schema, int a_dbUID, bool a_dbEnc, string a_serverVersion, string a_dbUser, string a_options, DbPlatformName a_dbPlatformName, DbPlatformVersion a_dbPlatformVersion, string a_clientName, bool a_dbIsValid)
        {
            this.ServerVersion = a_serverVersion;
            this.dbUser = a_dbUser;
            this.Server = a_server;
            this.dbUID = a_dbUID;
            this.dbEnc = a_dbEnc;
            this.Schema = a_schema;
            this.UserName = a_userName;
            this.Options = a_options;
            this.dbPlatformName = a_dbPlatformName;
            this.dbPlatformVersion = a_dbPlatformVersion;
            this.ClientName = a_clientName;
            this.m_dbConnectionValid = a_dbIsValid;
        }

        public ConnectionSettings(string a_userName, string a_server, string a_schema, int a_dbUID, bool a_dbEnc, string a_database, string a_serverVersion, string a_dbUser, string a_options, DbPlatformName a_dbPlatformName, DbPlatformVersion a_dbPlatformVersion, string a_clientName, bool a_dbIsValid)
        {
            this.ServerVersion = a_serverVersion;
            this.dbUser = a_dbUser;
            this.Server = a_server;
            this.Database = a_database;
            this.dbUID = a_dbUID;
            this.dbEnc = a_dbEnc;
            this.Schema = a_schema;
            this.UserName = a_userName;
            this.Options = a_options;
            this.dbPlatformName = a_dbPlatformName;
            this.dbPlatformVersion = a_dbPlatformVersion;
            this.ClientName = a_clientName;
            this.m_dbConnectionValid = a_dbIsValid;
        }

        /// <summary>
        /// Takes a_domain and a_realm in place of a_dbIsValid, so m_dbConnectionValid keeps its
        /// default of false. Realm and Domain are assigned from their matching parameters, so the
        /// order of those two assignments does not affect the result.
        /// </summary>
        public ConnectionSettings(string a_userName, string a_server, string a_schema, int a_dbUID, bool a_dbEnc, string a_serverVersion, string a_dbUser, string a_options, DbPlatformName a_dbPlatformName, DbPlatformVersion a_dbPlatformVersion, string a_clientName, string a_domain, string a_realm)
        {
            this.ServerVersion = a_serverVersion;
            this.dbUser = a_dbUser;
            this.Server = a_server;
            this.dbUID = a_dbUID;
            this.dbEnc = a_dbEnc;
            this.Schema = a_schema;
            this.UserName = a_userName;
            this.Options = a_options;
            this.dbPlatformName = a_dbPlatformName;
            this.dbPlatformVersion = a_dbPlatformVersion;
            this.ClientName = a_clientName;
            this.Realm = a_realm;
            this.Domain = a_domain;
        }

        /// <summary>
        /// The fullest overload: it sets Database as well as Domain and Realm, while the validity
        /// flag stays false.
        /// </summary>
        public ConnectionSettings(string a_userName, string a_server, string a_schema, int a_dbUID, bool a_dbEnc, string a_database, string a_serverVersion, string a_dbUser, string a_options, DbPlatformName a_dbPlatformName, DbPlatformVersion a_dbPlatformVersion, string a_clientName, string a_domain, string a_realm)
        {
            this.ServerVersion = a_serverVersion;
            this.dbUser = a_dbUser;
            this.Server = a_server;
            this.Database = a_database;
            this.dbUID = a_dbUID;
            this.dbEnc = a_dbEnc;
            this.Schema = a_schema;
            this.UserName = a_userName;
            this.Options = a_options;
            this.dbPlatformName = a_dbPlatformName;
            this.dbPlatformVersion = a_dbPlatformVersion;
            this.ClientName = a_clientName;
            this.Realm = a_realm;
            this.Domain = a_domain;
        }

        /// <summary>
        /// Omits schema, dbUID, dbEnc and Database. For example, a call with user, server, version,
        /// dbUser and options yields Schema null, dbUID 0 and dbEnc false.
        /// </summary>
        public ConnectionSettings(string a_userName, string a_server, string a_serverVersion, string a_dbUser, string a_options, bool a_dbIsValid)
        {
            this.ServerVersion = a_serverVersion;
            this.dbUser = a_dbUser;
            this.Server = a_server;
            this.UserName = a_userName;
            this.Options = a_options;
            this.m_dbConnectionValid = a_dbIsValid;
        }

        /// <summary>
        /// Like the previous overload, plus platform name, platform version and client name.
        /// </summary>
        public ConnectionSettings(string a_userName, string a_server, string a_serverVersion, string a_dbUser, string a_options, DbPlatformName a_dbPlatformName, DbPlatformVersion a_dbPlatformVersion, string a_clientName, bool a_dbIsValid)
        {
            this.ServerVersion = a_serverVersion;
            this.dbUser = a_dbUser;
            this.Server = a_server;
            this.UserName = a_userName;
            this.Options = a_options;
            this.dbPlatformName = a_dbPlatformName;
            this.dbPlatformVersion = a_dbPlatformVersion;
            this.ClientName = a_clientName;
            this.m_dbConnectionValid = a_dbIsValid;
        }

        /// <summary>
        /// The shortest overload that sets Domain and Realm. Schema, dbUID, dbEnc, Database and the
        /// validity flag keep their defaults.
        /// </summary>
        public ConnectionSettings(string a_userName, string a_server, string a_serverVersion, string a_dbUser, string a_options, DbPlatformName a_dbPlatformName, DbPlatformVersion a_dbPlatformVersion, string a_clientName, string a_domain, string a_realm)
        {
            this.ServerVersion = a_serverVersion;
            this.dbUser = a_dbUser;
            this.Server = a_server;
            this.UserName = a_userName;
            this.Options = a_options;
            this.dbPlatformName = a_dbPlatformName;
            this.dbPlatformVersion = a_dbPlatformVersion;
            this.ClientName = a_clientName;
            this.Realm = a_realm;
            this.Domain = a_domain;
        }
        #endregion
    }
}
