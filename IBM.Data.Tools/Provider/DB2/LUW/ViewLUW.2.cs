/*
 * Builds DB2 LUW catalog queries for views over SYSCAT.VIEWS, SYSCAT.TABLES, SYSCAT.COLUMNS and
 * SYSCAT.DATATYPES, and wraps each SQL string in a command through GetSQLCommand. Names passed in
 * have their single quotes doubled before they are placed inside WHERE clauses. GetAlterDDL
 * compares an old and a new view: a change to the text, remarks or name gives a drop followed by a
 * recreate. Otherwise it asks the connection's trigger and privilege providers for change scripts.
 * Those helpers add error text to the shared errp field, which GetAlterDDL clears at its start and
 * raises as a VSCreateDDLException together with the DDL built so far.
 */
using System;

using IBM.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Provides a View object definition under DB2 LUW platform
	/// </summary>
	public class ViewLUW : VSViewDB2
	{
		/// <summary>
		/// Collects error messages from the trigger and privilege helpers during one GetAlterDDL
		/// call; any non-blank value makes that call throw.
		/// </summary>
		private string errp;

		public ViewLUW(VSConnection vsConnection)
			: base(vsConnection)
		{

		}
		#region "Abstract functions impl"

		/// <summary>
		/// Provides a command to retrieve all views
		/// </summary>
		/// <returns>VSCommand</returns>
		public override VSCommand GetDbObject()
		{
			string sSQLSub = null;

			if (this.Filter != null)
				sSQLSub = this.Filter.GetFilterString("viewschema", "viewname");
			// A null or empty filter gets its own WHERE clause. Any other filter text has the join
			// conditions added after it with AND, so that text must already start the WHERE
			// clause.
			if (sSQLSub == null)
				sSQLSub = " WHERE VIEWSCHEMA = TABSCHEMA AND VIEWNAME =  TABNAME AND TYPE IN ('V') ";
			else if (sSQLSub.Length == 0)
				sSQLSub = " WHERE VIEWSCHEMA = TABSCHEMA AND VIEWNAME =  TABNAME AND TYPE IN ('V') ";
			else sSQLSub += " and VIEWSCHEMA = TABSCHEMA AND  VIEWNAME = TABNAME AND TYPE IN ('V') ";

			// The schema and name join ties each view to its SYSCAT.TABLES row, and TYPE 'V' keeps
			// only ordinary views.
			return GetSQLCommand("SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, VIEWCHECK, QUALIFIER, TEXT, COLCOUNT, REMARKS " +
										"FROM SYSCAT.VIEWS, SYSCAT.TABLES " + sSQLSub + " ORDER BY TABNAME, TABSCHEMA");

		}
		/// <summary>
		/// Provides a command used for retrieving properties of a given view
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="uniqueName"></param>
		/// <returns>VSCommand</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			//Quick check!
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				// A null or empty schema or name is traced and rejected before any SQL is built.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// Doubling the quotes keeps the name inside the literal; for example, O'HARA becomes
			// 'O''HARA'.
			string sSQLSub = " where tabschema='" + EscapeSQLString(schemaName) + "' and tabname = '" + EscapeSQLString(uniqueName) + "'";

			return GetSQLCommand(GetSQLString(sSQLSub));

		}
		private string GetSQLString(string sSQLSub)
		{
			if (sSQLSub == null)
				sSQLSub = "";
			// The inner query keeps columns of objects of type V or W. The left join keeps columns
			// that have no SYSCAT.DATATYPES row, and gives them a null SOURCETYPE. The filter
			// comes after the TEMP alias, so it must begin with WHERE. A null filter returns every
			// view column, ordered by schema, table and column number.
			return "SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, RTRIM(COLNAME) as COLNAME, " +
					 "COLNO, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, " +
					 "SCALE, CODEPAGE, NULLS, REMARKS FROM " +
					 " (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH, " +
					 " C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.CODEPAGE, C.NULLS, C.REMARKS " +
					 " FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON " +
					 " (C.TABSCHEMA = T.TABSCHEMA AND " +
					 "   C.TABNAME = T.TABNAME AND " +
					 "   T.TYPE IN ('V', 'W')) LEFT OUTER JOIN SYSCAT.DATATYPES DD ON " +
					 " (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)) AS TEMP" + sSQLSub + " ORDER BY TABSCHEMA, TABNAME, COLNO";
		}
		/// <summary>
		/// Provides a command to retrieve properties for all views
		/// </summary>
		/// <returns>VSCommand</returns>
		public override VSCommand GetDbObjectDetails()
		{
			string sSQLSub = null;

			// Without a Filter the command returns the columns of every view in the database.
			if (this.Filter != null)
				sSQLSub = this.Filter.GetFilterString("tabschema", "tabname");

			return GetSQLCommand(GetSQLString(sSQLSub));
		}
		/// <summary>
		/// Provides a command used for retrieving a specific view
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="uniqueName"></param>
		/// <returns>VSCommand</returns>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			// No TYPE condition is applied here: any row matched by schema and name in both
			// catalogs is returned.
			string sSQLSub = " where tabschema='" + EscapeSQLString(schemaName) + "' and tabname = '" + EscapeSQLString(uniqueName) + "' and " +
										" viewname=tabname and viewschema=tabschema ";

			return GetDBSQLCommand(sSQLSub);

		}
		private VSCommand GetDBSQLCommand(string sSQLSub)
		{
			return GetSQLCommand("SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, VIEWCHECK, QUALIFIER, TEXT, COLCOUNT, REMARKS " +
										"FROM SYSCAT.VIEWS, SYSCAT.TABLES " + sSQLSub + " ORDER BY TABNAME, TABSCHEMA");
		}
		/// <summary>
		/// Provides a command to retrieve the source DDL for a given view
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="uniqueName"></param>
		/// <returns></returns>
		public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			string sSQLSub = " where tabschema='" + EscapeSQLString(owner) + "' and tabname = '" + EscapeSQLString(uniqueName) + "' and " +
										" viewname=tabname and viewschema=tabschema ";

			// Only the view's stored TEXT column is selected; it holds the source DDL.
			return GetSQLCommand("SELECT TEXT " +
									 " from SYSCAT.VIEWS, SYSCAT.TABLES " + sSQLSub);

		}

		private static string EscapeSQLString(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}

		public override string GetAlterDDL(IView oldObj, IView newObj)
		{
			string ddlDrop = "";
			string ddlCreate = "";
			string ddl = "";
			errp = "";
			DataView DBObj1 = oldObj as DataView;
			DataView DBObj2 = newObj as DataView;

			if (DBObj1.GetTriggers() != null)
			{
				// Text is compared ignoring case and outer whitespace, remarks exactly, and names
				// after trimming; this whole check runs only when the old view's trigger list is
				// not null.
				if (DBObj1.Text.Trim().ToUpper() != DBObj2.Text.Trim().ToUpper()
					|| DBObj1.Remarks != DBObj2.Remarks
					|| DBObj1.Name.Trim() != DBObj2.Name.Trim())
				{
					// When the old name is empty but the new one is set (for example "" and "V1"),
					// the drop is generated from the new object.
					if (DBObj1.Name.Length == 0 && DBObj2.Name.Length > 0)
					{
						oldObj = newObj;
					}

					ddlDrop = ((VSProviderObjectBase<IView>)this).GetDropDDL(oldObj);
					ddlCreate = ((VSProviderObjectBase<IView>)this).GetAlterDDL(newObj);

					// BgenNewLine decides whether a line break separates the drop and the create
					// scripts.
					if (BgenNewLine)
					{
						ddl = ddlDrop + "\r\n" + ddlCreate;
					}
					else
					{
						ddl = ddlDrop + ddlCreate;
					}
				}
			}

			// Trigger and privilege scripts are produced only when no drop-and-recreate script was
			// built.
			if (ddl == null || ddl.Trim() == "")
			{
				string ddlTrg = GetTriggersAlterDDL(DBObj1, DBObj2);
				if (ddlTrg != null)
				{
					if (ddlTrg.Trim() != "")
					{
						ddl += ddlTrg;
					}
				}

				string ddlPriv = GetDBPrivilegesGrantRevokeDDL(DBObj1, DBObj2);
				if (ddlPriv != null)
				{
					if (ddlPriv.Trim().Length > 0)
					{
						// The privilege script is placed after the trigger script, separated by
						// "\n\r".
						ddl = ddl + "\n\r" + ddlPriv;
					}
				}
			}

			// The exception carries both the collected messages and the partial script.
			if (errp != null && errp.Trim().Length > 0)
			{
				throw new VSCreateDDLException(errp, ddl);
			}

			return ddl;
		}
		private string GetTriggersAlterDDL(IView oldView, IView newView)
		{
			string ddl = null;
			DataView DBObj1 = (DataView)oldView;
			DataView DBObj2 = (DataView)newView;

			try
			{
				// The trigger provider is reached through the new view's parent connection. If the
				// parent is not a DataConn, or a provider is missing, the result stays null and
				// nothing is added.
				DataConn dbobj = ((Core)newView).Parent as DataConn;
				if (dbobj != null)
				{
					if (dbobj.VsConnInst != null)
					{
						VSTrigger trgProvider = dbobj.VsConnInst.TriggerObjectProvider;
						if (trgProvider != null)
							ddl = ((VSProviderObjectBase<ITrigger>)trgProvider).GenerateAlterStatement(DBObj1.ListOfTriggers, DBObj2.ListOfTriggers);
					}
				}
			}
			catch (VSCreateDDLException ex)
			{
				// Only an exception with a non-empty message is recorded; its partial DDL replaces
				// the result. Other exceptions are traced, and the method returns whatever ddl
				// held.
				if (ex.Message != null)
				{
					if (ex.Message.Length > 0)
					{
						errp += ex.Message; ;
						ddl = ex.DDL;
					}
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_TABLE).TraceError, ex.StackTrace);
			}

			return ddl;
		}
		private string GetDBPrivilegesGrantRevokeDDL(DataView DBObj1, DataView DBObj2)
		{
			string ddl = "";
			DataConn dbobj = ((Core)DBObj2).Parent as DataConn;
			try
			{
				if (dbobj != null)
				{
					if (dbobj.VsConnInst != null)
					{
						VSPrivilege prtObjProvider = dbobj.VsConnInst.PrivilegeViewObjectProvider;
						if (prtObjProvider != null)
						{
							// A script is requested only when both privilege lists exist and the
							// new list is not empty, so an empty new list produces no statements.
							if (DBObj1.Privileges != null && DBObj2.Privileges != null)
							{
								if (DBObj2.Privileges.Count > 0)
								{
									ddl += ((VSProviderObjectBase<IPrivilege>)prtObjProvider).GetGrantRevokeStatement(DBObj1.Privileges, DBObj2.Privileges, DBObj2);
								}
							}
						}
					}
				}
			}
			catch (VSCreateDDLException ex)
			{
				if (ex.Message != null)
				{
					if (ex.Message.Length > 0)
					{
						// Privilege errors get a localized heading and a line break before the
						// message, which trigger errors do not get.
						errp = errp + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
						errp += ex.Message;
						ddl = ex.DDL;
					}
				}
			}
			catch (Exception ex)
			{
				// Any other failure is only traced, and an empty string is returned.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, ex.StackTrace);
			}

			return ddl;
		}
		#endregion
	}
}
