using EnvDTE;

using System.IO;
using System.Xml;
using System.Data;
using System.Text;
using System.Collections;
using System.ComponentModel.Design;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.Utilities;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
namespace IBM.Data.Tools.db2vcmui.nongui
{
    using Common = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;
    /// <summary>
    /// Generates code for a dragged set of columns from one table; only the dragged columns take
    /// part in select, update and column mappings, while insert also keeps the not-nullable ones.
    /// </summary>
    public class IBMDB2CodeGenColumn : IBMDB2CodeGenTable
    {
        /// <summary>
        /// Keys and values are both the column name; a SortedList rejects a duplicate key, so the
        /// same column dragged twice makes Add throw.
        /// </summary>
        private SortedList m_draggedColumns;

        /// <summary>
        /// Constructor 
        /// </summary>
        public IBMDB2CodeGenColumn()
            : base()
        {
            CodeGenClassType = IBMDB2CodeGenCore.CodeGenType.COLUMN;
        }

        /// <summary>
        /// Writes the top level and start of the column element
        /// </summary>
        protected override void WriteTheXMLElementHeader()
        {
            // When CodeWriteOut is false nothing is written, so no element is opened here either.
            if (!CodeWriteOut)
                return;
            // The top level element is left open here; the closing WriteEndElement comes later,
            // once the rest of the object has been written.
            WriteStartElement(TopLevelNodeName);
            WriteStartElement("DRAGGED_COLUMNS");
            // The keys come out in sorted order, so the DRAGGED_COLUMN elements are written
            // alphabetically and not in the order they were dragged.
            IEnumerator em = DraggedColumns.Keys.GetEnumerator();
            while (em.MoveNext())
            {
                string tempStr = (string)em.Current;
                WriteElementString("DRAGGED_COLUMN", tempStr);
            }
            WriteEndElement();
            WriteElementString("TABNAME", this.TableName); 
        }

        /// <summary>
        /// Relates one XML tree to the another, only columns that are part of the 
        /// XML tree, will be part of the select, insert, or update statements
        /// </summary>
        protected override SortedList DraggedColumns
        {
            get
            {
                return m_draggedColumns;
            }
            set
            {
                // Assigning null rebuilds the list from the current top level node, so
                // m_currentTopLevelNode has to point at the object before this setter runs.
                if (value == null)
                    value = GetTheDraggedColumns();
                m_draggedColumns = value;
            }
        }

        /// <summary>
        /// Fills up a table of strings from the dragged column nodes
        /// </summary>
        /// <returns>填充列表字符串从拖列节点</returns>
        private SortedList GetTheDraggedColumns()
        {
            SortedList tempList = new SortedList();
            // No DRAGGED_COLUMN nodes gives back an empty list, never null; every OkTo check then
            // returns false, except OkToInsert for not-nullable columns.
            XmlNodeList tempNodeList = m_currentTopLevelNode.SelectNodes("DRAGGED_COLUMNS/DRAGGED_COLUMN");
            if (null == tempNodeList || 0 == tempNodeList.Count)
                return tempList;
            string tempStr;
            foreach (XmlNode tempNode in tempNodeList)
            {
                // Names are trimmed before being stored, so lookups by cName only match if the
                // caller's name carries no padding.
                tempStr = tempNode.SelectSingleNode(".").InnerText.Trim();
                // Add throws ArgumentException if two nodes trim to the same name.
                tempList.Add(tempStr, tempStr);
            }
            return tempList;
        }

        /// <summary>
        /// Also checks to make sure a column is one of the selected ones to try and create a 
        /// XML Mapping to
        /// </summary>
        /// <param name="nd">XML Tree node</param>
        /// <param name="cName">Column Name</param>
        /// <returns>True or false</returns>
        protected override bool OkToSelect(XmlNode nd, string cName)
        {
            // With nothing dragged, no column is selected at all.
            if (null == DraggedColumns || 0 == DraggedColumns.Count)
                return false;
            return DraggedColumns.Contains(cName);
        }

        /// <summary>
        /// Determines whether column can be inserted in the insert statement or not
        /// </summary>
        /// <param name="nd">Node that represents the column</param>
        /// <param name="cName">Name of the column</param>
        /// <returns>True if column can be inserted else false</returns>
        protected override bool OkToInsert(XmlNode nd, string cName)
        {
            // Unlike OkToUpdate, this assumes TYPENAME exists; a column node without it throws on
            // InnerText, and the null check below never helps.
            string tempType = nd.SelectSingleNode("TYPENAME").InnerText;
            if (null != tempType)
                tempType = tempType.Trim().ToUpperInvariant();
            // Identity and ROWID columns are never inserted, since the database supplies their
            // values.
            bool tempBool = (!IsColumnAnIdentityColumn(nd)) && ((!tempType.Equals(IBMDB2DataType.SQL_TYPE_ROWID)));

            // A not-nullable column goes into the insert even when it wasn't dragged; leaving it
            // out would make the generated insert fail on that column.
            return (tempBool) && ((DraggedColumns.Contains(cName)) || (NotNullableNodeList.Contains(cName)));
        }

        /// <summary>
        /// A column is updatable only if it was dragged, is not an identity column and has a known
        /// type other than ROWID; a missing TYPENAME means no update.
        /// </summary>
        protected override bool OkToUpdate(XmlNode nd, string cName)
        {
            if (null == DraggedColumns || 0 == DraggedColumns.Count)
                return false;
            string tempType = Common.GetChildNodeToString(nd, "TYPENAME");
            if (null != tempType)
                tempType = tempType.Trim().ToUpperInvariant();
            return DraggedColumns.Contains(cName) && (!IsColumnAnIdentityColumn(nd)) && (null != tempType && !tempType.Equals(IBMDB2DataType.SQL_TYPE_ROWID));
        }

        /// <summary>
        /// Only dragged columns get a column mapping, which keeps the mappings in step with the
        /// select list.
        /// </summary>
        protected override bool OkToCreateColumnMapping(XmlNode colnm, string nm)
        {
            if (null == DraggedColumns || 0 == DraggedColumns.Count)
                return false;
            return DraggedColumns.Contains(nm);
        }

        /// <summary>
        /// The count is the number of dragged columns, not the number of columnNodes, to match
        /// OkToCreateColumnMapping.
        /// </summary>
        protected override int GetNumberOfColumnMappings(XmlNodeList columnNodes)
        {
            if (null == DraggedColumns)
                return 0;
            return DraggedColumns.Count;
        }

        /// <summary>
        /// Gets the code gen block name for column
        /// </summary>
        /// <returns>Returns the code gen block</returns>
        public override string NodeBlockCodeGen
        {
            get
            {
                return COLUMNS_BLOCK;
            }
        }

        /// <summary>
        /// Returns the top level node block name for dragged column
        /// </summary>
        /// <returns>Returns the top level node block name</returns>
        public override string TopLevelNodeName
        {
            get
            {
                return COLUMN_TOP_LEVEL_NODE_NAME;
            }
        }

    }

    /// <summary>
    /// A view is handled like a table; only the XPath, the header element and the block names are
    /// different.
    /// </summary>
    public class IBMDB2CodeGenView : IBMDB2CodeGenTable
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        public IBMDB2CodeGenView()
            : base()
        {
            CodeGenClassType = IBMDB2CodeGenCore.CodeGenType.VIEW;
        }

        protected override string ObjectsXPath
        {
            get
            {
                return "DATACONNECTION/VIEWS/VIEW";
            }
        }

        /// <summary>
        /// Writes VIEWNAME where a table would write TABNAME; the element stays open until the
        /// caller closes it.
        /// </summary>
        protected override void WriteTheXMLElementHeader()
        {
            if (!CodeWriteOut)
                return;
            WriteStartElement(TopLevelNodeName);
            WriteElementString("VIEWNAME", this.TableName);
        }

        /// <summary>
        /// Gets the code gen block name for view
        /// </summary>
        /// <returns>Returns the code gen block</returns>
        public override string NodeBlockCodeGen
        {
            get
            {
                return VIEWS_BLOCK;
            }
        }

        /// <summary>
        /// Returns the top level node block name for view
        /// </summary>
        /// <returns>Returns the top level node block name</returns>
        public override string TopLevelNodeName
        {
            get
            {
                return VIEW_TOP_LEVEL_NODE_NAME;
            }
        }

    }

   
    /// <summary>
    /// Generates a DB2Command for each stored procedure in the description, either as code or as a
    /// live component in the tray.
    /// </summary>
    public class IBMDB2CodeGenSP : IBMDB2CodeGenCore
    {
        private string m_procName;
        private DB2Command m_db2Command;
        protected string m_paramList;

        public IBMDB2CodeGenSP()
            : base()
        {
            CodeGenClassType = IBMDB2CodeGenCore.CodeGenType.SP;
        }

        /// <summary>
        /// Returns the sp code gen block
        /// </summary>
        /// <returns>Returns the code gen block</returns>
        public override string NodeBlockCodeGen
        {
            get
            {
                return IBMDB2CodeGenCore.SP_BLOCK;
            }
        }

        /// <summary>
        /// Gets and sets the connection string related information
        /// Can't set because it will overide whats happening in the wizard
        /// </summary>
        public override string ConnectionString
        {
            // Both the connection string and the name come from CodeGenConnectionObj; the setters
            // do nothing, so the wizard's own values always stay in force.
            get
            {
                // Unlike DBConnectionName, this does not check CodeGenConnectionObj for null.
                return CodeGenConnectionObj.ConnectionString;
            }
            set
            {
                //Do nothing, see comment above
            }
        }

        /// <summary>
        /// Returns and sets the connection name
        /// Can't set because it will overide whats happening in the wizard
        /// </summary>
        public override string DBConnectionName
        {
            get
            {
                if (CodeGenConnectionObj != null)
                    return CodeGenConnectionObj.DBConnectionName;
                else
                    return null;
            }
            set
            {
                //Do nothing, see comment above
            }
        }

        /// <summary>
        /// Gets and sets the sp command object
        /// Can't set because it will overide whats happening in the wizard
        /// </summary>
        protected DB2Command db2Command
        {
            get
            {
                return m_db2Command;
            }
            // Only null is honoured: it makes a fresh DB2Command. Any other value is ignored and
            // the current command is kept.
            set
            {
                if (null == value)
                {
                    m_db2Command = new DB2Command();
                }
            }
        }

        /// <summary>
        /// Returns the top level node block name for sp
        /// </summary>
        /// <returns>Returns the top level node block name</returns>
        public override string TopLevelNodeName
        {
            get
            {
                return SP_TOP_LEVEL_NODE_NAME;
            }
        }

        protected override string ObjectsXPath
        {
            get
            {
                return "DATACONNECTION/SPS/SP";
            }
        }

        public override string DefaultFixedName
        {
            get
            {
                return IBMDB2CodeGenCore.DEFAULT_SP_VAR_NAME;
            }
        }

        protected virtual void WriteTheXMLElementHeader()
        {
            WriteStartElement(TopLevelNodeName);
            WriteElementString("SPNAME", this.ProcName);
        }

        /// <summary>
        /// Stores the procname from the schema name and the procname nodes
        /// </summary>
        protected virtual string ProcName
        {
            get
            {
                return m_procName;
            }
            // Assigning null rebuilds the name from PROCSCHEMA and PROCNAME of the current node,
            // e.g. schema S and name P give S.P, each part passed through FormatModelIdentifier.
            set
            {
                //Stored in the form i.e "SCHEMA"."TABLE_NAME"
                if (null == value)
                {
                    // The two branches differ only in that ZOS also trims PROCNAME; elsewhere the
                    // name is kept as stored.
                    if (!this.PlatFormName.Equals(DbPlatformName.OS390))
                    {
                        value = Common.FormatModelIdentifier(Common.GetChildNodeToString(m_currentTopLevelNode, "PROCSCHEMA").Trim()) +
                            "." + Common.FormatModelIdentifier(Common.GetChildNodeToString(m_currentTopLevelNode, "PROCNAME"));
                    }
                    else
                    {
                        value = Common.FormatModelIdentifier(Common.GetChildNodeToString(m_currentTopLevelNode, "PROCSCHEMA").Trim())
                            + "." + Common.FormatModelIdentifier(Common.GetChildNodeToString(m_currentTopLevelNode, "PROCNAME").Trim());
                    }
                }
                m_procName = value;
            }
        }

        /// <summary>
        /// Initializes the code gen class variables
        /// </summary>
        protected override void InternalVarInitializer(IBMVSCodeBridge vsCodeBridge)
        {
            // The base is set up first; the resets below rely on the current node that
            // DoGenerateCode has just set.
            base.InternalVarInitializer(vsCodeBridge);
            // Null makes both properties recompute from the new node, so nothing from the previous
            // object carries over.
            ProcName = null;
            db2Command = null;
        }

        /// <summary>
        /// Constructs the name of the DB2Command object
        /// </summary>
        protected virtual string SPCommandVarName
        {
            get
            {
                // NumGenID is appended so each generated command variable gets its own name.
                return IBMDB2CodeGenCore.DEFAULT_SP_VAR_NAME + NumGenID;
            }
        }

        protected virtual string MessageNameID
        {
            get
            {
                return "CODEGEN_STORED_PROC";
            }
        }

        /// <summary>
        /// Iterates over the column nodes from the XML tree and sees if it is an input parameter
        /// Should be any because columns before enterng this class are filled with the XML tree
        /// information and not the DB2ParameterCollections of the sp
        /// </summary>
        /// <param name="columnNodes">Column nodes from the xml tree</param>
        protected virtual void GenerateTheProcParameters(IBMVSCodeBridge vsCodeBridge, XmlNodeList columnNodes)
        {
            // m_paramList ends up as a comma separated list of parameter names; it stays null if
            // every column is a return value.
            m_paramList = null;
            foreach (XmlNode colNode in columnNodes)
            {
                string theParamName = Common.FormatModelIdentifier(Common.GetChildNodeToString(colNode, "PARMNAME"));
                string rowtype = Common.GetChildNodeToString(colNode, "ROWTYPE");
                string pDirection;
                // A column with no PARMNAME counts as the procedure's return value and is left out
                // of the parameter list.
                if (theParamName != null)
                {
                    pDirection = "Input";

                    string theParamMode = Common.GetChildNodeToString(colNode, "PARM_MODE");
                    // With no PARM_MODE the direction stays Input; any mode other than OUT or IN,
                    // INOUT included, becomes InputOutput.
                    if (theParamMode != null)
                    {
                        if (theParamMode.Trim().ToUpperInvariant().Equals("OUT"))
                            pDirection = "Output";
                        else if (theParamMode.Trim().ToUpperInvariant().Equals("IN"))
                            pDirection = "Input";
                        else
                            pDirection = "InputOutput";
                    }
                    m_paramList = m_paramList + theParamName + ", ";
                }
                else
                {
                    pDirection = "ReturnValue";
                }
                //Generate the add parameter statement for the DB2Command object
                DB2Parameter db2Param = GenAddParamCode(vsCodeBridge, colNode, theParamName,
                    SPCommandVarName, null, null, null, pDirection, this.db2Command);
                db2Param.SourceColumn = null;    // because this is not a table
            }
            // Strips the trailing ", " from the last entry, e.g. "A, B, " becomes "A, B".
            if (m_paramList != null)
                m_paramList = m_paramList.Substring(0, m_paramList.Length - 2);
        }

        /// <summary>
        /// Creates all the simulated code entries for the DB2Command object 
        /// </summary>
        private void _DoGenerateSimulatedCode(IBMVSCodeBridge vsCodeBridge)
        {
            // The declaration and the initializer each get their own comment; the initializer
            // comment is reused for the CommandText setter.
            string theComments = "\r\n" + GetAComment(
                "CODEGEN_SETUP_VARIABLES_SP",
                CNLS.loadString(MessageNameID),
                this.SPCommandVarName,
                this.DBConnectionName);

            vsCodeBridge.AddVariableDeclStmnt(this.SPCommandVarName,
                "IBM.Data.DB2.DB2Command", theComments, vsCMAccess.vsCMAccessPrivate.ToString());

            theComments = "\r\n" + GetAComment(
                "CODEGEN_INITIALIZERS_SP",
                CNLS.loadString(MessageNameID),
                this.SPCommandVarName,
                this.DBConnectionName);

            vsCodeBridge.AddInitializerStatement(vsCodeBridge.LocalVarPrefix + this.SPCommandVarName,
                "IBM.Data.DB2.DB2Command", theComments, null);

            // Each argument pair is a value plus how it is assigned: the procedure name as a
            // string literal, the connection and the command type as local references.
            string[] sqlTextArgs = { this.ProcName, IBMVSCodeBridge.IBMVSAssignType.IVSASSIGNTYPE_STRINGLITERAL.ToString() };
            string[] connectionArgs = { vsCodeBridge.LocalVarPrefix + this.CodeGenConnectionObj.Name, IBMVSCodeBridge.IBMVSAssignType.IVSASSIGNTYPE_LOCAL.ToString() };
            string[] cmdTypeArgs = { "System.Data.CommandType.StoredProcedure", IBMVSCodeBridge.IBMVSAssignType.IVSASSIGNTYPE_LOCAL.ToString() };
            // Add the CommandText setting statement
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + this.SPCommandVarName, "CommandText",
                theComments, sqlTextArgs, IBMVSCodeBridge.IBMVSAssignType.IVSASSIGNTYPE_STRINGLITERAL.ToString());

            // Add the Connection setter
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + this.SPCommandVarName, "Connection",
                null, connectionArgs, IBMVSCodeBridge.IBMVSAssignType.IVSASSIGNTYPE_LOCAL.ToString());

            // Add the CommandType setter
            vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + this.SPCommandVarName, "CommandType",
                null, cmdTypeArgs, IBMVSCodeBridge.IBMVSAssignType.IVSASSIGNTYPE_LOCAL.ToString());

        }


        /// <summary>
        /// Main module that does all the work for the code generation
        /// </summary>
        public override void DoGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            // Each object node is worked on in turn; all per-object state is reset from that node
            // before anything is generated.
            Initialize(vsCodeBridge, objDesc);
            XmlNodeList objectNodes = m_objDescNode.SelectNodes(ObjectsXPath);
            foreach (XmlNode objectNode in objectNodes)
            {
                m_currentTopLevelNode = objectNode;
                this.Name = this.DefaultFixedName;
                this.InternalVarInitializer(vsCodeBridge);

                // Reading the value has no effect; the property was already filled by
                // InternalVarInitializer.
                string dummyStr = this.ProcName;

                XmlNodeList columnNodes = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");
                // Code is generated in simulated mode; the live path only builds the parameters on
                // the command for the tray.
                if (LiveObjectCreation == false)
                {
                    // The header is written only in simulated mode, yet WriteEndElement below runs
                    // in both modes.
                    this.WriteTheXMLElementHeader();

                    //Module to do all the code gen
                    this._DoGenerateSimulatedCode(vsCodeBridge);
                    //Generate the proc parameters
                    this.GenerateTheProcParameters(vsCodeBridge, columnNodes);

                    //execute all the insert
                    vsCodeBridge.CodeGenerator();
                }
                else
                {
                    //Generate the proc parameters
                    this.GenerateTheProcParameters(vsCodeBridge, columnNodes);
                }
                WriteEndElement();

                // Returns at once when LiveObjectCreation is false.
                TakeCareOfTheComponentTray(vsCodeBridge);
            }
            // Closes the element the caller opened outside this loop.
            this.WriteEndElement();
        }

        /// <summary>
        /// Returns the command type for the sp
        /// </summary>
        /// <returns>Returns StoredProcedure for this class</returns>
        protected virtual CommandType CommandType
        {
            get
            {
                return CommandType.StoredProcedure;
            }
        }

        /// <summary>
        /// The tray gets a live connection and command, set up from the current node.
        /// </summary>
        public override void TakeCareOfTheComponentTray(IBMVSCodeBridge vsCodeBridge)
        {
            if (LiveObjectCreation == false)
                return;
            IComponentObject = DB2DataAdapterCmnd;
            //Add the connection object of the type string to the tray
            DB2Connection db2Conn = AddTheConnectionToTheComponentTray(vsCodeBridge);
            if (null != db2Conn)
            {
                // The password is hidden on the connection that goes into the tray, so the tray
                // component does not show it.
                db2Conn.HidePassword();
            }
            // The command text is read after GenerateTheProcParameters has run, which the UDF
            // override needs for its parameter list.
            m_db2Command.CommandText = SPUDFCommandtext;
            m_db2Command.Connection = db2Conn;
            m_db2Command.CommandType = CommandType;
            AddToTheCompTrayAndNotifyTheManager(vsCodeBridge, m_db2Command, DefaultFixedName);
        }

        /// <summary>
        /// Returns the command text for the sp
        /// </summary>
        protected virtual string SPUDFCommandtext
        {
            get
            {
                return ProcName;
            }
        }
    }

    /// <summary>
    /// A user defined function is run as a text command: scalar ones through VALUES or SELECT,
    /// table ones through TABLE().
    /// </summary>
    public class IBMDB2CodeGenUDF : IBMDB2CodeGenSP
    {
        private string m_funcName;
        private string m_selectCols;


        /// <summary>
        /// Constructor
        /// </summary>
        public IBMDB2CodeGenUDF()
            : base()
        {
            CodeGenClassType = IBMDB2CodeGenCore.CodeGenType.UDF;
        }

        /// <summary>
        /// Returns the command type based on whether it is a 
        /// scalar or table UDF
        /// </summary>
        protected override CommandType CommandType
        {
            get
            {
                // Both branches give Text; TYPE must exist, or InnerText throws.
                string udfType = m_currentTopLevelNode.SelectSingleNode("TYPE").InnerText;
                if (null != udfType && udfType.Trim().ToUpperInvariant().Equals("S"))
                    return CommandType.Text;
                else
                    return CommandType.Text;
            }
        }

        /// <summary>
        /// Returns the code gen block for UDF
        /// </summary>
        /// <returns>Code gen block</returns>
        public override string NodeBlockCodeGen
        {
            get
            {
                return IBMDB2CodeGenCore.UDF_BLOCK;
            }
        }

        /// <summary>
        /// Returns the top level node block name for udf
        /// </summary>
        /// <returns>Returns the top level node block name</returns>
        public override string TopLevelNodeName
        {
            get
            {
                return IBMDB2CodeGenCore.UDF_TOP_LEVEL_NODE_NAME;
            }
        }

        protected override string ObjectsXPath
        {
            get
            {
                return "DATACONNECTION/UDFS/UDF";
            }
        }

        public override string DefaultFixedName
        {
            get
            {
                // Before any node is current the scalar name is returned as the default.
                if (m_currentTopLevelNode == null)
                {
                    return IBMDB2CodeGenCore.DEFAULT_SUDF_VAR_NAME;
                }
                string udfType = m_currentTopLevelNode.SelectSingleNode("TYPE").InnerText;
                if (null != udfType && udfType.Trim().ToUpperInvariant().Equals("S"))
                    return IBMDB2CodeGenCore.DEFAULT_SUDF_VAR_NAME;
                else
                    return IBMDB2CodeGenCore.DEFAULT_TUDF_VAR_NAME;
            }
        }


        protected override void WriteTheXMLElementHeader()
        {

            WriteStartElement(TopLevelNodeName);
            WriteElementString("UDFNAME", this.ProcName);
        }

        protected override string MessageNameID
        {
            get
            {
                return "CODEGEN_UDF_PROC";
            }
        }

        protected override string SPCommandVarName
        {
            get
            {
                // The prefix depends on the function type, so scalar and table functions get
                // variables named differently.
                return DefaultFixedName + NumGenID;
            }
        }

        /// <summary>
        /// Sets / gets the UDF Name from the XML tree information
        /// </summary>
        protected override string ProcName
        {
            get
            {
                return m_funcName;
            }
            set
            {
                if (null == value)
                {
                    // Unlike the procedure name, FUNCNAME is never trimmed.
                    value = Common.FormatModelIdentifier(Common.GetChildNodeToString(m_currentTopLevelNode, "FUNCSCHEMA").Trim()) +
                        "." + Common.FormatModelIdentifier(Common.GetChildNodeToString(m_currentTopLevelNode, "FUNCNAME"));
                }
                m_funcName = value;

            }
        }

        /// <summary>
        /// Generates the parameters for the UDF
        /// </summary>
        /// <param name="columnNodes">Column nodes for the udf</param>
        protected override void GenerateTheProcParameters(IBMVSCodeBridge vsCodeBridge, XmlNodeList columnNodes)
        {
            m_paramList = null;
            m_selectCols = null;
            // TYPE "S" marks a scalar function and "T" a table function; ROWTYPE "P" is a
            // parameter and "R" a result column.
            string pDirection,
                udfType = m_currentTopLevelNode.SelectSingleNode("TYPE").InnerText;
            int imgtCounter = 1;
            foreach (XmlNode colNode in columnNodes)
            {
                IBMDB2Param ip = new IBMDB2Param(colNode);
                string pType = ip.GetDataTypeFormalDesc(true, false);
                string theParamName = Common.FormatModelIdentifier(Common.GetChildNodeToString(colNode, "PARMNAME"));
                string rowtype = Common.GetChildNodeToString(colNode, "ROWTYPE");
                pDirection = "ReturnValue";
                // An unnamed parameter of a function that is not a table function is given a made
                // up name: the first becomes DB2_udf_P_1, the next DB2_udf_P_2.
                if (theParamName == null && udfType != null && !udfType.Trim().ToUpperInvariant().Equals("T") && rowtype != null && rowtype.Trim().ToUpperInvariant().Equals("P"))
                {
                    theParamName = "DB2_udf_P_" + imgtCounter++;
                }
                if (theParamName != null)
                {
                    if (rowtype != null && rowtype.Trim().ToUpperInvariant().Equals("P"))
                    {

                        string theParamMode = Common.GetChildNodeToString(colNode, "PARM_MODE");
                        pDirection = "Input";
                        if (theParamMode != null)
                        {
                            if (theParamMode.Trim().ToUpperInvariant().Equals("OUT"))
                                pDirection = "Output";
                            else if (theParamMode.Trim().ToUpperInvariant().Equals("IN"))
                                pDirection = "Input";
                            else
                                pDirection = "InputOutput";
                        }

                        // Each parameter marker is cast to its declared type, e.g. "CAST(? as
                        // INTEGER), ".
                        m_paramList = m_paramList + "CAST(? as " + pType + "), ";
                        DB2Parameter db2Param = GenAddParamCode(vsCodeBridge, colNode, theParamName,
                            SPCommandVarName, null, null, null, pDirection, this.db2Command);
                        db2Param.SourceColumn = null;    // because this is not a table
                    }
                    else if (udfType != null && udfType.Trim().ToUpperInvariant().Equals("T") && rowtype != null && rowtype.Trim().ToUpperInvariant().Equals("R"))
                    {
                        m_selectCols = m_selectCols + theParamName + ", ";
                    }
                }
            }//foreach

            // Both lists lose their trailing ", "; a table function with no named result columns
            // selects "*".
            if (m_paramList != null)
                m_paramList = m_paramList.Substring(0, m_paramList.Length - 2);
            if (m_selectCols != null)
                m_selectCols = m_selectCols.Substring(0, m_selectCols.Length - 2);
            else if (udfType != null && udfType.Trim().ToUpperInvariant().Equals("T"))
                m_selectCols = "*";
        }

        protected override string SPUDFCommandtext
        {
            get
            {
                string udfType = m_currentTopLevelNode.SelectSingleNode("TYPE").InnerText;
                if (null != udfType && udfType.Trim().ToUpperInvariant().Equals("S"))
                {
                    // OS390 and IDS have no VALUES form here, so they select the function from
                    // SYSIBM.SYSDUMMY1; e.g. S.F(CAST(? as INTEGER)).
                    if (!PlatFormName.Equals(DbPlatformName.OS390) && !PlatFormName.Equals(DbPlatformName.IDS))
                    {
                        return "VALUES (" + ProcName + "(" + m_paramList + "))";
                    }
                    else
                    {
                        // Any type other than "S" is run as a table function, and m_selectCols is
                        // not used in the text.
                        return "SELECT " + ProcName + "(" + m_paramList + ") from SYSIBM.SYSDUMMY1";
                    }
                }
                else
                {
                    // retrieve only the first result set
                    return "SELECT * FROM TABLE(" + ProcName + "(" + m_paramList + ")) AS T";
                 }
            }
        }
    }

    
    /// <summary>
    /// Hands each data adapter description to DB2DAWizard, which creates and sets up the adapter.
    /// </summary>
    public class IBMDB2CodeGenDA : IBMDB2CodeGenCore
    {
        /// <summary>
        /// Constructor for Data Adapter
        /// </summary>
        public IBMDB2CodeGenDA()
            : base()
        {
            CodeGenClassType = IBMDB2CodeGenCore.CodeGenType.DATA_ADAPTER;

        }


        /// <summary>
        /// Returns the top level node block name for data adapter
        /// </summary>
        /// <returns>Returns the top level node block name</returns>
        public override string NodeBlockCodeGen
        {
            get
            {
                return IBMDB2CodeGenCore.DATA_ADAPTER_BLOCK;
            }
        }

        /// <summary>
        /// Gets and sets the connection string related information
        /// Can't set because it will overide whats happening in the wizard
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                return CodeGenConnectionObj.ConnectionString;
            }
            set
            {
                //Do nothing, see comment above
            }
        }

        /// <summary>
        /// Returns and sets the connection name
        /// Can't set because it will overide whats happening in the wizard
        /// </summary>
        public override string DBConnectionName
        {
            get
            {
                if (CodeGenConnectionObj != null)
                    return CodeGenConnectionObj.DBConnectionName;
                else
                    return null;
            }
            set
            {
                //Do nothing, see comment above
            }
        }

        /// <summary>
        /// Returns the top level node block name for data adapter
        /// </summary>
        /// <returns>Returns the top level node block name</returns>
        public override string TopLevelNodeName
        {
            get
            {
                return IBMDB2CodeGenCore.DA_TOP_LEVEL_NODE_NAME;
            }
        }

        protected override string ObjectsXPath
        {
            get
            {
                return "DATACONNECTION/DATA_ADAPTERS/DATA_ADAPTER";
            }
        }

        public override string DefaultFixedName
        {
            get
            {
                return IBMDB2CodeGenCore.DEFAULT_DATAADAPTER_VAR_NAME;
            }
        }

        protected override void InternalVarInitializer(IBMVSCodeBridge vsCodeBridge)
        {
            base.InternalVarInitializer(vsCodeBridge);
           
        }

        public override void DoGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            Initialize(vsCodeBridge, objDesc);
            XmlNodeList objectNodes = m_objDescNode.SelectNodes(ObjectsXPath);
            foreach (XmlNode objectNode in objectNodes)
            {

                m_currentTopLevelNode = objectNode;
                this.Name = this.DefaultFixedName;
                this.InternalVarInitializer(vsCodeBridge);

                // create a readable string printout of an xml object
                StringBuilder stringbuilder = new StringBuilder();
                System.IO.StringWriter stringWriter = new System.IO.StringWriter(stringbuilder);
                System.Xml.XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
                objectNode.WriteTo(xmlWriter);
                string dataAdapterXml = stringbuilder.ToString();

                // Create a DA wizard object, then initialize and use its new method
                DB2DAWizard wiz = new DB2DAWizard(dataAdapterXml);

                // The tray work is done by the wizard; this class only stores and reports the
                // adapter it returns.
                wiz.WrapUpAndTakeCareOfTheComponentTray(vsCodeBridge, false, true, null);
                this.IComponentObject = wiz.GetDb2DataAdapterInstance();

                DB2DataAdapter da = wiz.GetDb2DataAdapterInstance();
                if (null != da.SelectCommand)
                {
                    foreach (DB2Parameter p in da.SelectCommand.Parameters)
                    {
                        // The select parameters are cleared of source columns because they are not
                        // bound to table columns.
                        p.SourceColumn = null; // because this is a simulated code entry
                    }
                }

                ReportBackToTheManager(da, DefaultFixedName);
            }
        }
    }
}
