using System;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Summary description for ViewI.
	/// </summary>
	public class ViewI : VSViewDB2
	{
		/// <summary>
		/// This field collects the messages from getRenameDDL. GetAlterDDL resets it on every call
		/// and throws if it is not empty.
		/// </summary>
		string validationErrors="";
		public ViewI(VSConnection vsConnection) : base (vsConnection)
		{
			UIColumnMaxLength=30;
			UIMaxLength=128;		
		}

		#region VSView Implementation

		/// <summary>
		/// Execute the sql select needed to return the views.
		/// </summary>
		/// <returns>data contains the result of the query, or null if server error was found</returns>
		public override VSCommand GetDbObject()
		{
			string aFilter=null;
			if (Filter!=null)
				aFilter= Filter.GetFilterString ("TABLE_SCHEMA", "TABLE_NAME");
			
			// The filter string is either empty or a complete WHERE clause, so the view
			// restriction is appended with either WHERE or AND.
			if (aFilter == null || aFilter.Length==0)
				aFilter=" WHERE TYPE IN ('V') ";
			else
				aFilter += " AND TYPE IN ('V') ";
			return GetSQLCommand("SELECT RTRIM(TABLE_SCHEMA) as TABSCHEMA, RTRIM(TABLE_NAME) as TABNAME, TABLE_TEXT as text,  COLUMN_COUNT as COLCOUNT, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTABLES " + aFilter + " ORDER BY TABNAME, TABSCHEMA");
		}

		/// <summary>
		/// Returns the schema, name, and view check and text of this object.
		/// </summary>
		/// <param name="schemaName">Name of the schema to which view belongs</param>
		/// <param name="uniqueName">Name of the view</param>
		/// <returns>returns the result of the sql statement containing above data</returns>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			string aFilter=null;
			if (Filter!=null)
				aFilter= Filter.GetFilterString ("QSYS2.SYSVIEWS.TABLE_SCHEMA", "QSYS2.SYSVIEWS.TABLE_NAME");
			// The two catalogs are listed in FROM and joined here on schema and name. The user
			// filter is combined with the join by AND.
			if (aFilter == null || aFilter.Length==0)
				aFilter=" Where QSYS2.SYSVIEWS.TABLE_NAME =  QSYS2.SYSTABLES.TABLE_NAME and QSYS2.SYSVIEWS.TABLE_SCHEMA= QSYS2.SYSTABLES.TABLE_SCHEMA  "  +
					"AND QSYS2.SYSTABLES.TYPE IN ('V') " ;
			else
				aFilter += " and QSYS2.SYSVIEWS.TABLE_NAME =  QSYS2.SYSTABLES.TABLE_NAME and QSYS2.SYSVIEWS.TABLE_SCHEMA= QSYS2.SYSTABLES.TABLE_SCHEMA  " +
					"AND QSYS2.SYSTABLES.TYPE IN ('V') " ;

			// This condition begins with AND, so it relies on the join condition above always
			// being present.
			aFilter +="AND QSYS2.SYSTABLES.TABLE_SCHEMA= '"+escapeLiteral(schemaName)+"'"
				+"   AND QSYS2.SYSVIEWS.TABLE_NAME ='"+escapeLiteral(uniqueName)+"'";

			return GetSQLCommand("SELECT RTRIM(QSYS2.SYSVIEWS.TABLE_SCHEMA) as TABSCHEMA, RTRIM(QSYS2.SYSVIEWS.TABLE_NAME) as TABNAME,  "
				+ "CHECK_OPTION as VIEWCHECK, VIEW_DEFINITION  AS TEXT, COLUMN_COUNT as  COLCOUNT, LONG_COMMENT as REMARKS  " 
				+ "FROM QSYS2.SYSVIEWS, QSYS2.SYSTABLES " + aFilter +" ORDER BY TABNAME, TABSCHEMA ");		
		}

		/// <summary>
		/// This function open the cursor return by passing a filter
		/// that will be added to the catalog Query. if using a specific schema and 
		/// name, always add a space at the end of the string.
		/// </summary>
		/// <param name="schemaName">Name of the schema</param>
		/// <param name="uniqueName">Unique name used to identified the table</param>
		/// <returns>columns of tables and view for the signle defined by aFilter</returns>
		/// <exception cref="ArgumentException">If schemaName or uniqueName is null or empty</exception>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if ((schemaName==null || schemaName.Length==0) ||
				(uniqueName==null || uniqueName.Length==0))
			{
				VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUARDPIL).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(541, 
					1, 
					"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// The column names are the aliases of the inner select in getSQLDetails, because the
			// filter is applied to that derived table.
			string aFilter =" where tabschema='"+ escapeLiteral(schemaName) 
				+"' and tabname = '"+escapeLiteral(uniqueName)+"'";
			return GetSQLCommand(getSQLDetails(aFilter));
		}
		
		/// <summary>
		/// returns the  columns and column details of all views
		/// </summary>
		/// <returns></returns>
		public override VSCommand GetDbObjectDetails()
		{
			string aFilter =null;
			if (Filter!=null) 
				aFilter= Filter.GetFilterString ("tabschema", "tabname");

			return GetSQLCommand(getSQLDetails(aFilter));
		}

		/// <summary>
		/// returns the DDL for view
		/// </summary>
		/// <param name="obj"> A view object</param>
		/// <returns> A DDL </returns>
		/// <exception cref="ArgumentException">If obj is null</exception>
		public override string GetSource(IView obj)
		{
			if(obj == null)throw new ArgumentException("GetSource");
			return GetCreateDDL(obj);
		}
		#endregion

		#region Additional utilities function
		/// <summary>
		/// The function returns the string required to execute the 
		/// necessary query, to return all the columns and tables, where the tables are views.
		/// to be view a table needs to have an sql statement (selects from), otherwize
		/// it will be returned as a table,
		/// once the Sql has been executed, the user can proceed to iterate aver
		/// the cursor to collect the object that they need to create the views objects
		/// </summary>
		/// <param name="aFilter">String containing any filter that needs to be added to the sql</param>
		/// <returns></returns>
		private string getSQLDetails(string aFilter)
		{
			// A null filter becomes an empty string, which returns the columns of every view.
			if (aFilter == null)
			{
				aFilter="";
			}

			// DISTINCT removes duplicate column rows that the outer join to SYSTYPES might
			// produce.
			return "SELECT distinct TABSCHEMA, TABNAME, COLNAME, TYPENAME, LENGTH, SCALE," +
				" NULLS, REMARKS, ORDINAL_POSITION as COLNO,  UDSCHEMA, UDTYPE, " +
				"SOURCETYPE " +
				"FROM  (SELECT C.TABLE_SCHEMA AS TABSCHEMA, C.TABLE_NAME AS TABNAME, " +
				"C.COLUMN_NAME AS COLNAME,  C.DATA_TYPE AS TYPENAME, " +
				"C.LENGTH AS LENGTH, C.NUMERIC_SCALE AS SCALE,   C.IS_NULLABLE AS NULLS, " +
				"C.LONG_COMMENT AS REMARKS,  ORDINAL_POSITION, " +
                                "C.USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA,  C.USER_DEFINED_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE " +
				"FROM QSYS2.SYSCOLUMNS C JOIN QSYS2.SYSTABLES T ON " +
				" (C.TABLE_SCHEMA = T.TABLE_SCHEMA AND   C.TABLE_NAME = T.TABLE_NAME AND   T.TYPE = 'V') " +
                    "LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON ( C.USER_DEFINED_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND C.USER_DEFINED_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) " +
				"AS TEMP "+ aFilter+" ORDER BY TABSCHEMA, TABNAME, ORDINAL_POSITION ";
				
		}
		/// <summary>
		/// return the sql needed to retrieve view definition
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="uniqueName"></param>
		/// <returns></returns>
		public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			string aFilter=" Where QSYS2.SYSVIEWS.TABLE_NAME =  QSYS2.SYSTABLES.TABLE_NAME and QSYS2.SYSVIEWS.TABLE_SCHEMA= QSYS2.SYSTABLES.TABLE_SCHEMA  "  
				+"AND QSYS2.SYSTABLES.TABLE_SCHEMA= '"+escapeLiteral(owner)+"'"
				+" AND QSYS2.SYSVIEWS.TABLE_NAME ='"+escapeLiteral(uniqueName)+"'";
			
			return GetSQLCommand("SELECT VIEW_DEFINITION AS TEXT   from QSYS2.SYSVIEWS, QSYS2.SYSTABLES " +
				aFilter
				);  
		}
		/// <summary>
		/// generate DDL for the DB2 for iSeries server to rename a view object
		/// This is required because we cannot drop a table that has been
		/// actually changed from a view to a table, since we are preserving 
		/// the columns thru the change, we need to rename the object 
		/// </summary>		
		/// <param name="oldObj">defininition of the old view object</param>
		/// <param name="newObj">defininition of the new view object</param>
		/// <returns>the sql required to rename the view</returns>
		private string getRenameDDL(IView oldObj, IView newObj)
		{	
			View view = oldObj as View;
			string renameSQL = "";
			// Rename Statement
			renameSQL="RENAME TABLE " 
				+ IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(view.SchemaName, view.Name, null)
				+" TO " 
				+ IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(null,  newObj.Name, null);
			string msg="";
			msg= CNLS.loadString("SQLVIEW_VIEW_VALID_MISSING_NAME");
			// The rename SQL is still returned when the new name is blank. The message is recorded
			// in validationErrors so that GetAlterDDL throws with the SQL attached.
			if (newObj.Name.Trim().Length==0)
			{	
				validationErrors=validationErrors+msg + "\r\n" ;	
			}
			return renameSQL;
		}
		/// <summary>
		/// updates the user changes done
		/// to a view, most of the changes cannot be done
		/// thru the ALTER command and are coded as DROP and CREATE statement
		/// </summary>
		/// <param name="oldObj">View definition before changes were performed by the user</param>
		/// <param name="newObj">View definition with changes applied by the user (thru the wizard)</param>
		/// <returns>the sql required to apply the changes</returns>
		public override string GetAlterDDL(IView oldObj, IView newObj)
		{
			string alterDDL="";
			string sqlString="";
			string renameSQL="";
			validationErrors="";
			View oldView = oldObj as View;
			View newView = newObj as View;
			// A rename is considered only when the old view has SQL text, so a view that has not
			// been created yet never gets a rename.
			if (oldView.SQL!=null)
			{
				if(oldView.SchemaName!=newView.SchemaName ||
					oldView.Name.Trim()!=newView.Name.Trim())
				{
					// When the old name is empty, the new object is used as the rename source, so
					// the SQL renames the new name to itself.
					if(oldView.Name.Length == 0 && newView.Name.Length > 0)
					{
						oldObj = newObj;
					}
					renameSQL= getRenameDDL(oldObj, newObj);
					if (BgenNewLine==true)
					{
						alterDDL = renameSQL + "\r\n" + sqlString;
					}
					else
					{
						alterDDL = renameSQL + sqlString;
					}
				}				
			}
			// Privilege changes are scripted only when no rename was generated, so one call
			// produces either a rename or grants, never both.
			if (alterDDL==null || alterDDL.Trim()=="")
			{
				string grantRevoke = constructAlterPrivilegesSql(oldView, newView);
				if (grantRevoke!=null && grantRevoke.Trim().Length>0)
				{
					// The grant statements are preceded by the characters "\n\r", in that order.
					alterDDL+="\n\r"+grantRevoke;
				}
			}
			if (validationErrors!=null && validationErrors.Trim().Length!=0)
			{
				throw new VSCreateDDLException(validationErrors,alterDDL);
			}
			return alterDDL;
		}

		/// <summary>
		/// This method is used to create the SQL executed when user changes
		/// a view into a text object, this will commonly be executed when
		/// alter view is called.
		/// </summary>
		/// <param name="oldView">original view</param>
		/// <param name="newView">updated view</param>
		/// <returns>SQL necessary to perform the alter triggers</returns>
		private string generateAlterStatement_ForTriggers(View oldView, View newView)
		{			
			string strRet=null;
			try
			{
				DataConn dataConn=newView.Parent as DataConn;
				if (dataConn!=null && dataConn.VsConnInst !=null)
				{
					VSTrigger triggerProvider = dataConn.VsConnInst.TriggerObjectProvider;
					if ( triggerProvider != null)
					{
						strRet=triggerProvider.GenerateAlterStatement(  oldView.ListOfTriggers, 
							newView.ListOfTriggers); 
					}	
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceError, ex.StackTrace);
				VsaiDB2Trace.FncData(541, 
					1, 
					ex.StackTrace);	
			}
			return strRet;
		}
		
		/// <summary>
		/// method used to generate the necessary script to apply the changes
		/// done in the Object privileges for views.
		/// </summary>
		/// <param name="newView"></param>
		/// <param name="oldView"></param>
		/// <returns></returns>
		private string constructAlterPrivilegesSql(View oldView, View newView)
		{
			string grantRevokeSql="";
			

            DataConn dataConn = newView.Parent as DataConn;
			try
			{
                // Grant and revoke statements are built when either the old or the new list is
                // non-empty. When both are empty the result is an empty string.
                if ((oldView.ListOfPrivileges != null && oldView.ListOfPrivileges.Count > 0) ||
                    (newView.ListOfPrivileges != null && newView.ListOfPrivileges.Count > 0)  )
                {
                    // A null Parent makes this throw. The exception is shown in a message box and
                    // an empty string is returned.
                    IBM.Data.Tools.Provider.Common.VSPrivilege privilegeProvider = dataConn.VsConnInst.PrivilegeViewObjectProvider;
                    if (privilegeProvider != null)
                    {
                        grantRevokeSql += privilegeProvider.GetGrantRevokeStatement(oldView.ListOfPrivileges, newView.ListOfPrivileges, newView);
                    }
                }
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Error construction ALTER PRIVILEGES sql_LUW: "+e.Message);
			}
			
			return grantRevokeSql;

		}

		/// <summary>
		/// doubles the single quotes of a value placed inside an sql string literal
		/// </summary>
		/// <param name="value">value to place in the literal</param>
		/// <returns>the escaped value, or null if value is null</returns>
		private static string escapeLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion
	}

	/// <summary>
	/// Represents the connection for a specific version and release
	/// this object is used to defined specific methos or property
	/// requiered to satisfied version specific features
	/// </summary>
	public class VSConnectionIv51 : VSConnectionI 
	{
		private int serverVersionNumber=0;
		private int serverMinorVersionNumber=0;
		public VSConnectionIv51()
		{}
		
		/// <summary>
		/// initialize VSConnectionDB2 in order to create all required
		/// objects and properties associated with a connection 
		/// </summary>
		/// <param name="dbConnection"> DbConnection object that has been established and
		/// and will be manage by the object created with this class</param>
		public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
		{		
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.GUARDPIL).TraceInfo); 
			
			base.InitializeConnection (vsProvider, dbConnection);
			UIUtilities.getDBMajorMinorVersion( dbConnection.ServerVersion ,
				out this.serverVersionNumber,  out this.serverMinorVersionNumber );
			 		
			// A DataConnI is created only for version 5.1. For any other reported version, the
			// DataConn set by the base class is kept.
			if ( serverVersionNumber==5)
			{
			    if (serverMinorVersionNumber==1)
			    {
					this.DataConn = new DataConnI(this, "AS","05.01.0000");
			    }
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.GUARDPIL).TraceInfo); 


		}
		public  override void SignUpFeatureList()
		{
		
				base.SignUpFeatureList ();
				// Base-table information for views is marked as not supported on this release.
				base.ListOfFeatures.SetFeature(ProviderFeature.VIEW_BASETABLE, SupportEnum.notSupported);
		}
	}

}
