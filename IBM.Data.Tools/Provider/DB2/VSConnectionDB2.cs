using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using System.Xml;
using IBM.Data.Tools.Utilities;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.DB2.zSeries;
using System.Resources;
using IBM.Data.DB2;
using IBM.Data.Tools.WebService.Common;
using IBM.Data.Tools.WebService.DB2;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Child class of <see cref="VSConnection"/> that is abstract and provides connection specialization for <b>DB2 Database</b> type.
    /// <para>
    /// This class inherits from common functionalities supported in class <seealso cref="VSConnection"/>
    /// and provides specialization for <seealso cref="InitializeConnection"/> and <seealso cref="GetDataReaderDbObject"/>.
    /// </para>
    /// </summary>
    public abstract class VSConnectionDB2 : VSConnection
    {

        /// <summary>
        /// Constructor for Connection DB2 Abstract class.
        /// </summary>
        public VSConnectionDB2() : base()
        {

        }
        /// <summary>
        /// Overloaded method override <seealso cref="VSConnection.InitializeConnection"/>where it does additional work in
        /// of initialization parameters. 
        /// The connection is opened if needed and the base class initialization is called with the values of
        /// <paramref name="vsProvider"/> and <paramref name="dbConnection"/>. Initializes the {DefaultUserID} with value
        /// from the connection, creates the DB2 specific object, data type and web service providers and registers
        /// the tooling runtime package once.
        /// </summary>
        /// <param name="vsProvider">{<b>VSProvider</b>} desired to instaliate connection</param>
        /// <param name="dbConnection">{<b>DbConnection</b>} Prefereed connection</param>
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {

            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
            VsaiDB2Trace.FncEntry((int)VSAI_FUNCTIONS.VS_CONNDB2_INITIALIZECONN);
            //Hack for "add connection", to initialize the connection
            if (dbConnection.State != ConnectionState.Open)
            {
                // The connection must already be open before the base initialization runs. This
                // also covers the case where the connection is freshly created from the
                // add-connection dialog.
                dbConnection.Open();
            }

            //Call the base class method to initialize the connection
            base.InitializeConnection(vsProvider, dbConnection);

            bool bCloseCon = false;
            if (this.DbConnectionInst != null)
            {
                ((DB2Connection)this.DbConnectionInst).CacheData = true;
            }

            // The user ID is read from the open connection only when the connection string did not
            // supply one. The connection is then opened just long enough to read it.
            if (((DB2Connection)this.DbConnectionInst).UserId == null || ((DB2Connection)this.DbConnectionInst).UserId.Length == 0)
            {
                if (((DB2Connection)this.DbConnectionInst).State != ConnectionState.Open)
                {
                    ((DB2Connection)this.DbConnectionInst).Open();
                    bCloseCon = true;
                }
            }

            this.DefaultUserID = ((DB2Connection)this.DbConnectionInst).UserId;

            // Closing here puts the connection back into the state it had before the user ID
            // lookup.
            if (bCloseCon == true)
            {
                ((DB2Connection)this.DbConnectionInst).Close();
            }




            // Provision to overload each object provider with connection specific provider
            this.primaryKeysObjectProvider = new VSPrimaryKeyDB2(this);
            this.foreignKeysObjectProvider = new VSForeignKeyDB2(this);
            this.uniqueKeysObjectProvider = new VSUniqueKeyDB2(this);
            this.constraintsObjectProvider = new VSConstraintDB2(this);
            VsDataTypeInst = new VSDataTypeDB2(this);

            MSWebServiceProvider = new DB2MSWebService(this);
            IBMWebServiceProvider = new DB2IBMWebService(this);
            IBMWebServiceConsumer = new DB2IBMWebServiceConsumer(this);


            // Any failure while writing or importing the registration file is swallowed, so a
            // read-only install folder or a blocked regedit never stops the connection from
            // initializing.
            try
            {
                string batPkgPath = VSHelperFncs.GetToolsInstallPath();
                // Each backslash in the install path is doubled because string values in a
                // registry import file treat a backslash as an escape character. For example,
                // C:\Tools becomes C:\\Tools before it replaces the $1 placeholder.
                batPkgPath = batPkgPath.Replace("\\", "\\\\");

                RichTextBox txtFileConfig = new RichTextBox();
                // The resource text is a template, and its $1 token stands for the install path.
                txtFileConfig.Text = VSConnectionDB2.GetStringFromResource("reg8VSAtooling");
                txtFileConfig.Text = txtFileConfig.Text.Replace("$1", batPkgPath);
                string regFilePath = VSHelperFncs.GetToolsInstallPath() + "\\" + "reg8VSAtooling.reg";
                // The written .reg file acts as a marker, so the registry import runs only the
                // first time for this install path. If the file is deleted, the import runs again
                // on the next connection.
                if (File.Exists(regFilePath) == false)
                {
                    FileStream fs1 = new FileStream(regFilePath, FileMode.Create, FileAccess.Write);
                    StreamWriter m_streamWriter = new StreamWriter(fs1);
                    m_streamWriter.Write(txtFileConfig.Text);
                    m_streamWriter.Close();
                    // The /s switch makes regedit import silently, with no confirmation dialog.
                    // The wait is capped at 5000 ms, so a stalled import cannot hold up connection
                    // setup for longer than that.
                    Process proc = System.Diagnostics.Process.Start("regedit.exe", "/s \"" + regFilePath + "\"");
                    proc.WaitForExit(5000);
                }

            }
            catch
            {
            }

            VsaiDB2Trace.FncRetcode((int)VSAI_FUNCTIONS.VS_CONNDB2_INITIALIZECONN, 0);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
        }

        private static string GetStringFromResource(string resourceName)
        {
            return ScriptResources.ResourceManager.GetString(resourceName);
        }

        /// <summary>
        /// Creates a ADO.NET compliant Data table reader for the connection and returns the instance
        /// </summary>
        /// <returns>{}DataReader object</returns>
        public override DataReader GetDataReaderDbObject()
        {
            DataReader dataReader = null;

            // The "as" cast yields null both when there is no connection and when the connection
            // is not a DB2Connection. Either case is reported as the same error.
            DB2Connection db2Conn = this.DbConnectionInst as DB2Connection;
            if (db2Conn == null)
            {
                throw new VSConnectionException("VSConnectionDB2:  GetDataReaderDbObject: DbConnectionInst is null");
            }

            //Create a connection info data table
            try
            {
                DataTable dataTable = new DataTable("RootTable");

                //Add the columns
                DataColumnCollection columns = dataTable.Columns;
                columns.Add(new DataColumn("User", typeof(string)));
                columns.Add(new DataColumn("Database", typeof(string)));
                columns.Add(new DataColumn("ServerType", typeof(string)));
                columns.Add(new DataColumn("ServerVersion", typeof(string)));

                //Add a new row and add the connection info to it.
                DataRow dr = dataTable.NewRow();
                dr["User"] = this.DefaultUserID;
                dr["Database"] = db2Conn.Database;


                // ServerType and ServerVersion need a live connection. The connection is opened
                // only when needed and closed again afterwards, so the caller's open or closed
                // state is preserved.
                bool bCloseCon = false;
                if (db2Conn.State != ConnectionState.Open)
                {
                    db2Conn.Open();
                    bCloseCon = true;
                }
                dr["ServerType"] = db2Conn.ServerType;
                dr["ServerVersion"] = db2Conn.ServerVersion;

                if (bCloseCon == true)
                {
                    db2Conn.Close();
                }

                //Add the row to the table
                dataTable.Rows.Add(dr);
                // AcceptChanges marks the single row as Unchanged, so the table holds exactly one
                // committed row for the reader.
                dr.AcceptChanges();

                //Create a table data reader
                dataReader = new Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetDataTableReader(dataTable);
            }

            catch (Exception e)
            {
                // Any failure while building the table is rethrown as a VSConnectionException,
                // with the original exception text appended.
                throw new VSConnectionException("Could not initialize connection name" + e);
            }

            if (dataReader == null)
            {

                throw new VSConnectionException("Could not initialize connection name");
            }

            return dataReader;
        }

        /// <summary>
        /// Getter/Setter method for property {}CurrentSchema.
        /// </summary>
        public override string CurrentSchema
        {
            get
            {
                VSDataReader reader = null;
                try
                {
                    VSCommand cmd = new VSCommand(GetCurrentSchemaSQL, CommandType.Text, this);
                    reader = cmd.ExecuteReader();
                    // Only the first column of the first row is read. If no row exists, the
                    // exception path applies and the schema falls back to the user name.
                    reader.DbDataReaderInst.Read();
                    base.CurrentSchema = reader.DbDataReaderInst[0].ToString().Trim();
                }
                catch
                {
                    //Exceptions are ignored
                    base.CurrentSchema = DataConn.UserName;
                }
                finally
                {
                    if (reader != null && reader.DbDataReaderInst != null)
                    {
                        reader.DbDataReaderInst.Close();
                    }
                }
                return base.CurrentSchema;
            }

            set
            {

                try
                {
                    VSConnectionStringBuilder csb = CreateVSConnectionStringBuilder();
                    csb.DbConnectionStringBuilderInst.ConnectionString = DataConn.ConnString;
                    // The schema comes from the CurrentSchema keyword of the stored connection
                    // string. If that keyword cannot be read, the user name is used instead.
                    base.CurrentSchema = (string)csb.DbConnectionStringBuilderInst["CurrentSchema"];
                }
                catch
                {
                    base.CurrentSchema = DataConn.UserName;
                }
            }
        }

        /// <summary>
        /// Initlializes the <b>List of VSProviderFeature</b>, inherited from <seealso cref="VSConnection"/> and
        /// specs to the <see cref="VSProvider"> provieder level feature list </see>.
        /// </summary>
        /// <example>
        /// <code>
        /// base.ListOfFeatures.SetFeature(ProviderFeature.Constraint, SupportEnum.SUPPORTED);
        /// base.ListOfFeatures.SetFeature(ProviderFeature.ServerFunction, SupportEnum.SUPPORTED);
        /// base.ListOfFeatures.SetFeature(ProviderFeature.BatchFunction, SupportEnum.SUPPORTED);
        /// </code>
        /// </example>
        public override void SignUpFeatureList()
        {

            //call the base feature list
            base.SignUpFeatureList();

            // These calls run after the base list is filled, so they override the base values for
            // the same features.
            base.ListOfFeatures.SetFeature(ProviderFeature.Constraint, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ProviderFeature.ServerFunction, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ProviderFeature.BatchFunction, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ProviderFeature.EvaluateTableColumns, SupportEnum.SUPPORTED);

            base.ListOfModelFeatures.SetFeature(ModelFeature.ProcedureReturnValue, SupportEnum.SUPPORTED);
            base.ListOfModelFeatures.SetFeature(ModelFeature.ProcedureInvocationSyntax, SupportEnum.SUPPORTED);
            base.ListOfModelFeatures.SetFeature(ModelFeature.MultiResultSetProcedures, SupportEnum.SUPPORTED);
            base.ListOfModelFeatures.SetFeature(ModelFeature.PersistSecurityInfoDefaultToFalse, SupportEnum.SUPPORTED);
            base.ListOfModelFeatures.SetFeature(ModelFeature.ParametersWithoutParens, SupportEnum.SUPPORTED);
            base.ListOfModelFeatures.SetFeature(ModelFeature.StronglyTypedAccessorModelCodeForSQLProcedures, SupportEnum.SUPPORTED);
            base.ListOfModelFeatures.SetFeature(ModelFeature.ExplicitParameterStyle, SupportEnum.SUPPORTED);

            // These features are marked as handled on the server side rather than as plainly
            // supported.
            base.ListOfFeatures.SetFeature(ProviderFeature.ParseParameters, SupportEnum.SERVERSOLUTION);
            base.ListOfFeatures.SetFeature(ProviderFeature.BatchDDL, SupportEnum.SERVERSOLUTION);
            base.ListOfFeatures.SetFeature(ProviderFeature.AlterColumnSyntax, SupportEnum.SERVERSOLUTION);
            base.ListOfFeatures.SetFeature(ProviderFeature.ChangeColumnSyntax, SupportEnum.SERVERSOLUTION);

            base.ListOfFeatures.SetFeature(ProviderFeature.ModifyColumnType, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ProviderFeature.ModifyColumnNullableOption, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ProviderFeature.DropColumn, SupportEnum.SUPPORTED);
        }


        /// <summary>
        /// Determins if the configuration is for debug mode
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        protected bool isDebugMode(string config)
        {
            bool ret = false;

            try
            {
                XmlDocument doc = new XmlDocument();
                if (XmlUtil.bIsValidXml(config, out doc))
                {
                    // The flag is looked up at the CONNECTION/SWITCH_DATABASE_CONNECT_DEBUG_MODE
                    // element path.
                    string path = CacheElem.CONNECTION.ToString() + "/" + CacheElem.SWITCH_DATABASE_CONNECT_DEBUG_MODE.ToString();
                    XmlNode node = doc.SelectSingleNode(path);
                    if (node != null)
                    {
                        if (StringUtil.bIsStringValid(node.InnerText))
                        {
                            // Text other than true or false makes Convert.ToBoolean throw. That is
                            // caught below, so the result is false.
                            ret = Convert.ToBoolean(node.InnerText);
                        }
                    }
                }
            }
            catch
            {
                // Invalid XML, a missing node, or unparsable text all give false, so debug mode is
                // never switched on by accident.
                ret = false;
            }


            return ret;
        }
        /// <summary>
        /// Setter/Getter for setting debug mode on/off
        /// </summary>
        public override bool DebugOn
        {
            get
            {
                return ((DB2Connection)this.DbConnectionInst).DebugOn;
            }
            set
            {
                ((DB2Connection)this.DbConnectionInst).DebugOn = value;
            }
        }

        private void GetDbTypeMapping(ref string typeStr)
        {
            // Long DB2 type names are mapped to the short keys used by the type lookup table, and
            // any other input is left unchanged. For example, "Character Large Object" becomes
            // "CLOB".
            switch (typeStr.ToUpperInvariant())
            {

                case "LONG VARCHAR":
                    typeStr = "LONGVARCHAR";
                    break;
                case "DECFLOAT":
                    typeStr = "DECIMALFLOAT";
                    break;
                case "BINARY LARGE OBJECT":
                    typeStr = "BLOB";
                    break;
                case "CHARACTER LARGE OBJECT":
                    typeStr = "CLOB";
                    break;
                case "DOUBLE-BYTE CHARACTER LARGE OBJECT":
                    typeStr = "DBCLOB";
                    break;
                case "BINARY VARYING":
                    typeStr = "VarBinary";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gets the mapping for a reference DB type from a string
        /// </summary>
        /// <param name="databaseTypeStr"></param>
        /// <returns></returns>
        public override object GetDbTypeAsObjectFromDatabaseType(string databaseTypeStr)
        {
            if (databaseTypeStr == null || databaseTypeStr.Length == 0)
            {
                throw new ArgumentException("GetDbTypeFromDatabaseType");
            }
            GetDbTypeMapping(ref databaseTypeStr);
            // This initial value does not survive, because TryGetValue overwrites it. When the key
            // is missing, the output is the default value, which is null.
            object typeInst = DB2Type.Integer;

            // The lookup is case-insensitive through uppercasing. This is why the mapped
            // "VarBinary" still matches the VARBINARY key.
            base.VsProviderInst.ListOfDatabaseTypeToDbTypeAsObjectInst.TryGetValue(databaseTypeStr.ToUpperInvariant(), out typeInst);

            // An unknown type name falls back to the VARCHAR mapping instead of failing. Only a
            // table that also lacks VARCHAR would return null.
            if (typeInst == null)
            {
                databaseTypeStr = "VARCHAR";
                base.VsProviderInst.ListOfDatabaseTypeToDbTypeAsObjectInst.TryGetValue(databaseTypeStr.ToUpperInvariant(), out typeInst);
            }

            return typeInst;
        }
        /// <summary>
        /// Implements the pure virtual method <see cref="VSConnection.CreateVSConnectionStringBuilder"/>
        /// </summary>
        /// <returns>{}VSConnectionStringBuilder object</returns>
        public override VSConnectionStringBuilder CreateVSConnectionStringBuilder()
        {
            return new VSConnectionStringBuilderDB2(this);
        }

        /// <summary>
        /// Sets the DB2Type for a specified VSParameter object. Used when creating DB2Parameters
        /// on DB2Commands to set the datatype for a parameter created 
        /// </summary>
        /// <param name="databaseTypeStr"></param>
        /// <param name="vsParam"></param>
        /// <exception cref="ArgumentException">Exception will be thrown if the databaseType is null or empty string</exception>
        public override void SetParameterTypeFromDatabaseType(string databaseTypeStr, ref VSParameter vsParam)
        {
            // Both the parameter and its underlying DbParameter must exist, and the type name must
            // be non-empty.
            if (vsParam == null || vsParam.DbParameterInst == null
               || databaseTypeStr == null || databaseTypeStr.Length == 0)
            {
                throw new ArgumentException("SetParameterTypeFromDatabaseType");
            }

            DB2Parameter db2Parameter = vsParam.DbParameterInst as DB2Parameter;

            if (db2Parameter == null)
            {
                throw new VSProviderException("DbParameter cannot be typecasted to DB2Parameter");
            }


            // The type name is trimmed before the mapping lookup, so padded names such as "INTEGER
            // " still match.
            db2Parameter.DB2Type = (DB2Type)GetDbTypeAsObjectFromDatabaseType(databaseTypeStr.Trim());
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, db2Parameter.DB2Type.ToString());
            VsaiDB2Trace.FncData((int)VSAI_FUNCTIONS.VS_CONNDB2_SETPARAMTYPE, 1, db2Parameter.DB2Type.ToString());

        }

        /// <summary>
        /// Gets the cast, as string, for a specified parameter object.
        /// </summary>
        /// <param name="parm"></param>
        /// <returns></returns>
        public override string GetCastAsStringForType(VSParameter parm)
        {
            // This default cast is returned when the parameter is not a DB2Parameter, or when
            // building the cast throws.
            string ret = "VARCHAR(254)";
            try
            {
                DB2Parameter db2Parameter = parm.DbParameterInst as DB2Parameter;
                if (db2Parameter != null)
                {
                    ret = VsDataTypeInst._GetDB2TypeFromIBMDataDB2DtypeEnum(db2Parameter.DB2Type);
                    DB2Type db2Type = db2Parameter.DB2Type;
                    switch (db2Type)
                    {

                        // These types are cast by their bare name, without a size suffix.
                        case DB2Type.SmallInt:
                        case DB2Type.Integer:
                        case DB2Type.BigInt:
                        case DB2Type.Double:
                        case DB2Type.Decimal:
                        case DB2Type.Numeric:
                        case DB2Type.Date:
                        case DB2Type.Time:
                        case DB2Type.Real:
                        case DB2Type.Xml:
                            break;
                        case DB2Type.Timestamp:
                            if (needParamSize() == false)
                                break;
                            // A timestamp carries its precision only where the server accepts it.
                            // For example, with Size 6 the cast becomes TIMESTAMP(6).
                            ret = ret + "(" + db2Parameter.Size + ")";
                            break;

                        case DB2Type.TimeStampWithTimeZone:
                            // A size of zero or less leaves out the precision, which gives a plain
                            // TIMESTAMP WITH TIME ZONE.
                            if (db2Parameter.Size > 0)
                                ret = "TIMESTAMP (" + db2Parameter.Size + ") WITH TIME ZONE";
                            else
                                ret = "TIMESTAMP WITH TIME ZONE";

                            break;

                        default:
                            // All other types get the parameter size appended. For example,
                            // VARCHAR with Size 50 gives VARCHAR(50).
                            ret = ret + "(" + db2Parameter.Size + ")";
                            break;
                    }
                }
            }
            catch (Exception)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError,
                    "Could not get cast string for type : " + parm.ToString() + parm.DbParameterInst.DbType.ToString());
                VsaiDB2Trace.FncData((int)VSAI_FUNCTIONS.VS_CONNDB2_GETCASTASSTRINGFORTYPE, 1, "Could not get cast string for type : " + parm.ToString() + " " + parm.DbParameterInst.DbType.ToString());
            }
            return ret;
        }

        /// <summary>
        /// This decides whether a TIMESTAMP cast may carry a precision. It is never allowed on
        /// AS400. On OS390 it is allowed only when the major version is above 9. All other
        /// platforms allow it.
        /// </summary>
        private bool needParamSize()
        {
            if (string.Compare(DataConn.DbPlatformName, "OS390", true) == 0)
            {
                string serverVer = DataConn.ServerVersion;
                // Only the part before the first dot is used. For example, "9.1.5" gives 9, so the
                // method returns false, while "10.1" gives 10 and returns true.
                string[] vers = serverVer.Split('.');
                int uMaj = 0;
                if (vers.Length > 0)
                {
                    // A major part that cannot be parsed leaves uMaj at 0, which is treated as an
                    // old server.
                    int.TryParse(vers[0], out uMaj);
                }
                if (uMaj <= 9)
                {
                    return false;
                }
            }
            else if (string.Compare(DataConn.DbPlatformName, "AS400", true) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Implements the pure virtual method <see cref="VSConnection.GetBuiltInDataTypeSchema"/>
        /// </summary>
        /// <returns>{}string, "<b>SYSIBM<b>"</returns>
        public override string GetBuiltInDataTypeSchema()
        {
            return "SYSIBM";
        }


        /// <summary>
        /// Overrides the function SupportsScriptType
        /// This allows the tooling to determine at runtime whether a script type is supported.
        /// </summary>
        /// <param name="scriptType"></param>
        /// <returns></returns>
        public override bool SupportsScriptType(string scriptType)
        {
            // These wizard script types are always supported for DB2, and any other type is
            // decided by the base class. The comparison is case-sensitive.
            switch (scriptType)
            {
                case "UDFWIZARD":
                case "INDEXWIZARD":
                case "SQLPROCWIZARD":
                case "TABLEWIZARD":
                case "TRIGGERWIZARD":
                case "VIEWWIZARD":
                    return true;

            }
            return base.SupportsScriptType(scriptType);
        }

        /// <summary>
        /// The initialize feature list.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);

            VsaiDB2Trace.FncEntry((int)VSAI_FUNCTIONS.VS_CONNDB2_INIT_FEATURE);

            // Types in this list take no user-entered length.
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_BIGINT);
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_INTEGER);
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_SMALLINIT);
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_TIME);
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_TIMESTAMP);
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE);
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_DATE);
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_DOUBLE);
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_REAL);
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC);
            base.DataTypesWithPredefinedSize.Add("XML");
            base.DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_ROWID);


            base.DataTypesForIdentity.Add(VSDataType.SQL_TYPE_BIGINT);
            base.DataTypesForIdentity.Add(VSDataType.SQL_TYPE_INTEGER);
            base.DataTypesForIdentity.Add(VSDataType.SQL_TYPE_SMALLINIT);
            base.DataTypesForIdentity.Add(VSDataType.SQL_TYPE_DECIMAL);

            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_REAL);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_DOUBLE);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_VARCHAR);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_CHARACTER);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_DATE);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_TIME);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_TIMESTAMP);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_BIGINT);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_INTEGER);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_SMALLINIT);
            base.DataTypesForFormula.Add(VSDataType.SQL_TYPE_DECIMAL);


            // Large-object and XML columns are excluded from primary keys.
            base.DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_BLOB);
            base.DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_CLOB);
            base.DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_DBCLOB);
            base.DataTypesThatCannotBeSetAsPKey.Add("XML");


            // Removal runs only when the inherited list exists and has entries. Remove on a
            // missing entry is harmless, and any other failure is ignored.
            if (base.ListOfDataTypeFeatures != null && base.ListOfDataTypeFeatures.Count != 0)
            {
                try
                {
                    base.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
                    base.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
                    base.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
                    base.ListOfDataTypeFeatures.Remove("REAL370");
                    base.ListOfDataTypeFeatures.Remove("DECIMALFLOAT");
                    base.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARYXML);
                    base.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_DYNARRAY);
                    base.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_CURSOR);
                }
                catch
                {
                }
            }

            VsaiDB2Trace.FncRetcode((int)VSAI_FUNCTIONS.VS_CONNDB2_INIT_FEATURE, 0);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);

        }
        protected virtual bool isXMLDataTypeSupported()
        {
            return base.IsFeatureSupported(ProviderFeature.UseXMLAsDataType);
        }

        /// <summary>
        /// Get the keyword list ID.
        /// </summary>
        /// <returns>The keyword list ID.</returns>
        public override int GetKeywordListID()
        {
            return 1;
        }


        /// <summary>
        /// This method returns an instance of the Debugger CommandBuilder
        /// </summary>
        /// <returns>The debugger command builder.</returns>
        public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
        {
            // Callers must expect null whenever unified debugger invocation is not a supported
            // feature.
            if (base.ListOfFeatures.IsFeatureSupported(ProviderFeature.DebuggerUnifiedCommandLineRoutineInvocation) == false)
            {
                return null;
            }
            return new DB2UnifiedDebuggerCommandBuilder(this);
        }


    }
}
