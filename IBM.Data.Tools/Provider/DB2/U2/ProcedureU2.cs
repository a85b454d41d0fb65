/*
 * Supplies procedure listings, parameter details, CALL commands and result-set definitions for U2
 * connections. It uses one branch when the server platform equals "UNIVERSE" and another for every
 * other platform. Listing starts in GetDbObject, which on first use runs a server-side setup CALL
 * and then returns either a query over &MAP& and VOC or a GETXMLSUB call; customizeVSDataTable
 * then reshapes the returned table into the catalog columns. Details come from GetDbObjectDetails
 * followed by customizeVSDataTableDetails, which turns a stored parameter count into VARCHAR INOUT
 * parameter rows; on non-UniVerse servers the second reads the schema and name the first stored in
 * fields, so they must run in that order. A static cache keyed by connection string keeps the
 * first customized listing so that schemas shown with underscores can be mapped back to their
 * dotted originals.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.Provider.DB2.U2
{
    public class ProcedureU2 : VSProcDB2
    {
        /// <summary>
        /// Connection passed to the constructor; its DataConn.ServerPlatform picks the UniVerse or
        /// non-UniVerse branch in most methods, and its connection string is the key into
        /// mapAllCol.
        /// </summary>
        private VSConnection vsConnection;
        /// <summary>
        /// Shared by all instances: maps each connection string to a DataTable. The constructor
        /// seeds an empty table, customizeVSDataTable replaces it with a copy of the first
        /// customized listing carrying ORIGINAL_PROCSCHEMA, and getSchemaName reads it to turn an
        /// underscored schema back into its dotted original.
        /// </summary>
        private static SortedList<string, DataTable> mapAllCol;
        /// <summary>
        /// Copied from Core.StatementSeparator when the instance is built, so later changes to Core
        /// are not seen by this instance.
        /// </summary>
        public string StatementSeparator;
        /// <summary>
        /// Set once the UniVerse setup CALL in GetDbObject has finished without throwing; if that
        /// call throws, the flag stays false and the next GetDbObject runs it again.
        /// </summary>
        bool success;

        //One time call to create the output file
        bool oneTime;

        //set by GetDbObjectDetails, used by customizeVSDataTableDetails
        string schema2 = string.Empty;
        string procname = string.Empty;

        /// <summary>
        /// Stores the connection and makes sure mapAllCol holds an entry for its connection string,
        /// so customizeVSDataTable and getSchemaName can index the cache for this connection
        /// without a missing-key lookup.
        /// </summary>
        public ProcedureU2(VSConnection vsConnection)
            : base(vsConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::ProcedureU2()");
            this.vsConnection = vsConnection;
            StatementSeparator = Core.StatementSeparator;
            if (mapAllCol == null)
                mapAllCol = new SortedList<string, DataTable>();
            // IndexOfKey returns -1 only when the key is absent, so only a connection string not
            // seen before gets a new empty cache table; an existing entry, possibly already
            // filled, is kept as it is.
            if (mapAllCol.IndexOfKey(vsConnection.DbConnectionInst.ConnectionString) == -1)
            {
                // If Add throws, the exception is dropped and whatever entry already holds the key
                // stays in place.
                try
                {
                    DataTable dtAllColCache = new DataTable();
                    mapAllCol.Add(vsConnection.DbConnectionInst.ConnectionString, dtAllColCache);
                }
                catch (Exception)
                {
                    //It means somebody else inserted the same conn key in the sortedlist, 
                    // before we could do it. 
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::ProcedureU2()");
        }

        /// <summary>
        /// Builds the command that lists every procedure. The platform's setup CALL runs at most
        /// once per instance before the listing text is formed.
        /// </summary>
        public override VSCommand GetDbObject()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObject()");

            string strSQL = string.Empty;

            if (VsConnectionInst != null)
            {
                if (VsConnectionInst.DataConn != null)
                {
                    string dbName = VsConnectionInst.DataConn.DatabaseAliasName;

                    // The comparison is exact and case-sensitive, so only the value "UNIVERSE"
                    // takes this branch.
                    if (vsConnection.DataConn.ServerPlatform.Equals("UNIVERSE"))
                    {
                        if (!success)
                        {
                            VSCommand vscmd;

                            // An exception from this CALL leaves success false and escapes to the
                            // caller, so no listing command is returned and the next call tries
                            // the setup again.
                            string query2 = "CALL MAKE.MAP.FILE";

                            vscmd = VsConnectionInst.CreateCommand(query2);

                            vscmd.ExecuteCommand();
                            success = true;
                        }

                        // The first half reads name, schema and counts from &MAP&. The UNION ALL
                        // half below adds VOC entries matching the TYPE and F3/F4 filters, giving
                        // each the database alias as its schema and 0 for VAR, PARM_COUNT and
                        // CONSTANTS, so both halves yield the same five columns.
                        strSQL = "SELECT NAME AS PROCNAME,WHO AS PROCSCHEMA,VAR,ARGS \r\n" +
                                "                                AS PARM_COUNT,CONSTANTS FROM &MAP&";
                        StringBuilder sqlSB = new StringBuilder();

                        sqlSB.Append(" UNION ALL ");
                        sqlSB.Append(" SELECT NAME AS PROCNAME, ");
                        sqlSB.Append("'");
                        // Single quotes are doubled so the alias stays one SQL literal: an alias
                        // A'B becomes 'A''B'. A null alias appends nothing to the builder.
                        sqlSB.Append(dbName == null ? null : dbName.Replace("'", "''"));
                        sqlSB.Append("'");
                        sqlSB.Append(" AS PROCSCHEMA, ");
                        sqlSB.Append(" 0 AS VAR, ");
                        sqlSB.Append(" 0 AS PARM_COUNT, ");
                        sqlSB.Append(" 0 AS CONSTANTS ");
                        sqlSB.Append(" FROM VOC WHERE TYPE='V' AND F3='B' AND F4='BN' AND CAT.NAME NOT LIKE '%*%'");

                        strSQL = strSQL + sqlSB.ToString();
                    }
                    else
                    {
                        // If this is the first time we are trying to get the Procedures, 
                        // call ADONET_MAP. We do it to create the output file.
                        if (!this.oneTime)
                        {
                            // Unlike the UniVerse setup, a failure here is only traced; oneTime is
                            // still set afterwards, so ADONET_MAP is not retried on later calls.
                            try
                            {
                                string getIbmRoutinesCmdText = "CALL ADONET_MAP()";
                                VSCommand getIbmRoutinesCmd = VsConnectionInst.CreateCommand(getIbmRoutinesCmdText);
                                getIbmRoutinesCmd.ExecuteCommand();
                            }
                            catch (Exception vsqlEx)
                            {
                                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceError, vsqlEx.Message);
                            }
                            oneTime = true;
                        }
                        // customizeVSDataTable discards whatever this returns unless it already
                        // has a PROCNAME column, and then fetches the listing itself through
                        // parameterized GETXMLSUB calls.
                        strSQL = "CALL GETXMLSUB('SORT _MAP_ ALL','','','','','')";
                    }
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObject()");
            return GetSQLCommand(strSQL);
        }

        /// <summary>
        /// Looking up one object reuses the GetDbObjectDetails(schemaName, uniqueName) query, so on
        /// non-UniVerse servers this call also records schema2 and procname for a later
        /// customizeVSDataTableDetails.
        /// </summary>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObject(string schemaName, string uniqueName)");
            // A null or empty schema or name fails fast with an ArgumentException, before any
            // query is built.
            if (schemaName == null ||
                schemaName.Length == 0 ||
                uniqueName == null ||
                uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceError, "ArgumentException: ProcedureU2::GetDbObject(string schemaName, string uniqueName)");
                throw new System.ArgumentException("GetDbObjectDetails");
            }
            VSCommand vscmd = GetDbObjectDetails(schemaName, uniqueName);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObject(string schemaName, string uniqueName)");
            return vscmd;
        }
        /// <summary>
        /// Passes straight through to the base implementation, adding only trace output.
        /// </summary>
        public override VSCommand GetDbObjectDetails()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObjectDetails()");
            VSCommand vscmd = base.GetDbObjectDetails();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObjectDetails()");
            return vscmd;


        }
        /// <summary>
        /// All three names must be non-empty; the base class builds the command itself.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string catalogName, string owner, string uniqueName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
            if (catalogName == null ||
                catalogName.Length == 0 ||
                owner == null ||
                owner.Length == 0 ||
                uniqueName == null ||
                uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceError, "ArgumentException: ProcedureU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
                throw new System.ArgumentException("GetDbObjectDetails");
            }
            VSCommand vscmd = base.GetDbObjectDetails(catalogName, owner, uniqueName);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
            return vscmd;
        }
        /// <summary>
        /// Returns the command whose table customizeVSDataTableDetails later turns into parameter
        /// rows. UniVerse filters &amp;MAP&amp; in SQL; other platforms fetch the full sorted map
        /// and leave the selection to the details step.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObjectDetails(string schemaName, string uniqueName)");

            if ((schemaName == null) ||
                (schemaName.Length == 0) ||
                (uniqueName == null) ||
                (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceError, "ArgumentException: ProcedureU2::GetDbObjectDetails(string schemaName, string uniqueName)");
                throw new System.ArgumentException("GetDbObjectDetails");
            }
            else
            {

                string strSQL = string.Empty;

                if (!vsConnection.DataConn.ServerPlatform.Equals("UNIVERSE"))
                {
                    // The schema and name go into fields rather than into this query:
                    // customizeVSDataTableDetails builds its own GETXMLSUB selection from them, so
                    // it must run after this call and before another call overwrites them.
                    strSQL = "CALL GETXMLSUB('SORT _MAP_ ALL','','','','','')";
                    schema2 = schemaName;
                    procname = uniqueName;
                }
                else
                {
                    // Listings show schemas with dots replaced by underscores, so the shown name
                    // is mapped back through the cache before matching WHO; A_B becomes A.B when a
                    // cached row has PROCSCHEMA A_B and ORIGINAL_PROCSCHEMA A.B.
                    string tempSchemaName = getSchemaName(schemaName);

                    strSQL = "SELECT NAME AS PROCNAME,WHO AS PROCSCHEMA,VAR,ARGS AS " +
                              "PARM_COUNT,CONSTANTS FROM &MAP&";

                    // Quotes in both values are doubled so each stays a single SQL literal.
                    strSQL = strSQL + " where WHO = '" + tempSchemaName.Replace("'", "''") + "' and NAME = '"
                        + uniqueName.Replace("'", "''") + "'";
                }

                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDbObjectDetails(string schemaName, string uniqueName)");

                return base.GetSQLCommand(strSQL);
            }
        }

        /// <summary>
        /// Stored definitions win: the derivation command is only built and run when
        /// GetRoutineResultSets returns nothing for this procedure.
        /// </summary>
        public override DataSet DeriveResultSetsDS(string schemaName, string uniqueName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::DeriveResultSetsDS(string schemaName, string uniqueName)");
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
                throw new System.ArgumentException("DeriveResultSets");
            DataSet RsDs = null;
            string rsDef = GetRoutineResultSets(schemaName, uniqueName);
            if (rsDef != null && rsDef.Length > 0)
            {
                // The parsed table may already belong to a DataSet; that set is returned as is,
                // otherwise a new set is made to hold the table, because a DataTable can belong to
                // only one DataSet.
                DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(rsDef);
                if (dt.DataSet == null)
                {
                    RsDs = new DataSet();
                    RsDs.Tables.Add(dt);
                }
                else
                    RsDs = dt.DataSet;
            }
            else
            {
                VSCommand rsCmd = GetDeriveResultSetRoutineCmd(schemaName, uniqueName);
                if (rsCmd != null)
                {
                    // RsDs comes either from the derived result sets or, after a derivation
                    // failure, from the fallback path in DeriveResultSetsFromCommand.
                    RsDs = DeriveResultSetsFromCommand(schemaName, uniqueName, rsCmd);

                    string rsXml = RsDs.GetXml();
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(rsXml);
                    // The XML is stored only when its root element has children, so an empty
                    // derivation leaves any stored definition untouched.
                    if (doc.DocumentElement.ChildNodes.Count != 0)
                        SetRoutineResultSets(schemaName, uniqueName, rsXml);

                    // Reads back what was just stored so the caller gets the same shape as the
                    // stored path above; if nothing is stored, the derived RsDs is returned
                    // instead.
                    rsDef = GetRoutineResultSets(schemaName, uniqueName);
                    if (rsDef != null && rsDef.Length > 0)
                    {
                        DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(rsDef);
                        if (dt.DataSet == null)
                        {
                            RsDs = new DataSet();
                            RsDs.Tables.Add(dt);
                        }
                        else
                            RsDs = dt.DataSet;
                    }
                }
                else
                    throw new VSProviderException("GetDeriveResultSetRoutineCmd failed");
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::DeriveResultSetsDS(string schemaName, string uniqueName)");
            return RsDs;
        }
        /// <summary>
        /// Returns the result-set XML and saves it again whenever the set holds at least one table,
        /// so a definition loaded from storage is also written back.
        /// </summary>
        public override string DeriveResultSets(string schemaName, string uniqueName, VSCommand vsCmd)
        {
            DataSet ds = DeriveResultSetsDS(schemaName, uniqueName);
            string rsDefStr = ds.GetXml();
            if (ds.Tables.Count > 0)
                SetRoutineResultSets(schemaName, uniqueName, rsDefStr);
            return rsDefStr;
        }

        /// <summary>
        /// Builds a CALL command that runs the procedure to discover its result sets. setParams
        /// adds one parameter per detail row, then the text is rewritten with one ? per parameter:
        /// 3 parameters give CALL routineName(?,?,?), none gives CALL routineName().
        /// </summary>
        public override VSCommand GetDeriveResultSetRoutineCmd(string schemaName, string routineName, string specificName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDeriveResultSetRoutineCmd(string schemaName,string routineName, string specificName)");
            if (schemaName == null ||
                schemaName.Length == 0 ||
                routineName == null ||
                routineName.Length == 0 ||
                specificName == null ||
                specificName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderFramework).TraceError, "ArgumentException: ProcedureU2::GetDeriveResultSetRoutineCmd(string schemaName,string routineName, string specificName)");
                throw new System.ArgumentException("GetDeriveResultSetRoutineCmd");
            }
            VSCommand vscmd = null;

            try
            {
                // The command starts with plain CALL text so setParams has a command to add
                // parameters to; the text with placeholders replaces it once the count is known.
                vscmd = base.VsConnectionInst.CreateCommand("CALL " + routineName, CommandType.StoredProcedure);
                setParams(ref vscmd, schemaName, specificName);
                int parmCount = vscmd.DbCommandInst.Parameters.Count;
                System.Text.StringBuilder parmBuilder = new StringBuilder();
                parmBuilder.Append("(");
                for (int i = 0; i < parmCount; i++)
                {
                    parmBuilder.Append("?");
                    if (i + 1 < parmCount)
                        parmBuilder.Append(",");
                }
                parmBuilder.Append(")");

                String createtext = "CALL " + routineName + parmBuilder.ToString();

                vscmd.DbCommandInst.CommandText = createtext;
            }
            catch (Exception e)
            {
				// Any failure, including one from the detail lookup inside setParams, reaches the
				// caller as a VSProviderException wrapping the cause.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderFramework).TraceError, "GetRunRoutineCmd failed:" + e.Message);				
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDeriveResultSetRoutineCmd(string schemaName,string routineName, string specificName)");

            return vscmd;
        }

        /// <summary>
        /// The procedure name doubles as the specific name, so specificName is forwarded as both
        /// the routine name and the specific name.
        /// </summary>
        public override VSCommand GetDeriveResultSetRoutineCmd(string schemaName, string specificName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDeriveResultSetRoutineCmd(string schemaName, string specificName)");
            if (schemaName == null || schemaName.Length == 0 || specificName == null || specificName.Length == 0) throw new System.ArgumentException("GetDeriveResultSetRoutineCmd");
            string strSQL = String.Empty;

            //SPECIFICNAME is same as PROCNAME in our case. 
            strSQL = specificName;
            // delegate to common code, will help not 
            // repeat common logic.
            VSCommand vscmd = GetDeriveResultSetRoutineCmd(schemaName, strSQL, specificName);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo, "ProcedureU2::GetDeriveResultSetRoutineCmd(string schemaName, string specificName)");
            return vscmd;
        }

        /// <summary>
        /// noOfParams plays no part: a name maps to one procedure whatever its argument count.
        /// </summary>
        public override string GetSpecificName(string schemaName, string friendlyName, int noOfParams)
        {
            // The procedure name is unique in any schema, so it is returned
            // as the specific name.
            return friendlyName;
        }

        /// <summary>
        /// Builds the XML for one procedure: the object row from GetDbObject, then the parameter
        /// rows from GetDbObjectDetails after customizeVSDataTableDetails, nested as
        /// NewDataSet/VSCacheElementStr/COLUMNS/COLUMN. Every failure, including those thrown
        /// inside the try block, reaches the caller as a VSGetObjectDetailsException wrapping the
        /// cause.
        /// </summary>
        public override string GetXmlDbObjectDetails(string schemaName, string uniqueName)
        {
            string dbDetailsSeq = null;
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
                throw new System.ArgumentException("GetXmlDbObjectDetails");
            // VSCacheElementStr names both the object table and the XPath used to attach the
            // columns, so it must be set before this call.
            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: VSCacheElementStr is null");
            try
            {
                //First get the XML for PROCEDURE object itself
                XmlDocument resultDocument = new XmlDocument();
                VSCommand vscmd = GetDbObject(schemaName, uniqueName);
                DataTable dt = vscmd.GetDataTable();
                // Reshapes the object row into catalog columns; on UniVerse this also applies the
                // connection's schema and name filters.
                customizeVSDataTable(ref dt);
                dt.TableName = this.VSCacheElementStr;
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataSet dbObjectDetails = new DataSet();
                    dbObjectDetails.Tables.Add(dt);
                    // A DataSet built with no name is called NewDataSet, which is the root that
                    // the SelectSingleNode path below relies on.
                    dbDetailsSeq = dbObjectDetails.GetXml();
                    resultDocument.LoadXml(dbDetailsSeq);

                    //Now get the COLUMN information
                    vscmd = GetDbObjectDetails(schemaName, uniqueName);
                    dt = vscmd.GetDataTable();
                    customizeVSDataTableDetails(ref dt);
                    dt.TableName = "COLUMN";
                    if (dt != null)
                    {
                        string[] args = new string[] { FolderName, schemaName + "." + uniqueName, VsConnectionInst.DataConn.ConnectionName };
                        try
                        {
                            // Progress messages to the output window are best effort; any failure
                            // in AddMessage is swallowed so it cannot stop the detail load.
                            VSServiceProvider.OutputManagerInst.AddMessage(IBM.Data.Tools.Utilities.Common.CNLS.loadString("GettingDetailsFromDatabase", args));
                        }
                        catch { }
                        if (dt.Rows.Count > 0)
                        {

                            DataSet newdataset = new DataSet("COLUMNS");
                            newdataset.Tables.Add(dt);
                            dbDetailsSeq = newdataset.GetXml();
                            // SelectSingleNode returns the first matching element, so when the
                            // object table has several rows only the first receives the COLUMNS
                            // subtree.
                            XmlNode appendToNode = resultDocument.SelectSingleNode("NewDataSet/" + VSCacheElementStr);
                            if (appendToNode != null)
                            {
                                XmlDocument columndoc = new XmlDocument();
                                columndoc.LoadXml(dbDetailsSeq);
                                // ImportNode with deep set to true copies the COLUMNS element and
                                // its children into resultDocument; this is needed before
                                // AppendChild because nodes cannot move between documents.
                                XmlNode newNode = resultDocument.ImportNode(columndoc.DocumentElement, true);
                                if (newNode != null)
                                {
                                    appendToNode.AppendChild(newNode);
                                    dbDetailsSeq = resultDocument.OuterXml;
                                }
                                else throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: Could not import node");
                            }
                            else
                                throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: Could not find node: NewDataSet/" + VSCacheElementStr);

                            args = new string[] { FolderName };
                            try
                            {
                                VSServiceProvider.OutputManagerInst.AddMessage(IBM.Data.Tools.Utilities.Common.CNLS.loadString("TaskRetrievedFromDatabase", args));
                            }
                            catch { }
                        }
                        else
                            throw new VSGetObjectDetailsException("GetDbObjectDetails returned no info: schemaName:" + schemaName + " uniqueName:" + uniqueName);
                    }
                }
                else
                    throw new VSGetObjectDetailsException("GetDbObject returned no info: schemaName:" + schemaName + " uniqueName:" + uniqueName);

            }
            catch (Exception e)
            { throw new VSGetObjectDetailsException("Could not GetXmlDbObject", e); }
            return dbDetailsSeq;
        }

        public override string GetSpecificName(string schemaName, string friendlyName)
        {
            // GetSpecificName is called by the run stored procedure dialog, to
            // get a unique name for the stored procedure. This is just the
            // name
            return friendlyName;
        }

        /// <summary>
        /// Runs the CALL command to describe its result sets, then tags every row with the
        /// procedure's schema, its name and, under RSName, the table it came from.
        /// </summary>
        private DataSet DeriveResultSetsFromCommand(string schemaName, string uniqueName, VSCommand vsCmd)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0 ||
                vsCmd == null)
            { throw new System.ArgumentException("DeriveResultSets"); }
            DataSet ds = null;

            try
            {
                // Each table gets three string columns; a table with no rows still gets the
                // columns but no values.
                ds = vsCmd.DeriveResultSets();
                foreach (DataTable dt in ds.Tables)
                {
                    dt.Columns.Add(new DataColumn("PROCSCHEMA", typeof(string)));
                    dt.Columns.Add(new DataColumn("SPECIFICNAME", typeof(string)));
                    dt.Columns.Add(new DataColumn("RSName", typeof(string)));
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["PROCSCHEMA"] = schemaName;
                        dr["SPECIFICNAME"] = uniqueName;
                        dr["RSName"] = dt.TableName;
                    }
                }
                cleanUpDatasetForMsBug(ref ds);
            }
            catch (Exception ex)
            {
                // On any derivation failure, the user is asked to define the result sets in
                // ResultsetDefdlg, pre-filled with any stored definition. Errors while preparing
                // or showing the dialog are traced and reported in a message box, not rethrown.
                try
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(default(VSComponent)).TraceInfo,
                                            "Error discovering result set. Now trying to open UI" + ex.Message);
                    // When FixConnNameInVSCache reports a match, the connection name is replaced
                    // with the name it returns before the dialog and the XML below read it.
                    string originalConnName = VsConnectionInst.DataConn.ConnectionName; if (VSServiceProvider.FixConnNameInVSCache(VsConnectionInst.DataConn.ConnString, VsConnectionInst.DataConn.InvariantName, out originalConnName)) VsConnectionInst.DataConn.ConnectionName = originalConnName;

                    VSProc procObj = VsConnectionInst.ProceduresFolderProvider;
                    string valName = VsConnectionInst.GetXml();
                    string procsXml = string.Empty;
                    VSCommand vscmd = VsConnectionInst.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, uniqueName);
                    ds = new DataSet();
                    // A stored definition that cannot be loaded is ignored, leaving the empty
                    // DataSet created just above.
                    try { ds = getResultSetDefDataset(VsConnectionInst, schemaName, uniqueName); cleanUpDatasetForMsBug(ref ds); }
                    catch { }
                    procsXml = procObj.GetXmlDbObjectDetails(schemaName, uniqueName);
                    StoredProcedure p = new StoredProcedure(VsConnectionInst.DataConn);

                    p.SetXML(procsXml);
                    // The dialog gets the name parsed from the object XML as specificName and the
                    // caller's uniqueName as a separate argument.
                    string specificName = p.Name;
                    {
                        ResultsetDefdlg newform = null;
                        newform = new ResultsetDefdlg();
                        newform.Initialize(ds, vscmd, schemaName, specificName, uniqueName, VsConnectionInst, valName);
                        newform.StartPosition = FormStartPosition.CenterScreen;
                        // ShowDialog blocks until the dialog closes; ds is then returned as it
                        // stands.
                        newform.ShowDialog();
                    }
                }
                catch (Exception e2)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(default(VSComponent)).TraceInfo, "Error showing result set definition UI" + e2.Message);
                    MessageBox.Show(IBM.Data.Tools.Utilities.Common.CNLS.loadString("Error_Rs"));
                }
            }
            return ds;
        }

        /// <summary>
        /// Turns a raw listing table into the catalog shape: placeholder columns, a copied name
        /// column, sorting and filters, and dotted schemas shown with underscores. Any exception,
        /// including a missing cache entry for this connection, is traced and leaves dt in whatever
        /// state it had reached.
        /// </summary>
        protected internal override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null)
                throw new System.ArgumentException("customizeVSDataTable");

            try
            {
                // The indexer throws when the connection string has no entry; the catch below then
                // traces it and the table keeps its incoming shape.
                DataTable tmpDt = mapAllCol[vsConnection.DbConnectionInst.ConnectionString];

                if (vsConnection.DataConn.ServerPlatform.Equals("UNIVERSE"))
                {
                    // A table that already has PACKAGENAME was customized before, so repeated
                    // calls leave it alone.
                    if (dt.Columns.Contains("PACKAGENAME"))
                        return;

                    // Columns the table lacks are added so its rows match the catalog columns:
                    // text columns filled with an empty string, the others with 0, and ORIGIN with
                    // an empty string.
                    addColumName(ref dt, "PACKAGENAME");
                    addColumName(ref dt, "DEFINER");
                    addColumName(ref dt, "REMARKS");
                    addDefaultValColumn(ref dt, "FENCED");
                    addDefaultValColumn(ref dt, "LANGUAGE");
                    addDefaultValColumn(ref dt, "CLASS");
                    addDefaultValColumn(ref dt, "JAR_ID");
                    addDefaultValColumn(ref dt, "PARM_STYLE");
                    addDefaultValColumn(ref dt, "CONTAINS_SQL");
                    addDefaultValColumn(ref dt, "PROGRAM_TYPE");
                    addDefaultValColumn(ref dt, "RESULT_SETS");
                    addDefaultValColumn(ref dt, "DEBUG_MODE");
                    addDefaultValColumn(ref dt, "ACTIVE");
                    addDefaultValColumn(ref dt, "CREATEDTS");
                    addDefaultValColumn(ref dt, "CREATEDBY");
                    addDefaultValColumn(ref dt, "VERSION");
                    addColumName(ref dt, "SIGNATURE");
                    addDefaultValColumn(ref dt, "ORIGIN", "");
                    // SPECIFICNAME is a copy of PROCNAME, since a procedure's name serves as its
                    // specific name here.
                    addColumn(ref dt, "PROCNAME", "SPECIFICNAME");
                    DataView dtView = dt.DefaultView;
                    // Sorting and filtering go through the DefaultView and are materialized with
                    // ToTable, because a view does not change the table's own row order.
                    dtView.Sort = "PROCSCHEMA,SPECIFICNAME ASC";
                    string scFilter = vsConnection.ConnFilterInfo.SchemaFilter;
                    string strFilter = string.Empty;
                    if (!string.IsNullOrEmpty(Filter.Filter)) strFilter = Filter.Filter;
                    // The schema filter is a prefix match and the name filter is used as given:
                    // SchemaFilter AB with Filter P% yields PROCSCHEMA Like 'AB%' AND PROCNAME
                    // Like 'P%'.
                    if (scFilter != string.Empty) dtView.RowFilter = "PROCSCHEMA Like  '" + scFilter.Replace("'", "''") + "%'";
                    if (strFilter != string.Empty)
                    {
                        if (scFilter != string.Empty) dtView.RowFilter = dtView.RowFilter + " AND PROCNAME Like  '" + strFilter.Replace("'", "''") + "'";
                        else dtView.RowFilter = "PROCNAME Like  '" + strFilter.Replace("'", "''") + "'";
                    }
                    DataTable view = dtView.ToTable();
                    // Reset drops all columns and rows, and Merge loads the sorted, filtered copy
                    // back into the same table object, so the caller's reference sees the result.
                    dt.Reset();
                    dt.Merge(view);

                    // The cache entry lacks ORIGINAL_PROCSCHEMA only until the first listing for
                    // this connection is stored. That pass records each original schema, swaps
                    // dots for underscores and saves a copy; later passes only swap the dots and
                    // keep the first cached copy.
                    if (!tmpDt.Columns.Contains("ORIGINAL_PROCSCHEMA"))
                    {
                        /* means not dbschema_filtering case */
                        addColumName(ref dt, "ORIGINAL_PROCSCHEMA");
                        foreach (DataRow dRow in dt.Rows)
                        {
                            string schema = (string)dRow["PROCSCHEMA"];
                            dRow["ORIGINAL_PROCSCHEMA"] = schema;
                            // Example: schema A.B is kept as A.B in ORIGINAL_PROCSCHEMA and shown
                            // as A_B in PROCSCHEMA.
                            if (schema.Contains("."))
                                dRow["PROCSCHEMA"] = schema.Replace(".", "_");
                        }
                        tmpDt = dt.Copy();
                        mapAllCol[vsConnection.DbConnectionInst.ConnectionString] = tmpDt;
                    }
                    else
                    {
                        foreach (DataRow dRow in dt.Rows)
                        {
                            string schema = (string)dRow["PROCSCHEMA"];
                            if (schema.Contains("."))
                                dRow["PROCSCHEMA"] = schema.Replace(".", "_");
                        }
                    }
                }
                else
                {
                    // A table that already has PROCNAME is returned untouched; otherwise its
                    // contents are discarded and the listing is rebuilt from the server.
                    if (dt.Columns.Contains("PROCNAME"))
                        return;

                    dt.Columns.Clear();
                    dt.Rows.Clear();
                    dt.Reset();

                    // this is where we call GETXMLSUB

                    string strSQL = "CALL GETXMLSUB(?,?,?,?,?,?)";
                    // GETXMLSUB takes six parameters, two inputs and four input-output; the
                    // selection goes in the first and the XML result is read back from the third,
                    // index 2.
                    VSCommand vscmd =
                        VsConnectionInst.CreateCommand(strSQL);

                    VSParameter vsparm;
                    IDataParameter dbparm;

                    vsparm = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm = vsparm.DbParameterInst;
                    dbparm.Direction = ParameterDirection.Input;
                    dbparm.Value = "SORT _MAP_ ALL";
                    vscmd.DbCommandInst.Parameters.Add(dbparm);

                    vsparm = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm = vsparm.DbParameterInst;
                    dbparm.Direction = ParameterDirection.Input;
                    dbparm.Value = "";
                    vscmd.DbCommandInst.Parameters.Add(dbparm);

                    vsparm = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm = vsparm.DbParameterInst;
                    dbparm.Direction = ParameterDirection.InputOutput;
                    dbparm.Value = "";
                    vscmd.DbCommandInst.Parameters.Add(dbparm);

                    vsparm = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm = vsparm.DbParameterInst;
                    dbparm.Direction = ParameterDirection.InputOutput;
                    dbparm.Value = "";
                    vscmd.DbCommandInst.Parameters.Add(dbparm);

                    vsparm = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm = vsparm.DbParameterInst;
                    dbparm.Direction = ParameterDirection.InputOutput;
                    dbparm.Value = "";
                    vscmd.DbCommandInst.Parameters.Add(dbparm);

                    vsparm = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm = vsparm.DbParameterInst;
                    dbparm.Direction = ParameterDirection.InputOutput;
                    dbparm.Value = "";
                    vscmd.DbCommandInst.Parameters.Add(dbparm);

                    vscmd.ExecuteCommand();

                    // The cast needs the third parameter to hold a string; its XML is loaded into
                    // dsInfo, whose first table becomes the listing.
                    string strXML = (String)vscmd.DbCommandInst.Parameters[2].Value;

                    DataSet dsInfo = new DataSet();
                    System.IO.StringReader sr = new System.IO.StringReader(strXML);

                    dsInfo.ReadXml(sr);

                    // A second GETXMLSUB lists the VOC entries selected by its first parameter and
                    // appends each to the listing, with its first column as _ID and the
                    // connection's current schema as WHO. Any failure here is ignored, so the map
                    // listing alone is still used.
                    try
                    {
                        VSCommand vscmd2 =
                            VsConnectionInst.CreateCommand(strSQL);

                        VSParameter vsparm1;
                        IDataParameter dbparm1;

                        vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                        dbparm1 = vsparm1.DbParameterInst;
                        dbparm1.Direction = ParameterDirection.Input;
                        dbparm1.Value = "LIST VOC WHEN  F1='C'";
                        vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                        vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                        dbparm1 = vsparm1.DbParameterInst;
                        dbparm1.Direction = ParameterDirection.Input;
                        dbparm1.Value = "";
                        vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                        vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                        dbparm1 = vsparm1.DbParameterInst;
                        dbparm1.Direction = ParameterDirection.InputOutput;
                        dbparm1.Value = "";
                        vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                        vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                        dbparm1 = vsparm1.DbParameterInst;
                        dbparm1.Direction = ParameterDirection.InputOutput;
                        dbparm1.Value = "";
                        vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                        vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                        dbparm1 = vsparm1.DbParameterInst;
                        dbparm1.Direction = ParameterDirection.InputOutput;
                        dbparm1.Value = "";
                        vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                        vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                        dbparm1 = vsparm1.DbParameterInst;
                        dbparm1.Direction = ParameterDirection.InputOutput;
                        dbparm1.Value = "";
                        vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                        vscmd2.ExecuteCommand();

                        string strXML1 = (String)vscmd2.DbCommandInst.Parameters[2].Value;
                        System.IO.StringReader sr1 = new System.IO.StringReader(strXML1);
                        DataSet dsInfo1 = new DataSet();
                        dsInfo1.ReadXml(sr1);
                        vscmd2.DbCommandInst.Dispose();

                        DataTable dtd3 = dsInfo.Tables[0];
                        foreach (DataRow dr2 in dsInfo1.Tables[0].Rows)
                        {
                            DataRow dr3;

                            dr3 = dtd3.NewRow();
                            dr3["_ID"] = dr2[0];
                            dr3["WHO"] = vsConnection.CurrentSchema;
                            dtd3.Rows.Add(dr3);

                        }

                        // Marks the appended rows as unchanged before the table is merged into dt.
                        dtd3.AcceptChanges();

                    }
                    catch (Exception)
                    {
                        //ignore
                    }

                    if (dsInfo.Tables.Count > 0)
                    {
                        DataTable dtm = dsInfo.Tables[0];
                        // Element mapping makes every column write as a child element when the
                        // table is later turned into XML, including columns that were read from
                        // attributes.
                        foreach (DataColumn col in dtm.Columns)
                            col.ColumnMapping = MappingType.Element;
                        addColumName(ref dtm, "PACKAGENAME");
                        addColumName(ref dtm, "DEFINER");
                        addColumName(ref dtm, "REMARKS");
                        addDefaultValColumn(ref dtm, "FENCED");
                        addDefaultValColumn(ref dtm, "LANGUAGE");
                        addDefaultValColumn(ref dtm, "CLASS");
                        addDefaultValColumn(ref dtm, "JAR_ID");
                        addDefaultValColumn(ref dtm, "PARM_STYLE");
                        addDefaultValColumn(ref dtm, "CONTAINS_SQL");
                        addDefaultValColumn(ref dtm, "PROGRAM_TYPE");
                        addDefaultValColumn(ref dtm, "RESULT_SETS");
                        addDefaultValColumn(ref dtm, "ORIGIN", "");
                        addDefaultValColumn(ref dtm, "DEBUG_MODE");
                        addDefaultValColumn(ref dtm, "ACTIVE");
                        addDefaultValColumn(ref dtm, "CREATEDTS");
                        addDefaultValColumn(ref dtm, "CREATEDBY");
                        addDefaultValColumn(ref dtm, "VERSION");
                        addColumName(ref dtm, "SIGNATURE");

                        // Merge with MissingSchemaAction.Add copies the columns and rows of dtm
                        // into the cleared dt; the renames below then give the catalog names
                        // PROCNAME, PROCSCHEMA and PARM_COUNT to _ID, WHO and ARG.
                        dt.Merge(dtm, true,
                                MissingSchemaAction.Add);
                        dt.Columns["_ID"].ColumnName = "PROCNAME";
                        dt.Columns["WHO"].ColumnName = "PROCSCHEMA";
                        dt.Columns["ARG"].ColumnName = "PARM_COUNT";
                    }

                    addColumn(ref dt, "PROCNAME", "SPECIFICNAME");
                    DataView dtView = dt.DefaultView;
                    dtView.Sort = "PROCSCHEMA,SPECIFICNAME ASC";
                    string scFilter = vsConnection.ConnFilterInfo.SchemaFilter;
                    // Only the schema prefix filter applies on this branch; the name filter used
                    // on UniVerse is not applied here.
                    if (scFilter != string.Empty) dtView.RowFilter = "PROCSCHEMA Like  '" + scFilter.Replace("'", "''") + "%'";
                    DataTable table = dtView.ToTable();
                    dt.Reset();
                    dt.Merge(table);

                    // Same first-pass caching as the UniVerse branch; unlike that branch, later
                    // passes leave dotted schemas as they are.
                    if (!tmpDt.Columns.Contains("ORIGINAL_PROCSCHEMA"))
                    {
                        addColumName(ref dt, "ORIGINAL_PROCSCHEMA");
                        foreach (DataRow dRow in dt.Rows)
                        {
                            string schema = (string)dRow["PROCSCHEMA"];
                            dRow["ORIGINAL_PROCSCHEMA"] = schema;
                            if (schema.Contains("."))
                                dRow["PROCSCHEMA"] = schema.Replace(".", "_");
                        }
                        tmpDt = dt.Copy();
                        mapAllCol[vsConnection.DbConnectionInst.ConnectionString] = tmpDt;
                    }
                    vscmd.DbCommandInst.Dispose();
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo,
                                        "customizeVSDataTable:" + ex.Message);

            }
            return;
        }

        /// <summary>
        /// Turns a detail table into one row per parameter: each is a VARCHAR of length 254 in
        /// INOUT mode, named pARG1 to pARGn with ORDINAL counting from 0, so a count of 3 gives
        /// pARG1/0, pARG2/1 and pARG3/2. Exceptions are traced and may leave dt partly rebuilt.
        /// </summary>
        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            try
            {
                if (vsConnection.DataConn.ServerPlatform.Equals("UNIVERSE"))
                {
                    // UDSCHEMA only exists after this rebuild, so its presence marks the table as
                    // already converted.
                    if (dt.Columns.Contains("UDSCHEMA"))
                        return;

                    // The count and the names come from the first row only; a DBNull count gives
                    // zero parameter rows.
                    if (dt.Columns.Contains("PARM_COUNT") && dt.Rows.Count > 0)
                    {
                        int parmCount = 0;
                        if (!Convert.IsDBNull(dt.Rows[0]["PARM_COUNT"]))
                            parmCount = Convert.ToInt32(dt.Rows[0]["PARM_COUNT"]);

                        string schemaName = (string)dt.Rows[0]["PROCSCHEMA"];
                        string procName = (string)dt.Rows[0]["PROCNAME"];

                        // The source row's values are read before the table is cleared, because
                        // Clear drops them.
                        dt.Rows.Clear();
                        dt.Columns.Clear();

                        addColumName(ref dt, "PROCSCHEMA");
                        addColumName(ref dt, "PROCNAME");
                        addColumName(ref dt, "PARMNAME");
                        addColumName(ref dt, "SPECIFICNAME");
                        addColumName(ref dt, "TYPENAME");
                        addColumName(ref dt, "UDSCHEMA");
                        addColumName(ref dt, "SOURCETYPE");
                        addColumName(ref dt, "PARM_MODE");
                        addDefaultValColumn(ref dt, "ORDINAL");
                        addDefaultValColumn(ref dt, "LENGTH");
                        addDefaultValColumn(ref dt, "SCALE");
                        addDefaultValColumn(ref dt, "PARM_COUNT");
                        dt.Rows.Clear();

                        for (int i = 0; i < parmCount; i++)
                        {

                            DataRow dr = dt.NewRow();
                            dr["PROCSCHEMA"] = schemaName;
                            dr["PROCNAME"] = procName;
                            dr["SPECIFICNAME"] = procName;
                            dr["TYPENAME"] = "VARCHAR";
                            dr["UDSCHEMA"] = "";
                            dr["SOURCETYPE"] = "";
                            dr["PARM_MODE"] = "INOUT";
                            dr["PARMNAME"] = "pARG" + (i + 1);
                            dr["ORDINAL"] = i;
                            dr["LENGTH"] = 254;
                            dr["SCALE"] = 0;
                            dr["PARM_COUNT"] = parmCount;
                            dt.Rows.Add(dr);
                        }
                        dt.AcceptChanges();
                    }

                    /* recover ORIGINAL_PROCSCHEMA column with dots */
                    addColumName(ref dt, "ORIGINAL_PROCSCHEMA");
                    foreach (DataRow dRow in dt.Rows)
                    {
                        string schema = (string)dRow["PROCSCHEMA"];
                        if ((string)dRow["ORIGINAL_PROCSCHEMA"] != schema)
                            dRow["ORIGINAL_PROCSCHEMA"] = schema;
                        if (schema.Contains("."))
                            dRow["PROCSCHEMA"] = schema.Replace(".", "_");
                        else
                            dRow["ORIGINAL_PROCSCHEMA"] = getSchemaName(schema);
                    }
                }

                else
                {
                    // A table with PROCNAME is left as is; otherwise the details come from
                    // GETXMLSUB using schema2 and procname.
                    if (dt.Columns.Contains("PROCNAME"))
                        return;

                    string strSQL = "CALL GETXMLSUB(?,?,?,?,?,?)";
                    VSCommand vscmd2 =
                        VsConnectionInst.CreateCommand(strSQL);

                    VSParameter vsparm1;
                    IDataParameter dbparm1;

                    vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm1 = vsparm1.DbParameterInst;
                    dbparm1.Direction = ParameterDirection.Input;
                    // This uses the names stored by GetDbObjectDetails(schemaName, uniqueName).
                    // Each value is enclosed in double quotes.
                    dbparm1.Value = "SORT _MAP_ ALL WITH WHO=\"" + this.schema2 + "\" AND @ID=\"" + this.procname + "\"";
                    vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                    vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm1 = vsparm1.DbParameterInst;
                    dbparm1.Direction = ParameterDirection.Input;
                    dbparm1.Value = "";
                    vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                    vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm1 = vsparm1.DbParameterInst;
                    dbparm1.Direction = ParameterDirection.InputOutput;
                    dbparm1.Value = "";
                    vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                    vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm1 = vsparm1.DbParameterInst;
                    dbparm1.Direction = ParameterDirection.InputOutput;
                    dbparm1.Value = "";
                    vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                    vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm1 = vsparm1.DbParameterInst;
                    dbparm1.Direction = ParameterDirection.InputOutput;
                    dbparm1.Value = "";
                    vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                    vsparm1 = VsConnectionInst.VsProviderInst.CreateParameter();
                    dbparm1 = vsparm1.DbParameterInst;
                    dbparm1.Direction = ParameterDirection.InputOutput;
                    dbparm1.Value = "";
                    vscmd2.DbCommandInst.Parameters.Add(dbparm1);

                    vscmd2.ExecuteCommand();

                    string strXML1 = (String)vscmd2.DbCommandInst.Parameters[2].Value;
                    DataSet ds = new DataSet();
                    System.IO.StringReader sr1 = new System.IO.StringReader(strXML1);
                    ds.ReadXml(sr1);

                    if (ds.Tables.Count > 0)
                    {
                        DataTable dt2 = ds.Tables[0];

                        // ARG is read as a string from the first returned row and converted with
                        // Convert.ToInt32; a value that is not an integer throws, and the catch
                        // below traces it.
                        string parmCount = (String)dt2.Rows[0]["ARG"];

                        int parmCount1 = Convert.ToInt32(parmCount);

                        dt.Rows.Clear();
                        dt.Columns.Clear();


                        addColumName(ref dt, "PROCSCHEMA");
                        addColumName(ref dt, "PROCNAME");
                        addColumName(ref dt, "PARMNAME");
                        addColumName(ref dt, "SPECIFICNAME");
                        addColumName(ref dt, "TYPENAME");
                        addColumName(ref dt, "UDSCHEMA");
                        addColumName(ref dt, "SOURCETYPE");
                        addColumName(ref dt, "PARM_MODE");
                        addDefaultValColumn(ref dt, "ORDINAL");
                        addDefaultValColumn(ref dt, "LENGTH");
                        addDefaultValColumn(ref dt, "SCALE");
                        dt.Rows.Clear();

                        for (int i = 0; i < parmCount1; i++)
                        {
                            DataRow dr = dt.NewRow();
                            // Rows take the stored schema2 and procname, not values from the table
                            // passed in.
                            dr["PROCSCHEMA"] = this.schema2;
                            dr["PROCNAME"] = this.procname;
                            dr["SPECIFICNAME"] = this.procname;
                            dr["TYPENAME"] = "VARCHAR";
                            dr["UDSCHEMA"] = "";
                            dr["SOURCETYPE"] = "";
                            dr["PARM_MODE"] = "INOUT";
                            dr["PARMNAME"] = "pARG" + (i + 1);
                            dr["ORDINAL"] = i;
                            dr["LENGTH"] = 254;
                            dr["SCALE"] = 0;
                            dt.Rows.Add(dr);
                        }
                        dt.AcceptChanges();

                        // Records each dotted schema and shows it with underscores, as the listing
                        // does.
                        addColumName(ref dt, "ORIGINAL_PROCSCHEMA");
                        foreach (DataRow dRow in dt.Rows)
                        {
                            string schema = (string)dRow["PROCSCHEMA"];
                            dRow["ORIGINAL_PROCSCHEMA"] = schema;
                            if (schema.Contains("."))
                                dRow["PROCSCHEMA"] = schema.Replace(".", "_");
                        }
                    }
                    vscmd2.DbCommandInst.Dispose();
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderObjects).TraceInfo,
                                        "customizeVSDataTableDetails:" + e.Message);
            }
        }

        //private methods
        private void addDefaultValColumn(ref DataTable dt, string columnName)
        {
            // Adds a column of the default string type only when absent and fills the rows already
            // present with 0; rows added later start as DBNull. An existing column keeps its
            // values.
            if (dt.Columns[columnName] == null)
            {
                dt.Columns.Add(columnName);
                if (dt.Columns[columnName] != null)
                    foreach (DataRow dr in dt.Rows)
                        dr[columnName] = 0;
            }
        }

        /// <summary>
        /// Maps a shown schema back to its stored original using the cached listing. A name that is
        /// already some row's original comes back unchanged; otherwise the first row whose
        /// PROCSCHEMA equals it supplies ORIGINAL_PROCSCHEMA; with no match or an empty cache, the
        /// input is returned.
        /// </summary>
        private string getSchemaName(string workingSchemaName)
        {
            string resultSchemaName = workingSchemaName;
            DataTable allColDt = mapAllCol[vsConnection.DbConnectionInst.ConnectionString];
            DataRowCollection rows = allColDt.Rows;
            if (rows.Count > 0)
            {
                foreach (DataRow dRow in rows)
                {
                    if (workingSchemaName == (string)dRow["ORIGINAL_PROCSCHEMA"])
                        return resultSchemaName;
                }
                foreach (DataRow dRow in rows)
                {
                    if (workingSchemaName == (string)dRow["PROCSCHEMA"])
                    {
                        resultSchemaName = (string)dRow["ORIGINAL_PROCSCHEMA"];
                        return resultSchemaName;
                    }
                }
            }
            return resultSchemaName;
        }

        /// <summary>
        /// Same as addDefaultValColumn, but rows already present get an empty string.
        /// </summary>
        private void addColumName(ref DataTable dt, string columnName)
        {
            if (dt.Columns[columnName] == null)
            {
                dt.Columns.Add(columnName);
                if (dt.Columns[columnName] != null)
                    foreach (DataRow dr in dt.Rows)
                        dr[columnName] = "";
            }
        }

        /// <summary>
        /// Adds a missing column and fills the rows already present with val; used for ORIGIN with
        /// an empty string.
        /// </summary>
        private void addDefaultValColumn(ref DataTable dt, string columnName, string val)
        {
            if (dt.Columns[columnName] == null)
            {
                dt.Columns.Add(columnName);
                if (dt.Columns[columnName] != null)
                    foreach (DataRow dr in dt.Rows)
                        dr[columnName] = val;
            }
        }

        /// <summary>
        /// Copies columnName into a new duplicateColumnName column row by row; nothing happens when
        /// the source is missing or the duplicate exists. The copy is a snapshot, so later edits to
        /// the source are not carried over.
        /// </summary>
        private void addColumn(ref DataTable dt, string columnName, string duplicateColumnName)
        {
            if (dt.Columns[columnName] != null)
            {
                if (!dt.Columns.Contains(duplicateColumnName))
                {
                    dt.Columns.Add(duplicateColumnName);
                    foreach (DataRow dr in dt.Rows)
                        dr[duplicateColumnName] = dr[columnName];
                }
            }
        }

        /// <summary>
        /// Adds one parameter to vscmd for each detail row, after customizeVSDataTableDetails
        /// converts the rows; parameter order follows row order, which the ? placeholders in
        /// GetDeriveResultSetRoutineCmd rely on.
        /// </summary>
        private void setParams(ref VSCommand vscmd, string schemaName, string specificName)
        {
            DataTable procDetails = GetDataTableDbObjectDetails(schemaName, specificName);
            if (procDetails != null && procDetails.Rows != null)
            {
                customizeVSDataTableDetails(ref procDetails);

                foreach (DataRow dr in procDetails.Rows)
                {
                    VSParameter vsparm = this.VsConnectionInst.VsProviderInst.CreateParameter();
                    vsparm.DbParameterInst.ParameterName = dr["PARMNAME"].ToString();
                    string typeName = dr["TYPENAME"].ToString();
                    // The trimmed type name sets the parameter type; converted rows always carry
                    // VARCHAR.
                    VsConnectionInst.SetParameterTypeFromDatabaseType(typeName.Trim(), ref vsparm);
                    vsparm.DbParameterInst.Direction = VsConnectionInst.VsProviderInst.GetParamDirectionFromDatabaseStr(dr["PARM_MODE"].ToString());
                    // Input and InputOutput parameters get default(DbType), the enum's zero value,
                    // as their value; other directions are left unset.
                    if (vsparm.DbParameterInst.Direction == ParameterDirection.Input) setDefaultValue<DbType>(vsparm.DbParameterInst);
                    if (vsparm.DbParameterInst.Direction == ParameterDirection.InputOutput) setDefaultValue<DbType>(vsparm.DbParameterInst);
                    vscmd.DbCommandInst.Parameters.Add(vsparm.DbParameterInst);
                }
            }
        }

        /// <summary>
        /// Sets Value to default(T): the zero value for value types and null for reference types.
        /// </summary>
        private void setDefaultValue<T>(DbParameter dbParm) { dbParm.Value = default(T); }
    }
}
