/*
 * Supplies the string constants used to build and describe DADX web services: XML Schema type
 * names, DADX element and attribute names, UI setting keys, file extensions and resource keys.
 * WebServiceUI and WebServiceOperation are plain field holders for one service's connection,
 * output files and operations. Their defaults are drawn from DadxUIConstants.
 */
namespace LandaNex
{
    //Because WebServiceProperties isn't public, copy it here
    public class XmlType
	{
		/// SimpleTypes
        public const string xml_long = "xsd:long";
        /// <summary>
        /// Each value is a prefixed XML Schema built-in type name, written with the xsd prefix the
        /// target document is expected to declare.
        /// </summary>
        public const string xml_string = "xsd:string";
        public const string xml_date = "xsd:date";
        public const string xml_decimal = "xsd:decimal";
        public const string xml_double = "xsd:double";
        public const string xml_int = "xsd:int";
        public const string xml_float = "xsd:float";
        public const string xml_short = "xsd:short";
        public const string xml_time = "xsd:time";
        /// <summary>
        /// The value uses the casing of the XML Schema type name, and readers compare it exactly as written.
        /// </summary>
        public const string xml_dateTime = "xsd:dateTime";
        public const string xml_byte = "xsd:byte";
    }	
	
	//Because DadxGeneratorCommandLine isn't public, copy it here
    public class DadxUIConstants
    {
        /// <summary>
        /// Each value is the key name used for the matching setting.
        /// </summary>
        public const string Operation = "Operation";
        public const string OperationDescr = "OperationDescription";
        public const string DadxAbsoluteFileName = "DadxAbsoluteFileName";
        public const string DadxDescription = "DadxDescription";
        public const string WsdlAbsoluteFileName = "WsdlAbsoluteFileName";
        public const string OpenTestClient = "OpenTestClient";

    }

    //Because DadxConstants isn't public, copy it here
    public class DadxConstants
    {
        /// <summary>
        /// Element names carry the dadx prefix, so the writer must declare that namespace prefix
        /// (see xmlnsDadx).
        /// </summary>
        public const string operation = "dadx:operation";
        public const string dadxDadx = "dadx:DADX";

        // query stmt node types
        public const string query = "dadx:query";
        public const string call = "dadx:call";
        /// <summary>
        /// Insert, update and delete all map to the same element, so a reader cannot tell them
        /// apart by element name.
        /// </summary>
        public const string insert = "dadx:update";
        public const string update = "dadx:update";
        public const string delete = "dadx:update";
        public const string SQL_query = "dadx:SQL_query";
        public const string documentation = "dadx:documentation";


        // used for squence
        public const string SQL_insert = "dadx:SQL_update";
        public const string SQL_update = "dadx:SQL_update";
        public const string SQL_delete = "dadx:SQL_update";
        public const string SQL_call = "dadx:SQL_call";

        // result metadata node types
        public const string result_set_metadata = "dadx:result_set_metadata";
        public const string result_set = "dadx:result_set";
        /// <summary>
        /// Column elements nest under result_set, which sits inside result_set_metadata.
        /// </summary>
        public const string column = "dadx:column";

        // stmt properties
        public const string name = "name";
        /// <summary>
        /// These are attribute names, not element names, so they carry no prefix.
        /// </summary>
        public const string type = "type";
        public const string parameter = "parameter";
        public const string rowName = "rowName";
        public const string metadata = "metadata";
        public const string nullable = "nullable";
        // stmt values
        public const string kind = "kind";

        // call parm modes
        public const string parmMode_in = "in";
        public const string parmMode_out = "out";
        public const string parmMode_inout = "inout";
        public const string parmMode_retval = "retval";

        // top node constants
        public const string dadx = "dadx";
        /// <summary>
        /// This is the attribute name used to declare the dadx namespace prefix on the root
        /// element.
        /// </summary>
        public const string xmlnsDadx = "xmlns:dadx";

    }

    public class WebServiceUI
    {
        public string connName;
        public string userName;
        public string password;
        /// <summary>
        /// Starts with one default operation, so a new instance always describes at least one
        /// operation.
        /// </summary>
        public WebServiceOperation[] operationInfo = new WebServiceOperation[]
{
      new WebServiceOperation()
     };

        /// <summary>
        /// Until assigned, each field holds the matching DadxUIConstants key name.
        /// </summary>
        public string DadxAbsoluteFileName = DadxUIConstants.DadxAbsoluteFileName;
        public string DadxDescription = DadxUIConstants.DadxDescription;
        public string WsdlAbsoluteFileName = DadxUIConstants.WsdlAbsoluteFileName;
        /// <summary>
        /// The test client opens by default.
        /// </summary>
        public bool OpenTestClient = true;

    }

    public class WebServiceOperation
    {
        /// <summary>
        /// Default texts are used until the caller fills in the real query and operation name.
        /// </summary>
        public string Query = "Query";
        public string Operation = "OperationName";
        public string OperationDescr = DadxUIConstants.OperationDescr;
    }


    public class WebServiceConstants
    {
        /// <summary>
        /// Extensions are stored without a leading dot.
        /// </summary>
        public const string DADXFileExtension = "dadx";
        public const string WSDLFileExtension = "wsdl";
        public const string XMLFileExtension = "xml";
    }

    public class DAStringResources
    {
        /// <summary>
        /// Each key's value is its own name.
        /// </summary>
        public const string DATA_ADAPTERS = "DATA_ADAPTERS";
        public const string DATA_ADAPTER = "DATA_ADAPTER";

        // WSDL Location attribute name
        public const string WSDL_Location = "WSDL_Location";
        // URL attribute name
        public const string TestUrl = "TestUrl";

        public const string WSDoc = "WSDoc";
        public const string OperationDoc = "OperationDoc";

        public const string WebServices = "WebServices";
    }
}
