using System;
using System.Collections.Generic;

using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.Common
{
   /// <summary>
   /// class with helper methods to find database sources and databases from those sources
   /// </summary>
   public class VSDiscovery
   {
      // Discovery object that has the factory pattern to get the rows.
      private DB2DataSourceEnumerator dbDataSourceEnumerator = null;
      /// <summary>
      /// Required; the constructor throws if it is null.
      /// </summary>
      private VSProvider vsProvider = null;


      /// <summary>
      /// Cache the DataSourceRows. This is obtained by calling GetDataSources that returns a
      // DataTable
      /// </summary>
      private DataTable dbDataSourcesTable = null;

      /// <summary>
      /// Setter and getter for the Enumerator
      /// </summary>
      public DB2DataSourceEnumerator DbDataSourceEnumeratorInst
      {
         get
         {
            return dbDataSourceEnumerator;
         }
         set
         {
            dbDataSourceEnumerator = value;
         }
      }

      /// <summary>
      /// Setter and getter for the VSProvider
      /// </summary>
      public VSProvider VsProviderInst
      {
         get
         {
            return vsProvider;
         }
         set
         {
            vsProvider = value;
         }
      }



      /// <summary>
      /// Setter and getter for the data table
      /// </summary>
      public DataTable DbDataSourcesTable
      {
         get
         {
            return dbDataSourcesTable;
         }
         set
         {
            dbDataSourcesTable = value;
         }
      }


      /// <summary>
      /// Constructor
      /// </summary>
      public VSDiscovery(VSProvider vsProvider)
      {
         // A null provider is rejected before the enumerator lookup runs.
         if (vsProvider == null)
         {
            throw new ArgumentException("VSDiscovery");
         }

         this.vsProvider = vsProvider;

         // Connect to the discovery infrastruture
         if (DbDataSourceEnumeratorInst == null)
         {
            // The enumerator comes from the shared DB2DataSourceEnumerator.Instance; a null there
            // throws, so every instance that is built has an enumerator.
            DbDataSourceEnumeratorInst = DB2DataSourceEnumerator.Instance;

            if (DbDataSourceEnumeratorInst == null)
            {
               throw new VSDiscoveryException("VSDiscovery: DataSource enumerator is null");
            }
         }
      } // Constructor

   } // Class definition

   /// <summary>
   /// class with helper methods to find database sources
   /// </summary>
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
   public class VSDiscoveryServers : VSDiscovery
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public VSDiscoveryServers(VSProvider vsProvider) :
         base(vsProvider)
      {
      }

      /// <summary>
      /// Initiate iterating over the enumeration
      /// </summary>
      /// <returns><code>List</code> of type <code>String</code>
      /// contains the entries in the form of <code>String</code></returns>
      public virtual List<string> GetDiscoveredObject()
      {
         // The data source table is fetched only once per instance and reused, so repeated calls
         // do not enumerate again.
         if (DbDataSourcesTable == null)
         {
             DbDataSourcesTable = DbDataSourceEnumeratorInst.GetDataSources();
         }

         // A null result from GetDataSources throws instead of returning an empty list.
         if (DbDataSourcesTable == null)
         {
            throw new VSDiscoveryException("GetServers: DataTable for enumeration is null");
         }

         List<String> lstServerDataSources = null;

         try
         {
            // Extract out the column that we need
            lstServerDataSources = new List<string>();
            foreach (System.Data.DataRow serverRow in DbDataSourcesTable.Rows)
            {
               // Each row must have a ServerName column; a missing column throws and is wrapped in
               // VSDiscoveryException.
               lstServerDataSources.Add(serverRow["ServerName"].ToString());
            }

         }
         catch (Exception e)
         {
            throw new VSDiscoveryException("GetServers failed", e);
         }

         if (lstServerDataSources == null)
         {
            throw new VSDiscoveryException("GetServers returned null");
         }

         return lstServerDataSources;
      }

      /// <summary>
      /// Get the name of servers as dataset
      /// </summary>
      /// <returns><code>DataSet</code> contains the cataloged remote servers.</returns>
      public virtual DataSet GetDiscoveredObjectDataSet()
      {
         // This empty DataSet is replaced when the cached table already belongs to a DataSet,
         // because a DataTable can belong to only one DataSet.
         DataSet ds = new DataSet();

         if(DbDataSourcesTable == null)
         {
             DbDataSourcesTable = DbDataSourceEnumeratorInst.GetDataSources();
         }

         if (DbDataSourcesTable == null)
         {
            throw new VSDiscoveryException("GetServers: DataTable for enumeration is null");
         }

         // Encapsulate table in the dataset to facilitate refreshes. 
         // otherwise we won't be ready to accept any changes
         DbDataSourcesTable.TableName = "DISCOVERY";

         // if the table isn't referenced somewhere already in a dataset, 
         // reference it, 
         if (DbDataSourcesTable.DataSet == null)
         {
            // Adding a table that already has a DataSet would throw, hence the check before this
            // line.
            ds.Tables.Add(DbDataSourcesTable);
         }
         else // else just get a reference to the dataset it's in.
         {
            // Reusing the owning DataSet keeps the same table on later calls, since the table is
            // cached on this instance.
            ds = DbDataSourcesTable.DataSet;
         }

         // cache in the best case state
         // serialize to string
         VSCache.Model.setToolsSetting("SERVERS", ds.GetXml());

         // Regardless of whether the cache save worked normalize the dataset.
         ds = createDataSet(ds.GetXml());


         // The returned set holds only RootTable with ServerName "host:service"; the raw XML is
         // stored unchanged under the SERVERS setting.
         return ds;
      }

      /// <summary>
      /// removes unnecessary columns leaving only servername.
      /// looks something like <ServerName>D:50000</ServerName> in database case
      /// </summary>
      /// <param name="cachedServers">cachedServers</param>
      /// <returns>dataset consisting of filtered servernames</returns>
      internal DataSet createDataSet(string cachedServers)
      {
         System.Xml.XmlDocument XmlDoc = new System.Xml.XmlDocument();
         // The XML is expected to come from DataSet.GetXml, with rows as DISCOVERY elements under
         // the root.
         XmlDoc.LoadXml(cachedServers);
         string serversExpr = "DISCOVERY";
         System.Xml.XmlNodeList serversNodeList = XmlDoc.DocumentElement.SelectNodes(serversExpr);

         // rootTable contains only one column of the required attributes to be cached
         DataTable rootTable = new DataTable("RootTable");
         DataColumnCollection dcoll = rootTable.Columns;
         // One string column; each row holds "server:service", for example "localhost:50000".
         dcoll.Add(new DataColumn("ServerName", System.Type.GetType("System.String")));

         // get each server name and each node's serviceName                        
         // hosts which have no server name are simply ignored.
         foreach (System.Xml.XmlNode serversNode in serversNodeList)
         {
            System.Xml.XmlNode serverNameElem = serversNode.SelectSingleNode("ServerName");
            if (serverNameElem != null)
            {
               string serverName = serverNameElem.InnerText;
               // Hosts with an empty ServerName are skipped, so an empty table gives an empty
               // RootTable, not an error.
               if (serverName != null && serverName.Length > 0) // include only if serverName is there.
               {
                  System.Xml.XmlNode svcNameElem = serversNode.SelectSingleNode("ServiceName");
                  // When ServiceName is absent or empty, 50000 is used, so host "dbhost" becomes
                  // "dbhost:50000".
                  string serviceName = "50000";
                  if (svcNameElem != null)
                  {
                     serviceName = svcNameElem.InnerText;
                     if (serviceName == null || serviceName.Length < 1) // default in case we don't have a service                        
                     {
                        serviceName = "50000";
                     }
                  }
                  DataRow newRow = rootTable.NewRow();
                  newRow["ServerName"] = serverName + ":" + serviceName;
                  rootTable.Rows.Add(newRow);
                  // Accepting each row keeps the rows in the Unchanged state instead of Added.
                  newRow.AcceptChanges();
               }
            }
         }

         DataSet ds = new DataSet();
         ds.Tables.Add(rootTable);
         return ds;
      }
   }

   /// <summary>
   /// This class is to differentiate Default(Toolbox) from other databases discovery(dialogbox). 
   /// That means we need to cache that DataSource's discovered server names. XMLTags.SERVERS
   /// will always hold DataSource discovered server names. No other dataset. Other dataset may overwrite 
   /// this while loading each time. commandline discovery (OEODBC pc on EE server case) may be an issue 
   /// with other code path a place holder.
   /// </summary>
   public class VSDiscoveryServersDefault : VSDiscoveryServers
   {
      public VSDiscoveryServersDefault(VSProvider vsProvider)
         : base(vsProvider)
      {
      }
   }

   /// <summary>
   /// class with helper methods to find database sources
   /// </summary>
   public class VSDiscoveryDatabases : VSDiscovery
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="vsProvider">VSProvider object</param>
      public VSDiscoveryDatabases(VSProvider vsProvider) :
         base(vsProvider)
      {
      }


      /// <summary>
      /// Initiate iterating over the enumeration
      /// </summary>
      /// <param name="serverName">Name of server to be searched</param>
      /// <returns>
      /// <returns><code>List</code> of type <code>String</code>
      /// contains the entries in the form of <code>String</code></returns>
      /// </returns>
      public virtual List<string> GetDiscoveredObject(String serverName)
      {

         // A null or empty server name is rejected with ArgumentException before any enumeration.
         if (serverName == null || serverName.Length == 0)
         {
            throw new ArgumentException("GetDatabases");
         }

         if (DbDataSourcesTable == null)
         {
             DbDataSourcesTable = DbDataSourceEnumeratorInst.GetDataSources();
         }

         if (DbDataSourcesTable == null)
         {
            throw new VSDiscoveryException("GetDatabases: DataTable for enumeration is null");
         }

         List<String> lstDatabaseDataSources = null;

         try
         {
            // Extract out the column that we need
            lstDatabaseDataSources = new List<string>();
            foreach (System.Data.DataRow dbRow in DbDataSourcesTable.Rows)
            {
               // Only rows whose ServerName matches serverName (case insensitive) contribute their
               // DatabaseName.
               if (string.Compare(dbRow["ServerName"].ToString(), serverName, true) == 0)
               {
                  lstDatabaseDataSources.Add(dbRow["DatabaseName"].ToString());
               }
            }

         }
         catch (Exception e)
         {
            throw new VSDiscoveryException(
              "GetDatabases failed: serverName:" + serverName, e);
         }

         if (lstDatabaseDataSources == null)
         {
            throw new VSDiscoveryException("GetDatabases failed: serverName:" + serverName);
         }

         return lstDatabaseDataSources;

      }

      /// <summary>
      /// Initiate iterating over the enumeration
      /// </summary>
       /// <param name="serverName">Name of server to be searched</param>
      /// <returns><code>DataSet</code> Server data sources</returns>
      public virtual DataSet GetDiscoveredObjectDataSet(String serverName)
      {
         // This overload does not check serverName; a null or empty name makes createDataSet
         // return aliases of local databases from all servers.
         if (DbDataSourcesTable == null)
         {
             DbDataSourcesTable = DbDataSourceEnumeratorInst.GetDataSources();
         }

         if (DbDataSourcesTable == null)
         {
            throw new VSDiscoveryException("GetDatabases: DataTable for enumeration is null");
         }

         DataSet ds = new DataSet();

         // Encapsulate table in the dataset to facilitate refreshes. 
         // otherwise we won't be ready to accept any changes
         DbDataSourcesTable.TableName = "DISCOVERY";
         // If the table already belongs to a DataSet it is not added; that DataSet is used instead.
         if (DbDataSourcesTable.DataSet == null)
         {
            ds.Tables.Add(DbDataSourcesTable);
         }
         else
         {
            ds = DbDataSourcesTable.DataSet;
         }

         // cache in the best case state
         // serialize to string
         VSCache.Model.setToolsSetting("SERVERS", ds.GetXml());

         // Regardless of whether or not the save worked, normalize the dataset.
         ds = createDataSet(ds.GetXml(), serverName);

         // The result has one DbName column filtered for serverName, which is matched against
         // "host:service" strings.
         return ds;
      }

      /// <summary>
      /// Initiate iterating over the enumeration
      /// </summary>
      /// <param name="serverName">Name of server to be searched</param>
      /// <param name="port">Name of port to be searched</param>
      /// <param name="username">Name of user to be searched</param>
      /// <param name="password">Name of password to be searched</param>
      /// <returns>
      /// <returns><code>List</code> of type <code>String</code>
      /// contains the entries in the form of <code>String</code></returns>
      /// </returns>
      public virtual List<string> GetDiscoveredObject(String serverName, String port, String username, String password)
      {
         if (serverName == null || serverName.Length == 0)
         {
            throw new ArgumentException("GetDatabases");
         }

         // Unlike the one-argument overload, this always enumerates again with the given
         // credentials and replaces the cached table.
         DbDataSourcesTable = this.DbDataSourceEnumeratorInst.GetDataSources(serverName, port, username, password);

         if (DbDataSourcesTable == null)
         {
             throw new VSDiscoveryException("GetDatabases: DataTable for enumeration is null");
         }

         List<String> lstDatabaseDataSources = null;

         try
         {
            // Extract out the column that we need
            lstDatabaseDataSources = new List<string>();
            foreach (System.Data.DataRow dbRow in DbDataSourcesTable.Rows)
            {
               lstDatabaseDataSources.Add(dbRow["serverName"].ToString());
            }

         }
         catch (Exception e)
         {
            throw new VSDiscoveryException(
              "GetDatabases failed: serverName:" + serverName, e);
         }

         if (lstDatabaseDataSources == null)
         {
            throw new VSDiscoveryException("GetDatabases failed: serverName:" + serverName);
         }

         return lstDatabaseDataSources;

      }

      /// <summary>
      /// Initiate iterating over the enumeration
      /// </summary>
      /// <param name="serverName">Name of server to be searched</param>
      /// <param name="port">Name of port to be searched</param>
      /// <param name="username">Name of user to be searched</param>
      /// <param name="password">Name of password to be searched</param>
      /// <returns><code>DataSet</code> Server data sources</returns>
      public virtual DataSet GetDiscoveredObjectDataSet(String serverName, String port, String username, String password)
      {
         // No null or empty check on serverName here; the enumerator gets the values as passed.
         DbDataSourcesTable = this.DbDataSourceEnumeratorInst.GetDataSources(serverName, port, username, password);
         
         if (DbDataSourcesTable == null)
         {
            throw new VSDiscoveryException("GetDatabases: DataTable for enumeration is null");
         }

         DataSet ds = new DataSet();

         // Encapsulate table in the dataset to facilitate refreshes.
         // otherwise we won't be ready to accept any changes
         DbDataSourcesTable.TableName = "DISCOVERY";
         if (DbDataSourcesTable.DataSet == null)
         {
            ds.Tables.Add(DbDataSourcesTable);
         }

         // cache object manipulation Begin

         try
         {

            System.Xml.XmlNode SETTINGSControlServers = null;
            // XPath to the SERVERS element under ToolsSettings in the shared cache document.
            string childNodeSERVERS = db2vcxml.CacheElem.DATACONNECTIONS.ToString() + "/ToolsSettings/SERVERS";

            SETTINGSControlServers = VSCache.CacheUtil.domInstance.SelectSingleNode(childNodeSERVERS);
            if (SETTINGSControlServers != null)
            {
               System.Xml.XmlDocument cachedDoc = new System.Xml.XmlDocument();
               // With the resolver cleared, external entities and DTD references in the cached
               // text are not fetched.
               cachedDoc.XmlResolver = null;
               // The SERVERS element holds the serialized DataSet XML as text, so it is parsed
               // separately from the cache document.
               cachedDoc.LoadXml(SETTINGSControlServers.InnerText);
               string sNewDataSet = "NewDataSet";
               System.Xml.XmlNode NewDataSetNode =
               cachedDoc.SelectSingleNode(sNewDataSet);
               if (NewDataSetNode != null)
               {
                  System.Xml.XmlDocument xmlFromDataset = new System.Xml.XmlDocument();

                  xmlFromDataset.LoadXml(ds.GetXml());

                  string tableName = "DISCOVERY";
                  System.Xml.XmlNodeList tableList =
                  xmlFromDataset.DocumentElement.SelectNodes(tableName);

                  System.Xml.XmlNode node = null;

                  // New DISCOVERY rows are appended to the cached set, not replaced, so repeated
                  // discovery can add duplicate entries.
                  foreach (System.Xml.XmlNode table in tableList)
                  {
                     node = null;
                     node = cachedDoc.ImportNode(table, true);
                     NewDataSetNode.AppendChild(node);
                     // The cache text is rewritten after every appended row, so it always holds
                     // the whole merged set.
                     SETTINGSControlServers.InnerText = NewDataSetNode.OuterXml.ToString();
                  }
               }
            }
            else
            {

               string childNodeTS = db2vcxml.CacheElem.DATACONNECTIONS.ToString() + "/ToolsSettings";
               // When SERVERS does not exist, ToolsSettings is looked up and created under the
               // document root if missing.
               SETTINGSControlServers = VSCache.CacheUtil.domInstance.SelectSingleNode(childNodeTS);
               if (SETTINGSControlServers == null)
               {
                  System.Xml.XmlNode newTS = VSCache.CacheUtil.domInstance.CreateElement("ToolsSettings");

                  if (newTS != null)
                  {
                     VSCache.CacheUtil.domInstance.DocumentElement.AppendChild(newTS);

                     SETTINGSControlServers = newTS;
                  }
               }

               if (SETTINGSControlServers != null)
               {
                  System.Xml.XmlNode newel = VSCache.CacheUtil.domInstance.CreateElement("SERVERS"); ;

                  if (newel != null)
                  {
                     SETTINGSControlServers.AppendChild(newel);
                     SETTINGSControlServers = newel;

                  }
                  System.Xml.XmlNode newds =
                        VSCache.CacheUtil.domInstance.CreateElement("NewDataSet"); ;

                  if (newds != null)
                  {

                     SETTINGSControlServers.AppendChild(newds);
                     SETTINGSControlServers = newel;

                  }
                  // The new SERVERS element gets the current discovery XML as text, the same
                  // format the merge branch reads back.
                  SETTINGSControlServers.InnerText = ds.GetXml().ToString();
               }

            }


         }
         catch
         {
            // handle null references etc
         }

         // cache object manipulation End


         ds = createDataSet(ds.GetXml(), serverName + ":" + port);

         return ds;
      }

      /// <summary>
      /// takes whole dataset and extracts only database name for the server from the input parameter.
      /// sample cached string looks like:
      /// 	<DISCOVERY>
      ///         <RESTRICTIVE>1</RESTRICTIVE>
      ///         <DatabaseName>D</DatabaseName>
      ///         <ServerName>localhost</ServerName>
      ///         <DatabaseAlias>D</DatabaseAlias>
      ///         <DatabasePath>0IP0</DatabasePath>
      ///         <PathType>1</PathType>
      ///         <PortNumber>50000</PortNumber>
      ///         <Description>D</Description>
      ///         <TransactionName>D</TransactionName>
      ///         <DatabaseLocation>LOCAL</DatabaseLocation>
      ///         <AuthenticationType>Unavailable</AuthenticationType>
      ///     </DISCOVERY>
      ///     <DISCOVERY>
      ///         <RESTRICTIVE>1</RESTRICTIVE>
      ///         <DatabaseName>KB</DatabaseName>
      ///         <ServerName>dbhost.example</ServerName>
      ///         <DatabaseAlias>KB</DatabaseAlias>
      ///         <DatabasePath>0IP0</DatabasePath>
      ///         <PathType>1</PathType>
      ///         <PortNumber>50000</PortNumber>
      ///         <Description>KB</Description>
      ///         <TransactionName>KB</TransactionName>
      ///         <DatabaseLocation>REMOTE</DatabaseLocation>
      ///         <AuthenticationType>Unavailable</AuthenticationType>
      ///     </DISCOVERY>
      /// </summary>
      /// <param name="cachedServers">cachedServers</param>
      /// <returns>dataset containing database name only</returns>
      internal DataSet createDataSet(string cachedServers, string serverName)
      {
         System.Xml.XmlDocument XmlDoc = new System.Xml.XmlDocument();
         XmlDoc.LoadXml(cachedServers);
         string databasesExpr = "DISCOVERY";

         System.Xml.XmlNodeList databaseNodeList = XmlDoc.DocumentElement.SelectNodes(databasesExpr);

         // rootTable contains only one column of the required attributes to be cached
         DataTable rootTable = new DataTable("RootTable");
         DataColumnCollection dcoll = rootTable.Columns;
         dcoll.Add(new DataColumn("DbName", System.Type.GetType("System.String")));

         // An empty filter switches from per-server matching to listing local, catalogued
         // databases.
         bool bIncludeAllDBFromAllServers = false;
         // get databasename, database alias and each node's serviceName
         if (serverName == null || serverName.Length == 0)
         {
            bIncludeAllDBFromAllServers = true;
         }
         foreach (System.Xml.XmlNode databaseNode in databaseNodeList)
         {
            System.Xml.XmlNode nameElem = databaseNode.SelectSingleNode("DatabaseName");
            if (nameElem != null)
            {
               string dbname = nameElem.InnerText;
               if (dbname != null && dbname.Length > 0) // include only if dbname is there.
               {
                  // determine the servername if registered not local but registered remote
                  System.Xml.XmlNode remoteServernameElem = databaseNode.SelectSingleNode("ServerName");
                  System.Xml.XmlNode locationElem = databaseNode.SelectSingleNode("DatabaseLocation");

                  if (bIncludeAllDBFromAllServers)
                  {
                     // only catalog db's are taken here, otherwise client could be deluged by lot of remote tcp db's
                     // LOCAL database case or just back to LOCALHOST. 
                     if ((locationElem != null && locationElem.InnerText != null && locationElem.InnerText.Length != 0 && locationElem.InnerText == "LOCAL") ||
                         (remoteServernameElem == null || remoteServernameElem.InnerText.Length <= 0 || remoteServernameElem.InnerText.Equals("LOCALHOST")))
                     {
                        System.Xml.XmlNode aliasElem = databaseNode.SelectSingleNode("DatabaseAlias");
                        // In this mode the alias, not DatabaseName, is listed, and rows with no
                        // alias are skipped.
                        if (aliasElem != null && aliasElem.InnerText != null && aliasElem.InnerText.Length != 0)
                        {
                           DataRow newRow = rootTable.NewRow();
                           newRow["DbName"] = aliasElem.InnerText;
                           rootTable.Rows.Add(newRow);
                           newRow.AcceptChanges();
                        }
                     }
                  }
                  else // pick up databases for this server
                  {
                     if (remoteServernameElem != null)
                     {
                        string servername = remoteServernameElem.InnerText;
                        if (servername != null && servername.Length > 0)
                        {
                              System.Xml.XmlNode svcNameElem = databaseNode.SelectSingleNode("ServiceName");

                              // A missing or empty ServiceName defaults to 50000, so a row for
                              // "dbhost" matches the filter "dbhost:50000".
                              string serviceName = "50000";
                              if (svcNameElem != null)
                              {
                                 serviceName = svcNameElem.InnerText;
                                 if (serviceName == null || serviceName.Length < 1) // default in case we don't have a service                        
                                 {
                                    serviceName = "50000";
                                 }
                              }
                              // we now have server name and svc name.

                              if (string.Compare(servername + ":" + serviceName, serverName, true) == 0) // case insensitive
                              {
                                 DataRow newRow = rootTable.NewRow();
                                 // In the per-server mode DatabaseName is listed, not the alias
                                 // used in the all-servers mode.
                                 newRow["DbName"] = dbname;
                                 rootTable.Rows.Add(newRow);
                                 newRow.AcceptChanges();
                              }
                           
                        }
                     }
                  }
               }
            }

         }

         DataSet ds = new DataSet();
         ds.Tables.Add(rootTable);
         // The DataSet has one RootTable with a DbName column; no matches yield an empty table,
         // not null.
         return ds;
      }
   }

   /// <summary>
   /// This class is to differentiate Default(Toolbox) from other databases discovery(dialogbox). 
   /// That means we need to cache that DataSource's discovered database names.
   /// </summary>
   public class VSDiscoveryDatabasesDefault : VSDiscoveryDatabases
   {
      public VSDiscoveryDatabasesDefault(VSProvider vsProvider)
         : base(vsProvider)
      {
      }
   }
} // namespace
