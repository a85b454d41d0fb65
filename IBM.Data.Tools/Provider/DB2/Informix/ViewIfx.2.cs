/*
 * Builds the catalog queries and change scripts for views on an Informix server, as a VSView
 * subclass that the tool calls through its overrides. Listing views runs several statements in a
 * fixed order: it creates a helper function and two temp tables, then returns a query over the
 * last temp table. The source, single-view and column queries match the view by lowercased name.
 * GetAlterDDL either drops and recreates the view or gathers trigger and privilege changes from
 * other providers; the errors they report are collected in the cn field and thrown together at the
 * end.
 */
using System;
using System.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

// ==================================================
//  Class ViewIfx
// ==================================================

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class ViewIfx : VSView
    {
		#region Member Variables
        private VSConnection cm;
		/// <summary>
		/// Holds the error text gathered during one GetAlterDDL call. GetAlterDDL resets it to
		/// empty, and the two Generate helpers append to it when a provider throws
		/// VSCreateDDLException.
		/// </summary>
		private string cn;

        /// <summary>
        /// SQL fragment that turns the numeric coltype into a type name. Values above 255 have 256
        /// taken off before the lookup, so coltype 262 and coltype 6 both give 'SERIAL'. Codes not
        /// in the list give NULL.
        /// </summary>
        private const string ColTypeNameDecode =
            "DECODE((CASE WHEN coltype > 255 THEN coltype-256 else coltype end)," +
            "        0,'CHAR'," +
            "        1,'SMALLINT'," +
            "        2,'INTEGER'," +
            "        3,'FLOAT'," +
            "        4,'SMALLFLOAT'," +
            "        5,'DECIMAL'," +
            "        6,'SERIAL'," +
            "        7,'DATE'," +
            "        8,'MONEY'," +
            "        9,'NULL'," +
            "       10,'DATETIME'," +
            "       11,'BYTE'," +
            "       12,'TEXT'," +
            "       13,'VARCHAR'," +
            "       14,'INTERVAL'," +
            "       15,'NCHAR'," +
            "       16,'NVARCHAR'," +
            "       17,'INT8'," +
            "       18,'SERIAL8'," +
            "       19,'SET'," +
            "       20,'MULTISET'," +
            "       21,'LIST'," +
            "       22,'ROW'," +
            "       23,'COLLECTION'," +
            "       24,'ROWREF'," +
            "       40,'Variable-length opaque type'," +
            "       41,'UDTFIXED'," +
            "       42,'REFSER8'," +
            "       43,'LVARCHAR'," +
            "       44,'SENDRECV'," +
            "       45,'BOOLEAN'," +
            "       46,'IMPEXP'," +
            "       47,'IMPEXPBIN'," +
            "       48,'UDRDEFAULT'," +
            "       49,'DBSENDRECV'," +
            "       50,'SRVSENDRECV'," +
            "       51,'UNKNOWN'," +
            "     4118,'Named ROW'  )";
		#endregion

		#region Constructor
		public ViewIfx(VSConnection vsConnection) : base(vsConnection)
		{
			cm = vsConnection;

		} //ViewIfx
		#endregion

		/// <summary>
		/// Return the command for get source of view object
		/// </summary>
		/// <param name="owner">object schema</param>
		/// <param name="uniqueName">object uniqueName</param>
		/// <returns></returns>
		public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			string stmt;

			// Lowercases the name and doubles any single quotes so it can sit inside a SQL string
			// literal; O'Hara becomes o''hara. The owner argument is not used, so only the name is
			// matched.
			uniqueName = uniqueName.ToLower().Replace("'", "''");

			//Create statement which retrieves the source text of the view
			stmt = " where lower(tabname) = '" + uniqueName + "'";

			// There is no seqno condition, so a view whose text is stored in several sysviews rows
			// comes back as several rows.
			VSCommand cmd = base.GetSQLCommand(" select  v.viewtext as TEXT from informix.systables as t,  informix.sysviews as v  " + stmt + " and  v.tabid=t.tabid;");

			return cmd;
		}

        /// <summary>
        /// Gets the list of user defined views in the information schema
        /// </summary>
        /// <returns>VSCommand</returns>
        public override VSCommand GetDbObject()
        {
            string stmt = null;
            // A filter string is expected to begin with its own WHERE, because only " and tabtype
            // ='V'" is appended to it. Without a filter, a plain WHERE on tabtype is built
            // instead.
            if (base.Filter != null)
                stmt = base.Filter.GetFilterString("TRIM(tabname)", "TRIM(tabname)");

            if (stmt != null && stmt.Length != 0)
            {
                // Changes RTRIM to TRIM and SYS to lowercase sys, wherever they appear in the
                // filter text.
                stmt = stmt.Replace("RTRIM", "TRIM");
                stmt = stmt.Replace("SYS", "sys");
                stmt += " and tabtype ='V' ";
            }
            else
                stmt = " WHERE tabtype ='V' ";

            // Clears out the function and temp tables that an earlier call may have left on this
            // connection. Each drop sits in its own empty catch, so a drop that fails because the
            // object is absent does not stop the steps that follow.
            try
		    {
                base.ExecuteCommand(" Drop function plus(lvarchar, lvarchar);");
            }
            catch (Exception)
            {

            }

            try
            {
                base.ExecuteCommand("drop table ifx_vs_2005_view_enum_temp1;");
            }
            catch (Exception)
            {

            }

            try
            {
                base.ExecuteCommand("drop table ifx_vs_2005_view_enum_temp2;");
            }
            catch (Exception)
            {

            }


            #region Create user defined function to concatenate viewtext chinks
            // The sum() in the grouping query below joins lvarchar chunks through this plus
            // function, so it has to exist before that statement runs.
            base.ExecuteCommand(" create function plus(arg1 lvarchar, arg2 lvarchar) returns lvarchar with (class = 'CPU', not variant) external name '(lvarchar_concat)' language c;");
            #endregion 

            #region Retrieve view source from SYSVIEWS 
            // Copies every view's text chunks, cast to lvarchar, into the first temp table,
            // ordered by tabid and seqno ascending, so the chunks are joined from first to last.
            base.ExecuteCommand(" select tabid, seqno, viewtext::lvarchar viewtext from sysviews order by tabid asc, seqno asc into temp ifx_vs_2005_view_enum_temp1; ");
            #endregion 


            #region Collect the views with their concatenated source
            // Groups the chunks by view, so each view gets one row with its joined text, using the
            // filter built above. colcount is set to the constant 1 here, unlike the single-view
            // query, which reads ncols.
            base.ExecuteCommand(" select TRIM(t.owner) as tabschema, t.tabname as tabname, ' ' as viewcheck, ' ' as qualifier, sum(v.viewtext) as text, 1 as colcount, ' ' as remarks from informix.systables as t, ifx_vs_2005_view_enum_temp1 as v " + stmt + " and v.tabid=t.tabid group by v.tabid, t.owner, t.tabname into temp ifx_vs_2005_view_enum_temp2;");
            #endregion


            #region Drop user define function 
            // Drops the helper function once the joined rows are stored. The second temp table is
            // left in place because the returned command reads from it; the next call drops it.
            base.ExecuteCommand(" Drop function plus(lvarchar, lvarchar);");
            #endregion

            #region List view objects            
            return base.GetSQLCommand(" select * from ifx_vs_2005_view_enum_temp2;");
            #endregion 
        } //GetDbObject


        /// <summary>
        /// Returns the command that lists the views matching the given where clause
        /// </summary>
        /// <param name="whereClause">where clause on the system tables</param>
        /// <returns></returns>
        private VSCommand GetViewListCommand(string whereClause)
        {
            // Keeps only the seqno=0 chunk, so the text column holds just the first part of the
            // view text. whereClause is joined directly before "and", so it must begin with WHERE.
            return base.GetSQLCommand(" select TRIM(t.owner) as tabschema, t.tabname as tabname, ' ' as viewcheck, ' ' as qualifier, v.viewtext as text, t.ncols as colcount, ' ' as remarks from informix.systables as t,  informix.sysviews as v  " + whereClause + "and  v.tabid=t.tabid and v.seqno=0;");
        } //GetViewListCommand


		/// <summary>
		/// Return the view specific information
		/// </summary>
		/// <param name="schemaName">table schema</param>
		/// <param name="uniqueName">table uniqueName</param>
		/// <returns></returns>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			string stmt;

			// Same quote doubling and lowercasing as GetSourceSQL. schemaName is not used, so the
			// view is found by name alone.
			uniqueName = uniqueName.ToLower().Replace("'", "''");

			stmt = " where lower(tabname) = '" + uniqueName + "'";

            return GetViewListCommand(stmt);

		} //GetDbObject


		/// <summary>
		/// Returns the command that lists the columns of the view.
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="uniqueName"></param>
		/// <returns></returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
            // A null or empty schema or name is traced and then rejected, before any SQL is built.
            if (schemaName == null || schemaName.Length == 0 
                || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.GENERAL).TraceError,
                    "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }//IF

            uniqueName = uniqueName.ToLower().Replace("'", "''");

            string objStmt = " where lower(tabname) = '" + uniqueName + "'";

            // Builds one row per view column. TABSCHEMA keeps the schema as passed, while UDSCHEMA
            // trims it first. For coltype 5 or 8, or either one plus 256, collength holds both
            // size values: collength 2050 gives LENGTH 2050/256 = 8 and SCALE 2050 mod 256 = 2.
            // Any coltype above 255 sets NULLS to 'N'. KEYSEQ is '1' when the column appears in
            // the parts of an index behind a 'P' constraint, and '-1' otherwise. For extended
            // types with codes 40 and 41, and their +256 forms, TYPENAME comes from sysxtdtypes.
            string stmt = "select '" + schemaName.Replace("'", "''") + "' as TABSCHEMA , '" + uniqueName +
                "' as TABNAME, TRIM(colname) as COLNAME, colno as COLNO, coltype as TYPESCHEMA,  " +
                "(CASE WHEN ( c.extended_id > 0 AND c.coltype IN (40, 296, 41, 297) ) THEN (SELECT UPPER(x.name) FROM sysxtdtypes x     WHERE c.extended_id=x.extended_id ) ELSE     " +
                ColTypeNameDecode + " END ) AS TYPENAME,  " +
                "(CASE WHEN coltype = 5 OR coltype = 261 OR coltype = 8 OR coltype = 264 THEN CAST(collength/256 as INT) ELSE collength end) as LENGTH, '" +
                schemaName.Trim().Replace("'", "''") + "' as UDSCHEMA, " +
                ColTypeNameDecode + " AS SOURCETYPE,  " +
                "(CASE WHEN coltype = 5 OR coltype = 261 OR coltype = 8 OR coltype = 264 THEN MOD(collength,256) ELSE 0 END) as SCALE, ' ' as CODEPAGE, " +
                "(CASE WHEN coltype > 255 THEN 'N' ELSE 'Y' END) as NULLS,  " +
                "(CASE WHEN EXISTS             (SELECT syscolumns.colname FROM syscolumns, sysindexes, sysconstraints                     WHERE sysconstraints.constrtype = 'P' AND syscolumns.tabid = c.tabid                           AND syscolumns.colname = c.colname AND syscolumns.colno                           IN (part1, part2, part3, part4, part5, part6, part7, part8,                               part9, part10, part11, part12, part13, part14, part15, part16)                            AND sysconstraints.idxname = sysindexes.idxname AND syscolumns.tabid = sysindexes.tabid)       THEN '1' ELSE '-1' END) AS KEYSEQ, " +
                "' ' as REMARKS  from informix.syscolumns c where tabid = (select tabid from informix.systables " +
                objStmt + ")";

			return base.GetSQLCommand(stmt);
		} //GetDbObjectDetails

        #region Alter
        /// <summary>
        /// custom method to retrieve one ddl statement based on the objects
        /// </summary>
        /// <param name="oldObj">IView - old view object</param>
        /// <param name="newObj">IView - new view object</param>
        /// <returns></returns>
        public override string GetAlterDDL(IView oldObj, IView newObj)
        {
            string strDrop = "";
            string strPre = "";
            string alterDDL = "";
            // Clears errors left from an earlier call; the helpers below add to this field.
            cn = "";

            View _oldObj = oldObj as View;
            View _newObj = newObj as View;

            string strPriv = null;
            string strTrigger = null;

            bool recreate = false;
            // A recreate is considered only when the old view has a non-null Checks. It is chosen
            // when the option strings differ ignoring case and surrounding spaces, or the Type
            // differs, or the trimmed names differ.
            if (_oldObj.Checks != null)
            {
                if (_oldObj.GetOptionString().Trim().ToUpper() != _newObj.GetOptionString().Trim().ToUpper()
                     || _oldObj.Type != _newObj.Type
                     || _oldObj.Name.Trim() != _newObj.Name.Trim())
                {
                    recreate = true;
                }
            }

            if (recreate)
            {
                // When the old view has no name yet, the drop script is built from the new view
                // instead.
                if (_oldObj.Name.Length == 0 && _newObj.Name.Length > 0)
                    oldObj = newObj;

                strDrop = GetDropDDL(oldObj);
                strPre = GetAlterDDL(newObj);
                // BgenNewLine picks whether a CRLF goes between the drop and create parts.
                if (BgenNewLine)
                    alterDDL = strDrop + "\r\n" + strPre;
                else
                    alterDDL = strDrop + strPre;
            }

            // Trigger and privilege changes are worked out only when no recreate script was made.
            if (alterDDL == null || alterDDL.Trim() == "")
            {
                strTrigger = GenerateAlterStatementTrigger(_oldObj, _newObj);
                if (strTrigger != null && strTrigger.Trim() != "")
                    alterDDL += strTrigger;

                strPriv = GenerateAlterStatement(_oldObj, _newObj);
                // The privilege part follows the trigger part after a "\n\r" separator, and only
                // when it has visible text.
                if (strPriv != null && strPriv.Trim().Length > 0)
                    alterDDL = alterDDL + "\n\r" + strPriv;
            }
            
            // Any collected error aborts the call with VSCreateDDLException, which carries both
            // the messages and the partial script, instead of returning the script.
            if (cn != null && cn.Trim().Length > 0)
                throw new VSCreateDDLException(cn, alterDDL);

            return alterDDL;
        } //GetAlterDDL 

       
        /// <summary>
        /// Asks the connection's view privilege provider for GRANT/REVOKE statements that turn the
        /// old privilege list into the new one. This happens only when the parent is a DataConn,
        /// both lists exist and the new list has at least one entry; otherwise it returns an empty
        /// string.
        /// </summary>
        private string GenerateAlterStatement(View _oldObj, View _newObj)
        {
            string PrivDDL = "";
            DataConn dcn = _newObj.Parent as DataConn;
            try
            {
                VSPrivilege objApriv;

                if (dcn != null)
                {
                    if (dcn.VsConnInst != null
                        && _oldObj.PrivilegeArray != null
                        && _newObj.PrivilegeArray != null
                        && _newObj.PrivilegeArray.Count > 0)
                    {
                        objApriv = dcn.VsConnInst.PrivilegeViewObjectProvider;
                        if (objApriv != null)
                        {
                            PrivDDL += objApriv.GetGrantRevokeStatement(_oldObj.PrivilegeArray, _newObj.PrivilegeArray, _newObj);
                        }
                    }
                }
            }
            catch (VSCreateDDLException ex)
            {
                // A non-empty provider error adds a localized privilege-error header and the
                // message to cn, and the partial DDL from the exception is used as the result.
                // Other exceptions are only traced, and the result stays empty.
                if (ex.Message != null)
                {
                    if (ex.Message.Length != 0)
                    {
                        cn = cn + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                        cn += ex.Message;
                        PrivDDL = ex.DDL;
                    }
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CATALOG_PLUGIN).TraceError, ex.StackTrace);
            }
            return PrivDDL;
        } //GenerateAlterStatement

        /// <summary>
        /// Asks the connection's trigger provider for the statements that change the old trigger
        /// list into the new one. It returns null when there is no DataConn parent or no trigger
        /// provider.
        /// </summary>
        private string GenerateAlterStatementTrigger(View _oldObj, View _newObj)
        {
            string TriggerDDL = null;

            try
            {
                if (_newObj.Parent is DataConn dcn)
                {
                    if (dcn.VsConnInst != null)
                    {
                        if (dcn.VsConnInst.TriggerObjectProvider is VSTrigger vsTriggerObj)
                        {
                            TriggerDDL = vsTriggerObj.GenerateAlterStatement(_oldObj.ListOfTriggers, _newObj.ListOfTriggers);
                        }
                    }
                }
            }
            catch (VSCreateDDLException ex)
            {
                if (ex.Message != null)
                {
                    if (ex.Message.Length != 0)
                    {
                        // Unlike the privilege path, the message is added to cn without a header
                        // line.
                        cn += ex.Message;
                        TriggerDDL = ex.DDL;
                    }
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW_PLUGIN).TraceError, ex.StackTrace);
            }
            return TriggerDDL;
        } //GenerateAlterStatementTrigger 
        #endregion

        protected override void customizeVSDataTableDetails(ref DataTable dt)
        {
            // A null table is rejected before the base class sees it.
            if (dt == null)
                throw new ArgumentException("customizeVSDataTable");

	        base.customizeVSDataTableDetails(ref dt);
            // Adds an IDENTITY column only when it is absent, then sets it to an empty string on
            // every row.
            if (dt.Columns["IDENTITY"] == null)
                dt.Columns.Add("IDENTITY");

            foreach (DataRow row in dt.Rows)
                row["IDENTITY"] = "";
        }//customizeVSDataTable


        /// <summary>
        /// This method will deploy MS web service.
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public override bool DeployMSWebService(string schemaName, string objectName)
        {
            // Builds a select of every column of schema.object and hands its inner database
            // command to the web service provider, with the names as given.
            VSCommand cmd = base.VsConnectionInst.CreateCommand(
                "select * from " + schemaName + "." + objectName);
            return base.VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, cmd.DbCommandInst);
        } //DeployMSWebService


        /// <summary>
        /// This method will deploy IBM web service.
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public override bool DeployIBMWebService(string schemaName, string objectName)
        {
            // Same steps as DeployMSWebService, but the command goes to the IBM web service
            // provider.
            VSCommand cmd = base.VsConnectionInst.CreateCommand(
                "select * from " + schemaName + "." + objectName);
            return base.VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, cmd.DbCommandInst);
        } //DeployIBMWebService

    }//class ViewIfx
}//IBM.Data.Tools.Provider.DB2.Informix
