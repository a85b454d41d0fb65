/*
 * Implements the table provider. It reads table metadata from the cache or the server as XML,
 * builds CREATE, DROP and COMMENT ON scripts from an ITable model, runs DDL, and updates the
 * explorer tree. Reads go through VSProviderObject helpers and through the per-kind providers held
 * by the connection (keys, indexes, triggers, constraints, privileges, options). Several methods
 * overwrite settings on those shared providers before delegating, and those settings stay in place
 * for whoever calls the provider next. Script generation is centred on constructCreateSQL. Its
 * helpers each return one clause and append any problems to the public validationErrors field,
 * which is cleared at the start and turned into a VSCreateDDLException at the end. Comment scripts
 * use the user's statement separator, or @ when none is configured.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Diagnostics;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using Microsoft.VisualStudio.Shell;






namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Provider for table objects, typed on ITable. Besides the base-class hooks it overrides, it
    /// reads and updates table data through server tasks and returns XML or readers for each kind
    /// of object embedded in a table.
    /// </summary>
    public class VSTable : VSProviderObject<ITable>
    {
        /// <summary>
        /// Placeholder for the default table space: a localized label wrapped in angle brackets.
        /// constructCreateSQL compares a table's TableSpace with it case-sensitively and emits no
        /// IN clause on a match. The field is static and not readonly, so an assignment changes it
        /// for every instance.
        /// </summary>
        public static string DEFAULT_TABLESPACE = "<" + CNLS.loadString("DEFAULT_TABLE_SPACE") + ">";

        /// <summary>
        /// Connection given to the constructor. In this class only the two GetComments overloads
        /// read it, to reach the constraint provider.
        /// </summary>
        private VSConnection vsConn = null;

        /// <summary>
        /// Collects user-facing validation messages while a CREATE script is built, each ending in
        /// CRLF. constructCreateSQL clears it first and its private helpers append to it. A
        /// non-empty value at the end becomes a VSCreateDDLException, so after a build it holds
        /// only that build's messages.
        /// </summary>
        public string validationErrors = "";

        #region Constructors

        /// <summary>
        /// Configures the base class for tables: the model type name, the cache element name (the
        /// text of ObjectType.TABLE), the model feature, and the TABSCHEMA and TABNAME result
        /// columns that hold schema and name. It also sets the localized folder label and prepares
        /// the filter.
        /// </summary>
        public VSTable(VSConnection vsConnection)
            : base(vsConnection)
        {
            ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Table";
            // The cache element name set here is what GetIndexes, GetTriggers and the index reader
            // copy onto the shared providers.
            VSCacheElementStr = ObjectType.TABLE.ToString();
            this.ObjectTypeVal = ObjectType.TABLE;
            this.SetModelFeatureType(ModelFeature.Tables);

            SchemaColumnName = "TABSCHEMA";
            NameColumnName = "TABNAME";
            FolderName = CNLS.loadString("TABLES");
            this.Filter.SetFilterInfo();
            this.vsConn = vsConnection;
        }

        #endregion


        #region Public Methods
        // Public Methods

        /// <summary>
        /// Tells whether the given datatype is identity or not
        /// </summary>
        /// <param name="str"></param>
        /// <returns>Boolean</returns>
        public virtual bool GetIdentityValue(string str)
        {
            // Returns false for every input. The method is virtual, so a derived provider can
            // answer otherwise.
            return false;
        }

        /// <summary>
        /// Executes the DB2 table function on the host to obtain the contents of the host table.
        /// </summary>
        /// <param name="schemaName">Schema name. Cannot be null or empty.</param>
        /// <param name="uniqueName">Table name. Cannot be null or empty.</param>
        /// <returns>Table contents</returns>
        /// <exception cref="VSProviderException">if error executing function on host</exception>
        public virtual DataTable ExecuteTable(string schemaName, string uniqueName)
        {
            // Both names must be non-empty. The check sits outside the try, so the caller receives
            // ArgumentException rather than VSProviderException.
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("ExecuteTable");
            }

            DataTable returnDataTable = null;
            try
            {
                // A server task reads the table contents synchronously. When the factory returns
                // no task, the method returns null.
                TaskServerDataAccess dao = new TaskServerDataAccess();
                TaskExecuteTable eet = dao.createTaskExecuteTable(schemaName, uniqueName,
                    VSServiceProvider.TaskManagerInst, VsConnectionInst);
                if (eet != null)
                {
                    string errorMsg = null;
                    // RunSync returns an array whose first element is cast to DataSet, and the
                    // first DataTable of that set is the result. A wrong type or an empty array
                    // throws inside the try.
                    DataSet rDS = (DataSet)eet.RunSync(out errorMsg)[0];
                    returnDataTable = rDS.Tables[0];
                }
            }
            catch (Exception e)
            {
                // Every failure inside the try, including those casts, surfaces as
                // VSProviderException with the original as inner exception.
                throw new VSProviderException("Error executing table", e);
            }

            return returnDataTable;
        }
        /// <summary>
        /// Runs the CREATE script. When ExecuteScript returns null or empty, the script counts as
        /// successful and the table is added to the explorer tree. Returns 0 if the script returned
        /// any text, the tree item id on success, and -1 if the tree step throws. A failure of the
        /// script itself becomes VSExecuteDDLException.
        /// </summary>
        public override int ExecuteCreateObject(ITable dbObject, string sql)
        {
            if (dbObject == null || sql == null || sql.Length == 0)
            {
                throw new ArgumentException("ExecuteCreateObject");
            }

            int index = 0;
            try
            {
                string ret = ExecuteScript(sql);
                if (ret == null || ret.Length == 0)
                {
                    try
                    {
                        // A model without a schema is given the connection's user name. The model
                        // object itself is changed before the tree step uses it.
                        if (dbObject.SchemaName == null || dbObject.SchemaName.Length == 0)
                        {
                            dbObject.SchemaName = VsConnectionInst.DataConn.UserName;
                        }
                        index = AddNodeToTree(dbObject.SchemaName, dbObject.Name);
                    }
                    catch { index = -1; }
                }
            }
            catch (Exception e)
            {
                throw new VSExecuteDDLException("Could not ExecuteCreateObject", e);
            }

            return index;
        }

        /// <summary>
        /// Same flow as ExecuteCreateObject for an ALTER. On an empty script result, the altered
        /// table's existing node is located by schema and name through AddNodeToTreeAlter instead
        /// of a node being created.
        /// </summary>
        public override int ExecuteAlterObject(ITable oldDbObject, ITable newDbObject, string sql)
        {
            if (oldDbObject == null || newDbObject == null)
            {
                throw new ArgumentException("ExecuteAlterObject");
            }

            int index = 0;
            try
            {
                string ret = ExecuteScript(sql);
                if (ret == null || ret.Length == 0)
                {
                    try
                    {
                        if (newDbObject.SchemaName == null || newDbObject.SchemaName.Length == 0)
                        {
                            newDbObject.SchemaName = VsConnectionInst.DataConn.UserName;
                        }
                        index = AddNodeToTreeAlter(newDbObject.SchemaName, newDbObject.Name);
                    }
                    catch { index = -1; }
                }
            }
            catch (Exception e)
            {
                throw new VSExecuteDDLException("Could not ExecuteAlterObject", e);
            }
            return index;
        }

        /// <summary>
        /// Creates a new object node in the hierarchy, gives it the table-object path and then
        /// calls PreRefresh. Returns 0 when no hierarchy instance is registered, so 0 also means
        /// nothing was done.
        /// </summary>
        public override int AddNodeToTree()
        {
            if (MExtensionFactory.hierInst != null)
            {
                int index = MExtensionFactory.hierInst.CreateObjectNode();
                MExtensionFactory.hierInst.SetNodePath(index, "/Connection/Tables/Table");
                PreRefresh();
                return index;

            }
            return 0;
        }

        /// <summary>
        /// Looks up the tree item for the table-object path and runs on it a fixed OLE command,
        /// given by a GUID and a command id. Returns that item id, or 0 when no hierarchy instance
        /// is registered.
        /// </summary>
        public override int AddNodeToTree(string schemaname, string uniquename)
        {
            if (MExtensionFactory.hierInst != null)
            {
                int index = MExtensionFactory.hierInst.GetItemIdFromNodePath("/Connection/Tables/Table");
                MExtensionFactory.hierInst.ExecuteCommand(index, new
                        OleCommand(
                        new Guid("5EFC7975-14BC-11cf-9B2B-00AA00573819"), 189));
                return index;
            }
            return 0;
        }

        /// <summary>
        /// Same as the parameterless AddNodeToTree except that PreRefresh is not called.
        /// </summary>
        public override int AddNodeToTreeAlter()
        {
            if (MExtensionFactory.hierInst != null)
            {
                int index = MExtensionFactory.hierInst.CreateObjectNode();
                MExtensionFactory.hierInst.SetNodePath(index, "/Connection/Tables/Table");
                return index;

            }
            return 0;
        }

        public override int AddNodeToTreeAlter(string schemaname, string uniquename)
        {
            if (MExtensionFactory.hierInst != null)
            {
                int index = MExtensionFactory.hierInst.GetItemIdFromNodePath("/Connection/Tables/Table__SE[@Schema = '" + schemaname + "' and @Name= '" + uniquename + "']");
                MExtensionFactory.hierInst.ExecuteCommand(index, new
                        OleCommand(
                        new Guid("5EFC7975-14BC-11cf-9B2B-00AA00573819"), 189));
                return index;
            }
            return 0;
        }


        /// <summary>
        /// Tells you about the Options for this table.
        /// </summary>
        /// <param name="schemaName">Schema name</param>
        /// <param name="uniqueName">Table name</param>
        /// <returns></returns>
        public override string GetOptions(string schemaName, string uniqueName)
        {
            // The option provider is shared through the connection. Its schema and name column
            // names are replaced with this provider's (TABSCHEMA, TABNAME) before the cached
            // option string is read, and they keep those values afterwards.
            VSOption tmp_OptionObjectProvider = VsConnectionInst.OptionObjectProvider;
            tmp_OptionObjectProvider.NameColumnName = this.NameColumnName;
            tmp_OptionObjectProvider.SchemaColumnName = this.SchemaColumnName;
            return getEmbeddedObjectsVSCacheStr(tmp_OptionObjectProvider, schemaName, uniqueName);
        }

        /// <summary>
        /// Updates the contents of an existing database table.
        /// </summary>
        /// <param name="schemaName">Schema name. Cannot be null or empty.</param>
        /// <param name="uniqueName">Table name. Cannot be null or empty.</param>
        /// <param name="dsToUpdate">New contents of table.</param>
        /// <exception cref="VSProviderException"/>
        public virtual void UpdateTable(string schemaName, string uniqueName, DataSet dsToUpdate)
        {
            // Both names and the data set are required. An error message from the task is reported
            // as a failure.
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0 ||
                dsToUpdate == null)
            {
                throw new ArgumentException("UpdateTable");
            }

            try
            {
                // The whole DataSet is handed to one server update task, which runs synchronously.
                TaskServerDataAccess dao = new TaskServerDataAccess();
                TaskUpdateTable eut = dao.createTaskUpdateTable(schemaName, uniqueName, dsToUpdate,
                    VSServiceProvider.TaskManagerInst, VsConnectionInst);
                if (eut != null)
                {
                    string errorMsg = null;
                    eut.RunSync(out errorMsg);
                    if (errorMsg != null && errorMsg.Length != 0)
                    {
                        throw new Exception(errorMsg);
                    }
                }
            }
            catch (Exception e)
            {
                throw new VSProviderException("Error updating table", e);
            }
        }

        /// <summary>
        /// Returns the table's privileges as an XML string. First the connection's shared privilege
        /// provider is switched to the PRIVILEGETABLE element and object type and to the TABSCHEMA
        /// and TABNAME columns. Those settings remain on the provider after the call.
        /// </summary>
        public virtual string GetPriv(string schemaName, string uniqueName)
        {
            VSPrivilege tmp_PriviligeTableObjectProvider = VsConnectionInst.PrivilegeTableObjectProvider;
            tmp_PriviligeTableObjectProvider.VSCacheElementColumnStr = ObjectType.PRIVILEGETABLE.ToString();
            tmp_PriviligeTableObjectProvider.ObjectTypeVal = ObjectType.PRIVILEGETABLE;
            tmp_PriviligeTableObjectProvider.SchemaColumnName = "TABSCHEMA";
            tmp_PriviligeTableObjectProvider.NameColumnName = "TABNAME";
            return getEmbeddedObjectsStr(tmp_PriviligeTableObjectProvider, schemaName, uniqueName);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Supplies the task that lists tables. If there is no filter, or its connection carries no
        /// filter info, a new VSFilter is built for this provider. Otherwise the existing filter
        /// only regenerates its XML before the task is created.
        /// </summary>
        protected override TaskGetObjects getGetObjectsTask()
        {
            if (Filter == null || Filter.DbObjectBase.VsConnectionInst == null
                || Filter.DbObjectBase.VsConnectionInst.ConnFilterInfo == null)
            {
                Filter = new VSFilter(this);
            }
            else
            {
                Filter.SetFilterInfo(); //prepares xmlstring
            }
            return TaskServer.createTaskGetTables(VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }

        /// <summary>
        /// Detail tasks are created per call for the given schema and name.
        /// </summary>
        protected override TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
        {
            return TaskServer.createTaskGetTableDetails(schemaName, uniqueName,
                VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }

        /// <summary>
        /// The source task for a table is the function-source task created for the same schema and
        /// name.
        /// </summary>
        protected override TaskGetRoutineSource getRoutineSourceTask(string schemaName, string uniqueName)
        {
            return TaskServer.createTaskGetFuncSource(schemaName, uniqueName,
                VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }

        /// <summary>
        /// Returns a command for DROP TABLE schema.name without running it. The statement is also
        /// posted to the output window. Empty names are written to both trace channels and
        /// rejected.
        /// </summary>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable, 1, "ArgumentException: GetDbObjectDrop");
                throw new ArgumentException("GetDbObjectDrop");
            }

            string stmt = "drop table ";

            // Both parts are formatted as model identifiers, not user identifiers as in the CREATE
            // script.
            string formatedSchemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
            string formatedUniqueName = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);

            string[] args = { stmt + formatedSchemaName + "." + formatedUniqueName };
            VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("TaskExecutingSQL", args));

            return GetSQLCommand(stmt + formatedSchemaName + "." + formatedUniqueName);
        }

        /// <summary>
        /// Create DDL for a table is the full script from constructCreateSQL, so this call can
        /// throw VSCreateDDLException.
        /// </summary>
        public override string GetCreateDDL(ITable dbObject)
        {
            return constructCreateSQL(dbObject);
        }

        /// <summary>
        /// Builds the whole CREATE script for a table model. It contains the CREATE TABLE statement
        /// with columns and inline key and check clauses, an optional IN table-space clause, and
        /// then index, trigger and privilege statements as far as the connection supports them.
        /// Null input or a null column list returns an empty string without error. Problems are
        /// collected instead of stopping the build; if any exist at the end, the method throws
        /// VSCreateDDLException carrying the messages and the partial script.
        /// </summary>
        public string constructCreateSQL(ITable dbObject)
        {
            string str = "";

            // Cleared on each build so that messages from an earlier build are not reported again.
            validationErrors = "";
            try
            {
                if (dbObject == null)
                {
                    return str;
                }

                ITable aTable = (dbObject);
                if (aTable == null || aTable.ListOfColumns == null)
                {
                    return str;
                }

                //obtain dataconn
                DataConn dataConn = ((dbObject).Parent) as DataConn;

                //obtain indexlist
                SortedList indexList = (dbObject).IndexListProp;

                //check table name
                if (!(StringUtil.bIsStringValid(aTable.Name)))
                {
                    // An invalid table name is recorded, but the build continues so that later
                    // problems are reported in the same pass.
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_TABLE_NAME") + "\r\n";
                }
                //Begin the SQL CREATE statement
                str = "CREATE TABLE " +
                    SQLIdentifierFormatter.CombineTheNames(
                    SQLIdentifierFormatter.FormatUserIdentifier(aTable.SchemaName),
                    SQLIdentifierFormatter.FormatUserIdentifier(aTable.Name), null) + " (";

                // Columns are visited in the key order of ListOfColumns. Each column renders its
                // own definition and reports a message through its out parameter. Example: columns
                // rendering ID INTEGER and NAME VARCHAR(10) build CRLF-tab ID INTEGER, CRLF-tab
                // NAME VARCHAR(10), with a trailing comma and space.
                IEnumerator itr = aTable.ListOfColumns.Keys.GetEnumerator();
                string tablecolumns = "";
                string actualcolumn = "";
                string validation = "";



                while (itr.MoveNext())
                {
                    ITableColumn aTC = (ITableColumn)aTable.ListOfColumns[itr.Current];
                    if (aTC != null)
                    {
                        actualcolumn = "";
                        // The column is given the connection from the table's parent DataConn, and
                        // it decides its own text and validation message.
                        actualcolumn = aTC.GetString(dataConn.VsConnInst, out validation);
                        if (actualcolumn != null && actualcolumn.Length != 0)
                        {
                            tablecolumns = tablecolumns + "\r\n\t" + actualcolumn + ", ";
                        }
                    }

                    // A column's message is kept whether or not the column produced any text.
                    if (validation != null && validation.Length != 0)
                    {
                        validationErrors = validationErrors + validation + "\r\n";
                    }
                    // Reset after each entry. GetString is not called for a null entry, and
                    // without the reset the previous column's message would be added a second
                    // time.
                    validation = "";


                }


                // With no columns, or no column yielding text, an error is recorded and nothing is
                // trimmed. Otherwise the last two characters (the trailing comma and space) are
                // removed, so the example above ends at NAME VARCHAR(10).
                if ((aTable.ListOfColumns.Count) <= 0 || !(StringUtil.bIsStringValid(tablecolumns)))
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_NO_COLUMNS") + "\r\n";
                }
                else
                {
                    tablecolumns = tablecolumns.Substring(0, (tablecolumns.Length) - 2);
                }
                str = str + tablecolumns;


                // Each key or constraint helper returns its clause already prefixed by a comma and
                // space, so it can follow the last column inside the parentheses. Example: ID
                // INTEGER, NAME VARCHAR(10) becomes ID INTEGER, NAME VARCHAR(10), <primary key
                // clause>.
                if (dataConn != null && dataConn.VsConnInst != null)
                {
                    string primarykeys = generateCreateStatement_ForPrimaryKey(dataConn, aTable);
                    if (StringUtil.bIsStringValid(primarykeys))
                    {
                        str = str + primarykeys;
                    }

                    string uniquekeys = generateCreateStatement_ForUniqueKeys(dataConn, aTable);
                    if (StringUtil.bIsStringValid(uniquekeys))
                    {
                        str = str + uniquekeys;
                    }

                    string foreignkeys = generateCreateStatement_ForForeignKeys(dataConn, aTable);
                    if (StringUtil.bIsStringValid(foreignkeys))
                    {
                        str = str + foreignkeys;
                    }

                    string constraints = generateCreateStatement_ForCheckConstraints(dataConn, aTable);
                    if (StringUtil.bIsStringValid(constraints))
                    {
                        str = str + constraints;
                    }
                }


                // The column list closes here. The table-space clause and all later statements
                // fall outside the table body.
                str = str + ")";
                // The IN clause is added only when all of these hold: the connection supports
                // schemas, a table space is set, it differs from the default placeholder
                // (case-sensitive comparison), and the trimmed platform name is not OS390.
                if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.Schema) && aTable.TableSpace != null && aTable.TableSpace.Length != 0 &&
                    String.Compare(aTable.TableSpace, DEFAULT_TABLESPACE, false) != 0 && !dataConn.DbPlatformName.Trim().Equals("OS390"))
                {
                    str = str + "\r\n\tIN " +
                          SQLIdentifierFormatter.FormatUserIdentifier(aTable.TableSpace);
                }


                // Index statements follow the table.
                if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.Index))
                {
                    string indexes = generateCreateStatement_ForIndexes(dataConn, aTable);
                    if (StringUtil.bIsStringValid(indexes))
                    {
                        // When the index text begins exactly with CREATE, two spaces, INDEX, a
                        // blank line and the statement separator are inserted before it. Text that
                        // starts any other way is appended unchanged.
                        if (indexes.IndexOf("CREATE  INDEX") == 0)
                        {
                            indexes = "\r\n\r\n" + Core.StatementSeparator + "\r\n" + indexes;
                        }
                        str = str + indexes;
                    }
                }

                // Triggers come before privileges, each only when the connection supports the
                // feature.
                string triggers = "";
                if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.Trigger))
                {
                    triggers = generateCreateStatement_ForTriggers(dataConn, aTable);
                    if (StringUtil.bIsStringValid(triggers))
                    {
                        str = str + triggers;
                    }
                }

                if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.Authorization))
                {
                    string privileges = generateGrantRevokeStatement_ForPrivileges(dataConn, aTable);
                    if (StringUtil.bIsStringValid(privileges))
                    {
                        str = str + privileges;
                    }
                }
            }

            catch (Exception e)
            {
                // Any unexpected exception during the build is traced and its message joins the
                // validation errors. It therefore reaches the caller through the
                // VSCreateDDLException below, together with whatever script was built up to that
                // point.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TableDesigner).TraceError, e.Message);
                VsaiDB2Trace.FncData(828, 1, e.Message);
                validationErrors = validationErrors + e.Message + "\r\n";
            }

            // The exception carries both the collected messages and the partial script in str.
            if (validationErrors != null && validationErrors.Length != 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TableDesigner).TraceError, validationErrors);
                VsaiDB2Trace.FncData(828, 2, validationErrors);
                throw new VSCreateDDLException(validationErrors, str);
            }

            VsaiDB2Trace.FncData(828, 3, str);
            return str;
        }

        /// <summary>
        /// Returns the primary-key clause as comma, space and the key's DDL. Returns an empty
        /// string when the feature is unsupported, the table has no key or key column list, or the
        /// key provider returns blank text.
        /// </summary>
        private string generateCreateStatement_ForPrimaryKey(DataConn dc, ITable tbl)
        {
            string PrimaryKeyStatement = "";
            string PrimaryKeyString = "";

            try
            {
                if (dc.VsConnInst.IsFeatureSupported(ProviderFeature.PrimaryKey)
                    && tbl.PrimaryKeyProp != null && tbl.PrimaryKeyProp.ListOfColumns != null)
                {
                    IPrimaryKey aPrimaryKey = tbl.PrimaryKeyProp;

                    VSPrimaryKey PrimaryKeyObjectProvider = dc.VsConnInst.PrimaryKeysObjectProvider;
                    if (PrimaryKeyObjectProvider != null && aPrimaryKey != null)
                    {
                        // The key's Parent is set to this table before its DDL is requested, since
                        // the provider is given only the key.
                        aPrimaryKey.Parent = (Core)tbl;
                        PrimaryKeyString = PrimaryKeyObjectProvider.GetCreateDDL(aPrimaryKey);
                        if (PrimaryKeyString != null && PrimaryKeyString.Trim().Length != 0)
                        {
                            PrimaryKeyStatement = PrimaryKeyStatement + ", " + PrimaryKeyString;
                        }
                    }
                }
            }
            catch (VSCreateDDLException createEx)
            {
                // A key DDL error adds a localized heading and the message to validationErrors.
                // The partial DDL from the exception is still appended, so the clause keeps its
                // place in the script. An exception with an empty message is ignored and gives no
                // clause.
                if (createEx.Message != null && createEx.Message.Length != 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIMARY_KEY_DEF") + "\r\n";
                    validationErrors = validationErrors + createEx.Message + "\r\n";
                    PrimaryKeyStatement = PrimaryKeyStatement + ", " + createEx.DDL;
                    VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForPrimaryKey, 1, createEx.Message);
                }
            }
            catch (Exception e)
            {
                // Other exceptions are only traced. The clause returned is whatever was built
                // before the failure.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForPrimaryKey, 2, e.StackTrace);
            }

            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForPrimaryKey, 3, PrimaryKeyStatement);
            return PrimaryKeyStatement;
        }

        /// <summary>
        /// Builds the inline unique-key clauses, skipping keys flagged DROP. The text starts with a
        /// comma and space, each key adds its DDL plus comma and space, and the last two characters
        /// are cut. Example: keys rendering U1 and U2 give , U1, U2. If every key is skipped, the
        /// remaining ', ' is cut to an empty string.
        /// </summary>
        private string generateCreateStatement_ForUniqueKeys(DataConn dc, ITable tbl)
        {
            string UniqueKeyStatement = "";
            string UniqueKeyString = "";
            string validation = "";

            try
            {
                if (dc.VsConnInst.IsFeatureSupported(ProviderFeature.UniqueKey)
                    && tbl.UniqueKeyListProp != null && tbl.UniqueKeyListProp.Count > 0)
                {
                    UniqueKeyStatement = UniqueKeyStatement + ", ";
                    for (int uniqueIndex = 0; uniqueIndex < tbl.UniqueKeyListProp.Count; uniqueIndex++)
                    {
                        // Each key has its own try, so one failing key does not stop the others.
                        // Its message is collected locally and its partial DDL still fills its
                        // slot in the list.
                        try
                        {
                            UniqueKeyString = "";
                            IUniqueKey aUniqueKey = tbl.UniqueKeyListProp.GetByIndex(uniqueIndex) as IUniqueKey;
                            // The ActionFlag string is compared with the enum member's name, not
                            // with a number.
                            if (!aUniqueKey.ActionFlag.Equals(ACTION_FLAG.DROP.ToString()))
                            {
                                VSUniqueKey UniqueKeyObjectProvider = dc.VsConnInst.UniqueKeysObjectProvider;
                                if (UniqueKeyObjectProvider != null && aUniqueKey != null)
                                {
                                    aUniqueKey.Parent = (Core)tbl;
                                    UniqueKeyString = UniqueKeyObjectProvider.GetCreateDDL(aUniqueKey);
                                    if (UniqueKeyString != null && UniqueKeyString.Trim().Length != 0)
                                    {
                                        UniqueKeyStatement = UniqueKeyStatement + UniqueKeyString + ", ";
                                    }
                                }
                            }
                        }

                        catch (VSCreateDDLException createEx4)
                        {
                            if (createEx4.Message != null && createEx4.Message.Length != 0)
                            {
                                validation = validation + createEx4.Message + "\r\n";
                                UniqueKeyStatement = UniqueKeyStatement + createEx4.DDL + ", ";
                            }
                        }
                    }

                    // Runs even when no key produced text, since the leading ', ' always provides
                    // the two characters to cut.
                    UniqueKeyStatement = UniqueKeyStatement.Substring(0, (UniqueKeyStatement.Length) - 2);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForUniqueKeys, 1, e.StackTrace);
            }

            // Messages collected from the keys enter validationErrors once, under a single
            // localized heading.
            if (validation != null && validation.Length != 0)
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_UNIQUE_KEY_DEF") + "\r\n";
                validationErrors = validationErrors + validation + "\r\n";
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForUniqueKeys, 2, validationErrors);
            }

            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForUniqueKeys, 3, UniqueKeyStatement);
            return UniqueKeyStatement;
        }

        /// <summary>
        /// Foreign-key clauses follow the same pattern as unique keys. DROP-flagged keys are
        /// skipped, each key's failure is caught on its own, partial DDL is kept, and messages are
        /// added once under the foreign-key heading.
        /// </summary>
        private string generateCreateStatement_ForForeignKeys(DataConn dc, ITable tbl)
        {
            string ForeignKeyStatement = "";
            string ForeignKeyString = "";
            string validation = "";

            try
            {
                if (dc.VsConnInst.IsFeatureSupported(ProviderFeature.ForeignKey)
                    && tbl.ForeignKeyListProp != null && tbl.ForeignKeyListProp.Count > 0)
                {
                    ForeignKeyStatement = ForeignKeyStatement + ", ";
                    for (int foreignIndex = 0; foreignIndex < tbl.ForeignKeyListProp.Count; foreignIndex++)
                    {
                        try
                        {
                            ForeignKeyString = "";
                            IForeignKey aForeignKey = tbl.ForeignKeyListProp.GetByIndex(foreignIndex) as IForeignKey;

                            if (!aForeignKey.ActionFlag.Equals(ACTION_FLAG.DROP.ToString()))
                            {
                                VSForeignKey ForeignKeyObjectProvider = dc.VsConnInst.ForeignKeysObjectProvider;
                                if (ForeignKeyObjectProvider != null && aForeignKey != null)
                                {
                                    aForeignKey.Parent = (Core)tbl;
                                    ForeignKeyString = ForeignKeyObjectProvider.GetCreateDDL(aForeignKey);
                                    if (ForeignKeyString != null && ForeignKeyString.Trim().Length != 0)
                                    {
                                        ForeignKeyStatement = ForeignKeyStatement + ForeignKeyString + ", ";
                                    }

                                }
                            }
                        }

                        catch (VSCreateDDLException createEx3)
                        {
                            if (createEx3.Message != null && createEx3.Message.Length != 0)
                            {
                                validation = validation + createEx3.Message + "\r\n";
                                ForeignKeyStatement = ForeignKeyStatement + createEx3.DDL + ", ";
                            }
                        }
                    }

                    ForeignKeyStatement = ForeignKeyStatement.Substring(0, (ForeignKeyStatement.Length) - 2);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForForeignKeys, 1, e.StackTrace);
            }

            if (validation != null && validation.Length != 0)
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_FOREIGN_KEY_DEF") + "\r\n";
                validationErrors = validationErrors + validation + "\r\n";
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForForeignKeys, 2, validationErrors);
            }

            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForForeignKeys, 3, ForeignKeyStatement);
            return ForeignKeyStatement;
        }

        /// <summary>
        /// Check-constraint clauses use the same comma-separated pattern, but iterate the
        /// constraint list by its keys and ignore action flags. With an empty list, the leading ',
        /// ' is cut back to an empty string.
        /// </summary>
        private string generateCreateStatement_ForCheckConstraints(DataConn dc, ITable tbl)
        {
            string ConstraintStatement = "";
            string ConstraintString = "";
            string validation = "";

            try
            {
                if (dc.VsConnInst.IsFeatureSupported(ProviderFeature.CheckConstraint)
                    && tbl.CheckConstraintListProp != null)
                {
                    IEnumerator constraintItr = tbl.CheckConstraintListProp.Keys.GetEnumerator();
                    ConstraintStatement = ConstraintStatement + ", ";

                    while (constraintItr.MoveNext())
                    {
                        try
                        {
                            ConstraintString = "";
                            IConstraint aConstraint = tbl.CheckConstraintListProp[constraintItr.Current] as IConstraint;

                            VSConstraint ConstraintObjectProvider = dc.VsConnInst.ConstraintsObjectProvider;
                            if (ConstraintObjectProvider != null && aConstraint != null)
                            {
                                ConstraintString = "";
                                aConstraint.Parent = (Core)tbl;
                                // Only named constraints are rendered. A constraint with a blank
                                // name yields no text and no message.
                                if (aConstraint.Name != null && aConstraint.Name.Trim().Length != 0)
                                {
                                    ConstraintString = ConstraintObjectProvider.GetCreateDDL(aConstraint);
                                }

                                if (ConstraintString != null && ConstraintString.Trim().Length != 0)
                                {
                                    ConstraintStatement = ConstraintStatement + ConstraintString + ", ";
                                }
                            }
                        }


                        catch (VSCreateDDLException createEx2)
                        {
                            if (createEx2.Message != null && createEx2.Message.Length != 0)
                            {
                                validation = validation + createEx2.Message + "\r\n";
                                ConstraintStatement = ConstraintStatement + createEx2.DDL + ", ";
                            }

                        }

                    }
                    // Two characters are always available to cut, because the leading comma and
                    // space were added before the loop.
                    ConstraintStatement = ConstraintStatement.Substring(0, (ConstraintStatement.Length) - 2);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForCheckConstraints, 1, e.StackTrace);
            }

            if (validation != null && validation.Length != 0)
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_CHECK_CONSTRAINT_DEF") + "\r\n";
                validationErrors = validationErrors + validation + "\r\n"; ;
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForCheckConstraints, 2, validationErrors);

            }
            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForCheckConstraints, 3, ConstraintStatement);
            return ConstraintStatement;
        }

        /// <summary>
        /// Hands the whole trigger list to the connection's trigger provider. A
        /// VSCreateDDLException adds its message, with no heading, and its partial DDL. Any other
        /// exception also adds its message, unlike the key helpers, so it too makes
        /// constructCreateSQL throw.
        /// </summary>
        private string generateCreateStatement_ForTriggers(DataConn dc, ITable tbl)
        {
            string TriggerStatement = "";
            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    VSTrigger aTriggerProvider = dc.VsConnInst.TriggerObjectProvider;
                    if (aTriggerProvider != null)
                    {
                        TriggerStatement = TriggerStatement +
                            aTriggerProvider.GenerateCreateStatement(tbl.ListOfTriggers);
                    }
                }
            }
            catch (VSCreateDDLException createEx1)
            {
                if (createEx1.Message != null && createEx1.Message.Length != 0)
                {
                    validationErrors = validationErrors + createEx1.Message + "\r\n";
                    TriggerStatement = TriggerStatement + createEx1.DDL;
                    VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForTrigger, 1, validationErrors);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, e.StackTrace);
                validationErrors = validationErrors + e.Message + "\r\n";
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForTrigger, 2, e.StackTrace);
            }

            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForTrigger, 3, TriggerStatement);
            return TriggerStatement;
        }

        /// <summary>
        /// Hands the whole index list to the connection's index provider. Only VSCreateDDLException
        /// is caught here. Other exceptions propagate to the catch in constructCreateSQL, which
        /// records their message.
        /// </summary>
        private string generateCreateStatement_ForIndexes(DataConn dc, ITable tbl)
        {
            string IndexStatement = "";
            string validation = "";

            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    VSIndex aIndexProvider = dc.VsConnInst.IndexObjectProvider;
                    if (aIndexProvider != null)
                    {
                        IndexStatement = IndexStatement +
                            aIndexProvider.GenerateCreateStatement(tbl.ListOfIndexes);
                    }
                }
            }
            catch (VSCreateDDLException createEx)
            {
                if (createEx.Message != null && createEx.Message.Length != 0)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IndexDesigner).TraceError, createEx.StackTrace);
                    validation = validation + createEx.Message + "\r\n";
                    // The partial index DDL is placed after a line break so that it starts a new
                    // line of the script.
                    IndexStatement = IndexStatement + "\r\n" + createEx.DDL;
                    VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForIndexes, 1, createEx.Message);
                }
            }

            if (validation != null && validation.Length != 0)
            {
                validationErrors = validationErrors + validation + "\r\n";
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForIndexes, 2, validationErrors);
            }

            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateCreateStatement_ForIndexes, 3, IndexStatement);
            return IndexStatement;
        }

        /// <summary>
        /// Asks the privilege provider for GRANT and REVOKE statements for the table's privilege
        /// list. DDL errors add a localized heading, the message and the partial text. Other
        /// exceptions are only traced, and the text built so far is returned.
        /// </summary>
        private string generateGrantRevokeStatement_ForPrivileges(DataConn dc, ITable tbl)
        {
            string PrivilegeStatement = "";

            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    VSPrivilege PrivilegeTableObjectProvider = dc.VsConnInst.PrivilegeTableObjectProvider;
                    if (PrivilegeTableObjectProvider != null)
                    {
                        PrivilegeStatement = PrivilegeStatement +
                            PrivilegeTableObjectProvider.GetGrantRevokeStatement(tbl.ListOfPrivileges, tbl);
                    }
                }
            }
            catch (VSCreateDDLException createEx0)
            {
                if (createEx0.Message != null && createEx0.Message.Length != 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + createEx0.Message + "\r\n";
                    PrivilegeStatement = PrivilegeStatement + createEx0.DDL;
                    VsaiDB2Trace.FncData(694, 1, validationErrors);
                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateGrantRevokeStatement_ForPrivileges, 2, e.StackTrace);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.AuthorizationView).TraceError, e.StackTrace);
            }

            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_generateGrantRevokeStatement_ForPrivileges, 3, PrivilegeStatement);
            return PrivilegeStatement;
        }

        /// <summary>
        /// A table's source text is its CREATE script. A null table is rejected before the build
        /// starts.
        /// </summary>
        public override string GetSource(ITable obj)
        {
            if (obj == null)
            {
                throw new ArgumentException("GetSource");
            }

            return GetCreateDDL(obj);
        }

        /// <summary>
        /// Builds the statements that drop the table: index drops, then trigger drops, then DROP
        /// TABLE schema.name. Returns an empty string for a null table, or when its Parent is not a
        /// DataConn with a connection.
        /// </summary>
        public override string GetDropDDL(ITable obj)
        {
            ITable aTable = (obj);
            string str = "";

            if (aTable == null)
            {
                return str;
            }

            //obtain dataconn
            DataConn dataConn = ((obj).Parent) as DataConn;

            if (dataConn != null && dataConn.VsConnInst != null)
            {
                if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.Index))
                {
                    // The index drop text comes from a helper that yields an empty string on any
                    // exception, so an index failure never blocks the table drop.
                    string indexes = generateDropStatement_ForIndexes(dataConn, aTable);
                    if (StringUtil.bIsStringValid(indexes))
                    {
                        str = str + indexes;
                    }
                }

                if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.Trigger))
                {
                    VSTrigger aTriggerProvider = dataConn.VsConnInst.TriggerObjectProvider;
                    // Trigger drops are requested only when at least one trigger is listed.
                    if (aTriggerProvider != null && aTable.ListOfTriggers != null && aTable.ListOfTriggers.Count > 0)
                    {
                        str = str + aTriggerProvider.GenerateDropStatement(aTable.ListOfTriggers);
                    }
                }

                // The names are joined as typed, so the server folds them as it does the CREATE
                // TABLE's, whose names are formatted as user identifiers.
                str = str + "DROP TABLE " + aTable.SchemaName + "." + aTable.Name;
            }
            return str;
        }

        /// <summary>
        /// Builds a drop script for display. It contains each index's drop source and each
        /// trigger's drop source, each group followed by the statement separator, and a DROP TABLE
        /// line behind the SQL comment marker --. The result is passed through
        /// VSProviderUtil.GenerateDrop.
        /// </summary>
        public override string GetDropSource(ITable obj)
        {
            if (obj == null)
            {
                throw new ArgumentException("GetDropSource");
            }

            ITable aTable = (obj);
            string str = "";

            if (aTable == null)
            {
                return str;
            }

            //obtain dataconn
            DataConn dataConn = ((obj).Parent) as DataConn;

            if (dataConn != null && dataConn.VsConnInst != null)
            {
                if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.Index))
                {
                    VSIndex aIndexProvider = dataConn.VsConnInst.IndexObjectProvider;
                    if (aIndexProvider != null && aTable.ListOfIndexes != null && aTable.ListOfIndexes.Count > 0)
                    {
                        foreach (IIndex aIndex in aTable.ListOfIndexes)
                        {
                            str = str + aIndexProvider.GetDropSource(aIndex);
                        }
                        // After the index block, the separator is added only when there is drop
                        // text.
                        if (str != null && str.Length != 0)
                        {
                            str = str + "\r\n" + Core.StatementSeparator + "\r\n";
                        }
                    }
                }

                if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.Trigger))
                {
                    VSTrigger aTriggerProvider = dataConn.VsConnInst.TriggerObjectProvider;
                    if (aTriggerProvider != null && aTable.ListOfTriggers != null && aTable.ListOfTriggers.Count > 0)
                    {
                        foreach (ITrigger aTrigger in aTable.ListOfTriggers)
                        {
                            str = str + aTriggerProvider.GetDropSource(aTrigger);
                        }
                        // After the trigger block, the separator is added whenever at least one
                        // trigger exists, even if the drop sources were empty.
                        str = str + "\r\n" + Core.StatementSeparator + "\r\n";
                    }
                }
                // Schema and name are joined by CombineTheNames without the user-identifier
                // formatting used in the CREATE script.
                str = str + "-- DROP TABLE " +
                    SQLIdentifierFormatter.CombineTheNames(aTable.SchemaName, aTable.Name, null);
            }
            return VSProviderUtil.GenerateDrop(str);
        }

        /// <summary>
        /// Every exception is swallowed. The statement is assigned only after the provider call
        /// returns, so a failure leaves it empty.
        /// </summary>
        private string generateDropStatement_ForIndexes(DataConn dc, ITable tbl)
        {
            string IndexStatement = "";

            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    VSIndex aIndexProvider = dc.VsConnInst.IndexObjectProvider;
                    if (aIndexProvider != null)
                    {
                        IndexStatement = IndexStatement +
                            aIndexProvider.GenerateDropStatement(tbl.ListOfIndexes);
                    }
                }
            }
            catch
            {
            }
            return IndexStatement;
        }

        /// <summary>
        /// Makes sure the table-list result has REMARKS and TBSPACE columns, which the rest of the
        /// provider can then read. DataColumnCollection.Add with only a name creates a string
        /// column. Existing rows receive a single space instead of DBNull. A null table is
        /// rejected.
        /// </summary>
        protected internal override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }

            if (dt.Columns["REMARKS"] == null)
            {
                dt.Columns.Add("REMARKS");
                if (dt.Columns["REMARKS"] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["REMARKS"] = " ";
                    }
                }
            }
            if (dt.Columns["TBSPACE"] == null)
            {
                dt.Columns.Add("TBSPACE");
                if (dt.Columns["TBSPACE"] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["TBSPACE"] = " ";
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same repair to the column-detail result, for the KEYSEQ and REMARKS columns.
        /// Existing rows receive an empty string in REMARKS.
        /// </summary>
        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }

            if (dt.Columns["KEYSEQ"] == null)
            {
                dt.Columns.Add("KEYSEQ");
                if (dt.Columns["KEYSEQ"] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Because the added column is a string column, each row stores the text
                        // -1.
                        dr["KEYSEQ"] = -1;
                    }
                }
            }
            if (dt.Columns["REMARKS"] == null)
            {
                dt.Columns.Add("REMARKS");
                if (dt.Columns["REMARKS"] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["REMARKS"] = "";
                    }
                }
            }
        }

        /// <summary>
        /// GetXmlDbObjectDetailsDeep is just like GetXmlDbObjectDetails, except
        /// that the returned schema is fully taking into account: i.e.
        /// the the cached XmlDoc file conforms to the database.
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="uniqueName"></param>
        /// <returns></returns>
        public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
        {
            // Both names and the cache element name are required. Each failure is traced with its
            // own code before the throw.
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetXmlDbObjectDetailsDeep, 1, "GetXmlDbObjectDetailsDeep");
                throw new ArgumentException("GetXmlDbObjectDetailsDeep");
            }

            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
            {
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetXmlDbObjectDetailsDeep, 2,
                    "GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
            }

            XmlDocument xmlDoc = new XmlDocument();
            // fixIdentifiers adjusts the names in place, so every later fetch uses the adjusted
            // names. The basic details XML is then loaded, and each supported kind of embedded
            // object is fetched and swapped into it.
            try
            {
                //Prepare data
                fixIdentifiers(ref schemaName, ref uniqueName);
                // First get the details
                string xmlStr = GetXmlDbObjectDetails(schemaName, uniqueName);
                xmlDoc.LoadXml(xmlStr);

                //Create a temporary xml doc
                XmlDocument localDoc = new XmlDocument();
                XmlNode delNode = null;

                //Obtain new lists for FK, PK, UK, Index, Trigger, Constraints
                XmlNode nodeToModify = xmlDoc.DocumentElement.SelectSingleNode(VSCacheElementStr);
                // The table element is looked up by the cache element name under the root. If it
                // is absent, the root itself receives the embedded lists.
                if (nodeToModify == null)
                {
                    nodeToModify = xmlDoc.DocumentElement;
                }

                if (nodeToModify == null)
                {
                    throw new VSGetObjectDetailsException("Could not GetXmlDbObjectDetailsDeep");
                }

#region Primary KEY
                // For each kind, any existing child of the same name (here PRIMARYKEYS) is removed
                // before the freshly fetched list is appended. Repeated calls therefore replace a
                // list instead of duplicating it. The appended node is the root element of the
                // fetched XML, imported into this document.
                if (VsConnectionInst.IsFeatureSupported(ProviderFeature.PrimaryKey))
                {
                    string pks = GetPrimaryKeys(schemaName, uniqueName);
                    // The first list loads into the temporary document created above. Each later
                    // kind starts from a new XmlDocument so that a second root element is never
                    // loaded into the same document.
                    localDoc.LoadXml(pks);

                    XmlNode oldNode = nodeToModify.SelectSingleNode("PRIMARYKEYS");
                    if (oldNode != null)
                    {
                        nodeToModify.RemoveChild(oldNode);
                    }
                    delNode = xmlDoc.ImportNode(localDoc.DocumentElement, true);
                    nodeToModify.AppendChild(delNode);
                }
#endregion
#region Foreign KEY
                // Foreign keys replace any FOREIGNKEYS child in the same way.
                if (VsConnectionInst.IsFeatureSupported(ProviderFeature.ForeignKey))
                {
                    string fks = GetForeignKeys(schemaName, uniqueName);
                    localDoc = new XmlDocument();
                    localDoc.LoadXml(fks);

                    XmlNode oldNode = nodeToModify.SelectSingleNode("FOREIGNKEYS");
                    if (oldNode != null)
                    {
                        nodeToModify.RemoveChild(oldNode);
                    }
                    delNode = xmlDoc.ImportNode(localDoc.DocumentElement, true); ;
                    nodeToModify.AppendChild(delNode);
                }
#endregion
#region Unique KEY
                // Unique keys replace any UNIQUEKEYS child in the same way.
                if (VsConnectionInst.IsFeatureSupported(ProviderFeature.UniqueKey))
                {
                    string uks = GetUniqueKeys(schemaName, uniqueName);
                    localDoc = new XmlDocument();
                    localDoc.LoadXml(uks);

                    XmlNode oldNode = nodeToModify.SelectSingleNode("UNIQUEKEYS");
                    if (oldNode != null)
                    {
                        nodeToModify.RemoveChild(oldNode);
                    }
                    delNode = xmlDoc.ImportNode(localDoc.DocumentElement, true); ;
                    nodeToModify.AppendChild(delNode);
                }
#endregion

#region Index
                // Any failure while fetching or loading indexes is swallowed. The call then
                // continues without a refreshed index list instead of failing as a whole.
                if (VsConnectionInst.IsFeatureSupported(ProviderFeature.Index))
                {
                    //Fix defect 80305which was happening on hosts without any indexes
                    try
                    {
                        string ids = GetIndexes(schemaName, uniqueName);
                        localDoc = new XmlDocument();
                        localDoc.LoadXml(ids);

                        XmlNode oldNode = nodeToModify.SelectSingleNode("INDEXS");
                        if (oldNode != null)
                        {
                            nodeToModify.RemoveChild(oldNode);
                        }
                        delNode = xmlDoc.ImportNode(localDoc.DocumentElement, true); ;
                        nodeToModify.AppendChild(delNode);
                    }
                    catch
                    { }
                }
#endregion
#region Trigger
                // Triggers replace any TRIGGERS child in the same way.
                if (VsConnectionInst.IsFeatureSupported(ProviderFeature.Trigger))
                {
                    string tgs = GetTriggers(schemaName, uniqueName);
                    localDoc = new XmlDocument();
                    localDoc.LoadXml(tgs);
                    XmlNode oldNode = nodeToModify.SelectSingleNode("TRIGGERS");
                    if (oldNode != null)
                    {
                        nodeToModify.RemoveChild(oldNode);
                    }
                    delNode = xmlDoc.ImportNode(localDoc.DocumentElement, true); ;
                    nodeToModify.AppendChild(delNode);
                }
#endregion
#region CONSTRAINT
                if (VsConnectionInst.IsFeatureSupported(ProviderFeature.CheckConstraint))
                {
                    string cnts = GetConstraints(schemaName, uniqueName);
                    localDoc = new XmlDocument();
                    localDoc.LoadXml(cnts);
                    // Constraint rows are merged before import, so a constraint whose text is
                    // spread over several rows appears once.
                    checkXmlConstraints(localDoc);
                    XmlNode oldNode = nodeToModify.SelectSingleNode("CONSTRAINTS");
                    if (oldNode != null)
                    {
                        nodeToModify.RemoveChild(oldNode);
                    }
                    delNode = xmlDoc.ImportNode(localDoc.DocumentElement, true); ;
                    nodeToModify.AppendChild(delNode);
                }
#endregion
#region PRIVILEGES
                // GetPriv can return null. The privilege list is then left as it was.
                if (VsConnectionInst.IsFeatureSupported(ProviderFeature.Authorization))
                {
                    string priv = GetPriv(schemaName, uniqueName);
                    if (priv != null)
                    {
                        localDoc = new XmlDocument();
                        localDoc.LoadXml(priv);
                        XmlNode oldNode = nodeToModify.SelectSingleNode("PRIVILEGETABLES");
                        if (oldNode != null)
                        {
                            nodeToModify.RemoveChild(oldNode);
                        }
                        delNode = xmlDoc.ImportNode(localDoc.DocumentElement, true); ;
                        nodeToModify.AppendChild(delNode);
                    }
                }
#endregion
            }
            catch (Exception e)
            {
                // Any other failure, including malformed XML from a provider, becomes
                // VSGetObjectDetailsException.
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetXmlDbObjectDetailsDeep, 3, e.StackTrace);
                throw new VSGetObjectDetailsException("Could not GetXmlDbObjectDetailsDeep", e);
            }

            // The result is wrapped in a NewDataSet root unless it already starts with that tag.
            // Example: <X>…</X> becomes <NewDataSet><X>…</X></NewDataSet>.
            string tstr = xmlDoc.OuterXml;
            if (tstr != null && tstr.Length != 0)
            {
                if (!tstr.StartsWith("<NewDataSet>"))
                {
                    tstr = "<NewDataSet>" + tstr + "</NewDataSet>";
                }
            }
            return tstr;
        }

        /// <summary>
        /// Merges CONSTRAINT elements that describe the same constraint, meaning their trimmed
        /// CONSTNAME, TABSCHEMA and TABNAME are all equal. The TEXT of each later match is appended
        /// to the first match in document order, and the later element is removed from the root.
        /// Example: two C1 rows with TEXT 'A &gt; 0 AND ' and 'B &lt; 5' become one C1 with 'A &gt;
        /// 0 AND B &lt; 5'. Each element must have all four child elements.
        /// </summary>
        private void checkXmlConstraints(XmlDocument docKeys)
        {
            XmlNodeList nodesConstraints = docKeys.SelectNodes("//CONSTRAINT");
            XmlNode node1 = null;
            XmlNode node2 = null;
            for (int i = 0; i < nodesConstraints.Count; i++)
            {
                node1 = nodesConstraints.Item(i);
                // An element already merged into an earlier one has no parent, so it is skipped as
                // the base of a merge.
                if (node1.ParentNode == null)
                {
                    continue;
                }
                for (int j = i + 1; j < nodesConstraints.Count; j++)
                {
                    node2 = nodesConstraints.Item(j);
                    if (node1.SelectSingleNode("CONSTNAME").InnerText.Trim().Equals(node2.SelectSingleNode("CONSTNAME").InnerText.Trim()) &&
                        node1.SelectSingleNode("TABSCHEMA").InnerText.Trim().Equals(node2.SelectSingleNode("TABSCHEMA").InnerText.Trim()) &&
                         node1.SelectSingleNode("TABNAME").InnerText.Trim().Equals(node2.SelectSingleNode("TABNAME").InnerText.Trim()))
                    {
                        // The text is concatenated exactly as stored, with no separator added, so
                        // any spacing between parts must already be in the rows.
                        node1.SelectSingleNode("TEXT").InnerText += node2.SelectSingleNode("TEXT").InnerText;
                        docKeys.DocumentElement.RemoveChild(node2);
                    }
                }
            }
        }


        /// <summary>
        /// Builds COMMENT ON statements for a new table. It produces one statement for the table
        /// comment, one grouped statement for all commented columns, and the constraint provider's
        /// text for each commented check constraint. Each statement is followed by the separator.
        /// The result stays null when nothing has a comment, because concatenating onto a null
        /// string yields just the added text.
        /// </summary>
        public override string GetComments(ITable dbObject)
        {
            string comments = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
                VsaiDB2Trace.FncEntry((int)TraceId.ProviderCommon_VSTable_GetComments_1);

                ITable dbTable = (dbObject);

                if (dbTable == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Table object is null ");
                    VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetComments_1, 1, "Table object is null ");
                    return null;
                }
                string separator = null;
                // The user's separator setting is used when available. Otherwise @ is the
                // separator.
                if (!UserSettingsUtil.getStatementSeparator(out separator))
                {
                    separator = "@";
                }
                if (dbTable.Comment != null && dbTable.Comment.Trim().Length != 0)
                {
                    comments += getCommentForATable(dbTable, separator);
                }
                // A null column list, or further down a null constraint list, makes the whole
                // result null and discards any statements already built.
                if (dbTable.ListOfColumns == null)
                {
                    return null;
                }
                string columncomments = null;
                IEnumerator itr = dbTable.ListOfColumns.Keys.GetEnumerator();

                while (itr.MoveNext())
                {
                    ITableColumn aTableColumn = (ITableColumn)dbTable.ListOfColumns[itr.Current];

                    if (aTableColumn != null && aTableColumn.Comment != null && aTableColumn.Comment.Trim().Length != 0)
                    {
                        columncomments += getCommentForAColumn(aTableColumn);
                    }
                }
                // Example: columns A and B with comments x and y give A IS 'x', B IS 'y', followed
                // by a comma and space, which is cut. That text is then wrapped as a separator
                // line, COMMENT ON  <table> (A IS 'x', B IS 'y'), and a closing separator line.
                // The table name comes from CombineTheNames, and the double space after ON is part
                // of the literal.
                if (columncomments != null)
                {
                    columncomments = columncomments.Substring(0, columncomments.Length - 2);
                    columncomments = "\r\n" + separator + "\r\n" + "COMMENT ON  " + SQLIdentifierFormatter.CombineTheNames(dbTable.SchemaName, dbTable.Name, null) + " (" + columncomments + ")";
                    comments += columncomments + "\r\n" + separator + "\r\n";
                }
                if (dbTable.CheckConstraintListProp == null)
                {
                    return null;
                }
                string constraintComments = null;
                IEnumerator itrConstratint = dbTable.CheckConstraintListProp.Keys.GetEnumerator();

                while (itrConstratint.MoveNext())
                {
                    IConstraint aCheckConstraint = (IConstraint)dbTable.CheckConstraintListProp[itrConstratint.Current];

                    // Constraint comments are not trimmed before the emptiness check, unlike
                    // column comments, so a comment made only of spaces is still passed on. A null
                    // result from the constraint provider is skipped.
                    if (aCheckConstraint != null && aCheckConstraint.Comment != null && aCheckConstraint.Comment.Length != 0)
                    {
                        string constComment = vsConn.ConstraintsObjectProvider.GetComments(aCheckConstraint);
                        if (constComment != null)
                        {
                            constraintComments += constComment;
                        }
                    }
                }

                if (constraintComments != null)
                {
                    comments += constraintComments;
                }
            }
            catch (Exception e)
            {
                // Failures are traced and swallowed, and the comments built so far are returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Error in code generation for comments");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, e.Message);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetComments_1, 2, e.Message);
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, comments);
            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetComments_1, 3, comments);
            return comments;
        }

        /// <summary>
        /// For an alter, a comment is emitted only for columns and constraints whose comment
        /// changed (flag NONE, or ALTER for a column), or for new ones (flag CREATE) that have a
        /// comment. Items with other flags are skipped.
        /// </summary>
        public override string GetComments(ITable oldDbObject, ITable newDbObject)
        {
            string comments = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
                VsaiDB2Trace.FncEntry((int)TraceId.ProviderCommon_VSTable_GetComments_1);

                ITable oldDbTable = (oldDbObject);
                ITable newDbTable = (newDbObject);

                // Both models are required. A null for either gives a null result.
                if (oldDbTable == null || newDbTable == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Table object is null ");
                    VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetComments_1, 4, "Table object is null ");
                    return null;
                }
                string separator = null;
                if (!UserSettingsUtil.getStatementSeparator(out separator))
                {
                    separator = "@";
                }
                // The table comment statement is emitted only when IsPropertyChanged reports a
                // difference between the old and the new comment.
                if (UIUtilities.IsPropertyChanged(oldDbTable.Comment, newDbTable.Comment))
                {
                    comments += getCommentForATable(newDbTable, separator);
                }
                if (newDbTable.ListOfColumns == null)
                {
                    return null;
                }
                string columncomments = null;
                IEnumerator itr = newDbTable.ListOfColumns.Keys.GetEnumerator();

                while (itr.MoveNext())
                {
                    ITableColumn newTableColumn = (ITableColumn)newDbTable.ListOfColumns[itr.Current];
                    bool gCommentFlag = false;
                    if (newTableColumn != null)
                    {
                        // Columns flagged NONE or ALTER are treated as existing and are matched to
                        // the old model with ContainsMatch. The value it returns is used as a key
                        // of the old sorted list, converted to an index with IndexOfKey and read
                        // with GetByIndex. An existing column with no match in the old model gets
                        // no comment.
                        if (newTableColumn.ActionFlag.Equals(ACTION_FLAG.NONE.ToString()) || newTableColumn.ActionFlag.Equals(ACTION_FLAG.ALTER.ToString()))
                        {
                            int ccolPos = -1;
                            BravoZa.Core.ContainsMatch(oldDbTable.ListOfColumns, newTableColumn, out ccolPos);
                            ITableColumn oldTableColumn = null;
                            if (ccolPos >= 0)
                            {
                                oldTableColumn = oldDbTable.ListOfColumns.GetByIndex(oldDbTable.ListOfColumns.IndexOfKey(ccolPos)) as ITableColumn;
                                if (oldTableColumn != null && UIUtilities.IsPropertyChanged(oldTableColumn.Comment, newTableColumn.Comment))
                                {
                                    gCommentFlag = true;
                                }
                            }
                        }
                        else if (newTableColumn.ActionFlag.Equals(ACTION_FLAG.CREATE.ToString()) && newTableColumn.Comment != null && newTableColumn.Comment.Length != 0)
                        {
                            // New columns get a comment statement only when they have a non-empty
                            // comment. Columns flagged DROP or REORDER never do.
                            gCommentFlag = true;
                        }
                        if (gCommentFlag)
                        {
                            columncomments += getCommentForAColumn(newTableColumn);
                        }
                    }
                }
                if (columncomments != null)
                {
                    // The grouped column statement is trimmed and wrapped exactly as in the
                    // single-table overload.
                    columncomments = columncomments.Substring(0, columncomments.Length - 2);
                    columncomments = "\r\n" + separator + "\r\n" + "COMMENT ON  " + SQLIdentifierFormatter.CombineTheNames(newDbTable.SchemaName, newDbTable.Name, null) + " (" + columncomments + ")";
                    comments += columncomments + "\r\n" + separator + "\r\n";
                }
                if (newDbTable.CheckConstraintListProp == null)
                {
                    return null;
                }
                string constraintComments = null;
                IEnumerator itrConstratint = newDbTable.CheckConstraintListProp.Keys.GetEnumerator();

                while (itrConstratint.MoveNext())
                {
                    IConstraint aCheckConstraint = (IConstraint)newDbTable.CheckConstraintListProp[itrConstratint.Current];
                    bool gCommentFlag = false;
                    if (aCheckConstraint != null)
                    {
                        // For constraints only the NONE flag counts as existing, so an
                        // ALTER-flagged constraint gets no comment here.
                        if (aCheckConstraint.ActionFlag.Equals(ACTION_FLAG.NONE.ToString()))
                        {
                            int cPos = -1;
                            BravoZa.Core.ContainsMatch(oldDbTable.CheckConstraintListProp, aCheckConstraint, out cPos);
                            IConstraint oldConstraint = null;
                            if (cPos >= 0)
                            {
                                oldConstraint = oldDbTable.CheckConstraintListProp.GetByIndex(oldDbTable.CheckConstraintListProp.IndexOfKey(cPos)) as IConstraint;
                                if (oldConstraint != null && UIUtilities.IsPropertyChanged(oldConstraint.Comment, aCheckConstraint.Comment))
                                {
                                    gCommentFlag = true;
                                }
                            }
                        }
                        else if (aCheckConstraint.ActionFlag.Equals(ACTION_FLAG.CREATE.ToString()) && aCheckConstraint.Comment != null && aCheckConstraint.Comment.Length != 0)
                        {
                            gCommentFlag = true;
                        }
                        if (gCommentFlag)
                        {
                            string constComment = vsConn.ConstraintsObjectProvider.GetComments(aCheckConstraint);
                            if (constComment != null)
                            {
                                constraintComments += constComment;
                            }
                        }
                    }
                }

                if (constraintComments != null)
                {
                    comments += constraintComments;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Error in code generation for comments");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, e.Message);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetComments_1, 5, e.StackTrace);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, comments);
            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetComments_1, 6, comments);
            return comments;
        }

        /// <summary>
        /// Returns one column entry such as NAME IS 'text', ending in a comma and space that the
        /// callers cut from the last entry. The column name is used as stored; only the comment
        /// goes through FormatUserComment. Null input gives null.
        /// </summary>
        private string getCommentForAColumn(ITableColumn col)
        {
            string strColumn = null;
            if (col == null)
            {
                return strColumn;
            }
            strColumn += col.Name + " IS '" + SQLIdentifierFormatter.FormatUserComment(col.Comment) + "', ";
            return strColumn;
        }

        /// <summary>
        /// Returns COMMENT ON TABLE &lt;schema.name&gt; IS '&lt;comment&gt;', then a line holding
        /// the separator, with the comment passed through FormatUserComment.
        /// </summary>
        private string getCommentForATable(ITable tbl, string seperator)
        {
            string strTable = null;
            if (tbl == null && seperator == null)
            {
                return strTable;
            }
            strTable += "COMMENT ON TABLE " + SQLIdentifierFormatter.CombineTheNames(tbl.SchemaName, tbl.Name, null) + " IS '" +
                SQLIdentifierFormatter.FormatUserComment(tbl.Comment) + "'\r\n" + seperator + "\r\n";
            return strTable;
        }

        /// <summary>
        /// Returns a table's XML together with its column details. The cache is tried first; on a
        /// miss, the table row is queried and serialized. If that XML lacks a column block, the
        /// details come from the detail cache or a fresh query and are imported under the table
        /// element. Errors inside the try are rethrown as VSGetObjectDetailsException.
        /// </summary>
        public override string GetXmlDbObjectDetails(string schemaName, string uniqueName)
        {
            string xmlString = null;

            // The argument check and the cache-element check run before the try, so they throw
            // ArgumentException and VSGetObjectDetailsException directly.
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0 )
            {

                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetXmlDbObjectDetails, 1, "GetXmlDbObjectDetailsDeep");
                throw new ArgumentException("GetXmlDbObjectDetailsDeep");
            }

            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
            {
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetXmlDbObjectDetails, 2, "GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                VSCommand aVSCommand = null;
                DataTable dt = null;
                DataSet ds = null;

                xmlString = GetStringFromVSCache(schemaName, uniqueName);

                if (xmlString == null)
                {
                    // On a cache miss the row's DataTable is renamed to the cache element name and
                    // serialized through its own DataSet, or through a new one when it has none.
                    aVSCommand = GetDbObject(schemaName, uniqueName);
                    dt = aVSCommand.GetDataTable();
                    dt.TableName = VSCacheElementStr;

                    // A query that finds no row for the table is an error, not an empty result.
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        throw new VSGetObjectDetailsException("GetDbObject returned no info: schemaName:" +
                            schemaName + " uniqueName:" + uniqueName);
                    }

                    if (dt.DataSet == null)
                    {
                        ds = new DataSet();
                        ds.Tables.Add(dt);
                        xmlString = ds.GetXml();
                    }
                    else
                    {
                        xmlString = dt.DataSet.GetXml();
                    }
                }

                xmlDoc.LoadXml(xmlString);

                // Looks for the column block at the path <col>S/<col> under the root, where <col>
                // is VSCacheElementColumnStr. Example: COLUMN gives COLUMNS/COLUMN, the same shape
                // as the DataSet named COLUMNS holding a table named COLUMN that is built below.
                XmlNode cn = xmlDoc.DocumentElement.SelectSingleNode(VSCacheElementColumnStr + "S/" + VSCacheElementColumnStr);
                if (cn == null)
                {
                    xmlString = GetStringDetailsFromVSCache(schemaName, uniqueName);
                    if (xmlString == null || xmlString.Length == 0)
                    {
                        // Progress messages go to the output window. A failure to post them is
                        // ignored, so it cannot stop the fetch.
                        string[] args = { FolderName, schemaName + "." + uniqueName, VsConnectionInst.DataConn.ConnectionName };
                        try
                        {
                            VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GettingDetailsFromDatabase", args));
                        }
                        catch { }

                        aVSCommand = GetDbObjectDetails(schemaName, uniqueName);
                        dt = aVSCommand.GetDataTable();
                        dt.TableName = "COLUMN";
                        if (dt == null)
                        {
                            throw new VSGetObjectDetailsException("GetDbObjectDetails returned no info: schemaName:" +
                                schemaName + " uniqueName:" + uniqueName);
                        }

                        string[] args2 = { FolderName };
                        try
                        {
                            VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", args2));
                        }
                        catch { }

                        // The details are wrapped in a DataSet named COLUMNS whose table is named
                        // COLUMN, which gives the COLUMNS/COLUMN shape searched for above.
                        ds = new DataSet("COLUMNS");
                        ds.Tables.Add(dt);
                        xmlString = ds.GetXml();
                    }

                    // The column block is attached to the table element under NewDataSet, or to
                    // the root when there is none. The whole combined document then becomes the
                    // result.
                    XmlNode n = xmlDoc.SelectSingleNode("NewDataSet/" + VSCacheElementStr);
                    if (n == null)
                    {
                        n = xmlDoc.DocumentElement;
                    }
                    if (n == null)
                    {
                        throw new VSGetObjectDetailsException(
                            "GetXmlDbObjectDetails: Could not find node: xmlDoc.DocumentElement");
                    }

                    XmlDocument xmlDoc2 = new XmlDocument();
                    xmlDoc2.LoadXml(xmlString);
                    XmlNode cn2 = xmlDoc.ImportNode(xmlDoc2.DocumentElement, true);
                    if (cn2 == null)
                    {
                        throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: Could not import node");
                    }

                    n.AppendChild(cn2);
                    xmlString = xmlDoc.OuterXml;

                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetXmlDbObjectDetails, 3, e.Message);
                throw new VSGetObjectDetailsException("Could not GetXmlDbObjectDetails", e);

            }

            VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetXmlDbObjectDetails, 4, xmlString);
            return xmlString;
        }


        /// <summary>
        /// Each GetDataReader method hands the connection's provider for one embedded kind, here
        /// primary keys, to getEmbeddedObjects with this table's schema and name. Any failure is
        /// traced and rethrown as VSProviderException naming schema:name.
        /// </summary>
        public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderPrimaryKeys(string schemaName, string uniqueName)
        {
            try
            {
                VSDbProviderObjectBase tmp_PrimaryKeysObjectProvider = VsConnectionInst.PrimaryKeysObjectProvider;
                return getEmbeddedObjects(tmp_PrimaryKeysObjectProvider, schemaName, uniqueName);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    e.Message);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetDataReaderPrimaryKeys, 1, e.Message);
                throw new VSProviderException("GetDataReaderPrimaryKeys failed: " +
                    schemaName + ":" + uniqueName, e);
            }
        }

        /// <summary>
        /// Reader for the table's check constraints, following the same delegate-and-wrap pattern.
        /// </summary>
        public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderConstraints(string schemaName, string uniqueName)
        {
            try
            {
                VSDbProviderObjectBase tmp_ConstraintsObjectProvider = VsConnectionInst.ConstraintsObjectProvider;
                return getEmbeddedObjects(tmp_ConstraintsObjectProvider, schemaName, uniqueName);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    e.Message);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetDataReaderConstraints, 1, e.Message);
                throw new VSProviderException("GetDataReaderConstraints failed: " +
                    schemaName + ":" + uniqueName, e);
            }
        }

        /// <summary>
        /// Reader for the table's foreign keys, following the same pattern.
        /// </summary>
        public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderForeignKeys(string schemaName, string uniqueName)
        {
            try
            {
                VSDbProviderObjectBase tmp_ForeignKeysObjectProvider = VsConnectionInst.ForeignKeysObjectProvider;
                return getEmbeddedObjects(tmp_ForeignKeysObjectProvider, schemaName, uniqueName);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    e.Message);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetDataReaderForeignKeys, 1, e.Message);
                throw new VSProviderException("GetDataReaderForeignKeys failed: " +
                    schemaName + ":" + uniqueName, e);
            }
        }

        /// <summary>
        /// Reader for the table's unique keys, following the same pattern.
        /// </summary>
        public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderUniqueKeys(string schemaName, string uniqueName)
        {
            try
            {
                VSDbProviderObjectBase tmp_UniqueKeysObjectProvider = VsConnectionInst.UniqueKeysObjectProvider;
                return getEmbeddedObjects(tmp_UniqueKeysObjectProvider, schemaName, uniqueName);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    e.Message);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetDataReaderUniqueKeys, 1, e.Message);
                throw new VSProviderException("GetDataReaderUniqueKeys failed: " +
                    schemaName + ":" + uniqueName, e);
            }
        }

        /// <summary>
        /// Reader for the table's indexes through getEmbeddedObjects, following the same pattern.
        /// </summary>
        public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderIndexes(string schemaName, string uniqueName)
        {
            try
            {
                VSDbProviderObjectBase tmp_IndexObjectProvider = VsConnectionInst.IndexObjectProvider;
                return getEmbeddedObjects(tmp_IndexObjectProvider, schemaName, uniqueName);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    e.Message);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetDataReaderIndexes, 1, e.Message);
                throw new VSProviderException("GetDataReaderIndexes failed: " +
                    schemaName + ":" + uniqueName, e);
            }
        }

        /// <summary>
        /// Index reader that asks the index provider directly for details with the kind code I,
        /// after copying this provider's cache element name onto it. The argument check is inside
        /// the try, so empty names surface as VSProviderException wrapping an ArgumentException.
        /// </summary>
        public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderIndexes(string schemaName, string uniqueName, string dummy)
        {
            try
            {
                if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
                {
                    VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetDataReaderIndexes, 2, "GetDataReaderIndexes");
                    throw new ArgumentException("getEmbeddedObjects");
                }
                VSDbProviderObjectBase tmp_IndexObjectProvider = VsConnectionInst.IndexObjectProvider;
                tmp_IndexObjectProvider.VSCacheElementStr = VSCacheElementStr;
                Document aDoc = VSServiceProvider.DteInst.ActiveDocument;
                // When the active editor document's name contains .aspx, the name is split with
                // ParseUserIdentifiersWB. If a second, non-empty part exists, it replaces
                // uniqueName, and the WB variant of the detail reader is used.
                if (aDoc != null && aDoc.Name != null && aDoc.Name.Length != 0 && aDoc.Name.Contains(".aspx"))
                {
                    ArrayList identList = SQLIdentifierFormatter.ParseUserIdentifiersWB(uniqueName);
                    if (identList.Count > 1 && identList[1] != null && identList[1].ToString() != null && identList[1].ToString().Length != 0)
                    {
                        uniqueName = identList[1].ToString();
                    }
                    return tmp_IndexObjectProvider.GetDataReaderDbObjectDetailsWB(schemaName, uniqueName, "I");
                }
                return tmp_IndexObjectProvider.GetDataReaderDbObjectDetails(schemaName, uniqueName, "I");
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    e.Message);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetDataReaderIndexes, 3, e.Message);
                throw new VSProviderException("GetDataReaderIndexes failed: " +
                    schemaName + ":" + uniqueName, e);
            }
        }

        public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderTriggers(string schemaName, string uniqueName)
        {
            try
            {
                VSDbProviderObjectBase tmp_TriggerObjectProvider = VsConnectionInst.TriggerObjectProvider;
                return getEmbeddedObjects(tmp_TriggerObjectProvider, schemaName, uniqueName);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    e.Message);
                VsaiDB2Trace.FncData((int)TraceId.ProviderCommon_VSTable_GetDataReaderTriggers, 1, e.Message);
                throw new VSProviderException("GetDataReaderTriggers failed: " +
                    schemaName + ":" + uniqueName, e);
            }
        }

        /// <summary>
        /// Primary keys as an XML string from the shared primary-key provider.
        /// GetXmlDbObjectDetailsDeep uses this to refresh the PRIMARYKEYS list.
        /// </summary>
        public virtual string GetPrimaryKeys(string schemaName, string uniqueName)
        {
            VSPrimaryKey tmp_PrimaryKeysObjectProvider = VsConnectionInst.PrimaryKeysObjectProvider;
            return getEmbeddedObjectsStr(tmp_PrimaryKeysObjectProvider, schemaName, uniqueName);
        }

        /// <summary>
        /// Index XML for one table. The shared index provider's cache element name is overwritten
        /// with this provider's before its details are read, and it keeps that value afterwards.
        /// </summary>
        public override string GetIndexes(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("GetIndexes");
            }

            VSIndex tmp_IndexObjectProvider = VsConnectionInst.IndexObjectProvider;
            tmp_IndexObjectProvider.VSCacheElementStr = VSCacheElementStr;
            return tmp_IndexObjectProvider.GetXmlDbObjectDetails(schemaName, uniqueName);
        }

        /// <summary>
        /// Trigger XML for one table, with the same overwrite of the shared trigger provider's
        /// cache element name.
        /// </summary>
        public override string GetTriggers(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("GetTriggers");
            }

            VSTrigger tmp_TriggerObjectProvider = VsConnectionInst.TriggerObjectProvider;
            tmp_TriggerObjectProvider.VSCacheElementStr = VSCacheElementStr;
            return tmp_TriggerObjectProvider.GetXmlDbObjectDetails(schemaName, uniqueName);
        }

        /// <summary>
        /// Stores an option XML string in the cache through the shared option provider, after
        /// giving it this provider's column names as GetOptions does.
        /// </summary>
        public override void SetOptions(string schemaName, string uniqueName, string xmlStr)
        {
            VSOption tmp_OptionObjectProvider = VsConnectionInst.OptionObjectProvider;
            tmp_OptionObjectProvider.NameColumnName = this.NameColumnName;
            tmp_OptionObjectProvider.SchemaColumnName = this.SchemaColumnName;
            setEmbeddedObjectsVSCacheStr(tmp_OptionObjectProvider, schemaName, uniqueName, xmlStr);
        }
        #endregion Public


        #region Private Types
        /// <summary>
        /// Action states of model items. Code compares an item's ActionFlag string with a member's
        /// ToString(), so the member names are what decide a match, and renaming a member changes
        /// which items match it.
        /// </summary>
        [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        enum ACTION_FLAG
        {
            ALTER = 0,
            CREATE,
            DROP,
            REORDER,
            NONE
        };

        #endregion Private
    }
}
