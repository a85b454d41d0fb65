/*
 * Builds DB2 index DDL text (DROP INDEX, CREATE INDEX with its options, and COMMENT ON INDEX) for
 * the designer's script generation. The list-level Generate methods walk the indexes, skip
 * system-defined ones, validate each definition and delegate to GetDropDDL, GetCreateDDL or
 * GetAlterDDL. GetCreateDDL sends XML indexes to GetCreateForXMLIndexDDL, and both append
 * GetComments output. Every statement ends with the shared terminator field, a line break plus
 * Core.StatementSeparator. After the whole list has been processed, an incomplete definition
 * raises VSCreateDDLException, which still carries the generated text.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;
using System.Data.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2
{ 
    /// <summary>
    /// Generates the DDL statements for DB2 index objects
    /// </summary>
    public class VSIndexDB2 : VSIndex
    {
        /// <summary>
        /// Kept so GetCreateDDL can ask which features the connected server supports; when it is
        /// null, the reverse-scan clauses are left out.
        /// </summary>
        private VSConnection m_conn;
        /// <summary>
        /// Line break followed by the statement separator, appended after every generated statement
        /// and used between a DROP and a CREATE.
        /// </summary>
        private string m_strtemrminatorNew = "\r\n" + Core.StatementSeparator;

        /// <summary>
        /// Initialize the class object
        /// </summary>
        /// <param name="vsConnection"></param>
        public VSIndexDB2(VSConnection vsConnection)
            : base(vsConnection)
        {
            // The same connection is also handed to the base class; this copy is the one read by
            // GetCreateDDL.
            m_conn = vsConnection;
        }

        /// <summary>
        /// Get a command to drop an object
        /// </summary>
        /// <param name="schemaName">object's owner</param>
        /// <param name="uniqueName">object's name</param>
        /// <returns>a command to drop the object</returns>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            // Both parts of the name are required; null and empty strings are rejected alike,
            // before any SQL is built.
            if (null == schemaName || schemaName.Length == 0 || null == uniqueName || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Argument).TraceError, "ArgumentException: GetDbObjectDrop");
                throw new ArgumentException("GetDbObjectDrop");
            }
            string strResult = "drop index ";
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

            // Unlike GetDropDDL, this returns a command object built by the base class, and the
            // statement text is lowercase "drop index" followed by the quoted schema-qualified
            // name.
            return base.GetSQLCommand(strResult + QualifiedIdentifier.GetQuotedName(schemaName, uniqueName, null));
        }

        /// <summary>
        /// This function obtains the comments for an index object 
        /// </summary>
        /// <param name="dbObject">IIndex object</param>
        /// <returns>the comment string</returns>
        public override string GetComments(IIndex dbObject)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

            if (null == dbObject)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "GetComments: Index is null");
            }

            // The as-cast yields null for any IIndex that is not an IBMIndex, and the Comment read
            // below needs a non-null reference.
            IBMIndex ibmidx = dbObject as IBMIndex;

            // Starts as null, so an index whose comment is missing or only whitespace makes the
            // method return null, not an empty string; callers test for null before using it.
            string comment = null;

            //if comment is not null and it's not empty, add the additional string
            if ((null != ibmidx.Comment) && (ibmidx.Comment.Trim() != ""))
            {
                // In C# appending to a null string treats it as empty, so the text becomes a line
                // break followed by the COMMENT statement.
                comment += "\r\n";
                comment += "COMMENT ON INDEX ";

                string strSchemaName = null;
                string strIndexName = null;

                strSchemaName = ibmidx.GetCreator();
                strIndexName = ibmidx.Name;

                string sComment = "";

                if ((null != ibmidx.Comment) && (ibmidx.Comment.Trim().Length > 0))
                {
                    sComment = ibmidx.Comment;

                    //now we need to escape any ' with ''
                    if (sComment.Trim().Length > 0)
                    {
                        // Doubles single quotes so the comment remains one SQL string literal; for
                        // example it's becomes it''s, giving IS 'it''s'.
                        sComment = sComment.Replace("'", "''");
                    }
                }

                // The index is named by its creator, the index schema, rather than by the table's
                // schema.
                comment += QualifiedIdentifier.GetQuotedName(strSchemaName, strIndexName, null);
                comment += " IS '" + sComment + "'";
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);
            return comment;
        }

        /// <summary>
        /// Get the ALTER DDL command for an index object
        /// </summary>
        /// <param name="idxObj"></param>
        /// <returns>the DROP and/or CREATE commands matching the action of the object</returns>
        public override string GetAlterDDL(IIndex idxObj)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

            if (null == idxObj)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "GetComments: Index is null");
            }

            // The action flag chosen in the designer decides which statements are produced, and a
            // flag matching none of the four branches yields an empty string.
            IBMIndex ibmidx = idxObj as IBMIndex;
            string sReturn = "";

            if (ibmidx.GetActionFlag() == IBMTableBase.ACTION_FLAG.ACTION_FLAG_DROP.ToString())
            {
                //drop the target index only
                sReturn += GetDropDDL(ibmidx);
                // A drop produced by GetDropDDL has no terminator of its own, so one is added here
                // to end the statement.
                sReturn += "\r\n" + m_strtemrminatorNew + "\r\n";
            }
            else if (ibmidx.GetActionFlag() == IBMTableBase.ACTION_FLAG.ACTION_FLAG_CREATE.ToString())
            {
                // GetCreateDDL already ends its statements with the terminator, so nothing is
                // appended after it.
                sReturn += GetCreateDDL(ibmidx);
            }
            else if (ibmidx.GetActionFlag() == IBMTableBase.ACTION_FLAG.ACTION_FLAG_ALTER.ToString())
            {
                // can only alter few properties of index. So Drop and Create
                // Drop the old object and create a new one
                sReturn += GetDropDDL(ibmidx);
                // The terminator must sit between the two statements; without it the DROP and
                // CREATE text would run together into one statement.
                sReturn += "\r\n" + m_strtemrminatorNew + "\r\n";
                sReturn += GetCreateDDL(ibmidx);
            }
            else if (ibmidx.GetActionFlag() == IBMTableBase.ACTION_FLAG.ACTION_FLAG_RECREATE.ToString())
            {
                //drop the target index and create it
                sReturn += GetDropDDL(ibmidx);
                // The terminator is placed between the drop text and the create text.
                sReturn += "\r\n" + m_strtemrminatorNew + "\r\n";
                sReturn += GetCreateDDL(ibmidx);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);
            return sReturn;
        }

        /// <summary>
        /// Get the sql statement for alter object in both current and target databases
        /// </summary>
        /// <param name="listOfDbObjects">List of objects</param>
        /// <returns>string represents the sql statement</returns>
        public override string GenerateAlterStatement(List<IIndex> listOfDbObjects)
        {
            // Problems are only recorded during the loop, so every index still gets its DDL and
            // the exception thrown afterwards can carry the full script.
            bool bSkippedIndex = false;
            bool bSkippedXMLIndex = false;

            if (null == listOfDbObjects)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "GenerateAlterStatement");
            }
            string sreturn = "";
            string strDelimiter = "";

            if (null != listOfDbObjects)
            {
                foreach (IIndex obj in listOfDbObjects)
                {
                    IBMIndex ibmindex = obj as IBMIndex;

                    // Indexes the system defined are not included in the script and are not
                    // validated.
                    if (ibmindex.IsDefinedBySystem())
                    {
                        continue;  //we can't do anything
                    }

                    // A blank name flags the definition as incomplete but does not stop DDL being
                    // generated for it.
                    if (ibmindex.Name.Trim().Length == 0)
                    {
                        bSkippedIndex = true;
                    }

                    // an index that is dropped needs no complete definition
                    if (ibmindex.GetActionFlag() != IBMTableBase.ACTION_FLAG.ACTION_FLAG_DROP.ToString())
                    {
                        // An ordinary index needs a column list; an XML index is checked on
                        // pattern, SQL type and XML column instead.
                        if ((null == ibmindex.GetColumns() || ibmindex.GetColumns().Trim().Length == 0) &&
                            (ibmindex.GetIndexType().ToUpper() != "XML INDEX"))
                        {
                            bSkippedIndex = true;
                        }

                        if (ibmindex.GetIndexType().ToUpper() == "XML INDEX")
                        {
                            // All three XML properties are required; any one missing or empty
                            // marks the XML definition incomplete.
                            if (null == ibmindex.GetXmlPattern() || ibmindex.GetXmlPattern().Length == 0)
                            {
                                bSkippedXMLIndex = true;
                            }
                            if (null == ibmindex.GetXmlSqlType() || ibmindex.GetXmlSqlType().Length == 0)
                            {
                                bSkippedXMLIndex = true;
                            }
                            if (null == ibmindex.GetXmlColumn() || ibmindex.GetXmlColumn().Length == 0)
                            {
                                bSkippedXMLIndex = true;
                            }
                        }
                    }

                    // The delimiter is set only while nothing has been generated and is prepended
                    // once at the end, so a non-empty script starts with a terminator and an empty
                    // one stays empty.
                    if (sreturn.Trim().Length == 0)
                    {
                        strDelimiter = m_strtemrminatorNew + "\r\n";
                    }

                    sreturn += GetAlterDDL(obj); 
                }
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

            // The general index error is tested first, so when both kinds of problem occur only
            // this message is raised.
            if (bSkippedIndex == true)
            {
                // The message joins two strings loaded by key through CNLS, each followed by a
                // line break.
                string strMessage = CNLS.loadString("USER_ERROR_INDEX_DEF") + "\r\n";

                strMessage += CNLS.loadString("INDEX_VIEW_USER_ERRORS") + "\r\n";

                // The partial script goes into the exception so the caller can still use the DDL
                // produced so far.
                throw (new VSCreateDDLException(strMessage, sreturn));
            }

            if (bSkippedXMLIndex == true)
            {
                string strMessage = CNLS.loadString("USER_ERROR_XMLINDEX_DEF") + "\r\n";

                strMessage += CNLS.loadString("XMLINDEX_VIEW_USER_ERRORS") + "\r\n";
                throw (new VSCreateDDLException(strMessage, sreturn));
            }

            if (sreturn.Trim().Length > 0)
            {
                // Applied only when some DDL was produced.
                sreturn = strDelimiter + sreturn;
            }

            return sreturn;
        }

        /// <summary>
        /// Get the sql statement for drop object in both current and target databases
        /// </summary>
        /// <param name="listOfDbObjects">List of objects</param>
        /// <returns>string represents the sql statement</returns>
        public override string GenerateDropStatement(List<IIndex> listOfDbObjects)
        {
            if (null == listOfDbObjects)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "GenerateDropStatement");
            }
            string strdelimiter = "";

            // === BUG55847: Added a try/catch block to catch any unexpected exceptions this function throws.
            try
            {
                if (null != listOfDbObjects)
                {
                    foreach (IIndex obj in listOfDbObjects)
                    {
                        // GetDropDDL adds no terminator, so one is appended after each drop;
                        // non-IBMIndex or system-defined entries contribute an empty string.
                        string strDrop = GetDropDDL(obj);
                        if (strDrop.Length > 0)
                        {
                            strdelimiter += strDrop + "\r\n" + m_strtemrminatorNew + "\r\n";
                        }
                    }            
                }
            }
            catch(Exception ex)
            {
                // Any failure inside the loop is rethrown as VSProviderException, with the
                // original kept as the inner exception.
                throw new VSProviderException("GenerateDropStatement failed:", ex);
            }
        

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);
            return strdelimiter;
        }

        /// <summary>
        /// Get the sql statement for create object in both current and target databases
        /// </summary>
        /// <param name="listOfDbObjects">List of objects</param>
        /// <returns>string represents the sql statement</returns>
        public override string GenerateCreateStatement(List<IIndex> listOfDbObjects)
        {
            bool bSkippedIndex = false;
            bool bSkippedXMLIndex = false;
            if (null == listOfDbObjects)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "GenerateCreateStatement");
            }
            string sreturn = "";

            try
            {
                if (null != listOfDbObjects)
                {
                    // The leading terminator depends only on the list having entries, so it is
                    // written even when every entry is later skipped as system-defined.
                    if (listOfDbObjects.Count > 0)
                    {
                        sreturn += "\r\n" + m_strtemrminatorNew + "\r\n";
                    }

                    foreach (IIndex obj in listOfDbObjects)
                    {
                        IBMIndex ibmindex = obj as IBMIndex;

                        if (ibmindex.IsDefinedBySystem())
                        {
                            continue;
                        }

                        if (ibmindex.Name.Trim().Length == 0)
                        {
                            bSkippedIndex = true;
                        }

                        // Unlike the alter path there is no drop exemption, so every non-system
                        // index must have columns unless it is an XML index.
                        if ((null == ibmindex.GetColumns() || ibmindex.GetColumns().Trim().Length == 0) &&
                            (ibmindex.GetIndexType().ToUpper() != "XML INDEX"))
                        {
                            bSkippedIndex = true;
                        }

                        if (ibmindex.GetIndexType().ToUpper() == "XML INDEX")
                        {
                            if (null == ibmindex.GetXmlPattern() || ibmindex.GetXmlPattern().Length == 0)
                            {
                                bSkippedXMLIndex = true;
                            }
                            if (null == ibmindex.GetXmlSqlType() || ibmindex.GetXmlSqlType().Length == 0)
                            {
                                bSkippedXMLIndex = true;
                            }
                            if (null == ibmindex.GetXmlColumn() || ibmindex.GetXmlColumn().Length == 0)
                            {
                                bSkippedXMLIndex = true;
                            }
                        }

                        // Text is generated even for definitions flagged above, so the exception
                        // thrown later can carry it.
                        sreturn += GetCreateDDL(obj); 
                    }
                }
            }
            catch (Exception ex)
            {
                throw new VSProviderException("GenerateCreateStatement failed:", ex);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

            // These exceptions are thrown after the try block, so callers receive
            // VSCreateDDLException itself and not a wrapped VSProviderException.
            if (bSkippedIndex == true)
            {
                string strMessage = CNLS.loadString("USER_ERROR_INDEX_DEF") + "\r\n";
                
                strMessage += CNLS.loadString("INDEX_VIEW_USER_ERRORS") + "\r\n";                

                throw (new VSCreateDDLException(strMessage, sreturn));
            }

            if (bSkippedXMLIndex == true)
            {
                string strMessage = CNLS.loadString("USER_ERROR_XMLINDEX_DEF") + "\r\n";

                strMessage += CNLS.loadString("XMLINDEX_VIEW_USER_ERRORS") + "\r\n";
                throw( new VSCreateDDLException(strMessage, sreturn) );
            }

            return sreturn;
        }

        /// <summary>
        /// Get the drop statement for an index object
        /// </summary>
        /// <param name="obj">IIndex object</param>
        /// <returns>The drop statement including schemaName and name of the object</returns>
        public override string GetDropDDL(IIndex obj)
        {
            if (null == obj)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "GetDropDDL");
            }

            IBMIndex ibmidx = obj as IBMIndex;

            // A non-IBMIndex gives an empty string, and so does a system-defined index below; both
            // add nothing when concatenated by the callers.
            if (null == ibmidx)
            {
                return "";
            }

            if ( ibmidx.IsDefinedBySystem())
            {
                return "";
            }

            //drop index statement
            string sresult = "";

            string name = "";
            string creator = "";

            name = ibmidx.Name;
            creator = ibmidx.GetCreator();
            // Only the bare statement is returned; callers add terminators or delimiters as they
            // need.
            sresult += "DROP INDEX " + QualifiedIdentifier.GetQuotedName(creator, name, null);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

            return sresult;
        }

        /// <summary>
        /// Gets a drop statement for a specific object
        /// this will include any comments needed to update a script file during enlist, the delimiter is appended at the end of the statement
        /// the statement does not include any connection command
        /// </summary>
        /// <param name="dbObject">IIndex object</param>
        /// <returns></returns>
        public override string GetDropSource(IIndex dbObject)
        {
            string tmp = null;

            if (null == dbObject)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "GetDropDDL");
            }

            // Uses the configured statement delimiter, written into tmp by reference, and falls
            // back to @ when GetStmtDelimiter returns false.
            if (!StmtDelimiter.GetStmtDelimiter(ref tmp))
            {
                tmp = "@";
            }

            string sreturn = GetDropDDL(dbObject);

            if (sreturn != null)
            {
                if (sreturn.Length > 0)
                {
                    // The drop is written as a "--" SQL comment line followed by the delimiter on
                    // its own line, for example "-- DROP INDEX <name>", a line break, then "@";
                    // empty drop text is returned unchanged.
                    sreturn = "-- " + sreturn + "\r\n" + tmp + "\r\n";
                }
            }
            return sreturn;
        }

        /// <summary>
        /// Get the create statement for an xml index object
        /// </summary>
        /// <param name="idx">index object which type is property 'XML INDEX'</param>
        /// <returns>an xml index ddl string</returns>
        public string GetCreateForXMLIndexDDL(IBMIndex idx)
        {
            string name = "";
            string creator = "";
            string generateddl = "";
            string xmlusing = "";
            string comments = "";
            string sresult = "";

            name = idx.Name;
            // The index name and table name go through ToUpperSQL97MaybeRegular before quoting,
            // while the creator names are used as they stand.
            name = QualifiedIdentifier.ToUpperSQL97MaybeRegular(name); 

            xmlusing = "";         
            string tableCreator = "";
            tableCreator = idx.GetTableCreator();
            xmlusing = idx.GetTableName();
            xmlusing = QualifiedIdentifier.ToUpperSQL97MaybeRegular(xmlusing) ;

            creator = idx.GetCreator();

            string schemaName = null; 
            string indexName = null;

            // Despite its name, schemaName holds the quoted table name qualified by the table's
            // creator, which follows ON in the statement.
            schemaName = QualifiedIdentifier.GetQuotedName(tableCreator, xmlusing, null);
            indexName = QualifiedIdentifier.GetQuotedName(creator, name, null);

            string uniqueness = "";
            string strXmlColumn = null;
            string strXmlPattern = null;
            string strXmlp = null;
            string strSqlType = null;

            //remove the ()
            strXmlColumn = idx.GetXmlColumn();
            // Every "(" becomes a space and every ")" is dropped, so "(XMLDOC)" becomes " XMLDOC"
            // before new parentheses are put around it.
            strXmlColumn = strXmlColumn.Replace("(", " ");
            strXmlColumn = strXmlColumn.Replace(")", "");

            strXmlp = idx.GetXmlPattern();
            strXmlPattern = idx.GetXmlNamespace();
            strSqlType = idx.GetXmlSqlType();

            // A non-empty namespace becomes a "declare namespace ...;" prolog placed just before
            // the pattern, inside the same quoted XMLPATTERN string.
            if (strXmlPattern.Trim().Length > 0)
            {
                strXmlPattern = "declare namespace " + strXmlPattern + ";";
            }

            if (idx.IsUnique())
            {
                uniqueness = " UNIQUE ";
            }
            
            // Unlike an ordinary CREATE, the XML statement begins with its own terminator, which
            // separates it from whatever text came before it.
            generateddl = "\r\n" + m_strtemrminatorNew + "\r\n";

            // Produces CREATE [UNIQUE] INDEX <index> ON <table>( <column>) GENERATE KEY USING
            // XMLPATTERN '<prolog><pattern>' AS SQL <type>, followed by the terminator.
            generateddl += "CREATE " + uniqueness + " INDEX " + indexName + " ON " +
            schemaName + "(" + strXmlColumn + ")  GENERATE KEY USING XMLPATTERN '" + strXmlPattern + strXmlp + "' AS SQL " +
            strSqlType + m_strtemrminatorNew;

            //comments
            comments = "";

            comments = GetComments(idx);

            // The terminator is added only when a COMMENT statement exists; a null result from
            // GetComments adds nothing to the concatenation.
            if (comments != null && comments.Trim().Length > 0)
            {
                comments += m_strtemrminatorNew;
            }

            sresult = generateddl + comments + "\r\n";


            return sresult;
        }


        /// <summary>
        /// Get the create statement for an index object
        /// </summary>
        /// <param name="obj">IIndex object</param>
        /// <returns>an index ddl string</returns>
        public override string GetCreateDDL(IIndex obj)
        {
            if (null == obj)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "GetCreateDDL");
            }

            string sreturn = "";

            IBMIndex ibmidx = obj as IBMIndex;

            if (null == ibmidx)
            {
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);
                return sreturn;
            }

            // The XML check comes before the system-defined check, so XML indexes are always
            // routed to GetCreateForXMLIndexDDL and never reach the system-defined return below.
            if (ibmidx.GetIndexType().ToUpper() == "XML INDEX")
            {
                sreturn = GetCreateForXMLIndexDDL(ibmidx);
                return sreturn;
            }

            if ( ibmidx.IsDefinedBySystem())
            {
                return "";
            }

            string name = "";
            string creator = "";
            string tableName = "";

            string tableQtr = null;

            name = ibmidx.Name;
            creator = "";
            tableQtr = "";
            tableName = ibmidx.GetTableName();
            tableQtr = ibmidx.GetTableCreator();
            creator = ibmidx.GetCreator();

            string fullSchemaName = null; 
            string fullIndexName = null;

            fullSchemaName = QualifiedIdentifier.GetQuotedName(tableQtr, tableName, null);
            fullIndexName = QualifiedIdentifier.GetQuotedName(creator, name, null);

            string dq = "";

            dq = ibmidx.GetColumns();

            //remove the ()
            dq = dq.Replace("(", " ");
            dq = dq.Replace(")", "");

            string comment = "";
            string uniqueness = "";
            string clustering = "";
            string pctfree = "";
            string strMINPCTUSED = "";
            string reverse_scan = "";
            bool isDB2VersionOnOrLater = false;

            // DB2 LUW servers get CLUSTER, reverse-scan, PCTFREE and MINPCTUSED clauses; other
            // servers only get PCTFREE and CLUSTER, and only where the index reports support for
            // them.
            if (ibmidx.IsDB2LUW())
            {
                if (ibmidx.IsClustered())
                {
                    clustering = " CLUSTER ";
                }

                if (null != m_conn)
                {
                    //has to check db2 LUW version
                    isDB2VersionOnOrLater = false;
                    // A failed feature query is swallowed and leaves the flag false, so ALLOW
                    // REVERSE SCANS is simply left out.
                    try
                    {
                        isDB2VersionOnOrLater = m_conn.ListOfFeatures.IsFeatureSupported(ProviderFeature.IndexByReverseScanSpec);
                    }
                    catch
                    {
                    }

                    // ALLOW is written only when the server supports the clause and scans are not
                    // disallowed.
                    if (isDB2VersionOnOrLater && ibmidx.IsReverseScanDisallowed() == false)
                    {
                        reverse_scan = " ALLOW REVERSE SCANS ";
                    }

                    // DISALLOW is written whenever scans are disallowed, whatever the feature
                    // query returned, but only when a connection exists.
                    if (ibmidx.IsReverseScanDisallowed())
                    {
                        reverse_scan = " DISALLOW REVERSE SCANS ";
                    }
                }

                if (null != ibmidx.GetPCTFREE())
                {
                    if (ibmidx.GetPCTFREE().Trim().Length > 0)
                    {
                        // The stored value is inserted as-is; for "10" the clause is " PCTFREE 10
                        // ".
                        pctfree = " PCTFREE " + ibmidx.GetPCTFREE() + " ";
                    }
                }

                if (null != ibmidx.GetMINPCTUSED())
                {
                    if (ibmidx.GetMINPCTUSED().Trim().Length > 0)
                    {
                        strMINPCTUSED = " MINPCTUSED " + ibmidx.GetMINPCTUSED();
                    }
                }
            }
            else
            {
                if (ibmidx.SupportsPCTFREE() && null != ibmidx.GetPCTFREE())
                {
                    if (ibmidx.GetPCTFREE().Trim().Length > 0)
                    {
                        pctfree = " PCTFREE " + ibmidx.GetPCTFREE() + " ";
                    }
                }

                if (ibmidx.SupportsCluster() && ibmidx.IsClustered())
                {
                    clustering = " CLUSTER ";
                }
            }

            if (ibmidx.IsUnique())
            {	
                uniqueness = " UNIQUE ";
            }

            // With unique, clustered and PCTFREE 10 this yields "CREATE  UNIQUE  INDEX <index> ON
            // <table>( C1) CLUSTER  PCTFREE 10 ", then a line break and the terminator; the extra
            // spaces come from the padded clause strings.
            sreturn = "CREATE " + uniqueness + " INDEX " + fullIndexName + " ON " +
            fullSchemaName + "(" + dq + ") " + clustering + pctfree + strMINPCTUSED + reverse_scan + "\r\n" + m_strtemrminatorNew;
            comment = "";

            comment = GetComments(ibmidx);
            if (comment != null && comment.Trim().Length > 0)
            {
                comment += m_strtemrminatorNew;
            }
            // A line break always follows, whether or not a comment was added.
            sreturn += (comment + "\r\n");

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

            return sreturn;
        }
    }
}
