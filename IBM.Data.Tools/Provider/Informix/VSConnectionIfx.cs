/*
 * Adapts a generic Visual Studio data connection to Informix. InitializeConnection runs the base
 * setup first, reads the user id from the IfxConnection, and then attaches Informix-specific
 * object providers, a web service provider and a DataConn, each built around this connection.
 * SignUpFeatureList and InitializeFeatureList start from the lists the base class builds and then
 * switch features on or off, add data types, mark some types as fixed-size or unusable as primary
 * keys, and drop others. Type-name strings are mapped to ADO.NET DbType values and to framework
 * types, and any name not listed throws. Script requests for eight kinds of new object are
 * answered from string resources, and the rest are passed to the base class.
 */
using System;
using System.Collections.Generic;
using System.Text;


using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using System.Data;
using System.Data.Common;


using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2.Informix;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.WebService.Common;
using IBM.Data.Informix;

namespace IBM.Data.Tools.Provider.Informix
{          
	/// <summary>
	/// Summary description for VSConnection.
	/// </summary>
	public class VSConnectionIfx : VSConnection
    {

//         -------------------------------------------------------------    
        public VSConnectionIfx()
        {            
		}


//         -------------------------------------------------------------    
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {

            // Entry tracing here is paired with the exit calls at the end, which run only if every
            // step in between completes without throwing.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER_CONNECTION).TraceInfo);
            VsaiDB2Trace.FncEntry(UtilityFunctionID.INITIALIZECONNECTION);

            // The base setup runs before DbConnectionInst is read and before any provider is
            // created, so each provider built below receives this connection in the state the base
            // call left it.
            base.InitializeConnection( vsProvider, dbConnection);

            // When DbConnectionInst is null, DefaultUserID keeps whatever value it already had.
            // When it is not null, the cast below is a direct cast, so a connection of any other
            // type throws InvalidCastException.
            if (DbConnectionInst != null)
            {
                DefaultUserID = ((IfxConnection)DbConnectionInst).UserId;
            }

           //  Set the table interface
            tablesFolderProvider = new TableIfx(this);

            //  Set the view interface
            this.viewsFolderProvider = new ViewIfx(this);

            //Set the UDF interface
            this.funcFolderProvider = new FunctionIfx(this);

            //Set the procedure interface
            procFolderProvider = new ProcedureIfx(this);

            // Set the Index interface
            indexObjectProvider = new IndexIfx(this);

            //  Set the PrimaryKey interface
            this.primaryKeysObjectProvider = new PrimaryKeyIfx(this);

            //  Set the UniqueKey interface
            this.uniqueKeysObjectProvider = new UniqueKeyIfx(this);

            //  Set the ForeignKey interface
            this.foreignKeysObjectProvider = new ForeignKeyIfx(this);


            // Set the constraints interface
            constraintsObjectProvider = new VSConstraintIfx(this);


            //  Set the VSDataType interface
            VsDataTypeInst = new VSDataTypeIfx(this);
            
            //  Set the Trigger interface
            this.triggerObjectProvider = new TriggerIfx(this);

            //  Set the Schema interface
            this.schemaObjectProvider = new SchemaIfx(this);
                        
            //  Set the Tablespace interface
            tablespaceObjectProvider = new TablespaceIfx(this);

            //  Set the privilege user object interface
            privilegeUserObjectProvider = new PrivilegeUserIfx(this);

            //  Set the privilege group object interface
            privilegeGroupObjectProvider = new PrivilegeGroupIfx(this);

            // Set the privilege table object interface
            privilegeTableObjectProvider = new PrivilegeTableIfx(this);
            
            // Set the privilege view object interface
            privilegeViewObjectProvider = new PrivilegeViewIfx(this);

            // Set the privilege routine object interface
            privilegeRoutineObjectProvider = new PrivilegeRoutineIfx(this);

            // The DB2 web service class is used here rather than an Informix-specific one, and
            // like the providers above it receives this connection.
            MSWebServiceProvider =  new WebService.DB2.DB2MSWebService(this);

            // DataSource and ServerVersion come from the dbConnection argument, not from
            // DbConnectionInst, so this line depends on the argument itself being usable at this
            // point.
            DataConn = new DataConnIfx(this, dbConnection.DataSource, dbConnection.ServerVersion);

            // Closes the enter trace opened at the top using the same VSPROVIDER_CONNECTION
            // switch, and reports a return code of NONE.
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER_CONNECTION).TraceInfo);
            VsaiDB2Trace.FncRetcode(UtilityFunctionID.INITIALIZECONNECTION, VsaiTraceReturnCode.NONE);
        }
        
//         -------------------------------------------------------------    
        /// <summary>
        /// Get database connection name 
        /// </summary>
        /// <returns></returns>
        public override DataReader GetDataReaderDbObject()
        {
            // rdr starts as null and is assigned only after the whole table has been built.
            DataReader rdr=null;
            // The as-cast gives null both when DbConnectionInst is null and when it holds some
            // other connection type, and both cases are rejected just below.
            IfxConnection conn = DbConnectionInst as IfxConnection ;
            DataTable resultTable;

            // Throws before any table is built, so callers either get a reader or an exception and
            // never an empty result.
            if( conn == null )
            {
                throw new VSConnectionException( "VSConnectionIfx:  GetDataReaderDbObject: DbConnectionInst is null");
            }
            // Create an in-memory DataTable with a row representing the connection
            try
            {
                // Builds a one-row in-memory table named RootTable with four string columns that
                // describe the connection: user, database, server type and server version.
                resultTable =new DataTable("RootTable");
                DataColumnCollection columns = resultTable.Columns;
                columns.Add(new DataColumn("User", typeof (System.String)));
                columns.Add(new DataColumn("Database", typeof (System.String)));
                columns.Add(new DataColumn("ServerType", typeof (System.String)));
                columns.Add(new DataColumn("ServerVersion", typeof (System.String)));
                DataRow r = resultTable.NewRow();

                // The user comes from DefaultUserID as set in InitializeConnection, not from the
                // live connection, so it reflects the value captured at initialization.
                r["User"] = DefaultUserID;
                // Database, ServerType and ServerVersion are read from the IfxConnection at the
                // moment of the call.
                r["Database"] = conn.Database;
                r["ServerType"] = conn.ServerType;
                r["ServerVersion"] = conn.ServerVersion;

                // AcceptChanges after adding the row changes its RowState from Added to Unchanged,
                // so the reader exposes it as plain data rather than as a pending insert.
                resultTable.Rows.Add(r);
                r.AcceptChanges();

                // The finished table is wrapped in an AdoDotNetDataTableReader, which is what
                // callers get back.
                rdr = new AdoDotNetDataTableReader(resultTable);

            }
            catch (Exception e)
            {
                
                // Any failure while building the table is rethrown as a VSConnectionException. The
                // original exception's text is added to the message through string concatenation
                // and is not passed on as an inner exception.
                throw new VSConnectionException("Could not initialize connection name"+ e);
            }
            if( rdr == null ) 
            {
                throw new VSConnectionException("Could not initialize connection name");
            }
            return rdr;
        }


//         -------------------------------------------------------------    
		/// <summary>
		/// Add connection to provider server.
		/// </summary>
		/// <param name="filterInfo">The filter to apply as a basis for the connection</param>
		/// <returns>Returns the connection string used to defined the connection.  </returns>
		/// <remarks>If Fails Calls Notify NotifyBackend with ErrorMsg</remarks>
		public override string AddConnection(FilterInfo filterInfo)
		{
			// A null filter is rejected with an ArgumentException whose message is the method
			// name, before the base class sees it.
			if (filterInfo == null)
				throw new System.ArgumentException("AddConnection");

			string dbName;

			try
			{
				// The base class does the actual work. Any exception it throws is wrapped in a
				// VSConnectionException with the original kept as the inner exception.
				dbName = base.AddConnection(filterInfo);
			}
			catch (System.Exception serverException) 
			{
				throw new VSConnectionException("Could not add connection to VSCache", serverException );
			}

			// A null or empty result is treated as a failure as well, so a successful call always
			// returns a non-empty string.
			if( dbName == null || dbName.Length == 0) 
            {  
                throw new VSConnectionException("Could not add connection to VSCache");
            }
			return dbName;
		}
       

//         -------------------------------------------------------------    
        public override void SignUpFeatureList()
        {
            // The base list is built first. The calls below then set the Informix value for each
            // feature they name.
            base.SignUpFeatureList();

            //
            // The following is Support for things that are common to Connection and DataConnection objects
            //

            ListOfFeatures.SetFeature(ProviderFeature.DB_COPY_TABLE_SUPPORTED, SupportEnum.SUPPORTED);
            // Enables ERD diagrams, table permissions and MQTS for this provider.
            ListOfFeatures.SetFeature(ProviderFeature.ERD_DIAGRAM, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.TABLE_PERMISSIONS, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.MQTS, SupportEnum.SUPPORTED);
            
            ListOfFeatures.SetFeature(ProviderFeature.INDEX_USERDEFINED, SupportEnum.SUPPORTED);

            ListOfFeatures.SetFeature(ProviderFeature.SCHEMAS, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.ROUTINES, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.ROUTINE_PARMS_JDBC_MATCH, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.ROUTINE_SPECIFIC_NAMES, SupportEnum.SUPPORTED);
            // The TRIGGERS feature is set to UNSUPPORTED, yet row-level triggers are marked
            // SUPPORTED below and InitializeConnection still creates a trigger provider. A change
            // to trigger support should take all three into account.
            ListOfFeatures.SetFeature(ProviderFeature.TRIGGERS, SupportEnum.UNSUPPORTED );

            // 65695 support view 
            ListOfFeatures.SetFeature(ProviderFeature.VIEWS, SupportEnum.SUPPORTED);

            // Identity columns are reported as supported.
            ListOfFeatures.SetFeature(ProviderFeature.IDENTITY, SupportEnum.SUPPORTED);

            // Of the two trigger granularities, only row-level triggers are marked supported here;
            // statement-level triggers are not.
            ListOfFeatures.SetFeature(ProviderFeature.TRIGGERS_TYPE_FOR_ROW, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.TRIGGERS_TYPE_FOR_STATEMENT, SupportEnum.UNSUPPORTED);

            // TABLESPACE is UNSUPPORTED even though InitializeConnection creates a tablespace
            // provider, so the feature flag and the provider are set independently.
            ListOfFeatures.SetFeature(ProviderFeature.TABLESPACE,SupportEnum.UNSUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.REORG_TABLE, SupportEnum.UNSUPPORTED);
            
            // Keywords are enabled, and GetKeywordListID supplies the list ID they use.
            ListOfFeatures.SetFeature(ProviderFeature.KEYWORDS, SupportEnum.SUPPORTED);
            // Turns off additional data sources.
            ListOfFeatures.SetFeature(ProviderFeature.ADDITIONAL_DATA_SOURCES, SupportEnum.UNSUPPORTED);
            
            // Marks generated columns of the ALWAYS kind as supported.
            ListOfFeatures.SetFeature(ProviderFeature.GENERATEDCOLUMNS_SUPPORTED_ALWAYS, SupportEnum.SUPPORTED);
        }


//         -------------------------------------------------------------    
        protected override void InitializeFeatureList()
        {
            // This uses the VSPROVIDER_CONNECTION_D trace switch, not the VSPROVIDER_CONNECTION
            // switch used by InitializeConnection, so the two methods are traced under different
            // switches.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER_CONNECTION_D).TraceInfo);
            VsaiDB2Trace.FncEntry(UtilityFunctionID.INITIALIZEFEATURELIST);

            // The base class fills the shared lists first, and this method only adds to them or
            // removes from them.
            base.InitializeFeatureList();

            // All list changes share one try block whose catch is empty. If one step throws, the
            // steps after it are skipped and the method still ends normally with its exit trace.
            try
            {
                // Registers the types whose size is fixed by the type itself, starting with SERIAL
                // and SERIAL8.
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_SERIAL);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_SERIAL8);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_DATETIME);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_BYTE);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_TEXT);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_INTERVAL);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_INT8);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_SMALLFLOAT);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_BOOLEAN);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_BLOB);
                DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_CLOB);

                // BYTE and TEXT are listed as types that cannot be made part of a primary key.
                DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_BYTE);
                DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_TEXT);

                // The ContainsKey check keeps Add from running on a key the base list already
                // holds, so an existing entry keeps its value rather than being overwritten with
                // SUPPORTED.
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_LVARCHAR) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_LVARCHAR, SupportEnum.SUPPORTED);
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_TEXT) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_TEXT, SupportEnum.SUPPORTED);
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_INT8) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_INT8, SupportEnum.SUPPORTED);
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_SMALLFLOAT) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_SMALLFLOAT, SupportEnum.SUPPORTED);
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_MONEY) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_MONEY, SupportEnum.SUPPORTED);
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_BYTE) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_BYTE, SupportEnum.SUPPORTED);

                // Repeats the same guarded add for the Informix date/time and serial types.
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_DATETIME) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_DATETIME, SupportEnum.SUPPORTED);
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_SERIAL) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_SERIAL, SupportEnum.SUPPORTED);
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_SERIAL8) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_SERIAL8, SupportEnum.SUPPORTED);
                // Adds the national character types NCHAR and NVARCHAR, each only when no entry
                // for that key exists yet.
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_NCHAR) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_NCHAR, SupportEnum.SUPPORTED);
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_NVARCHAR) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_NVARCHAR, SupportEnum.SUPPORTED);

                // INTERVAL and BOOLEAN follow the same pattern and are only added when absent.
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_INTERVAL) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_INTERVAL, SupportEnum.SUPPORTED);
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_BOOLEAN) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_BOOLEAN, SupportEnum.SUPPORTED);

                // DOUBLE PRECISION is added here, while the plain DOUBLE entry is removed further
                // down.
                if (ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_DOUBLE_PRECISION) == false)
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_DOUBLE_PRECISION, SupportEnum.SUPPORTED);

                // Entries from the base list that this provider does not offer are removed. This
                // runs after the adds, so a type that is both added and removed ends up absent.
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_DBCLOB);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_CHAR_VARYING);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_CHAR2_VARYING);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARCHAR);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_GRAPHIC);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARGRAPHIC);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARGRAPHIC);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_TIME);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_TIMESTAMP);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_REAL);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_ROWID);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_DATALINK);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_DECFLOAT);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARCHAR);
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARGRAPHIC);
                // Some keys are removed by literal name rather than through a VSDataType constant.
                // The spelling must match the key the base list used exactly, or the entry stays.
                ListOfDataTypeFeatures.Remove("REAL370");
                ListOfDataTypeFeatures.Remove("DECIMALFLOAT");
                ListOfDataTypeFeatures.Remove("LONGVARGRAPHIC");
                ListOfDataTypeFeatures.Remove("LONGVARCHAR");
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BIGINT);
                ListOfDataTypeFeatures.Remove("XML");
                ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_DOUBLE);
                ListOfDataTypeFeatures.Remove("CHAR1");
                ListOfDataTypeFeatures.Remove("INTERVALDAYFRACTION");
                ListOfDataTypeFeatures.Remove("INTERVALYEARMONTH");
                ListOfDataTypeFeatures.Remove("INVALID");
                ListOfDataTypeFeatures.Remove("LIST");
                ListOfDataTypeFeatures.Remove("MULTISET");
                ListOfDataTypeFeatures.Remove("NULL");
                ListOfDataTypeFeatures.Remove("OTHER");
                ListOfDataTypeFeatures.Remove("ROW");
                ListOfDataTypeFeatures.Remove("SET");
                ListOfDataTypeFeatures.Remove("SMARTLOBLOCATOR");
                ListOfDataTypeFeatures.Remove("SQLUDTFIXED");
                ListOfDataTypeFeatures.Remove("SQLUDTVAR");

            }
            catch
            {
            }

            // Reports a return code of NONE even when the try block above stopped early.
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER_CONNECTION_D).TraceInfo);
            VsaiDB2Trace.FncRetcode(UtilityFunctionID.INITIALIZEFEATURELIST, VsaiTraceReturnCode.NONE);
        }

        /// <summary>
        /// Get Provider DBType value for a given Type Name
        /// </summary>
        /// <param name="outObj">An out parameter, type object that will be used to assign the ProviderDBType</param>
        /// <param name="strTypeName">A string that represents the Type Name from DB2, it should be one of VSCacheConstants.DataTypes</param>
        /// <returns> An object that contains the Provider DBType value.  This value can be null or a valid ProviderDBType enum value.
        ///           This value can be cast into whatever value the provider uses.  For example, a SqlDBtype in OleDB, or IBM.Data.DB2  
        ///           provider specific value in a DB2 provider implementation</returns>
//         -------------------------------------------------------------    
        public override object GetProviderDBType(object outObj, string strTypeName)
        {
            // Matching is exact and case-sensitive: "SERIAL8" maps to DbType.Int64, but "serial8"
            // falls to the default case and throws. Every case overwrites outObj, so the value
            // passed in is never returned.
            switch (strTypeName)
            {
                case "CHAR":
                case "CHARACTER":
                case "VARCHAR":
                case "LONGVAR":
                case "LONG VARCHAR":
                case "CLOB":
                case "TEXT":
                case "NCHAR":
                case "LVARCHAR":
                case "NVARCHAR":
                    // All character and text types, including CLOB and TEXT, map to DbType.String.
                    outObj = DbType.String;
                    break;
                // DATE, TIME and DATETIME all map to DbType.DateTime here. GetFrameworkType
                // instead maps TIME to the name "System.TimeSpan".
                case "DATE":
                    outObj = DbType.DateTime;
                    break;
                case "TIME":
                case "TIMESTAMP":
                case "TIMESTMP":
                case "DATETIME":
                    outObj = DbType.DateTime;
                    break;
                // SERIAL is treated like INTEGER and maps to Int32, while SERIAL8 and INT8 map to
                // Int64.
                case "SERIAL":
                case "INTEGER":
                    outObj = DbType.Int32;
                    break;
                case "BIGINT":
                case "INT8":
                case "SERIAL8":
                    outObj = DbType.Int64;
                    break;
                case "BINARY":
                    outObj = DbType.Binary;
                    break;
                case "SMALLINT":
                    outObj = DbType.Int16;
                    break;
                case "DECIMAL":
                    outObj = DbType.Decimal;
                    break;
                case "DOUBLE":
                    outObj = DbType.Double;
                    break;
                case "FLOAT":
                    outObj = DbType.Double;
                    break;
                case "REAL":
                case "SMALLFLOAT":
                    outObj = DbType.Single;
                    break;
                case "DECFLOAT":
                    outObj = DbType.Decimal;
                    break;
                // NUMERIC maps to VarNumeric here but to the name "System.Single" in
                // GetFrameworkType.
                case "NUMERIC":
                    outObj = DbType.VarNumeric;
                    break;
                case "VARBIN":
                case "VARBINARY":
                    outObj = DbType.Binary;
                    break;
                case "BLOB":
                    outObj = DbType.Binary;
                    break;
                case "BYTE":
                    outObj = DbType.Binary;
                    break;
                case "BOOLEAN":
                    outObj = DbType.Boolean;
                    break;
                // MONEY maps to DbType.Currency here and to System.Decimal in GetFrameworkType.
                case "MONEY":
                    outObj = DbType.Currency;
                    break;
                // INTERVAL and the collection types map to DbType.Object. GetFrameworkType maps
                // the same names to System.String.
                case "INTERVAL":
                case "SET":
                case "MULTISET":
                case "LIST":
                case "ROW":
                    outObj = DbType.Object;
                    break;
                // The remaining extended and opaque type names, including names with spaces such
                // as "Named ROW", all map to DbType.String.
                case "NULL":
                case "COLLECTION":
                case "ROWREF":
                case "Variable-length opaque type":
                case "UDTFIXED":
                case "REFSER8":
                case "SENDRECV":
                case "IMPEXP":
                case "IMPEXPBIN":
                case "UDRDEFAULT":
                case "DBSENDRECV":
                case "SRVSENDRECV":
                case "UNKNOWN":
                case "Named ROW":
                    outObj = DbType.String;
                    break;
                default:
                    // The message is built without a separator, so an input of "FOO" produces
                    // "Unknown typenameFOO".
                    throw new Exception("Unknown typename" + strTypeName);

            }
            return outObj;
        }


        /// <summary>
        /// Get framework type for a given Type Name
        /// </summary>
        /// <param name="outObj">An out parameter, type object that will be used to assign the framework type</param>
        /// <param name="strTypeName">A string that represents the Type Name from DB2, it should be one of VSCacheConstants.DataTypes</param>
        /// <returns> An object that contains the framework type, or its name.</returns>
//         -------------------------------------------------------------    
        public override object GetFrameworkType(object outObj, string strTypeName)
        {
            // The result is sometimes a Type object and sometimes a type-name string. For example,
            // "CHAR" gives typeof(String), while "TIME" gives the string "System.TimeSpan".
            // Callers must handle both forms.
            switch (strTypeName)
            {
                case "CHAR":
                case "CHARACTER":
                case "VARCHAR":
                case "LONGVAR":
                case "LONG VARCHAR":
                case "CLOB":
                case "TEXT":
                case "NCHAR":
                case "LVARCHAR":
                case "NVARCHAR":
                    outObj = typeof(System.String);
                    break;
                // TIME is the only date/time name that does not map to DateTime. It returns the
                // string "System.TimeSpan" rather than a Type.
                case "TIME":
                    outObj = "System.TimeSpan";
                    break;
                case "TIMESTAMP":
                case "TIMESTMP":
                case "DATE":
                case "DATETIME":
                    outObj = typeof(System.DateTime);
                    break;
                case "SERIAL":
                case "INTEGER":
                    outObj = typeof(System.Int32);
                    break;
                case "SMALLINT":
                    outObj = typeof(System.Int16);
                    break;
                case "BIGINT":
                case "INT8":
                case "SERIAL8":
                    outObj = typeof(System.Int64);
                    break;
                // DECIMAL, DECFLOAT and MONEY all map to System.Decimal.
                case "DECIMAL":
                case "DECFLOAT":
                case "MONEY":
                    outObj = typeof(System.Decimal);
                    break;
                case "DOUBLE":
                    outObj = typeof(System.Double);
                    break;
                case "FLOAT":
                    outObj = typeof(System.Double);
                    break;
                // SINGLE is accepted here but is not a case in GetProviderDBType, which throws for
                // it. NUMERIC, REAL and SMALLFLOAT share the string "System.Single".
                case "REAL":
                case "SINGLE":
                case "NUMERIC":
                case "SMALLFLOAT":
                    outObj = "System.Single";
                    break;
                // BLOB and BYTE return the Type typeof(byte[]), while VARBIN, BINARY and VARBINARY
                // below return the string "System.Byte[]".
                case "BLOB":
                case "BYTE":
                    outObj = typeof(System.Byte[]);
                    break;
                case "VARBIN":
                case "BINARY":
                case "VARBINARY":
                    outObj = "System.Byte[]";
                    break;
                case "BOOLEAN":
                    outObj = typeof(System.Boolean);
                    break;
                // NULL, INTERVAL, the collection types and the opaque names all map to
                // System.String.
                case "NULL":
                case "INTERVAL":
                case "SET":
                case "MULTISET":
                case "LIST":
                case "ROW":
                case "COLLECTION":
                case "ROWREF":
                case "Variable-length opaque type":
                case "UDTFIXED":
                case "REFSER8":
                case "SENDRECV":
                case "IMPEXP":
                case "IMPEXPBIN":
                case "UDRDEFAULT":
                case "DBSENDRECV":
                case "SRVSENDRECV":
                case "UNKNOWN":
                case "Named ROW":
                    outObj = typeof(System.String);
                    break;
                default:
                    // Unknown names throw here just as in GetProviderDBType, so both methods must
                    // be extended together when a type name is added.
                    throw new Exception("Unknown typename" + strTypeName);

            }
            return outObj;
        }
        

//         -------------------------------------------------------------    
        public override AdoDotNetObjectIdentifierConverter GetObjectIdentifierConvertor(Microsoft.VisualStudio.Data.DataConnection connection)
        {
            // Creates a new Informix identifier converter for the given connection on every call.
            return new IfxObjectIdentifierConverter(connection);
        }


//         -------------------------------------------------------------    
        public override string GetCastAsStringForType(VSParameter parm)
        {
            // VARCHAR(254) is the result when the parameter is not an IfxParameter, and also when
            // the helper call below throws.
            string castAsType = "VARCHAR(254)";

            try
            {
                IfxParameter pm = parm.DbParameterInst as IfxParameter;
                if (pm != null)
                {
                    // The base type name comes from the data type helper, looked up by the
                    // parameter's IfxType.
                    castAsType = this.VsDataTypeInst._GetDB2TypeFromIBMDataDB2DtypeEnum(pm.IfxType);
                    // The listed numeric, money and boolean types keep the bare name. Every other
                    // type gets its size appended. For example, if the helper returns "VARCHAR"
                    // and Size is 20, the result is "VARCHAR(20)".
                    switch (pm.IfxType)
                    {
                        case IfxType.SmallInt:
                        case IfxType.Integer:
                        case IfxType.Double:
                        case IfxType.Decimal:
                        case IfxType.Int8:
                        case IfxType.Money:
                        case IfxType.Boolean:
                            break;
                        default:
                            castAsType = castAsType + "(" + pm.Size + ")";
                            break;
                    }
                    // A size of zero would produce "VARCHAR(0)", and only that exact string is
                    // reduced back to the bare "VARCHAR". Other names with size zero, such as
                    // "CHAR(0)", are kept.
                    if (castAsType.Equals("VARCHAR(0)"))
                    {
                        castAsType = "VARCHAR";
                    }
                }
            }
            catch (Exception)
            {
                // After logging, the method still returns normally with whatever castAsType held
                // when the exception occurred.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER_CONNECTION_D).TraceError, "Could not get cast string for type : "+ parm.ToString() + parm.DbParameterInst.DbType);
                VsaiDB2Trace.FncData(UtilityFunctionID.CONSTRCONST,VsaiTraceReturnCode.GENERICERROR, "ArgumentException: GetDbObjectDetails");
            }
            return castAsType;
        }


        /// <summary>
        /// Get format flags used when saving and retrieving text
        /// </summary>
        /// <returns>A set of flags to be used for formatting text</returns>
        public override FormatFlags GetFormatFlags()
        {
            // Always returns DefaultLowerCase, whatever the connection state.
            return FormatFlags.DefaultLowerCase;
        }

        /// <summary>
        /// Accepts exactly the eight script kinds that GenerateScript answers from resources. Every
        /// other kind returns false without asking the base class.
        /// </summary>
        public override bool SupportsScriptType(string scriptType)
        {
            switch (scriptType)
            {
                case "NEWQUERY":
                case "NEWSCRIPT":
                case "NEWPROCEDURE":
                case "NEWINDEX":
                case "NEWTABLE":
                case "NEWTRIGGER":
                case "NEWUDF":
                case "NEWVIEW":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each supported kind is mapped to its own string resource whose name starts with IDS.
        /// </summary>
        public override string GenerateScript(string scriptType)
        {
            switch (scriptType)
            {
                case "NEWINDEX":
                    return GetStringFromResource("IDSIndex");
                case "NEWPROCEDURE":
                    return GetStringFromResource("IDSProc");
                case "NEWQUERY":
                    return GetStringFromResource("IDSQuery");
                case "NEWSCRIPT":
                    return GetStringFromResource("IDSScript");
                case "NEWTABLE":
                    return GetStringFromResource("IDSTable");
                case "NEWTRIGGER":
                    return GetStringFromResource("IDSTrigger");
                case "NEWUDF":
                    return GetStringFromResource("IDSUDF");
                case "NEWVIEW":
                    return GetStringFromResource("IDSView");
                default:
                    // Kinds not listed are handed to the base class, even though
                    // SupportsScriptType reports them as unsupported.
                    return base.GenerateScript(scriptType);
            }  
        }

        private static string GetStringFromResource(string resourceName)
        {
            // ResourceManager.GetString returns null when no resource has the given name, so a
            // missing resource becomes a null script rather than an exception.
            return ScriptResources.ResourceManager.GetString(resourceName);
        }

        /// <summary>
        /// Get the ID for the keyword lists that this provider will look up
        /// </summary>
        /// <returns>The keyword id to use for this provider</returns>
        public override int GetKeywordListID()
        {
            // Returns a fixed ID, so every connection of this class looks up the same keyword
            // list.
            return 2;
        }
//         -------------------------------------------------------------    
	}
}
