using System;
using System.Collections.Generic;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2
{
    using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    /// <summary>
    /// This class represents an IBM DB2 Index.
    /// </summary>
    public class VSIndexDB2 : VSIndex
    {
        VSConnection vsConn = null;
        /// <summary>
        /// Each statement is followed by a line break and then the configured separator, so the
        /// separator always begins its own line.
        /// </summary>
        private string statementSeparator = ("\r\n" + Core.StatementSeparator);
        public VSIndexDB2(VSConnection vsConnection)
            : base(vsConnection)
        {
            vsConn = vsConnection;
        }

        /// <summary>
        /// Builds a DROP INDEX command for the given schema and index name. Both names must be
        /// non-empty, or an ArgumentException is thrown before any SQL is built.
        /// </summary>
        override public VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            if ((schemaName == null || schemaName.Length == 0) || (uniqueName == null || uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(
                    VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceError, "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData(50, 1, "ArgumentException: GetDbObjectDrop");

                throw new ArgumentException("GetDbObjectDrop");
            }

            string sql = "drop index ";
            VSTrace.ExitIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);
            return this.GetSQLCommand(sql + IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(schemaName, uniqueName, null));
        }
        /// <summary>
        /// Returns a COMMENT ON INDEX statement, starting with a line break, or null when the
        /// comment is null or only whitespace. Callers check for null before appending a separator.
        /// </summary>
        override public string GetComments(IIndex dbObject)
        {
            VSTrace.EnterIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);
            VsaiDB2Trace.FncEntry(51);

            // A null index is only traced here. The following cast then yields null, and reading
            // its Comment throws.
            if (null == dbObject)
            {
                VSTrace.WriteLineIf(
                    VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceError, "GetComments: Index is null");
                VsaiDB2Trace.FncData(51, 1, "GetComments: Index is null");
            }

            Index idx = dbObject as Index;
            string comments = null;
            if (idx.Comment != null && idx.Comment.Trim() != "")
            {
                comments += "\r\n";
                comments += "COMMENT ON INDEX ";
                string schemaName = idx.Owner;
                string indexName = idx.Name;

                string ddl = "";
                if (idx.Comment != null && idx.Comment.Trim().Length > 0)
                {
                    ddl = idx.Comment;
                    if (ddl == null)
                        ddl = "";
                    if (ddl.Trim().Length > 0)
                        ddl = ddl.Replace("'", "''");
                }
                
                comments += Utilities.CombineTheNames(schemaName, indexName, null);
                comments += " IS '" + ddl + "'";
                VsaiDB2Trace.FncData(51, 2, comments);
            }
            
            VsaiDB2Trace.FncRetcode(51, 0);
            VSTrace.ExitIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);
            return comments;
        }

        /// <summary>
        /// Maps the index action flag to DDL. DROP gives a drop followed by a separator, ADD gives
        /// a create, and NONE or ALTER gives a drop, a separator and then a create. Any other flag
        /// yields an empty string.
        /// </summary>
        override public string GetAlterDDL(IIndex idxObj)
        {
            VSTrace.EnterIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);
            VsaiDB2Trace.FncEntry(52);

            if (null == idxObj)
            {
                VSTrace.WriteLineIf(
                    VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceError, "GetComments: Index is null");
                VsaiDB2Trace.FncData(51, 1, "GetComments: Index is null");
            }
            Index idx = idxObj as Index;
            string ddl = "";
            if (idx.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
            {
                ddl += this.GetDropDDL(idx);
                ddl += ("\r\n" + statementSeparator + "\r\n");
            }
            else if (idx.ActionFlag == ServerCore.ACTION_FLAG.CREATE.ToString())
            {
                ddl += this.GetCreateDDL(idx);
            }
            else if (idx.ActionFlag == ServerCore.ACTION_FLAG.NONE.ToString())
            {
                // DB2 does not support REPLACE option for index, so first DROP it and then create it
                ddl += this.GetDropDDL(idx);
                ddl += ("\r\n" + statementSeparator + "\r\n");
                ddl += this.GetCreateDDL(idx);
            }
            else if (idx.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
            {
                ddl += this.GetDropDDL(idx);
                ddl += ("\r\n" + statementSeparator + "\r\n");
                ddl += this.GetCreateDDL(idx);
            }

            VSTrace.ExitIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);
            VsaiDB2Trace.FncRetcode(52, 0);
            return (ddl);
        }
        /// <summary>
        /// Builds alter DDL for every index that is not system generated. Missing parts are only
        /// flagged while the loop runs, so every index is still processed. Afterwards a
        /// VSCreateDDLException carrying the partial DDL is thrown, and a missing name or column
        /// list is reported before missing XML index information.
        /// </summary>
        override public string GenerateAlterStatement(List<IIndex> listOfDbObjects)
        {
            bool bFoundMissingIndexName = false;
            bool bFoundMissingXMLIndexInfo = false;
            if (null == listOfDbObjects)
            {
                VSTrace.WriteLineIf(
                    VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceError, "GenerateAlterStatement");
                VsaiDB2Trace.FncData(53, 1, "GetComments: Index is null");
            }

            string alterDDL = "";
            string sep = "";
            if (listOfDbObjects != null)
            {
                foreach (IIndex dbObj in listOfDbObjects)
                {
                    Index index = dbObj as Index;
                    if (index.SystemGenerated)
                        continue;

                    // Name is trimmed without a null check, so a null name throws rather than
                    // being flagged.
                    if (index.Name.Trim().Length == 0)
                        bFoundMissingIndexName = true;
                    // Indexes being dropped are not checked for columns or XML details, since a
                    // drop statement needs only the name.
                    if (index.ActionFlag.ToUpperInvariant() != "DROP")
                    {
                        if (index.Columns == null || index.Columns.Trim().Length == 0)
                        {
                            // A missing column list is recorded under the same flag as a missing
                            // name, so both produce the same user error. XML indexes are exempt
                            // because they use Column instead of Columns.
                            if (index.IndexType.ToUpperInvariant() != "XML INDEX")
                                bFoundMissingIndexName = true;
                        }
                        
                        if (index.IndexType.ToUpperInvariant() == "XML INDEX")
                        {
                            if (index.XMLPattern == null || index.XMLPattern.Length == 0)
                                bFoundMissingXMLIndexInfo = true;
                            
                            if (index.DataType == null || index.DataType.Length == 0)
                               bFoundMissingXMLIndexInfo = true;

                            if (index.Column == null || index.Column.Length == 0)
                                bFoundMissingXMLIndexInfo = true;
                        }
                    }
                    // sep is set only once any DDL exists, and is prefixed once after the loop.
                    // When nothing is generated, an empty string is returned with no leading
                    // separator.
                    if (alterDDL.Trim().Length == 0)
                        sep = statementSeparator + "\r\n";
                    alterDDL += this.GetAlterDDL(dbObj);
                }
            }

            VSTrace.ExitIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);
             if(bFoundMissingIndexName)
             {
                 String exMsg = CNLS.loadString("USER_ERROR_INDEX_DEF") + "\r\n";
                 exMsg += (CNLS.loadString("INDEX_VIEW_USER_ERRORS") + "\r\n");
                 throw (new VSCreateDDLException(exMsg, alterDDL));
             } 
             else if (bFoundMissingXMLIndexInfo)
             {
                String exMsg = CNLS.loadString("USER_ERROR_XMLINDEX_DEF") + "\r\n";
                exMsg += (CNLS.loadString("XMLINDEX_VIEW_USER_ERRORS") + "\r\n");
                throw (new VSCreateDDLException(exMsg, alterDDL));
            }
            else
            {  
                if (alterDDL.Trim().Length > 0)
                {
                    alterDDL = sep + alterDDL;
                }
                VsaiDB2Trace.FncRetcode(53, 0);
                return (alterDDL);
            }
        }

        /// <summary>
        /// Concatenates drop statements, each followed by a separator. Any failure is wrapped in a
        /// VSProviderException.
        /// </summary>
        override public string GenerateDropStatement(List<IIndex> listOfDbObjects)
        {
            if (null == listOfDbObjects)
            {
                VSTrace.WriteLineIf(
                    VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceError, "GenerateDropStatement");
                VsaiDB2Trace.FncData(54, 1, "GenerateDropStatement");
            }

            string dropDDL = "";
            try
            {
                if (listOfDbObjects != null)
                {
                    foreach (IIndex dbObj in listOfDbObjects)
                    {
                        string drop = this.GetDropDDL(dbObj);
                        if (drop.Length > 0)
                            dropDDL += drop + ("\r\n" + statementSeparator + "\r\n");
                    }
                }
            }
            catch (Exception e)
            {
                throw (new VSProviderException("GenerateDropStatement failed:", e));
            }
            VSTrace.ExitIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);
            VsaiDB2Trace.FncRetcode(54, 0);
            return (dropDDL);
        }

        /// <summary>
        /// Validates the indexes the same way GenerateAlterStatement does, but checks every index
        /// regardless of its action flag. A non-empty list makes the result begin with a separator,
        /// even if every index in it is skipped.
        /// </summary>
        override public string GenerateCreateStatement(List<IIndex> listOfDbObjects)
        {
            bool bFoundMissingIndexName = false;
            bool bFoundMissingXMLIndexInfo = false;
            if (null == listOfDbObjects)
            {
                VSTrace.WriteLineIf(
                    VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceError, "GenerateCreateStatement");
                VsaiDB2Trace.FncData(55, 1, "GenerateCreateStatement");
            }
            string createDDL = "";
            try
            {
                if (listOfDbObjects != null)
                {
                    if (listOfDbObjects.Count > 0)
                        createDDL += ("\r\n" + statementSeparator + "\r\n");



                    foreach (IIndex dbObj in listOfDbObjects)
                    {
                        Index index = dbObj as Index;
                        // System-generated indexes are skipped entirely, both in validation and in
                        // the generated DDL.
                        if (index.SystemGenerated)
                            continue;

                        if (index.Name.Trim().Length == 0)
                            bFoundMissingIndexName = true;
                       
                        if (index.Columns == null || index.Columns.Trim().Length == 0)
                        {
                            if (index.IndexType.ToUpperInvariant() != "XML INDEX")
                                bFoundMissingIndexName = true;
                        }

                        if (index.IndexType.ToUpperInvariant() == "XML INDEX")
                        {
                            if (index.XMLPattern == null || index.XMLPattern.Length == 0)
                                bFoundMissingXMLIndexInfo = true;

                            if (index.DataType == null || index.DataType.Length == 0)
                                bFoundMissingXMLIndexInfo = true;

                            if (index.Column == null || index.Column.Length == 0)
                                bFoundMissingXMLIndexInfo = true;
                        }

                        createDDL += this.GetCreateDDL(dbObj);
                    }
                }
            }
            catch (Exception e)
            {
                throw (new VSProviderException("GenerateCreateStatement failed:", e));
            }

            VSTrace.ExitIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);

            if (bFoundMissingIndexName)
            {
                String exMsg = CNLS.loadString("USER_ERROR_INDEX_DEF") + "\r\n";
                exMsg += (CNLS.loadString("INDEX_VIEW_USER_ERRORS") + "\r\n");
                throw (new VSCreateDDLException(exMsg, createDDL));
            }
            else if (bFoundMissingXMLIndexInfo)
            {
                String exMsg = CNLS.loadString("USER_ERROR_XMLINDEX_DEF") + "\r\n";
                exMsg += (CNLS.loadString("XMLINDEX_VIEW_USER_ERRORS") + "\r\n");
                throw (new VSCreateDDLException(exMsg, createDDL));
            }
            else
            {
                VsaiDB2Trace.FncRetcode(55, 0);
                return (createDDL);
            }
        }

        /// <summary>
        /// Returns an empty string for objects that are not an Index and for system-generated
        /// indexes, so callers can concatenate the result unconditionally.
        /// </summary>
        override public string GetDropDDL(IIndex obj)
        {
            if (obj == null)
            {
                VSTrace.WriteLineIf(
                    VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceError, "GetDropDDL");
                VsaiDB2Trace.FncData(56, 1, "GetDropDDL");
            }
            
            Index idx = obj as Index;

            if (null == idx)
                return (""); // no DDL generate for unsupported index

            if (idx.SystemGenerated)
                return ("");


            string ddl = "";
            string indexName = "";
            string schemaName = "";
            indexName = idx.Name;
            schemaName = idx.Owner;

            ddl += ("DROP INDEX " + Utilities.CombineTheNames(schemaName, indexName, null));

            VSTrace.ExitIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);
            VsaiDB2Trace.FncRetcode(56, 0);
            return (ddl);
        }
        /// <summary>
        /// Emits the drop statement as an SQL line comment, using the user's configured separator
        /// or the default one. An empty drop statement is returned as it is, without the comment
        /// prefix.
        /// </summary>
        override public string GetDropSource(IIndex dbObject)
        {
            if (null == dbObject)
            {
                VSTrace.WriteLineIf(
                    VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceError, "GetDropDDL");
                VsaiDB2Trace.FncData(57, 1, "GetDropSource");
            }

            string statementSep = null;
            if (!UserSettingsUtil.getStatementSeparator(out statementSep))
                statementSep = "@";

            string ddlData = GetDropDDL(dbObject);
            if (ddlData != null && ddlData.Length > 0)
            {
                ddlData = "-- " + ddlData +
                    "\r\n" + statementSep + "\r\n";
            }
            return (ddlData);
        }
        /// <summary>
        /// Builds CREATE INDEX ... GENERATE KEY USING XMLPATTERN for an XML index. Any namespace
        /// declaration is placed inside the pattern literal ahead of the pattern itself.
        /// </summary>
        public string GetCreateForXMLIndexDDL(Index idx)
        {

            string indexName = "";
            string ownerName = "";
            string tableName = "";
            string tableSchema = "";
            string temp = "";

            indexName = idx.Name;
            // Only the XML path formats the index and table names before combining them; the plain
            // CREATE path passes them unformatted.
            indexName = Utilities.FormatUserIdentifier(indexName);

            tableName = "";
            tableSchema = "";
            tableSchema = idx.TableSchemaName;
            tableName = idx.TableName;
            tableName = Utilities.FormatUserIdentifier(tableName);
            ownerName = idx.Owner;

            string qTableName = "";
            string qIndexName = "";
            qTableName = Utilities.CombineTheNames(tableSchema, tableName, null);
            qIndexName = Utilities.CombineTheNames(ownerName, indexName, null);
            string uniqueness = "";
            string columns = "";
            string comments = "";
            string ddl = "";

            if (idx.Comment != null)
            {
                ddl = idx.Comment;
                if (ddl == null)
                    ddl = "";
                if (ddl.Trim().Length > 0)
                    ddl = ddl.Replace("'", "''");
            }
            
            if (idx.Column != null)
                columns = idx.Column;

            // Parentheses are stripped so the column text can be wrapped in a single pair of
            // parentheses; for example "(C1)" becomes " C1".
            columns = columns.Replace("(", " ");
            columns = columns.Replace(")", "");

            string indexXMLpattern = "";
            if(idx.XMLPattern != null)
                indexXMLpattern = idx.XMLPattern;

            string indexNamespace = "";
            if(idx.Namespace != null)
                indexNamespace = idx.Namespace;

            string indexDataType = "";
            if(idx.DataType != null)
                indexDataType = idx.DataType;

            if (indexNamespace.Trim().Length > 0)
                indexNamespace = "declare namespace " + indexNamespace + ";";            


            if (idx.IsUnique)
                uniqueness = " UNIQUE ";

            temp += ("\r\n" + statementSeparator + "\r\n");

            // Unlike the plain CREATE path, no line break comes before the separator here.
            temp += ("CREATE " + uniqueness + " INDEX " + qIndexName + " ON " + qTableName + "(" + columns + ")  GENERATE KEY USING XMLPATTERN '" + indexNamespace +  indexXMLpattern + "' AS SQL " + indexDataType + statementSeparator);

            comments = "";
            comments = GetComments(idx);
            if (comments != null && comments.Trim().Length > 0)
            {
                comments += statementSeparator;
            }

            temp += (comments + "\r\n");

            return (temp);
        }

        /// <summary>
        /// XML indexes are routed to GetCreateForXMLIndexDDL before the system-generated check, so
        /// a system-generated XML index still produces DDL.
        /// </summary>
        override public string GetCreateDDL(IIndex obj)
        {
            if (obj == null)
            {
                VSTrace.WriteLineIf(
                    VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceError, "GetCreateDDL");
                VsaiDB2Trace.FncData(58, 1, "GetCreateDDL");
            }
            string create = "";
            Index idx = obj as Index;
            if (null != idx)
            {
                // IndexType is uppercased without a null check, so a null index type throws here.
                if (idx.IndexType.ToUpperInvariant() == "XML INDEX")
                {
                    create = GetCreateForXMLIndexDDL(idx);
                    return (create);
                }

                if (idx.SystemGenerated)
                    return ("");


                string indexName = "";
                string ownerName = "";
                string tableName = "";
                string tableSchema = "";

                indexName = idx.Name;

                tableName = "";
                tableSchema = "";
                tableSchema = idx.TableSchemaName;
                tableName = idx.TableName;
                ownerName = idx.Owner;
               
                string qTableName = "";
                string qIndexName = "";
                qTableName = Utilities.CombineTheNames(tableSchema, tableName, null);
                qIndexName = Utilities.CombineTheNames(ownerName, indexName, null);
                string uniqueness = "";
                string columns = "";
                string comments = "";
                string clusterString = "";
                string allowReserveScans = "";

                string ddl = "";
                if (idx.Comment != null)
                {
                    ddl = idx.Comment;
                    if (ddl == null)
                        ddl = "";
                    if (ddl.Trim().Length > 0)
                        ddl = ddl.Replace("'", "''");
                }
                                
                if (idx.Columns != null)
                    columns = idx.Columns;
                columns = columns.Replace("(", " ");
                columns = columns.Replace(")", "");

                string pctfreeString = "";

                string otherProperties = "";

                // Advanced indexes always honour CLUSTER, PCTFREE, MINPCTUSED and the reverse-scan
                // settings. Otherwise PCTFREE and CLUSTER are emitted only when the index reports
                // support for them.
                if (idx.AdvancedIndex)
                {

                    if (idx.Cluster)
                        clusterString = " CLUSTER ";
                    // Allow Reverse Scan should be ALLOW REVERSE SCANS or DISALLOW REVERSE SCANS
                    if (this.vsConn != null)
                    {
                        bool reverseNotSupported = false;
                        try
                        {
                            // Any failure in the feature lookup is swallowed, leaving the flag
                            // false so that no ALLOW clause is added.
                            reverseNotSupported = vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.INDEXDISALLOWREVERSESCAN);
                        }
                        catch
                        {
                        }

                        // The two checks rely on AllowReverseScan being true to emit DISALLOW and
                        // false to emit ALLOW. When AllowReverseScan is true, the second check
                        // overrides any result of the first.
                        if (reverseNotSupported && !idx.AllowReverseScan)
                        {
                            allowReserveScans = " ALLOW REVERSE SCANS ";
                        }
                        if (idx.AllowReverseScan)
                        {
                            allowReserveScans = " DISALLOW REVERSE SCANS ";
                        }
                    }

                    if (idx.PCTFREE != null && idx.PCTFREE.Trim().Length > 0)
                        pctfreeString = " PCTFREE " + idx.PCTFREE + " ";
                    if (idx.MINPCTREE != null && idx.MINPCTREE.Trim().Length > 0)
                        pctfreeString += " MINPCTUSED " + idx.MINPCTREE;
                }
                else
                {
                    if (idx.PctFreeSupported)
                    {
                        if (idx.PCTFREE != null && idx.PCTFREE.Trim().Length > 0)
                            pctfreeString = " PCTFREE " + idx.PCTFREE + " ";
                    }

                    if (idx.ClusterSupported)
                    {
                        if (idx.Cluster)
                            clusterString = " CLUSTER ";
                    }
                }

                // The clauses are joined in the fixed order CLUSTER, PCTFREE and MINPCTUSED, then
                // the reverse-scan clause.
                otherProperties = clusterString + pctfreeString + allowReserveScans + otherProperties;

                if (idx.IsUnique)
                    uniqueness = " UNIQUE ";
                create += ("CREATE " + uniqueness + " INDEX " + qIndexName + " ON " + qTableName + "(" + columns + ") " +
                    otherProperties +
                                        "\r\n" + statementSeparator);

                 comments = "";
                 comments = this.GetComments(idx);
                // The separator is appended only when there is a comment statement, so no empty
                // statement is emitted.
                if (comments != null && comments.Trim().Length > 0)
                {
                    comments += statementSeparator;
                }

                create += (comments + "\r\n");
            }

            VSTrace.ExitIf(
                VSTrace.GetTraceSwitch(VSComponent.IBM_DB2_PROVIDER).TraceInfo);
            VsaiDB2Trace.FncRetcode(58, 0);
            return ( create);
        }
    }

}
