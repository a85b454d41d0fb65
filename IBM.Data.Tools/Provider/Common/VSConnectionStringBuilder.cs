using Microsoft.VisualStudio.Data.AdoDotNet;
using System.Data.Common;
using System.Data.SqlClient;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Common connection string builder class to be used for all of the providers
    /// </summary>
    public class VSConnectionStringBuilder
    {
        # region private member variables

        DbConnectionStringBuilder dbConnectionStringBuilderInst;


        VSConnection vsConnection;

        # endregion

        # region public member accessor functions

        /// <summary>
        /// DbConnectionString property
        /// </summary>
        /// <value>DbConnectionStringBuilder instance</value>
        public DbConnectionStringBuilder DbConnectionStringBuilderInst
        {
            get { return dbConnectionStringBuilderInst; }

            set { dbConnectionStringBuilderInst = value; }
        }

        /// <summary>
        /// Reference to the parent VSConnection
        /// </summary>
        /// <value>VSConnection instance</value>
        public VSConnection VsConnectionInst
        {
            get { return vsConnection; }
            set { vsConnection = value; }
        }

        # endregion

        /// <summary>
        /// VSConnectionStringBuilder constructor
        /// </summary>
        /// <param name="vsConn">Parent VSConnection instance</param>
        public VSConnectionStringBuilder(VSConnection vsConn)
        {
            if (vsConn == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.VSProviderCommon).TraceError, "ArgumentException: vsConn");
            }
            DbConnectionStringBuilder dbConnectionStringBuilder;
            // The builder comes from the provider's factory, so keys and quoting follow that
            // provider's syntax.
            dbConnectionStringBuilder = vsConn.VsProviderInst.DbFactory.CreateConnectionStringBuilder();
            this.dbConnectionStringBuilderInst = dbConnectionStringBuilder;
            this.VsConnectionInst = vsConn;
        }

        /// <summary>
        /// Removes the password from the connectionstring. This is required as we don;t want the password to be saved in the preference.
        /// </summary>
        /// <param name="connectionString">ConnectionString to be updated</param>
        public virtual void RemovePasswords(ref string connectionString)
        {
            // Loading the caller's string replaces whatever this shared builder held before, so
            // any connection string set earlier through DbConnectionStringBuilderInst is lost
            // after this call.
            dbConnectionStringBuilderInst.ConnectionString = connectionString;
            // The provider's own key name is used, and the value is set to empty rather than the
            // key removed, so the password entry stays present but blank.
            dbConnectionStringBuilderInst[VsConnectionInst.VsProviderInst.PasswordProperty] = "";
            // The caller's variable is overwritten with the builder's regenerated string, so key
            // order, casing and quoting may differ from the input even when no password was
            // present.
            connectionString = dbConnectionStringBuilderInst.ConnectionString;

        }
    }
}
