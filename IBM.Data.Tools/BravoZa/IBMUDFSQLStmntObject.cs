using System;
using System.Xml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary> 
	/// This class encompasses anything that has to do with the creation, 
	/// storage and running of the stored procedures. 
	///@ devdoc
	/// </summary>
	[System.Runtime.InteropServices.Guid("C198E71C-6ECD-4acb-AF6D-79E51AFE0A6E")]
	public class IBMUDFSQLStmntObject : IBMSPSQLStmntObject
	{
		/// <summary>
		/// This is the type of UDF that we are dealing with
		/// If it is a table UDF then we have to restrict the type of SQL Statements that are allowed
		/// </summary>
		[Serializable]
		public enum UDFOutPutType
		{
			NONE,
			SCALAR,
			TABLE
		}

        private static string DEFAULT_UDF_SQL_NAME = "DB2_UDF_SQL";
		public static string DEFAULT_SCALAR_UDF_STATEMENT = "SELECT COUNT(*) FROM SYSIBM.SYSTABLES AS TABLES";
		public static string DEFAULT_TABLE_UDF_STATEMENT = "SELECT NAME, CREATOR, TYPE, CTIME FROM SYSIBM.SYSTABLES";
		public static string DEFAULT_OS390_STATEMENT = "ABS(-10)";
        public static string DEFAULT_UDF_STATEMENT = "ABS(-10)";

		/// <summary>
		/// This default is static, so every UDF statement object shares it;
		/// SetTheDefaultUDFSQLStatement changes it for all of them.
		/// </summary>
		private static string m_defaultSQLStatement = DEFAULT_SCALAR_UDF_STATEMENT;

		/// <summary>
		/// UDFs that belong to the OS/390 platform have a different default SQL statement,
		/// so the default depends on the platform.
		/// </summary>
		/// <param name="platForm"></param>
		public static void SetTheDefaultUDFSQLStatement(db2vcxml.DbPlatformName platForm)
		{
			string retVal = null;
			//First allow for a user settable default for SQL statements
			if (db2vcxml.UserSettingsUtil.getDefaultScript(
				platForm, db2vcxml.ObjectType.UDF, out retVal))
			{
				// A user-set default script takes priority over every platform default below.
				m_defaultSQLStatement = retVal;
				return;
			}

			// DB2IDAA and AS400 keep the scalar SELECT, OS390 gets ABS(-10), and any other
			// platform falls through to DEFAULT_UDF_STATEMENT.
			if (platForm.Equals(db2vcxml.DbPlatformName.DB2IDAA) ||
				platForm.Equals(db2vcxml.DbPlatformName.AS400))
				m_defaultSQLStatement = DEFAULT_SCALAR_UDF_STATEMENT;
			else if (platForm.Equals(db2vcxml.DbPlatformName.OS390))
				m_defaultSQLStatement = DEFAULT_OS390_STATEMENT;
			else
				m_defaultSQLStatement = DEFAULT_UDF_STATEMENT;
		}

		/// <summary> 
		/// This is the base constructor for stored procedures. 
		/// @devdoc
		/// </summary>
		public IBMUDFSQLStmntObject()
		{
			// A new UDF statement starts as the first statement, is selected for the return value
			// and has the non-returning type.
			this.SQLOrder = 1;
			this.SelectedStatementForReturn = true;
			this.SQLReturnType = SQL_NON_RTRN_TYPE;
		}

		/// <summary> 
		/// This is the constructor for the stored procedure. 
		/// @devdoc
		/// </summary>
		/// <param name="XMLSql"> The XML that encapsulates the sql statement for the stored procedures 
		///                       that will live in this object. </param>
		public IBMUDFSQLStmntObject(XmlNode XMLSql) : base(XMLSql) 
		{
			// Statements read from XML are always marked as selected for return, whatever the XML
			// holds.
			this.SelectedStatementForReturn = true;
		}

		#region Getters/Setters
		/// <summary>
		/// Just return the SQL Statement specific to the UDF
		/// </summary>
		protected override string DefaultSQLStatement
		{
			get
			{
				return m_defaultSQLStatement;
			}
		}

		protected override string DefaultSQLName
		{
			get
			{
				return DEFAULT_UDF_SQL_NAME;
			}
		}

		/// <summary> 
		/// This property will set/get the SQL statement for the Stored Procedure. 
		/// @devdoc
		/// </summary>
		public override string SQLStatement
		{
			get
			{
				return this.m_SQLStatement;
			}

			set
			{
				// The body is set along with the statement so that SetUpCursorsAndSQLStmntBody
				// works on the latest text.
				this.m_SQLStatement = value;
				this.SQLStmntBody = value;
			}
		}
		#endregion

		/// <summary> 
		/// Parses the statement for the cursor delcaration and gets it
		/// @devdoc
		/// </summary>
		public override string SetUpCursorsAndSQLStmntBody ()
		{							
			//Null or empty statement no work to do
			this.SQLCursorDecl = null;						
			// The cursor declaration is always cleared first, so a UDF never keeps one even when
			// the body is empty.
			string stmntToRet = this.SQLStmntBody;
			if (stmntToRet == null || stmntToRet.Trim().Length == 0)
				return null;

			stmntToRet = stmntToRet.Trim();

			//For those odd ball UDFs that parse predicates like
			// SET TEMPCURR DECIMAL(11,2);
			// SET TEMPCURR= %%CURR%%
			// This used to throw an error, just replace the : with " "
			stmntToRet = stmntToRet.Replace(":", " ");

			// The body is saved trimmed and with colons replaced, so running this again gives the
			// same result.
			this.SQLStmntBody = stmntToRet;
			return stmntToRet;			
		}

		/// <summary> 
		/// Simple validation so that SELECT/INSERT/UPDATE/DELETE statements don't make it to
		/// UDF execution area. 
		/// The UDF.Execute should only have "SELECT/WITH" or for debug "call SPNAME(other params 
		/// based on SP params and end by signalling it has to debug it via some coded string" 
		/// statements here.
		/// </summary>
		public override string ValidateForReturnType(Enum outType)
		{
			// NONE and SELECT pass for every output type, and null means the statement is valid.
			if (SQLCommandType.Equals(SQLCommandTypes.NONE))
				return null;

			if (SQLCommandType.Equals(SQLCommandTypes.SELECT))
				return null;

			if (SQLCommandType.Equals(SQLCommandTypes.DELETE) ||
				SQLCommandType.Equals(SQLCommandTypes.INSERT) ||
				SQLCommandType.Equals(SQLCommandTypes.UPDATE))
			{
				// DELETE, INSERT and UPDATE are always rejected, but the message differs for table
				// UDFs.
				if (outType.Equals(UDFOutPutType.TABLE))
					return CNLS.loadString("ERR_ONLY_SELECT_ALLOWED_FOR_UDF_TBLS");
				else
					return CNLS.loadString("ERR_ONLY_SELECT_ALLOWED_FOR_UDF");
			}
			else
			{
				// Any other command type is rejected only for table UDFs and is accepted for
				// scalar and NONE.
				if (outType.Equals(UDFOutPutType.TABLE))
					return CNLS.loadString("ERR_INVALID_SQL_FOR_TBL_UDF");
			}

			return null;
		}
	}
}
