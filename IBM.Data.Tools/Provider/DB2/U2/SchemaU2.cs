/*
 * Builds the schema-listing queries for U2 servers and reshapes their result tables into a fixed
 * set of columns. The parameterless GetDbObject picks a query by server platform and hands the SQL
 * to the base class to wrap as a command. The other overrides check their names and then defer to
 * the base versions. customizeVSDataTable renames and pads the columns of a result table and
 * records on the connection whether that table came back empty. Each method brackets its work with
 * enter and exit trace calls on the same switch.
 */
using System;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using Common = IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	public class SchemaU2 : VSSchema
	{
		/// <summary>
		/// Same object passed to the base constructor, kept here so the platform check can read
		/// DataConn and customizeVSDataTable can cast it to VSConnectionU2.
		/// </summary>
		private VSConnection connection;
		public string StatementSeparator;
		
		public SchemaU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::SchemaU2()");
			connection = vsConnection;
			// Read once at construction; a later reassignment of the core value is not seen by
			// this instance.
			StatementSeparator = BravoZa.Core.StatementSeparator;
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::SchemaU2()");
		}

		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObject()");
			string sql = String.Empty;
			// UNIVERSE is matched case-sensitively; on that platform accounts are listed through a
			// procedure call, and on any other platform owners are read as distinct TABLE_OWNER
			// values from SQLTables.
			if (this.connection.DataConn.ServerPlatform.Equals("UNIVERSE"))
			{
				// get all accounts
				sql = String.Format("call *HS.OLEDBINFO('ACCTS', '', '', '', '', '1', '', 0, 1)");
			}
			else
				sql = "SELECT DISTINCT TABLE_OWNER FROM SQLTables;"; 
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObject()");
			return base.GetSQLCommand(sql);
		}

		protected internal override void customizeVSDataTable(ref DataTable dt)
		{
			if (dt == null)
				throw new ArgumentException("customizeVSDataTable");

			// A missing column is added and every row is filled with an empty string, so each row
			// carries owner, definer and remarks whatever the query returned; columns that already
			// exist keep their values.
			if (dt.Columns["owner"] == null)
			{
				dt.Columns.Add("owner");
				foreach (DataRow row in dt.Rows)
				{
					 row["owner"] = "";
				}
			}
			// Renaming in place keeps the column's data; if TABLE_SCHEM is absent nothing is
			// renamed.
			if (dt.Columns.Contains("TABLE_SCHEM"))
				dt.Columns["TABLE_SCHEM"].ColumnName = "schemaName";
			// The flag is overwritten on each call: an empty table sets it and any row clears it,
			// so it reflects the most recent table customized on this connection.
			VSConnectionU2 connU2 = (VSConnectionU2)this.connection;
			//check for native file
			if (dt.Rows.Count == 0)
				connU2.IsU2File = true;
			else
				connU2.IsU2File = false;
			if (dt.Columns["definer"] == null)
			{
				dt.Columns.Add("definer");
				foreach (DataRow row in dt.Rows)
				{
					row["definer"] = "";
				}
			}
			if (dt.Columns["remarks"] == null)
			{
				dt.Columns.Add("remarks");
				foreach (DataRow row in dt.Rows)
				{
					row["remarks"] = "";
				}
			}
		}
		
		#region VS Schema Methods overrides
		public override VSCommand GetDbObject( string schemaName, string uniqueName )
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObject(string schemaName, string uniqueName)");
			// Null and empty names are rejected before any command is built; valid names go
			// unchanged to the base query.
			if (null == schemaName || schemaName.Length == 0 || null == uniqueName || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceError, "ArgumentException: SchemaU2::GetDbObject(string schemaName, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}
			VSCommand cmd = base.GetDbObject (schemaName, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObject(string schemaName, string uniqueName)");
			return cmd;
		}

		/// <summary>
		/// Adds only tracing around the base call.
		/// </summary>
		public override VSCommand GetDbObjectDetails()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObjectDetails()");
			VSCommand cmd = base.GetDbObjectDetails();
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObjectDetails()");
			return cmd;
		}

		public override VSCommand GetDbObjectDetails( string catalogName, string owner, string uniqueName )
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			// All three names must be non-empty; one null or empty part fails the whole call with
			// an ArgumentException.
			if (null == catalogName || null == owner || null == uniqueName ||
				catalogName.Length == 0 || owner.Length == 0 || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceError, "ArgumentException: SchemaU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}
			VSCommand cmd = base.GetDbObjectDetails (catalogName, owner, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			return cmd;
		}

		public override VSCommand GetDbObjectDetails( string schemaName, string uniqueName )
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			if (null == schemaName || schemaName.Length == 0 || null == uniqueName || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceError, "ArgumentException: SchemaU2::GetDbObjectDetails(string schemaName, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}
			VSCommand cmd = base.GetDbObjectDetails (schemaName, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "SchemaU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			return cmd;
		}

		#endregion VS Schema Methods overrides
	}
}
