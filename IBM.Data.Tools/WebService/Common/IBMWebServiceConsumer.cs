/*
 * Wraps a WSDLParser built from a WSDL document and exposes, for one chosen operation, its
 * parameter names, WSDL types, modes, namespaces and endpoint. Initialize (or Initialize2) must
 * run first. It reads the description, builds the parser and has it collect SOAP operations and
 * endpoint locations. On any failure it leaves the parser null, and the later calls that use the
 * parser need it. InitializeParamInfo then fills the parameter lists from the parser and maps each
 * WSDL type to a DB2 type through the virtual GetParamDB2Types(string). Each such call replaces
 * the public dictionaries with new objects, so references taken earlier keep the old contents.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Web.Services.Description;
using System.Xml.Schema;
using System.Xml;
using System.Web.Services;
using System.Reflection;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Security;
using System.Security.Principal;





using System.Windows.Forms;
using System.Data.SqlClient;

using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;







using System.Data.OleDb;
using IBM.Data.Tools.WebService.Common;

namespace IBM.Data.Tools.WebService.Common
{
    /// <summary>
    /// TRansform WSDL to required formats.
    /// </summary>
    public class IBMWebServiceConsumer
    {
       

        private VSConnection vsConnInst;
        private WSDLParser wsdlParserInst;

        public VSConnection VsConnInst
        {
            get { return vsConnInst; }
            set { vsConnInst = value; }
        }

        public WSDLParser WsdlParserInst
        {
            get { return wsdlParserInst; }
            set { wsdlParserInst = value; }
        }

        private Dictionary<string, string> paramNameWsdlTypeList = new Dictionary<string, string>();

        public Dictionary<string, string> ParamNameWsdlTypeList
        {
            get { return paramNameWsdlTypeList; }
        }
        private Dictionary<string, string> paramNameWsdlModeList = new Dictionary<string, string>();

        public Dictionary<string, string> ParamNameWsdlModeList
        {
            get { return paramNameWsdlModeList; }
        }
        private Dictionary<string, string> paramNameDbTypeList = new Dictionary<string, string>();

        public Dictionary<string, string> ParamNameDbTypeList
        {
            get { return paramNameDbTypeList; }
        }
        private List<string> paramNames = new List<string>();

        public List<string> ParamNames
        {
            get { return paramNames; }
            
        }

        /// <summary>
        /// Source for GetParamNames and GetParamMode. InitializeParamInfo clears it, so it holds
        /// data only when set through the internal property afterwards.
        /// </summary>
        private ParameterInfo[] paramInfoForSelectedOperation;

        internal ParameterInfo[] ParamInfoForSelectedOperation
        {
            get { return paramInfoForSelectedOperation; }
            set { paramInfoForSelectedOperation = value; }
        }
        private List<string> operations;

        public List<string> Operations
        {
            get { 
                // Loads lazily. A null or empty list is fetched again from the parser on each
                // read, so a WSDL with no SOAP operations triggers a fetch every time. This needs
                // a parser from a successful Initialize.
                if(operations== null || operations.Count==0)
                {
                    operations = GetOperations();
                }
                return operations; }
            set { operations = value; }
        }
       
        private string inpNamspace;
        

        public string InpNamspace
        {
            get { return inpNamspace; }
            set { inpNamspace = value; }
        }
        private string outNamspace;

        public string OutNamspace
        {
            get { return outNamspace; }
            set { outNamspace = value; }
        }
        
        /// <summary>
        /// Endpoint address copied from the parser by InitializeParamInfo. It is the location of
        /// the last port that the parser's Parse visited, not necessarily the port of the chosen
        /// operation.
        /// </summary>
        private string protocolDescription;

        public string ProtocolDescription
        {
            get { return protocolDescription; }
            set { protocolDescription = value; }
        }

        public IBMWebServiceConsumer(VSConnection vsConn)
        {
            vsConnInst = vsConn;
        }

        private IBMWebServiceConsumer()
        {
        }

        /// <summary>
        /// Reads the description from the given path or URL and builds the parser. DTD processing
        /// is prohibited. Any failure is swallowed, which leaves wsdlParserInst null.
        /// </summary>
        public void Initialize(string wsdl)
        {
            
            //Getting the initial required Lists.
            try
            {
                    // XmlTextReader accepts either a file path or a URL, so the description may be
                    // loaded from disk or fetched over the network.
                    using (XmlTextReader tr = new XmlTextReader(wsdl))
                    {
                    tr.DtdProcessing = DtdProcessing.Prohibit;
                    // Read the XML document into our XmlReader
                    
                    ServiceDescription service = ServiceDescription.Read(tr);
                    
                    wsdlParserInst = new WSDLParser(service);
                    // Parse must run here because it fills OperationsList, BindingLocationList and
                    // the endpoint that later parameter lookups report.
                    wsdlParserInst.Parse();
                    }

            }
            catch 
            {
                wsdlParserInst = null;
                // Clearing operations makes the Operations getter fetch again instead of returning
                // a list from a previous WSDL.
                operations = null;
            }
        }

        /// <summary>
        /// Same steps and failure handling as Initialize: on any exception the parser and cached
        /// operations are cleared.
        /// </summary>
        public void Initialize2(string wsdl)
        {

            //Getting the initial required Lists.
            try
            {
              
                    using (XmlTextReader tr = new XmlTextReader(wsdl))
                    {
                    tr.DtdProcessing = DtdProcessing.Prohibit;
                    // Read the XML document into our XmlReader

                    ServiceDescription service = ServiceDescription.Read(tr);

                    wsdlParserInst = new WSDLParser(service);
                    wsdlParserInst.Parse();
                    }

                
            }
            catch
            {
                wsdlParserInst = null;
                operations = null;
            }
        }



        public void InitializeParamInfo(string operation)
        {
            // Reset first. paramNameDbTypeList must be empty because GetParamDB2Types fills it
            // with Add, which would throw on a name seen in an earlier call.
            paramInfoForSelectedOperation = null;
            paramNameDbTypeList = new Dictionary<string, string>();
            paramNameWsdlModeList = new Dictionary<string, string>();
            ProtocolDescription = null;
            paramNameWsdlTypeList = null;
            // The out arguments replace the name list, the type and mode dictionaries, the
            // namespaces and the endpoint with new objects. The DB2 mapping below must come after
            // this so that it sees the new names.
            wsdlParserInst.InitializeParameterInfo(operation,out paramNames,out paramNameWsdlTypeList,out paramNameWsdlModeList,out inpNamspace,out outNamspace,out protocolDescription);            
            GetParamDB2Types();
        }

        /// <summary>
        /// Appends the names of paramInfoForSelectedOperation without clearing paramNames first,
        /// and does nothing when that array is null or empty.
        /// </summary>
        internal void GetParamNames()
        {
            if (paramInfoForSelectedOperation != null && paramInfoForSelectedOperation.Length > 0)
            {
                foreach (ParameterInfo info in paramInfoForSelectedOperation)
                {
                    paramNames.Add(info.Name);
                }
            }
        }

        public virtual string GetParamXmlTypes(string fwType)
        {
            throw new NotImplementedException();           
        }

        public virtual string GetParamDB2Types(string fwType)
        {
            throw new NotImplementedException();   
        }

        /// <summary>
        /// Each name in ParamNames that has a WSDL type is mapped through the virtual overload;
        /// names without a type entry get no DB2 entry. Example: names [a, b] with types {a:
        /// xsd:int} produce one entry, for a only.
        /// </summary>
        internal void GetParamDB2Types()
        {
            
            string fwType = null;
            string db2Type;
            foreach (string paramName in ParamNames)
            {
                fwType = null;
                if (ParamNameWsdlTypeList.TryGetValue(paramName, out fwType))
                {
                    db2Type = GetParamDB2Types(fwType);
                    paramNameDbTypeList.Add(paramName, db2Type);
                }
                    
            }
            
        }

        /// <summary>
        /// IsIn is tested first, so a parameter flagged both in and out is recorded as "In", and
        /// one with no flag also gets "In". Add throws if the name is already in the mode
        /// dictionary, which this method does not clear.
        /// </summary>
        internal void GetParamMode()
        {
            string paramMode = "In";
            if (paramInfoForSelectedOperation != null && paramInfoForSelectedOperation.Length > 0)
            {
                foreach (ParameterInfo info in paramInfoForSelectedOperation)
                {
                    if (info.IsIn)
                    {
                        paramMode = "In";
                    }
                    else if (info.IsOut)
                    {
                        paramMode = "Out";
                    }
                    else if (info.IsRetval)
                    {
                        paramMode = "Return";
                    }
                    else
                    {
                        paramMode = "In";
                    }

                    paramNameWsdlModeList.Add(info.Name, paramMode);

                }
            }
        }

        /// <summary>
        /// Returns the parser's list itself, which holds SOAP operations only.
        /// </summary>
        public List<string> GetOperations()
        {
            return WsdlParserInst.OperationsList;
        }

        /// <summary>
        /// Endpoint locations of the SOAP, HTTP GET and HTTP POST ports collected by Parse.
        /// </summary>
        public List<string> GetBindingLocations()
        {
            return wsdlParserInst.BindingLocationList;
        }

        /// <summary>
        /// Unlike GetOperations, this lists the operations of ports of any protocol and builds the
        /// list anew on each call.
        /// </summary>
        public List<String> GetOperations2()
        {
            return wsdlParserInst.ListWebMethods();
        }

        /// <summary>
        /// Same lookup as InitializeParamInfo, but without resetting paramInfoForSelectedOperation
        /// or building the DB2 type map, so ParamNameDbTypeList keeps its previous contents.
        /// </summary>
        public void InitializeParamInfo2(string operation)
        {
            wsdlParserInst.InitializeParameterInfo(operation,out paramNames, out paramNameWsdlTypeList, out paramNameWsdlModeList, out inpNamspace, out outNamspace,out protocolDescription);            
        }

    }
}
