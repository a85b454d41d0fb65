/*
 * Reads one WSDL service description and extracts what a caller needs to invoke a SOAP operation.
 * Parse walks every port of every service and resolves each port's binding and port type. It
 * records the endpoint address of SOAP and HTTP ports and collects SOAP operation names.
 * InitializeParameterInfo then finds the SOAP binding of a named operation, and TranslateOperation
 * reads its input message. It uses SchemaParser and the schema set to turn message parts, or the
 * children of a complex type, into parameter names, WSDL type names and modes. Parse must run
 * before OperationsList, BindingLocationList or the endpoint hold anything, and NamespaceHandler
 * maps between namespaces and the prefixes declared in the description.
 */
using System;
using System.Collections.Generic;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Forms;
using Binding = System.Web.Services.Description.Binding;
using Message = System.Web.Services.Description.Message;

namespace IBM.Data.Tools.WebService.Common
{
    /// <summary>
    /// This class provides methods for parsing the WSDL service description.
    /// </summary>
    public class WSDLParser
    {
        /// <summary>
        /// Schemas from the description's types section, handed to SchemaParser when message parts
        /// are translated.
        /// </summary>
        private XmlSchemas _schemas;
        /// <summary>
        /// Holds only the description given to the constructor. Code reads it as _services[0] and
        /// resolves bindings and port types through the collection.
        /// </summary>
        private ServiceDescriptionCollection _services = new ServiceDescriptionCollection();

        private string protocolDescription;

        public string ProtocolDescription
        {
            get { return protocolDescription; }
            set { protocolDescription = value; }
        }

        public List<string> OperationsList
        {
            get { return operationsList; }
        }
        public List<string> BindingLocationList
        {
            get { return bingdingLocationList; }
        }
        public WSDLParser(ServiceDescription service)
        {
            // The fallbacks give a nameless description a name: first its retrieval URL, then its
            // target namespace.
            _services.Add(service);
            _schemas = service.Types.Schemas;
            if (String.IsNullOrEmpty(service.Name))
                service.Name = service.RetrievalUrl;
            if (String.IsNullOrEmpty(service.Name))
                service.Name = service.TargetNamespace;
        }

        /// <summary>
        /// This method returns the name of the protocol used by a binding.
        /// </summary>
        private string GetProtocol(Binding binding)
        {
            // SOAP detection wins over HTTP. A binding with neither extension, or with an HTTP
            // verb other than exactly uppercase GET or POST, yields an empty string, which Parse's
            // switch skips.
            if (binding.Extensions.Find(typeof(SoapBinding)) != null)
            {
                return "Soap";
            }

            HttpBinding httpBinding = (HttpBinding)
                    binding.Extensions.Find(typeof(HttpBinding));
            if (httpBinding == null)
                return "";

            if (httpBinding.Verb == "POST")
            {
                return "HttpPost";    
            }
            else if (httpBinding.Verb == "GET")
            {
                return "HttpGet";
            }

            return "";
        }

        /// <summary>
        /// Every operation of the port type is added once, even when several operation bindings
        /// or ports refer to it.
        /// </summary>
        public List<String> ListWebMethods()
        {
            // The operation-binding loop does not filter the port type's operations, so each
            // port's full operation list is offered once per binding operation and Contains drops
            // the repeats. Ports of every protocol take part, unlike in Parse.
            List<String> methods = new List<String>();
            foreach (Service service in _services[0].Services)
            {
                foreach (Port port in service.Ports)
                {
                    Binding b = _services.GetBinding(port.Binding);
                    PortType portType = _services.GetPortType(b.Type);

                    foreach (OperationBinding obin in b.Operations)
                    {
                        foreach (Operation op in portType.Operations)
                        {
                            if (!methods.Contains(op.Name))
                                methods.Add(op.Name);
                        }
                    }
                }
            }
            return methods;
        }

        /// <summary>
        /// Only the first SOAP operation binding that matches the name is used. When none matches,
        /// the outputs stay empty. protocolDescription holds the endpoint from the last port that
        /// Parse saw.
        /// </summary>
        public void InitializeParameterInfo(string operationName, out List<string> parmNames, out Dictionary<string, string> parmWsdl, out Dictionary<string, string> parmMode, out string inpNamspace, out string outNamspace, out string protocolDescription)
        {
            // The outputs are created before the search, so a caller gets empty collections and
            // null namespaces when the operation is absent or bound only to HTTP.
            parmNames = new List<string>();
            parmWsdl = new Dictionary<string, string>();
            parmMode = new Dictionary<string, string>();
            inpNamspace = null;
            outNamspace = null;
            protocolDescription = this.protocolDescription;
            foreach (Service service in _services[0].Services)
            {
                foreach (Port port in service.Ports)
                {
                    XmlQualifiedName binding = port.Binding;
                    Binding b = _services.GetBinding(binding);
                    PortType portType = _services.GetPortType(b.Type);
                    string protocol = GetProtocol(b);
                    foreach (OperationBinding obin in b.Operations)
                    {
                        foreach (Operation op in portType.Operations)
                        {
                            // The port type operation and the binding operation are paired by
                            // name. A binding whose protocol is not SOAP is passed over, so a
                            // later SOAP port can still match.
                            if (op.Name == operationName && obin.Name == op.Name)
                            {
                                if (GetProtocol(b) == "Soap")
                                {
                                    TranslateOperation(port, obin, op, protocol, out parmNames, out parmWsdl, out parmMode,
                                        out inpNamspace, out outNamspace);                                    
                                    // Returning here keeps the first match, so when several SOAP
                                    // ports bind the same operation only the first port in
                                    // document order is used.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns "xsd:" plus the name for XSD or unqualified types, otherwise the name with the
        /// prefix bound to its namespace.
        /// </summary>
        private string GetTypeName(XmlQualifiedName typeName)
        {
            // Example: int in the XSD namespace gives "xsd:int". Order in a namespace the
            // description binds to prefix tns gives "tns:Order", and a namespace with no declared
            // prefix gives plain "Order".
            if (typeName.Namespace == XmlSchema.Namespace || typeName.Namespace == string.Empty)
                return "xsd:" + typeName.Name;
            string prefix = _services[0].Namespaces == null ? string.Empty :
                NamespaceHandler.LoopupPrefix(_services[0].Namespaces, typeName.Namespace);
            return prefix == string.Empty ? typeName.Name : prefix + ":" + typeName.Name;
        }

        private void GetOperationFormat(OperationBinding obin, Operation oper, out SoapBindingStyle style, out SoapBindingUse inputUse, out SoapBindingUse outputUse,out string requestMessage, out string responseMessage,out string inpNamspace, out string outNamspace)
        {
            // The request and response message names are always returned empty; style, uses and
            // namespaces come from the six-argument overload.
            style = SoapBindingStyle.Document;
            outputUse = SoapBindingUse.Literal;
            inputUse = SoapBindingUse.Literal;

            requestMessage = string.Empty;
            responseMessage = string.Empty;

            SoapBindingStyle sty = style;
            SoapBindingUse inp = inputUse;
            SoapBindingUse outp = outputUse;
            GetOperationFormat(obin, out sty, out inp, out outp, out inpNamspace, out outNamspace);
            style = sty;
            outputUse = outp;
            inputUse = inp;
        }

        private void GetOperationFormat(OperationBinding obin, out SoapBindingStyle style, out SoapBindingUse inputUse, out SoapBindingUse outputUse,out string inpNamspace,out string outNamspace)
        {
            style = SoapBindingStyle.Document;
            inputUse = SoapBindingUse.Literal;
            outputUse = SoapBindingUse.Literal;
            inpNamspace = string.Empty;
            outNamspace = string.Empty;
            // Defaults are document style, literal use and empty namespaces. Each is replaced only
            // when the matching soap:operation or soap:body extension exists, so an HTTP operation
            // binding keeps all the defaults.
            if (obin.Extensions != null)
            {
                SoapOperationBinding soapOp = obin.Extensions.Find(typeof(SoapOperationBinding)) as SoapOperationBinding;
                if (soapOp != null)
                {
                    style = soapOp.Style;
                    if (obin.Input != null)
                    {
                        SoapBodyBinding soapIn = obin.Input.Extensions.Find(typeof(SoapBodyBinding)) as SoapBodyBinding;
                        if (soapIn != null)
                        {
                            inputUse = soapIn.Use;
                            // A literal body names no namespace: its element is the WSDL's.
                            inpNamspace = soapIn.Namespace.Length != 0 ? soapIn.Namespace : _services[0].TargetNamespace;
                        }
                    }
                    if (obin.Output != null)
                    {
                        SoapBodyBinding soapOut = obin.Output.Extensions.Find(typeof(SoapBodyBinding)) as SoapBodyBinding;
                        if (soapOut != null)
                        {
                            outputUse = soapOut.Use;
                            // The output namespace has no fallback and stays empty when the output
                            // soap:body names none.
                            outNamspace = soapOut.Namespace;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method translates methods from a service binding into methods
        /// that can be handled by the underlying service layer.
        /// </summary>
        public void TranslateOperation(Port port, OperationBinding obin, Operation oper, string protocol, out List<string> parmNames,out Dictionary<string,string> parmWsdl,out Dictionary<string,string> parmMode,out string inpNamspace,out string outNamspace)
        {
            
            SoapBindingStyle style = SoapBindingStyle.Default;
            SoapBindingUse inputUse = SoapBindingUse.Default;
            SoapBindingUse outputUse = SoapBindingUse.Default;
            parmNames = new List<string>(); 
            parmWsdl = new Dictionary<string,string>();
            parmMode = new Dictionary<string,string>();
            
            string requestMessage = string.Empty;
            string responseMessage = string.Empty;
            inpNamspace = string.Empty;
            outNamspace = string.Empty;

            GetOperationFormat(obin, oper, out style, out inputUse, out outputUse, out requestMessage, out responseMessage, out inpNamspace, out outNamspace);

            
            string doc = string.Empty;
            doc = doc + oper.Documentation + "\n";
            doc = doc + "Style: " + style.ToString() + "\n";            

            // SchemaParser resolves part types and elements against the description's schemas, and
            // messages are looked up only in this description.
            SchemaParser parser = new SchemaParser(_schemas);
            MessageCollection messages = _services[0].Messages;

            // Handle parsing the input parameters
            object obj = null;
            if (oper.Messages.Input != null)
            {
                // The input message is found by its local name; the namespace of the reference is
                // not compared.
                Message msgIn = messages[oper.Messages.Input.Message.Name];
                if (msgIn != null)
                {
                    foreach (MessagePart msgPart in msgIn.Parts)
                    {
                        TreeNode treemsgIn = null;

                        // The part name is recorded before its type is known. When the part wraps
                        // an all, sequence or choice, the list is cleared and refilled with the
                        // child elements.
                        parmNames.Add(msgPart.Name);

                        // A part refers either to a type or to an element, and an empty element
                        // name means the type reference is used.
                        if (msgPart.Element == XmlQualifiedName.Empty)
                        {
                            treemsgIn = parser.Translate(msgPart.Type, out obj);
                        }
                        else
                        {
                            treemsgIn = parser.Translate(msgPart.Element, out obj);
                        }

                        // Built-in XSD types skip the schema tree: a part typed xs:string becomes
                        // "xsd:string".
                        if (msgPart.Type.Namespace == XmlSchema.Namespace && !msgPart.Type.IsEmpty)
                        {
                            parmWsdl.Add(msgPart.Name, "xsd:" + msgPart.Type.Name);
                        }
                        else if ((treemsgIn != null) &&
                            (treemsgIn.FirstNode != null))
                        {
                            if (obj != null)
                            {
                                // If this is a compound type			                
                                XmlSchemaComplexType comtype = null;
                                XmlSchemaSequence seqtype = null;
                                XmlSchemaChoice chotype = null;

                                // The casts are chained. seqtype is tried only when obj is not a
                                // complex type, and chotype only when seqtype is null. A complex
                                // type whose particle is a sequence therefore sets only comtype,
                                // finds no xs:all and reaches the final else branch.
                                comtype = obj as XmlSchemaComplexType;
                                if (comtype == null)
                                    seqtype = obj as XmlSchemaSequence;
                                if (seqtype == null)
                                    chotype = obj as XmlSchemaChoice;

                                parmNames.Clear();

                                XmlSchemaAll schemaAll = null;
                                if (comtype != null)
                                schemaAll = comtype.Particle as XmlSchemaAll;
                                // Each child element of the xs:all becomes an input parameter with
                                // mode "in". The method then returns at once, so any later message
                                // parts are not read.
                                if (schemaAll != null)
                                {
                                    for (int parmCounter = 0;
                                        parmCounter < schemaAll.Items.Count;
                                        parmCounter++)
                                    {
                                        XmlSchemaElement element =
                                          schemaAll.Items[parmCounter] as XmlSchemaElement;
                                        string parmName = element.Name;
                                        // A child typed outside the XSD namespace takes the
                                        // prefix bound to its namespace.
                                        string parmType = GetTypeName(element.SchemaTypeName);
                                        string parmNamespace = element.SchemaTypeName.Namespace;
                                        parmWsdl.Add(parmName, parmType);
                                        parmMode.Add(parmName, "in");
                                        parmNames.Add(parmName);
                                    }
                                    
                                    return;
                                }
                                else if (seqtype != null)
                                {
                                // Same flattening for a sequence object returned by the parser,
                                // again ending the method after the first such part.
                                for (int parmCounter = 0;
                                        parmCounter < seqtype.Items.Count;
                                        parmCounter++)
                                    {
                                        XmlSchemaElement element =
                                          seqtype.Items[parmCounter] as XmlSchemaElement;
                                        string parmName = element.Name;
                                        string parmType = GetTypeName(element.SchemaTypeName);
                                        string parmNamespace = element.SchemaTypeName.Namespace;
                                        parmWsdl.Add(parmName, parmType);
                                        parmMode.Add(parmName, "in");
                                        parmNames.Add(parmName);
                                    }
                                    return;
                                }
                                else if (chotype != null)
                                {
                                // Same for a choice: every alternative is listed as a parameter
                                // even though a message carries only one of them.
                                for (int parmCounter = 0;
                                        parmCounter < chotype.Items.Count;
                                        parmCounter++)
                                    {
                                        XmlSchemaElement element =
                                          chotype.Items[parmCounter] as XmlSchemaElement;
                                        string parmName = element.Name;
                                        string parmType = GetTypeName(element.SchemaTypeName);
                                        string parmNamespace = element.SchemaTypeName.Namespace;
                                        parmWsdl.Add(parmName, parmType);
                                        parmMode.Add(parmName, "in");
                                        parmNames.Add(parmName);
                                    }
                                    return;
                                }
                                else
                                {
                                    // With no xs:all, sequence or choice, the part stays a single
                                    // parameter typed by the text of the tree's first child node.
                                    parmWsdl.Add(msgPart.Name, treemsgIn.FirstNode.Text);
                                }
                            }
                            else
                            {
                                parmWsdl.Add(msgPart.Name, treemsgIn.FirstNode.Text);
                            }
                        }
                        else
                        {
                            // When the schema parser gives no child node, the operation name is
                            // recorded as the part's type string.
                            parmWsdl.Add(msgPart.Name, oper.Name);
                        }
                        // Only the input message is read, so every parameter gets mode "in" and
                        // output parts are never listed.
                        parmMode.Add(msgPart.Name, "in");
                        
                    }
                }
            }

            
            foreach (OperationFault fault in oper.Faults)
            {
                Message msg = messages[fault.Message.Name];
            }
        }

        /// <summary>
        /// Both lists stay null until Parse runs, so OperationsList and BindingLocationList return
        /// null before then.
        /// </summary>
        List<string> operationsList;
        List<string> bingdingLocationList;
        /// <summary>
        /// Rebuilds the operation list and endpoint list. Only SOAP ports contribute operations,
        /// and each operation name is listed once.
        /// </summary>
        public void Parse()
        {
            // Both lists are recreated, so calling Parse again does not duplicate entries.
            operationsList = new List<string>();
            // Endpoint locations of every service are kept.
            bingdingLocationList = new List<string>();
            foreach (Service service in _services[0].Services)
            {
                    foreach (Port port in service.Ports)
                    {
                        XmlQualifiedName binding = port.Binding;
                        Binding b = _services.GetBinding(binding);
                        PortType portType = _services.GetPortType(b.Type);
                        string protocol = GetProtocol(b);
                        switch (protocol)
                        {
                            case "Soap":
                                // Each case copies the port's address into protocolDescription and
                                // appends it, so after the loop protocolDescription holds the last
                                // located port's address. Example: SOAP ports at A then B leave
                                // protocolDescription as B and the list as [A, B].
                                SoapAddressBinding soapBinding =
                                  (SoapAddressBinding)
                                    port.Extensions.Find(typeof(SoapAddressBinding));
                                this.protocolDescription = soapBinding.Location;
                                this.bingdingLocationList.Add(protocolDescription);
                                break;
                            case "HttpGet":
                                HttpAddressBinding getBinding =
                                  (HttpAddressBinding)
                                    port.Extensions.Find(typeof(HttpAddressBinding));
                                this.protocolDescription = getBinding.Location;
                                this.bingdingLocationList.Add(protocolDescription);
                                break;
                            case "HttpPost":
                                HttpAddressBinding postBinding =
                                  (HttpAddressBinding)
                                    port.Extensions.Find(typeof(HttpAddressBinding));
                                this.protocolDescription = postBinding.Location;
                                this.bingdingLocationList.Add(protocolDescription);
                                break;
                        }

                        foreach (Operation op in portType.Operations)
                        {
                            // Operations of HTTP ports are skipped, and a name shared by several
                            // SOAP ports is added once.
                            if (protocol == "Soap" && !operationsList.Contains(op.Name))
                                operationsList.Add(op.Name);
                        }
                    }
            }
        }
    }
    class NamespaceHandler
    {
        public NamespaceHandler()
        {

        }
        /// <summary>
        /// Returns the first declared prefix bound to ns, or empty when ns is empty or not
        /// declared. Example: a declaration binding tns to namespace N gives "tns" for N.
        /// </summary>
        internal static string LoopupPrefix(XmlSerializerNamespaces namespaces, string ns)
        {
            if (ns == string.Empty)
                return string.Empty;
            XmlQualifiedName[] qns = namespaces.ToArray();
            foreach (XmlQualifiedName qn in qns)
            {
                if (!qn.IsEmpty && qn.Namespace.Equals(ns))
                    return qn.Name;
            }
            return string.Empty;
        }
        /// <summary>
        /// Reverse lookup: returns the namespace of the first declaration named prefix, or empty
        /// when prefix is empty or unknown.
        /// </summary>
        internal static string LoopupNamespace(XmlSerializerNamespaces namespaces, string prefix)
        {
            if (prefix == string.Empty)
                return string.Empty;
            XmlQualifiedName[] qns = namespaces.ToArray();
            foreach (XmlQualifiedName qn in qns)
            {
                if (!qn.IsEmpty && qn.Name.Equals(prefix))
                    return qn.Namespace;
            }
            return string.Empty;
        }
    }
}
