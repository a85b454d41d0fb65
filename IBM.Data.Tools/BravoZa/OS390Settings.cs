/*
 * Holds the z/OS settings for building, binding and running a routine, such as runtime, WLM,
 * security, compile, link and bind options, collection ID and ASU time limit. The constructor
 * reads user settings through UserSettingsUtil, writes several into static defaults and then
 * copies those into the instance, so a value found once persists for later instances. SetXML and
 * SetUpWithInitialData load fields from an OS390OPTIONS element and ToXML writes one back. Its
 * ADVANCED_OPTIONS_SPECIFIED flag comes from comparing current values, through
 * AreOS390OptionsTheSameAs, with the baseline node stored by SetDefaultOS390Options.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.BravoZa
{
    /**
     * Value class used to hold z/OS specific settings.
     */
    public class OS390Settings : Core
    {

        /// <summary>
        /// Static and null until a constructor finds a build utility in the user settings. Nothing
        /// shown resets it, so later instances inherit it even if the setting is later missing.
        /// </summary>
        private static String DEFAULT_BUILT_UTILITY = null;
        private String m_runTimeOptions;
        private String m_WLMEnvironment;
        private String m_externalUtility;
        private bool m_stayResident;
        private String m_buildUtility;
        private String m_buildOwner;
        private String m_preCompileOptions;
        private String m_compileOptions;
        private String m_preLinkOptions;
        private String m_linkOptions;
        private String m_bindOptions;
        /// <summary>
        /// m_fixedRuneTimeOptions keeps the runtime options found in user settings at construction
        /// and, unlike OS390RunTimeOptions, is exposed only read-only.
        /// </summary>
        private String m_fixedRuneTimeOptions;
        private String m_fixedBindOptions;
        private String m_fixedCompileOptions;

        /* externalized constants used as default value for respective fields*/
        private static String DEFAULT_PRECOMPILE_OPTIONS = "";
        private static String DEFAULT_BIND_OPTIONS = "";
        /// <summary>
        /// Used when no WLM environment is stored in the user settings; like the other private
        /// defaults here it is overwritten in place when one is found.
        /// </summary>
        private static String DEFAULT_WLM_ENV = "WLMENV1";
        private static bool DEFAULT_STAY_RESIDENT = false;
        private static String DEFAULT_FIXED_COMPILE_OPTIONS = "";

        /// <summary>
        /// Public and mutable; the constructor copies it into each new instance, so changing it
        /// affects only instances created afterwards.
        /// </summary>
        public static Int32 DEFAULT_ASU_TIME_LIMIT = 0;
        private String m_OS390ColID;
        private String m_OS390ExternalName;

        /// <summary>
        /// Names for the external security choices; the default below is the DB2 one unless user
        /// settings supply another.
        /// </summary>
        public static String CTL_UTIL_USER = "USER";
        public static String CTL_UTIL_DEFINER = "DEFINER";
        public static String CTL_UTIL_DB2 = "DB2";

        private static String DEFAULT_EXTERNAL_UTILITY = CTL_UTIL_DB2;

        /// <summary>
        /// Localized display strings looked up by key through CNLS when the type is first
        /// initialized, so the stored procedure type and data access values are that text rather
        /// than the keys.
        /// </summary>
        public static  String NATIVE = CNLS.loadString("OS390_NATIVE");
        public static  String EXTERNAL = CNLS.loadString("OS390_EXTERNAL");

        public static  String MODIFIES_SQL_DATA = CNLS.loadString("OS390_MODIFIES_SQL_DATA");
        public static  String READS_SQL_DATA = CNLS.loadString("OS390_READS_SQL_DATA");
        public static String CONTAINS_SQL = CNLS.loadString("OS390_CONTAINS_SQL");

        public String m_procedureType;
        public int m_AsuTimeLimit;
        public String m_SQLDataAccess;
        private bool m_isActive;

        /// <summary>
        /// Baseline node held by reference only. _toXML compares the current values with it to
        /// decide ADVANCED_OPTIONS_SPECIFIED, and while it is null that flag is written as TRUE.
        /// </summary>
        public XmlNode m_defaultOS390Options = null;
        /// <summary>
        /// Keyed and valued by the build utility name; SortedList rejects a null key, which is why
        /// each addition checks the name first.
        /// </summary>
        private SortedList m_utilityList;

        /**
         * Default Constructor.
         */
        public OS390Settings()
            : base()
        {
            // Order matters here. The static defaults are refreshed from user settings first and
            // only then copied into this instance's fields further down, so each instance starts
            // from the latest stored settings.
            String builtUtility = null;
            if (UserSettingsUtil.get390BuildUtility(out builtUtility))
            {
                OS390Settings.DEFAULT_BUILT_UTILITY = builtUtility;
            }

            String wlm = null;
            if (UserSettingsUtil.get390WLMEnv(out wlm))
            {
                OS390Settings.DEFAULT_WLM_ENV = wlm;
            }

            String externalUtility = null;
            if (UserSettingsUtil.getDefaultExternalSecurity(out externalUtility))
            {
                OS390Settings.DEFAULT_EXTERNAL_UTILITY = externalUtility;
            }

            String rmh = null;
            String bo = null;
            String pco = null;
            String co = null;
            String plk = null;
            String lo = null;
            String bosql = null;
            bool stayResident = false;

            if (UserSettingsUtil.getDefaultStayResident(out stayResident))
            {
                OS390Settings.DEFAULT_STAY_RESIDENT = stayResident;
            }
            // When runtime options are stored they become both the fixed and the editable value;
            // otherwise the editable value starts null.
            if (UserSettingsUtil.getDefaultRuntimeOptions(out rmh))
            {
                this.m_fixedRuneTimeOptions = rmh;
                this.OS390RunTimeOptions = rmh;
            }
            else
            {
                this.OS390RunTimeOptions = null;
                this.m_fixedBindOptions = null;
            }

            if (UserSettingsUtil.getDefaultStayResident(out stayResident))
            {
                OS390Settings.DEFAULT_STAY_RESIDENT = stayResident;
            }

            // Build owner, prelink and link options go straight to instance fields, so without a
            // user setting they stay null.
            if (UserSettingsUtil.getDefaultBuildOwner(out bo))
            {
                this.m_buildOwner = bo;
            }
            if (UserSettingsUtil.getDefaultPrecompileOptions(out pco))
            {
                OS390Settings.DEFAULT_PRECOMPILE_OPTIONS = pco;
            }

            if (UserSettingsUtil.getDefaultCompileOptions(out co))
            {
                OS390Settings.DEFAULT_FIXED_COMPILE_OPTIONS = co;
            }

            if (UserSettingsUtil.getDefaultPrelinkOptions(out plk))
            {
                this.m_preLinkOptions = plk;
            }

            if (UserSettingsUtil.getDefaultLinkOptions(out lo))
            {
                this.m_linkOptions = lo;
            }

            if (UserSettingsUtil.getDefaultBindOptions(out bosql))
            {
                OS390Settings.DEFAULT_BIND_OPTIONS = bosql;
            }

            // The build utility list starts with just the default utility, or empty when there is
            // none, since a null key cannot be added.
            this.m_buildUtility = OS390Settings.DEFAULT_BUILT_UTILITY;
            this.m_utilityList = new SortedList();
            if (OS390Settings.DEFAULT_BUILT_UTILITY != null)
            {
                m_utilityList.Add(OS390Settings.DEFAULT_BUILT_UTILITY, OS390Settings.DEFAULT_BUILT_UTILITY);
            }
            this.m_preCompileOptions = OS390Settings.DEFAULT_PRECOMPILE_OPTIONS;
            this.m_bindOptions = OS390Settings.DEFAULT_BIND_OPTIONS;
            this.m_WLMEnvironment = OS390Settings.DEFAULT_WLM_ENV;
            this.m_stayResident = OS390Settings.DEFAULT_STAY_RESIDENT;

            this.m_externalUtility = OS390Settings.DEFAULT_EXTERNAL_UTILITY; //default security option is db2
            this.m_AsuTimeLimit = OS390Settings.DEFAULT_ASU_TIME_LIMIT; // == 0
            // Data access starts as the localized MODIFIES_SQL_DATA text.
            this.m_SQLDataAccess = MODIFIES_SQL_DATA;
            this.m_fixedCompileOptions = OS390Settings.DEFAULT_FIXED_COMPILE_OPTIONS;
            // Compile options start equal to the fixed compile default, so both hold the same text
            // until the editable one is changed.
            this.m_compileOptions = OS390Settings.DEFAULT_FIXED_COMPILE_OPTIONS;

            this.m_bindOptions = OS390Settings.DEFAULT_BIND_OPTIONS;

            this.m_OS390ColID = null;
            // Procedure type starts as the localized NATIVE text.
            this.m_procedureType = OS390Settings.NATIVE;

            String collid = null;
            // The collection ID stays null unless user settings provide one; this write bypasses
            // the OS390ColID setter, which has its own fallback.
            if (UserSettingsUtil.get390CollID(out collid))
            {
                this.m_OS390ColID = collid;
            }

        }//end of constructor

        public String FixedBindOptions
        {
            get { return this.m_fixedBindOptions; }
        }

        public String FixedCompileOptions
        {
            get { return this.m_fixedCompileOptions; }
        }

        public String FixedRunTimeOptions
        {
            get { return this.m_fixedRuneTimeOptions; }
        }

        public override Core Clone()
        {
            // Starts from the base class Clone, which must return an OS390Settings or the next
            // line throws, then reassigns each listed property. The utility list is cloned into a
            // new SortedList holding the same string entries, so adding or removing utilities on
            // the clone leaves this list alone. OS390ExternalName is read through its formatting
            // getter, so the clone stores the formatted form.
            OS390Settings clone = base.Clone() as OS390Settings;
            clone.OS390RunTimeOptions = this.OS390RunTimeOptions;
            clone.OS390WLMEnv = this.OS390WLMEnv;
            clone.OS390ExternalUtility = this.OS390ExternalUtility;
            clone.OS390StayResident = this.OS390StayResident;
            clone.OS390BuildOwner = this.OS390BuildOwner;
            clone.OS390PreCompileOptions = this.OS390PreCompileOptions;
            clone.OS390CompileOptions = this.OS390CompileOptions;
            clone.OS390PreLinkOptions = this.OS390PreLinkOptions;
            clone.OS390LinkOptions = this.OS390LinkOptions;
            clone.OS390BindOptions = this.OS390BindOptions;
            clone.OS390BuildUtilityList = (SortedList)this.OS390BuildUtilityList.Clone();
            clone.OS390BuildUtility = this.OS390BuildUtility;
            clone.OS390ExternalName = this.OS390ExternalName;
            clone.ProcedureType = this.ProcedureType;
            clone.AsuTimeLimit = this.AsuTimeLimit;
            clone.IsActive = this.IsActive;
            return clone;
        }

        public String OS390RunTimeOptions
        {
            get { return this.m_runTimeOptions; }
            set { this.m_runTimeOptions = value; }
        }

        /**
         * Getter for OS390WLMEnv.
         * @return Environment.
         */
        public String OS390WLMEnv
        {
            get { return this.m_WLMEnvironment; }
            set { this.m_WLMEnvironment = value; }
        }

        /**
         * Getter for external utility.
         * @return External IExternalUtility.
         */
        public String OS390ExternalUtility
        {
            get { return this.m_externalUtility; }
            set { this.m_externalUtility = value; }
        }


        /**
         * Getter for stayResident.
         * @return Whether the routine is to stay resident in a WLM Environment.
         */
        public bool OS390StayResident
        {
            get { return this.m_stayResident; }
            set { this.m_stayResident = value; }
        }

        /**
         * Getter for isActive.
         * @return Activity Status ie TRUE/FALSE
         */
        public bool IsActive
        {
            get { return this.m_isActive; }
            set { this.m_isActive = value; }
        }



        /**
         * Getter for built utility.
         * @return utility to be used for BUILD.
         */
        public String OS390BuildUtility
        {
            get { return this.m_buildUtility; }
            set { this.m_buildUtility = value; }
        }


        /**
         * Getter for built utility list.
         * @return utilities available for BUILD.
         */
        public SortedList OS390BuildUtilityList
        {
            get { return this.m_utilityList; }
            set { this.m_utilityList = value; }
        }

        /**
         * Getter for build owner.
         * @return the chosen owner for BUILD.
         */
        public String OS390BuildOwner
        {
            get { return this.m_buildOwner; }
            set { this.m_buildOwner = value; }
        }

        /**
         * Getter for pre-compile options.
         * @return options to be used when the routine is PREPAREd.
         */
        public String OS390PreCompileOptions
        {
            get { return this.m_preCompileOptions; }
            set { this.m_preCompileOptions = value; }
        }

        /**
         * Getter for compile options.
         * @return options to be used when the routine is BUILT.
         */
        public String OS390CompileOptions
        {
            get { return this.m_compileOptions; }
            set { this.m_compileOptions = value; }
        }

        /**
         * Getter for pre-link options.
         * @return options to be used when the routine is BUILT.
         */
        public String OS390PreLinkOptions
        {
            get { return this.m_preLinkOptions; }
            set { this.m_preLinkOptions = value; }
        }

        /**
         * Getter for link options.
         * @return options to be used when the routine is linked.
         */
        public String OS390LinkOptions
        {
            get { return this.m_linkOptions; }
            set { this.m_linkOptions = value; }
        }

        /**
         * Getter for bind options.
         * @return options to be used when the routine is BINDed.
         */
        public String OS390BindOptions
        {
            get { return this.m_bindOptions; }
            set { this.m_bindOptions = value; }
        }

        /**
         * Formats an xml string based off of the values in this bean.
         */

        public String ToXML(bool format)
        {

            // Serializes into a StringBuilder through a StringWriter. The format flag only
            // controls indentation, and the result is a single OS390OPTIONS element with no XML
            // declaration.
            StringBuilder text = new StringBuilder();
            StringWriter stringWriter = new StringWriter(text);
            XmlTextWriter xmlStringTextWriter = new XmlTextWriter(stringWriter);

            _toXML(xmlStringTextWriter, format);

            String xmlAsString = text.ToString();
            xmlStringTextWriter.Close();
            return xmlAsString;
        }
        public void ToXML(XmlTextWriter writer, bool format)
        {
            // Writes into a writer the caller owns and leaves open; with format true the writer's
            // Formatting is switched to Indented and stays that way.
            _toXML(writer, format);
        }

        /**
         * Sets the values of this object from the values in an xml database node.
         */
        public override void SetXML(String xml)
        {
            // Null or blank input leaves every field unchanged, as does XML whose root is not
            // OS390OPTIONS; malformed XML throws from LoadXml.
            if (xml == null || xml.Trim().Length == 0)
            {
                return;
            }
            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver stops the parser from resolving external resources such as DTDs
            // while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            // Selected relative to the document, so this finds only a root element named
            // OS390OPTIONS, not a nested one.
            XmlNode os390OptionsNode = xmlDoc.SelectSingleNode("OS390OPTIONS");
            if (os390OptionsNode == null)
            {
                return;
            }
            SetUpWithInitialData(os390OptionsNode);
        }

        /// <summary>
        /// Sets up these settings from the given OS390OPTIONS node. 
        /// </summary>
        /// <param name="node"></param>
        public void SetUpWithInitialData(XmlNode node)
        {
            
            // Each property is overwritten from its child element in this order. A field absent
            // from the node takes whatever GetChildNodeToString returns for a missing child
            // instead of keeping its old value. The ACTIVE element that ToXML writes is not read,
            // so IsActive keeps its current value.
            OS390RunTimeOptions = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "RUNTIMEOPTIONS");
            OS390WLMEnv = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "WLM_ENVIRONMENT");
            try
            {
                // The text from GetChildNodeToBool goes to Boolean.Parse, which accepts "true" or
                // "false" in any case; any other text, or a failure in the lookup, leaves
                // stay-resident false.
                OS390StayResident = System.Boolean.Parse(db2vcmui.nongui.utilities.Utilities.GetChildNodeToBool(node, "STAY_RESIDENT"));
            }
            catch (Exception)
            {
                OS390StayResident = false;
            }
            OS390ExternalUtility = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "EXTERNAL_SECURITY");

            OS390BuildOwner = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "BUILD_OWNER");
            OS390PreCompileOptions = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "PRECOMPILE_OPTIONS");
            OS390CompileOptions = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "COMPILE_OPTIONS");
            OS390PreLinkOptions = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "PRELINK_OPTIONS");
            OS390LinkOptions = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "LINK_OPTIONS");
            OS390BindOptions = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "BIND_OPTIONS");
            // Goes through the OS390ColID setter, so a null result is replaced by the collection
            // ID from user settings when one is stored.
            OS390ColID = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "COLLECTION_ID");
            OS390ExternalName = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "EXTERNAL_NAME");
            ProcedureType = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "PROCEDURE_TYPE");
            String asuTimeLimit = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "ASU_TIME_LIMIT");
            // ToXML writes the limit as ASUTIME, so a round trip of this class's own XML reaches
            // the value through this fallback.
            if (asuTimeLimit == null || asuTimeLimit.Trim().Length == 0)
            {
                asuTimeLimit = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "ASUTIME");
            }
            // Convert.ToInt32 turns null into 0 but throws FormatException for blank or
            // non-numeric text and OverflowException beyond Int32, and nothing here catches them.
            AsuTimeLimit = Convert.ToInt32(asuTimeLimit);
            SQLDataAccess = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "SQL_DATA_ACCESS");

            String buildUtility = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "SELECTED_BUILT_UTILITY");
            
            // The list is rebuilt to hold only the selected utility, so earlier entries are
            // dropped. A blank name leaves the list empty while OS390BuildUtility still takes the
            // blank value.
            m_utilityList.Clear();
            if (buildUtility != null && buildUtility.Trim().Length > 0)
            {
                m_utilityList.Add(buildUtility, buildUtility);
            }

            OS390BuildUtility = buildUtility;
        }

        /// <summary>
        /// Compares two strings.
        /// NULL is validAND equal to a zero length String.
        /// </summary>
        /// <param name="str1">String 1.</param>
        /// <param name="str2">String 2.</param>
        /// <returns>true if they are both NULL,  both empty len Strings OR are otherwise equal. false otherwise.</returns>
        public static Boolean Are2StringsTheSame(String str1, String str2)
        {
            // Whitespace-only strings are first treated as null, so null, "" and "  " all match
            // one another. Non-blank strings are compared with String.Equals, which is ordinal,
            // case-sensitive and untrimmed: "A" matches "A" but not "a" or "A ".
            if (str1 != null && str1.Trim().Length == 0)
            {
                str1 = null;
            }
            if (str2 != null && str2.Trim().Length == 0)
            {
                str2 = null;
            }
            if (str1 == null && str2 == null)
            {
                return true;
            }
            else if (str1 == null && str2 != null)
            {
                return false;
            }
            else if (str2 == null && str1 != null)
            {
                return false;
            }
            else
            {
                return str1.Equals(str2);
            }
        }

        public Boolean AreOS390OptionsTheSameAs(XmlNode os390OptionsNode)
        {

            // A null node counts as different, which is how _toXML reports advanced options when
            // no baseline was set.
            if (os390OptionsNode == null)
            {
                return false;
            }

            // The comparison copy is built with the normal constructor, which reads user settings
            // again and may refresh the static defaults, before the node's values overwrite its
            // fields.
            OS390Settings os390Options = new OS390Settings();
            os390Options.SetUpWithInitialData(os390OptionsNode);

            OS390Settings thisOS390Options = this;

            // Each string pair goes through Are2StringsTheSame, so null and blank count as equal;
            // SQLDataAccess is not part of the comparison. SetUpWithInitialData does not read
            // ACTIVE, so the parsed copy has IsActive false, and the whole check can be true only
            // while this instance's IsActive is false too.
            if (OS390Settings.Are2StringsTheSame(os390Options.OS390RunTimeOptions,
                thisOS390Options.OS390RunTimeOptions)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390WLMEnv,
                thisOS390Options.OS390WLMEnv)
                && os390Options.OS390StayResident == thisOS390Options.OS390StayResident
                && OS390Settings.Are2StringsTheSame(os390Options.OS390ExternalUtility,
                thisOS390Options.OS390ExternalUtility)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390BuildOwner,
                thisOS390Options.OS390BuildOwner)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390PreCompileOptions,
                thisOS390Options.OS390PreCompileOptions)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390CompileOptions,
                thisOS390Options.OS390CompileOptions)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390PreLinkOptions,
                thisOS390Options.OS390PreLinkOptions)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390LinkOptions,
                thisOS390Options.OS390LinkOptions)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390BindOptions,
                thisOS390Options.OS390BindOptions)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390ColID,
                thisOS390Options.OS390ColID)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390ExternalName,
                thisOS390Options.OS390ExternalName)
                && OS390Settings.Are2StringsTheSame(os390Options.OS390BuildUtility,
                thisOS390Options.OS390BuildUtility)
                && OS390Settings.Are2StringsTheSame(os390Options.ProcedureType,
                thisOS390Options.ProcedureType)
                && OS390Settings.Are2StringsTheSame((os390Options.AsuTimeLimit).ToString(),
                (thisOS390Options.AsuTimeLimit).ToString())
                && os390Options.IsActive == thisOS390Options.IsActive)
            {
                return true;
            }
            else return false;

        }

        public String ProcedureType
        {
            get { return this.m_procedureType; }
            set { this.m_procedureType = value; }
        }

        public int AsuTimeLimit
        {
            get { return this.m_AsuTimeLimit; }
            set { this.m_AsuTimeLimit = value; }
        }

        public String SQLDataAccess
        {
            get { return this.m_SQLDataAccess; }
            set { this.m_SQLDataAccess = value; }
        }

        /// <summary>
        /// Set the default OS390 options. Used to calculate whether the advanced options are the same as what was set initially
        /// </summary>
        /// <param name="os390OptionsNode"></param>
        public void SetDefaultOS390Options(XmlNode os390OptionsNode)
        {
            // Stores the node by reference, so later edits to that node change the baseline used
            // by ToXML.
            this.m_defaultOS390Options = os390OptionsNode;
        }

        private void _toXML(XmlTextWriter writer, bool format)
        {
            // Formatting is changed only when format is true; otherwise the writer keeps the
            // setting it already had.
            if (format)
            {
                writer.Formatting = Formatting.Indented;
            }
            writer.WriteStartElement("OS390OPTIONS");
            writer.WriteElementString("RUNTIMEOPTIONS", this.OS390RunTimeOptions);
            writer.WriteElementString("WLM_ENVIRONMENT", this.OS390WLMEnv);
            writer.WriteElementString("STAY_RESIDENT", XmlConvert.ToString(this.OS390StayResident));
            String externalSecurity = this.OS390ExternalUtility;
            // A null external security value is written as empty element text.
            if (this.OS390ExternalUtility == null)
            {
                externalSecurity = "";
            }
            writer.WriteElementString("EXTERNAL_SECURITY", externalSecurity);
            writer.WriteElementString("EXTERNAL_NAME", this.OS390ExternalName);
            writer.WriteElementString("BUILD_OWNER", this.OS390BuildOwner);
            writer.WriteElementString("PRECOMPILE_OPTIONS", this.OS390PreCompileOptions);
            writer.WriteElementString("COMPILE_OPTIONS", this.OS390CompileOptions);
            writer.WriteElementString("PRELINK_OPTIONS", this.OS390PreLinkOptions);
            writer.WriteElementString("LINK_OPTIONS", this.OS390LinkOptions);
            writer.WriteElementString("BIND_OPTIONS", this.OS390BindOptions);
            writer.WriteElementString("COLLECTION_ID", this.OS390ColID);
            writer.WriteElementString("SELECTED_BUILT_UTILITY", this.OS390BuildUtility);
            // The limit is written as ASUTIME, which SetUpWithInitialData reads only when
            // ASU_TIME_LIMIT is absent or blank.
            writer.WriteElementString("ASUTIME", this.AsuTimeLimit.ToString());
            writer.WriteElementString("PROCEDURE_TYPE", this.ProcedureType);
            writer.WriteElementString("ACTIVE", XmlConvert.ToString(this.IsActive));
            writer.WriteElementString("SQL_DATA_ACCESS", this.SQLDataAccess);
            // Compares against the stored baseline node, and with no baseline the result is TRUE.
            // The flag is upper-cased to TRUE or FALSE, unlike STAY_RESIDENT and ACTIVE, which
            // XmlConvert writes as lowercase true or false.
            bool advancedOptionsSpecified = !this.AreOS390OptionsTheSameAs(this.m_defaultOS390Options);
            writer.WriteElementString("ADVANCED_OPTIONS_SPECIFIED", advancedOptionsSpecified.ToString().ToUpperInvariant());
            writer.WriteEndElement();
        }

        #region OS390 IEntryPoint Properties
        public String OS390ColID
        {
            get
            {
                // Formatting is applied on every read, while the raw value is what gets stored.
                return Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(this.m_OS390ColID);
            }
            set
            {
                // A null assignment falls back to the collection ID from user settings when one is
                // stored, and stays null otherwise.
                if (value == null)
                {
                    String colid = null;
                    if (UserSettingsUtil.get390CollID(out colid))
                    {
                        value = colid;
                    }
                }
                this.m_OS390ColID = value;
            }
        }

        public String OS390ExternalName
        {
            get
            {
                // Same as the collection ID: stored raw and formatted by SQLIdentifierFormatter on
                // each read.
                return Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(this.m_OS390ExternalName);

            }
            set
            {
                this.m_OS390ExternalName = value;
            }
        }
        #endregion
    }
}
