using System;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using System.Data.Common;
namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// VSView provides object information of a view
	/// </summary>
	public class ViewIfx:VSView
	{
		private VSConnection vsConn;
		public ViewIfx(VSConnection vsConnection)
			: base(vsConnection)
		{
			vsConn = vsConnection;
		}
        #region implement virtual and override methods
		// for Visual Studio generate a single view SQL to be used in View Designer
		public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			// Every literal built from user-supplied names goes through quoteLiteral, so a name
			// such as O'Brien becomes O''Brien inside the quotes.
			String whereClause =
				" where tabname = " + "'" + quoteLiteral(uniqueName) + "'";

			return GetSQLCommand(
				" select  v.viewtext as \"TEXT\" from informix.systables as t,  informix.sysviews as v  "
				+ whereClause + " and  v.tabid=t.tabid;" );
		}
		// Get all view objects including user-defined view type object
		public override VSCommand GetDbObject()
		{
			String whereClause = null;
            if (this.Filter != null)
            {
                whereClause = this.Filter.GetFilterString("TRIM(owner)", "TRIM(tabname)");
            }
			// With no filter, or an empty one, only the view-type condition is used; otherwise the
			// view condition is appended to the filter's own WHERE.
			if ((whereClause == null) || (whereClause.Length == 0))
				whereClause = " WHERE tabtype ='V' ";
			else
            {
                // The filter is built for RTRIM and upper-case SYS names; these replacements make
                // it use TRIM and lower-case catalog names, matching the TRIM(owner)/TRIM(tabname)
                // arguments passed above.
                whereClause = whereClause.Replace("RTRIM", "TRIM");
                whereClause = whereClause.Replace("SYS", "sys");
                whereClause += " and tabtype ='V' ";
            }
            try
            {
                // The drops ignore every failure so that a missing function or temp table, for
                // example on the first run or after an earlier run left nothing behind, does not
                // stop enumeration; a leftover object from a run that ended early would otherwise
                // make the create below fail.
                ExecuteCommand(" Drop function plus(lvarchar, lvarchar);"
                );
            }
            catch
            {
            }
            try
            {
                ExecuteCommand("drop table ifx_vs_2005_view_enum_temp1;"
                );
            }
            catch
            {
            }
           

            try
            {
                ExecuteCommand("drop table ifx_vs_2005_view_enum_temp2;");
            }
            catch
            {
            }
			
          // plus(lvarchar, lvarchar) gives sum() a meaning over lvarchar, so that sum(v.viewtext)
          // below concatenates text instead of adding numbers; it has to exist before the grouping
          // query runs and is dropped again right after.
          ExecuteCommand(" create function plus(arg1 lvarchar, arg2 lvarchar) returns lvarchar " +
              " with (class = 'CPU', not variant) external name '(lvarchar_concat)' language c;"
              );  
              
           // Rows are ordered by seqno ascending within each view so that the sum() aggregate
           // below, which uses the plus function just created, joins the text pieces from first to
           // last; changing this ORDER BY changes how the pieces of the view text are put
           // together.
           ExecuteCommand(" select tabid, seqno, viewtext::lvarchar viewtext from informix.sysviews order by tabid asc, seqno asc into temp ifx_vs_2005_view_enum_temp1; ");              


             // Groups the pieces of each view into one TEXT row; COLCOUNT is always 1 here, unlike
             // getSQL, which reads t.ncols.
             ExecuteCommand(" select TRIM(t.owner) as \"TABSCHEMA\", t.tabname as \"TABNAME\", ' ' as \"VIEWCHECK\", ' ' as \"QUALIFIER\", sum(v.viewtext) as \"TEXT\", "+
            " 1 as \"COLCOUNT\", ' ' as \"REMARKS\" from informix.systables as t, ifx_vs_2005_view_enum_temp1 as v " + whereClause +
            " and v.tabid=t.tabid group by v.tabid, t.owner, t.tabname into temp ifx_vs_2005_view_enum_temp2;" );
		
           // The function is dropped before the final select, so only the temp table with the
           // summed text is still needed when the returned command runs.
           ExecuteCommand(" Drop function plus(lvarchar, lvarchar);"
                );
           
			return GetSQLCommand(
                " select * from ifx_vs_2005_view_enum_temp2;"
				);
		}
		private VSCommand getSQL(string aFilter)
		{
			return GetSQLCommand(
        " select TRIM(t.owner) as \"TABSCHEMA\", t.tabname as \"TABNAME\", ' ' as \"VIEWCHECK\", ' ' as \"QUALIFIER\", v.viewtext as \"TEXT\", "+                                         
				" t.ncols as \"COLCOUNT\", ' ' as \"REMARKS\" from informix.systables as t,  informix.sysviews as v  "
				+ aFilter
				+ "and  v.tabid=t.tabid and v.seqno=0;"
				);
		}

		// Get a single specific view object
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			String whereClause =
				" where tabname = " + "'" + quoteLiteral(uniqueName) + "'";

			return getSQL(whereClause);
		}
		// Get view columns object
		public override VSCommand GetDbObjectDetails()
		{
			string whereClause = null;
            if (this.Filter != null)
            {
                whereClause = this.Filter.GetFilterString("owner", "tabname");
            }

			// A missing filter becomes an empty string, so the details query then lists columns
			// from syscolumns joined to systables on tabid with no other condition.
			if (whereClause == null)
				whereClause = "";
			return GetSQLCommand(getSQLDetails(whereClause));
		}
		// Get view columns object for a specific view
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names must be non-empty because both are built into the query as literals; an
			// empty or null one is traced and rejected.
			if ((schemaName == null) || (schemaName.Length == 0)
				|| (uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_IFX).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(221,1,"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			
			String whereClause = " where tabname = " + "'" + quoteLiteral(uniqueName) + "'"
				+ " and owner = " + "'" + quoteLiteral(schemaName) + "'";
		// coltype values above 255 are the base type plus 256, which also marks NOT NULL; this is
		// why the type is decoded from coltype-256 and NULLS is 'N' for those values. For DECIMAL
		// and MONEY (5, 8, and 261, 264 with the flag), collength packs precision*256+scale, so
		// collength 2562 gives LENGTH 10 and SCALE 2.
		return GetSQLCommand("select '"+ quoteLiteral(schemaName) + "' as \"TABSCHEMA\" , '"
				+ quoteLiteral(uniqueName.ToLowerInvariant()) + "' as \"TABNAME\", TRIM(colname) as \"COLNAME\", colno as \"COLNO\", coltype as \"TYPESCHEMA\", " 
                + " (CASE WHEN ( extended_id > 0 AND coltype IN (40, 296, 41, 297) ) THEN (SELECT UPPER(x.name) FROM informix.sysxtdtypes x "
                +" WHERE c.extended_id=x.extended_id "
                +" ) ELSE "
                + " DECODE((CASE WHEN coltype > 255 THEN coltype-256 else coltype end), " +
                "        0,'CHAR', " +
                "        1,'SMALLINT', " +
                "        2,'INTEGER', " +
                "        3,'FLOAT', " +
                "        4,'SMALLFLOAT', " +
                "        5,'DECIMAL', " +
                "        6,'SERIAL', " +
                "        7,'DATE', " +
                "        8,'MONEY', " +
                "        9,'NULL', " +
                "       10,'DATETIME', " +
                "       11,'BYTE', " +
                "       12,'TEXT', " +
                "       13,'VARCHAR', " +
                "       14,'INTERVAL', " +
                "       15,'NCHAR', " +
                "       16,'NVARCHAR', " +
                "       17,'INT8', " +
                "       18,'SERIAL8', " +
                "       19,'SET', " +
                "       20,'MULTISET', " +
                "       21,'LIST', " +
                "       22,'ROW', " +
                "       23,'COLLECTION', " +
                "       24,'ROWREF', " +
                "       40,'Variable-length opaque type', " +
                "       41,'UDTFIXED', " +
                "       42,'REFSER8', " +
                "       43,'LVARCHAR', " +
                "       44,'SENDRECV', " +
                "       45,'BOOLEAN', " +
                "       46,'IMPEXP', " +
                "       47,'IMPEXPBIN', " +
                "       48,'UDRDEFAULT', " +
                "       49,'DBSENDRECV', " +
                "       50,'SRVSENDRECV', " +
                "       51,'UNKNOWN', " +
                "     4118,'Named ROW' " +
                "  ) END "
                + " ) "
                + " AS \"TYPENAME\",  " +
                 " (CASE WHEN coltype = 5 OR coltype = 261 OR coltype = 8 OR coltype = 264 THEN " +
                  " CAST(collength/256 as INT) ELSE collength end) as \"LENGTH\", " +
                "'" +      quoteLiteral(schemaName.Trim()) + "' as \"UDSCHEMA\", "                
				+ "DECODE((CASE WHEN coltype > 255 THEN coltype-256 else coltype end), " +
                "        0,'CHAR', " +
                "        1,'SMALLINT', " +
                "        2,'INTEGER', " +
                "        3,'FLOAT', " +
                "        4,'SMALLFLOAT', " +
                "        5,'DECIMAL', " +
                "        6,'SERIAL', " +
                "        7,'DATE', " +
                "        8,'MONEY', " +
                "        9,'NULL', " +
                "       10,'DATETIME', " +
                "       11,'BYTE', " +
                "       12,'TEXT', " +
                "       13,'VARCHAR', " +
                "       14,'INTERVAL', " +
                "       15,'NCHAR', " +
                "       16,'NVARCHAR', " +
                "       17,'INT8', " +
                "       18,'SERIAL8', " +
                "       19,'SET', " +
                "       20,'MULTISET', " +
                "       21,'LIST', " +
                "       22,'ROW', " +
                "       23,'COLLECTION', " +
                "       24,'ROWREF', " +
                "       40,'Variable-length opaque type', " +
                "       41,'UDTFIXED', " +
                "       42,'REFSER8', " +
                "       43,'LVARCHAR', " +
                "       44,'SENDRECV', " +
                "       45,'BOOLEAN', " +
                "       46,'IMPEXP', " +
                "       47,'IMPEXPBIN', " +
                "       48,'UDRDEFAULT', " +
                "       49,'DBSENDRECV', " +
                "       50,'SRVSENDRECV', " +
                "       51,'UNKNOWN', " +
                "     4118,'Named ROW' " +
                "  ) AS \"SOURCETYPE\",  " +
                "(CASE WHEN coltype = 5 OR coltype = 261 OR coltype = 8 OR coltype = 264 THEN " +
              "MOD(collength,256) ELSE 0 END) as \"SCALE\", ' ' as \"CODEPAGE\","  
				+ " (CASE WHEN coltype > 255 THEN 'N' ELSE 'Y' END) as \"NULLS\", "
                + " (CASE WHEN EXISTS " +
                "            (SELECT informix.syscolumns.colname FROM informix.syscolumns, informix.sysindexes, informix.sysconstraints " +
                "                    WHERE informix.sysconstraints.constrtype = 'P' AND informix.syscolumns.tabid = c.tabid " +
                "                          AND informix.syscolumns.colname = c.colname AND informix.syscolumns.colno " +
                "                          IN (part1, part2, part3, part4, part5, part6, part7, part8, " +
                "                              part9, part10, part11, part12, part13, part14, part15, part16)  " +
                "                           AND informix.sysconstraints.idxname = informix.sysindexes.idxname AND informix.syscolumns.tabid = informix.sysindexes.tabid) " +
                "      THEN '1' ELSE '-1' END) AS \"KEYSEQ\", ' ' as \"REMARKS\" " 
                + " from informix.syscolumns c where tabid = (select tabid from informix.systables "
				+ whereClause + ")"
				);
		}
		private String getSQLDetails(string aFilter)
		{
			if (aFilter == null) aFilter = "";
            return "select " +
					"RTRIM(owner) as \"TABSCHEMA\" , RTRIM(tabname) as \"TABNAME\", " +
                    "TRIM(colname) as \"COLNAME\", colno as \"COLNO\", coltype as \"TYPESCHEMA\", "+
                    "' ' as \"REMARKS\" " +
				" from informix.syscolumns c, informix.systables d " +
				(aFilter.Trim().Length == 0 ? " where c.tabid = d.tabid" : aFilter + " and c.tabid = d.tabid");
        }

		// generate view's alter DDL	
        public override string GetAlterDDL(IView oldObj, IView newObj)
		{
			String computedDDL = "";
			String dropDDL = "";
			String createDDL = "";

			validationErrors = "";

			View oldView = oldObj as View;
			View newView = newObj as View;

			#region Determine if DDL needs to be computed based on changes to main view
			// A new script is only made when a view already has SQL and its check option, schema
			// or name has changed; a change of that kind is done as a drop followed by a create.
			if (oldView.SQL != null)
			{
				if ((oldView.Checkoption.Trim().ToUpperInvariant() != newView.Checkoption.Trim().ToUpperInvariant()) || 
					(oldView.SchemaName != newView.SchemaName) ||
					(oldView.Name.Trim() != newView.Name.Trim()))
				{
					//workaround: when a user clicks on Cancel after creating a new view via the Create Wizard,
					//            we need to perform a Drop on the view that he just created, not the old view.
					if ((oldView.Name.Length == 0) && (newView.Name.Length > 0))
					{
						// The drop then targets the newly created view, because the old object has
						// no name to drop.
						oldObj = newObj;
					}
					dropDDL = GetDropDDL(oldObj);
					createDDL = GetAlterDDL(newObj);
					if (BgenNewLine)
					{
						computedDDL = dropDDL + "\r\n" + createDDL;
					}
					else
					{
						computedDDL = dropDDL + createDDL;
					}
				}
			}//if (oldView.SQL != null)
			#endregion

			#region generate DDL for changed trigger and privileges properties
            // Trigger and privilege changes are scripted only when no drop/create was produced,
            // because the recreated view's DDL already stands in for them.
            if(computedDDL == null || computedDDL.Trim() == "")
            {
                #region generate a alter statement for triggers
                String tempStr = generateAlterStatement_ForTriggers(oldView, newView);
                if (tempStr != null && tempStr.Trim() != "")
                {
                    computedDDL += tempStr;
                }
                #endregion

                #region generate a grant/revoke statement for priileges
                String strPrivileges = constructAlterPrivilegesSql(oldView, newView);
                if (strPrivileges != null && strPrivileges.Trim().Length > 0)
                {
                    computedDDL = computedDDL + "\n\r" + strPrivileges;
                }
                #endregion
            }
			#endregion
			
			// Errors gathered from the trigger and privilege helpers are raised together with
			// whatever DDL was built, so the caller gets both the messages and the partial script.
			if ((validationErrors != null) && (validationErrors.Trim().Length !=  0))
			{ 
				VsaiDB2Trace.FncData(497,1, validationErrors);
				VsaiDB2Trace.FncData(497,2, computedDDL);
				throw new VSCreateDDLException(validationErrors, computedDDL);
			}

			return computedDDL;
		}
		private String generateAlterStatement_ForTriggers(View oldView, View newView)
		{
			String retDDL = null;

			try
			{
				DataConn dataConnObj = newView.Parent as DataConn;
				if (dataConnObj != null && dataConnObj.VsConnInst != null)
				{
					VSTrigger vsProvider = dataConnObj.VsConnInst.TriggerObjectProvider;
					if (vsProvider != null)
					{
						retDDL = vsProvider.GenerateAlterStatement(oldView.ListOfTriggers, newView.ListOfTriggers);
					}
				}
			}
			catch(VSCreateDDLException createEx)
			{
				// A DDL exception with a message adds that message to validationErrors and keeps
				// its partial DDL; any other exception is only traced, and the triggers then add
				// nothing.
				if (createEx.Message != null && createEx.Message.Length != 0)
				{
					validationErrors += createEx.Message;
					retDDL = createEx.DDL;
					VsaiDB2Trace.FncData(496, 1, validationErrors);
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_TRIGGER).TraceError, ex.StackTrace);
				VsaiDB2Trace.FncData(496, 2, ex.StackTrace);
			}
			return retDDL;
		}
		private String constructAlterPrivilegesSql(View oldView, View newView)
		{
			string strPrivilegesAlterStmt = "";
			DataConn dataConnObj = newView.Parent as DataConn;
			try
			{
				// Privileges are only scripted when the new view has at least one privilege entry,
				// so clearing every privilege produces no revoke statement here.
				if(dataConnObj != null && dataConnObj.VsConnInst != null &&
					oldView.ListOfPrivileges != null && newView.ListOfPrivileges != null &&
					newView.ListOfPrivileges.Count > 0 )
				{
					VSPrivilege vsProvider = dataConnObj.VsConnInst.PrivilegeViewObjectProvider;
					if(vsProvider != null)
					{
						strPrivilegesAlterStmt += vsProvider.GetGrantRevokeStatement(oldView.ListOfPrivileges, newView.ListOfPrivileges, newView);
					}
				}
			}
			catch(VSCreateDDLException createEx)
			{
				if (createEx.Message != null && createEx.Message.Length != 0)
				{
					// A localized heading goes before the privilege error text so the user can
					// tell it apart from trigger errors in the combined message.
					validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
					validationErrors += createEx.Message;
					strPrivilegesAlterStmt = createEx.DDL;
					VsaiDB2Trace.FncData(495, 1, validationErrors);
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_PRIVILEGE).TraceError, ex.StackTrace);
				VsaiDB2Trace.FncData(495, 2, ex.StackTrace);
			}
			return strPrivilegesAlterStmt;
		}
		/// <summary>
		/// Adds an empty IDENTITY column to the view detail table.
		/// </summary>
		/// <param name="dt">The dataTable for update.</param>
		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if (dt == null)
			{
				throw new ArgumentException("customizeVSDataTable");
			}

			base.customizeVSDataTableDetails(ref dt);
			// IDENTITY is added if the base table lacks it and is always set to an empty string
			// for every row, so views never report an identity column.
			if (dt.Columns["IDENTITY"] == null)
			{
				dt.Columns.Add("IDENTITY");
			}
			if (dt.Columns["IDENTITY"] != null)
			{
				foreach (DataRow dr in dt.Rows)
				{
					dr["IDENTITY"] = "";
				}
			}
		}
		#endregion

		#region MSWebService related methods

		public override bool DeployMSWebService(string schemaName, string objectName)
		{
			// The schema and object names are joined into the statement as they are, with no
			// quoting or escaping.
			VSCommand cmd = VsConnectionInst.CreateCommand("select * from " + schemaName + "." + objectName);
			return VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, cmd.DbCommandInst);
		}
		public override bool DeployIBMWebService(string schemaName, string objectName)
		{
			VSCommand cmd = VsConnectionInst.CreateCommand("select * from " + schemaName + "." + objectName);
			return VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, cmd.DbCommandInst);
		}
		#endregion

		// escape single quotes for use inside an SQL string literal
		private static string quoteLiteral(string value)
		{
			// A null value stays null, so string concatenation around it yields empty quotes.
			if (value == null) return null;
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Reset at the start of each GetAlterDDL call and added to by the helpers; the instance
		/// holds it between calls, so it is not shared safely by concurrent GetAlterDDL calls.
		/// </summary>
		private string validationErrors;

	}
}
