/*
 * Builds catalog queries and ALTER scripts for views on the iSeries server, on top of the shared
 * DB2 view provider. The query builders read QSYS2.SYSTABLES, SYSVIEWS, SYSCOLUMNS and SYSTYPES,
 * and limit them to type 'V'. They combine the user's filter with quote-escaped schema and view
 * names. GetAlterDDL produces either a RENAME TABLE for a changed name or schema, or a
 * grant/revoke script when the name is unchanged. Validation messages collected along the way are
 * kept in GERRORMSG and raised with the script at the end.
 */
using System;
using System.Data.Common;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.db2vcnui.nongui.localizeMsgs ;
using IBM.Data.Tools.db2vcmui.nongui.utilities;


using IBM.Data.Tools.Provider.DB2.iSeries ;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// =========================================================================
	///  Class:	ViewI v1r0
	///	 The file organization is:
	///     Class properties. 
	///     Constructors
	///     public method
	///     private method
	///     exceptions
	///     
	/// ---------------------------------------------------------------------------
	/// <summary>
	/// Defines the iSeries view provider implementation class. 
	/// </summary>
	public class ViewI : VSViewDB2 
	{
		/// <summary>
		/// Collects validation messages for one GetAlterDDL call. It is cleared at the start of
		/// that call and may be appended to by GetAlterDDLSql, and any non-blank content makes
		/// GetAlterDDL throw.
		/// </summary>
		private string GERRORMSG = "";
		//--------------------------------------------------------------------------
		public ViewI(VSConnection vsConnection) : base(vsConnection)
		{
			// Column names are capped at 30 characters and view names at 128.
			this.UIColumnMaxLength = 30 ;
			this.UIMaxLength = 128 ;
		}
		
		//--------------------------------------------------------------------------
		public override VSCommand GetDbObject()
		{
			string filterString = null ;
			if ( Filter != null)
				filterString = Filter.GetFilterString("TABLE_SCHEMA", "TABLE_NAME") ;
			// Only the empty case adds WHERE itself, so a non-empty filter string must already
			// carry its own WHERE for the AND to be valid.
			if ( filterString == null || filterString.Length == 0)
				filterString =" WHERE TYPE IN ('V') " ;
			else 
				filterString += " AND TYPE IN ('V') " ;
			
			return  GetSQLCommand(
                "SELECT RTRIM(TABLE_SCHEMA) as TABSCHEMA, RTRIM(TABLE_NAME) as TABNAME, " +
				        "TABLE_TEXT as text,  COLUMN_COUNT as COLCOUNT, "  +"LONG_COMMENT AS REMARKS " +
                 "FROM QSYS2.SYSTABLES " + filterString + 
                 " ORDER BY TABNAME, TABSCHEMA");
		}
		
		//--------------------------------------------------------------------------
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			string filterString = null ;
			if ( Filter != null)
				filterString = Filter.GetFilterString("QSYS2.SYSVIEWS.TABLE_SCHEMA", "QSYS2.SYSVIEWS.NAME") ;
			// The two catalog tables are joined in the WHERE clause on schema and table name, so
			// this join text is needed in both the filtered and unfiltered case.
			if (filterString == null || filterString.Length == 0)
				filterString =" Where QSYS2.SYSVIEWS.TABLE_NAME =  QSYS2.SYSTABLES.TABLE_NAME and QSYS2.SYSVIEWS.TABLE_SCHEMA= QSYS2.SYSTABLES.TABLE_SCHEMA  AND QSYS2.SYSTABLES.TYPE IN ('V') " ;
			else
				filterString +=  " and QSYS2.SYSVIEWS.TABLE_NAME =  QSYS2.SYSTABLES.TABLE_NAME and QSYS2.SYSVIEWS.TABLE_SCHEMA= QSYS2.SYSTABLES.TABLE_SCHEMA  AND QSYS2.SYSTABLES.TYPE IN ('V') " ;
			
			// The schema and view name are always added, so this returns at most the one requested
			// view.
			filterString += "AND QSYS2.SYSTABLES.TABLE_SCHEMA= '"   +
				EscapeSqlLiteral(schemaName) + "'" + "   AND QSYS2.SYSVIEWS.TABLE_NAME ='" +
				EscapeSqlLiteral(uniqueName) + "'" ;
	  return  GetSQLCommand("SELECT RTRIM(QSYS2.SYSVIEWS.TABLE_SCHEMA) as TABSCHEMA, RTRIM(QSYS2.SYSVIEWS.TABLE_NAME) as TABNAME, " +
				 " CHECK_OPTION as VIEWCHECK, VIEW_DEFINITION  AS TEXT, "  +
				  "COLUMN_COUNT as  COLCOUNT, LONG_COMMENT as REMARKS " +
				  " FROM QSYS2.SYSVIEWS, QSYS2.SYSTABLES " + filterString +
				  " ORDER BY TABNAME, TABSCHEMA " );


		}
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Empty or null names are rejected before any SQL is built.
			if((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null)
				|| (uniqueName.Length == 0)) 
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2ProviderBase).TraceError, "ArgumentException: GetDbObjectDetails");

				throw new ArgumentException("GetDbObjectDetails");
			}
			string searchText ;
            searchText = " where tabschema='" + EscapeSqlLiteral(schemaName) + "'"
                + " and tabname = '" + EscapeSqlLiteral(uniqueName) + "'";

			return GetSQLCommand(GetProviderSql(searchText)) ;
		}
		//--------------------------------------------------------------------------
		public override VSCommand GetDbObjectDetails()
		{
			string filterString = null ;
			if (Filter != null)
				filterString = Filter.GetFilterString("tabschema", "tabname") ;

			// A null filter is allowed here because GetProviderSql turns it into an empty string,
			// which lists columns of every view.
			return  GetSQLCommand(GetProviderSql(filterString));
		}
		//--------------------------------------------------------------------------
		public override string GetSource(IView obj) 
		{

			if(obj == null)
				throw new ArgumentException("GetSource");
			// The view's source is its generated CREATE statement, not a catalog read.
			return GetCreateDDL(obj);
		}
		private string GetProviderSql(string searchText)
		{
			if (searchText == null) searchText = "";
			// The inner query renames columns so the outer WHERE can filter on TABSCHEMA and
			// TABNAME aliases. The LEFT OUTER JOIN keeps columns without a user-defined type,
			// leaving SOURCETYPE null for them. Rows come out in column order within each view.
			return "SELECT distinct TABSCHEMA, TABNAME, COLNAME, TYPENAME, LENGTH, SCALE, " +
			"NULLS, REMARKS, ORDINAL_POSITION as COLNO, " +
			" UDSCHEMA, UDTYPE, SOURCETYPE" +
			" FROM " +
			" (SELECT C.TABLE_SCHEMA AS TABSCHEMA, C.TABLE_NAME AS TABNAME, C.COLUMN_NAME AS COLNAME, " +
			" C.DATA_TYPE AS TYPENAME, C.LENGTH AS LENGTH, C.NUMERIC_SCALE AS SCALE,  " +
			" C.IS_NULLABLE AS NULLS, C.LONG_COMMENT AS REMARKS, " +
			" ORDINAL_POSITION, C.USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, " +
			" C.USER_DEFINED_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE " +
			"FROM QSYS2.SYSCOLUMNS C JOIN QSYS2.SYSTABLES T ON " +
			 " (C.TABLE_SCHEMA = T.TABLE_SCHEMA AND  " +
			" C.TABLE_NAME = T.TABLE_NAME AND  " +
			" T.TYPE = 'V') " +
			"LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON " +
     "( C.USER_DEFINED_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA " +
     "AND C.USER_DEFINED_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) " +
     "AS TEMP " + searchText + " ORDER BY TABSCHEMA, TABNAME, ORDINAL_POSITION ";

		}
		//--------------------------------------------------------------------------
		public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			// Fetches only the stored VIEW_DEFINITION text for one view, using the same join on
			// schema and name as GetDbObject.
			string filterString = " Where QSYS2.SYSVIEWS.TABLE_NAME =  QSYS2.SYSTABLES.TABLE_NAME and QSYS2.SYSVIEWS.TABLE_SCHEMA= QSYS2.SYSTABLES.TABLE_SCHEMA  AND QSYS2.SYSTABLES.TABLE_SCHEMA= '"   +
				EscapeSqlLiteral(owner) + "'" + " AND QSYS2.SYSVIEWS.TABLE_NAME ='" + EscapeSqlLiteral(uniqueName) +
				"'" ;
			return GetSQLCommand( "SELECT VIEW_DEFINITION AS TEXT " +
				"  from QSYS2.SYSVIEWS, QSYS2.SYSTABLES " + filterString);
		}
		private string GetAlterDDLSql(IView oV, IView nV) 
		{
			IISeriesView oldView= oV as IISeriesView;
			string ddlscript = "" ;
			// The old name is schema-qualified but the new one is not, because RENAME keeps the
			// view in its schema; for MYLIB.V1 renamed to V2 this gives RENAME TABLE MYLIB.V1 TO
			// V2.
			ddlscript = "RENAME TABLE " +
				IBM.Data.Tools.db2vcmui.nongui.utilities.NameUtilities.GetQualifiedName(oldView.DbSchemaName,oldView.Name,null) + " TO " +
				 IBM.Data.Tools.db2vcmui.nongui.utilities.NameUtilities.GetQualifiedName(null,((IServerCore)nV).Name,null);
			string valid = "";
			valid = CNLS.loadString("SQLVIEW_VIEW_VALID_MISSING_NAME");
			// A blank new name still produces the RENAME text, but its message is recorded so
			// GetAlterDDL throws instead of returning it silently.
			if (((IServerCore)nV).Name.Trim().Length == 0)
				GERRORMSG = GERRORMSG + valid + "\r\n";
			return ddlscript;
		}
		//--------------------------------------------------------------------------
		public override string GetAlterDDL(IView oldObj, IView newObj) 
		{
			string createscript = "";
			string alterscript = "";
			string ddlscript = "" ;
            this.GERRORMSG = "";
			IISeriesView oldView = oldObj as IISeriesView;
			IISeriesView newView = newObj as IISeriesView;
			// A rename is scripted only when the old view's privilege list is non-null.
			if (oldView.Privilege != null) //privilege not null
			{
				// check if schema or name changed
				if (oldView.DbSchemaName != newView.DbSchemaName
					|| oldView.Name.Trim() != newView.Name.Trim())
				{
					// When the old view has no name yet, the new view is used as both sides of the
					// rename.
					if (oldView.Name.Length == 0 && newView.Name.Length > 0)
						oldObj = newObj;
					createscript = GetAlterDDLSql(oldObj, newObj) ;
					if (BgenNewLine) 
					{
						ddlscript = createscript + "\r\n" + alterscript;
					}
					else 
					{
						ddlscript = createscript + alterscript;
					}
				}
			}
			// Privilege changes are scripted only when no rename was produced, so one call gives a
			// rename or grant/revoke statements, never both.
			if (ddlscript == null || ddlscript.Trim() == "")
			{
				string privilegescript = this.GetRevokeGrantDDLSql(oldView, newView);
				if (privilegescript != null && privilegescript.Trim().Length > 0)
				{
					ddlscript = ddlscript + "\n\r" + privilegescript;
				}
			}
			// The exception carries the script built so far together with the collected messages.
			if (GERRORMSG != null && GERRORMSG.Trim().Length >0)
				throw new VSCreateDDLException(GERRORMSG, ddlscript);
			return ddlscript ;
		}
		private string GetAlterDDLTriggerSql(IISeriesView iView_O, IISeriesView iView_N)
		{
			string triggerscript = null;

			try
			{
				DataConn dc = ((Core)iView_N).Parent as DataConn;
                if (dc != null && dc.VsConnInst != null)
                {
                    VSTrigger triggerObjectProvider = dc.VsConnInst.TriggerObjectProvider;
                    if (triggerObjectProvider != null)
                    {
                        // Delegates to the connection's trigger provider, comparing the old and
                        // new trigger lists. A missing connection or provider leaves the result
                        // null, and exceptions are traced and also give null.
                        triggerscript = triggerObjectProvider.GenerateAlterStatement(iView_O.ListOfTriggers, iView_N.ListOfTriggers);
                    }
                }
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceError, ex.StackTrace);

			}
			return triggerscript;
		}
		private string GetRevokeGrantDDLSql(IISeriesView iView_O, IISeriesView iView_N)
		{
			string ddlscript="";
			DataConn dc = ((Core)iView_N).Parent as DataConn;
            		
			try
			{
				// Grant/revoke statements are generated when the old or the new privilege list
				// is non-empty.
				if ((iView_O.Privilege != null && iView_O.Privilege.Count > 0) 
					|| (iView_N.Privilege!= null && iView_N.Privilege.Count > 0) ) 
				{
				   VSPrivilege privilegeViewObjectProvider = dc.VsConnInst.PrivilegeViewObjectProvider;
				   if (privilegeViewObjectProvider != null) 
				   {
                       ddlscript = ddlscript +  privilegeViewObjectProvider.GetGrantRevokeStatement(iView_O.Privilege, iView_N.Privilege, (IServerCore)iView_N);
				   }
				}

			}
			catch(Exception ex)
			{
				// Failures are reported in a message box and the method returns whatever text was
				// built, normally an empty string.
				MessageBox.Show("Error construction ALTER PRIVILEGES sql_LUW: " + ex.Message);
			}
			return ddlscript;
		}

		private static string EscapeSqlLiteral(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}
	}
}
