using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Xml;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using IBM.Data.Tools.Provider.Common;
using System.Runtime.InteropServices;
using System.Reflection;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools;

namespace IBM.Data.Tools.db2vcnui
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    [ComVisible(false)]
    /// <summary>
    /// This is a set of helper methods for working/communicating with the Microsoft
    /// VStudio data layers.
    /// </summary>
    public class MVSDataHelpers
    {
        #region tracer
        static CTrace HierarchyAccessorFromConnectionStringTrace = new CTrace();
        static CTrace ConnectionFromEncryptedConnectionStringTrace = new CTrace();
		static CTrace ConnectionFromConnectionStringTrace = new CTrace();
		static CTrace HierarchyAccessorFromConnectionTrace = new CTrace();
		static CTrace ProviderGuidFromInvariantNameTrace = new CTrace();
		static CTrace InvariantNameFromProviderGuidTrace = new CTrace();
		static CTrace HierarchyAccessorFromVSConnectionTrace = new CTrace();
		static CTrace ConnectionStringFromEncryptedConnectionStringTrace = new CTrace();
		static CTrace GetItemIdTrace = new CTrace();
		static CTrace CorrectConnectionStringInConnectionXMLTrace = new CTrace();
        static string fileName = "MVSDataHelpers.cs";
        #endregion

        /// <summary>
        /// Gets a hierarchy accessor for a data explorer connection.
        /// </summary>
        /// <param name="connectionManager"></param>
        /// <param name="provider"></param>	
        /// <param name="connectionString"></param>
        /// <param name="connection"></param>
        /// <param name="hierarchyAccessor"></param>
        /// <returns></returns>
        public static bool HierarchyAccessorFromConnectionString(
            DataExplorerConnectionManager connectionManager,
            DataConnectionFactory dcf,
            Guid providerGuid,
            string connectionString,
            out DataExplorerConnection connection,
            out DataViewHierarchyAccessor hierarchyAccessor)
        {
            HierarchyAccessorFromConnectionStringTrace.enter("MVSDataHelpers.HierarchyAccessorFromConnectionString",
                CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);
            connection = null;
            hierarchyAccessor = null;
            // The && short-circuits, so the hierarchy accessor is only built when a matching
            // connection was found; on failure both out values stay null.
            bool rc = 
                ConnectionFromConnectionString(
                    connectionManager,
                    dcf,
                    providerGuid,
                    connectionString,
                    out connection)
                &&
                HierarchyAccessorFromConnection(connection, out hierarchyAccessor);
            HierarchyAccessorFromConnectionStringTrace.exit(0, rc ? 1 : 0);
            return rc;
        }


        /// <summary>
        /// Gets a DataExplorerConnection from a connection manager
        /// for an encrypted connection string
        /// </summary>
        /// <param name="connectionManager">
        /// The data explorer connection manager.
        /// </param>
        /// <param name="providerGuid">
        /// The provider for which the connection string pertains.
        /// </param>
        /// <param name="encryptedConnectionString">
        /// The encrypted connection string.
        /// </param>
        /// <param name="connection">
        /// The resulting data explorer connection.
        /// </param>
        /// <returns>
        /// true if successful in obtaining the data explorer connection.
        /// </returns>
        public static bool ConnectionFromEncryptedConnectionString(
            DataExplorerConnectionManager connectionManager,
            Guid providerGuid,
            string encryptedConnectionString,
            out DataExplorerConnection connection)
        {
            ConnectionFromEncryptedConnectionStringTrace.enter("MVSDataHelpers.ConnectionFromEncryptedConnectionString",
                CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);
            // FindConnection is given the encrypted string with the flag set to true, and whatever
            // it returns, including null, is handed back while the method still reports true.
            connection = connectionManager.FindConnection(providerGuid,
                encryptedConnectionString, true);
            // Store the Data Explorer Connection in the arguments
            ConnectionFromEncryptedConnectionStringTrace.exit(0, 1);
            return true;
        }

		/// <summary>
		/// Gets a DataExplorerConnection from a connection manager.
		/// </summary>
		/// <param name="connectionManager">
		/// The data explorer connection manager from the data explorer.
		/// </param>
		/// <param name="dcf">
		/// The data connection factory to use.  The connection manager pretty much looks like
		/// one.
		/// </param>
		/// <param name="providerGuid">
		/// The provider GUID for which the hierarchy accessor is being found.
		/// </param>
		/// <param name="connectionString">
		/// The connection string.
		/// </param>
		/// <param name="connection">
		/// The resulting DataExplorerConnection.
		/// </param>
		/// <returns>
		/// true if successful in finding a DataExplorerConnection for the data
		/// explorer connection manager belonging to this connection string.
		/// </returns>
		public static bool ConnectionFromConnectionString(
			DataExplorerConnectionManager connectionManager,
			DataConnectionFactory dcf,
			Guid providerGuid,
			string connectionString,
			out DataExplorerConnection connection)
		{
			ConnectionFromConnectionStringTrace.enter("MVSDataHelpers.ConnectionFromConnectionString",
				CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);
			// First, search through the data explorer connections to find a connection
			// to a database that has the desired connection string.
			connection = null;

			// Enterprise Explorer connection strings can have no password for some connections,
			// or have one password for one version of a character helper connection, and then another version
			// of the connection with a "*" as a password.  Any way around this, we remove the passwords.
			connectionString = RemovePassword(connectionString);
			// Both strings are parsed into DbConnectionStringBuilder objects so that EquivalentTo
			// compares key/value sets rather than raw text; key order and spacing then do not
			// matter, e.g. "Database=A;User ID=u" matches "User ID=u; Database=A".
			DbConnectionStringBuilder connectionStringBuilder = new DbConnectionStringBuilder();
			connectionStringBuilder.ConnectionString = connectionString;
			DataExplorerConnection[] connections = connectionManager.GetConnections();
			foreach (DataExplorerConnection conn in connections)
			{
				try
				{
					// Only saved connections of the requested provider are compared; connections
					// of other providers are skipped without being decrypted.
					if(providerGuid.Equals(conn.Provider))
					{
						string candidateConnString;
						// Each saved connection is decrypted through the factory, which creates
						// and disposes a DataConnection for every candidate of this provider, so
						// the search cost grows with the number of saved connections.
						if(ConnectionStringFromEncryptedConnectionString(
							dcf, providerGuid, conn.EncryptedConnectionString, out candidateConnString))
						{
							// We try to remove the password to make the connstr obfuscation more robust.
							candidateConnString = RemovePassword(candidateConnString);
							// If this data explorer connection has a connection 
							// string which is the same as that provided, use this
							// connection.
							
							DbConnectionStringBuilder candidateConnectionStringBuilder =
								new DbConnectionStringBuilder();
							candidateConnectionStringBuilder.ConnectionString = candidateConnString;
							if(connectionStringBuilder.EquivalentTo( candidateConnectionStringBuilder))
							{
								connection = conn;
								// The first equivalent connection wins; if several saved
								// connections differ only by password, which one is returned
								// depends on the order GetConnections gives.
								break;
							}
						}
					}
				}
				catch (Exception exc)
				{
					ConnectionFromConnectionStringTrace.error(0, exc.ToString(), Marshal.GetHRForException(exc));
				}
			}
			
			ConnectionFromConnectionStringTrace.exit(0, 1);
			// The result is false when nothing matched, including when the manager has no
			// connections at all.
			return connection != null;
		}

        /// <summary>
        /// Gets a hierarchy accessor for an object explorer connection.
        /// </summary>
        /// <param name="connection">
        /// The connection for which one desires the hierarchy accessor.
        /// </param>
        /// <param name="hierarchyAccessor">
        /// The resulting hierarchy accessor.
        /// </param>
        /// <returns>
        /// true for success, false otherwise
        /// </returns>
        public static bool HierarchyAccessorFromConnection(
            DataExplorerConnection connection,
            out DataViewHierarchyAccessor hierarchyAccessor)
        {
            HierarchyAccessorFromConnectionTrace.enter("MVSDataHelpers.HierarchyAccessorFromConnection",
                CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);
            //we create a data view hierarchy accessor object from the connection
            hierarchyAccessor = new DataViewHierarchyAccessor(connection.Hierarchy);
            HierarchyAccessorFromConnectionTrace.exit(0, 1);
            return true;
        }

        /// <summary>
        /// Obtains a provider guid from an invariant name.
        /// See http://msdn.microsoft.com/library/default.asp?url=/library/en-us/idewenr/html/vsintchtheinvariantname.asp
        /// for a list of the invariant names.
        /// </summary>
        /// <param name="providerManager">
        /// The DataProviderManager belonging to the service provider.
        /// </param>
        /// <param name="invariantName">
        /// The "named" provider.
        /// </param>
        /// <param name="providerGuid">
        /// The resulting provider guid.
        /// </param>
        /// <returns>
        /// true for success, false for failure
        /// </returns>
        public static bool ProviderGuidFromInvariantName(
            DataProviderManager providerManager,
            string invariantName,
            out Guid providerGuid)
        {
            ProviderGuidFromInvariantNameTrace.enter("MVSDataHelpers.ProviderGuidFromInvariantName",
                CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);

            providerGuid = Guid.Empty;
            // Go through the providers and compare the invariant names until 
            // we find a provider whose name we're looking for
            DataProvider[] providers = providerManager.GetDataProviders();
            // The first provider whose InvariantName property equals the given name is used,
            // compared case-sensitively with string.Equals.
            foreach (DataProvider provider in providers)
            {
                string provInstName = (string)provider.GetProperty("InvariantName");
                if (invariantName.Equals(provInstName))
                {
                    providerGuid = provider.Guid;
                    break;
                }
            }

            ProviderGuidFromInvariantNameTrace.exit(0, providerGuid != Guid.Empty ? 1 : 0);
            // Success is judged by the GUID no longer being Guid.Empty, so a provider registered
            // with an empty GUID would count as not found.
            return providerGuid != Guid.Empty;
        }

        /// <summary>
        /// Obtains an invariant name from from a provider guid.
        /// See http://msdn.microsoft.com/library/default.asp?url=/library/en-us/idewenr/html/vsintchtheinvariantname.asp
        /// for a list of the invariant names.
        /// </summary>
        /// <param name="providerManager">
        /// The DataProviderManager belonging to the service provider.
        /// </param>
        /// <param name="providerGuid">
        /// The provider guid.
        /// </param>
        /// <param name="invariantName">
        /// The resulting invariant name.
        /// </param>
        /// <returns>
        /// true for success, false for failure
        /// </returns>
        public static bool InvariantNameFromProviderGuid(
            DataProviderManager providerManager,
            Guid providerGuid,
            out string invariantName)
        {
            InvariantNameFromProviderGuidTrace.enter("MVSDataHelpers.InvariantNameFromProviderGuid",
                CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);

            DataProvider provider = providerManager.GetDataProvider(providerGuid);
            // The provider is taken from the manager by GUID and its InvariantName property read
            // and cast to string; the method reports true in every case that returns normally.
            invariantName = (string)provider.GetProperty("InvariantName");
            
            InvariantNameFromProviderGuidTrace.exit(0, 1);
            return true;

        }

        /// <summary>
        /// Gets a hierarchy accessor from a VSConnection.
        /// </summary>
        /// <param name="sp">
        /// The service provider to use to get the hierarchy accessor.
        /// </param>
        /// <param name="vsConn">
        /// The VSConnection being used.
        /// </param>
        /// <param name="hierarchyAccessor">
        /// The resulting hierarchy accessor.
        /// </param>
        /// <returns>
        /// true for success, false for failure
        /// </returns>
        public static bool HierarchyAccessorFromVSConnection(
            DataProviderManager providerManager,
            DataExplorerConnectionManager connectionManager,
            DataConnectionFactory connectionFactory,
            VSConnection vsConn,
            out DataViewHierarchyAccessor hierarchyAccessor)
        {
            HierarchyAccessorFromVSConnectionTrace.enter("MVSDataHelpers.HierarchyAccessorFromVSConnection",
                CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);
            hierarchyAccessor = null;
           
            string connectionString = vsConn.DataConn.ConnString;
            Guid providerGuid = Guid.Empty;
            DataExplorerConnection hierarchyConnection = null;
            // The invariant name is resolved to a provider GUID first, because the saved
            // connections are matched by GUID and not by name.
            bool rc = ProviderGuidFromInvariantName(
                providerManager,
                vsConn.DataConn.InvariantName,
                out providerGuid)
                &&
                HierarchyAccessorFromConnectionString(
                    connectionManager,
                    connectionFactory,
                    providerGuid,
                    connectionString,
                    out hierarchyConnection,
                    out hierarchyAccessor);
            HierarchyAccessorFromVSConnectionTrace.exit(0, rc ? 1 : 0);
            return rc;
        }


        /// <summary>
        /// Gets a hierarchy accessor from a VSConnection.
        /// </summary>
        /// <param name="sp">
        /// The service provider to use to get the hierarchy accessor.
        /// </param>
        /// <param name="vsConn">
        /// The VSConnection being used.
        /// </param>
        /// <param name="hierarchyAccessor">
        /// The resulting hierarchy accessor.
        /// </param>
        /// <returns>
        /// true for success, false for failure
        /// </returns>
        public static bool HierarchyAccessorFromVSConnection(
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp,
            VSConnection vsConn,
            out DataViewHierarchyAccessor hierarchyAccessor)
        {
            // All three services are looked up up front; GetService throws if any of them is not
            // available from this service provider.
            DataProviderManager providerManager = ServiceProviderHelper.GetService<DataProviderManager>(sp);
            DataExplorerConnectionManager connectionManager = ServiceProviderHelper.GetService<DataExplorerConnectionManager>(sp);
            DataConnectionFactory connectionFactory = ServiceProviderHelper.GetService<DataConnectionFactory>(sp);
            bool rc = HierarchyAccessorFromVSConnection(
                providerManager,
                connectionManager,
                connectionFactory,
                vsConn,
                out hierarchyAccessor);
            return rc;
        }


        /// <summary>
        /// Gets a connection string from an encrypted connection string.
        /// </summary>
        /// <param name="dcf">
        /// The valid data connection factory.
        /// </param>
        /// /// <param name="providerGuid">
        /// The provider guid.
        /// </param>
        /// <param name="encryptedConnectionString">
        /// The encrypted connection string.
        /// </param>
        /// <param name="connectionString">
        /// The resulting connection string.
        /// </param>
        /// <returns>
        /// true for success, false for failure.
        /// </returns>
        public static bool ConnectionStringFromEncryptedConnectionString(
            DataConnectionFactory dcf,
            Guid providerGuid,
            string encryptedConnectionString,
            out string connectionString)
        {
            ConnectionStringFromEncryptedConnectionStringTrace.enter("MVSDataHelpers.ConnectionStringFromEncryptedConnectionString",
                CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);
            // The true flag tells the factory that the string passed is encrypted, so the
            // connection's ConnectionSupport yields the plain connection string.
            DataConnection connection = dcf.CreateDataConnection(
                providerGuid,
                encryptedConnectionString,
                true);
            connectionString = connection.ConnectionSupport.ConnectionString;
            // The temporary DataConnection exists only to decrypt the string and is disposed
            // straight away; only the string is kept.
            connection.Dispose();
            ConnectionStringFromEncryptedConnectionStringTrace.exit(0, 1);
            return true;
        }

        /// <summary>
        /// Gets a connection string from a VSConnection and a hierarchy accessor.
        /// </summary>
        /// <param name="providerManager">
        /// The provider manager.
        /// </param>
        /// <param name="dataConnectionFactory">
        /// The data connection factory.
        /// </param>
        /// <param name="vsConn">
        /// The VSConnection.
        /// </param>
        /// <param name="hier">
        /// The DataViewHierarchyAccessor obtained from the connection.
        /// </param>
        /// <param name="connectionString">
        /// The resulting connection string.
        /// </param>
        /// <returns>
        /// true for success, false for failure
        /// </returns>
        private static bool ConnectionStringFromVSConnectionAndHierarchyAccessor(
            DataProviderManager providerManager,
            DataConnectionFactory dataConnectionFactory,
            VSConnection vsConn,
            DataViewHierarchyAccessor hier,
            out string connectionString)
        {
            connectionString = null;
            Guid providerGuid = Guid.Empty;
            string invariantName = vsConn.DataConn.InvariantName;
            // The encrypted string is read from the hierarchy's connection, which was found by
            // matching, not taken from the VSConnection itself.
            string encryptedConnectionString = hier.Connection.EncryptedConnectionString;
            return
                ProviderGuidFromInvariantName(
                    providerManager,
                    invariantName,
                    out providerGuid)
                &&
                ConnectionStringFromEncryptedConnectionString(
                    dataConnectionFactory,
                    providerGuid,
                    encryptedConnectionString,
                    out connectionString);
        }

        /// <summary>
        /// Gets a connection string from a VSConnection.
        /// </summary>
        /// <param name="providerManager">
        /// The provider manager.
        /// </param>
        /// <param name="dataConnectionFactory">
        /// The data connection factory.
        /// </param>
        /// <param name="connectionManager">
        /// The data explorer connection manager.
        /// </param>
        /// <param name="vsConn">
        /// The VSConnection.
        /// </param>
        /// <param name="connectionString">
        /// The resulting connection string.
        /// </param>
        /// <returns>
        /// true for success, false for failure
        /// </returns>
        public static bool ConnectionStringFromVSConnection(
            DataProviderManager providerManager,
            DataConnectionFactory dataConnectionFactory,
            DataExplorerConnectionManager connectionManager,
            VSConnection vsConn,
            out string connectionString)
        {
            connectionString = null;
            DataViewHierarchyAccessor hier = null;
           
            // The VSConnection's own string is used only to find the matching saved connection;
            // the string returned is decrypted from that saved connection.
            return 
                HierarchyAccessorFromVSConnection(
                    providerManager,
                    connectionManager,
                    dataConnectionFactory,
                    vsConn,
                    out hier)
                &&
                ConnectionStringFromVSConnectionAndHierarchyAccessor(
                    providerManager,
                    dataConnectionFactory,
                    vsConn,
                    hier,
                    out connectionString);
        }

        /// <summary>
        /// This function corrects the connection string in the connection xml for the db2 object explorer
        /// provider that does not know about the Studio data connection provider.  It is possible that DOE
        /// provider does not even know the password in the connection string. This function adds the password to
        /// the connection string in the connection XML using the ADO.NET data layer.
        /// </summary>
        /// <param name="sp">
        /// The service provider to use to get the data connection factory, and the data view hierarchy accessor.
        /// </param>
        /// <param name="connInfoXML">
        /// The XML string used by the db2 object explorer provider.
        /// </param>
        /// <param name="invariantName">
        /// The invariantName of the provider.  This has to be set since the uses may have several connection managers
        /// e.g. Enterprise explorer.
        /// </param>
        /// <returns>
        /// true for success, false for failure
        /// </returns>
        public static bool CorrectConnectionStringInConnectionXML(
            DataExplorerConnectionManager connectionManager,
            DataProviderManager providerManager,
            DataConnectionFactory connectionFactory,
            ref string connInfoXML)
        {
            CorrectConnectionStringInConnectionXMLTrace.enter("MVSDataHelpers.CorrectConnectionStringInConnectionXML",
                CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(connInfoXML);
            // The connection string and the provider invariant name are read from the DBCONNSTRING
            // and DBTYPE attributes of the root DATACONNECTION element; a missing attribute is
            // read as an empty string.
            XmlNode connstrNode = doc.SelectSingleNode("/DATACONNECTION/@DBCONNSTRING");
            XmlNode providerNode = doc.SelectSingleNode("/DATACONNECTION/@DBTYPE");
            string invariantName = providerNode != null ? providerNode.Value : "";

            string connectionstr = connstrNode != null ? connstrNode.Value : "";
            bool rc = true;
            if (ConnectionStringWithPasswordFromConnectionStringWithoutPassword(
                connectionManager,
                providerManager,
                connectionFactory,
                invariantName, 
                ref connectionstr))
            {
                // The attribute is only rewritten when a saved connection with the password was
                // found; otherwise the XML is written back with its original value.
                connstrNode.Value = connectionstr;
                rc = true;
            }
            else
            {
                rc = false;
            }
            // The XML is always serialised back into the ref argument, even when no password could
            // be added, so callers get the same content in both cases.
            connInfoXML = doc.InnerXml;
            CorrectConnectionStringInConnectionXMLTrace.exit(0, rc ? 1 : 0);
            return rc;
        }

        /// <summary>
        /// Gets a new connection string with password from the old one without password.
        /// Must have a data explorer connection.
        /// </summary>
        /// <param name="sp">
        /// The service provider.
        /// </param>
        /// <param name="connectionString">
        /// The old connection string without password.
        /// </param>
        /// <returns>
        /// The new connection string.
        /// </returns>
        public static bool ConnectionStringWithPasswordFromConnectionStringWithoutPassword(
            DataExplorerConnectionManager connectionManager,
            DataProviderManager providerManager,
            DataConnectionFactory connectionFactory,
            string invariantName,
            ref string connectionString)
        {
            Trace f =
                new Trace("MVSDataHelpers.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(DataExplorerConnectionManager, DataProviderManager, DataConnectionFactory, string, ref string)",
            CTrace.traceComponents.VStudioMonikerDDex, 6, fileName );
            bool rc = false;
            Guid providerGuid;
            DataViewHierarchyAccessor hierAccessor;
            DataExplorerConnection connection;
            string newConnectionString;
            // The steps chain with &&: provider GUID, then a saved connection equivalent to the
            // given string once passwords are removed, then its hierarchy accessor.
            if(
                MVSDataHelpers.ProviderGuidFromInvariantName(
                    providerManager,
                    invariantName,
                    out providerGuid)
                &&
                MVSDataHelpers.ConnectionFromConnectionString(
                    connectionManager,
                    connectionFactory,
                    providerGuid,
                    connectionString,
                    out connection)
                &&
                MVSDataHelpers.HierarchyAccessorFromConnection(
                    connection,
                    out hierAccessor)
                )
            {

                // This opens the connection, but if we don't open the connection
                // it won't have the password
                hierAccessor.Connection.Open();
                // The new string is read from the saved connection after it was opened, so it
                // carries the password the saved connection holds; the ref argument is changed
                // only on success.
                if(MVSDataHelpers.ConnectionStringFromEncryptedConnectionString(
                    connectionFactory,
                    providerGuid,
                    connection.EncryptedConnectionString,
                    out newConnectionString))
                {
                    rc = true;
                    connectionString = newConnectionString;
                }
            }
            f.exit(0, rc ? 1 : 0);
            return rc;
        }

        /// <summary>
        /// Removes password from a connection string.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string to remove the password from.
        /// </param>
        /// <returns>
        /// The connection string with all password information pertaining to the
        /// user's password removed.
        /// </returns>
        public static string RemovePassword(string connectionString)
        {
            // Matching of saved connections depends on this producing the same password-free form
            // for strings that differ only in their password.
            return Moniker.RemovePassword(connectionString);
        }

        /// <summary>
        /// Gets a list of the named DataExplorerConnection connections from
        /// a data explorer connection manager.
        /// </summary>
        /// <param name="connectionManager">
        /// The data explorer connection manager from a data view hierarchy accessor, or some
        /// other place.
        /// </param>
        /// <param name="invariantName">
        /// The invariant name of the provider, which has essentially a one-to-one correspondence
        /// with the DataSources.
        /// </param>
        /// <param name="listOfConnections">
        /// On return, the list of the connections.
        /// </param>
        /// <returns></returns>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public static bool GetAllConnectionNames(
            DataExplorerConnectionManager connectionManager,
            DataProviderManager providerManager,
            string invariantName,
            out List<string> listOfConnections)
        {
            Trace f =
                new Trace("MVSDataHelpers.GetAllConnectionNames(DataExplorerConnectionManager, DataProviderManager, string, out List<string>)",
            CTrace.traceComponents.VStudioMonikerDDex, 6, fileName);
            bool rc = true;
            listOfConnections = null;
            Guid providerGuid;

            // An unknown invariant name leaves the out list null and returns false, while a known
            // provider with no saved connections gives an empty list and true.
            rc = ProviderGuidFromInvariantName(
                providerManager,
                invariantName,
                out providerGuid);
            if(rc)
            {
                listOfConnections = new List<string>();
                DataExplorerConnection[] connections = connectionManager.GetConnections();
                foreach (DataExplorerConnection connection in connections)
                {
                    if (connection.Provider.Equals(providerGuid))
                    {
                        // Display names are collected as they are, so two saved connections with
                        // the same display name both appear.
                        listOfConnections.Add(connection.DisplayName);
                    }
                }
            }
            if (listOfConnections != null)
            {
                // Names are sorted with the default string comparer, so the order does not depend
                // on the manager's order.
                listOfConnections.Sort();
            }
            f.exit(0, rc ? 1 : 0);
            return rc;
        }


        /// <summary>
        /// Gets a list of the named DataExplorerConnection connections from
        /// a data explorer connection manager.
        /// </summary>
        /// <param name="connectionManager">
        /// The data explorer connection manager from a data view hierarchy accessor, or some
        /// other place.
        /// </param>
        /// <param name="invariantName">
        /// The invariant name of the provider, which has essentially a one-to-one correspondence
        /// with the DataSources.
        /// </param>
        /// <param name="listOfConnections">
        /// On return, the list of the connections.
        /// </param>
        /// <returns></returns>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public static bool GetAllConnectionNames(
            DataExplorerConnectionManager connectionManager,
            DataProviderManager providerManager,
            string[] invariantNames,
            out List<string> listOfConnections)
        {
            Trace f =
                new Trace("MVSDataHelpers.GetAllConnectionNames(DataExplorerConnectionManager, DataProviderManager, string, out List<string>)",
            CTrace.traceComponents.VStudioMonikerDDex, 6, fileName);
            bool rc = true;
            // The list is created before the loop, so callers always get a list, empty if the
            // array is empty or no name is known.
            listOfConnections = new List<string>();
            for(int i=0;i<invariantNames.Length;i++)
            {
                Guid providerGuid;
                // rc is overwritten on every pass, so the value returned reflects only the last
                // invariant name; an unknown name earlier in the array just adds nothing.
                rc = ProviderGuidFromInvariantName(
                    providerManager,
                    invariantNames[i],
                    out providerGuid);
                if (rc)
                {
                    // The full connection list is fetched again for each invariant name, and names
                    // from all providers end up in one sorted list.
                    DataExplorerConnection[] connections = connectionManager.GetConnections();
                    foreach (DataExplorerConnection connection in connections)
                    {
                        if (connection.Provider.Equals(providerGuid))
                        {
                            listOfConnections.Add(connection.DisplayName);
                        }
                    }
                }
            }
            listOfConnections.Sort();
            f.exit(0, rc ? 1 : 0);
            return rc;
        }

        /// <summary>
        /// Gets a connection Connection given a name.
        /// </summary>
        /// <param name="dcf">
        /// The DataConnectionFactory.  This is required because it
        /// obtaines the actual connection string with the password.
        /// </param>
        /// <param name="connectionManager">
        /// The DataExplorerConnectionManager from a DataViewHierarchyAccessor, or 
        /// some other source.
        /// </param>
        /// <param name="connectionName">
        /// The name of the object explorer explorer connection.
        /// </param>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        /// <returns>
        /// true for success, false for failure
        /// </returns>
        public static bool ConnectionStringFromConnectionName(
            DataConnectionFactory dcf,
            DataExplorerConnectionManager connectionManager,
            string connectionName,
            out string connectionString)
        {
            Trace f =
                new Trace("MVSDataHelpers.ConnectionStringFromConnectionName(DataConnectionFactory, DataExplorerConnectionManager, string, out string)",
            CTrace.traceComponents.VStudioMonikerDDex, 6, fileName);

            bool rc = false;
            connectionString = null;
            // The connection is found by its display name; a name not found returns false with a
            // null connection string.
            DataExplorerConnection oeConnection = connectionManager.FindConnection(connectionName);
            DataViewHierarchyAccessor hierAccessor;
            if (oeConnection != null && HierarchyAccessorFromConnection(oeConnection, out hierAccessor))
            {
                // This opens the connection, but if we don't open the connection
                // it won't have the password
                hierAccessor.Connection.Open();
                rc = ConnectionStringFromEncryptedConnectionString(
                    dcf,
                    oeConnection.Provider,
                    oeConnection.EncryptedConnectionString,
                    out connectionString);
            }

            f.exit(0, rc ? 1 : 0);
            return rc;
        }

        /// <summary>
        /// Gets a connection string and invariant name from a connection given a name
        /// </summary>
        /// <param name="sp">
        /// The IServiceProvider.
        /// </param>
        /// <param name="connectionName">
        /// The name of the object explorer explorer connection.
        /// </param>
        /// <param name="invariantName">
        /// The invariant name of the provider.
        /// </param>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        /// <returns>
        /// true for success, false for failure
        /// </returns>
        public static bool ConnectionStringAndInvariantNameFromConnectionName(
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp,
            string connectionName,
            out string invariantName,
            out string connectionString)
        {
           DataConnectionFactory dataConnectionFactory = ServiceProviderHelper.GetService<DataConnectionFactory>(sp);
           DataExplorerConnectionManager connectionManager = ServiceProviderHelper.GetService<DataExplorerConnectionManager>(sp);
           DataProviderManager providerManager = ServiceProviderHelper.GetService<DataProviderManager>(sp);
           return ConnectionStringAndInvariantNameFromConnectionName(
               dataConnectionFactory,
               connectionManager,
               providerManager,
               connectionName,
               out invariantName,
               out connectionString);
        }

        public static bool ConnectionStringAndInvariantNameFromConnectionName(
            DataConnectionFactory dcf,
            DataExplorerConnectionManager connectionManager,
            DataProviderManager providerManager,
            string connectionName,
            out string invariantName,
            out string connectionString)
        {
            Trace f =
                new Trace("MVSDataHelpers.ConnectionStringAndInvariantNameFromConnectionName(DataConnectionFactory, DataExplorerConnectionManager, string, out string)",
            CTrace.traceComponents.VStudioMonikerDDex, 6, fileName);

            bool rc = false;
            connectionString = null;
            invariantName = null;
            DataExplorerConnection oeConnection = connectionManager.FindConnection(connectionName);
            DataViewHierarchyAccessor hierAccessor;
            if (oeConnection != null && HierarchyAccessorFromConnection(oeConnection, out hierAccessor))
            {
                // This opens the connection, but if we don't open the connection
                // it won't have the password
                hierAccessor.Connection.Open();
                // Without a provider manager rc stays false, so neither the invariant name nor the
                // connection string is produced.
                if (providerManager != null)
                {
                    rc = InvariantNameFromProviderGuid(providerManager, oeConnection.Provider, out invariantName);
                }
                // The connection string is only decrypted once the invariant name was found, so
                // both out values are set together or the result is false.
                if (rc)
                {
                    rc = ConnectionStringFromEncryptedConnectionString(
                            dcf,
                            oeConnection.Provider,
                            oeConnection.EncryptedConnectionString,
                            out connectionString);
                }
            }

            f.exit(0, rc ? 1 : 0);
            return rc;
        }

        /// <summary>
        /// Gets the DataConnection from a connection name.
        /// </summary>
        /// <param name="sp">
        /// The service provider.
        /// </param>
        /// <param name="connectionName">
        /// The name of the connection.
        /// </param>
        /// <param name="connection">
        /// The resulting connection.
        /// </param>
        /// <returns>
        /// true for success, false for failure.
        /// </returns>
        public static bool DataConnectionFromConnectionName(
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp,
            string connectionName,
            out DataConnection connection)
        {
            DataExplorerConnectionManager dataConnectionManager = ServiceProviderHelper.GetService<DataExplorerConnectionManager>(sp);
            DataConnectionManager connectionManager = ServiceProviderHelper.GetService<DataConnectionManager>(sp);
            return
                DataConnectionFromConnectionName(
                    dataConnectionManager,
                    connectionManager,
                    connectionName,
                    out connection);
        }

        /// <summary>
        /// Gets the DataConnection from a connection name.
        /// </summary>
        /// <param name="dataConnectionManager">
        /// The DataExplorerConnectionManager from the service provider.
        /// </param>
        /// <param name="connectionManager">
        /// The DataConnectionManager from the service provider.
        /// </param>
        /// <param name="connectionName">
        /// The name of the connection.
        /// </param>
        /// <param name="connection">
        /// The resulting connection.
        /// </param>
        /// <returns>
        /// true for success, false for failure.
        /// </returns>
        public static bool DataConnectionFromConnectionName(
            DataExplorerConnectionManager dataConnectionManager,
            DataConnectionManager connectionManager,
            string connectionName,
            out DataConnection connection)
        {
            Trace f =
                new Trace("MVSDataHelpers.DataConnectionFromConnectionName(DataExplorerConnectionManager, string, out DataConnection)",
            CTrace.traceComponents.VStudioMonikerDDex, 6, fileName, 0);
            bool rc = false;
            connection = null;
            DataExplorerConnection deConnection = dataConnectionManager.FindConnection(connectionName);
            if (deConnection != null)
            {
                // GetDataConnection is passed the encrypted string with the flag set to true; the
                // connection returned is handed over as it is, and success depends only on the
                // name having been found.
                connection =
                    connectionManager.GetDataConnection(
                    deConnection.Provider,
                    deConnection.EncryptedConnectionString,
                    true);
                rc = true;
            }

            return rc;
        }



        /// <summary>
        /// Is connection open?
        /// </summary>
        /// <param name="connectionManager">
        /// The DataExplorerConnectionManager from a DataViewHierarchyAccessor, or 
        /// some other source.
        /// </param>
        /// <param name="dataConnectionManager">
        /// The Microsoft.Visualstudio.Data.DataConnectionManager
        /// </param>
        /// <param name="connectionName">
        /// The name of the object explorer explorer connection.
        /// </param>
        /// <returns>
        /// true if open, false otherwise
        /// </returns>
        public static bool ConnectionIsOpen(
            DataExplorerConnectionManager connectionManager,
            DataConnectionManager dataConnectionManager,
            string connectionName)
        {
            Trace f =
                new Trace("MVSDataHelpers.ConnectionIsOpen(DataExplorerConnectionManager, DataConnectionManager, string)",
            CTrace.traceComponents.VStudioMonikerDDex, 6, fileName);
            bool rc = false;
            // First, search through the data explorer connections to find a connection
            // to a database that has the desired connection string.
            DataExplorerConnection oeConnection = connectionManager.FindConnection(connectionName);
            if (oeConnection != null)
            {
                Guid providerGuid = oeConnection.Provider;
                string encryptedConnectionString = oeConnection.EncryptedConnectionString;
                // The state is read from the DataConnection the connection manager holds for this
                // provider and encrypted string, so it shows whether the saved connection is open
                // in the IDE.
                DataConnection connection = dataConnectionManager.GetDataConnection(
                    providerGuid, encryptedConnectionString, true);
                if (connection != null)
                {
                    // Only the Open state counts; any other state, or a name or connection that
                    // cannot be found, gives false.
                    rc = connection.State == DataConnectionState.Open;
                }
            }

            f.exit(0, rc ? 1 : 0);
            return rc;
        }

        /// <summary>
        /// Is connection open?
        /// </summary>
        /// <param name="sp">
        /// The service provider.
        /// </param>
        /// <param name="connectionName">
        /// The name of the object explorer explorer connection.
        /// </param>
        /// <returns>
        /// true if open, false otherwise
        /// </returns>
        public static bool ConnectionIsOpen(
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp,
            string connectionName)
        {
            Trace f =
                new Trace("MVSDataHelpers.ConnectionIsOpen(IServiceProvider, string)",
            CTrace.traceComponents.VStudioMonikerDDex, 6, fileName);
            bool rc = false;
            DataExplorerConnectionManager connectionManager = ServiceProviderHelper.GetService<DataExplorerConnectionManager>(sp);
            DataConnectionManager dataConnectionManager = ServiceProviderHelper.GetService<DataConnectionManager>(sp);
            rc = ConnectionIsOpen(connectionManager, dataConnectionManager, connectionName);
            f.exit(0, rc ? 1 : 0);
            return rc;
        }

    }

    /// <summary>
    /// Helper class for getting services from a service provider.
    /// </summary>
    public class ServiceProviderHelper
    {
        /// <summary>
        /// Gets a specified service from a service provider
        /// </summary>
        /// <typeparam name="T">
        /// Any .NET object type
        /// </typeparam>
        /// <param name="sp">
        /// A pointer to a service provider
        /// </param>
        /// <returns>
        /// The specified service.
        /// </returns>
        public static T GetService<T>(Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp) where T : class
        {
            IntPtr intPtr = IntPtr.Zero;
            Guid _sidAssetImporter = typeof(T).GUID;
            Guid _guidIUnknown = VSConstants.IID_IUnknown;
            // The service is requested by the managed type's own GUID (typeof(T).GUID) and asked
            // for IUnknown, so T must be a type whose GUID is the registered service id. A failing
            // HRESULT is turned into an exception by ThrowOnFailure, so callers never see a null
            // service from a failed query.
            int result = sp.QueryService(ref _sidAssetImporter, ref _guidIUnknown, out intPtr);

            ErrorHandler.ThrowOnFailure(result);
            T ret = (T)Marshal.GetObjectForIUnknown(intPtr);
            // GetObjectForIUnknown takes its own reference on the runtime callable wrapper, so the
            // reference returned by QueryService is released here to keep the COM reference count
            // balanced.
            Marshal.Release(intPtr);

            return ret;
        }
    }
}
