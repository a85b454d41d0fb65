namespace IBM.Data.Tools.WebService.Common
{
    /// <summary>
    /// Names and file templates the web-service generators share: the DB2 type and parameter
    /// direction names the DADX type mapping compares with, the DADX document and its fragments
    /// (each fragment declares the dadx prefix so it loads on its own; the generators remove that
    /// declaration before they import the fragment), and the .asmx, .resx and Web.config files
    /// of a generated ASP.NET web service.
    /// </summary>
    public static class WebServiceUtil
    {
        /// <summary>
        /// DB2 type names, compared without regard to case with DB2Type names and catalog type
        /// names.
        /// </summary>
        public static class DB2Types
        {
            public const string SMALLINT = "SMALLINT";
            public const string BIGINT = "BIGINT";
            public const string VARCHAR = "VARCHAR";
            public const string CHAR = "CHAR";
            public const string CHARACTER = "CHARACTER";
            public const string CLOB = "CLOB";
            public const string DATE = "DATE";
            public const string DECIMAL = "DECIMAL";
            public const string FLOAT = "FLOAT";
            public const string DOUBLE = "DOUBLE";
            public const string NUMERIC = "NUMERIC";
            public const string REAL = "REAL";
            public const string TIME = "TIME";
            public const string TIMESTAMP = "TIMESTAMP";
            public const string TINYINT = "TINYINT";
            public const string INTEGER = "INTEGER";
        }

        /// <summary>
        /// ParameterDirection names, compared without regard to case.
        /// </summary>
        public static class ParamModes
        {
            public const string Input = "Input";
            public const string InputOutput = "InputOutput";
            public const string Output = "Output";
        }

        private const string dadxNamespace = "urn:ibm-data-tools:dadx";

        /// <summary>
        /// The DADX document: the root and its documentation element, to which the operations
        /// and result-set metadata are appended.
        /// </summary>
        public const string dadxTemplate =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<dadx:DADX xmlns:dadx=\"" + dadxNamespace + "\"><dadx:documentation></dadx:documentation></dadx:DADX>";

        public const string dadxSelectTemplate =
            "<dadx:operation xmlns:dadx=\"" + dadxNamespace + "\" name=\"\"><dadx:documentation></dadx:documentation>" +
            "<dadx:query><dadx:SQL_query></dadx:SQL_query></dadx:query></dadx:operation>";

        public const string dadxCallTemplate =
            "<dadx:operation xmlns:dadx=\"" + dadxNamespace + "\" name=\"\"><dadx:documentation></dadx:documentation>" +
            "<dadx:call><dadx:SQL_call></dadx:SQL_call></dadx:call></dadx:operation>";

        public const string dadxInsertTemplate =
            "<dadx:operation xmlns:dadx=\"" + dadxNamespace + "\" name=\"\"><dadx:documentation></dadx:documentation>" +
            "<dadx:update><dadx:SQL_update></dadx:SQL_update></dadx:update></dadx:operation>";

        public const string dadxUpdateTemplate = dadxInsertTemplate;

        public const string dadxDeleteTemplate = dadxInsertTemplate;

        public const string parameterTemplate =
            "<dadx:parameter xmlns:dadx=\"" + dadxNamespace + "\" name=\"\" type=\"\" kind=\"\"/>";

        public const string rsMetaDataTemplate =
            "<dadx:result_set_metadata xmlns:dadx=\"" + dadxNamespace + "\" name=\"\" rowName=\"\"/>";

        public const string rsTemplate =
            "<dadx:result_set xmlns:dadx=\"" + dadxNamespace + "\" name=\"\" metadata=\"\"/>";

        public const string rsColumnTemplate =
            "<dadx:column xmlns:dadx=\"" + dadxNamespace + "\" name=\"\" type=\"\" nullable=\"\" as=\"\"/>";

        /// <summary>
        /// The .asmx file of a C# service; String.Format arguments: language, code file name,
        /// code file extension, namespace, class.
        /// </summary>
        public const string asmx =
            "<%@ WebService Language=\"{0}\" CodeBehind=\"~/App_Code/{1}.{2}\" Class=\"{3}.{4}\" %>\r\n";

        /// <summary>
        /// The .asmx file of a VB service; String.Format arguments: language, code file name,
        /// namespace, class.
        /// </summary>
        public const string asmxVb =
            "<%@ WebService Language=\"{0}\" CodeBehind=\"~/App_Code/{1}.vb\" Class=\"{2}.{3}\" %>\r\n";

        /// <summary>
        /// An empty resource file beside the .asmx file.
        /// </summary>
        public const string asmxResx =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
            "<root>\r\n" +
            "  <resheader name=\"resmimetype\"><value>text/microsoft-resx</value></resheader>\r\n" +
            "  <resheader name=\"version\"><value>2.0</value></resheader>\r\n" +
            "  <resheader name=\"reader\"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\r\n" +
            "  <resheader name=\"writer\"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\r\n" +
            "</root>\r\n";

        /// <summary>
        /// Web.config of the web site (passed through String.Format, so it holds no braces).
        /// </summary>
        public const string webConfig =
            "<?xml version=\"1.0\"?>\r\n" +
            "<configuration>\r\n" +
            "  <system.web>\r\n" +
            "    <compilation debug=\"true\"/>\r\n" +
            "  </system.web>\r\n" +
            "</configuration>\r\n";

        /// <summary>
        /// Web.config of a C# web site.
        /// </summary>
        public const string webConfig1 =
            "<?xml version=\"1.0\"?>\r\n" +
            "<configuration>\r\n" +
            "  <system.web>\r\n" +
            "    <compilation debug=\"true\" defaultLanguage=\"c#\"/>\r\n" +
            "  </system.web>\r\n" +
            "</configuration>\r\n";

        /// <summary>
        /// An XML Schema boolean: "true" or "false".
        /// </summary>
        public static string getBoolStr(bool value)
        {
            return value ? "true" : "false";
        }
    }
}
