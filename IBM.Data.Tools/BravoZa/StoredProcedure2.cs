/*
 * Models one stored procedure for a design tool and moves it between catalog XML, the in-memory
 * object and SQL text. SetXml fills the fields, parameters, mainframe build options, body and
 * privileges from a NewDataSet/SP or VERSION document, fetching the source through the
 * connection's procedures provider. GetXml writes most of those fields back in a fixed element
 * order, and IsDirty compares that output to detect edits. InitOs390Options must run before SetXml
 * or GetXml can touch ExtraOptions, and both check it for null. Create, Alter, Drop and the UI
 * property getters all go through the ProceduresFolderProvider of the parent DataConn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.DataType.Common;

using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using provider = IBM.Data.Tools.db2vmdlx;

namespace IBM.Data.Tools.BravoZa
{
    ///<summary>
    ///<para> This class implements the functionality of a SP.</para> 
    ///</summary> 
    public class StoredProcedure2 : Routine, IProcedure
    {

        #region enums
        /// <summary>
        /// Values run from zero in declaration order, so DEFAULT is 0 and DROP_VERSION is 5; the
        /// public MenuSelection field holds one of them.
        /// </summary>
        public enum InvocationMenus
        {
            DEFAULT = 0,
            ADD_VERSION,
            OPEN_DEF_ACTIVE,
            OPEN_DEF_VERSION,
            DROP_ACTIVE,
            DROP_VERSION
        }
        #endregion

        /// <summary>
        /// Value which indicates whether the connection supports the debug options of a routine.
        /// </summary>
        private bool m_bDebugMode;

        /// <summary>
        /// InvocationMenu item
        /// </summary>
        public InvocationMenus MenuSelection;

        /// <summary>
        /// OS/390 options of the procedure
        /// </summary>
        private Os390Options paramInfo;

        //variables that are used to store values.
        protected string SpecificNameValue;
        /// <summary>
        /// Backs Schema, which is the specific schema, not the value GetSchema returns; every write
        /// passes through FormatUserIdentifier.
        /// </summary>
        protected string SchemaValue;
        /// <summary>
        /// Backs Version; the setter turns null, empty and all-blank input into null, so this never
        /// holds whitespace.
        /// </summary>
        protected string VersionValue;
        protected string RoutineModifierValue;
        protected string ListingFileValue;
        protected string ReferencingValue;
        /// <summary>
        /// Holds the FormatSignature result that SetXml computes from the SIGNATURE element.
        /// </summary>
        protected string SignatureValue;
        /// <summary>
        /// Starts at one, matching the single cursor left open by the default body from
        /// GetBodyText.
        /// </summary>
        protected int ResultSetCountValue = 1;

        #region Static Properties
    /// <summary>
    /// Default name of spec-name
    /// </summary>
    public static string DefaultSpName = ResourceStrings.loadString("DEFAULT_SP_NAME");
    
    /// <summary>
    /// Defualt name for AS400
    /// </summary>
    public static string As400DefaultSpecName = ResourceStrings.loadString("AS400_DEFAULT_SPEC_NAME");

    /// <summary>
    /// Default version name
    /// </summary>
    public static string DefaultVersion = ResourceStrings.loadString("DEFAULT_VERSION");

    /// <summary>
    /// Suffix added to routine modifier if multiple method is supported
    /// </summary>
    public static string ModifierVariantText = ResourceStrings.loadString("ROUTINE_MODIFIER_VARIANT");

    /// <summary>
    /// Suffix added to Routine modifier if variant is not supported
    /// </summary>
    public static string ModifierNotVariantText = ResourceStrings.loadString("ROUTINE_MODIFIER_NOTVARIANT");

    /// <summary>
    ///  Counter value for Default Spec name
    /// </summary>
    private static int iSPDefaultSpecNameSuffix = 0; 

    /// <summary>
    /// Counter value used when a copied procedure is renamed
    /// </summary>
    public static int RenameCounter = 1;

    /// <summary>
    /// Counter value Default version name
    /// </summary>
    public static int VersionCounter = 1;

    #endregion

    #region Constructors

    /// <summary>
    /// Default Constructor. It initializes the OS/390 options of the procedure.
    /// </summary>
    public StoredProcedure2() 
    {
        // Set again here so a new procedure declares one result set before any XML is read.
        ResultSetCountValue =1;
        // ExtraOptions stays null unless IsPlatform2 is true, and SetXml, RenameDuplicate and
        // GetXml test it for null before using it.
        InitOs390Options();
    }

    /// <summary>
    /// Constructor with parent. It initializes the OS/390 options, the default body and the default version.
    /// </summary>
    /// <param name="core">Parent Core</param>
    public StoredProcedure2( Core core) : base(core) 
    {
        ResultSetCountValue =1;
        // Options come first; the default body then goes in through SetLanguage, and the version
        // is taken from the provider or the fallback in GetDefaultVersionName.
        InitOs390Options();
        SetLanguage(GetBodyText());
        Version = GetDefaultVersionName();
    }



    #endregion


    #region XML Methods

    /// <summary>
    /// Exposes the underlying integer of the DebugMode enum through the interface.
    /// </summary>
    int IProcedure.IntDebugMode
    {
        get
        {
            return (int) DebugMode;
        }
    }

/// <summary>
/// Opens the designer with the given xml.
/// </summary>
/// <param name="xml">xml of the procedure</param>
public override void OpenDesigner(string xml)
{
    // EDIT mode gives every loaded privilege the NONE action flag and keeps SetXml from calling
    // RenameDuplicate.
    SetXml(xml, Core.DesignerOpenMode.EDIT);
}

/// <summary>
/// Reads the body of the procedure from the server. If the body names an existing file, the content of that file is returned.
/// </summary>
/// <returns>body of the procedure</returns>
public string ReadBody()
{
    // Stays null when the server returns nothing or a file read fails, so callers receive null,
    // never an empty string.
    string sbody = null;
    DataConn myDataConnection = this.Parent as DataConn;
    VSProc routinesProvider = myDataConnection.VsConnInst.ProceduresFolderProvider;
    string strBody = "";
    // m_bDebugMode is refreshed by SetXml; with it set, the full source is fetched by schema and
    // name and its header is trimmed, otherwise the provider looks it up by schema, specific name,
    // name and version.
    if (m_bDebugMode)
    {
        strBody = routinesProvider.GetRoutineSource(this.GetSchema(), Name);
        if (strBody == null)
            return sbody;

        // Keeps the text from the first closing parenthesis on, the parenthesis included; a match
        // at index 0 leaves the text whole.
        int nPosSpecific = strBody.IndexOf(")");
        if (nPosSpecific > 0)
            strBody = strBody.Substring(nPosSpecific, strBody.Length - nPosSpecific);

        // The specific version key word.
        nPosSpecific = 0;
        string nameDef = Name.Replace("\"", "");
        nameDef = nameDef.ToUpper();
        // The search is case sensitive against the upper-cased, unquoted name. For a name of P1
        // the match "SPECIFIC P1" is 9 + 2 = 11 characters long, so the cut starts right after the
        // name.
        nPosSpecific = strBody.IndexOf("SPECIFIC " + nameDef);
        if (nPosSpecific > 0)
        {
            nPosSpecific = nPosSpecific + 9 + nameDef.Length;
            strBody = strBody.Substring(nPosSpecific, strBody.Length - nPosSpecific);
        }
        // Removes every occurrence of the phrase, not only the last one.
        strBody = strBody.Replace("END PROCEDURE", "");
    }
    else
    {
        strBody = routinesProvider.GetRoutineSource(this.GetSchema(), this.GetSpecificName(), Name, this.Version);
    }

    if (strBody == null || strBody.Length == 0)
        return sbody;

    // The provider may hand back the text itself or a path to a file holding it; File.Exists tells
    // the two apart and returns false for strings that are not valid paths.
    if (!File.Exists(strBody))
    {
        sbody = strBody;
    }
    else
    {
        try
        {
            // Only IOException is caught here; its message is traced and null is returned, while
            // any other exception type propagates to the caller.
            sbody = File.ReadAllText(strBody);
        }
        catch (IOException exc)
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Error in SetXML for SP - Cannot read SQL Body ");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, exc.Message);
        }
    }
    return sbody;
}


/// <summary>
/// This method sets the xml to the Procedure.
/// </summary>
/// <param name="xml"></param>
public void SetXml(string xml, Core.DesignerOpenMode mode )
{
    try
    {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);
        // Null or blank XML returns at once and leaves every field as it was.
        if (xml == null || xml.Trim().Length == 0)
            return;
        DataConn conn = (DataConn)Parent;
        // Read on each load, because both the body extraction below and the privilege parsing in
        // OpenDesigner branch on this flag.
        if (conn != null && conn.VsConnInst != null && conn.VsConnInst.ListOfFeatures != null)
            m_bDebugMode = conn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.PROCEDURE_ENABLE_DEBUG_OPTS);
        // Clears the body first, so a load that fails later leaves empty text rather than the
        // previous procedure's source.
        SetLanguage("");
        XmlDocument nOwner = new XmlDocument();
        // No external resources are resolved while this document is parsed; the other documents in
        // this class are set up the same way.
        nOwner.XmlResolver = null;
        nOwner.LoadXml(xml);
        // Two shapes are accepted: the NewDataSet/SP layout that GetXml writes, or a bare VERSION
        // element.
        XmlNode nodeRoot = nOwner.SelectSingleNode("NewDataSet/SP");
        if (nodeRoot == null)
            nodeRoot = nOwner.SelectSingleNode("VERSION");

        Name = SqlPatternBuilder.GetNodeText(nodeRoot, "PROCNAME");
        SetSchema(SQLIdentifierFormatter.FormatModelIdentifier(SqlPatternBuilder.GetNodeText(nodeRoot, "PROCSCHEMA")));
        // int.Parse throws on text that is not a number, and the outer catch then ends the load
        // with only the fields above set.
        ResultSetCount = int.Parse(SqlPatternBuilder.GetNodeNumericText(nodeRoot, "RESULT_SETS"));
        Comment = SqlPatternBuilder.GetNodeText(nodeRoot, "REMARKS");
        SetSpecificName(SqlPatternBuilder.GetNodeText(nodeRoot, "SPECIFICNAME"));
        Schema = SqlPatternBuilder.GetNodeText(nodeRoot, "SPECIFICSCHEMA");
        Version = SqlPatternBuilder.GetNodeText(nodeRoot, "VERSION");
        RoutineModifier = SqlPatternBuilder.GetNodeText(nodeRoot, "ROUTINE_MODIFIER");
        ListingFileName = SqlPatternBuilder.GetNodeText(nodeRoot, "LISTING_FILE_NAME");
        Referencing = SqlPatternBuilder.GetNodeText(nodeRoot, "REFERENCING");

        // we need to remove the signature.Since we are storing in the model schema we parse it and remove the signature
        Signature = FormatSignature(SqlPatternBuilder.GetNodeText(nodeRoot, "SIGNATURE"));

        // All names are read raw first and converted to model form together once every field is
        // in.
        Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
        SetSpecificName(SQLIdentifierFormatter.FormatModelIdentifier(GetSpecificName()));
        Schema = SQLIdentifierFormatter.FormatModelIdentifier(Schema);

        // This check runs after the scalar fields, so those are filled even without a connection;
        // parameters, options, body and privileges all need one.
        if (conn == null || conn.VsConnInst == null)
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Cannot set procedure's xml, since dataConnection is null");
            return;
        }

        XmlNodeList nodesParms = nodeRoot.SelectNodes("COLUMNS/COLUMN");
        // Keyed by Ordinal, so parameters come out in ascending ordinal order whatever order the
        // XML lists them, and a later COLUMN with an ordinal already seen is dropped.
        SortedList htParms = new SortedList();
        foreach (XmlNode nodeParmValue in nodesParms)
        {
            Parameter nParmValue = new Parameter(conn.VsConnInst);
            nParmValue.ReadFromXml(nodeParmValue);

            // GetNullable yields the value GetXml writes as TYPENAME. A name the connection does
            // not list and that is none of the three built-in names is stored, formatted, in
            // Owner.
            List<string> lstOfSupportedTypes = conn.VsConnInst.GetSupportedDataTypes();
            if (!lstOfSupportedTypes.Contains(nParmValue.GetNullable()))
                if (string.Compare(nParmValue.GetNullable(), VSDataType.SQL_TYPE_LONGVARCHAR, true) != 0
                && string.Compare(nParmValue.GetNullable(), VSDataType.SQL_TYPE_CHARACTER, true) != 0
                && string.Compare(nParmValue.GetNullable(), VSDataType.SQL_TYPE_LONGVARGRAPHIC, true) != 0)
                    nParmValue.Owner = SQLIdentifierFormatter.FormatModelIdentifier(nParmValue.GetNullable());

            //Add parms in ascending order
            if (!htParms.ContainsKey(nParmValue.Ordinal))
                htParms.Add(nParmValue.Ordinal, nParmValue);
        }
        SetParameters(htParms);
        // Build options are copied only when InitOs390Options created an Os390Options object.
        if (ExtraOptions != null)
            SetParamInfo(nodeRoot);

        #region Read the body of the procedure
        VSProc routinesProvider = conn.VsConnInst.ProceduresFolderProvider;
        string strBody = "";
        string strDebugMode = "";
        // An ORIGIN of N, in any case, fetches the source by schema, specific name, name and
        // version and reads DEBUG_MODE.
        string strOrigin = SqlPatternBuilder.GetNodeText(nodeRoot, "ORIGIN");
        if (string.Compare(strOrigin, "N", true) == 0)
        {
            strBody = routinesProvider.GetRoutineSource(this.GetSchema(), this.GetSpecificName(), Name, this.Version);
            strDebugMode = SqlPatternBuilder.GetNodeText(nodeRoot, "DEBUG_MODE");
            DebugMode = ParseDebugMode(strDebugMode);
        }
        else
        {
            if (m_bDebugMode)
                strBody = routinesProvider.GetRoutineSource(this.GetSchema(), Name);

            // Same trimming as in ReadBody: keep the text from the first closing parenthesis
            // onward.
            int nPosSpecific = strBody.IndexOf(")");
            if (nPosSpecific > 0)
                strBody = strBody.Substring(nPosSpecific, strBody.Length - nPosSpecific);

            // Five SPECIFIC forms are tried in turn, each on the text already cut by the ones
            // before: name alone, schema.name upper-cased and unquoted, as stored, unquoted name,
            // and unquoted schema.
            nPosSpecific = 0;
            string nameUpCase = Name.Replace("\"", "");
            nameUpCase = nameUpCase.ToUpper();
            string schemaUpCase = this.GetSchema().Replace("\"", "");
            schemaUpCase = schemaUpCase.ToUpper();
            nPosSpecific = strBody.IndexOf("SPECIFIC " + nameUpCase);
            if (nPosSpecific > 0)
            {
                nPosSpecific = nPosSpecific + 9 + nameUpCase.Length;
                strBody = strBody.Substring(nPosSpecific, strBody.Length - nPosSpecific);
            }

            nPosSpecific = 0;
            string qualifiedName = schemaUpCase + "." + nameUpCase;
            // Example: with schema S and name P, the text ") SPECIFIC S.P BEGIN" misses "SPECIFIC
            // P" but matches here at index 2, and the cut at 2 + 9 + 3 = 14 leaves " BEGIN".
            nPosSpecific = strBody.ToUpper().IndexOf("SPECIFIC " + qualifiedName);
            if (nPosSpecific > 0)
            {
                nPosSpecific = nPosSpecific + 9 + qualifiedName.Length;
                strBody = strBody.Substring(nPosSpecific, strBody.Length - nPosSpecific);
            }

            nPosSpecific = 0;
            qualifiedName = this.GetSchema() + "." + Name;
            nPosSpecific = strBody.IndexOf("SPECIFIC " + qualifiedName);
            if (nPosSpecific > 0)
            {
                nPosSpecific = nPosSpecific + 9 + qualifiedName.Length;
                strBody = strBody.Substring(nPosSpecific, strBody.Length - nPosSpecific);
            }

            nPosSpecific = 0;
            qualifiedName = this.GetSchema() + "." + Name.Replace("\"", "");
            nPosSpecific = strBody.ToUpper().IndexOf("SPECIFIC " + qualifiedName.ToUpper());
            if (nPosSpecific > 0)
            {
                nPosSpecific = nPosSpecific + 9 + qualifiedName.Length;
                strBody = strBody.Substring(nPosSpecific, strBody.Length - nPosSpecific);
            }

            nPosSpecific = 0;
            qualifiedName = this.GetSchema().Replace("\"", "") + "." + Name;
            nPosSpecific = strBody.ToUpper().IndexOf("SPECIFIC " + qualifiedName.ToUpper());
            if (nPosSpecific > 0)
            {
                nPosSpecific = nPosSpecific + 9 + qualifiedName.Length;
                strBody = strBody.Substring(nPosSpecific, strBody.Length - nPosSpecific);
            }

            strBody = strBody.Replace("END PROCEDURE", "");
            // Without the debug feature the provider source, looked up by schema, specific name
            // and name with no version, replaces whatever the trimming produced.
            if (!m_bDebugMode)
                strBody = routinesProvider.GetRoutineSource(this.GetSchema(), this.GetSpecificName(), Name);

            // Comparing with null yields nonzero for any ORIGIN text that exists, so
            // DEBUG_MODE_EXT is read; DEBUG_MODE is read only when ORIGIN is absent.
            if (string.Compare(strOrigin, null, true) != 0)
                strDebugMode = SqlPatternBuilder.GetNodeText(nodeRoot, "DEBUG_MODE_EXT");
            else
                strDebugMode = SqlPatternBuilder.GetNodeText(nodeRoot, "DEBUG_MODE");
            DebugMode = ParseDebugMode(strDebugMode);
        }

        try
        {
            // The body may name a file; any failure to read it, not just IOException, falls back
            // to using the string itself as the SQL text.
            if (strBody != null && strBody.Length != 0)
            {
                string sqlBody = null;
                try
                {
                    sqlBody = File.ReadAllText(strBody);
                }
                catch
                {
                    sqlBody = strBody;
                }
                SetLanguage(sqlBody);
            }
        }
        catch (IOException ioExc)
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Error in SetXML for SP - Cannot read SQL Body ");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, ioExc.Message);
        }
        #endregion

        // Privileges are read only under NewDataSet/SP, so a bare VERSION root loads none; the
        // node is handed on as outer XML and parsed again.
        XmlNode xmlDoc = nOwner.SelectSingleNode("NewDataSet/SP/PRIVILEGEROUTINES");
        string xmlSP = "";
        if (xmlDoc != null)
        {
            xmlSP = xmlDoc.OuterXml;
            OpenDesigner(xmlSP, mode);
        }

        // Runs last, so the copy keeps everything loaded and only its names and external program
        // get a numeric suffix.
        if (mode == Core.DesignerOpenMode.CREATE)
            RenameDuplicate();
    }
    catch (Exception exc)
    {
        // Any exception in the load ends up here; fields assigned before the failure keep their
        // new values.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Error in SetXML for SP ");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, exc.Message);
    }
    VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);
}

/// <summary>
/// Copies catalog values into ExtraOptions; a field is touched only when its element yields
/// non-null text, so absent elements keep the defaults set by InitOs390Options.
/// </summary>
private void SetParamInfo(XmlNode nodeRoot)
{
    if (ExtraOptions == null)
        return;

    string strValue;

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "COLLID");
    // COLLID is applied only when Builder already holds a value, and null text sets it to the
    // empty string.
    if (ExtraOptions.Builder != null)
    {
        if (strValue != null)
            ExtraOptions.Builder = strValue;
        else
            ExtraOptions.Builder = "";
    }

    // N, in any case, selects NativeLanguage; any other text present selects ExternalLanguage.
    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "ORIGIN");
    if (strValue != null)
        if (string.Compare(strValue, "N", true) == 0)
            ExtraOptions.Deployment = Os390Options.NativeLanguage;
        else
            ExtraOptions.Deployment = Os390Options.ExternalLanguage;

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "ASUTIME");
    // Convert.ToInt32 throws on empty or non-numeric text; nothing catches it here, so SetXml's
    // handler stops the load before the body and privileges are read.
    if (strValue != null)
        ExtraOptions.AsuTimeLimit = System.Convert.ToInt32(strValue);

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "WLM_ENVIRONMENT");
    if (strValue != null)
        ExtraOptions.WlmEnvironment = strValue;

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "SQLDATAACCESS");
    if (strValue != null)
    {
        // The codes are matched case-sensitively; any other letter leaves SqlDataAccess unchanged.
        if (strValue.Equals("M"))
            ExtraOptions.SqlDataAccess = Os390Options.ModifiesSqlData;
        if (strValue.Equals("R"))
            ExtraOptions.SqlDataAccess = Os390Options.ReadsSqlData;
        if (strValue.Equals("C"))
            ExtraOptions.SqlDataAccess = Os390Options.ContainsSql;
    }

    //Run Option
    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "ACTIVE");
    // Y in any case gives true; any other text present gives false.
    if (strValue != null)
        if (string.Compare(strValue, "Y", true) == 0)
            ExtraOptions.IsActive = true;
        else
            ExtraOptions.IsActive = false;

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "EXTERNAL_SECURITY");
    if (strValue != null)
    {
        // D, U and C are matched case-insensitively; other text keeps the current
        // ExternalSecurity.
        if (string.Compare(strValue, "D", true) == 0)
            ExtraOptions.ExternalSecurity = Os390Options.SecurityDb2;
        else if (string.Compare(strValue, "U", true) == 0)
            ExtraOptions.ExternalSecurity = Os390Options.SecurityUser;
        else if (string.Compare(strValue, "C", true) == 0)
            ExtraOptions.ExternalSecurity = Os390Options.SecurityDefiner;
    }

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "STAYRESIDENT");
    if (strValue != null)
        if (string.Compare(strValue, "Y", true) == 0)
            ExtraOptions.StayResident = true;
        else
            ExtraOptions.StayResident = false;

    // RUNOPTS goes into ProcedureName and IMPLEMENTATION into ExternalProgram, which
    // RenameDuplicate later suffixes.
    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "RUNOPTS");
    if (strValue != null)
        ExtraOptions.ProcedureName = strValue;

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "IMPLEMENTATION");
    if (strValue != null)
        ExtraOptions.ExternalProgram = strValue;

    // BIND_OPTS fills BindOptions, BUILDOWNER fills BuildOwner (trimmed), COMPILE_OPTS fills
    // CompileOptions, and LINK_OPTS fills LinkOptions.
    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "BIND_OPTS");
    if (strValue != null)
        ExtraOptions.BindOptions = strValue;

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "BUILDOWNER");
    if (strValue != null)
        ExtraOptions.BuildOwner = strValue.Trim();

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "BUILDNAME");
    if (strValue != null)
        ExtraOptions.SelectedUtility = strValue;

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "COMPILE_OPTS");
    if (strValue != null)
        ExtraOptions.CompileOptions = strValue;

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "LINK_OPTS");
    if (strValue != null)
        ExtraOptions.LinkOptions = strValue;

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "PRECOMPILE_OPTS");
    // PRECOMPILE_OPTS goes through SetPrecompileOptions rather than a property.
    if (strValue != null)
        ExtraOptions.SetPrecompileOptions(strValue);

    strValue = SqlPatternBuilder.GetNodeText(nodeRoot, "PRELINK_OPTS");
    if (strValue != null)
        ExtraOptions.PrelinkOptions = strValue;
}

/// <summary>
/// Null or empty gives DISALLOW. ALLOW, DISALLOW and N are matched case-sensitively; other text is
/// parsed as an integer where 1 means ALLOW and anything else DISALLOW. For example, "allow" fails
/// every match and the parse, so the catch yields DISALLOW.
/// </summary>
protected DebugModeOptions ParseDebugMode(string strEnv)
{
    DebugModeOptions nReturn;

    if (strEnv == null)
        return DebugModeOptions.DISALLOW;

    if (strEnv.Length == 0)
        return DebugModeOptions.DISALLOW;

    int nVal = -1;

    try
    {
        if (string.Compare(strEnv, "ALLOW", false) == 0)
            nReturn = DebugModeOptions.ALLOW;
        else if (string.Compare(strEnv, "DISALLOW", false) == 0)
            nReturn = DebugModeOptions.DISALLOW;
        else if (string.Compare(strEnv, "N", false) == 0)
            nReturn = DebugModeOptions.DISABLE;
        else
        {
            nVal = Convert.ToInt32(strEnv);
            if (nVal == 1)
                nReturn = DebugModeOptions.ALLOW;
            else
                nReturn = DebugModeOptions.DISALLOW;
        }
    }
    catch (Exception )
    {
        nReturn = DebugModeOptions.DISALLOW;
    }
    return nReturn;
}

/// <summary>
/// Appends a counter to the name, the specific name and the external program of a copied procedure.
/// </summary>
public void RenameDuplicate()
{
    // Post-increment on a static shared by all instances: the first copy in the process gets 1 and
    // the counter moves to 2. A name of "MYPROC" in quotes becomes MYPROC1, because the quotes are
    // removed before the number is appended.
    int nCount = RenameCounter++;
    Name = Name.Replace("\"","") + nCount;
    this.SetSpecificName(this.GetSpecificName().Replace("\"", "") + nCount);

    Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
    SetSpecificName(SQLIdentifierFormatter.FormatModelIdentifier(GetSpecificName()));

    // ExternalProgram gets the same number, appended without stripping quotes.
    if (ExtraOptions != null && ExtraOptions.ExternalProgram != null)
        ExtraOptions.ExternalProgram = ExtraOptions.ExternalProgram + nCount;
}


/// <summary>
/// Overriden method to set the Privileges for Procedure databse object.
/// </summary>
/// <param name="xml"></param>
public override void OpenDesigner(string xml, Core.DesignerOpenMode mode)
{
    try
    {
        if (xml == null || xml.Trim().Length == 0)
            return;

        // Existing privileges are cleared, so reloading replaces the list instead of adding to it.
        if (GetPrivileges() != null && GetPrivileges().Count != 0)
            GetPrivileges().Clear();

        XmlDocument xmlPD = new XmlDocument();
        xmlPD.XmlResolver = null;

        xmlPD.LoadXml(xml);
        
        XmlNodeList nodesPrivilege = xmlPD.SelectNodes("PRIVILEGEROUTINES/PRIVILEGEROUTINE");
        IEnumerator its = nodesPrivilege.GetEnumerator();
        XmlNode nodePrivilege = null;
        while (its.MoveNext())
        {
            XmlNode currentNode = its.Current as XmlNode;
            if (currentNode == null)
                continue;

            Privilege privilegeInst = new Privilege();
            SortedList slistParm = new SortedList();
            string granteeType = "";

            //Grantee
            nodePrivilege = null;
            // The grantee is taken as inner XML and converted to model identifier form.
            nodePrivilege = currentNode.SelectSingleNode("GRANTEE");
            if (nodePrivilege != null)
                privilegeInst.AuthName = SQLIdentifierFormatter.FormatModelIdentifier(nodePrivilege.InnerXml);

            nodePrivilege = null;
            // The element looked for is EXECUTE. With the debug feature the letter codes go to
            // SetRootPrivileges; otherwise the Y/N value becomes a description. Each privilege
            // gets its own list, so the single Add never meets a duplicate key.
            nodePrivilege = currentNode.SelectSingleNode("Execute".ToUpper());
            if (nodePrivilege != null)
            {
                if (m_bDebugMode)
                {
                    SetRootPrivileges(nodePrivilege.InnerXml, ref slistParm);
                }
                else
                    slistParm.Add("Execute", GetPrivilegeDescription(nodePrivilege.InnerXml));
            }

            privilegeInst.Values = slistParm;

            //Grantee type
            nodePrivilege = null;
            nodePrivilege = currentNode.SelectSingleNode("GRANTEETYPE");
            if (nodePrivilege != null)
                granteeType = nodePrivilege.InnerXml.ToString();

            // A grantee type of U, or one that is empty or missing, enables the privilege; any
            // other value, such as G, disables it.
            if (granteeType.Trim().ToUpper().Equals("U") || granteeType.Trim().ToUpper().Equals(""))
                privilegeInst.IsEnabled = true;
            else
                privilegeInst.IsEnabled = false;

            privilegeInst.IsLocked = false;
            // Only EDIT mode sets the action flag to NONE; in other modes the flag keeps whatever
            // Privilege starts with.
            if (mode == Core.DesignerOpenMode.EDIT)
                privilegeInst.SetActionFlag(ServerObject.ACTION_FLAG.NONE.ToString());

            // A disabled privilege is always kept; an enabled one is dropped when its
            // GetDependencies value equals this procedure's schema under Equals.
            if (!privilegeInst.IsEnabled || !privilegeInst.GetDependencies().Equals(this.GetSchema()))
                GetPrivileges().Add(privilegeInst);
        }

    }
    catch (Exception exc)
    {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Error in setting xml for Privileges");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, exc.Message);
    }


}

/// <summary>
/// Returns the description of a Y/N privilege value.
/// </summary>
private string GetPrivilegeDescription(string privilege)
{
    // The value is trimmed and upper-cased: Y maps to the yes text, N to the no text, and anything
    // else, empty included, to the grant text.
    if (privilege == null)
        return null;

    if (privilege.Trim().ToUpper().Equals("Y"))
        return ResourceStrings.loadString("PRIVILEGE_YES");

    if (privilege.Trim().ToUpper().Equals("N"))
        return ResourceStrings.loadString("PRIVILEGE_NO");

    return ResourceStrings.loadString("PRIVILEGE_GRANT");
}

/// <summary>
/// Adds the execute privilege read from a root privilege value.
/// </summary>
private void SetRootPrivileges(string privilege, ref SortedList slistParm)
{
    // Contains is case-sensitive and lower-case e is checked first, so "eE" gives yes, "E" alone
    // gives grant, and no e at all gives no.
    if (privilege == null)
        return;

    if (privilege.Contains("e"))
        slistParm.Add("Execute", ResourceStrings.loadString("PRIVILEGE_YES"));
    else if (privilege.Contains("E"))
        slistParm.Add("Execute", ResourceStrings.loadString("PRIVILEGE_GRANT"));
    else
        slistParm.Add("Execute", ResourceStrings.loadString("PRIVILEGE_NO"));
}

#endregion

#region Sp save methods to save extra information that is not part of Procedure.

public override ArrayList GetDependencies()
{
    // Returns the privilege list from the connection's privilege provider, or null when there is
    // no connection, no VsConnInst or no feature list.
    DataConn conn = (DataConn)Parent;
    if (conn == null)
        return null;
    if (conn.VsConnInst != null)
    {
        if (conn.VsConnInst.ListOfFeatures != null)
        {
            return conn.VsConnInst.PrivilegeRoutineObjectProvider.GetPrivileges();
        }
    }
    return null;
}

/// <summary>
/// Method that returns the default create sql
/// </summary>
/// <returns></returns>
public override string GetBodyText()
{
    // Four cases: with no connection, or no platform name, the catalog query from GetCreateTail is
    // used; with the debug-options feature GetTemplate is returned as is; otherwise the platform's
    // default body is asked for.
    string createTail = null;
    string sTemp = "";
    DataConn connInst = this.Parent as DataConn;
    if (connInst == null)
    {
        createTail = GetCreateTail();
    }
    else if (connInst.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.PROCEDURE_ENABLE_DEBUG_OPTS))
    {
        sTemp = GetTemplate();
        return sTemp;
    }
    else if (connInst.DbPlatformName == null || connInst.DbPlatformName.Trim().Length == 0)
    {
        createTail = GetCreateTail();
    }
    else
    {
        DbPlatformName platform = DbPlatformName.LUW;
        // The trimmed name must equal the enum name exactly; any other platform falls back to LUW.
        if (connInst.DbPlatformName.Trim().Equals(DbPlatformName.ZOS.ToString()))
            platform = DbPlatformName.ZOS;
        else if (connInst.DbPlatformName.Trim().Equals(DbPlatformName.AS400.ToString()))
            platform = DbPlatformName.AS400;

        // GetDefaultBody fills createTail through ref; when it returns false the catalog query is
        // used instead.
        if (!ObjectTypeHelper.GetDefaultBody(platform, ObjectType.PROCEDURE, ref createTail))
            createTail = GetCreateTail();
    }

    // Wraps the query in a cursor declared WITH RETURN and left open, giving the one result set
    // that ResultSetCountValue assumes.
    sTemp = "------------------------------------------------------------------------\r\n" +
        "-- SQL Stored Procedure \r\n" +
        "------------------------------------------------------------------------\r\n" +
        "P1: BEGIN\r\n" +
        "-- Declare cursors\r\n" +
        "DECLARE DB2_SP_SQL1 CURSOR WITH RETURN FOR \r\n" +
        "\t" + createTail + ";\r\n" +
        "-- Cursor left open for client application.\r\n" +
        "\tOPEN DB2_SP_SQL1;\r\n" +
        "END P1";

    return sTemp;
}

private string GetCreateTail()
{
    // IsPlatform2 is tested before IsPlatform3, so if both hold the SYSIBM.SYSROUTINES NAME/SCHEMA
    // query wins.
    if (IsPlatform2())
        return "Select NAME, SCHEMA from SYSIBM.SYSROUTINES";
    else if (IsPlatform3())
        return "Select PROCNAME, PROCSCHEMA from SYSCAT.PROCEDURES";
    else
        return "Select ROUTINENAME, ROUTINESCHEMA from SYSIBM.SYSROUTINES";
}

            
private string GetTempCreateTail()
{
    string getTabIDString = "DEFINE x int;\r\nselect tabid into x from systables where tabname = 'systables';\r\n";

    return getTabIDString;
}

public string GetTemplate()
{
    // Unlike GetBodyText's usual result this has no BEGIN/END block or cursor, only comment lines
    // followed by the DEFINE and select lines from GetTempCreateTail.
    return "------------------------------------------------------------------------\r\n" +
        "-- SQL Stored Procedure \r\n" +
        "------------------------------------------------------------------------\r\n" +
        "-- ON EXCEPTION <Statement> \r\n" +
        "-- EXECUTE FUNCTION <Statement> \r\n" +
        "-- EXECUTE PROCEDURE <Statement> \r\n" +
        "\t" + GetTempCreateTail() + "\r\n";
}


/// <summary>
/// Null gives an empty string and text without "(" comes back unchanged. Example: "P(IN A INT, OUT
/// B CHAR(10))" keeps "P(", splits into "IN A INT" and " OUT B CHAR(10))", trims leading blanks,
/// cuts each through its first space, and returns "P(A INT,B CHAR(10))".
/// </summary>
public string FormatSignature(string strSignature)
{
    string strReturnType = "";

    if (strSignature == null)
        return strReturnType;

    int nPosTo = 0;
    string strParam = "";

    nPosTo = strSignature.IndexOf("(");

    if (nPosTo == -1)
        return strSignature; //No need to continue

    strParam = strSignature.Substring(0, nPosTo + 1);
    strReturnType += strParam;
    strSignature = strSignature.Substring(strParam.Length);

    char[] charSeparators = new char[] { ',' };
    string[] strParameters = strSignature.Split(charSeparators);

    int i = 0;
    while (i < strParameters.Length)
    {
        strParameters[i] = strParameters[i].TrimStart();
        int nPosition = strParameters[i].IndexOf(" ");
        if (nPosition > -1)
            strParameters[i] = strParameters[i].Substring(nPosition + 1);
        i++;
    }

    i = 0;
    while (i < strParameters.Length)
    {
        strReturnType += strParameters[i] + ",";
        i++;
    }

    // Split always returns at least one piece, so a trailing comma is always there for this Remove
    // to take off.
    strReturnType = strReturnType.Remove(strReturnType.Length - 1);
    return strReturnType;
}

#endregion

#region OS/390 options

/// <summary>
/// OS/390 options of the procedure
/// </summary>
public Os390Options ExtraOptions
{
    get
    {
        // Null unless InitOs390Options ran on a connection for which IsPlatform2 holds.
        return paramInfo;
    }
    set
    {
        paramInfo = value;
    }
}

/// <summary>
/// Reads the OS/390 options from the xml of the data connection or, if missing there, from the saved configuration.
/// </summary>
private void InitOs390Options()
{
    // Options come from the OS390OPTIONS child of the connection's DATACONNECTION XML, or failing
    // that from the saved configuration found by DBCONNNAME; a missing DATACONNECTION leaves the
    // field untouched.
    if (!IsPlatform2())
        return;

    DataConn myDataConnection = this.Parent as DataConn;
    string strConnXml = myDataConnection.VsConnInst.GetXml();
    if (strConnXml == null)
        return;

    XmlDocument xmlConn = new XmlDocument();
    xmlConn.XmlResolver = null;
    xmlConn.LoadXml(strConnXml);
    XmlNode nodeConn = xmlConn.SelectSingleNode("DATACONNECTION");
    if (nodeConn == null)
        return;

    XmlNode nodeOptions = nodeConn.SelectSingleNode("OS390OPTIONS");
    paramInfo = new Os390Options();
    // The default deployment is set before SetXmlNode, so a Deployment stored in the XML overrides
    // it.
    SetDefaultDeployment();
    if (nodeOptions != null)
    {
        paramInfo.SetXmlNode(nodeOptions);
        return;
    }

    try
    {
        string connName = SqlPatternBuilder.GetNodeText(nodeConn, ".", "DBCONNNAME");
        provider.ConfigReader reader = provider.ConfigReader.GetInstance(null);
        string strOptionsXml = reader.GetConnectionXml(connName);
        if (strOptionsXml == null)
            return;

        XmlDocument xmlOptions = new XmlDocument();
        xmlOptions.XmlResolver = null;
        xmlOptions.LoadXml(strOptionsXml);
        XmlNode nodeSavedOptions = xmlOptions.SelectSingleNode("/OS390OPTIONS");
        paramInfo = new Os390Options();
        SetDefaultDeployment();
        if (nodeSavedOptions != null)
            paramInfo.SetXmlNode(nodeSavedOptions);
    }
    catch (Exception)
    {
    }
}

/// <summary>
/// Sets the default deployment of the OS/390 options depending on the connection.
/// </summary>
private void SetDefaultDeployment()
{
    // Writes through ExtraOptions, so paramInfo must be assigned before this is called.
    // ROOT_SP_VERSIONS_ENABLED selects NativeLanguage, and its absence ExternalLanguage.
    DataConn myDataConnection = (DataConn)this.Parent;
    if (myDataConnection != null)
    {
        if (myDataConnection.VsConnInst == null)
            return;

        if (myDataConnection.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ROOT_SP_VERSIONS_ENABLED))
            ExtraOptions.Deployment = Os390Options.NativeLanguage;
        else
            ExtraOptions.Deployment = Os390Options.ExternalLanguage;
    }
}

#endregion


/// <summary>
/// Property method!
/// </summary>
string IProcedure.SpecificName
{
    get
    {
        return SpecificNameValue;
    }
    set
    {
        // Null, empty and blank input are all stored as null.
        if (value == null)
            SpecificNameValue = null;
        else if (value.Trim().Length == 0)
            SpecificNameValue = null;
        else
            SpecificNameValue = value;
    }
}

/// <summary>
/// Property method!
/// </summary>
public string Schema
{
    get
    {
        return SchemaValue;
    }
    set
    {
        SchemaValue = SQLIdentifierFormatter.FormatUserIdentifier(value);
    }
}

/// <summary>
/// Property method!
/// </summary>
public string RoutineModifier
{
    get
    {
        return RoutineModifierValue;
    }
    set
    {
        RoutineModifierValue = value;
    }
}

/// <summary>
/// Property method!
/// </summary>
public string ListingFileName
{
    get
    {
        return ListingFileValue;
    }
    set
    {
        ListingFileValue = value;
    }
}

/// <summary>
/// Property method!
/// </summary>
public string Referencing
{
    get
    {
        return ReferencingValue;
    }
    set
    {
        ReferencingValue = value;
    }
}

/// <summary>
/// Property method!
/// </summary>
public string Signature
{
    get
    {
        return SignatureValue;
    }
    set
    {
        SignatureValue = value;
    }
}

/// <summary>
/// Property method!
/// </summary>
public string Version
{
    get
    {
        return VersionValue;
    }
    set
    {
        // Blank input becomes null, as in the SpecificName setter.
        if (value == null)
            VersionValue = null;
        else if (value.Trim().Length == 0)
            VersionValue = null;
        else
            VersionValue = value;
    }
}


/// <summary>
/// Property method!
/// </summary>
public virtual int ResultSetCount
{
    get
    {
        return ResultSetCountValue;
    }
    set
    {
        ResultSetCountValue = value;
    }
}


#region Default SP Methods
/// <summary>
/// Called when a default spec-name has been discarded.
/// </summary>
public virtual void DecrementDefaultSpecNameSuffix()
{
    // Undoes one NextSpecificName increment, so the number of a discarded default name is handed
    // out again.
    iSPDefaultSpecNameSuffix--;
}

/// <summary>
/// Called when default spec-name needs to be generated.
/// </summary>
/// <returns></returns>
public virtual string NextSpecificName()
{
    // Increments before use, so the first name gets suffix 1. The counter is static, so names stay
    // unique across every procedure in the process, and the IsPlatform3 base is used instead of
    // DefaultSpName.
    iSPDefaultSpecNameSuffix++;
    string sDefaultName;
    string sTempDefaultRoutineName = DefaultSpName;
    if (IsPlatform3())
        sTempDefaultRoutineName = As400DefaultSpecName;

    sDefaultName = sTempDefaultRoutineName + iSPDefaultSpecNameSuffix;

    return sDefaultName.ToUpper();
}

/// <summary>
/// Called when default version number need to be generated.
/// </summary>
/// <returns>Default version number</returns>
public virtual string NextName()
{
    // VersionCounter starts at 1 and is incremented first, so the first name from here carries 2,
    // while the fallback in GetDefaultVersionName uses 1.
    VersionCounter++;
    string sDefaultName = DefaultVersion + VersionCounter;

    return sDefaultName.ToUpper();
}

/// <summary>
/// Called when the default version name needs to be generated.
/// </summary>
/// <returns>Default version name</returns>
public virtual string GetDefaultVersionName()
{
    DataConn myDataConnection = (DataConn)this.Parent;
    if (myDataConnection != null)
    {
        // With a connection the provider chooses the default version for this procedure.
        VSProc routineProvider = myDataConnection.VsConnInst.ProceduresFolderProvider;
        return routineProvider.GetDefaultVersion(this);
    }
    else
    {
        string sDefaultName = DefaultVersion + "1";
        return sDefaultName.ToUpper();
    }
}

#endregion

/// <summary>
/// Called after dlg box is closed to create the sp.
/// </summary>
/// <param name="pwd"></param>
/// <returns></returns>
public override int Create(string pwd)
{
    // All three actions cast Parent to DataConn and return whatever the provider's Execute method
    // returns.
    VSProc procProvider = ((DataConn)this.Parent).VsConnInst.ProceduresFolderProvider;
    return procProvider.ExecuteCreateObject(this, pwd);
}


/// <summary>
/// Overriden method to return the updated xml and based this value SPFolderProprovider will issue Replace
/// </summary>
/// <param name="rtMetaData"></param>
/// <param name="strNewXML"></param>
/// <returns></returns>
public override int Alter(IServerCore rtMetaData, string strNewXML)
{
    VSProc procProvider = ((DataConn)this.Parent).VsConnInst.ProceduresFolderProvider;
    // The old metadata is cast to IProcedure for the provider.
    return procProvider.ExecuteAlterObject(this, (IProcedure)rtMetaData, strNewXML);
}

/// <summary>
/// Called when "Drop" is pressed in SP. 
/// </summary>
/// <param name="sPassword"></param>
/// <returns></returns>
public override int Drop(string sPassword)
{
    VSProc procProvider = ((DataConn)this.Parent).VsConnInst.ProceduresFolderProvider;
    return procProvider.ExecuteDropObject(this, sPassword);
}
/// <summary>
/// Overriden method to fill the Parameters of SP
/// </summary>
/// <returns>filled UIProperty value</returns>
public override UIPropertyClass Outputs()
{
    DataConn myDataConnection = this.Parent as DataConn;
    VSProc procProvider = myDataConnection.VsConnInst.ProceduresFolderProvider;
    // Returns the instance held by the connection's provider, not a copy made for this procedure.
    return procProvider.UIParamPropertiesInst;
}

/// <summary>
/// Overriden method to fill the properties of SP
/// </summary>
/// <returns>filled UIProperty value</returns>
public override UIPropertyClass GetUIProperties()
{
    DataConn myDataConnection = this.Parent as DataConn;
    VSProc procProvider = myDataConnection.VsConnInst.ProceduresFolderProvider;
    return procProvider.UIPropertiesInst;
}

/// <summary>
/// Overriden method to fill the Param info
/// </summary>
/// <returns>filled UIProperty value</returns>
public override UIPropertyClass GetParamInfoUIProperties()
{
    DataConn myDataConnection = this.Parent as DataConn;
    VSProc procProvider = myDataConnection.VsConnInst.ProceduresFolderProvider;
    
    // Rebuilds the provider's parameter properties before returning them.
    procProvider.CreateUIParamPropertyInst();
    return procProvider.UIParamPropertiesInst;
}

/// <summary>
/// Method to fill the Result type info
/// </summary>
/// <returns>filled UIProperty value</returns>
public UIPropertyClass RtnTypeProperties()
{
    DataConn myDataConnection = this.Parent as DataConn;
    VSProc procProvider = myDataConnection.VsConnInst.ProceduresFolderProvider;
    // Builds the return-type properties, then returns the provider's UIParamPropertiesInst.
    procProvider.CreateUIRtnTypePropertyInst();
    return procProvider.UIParamPropertiesInst;
}
/// <summary>
/// Overriden method to fill the Param info
/// </summary>
/// <returns>filled UIProperty value</returns>
public override UIPropertyClass InitParamProperties()
{
    DataConn myDataConnection = this.Parent as DataConn;
    VSProc procProvider = myDataConnection.VsConnInst.ProceduresFolderProvider;
    // Fills the provider's parameter properties from this procedure before returning them.
    procProvider.InitializeUIParamPropertyInst((IServerCore)this);
    return procProvider.UIParamPropertiesInst;
}

public string FullName
{
    get
    {
        // With schema S, specific name SP1 and name P the result is "S.SP1.P"; an empty or null
        // schema gives "SP1.P" with no leading dot.
        string strSchema = GetSchema();

        if (strSchema != null && strSchema.Trim().Length != 0)
            strSchema += ".";

        return (strSchema + GetSpecificName() + "." + Name);
    }
}

/// <summary>
/// Called to check if any changes has been made in schema.
/// </summary>
/// <param name="oldSelectedItem2">Old Selected Item.</param>
/// <returns>True or False.</returns>
public override bool IsDirty(Core oldSelectedItem2)
{
    // Checks run in order: base class, missing old item, XML difference, comment change, then a
    // pending grant or revoke statement; the first hit reports dirty.
    try
    {
        if (base.IsDirty(oldSelectedItem2))
            return true;
        if (oldSelectedItem2 == null)
            return false;
        // If the old item is not a StoredProcedure2 this is null and HasCommentChanged throws,
        // which the general catch turns into not dirty.
        StoredProcedure2 oldRoutineInst = oldSelectedItem2 as StoredProcedure2;
        // HasSameXml returns true when the XML differs.
        if (HasSameXml(oldRoutineInst))
            return true;
        if (HasCommentChanged(oldRoutineInst))
            return true;
        #region Privilege Grant Revoke

        DataConn myDataConnection = (DataConn)(this.Parent);
        if (myDataConnection == null)
            return false;
        if (myDataConnection.VsConnInst == null)
            return false;

        // A non-empty grant/revoke statement between the old and new privilege lists counts as a
        // change.
        string privGrntRevokStmt = myDataConnection.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(oldRoutineInst.GetPrivileges(), this.GetPrivileges(), (IServerCore)oldRoutineInst);
        if (privGrntRevokStmt != null)
            if (privGrntRevokStmt.Trim().Length != 0)
                return true;
        #endregion

        return false;
    }
    catch (VSCreateDDLException vsException)
    {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, vsException.StackTrace);
        // A DDL generation failure counts as dirty; any other exception reports not dirty.
        return true;//In this case Dirty Calc should result is true
    }
    catch (Exception nEx)
    {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Error in isDirtyMethod:" + nEx.Message);
        return false;
    }
}

/// <summary>
/// Method that determines whether there are any change in the sp properties.
/// </summary>
/// <param name="source2"></param>
/// <returns>True if the xml of both procedures differs.</returns>
public bool HasSameXml(StoredProcedure2 source2)
{
    // A null source gives false; otherwise true when the two GetXML strings differ in a
    // case-sensitive comparison.
    if (source2 == null)
        return false;
    string sX = source2.GetXML();
    string sY = this.GetXML();
    if (string.Compare(sX, sY, false) != 0)
        return true;
    return false;
}


/// <summary>
/// Method that determines whether the name or the schema has been changed.
/// </summary>
/// <param name="source2"></param>
/// <returns></returns>
public bool HasSameName(StoredProcedure2 source2)
{
    // True when the name or the schema differs, ignoring case; a null source gives false.
    if (source2 == null)
        return false;

    if (string.Compare(Name, source2.Name, true) != 0)
        return true;

    if (string.Compare(GetSchema(), source2.GetSchema(), true) != 0)
        return true;

    return false;
}

/// <summary>
/// Method that determines whether the create statements of both procedures differ.
/// </summary>
/// <param name="vsConnInst"></param>
/// <param name="source2"></param>
/// <returns></returns>
public bool IsSameRoutine(VSConnection vsConnInst, StoredProcedure2 source2)
{
    if (source2 == null)
        return false;

    string strSource1 = "";
    string strSource2 = "";

    string sourceNull = GetCreateStatement(vsConnInst, out strSource1);

    string sourceNull2 = source2.GetCreateStatement(vsConnInst, out strSource2);

    // A non-empty second output from either GetCreateStatement call returns true before the
    // statements themselves are compared, ignoring case.
    if(strSource1.Length != 0)
        return true;

    if (strSource2.Length != 0)
        return true;

    if (string.Compare(sourceNull, sourceNull2, true) != 0)
        return true;

    return false;
}

/// <summary>
/// Called to check if there are any changes between proc comments.
/// </summary>
/// <param name="source2">routine instance that has to be compared with this.</param>
/// <returns>True if comments has changed, otherwise false.</returns>
public bool HasCommentChanged(StoredProcedure2 source2)
{
    // source2 is dereferenced without a null check.
    return UIUtilities.IsPropertyChanged(source2.Comment, Comment);
}




#region Xml Methods
/// <summary>
/// Generates the xml of this routine.
/// </summary>
/// <returns></returns>
public override string GetXml()
{
    // Builds NewDataSet/SP with children in a fixed order that SetXml reads back by name; DEFINER
    // repeats the schema, LANGUAGE is always SQL, and PROGRAM_TYPE holds the DebugMode enum name.
    string strReturnXML = "";
    XmlDocument xmlDoc = new XmlDocument();

    try
    {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);

        XmlElement topMostElem = xmlDoc.CreateElement("NewDataSet");
        xmlDoc.AppendChild(topMostElem);

        XmlNode nodeRoot = null;
        nodeRoot = createAndAppendNode(xmlDoc, "SP", topMostElem);
        // If the root SP node cannot be created, an empty string comes back.
        if (nodeRoot == null)
            return strReturnXML;


        XmlNode nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc,"PROCNAME", nodeRoot);
        if (nodeTemp != null)
            nodeTemp.InnerText = this.Name;

        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "SPECIFICNAME", nodeRoot);
        if (nodeTemp != null)
            nodeTemp.InnerText = this.GetSpecificName();

        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "PROCSCHEMA", nodeRoot);
        if (nodeTemp != null)
            nodeTemp.InnerText = this.GetSchema();


        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "DEFINER", nodeRoot);
        if (nodeTemp != null)
            nodeTemp.InnerText = this.GetSchema();

        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "PARM_COUNT", nodeRoot);
        if (nodeTemp != null)
            nodeTemp.InnerText = GetParameters().Count.ToString();

        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "LANGUAGE", nodeRoot);
        if (nodeTemp != null)
        {
            nodeTemp.InnerText = "SQL";
        }

        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "RESULT_SETS", nodeRoot);
        if (nodeTemp != null)
        {
            nodeTemp.InnerText = this.ResultSetCount.ToString();
        }

        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "PROGRAM_TYPE", nodeRoot);
        if (nodeTemp != null)
        {
            nodeTemp.InnerText = DebugMode.ToString();
        }

        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "SPECIFICSCHEMA", nodeRoot);
        if (nodeTemp != null)
        {
            nodeTemp.InnerText = this.Schema;
        }

        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "VERSION", nodeRoot);
        if (nodeTemp != null)
        {
            nodeTemp.InnerText = this.Version;
        }

        nodeTemp = null;
        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "ROUTINE_MODIFIER", nodeRoot);
        if (nodeTemp != null)
        {
            nodeTemp.InnerText = this.RoutineModifier;
        }


        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "LISTING_FILE_NAME", nodeRoot);
        if (nodeTemp != null)
        {
            nodeTemp.InnerText = this.ListingFileName;
        }

        nodeTemp = null;
        nodeTemp = createAndAppendNode(xmlDoc, "REFERENCING", nodeRoot);
        if (nodeTemp != null)
        {
            nodeTemp.InnerText = this.Referencing;
        }

        #region Parms Section
        // Adds COLUMNS only when there is at least one parameter.
        SetParamInfo(xmlDoc, nodeRoot);
        #endregion

        #region OS/390 options section
        // The options XML is imported as a child of NewDataSet beside SP, not inside it; SetXml
        // takes options from fields under SP instead.
        if (ExtraOptions != null)
        {
            string strOptions = ExtraOptions.ToXmlString(false);
            if (strOptions != null && strOptions.Length != 0)
            {
                XmlDocument tmpDoc = new XmlDocument();
                tmpDoc.XmlResolver = null;
                tmpDoc.LoadXml(strOptions);
                if (tmpDoc != null && tmpDoc.DocumentElement != null)
                {
                    XmlNode importedNode = xmlDoc.ImportNode(tmpDoc.DocumentElement, true);
                    if (importedNode != null)
                        xmlDoc.DocumentElement.AppendChild(importedNode);
                }
            }
        }
        #endregion

        // On any exception the return value stays an empty string.
        strReturnXML = xmlDoc.OuterXml;
    }
    catch (Exception exc)
    {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Error in GetXML for Table");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, exc.Message);
    }

    VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);
    return strReturnXML;
}

/// <summary>
/// Appends the parameters of the procedure to the xml.
/// </summary>
private void SetParamInfo(XmlDocument xmlDoc, XmlNode nodeRoot)
{
    // Walks the SortedList keys in ascending order, so ORDINAL comes from the key and the COLUMN
    // elements follow it.
    try
    {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);

        if (GetParameters() == null)
            return;
        if (GetParameters().Count == 0)
            return;
        XmlNode nodeTemp;

        IEnumerator enumParms = GetParameters().Keys.GetEnumerator();

        XmlNode nodeColumns =null;
        nodeColumns = createAndAppendNode(xmlDoc, "COLUMNS", nodeRoot);
        if (nodeColumns != null)
        {
            while (enumParms.MoveNext())
            {
                XmlNode nodeParm = null;
                // The COLUMN element is appended before the value is checked, so a value that is
                // not a Parameter leaves an empty COLUMN behind.
                nodeParm = createAndAppendNode(xmlDoc, "COLUMN", nodeColumns);

                Parameter nParmInfo = GetParameters()[enumParms.Current] as Parameter;
                if (nParmInfo == null)
                    continue;
                if (nodeParm == null)
                    continue;

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "PARMNAME", nodeParm);
                if (nodeTemp != null)
                    nodeTemp.InnerText = nParmInfo.Name;

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "ORDINAL", nodeParm);
                if (nodeTemp != null)
                    nodeTemp.InnerText = enumParms.Current.ToString();

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "UDSCHEMA", nodeParm);
                if (nodeTemp != null)
                    nodeTemp.InnerText = nParmInfo.DataTypeSchema;

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "TYPENAME", nodeParm);
                // TYPENAME gets the GetNullable value, the same value SetXml checks against the
                // supported types.
                if (nodeTemp != null)
                    nodeTemp.InnerText = nParmInfo.GetNullable();

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "LENGTH", nodeParm);
                // LENGTH is filled from GetDefaultValue on the TableColumn view of the parameter.
                if (nodeTemp != null)
                    nodeTemp.InnerText = ((TableColumn)nParmInfo).GetDefaultValue().ToString();

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "SCALE", nodeParm);
                if (nodeTemp != null)
                    nodeTemp.InnerText = ((TableColumn)nParmInfo).GetScale().ToString();

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "PARM_MODE", nodeParm);
                if (nodeTemp != null)
                    nodeTemp.InnerText = nParmInfo.Mode.ToString();

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "COMMENT", nodeParm);
                if (nodeTemp != null)
                    nodeTemp.InnerText = nParmInfo.Comment;

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "PRECISION", nodeParm);
                if (nodeTemp != null)
                    nodeTemp.InnerText = ((TableColumn)nParmInfo).GetPrecision().ToString();

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "UNITS", nodeParm);
                // UNITS stays empty when the parameter has no unit.
                if (nodeTemp != null)
                    if(nParmInfo.GetUnit() != null)
                        nodeTemp.InnerText = nParmInfo.GetUnit();

                nodeTemp = null;
                nodeTemp = createAndAppendNode(xmlDoc, "ISBINARYDATA", nodeParm);
                if (nodeTemp != null)
                    nodeTemp.InnerText = ((TableColumn)nParmInfo).GetForBitData().ToString();
            }
        }
    }
    catch (Exception exc)
    {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Error in GetXML for Table Columns");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, exc.Message);
    }
    VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);
}

private void SetGrantPrivilegeXML(XmlDocument xmlDoc, XmlNode nodeRoot)
{
    try
    {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);

        if (GetPrivileges() == null || GetPrivileges().Count == 0)
            return;
    }
    catch (Exception exc)
    {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Error in GetXML for Table- Privileges");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, exc.Message);
    }
    VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);
}
#endregion

#region IClonable Members

/// <summary>
/// Overriden method to clone the routine object
/// </summary>
/// <returns>cloned object</returns>
public override Core Clone()
{
    // Starts from base.Clone, then gives the clone the result of ExtraOptions.Clone; when
    // ExtraOptions is null that call throws, the catch traces it, and the clone keeps whatever
    // base.Clone set.
    StoredProcedure2 cloneInst = base.Clone() as StoredProcedure2;
    if (cloneInst == null)
        return null;
    try
    {
        cloneInst.ExtraOptions = ExtraOptions.Clone() as Os390Options;
    }
    catch (Exception exc)
    {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, "Error occurred during clone of SP object");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError, exc.Message);
    }
    return cloneInst;
}

#endregion
}
}
