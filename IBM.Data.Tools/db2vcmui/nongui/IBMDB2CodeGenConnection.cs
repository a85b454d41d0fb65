/*
 * Emits the declaration and setup code for a DB2 connection component, or in live-object mode only
 * adds the connection to the component tray. Generation declares a private
 * IBM.Data.DB2.DB2Connection variable, adds an initializer and a ConnectionString setter through
 * the code bridge, and records the output in an XML element named by TopLevelNodeName. Setting
 * ConnectionString or DBConnectionName to null reads the value from the DATACONNECTION element of
 * ObjectDescription, so ObjectDescription must be assigned before either is reset.
 */
using System;
using System.Xml;
using EnvDTE;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    public class IBMDB2CodeGenConnection : IBMDB2CodeGenCore
    {

        public IBMDB2CodeGenConnection()
        {
            CodeGenClassType = CodeGenType.CONNECTION;
        }

        public override void TakeCareOfTheComponentTray(IBMVSCodeBridge vsCodeBridge)
        {
            // The tray is only touched when objects are created live; in code-generation mode this
            // does nothing.
            if (!LiveObjectCreation)
                return;
            AddTheConnectionToTheComponentTray(vsCodeBridge);
        }

        private string m_connString = null;
        private string m_dbConnName = null;

        private void dbConnectionDisposer(object sender, EventArgs args)
        {
        }

        public override string DBConnectionName
        {
            get
            {
                return m_dbConnName;
            }
            set
            {
                // Null means take the DBCONNNAME attribute from the current object description.
                if (null == value)
                    value = utilities.Utilities.GetXmlAttribute(ObjectDescription, "DATACONNECTION", "DBCONNNAME");
                m_dbConnName = value;
             }
        }
        
        public override string DefaultFixedName 
        { 
            get 
            {
                return DB2_DEFAULT_CONNECTION_NAME;
            } 
        }

        public override string ConnectionString
        {
            get
            {
                return m_connString;
            }
            set
            {
                if (null == value)
                    value = utilities.Utilities.GetXmlAttribute(ObjectDescription, "DATACONNECTION", "DBCONNSTRING");
                m_connString = value;
                // Each new connection string also reloads the connection name from the same
                // description, so the two values stay read from one source.
                DBConnectionName = null;
            }
        }

        public override bool ReGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            // In live mode there is no code to regenerate, so this reports success without
            // touching the bridge.
            if (LiveObjectCreation)
                return true;

            // Returns false when the bridge will not insert code or a variable with this Name
            // already exists, so no duplicate declaration is produced.
            if (!vsCodeBridge.DoInsertCode || vsCodeBridge.ContainsVariableDecl(Name))
                return false;

            vsCodeBridge.CodeWriteOut = CodeWriteOut;
            vsCodeBridge.Initialize();
            // Must come before the ConnectionString reset below, which reads its fallback
            // attributes from this description.
            ObjectDescription = objDesc;

            vsCodeBridge.SetTheVarDeclStartingPoint(null);
            vsCodeBridge.StatementsInsertionPoint = IBMVSCodeBridge.IBMVStmntsInsertionPoint.VARIABLE_DECLARATION;

            ConnectionString = null;
            _doGenerateCode(vsCodeBridge, objDesc);

            return true;
        }

        public override string NodeBlockCodeGen
        {
            get
            {
                return CONNECTIONS_BLOCK;
            }
        }

        public override void DoGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            Initialize(vsCodeBridge, objDesc);
            _doGenerateCode(vsCodeBridge, objDesc);
            WriteEndElement();
        }
        private void _doGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            if (false == LiveObjectCreation)
            {
                // The bridge writes into the same XML writer, so its output lands inside the
                // element opened next.
                vsCodeBridge.CodeXmlWriter = this.CodeXmlWriter;
                WriteStartElement(TopLevelNodeName);

                string[] args = { Name, DBConnectionName };
                string varDecl = CNLS.loadString("CODEGEN_CONN_VAR_DECL", args);

                vsCodeBridge.AddVariableDeclStmnt(Name, "IBM.Data.DB2.DB2Connection", varDecl, vsCMAccess.vsCMAccessPrivate.ToString());
                
                vsCodeBridge.AddInitializerStatement(vsCodeBridge.LocalVarPrefix + Name, "IBM.Data.DB2.DB2Connection", Name, null);

                string[] args2 = { ConnectionString };
                // Pairs the connection string with the STRING assign type for the setter
                // statement.
                string[] args3 = { ConnectionString, IBMVSCodeBridge.IBMVSAssignType.STRING.ToString() };
                varDecl = CNLS.loadString("GENCODE_SETTING_CONN_STRING", args2);
                vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + Name, "ConnectionString", varDecl, args3, IBMVSCodeBridge.IBMVSAssignType.STRING.ToString());
                vsCodeBridge.CodeGenerator();
                WriteEndElement();
            }
            // Reached in both modes, but only acts when LiveObjectCreation is true.
            TakeCareOfTheComponentTray(vsCodeBridge);
        }

        public override string TopLevelNodeName
        {
            get
            {
                return CONNECTION_TOP_LEVEL_NODE_NAME;
            }
        }
    }
}
