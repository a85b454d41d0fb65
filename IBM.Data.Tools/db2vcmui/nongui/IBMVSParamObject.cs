/*
 * Wraps one parameter of a Visual Studio code-model method and pairs it with a DB2 parameter name,
 * mode and data type. ClassFactory picks the C# or Visual Basic variant, and the constructor
 * derives everything from the CodeParameter: the mode from the source text, the DB2 name from the
 * parameter name, and the data type from the candidates for its .NET type. A clone of the chosen
 * type and a copy of the mode are kept as defaults, so later edits can be compared against them.
 * GetXML and SelfInitialize write and restore the user's choices using the ParamElems element
 * names.
 */
using System;
using System.Collections;
using EnvDTE;
using System.Xml;
using IBM.Data.Tools.Utilities.Common;
using System.Reflection;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vcmui.nongui {
    public class IBMVSParamObject {

        public const string CLR_PARAM_MODE_OUT = "out";
        public const string CLR_PARAM_MODE_REF = "ref";
        public const string CLR_PARAM_MODE_IN = "";
        public const string CLR_VB_PARAM_MODE_OUT = "out";
        public const string CLR_VB_PARAM_MODE_REF = "ByRef";
        public const string CLR_VB_PARAM_MODE_IN = "ByVal";

        private IBMVSParamAnalyzer m_parent;
        private CodeParameter m_param;
        private int m_order;
        private IBMDB2DataType m_db2DataType;
        private IBMDB2DataType m_defaultDataType;
        private string m_db2ParamName;
        private string m_db2ParamMode;
        private string m_defaultDB2ParamMode;
        private String m_CLRParamMode;
        private SortedList m_allPossibileDb2DataTypes = null;
        private String m_clrDisplayParamMode;

        /// <summary>
        /// Only the exact string "Visual Basic" selects the VB subclass; any other language value,
        /// including other casings, gets this C# form.
        /// </summary>
        public static IBMVSParamObject ClassFactory(String language, IBMVSParamAnalyzer parent, CodeParameter p, int order) {
            if (language.Equals("Visual Basic"))
                return new IBMVSVBParamObject(parent, p, order);
            return new IBMVSParamObject(parent, p, order);
        }
        /// <summary>
        /// Reads the first ten characters of the parameter's source text, then trims and lowercases
        /// them. It sets DisplayCLRParamMode as a side effect and returns the CLR mode constant.
        /// </summary>
        public virtual String DetermineTheParamMode(CodeParameter p) {
            TextPoint start = p.StartPoint;
            EditPoint end = start.CreateEditPoint();
            String paramPart = end.GetText(10).Trim().ToLowerInvariant();

            // The trailing space makes the check match only a whole keyword: "ref int x" gives ref
            // mode, but a type such as "refType x" does not.
            if (paramPart.Trim().ToLowerInvariant().StartsWith(REFModifier.ToLowerInvariant()+ " ")) {
                this.DisplayCLRParamMode = DisplayREFParamMode;
                return CLR_PARAM_MODE_REF;
            }
            if (paramPart.StartsWith(OUTModifier.ToLowerInvariant() + " ")) {
                this.DisplayCLRParamMode = DisplayOUTParamMode;
                return CLR_PARAM_MODE_OUT;
            }
            // Anything without a ref or out prefix counts as an input parameter, whose mode
            // constant is the empty string.
            this.DisplayCLRParamMode = DisplayINParamMode;
            return CLR_PARAM_MODE_IN;
        }
        public virtual String DisplayINParamMode{
	        get {
                  return CLR_PARAM_MODE_IN; 
            }
        }
        public virtual String DisplayREFParamMode{
	        get {
                  return CLR_PARAM_MODE_REF; 
            }
        }
        public virtual String DisplayOUTParamMode{
	        get {
                  return CLR_PARAM_MODE_OUT; 
            }
        }
        public virtual String REFModifier {
            get {
                return CLR_PARAM_MODE_REF;
            }
        }
        public virtual String OUTModifier {
            get {
                return CLR_PARAM_MODE_OUT;
            }
        }
        public virtual String INModifier {
            get {
                return CLR_PARAM_MODE_IN;
            }
        }
        /// <summary>
        /// The order of steps matters: VSParameter must be set before the name and type lookups
        /// read it, and the mode must be determined before SetParamModeToMatchCLRMode.
        /// DetermineTheParamMode is virtual, so the VB overrides are already in effect here.
        /// </summary>
        public IBMVSParamObject(IBMVSParamAnalyzer param, CodeParameter p, int order) {
            VSParameter = p;
            Order = order;
            Parent = param;
            m_db2ParamName = SQLIdentifierFormatter.FormatUserIdentifier(VSParameter.Name);
            m_CLRParamMode = DetermineTheParamMode(p);
            m_allPossibileDb2DataTypes = null;
            string explicitNetTypeUsed = null;
            // Single types skip the TypeKind lookup. For them the list stays null, which forces
            // the name-based lookup below.
            if (!(CLRDataTypeName.ToLowerInvariant().Equals("system.single") || CLRDataTypeName.ToLowerInvariant().Equals("single"))) {
                m_allPossibileDb2DataTypes = IBMDB2DataType.DotNetClassFactory(p.Type.TypeKind, out explicitNetTypeUsed);
            }
            // If the TypeKind lookup gave no explicit .NET type name or no list, the lookup falls
            // back to the full type name. That name is then used for the string and byte[] checks.
            if ((explicitNetTypeUsed == null) || (m_allPossibileDb2DataTypes == null)) {
                explicitNetTypeUsed = CLRDataTypeName;
                m_allPossibileDb2DataTypes = IBMDB2DataType.DotNetClassFactory(CLRDataTypeName);
            }
            if (m_allPossibileDb2DataTypes.Count > 0) {
                // When several DB2 types fit, strings take VARCHAR and byte[] takes BLOB.
                // Everything else takes the first entry in the SortedList's key order.
                if (m_allPossibileDb2DataTypes.Count > 1) {
                    if (explicitNetTypeUsed.Equals("System.String")) {
                        m_db2DataType = (IBMDB2DataType)m_allPossibileDb2DataTypes[IBMDB2DataType.SQL_TYPE_VARCHAR];
                    } else {
                        if (explicitNetTypeUsed.Equals("byte[]")) {
                            m_db2DataType = (IBMDB2DataType)m_allPossibileDb2DataTypes[IBMDB2DataType.SQL_TYPE_BLOB];
                        } else {
                            m_db2DataType = (IBMDB2DataType)m_allPossibileDb2DataTypes.GetByIndex(0);
                        }
                    }
                } else {
                    m_db2DataType = (IBMDB2DataType)m_allPossibileDb2DataTypes.GetByIndex(0);
                }
            } else {
                // If we don't even know what Parameter this is (and the name should not be relied upon), we'll want to default
                // to a data type which is relatively useful. Choose char
                m_db2DataType = IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_CHARACTER); 
            }
            // The clone is kept apart from m_db2DataType, so edits made through
            // SetParamDB2DataType can be detected later by IsDB2ParamDifferentThanCLRParam.
            DefaultDataType = m_db2DataType.Clone();
            SetParamModeToMatchCLRMode();
        }
        public String DB2ParamName {
            get {
                return m_db2ParamName;
            }
            set {
                m_db2ParamName = SQLIdentifierFormatter.FormatUserIdentifier(value);
            }
        }
        /// <summary>
        /// Returns true when the DB2 name is blank, or when it differs from the CLR name after
        /// trimming and ignoring case. If the names match, it returns true on any change from
        /// DefaultDataType in type or attributes.
        /// </summary>
        public bool IsDB2ParamDifferentThanCLRParam() {
            if (m_db2ParamName == null || m_db2ParamName.Trim().Length == 0) {
                return true;
            }
            bool fDifferent = !m_db2ParamName.Trim().ToLowerInvariant().Equals(this.VSParameter.Name.Trim().ToLowerInvariant());
            if (!fDifferent) {
                IBMDB2DataType pdtype = GetParamDB2DataType();
                if (!pdtype.Type.Equals(DefaultDataType.Type)) {
                    return true;
                }
                if(	pdtype.Length != DefaultDataType.Length ||
                    pdtype.ForBitData != DefaultDataType.ForBitData ||
                    pdtype.Precision != DefaultDataType.Precision ||
                    pdtype.Scale != DefaultDataType.Scale ||
                    pdtype.ASCIISchema != DefaultDataType.ASCIISchema ||
                    pdtype.CCSIDLength != DefaultDataType.CCSIDLength ||
                    pdtype.EBCDICSchema != DefaultDataType.EBCDICSchema ||
                    pdtype.ForMixedData != DefaultDataType.ForMixedData ||
                    pdtype.NoCharSubType != DefaultDataType.NoCharSubType)
                    {
                       return true;
                    }
                // Unit is compared only when both the current and default units are non-blank; a
                // blank unit on either side counts as no difference.
                if (pdtype.Unit != null && DefaultDataType.Unit != null && pdtype.Unit.Trim().Length > 0 && DefaultDataType.Unit.Trim().Length > 0) {
                    fDifferent = !pdtype.Unit.Equals(DefaultDataType.Unit);
                }
            }
            return fDifferent;
        }

        public IBMDB2DataType DefaultDataType {
            get {
                return m_defaultDataType;
            }
            set {
                m_defaultDataType = value;
            }
        }
        public int Order {
            get {
                return m_order;
            }
            set {
                m_order = value;
            }
        }
        public IBMVSParamAnalyzer Parent {
            get {
                return m_parent;
            }
            set {
                m_parent = value;
            }
        }
        public CodeParameter VSParameter {
            get {
                return m_param;
            }
            set {
                m_param = value;
            }
        }
        /// <summary>
        /// Built from the display mode, the CLR type name and the parameter name. For example, a
        /// ref Int32 named count gives "ref System.Int32 count". An input parameter has an empty
        /// display mode, so its ID begins with a space.
        /// </summary>
        public virtual String ID {
            get {
                return DisplayCLRParamMode + " " + this.CLRDataTypeName + " " + this.VSParameter.Name;
            }
        }
        public String CLRParamMode {
            get {
                return m_CLRParamMode;
            }
        }
        public String DisplayCLRParamMode {
            get {
                return m_clrDisplayParamMode;
            }
            set {
                this.m_clrDisplayParamMode = value;
            }
        }

        /// <summary>
        /// Maps out to OUT, ref to INOUT and anything else to IN. It also stores the result as the
        /// default mode, so DB2DefaultParamMode keeps it after DB2ParamMode is changed.
        /// </summary>
        public void SetParamModeToMatchCLRMode() {
            if (CLRParamMode.Equals(CLR_PARAM_MODE_OUT)) {
                m_db2ParamMode = "OUT";
            } else {
                if (CLRParamMode.Equals(CLR_PARAM_MODE_REF)) {
                    m_db2ParamMode = "INOUT";
                } else {
                    m_db2ParamMode = "IN";
                }
            }
            m_defaultDB2ParamMode = this.m_db2ParamMode;
        }

        public string DB2DefaultParamMode {
            get {
                return this.m_defaultDB2ParamMode;
            }

        }
        public string DB2ParamMode {
            get {
                return m_db2ParamMode;
            }
            set {
                m_db2ParamMode = value;
            }
        }
        public SortedList AllPossibleDB2DataTypes {
            get {
                return m_allPossibileDb2DataTypes;
            }
        }
        /// <summary>
        /// Entries are keyed by the type name. Only a key that already exists is replaced, so this
        /// never adds a new candidate.
        /// </summary>
        public void ReplaceAllPossibleDB2DataTypeEntry(IBMDB2DataType dtype) {
            string keyval = dtype.Type;
            if (m_allPossibileDb2DataTypes != null) {
                if ((m_allPossibileDb2DataTypes.Count > 0) && (m_allPossibileDb2DataTypes.Contains(keyval))) {
                    m_allPossibileDb2DataTypes[keyval] = dtype;
                }
            }
        }
        /// <summary>
        /// Builds a fresh type from the factory, so any length, scale or other settings on the
        /// previous type are lost.
        /// </summary>
        public IBMDB2DataType SetParamDB2DataType(String db2Type) {
            m_db2DataType = IBMDB2DataType.ClassFactory(db2Type);
            return m_db2DataType;
        }
        public IBMDB2DataType SetParamDB2DataType(IBMDB2DataType db2Type) {
            m_db2DataType = db2Type;
            return m_db2DataType;
        }
        public IBMDB2DataType GetParamDB2DataType() {
            return m_db2DataType;
        }
        public String CLRDataTypeName {
            get {
                String cname = null;
                // Prefers the fully qualified name and falls back to AsString when that is null or
                // blank.
                cname = VSParameter.Type.AsFullName;
                if (cname == null || cname.Trim().Length == 0) {
                    cname = VSParameter.Type.AsString;
                }
                return cname;
            }
        }
        /// <summary>
        /// Name and mode are applied only when their elements exist. The name goes through
        /// FormatModelIdentifier and then through the DB2ParamName setter, which formats it again.
        /// </summary>
        public virtual void SelfInitialize(XmlNode pNode) {
            if (pNode.SelectSingleNode(ParamElems.DB2_PARAM_NAME.ToString()) != null) {
                this.DB2ParamName = SQLIdentifierFormatter.FormatModelIdentifier(
                                    utilities.Utilities.GetChildNodeToString(pNode, ParamElems.DB2_PARAM_NAME.ToString()));
            }
            if (pNode.SelectSingleNode(ParamElems.DB2_PARAM_NODE.ToString()) != null) {
                this.DB2ParamMode = utilities.Utilities.GetChildNodeToString(pNode, ParamElems.DB2_PARAM_NODE.ToString());
            }
            XmlNode typespecificsNode = pNode.SelectSingleNode("DB2_DATA_TYPE_SPECIFICS");
            // The type-specifics node is passed on even if it is missing. The returned object
            // replaces the current DB2 type.
            m_db2DataType = m_db2DataType.SelfInitialize(typespecificsNode);
        }
        /// <summary>
        /// Writes one CLR_PARAM element with the children in a fixed order, then nests the DB2
        /// type's own XML before closing it. The DB2 name is written through ParseUserIdentifier.
        /// </summary>
        public virtual void GetXML(XmlTextWriter writer) {
            String ptype = this.GetParamDB2DataType().Type;
            writer.WriteStartElement(ParamElems.CLR_PARAM.ToString());
            writer.WriteElementString(ParamElems.CLR_NAME.ToString(), this.VSParameter.Name);
            writer.WriteElementString(ParamElems.CLR_MODE.ToString(), this.CLRParamMode);
            writer.WriteElementString(ParamElems.ORDER.ToString(), this.Order.ToString());
            String cname = this.CLRDataTypeName;
            writer.WriteElementString(ParamElems.CLR_TYPE.ToString(), this.CLRDataTypeName);
            writer.WriteElementString(ParamElems.DB2_PARAM_NAME.ToString(), SQLIdentifierFormatter.ParseUserIdentifier(this.DB2ParamName));
            writer.WriteElementString(ParamElems.DB2_PARAM_NODE.ToString(), this.DB2ParamMode);
            writer.WriteElementString(ParamElems.DB2_PARAM_TYPE_DECL.ToString(), this.GetParamDB2DataType().GetFormalDecl(true, false));
            this.GetParamDB2DataType().GetXML(writer);
            writer.WriteEndElement();
        }
        /// <summary>
        /// The member names serve as XML element names through ToString, so renaming a member
        /// changes the format that SelfInitialize reads back.
        /// </summary>
        [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public enum ParamElems {
            CLR_PARAM,
            CLR_NAME,
            CLR_TYPE,
            CLR_MODE,
            DB2_PARAM_NAME,
            DB2_PARAM_NODE,
            DB2_PARAM_TYPE_DECL,
            ORDER
        };
    }
}
