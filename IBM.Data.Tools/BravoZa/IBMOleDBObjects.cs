/*
 * Defines two kinds of database function for the designer. WebServiceFunction only holds settings
 * for a web service operation: the WSDL and operation names, per-parameter collections and three
 * flags, with no logic of its own. OleDbFunction moves its state to and from XML.
 * SetOLEDBTblFunctionXML, also reached through SetXML, fills name, schema, specific name,
 * language, external name, a column list and the SQL body from a NewDataSet/UDF document, and
 * GetXML writes those fields out under NewDataSet/Function. CreateUIColumnPropertyInst and
 * SetOLEDBTblFunctionXML reach the connection by casting Parent to DataConn, so Parent must be a
 * DataConn with a live VsConnInst.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.db2vtask;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// Plain settings holder for a web service operation, where every property reads and writes its
    /// field directly with no checks. The three dictionaries and ParamNames start null and are
    /// replaced whole by their setters, so callers must assign them before reading entries.
    /// </summary>
    public class WebServiceFunction : Function
    {

        private string wsdlName;
        private string operationName;
        private Dictionary<string, string> paramNameWsdlTypeList;
        private Dictionary<string, string> paramNameWsdlModeList;
        private Dictionary<string, string> paramNameDbTypeList;
        private List<string> paramNames;

        /// <summary>
        /// The three flags start false and change only through their property setters.
        /// </summary>
        private bool m_advancedOpLateBinding = false;
        private bool m_soapSmallEnvelopeMsgLength = false;
        private bool m_soapLargeEnvelopeMsgLength = false;
        public String WsdlName
        {
            get { return wsdlName; }
            set { wsdlName = value; }
        }

        public String OperationName
        {
            get { return operationName; }
            set { operationName = value; }
        }

        public Dictionary<string, string> ParamNameWsdlTypeList
        {
            get { return paramNameWsdlTypeList; }
            set { paramNameWsdlTypeList = value; }
        }

        public Dictionary<string, string> ParamNameWsdlModeList
        {
            get { return paramNameWsdlModeList; }
            set { paramNameWsdlModeList = value; }
        }

        public Dictionary<string, string> ParamNameDbTypeList
        {
            get { return paramNameDbTypeList; }
            set { paramNameDbTypeList = value; }
        }

        public List<string> ParamNames
        {
            get { return paramNames; }
            set { paramNames = value; }
        }

        public bool advancedOpLateBinding
        {
            get { return m_advancedOpLateBinding; }
            set { m_advancedOpLateBinding = value; }
        }

        public bool SOAPSmallEnvelopeMsgLength
        {
            get { return m_soapSmallEnvelopeMsgLength; }
            set { m_soapSmallEnvelopeMsgLength = value; }
        }

        public bool SOAPLargeEnvelopeMsgLength
        {
            get { return m_soapLargeEnvelopeMsgLength; }
            set { m_soapLargeEnvelopeMsgLength = value; }
        }


    }

    public class OleDbFunction : Function
    {

        /// <summary>
        /// Calls the provider's CreateUIColumnPropertyInst first and then returns the provider's
        /// UIParamPropertiesInst, read after that call. A null Parent gives a
        /// NullReferenceException and a Parent of another type gives an InvalidCastException, both
        /// before the provider is touched.
        /// </summary>
        public UIPropertyClass CreateUIColumnPropertyInst()
        {
            ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.CreateUIColumnPropertyInst();
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Serialises the function as a Function element under NewDataSet, with one child element
        /// per field holding that field's text. The element names differ from those
        /// SetOLEDBTblFunctionXML reads (Function and FNNAME here, UDF and FUNCNAME there). The
        /// result is an empty string when the Function node is not created or when any step throws,
        /// so the two cases look the same to a caller.
        /// </summary>
        public override string GetXML()
        {
            string ret = "";

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            try
            {
                Utilities.Common.VSTrace.EnterIf(
                    Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceInfo);
                Utilities.Common.VsaiDB2Trace.FncEntry(
                    382);

                System.Xml.XmlElement outerNode2 = doc.CreateElement("NewDataSet");
                doc.AppendChild(outerNode2);

                System.Xml.XmlNode funcTableNode = null; 
                funcTableNode = createAndAppendNode(doc, "Function", outerNode2);

                // ret has not been assigned yet, so the caller receives an empty string.
                if (funcTableNode == null) return ret;

                System.Xml.XmlNode data = null; 

                data = createAndAppendNode(doc, "FNNAME", funcTableNode);
                if (data != null)
                    data.InnerText = this.Name;

                data = null;
                // m_returnsClause is the column list built by SetOLEDBTblFunctionXML from the
                // COLUMN elements, ending in a closing parenthesis.
                data = createAndAppendNode(doc, "RETURNS_CLAUSE", funcTableNode);
                if (data != null)
                    data.InnerText = m_returnsClause;

                data = null;
                data = createAndAppendNode(doc, "SPECIFICNAME", funcTableNode);
                if (data != null)
                    data.InnerText = this.m_specificName;


                data = null;
                data = createAndAppendNode(doc, "FUNCSCHEMA", funcTableNode);
                if (data != null)
                    data.InnerText = this.SchemaName;

                data = null;
                data = createAndAppendNode(doc, "DEFINER", funcTableNode);
                if (data != null)
                    data.InnerText = this.SchemaName;

                data = null;

                data = createAndAppendNode(doc, "LANGUAGE", funcTableNode);
                if (data != null)
                    data.InnerText = this.m_language;

                data = null;
                data = createAndAppendNode(doc, "EXTERNAL_NAME", funcTableNode);
                if (data != null)
                    data.InnerText = this.m_externalName;

                data = null;

                // OuterXml is read only after every element has been appended; an exception in any
                // earlier step leaves ret empty.
                ret = doc.OuterXml;
            }
            catch (Exception ex)
            {
                Utilities.Common.VSTrace.WriteLineIf(
                    Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceError,
                    "Error in GetXML for Table");
                Utilities.Common.VSTrace.WriteLineIf(
                    Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceError,
                    ex.Message);

                Utilities.Common.VsaiDB2Trace.FncData(382, 1, "Error in GetXML for Table");
                Utilities.Common.VsaiDB2Trace.FncData(382, 2, ex.StackTrace);
            }
            Utilities.Common.VSTrace.ExitIf(
                    Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceInfo);
            return ret;
        }

        /// <summary>
        /// Uses BuildCreate as the open mode, which is passed on only when the XML carries a
        /// PRIVILEGEROUTINES node.
        /// </summary>
        public override void SetXML(string xml)
        {
            SetOLEDBTblFunctionXML(xml, Core.DesignerOpenMode.BuildCreate);
        }

        /// <summary>
        /// Parses a NewDataSet/UDF document into this function. Null or blank XML returns at once
        /// and leaves every field as it was. Otherwise the fields are overwritten in order, and a
        /// failure partway through is only traced, so fields set before it keep their new values.
        /// </summary>
        public void SetOLEDBTblFunctionXML(string xml, Core.DesignerOpenMode mode)
        {
            try
            {
                Utilities.Common.VSTrace.EnterIf(
                    Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceInfo);
                Utilities.Common.VsaiDB2Trace.FncEntry(
                    381);

                if ((xml == null) || (xml.Trim().Length == 0))
                {
                    return;
                }
                // The body is cleared before parsing, so any later return or exception leaves it
                // empty rather than holding the previous function's text.
                SQLBody = "";


                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xml);

                System.Xml.XmlNode currentNode = doc.SelectSingleNode("NewDataSet/UDF");

                this.Name = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(currentNode, "FUNCNAME");
                this.SchemaName = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(currentNode, "FUNCSCHEMA");
                this.Comment = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(currentNode, "REMARKS");
                this.SpecificName = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(currentNode, "SPECIFICNAME");
                // The implementation text is wrapped in single quotes, so IMPLEMENTATION abc is
                // stored as 'abc' and GetXML writes it out with those quotes.
                this.m_externalName = "'" + db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(currentNode, "IMPLEMENTATION") + "'";
                this.m_language = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(currentNode, "LANGUAGE");

                // Identifiers are read raw first and only then passed through
                // FormatModelIdentifier; m_specificName is taken from the SpecificName property
                // assigned just above.
                this.Name = Utilities.Common.SQLIdentifierFormatter.FormatModelIdentifier(this.Name);
                this.m_specificName = Utilities.Common.SQLIdentifierFormatter.FormatModelIdentifier(this.SpecificName);
                this.SchemaName = Utilities.Common.SQLIdentifierFormatter.FormatModelIdentifier(this.SchemaName);


                DataConn dc = (DataConn)this.Parent;
                // Without a connection the method stops here. At that point the names, comment,
                // language and external name are already set, but the returns clause, SQL body and
                // privileges have not been touched.
                if ((dc == null) || (dc.VsConnInst == null))
                {
                    Utilities.Common.VSTrace.WriteLineIf(
                        Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceError,
                        "Cannot set procedure's xml, since dataConnection is null");
                    Utilities.Common.VsaiDB2Trace.FncData(381, 1, "Cannot set procedure's xml, since dataConnection is null");
                    return;
                }

                System.Xml.XmlNodeList colElements = currentNode.SelectNodes("COLUMNS/COLUMN");

                string paramName = null;
                string db2DataType = null;
                string param_length = null;

                StringBuilder localvars = new StringBuilder(200);

                foreach (System.Xml.XmlNode iNode in colElements)
                {
                    paramName = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(iNode, "PARMNAME");

                    localvars.Append("\"" + paramName);

                    db2DataType = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(iNode, "TYPENAME");

                    localvars.Append("\" " + db2DataType);

                    string cType = "";
                    bool bit2 = false;
                    ArrayList list = new ArrayList();
                    // Only the first element of the returned list is used, as an int type code.
                    // cType and bit2 are passed by value, so the call cannot change these locals.
                    list = IBM.Data.Tools.Util.OLEDBConstants.parseDB2Type(db2DataType, cType, bit2);
                    int dType = (int)list[0];

                    bool[] reqdProperties = new bool[3];
                    // Index 0 asks for length and scale and index 1 for length only; the third
                    // entry is not read here.
                    reqdProperties = IBM.Data.Tools.Util.OLEDBConstants.getReqdPropertiesForDType(dType);

                    // Example: column C1 of type T, where T needs length and scale, with LENGTH 10
                    // and SCALE 2, adds "C1" T(10,2) followed by a comma and space. A type needing
                    // neither adds only the quoted name and the type.
                    if (reqdProperties[0])
                    {
                        param_length = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(iNode, "LENGTH");

                        localvars.Append("(" + param_length + ",");

                        param_length = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(iNode, "SCALE");

                        localvars.Append(param_length + ")");

                    }
                    else if (reqdProperties[1])
                    {
                        param_length = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(iNode, "LENGTH");

                        localvars.Append("(" + param_length + ")");
                    }

                    localvars.Append(", ");
                }

                // Drops the trailing ", " and closes the list. The opening parenthesis is not
                // added here. When no COLUMN elements exist, nothing is removed and the list
                // holds only the closing parenthesis.
                if (localvars.Length >= 2)
                    localvars = localvars.Remove(localvars.Length - 2, 2);
                localvars.Append(")");

                // For column A of type T needing nothing and column B of type U needing length 20,
                // the clause stored here is "A" T, "B" U(20)).
                this.m_returnsClause = localvars.ToString();

                Provider.Common.VSFunc funcPromin = dc.VsConnInst.FuncFolderProvider;

                string routineSource = "";
                
                // The returned string is first tried as a file path. If ReadAllText throws for any
                // reason, the string itself becomes the body. A null or empty result leaves
                // SQLBody empty.
                routineSource = funcPromin.GetRoutineSource(this.SchemaName, this.SpecificName, this.Name);
                try
                {
                    if ((routineSource != null) && (routineSource.Length != 0))
                    {
                        string endResult = null;
                        try
                        {
                            endResult = System.IO.File.ReadAllText(routineSource);
                        }
                        catch { endResult = routineSource; }

                        SQLBody = endResult;
                    }
                }
                catch (System.IO.IOException ivoe)
                {
                    Utilities.Common.VSTrace.WriteLineIf(
                        Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceError,
                        "Error in SetXML for SP - Cannot read SQL Body ");
                    Utilities.Common.VSTrace.WriteLineIf(
                        Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceError,
                        ivoe.Message);

                    Utilities.Common.VsaiDB2Trace.FncData(381, 2, "Error in SetXML for SP - Cannot read SQL Body ");
                    Utilities.Common.VsaiDB2Trace.FncData(381, 3, ivoe.StackTrace);
                }

                // Privileges are applied last and only when the UDF node has a PRIVILEGEROUTINES
                // child. The whole outer XML, including that element, is handed on with the
                // caller's mode.
                System.Xml.XmlNode privilege = doc.SelectSingleNode("NewDataSet/UDF/PRIVILEGEROUTINES");
                string privilegeXML = "";

                if (privilege != null)
                {

                    privilegeXML = privilege.OuterXml;
                    this.SetPrivilegesSetXML(privilegeXML, mode);

                }
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed XML rejected by LoadXml, ends up here and is only
                // traced; nothing is rethrown.
                Utilities.Common.VSTrace.WriteLineIf(
                    Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceError,
                    "Error in SetXML for SP ");
                Utilities.Common.VSTrace.WriteLineIf(
                    Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceError,
                    ex.Message);

                Utilities.Common.VsaiDB2Trace.FncData(381, 4, "Error in SetXML for SP ");
                Utilities.Common.VsaiDB2Trace.FncData(381, 5, ex.StackTrace);

            }

            Utilities.Common.VSTrace.ExitIf(
                    Utilities.Common.VSTrace.GetTraceSwitch(Utilities.Common.VSComponent.IBMCOMPONENTFUNCTION).TraceInfo);

        }
    }
}
