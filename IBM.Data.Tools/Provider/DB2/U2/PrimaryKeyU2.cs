/*
 * Supplies primary-key metadata commands for U2 servers on top of VSPrimaryKeyDB2. Most overloads
 * trace, check that their name arguments are non-empty, and pass straight through to the base
 * class. Only the schema-and-name details overload builds its own SQL, choosing a
 * SQLSpecialColumns query or a *HS.OLEDBINFO call from the connection's ServerPlatform.
 * customizeVSDataTableDetails then reshapes the result table in place. It renames the returned
 * columns to DB2 catalog-style names such as TABNAME and COLNAME and adds blank index columns.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Primary key metadata queries for U2 servers.
	/// </summary>
	public class PrimaryKeyU2 : VSPrimaryKeyDB2
	{
		#region Data

		/// <summary>
		/// The same connection handed to the base constructor; read later for its DataConn server
		/// platform, and cast to VSConnectionU2 for the IsU2File flag.
		/// </summary>
		private VSConnection connection;

		#endregion Data


		#region ctor() / dtor()

		/// <summary>
		/// Stores the connection after base construction; entry and exit are traced only when the
		/// provider's info switch is on.
		/// </summary>
		public PrimaryKeyU2(VSConnection vsConnection) : base(vsConnection)
		{			
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::PrimaryKeyU2()");			
			this.connection = vsConnection;			
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::PrimaryKeyU2()");
		}

		#endregion ctor() / dtor()

		/// <summary>
		/// Wraps the base query in entry/exit tracing with no U2-specific change.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObject()");
			
			VSCommand vsCmd = base.GetDbObject();

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObject()");
			return vsCmd;
		}

		/// <summary>
		/// A null or empty schema or name raises ArgumentException after an error trace, so the
		/// base call only ever sees non-empty values.
		/// </summary>
		public override VSCommand GetDbObject(string schemaName, string uniqueName) 
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObject(string schemaName, string uniqueName)");
			#region Validate data
			if (schemaName == null || schemaName.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0 )
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceError, "ArgumentException: PrimaryKeyU2::GetDbObject(string schemaName, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}
			#endregion

			VSCommand vsCmd = base.GetDbObject(schemaName, uniqueName);
			
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObject(string schemaName, string uniqueName)");
			return vsCmd;
		}

		public override VSCommand GetDbObjectDetails()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObjectDetails()");

			VSCommand vsCmd = base.GetDbObjectDetails();

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObjectDetails()");
			return vsCmd;		
		}

		/// <summary>
		/// All three of catalog, owner and name must be non-empty, or ArgumentException is thrown;
		/// valid input is passed unchanged to the base.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string catalogName, string owner, string uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			#region Validate data
			if (owner == null || owner.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0 ||
				catalogName == null || catalogName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceError, "ArgumentException: PrimaryKeyU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}
			#endregion

			VSCommand vsCmd = base.GetDbObjectDetails(catalogName, owner, uniqueName);
			
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			return vsCmd;
		}

		/// <summary>
		/// Builds the key-column query here instead of using the base. The connection's DataConn is
		/// cast to DataConnU2 first, so a connection without one throws InvalidCastException before
		/// the arguments are even checked.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			#region Validate data
			//check connection
			DataConnU2 dataConn = (DataConnU2)(this.connection.DataConn);

			if (schemaName == null || schemaName.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceError, "ArgumentException: PrimaryKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
				throw new ArgumentException("GetDbObject");
			}
			#endregion

			#region Initialize
			// The arguments are copied so that owner can be replaced for U2 files without touching
			// schemaName.
			String sqlStmt = string.Empty;
			String owner = schemaName;
			String tableName = uniqueName;
			#endregion

			#region Construct SQL Stmt
			// Exact, case-sensitive comparison: any other platform string gets the
			// SQLSpecialColumns query.
			if (!this.connection.DataConn.ServerPlatform.Equals("UNIVERSE"))
			{
				// TABLE_CAT and PK_NAME come back as empty literals. Single quotes are doubled
				// before concatenation, so a name ab'c is sent as 'ab''c'; because LIKE is used, %
				// or _ in a name act as wildcards.
				sqlStmt = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME,  COLUMN_NAME, KEY_SEQ, '' PK_NAME  FROM SQLSpecialColumns  WHERE 1 = 1 ";
				if (owner != null)
				{
					sqlStmt += " AND TABLE_OWNER LIKE '" + owner.Replace("'", "''") + "' ";
				}
				if (tableName != null)
				{
					sqlStmt += " AND TABLE_NAME LIKE '" + tableName.Replace("'", "''") + "' ";
				}
				// Ordering by KEY_SEQ returns each table's key columns in key order.
				sqlStmt += " ORDER BY TABLE_NAME, KEY_SEQ;";
			}
			else //UNIVERSE
			{
				VSConnectionU2 vsConn = (VSConnectionU2)this.connection;
				// For a U2 file the owner becomes "." whatever schema was passed in.
				if (vsConn.IsU2File)
				{
					owner = ".";
				}
				// Quotes in both values are doubled as in the other branch; the remaining call
				// arguments are fixed literals.
				sqlStmt = String.Format("call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)", owner.Replace("'", "''"), tableName.Replace("'", "''"));
			}
			#endregion Construct SQL Stmt

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrimaryKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			// The exit trace is written before GetSQLCommand runs, so the trace does not bracket
			// that call.
			return base.GetSQLCommand(sqlStmt);
		}

		/// <summary>
		/// Throws ArgumentException for a null table and requires a DataConnU2 on the connection,
		/// then reshapes the table in place through addRequirdColumns.
		/// </summary>
		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
			//validate input
			if (dt == null)
			{
				throw new ArgumentException("customizeVSDataTableDetails");
			}

			//check connection
			DataConnU2 dataConn = (DataConnU2)(this.connection.DataConn);

			//add requried columns for DDM
			this.addRequirdColumns(ref dt);
		}

		/// <summary>
		/// Renames run first, then column adds, then row fills. The final COLNAMES copy reads
		/// COLNAME, which exists only if COLUMN_NAME was renamed or the server returned COLNAME;
		/// otherwise the row indexer throws.
		/// </summary>
		private void addRequirdColumns(ref DataTable dt)
		{
			// need to rename these columns
			if (dt.Columns.Contains("Column1")) 
			{
				dt.Columns["Column1"].ColumnName = "TABLE_CATALOG";
			}
			if (dt.Columns.Contains("Column2")) 
			{
				dt.Columns["Column2"].ColumnName = "PK_NAME";
			}            
			if (dt.Columns.Contains("KEY_SEQ")) 
			{
				dt.Columns["KEY_SEQ"].ColumnName = "COLSEQ";
			}			
			if (dt.Columns.Contains("COLUMN_NAME")) 
			{
				dt.Columns["COLUMN_NAME"].ColumnName = "COLNAME";
			}
			if (dt.Columns.Contains("TABLE_NAME")) 
			{
				dt.Columns["TABLE_NAME"].ColumnName = "TABNAME";
			}	
			if (dt.Columns.Contains("TABLE_SCHEM")) 
			{
				dt.Columns["TABLE_SCHEM"].ColumnName = "TABSCHEMA";
			}
			// TABLE_SCHEM and TABLE_OWNER both map to TABSCHEMA; the non-UniVerse query returns
			// TABLE_OWNER.
			if (dt.Columns.Contains("TABLE_OWNER")) 
			{
				dt.Columns["TABLE_OWNER"].ColumnName = "TABSCHEMA";
			}			

			// Each missing column is added with Type.GetType("System.String"), which is the string
			// type.
			if (!dt.Columns.Contains("INDNAME"))
			{
				dt.Columns.Add(new System.Data.DataColumn("INDNAME", Type.GetType("System.String")));
			}
			if (!dt.Columns.Contains("INDSCHEMA"))
			{
				dt.Columns.Add(new System.Data.DataColumn("INDSCHEMA", Type.GetType("System.String")));
			}
			if (!dt.Columns.Contains("UNIQUERULE"))
			{
				dt.Columns.Add(new System.Data.DataColumn("UNIQUERULE", Type.GetType("System.String")));
			}
			if (!dt.Columns.Contains("INDEXTYPE"))
			{
				dt.Columns.Add(new System.Data.DataColumn("INDEXTYPE", Type.GetType("System.String")));
			}
			if (!dt.Columns.Contains("IENAME"))
			{
				dt.Columns.Add(new System.Data.DataColumn("IENAME", Type.GetType("System.String")));
			}
			if (!dt.Columns.Contains("REMARKS"))
			{
				dt.Columns.Add(new System.Data.DataColumn("REMARKS", Type.GetType("System.String")));
			}
			if (!dt.Columns.Contains("COLNAMES"))
			{
				dt.Columns.Add(new System.Data.DataColumn("COLNAMES", Type.GetType("System.String")));
			}

			// These columns are present by now, so each is set to "" in every row, blanking any
			// value the server returned under the same name.
			if (dt.Columns.Contains("INDSCHEMA"))
			{
				foreach (DataRow row in dt.Rows)
				{
					row["INDSCHEMA"] = "";				
				}
			}
			if (dt.Columns.Contains("INDNAME"))
			{
				foreach (DataRow row in dt.Rows)
				{
					row["INDNAME"] = "";				
				}
			}
			if (dt.Columns.Contains("UNIQUERULE"))
			{
				foreach (DataRow row in dt.Rows)
				{
					row["UNIQUERULE"] = "";				
				}
			}
			if (dt.Columns.Contains("INDEXTYPE"))
			{
				foreach (DataRow row in dt.Rows)
				{
					row["INDEXTYPE"] = "";				
				}
			}
			if (dt.Columns.Contains("IENAME"))
			{
				foreach (DataRow row in dt.Rows)
				{
					row["IENAME"] = "";				
				}
			}
			if (dt.Columns.Contains("REMARKS"))
			{
				foreach (DataRow row in dt.Rows)
				{
					row["REMARKS"] = "";				
				}
			}
			// COLNAMES holds the single column of that row; for example, a row with COLNAME "ID"
			// gets COLNAMES "ID".
			if (dt.Columns.Contains("COLNAMES"))
			{
				foreach (DataRow row in dt.Rows)
				{
					row["COLNAMES"] = row["COLNAME"];				
				}
			}
		}
	}
}
