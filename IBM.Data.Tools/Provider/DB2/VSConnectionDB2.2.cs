/*
 * Adapts the designer's generic connection layer to the DB2 provider by casting the shared
 * DbConnectionInst to DB2Connection throughout. InitializeConnection must run first: it learns the
 * default user ID, creates the key, constraint, data-type and web-service helpers, and sets
 * per-session design-time options. Later calls serve that state back to the designer. They report
 * user, database, server type and version, resolve the current schema, and map type names to
 * DB2Type values for parameters and cast text. Other overrides list the designer features,
 * data-type groups, wizard script types and debugger builder this server supports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data;
using IBM.Data.DB2;
using IBM.Data.Tools;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.WebService.DB2;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Abstract, so a concrete server-specific subclass supplies whatever VSConnection still
	/// requires; every member here assumes DbConnectionInst holds a DB2Connection.
	/// </summary>
	public abstract class VSConnectionDB2 : VSConnection
	{
		#region Constructors
		public VSConnectionDB2() : base()
		{
		}
		#endregion
		
		#region Overridden methods
		/// <summary>
		/// Initializes the connection, fills DefaultUserID, and builds the helper objects the rest
		/// of the designer reaches through this connection.
		/// </summary>
		public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
		{
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2CONN).TraceInfo);
            // The base call runs first; everything below reads DbConnectionInst after it.
            base.InitializeConnection(vsProvider, dbConnection);
            bool opened = false;
			if(((DB2Connection)DbConnectionInst) != null)
			{
                ((DB2Connection)DbConnectionInst).CacheData = true;
			}
			// Opens only when the user ID is null, or is empty while the connection is closed; the
			// opened flag makes sure only a connection opened here gets closed again.
			if(((DB2Connection)DbConnectionInst).UserId == null || (((DB2Connection)DbConnectionInst).UserId.Length == 0 && ((DB2Connection)DbConnectionInst).State != System.Data.ConnectionState.Open))
			{
				((DB2Connection)DbConnectionInst).Open(); // Must open to get User ID
				opened = true;
			}
			DefaultUserID = ((DB2Connection)DbConnectionInst).UserId;
            if (opened)
            {
                ((DB2Connection)DbConnectionInst).Close();      // Done with checking User ID, time to close the connection
            }
			// Each key and constraint provider receives this connection, so they share its
			// DB2Connection and settings.
			primaryKeysObjectProvider = new VSPrimaryKeyDB2(this);
			foreignKeysObjectProvider = new VSForeignKeyDB2(this);
            uniqueKeysObjectProvider = new VSUniqueKeyDB2(this);
            constraintsObjectProvider = new VSConstraintDB2(this);

			VsDataTypeInst = new VSDataTypeDB2(this);
			MSWebServiceProvider = new MicrosoftWebServiceProviderDB2(this);
			IBMWebServiceProvider = new IBMWebServiceProviderDB2(this);
			IBMWebServiceConsumer = new IBMWebServiceConsumerDB2(this);
			// A new GUID is made on every call, so each initialization passes SetDesignTimeOptions
			// a distinct value: the fixed string, a comma, then the GUID text.
			Guid sessionGuid = Guid.NewGuid();
			string strGuid = "C7C8E214B1AA0F5D6ED551138CA5E8A60CFAB9773ECE013F1DA303B8F26FBC47CA5CCA93C6FE88C00A0EE2ACCC17F2D934D1BF4C10FE352E19A7D798E2B58DC308F5C770CDDB978E272DE681160AF17B96CD4C2EC56C5AA21E823D60E33DD8FC," + sessionGuid.ToString();
            DB2ConnPool.SetDesignTimeOptions(strGuid);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2CONN).TraceInfo);
		}

		/// <summary>
		/// Returns a reader over a one-row table holding User, Database, ServerType and
		/// ServerVersion.
		/// </summary>
		public override DataReader GetDataReaderDbObject()
		{
			// Also true when DbConnectionInst is null, since the is test fails for null.
			if(DbConnectionInst is DB2Connection == false)
			{
				throw new VSConnectionException("VSConnectionDB2:  GetDataReaderDbObject: DbConnectionInst is null");
			}
			DB2Connection DB2ConnectionInst = DbConnectionInst as DB2Connection;
			DataReader dr = null;
			try
			{
				DataTable rootTable = new DataTable("RootTable");
				DataColumnCollection dataColCol = rootTable.Columns;
				dataColCol.Add(new DataColumn("User", typeof(string)));
				dataColCol.Add(new DataColumn("Database", typeof(string)));
				dataColCol.Add(new DataColumn("ServerType", typeof(string)));
				dataColCol.Add(new DataColumn("ServerVersion", typeof(string)));
				DataRow newRow = rootTable.NewRow();
				newRow["User"] = DefaultUserID;
				newRow["Database"] = DB2ConnectionInst.Database;
				bool opened = false;
				// Server type and version are read from an open connection, so it is opened
				// briefly here if needed and closed again only when this method opened it.
				if(DB2ConnectionInst.State != System.Data.ConnectionState.Open)
				{
					DB2ConnectionInst.Open();		// Open this only so that we can fetch the ServerType and ServerVersion
					opened = true;
				}
				newRow["ServerType"] = DB2ConnectionInst.ServerType;
				newRow["ServerVersion"] = DB2ConnectionInst.ServerVersion;
                if (opened)
                {
                    DB2ConnectionInst.Close();		// Done with fetching ServerType and ServerVersion, so go ahead and close.
                }
				rootTable.Rows.Add(newRow);
				// Marks the new row unchanged, so the reader sees committed data rather than a
				// pending insert.
				newRow.AcceptChanges();
				dr = new AdoDotNetDataTableReader(rootTable); // dr is of type DataReader
			}
			catch(Exception ex)
			{
				// Any failure, including a failed Open, is rethrown as VSConnectionException with
				// the original exception's text appended.
				throw new VSConnectionException("Could not initialize connection name" + ex);
			}
			if(dr == null)
			{
				throw new VSConnectionException("Could not initialize connection name");
			}
			return dr;
		}
		
		/// <summary>
		/// Both accessors store their result in base.CurrentSchema, and both fall back to the data
		/// connection's user name when anything throws.
		/// </summary>
		public override string CurrentSchema
		{
			get
			{
                try
                {
                    // Runs GetCurrentSchemaSQL and takes the first column of the first row as the
                    // schema name.
                    VSCommand vsCmd = new VSCommand(GetCurrentSchemaSQL, CommandType.Text, this);
                    VSDataReader dr = vsCmd.ExecuteReader();
                    try
                    {
                        dr.DbDataReaderInst.Read();
                        base.CurrentSchema = dr.DbDataReaderInst[0].ToString();
                    }
                    finally
                    {
                        dr.DbDataReaderInst.Close();
                    }
                }
                catch
                {
                    base.CurrentSchema = base.DataConn.UserName;
                }
            
                return base.CurrentSchema;
			}
			// Takes the schema from the CurrentSchema entry of the stored connection string, not
			// from the assigned value; a missing entry or a failed string cast ends in the
			// user-name fallback.
			set
			{
                try
                {
                    VSConnectionStringBuilder connStr = CreateVSConnectionStringBuilder();
                    connStr.DbConnectionStringBuilderInst.ConnectionString = base.DataConn.ConnString;
                    base.CurrentSchema = (string)connStr.DbConnectionStringBuilderInst["CurrentSchema"];
                }
                catch
                {
                    base.CurrentSchema = base.DataConn.UserName;                
                }
			}
		}
		
		/// <summary>
		/// Calls the base first, so the settings below are applied after the base's own.
		/// </summary>
		public override void SignUpFeatureList()
		{
			base.SignUpFeatureList();			
			//unsupported features
			ListOfFeatures.SetFeature(ProviderFeature.SupportsQueryFunctions, SupportEnum.Unsupported);
			ListOfFeatures.SetFeature(ProviderFeature.SupportsStatements, SupportEnum.Unsupported);
			ListOfFeatures.SetFeature(ProviderFeature.SupportsProgramFilters, SupportEnum.Unsupported);
			ListOfFeatures.SetFeature(ProviderFeature.SupportsAlterCreateSPNoPrepopulatonOfText, SupportEnum.Unsupported);
			ListOfModelFeatures.SetFeature(ModelExtension.Common.ModelFeature.SupportsLongDataTypes, SupportEnum.Unsupported);
			ListOfModelFeatures.SetFeature(ModelExtension.Common.ModelFeature.SupportsCheckConstraintCreation, SupportEnum.Unsupported);
			ListOfModelFeatures.SetFeature(ModelExtension.Common.ModelFeature.SupportsUniqueKeySqlToExecute, SupportEnum.Unsupported);
			ListOfModelFeatures.SetFeature(ModelExtension.Common.ModelFeature.SupportsCreateUniqueConstraint, SupportEnum.Unsupported);
			ListOfModelFeatures.SetFeature(ModelExtension.Common.ModelFeature.SupportsUniqueConstraints, SupportEnum.Unsupported);
			ListOfModelFeatures.SetFeature(ModelExtension.Common.ModelFeature.SupportsCreateOrAlterView, SupportEnum.Unsupported);
			ListOfFeatures.SetFeature(ProviderFeature.SupportsCopyQueryNameAndFolderOnSave, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.SupportsLanguageTagging, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.SupportsConcatenateFNInTable, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.QueryResultsWithoutExec, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.SqlErrorMessageUsePlainText, SupportEnum.Unsupported);
            ListOfFeatures.SetFeature(ProviderFeature.SqlErrorMessageShowNativeError, SupportEnum.Unsupported);
            ListOfFeatures.SetFeature(ProviderFeature.DebugServerSupportsLegacy, SupportEnum.Unsupported);
		}

        /// <summary>
        /// Returns true only when the cached XML loads, the DataConnection/IsDebug node exists and
        /// is non-empty, and its text converts to true. Convert.ToBoolean accepts true or false in
        /// any letter case; other text throws and is caught, giving false.
        /// </summary>
        protected bool isDebugMode(string config)
        {
            bool dbg = false;
            try
            {
                System.Xml.XmlDocument cachedDoc = new System.Xml.XmlDocument();
                if (WebServicesCacheImpl.loadXml(config, out cachedDoc))
                {
                    var cacheElem = CacheElem.DataConnection + "/" + CacheElem.IsDebug;
                    System.Xml.XmlNode elem = cachedDoc.SelectSingleNode(cacheElem);
                    if (elem != null && StringUtil.IsNotEmpty(elem.InnerText))
                    {
                        dbg = Convert.ToBoolean(elem.InnerText);
                    }
                }
            }
            catch
            {
                dbg = false;
            }
            return dbg;
        }
		
		/// <summary>
		/// Forwards directly to the DB2Connection's DebugOn, with no state kept here.
		/// </summary>
		public override bool DebugOn
		{
			get
			{
				return ((DB2Connection)DbConnectionInst).DebugOn;
			}
			set
			{
				((DB2Connection)DbConnectionInst).DebugOn = value;
			}
		}
		
		/// <summary>
		/// Maps a database type name to the provider's DbType object by looking up the upper-cased
		/// name in the provider's table.
		/// </summary>
		public override object GetDbTypeAsObjectFromDatabaseType(string databaseTypeStr)
		{
			// Two spellings are rewritten to the table's keys first: decfloat becomes DECIMALFLOAT
			// and long varchar becomes LONGVARCHAR, matched in any letter case.
			if(databaseTypeStr != null && databaseTypeStr.Length > 0)
			{
				if(string.Compare(databaseTypeStr.ToUpper(), "DECFLOAT") == 0)
				{
					databaseTypeStr = "DECIMALFLOAT";
				}
				if(string.Compare(databaseTypeStr.ToUpper(), "LONG VARCHAR") == 0)
				{
					databaseTypeStr = "LONGVARCHAR";
				}
			}
			else
			{
				// A null or empty name throws ArgumentException before any lookup.
				throw new ArgumentException("GetDbTypeFromDatabaseType");
			}
			object DB2Type = 0;
			if(!VsProviderInst.ListOfDatabaseTypeToDbTypeAsObjectInst.TryGetValue(databaseTypeStr.ToUpper(), out DB2Type) || DB2Type == null)
			{
				DB2Type = 0;
			}
			return DB2Type;
		}
		
		public override VSConnectionStringBuilder CreateVSConnectionStringBuilder()
		{ 
			return new VSConnectionStringBuilderDB2(this);
		}
		
		/// <summary>
		/// Sets the DB2Type of the wrapped DB2Parameter from a type name, throwing
		/// VSProviderException when the wrapped parameter is not a DB2Parameter.
		/// </summary>
		public override void SetParameterTypeFromDatabaseType(string databaseTypeStr, ref VSParameter vsParam)
		{
			if (vsParam != null && vsParam.DbParameterInst != null && databaseTypeStr != null && databaseTypeStr.Length > 0)
			{
				DB2Parameter DB2ParameterInst = vsParam.DbParameterInst as DB2Parameter;
				if(DB2ParameterInst != null)
				{
					// The name is trimmed before lookup, so " DECFLOAT " resolves like
					// DECIMALFLOAT; a name of only spaces passes the check above but becomes empty
					// here and makes the lookup throw ArgumentException.
					DB2ParameterInst.DB2Type = (DB2Type)GetDbTypeAsObjectFromDatabaseType(databaseTypeStr.Trim());
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2CONN).TraceError, DB2ParameterInst.DB2Type.ToString());
				}
				else
				{
					throw new VSProviderException("DbParameter cannot be typecasted to DB2Parameter");
				}
			}
			else
			{
				throw new ArgumentException("SetParameterTypeFromDatabaseType");
			}
		}
		
		/// <summary>
		/// Builds the type text used in a CAST: fixed-size types get the bare type name, all others
		/// get the name plus the parameter's Size in parentheses. For example, a non-listed type
		/// with Size 50 yields its name followed by (50).
		/// </summary>
		public override string GetCastAsStringForType(VSParameter parm)
		{
			// VARCHAR(254) is returned unchanged when the parameter is not a DB2Parameter or when
			// building the text throws.
			string strReturn = "VARCHAR(254)";
			try 
			{
				DB2Parameter DB2ParameterInst = parm.DbParameterInst as DB2Parameter;
				if(DB2ParameterInst != null)
				{
					strReturn = VsDataTypeInst._GetDB2TypeFromIBMDataDB2DtypeEnum(DB2ParameterInst.DB2Type);
					switch(DB2ParameterInst.DB2Type)
					{
						case DB2Type.SmallInt:
						case DB2Type.Integer:
						case DB2Type.BigInt:
						case DB2Type.Double:
						case DB2Type.Decimal:
						case DB2Type.Numeric:
						case DB2Type.Date:
						case DB2Type.Time:
						case DB2Type.Real:
						{
							break;
						}
						default:
						{
							strReturn = strReturn + "(" + DB2ParameterInst.Size + ")";
							break;
						}
					}
				}
			} catch (Exception)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2CONN).TraceError, "Could not get cast string for type : " + parm.ToString() + parm.DbParameterInst.DbType.ToString());
			}
			return strReturn;
		}
		
		/// <summary>
		/// Built-in data types are reported under the fixed schema name SYSIBM.
		/// </summary>
		public override string GetBuiltInDataTypeSchema()
		{
			return "SYSIBM";
		}
		
		/// <summary>
		/// The six wizard script types listed here are supported on this server; any other type is
		/// left to the base class.
		/// </summary>
		public override bool SupportsScriptType(string scriptType)
		{
			switch(scriptType)
			{
				case ScriptTypeUDFWizard.scriptType:
				case ScriptTypeIndexWizard.scriptType:
				case ScriptTypeSQLProcWizard.scriptType:
				case ScriptTypeTableWizard.scriptType:
				case ScriptTypeTriggerWizard.scriptType:
				case ScriptTypeViewWizard.scriptType:
				{
					return true;
				}
			}
			return base.SupportsScriptType(scriptType);
		}
		
		/// <summary>
		/// Fills the data-type groups the designer checks: types with a fixed size, types allowed
		/// as identity columns, types usable in formulas, and types barred from primary keys.
		/// </summary>
		protected override void InitializeFeatureList()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2CONN).TraceInfo);
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_BIGINT);
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_INTEGER);
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_SMALLINIT);
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_TIME);
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_TIMESTAMP);
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_DATE);
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_DOUBLE);
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_REAL);
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC);
			// XML is added as a literal name, both here and in the primary-key list below.
			DataTypesWithPredefinedSize.Add("XML");
			DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_ROWID);
			
			DataTypesForIdentity.Add(VSDataType.SQL_TYPE_BIGINT);
			DataTypesForIdentity.Add(VSDataType.SQL_TYPE_INTEGER);
			DataTypesForIdentity.Add(VSDataType.SQL_TYPE_SMALLINIT);
			DataTypesForIdentity.Add(VSDataType.SQL_TYPE_DECIMAL);
			
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_REAL);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_DOUBLE);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_VARCHAR);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_CHARACTER);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_DATE);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_TIME);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_TIMESTAMP);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_BIGINT);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_INTEGER);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_SMALLINIT);
			DataTypesForFormula.Add(VSDataType.SQL_TYPE_DECIMAL);

			DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_BLOB);
			DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_CLOB);
			DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_DBCLOB);
			DataTypesThatCannotBeSetAsPKey.Add("XML");
			
            // Drops the binary types and two other type names from the data-type features this
            // server offers; any exception from a removal is swallowed, so the remaining removals
            // in the block are skipped but initialization goes on.
            if(ListOfDataTypeFeatures != null)
			{
				try
				{
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
                    ListOfDataTypeFeatures.Remove("REAL370");
                    ListOfDataTypeFeatures.Remove("DECIMALFLOAT");
                    
				}
				catch
				{
					//do nothing;
				}
			}
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2CONN).TraceInfo);
		}
		
		/// <summary>
		/// Virtual so a server-specific subclass can report XML support differently; by default it
		/// reads the SupportsXML feature.
		/// </summary>
		protected virtual bool isXMLDataTypeSupported()
		{
			return IsFeatureSupported(ProviderFeature.SupportsXML);
		}
		
		public override int GetKeywordListID()
		{
			return 1; // Ced General
		}

        /// <summary>
        /// Returns a unified debugger builder only when the unified debug-server feature is
        /// supported; otherwise the result is null and callers must check for it.
        /// </summary>
        public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
        {
            if (ListOfFeatures.IsFeatureSupported(ProviderFeature.DebugServerSupportsUnified) == true)
            {
                return new DB2UnifiedDebuggerCommandBuilder(this);
            }
            else
            {
                return null;
            }
        }
		#endregion
	}
}
