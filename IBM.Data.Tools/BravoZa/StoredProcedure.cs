using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vmdlx;
using System.Reflection;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.BravoZa
{
    using Utilities = global::IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    /// <summary>
    /// Model of one stored procedure under a data connection. Its Parent is expected to be a
    /// DataConn, and most provider calls go through that connection. GetXML is the snapshot that
    /// IsDirty compares to detect edits.
    /// </summary>
    public class StoredProcedure : RoutineCore, IProcedure
    {
        #region Member methods
        /// <summary>
        /// These resource strings are loaded once per process. They are shared by every instance as
        /// name, version and modifier prefixes.
        /// </summary>
        public static string DEFAULT_SP_NAME = CNLS.loadString("DEFAULT_SP_NAME");
        public static string AS400_DEFAULT_SPEC_NAME = CNLS.loadString("AS400_DEFAULT_SPEC_NAME");
        public static string DEFAULT_VERSION = CNLS.loadString("DEFAULT_VERSION");
        public static string ROUTINE_MODIFIER_VARIANT = CNLS.loadString("ROUTINE_MODIFIER_VARIANT");
        public static string ROUTINE_MODIFIER_NOTVARIANT = CNLS.loadString("ROUTINE_MODIFIER_NOTVARIANT");
        /// <summary>
        /// These counters are static, so every procedure in the process shares them. m_procNum is
        /// bumped by GetAName and undone by RestoreNameIDNumbers.
        /// </summary>
        private static int m_procNum = 0;
        /// <summary>
        /// Suffix for cloned names. It is read and then incremented, so the first clone gets 1, the
        /// next gets 2, and so on.
        /// </summary>
        public static int m_CloneNum = 1;
        /// <summary>
        /// GetAVersion increments this before using it, so the first generated version suffix is 2,
        /// not 1.
        /// </summary>
        public static int m_VersionNum = 1;
        #endregion

        #region Attribute Definitions

        /// <summary>
        /// Renaming is excluded so the member names survive as written. Callers may depend on those
        /// names through reflection or persisted text.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public enum InvocationMenus
        {
            DEFAULT = 0,
            ADD_VERSION = 1,
            OPEN_DEF_ACTIVE = 2,
            OPEN_DEF_VERSION = 3,
            DROP_ACTIVE = 4,
            DROP_VERSION = 5
        }

        public bool informixSupported;
        public bool isBodySPLocated = false;
        /// <summary>
        /// Records which menu opened the designer. DEFAULT means none of the version or drop
        /// actions were chosen.
        /// </summary>
        public InvocationMenus MenuInvoked = InvocationMenus.DEFAULT;
        /// <summary>
        /// Defaults to one result set, which matches the single cursor in the default body from
        /// GetDefaultSQLbody.
        /// </summary>
        protected int m_numResultSets = 1;
        /// <summary>
        /// This stays null on every platform except OS390, and all OS390 code paths check for that.
        /// </summary>
        private OS390Settings m_OS390Settings = null;
        protected string m_specificName;
        protected string m_specificSchema;
        protected string m_version;
        protected string m_module;
        protected string m_dialect;
        protected string m_definer;
        protected string m_routineModifier;
        protected string m_listingFileName;
        protected string m_referencingClause;
        protected string m_signatureForIDS;
        protected string m_proc_id;
        protected DesignerOpenMode sp_mode = DesignerOpenMode.Design;
        #endregion

        #region Constructors
        /// <summary>
        /// A parameterless instance gets no default body or version. Only the OS390 defaults are
        /// attempted, and those require OS390Platform.
        /// </summary>
        public StoredProcedure()
            : base()
        {
            this.setXMLOS390_DefaultSettingsFromConn();
        }

        /// <summary>
        /// Order matters here. The OS390 settings are built first, then the default body (which
        /// depends on the platform), then the version, which the provider derives from this partly
        /// built object.
        /// </summary>
        public StoredProcedure(Core parent)
            : base(parent)
        {
            this.setXMLOS390_DefaultSettingsFromConn();
            this.SQLBody = this.GetDefaultSQLbody();
	    this.Version = this.GetDefaultVersion();
        }
        #endregion

        #region Getters and Setters

        public int IntDebugMode
        {
            get { return (int)this.DebugMode; }
        }

        /// <summary>
        /// The base SetXML entry point always loads in Design mode. Use SetProcedureXML directly
        /// for Clone or other modes.
        /// </summary>
        public override void SetXML(string xml)
        {
            SetProcedureXML(xml, DesignerOpenMode.Design);
        }

        /// <summary>
        /// Get the procedure body.
        /// </summary>
        /// <returns>The procedure body.</returns>
        public string GetSource()
        {
            // Fetches the body from the server. The provider may return either a file path or the
            // body text itself. Returns null when the provider gives nothing back or the file
            // cannot be read.
            string body = null;

            // Parent must be a DataConn. A null parent fails at the next line.
            DataConn conn = Parent as DataConn;
            // The shared VS connection may currently point at another DataConn. In that case it is
            // re-pointed at this one and reopened, so the source comes from the right database.
            if (!conn.ConnString.Equals(conn.VsConnInst.DataConn.ConnString))
            {
                // Reconnect failures are traced and no source is returned, so nothing is fetched
                // from a connection left in an unknown state.
                try
                {
                    conn.VsConnInst.DbConnectionInst.Close();

                    conn.VsConnInst.DataConn = conn;
                    conn.VsConnInst.DbConnectionInst.ConnectionString = conn.VsConnInst.DataConn.ConnString;
                    conn.VsConnInst.DbConnectionInst.Open();
                }
                catch (Exception e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.Message);
                    return body;
                }
            }
            VSProc provider = conn.VsConnInst.ProceduresFolderProvider;
            string path = "";

            // Informix routine with no ProcID: the source is looked up by schema and name only,
            // and the header text is trimmed off by hand.
            if (informixSupported && this.ProcID == null)
            {
                path = provider.GetRoutineSource(this.SchemaName, this.Name);
                // Drops everything before the first ")" at a position greater than zero, which
                // removes the parameter list. The ")" itself is removed as well.
                int index = path.IndexOf(")");
                if (index > 0)
                {
                    path = path.Substring(index + 1);

                }
                index = 0;
                string sanitizedName = Name.Replace("\"", "");
                sanitizedName = sanitizedName.ToUpperInvariant();
                // The match is case-sensitive against the upper-cased, unquoted name. A SPECIFIC
                // clause written in lower case is left in place.
                index = path.IndexOf("SPECIFIC " + sanitizedName);
                if (index > 0)
                {
                    // 9 is the length of "SPECIFIC ". For name P1 the cut skips 9 + 2 = 11
                    // characters, removing "SPECIFIC P1".
                    index = index + 9 + sanitizedName.Length;
                    path = path.Substring(index, (path.Length - index));
                }

                // Removes every occurrence of the terminator, not only the last one.
                path = path.Replace("END PROCEDURE", "");
            }
            else
            {
                // With no version, a known ProcID identifies the exact routine. Otherwise the
                // version (possibly null) is passed in that argument position.
                if (this.Version == null && this.ProcID != null && this.ProcID.Length > 0)
                {
                    path = provider.GetRoutineSource(this.SchemaName, this.SpecificName, this.Name, this.ProcID);
                }
                else
                {
                    path = provider.GetRoutineSource(this.SchemaName, this.SpecificName, this.Name, this.Version);
                }
            }

            if (path != null && path.Length != 0)
            {
                // Whether the result is a path or literal text is decided only by whether such a
                // file exists on disk.
                if (File.Exists(path))
                {
                    try
                    {
                        body = File.ReadAllText(path);
                    }
                    catch (IOException ioe)
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in SetXML for SP - Cannot read SQL Body ");
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, ioe.Message);
                        VsaiDB2Trace.FncData(405, 1, "Error in SetXML for SP - Cannot read SQL Body ");
                        VsaiDB2Trace.FncData(405, 2, ioe.StackTrace);
                    }
                }
                else
                {
                    body = path;
                }
            }
            return body;
        }

        /// <summary>
        /// Fills this object from catalog XML, then loads the body and privileges from the server.
        /// Any exception is traced and swallowed, so the object can be left partly filled. Sp_Mode
        /// is set only when the whole load succeeds.
        /// </summary>
        public void SetProcedureXML(string xml, DesignerOpenMode mode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);
                VsaiDB2Trace.FncEntry(404);

                // Null or blank XML leaves every field untouched, including SQLBody.
                if (xml == null || (xml.Trim().Length == 0))
                {
                    return;
                }
                DataConn tmpDataconn = (DataConn)Parent;
                // informixSupported must be set before the fields below are read, because it
                // changes how the specific schema, the source and the privileges are parsed.
                if (tmpDataconn != null && tmpDataconn.VsConnInst!=null && tmpDataconn.VsConnInst.ListOfFeatures != null)
                {
                    informixSupported = tmpDataconn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.InformixRoutines);
                }

                // The body is cleared up front. If the source cannot be fetched later, the body
                // stays empty instead of keeping the previous procedure's text.
                SQLBody = "";
                XmlDocument doc = new XmlDocument();
                // A null resolver stops DTDs and external entities in the catalog XML from being
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("NewDataSet/SP");

                //Bug : s399386 synch bug fix
                if (node == null)
                {
                    // Falls back to a bare VERSION root. Privileges are only looked for under
                    // NewDataSet/SP, so none are read in this form.
                    node = doc.SelectSingleNode("VERSION");
                }

                Name = Utilities.GetChildNodeToString(node, DB2Const.XML_PROCNAME_COL);

                SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(node, DB2Const.XML_PROCSCHEMA_COL));

                // int.Parse throws on text that is not numeric. The outer catch then abandons the
                // rest of the load.
                NumResultSets = int.Parse(Utilities.GetChildNodeToInt(node, DB2Const.XML_RESULT_SETS_COL));

                // Comment is read here but is not part of GetXML. Edits to it are detected
                // separately by isSP_Comment_Dirty.
                Comment = Utilities.GetChildNodeToString(node, DB2Const.XML_REMARKS_COL);
                SpecificName = Utilities.GetChildNodeToString(node, DB2Const.XML_SPECIFICNAME_COL);
                // On Informix the specific schema is formatted as a model identifier at once.
                // Otherwise it is formatted later, after SpecificName.
                if (informixSupported)
                {
                    SpecificSchema = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(node, DB2Const.XML_SPECIFICSCHEMA_COL));
                }
                else
                {
                    SpecificSchema = Utilities.GetChildNodeToString(node, DB2Const.XML_SPECIFICSCHEMA_COL);
                }
                Version = Utilities.GetChildNodeToString(node, DB2Const.XML_VERSION_COL);
                ModuleName = Utilities.GetChildNodeToString(node, DB2Const.XML_MODULENAME_COL);
                Dialect = Utilities.GetChildNodeToString(node, DB2Const.XML_DIALECT_COL);
                Definer = Utilities.GetChildNodeToString(node, DB2Const.XML_DEFINER_COL);
                RoutineModifier = Utilities.GetChildNodeToString(node, DB2Const.XML_ROUTINE_MODIFIER_COL);
                // The catalog stores the modifier as a code. "0" maps to NOTVARIANT, "1" to
                // VARIANT, and any other non-null value to "". A missing element leaves it null.
                if (RoutineModifier != null)
                {
                    if (RoutineModifier.Equals("0"))
                    {
                        RoutineModifier = StoredProcedure.ROUTINE_MODIFIER_NOTVARIANT;
                    }
                    else
                        if (RoutineModifier.Equals("1"))
                        {
                            RoutineModifier = StoredProcedure.ROUTINE_MODIFIER_VARIANT;
                        }
                        else
                        {
                            RoutineModifier = "";
                        }
                }
                ListingFileName = Utilities.GetChildNodeToString(node, DB2Const.XML_LISTING_FILE_NAME_COL);
                Referencing = Utilities.GetChildNodeToString(node, DB2Const.XML_REFERENCING_COL);
                // Both the signature and the procedure id are reduced to "name(type,type)" form. A
                // value without "(" passes through unchanged.
                this.SignatureForIDS = SPSignatureForIDS(Utilities.GetChildNodeToString(node, DB2Const.XML_SIGNATURE_COL));
                this.ProcID = SPSignatureForIDS(Utilities.GetChildNodeToString(node, DB2Const.XML_PROCID_COL));
                // Formatting happens after all raw reads, so the "SPECIFIC ..." matching below
                // sees the formatted Name and SchemaName.
                Name = SQLIdentifierFormatter.FormatModelIdentifier(this.Name);
                SpecificName = SQLIdentifierFormatter.FormatModelIdentifier(SpecificName);
                // The field is written directly as well as through the setter. A blank value has
                // already been turned into null by the setter.
                m_specificName = SpecificName;

                if (!informixSupported)
                {
                    SpecificSchema = SQLIdentifierFormatter.FormatModelIdentifier(SpecificSchema);
                }


		// Without a live connection the parameters, options, body and privileges are all skipped.
		// The scalar fields above stay set.
		if (tmpDataconn == null || null == tmpDataconn.VsConnInst)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Cannot set procedure's xml, since dataConnection is null");
                    VsaiDB2Trace.FncData(404, 1, "Cannot set procedure's xml, since dataConnection is null");
                    return;
                }
                XmlNodeList columnList = node.SelectNodes("COLUMNS/COLUMN");
                // Keyed by column number, so GetXML writes parameters in ordinal order and
                // getSignatureIDS can index them as 1..Count.
                SortedList parms = new SortedList();
                foreach (XmlNode col in columnList)
                {
                    Parameter param;
                    param = new Parameter(tmpDataconn.VsConnInst);
                    param.SetXML(col);
                    // The supported type list is fetched again for every parameter.
                    List<string> supportedDataTypeList = tmpDataconn.VsConnInst.GetSupportedDataTypes();

                    // Types the connection does not list are formatted as model identifiers, which
                    // covers user-defined types. LONG VARCHAR, CHARACTER and LONG VARGRAPHIC are
                    // matched case-insensitively and never reformatted.
                    if ((!supportedDataTypeList.Contains(param.DataType))
                        && ((0 != string.Compare(param.DataType, VSDataType.SQL_TYPE_LONGVARCHAR, true))
                          && (0 != string.Compare(param.DataType, VSDataType.SQL_TYPE_CHARACTER, true))
                          && (0 != string.Compare(param.DataType, VSDataType.SQL_TYPE_LONGVARGRAPHIC, true))))
                    {
                        param.DataType = SQLIdentifierFormatter.FormatModelIdentifier(param.DataType);
                    }

                    // If a column number repeats, the first parameter wins and later ones are
                    // dropped without notice.
                    if (!parms.ContainsKey(param.ColNo))
                    {
                        parms.Add(param.ColNo, param);
                    }

                }
                this.ParamList = parms;
                // On OS390 connections a procedure read without a settings object gets the one the
                // constructor makes for a new procedure; the OS390 options are read into it.
                if (OS390SetupObject == null)
                {
                    setXMLOS390_DefaultSettingsFromConn();
                }
                if (OS390SetupObject != null)
                {
                    SetXMLFor_OS390_Options(node);
                }
                VSProc provider = tmpDataconn.VsConnInst.ProceduresFolderProvider;
                string procSource = "";
                string tmp = "";
                string supportsVersions = Utilities.GetChildNodeToString(node, DB2Const.XML_ORIGIN_COL);
                // Origin "N" (any case) takes the direct path: the source is fetched by specific
                // name and version, and debug mode comes from the plain debug-mode column.
                if (string.Compare(supportsVersions, "N", true) == 0)
                {
                    procSource = provider.GetRoutineSource(this.SchemaName, this.SpecificName, this.Name, this.Version);
                    tmp = Utilities.GetChildNodeToString(node, DB2Const.XML_DEBUG_MODE_COL);
                    this.DebugMode = this.getDebugMode(tmp);
                }
                else
                {
                    int index;
                    if (informixSupported)
                    {
                        // With a ProcID, the name is passed as both the specific name and the
                        // routine name. Without one, a quoted typed signature is built so
                        // overloaded Informix routines can be told apart.
                        if (ProcID != null && ProcID.Length > 0)
                        {
                            procSource = provider.GetRoutineSource(this.SchemaName, Name, Name, ProcID);
                        }
                        else
                        {
                            string SignatureIDS = getSignatureIDS(ParamList, Name);//Signature with param types is passed to getRoutinesource()
                            procSource = provider.GetRoutineSource(this.SchemaName, SignatureIDS);
                        }

                        // Strips the header up to and including the first ")", then one leading
                        // ";" if present. The body is left starting at its first clause.
                        index = procSource.IndexOf(")");
                        if (index > 0)
                        {
                            procSource = procSource.Substring(index + 1).Trim();
                            if (procSource.Trim().IndexOf(";") == 0)
                            {
                                procSource = procSource.Substring(1).Trim();
                            }
                        }
                        // The match is case-insensitive. The clause from REFERENCING OLD AS up to
                        // the word after " FOR " is moved into Referencing and removed from the
                        // body.
                        index = procSource.Trim().ToUpperInvariant().IndexOf("REFERENCING OLD AS");
                        if (index > -1)
                        {
                            procSource = procSource.Substring(index).Trim();

                            int forindex = procSource.Trim().ToUpperInvariant().IndexOf(" FOR ");
                            // forindex + 5 keeps " FOR " in the clause text. The next cut starts
                            // at forindex + 4 and trims, so the word after FOR begins the
                            // remaining text.
                            string referencingValue = procSource.Substring(0, forindex + 5);
                            procSource = procSource.Substring(forindex + 4).Trim();
                            forindex = procSource.Trim().ToUpperInvariant().IndexOf(" ");
                            referencingValue += procSource.Substring(0, forindex).Trim();
                            procSource = procSource.Substring(forindex).Trim();
                            Referencing = referencingValue;
                        }
                        // "WITH (VARIANT)" is 14 characters, so 15 skips the clause and one
                        // separator. Everything before the clause is dropped too.
                        index = procSource.Trim().ToUpperInvariant().IndexOf("WITH (VARIANT)");
                       if (index > -1)
                        {
                            procSource = procSource.Substring(15+index).Trim();
                        }
                        // "WITH (NOT VARIANT)" is 18 characters, so 19 skips it and one separator.
                        index = procSource.Trim().ToUpperInvariant().IndexOf("WITH (NOT VARIANT)");
                        if (index > -1)
                        {
                            procSource = procSource.Substring(19 + index).Trim();
                        }
                        // "WITH LISTING IN" is 15 characters. The quoted file name after it goes
                        // into ListingFileName, and the body is cut back to end before the clause.
                        index = procSource.Trim().ToUpperInvariant().IndexOf("WITH LISTING IN"); //Must be after the WIITH (NOT) VARIANT
                        string listingFileToken;
                        if (index > -1)
                        {
                            listingFileToken = procSource.Substring(index + 15).Trim();
                            ListingFileName = listingFileToken.Substring(listingFileToken.IndexOf("'") + 1, (listingFileToken.LastIndexOf("'") - 1)).Trim();
                            procSource = procSource.Substring(0, index).Trim();
                        }
                    }
                    // Each of the following attempts strips a different spelling of the SPECIFIC
                    // clause: quoted or unquoted, with or without schema, upper or mixed case.
                    // Whichever matches is cut along with everything before it.
                    index = 0;
                    string sanitizedName = Name.Replace("\"", "");
                    sanitizedName = sanitizedName.ToUpperInvariant();
                    string sanitizedSchema = SchemaName.Replace("\"", "");
                    sanitizedSchema = sanitizedSchema.ToUpperInvariant();


                    //this statement needed for IDS - to remove specific part since it might contain schemaname also
                    index = procSource.IndexOf("SPECIFIC " + sanitizedName);
                    if (index > 0)
                    {
                        // Skips "SPECIFIC " (9 characters) plus the matched name.
                        index = index + 9 + sanitizedName.Length;
                        procSource = procSource.Substring(index, (procSource.Length - index));
                    }
                    index = 0;
                    string schemaNameTemp = sanitizedSchema + "." + sanitizedName;
                    index = procSource.ToUpperInvariant().IndexOf("SPECIFIC " + schemaNameTemp);
                    if (index > 0)
                    {
                        index = index + 9 + schemaNameTemp.Length;
                        procSource = procSource.Substring(index, (procSource.Length - index));
                    }

                    index = 0;
                    schemaNameTemp = SchemaName + "." + Name;
                    index = procSource.IndexOf("SPECIFIC " + schemaNameTemp);
                    if (index > 0)
                    {
                        index = index + 9 + schemaNameTemp.Length;
                        procSource = procSource.Substring(index, (procSource.Length - index));
                    }

                    index = 0;
                    schemaNameTemp = SchemaName + "." + Name.Replace("\"", "");
                    index = procSource.ToUpperInvariant().IndexOf("SPECIFIC " + schemaNameTemp.ToUpperInvariant());
                    if (index > 0)
                    {
                        index = index + 9 + schemaNameTemp.Length;
                        procSource = procSource.Substring(index, (procSource.Length - index));
                    }

                    index = 0;
                    schemaNameTemp = SchemaName.Replace("\"", "") + "." + Name;
                    index = procSource.ToUpperInvariant().IndexOf("SPECIFIC " + schemaNameTemp.ToUpperInvariant());
                    if (index > 0)
                    {
                        index = index + 9 + schemaNameTemp.Length;
                        procSource = procSource.Substring(index, (procSource.Length - index));
                    }

                    // Truncates at the first "END PROCEDURE". Any trailing text after it is
                    // discarded.
                    if (procSource.Trim().IndexOf("END PROCEDURE") > -1)
                    {
                        int endProc = procSource.IndexOf("END PROCEDURE");
                        procSource = procSource.Substring(0, endProc).Trim();
                    }

                    // On DB2 the text trimmed above is thrown away and the source is fetched
                    // again. A module name, when present, is qualified with the schema after its
                    // quotes are replaced by spaces and trimmed.
                    if (!informixSupported) //db2
                    {
                        string moduleSchema = null;

                        if (ModuleName != null && ModuleName.Trim().Length > 0)
                        {
                            moduleSchema = SchemaName.Replace("\"", " ").Trim() + "." + ModuleName;
                        }
                        else
                        {
                            moduleSchema = SchemaName;
                        }
                        procSource = provider.GetRoutineSource(moduleSchema, this.SpecificName, this.Name);
                    }
                    // The compare is 0 only when supportsVersions is null, meaning the ORIGIN
                    // element was absent. That case reads the plain debug-mode column. Any other
                    // origin value reads the extended column.
                    if (0 == string.Compare(supportsVersions, null, true))
                    {
                        tmp = Utilities.GetChildNodeToString(node, DB2Const.XML_DEBUG_MODE_COL);
                    }
                    else
                    {
                        tmp = Utilities.GetChildNodeToString(node, DB2Const.XML_DEBUG_MODE_EXT_COL);
                    }

                    this.DebugMode = this.getDebugMode(tmp);
                }
                try
                {
                    string scriptFile;

                    if (procSource != null && procSource.Length != 0)
                    {
                        scriptFile = null;

                        try
                        {
                            // A readable file supplies the body. Anything else, including text
                            // that is not a valid path, is used as the body itself.
                            scriptFile = File.ReadAllText(procSource);
                        }
                        catch
                        {
                            scriptFile = procSource;
                        }
                        SQLBody = scriptFile;
                    }
                }//end TRy
                catch (IOException ioe)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in SetXML for SP - Cannot read SQL Body ");
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, ioe.Message);
                    VsaiDB2Trace.FncData(404, 2, "Error in SetXML for SP - Cannot read SQL Body ");
                    VsaiDB2Trace.FncData(404, 3, ioe.Message);
                }

                XmlNode privilege = doc.SelectSingleNode("NewDataSet/SP/PRIVILEGEROUTINES");
                string xmlPrivilege = "";

                if (privilege != null)
                {
                    xmlPrivilege = privilege.OuterXml;
                    SetPrivilegesSetXML(xmlPrivilege, mode);
                }

                // In Clone mode the names get a numeric suffix after everything else is loaded, so
                // the fetched source is for the original procedure.
                if (DesignerOpenMode.Clone == mode)
                {
                    // Clone operation must verify names
                    RenameObjectsForClone();
                }
                this.Sp_Mode = mode;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in SetXML for SP ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.Message);
                VsaiDB2Trace.FncData(404, 4, "Error in SetXML for SP ");
                VsaiDB2Trace.FncData(404, 5, e.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);

            return;
        }

        /// <summary>
        /// Copies the catalog's OS390 options into the settings object. A missing element leaves
        /// the current value unchanged. Conversion errors propagate to SetProcedureXML's catch.
        /// </summary>
        private void SetXMLFor_OS390_Options(XmlNode node)
        {
            if (OS390SetupObject == null)
            {
                return;
            }

            #region setAvaialbleSettings

            String Collid_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_COLLID_COL);
            // The collection id is applied only when the settings object already holds one.
            if (OS390SetupObject.OS390ColID != null)
            {
                if (Collid_Str == null)
                {
                    OS390SetupObject.OS390ColID = ""; //Default
                }
                else //value could match "Possible Values"
                {
                    OS390SetupObject.OS390ColID = Collid_Str;
                }
            }

            String origin_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_ORIGIN_COL);
            if (origin_Str != null)
            {
                // "N" (any case) is native. Any other present value, including empty, is external.
                if (0 == string.Compare(origin_Str, "N", true))
                {
                    OS390SetupObject.ProcedureType = OS390Settings.NATIVE;
                }
                else
                {
                    OS390SetupObject.ProcedureType = OS390Settings.EXTERNAL;
                }
            }
            String asutime_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_ASUTIME_COL);
            if (asutime_Str != null)
            {
                // Convert.ToInt32 throws on text that is not numeric, which abandons the remaining
                // options.
                OS390SetupObject.AsuTimeLimit = Convert.ToInt32(asutime_Str);
            }

            String WLM_ENVIRONMENT_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_WLM_ENVIRONMENT_COL);
            if (WLM_ENVIRONMENT_Str != null)
            {
                OS390SetupObject.OS390WLMEnv = WLM_ENVIRONMENT_Str;
            }

            String SQLDataAccess = Utilities.GetChildNodeToString(node, "SQLDATAACCESS");
            if (SQLDataAccess != null)
            {
                // Only "M", "R" and "C" (case-sensitive) change the value. Any other letter keeps
                // the current setting.
                if (SQLDataAccess.Equals("M"))
                {
                    OS390SetupObject.SQLDataAccess = OS390Settings.MODIFIES_SQL_DATA;
                }
                if (SQLDataAccess.Equals("R"))
                {
                    OS390SetupObject.SQLDataAccess = OS390Settings.READS_SQL_DATA;
                }
                if (SQLDataAccess.Equals("C"))
                {
                    OS390SetupObject.SQLDataAccess = OS390Settings.CONTAINS_SQL;
                }
            }

            String activeYorN = Utilities.GetChildNodeToString(node, DB2Const.XML_ACTIVE_COL);
            if (activeYorN != null)
            {
                if (0 == string.Compare(activeYorN, "Y", true))
                {
                    OS390SetupObject.IsActive = true;
                }
                else
                {
                    OS390SetupObject.IsActive = false;
                }
            }
            String externalSecurity = Utilities.GetChildNodeToString(node, DB2Const.XML_EXTERNAL_SECURITY_COL);
            if (externalSecurity != null)
            {
                // Only D, U and C (any case) are mapped. Other codes keep the current utility
                // setting.
                if (0 == string.Compare(externalSecurity, "D", true))
                {
                    OS390SetupObject.OS390ExternalUtility = OS390Settings.CTL_UTIL_DB2;
                }
                else
                    if (0 == string.Compare(externalSecurity, "U", true))
                    {
                        OS390SetupObject.OS390ExternalUtility = OS390Settings.CTL_UTIL_USER;
                    }
                    else
                        if (0 == string.Compare(externalSecurity, "C", true))
                        {
                            OS390SetupObject.OS390ExternalUtility = OS390Settings.CTL_UTIL_DEFINER;
                        }
            }

            String stayResident = Utilities.GetChildNodeToString(node, DB2Const.XML_STAYRESIDENT_COL);
            if (stayResident != null)
            {
                if (0 == string.Compare(stayResident, "Y", true))
                {
                    OS390SetupObject.OS390StayResident = true;
                }
                else
                {
                    OS390SetupObject.OS390StayResident = false;
                }
            }

            String runtimeOptions_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_RUNOPTS_COL);
            if (null != runtimeOptions_Str)
            {
                if (runtimeOptions_Str == null)
                {
                    OS390SetupObject.OS390RunTimeOptions = ""; //Default
                }
                else
                {
                    OS390SetupObject.OS390RunTimeOptions = runtimeOptions_Str;
                }
            }

            String implementation_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_IMPLEMENTATION_COL);
            if (null != implementation_Str)
            {
                if (implementation_Str == null)
                {
                    OS390SetupObject.OS390ExternalName = ""; //Default
                }
                else
                {
                    OS390SetupObject.OS390ExternalName = implementation_Str;
                }
            }

            String bindOptions_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_BIND_OPTS_COL);
            if (bindOptions_Str != null)
            {
                if (bindOptions_Str == null)
                {
                    OS390SetupObject.OS390BindOptions = ""; //Default
                }
                else
                {
                    OS390SetupObject.OS390BindOptions = bindOptions_Str;
                }
            }

            String buildOwner_Str = Utilities.GetChildNodeToString(node, "BUILDOWNER");
            if (null != buildOwner_Str)
            {
                if (buildOwner_Str == null)
                {
                    OS390SetupObject.OS390BuildOwner = ""; //Default
                }
                else
                {
                    // Trailing spaces are not handled by the UI
                    OS390SetupObject.OS390BuildOwner = buildOwner_Str.Trim();
                }
            }
            String buildName_Str = Utilities.GetChildNodeToString(node, "BUILDNAME");
            if (null != buildName_Str)
            {
                if (buildName_Str == null)
                {
                    OS390SetupObject.OS390BuildUtility = ""; //Default
                }
                else
                {
                    OS390SetupObject.OS390BuildUtility = buildName_Str;
                }
            }
            String compileOptions_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_COMPILE_OPTS_COL);
            if (null != compileOptions_Str)
            {
                if (compileOptions_Str == null)
                {
                    OS390SetupObject.OS390CompileOptions = ""; //Default
                }
                else
                {
                    OS390SetupObject.OS390CompileOptions = compileOptions_Str;
                }
            }
            String linkOptions_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_LINK_OPTS_COL);
            if (null != linkOptions_Str)
            {
                if (linkOptions_Str == null)
                {
                    OS390SetupObject.OS390LinkOptions = ""; //Default
                }
                else
                {
                    OS390SetupObject.OS390LinkOptions = linkOptions_Str;
                }
            }
            String precompileOptions_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_PRECOMPILE_OPTS_COL);
            if (null != precompileOptions_Str)
            {
                if (precompileOptions_Str == null)
                {
                    OS390SetupObject.OS390PreCompileOptions = ""; //Default
                }
                else
                {
                    OS390SetupObject.OS390PreCompileOptions = precompileOptions_Str;
                }
            }
            String prelinkOptions_Str = Utilities.GetChildNodeToString(node, DB2Const.XML_PRELINK_OPTS_COL);
            if (null != prelinkOptions_Str)
            {
                if (prelinkOptions_Str == null)
                {
                    OS390SetupObject.OS390PreLinkOptions = ""; //Default
                }
                else
                {
                    OS390SetupObject.OS390PreLinkOptions = prelinkOptions_Str;
                }
            }
            #endregion
        }

        /// <summary>
        /// Maps catalog debug values to an option. "ALLOW", "DISALLOW" and "N" are matched exactly
        /// and case-sensitively after trimming. Numeric 1 means ALLOW. Null, empty, other numbers
        /// and text that does not parse all give DISALLOW.
        /// </summary>
        public DebugModeOptions getDebugMode(string debugMode_Str)
        {
            if (debugMode_Str == null || debugMode_Str.Length == 0)
                return DebugModeOptions.DISALLOW;
            int debugMode_s = -1;
            try
            {
                debugMode_Str = debugMode_Str.Trim();
                if (string.Compare(debugMode_Str, "ALLOW", false) == 0)
                {
                    return DebugModeOptions.ALLOW;
                }
                if (string.Compare(debugMode_Str, "DISALLOW", false) == 0)
                {
                    return DebugModeOptions.DISALLOW;
                }
                if (string.Compare(debugMode_Str, "N", false) == 0)
                {
                    return DebugModeOptions.DISABLE;
                }
                debugMode_s = Convert.ToInt32(debugMode_Str);
                if (debugMode_s == 1)
                {
                    return DebugModeOptions.ALLOW;
                }
                return DebugModeOptions.DISALLOW;
            }
            catch
            {
                return DebugModeOptions.DISALLOW;
            }
        }

        /// <summary>
        /// Appends the shared clone counter to the unquoted names and then reformats them. For
        /// example, name P with counter 3 becomes P3, and the counter moves to 4. A null
        /// SpecificName is left null.
        /// </summary>
        public void RenameObjectsForClone()
        {
            int cloneNum = m_CloneNum++;

            Name = Name.Replace("\"", "") + cloneNum;
            Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
            if (SpecificName != null)
            {
                SpecificName = SpecificName.Replace("\"", "") + cloneNum;
                SpecificName = SQLIdentifierFormatter.FormatModelIdentifier(SpecificName);
            }
            if ((OS390SetupObject != null) && (OS390SetupObject.OS390ExternalName != null))
            {
                // The external name is blanked so the clone does not point at the original's load
                // module.
                OS390SetupObject.OS390ExternalName = ""; //When you clone an SP you need to blank out the ExternalName.
            }
        } // end RenameObjectsForClone
        #endregion

        /// <summary>
        /// Replaces the current privilege list with the grantees in the XML. Blank input keeps the
        /// old list. Errors are traced and leave the list partly rebuilt.
        /// </summary>
        public override void SetPrivilegesSetXML(string xml, DesignerOpenMode mode)
        {
            //<PRIVILEGEROUTINES>
            //  <PRIVILEGEROUTINE>
            //    <GRANTEE>GRANTEENAME</GRANTEE>
            //    <GRANTEETYPE>GRANTEETYPE</GRANTEETYPE>
            //    <EXECUTE>N</EXECUTE>
            //<PRIVILEGEROUTINE>
            //....
            try
            {
                if (xml == null || (xml.Trim().Length == 0))
                {
                    return;
                }
                if (ListOfPrivileges != null && ListOfPrivileges.Count != 0)
                {
                    ListOfPrivileges.Clear();
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNodeList privilegeList = doc.SelectNodes("PRIVILEGEROUTINES/PRIVILEGEROUTINE");
                IEnumerator nodeEnumerator = privilegeList.GetEnumerator();
                XmlNode node = null;
                while (nodeEnumerator.MoveNext())
                {
                    XmlNode  xmlNode = nodeEnumerator.Current as XmlNode;
                    if (xmlNode != null)
                    {
                        Privilege priv = new Privilege();
                        SortedList sList = new SortedList();
                        string granteeType = "";

                        node = null;
                        node = xmlNode.SelectSingleNode("GRANTEE");
                        if (node != null)
                        {
                            string grantee = node.InnerXml;
                            // PUBLIC is matched exactly and kept as written. Other grantees are
                            // formatted as model identifiers.
                            if (grantee.Trim().Equals("PUBLIC") )
                            {
                                priv.AuthName = grantee;
                            }
                            else
                            {
                                priv.AuthName = SQLIdentifierFormatter.FormatModelIdentifier(grantee);
                            }
                        }
                        node = null;
                        node = xmlNode.SelectSingleNode("Execute".ToUpperInvariant());
                        if (node != null)
                        {
                            if (informixSupported)
                            {
                                // Informix encodes the privilege as letters. The other platforms
                                // use Y/N codes.
                                translateToIDSPrivilegeValue(node.InnerXml, ref sList);
                            }
                            else
                            {
                                sList.Add("Execute", translateToPrivilegeValue(node.InnerXml));//execute privilege does not have a value associated
                            }
                        }
                        priv.Privileges = sList;
                        node = null;

                        node = xmlNode.SelectSingleNode("GRANTEETYPE");

                        if (node != null)
                        {
                            granteeType = node.InnerXml.ToString();
                        }
                        // An empty or missing grantee type counts as a user.
                        if (granteeType.Trim().ToUpperInvariant().Equals("U") ||
                             (granteeType.Trim().ToUpperInvariant().Equals("")))
                        {
                            priv.IsUser = true;
                        }
                        else
                        {
                            priv.IsUser = false;
                        }

                        priv.IsDeleted = false;


                        // Only Design mode resets the action flag. Other modes keep whatever the
                        // Privilege constructor set.
                        if (mode == DesignerOpenMode.Design)
                        {
                            priv.ActionFlag = (ServerCore.ACTION_FLAG.NONE).ToString();
                        }

                        // A user grantee equal to the schema name, or equal to the formatted
                        // definer, is left out of the list.
                        if (!priv.IsUser || !priv.AuthName.Equals(this.SchemaName))
                        {
                            bool add = true;
                            if (this.Definer != null && SQLIdentifierFormatter.FormatModelIdentifier(this.Definer.Trim()).Equals(priv.AuthName.Trim()))
                            {
                                add = false; //Usually this is because there is a routine variant GRANT EXECUTE to SPNAME , which does not make sense.
                            }
                            if (add)
                            {
                                ListOfPrivileges.Add(priv);
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in setting xml for Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.Message);
                VsaiDB2Trace.FncData(403, 1, "Error in setting xml for Privileges");
                VsaiDB2Trace.FncData(403, 2, e.StackTrace);
            }
        }

        /// <summary>
        /// "Y" maps to yes and "N" to no. Any other non-null code, such as "G", maps to grant. Null
        /// stays null.
        /// </summary>
        private string translateToPrivilegeValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            if (value.Trim().ToUpperInvariant().Equals("Y"))
            {
                return CNLS.loadString("PRIVILEGE_YES");
            }

            if (value.Trim().ToUpperInvariant().Equals("N"))
            {
                return CNLS.loadString("PRIVILEGE_NO");
            }

            return CNLS.loadString("PRIVILEGE_GRANT");
        }
        /// <summary>
        /// Lowercase "e" is checked first, so a value containing both "e" and "E" maps to yes. A
        /// null value adds no entry.
        /// </summary>
        private void translateToIDSPrivilegeValue(string value, ref SortedList sl)
        {
            if (value != null)
            {
                if (value.Contains("e"))
                {
                    sl.Add("Execute", CNLS.loadString("PRIVILEGE_YES"));
                }
                else
                    if (value.Contains("E"))
                    {
                        sl.Add("Execute", CNLS.loadString("PRIVILEGE_GRANT"));
                    }
                    else
                    {
                        sl.Add("Execute", CNLS.loadString("PRIVILEGE_NO"));
                    }
            }
        }

        /// <summary>
        /// Storing the authourizations is handled in seperate objects, so this function will not set any authorizations for procedurePalette
        /// </summary>
        /// <returns></returns>
        public override ArrayList GetPrivileges()
        {
            DataConn tmpDataconn = (DataConn)Parent;
            if (tmpDataconn != null && tmpDataconn.VsConnInst != null && tmpDataconn.VsConnInst.ListOfFeatures != null)
            {
                return tmpDataconn.VsConnInst.PrivilegeRoutineObjectProvider.GetPrivileges();
            }
            return null;
        }

        /// <summary>
        /// Informix returns its own full script with no BEGIN/END wrapper. Every other platform
        /// wraps a query (user-configured or built in) in a P1 block that declares and opens one
        /// returning cursor.
        /// </summary>
        public override string GetDefaultSQLbody()
        {

            string sql = null;
            string sqlScript = "";
            DataConn tmpDataconn = Parent as DataConn;
            if (tmpDataconn == null)
            {
                sql = defaultSQL();
            }
            else
            {

                if (tmpDataconn != null && tmpDataconn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.InformixRoutines))
                {

                    sqlScript = GetDefaultSQLbody_IDS();
                    return sqlScript;
                }
                else
                {
                    if (tmpDataconn.DbPlatformName == null || tmpDataconn.DbPlatformName.Trim().Length == 0)
                    {
                        sql = defaultSQL();
                    }
                    else
                    {
                        DbPlatformName platform = DbPlatformName.LUW;
                        // The platform is chosen by exact match against the enum names after
                        // trimming. Any other name uses the DB2 default script.
                        if (tmpDataconn.DbPlatformName.Trim().Equals(DbPlatformName.AS400.ToString()))
                        {
                            platform = DbPlatformName.AS400;
                        }
                        else
                            if (tmpDataconn.DbPlatformName.Trim().Equals(DbPlatformName.OS390.ToString()))
                            {
                                platform = DbPlatformName.OS390;
                            }
                        if (!UserSettingsUtil.getDefaultScript(platform, ObjectType.SP, out sql))
                            sql = defaultSQL();
                    }
                }
            }

            sqlScript = "P1: BEGIN\r\n" +
            "------------------------------------------------------------------------\r\n" +
            "-- SQL Stored Procedure \r\n" +
            "------------------------------------------------------------------------\r\n" +
            "-- Declare cursors\r\n" +
            "DECLARE DB2_SP_SQL1 CURSOR WITH RETURN FOR \r\n" +
            "\t" + sql + ";\r\n" +
            "-- Cursor left open for client application.\r\n" +
            "\tOPEN DB2_SP_SQL1;\r\n" +
            "END P1";
            return sqlScript;
        }

        /// <summary>
        /// Catalog query used when there is no connection, no platform name, or no user-configured
        /// default script.
        /// </summary>
        private string defaultSQL()
        {
            if (this.OS390Platform)
            {
                return "Select NAME, SCHEMA from SYSIBM.SYSROUTINES";
            }
            if (this.AS400Platform)
            {
                return "Select PROCNAME, PROCSCHEMA from SYSCAT.PROCEDURES";
            }
            return "Select ROUTINENAME, ROUTINESCHEMA from SYSIBM.SYSROUTINES";
        }
        private string defaultSQL_IDS()
        {
            string sql = "DEFINE x int;\r\n" +
            "select tabid into x from systables where tabname = 'systables';\r\n";
            return sql;
        }

        /// <summary>
        /// SQL Body for informix
        /// </summary>
        /// <returns></returns>
        public string GetDefaultSQLbody_IDS()
        {
            string sqlScript =
            "------------------------------------------------------------------------\r\n" +
            "-- SQL Stored Procedure \r\n" +
            "------------------------------------------------------------------------\r\n" +
            "-- ON EXCEPTION <Statement> \r\n" +
            "-- EXECUTE FUNCTION <Statement> \r\n" +
            "-- EXECUTE PROCEDURE <Statement> \r\n" +
            "\t" + defaultSQL_IDS() +
            "\r\n";
            return sqlScript;
        }

        /// <summary>
        /// Function to split up signature to get procid of routine
        /// </summary>
        /// <param name="signature"></param>
        /// <returns></returns>
        public string SPSignatureForIDS(string signature)
        {
            string resultSignature = "";
            if (signature != null)
            {
                string tempToken = "";
                int index = 0;
                index = signature.IndexOf("(");
                if (index == -1)
                {
                    return signature;
                }
                tempToken = signature.Substring(0, index + 1);
                resultSignature += tempToken;
                signature = signature.Substring(tempToken.Length);
                string[] sigList = signature.Split(',');
                for (int i = 0; i < sigList.Length; i++)
                {
                    int separator = sigList[i].IndexOf(" ");
                    if (separator > -1)
                    {
                        sigList[i] = sigList[i].Substring(separator = separator + 1);

                    }
                    resultSignature = resultSignature + sigList[i] + ",";

                }
                resultSignature = resultSignature.Remove(resultSignature.Length - 1);
            }
            return resultSignature;
        }

        #region Properties
        public OS390Settings OS390SetupObject
        {
            get
            {
                return this.m_OS390Settings;
            }
            set
            {
                this.m_OS390Settings = value;
            }
        }

        /// <summary>
        /// Initialize the object
        /// </summary>
        private void setXMLOS390_DefaultSettingsFromConn()
        {
            //Read os390 default values from xml during create procedure 
            if (!OS390Platform)
            {
                return; //Not OS390 don't set OS390 options from connection.
            }
            DataConn tmpDataconn = Parent as DataConn;
            // Parent must be a DataConn with a VS connection here, or this throws during
            // construction.
            string tmpXML = tmpDataconn.VsConnInst.GetXml();
            if (tmpXML == null)
                return;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(tmpXML);
            XmlNode node = doc.SelectSingleNode("DATACONNECTION");
            if (node == null)
                return;
            XmlNode node_1 = node.SelectSingleNode("OS390OPTIONS"); //Register.zOSOptions

            m_OS390Settings = new OS390Settings();
            setProcedureType(); //Must be after the OS390SetupObject instance is created.
            if ((null != node_1)) //Not a new zOS Connection
            {
                m_OS390Settings.SetDefaultOS390Options(node_1);
            }
            else //New Registered zOS Connection
            {
                try
                {
                    // Any failure in the fallback lookup is swallowed. The settings object created
                    // just before this try is kept, with the procedure type set but no other
                    // defaults.
                    string dbConnName = Utilities.GetXmlAttribute(node, ".", DB2Const.TAG_DBCONNNAME);
                    Model model = Model.createMaster(null);
                    string zOSOptions_Str = model.getzOSConnectionInfoString(dbConnName);
                    if (zOSOptions_Str == null)
                        return; //No default values set.

                    XmlDocument doc1 = new XmlDocument();
                    doc1.XmlResolver = null;
                    doc1.LoadXml(zOSOptions_Str);
                    XmlNode node_2 = doc1.SelectSingleNode("/" + DB2Const.TAG_OS390OPTIONS);
                    m_OS390Settings = new OS390Settings();
                    setProcedureType(); //Must be after the OS390SetupObject instance is created.
                    if (null != node_2)
                    {
                        m_OS390Settings.SetDefaultOS390Options(node_2);
                    }
                }
                catch (Exception)
                {
                    return;
                }

            }
        }


        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string SpecificName
        {
            get
            {
                return this.m_specificName;
            }
            // Blank or whitespace-only names are stored as null, so GetXML writes an empty element
            // for them.
            set
            {
                if (value == null || value.Trim().Length == 0)
                {
                    m_specificName = null;
                    return;
                }
                
                    m_specificName = value;
                
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string SpecificSchema
        {
            get
            {
                return this.m_specificSchema;
            }
            set
            {
		// Every assignment passes through FormatUserIdentifier, including the raw value read from
		// XML.
		m_specificSchema = SQLIdentifierFormatter.FormatUserIdentifier(value);
            }
        }

        public DesignerOpenMode Sp_Mode 
        {
            get 
            { 
                return this.sp_mode;
            }
            set 
            {
                this.sp_mode = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string RoutineModifier
        {
            get
            {
                return m_routineModifier;
            }
            set
            {
                m_routineModifier = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string ModuleName
        {
            get
            {
                return m_module;
            }
            set
            {
                m_module = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string Dialect
        {
            get
            {
                return m_dialect;
            }
            set
            {
                m_dialect = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string Definer
        {
            get
            {
                return m_definer;
            }
            set
            {
                m_definer = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string ListingFileName
        {
            get
            {
                return m_listingFileName;
            }
            set
            {
                m_listingFileName = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string Referencing
        {
            get
            {
                return m_referencingClause;
            }
            set
            {
                m_referencingClause = value;
            }
        }
        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string ProcID
        {
            get
            {
                return m_proc_id;
            }
            set
            {
                m_proc_id = value;
            }
        }
        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string SignatureForIDS
        {
            get
            {
                return m_signatureForIDS;
            }
            set
            {
                m_signatureForIDS = value;
            }
        }
        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string Version
        {
            get
            {
                return m_version;
            }
            // A blank version is stored as null. In GetSource, a null version together with a
            // ProcID selects lookup by ProcID.
            set
            {
                if (value == null || value.Trim().Length == 0)
                {
                    m_version = null;
                    return;
                }

                m_version = value;

            }
        }
        [System.Xml.Serialization.XmlElement(DataType = "int")]
        public virtual int NumResultSets
        {
            get
            {
                return m_numResultSets;
            }
            set
            {
                m_numResultSets = value;
            }
        }
        #endregion

        #region SP Methods specific to this class
        /// <summary>
        /// Undoes one GetAName. It must only be called once per name actually generated.
        /// </summary>
        public virtual void RestoreNameIDNumbers()
        {
            StoredProcedure.m_procNum--;
        }

        /// <summary>
        /// Increments before use, so the first name is DEFAULT_SP_NAME followed by 1. AS/400 uses
        /// its own prefix. The result is upper-cased invariantly.
        /// </summary>
        public virtual string GetAName()
        {
            StoredProcedure.m_procNum++;
            string procName;
            string SP_Name = DEFAULT_SP_NAME;
            if (this.AS400Platform)
            {
                SP_Name = AS400_DEFAULT_SPEC_NAME;
            }
            procName = SP_Name + StoredProcedure.m_procNum;

            return procName.ToUpperInvariant();
        }

        public virtual string GetAVersion()
        {
            StoredProcedure.m_VersionNum++;
            string procName;
            string VersionName_str = DEFAULT_VERSION;
            procName = VersionName_str + StoredProcedure.m_VersionNum;

            return procName.ToUpperInvariant();
        }

        /// <summary>
        /// With a connection, the provider decides the version. Without one, the result is
        /// DEFAULT_VERSION followed by 1, upper-cased.
        /// </summary>
        public virtual string GetDefaultVersion()
        {
            DataConn dataconn = (DataConn)this.Parent;
            VSProc provider;
            if (dataconn != null)
            {
                provider = dataconn.VsConnInst.ProceduresFolderProvider;
                return provider.GetDefaultVersion(this);
            }

            string procName;
            string Version_Name = DEFAULT_VERSION;
            procName = Version_Name + "1";

            return procName.ToUpperInvariant();
        }
        #endregion

        #region Override Core methods
        public override int ExecuteCreateObject(string sql)
        {
            return ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.ExecuteCreateObject(this, sql);
        }

        public override int ExecuteAlterObject(IServerCore newDbObject, string sql)
        {
            return ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.ExecuteAlterObject(this, (IProcedure)newDbObject, sql);
        }

        public override int ExecuteDropObject(string sql)
        {
            return ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.ExecuteDropObject(this, sql);
        }

        /// <summary>
        /// Get Columnn Properties.
        /// </summary>
        /// <returns></returns>
        public override UIPropertyClass GetUIColumnPropertyInst()
        {
            return ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Retrieves a reference to the property instance from the provider so the dialog can populate combo boxes
        /// </summary>
        /// <returns></returns>
        public override UIPropertyClass GetUIPropertyInst()
        {
            return ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.UIPropertiesInst;
        }

        // <summary>
        // Creates the property control instances for Parameters Dialog
        // </summary>
        public override UIPropertyClass CreateUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.CreateUIParamPropertyInst();
            return ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.UIParamPropertiesInst;
        }

        // <summary>
        // Creates the property control instances for Return Type
        // </summary>
        public UIPropertyClass CreateUIRtnTypePropertyInst()
        {
            ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.CreateUIRtnTypePropertyInst();
            return ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Retrieves a reference to the property instance from the provider for params so the dialog can populate combo boxes 
        /// </summary>
        /// <returns></returns>
        public override UIPropertyClass InitializeUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.InitializeUIParamPropertyInst(this);
            return ((DataConn)Parent).VsConnInst.ProceduresFolderProvider.UIParamPropertiesInst;
        }

        #endregion

        /// <summary>
        /// Schema S, module M, specific name X and name N give "S.M.X.N". A blank schema with no
        /// module gives "X.N".
        /// </summary>
        public String FullName
        {
            get
            {
                string moduleSchema = this.SchemaName;
                if (ModuleName != null && ModuleName.Trim().Length > 0)
                {
                    moduleSchema = moduleSchema + "." + ModuleName;
                }
                if ((moduleSchema != null) && (moduleSchema.Trim().Length != 0))
                {
                    moduleSchema += ".";
                }
                return moduleSchema + this.SpecificName + "." + this.Name;
            }
        }
        /// <summary>
        /// Checks in order: base fields, the XML snapshot, the comment, then any pending
        /// GRANT/REVOKE. A DDL exception counts as dirty. Any other exception counts as clean.
        /// </summary>
        public override bool IsDirty(Core orig)
        {

            try
            {
                if (base.IsDirty(orig))
                {
                    return true;
                }
                if (orig == null)
                {
                    return false;
                }

                StoredProcedure origSP = orig as StoredProcedure;

                if (this.isSPDirty(origSP) == true)
                {
                    return true;
                }
                if (this.isSP_Comment_Dirty(origSP) == true)
                {
                    return true;
                }
                DataConn dataconn = (DataConn)Parent;

                // Without a connection, privilege changes cannot be compared, so only the checks
                // above decide.
                if (dataconn == null || dataconn.VsConnInst == null)
                {
                    return false;
                }

                string grantRevokeStmt = dataconn.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(origSP.ListOfPrivileges,
                                                                                                            this.ListOfPrivileges,
                                                                                                            origSP);

                if (grantRevokeStmt != null && grantRevokeStmt.Trim().Length != 0)
                {
                    return true;
                }

                return false;
            }
            catch (VSCreateDDLException e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(402, 1, e.StackTrace);
                return true;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in isDirtyMethod:" + e.Message);
                VsaiDB2Trace.FncData(402, 2, "Error in isDirtyMethod:" + e.Message);
                return false;
            }
        }
        /// <summary>
        /// Format:
        /// <NewDataSet>
        ///<SP>
        ///<PROCNAME /><SPECIFICNAME /><PROCSCHEMA /><DEFINER /><PARM_COUNT /><LANGUAGE /><RESULT_SETS /><PROGRAM_TYPE /><FUNCTION_TYPE /><IMPLICIT_SCHEMA /><SCALAR_FUNCTION /><FINAL_CALL /><PARAMETER_STYLE /><DBINFO /><COLLID /><STAYRESIDENT /><WLM_ENVIRONMENT /><SQLDATAACCESS /><IMPLEMENTATION /><ASUTIME /><COMMIT_ON_RETURN /><DETERMINISTIC /><EXTERNAL_ACTION /><NULLCALL /><RUNOPTS /><SPECIFICSCHEMA /><VERSION /><ORIGIN /><REMARKS /><ACTIVE /><BIND_OPTS /><BUILDNAME /><BUILDOWNER /><COMPILE_OPTS /><LINK_OPTS /><PRECOMPILE_OPTS /><PRELINK_OPTS /><PRELOADLIBMODULENUMBER /><EXTERNAL_SECURITY /><RETURNS_NULL_ON_NULL_INPUT /><RESULT_COLUMNS /></SP>
        ///</NewDataSet>	
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        public bool isSPDirty(StoredProcedure sp)
        {
            if (sp == null)
            {
                return false;
            }

            string origXML = sp.GetXML();
            string newXML = GetXML();

            if (string.Compare(origXML, newXML, false) != 0)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Like isSPDirty but compares only the parts the activated views need. A procedure opened
        /// in Clone mode is always dirty, so it gets created.
        /// </summary>
        public bool isSPDirty_perf(StoredProcedure sp, bool[] viewActivated)
        {
            if (sp == null)
            {
                return false;
            }
            string origXML = sp.GetXML_perf(viewActivated);
            string newXML = GetXML_perf(viewActivated);

            if ((string.Compare(origXML, newXML, false) != 0) || (sp.Sp_Mode == DesignerOpenMode.Clone))
            {
                return true;
            }
            return false;

        }
        public bool isSPNameOrSchemaDirty(StoredProcedure sp)
        {
            if (sp == null)
            {
                return false;
            }
            // The compare is case-insensitive, so a change only in letter case is not reported.
            if (string.Compare(this.Name, sp.Name, true) != 0 ||
                 string.Compare(this.SchemaName, sp.SchemaName, true) != 0)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Any parameters on either side count as a signature change, even when they are identical.
        /// Only two parameterless routines with equal signatures (ignoring case) compare clean.
        /// </summary>
        public bool isSPSignatureDirty(VSConnection vsConn, StoredProcedure newSP)
        {
            if (newSP == null)
            {
                return false;
            }
            string originalParms;
            string newParms;

            string originalSignature = this.GetSignature(vsConn, out originalParms);
            string newSignature = newSP.GetSignature(vsConn, out newParms);

            if ((originalParms.Length == 0) && (newParms.Length == 0) && (string.Compare(originalSignature, newSignature, true) == 0))
            {
                return false;
            }

            return true;
        }
        public bool IsDirty_perf(Core orig, bool[] viewActivated)
        {

            try
            {
                if (base.IsDirty(orig))
                {
                    return true;
                }
                if (orig == null)
                {
                    return false;
                }

                StoredProcedure origSP = orig as StoredProcedure;

                if (this.isSPDirty_perf(origSP, viewActivated) == true)
                {
                    return true;
                }
                if (this.isSP_Comment_Dirty(origSP) == true)
                {
                    return true;
                }
                DataConn dataconn = (DataConn)Parent;

                if (dataconn == null || dataconn.VsConnInst == null)
                {
                    return false;
                }

                string grantRevokeStmt;
                // Privileges are compared only when the Authorizations view was opened.
                if (viewActivated[(int)ViewSelection.Authorizations])
                {
                    grantRevokeStmt = dataconn.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(origSP.ListOfPrivileges,
                                                                                                            this.ListOfPrivileges,
                                                                                                            origSP);

                    if (grantRevokeStmt != null && grantRevokeStmt.Trim().Length != 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (VSCreateDDLException e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(401, 1, e.StackTrace);
                return true;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in isDirtyMethod:" + e.Message);
                VsaiDB2Trace.FncData(401, 2, "Error in isDirtyMethod:" + e.Message);
                return false;
            }

        }
        /// <summary>
        /// returns true if the passed in sp has a different comment than THIS.
        /// </summary>
        /// <param name="sp">StoredProcedure object whose Comment attribute must match 
        /// the other StoredProcedure object.</param>
        /// <returns>Returns true if indeed this StoredProcedure object is dirty according
        /// to its Comment attribute(because it's different than the other StoredProcedure object).
        /// Returns false otherwise....meaning the Comments are the same.</returns>
        public bool isSP_Comment_Dirty(StoredProcedure sp)
        {

            return UIUtilities.IsPropertyChanged(sp.Comment, this.Comment);

        }

        #region Create and Overwrite Methods

        /// <summary>
        /// Returns an Xml document representing this Procedure
        /// The XML format follows the co-browsing tool format.
        /// Format:
        /// <NewDataSet>
        ///<SP>
        ///<PROCNAME /><SPECIFICNAME /><PROCSCHEMA /><DEFINER /><PARM_COUNT /><LANGUAGE /><RESULT_SETS /><PROGRAM_TYPE /><FUNCTION_TYPE /><IMPLICIT_SCHEMA /><SCALAR_FUNCTION /><FINAL_CALL /><PARAMETER_STYLE /><DBINFO /><COLLID /><STAYRESIDENT /><WLM_ENVIRONMENT /><SQLDATAACCESS /><IMPLEMENTATION /><ASUTIME /><COMMIT_ON_RETURN /><DETERMINISTIC /><EXTERNAL_ACTION /><NULLCALL /><RUNOPTS /><SPECIFICSCHEMA /><VERSION /><ORIGIN /><REMARKS /><ACTIVE /><BIND_OPTS /><BUILDNAME /><BUILDOWNER /><COMPILE_OPTS /><LINK_OPTS /><PRECOMPILE_OPTS /><PRELINK_OPTS /><PRELOADLIBMODULENUMBER /><EXTERNAL_SECURITY /><RETURNS_NULL_ON_NULL_INPUT /><RESULT_COLUMNS /></SP>
        ///</NewDataSet>			
        /// </summary>
        /// <returns>string representation of the xml doc</returns>
        public override string GetXML()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);
            VsaiDB2Trace.FncEntry(400);

            string strOutputXml = "";

            XmlDocument xdoc = new XmlDocument();

            try
            {
                //Create the Root Element
                XmlElement root = xdoc.CreateElement("NewDataSet");
                xdoc.AppendChild(root);

                //Create the SP Parent
                XmlNode procNode = null;
                procNode = this.createAndAppendNode(xdoc, "SP", root);

                if (procNode == null)
                {
                    return strOutputXml;
                }

                XmlNode child = null;

                //Create the PROCNAME Node
                child = this.createAndAppendNode(xdoc, DB2Const.XML_PROCNAME_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.Name;
                }

                //Create the SPECIFICNAME node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_SPECIFICNAME_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.SpecificName;
                }

                //Create the PROCSCHEMA node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_PROCSCHEMA_COL, procNode);
                if (child != null)
                {

                    child.InnerText = this.SchemaName;
                }

                //Create the DEFINER node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_DEFINER_COL, procNode);
                if (child != null)
                {
                    // The DEFINER element is written from SchemaName, so the Definer property
                    // never affects this snapshot.
                    child.InnerText = this.SchemaName;
                }

                //Create the PARM_COUNT Node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_PARM_COUNT_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.ParamList.Count.ToString();
                }

                //Create the LANGUAGE Node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_LANGUAGE_COL, procNode);
                if (child != null)
                {
                    child.InnerText = "SQL";
                }

                //Create the RESULT_SETS node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_RESULT_SETS_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.NumResultSets.ToString();
                }

                //Create the PROGRAM_TYPE node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_PROGRAM_TYPE_COL, procNode);
                if (child != null)
                {
                    // PROGRAM_TYPE holds the debug mode's enum name.
                    child.InnerText = this.DebugMode.ToString();
                }

                // AS/400 specific routine attributes
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_SPECIFICSCHEMA_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.SpecificSchema;
                }
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_VERSION_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.Version;
                }


                // IDS specific routine attributes
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_ROUTINE_MODIFIER_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.RoutineModifier;
                }
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_LISTING_FILE_NAME_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.ListingFileName;
                }
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_REFERENCING_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.Referencing;
                }

                #region Columns Element

                GetColumnsXml(xdoc, procNode);

                #endregion

                #region OS390 options

                if (OS390SetupObject != null)
                {
                    // The OS390 settings are appended as a sibling of SP under the root, not
                    // inside SP.
                    string osSettings = OS390SetupObject.ToXML(false);

                    if (null != osSettings && osSettings.Length != 0)
                    {
                        XmlDocument zOSxdoc = new XmlDocument();

                        zOSxdoc.LoadXml(osSettings);
                        if (zOSxdoc != null && zOSxdoc.DocumentElement != null)
                        {
                            XmlNode importedOS390Element = xdoc.ImportNode(zOSxdoc.DocumentElement, true);

                            if (importedOS390Element != null)
                            {
                                xdoc.DocumentElement.AppendChild(importedOS390Element);
                            }
                        }
                    }
                }
                #endregion

                strOutputXml = xdoc.OuterXml;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in GetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.Message);
                VsaiDB2Trace.FncData(400, 1, "Error in GetXML for Table");
                VsaiDB2Trace.FncData(400, 2, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);
            return strOutputXml;
        }

        /// <summary>
        /// Omits the parameter count and parameter list unless the Variables view is active. Both
        /// snapshots being compared must use the same viewActivated array.
        /// </summary>
        public string GetXML_perf(bool[] viewActivated)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);
            VsaiDB2Trace.FncEntry(399);

            string strOutputXml = "";

            XmlDocument xdoc = new XmlDocument();

            try
            {
                //Create the Root Element
                XmlElement root = xdoc.CreateElement("NewDataSet");
                xdoc.AppendChild(root);

                //Create the SP Parent
                XmlNode procNode = null;
                procNode = this.createAndAppendNode(xdoc, "SP", root);

                if (procNode == null)
                {
                    return strOutputXml;
                }

                XmlNode child = null;

                // Only populate nodes necessary for tab

                //Create the PROCNAME Node
                child = this.createAndAppendNode(xdoc, DB2Const.XML_PROCNAME_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.Name;
                }

                //Create the SPECIFICNAME node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_SPECIFICNAME_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.SpecificName;
                }

                //Create the PROCSCHEMA node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_PROCSCHEMA_COL, procNode);
                if (child != null)
                {

                    child.InnerText = this.SchemaName;
                }

                //Create the DEFINER node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_DEFINER_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.SchemaName;
                }

                //Create the PARM_COUNT Node
                if (viewActivated[(int)ViewSelection.Variables])
                {
                    child = null;
                    child = this.createAndAppendNode(xdoc, DB2Const.XML_PARM_COUNT_COL, procNode);
                    if (child != null)
                    {
                        child.InnerText = this.ParamList.Count.ToString();
                    }
                }

                //Create the LANGUAGE Node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_LANGUAGE_COL, procNode);
                if (child != null)
                {
                    child.InnerText = "SQL";
                }

                //Create the RESULT_SETS node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_RESULT_SETS_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.NumResultSets.ToString();
                }

                //Create the PROGRAM_TYPE node
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_PROGRAM_TYPE_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.DebugMode.ToString();
                }

                // AS/400 specific routine attributes
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_SPECIFICSCHEMA_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.SpecificSchema;
                }
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_VERSION_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.Version;
                }


                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_ROUTINE_MODIFIER_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.RoutineModifier;
                }
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_LISTING_FILE_NAME_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.ListingFileName;
                }
                child = null;
                child = this.createAndAppendNode(xdoc, DB2Const.XML_REFERENCING_COL, procNode);
                if (child != null)
                {
                    child.InnerText = this.Referencing;
                }

                #region Columns Element

                if (viewActivated[(int)ViewSelection.Variables])
                {
                    GetColumnsXml(xdoc, procNode);
                }

                #endregion

                #region OS390 options

                if (OS390SetupObject != null)
                {
                    string osSettings = OS390SetupObject.ToXML(false);

                    if (null != osSettings && osSettings.Length != 0)
                    {
                        XmlDocument zOSxdoc = new XmlDocument();

                        zOSxdoc.LoadXml(osSettings);
                        if (zOSxdoc != null && zOSxdoc.DocumentElement != null)
                        {
                            XmlNode importedOS390Element = xdoc.ImportNode(zOSxdoc.DocumentElement, true);

                            if (importedOS390Element != null)
                            {
                                xdoc.DocumentElement.AppendChild(importedOS390Element);
                            }
                        }
                    }
                }
                #endregion

                strOutputXml = xdoc.OuterXml;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in GetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.Message);
                VsaiDB2Trace.FncData(399, 1, "Error in GetXML for Table");
                VsaiDB2Trace.FncData(399, 2, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);
            return strOutputXml;
        }

        /// <summary>
        /// Writes one COLUMN per parameter in key order, with ORDINAL taken from the key. Nothing
        /// is written for an empty list.
        /// </summary>
        private void GetColumnsXml(XmlDocument xdoc, XmlNode parentNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);
                VsaiDB2Trace.FncEntry(398);

                if (this.ParamList == null || this.ParamList.Count == 0)
                {
                    return;
                }
                IEnumerator enumerator = this.ParamList.Keys.GetEnumerator();
                XmlNode columnsNode = null;

                //Create the <Columns> node
                columnsNode = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMNS_COL, parentNode);

                if (columnsNode != null)
                {
                    while (enumerator.MoveNext())
                    {

                        XmlNode columnNode = null;

                        // Create the individual <COLUMN> nodes
                        columnNode = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_COL, columnsNode);
                        Parameter param = this.ParamList[enumerator.Current] as Parameter;
                        if (param != null && columnNode != null)
                        {
                            //Create the <PARMNAME> node
                            XmlNode child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_PARMNAME_COL, columnNode);
                            if (child != null)
                            {
                                child.InnerText = param.Name;
                            }

                            //Create the <ORDINAL> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_ORDINAL_COL, columnNode);
                            if (child != null)
                            {
                                child.InnerText = enumerator.Current.ToString();
                            }

                            //Create the <UDSCHEMA> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_UDSCHEMA_COL, columnNode);
                            if (child != null)
                            {
                                child.InnerText = param.DataTypeSchema;
                            }

                            //Create the <TYPENAME> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_TYPENAME_COL, columnNode);
                            if (child != null)
                            {
                                child.InnerText = param.DataType;
                            }


                            //Create the <LENGTH> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_LENGTH_COL, columnNode);
                            if (child != null)
                            {
                                child.InnerText = param.Length.ToString();
                            }

                            //Create the <SCALE> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_SCALE_COL, columnNode);
                            if (child != null)
                            {
                                child.InnerText = param.Scale.ToString();
                            }

                            //Create the <PARM_MODE> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_PARM_MODE_COL, columnNode);
                            if (child != null)
                            {
                                child.InnerText = param.Mode.ToString();
                            }

                            //Create the <COMMENT> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_COMMENT_COL, columnNode);
                            if (child != null)
                            {
                                child.InnerText = param.Comment;
                            }

                            /******************* OS390 Specific ********************/
                            //Create the <PRECISION> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_PRECISION_COL, columnNode);
                            if (child != null)
                            {
                                child.InnerText = param.Precision.ToString();
                            }

                            //Create the <UNITS> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_UNITS_COL, columnNode);
                            if (child != null && param.Units != null)
                            {
                                child.InnerText = param.Units;
                            }

                            //Create the <ISBINARYDATA> node
                            child = null;
                            child = this.createAndAppendNode(xdoc, DB2Const.XML_COLUMN_ISBINARYDATA_COL, columnNode);
                            if (child != null)
                            {
                                // On Informix every VARCHAR parameter is written as binary data
                                // regardless of its IsBinaryData value.
                                if ((informixSupported) && (param.DataType.Equals("VARCHAR")))
                                {
                                    child.InnerText = "True";
                                }
                                else
                                {
                                    child.InnerText = param.IsBinaryData.ToString();
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in GetXML for Table Columns");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.Message);
                VsaiDB2Trace.FncData(398, 1, "Error in GetXML for Table Columns");
                VsaiDB2Trace.FncData(398, 2, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);
        }

        private void GetPrivilegesXML(XmlDocument xdoc, XmlNode tableNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);
                VsaiDB2Trace.FncEntry(397);

                if (this.ListOfPrivileges == null || this.ListOfPrivileges.Count == 0)
                {
                    return;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error in GetXML for Table- Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.Message);
                VsaiDB2Trace.FncData(397, 1, "Error in GetXML for Table- Privileges");
                VsaiDB2Trace.FncData(397, 2, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceInfo);
        }
        #endregion

        /// <summary>
        /// does a copy of this SP, including its OS390 settings
        /// </summary>
        /// <returns>a clone of this SP</returns>
        public override Core Clone()
        {
            StoredProcedure cloneSP = base.Clone() as StoredProcedure;
            if (cloneSP == null)
            {
                return null;
            }

            try
            {
                cloneSP.OS390SetupObject = this.OS390SetupObject.Clone() as OS390Settings;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, "Error occurred during clone of SP object");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL_UI_MVW).TraceError, e.Message);
                VsaiDB2Trace.FncData(396, 1, "Error occurred during clone of SP object");
                VsaiDB2Trace.FncData(396, 2, e.StackTrace);
            }
            return cloneSP;
        }
        /// <summary>
        /// OS390SetupObject must already exist. iSeries routines are native and all others
        /// external. Nothing is set without a connection.
        /// </summary>
        private void setProcedureType()
        {
            DataConn tmpDataconn = (DataConn)Parent;
            if (tmpDataconn != null && tmpDataconn.VsConnInst != null)
            {
                if (tmpDataconn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ISeriesRoutines))
                {
                    OS390SetupObject.ProcedureType = OS390Settings.NATIVE;
                }
                else
                {
                    //This may or may not be true for OS390 but the folder is never displayed for anything but ISeries so this doesn't really matter
                    //The OS390 design view handles the OS390 Procedure Type radio button buttons.
                    OS390SetupObject.ProcedureType = OS390Settings.EXTERNAL;
                }
            }
        }


        /// <summary>
        ///  create signature for java types if paramList count is 0 returns spName 
        /// </summary>
        /// <param name="paramList">parameter list of stored procedure</param>
        /// <param name="spName"> will corresponds to rulinename of stored procedures</param>
        /// <returns></returns>
        public string getSignatureIDS(SortedList paramList, string spName)
        {
            if (paramList.Count == 0)
                return spName;
            string signature = Utilities.getObjectNameWithoutQuotes(spName);
            signature += "(";
            for (int i = 1; i <= paramList.Count; i++)
            {
                // Parameters are read by keys 1..Count, so the list must be keyed by consecutive
                // column numbers starting at 1.
                Parameter param = (Parameter)paramList[i];
                // On IDS only, out and inout parameters are prefixed with their mode.
                if (param.VsConnInst.DataConn.DbPlatformName.Equals("IDS"))
                {
                    //for now fetching specific name for only out and inout parameters as these are specific to informix java routines.
                    if (param.Mode.ToString().ToLowerInvariant().Equals("out") || param.Mode.ToString().ToLowerInvariant().Equals("inout"))
                    {
                        signature = signature + param.Mode.ToString().ToLowerInvariant() + " ";
                    }
                }
                signature = signature + param.DataType.ToString().ToLowerInvariant() + ",";
            }
            signature = signature.Remove(signature.Length - 1);
            signature += ")";
            signature = "\"" + signature + "\"";
            return signature;
        
        }
    }
}
