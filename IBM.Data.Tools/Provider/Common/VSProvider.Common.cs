/*
 * Defines the base provider that every database provider extension derives from. It hands out
 * connections, parameters and data adapters built from one shared DbProviderFactory. It merges the
 * hierarchy templates into the data view XML and derives result sets for stored procedure
 * commands. It fills two tables that map database type names to DbType values and to framework
 * type names. It also records which provider and model features are supported. Most other members
 * are virtual hooks that either throw NotImplementedException or do nothing until a derived
 * provider overrides them.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using Microsoft.VisualStudio.Data;

namespace IBM.Data.Tools.Provider.Common
{
    public abstract class VSProvider : ExtensionBase
    {
        #region Constants
        /// <summary>
        /// Default property names, replaceable through the DatabaseProperty, UserIDProperty and
        /// PasswordProperty setters.
        /// </summary>
        private String databaseProperty = "database";
        private String userIDProperty = "userID";
        private String passwordProperty = "Password";
        #endregion

        #region Member Variables
        /// <summary>
        /// Stays null until a caller assigns DbFactory; while it is null, each read of DbFactory
        /// does a fresh lookup by ExtensionName, and the result is never stored here.
        /// </summary>
        private DbProviderFactory dbFactory = null;

        /// <summary>
        /// InitializeFeatureList replaces this list with the one from ProviderManager,
        /// SignUpFeatureList then marks entries in it, and IsFeatureSupported reads this field
        /// directly.
        /// </summary>
        private FeatureList<ProviderFeature> listOfFeatures = new FeatureList<ProviderFeature>();
        /// <summary>
        /// InitializeFeatureList replaces this list with the one from MExtensionManager before
        /// SignUpFeatureList marks the model features in it.
        /// </summary>
        private FeatureList<IBM.Data.Tools.ModelExtension.Common.ModelFeature> listOfModelFeatures = new FeatureList<IBM.Data.Tools.ModelExtension.Common.ModelFeature>();
        /// <summary>
        /// No method in this class writes to this list; it changes only through the
        /// ListOfDataTypeFeatures setter.
        /// </summary>
        private FeatureList<System.Data.DbType> listOfDataTypeFeatures = new FeatureList<System.Data.DbType>();
        #endregion Member Variables
        #region Dictionaries
        private ListOfDataTypeInfo listOfDataTypeInfoInst = new ListOfDataTypeInfo();
        /// <summary>
        /// InitializeFeatureList fills this table with database type names mapped to DbType values.
        /// </summary>
        private ListOfDatabaseTypeToDbType listOfDatabaseTypeToDbTypeInst = new ListOfDatabaseTypeToDbType();
        private ListOfDatabaseTypeToDbTypeAsObject listOfDatabaseTypeToDbTypeAsObjectInst = new ListOfDatabaseTypeToDbTypeAsObject();
        /// <summary>
        /// InitializeFeatureList fills this table with database type names mapped to framework type
        /// names given as strings.
        /// </summary>
        private ListOfDatabaseTypeToFrameworkType listOfDatabaseTypeToFWTypeInst = new ListOfDatabaseTypeToFrameworkType();
        #endregion
        #region Properties
        /// <summary>
        /// CreateConnection(DataConn), CreateParameter, CreateDataAdapter and CreateDbConnection
        /// all build their objects from this factory.
        /// </summary>
        public DbProviderFactory DbFactory
        {
            get
            {
                // The getter returns the factory given to the setter, or looks it up by
                // ExtensionName when none was given.
                return this.dbFactory ?? DbProviderFactories.GetFactory(ExtensionName);
            }
            set { this.dbFactory = value; }
        }
        #endregion Properties

        #region Public APIs
        /// <summary>
        /// Providers that can list local databases override this; the base version throws.
        /// </summary>
        public virtual Dictionary<string, string> GetListOfLocalDbs() { throw new NotImplementedException(); }
        /// <summary>
        /// Starts from the manager's hierarchy template. It finds the Children node under
        /// Hierarchies and the SubHierarchies node. Into those nodes it copies the Children and
        /// SubHierarchies entries of every document in the manager's TempHiers. toolsOptions is not
        /// read.
        /// </summary>
        public void CustomizeDataViewXML(out XmlDocument dataViewXml, string toolsOptions)
        {
            // This is the manager's own template document, not a copy, so every append below
            // changes it, and this same instance is handed back through dataViewXml.
            XmlDocument CurXml = MExtensionDesignManager.GetManager().MeHierTemplate;
            // Skips the sibling elements under the document element until it reaches the one named
            // Hierarchies.
            XmlNode curNode = CurXml.DocumentElement.FirstChild;   // Default Xml
            while (string.Compare(curNode.Name, "Hierarchies") != 0)
            {
                curNode = curNode.NextSibling;
            }
            XmlNode parentHiersNode = curNode;  // store the hierarchy node
            // Goes three levels down from Hierarchies to its first descendant on that level, then
            // walks siblings until it reaches the node named Children.
            XmlNode parentHierNode = curNode.FirstChild.FirstChild.FirstChild;

            while (string.Compare(parentHierNode.Name, "Children") != 0)
                parentHierNode = parentHierNode.NextSibling;

            if (parentHierNode != null)
            {
                foreach (XmlDocument dataViewTemp in MExtensionDesignManager.GetManager().TempHiers)
                {
                    // Each temporary hierarchy document supplies a Children element directly under
                    // its document element; every child of that element is copied.
                    XmlNode tempChildrenHierNode = dataViewTemp.DocumentElement.SelectSingleNode("Children");
                    tempChildrenHierNode = tempChildrenHierNode.FirstChild;

                    while (tempChildrenHierNode != null)
                    {
                        // Nodes owned by another XmlDocument cannot be appended directly, so each
                        // one is deep-imported into CurXml first. The original is left in its own
                        // document, so NextSibling keeps walking the source list.
                        XmlNode importedTempXmlNode = CurXml.ImportNode(tempChildrenHierNode, true);
                        if (importedTempXmlNode != null)
                            parentHierNode.AppendChild(importedTempXmlNode);

                        tempChildrenHierNode = tempChildrenHierNode.NextSibling;
                    }
                }
            } // if (parentHierNode != null)

            // The search for SubHierarchies starts from the sibling after Hierarchies, so
            // SubHierarchies must come later in the template.
            parentHierNode = parentHiersNode.NextSibling;
            while (string.Compare(parentHierNode.Name, "SubHierarchies") != 0)
                parentHierNode = parentHierNode.NextSibling;
            if (parentHierNode != null)
            {
                foreach (XmlDocument dataViewTemp in MExtensionDesignManager.GetManager().TempHiers)
                {
                    // The same copying as above, but taking the children of each temporary
                    // document's SubHierarchies element.
                    XmlNode tempChildrenHierNode = dataViewTemp.DocumentElement.SelectSingleNode("SubHierarchies");
                    tempChildrenHierNode = tempChildrenHierNode.FirstChild;
                    while (tempChildrenHierNode != null)
                    {
                        XmlNode importedTempXmlNode = CurXml.ImportNode(tempChildrenHierNode, true);
                        if (importedTempXmlNode != null)
                            parentHierNode.AppendChild(importedTempXmlNode);

                        tempChildrenHierNode = tempChildrenHierNode.NextSibling;
                    }
                }
            } // if (parentHierNode != null)

            dataViewXml = new XmlDocument();
            // The new XmlDocument on the line above is replaced at once; the caller receives the
            // modified template itself.
            dataViewXml = CurXml;
        } // method CustomizeDataViewXML

        public void CustomizeDataObjectXML(out XmlDocument dataViewXml, string toolsOptions)
        {
            // An out parameter must be assigned, so the base version just yields null.
            dataViewXml = null;
        }

        /// <summary>
        /// Get UIControl for data connection dialog -
        ///   Data Server Explorer,
        ///   Create Data Connection dialog
        /// </summary>
        /// <param name="vsConn"></param>
        /// <returns>the User interface control</returns>
        public virtual DataConnectionUIControl GetAddConnectionUI(VSConnection vsConn)
        {
            // The default connection UI is built around this provider and the given connection.
            return new VSAddConnUIDefault(this, vsConn);
        }
        /// <summary>
        /// Get Dialog for prompting post connect (invokes UIControl)
        /// </summary>
        /// <param name="vsConn"></param>
        /// <returns>the prompt dialog</returns>
        public virtual DataConnectionPromptDialog GetConnectionPromptDialog(VSConnection vsConn)
        {
            // The base prompt dialog does not use vsConn.
            return new ConnPromptDlg();
        }
        public virtual IRunRoutineUI GetRunRoutineUI(VSConnection vsConn, System.Data.DataTable dt)
        {
            throw new NotImplementedException();
        }

        public virtual void CreateProviderToolbars()
        {
            // Create toolbars for the provider
        } // method CreateProviderToolbars

        /// <summary>
        /// The key the extension loader validates a provider and its connections by; each
        /// provider names its own.
        /// </summary>
        public virtual string GetValidateKey()
        {
            return String.Empty;
        }

        /// <summary>
        /// Unless a derived provider overrides these, server and database discovery use the default
        /// implementations, each bound to this provider.
        /// </summary>
        public virtual VSDiscoveryServers GetDiscoveryServers()
        {
            //This will return a default VSDiscoveryServers object       
            return new VSDiscoveryServersDefault(this);
        }
        public virtual VSDiscoveryDatabases GetDiscoveryDatabases()
        {
            return new VSDiscoveryDatabasesDefault(this);
        }
        //used by VWP - plugin
        public virtual VSConnection CreateConnection(DbConnection dbConnection)
        {
            throw new NotImplementedException();
        }
        public virtual VSConnection CreateConnection(DbConnection dbConnection, FilterInfo filterInfo)
        {
            throw new NotImplementedException();
        }
        //used in data tools - discovery
        public virtual VSConnection CreateConnection(DataConn dataConn)
        {
            // A DataConn is rejected when it is null or when its connection string is null or
            // empty; trace point 831/1 records the failure before the ArgumentException.
            if (dataConn == null || dataConn.ConnString == null || dataConn.ConnString.Length == 0)
            {
                VsaiDB2Trace.FncData(831, 1, "CreateConnection");
                throw new System.ArgumentException("CreateConnection");
            }
            DbConnection dbConnection = null;

            try
            {
                // The server platform and version logged here are the same two values used below
                // to pick the connection from the manager.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "connection info : " + dataConn.ServerPlatform + "_" + dataConn.ServerVersion);
                VsaiDB2Trace.FncData(831, 2, "connection info : " + dataConn.ServerPlatform + "_" + dataConn.ServerVersion);

                // A fresh DbConnection comes from the shared factory on each call.
                dbConnection = DbFactory.CreateConnection();
                if (dbConnection == null)
                {
                    // This throw is inside the try, so the catch below wraps it in a second
                    // CreateConnectionException.
                    throw new CreateConnectionException("Could not  create DbConnection from ProviderFactory");
                }
                 // Passed by ref, so InitializeDbConnection can either set up the connection or
                 // replace it with another instance.
                 dataConn.InitializeDbConnection(ref dbConnection);
                // VSConnectionManager picks the VSConnection by server platform and version, and
                // hands it this provider and the prepared DbConnection.
                return VSConnectionManager.GetManager().GetConnection(dataConn.ServerPlatform,dataConn.ServerVersion, this, dbConnection);
            }
            catch (System.Exception dbEx)
            {
                // The inner exception's message, when there is one, is used only for the VSTrace
                // line; trace point 831/3 logs the outer message.
                string errorMsg = dbEx.Message;
                if (dbEx.InnerException != null)
                    errorMsg = dbEx.InnerException.Message;
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Could not create DbConnection " + errorMsg);
                VsaiDB2Trace.FncData(831, 3, dbEx.Message);
                // Every failure, including argument errors raised inside the manager, comes out as
                // CreateConnectionException with the original as its inner exception.
                throw new CreateConnectionException("Could not CreateConnection(DataConn)", dbEx);
            }
        } // method CreateConnection

        public virtual DataConn CreateDataConn(DbConnection dbConnection)
        {
            throw new NotImplementedException();
        }

        public virtual VSParameter CreateParameter()
        {
            // The factory's parameter is wrapped, so the caller gets a VSParameter around the
            // provider's own DbParameter.
            DbParameter dbParameter = DbFactory.CreateParameter();
            return new VSParameter(dbParameter);
        } // method CreateParameter

        public virtual void CreateDatabase(String dbName)
        {
            throw new NotImplementedException();
        }

        public virtual void DropDatabase(String dbName)
        {
            throw new NotImplementedException();
        }

        // Can be moved to Model class
        public DataSet DeriveResultSets(DbCommand dbCommand)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);

            VsaiDB2Trace.FncEntry(830);
            // The command must have both a connection and command text; trace point 830/1 records
            // a rejection.
            if (dbCommand == null || dbCommand.Connection == null || dbCommand.CommandText == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: VSProvider.DeriveResultSets");
                VsaiDB2Trace.FncData(830, 1, "DeriveResultSets");
                throw new ArgumentException("DeriveResultSets");
            }
            DataSet dsResultSets = null;

            try
            {
                // This overload throws NotImplementedException in this class, and the catch below
                // turns that into VSProviderException, so this method works only in a provider
                // that overrides CreateConnection(DbConnection).
                VSConnection vsConn = CreateConnection(dbCommand.Connection);

                if (vsConn != null)
                {
                    string schemaName = null;
                    string speccoreName = null;
                    string coreName = null;
                    // The command text is split into identifiers, for example MYSCHEMA.MYPROC into
                    // two parts. When nothing is parsed, no lookup is made and dsResultSets stays
                    // null.
                    System.Collections.ArrayList parsedSpName = SQLIdentifierFormatter.ParseUserIdentifiers(dbCommand.CommandText);
                    if (parsedSpName != null && parsedSpName.Count > 0)
                    {
                        //If 2 identifiers, first item in the list must be schemaName and second coreName
                        if ((parsedSpName.Count == 2 &&null != parsedSpName[0] && parsedSpName[0].ToString().Length > 0 && parsedSpName[1] != null && parsedSpName[1].ToString().Length > 0))
                        {
                            // Two non-empty parts mean schema then procedure; the specific name is
                            // then looked up by schema, name and the command's parameter count.
                            schemaName = parsedSpName[0].ToString();
                            coreName = parsedSpName[1].ToString();
                            //Derive specific name
                            speccoreName = vsConn.ProceduresFolderProvider.GetSpecificName(schemaName,coreName, dbCommand.Parameters.Count);
                            if (speccoreName == null) //sometimes (zOS and AS400), db sp does not return specname assuming specname==core name - bug#446048
                                speccoreName = coreName;
                        }
                        //only procedure name?
                        else if (parsedSpName[0] != null && parsedSpName[0].ToString().Length > 0)
                        {
                            // With one usable part, or any other count whose first part is
                            // non-empty, that first part is taken as the procedure name and the
                            // schema is looked up through the cached model.
                            speccoreName = parsedSpName[0].ToString();

                            //Get schema
                            IBM.Data.Tools.VSCache.Model tempModel = IBM.Data.Tools.VSCache.Model.createMaster();
                            schemaName = tempModel.GetSchemaFromSpcName(speccoreName, vsConn);
                            if (schemaName == null)
                                schemaName = vsConn.DataConn.UserName.ToUpperInvariant(); //Connected using schemaName.core
                        }
                        //Get resultsets in dataset
                        dsResultSets = vsConn.ProceduresFolderProvider.DeriveResultSetsDS(schemaName, speccoreName);
                    }
                }
            }
            catch (System.Exception dbException)
            {
                // Any failure inside the lookup, including one from CreateConnection, is rethrown
                // as VSProviderException with trace point 830/2 holding the stack trace.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "DeriveResultSets failed:" + dbException);
                VsaiDB2Trace.FncData(830, 2, dbException.StackTrace);
                throw new VSProviderException("DeriveResultSets failed:", dbException);
            }
            // A null result is turned into an exception, so a caller never receives null from this
            // method.
            if (dsResultSets == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "DeriveResultSets returned null");
                VsaiDB2Trace.FncData(830, 3, "DeriveResultSets returned null");
                throw new VSProviderException("DeriveResultSets returned null");
            }
            // On success the number of tables in the DataSet is traced, once on each of the two
            // trace channels.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo, dsResultSets.Tables.Count.ToString());
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncData(830, 4, dsResultSets.Tables.Count.ToString());

            return dsResultSets;
        } // method DeriveResultSets

        /// <summary>
        /// The base version leaves vsCmd unchanged; derived providers fill in the parameters.
        /// </summary>
        public virtual void DeriveParameters(ref VSCommand vsCmd)
        {
            return;
        } // method DeriveParameters

        /// <summary>
        /// Return true if the exception is to do with password
        /// </summary>
        /// <param name="dbExp"></param>
        /// <returns></returns>
        public virtual bool IsPasswordError(System.Exception dbExp)
        {
            // The base version never treats an exception as a password error.
            return false;
        }

        /// <summary>
        /// Return true if exception is DbException. Any other providers to implement this if needed
        /// Return dbMessage - database returned message is the one included in DbException.NativeError.Message
        /// </summary>
        /// <param name="dbExp"></param>
        /// <param name="dbMessage"></param>
        /// <returns></returns>
        public virtual bool IsDbException(System.Exception dbExp, out string dbMessage)
        {
            // The base version recognizes no exception, so dbMessage is always null here.
            dbMessage = null;
            return false;
        }

        /// <summary>
        /// Set object quote prefix as blank
        /// Used by Modelling wizard. 
        /// </summary>
        public virtual void SetQuoteIgnore()
        {
            // Do nothing; 
        }

        /// <summary>
        /// Set object quote prefix as specified by provider writer
        /// Used by Modelling wizard. 
        /// </summary>
        public virtual void SetQuoteInclude()
        {
            // Do nothing;
        }
        /// <summary>
        /// These four adapter variants have no base implementation and throw until a provider
        /// overrides them.
        /// </summary>
        public virtual VSDataAdapter CreateDASetAllCommands(VSCommand vsSelectCommand)
        {
            throw new NotImplementedException();
        }

        public virtual VSDataAdapter CreateDASetInsertCommand(VSCommand vsSelectCommand)
        {
            throw new NotImplementedException();
        }

        public virtual VSDataAdapter CreateDASetDeleteCommand(VSCommand vsSelectCommand)
        {
            throw new NotImplementedException();
        }

        public virtual VSDataAdapter CreateDASetUpdateCommand(VSCommand vsSelectCommand)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only the select command is set, taken from the wrapped DbCommand; insert, update and
        /// delete commands are left as the factory created them.
        /// </summary>
        public virtual VSDataAdapter CreateDataAdapter(VSCommand vsSelectCommand)
        {
            DbDataAdapter dbDataAdapter = DbFactory.CreateDataAdapter();
            dbDataAdapter.SelectCommand = vsSelectCommand.DbCommandInst;
            return new VSDataAdapter(dbDataAdapter, this);
        } // method CreateDataAdapter

        /// <summary>
        /// Returns a database connection
        /// </summary>
        /// <returns></returns>
        public virtual System.Data.Common.DbConnection CreateDbConnection()
        {
            // Unlike CreateConnection(DataConn), this returns a bare factory connection with no
            // connection string applied.
            return DbFactory.CreateConnection();
        }

        public virtual DbType ConvertToDbType(String dbType)
        {
            throw new NotImplementedException();
        }

        public virtual ParameterDirection GetParamDirectionFromDatabaseStr(string databaseDirection)
        {
            ParameterDirection Params_Direction = ParameterDirection.Input;

            // Null or empty text throws ArgumentException before any matching is done.
            if (databaseDirection == null || databaseDirection.Length == 0)
            {
                throw new ArgumentException("GetParamDirectionFromDatabaseStr");
            }

            // Matching ignores case. OUT maps to Output and INOUT to InputOutput. IN and P map to
            // Input. RETURN, R and C map to ReturnValue. For example "inout" gives InputOutput,
            // while any other text, such as "OUTPUT", throws VSConnectionException.
            if (string.Compare("OUT", databaseDirection, true) == 0)
                Params_Direction = ParameterDirection.Output;
            else if (string.Compare("IN", databaseDirection, true) == 0)
                Params_Direction = ParameterDirection.Input;
            else if (string.Compare("RETURN", databaseDirection, true) == 0)
                Params_Direction = ParameterDirection.ReturnValue;
            else if (string.Compare("INOUT", databaseDirection, true) == 0)
                Params_Direction = ParameterDirection.InputOutput;
            else if (string.Compare("P", databaseDirection, true) == 0)
                Params_Direction = ParameterDirection.Input;
            else if (string.Compare("R", databaseDirection, true) == 0)
                Params_Direction = ParameterDirection.ReturnValue;
            else if (string.Compare("C", databaseDirection, true) == 0)
                Params_Direction = ParameterDirection.ReturnValue;
            else
                throw new VSConnectionException("Parameter Direction not recognized"); //Do not localize

            // Every path that reaches this line has assigned a direction in one of the branches
            // above, so the initial Input is never returned unchanged.
            return Params_Direction;
        }

        #endregion Public APIs

        #region Public Properties
        /// <summary>
        /// Lets a derived provider rename the connection property keys from their defaults.
        /// </summary>
        public String DatabaseProperty
        {
            get
            {
                return databaseProperty;
            }
            set
            {
                databaseProperty = value;
            }
        }
        public String UserIDProperty
        {
            get
            {
                return userIDProperty;
            }
            set
            {
                userIDProperty = value;
            }
        }
        public String PasswordProperty
        {
            get
            {
                return passwordProperty;
            }
            set
            {
                passwordProperty = value;
            }
        }
        #endregion Public Properties

        #region Features
        /// <summary>
        /// None of these capability checks has a base answer; each throws until a provider
        /// overrides it.
        /// </summary>
        public virtual bool DbEnumerationSupport()
        {
            throw new NotImplementedException();
        }

        public virtual bool DbDirectConnectSupport()
        {
            throw new NotImplementedException();
        }

        public virtual bool DbDiscoverySupport()
        {
            throw new NotImplementedException();
        }
        public virtual bool DbCreateDropDbSupport()
        {
            throw new NotImplementedException();
        }
        public virtual bool TestConn(string connStr, out string errString)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Setting this replaces the list IsFeatureSupported consults.
        /// </summary>
        public FeatureList<ProviderFeature> ListOfFeatures
        {
            get { return listOfFeatures; }
            set { listOfFeatures = value; }
        }
        public FeatureList<ModelFeature> ListOfModelFeatures
        {
            get { return listOfModelFeatures; }
            set { listOfModelFeatures = value; }
        }
        public FeatureList<DbType> ListOfDataTypeFeatures
        {
            get
            {
                return listOfDataTypeFeatures;
            }
            set
            {
                listOfDataTypeFeatures = value;
            }
        }

        public ListOfDataTypeInfo ListOfDataTypeInfoInst
        {
            get { return listOfDataTypeInfoInst; }
            set { listOfDataTypeInfoInst = value; }
        }
        public ListOfDatabaseTypeToDbType ListOfDatabaseTypeToDbTypeInst
        {
            get { return listOfDatabaseTypeToDbTypeInst; }
            set { listOfDatabaseTypeToDbTypeInst = value; }
        }
        public ListOfDatabaseTypeToDbTypeAsObject ListOfDatabaseTypeToDbTypeAsObjectInst
        {
            get { return listOfDatabaseTypeToDbTypeAsObjectInst; }
            set { listOfDatabaseTypeToDbTypeAsObjectInst = value; }
        }
        public ListOfDatabaseTypeToFrameworkType ListOfDatabaseTypeToFWTypeInst
        {
            get { return listOfDatabaseTypeToFWTypeInst; }
            set { listOfDatabaseTypeToFWTypeInst = value; }
        }
        /// <summary>
        /// Takes the available feature lists from the two managers, replacing the lists created
        /// with the fields, then loads the two type-name tables.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            ListOfModelFeatures = MExtensionManager.GetManager().GetAvailableFeatureList();
            ListOfFeatures = ProviderManager.GetManager().GetAvailableFeatureList();

            // Several spellings of one type, such as CHAR, CHARACTER and CHARACTER VARYING, all
            // map to DbType.String.
            this.ListOfDatabaseTypeToDbTypeInst.Add("CHAR", DbType.String);
            this.ListOfDatabaseTypeToDbTypeInst.Add("CHARACTER", DbType.String);
            this.ListOfDatabaseTypeToDbTypeInst.Add("CHARACTER VARYING", DbType.String);
            this.ListOfDatabaseTypeToDbTypeInst.Add("VARCHAR", DbType.String);
            this.ListOfDatabaseTypeToDbTypeInst.Add("CLOB", DbType.String);
            this.ListOfDatabaseTypeToDbTypeInst.Add("DATE", DbType.Date);
            // TIME maps to DbType.DateTime here, but to System.TimeSpan in the framework-type
            // table below.
            this.ListOfDatabaseTypeToDbTypeInst.Add("TIME", DbType.DateTime);
            this.ListOfDatabaseTypeToDbTypeInst.Add("TIMESTAMP", DbType.DateTime);
            this.ListOfDatabaseTypeToDbTypeInst.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, DbType.DateTimeOffset);
            this.ListOfDatabaseTypeToDbTypeInst.Add("INTEGER", DbType.Int32);
            this.ListOfDatabaseTypeToDbTypeInst.Add("SMALLINT", DbType.Int16);
            this.ListOfDatabaseTypeToDbTypeInst.Add("DECIMAL", DbType.Decimal);
            this.ListOfDatabaseTypeToDbTypeInst.Add("DOUBLE", DbType.Double);
            this.ListOfDatabaseTypeToDbTypeInst.Add("DOUBLE PRECISION", DbType.Double);
            this.ListOfDatabaseTypeToDbTypeInst.Add("GRAPHIC", DbType.Binary);
            this.ListOfDatabaseTypeToDbTypeInst.Add("GRAPHIC VARYING", DbType.Binary);
            this.ListOfDatabaseTypeToDbTypeInst.Add("REAL", DbType.Single);
            this.ListOfDatabaseTypeToDbTypeInst.Add("BLOB", DbType.Binary);

            // This table has fewer names than the DbType table; CHAR, CHARACTER VARYING, GRAPHIC
            // and DOUBLE PRECISION appear only there, and SINGLE appears only here.
            this.ListOfDatabaseTypeToFWTypeInst.Add("CHARACTER", "System.String");
            this.ListOfDatabaseTypeToFWTypeInst.Add("VARCHAR", "System.String");
            this.ListOfDatabaseTypeToFWTypeInst.Add("CLOB", "System.String");
            this.ListOfDatabaseTypeToFWTypeInst.Add("DATE", "System.DateTime");
            this.ListOfDatabaseTypeToFWTypeInst.Add("TIMESTAMP", "System.DateTime");
            this.ListOfDatabaseTypeToFWTypeInst.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, "System.DateTimeOffset");
            this.ListOfDatabaseTypeToFWTypeInst.Add("TIME", "System.TimeSpan");
            this.ListOfDatabaseTypeToFWTypeInst.Add("INTEGER", "System.Int32");
            this.ListOfDatabaseTypeToFWTypeInst.Add("SMALLINT", "System.Int16");
            this.ListOfDatabaseTypeToFWTypeInst.Add("DECIMAL", "System.Decimal");
            this.ListOfDatabaseTypeToFWTypeInst.Add("DOUBLE", "System.Double");
            this.ListOfDatabaseTypeToFWTypeInst.Add("REAL", "System.Single");
            this.ListOfDatabaseTypeToFWTypeInst.Add("SINGLE", "System.Single");
            // BLOB is mapped to a byte array.
            this.ListOfDatabaseTypeToFWTypeInst.Add("BLOB", "System.Byte[]");
        }
        /// <summary>
        /// Checks against the listOfFeatures field, so the answer reflects whatever list
        /// InitializeFeatureList or the setter last put there.
        /// </summary>
        public bool IsFeatureSupported(ProviderFeature feature)
        {
            return IsFeatureSupported<ProviderFeature>(listOfFeatures, feature);
        }
        public override void SignUpFeatureList()
        {
            // The base registration runs first, so the settings below take precedence for any
            // feature it also sets.
            base.SignUpFeatureList();

            // Tables, views, procedures, functions and XML schemas are marked supported;
            // connection, schema, schemas, tablespaces and both privilege kinds are marked not
            // supported.
            ListOfModelFeatures.SetFeature(ModelFeature.Tables, SupportEnum.Supported);
            ListOfModelFeatures.SetFeature(ModelFeature.Views, SupportEnum.Supported);
            ListOfModelFeatures.SetFeature(ModelFeature.Procedures, SupportEnum.Supported);
            ListOfModelFeatures.SetFeature(ModelFeature.Functions, SupportEnum.Supported);
            ListOfModelFeatures.SetFeature(ModelFeature.Connection, SupportEnum.NotSupported);
            ListOfModelFeatures.SetFeature(ModelFeature.Schema, SupportEnum.NotSupported);
            ListOfModelFeatures.SetFeature(ModelFeature.Schemas, SupportEnum.NotSupported);
            ListOfModelFeatures.SetFeature(ModelFeature.Tablespaces, SupportEnum.NotSupported);
            ListOfModelFeatures.SetFeature(ModelFeature.XmlSchemas, SupportEnum.Supported);
            ListOfModelFeatures.SetFeature(ModelFeature.Priviledge_User, SupportEnum.NotSupported);
            ListOfModelFeatures.SetFeature(ModelFeature.Priviledge_Group, SupportEnum.NotSupported);

            // All provider features set here are marked supported; PrimaryKey is set twice with
            // the same value.
            ListOfFeatures.SetFeature(ProviderFeature.Discovery, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.CurrentSchema, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Index, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Trigger, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Schema, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Filter, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.UniqueKey, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.ForeignKey, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.PrimaryKey, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.CheckConstraint, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.PrimaryKey, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.XmlSchemas, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Tablespaces, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Authorization, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Execute_SP, SupportEnum.Supported);

        }
        #endregion Features

        #region SPParams
        /// <summary>
        /// These hooks prepare commands for the IBMWS deploy, delete, redeploy, password, stop and
        /// start calls; in the base class they leave vsCmd untouched.
        /// </summary>
        public virtual void SetupParams_IBMWSDeploy(string dadxFileName, string dadxContent, VSConnection vsConn, ref VSCommand vsCmd)
        {
        } // method SetupParams_IBMWSDeploy

        public virtual void SetupParams_IBMWSDelete(string group, string fileName, VSConnection vsConn, ref VSCommand vsCmd)
        {
        } // method SetupParams_IBMWSDelete

        public virtual void SetupParams_IBMWSRedeploy(string dadxFileName, string dadxContent, string group, VSConnection vsConn, ref VSCommand vsCmd)
        {
        } // method SetupParams_IBMWSRedeploy

        public virtual void SetupParams_IBMWSUpdatePwd(string group, String pwd, VSConnection vsConn, ref VSCommand vsCmd)
        {
        }  // method SetupParams_IBMWSUpdatePwd

        public virtual void SetupParams_IBMWSStopApp(ref VSCommand vsCmd)
        {
        } // method setupParams for IBMWS - Stopping servlet app

        public virtual void SetupParams_IBMWSStartApp(ref VSCommand vsCmd)
        {
        } // method setupParams for IBMWS - Starting servlet app
        #endregion SPParams
    } // class VSProvider
    /// <summary>
    /// A concrete subclass that adds nothing, so it can be instantiated with every base behavior as
    /// written above.
    /// </summary>
    public class VSProviderDefault : VSProvider
    {
    } // class VSProviderDefault
} // namespace IBM.Data.Tools.Provider.Common
