/*
 * Builds, for each table in an XML object description, the SELECT, INSERT, UPDATE and DELETE text
 * and the DB2 command and data adapter setup. In simulated mode it emits that setup as source code
 * through the code bridge; in live mode it sets up command and adapter objects and puts them in
 * the component tray. DoGenerateCode walks the TABLE nodes and sets m_currentTopLevelNode for each
 * one. It then calls InternalVarInitializer, whose property setters derive the table name, key and
 * not-null lists and the select and insert text from that node, and then builds the update and
 * delete text. Statements use positional "?" markers, so parameters are added in marker order:
 * insert columns, then update SET columns, then Original_ WHERE values.
 */
namespace IBM.Data.Tools.db2vcmui.nongui
{
    using System;
    using System.Collections;
    using System.ComponentModel.Design;
    using IBM.Data.DB2;
    using IBM.Data.Tools.db2vcmui.gui;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.Utilities.Common;
    using  Microsoft.VisualStudio.Shell;

    /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="IBMDB2CodeGenTable"]/*'/>
    public class IBMDB2CodeGenTable : IBMDB2CodeGenCore
    {
        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="IBMDB2CodeGenTable"]/constructor/constructor[@name="GenericConstructor"]/*'/>
        public IBMDB2CodeGenTable() : base()
        {
            CodeGenClassType = IBMDB2CodeGenCore.CodeGenType.TABLE;
        }

        #region GenericVariables

        /// <summary>
        /// Statement text for the current table; the select and insert setters build their text
        /// when given null, while the update and delete setters store whatever DoGenerateCode
        /// assigns.
        /// </summary>
        private string m_SQLSelectStatement;
        private string m_SQLInsertStatement;
        private string m_SQLUpdateStatement;
        private string m_SQLDeleteStatement;

        /// <summary>
        /// Primary-key column nodes keyed by trimmed KEYSEQ text; a column whose KEYSEQ is missing,
        /// blank or "0" is not in this list.
        /// </summary>
        private SortedList m_pkNodeList;
        /// <summary>
        /// Columns whose NULLS value is present and not "Y", keyed by formatted column name;
        /// refilled as a side effect of GetThePrimarykeyColumns.
        /// </summary>
        private SortedList m_notNullables;
        /// <summary>
        /// Insertable column nodes keyed by int 0, 1, 2 ... in document order, which is also the
        /// order of the "?" markers in the INSERT text.
        /// </summary>
        private SortedList m_chosenInsertedNodes;
        private string m_tableName;
        #endregion GenericVariables

        #region GenericProperties

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="ChosenInsertedColumns"]/*'/>
        protected virtual System.Collections.SortedList ChosenInsertedColumns
        {
            get
            {
                return m_chosenInsertedNodes;
            }
            set
            {
                m_chosenInsertedNodes = value;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="TableName"]/*'/>
        protected string TableName
        {
            get
            {
                return m_tableName;
            }
            set
            {
                // Null means derive the name from the current TABLE node: the formatted TABSCHEMA
                // (trimmed first), a dot, then the formatted TABNAME (not trimmed), so
                // m_currentTopLevelNode must be set before this runs.
                if (value == null)
                {
                    string schemaName = Utilities.FormatModelIdentifier((Utilities.GetChildNodeToString(m_currentTopLevelNode,"TABSCHEMA")).Trim());
                    value = schemaName + "." + Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(m_currentTopLevelNode,"TABNAME"));
                }

                m_tableName = value;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="ConnectionString"]/*'/>
        public override string ConnectionString
        {
            get
            {
                return CodeGenConnectionObj.ConnectionString;
            }
            // Assignments are discarded; the getter reads from CodeGenConnectionObj.
            set
            {
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="DBConnectionName"]/*'/>
        public override string DBConnectionName
        {
            get
            {
                // With no connection object this returns null instead of throwing.
                if (CodeGenConnectionObj != null)
                {
                    return CodeGenConnectionObj.DBConnectionName;
                }

                return null;
            }
            set
            {
            }
        }

        #endregion GenericProperties

        #region GenericMethods

        /// <include file='../../../../vscode/ide/Microsoft/Microsoft.VisualStudio.Data.Tools.Design/IBM.Data.Tools.db2vcmui.nongui/IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="InternalVarInitializer"]/*'/>
        protected override void InternalVarInitializer(IBMVSCodeBridge vsCodeBridge)
        {
            // Base initialization runs first; the resets below then rebuild per-table state from
            // m_currentTopLevelNode, which the caller sets before each call.
            base.InternalVarInitializer(vsCodeBridge);

            ChosenInsertedColumns = null;
            // This must come before the select and insert statements, which embed TableName.
            TableName = null;
            // Cleared before PrimaryKeyNodeList is rebuilt, because GetThePrimarykeyColumns
            // refills this list; swapping the two lines would leave it null.
            NotNullableNodeList = null;
            PrimaryKeyNodeList = null;

            DraggedColumns = null;
            // Null makes these two setters build the select and insert text, and the insert build
            // refills the chosen insert columns cleared above. The update and delete setters just
            // store null until DoGenerateCode assigns the built text.
            SQLSelectStatement = null;
            SQLInsertStatement = null;
            SQLUpdateStatement = null;
            SQLDeleteStatement = null;
            if(LiveObjectCreation == true)
                DB2DataAdapterCmnd = null;
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="SelectCommandVarName"]/*'/>
        protected virtual string SelectCommandVarName
        {
            get
            {
                // The name is the default select variable name followed by NumGenID; the other
                // four name properties use the same pattern, so all five share one suffix.
                return IBMDB2CodeGenCore.DEFAULT_SELECT_VAR_NAME + NumGenID;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="InsertCommandVarName"]/*'/>
        protected virtual string InsertCommandVarName
        {
            get
            {
                return IBMDB2CodeGenCore.DEFAULT_INSERT_VAR_NAME + NumGenID;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="UpdateCommandVarName"]/*'/>
        protected virtual string UpdateCommandVarName
        {
            get
            {
                return IBMDB2CodeGenCore.DEFAULT_UPDATE_VAR_NAME + NumGenID;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="DeleteCommandVarName"]/*'/>
        protected virtual string DeleteCommandVarName
        {
            get
            {
                return IBMDB2CodeGenCore.DEFAULT_DELETE_VAR_NAME + NumGenID;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="DataAdapterVarName"]/*'/>
        protected virtual string DataAdapterVarName
        {
            get
            {
                return IBMDB2CodeGenCore.DEFAULT_DATAADAPTER_VAR_NAME + NumGenID;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="OkToSelect"]/*'/>
        protected virtual bool OkToSelect(System.Xml.XmlNode nd, string cName)
        {
            // Every column is selected here; an override must accept at least one column, because
            // the trailing-comma trim below needs a non-null list.
            return true;
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="ConstructTheSQLSelectStatement"]/*'/>
        protected virtual string ConstructTheSQLSelectStatement()
        {
            try
            {
                // Columns are taken in document order from COLUMNS/COLUMN under the current TABLE
                // node.
                System.Xml.XmlNodeList columnNodes = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

                // With no column nodes, the default select text is used instead of an empty column
                // list.
                if (columnNodes == null || columnNodes.Count==0)
                    return IBMDB2CodeGenCore.DEFAULT_SELECT_STATEMENT;

                string stmnt = "SELECT ";
                string cNameWithComma = null;
                string cName;

                foreach (System.Xml.XmlNode nd in columnNodes)
                {

                    cName = Utilities.FormatModelIdentifier(nd.SelectSingleNode("COLNAME").InnerText.Trim());

                    if (OkToSelect(nd, cName))
                    {
                        // Each accepted name is followed by ", " and the last two characters are
                        // cut after the loop, so columns ID and NAME give "SELECT ID, NAME FROM "
                        // plus TableName.
                        cNameWithComma = cNameWithComma + cName + ", ";
                    }
                }

                stmnt = stmnt + cNameWithComma.Substring(0, cNameWithComma.Length-2);

                stmnt = stmnt + " FROM "+ TableName;

                return stmnt;
            }
            catch (Exception except)
            {
                // The exception's message text is returned in place of a statement, so callers get
                // a string either way.
                return except.Message;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="IsColumnAnIdentityColumn"]/*'/>
        protected virtual bool IsColumnAnIdentityColumn(System.Xml.XmlNode nd)
        {
            // A column counts as identity only when its IDENTITY text, upper-cased invariantly, is
            // exactly "Y"; "y" matches, while a missing node or any other text does not.
            System.Xml.XmlNode keySeqNode = nd.SelectSingleNode("IDENTITY");

            if ((keySeqNode != null) )
            {
                string idColVal = keySeqNode.InnerText;
                if (idColVal != null && idColVal.Trim().Length != 0 && idColVal.ToUpperInvariant().Equals("Y"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="DraggedColumns"]/*'/>
        protected virtual System.Collections.SortedList DraggedColumns
        {
            get
            {
                // This class has no dragged columns: the getter returns null and the setter
                // ignores its value.
                return null;
            }
            set
            {
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="GetThePrimarykeyColumns"]/*'/>
        protected virtual SortedList GetThePrimarykeyColumns()
        {
            SortedList keySeqList = new SortedList();
            // The not-nullable list is rebuilt here as a side effect, so any caller of this method
            // also resets it.
            NotNullableNodeList = new SortedList();
            System.Xml.XmlNodeList columnNodes = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

            if (columnNodes == null || columnNodes.Count==0)
            {
                // An empty table yields an empty key list, and the not-nullable list stays empty.
                return keySeqList;
            }

            System.Xml.XmlNode keySeqNode;
            String keySeq;

            string temp1;
            string cName;
            string[] args;

            foreach (System.Xml.XmlNode nd in columnNodes)
            {
                cName = Utilities.FormatModelIdentifier(nd.SelectSingleNode("COLNAME").InnerText.Trim());
                temp1 = Utilities.GetChildNodeToString(nd, "NULLS");

                // A missing NULLS value leaves the column out; only a present value other than "Y"
                // marks it as not nullable.
                if (temp1 != null)
                {
                    if(!temp1.Equals("Y"))
                    {
                        NotNullableNodeList.Add(cName, nd);
                    }
                }

                keySeqNode = nd.SelectSingleNode("KEYSEQ");

                if (keySeqNode != null)
                {
                    keySeq = keySeqNode.InnerText.Trim();
                    // KEYSEQ "0" or blank means the column is not part of the key; any other value
                    // becomes the list key, e.g. "1" and "2" for a two-column key.
                    if (keySeq != null && keySeq.Length != 0 && !keySeq.Equals("0"))
                    {
                        try
                        {
                            // SortedList.Add throws on a duplicate key, so a second column with
                            // the same KEYSEQ lands in the catch: the client is told which column
                            // clashed, and that column is left out of the key list.
                            keySeqList.Add(keySeq, nd);
                        }
                        catch (Exception)
                        {
                            args = new string[1];
                            args[0] = Utilities.FormatModelIdentifier(nd.SelectSingleNode("COLNAME").InnerText.Trim());
                            temp1 = CNLS.loadString("CODEGEN_DUP_COL_KEYSEQ_VALUE", args);
                            NotifyTheClient(DB2CodeGenManager.CodeGenStatus.INTERNAL_DUP_COL_KEYSEQ_VALUE, temp1, ObjectDescription);
                        }
                    }
                }
            }
            return keySeqList;
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="ConstructTheSQLInsertStatement"]/*'/>
        protected virtual string ConstructTheSQLInsertStatement()
        {
            try
            {
                // Reset on each build so the insert parameters generated later match exactly the
                // columns in this statement.
                m_chosenInsertedNodes = new SortedList();
                string tableName = TableName;


                // With no table name, the client is notified and the default select text stands in
                // for the insert text.
                if (TableName == null || TableName.Length == 0)
                {
                    string[] args = new string[1]; //for no table name specified
                    args[0] = IBMDB2CodeGenCore.DEFAULT_SELECT_STATEMENT;
                    string tempStr = CNLS.loadString("CODEGEN_NO_TABLE_NAME", args);
                    NotifyTheClient(DB2CodeGenManager.CodeGenStatus.INTERNAL_NO_TABLE_NAME, tempStr, ObjectDescription);
                    return IBMDB2CodeGenCore.DEFAULT_SELECT_STATEMENT;
                }

                string stmnt1 = "INSERT INTO  " + tableName + " (";

                string stmnt2 = null;

                System.Xml.XmlNodeList columnNodes = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

                string stmnt3 = "VALUES (";

                String cName;

                string stmnt4=null;
                int i=0;

                foreach (System.Xml.XmlNode nd in columnNodes)
                {
                    cName = Utilities.FormatModelIdentifier(nd.SelectSingleNode("COLNAME").InnerText.Trim());

                    // Each accepted column adds its name to the column list, a "?" to the values
                    // list and its node under the next int key; e.g. ID (identity), A and B give
                    // "(A, B) VALUES (?, ?)" with key 0 for A and key 1 for B.
                    if (OkToInsert(nd, cName))
                    {
                        stmnt2 = stmnt2 + cName + ", ";
                        stmnt4 += "?, ";
                        m_chosenInsertedNodes.Add(i++, nd);
                    }
                }


                // Nothing was accepted: if columns exist, OkToInsert rejected all of them,
                // otherwise the table had none. Either way the client is notified and a single
                // space is returned as the insert text.
                if (stmnt2 == null)
                {
                    string ErrorKey_1;
                    if(columnNodes.Count != 0)
                        ErrorKey_1 = "CODEGEN_ALL_IDENTITY_I_COLUMNS"; //can only happen for inserts
                    else
                        ErrorKey_1 = "CODEGEN_NO_COLUMNS_I";

                    string[] args = new string[1]; //for no columns
                    args[0] = TableName;
                    string tempStr1 = CNLS.loadString(ErrorKey_1, args);
                    NotifyTheClient(DB2CodeGenManager.CodeGenStatus.TABLE_HAS_NO_COLUMNS, tempStr1, ObjectDescription);
                    stmnt1 = stmnt1 + ") VALUES ()";
                    return " ";
                }

                // Both lists drop their trailing ", " before their parentheses are closed.
                stmnt1 = stmnt1 + stmnt2.Substring(0, stmnt2.Length-2);
                stmnt3 = stmnt3 + stmnt4.Substring(0, stmnt4.Length-2) + ")";

                stmnt1 = stmnt1 + ") " + stmnt3;

                return stmnt1;
            }
            catch (Exception except)
            {
                return except.Message;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="OkToInsert"]/*'/>
        protected virtual bool OkToInsert(System.Xml.XmlNode col, string cName)
        {
            // Identity and ROWID columns are kept out of INSERT; the type name is trimmed and
            // upper-cased before the comparison.
            string columnType = col.SelectSingleNode("TYPENAME").InnerText;
            if (columnType != null)
            {
                columnType = columnType.Trim().ToUpperInvariant();
            }

            if (IsColumnAnIdentityColumn(col) || columnType.Equals(IBMDB2DataType.SQL_TYPE_ROWID)
            )//e.g. not ok to insert rowid column
            {
                return false;
            }
            return true;

        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="ValidColTypeForUpdate"]/*'/>
        protected bool validColTypeForUpdate(System.Xml.XmlNode nd)
        {
            // Decides whether a column can be compared in a WHERE clause. Types mapping to
            // LongVarChar, LongVarGraphic or LongVarBinary, plus DBCLOB, CLOB, BLOB and
            // VARGRAPHIC, give false, as does a missing type name.
            string columnType = Utilities.GetChildNodeToString(nd, "TYPENAME");
            if (columnType != null)
            {
                columnType = columnType.Trim().ToUpperInvariant();
            }

            bool ok = true;
            DB2Type dType = IBMDB2DataType.GetIBMDataDB2EquivalentDtypeEnum(columnType);
            if((dType.Equals(DB2Type.LongVarChar)) ||
               (dType.Equals(DB2Type.LongVarGraphic)) ||
               (dType.Equals(DB2Type.LongVarBinary)))
            {
                ok = false;
            }

            if (columnType != null && (!columnType.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB)) &&
                (!columnType.Equals(IBMDB2DataType.SQL_TYPE_CLOB)) && (!columnType.Equals(IBMDB2DataType.SQL_TYPE_BLOB)) &&
                (!columnType.Equals(IBMDB2DataType.SQL_TYPE_VARGRAPHIC)))
            {
                return ok;
            }
            return false;
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="FormulateTheNullColumnClause"]/*'/>
        protected virtual string FormulateTheNullColumnClause(System.Xml.XmlNode col, string eq)
        {
            string nullable = Utilities.GetChildNodeToString(col, "NULLS");
            string keyseq   = Utilities.GetChildNodeToString(col, "KEYSEQ");

            // A nullable, comparable column gets a clause that matches either an equal value or a
            // null original. It holds two "?" markers, which is why DoGenerateCode adds a second
            // Original_ parameter with suffix "1" for each nullable column.
            if((nullable.Equals("Y")) && validColTypeForUpdate(col))
            {
                string cName = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(col, "COLNAME"));
                IBMDB2Param param = new IBMDB2Param(col);
                // The CAST gives the standalone marker the column's formal data type description
                // from IBMDB2Param.
                string dTypeFormalDesc = param.GetDataTypeFormalDesc(true, false);

                return "(" + cName + eq + " ? OR CAST(? as "+dTypeFormalDesc+") IS NULL AND " + cName + " IS NULL)";
            }
            else
            {
                // Non-nullable or non-comparable columns get null, and the caller then builds a
                // plain one-marker comparison.
                return null;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="OkToUpdate"]/*'/>
        protected virtual bool OkToUpdate(System.Xml.XmlNode nd, string cName)
        {
            // Unlike OkToInsert, a missing TYPENAME here means the column is not updated.
            string columnType = Utilities.GetChildNodeToString(nd, "TYPENAME");

            if (columnType != null)
            {
                columnType = columnType.Trim().ToUpperInvariant();
            }

            //e.g. not ok to update identity column :identity columns are not updatable in DB2
            //e.g. not ok to update rowid column :We dont support updates on them
            if ((IsColumnAnIdentityColumn(nd) || columnType == null || columnType.Equals(IBMDB2DataType.SQL_TYPE_ROWID))
            )
            {
                return false;
            }

            return true;
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="constructTheUpdateStmnt"]/*'/>
        protected virtual string ConstructTheUpdateStmnt(out SortedList updateColNodes, out string whereStmntAll)
        {
            // Both outs are set first, so callers get an empty list and a null clause even on the
            // early returns.
            updateColNodes = new SortedList();
            whereStmntAll = null;

            try
            {
                string tableName = TableName;


                // A null table name notifies the client and returns null, leaving whereStmntAll
                // null.
                if (tableName == null)
                {
                    string[] args = new string[1]; //for no table name specified
                    args[0] = CNLS.loadString("CODEGEN_EMPTY_STRING");
                    string tempStr =  CNLS.loadString("CODEGEN_NO_TABLE_NAME", args);
                    NotifyTheClient(DB2CodeGenManager.CodeGenStatus.INTERNAL_NO_TABLE_NAME, tempStr, ObjectDescription);
                    return null;
                }

                string stmnt = "UPDATE " + tableName + " SET ";
                string updateColClause = null;
                string whereClauseAll = null;

                System.Xml.XmlNodeList columnNodes = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

                string whereClause;
                string cName;

                string temp1;
                string nullClause;
                int i=0;
                // Each column feeds two separate lists: the SET list if OkToUpdate accepts it, and
                // the all-columns WHERE list if its type is comparable.
                foreach (System.Xml.XmlNode nd in columnNodes)
                {
                    cName = Utilities.FormatModelIdentifier(nd.SelectSingleNode("COLNAME").InnerText.Trim());
                    temp1 = Utilities.GetChildNodeToString(nd, "TYPENAME");

                    string eq = " = ";

                    bool addToNullClause = true;
                    // A column with an empty or missing TYPENAME skips this check and stays in the
                    // WHERE list.
                    if (temp1 != null && temp1.Trim().Length != 0)
                    {
                        if (!validColTypeForUpdate(nd))
                        {
                            addToNullClause = false;
                            eq = " like ";
                        }
                    }

                    if (OkToUpdate(nd, cName))
                    {
                        // updateColNodes keys are 0, 1, 2 ... in document order, matching the SET
                        // markers; DoGenerateCode adds update parameters in this order, before any
                        // WHERE parameters.
                        updateColNodes.Add(i++, nd);
                        updateColClause = updateColClause + cName + " = ?, ";
                    }

                    if (addToNullClause == false)
                        continue;

                    // Nullable columns get the two-marker clause and the rest a single comparison;
                    // each piece ends with " AND ".
                    nullClause = FormulateTheNullColumnClause(nd, eq);
                    if (nullClause == null)
                        nullClause = "(" + cName + eq + " ?)";

                    nullClause += " AND ";
                    whereClauseAll += nullClause;
                    
                }

                // Cutting four characters from the trailing " AND " leaves one space at the end.
                // Example: ID (identity, not null) and NAME (nullable VARCHAR) give one SET marker
                // for NAME, plus WHERE markers 1 for ID and 2 for NAME, four in all.
                whereClauseAll = whereClauseAll.Substring(0, whereClauseAll.Length-4);

                whereStmntAll = whereClauseAll;

                // No column was accepted for SET: the client is notified and a single space is
                // returned, though whereStmntAll already holds the all-columns clause for the
                // DELETE.
                if (updateColClause == null)
                {
                    string ErrorKey_1;

                    if(columnNodes.Count!= 0)
                        ErrorKey_1 = "CODEGEN_ALL_IDENTITY_COLUMNS"; //can only happen for updates .
                    else
                        ErrorKey_1 = "CODEGEN_NO_COLUMNS_U";

                    string[] args = new string[1]; //for no columns
                    args[0] = TableName;
                    string tempStr1 = CNLS.loadString(ErrorKey_1, args);
                    NotifyTheClient(DB2CodeGenManager.CodeGenStatus.TABLE_HAS_NO_COLUMNS, tempStr1, ObjectDescription);
                    return " ";
                }

                stmnt = stmnt + updateColClause.Substring(0, updateColClause.Length-2);

                // The option is read again in DoGenerateCode; both reads must agree, or the WHERE
                // markers and the generated Original_ parameters will not line up.
                if (UserOptionForUsingPrimaryKeys)
                {
                    whereClause = PrimaryKeyWhereClause();
                }
                else
                {
                    whereClause = null;
                }

                //if no PKeys present, then where clause need to have ALL columns
                if (whereClause == null)
                {
                    stmnt = stmnt + " WHERE " + whereClauseAll;
                }
                else
                {
                    stmnt = stmnt + " WHERE " + whereClause;
                    // With keys in use, the out clause switches to the key clause, so the caller's
                    // DELETE uses the same condition.
                    whereStmntAll = whereClause;
                }

                return stmnt;
            }
            catch (Exception except)
            {
                return except.Message;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="primaryKeyWhereClause"]/*'/>
        protected virtual string PrimaryKeyWhereClause()
        {
            // Keys are looked up as "1" through Count, so the KEYSEQ values must be exactly 1..n;
            // keys "1" and "2" on columns A and B give "(A= ?) AND (B= ?) ", with a trailing space
            // after the trim.
            SortedList keyList = PrimaryKeyNodeList;

            // No key columns returns null, which the update builder treats as "compare all
            // columns".
            if (keyList == null || keyList.Count==0)
                return null;

            int k = 1;
            string whereClausePKeys = null;

            while(k <= keyList.Count)
            {
                System.Xml.XmlNode nd = (System.Xml.XmlNode) keyList[k.ToString()];
                string cName = Utilities.FormatModelIdentifier(nd.SelectSingleNode("COLNAME").InnerText);
                whereClausePKeys = whereClausePKeys + "(" + cName + "= ?) AND ";
                k++;
            }

            if(whereClausePKeys != null)
            {
                whereClausePKeys = whereClausePKeys.Substring(0, whereClausePKeys.Length-4);
            }

            return whereClausePKeys;
        }

        #endregion GenericMethods

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="SQLSelectStatement"]/*'/>
        public virtual string SQLSelectStatement
        {
            get
            {
                return m_SQLSelectStatement;
            }
            set
            {
                // Null means build from the current table; any other value is stored as given.
                if(value == null)
                {
                    value = ConstructTheSQLSelectStatement();
                }

                m_SQLSelectStatement = value;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="PrimaryKeyNodeList"]/*'/>
        protected virtual SortedList PrimaryKeyNodeList
        {
            get
            {
                return m_pkNodeList;
            }
            set
            {
                // Null rebuilds the list from the current table and, as a side effect, replaces
                // NotNullableNodeList.
                if(value == null)
                {
                    value = GetThePrimarykeyColumns();
                }

                m_pkNodeList = value;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="NotNullableNodeList"]/*'/>
        protected virtual SortedList NotNullableNodeList
        {
            get
            {
                return m_notNullables;
            }
            set
            {
                m_notNullables = value;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="SQLInsertStatement"]/*'/>
        protected virtual string SQLInsertStatement
        {
            get
            {
                return m_SQLInsertStatement;
            }
            set
            {
                // Null builds the INSERT text, which also refills ChosenInsertedColumns.
                if(value == null)
                {
                    value = ConstructTheSQLInsertStatement();
                }

                m_SQLInsertStatement = value;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="SQLUpdateStatement"]/*'/>
        protected virtual string SQLUpdateStatement
        {
            get
            {
                return m_SQLUpdateStatement;
            }
            // Stored as given, with no rebuild on null; DoGenerateCode assigns the built text
            // before simulated or live generation reads it.
            set
            {
                m_SQLUpdateStatement = value;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="SQLDeleteStatement"]/*'/>
        protected virtual string SQLDeleteStatement
        {
            get
            {
                return m_SQLDeleteStatement;
            }
            set
            {
                m_SQLDeleteStatement = value;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="TopLevelNodeName"]/*'/>
        public override string TopLevelNodeName
        {
            get
            {
                return IBMDB2CodeGenCore.TABLE_TOP_LEVEL_NODE_NAME;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="WriteTheXMLElementHeader"]/*'/>
        protected virtual void WriteTheXMLElementHeader()
        {
            // Opens the table element and writes its TABNAME; in simulated mode DoGenerateCode
            // closes it with WriteEndElement.
            WriteStartElement(TopLevelNodeName);
            WriteElementString("TABNAME", TableName);
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="ObjectsXPath"]/*'/>
        protected override string ObjectsXPath
        {
            get
            {
                // TABLE nodes are selected under the object description;
                // TakeCareOfTheComponentTray relies on the grandparent of each match being the
                // DATACONNECTION element.
                return "DATACONNECTION/TABLES/TABLE";
            }
        }

        /// <summary>
        /// Emits the source for one table: private declarations for four DB2Command members and one
        /// DB2DataAdapter, their initializers, then CommandText and Connection setters for each
        /// command. It reads SQLUpdateStatement and SQLDeleteStatement, so DoGenerateCode must
        /// assign them first.
        /// </summary>
        private void _DoGenerateSimulatedCode(IBMVSCodeBridge vsCodeBridge, System.Xml.XmlNode objDesc)
        {
            WriteTheXMLElementHeader();
            string comment = GetAComment("CODEGEN_SETUP_VARIABLES", TableName, DBConnectionName);
            // Only the first declaration in each group carries the comment; the others pass null.
            vsCodeBridge.AddVariableDeclStmnt(SelectCommandVarName, "IBM.Data.DB2.DB2Command",comment,EnvDTE.vsCMAccess.vsCMAccessPrivate.ToString());
            vsCodeBridge.AddVariableDeclStmnt(InsertCommandVarName, "IBM.Data.DB2.DB2Command",null,EnvDTE.vsCMAccess.vsCMAccessPrivate.ToString());
            vsCodeBridge.AddVariableDeclStmnt(UpdateCommandVarName, "IBM.Data.DB2.DB2Command",null,EnvDTE.vsCMAccess.vsCMAccessPrivate.ToString());
            vsCodeBridge.AddVariableDeclStmnt(DeleteCommandVarName, "IBM.Data.DB2.DB2Command",null,EnvDTE.vsCMAccess.vsCMAccessPrivate.ToString());

            comment = GetAComment("CODEGEN_DATA_ADATPER_CMND", TableName, DBConnectionName);
            vsCodeBridge.AddVariableDeclStmnt(DataAdapterVarName, "IBM.Data.DB2.DB2DataAdapter",comment,EnvDTE.vsCMAccess.vsCMAccessPrivate.ToString());

            comment = GetAComment("CODEGEN_INITIALIZERS", TableName, DBConnectionName);

            vsCodeBridge.AddInitializerStatement(vsCodeBridge.LocalVarPrefix + SelectCommandVarName,"IBM.Data.DB2.DB2Command",comment,null);
            vsCodeBridge.AddInitializerStatement(vsCodeBridge.LocalVarPrefix + InsertCommandVarName,"IBM.Data.DB2.DB2Command",null,null);
            vsCodeBridge.AddInitializerStatement(vsCodeBridge.LocalVarPrefix + UpdateCommandVarName,"IBM.Data.DB2.DB2Command",null,null);
            vsCodeBridge.AddInitializerStatement(vsCodeBridge.LocalVarPrefix + DeleteCommandVarName,"IBM.Data.DB2.DB2Command",null,null);
            vsCodeBridge.AddInitializerStatement(vsCodeBridge.LocalVarPrefix + DataAdapterVarName,"IBM.Data.DB2.DB2DataAdapter",null,null);

            // The leading line break puts a blank line before each command's setup block in the
            // generated source.
            comment = "\r\n" + GetAComment("GENCODE_SETTING_UP_SELECT", TableName, DBConnectionName);
            // CommandText is set from the statement text with SIMPLE assignment, and Connection
            // from the prefixed connection variable name with COMPLEX assignment; the same pair
            // repeats for each command.
            string[] args = new string[2]{SQLSelectStatement, IBMVSCodeBridge.IBMVSAssignType.SIMPLE.ToString()};
            string[] arg2 = new string[2]{vsCodeBridge.LocalVarPrefix + CodeGenConnectionObj.Name, IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString()};
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + SelectCommandVarName,"CommandText",comment,args,IBMVSCodeBridge.IBMVSAssignType.SIMPLE.ToString());
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + SelectCommandVarName,"Connection",null,arg2,IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString());

            comment = "\r\n" + GetAComment("GENCODE_SETTING_UP_INSERT", TableName, DBConnectionName);

            string[] args1 = new string[2]{SQLInsertStatement, IBMVSCodeBridge.IBMVSAssignType.SIMPLE.ToString()};
            string[] lastRefVar1 = new string[2]{vsCodeBridge.LocalVarPrefix + CodeGenConnectionObj.Name, IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString()};
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + InsertCommandVarName,"CommandText",comment,args1,IBMVSCodeBridge.IBMVSAssignType.SIMPLE.ToString());
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + InsertCommandVarName,"Connection",null,lastRefVar1,IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString());

            comment = "\r\n" + GetAComment("GENCODE_SETTING_UP_UPDATE", TableName, DBConnectionName);

            string[] args2 = new string[2]{SQLUpdateStatement, IBMVSCodeBridge.IBMVSAssignType.SIMPLE.ToString()};

            string[] arg3 = new string[2]{vsCodeBridge.LocalVarPrefix + CodeGenConnectionObj.Name, IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString()};
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + UpdateCommandVarName,"CommandText",comment,args2,IBMVSCodeBridge.IBMVSAssignType.SIMPLE.ToString());
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + UpdateCommandVarName,"Connection",null,arg3,IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString());

            comment = "\r\n" + GetAComment("GENCODE_SETTING_UP_DELETE", TableName, DBConnectionName);

            string[] args3 = new string[2]{SQLDeleteStatement, IBMVSCodeBridge.IBMVSAssignType.SIMPLE.ToString()};

            string[] arg4 = new string[2]{vsCodeBridge.LocalVarPrefix + CodeGenConnectionObj.Name, IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString()};
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + DeleteCommandVarName,"CommandText",comment,args3,IBMVSCodeBridge.IBMVSAssignType.SIMPLE.ToString());
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + DeleteCommandVarName,"Connection",null,arg4,IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString());
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="UserOptionForUsingPrimaryKeys"]/*'/>
        protected virtual bool UserOptionForUsingPrimaryKeys
        {
            get
            {
                bool userPrimaryKeyVal;
                // False unless the stored setting can be read and is true; it is read fresh on
                // each access.
                if (UserSettingsUtil.getUserPrimaryKeyOption(out userPrimaryKeyVal))
                {
                    return userPrimaryKeyVal;
                }
                return false;
            }
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="DoGenerateCode"]/*'/>
        public override void DoGenerateCode(IBMVSCodeBridge vsCodeBridge, System.Xml.XmlNode objDesc)
        {
            // pNode stays null throughout and is passed to every GenAddParamCode call.
            string pNode=null;
            System.Collections.ArrayList columnNodesArrayList = new System.Collections.ArrayList();

            Initialize(vsCodeBridge, objDesc);

            System.Xml.XmlNodeList colNodes = m_objDescNode.SelectNodes(this.ObjectsXPath);

            foreach(System.Xml.XmlNode node in colNodes)
            {
                // The current node must be set before InternalVarInitializer, because every
                // builder it triggers reads m_currentTopLevelNode.
                m_currentTopLevelNode = node;

                this.InternalVarInitializer(vsCodeBridge);

                System.Xml.XmlNodeList columnNodes = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

                string temp2;
                string whereStmnt;
                SortedList nList;
                // The update builder runs after InternalVarInitializer, so the key list and
                // TableName reflect this table. Its WHERE clause is reused as is for DELETE, e.g.
                // "DELETE FROM S.T WHERE " followed by the key or all-columns condition.
                temp2 = ConstructTheUpdateStmnt(out nList, out whereStmnt);
                SQLUpdateStatement = temp2;
                temp2 = "DELETE FROM " + TableName + " WHERE " + whereStmnt;
                SQLDeleteStatement = temp2;
                
                if (LiveObjectCreation == false)
                {
                    _DoGenerateSimulatedCode(vsCodeBridge,objDesc);
                }
                else
                {
                    // In live mode the command objects receive only their text here; their
                    // connections are set later in TakeCareOfTheComponentTray.
                    DB2SelectCmnd.CommandText = SQLSelectStatement;
                    DB2InsertCmnd.CommandText = SQLInsertStatement;
                    DB2UpdateCmnd.CommandText = SQLUpdateStatement;
                    DB2DeleteCmnd.CommandText = SQLDeleteStatement;
                }

                Int32 columnIndex = 0;
                // Insert parameters follow ChosenInsertedColumns keys 0..n-1, the same order as
                // the VALUES markers.
                for (; columnIndex < ChosenInsertedColumns.Count; columnIndex++)
                {
                    System.Xml.XmlNode columnNode = (System.Xml.XmlNode)ChosenInsertedColumns[columnIndex];
                    string colname;
                    colname = Utilities.FormatModelIdentifier(columnNode.SelectSingleNode("COLNAME").InnerText.Trim());
                    this.GenAddParamCode(vsCodeBridge, columnNode, colname, InsertCommandVarName, null, null, pNode, DB2InsertCmnd);
                    pNode = null;
                }

                columnIndex = 0;
                // Update SET parameters come next, before the WHERE parameters added below,
                // matching marker order in the UPDATE text.
                for (; columnIndex < nList.Count; columnIndex++ )
                {
                    System.Xml.XmlNode columnNode = (System.Xml.XmlNode)nList[columnIndex];
                    string colName;
                    colName = Utilities.FormatModelIdentifier(columnNode.SelectSingleNode("COLNAME").InnerText.Trim());
                    this.GenAddParamCode(vsCodeBridge,columnNode, colName, UpdateCommandVarName, null,null, pNode,DB2UpdateCmnd);
                    pNode = null;
                }


                SortedList pKeys;
                if(UserOptionForUsingPrimaryKeys)
                {
                    pKeys = PrimaryKeyNodeList;
                }
                else 
                {
                    pKeys = null;
                }

                if (pKeys != null &&pKeys.Count != 0)
                {
                    // Keys are the KEYSEQ strings, so the sorted order is ordinal string order;
                    // they are looked up as "1", "2", ... in numeric order, as
                    // PrimaryKeyWhereClause does.
                    IEnumerator myEnum = pKeys.Keys.GetEnumerator();
                    int keyNum = 0;
                    
                    while( myEnum.MoveNext() == true )
                    {
                        // Each key column gets one Original_ parameter on both the update and
                        // delete commands, matching the one marker per key in
                        // PrimaryKeyWhereClause.
                        string colName = (++keyNum).ToString();
                        System.Xml.XmlNode nd = (System.Xml.XmlNode)pKeys[colName];
                        colName = Utilities.FormatModelIdentifier(nd.SelectSingleNode("COLNAME").InnerText);
                        GenAddParamCode(vsCodeBridge, nd, colName, UpdateCommandVarName,"Original_",null, pNode,DB2UpdateCmnd);
                        GenAddParamCode(vsCodeBridge, nd, colName, DeleteCommandVarName,"Original_",null, pNode,DB2DeleteCmnd);
                        pNode = null;
                    }
                }
                else
                {
                    // Without keys, the parameters mirror the all-columns WHERE clause: each
                    // comparable column gets one Original_ parameter, and a nullable one gets a
                    // second with suffix "1" for the CAST marker.
                    foreach (System.Xml.XmlNode wd in columnNodes)
                    {
                        if (validColTypeForUpdate(wd))
                        {
                            columnNodesArrayList.Add(wd);
                            string colName = Utilities.FormatModelIdentifier(wd.SelectSingleNode("COLNAME").InnerText);

                            GenAddParamCode(vsCodeBridge, wd, colName, UpdateCommandVarName,"Original_",null, pNode,DB2UpdateCmnd);
                            GenAddParamCode(vsCodeBridge, wd, colName, DeleteCommandVarName,"Original_",null, pNode,DB2DeleteCmnd);

                            string temp1 = Utilities.GetChildNodeToString(wd, "NULLS");

                            if (( temp1!= null) && temp1.Equals("Y"))
                            {
                                GenAddParamCode(vsCodeBridge, wd, colName, UpdateCommandVarName,"Original_","1", pNode,DB2UpdateCmnd);
                                GenAddParamCode(vsCodeBridge, wd, colName, DeleteCommandVarName,"Original_","1", pNode,DB2DeleteCmnd);

                            }
                        }
                    }
                }

                if (LiveObjectCreation == false)
                {
                    // Simulated mode finishes by emitting the table mappings and adapter wiring,
                    // running the bridge's code generator and closing the table element opened in
                    // the header.
                    handleDataAdapterRelatedCode(vsCodeBridge, columnNodes);
                    vsCodeBridge.CodeGenerator();
                    this.WriteEndElement();
                }
                else
                {
                    // colMapping is sized by GetNumberOfColumnMappings but filled only for columns
                    // OkToCreateColumnMapping accepts, so overrides of the two must agree or the
                    // array keeps null slots.
                    int n = GetNumberOfColumnMappings(columnNodes);

                    int k = 0;
                    var colMapping = new System.Data.Common.DataColumnMapping[n];
                    ArrayList colMappingArrayList = new ArrayList();

                    DataMapTableObject tableObj = null;

                    foreach (System.Xml.XmlNode nd in columnNodes)
                    {
                        string name = Utilities.FormatModelIdentifier(nd.SelectSingleNode("COLNAME").InnerText);

                        if (OkToCreateColumnMapping(nd, name) == false)
                            continue;

                        // The source and dataset column names are the same formatted name.
                        colMapping[k++] = new System.Data.Common.DataColumnMapping(name, name);
                        // The table object is built once, from the first mapped column's TABNAME
                        // (trimmed, not formatted) and formatted TABSCHEMA, with source table
                        // "Table".
                        if (tableObj == null)
                        {
                            string tableName = Utilities.GetChildNodeToString(nd, "TABNAME").Trim();
                            string schemaName = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(nd, "TABSCHEMA").Trim());
                            tableObj = new DataMapTableObject(null, tableName);
                            tableObj.SchemaName = schemaName;
                            tableObj.SourceTableName = "Table";
                        }
                        IBMDB2DataType idt = new IBMDB2DataType();
                        idt = idt.SelfInitialize(nd);
                        string colNullable = Utilities.GetChildNodeToString(nd, "NULLS");

                        // A missing NULLS value leaves the column nullable; only a present value
                        // other than "Y" makes it non-nullable.
                        bool nullable = true;

                        if(colNullable != null)
                        {
                            if(colNullable.Equals("Y"))
                            {
                                nullable = true;
                            }
                            else
                            {
                                nullable = false;
                            }
                        }

                        string uName = Utilities.ParseUserIdentifier(name);

                        DataMapColumnObject colObj = new DataMapColumnObject(null, uName, name, uName, tableObj, idt);
                        colObj.Nullable = nullable;
                        colMappingArrayList.Add(colObj);
                    }

                    tableObj.ListOfColumns = colMappingArrayList;



                    ArrayList tableObjs = new ArrayList();
                    tableObjs.Add(tableObj);

                    // Source table "Table" is mapped to the table object's name with the collected
                    // column mappings; SelectShape is then derived from the single table object.
                    System.Data.Common.DataTableMappingCollection mappings = DB2DataAdapterCmnd.TableMappings;
                    mappings.AddRange(
                        new System.Data.Common.DataTableMapping[] {
                            new System.Data.Common.DataTableMapping("Table", tableObj.TableName, colMapping)
                        }
                    );

                    DB2DataAdapterCmnd.SelectShape =
                        DB2DAWizard.SelectShapeGenerator(tableObjs, DB2DataAdapterCmnd.SelectCommand, 1);

                    TakeCareOfTheComponentTray(vsCodeBridge);
                }
            }
            this.WriteEndElement();
        }

        private void handleDataAdapterRelatedCode(IBMVSCodeBridge vsCodeBridge, System.Xml.XmlNodeList columnNodes)
        {
            // The same sizing rule as live mode applies: the array length must equal the number of
            // columns OkToCreateColumnMapping accepts.
            System.Xml.XmlNode[] exprNode = new System.Xml.XmlNode[GetNumberOfColumnMappings(columnNodes)];

            System.Xml.XmlNode[] dataColNodes = new System.Xml.XmlNode[2];

            int mappingIndex = 0;

            foreach (System.Xml.XmlNode nd in columnNodes)
            {
                string name = Utilities.FormatModelIdentifier(nd.SelectSingleNode("COLNAME").InnerText);

                if (OkToCreateColumnMapping(nd, name) == false)
                    continue;

                // Each mapping is emitted as a DataColumnMapping initializer whose source and
                // dataset names are both the formatted column name.
                dataColNodes[0] = vsCodeBridge.CreateASimpleParameterNode(name, IBMVSCodeBridge.EXP_STR_CODE_TYPE, null);
                dataColNodes[1] = vsCodeBridge.CreateASimpleParameterNode(name, IBMVSCodeBridge.EXP_STR_CODE_TYPE, null);
                exprNode[mappingIndex++] = vsCodeBridge.CreateAnInitilizerParamNode("System.Data.Common.DataColumnMapping", null, dataColNodes, null);
            }

            // The per-column initializers are combined into one node with the true flag, which is
            // also used for the AddRange argument below, and passed as the DataTableMapping's
            // third argument.
            System.Xml.XmlNode INITIALIZER_COLMAP = vsCodeBridge.CreateAnInitilizerParamNode("System.Data.Common.DataColumnMapping", null, exprNode, null, true);

            string mappedTableName = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(m_currentTopLevelNode, "TABNAME").Trim());

            // The generated table mapping maps source "Table" to the real table name, as live
            // mode does.
            System.Xml.XmlNode[] tableMappingArgs = new System.Xml.XmlNode[3] {
                vsCodeBridge.CreateASimpleParameterNode("Table", IBMVSCodeBridge.EXP_STR_CODE_TYPE, null),
                vsCodeBridge.CreateASimpleParameterNode(mappedTableName, IBMVSCodeBridge.EXP_STR_CODE_TYPE, null),
                INITIALIZER_COLMAP
            };

            System.Xml.XmlNode[] tableMappingNodes = new System.Xml.XmlNode[1] {
                vsCodeBridge.CreateAnInitilizerParamNode("System.Data.Common.DataTableMapping", null, tableMappingArgs, null, false)
            };

            System.Xml.XmlNode[] tableMappingArray = new System.Xml.XmlNode[1] {
                vsCodeBridge.CreateAnInitilizerParamNode("System.Data.Common.DataTableMapping", null, tableMappingNodes, null, true)
            };       

            // The emitted call reaches TableMappings through the bridge's getter name and calls
            // AddRange on the prefixed adapter variable.
            vsCodeBridge.AddFuncCallStmnt(vsCodeBridge.LocalVarPrefix + DataAdapterVarName, vsCodeBridge.GetterName("TableMappings") + ".AddRange", null, tableMappingArray);

            // Assigns the four command variables to the adapter's matching command properties.
            SetUpTheDataAdapter(vsCodeBridge, SelectCommandVarName, "SelectCommand");
            SetUpTheDataAdapter(vsCodeBridge, InsertCommandVarName, "InsertCommand");
            SetUpTheDataAdapter(vsCodeBridge, UpdateCommandVarName, "UpdateCommand");
            SetUpTheDataAdapter(vsCodeBridge, DeleteCommandVarName, "DeleteCommand");
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="TakeCareOfTheComponentTray"]/*'/>
        public override void TakeCareOfTheComponentTray(IBMVSCodeBridge vsCodeBridge)
        {
            // Only live mode has real objects to place; simulated mode returns at once.
            if(LiveObjectCreation == false)
                return;

            IComponentObject = DB2DataAdapterCmnd;

            IBM.Data.DB2.DB2Connection connObj
            = AddTheConnectionToTheComponentTray(vsCodeBridge);

            if(connObj != null)
                connObj.HidePassword();

            // The adapter is registered as a service only while the tray additions run, and the
            // finally block removes it even if an addition throws. With CreateObjectOnly set, all
            // bridge calls are skipped, but the command connections are still set.
            if(vsCodeBridge != null && CreateObjectOnly == false)
                vsCodeBridge.AddService(typeof(IBM.Data.DB2.DB2DataAdapter), DB2DataAdapterCmnd);

            try
            {
                if(vsCodeBridge != null && CreateObjectOnly == false)
                vsCodeBridge.AddToTheComponentTray(DB2DataAdapterCmnd, IBMDB2CodeGenCore.DEFAULT_DATAADAPTER_VAR_NAME);

                // Each command gets the connection returned for the tray, which may be null.
                DB2SelectCmnd.Connection = connObj;
                DB2InsertCmnd.Connection = connObj;
                DB2UpdateCmnd.Connection = connObj;
                DB2DeleteCmnd.Connection = connObj;

                if(vsCodeBridge != null && CreateObjectOnly == false)
                    {
                    // Tray entries use the default names without the NumGenID suffix used in
                    // simulated code, as does the report to the manager below.
                    vsCodeBridge.AddToTheComponentTray(DB2SelectCmnd, IBMDB2CodeGenCore.DEFAULT_SELECT_VAR_NAME);
                    vsCodeBridge.AddToTheComponentTray(DB2InsertCmnd, IBMDB2CodeGenCore.DEFAULT_INSERT_VAR_NAME);
                    vsCodeBridge.AddToTheComponentTray(DB2UpdateCmnd, IBMDB2CodeGenCore.DEFAULT_UPDATE_VAR_NAME);
                    vsCodeBridge.AddToTheComponentTray(DB2DeleteCmnd, IBMDB2CodeGenCore.DEFAULT_DELETE_VAR_NAME);
                    }
            }
            finally
            {
                if(vsCodeBridge != null && CreateObjectOnly == false)
                    vsCodeBridge.RemoveService(typeof(IBM.Data.DB2.DB2DataAdapter));
            }

            if(DB2DataAdapterCmnd.SelectShape == null || DB2DataAdapterCmnd.SelectShape.Trim().Length == 0)
            {
                // Builds a self-closing copy of the DATACONNECTION start tag: an OuterXml
                // beginning <DATACONNECTION NAME="X"> becomes <DATACONNECTION NAME="X"/>. The
                // shape generator gets the connection attributes without the table list.
                string objDescStr = m_currentTopLevelNode.ParentNode.ParentNode.OuterXml.Substring(0, m_currentTopLevelNode.ParentNode.ParentNode.OuterXml.IndexOf(">")) + "/>";
                DB2DAWizard.GenerateTheResultShape(DB2DataAdapterCmnd, objDescStr);
            }

            ReportBackToTheManager(DB2DataAdapterCmnd, IBMDB2CodeGenCore.DEFAULT_DATAADAPTER_VAR_NAME);
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="GetNumberOfColumnMappings"]/*'/>
        protected virtual int GetNumberOfColumnMappings(System.Xml.XmlNodeList columnNodes)
        {
            // Counts every column, which pairs with OkToCreateColumnMapping accepting every column
            // in this class.
            return columnNodes.Count;
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="OkToCreateColumnMapping"]/*'/>
        protected virtual bool OkToCreateColumnMapping(System.Xml.XmlNode colnm, string nm)
        {
            return true;
        }

        ///<summary>
        /// Call the equivalent setter methods to set query objects in the data adapter object
        ///in Simulated cde gen mode
        ///</summary>
        ///<param name="localVarName">Member variable name for apt. Query Obj</param>
        ///<param name="daMethodName">SelectCommand/UpdateCommand/DeleteCommand/InsertCommand</param>
        protected virtual void SetUpTheDataAdapter(IBMVSCodeBridge vsCodeBridge, string localVarName, string daMethodName)
        {
            // The prefixed command variable is passed with COMPLEX assignment, the same way the
            // connection is passed to the command setters.
            string[] arg2 = new string[2]{vsCodeBridge.LocalVarPrefix + localVarName, IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString()};

            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + DataAdapterVarName, daMethodName,
                                            null, arg2, IBMVSCodeBridge.IBMVSAssignType.COMPLEX.ToString());
        }

        /// <include file='IBMDB2CodeGenTable.xmldoc' path='doc/contents/members[@name="NodeBlockCodeGen"]/*'/>
        public override string NodeBlockCodeGen
        {
            get
            {
                return IBMDB2CodeGenCore.TABLES_BLOCK;
            }
        }
    }
}
