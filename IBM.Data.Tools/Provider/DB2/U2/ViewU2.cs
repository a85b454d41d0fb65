/*
 * Builds the commands that list views and their columns on a U2 server, and reshapes the returned
 * tables into the column names the rest of the tool expects. On a UNIVERSE server each query is a
 * call to the *HS.OLEDBINFO procedure with 'TABS', 'COLS' or 'KEYS'. On any other platform it is a
 * SELECT against SQLTables, SQLColumns or SQLSpecialColumns. Every name this class embeds in a
 * quoted literal goes through escapeSqlLiteral first. The customize methods run after the base
 * class's own customization, add missing columns with defaults and rename source columns to names
 * such as TABSCHEMA, TABNAME and COLNAME; the details variant also runs its own key query and
 * marks key columns.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Specializes VSViewDB2 for U2 connections and keeps its own reference to the connection so it
	/// can cast it to VSConnectionU2 and its DataConn to DataConnU2.
	/// </summary>
	public class ViewU2 : VSViewDB2
	{	
		#region Members
		/// <summary>
		/// Same object passed to the base constructor; read for ServerPlatform and
		/// DatabaseAliasName, and on UNIVERSE cast to check IsU2File.
		/// </summary>
		VSConnection			conn						=	null;
		#endregion

		#region Constructors

		public ViewU2( VSConnection vsConnection )
			:base ( vsConnection )
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::ViewU2()");
			conn = vsConnection;	
			VSTrace.ExitIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::ViewU2()");
		}
		#endregion

		#region Methods
		/// <summary>
		/// Lists views matching Filter.Filter. With an empty filter the non-UNIVERSE query has no
		/// name condition and returns every view, while on UNIVERSE an empty name argument is
		/// passed to the procedure.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObject()");
			string cmdStr		=	string.Empty;
			string schemaName	=	conn.DataConn.DatabaseAliasName;
			string viewName		=	string.Empty;
			if( !string.IsNullOrEmpty( Filter.Filter ) )
			{
				viewName		=	Filter.Filter;
			}
			if( conn.DataConn.ServerPlatform.Equals("UNIVERSE"))
			{				
				// For a U2 file the schema argument is "." instead of the schema filter.
				if (((VSConnectionU2)conn).IsU2File)
				{
					// Use *HS
					schemaName = ".";	
					cmdStr		=	string.Format( "call *HS.OLEDBINFO('TABS', '{0}', '{1}', '', 'VIEW', '1', '', 0, 1)", escapeSqlLiteral( schemaName ), escapeSqlLiteral( viewName ) );
				}
				else
				{
					// If SchemaFilter is null, escapeSqlLiteral returns null and string.Format
					// writes it as an empty string, so the call gets ''.
					schemaName = Filter.SchemaFilter;
					cmdStr		=	string.Format( "call *HS.OLEDBINFO('TABS', '{0}', '{1}', '', 'VIEW', '1', '', 0, 1)", escapeSqlLiteral( schemaName ), escapeSqlLiteral( viewName ) );
				}
			}
			else
			{
				StringBuilder sb	=	new StringBuilder();
				sb.Append( "SELECT TABLE_OWNER, TABLE_NAME, " );
				sb.Append( " REMARKS FROM SQLTables " );
				// "WHERE 1 = 1" lets each optional condition be appended uniformly, starting with
				// AND.
				sb.Append( "WHERE 1 = 1 AND TABLE_TYPE='VIEW'" );
				if( !string.IsNullOrEmpty( viewName ) )
				{
					// LIKE lets the filter carry SQL wildcards; for example, a filter of EMP%
					// matches a view named EMPLOYEE_VIEW.
					sb.Append( " AND TABLE_NAME LIKE '" + escapeSqlLiteral( viewName ) + "'" );
				}
				cmdStr		=	sb.ToString();
			}
			VSTrace.ExitIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObject()");
			return base.GetSQLCommand( cmdStr );
		}

		/// <summary>
		/// Looks up one view by schema and name. Both must be non-empty, or ArgumentException is
		/// thrown before any command is built.
		/// </summary>
		public override VSCommand GetDbObject( string schemaName, string uniqueName)
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObject(string schemaName, string uniqueName)");
			string cmdStr		=	string.Empty;
			string databaseName	=	conn.DataConn.DatabaseAliasName;
			if( schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceError, 
					"ArgumentException: ViewU2::GetDbObject(string schemaName, string uniqueName)");
				throw new ArgumentException( "GetDbObjectDetails" );
			}
			if( conn.DataConn.ServerPlatform.Equals("UNIVERSE"))
			{
				cmdStr	=	string.Format( "call *HS.OLEDBINFO('TABS', '{0}', '{1}', '', 'VIEW', '1', '', 0, 1)", escapeSqlLiteral( schemaName ), escapeSqlLiteral( uniqueName ) );				
			}
			else
			{
				StringBuilder sb		=	new StringBuilder();
				sb.Append( "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, " );
				sb.Append( "TABLE_TYPE, REMARKS FROM SQLTables " );
				sb.Append( "WHERE 1 = 1 AND TABLE_TYPE='VIEW'" );
				sb.Append( " AND TABLE_OWNER = '" + escapeSqlLiteral( schemaName ) + "' AND TABLE_NAME = '" + escapeSqlLiteral( uniqueName ) + "' " );
				// Positional sort: column 4 is TABLE_TYPE, then TABLE_CAT, TABLE_OWNER and
				// TABLE_NAME.
				sb.Append("ORDER BY 4, 1, 2, 3;");
				cmdStr				=	sb.ToString();
			}

			VSTrace.ExitIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObject(string schemaName, string uniqueName)");
			return base.GetSQLCommand( cmdStr );
		}

		public override VSCommand GetDbObjectDetails()
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObjectDetails()");
			VSCommand cmd			=	base.GetDbObjectDetails();
			VSTrace.ExitIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObjectDetails()");
			return cmd;
		}

		/// <summary>
		/// All three arguments must be non-empty; only then does the base class build the command.
		/// </summary>
		public override VSCommand GetDbObjectDetails( string catalogName, string owner, string uniqueName)
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			if( owner == null || owner.Length == 0 || uniqueName == null || uniqueName.Length == 0 || catalogName == null || catalogName.Length == 0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceError,
					"ArgumentException: ViewU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
				throw new ArgumentException( "GetDbObjectDetails" );
			}
			VSCommand cmd			=	base.GetDbObjectDetails( catalogName, owner, uniqueName );
			VSTrace.ExitIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			return cmd;
		}

		/// <summary>
		/// Builds the column list for one view. The arguments are checked the same way as in
		/// GetDbObject, so both name conditions below are always appended.
		/// </summary>
		public override VSCommand GetDbObjectDetails( string schemaName, string uniqueName )
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			string owner		=	schemaName;
			string cmdStr		=	string.Empty;
			if( schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceError,
					"ArgumentException: ViewU2::GetDbObjectDetails(string schemaName, string uniqueName)");
				throw new ArgumentException( "GetDbObjectDetails" );
			}

			if( conn.DataConn.ServerPlatform.Equals("UNIVERSE"))
			{
				// 'COLS' in place of 'TABS' asks the procedure for the view's columns rather than
				// the view itself.
				cmdStr	=	string.Format( "call *HS.OLEDBINFO('COLS', '{0}', '{1}', '', 'VIEW', '1', '', 0, 1)", escapeSqlLiteral( owner ), escapeSqlLiteral( uniqueName ) );
			}
			else
			{
				StringBuilder sb		=	new StringBuilder();
				sb.Append( "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, " );
				sb.Append( " COLUMN_NAME, DATA_TYPE,  TYPE_NAME, LENGTH, SCALE, RADIX,  NULLABLE, REMARKS, COLUMN_DEFAULT," );
				// DECODE maps NULLABLE 0 to 'NO', 1 to 'YES' and anything else to ''.
				// customizeVSDataTableDetails later turns these into N and Y in NULLS.
				sb.Append( "CHAR_OCTET_LENGTH, COLUMN_POSITION,  DECODE(NULLABLE, 0, 'NO', 1, 'YES', '') IS_NULLABLE " );
				sb.Append( " FROM SQLColumns " );
				sb.Append( " WHERE 1 = 1 " );
				if( schemaName != null )
				{
					sb.Append( " AND TABLE_OWNER = '" + escapeSqlLiteral( schemaName ) + "' " );
				}
				if( uniqueName != null )
				{
					sb.Append( " AND TABLE_NAME = '" + escapeSqlLiteral( uniqueName ) + "' " );
				}
				// Column 3 is TABLE_NAME and column 14 is COLUMN_POSITION, so columns come back in
				// their defined order.
				sb.Append( " ORDER BY 3, 14;" );
				cmdStr	=	sb.ToString();
			}
			
			VSTrace.ExitIf( VSTrace.GetTraceSwitch(VSComponent.Providers).TraceInfo, "ViewU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			return base.GetSQLCommand( cmdStr );
		}
		#endregion

		#region VS Specific Methods

		#region customizeVSDataTable
		/// <summary>
		/// Throws ArgumentException on a null table. It adds COLCOUNT, TEXT and VIEWCHECK only when
		/// they are absent, setting 0 in every existing row, then renames owner and name to
		/// TABSCHEMA and TABNAME.
		/// </summary>
		protected internal override void customizeVSDataTable(ref DataTable dt)
		{
			if( dt == null )
			{
				throw new ArgumentException( "customizeVSDataTable" );
			}
			// The base customization runs first, so it still sees the original column names before
			// they are renamed below.
			base.customizeVSDataTable(ref dt);
			if( dt.Columns["COLCOUNT"] == null )
			{
				dt.Columns.Add("COLCOUNT");
				if( dt.Columns["COLCOUNT"] != null )
				{
					foreach( DataRow row in dt.Rows )
					{
						row["COLCOUNT"]	=	0;
					}
				}
			}
			if( dt.Columns["TEXT"] == null )
			{
				dt.Columns.Add("TEXT");
				if( dt.Columns["TEXT"] != null )
				{
					foreach( DataRow row in dt.Rows )
					{
						row["TEXT"]		=	0;
					}
				}
			}
			if( dt.Columns["VIEWCHECK"] == null )
			{
				dt.Columns.Add("VIEWCHECK");
				if( dt.Columns["VIEWCHECK"] != null )
				{
					foreach( DataRow row in dt.Rows )
					{
						row["VIEWCHECK"]		=	0;
					}
				}
			}
			// The Contains guards let the method handle result shapes that lack these columns
			// without failing.
			if( dt.Columns.Contains("TABLE_OWNER") )
			{
				dt.Columns["TABLE_OWNER"].ColumnName		=	"TABSCHEMA";
			}
			if( dt.Columns.Contains("TABLE_NAME") )
			{
				dt.Columns["TABLE_NAME"].ColumnName			=	"TABNAME";
			}
		}
		#endregion

		#region customizeVSDataTableDetails
		/// <summary>
		/// Throws on a null table. It adds TYPESCHEMA, NULLS and IDENTITY, maps the source column
		/// names to common ones, fills in missing schemas and derived values per row, then runs a
		/// key query and copies KEY_SEQ into matching rows.
		/// </summary>
		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if( dt == null )
			{
				throw new ArgumentException( "customizeVSDataTableDetails" );
			}
			base.customizeVSDataTableDetails( ref dt );
			addColumn(ref dt, "TYPESCHEMA");			
			addColumn(ref dt, "NULLS");			
			addColumn(ref dt, "IDENTITY");


			// Several source names below map to the same target, for example TABLE_SCHEM and
			// TABLE_OWNER. Only one of each pair may be present, because a DataTable rejects a
			// duplicate column name.
			if(dt.Columns.Contains("Column1"))
			{
				dt.Columns["Column1"].ColumnName = "TABLE_CATALOG";
			}
			if(dt.Columns.Contains("Column2"))
			{
				dt.Columns["Column2"].ColumnName = "IS_NULLABLE";
			}
			if( dt.Columns.Contains("TABLE_SCHEM") )
			{
				dt.Columns["TABLE_SCHEM"].ColumnName		=	"TABSCHEMA";
			}
			if( dt.Columns.Contains("TABLE_OWNER") )
			{
				dt.Columns["TABLE_OWNER"].ColumnName		=	"TABSCHEMA";
			}
			if( dt.Columns.Contains("TABLE_NAME") )
			{
				dt.Columns["TABLE_NAME"].ColumnName			=	"TABNAME";
			}
			if( dt.Columns.Contains("COLUMN_NAME") )
			{
				dt.Columns["COLUMN_NAME"].ColumnName		=	"COLNAME";
			}
			if(dt.Columns.Contains("ORDINAL_POSITION"))
			{
				dt.Columns["ORDINAL_POSITION"].ColumnName	=	"COLNO";
			}
			if(dt.Columns.Contains("COLUMN_POSITION"))
			{
				dt.Columns["COLUMN_POSITION"].ColumnName	=	"COLNO";
			}
			if( dt.Columns.Contains("TYPE_NAME") )
			{
				dt.Columns["TYPE_NAME"].ColumnName			=	"TYPENAME";
			}
			if(dt.Columns.Contains("DECIMAL_DIGITS"))
			{
				dt.Columns["DECIMAL_DIGITS"].ColumnName	    =	"SCALE";
			}
			if( dt.Columns.Contains("COLUMN_SIZE") )
			{
				dt.Columns["COLUMN_SIZE"].ColumnName			=	"LENGTH";
			}
			if(dt.Columns.Contains("COLUMN_DEF"))
			{
				dt.Columns["COLUMN_DEF"].ColumnName			=	"DEFAULT";
			}
			if(dt.Columns.Contains("COLUMN_DEFAULT"))
			{
				dt.Columns["COLUMN_DEFAULT"].ColumnName		=	"DEFAULT";
			}
			string schemaName		=	string.Empty;
			string cTableName		=	string.Empty;
			DataConnU2 dataConn		=	(DataConnU2)conn.DataConn;

			foreach( DataRow col in dt.Rows )
			{
				// A row with no schema takes the database alias, with dots turned into
				// underscores; for example, alias A.B becomes TABSCHEMA A_B and
				// ORIGINAL_U2FILENAMEFORSCHEMA A.B.
				if(col["TABSCHEMA"] == System.DBNull.Value)
				{ 
					if(!dt.Columns.Contains("ORIGINAL_TABLESCHEMA"))
					{
						addColumn(ref dt, "ORIGINAL_TABLESCHEMA");
					}
					if(!dt.Columns.Contains("ORIGINAL_U2FILENAMEFORSCHEMA"))
					{
						addColumn(ref dt, "ORIGINAL_U2FILENAMEFORSCHEMA");
					}
					string cCHFileName	=	conn.DataConn.DatabaseAliasName;
					col["ORIGINAL_U2FILENAMEFORSCHEMA"]	=	cCHFileName;
					if(cCHFileName.Contains("."))
					{
						col["TABSCHEMA"]					=	cCHFileName.Replace(".","_");
					}
					else
					{
						col["TABSCHEMA"]					=	cCHFileName;
					}
				}
					
				// These keep the last row's values, so the key query below targets the view of the
				// last row; with no rows both remain empty.
				schemaName	=	col["TABSCHEMA"].ToString();
				cTableName	=	col["TABNAME"].ToString();
				// A value other than YES or NO leaves NULLS at the empty string that addColumn
				// set.
				if("YES" == (string)col["IS_NULLABLE"])
				{
					col["NULLS"]		= "Y";
				}
				else
				{
					if("NO" == (string)col["IS_NULLABLE"])
					{
						col["NULLS"]	= "N";
					}
				}
				string typeName = (string)col["TYPENAME"];
				// For example, SQL_VARCHAR becomes VARCHAR.
				if(typeName.Contains("SQL_"))
				{
					col["TYPENAME"]	=	typeName.Replace("SQL_",string.Empty);
				}
				// IDENTITY is set to N for every column of a view.
				col["IDENTITY"]	=  "N";
				// A missing scale becomes 0, so consumers always read a number.
				if(col["SCALE"] == System.DBNull.Value)
				{
					col["SCALE"] = 0;
				}
			}

			string cmdStr		=	string.Empty;
			VSCommand pkCommand	=	null;
			DataTable pkTable	=	null;
			if( conn.DataConn.ServerPlatform.Equals("UNIVERSE"))
			{
				if (((VSConnectionU2)conn).IsU2File)
				{
					// For a U2 file the key query uses the raw alias, not the underscored
					// TABSCHEMA value from the rows.
					schemaName = conn.DataConn.DatabaseAliasName;
				}
				cmdStr		=	string.Format( "call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)", escapeSqlLiteral( schemaName ), escapeSqlLiteral( cTableName ) );
				// The key query runs immediately on the connection, inside this customization
				// step.
				pkCommand	=	VsConnectionInst.CreateCommand( cmdStr );
				pkTable		=	pkCommand.GetDataTable();
			}
			else
			{
				StringBuilder sb		=	new StringBuilder();
				sb.Append( "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME,  COLUMN_NAME, KEY_SEQ, '' PK_NAME " );
				sb.Append( " FROM SQLSpecialColumns " );
				sb.Append( " WHERE 1 = 1 " );

				if( schemaName != null )
				{
					sb.Append( " AND TABLE_OWNER = '" + escapeSqlLiteral( schemaName ) + "' " );
				}
				if( cTableName != null )
				{
					sb.Append( " AND TABLE_NAME = '" + escapeSqlLiteral( cTableName ) + "' " );
				}
				sb.Append( " ORDER BY TABLE_NAME, KEY_SEQ;" );
				cmdStr		=	sb.ToString();
				pkCommand	=	VsConnectionInst.CreateCommand( cmdStr );
				pkTable		=	pkCommand.GetDataTable();
			}
			// Each column is compared with every key row by exact, case-sensitive name. A match
			// stores KEY_SEQ, which must be an Int32 for the cast, and forces NULLS to N because
			// key columns are not nullable.
			foreach( DataRow col in dt.Rows )
			{
				string colName  = (string)col["COLNAME"];

				System.Collections.IEnumerator enumerator = pkTable.Rows.GetEnumerator();
				while(enumerator.MoveNext())
				{
					DataRow key =(DataRow) enumerator.Current;
					string keyColName  =(string) key["COLUMN_NAME"];
					if(colName.Equals(keyColName))
					{
						int keySequence   =(int)  key["KEY_SEQ"];
						col["KEYSEQ"]     =  keySequence;
						col["NULLS"]      =     "N";
					}
				}
			}
		

		}
		#endregion

		#region addColumn
		/// <summary>
		/// Adds the column with an empty string in each existing row. If the column already exists,
		/// nothing changes and its values are kept.
		/// </summary>
		private void addColumn(ref DataTable dt, string columnName)
		{
			if(dt.Columns[columnName] == null )
			{
				dt.Columns.Add(columnName);
				if(dt.Columns[columnName] != null)
				{
					foreach( DataRow row in dt.Rows )
					{
			            row[columnName]   = "";
					}
				}
			}
		}
		#endregion

		#region escapeSqlLiteral
		/// <summary>
		/// Doubles single quotes so a value stays inside a '...' literal; for example, O'Brien
		/// becomes O''Brien. Null is returned unchanged.
		/// </summary>
		private static string escapeSqlLiteral(string value)
		{
			if( value == null )
			{
				return null;
			}
			return value.Replace("'", "''");
		}
		#endregion
		#endregion
	}
}
