/*
 * Turns an XML description of a DB2 object into either live ADO.NET components placed on a
 * designer component tray, or generated code emitted through an IBMVSCodeBridge as XML.
 * ClassFactory reads the description's OBJECT_CLASS and picks the matching generator subclass,
 * which overrides the virtual hooks (DoGenerateCode, ReGenerateCode, NodeBlockCodeGen,
 * DefaultFixedName and the connection properties). Two modes share one instance: the
 * LiveObjectCreation and CodeWriteOut setters keep them exclusive, and the
 * CodeWriter/CodeXmlWriter pair only holds a buffer while CodeWriteOut is true. Initialize must
 * run first in code mode, because it resets the buffer and opens the block element that the Write*
 * helpers then fill. Progress and every created component are reported through two events and
 * through the Manager.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Xml;
using System.IO;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using System.Resources;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using System.Reflection;
using System.Data;
using System.Data.Design;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// Base generator; used directly only for an unrecognised OBJECT_CLASS, in which case its hooks
    /// generate nothing.
    /// </summary>
    [Obfuscation(Exclude = false)]
    public class IBMDB2CodeGenCore
    {
        /// <summary>
        /// ClassFactory matches upper-cased OBJECT_CLASS text against these member names as
        /// strings, so renaming a member changes which XML value selects it.
        /// </summary>
        [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public enum CodeGenType { UNKNOWN, CONNECTION, TABLE, COLUMN, VIEW, SP, UDF, DATA_ADAPTER };

        /// <summary>
        /// Handler signature shared by both events; the event arguments carry either a status with
        /// message data or a created component.
        /// </summary>
        public delegate void CodeGenStatusReportEvent(object sender, IBMVSNetEventArgs arg);
        /// <summary>
        /// Raised by NotifyTheClient with the status as data and a message plus description node as
        /// extra arguments.
        /// </summary>
        public event CodeGenStatusReportEvent CodeGenStatusNotificationEvent;
        /// <summary>
        /// Raised by ReportBackToTheManager for each live component, with the component as data and
        /// its tray name in StringData.
        /// </summary>
        public event CodeGenStatusReportEvent CodeGenCompTrayAddNotificationEvent;
        /// <summary>
        /// Element names for the collection-level code blocks, one per CodeGenType other than
        /// UNKNOWN; the base NodeBlockCodeGen returns null instead of any of them.
        /// </summary>
        public static string CONNECTIONS_BLOCK = "CONNECTION_COLLECTION_CODE";
        public static string TABLES_BLOCK = "TABLE_COLLECTION_CODE";
        public static string COLUMNS_BLOCK = "COLUMN_COLLECTION_CODE";
        public static string VIEWS_BLOCK = "VIEW_COLLECTION_CODE";
        public static string SP_BLOCK = "SP_COLLECTION_CODE";
        public static string UDF_BLOCK = "UDF_COLLECTION_CODE";
        public static string DATA_ADAPTER_BLOCK = "DA_COLLECTION_CODE";
        /// <summary>
        /// Names for the per-object top-level nodes; the base TopLevelNodeName returns null.
        /// </summary>
        public static string CONNECTION_TOP_LEVEL_NODE_NAME = "CONNECTION_CODE";
        public static string TABLE_TOP_LEVEL_NODE_NAME = "TABLE_CODE";
        public static string COLUMN_TOP_LEVEL_NODE_NAME = "COLUMN_CODE";
        public static string VIEW_TOP_LEVEL_NODE_NAME = "VIEW_CODE";
        public static string SP_TOP_LEVEL_NODE_NAME = "SP_CODE";
        public static string UDF_TOP_LEVEL_NODE_NAME = "UDF_CODE";
        public static string DA_TOP_LEVEL_NODE_NAME = "DA_CODE";
        /// <summary>
        /// Default data adapter name, which is also the base DefaultFixedName and therefore the
        /// stem of Name.
        /// </summary>
        public static string DB2_DEFAULT_DATA_ADAPTER_NAME = "db2DataAdapter";
        /// <summary>
        /// Tray name under which AddTheConnectionToTheComponentTray reports a newly created
        /// connection.
        /// </summary>
        public static string DB2_DEFAULT_CONNECTION_NAME = "db2Connection";
        public static string DEFAULT_SELECT_VAR_NAME = "db2SelectCommand";
        public static string DEFAULT_INSERT_VAR_NAME = "db2InsertCommand";
        public static string DEFAULT_UPDATE_VAR_NAME = "db2UpdateCommand";
        public static string DEFAULT_DELETE_VAR_NAME = "db2DeleteCommand";
        public static string DEFAULT_DATAADAPTER_VAR_NAME = "db2DataAdapter";
        public static string DEFAULT_SP_VAR_NAME = "db2SPCommand";
        public static string DEFAULT_SUDF_VAR_NAME = "db2ScalarUDFCommand";
        public static string DEFAULT_TUDF_VAR_NAME = "db2TableUDFCommand";
        protected static string DEFAULT_SELECT_STATEMENT = "Select * from SYSCAT.PROCEDURES";
        protected static string DEFAULT_INSERT_TABLE_NAME = "SYSCAT";
        /// <summary>
        /// Backing fields for the DB2*Cmnd and DB2DataAdapterCmnd properties; they stay null until
        /// those setters run.
        /// </summary>
        private DB2Command m_db2SelectCommand;
        private DB2Command m_db2InsertCommand;
        private DB2Command m_db2UpdateCommand;
        private DB2Command m_db2DeleteCommand;
        private DB2DataAdapter m_db2DataAdapter;
        /// <summary>
        /// Connection being placed on the tray; it is kept in a field because the ComponentComparer
        /// callback receives only the tray component and compares it against this one.
        /// </summary>
        protected DB2Connection m_currentDB2Connection;
        protected XmlNode m_currentTopLevelNode;

        #region class factory
        /// <summary>
        /// Reads the OBJECT_CLASS child, trims and upper-cases it, and compares it ordinally with
        /// the enum names. For example " table " becomes "TABLE" and yields IBMDB2CodeGenTable. A
        /// missing OBJECT_CLASS child makes SelectSingleNode return null, so reading InnerText
        /// throws.
        /// </summary>
        public static IBMDB2CodeGenCore ClassFactory(XmlNode topNode)
        {
            IBMDB2CodeGenCore objCodeGen;

            string type = topNode.SelectSingleNode("OBJECT_CLASS").InnerText.Trim();
            type = type.Trim().ToUpperInvariant();
            if (type.Equals(CodeGenType.CONNECTION.ToString(), StringComparison.InvariantCulture))
            {
                objCodeGen = new IBMDB2CodeGenConnection();
            }
            else if (type.Equals(CodeGenType.TABLE.ToString(), StringComparison.InvariantCulture))
            {
                objCodeGen = new IBMDB2CodeGenTable();
            }
            else if (type.Equals(CodeGenType.VIEW.ToString(), StringComparison.InvariantCulture))
            {
                objCodeGen = new IBMDB2CodeGenView();
            }
            else if (type.Equals(CodeGenType.COLUMN.ToString(), StringComparison.InvariantCulture))
            {
                objCodeGen = new IBMDB2CodeGenColumn();
            }
            else if (type.Equals(CodeGenType.SP.ToString(), StringComparison.InvariantCulture))
            {
                objCodeGen = new IBMDB2CodeGenSP();
            }
            else if (type.Equals(CodeGenType.UDF.ToString(), StringComparison.InvariantCulture))
            {
                objCodeGen = new IBMDB2CodeGenUDF();
            }
            else if (type.Equals(CodeGenType.DATA_ADAPTER.ToString(), StringComparison.InvariantCulture))
            {
                objCodeGen = new IBMDB2CodeGenDA();
            }
            else
            {
                // Unmatched or empty class names fall back to the core, whose DoGenerateCode only
                // runs Initialize and whose ReGenerateCode returns false.
                objCodeGen = new IBMDB2CodeGenCore();
            }

            return objCodeGen;
        }
        #endregion

        #region Ctor and Dtor
        /// <summary>
        /// CodeWriteOut is cleared before LiveObjectCreation is set to true, which clears it again,
        /// so a new instance starts in live mode with no code buffer. NumGenID starts at -1 so the
        /// first InternalVarInitializer increment gives 0, for example Name "db2DataAdapter0".
        /// </summary>
        public IBMDB2CodeGenCore()
        {
            CodeWriteOut = false;

            CodeGenClassType = CodeGenType.UNKNOWN;
            NumGenID = -1;
            LiveObjectCreation = true;
            CodeGenConnectionObj = null;
        }
        #endregion

        #region Live Object Generation
        /// <summary>
        /// Overridable hook; the base implementation does nothing.
        /// </summary>
        public virtual void TakeCareOfTheComponentTray(IBMVSCodeBridge vsCodeBridge)
        {
        }
        private IComponent m_compObject;
        /// <summary>
        /// Last component passed to ReportBackToTheManager.
        /// </summary>
        public IComponent IComponentObject
        {
            get
            {
                return m_compObject;
            }
            set
            {
                m_compObject = value;
            }
        }
        private bool m_createObjectOnly;
        /// <summary>
        /// When true, AddToTheCompTrayAndNotifyTheManager skips the tray but still reports the
        /// component to the event and to the Manager.
        /// </summary>
        public bool CreateObjectOnly
        {
            get
            {
                return m_createObjectOnly;
            }
            set
            {
                m_createObjectOnly = value;
            }
        }

        private DB2CodeGenManager m_manager;
        /// <summary>
        /// ReportBackToTheManager dereferences this without a null check, so it must be set before
        /// any live component is reported.
        /// </summary>
        public DB2CodeGenManager Manager
        {
            get
            {
                return m_manager;
            }
            set
            {
                m_manager = value;
            }
        }

        protected bool m_liveObjectGeneration;
        /// <summary>
        /// Turning live mode on forces CodeWriteOut off. Turning it off leaves CodeWriteOut
        /// unchanged, so switch to code mode by clearing this first and then setting CodeWriteOut
        /// to true; in the reverse order the CodeWriteOut setter discards the true.
        /// </summary>
        public bool LiveObjectCreation
        {
            set
            {
                //we do not need anything written out, just set the value to false
                if (value)
                    CodeWriteOut = false;

                m_liveObjectGeneration = value;
            }
            get
            {
                return m_liveObjectGeneration;
            }
        }

        /// <summary>
        /// Does nothing in code-only mode. Otherwise the component goes on the tray only when a
        /// bridge exists and CreateObjectOnly is false, and it is reported in every live case.
        /// </summary>
        protected void AddToTheCompTrayAndNotifyTheManager(IBMVSCodeBridge vsCodeBridge, IComponent o, string name)
        {

            //means only code generation requested
            if (!LiveObjectCreation)
                return;

            if (vsCodeBridge != null && CreateObjectOnly == false)
            {
                vsCodeBridge.AddToTheComponentTray(o, name);
            }

            ReportBackToTheManager(o, name);
        }

        /// <summary>
        /// Notifies event subscribers first, then records the component on the Manager and on
        /// IComponentObject.
        /// </summary>
        protected void ReportBackToTheManager(IComponent o, string name)
        {
            //ReportBackToTheClientTool the created component
            if (CodeGenCompTrayAddNotificationEvent != null)
            {
                IBMVSNetEventArgs args = new IBMVSNetEventArgs(o);
                args.StringData = name;
                CodeGenCompTrayAddNotificationEvent(this, args);
            }
            Manager.IComoponentObject = o;
            IComponentObject = o;
        }
        #endregion

        #region Properties
        private DbPlatformName m_platFormName;
        public DbPlatformName PlatFormName
        {
            get
            {
                return m_platFormName;
            }
            set
            {
                m_platFormName = value;
            }
        }
        private bool m_CodeOutput;
        /// <summary>
        /// While live mode is on, any value is coerced to false. m_CodeOutput is stored before
        /// CodeWriter is assigned because the CodeWriter setter checks CodeWriteOut. Enabling
        /// output assigns a null CodeWriter, which builds a fresh StringBuilder and an indented
        /// XmlTextWriter over it, so each enable starts from an empty buffer. Disabling leaves the
        /// old buffer in place, but GeneratedCode and the Write* helpers then ignore it.
        /// </summary>
        public bool CodeWriteOut
        {
            set
            {
                //if live object is being generated, no point for writing code also
                if (LiveObjectCreation)
                    value = false;

                m_CodeOutput = value;
                if (value)
                    CodeWriter = null;
            }
            get
            {
                return m_CodeOutput;
            }
        }
        /// <summary>
        /// Default XPath for the object nodes; subclasses may override it.
        /// </summary>
        protected virtual string ObjectsXPath
        {
            get
            {
                return "DB2_OBJECT";
            }
        }
        /// <summary>
        /// Base returns false; Initialize calls this on CodeGenConnectionObj so the connection's
        /// code is written into the same writer.
        /// </summary>
        public virtual bool ReGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            return false;
        }
        public virtual string TopLevelNodeName
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Name of the block element that Initialize opens; a null result from the base would be
        /// passed straight to WriteStartElement.
        /// </summary>
        public virtual string NodeBlockCodeGen
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the buffer text only in code mode; otherwise null.
        /// </summary>
        public string GeneratedCode
        {
            get
            {
                if (!CodeWriteOut)
                    return null;

                return CodeWriter.ToString();
            }
        }
        private StringBuilder m_CodeStringBuilder;
        /// <summary>
        /// In code mode it stores the builder and rebuilds CodeXmlWriter on top of it, and a null
        /// value makes setUpTheCodeXmlWriter create a new builder. Outside code mode it clears the
        /// builder and leaves CodeXmlWriter untouched.
        /// </summary>
        public StringBuilder CodeWriter
        {
            set
            {
                if (!CodeWriteOut)
                {
                    m_CodeStringBuilder = null;
                    return;
                }

                m_CodeStringBuilder = value;
                CodeXmlWriter = setUpTheCodeXmlWriter();
            }
            get
            {
                return m_CodeStringBuilder;
            }
        }

        /// <summary>
        /// Wraps m_CodeStringBuilder in a StringWriter and an indented XmlTextWriter, so every
        /// element written ends up in the buffer that GeneratedCode reads. It creates the builder
        /// first if none exists.
        /// </summary>
        private XmlTextWriter setUpTheCodeXmlWriter()
        {
            if (m_CodeStringBuilder == null)
                m_CodeStringBuilder = new StringBuilder();

            StringWriter sw = new StringWriter(m_CodeStringBuilder);
            XmlTextWriter xw = new XmlTextWriter(sw);
            xw.Formatting = Formatting.Indented;

            return xw;
        }

        private XmlTextWriter m_currentCodeXmlWriter;
        /// <summary>
        /// Outside code mode it drops the writer. In code mode a null value discards the current
        /// builder and starts a new builder and writer, which is how Initialize gets an empty
        /// buffer. A non-null writer is stored as is, while CodeWriter keeps pointing at the old
        /// builder.
        /// </summary>
        public XmlTextWriter CodeXmlWriter
        {
            get
            {
                return m_currentCodeXmlWriter;
            }
            set
            {
                if (!CodeWriteOut)
                {
                    m_currentCodeXmlWriter = null;
                    return;
                }

                if (value == null)
                {
                    m_CodeStringBuilder = null;
                    value = setUpTheCodeXmlWriter();
                }

                m_currentCodeXmlWriter = value;
            }
        }

        #endregion

        #region Class Methods
        /// <summary>
        /// Convenience overload that binds the parameter as an input.
        /// </summary>
        protected virtual DB2Parameter GenAddParamCode(IBMVSCodeBridge vsCodeBridge, XmlNode col, string colName, string commandVarName, string colPref1, string colPref2, string commentTbl, DB2Command command)
        {
            return GenAddParamCode(vsCodeBridge, col, colName, commandVarName, colPref1, colPref2, commentTbl, "Input", command);
        }

        /// <summary>
        /// Maps the exact, case-sensitive direction names; any other text, including "input", falls
        /// back to Input.
        /// </summary>
        private ParameterDirection getParamDir(string pDir)
        {
            if (pDir.Equals("Input"))
            {
                return ParameterDirection.Input;
            }
            else if (pDir.Equals("Output"))
            {
                return ParameterDirection.Output;
            }
            else if (pDir.Equals("InputOutput"))
            {
                return ParameterDirection.InputOutput;
            }
            else if (pDir.Equals("ReturnValue"))
            {
                return ParameterDirection.ReturnValue;
            }
            else
            {
                return ParameterDirection.Input;
            }
        }

        /// <summary>
        /// Reads TYPENAME, LENGTH, SCALE and NULLS from the column node. In live mode it builds a
        /// real DB2Parameter and adds it to db2O. In code mode it emits an equivalent
        /// Parameters.Add call through the bridge and returns an empty DB2Parameter that is
        /// attached to nothing.
        /// </summary>
        protected virtual DB2Parameter GenAddParamCode(IBMVSCodeBridge vsCodeBridge, XmlNode col, string colName, string commandVarName, string colPref1, string colPref2, string commentTbl, string pDir, DB2Command db2O)
        {
            string nodeVal       = col.SelectSingleNode("TYPENAME").InnerText;
            string ibmDataDB2Str = null;
            string size          = null;
            string scale         = null;
            string precision     = null;
            string nulls         = null;
            // A parameter is nullable unless a NULLS child exists; "Y" keeps it nullable and any
            // other value makes it non-nullable.
            string nullStr       = true.ToString();

            if (nodeVal != null)
                nodeVal = nodeVal.Trim().ToUpperInvariant();

            size  = utilities.Utilities.GetChildNodeToInt(col, "LENGTH");
            scale = utilities.Utilities.GetChildNodeToInt(col, "SCALE");
            nulls = utilities.Utilities.GetChildNodeToString(col, "NULLS");
            if (nulls != null)
            {
                if (nulls.Equals("Y"))
                    nullStr = true.ToString();
                else
                    nullStr = false.ToString();
            }

            // For DECIMAL and FLOAT the length moves into precision and size becomes 0. For
            // example LENGTH 5 with no PRECISION gives precision "5" and size "0". Other types
            // keep LENGTH as size and use precision "0".
            if (nodeVal.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) || nodeVal.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
            {
                precision = utilities.Utilities.GetChildNodeToInt(col, "PRECISION");
                //for decimal type, precision is 0 when size is 5:5 == set it to Length value
                if (precision == null || precision.Trim().Length == 0)
                    precision = size;

                size = "0";
            }
            else
            {
                precision = "0";
            }

            // The parameter name is prefix, column and suffix, each parsed as a user identifier
            // and then formatted. The "Original_" prefix binds to the row's original values, and
            // every other prefix binds to current values.
            if (LiveObjectCreation)
            {
                if (colName != null)
                    colName = colName.Trim();
                string qualifiedParamName = utilities.Utilities.ParseUserIdentifier(colPref1) + utilities.Utilities.ParseUserIdentifier(colName)
                    + utilities.Utilities.ParseUserIdentifier(colPref2);
                qualifiedParamName = utilities.Utilities.FormatModelIdentifier(qualifiedParamName);
                if (qualifiedParamName != null)
                    qualifiedParamName = qualifiedParamName.Trim();
                DataRowVersion rowVersion = DataRowVersion.Current;
                if (colPref1 != null && colPref1.Equals("Original_"))
                    rowVersion = DataRowVersion.Original;

                DB2Type dtype = IBMDB2DataType.GetIBMDataDB2EquivalentDtypeEnum(nodeVal);

                // Int32.Parse throws if size, precision or scale is null or not an integer, so the
                // column node must yield numeric LENGTH and SCALE values. The arguments are, in
                // order: name, type, size, direction, nullable, precision, scale, source column,
                // row version and a null value.
                DB2Parameter dbParam = new DB2Parameter(
                                qualifiedParamName,                       //p1
                                dtype,                                    //p2
                                Int32.Parse(size),                        //p3
                                getParamDir(pDir),                        //p4
                                Boolean.Parse(nullStr),                   //p5
                                (byte)Int32.Parse(precision),             //p6
                                (byte)Int32.Parse(scale),                 //p7
                                colName,                                  //p8
                                rowVersion,                               //p9
                                null
                                );                          //p10
                // db2O must be non-null in live mode, because the parameter is added to its
                // collection.
                db2O.Parameters.Add(dbParam);
                return dbParam;
            }

            // In code mode the name is the raw concatenation, quoted as a whole. It does not go
            // through ParseUserIdentifier or FormatModelIdentifier as the live name does.
            string helperQualifiedParamName = colPref1 + colName + colPref2;
            helperQualifiedParamName = utilities.Utilities.getQuotedNameForObject(helperQualifiedParamName);
            colName = utilities.Utilities.getQuotedNameForObject(colName);
            ibmDataDB2Str = IBMDB2DataType.GetIBMDataDB2EquivalentDtype(nodeVal);

            //value type parameters
            XmlNode[] pNodes = new XmlNode[10];
            // The ten argument nodes follow the same order as the live constructor call above.
            // Precision and scale are tagged System.Byte so the emitted literals are cast to byte.
            pNodes[0] = vsCodeBridge.CreateASimpleParameterNode(helperQualifiedParamName, IBMVSCodeBridge.EXP_STR_CODE_TYPE, null);
            pNodes[1] = vsCodeBridge.CreateASimpleParameterNode(ibmDataDB2Str, IBMVSCodeBridge.EXP_TYPE_REF_CODE_TYPE, null);
            pNodes[2] = vsCodeBridge.CreateASimpleParameterNode(size, IBMVSCodeBridge.EXP_INT_CODE_TYPE, null);
            pNodes[3] = vsCodeBridge.CreateASimpleParameterNode("ParameterDirection." + pDir, IBMVSCodeBridge.EXP_VAR_REF_CODE_TYPE, null);
            pNodes[4] = vsCodeBridge.CreateASimpleParameterNode(nullStr, IBMVSCodeBridge.EXP_BOOL_CODE_TYPE, null);
            pNodes[5] = vsCodeBridge.CreateASimpleParameterNode(precision, IBMVSCodeBridge.EXP_INT_CODE_TYPE, "System.Byte");
            pNodes[6] = vsCodeBridge.CreateASimpleParameterNode(scale, IBMVSCodeBridge.EXP_INT_CODE_TYPE, "System.Byte");
            pNodes[7] = vsCodeBridge.CreateASimpleParameterNode(colName, IBMVSCodeBridge.EXP_STR_CODE_TYPE, null);
            // Generated code binds "Original_" columns to the original row version, as the live path does.
            pNodes[8] = vsCodeBridge.CreateASimpleParameterNode((colPref1 != null && colPref1.Equals("Original_")) ? "DataRowVersion.Original" : "DataRowVersion.Current", IBMVSCodeBridge.EXP_VAR_REF_CODE_TYPE, null);
            // The bridge supplies the null literal as user code, so it matches the target
            // language.
            pNodes[9] = vsCodeBridge.CreateASimpleParameterNode(vsCodeBridge.GetNullLiteral(), IBMVSCodeBridge.EXP_USER_CODE, null);
            // Create a new parameter for the temporary command variable. 
            XmlNode[] params_arr = new XmlNode[1];
            // Wraps the ten arguments in one "new IBM.Data.DB2.DB2Parameter(...)" initializer,
            // which becomes the single argument of the Add call.
            params_arr[0] = vsCodeBridge.CreateAnInitilizerParamNode("IBM.Data.DB2.DB2Parameter",
                                                                     null, //parameters from the previous statements
                                                                     pNodes
                                                                     , null);
            // Emits the call on the bridge's local variable for commandVarName, through its
            // Parameters getter, with commentTbl attached as the comment.
            vsCodeBridge.AddFuncCallStmnt(vsCodeBridge.LocalVarPrefix + commandVarName,
                        vsCodeBridge.GetterName("Parameters") + ".Add", commentTbl, params_arr);

            return new DB2Parameter();
        }
        #endregion

        #region ReadXML - Code Generation
        /// <summary>
        /// Stores the description, resets Name and clears both connection properties. In live mode
        /// it stops there so later steps reuse the same objects. In code mode it syncs and
        /// initializes the bridge and starts a fresh buffer. If a connection generator is attached,
        /// that generator writes into the same writer and the bridge is initialized again
        /// afterwards, so the connection's bridge state does not carry over. Finally it assigns a
        /// unique Name and opens the block element.
        /// </summary>
        protected virtual void Initialize(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {

            ObjectDescription = objDesc;

            Name = DefaultFixedName;
            ConnectionString = null;
            DBConnectionName = null;

            //do not initialize so that the code builder uses the same object
            if (LiveObjectCreation)
                return;

            vsCodeBridge.CodeWriteOut = CodeWriteOut;
            vsCodeBridge.Initialize();
            // The CodeXmlWriter should be null here.
            CodeXmlWriter = null;

            // This holds the ConnectionCodeGen.
            if ( CodeGenConnectionObj != null )
            {
                // Make sure the ConnectionCodeGen is settup not the Core.
                // Must contain a CodeXmlWriter. Code parts will be written 
                // to the File, not the CodeWriter StringBuilder.
                CodeGenConnectionObj.CodeWriteOut = CodeWriteOut;
                CodeGenConnectionObj.CodeXmlWriter = CodeXmlWriter;
                // The bridge should not have any of its own Initialize Code
                // in it's TreeModel at this point as there is no XML file.
                CodeGenConnectionObj.ReGenerateCode( vsCodeBridge, objDesc );
                // Now Initialize the bridge code specific bits for it's code.
                vsCodeBridge.Initialize();
            }

            // m_numGen is passed by reference, so the bridge updates the counter directly and
            // bypasses any NumGenID override.
            Name = vsCodeBridge.CreateAUniqueID("db2", DefaultFixedName, ref m_numGen);
            vsCodeBridge.CodeXmlWriter = CodeXmlWriter;
            
            // The block element is left open here; a later WriteEndElement closes it.
            WriteStartElement(NodeBlockCodeGen);
            // The decrement cancels out the increment in the next InternalVarInitializer, which
            // therefore lands back on the value CreateAUniqueID left.
            NumGenID--;
        }

        protected XmlNode m_objDescNode;
        public XmlNode ObjectDescription
        {
            get
            {
                return m_objDescNode;
            }
            set
            {
                m_objDescNode = value;
            }
        }

        /// <summary>
        /// Returns status unchanged so callers can return the notification's result in one
        /// statement; with no subscribers it only returns.
        /// </summary>
        protected Enum NotifyTheClient(Enum status, string msg, XmlNode objDocNode)
        {
            if (CodeGenStatusNotificationEvent == null)
                return status;

            IBMVSNetEventArgs args = new IBMVSNetEventArgs((object)status);
            //data arguments  (Enum msg)
            args.EventDataArguments = new Object[2];
            args.EventDataArguments[0] = msg;
            args.EventDataArguments[1] = objDocNode;

            CodeGenStatusNotificationEvent(this, args);

            return status;
        }
        /// <summary>
        /// Base ignores assignments and returns null, so a core instance creates connections with a
        /// null connection string.
        /// </summary>
        public virtual string ConnectionString
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Forwards both ways to CodeGenConnectionObj; without one, reads return null and writes
        /// are ignored.
        /// </summary>
        public virtual string DBConnectionName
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
                if (CodeGenConnectionObj != null)
                    CodeGenConnectionObj.DBConnectionName = value;
            }
        }
        private IBMDB2CodeGenConnection m_codeGenConnection;
        public IBMDB2CodeGenConnection CodeGenConnectionObj
        {
            get
            {
                return m_codeGenConnection;
            }
            set
            {
                m_codeGenConnection = value;
            }
        }
        /// <summary>
        /// Stem for Name in Initialize and InternalVarInitializer.
        /// </summary>
        public virtual string DefaultFixedName
        {
            get
            {
                return DB2_DEFAULT_DATA_ADAPTER_NAME;
            }
        }

        /// <summary>
        /// Generation counter shared by Initialize and InternalVarInitializer.
        /// </summary>
        private int m_numGen;
        public virtual int NumGenID
        {
            get
            {
                return m_numGen;
            }
            set
            {
                m_numGen = value;
            }
        }

        /// <summary>
        /// Base generation only initializes; subclasses add the object-specific output.
        /// </summary>
        public virtual void DoGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            Initialize(vsCodeBridge, objDesc);
        }

        private Enum m_objType;
        public virtual Enum CodeGenClassType
        {
            get
            {
                return m_objType;
            }
            set
            {
                m_objType = value;
            }
        }
        private string m_name;
        public virtual string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }
        #endregion

        #region Code Generation Methods

        /// <summary>
        /// Writes the start element for a given XSLT macro
        /// </summary>
        /// <param name="nodeName">Name of the call-template to write</param>
        protected void WriteStartElement(string nodeName)
        {
            // These helpers check the backing field directly and write nothing outside code mode.
            // In code mode the CodeWriteOut setter has already built CodeXmlWriter, so it is
            // non-null.
            if (!m_CodeOutput)
                return;
            CodeXmlWriter.WriteStartElement(nodeName);
        }

        /// <summary>
        /// End the previous xsl:call-template
        /// </summary>
        protected void WriteEndElement()
        {
            if (!m_CodeOutput)
                return;

            CodeXmlWriter.WriteEndElement();
        }

        /// <summary>
        ///  Writes a string to an XML element
        /// </summary>
        /// <param name="node">The XML node name</param>
        /// <param name="val">The value for this XML node</param>
        protected void WriteElementString(string node, string val)
        {
            if (!m_CodeOutput)
                return;

            CodeXmlWriter.WriteElementString(node, val);
        }

        /// <summary>
        /// Writes a string to an XML element within CDATA
        /// </summary>
        /// <param name="data"></param>
        protected void WriteCDataElement(string data)
        {
            if (!m_CodeOutput)
                return;
            CodeXmlWriter.WriteCData(data);
        }

        /// <summary>
        /// In code mode it clears the bridge's code tree, hands it the current writer, and advances
        /// the counter. For example, with a NumGenID of 0 Name becomes "db2DataAdapter1" for the
        /// base DefaultFixedName.
        /// </summary>
        protected virtual void InternalVarInitializer(IBMVSCodeBridge vsCodeBridge)
        {
            //reset the code stuff
            if (LiveObjectCreation)
                return;

            vsCodeBridge.CodeTreeModel = null;
            if (CodeWriteOut)
                vsCodeBridge.CodeXmlWriter = CodeXmlWriter;
            NumGenID += 1;
            Name = DefaultFixedName + NumGenID.ToString();
        }

        /// <summary>
        /// Two-argument form; the third substitution is null.
        /// </summary>
        protected virtual string GetAComment(string msgId, string arg1, string arg2)
        {
            return GetAComment(msgId, arg1, arg2, null);
        }

        /// <summary>
        /// Loads the message identified by msgId from the localized resources, with up to three
        /// substitution arguments.
        /// </summary>
        protected virtual string GetAComment(string msgId, string arg1, string arg2, string arg3)
        {
            string[] triple = { arg1, arg2, arg3 };
            return IBM.Data.Tools.Utilities.Common.CNLS.loadString(msgId, triple);
        }

        /// <summary>
        /// A null value is replaced by a new DB2Command, and the command type is always Text. The
        /// adapter keeps its previous command until setDb2DataAdapterCommands runs again.
        /// </summary>
        protected virtual IBM.Data.DB2.DB2Command DB2SelectCmnd
        {
            set
            {
                if (value == null)
                    value = new DB2Command();

                m_db2SelectCommand = value;
                m_db2SelectCommand.CommandType = CommandType.Text;
            }
            get
            {
                return m_db2SelectCommand;
            }
        }
        /// <summary>
        /// A null value creates a new adapter and four fresh empty commands, then wires them in. A
        /// non-null adapter gets whatever commands are currently held, which replaces its own
        /// commands with null for any that were never set.
        /// </summary>
        protected virtual IBM.Data.DB2.DB2DataAdapter DB2DataAdapterCmnd
        {
            set
            {
                if (value == null)
                {
                    value = new DB2DataAdapter();

                    //the below statements will ensure that fresh.empty DB2command are created
                    DB2SelectCmnd = null;
                    DB2InsertCmnd = null;
                    DB2DeleteCmnd = null;
                    DB2UpdateCmnd = null;

                    m_db2DataAdapter = value;

                    setDb2DataAdapterCommands();
                }
                else
                {
                    m_db2DataAdapter = value;
                    setDb2DataAdapterCommands();
                }
            }
            get
            {
                return m_db2DataAdapter;
            }
        }
        /// <summary>
        /// Copies the four current command fields onto the adapter; m_db2DataAdapter must already
        /// be assigned.
        /// </summary>
        private void setDb2DataAdapterCommands()
        {
            m_db2DataAdapter.SelectCommand = DB2SelectCmnd;
            m_db2DataAdapter.InsertCommand = DB2InsertCmnd;
            m_db2DataAdapter.UpdateCommand = DB2UpdateCmnd;
            m_db2DataAdapter.DeleteCommand = DB2DeleteCmnd;
        }
        /// <summary>
        /// Same rules as DB2SelectCmnd: null becomes a new command, and the type is Text.
        /// </summary>
        protected virtual IBM.Data.DB2.DB2Command DB2DeleteCmnd
        {
            set
            {
                if (value == null)
                    value = new DB2Command();

                m_db2DeleteCommand = value;

                m_db2DeleteCommand.CommandType = CommandType.Text;
            }
            get
            {
                return m_db2DeleteCommand;
            }
        }
        /// <summary>
        /// Same rules as DB2SelectCmnd: null becomes a new command, and the type is Text.
        /// </summary>
        protected virtual IBM.Data.DB2.DB2Command DB2UpdateCmnd
        {
            set
            {
                if (value == null)
                    value = new DB2Command();

                m_db2UpdateCommand = value;
                m_db2UpdateCommand.CommandType = CommandType.Text;
            }
            get
            {
                return m_db2UpdateCommand;
            }
        }
        /// <summary>
        /// Same rules as DB2SelectCmnd: null becomes a new command, and the type is Text.
        /// </summary>
        protected virtual IBM.Data.DB2.DB2Command DB2InsertCmnd
        {
            set
            {
                if (value == null)
                    value = new DB2Command();

                m_db2InsertCommand = value;

                m_db2InsertCommand.CommandType = CommandType.Text;
            }
            get
            {
                return m_db2InsertCommand;
            }
        }
        #endregion




        #region Live Object Comparisons
        /// <summary>
        /// Returns false when either adapter is null. It returns true when they are equal, or when
        /// both are sited under the same site name.
        /// </summary>
        public static bool Compare2DB2DataAdapters(DB2DataAdapter da1, DB2DataAdapter da2)
        {
            if (da1 == null || da2 == null)
                return false;

            if (da1.Equals(da2) || (da1.Site != null && da2.Site != null && da1.Site.Name.Equals(da2.Site.Name)))
                return true;

            return false;
        }
  


        /// <summary>
        /// Returns false when either connection is null, and true when both strings are null or
        /// both empty. Otherwise it parses host, port, database and user from each string. Without
        /// a port on either side, host, database and trimmed user must match, ignoring case for the
        /// user. With a port on either side, only host, port and user are compared, so two strings
        /// that differ only in database still count as the same.
        /// </summary>
        public static bool Compare2DB2Connections(DB2Connection conn1, DB2Connection conn2)
        {
            if (conn1 == null || conn2 == null)
                return false;

            if ((conn1.ConnectionString == null && conn2.ConnectionString == null) || (conn1.ConnectionString.Length == 0 && conn2.ConnectionString.Length == 0))
                return true;

            if (conn1.ConnectionString == null || conn2.ConnectionString == null)
                return false;

            string host1 = null, host2 = null;
            string port1 = null, port2 = null;
            string database1 = null, database2 = null;
            string username1 = null, username2 = null;

            utilities.Utilities.ParseTheConnectionString(conn1.ConnectionString, out host1, out port1, out database1, out username1);
            utilities.Utilities.ParseTheConnectionString(conn2.ConnectionString, out host2, out port2, out database2, out username2);

            if ((port1 == null || port1.Trim().Length == 0) && (port2 == null || port2.Trim().Length == 0))
            {
                if (!(String.Equals(host1, host2) && String.Equals(database1, database2)
                        && username1.ToUpperInvariant().Trim().Equals(username2.ToUpperInvariant().Trim())))
                    return false;
            }
            else
            {
                if (String.Equals(host1, host2) && String.Equals(port1, port2)
                        && username1.ToUpperInvariant().Equals(username2.ToUpperInvariant()))
                    return true;

                return false;
            }
            return true;
        }

        /// <summary>
        /// ComponentComparer callback for the tray search. A component without a site, or one that
        /// is not a DB2Connection, throws and is treated as a non-match.
        /// </summary>
        private bool
            areDB2ConnectionsTheSame(IComponent comp)
        {
            try
            {
                DB2Connection db = (DB2Connection)comp.Site.Component;
                return Compare2DB2Connections(m_currentDB2Connection, db);
            }
            catch (Exception exc)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a candidate connection from ConnectionString. A rejected string is swallowed,
        /// leaving the connection's default string. The tray is then searched for an equivalent
        /// connection. If none is found, or there is no bridge, the new instance is returned with
        /// brandNew true. Otherwise the tray's instance replaces it, and the password is hidden on
        /// whichever instance is returned.
        /// </summary>
        private DB2Connection
            DB2ManagerConnectionInstanceCreator(IBMVSCodeBridge vsCodeBridge, out bool brandNew)
        {
            brandNew = false;
            m_currentDB2Connection = new DB2Connection();
            try
            {
                m_currentDB2Connection.ConnectionString = ConnectionString;
            }
            catch (Exception exc)
            {
                string msg = exc.Message;
            }
            m_currentDB2Connection.HidePassword();

            IComponent comp = null;
            if (vsCodeBridge != null)
                comp = vsCodeBridge.ComponentExistsOnTheComponentTray(m_currentDB2Connection.GetType(),
                    new IBMVSCodeBridge.ComponentComparer(areDB2ConnectionsTheSame));
            if (comp == null)
            {
                brandNew = true;
                return m_currentDB2Connection;
            }

            m_currentDB2Connection = (DB2Connection)comp;
            m_currentDB2Connection.HidePassword();

            return m_currentDB2Connection;
        }

        /// <summary>
        /// Only a brand-new connection is added and reported, under "db2Connection", and only in
        /// live mode. An existing tray connection is returned with no notification.
        /// </summary>
        public DB2Connection AddTheConnectionToTheComponentTray(IBMVSCodeBridge vsCodeBridge)
        {
            bool brandNew;
            DB2Connection db2Conn = DB2ManagerConnectionInstanceCreator(vsCodeBridge, out brandNew);
            if (brandNew)//means this is a new component.. so just add to the tray
            {
                this.AddToTheCompTrayAndNotifyTheManager(vsCodeBridge, db2Conn, DB2_DEFAULT_CONNECTION_NAME);
            }
            return db2Conn;
        }
        #endregion

    }
}
