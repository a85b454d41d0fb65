using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using System.Xml.Serialization;
using System.Xml;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.BravoZa
{
    using Utilities = global::IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    [Guid("B41C9CF5-4412-432b-ABEC-94AD77723740")]
    public class Parameter : Column, IParameter
    {

        /// <summary>
        /// This is static, so the value is shared by every Parameter.
        /// </summary>
        public static Int32 m_ID;

        /// <summary>
        /// Parameter Mode
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public enum ParamMode
        {
            IN,

            OUT,

            INOUT
        }

        [XmlElement(DataType = "ParamMode")]
        public ParamMode Mode;

        [global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        protected string m_Like_OwnerName;

        [global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        protected string m_Like_TableName;

        [global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        protected string m_Like_ColumnName;

        protected bool m_References_DefaultNull;

        protected bool isArray;

        protected bool isArraySpprt;

        protected string owner_type;

        protected string array_type;

        protected int array_size;

        /// <summary>
        /// Gets and Sets the default value for the References_DefaultNull property
        /// </summary>
        [XmlElement(DataType = "bool")]
        public bool References_DefaultNull
        {
            get { return m_References_DefaultNull; }
            set { m_References_DefaultNull = value; }
        }

        [XmlElement(DataType = "bool")]
        public bool isArrayType
        {
            get { return isArray; }
            set { isArray = value; }
        }

        [XmlElement(DataType = "bool")]
        public bool isArraySupport
        {
            get { return isArraySpprt; }
            set { isArraySpprt = value; }
        }

        [XmlElement(DataType = "string")]
        public string OwnerType
        {
            get { return owner_type; }
            set { owner_type = value; }
        }

        [XmlElement(DataType = "string")]
        public string ArrayType
        {
            get { return array_type; }
            set { array_type = value; }
        }

        [XmlElement(DataType = "int")]
        public int ArraySize
        {
            get { return array_size; }
            set { array_size = value; }
        }



        /// <summary>
        /// Gets and Sets the value for DataTypeStyle
        /// </summary>
        [XmlElement(DataType = "string")]
        public string DataTypeStyle
        {
            get { return m_DataTypeStyle; }
            set
            {
                m_DataTypeStyle = value;
            }
        }

        /// <summary>
        /// Gets and Sets the default value for Like_OwnerName property
        /// </summary>
        [XmlElement(DataType = "string")]
        public string Like_OwnerName
        {
            get
            {
                return m_Like_OwnerName;
            }
            set
            {



                // Blank input is stored as null, which makes the LIKE builder skip the owner part.
                if (value == null || value.Trim().Length == 0)
                    m_Like_OwnerName = null;
                else
                    m_Like_OwnerName = Utilities.FormatUserIdentifier(value);


            }
        }


        /// <summary>
        /// Gets and Sets the default value for Like_TableName property
        /// </summary>
        [XmlElement(DataType = "string")]
        public string Like_TableName
        {
            get
            {
                return m_Like_TableName;
            }
            set
            {


                // Blank input is stored as null, which makes the LIKE builder skip the table part.
                if (value == null || value.Trim().Length == 0)
                    m_Like_TableName = null;
                else
                    m_Like_TableName = Utilities.FormatUserIdentifier(value);



            }
        }


        /// <summary>
        /// Gets and Sets the default value for Like_ColumnName property
        /// </summary>
        [XmlElement(DataType = "string")]
        public string Like_ColumnName
        {
            get
            {
                return m_Like_ColumnName;
            }
            set
            {

                // Blank input is stored as null, which makes the LIKE builder skip the column
                // part.
                if (value == null || value.Trim().Length == 0)
                    m_Like_ColumnName = null;
                else
                    m_Like_ColumnName = Utilities.FormatUserIdentifier(value);



            }
        }

        /// <summary>
        /// Gets and Sets the default value for References_Type property
        /// </summary>
        [XmlElement(DataType = "string")]
        public string References_Type
        {
            get { return m_References_Type; }
            set
            {
                m_References_Type = value;
            }
        }



        [global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        protected string m_DataTypeStyle = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL");


        [global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        protected string m_References_Type = CNLS.loadString("IDS_PARAM_REF_TEXT");




        /// <summary>
        /// Creates a parameter for the given connection.
        /// </summary>
        public Parameter(VSConnection vsConn) : base(vsConn) { Name = ""; }

        public Parameter(VSConnection vsConn, bool needMode) : base(vsConn) { Name = ""; this.needMode = needMode; }


        /// <summary>
        /// Defaults to true. It is false only when the two-argument constructor passes false.
        /// </summary>
        public bool needMode = true;


        /// <summary>
        /// Uses the instance needMode flag. No tab separation, no DB2 mode format, and no
        /// allow-null code.
        /// </summary>
        public string GetParamDecl(VSConnection vsConn, out string validationErrStr)
        {
            return GetParamDecl(needMode, false, false, vsConn,
                                false, out validationErrStr);
        }



        public string GetParamDecl_IDS(VSConnection vsConn, out string validationErrStr)
        {
            return GetParamDecl_IDS(needMode, false, false, vsConn,
                                    false, out validationErrStr);



        }



        public string GetParamDeclForPriv(VSConnection vsConn)
        {
            string str = null;

            // The formal declaration here excludes mode and name.
            str = Dtype.DataTypeObject.GetFormalDecl(false, false);

            // The precision comes as 0 instead of null from the server;
            // drop it from the declaration.
            if (str != null && str.Length > 0)
            {
                str = str.Trim();
                int j = str.IndexOf("(", 0);
                int k = str.IndexOf(")", 0);

                // Anything between the first "(" and the first ")" is removed, so "TIMESTAMP(0)"
                // becomes "TIMESTAMP()". With no parentheses both indexes are -1 and the text is
                // left alone. An empty "()" (difference 1) is also left alone.
                if (k - j > 1)
                {
                    str = str.Substring(0, j + 1) + ")" +
                           str.Substring((k + 1), str.Length - (k + 1));
                }
            }

            return str;
        }



        public string GetParamDecl(bool includeMode,
                                bool tabSeparated,
                                bool forceDB2ModeFormat,
                                VSConnection vsConn,
                                bool includeAllowNullCodeGen, out string validationErrStr)
        {
            validationErrStr = "";
            string str = null;


            if (includeMode == true)
            {
                str = Mode.ToString();
                // The DB2 stored-procedure mode spelling replaces the enum name when forced.
                if (forceDB2ModeFormat == true)
                    str = IBMDB2Param.ConvertToSpModeFormat(Mode.ToString());

                if (tabSeparated)
                    str += "\t";
                else
                    str += " ";
            }

            // An invalid name still builds the declaration. The error text is returned through
            // validationErrStr.
            if (StringUtil.bIsStringValid(Name) == false)
                validationErrStr += CNLS.loadString("USER_ERROR_PARAM_NAME") + "\r\n";

            str += Name;


            if (tabSeparated)
                str += "\t\t";
            else
                str += " ";


            if (vsConn != null)
            {
                // Array parameters are declared by their array type name instead of the element
                // data type code.
                if (array_size > 0)
                {

                    str += array_type;
                }
                else
                {
                    // For non-array parameters the type text comes from GetDatatypeCode, which
                    // also receives the allow-null flag.
                    str += GetDatatypeCode(vsConn, includeAllowNullCodeGen);
                }

                if (DefaultValue != null && DefaultValue.Length > 0)
                    str += " DEFAULT " + DefaultValue;
            }

            return str;
        }



        public string GetParamDecl_IDS(bool includeMode,
                                bool tabSeparated,
                                bool forceDB2ModeFormat,
                                VSConnection vsConn,
                                bool includeAllowNullCodeGen, out string validationErrStr)
        {
            validationErrStr = "";
            string str = null;


            // The mode is written only when the comparison returns exactly 1, meaning Mode's name
            // sorts after the loaded string, ignoring case. Otherwise there is no mode prefix, and
            // str stays null until Name is appended to it.
            if ((includeMode == true) && (string.Compare(Mode.ToString(), CNLS.loadString("PARAM_TYPE_IN"), true) == 1))
            {
                str = Mode.ToString();
                if (forceDB2ModeFormat == true)
                    str = IBMDB2Param.ConvertToSpModeFormat(Mode.ToString());

                if (tabSeparated)
                    str += "\t";
                else
                    str += " ";
            }

            if (StringUtil.bIsStringValid(Name) == false)
                validationErrStr += CNLS.loadString("USER_ERROR_PARAM_NAME") + "\r\n";

            str += Name;


            if (tabSeparated)
                str += "\t\t";
            else
                str += " ";

            if (vsConn != null)
            {
                // The SQL, LIKE and REF styles are matched case-insensitively against loaded
                // strings. Any other style adds nothing after the name.
                if (string.Compare(DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), true) == 0)
                {
                    str += GetDatatypeCode(vsConn, includeAllowNullCodeGen);

                    if (DefaultValue != null && DefaultValue.Length > 0)
                        str += " DEFAULT " + DefaultValue;
                }
                else
                {

                    string strLikeVal;

                    if (string.Compare(DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE"), true) == 0)
                    {
                        strLikeVal = "";

                        // Each later non-empty part overwrites the earlier result. Owner "S",
                        // table "T", column "C" give "S.T.C". A table with no column gives "T.".
                        if (Like_ColumnName != null && Like_ColumnName.Length > 0)
                            strLikeVal += Like_ColumnName;

                        if (Like_TableName != null && Like_TableName.Length > 0)
                            strLikeVal = Like_TableName + "." + Like_ColumnName;

                        if (Like_OwnerName != null && Like_OwnerName.Length > 0)
                            strLikeVal = Like_OwnerName + "." + Like_TableName + "." + Like_ColumnName;

                        str += "LIKE " + strLikeVal;

                        if (DefaultValue != null && DefaultValue.Length > 0)
                            str += " DEFAULT " + DefaultValue;
                    }
                    else if (string.Compare(DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF"), true) == 0)
                    {
                        string strReferenceVal;

                        strReferenceVal = "";


                        if ((References_Type != null) && (References_Type.Length > 0))
                        {
                            strReferenceVal += References_Type;
                        }

                        str += "REFERENCES " + strReferenceVal;


                        // A REF default is only ever DEFAULT NULL. DefaultValue is not used for
                        // this style.
                        if (References_DefaultNull == true)
                            str += " DEFAULT NULL";
                    }
                }
            }

            return str;
        }


        /// <summary>
        /// This builds only the type part, with no mode, name or default. The text starts with the
        /// separator, and a style other than SQL or REF adds no type.
        /// </summary>
        public string GetParamDeclForIDS(bool tabSeparated, VSConnection vsConn, out string validationErrStr)
        {
            validationErrStr = "";
            string str = null;





            if (tabSeparated)
                str += "\t\t";
            else
                str += " ";

            if (vsConn != null)
            {
                if (string.Compare(DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), true) == 0)
                {
                    str += GetDatatypeCode(vsConn, false);
                }
                else if (string.Compare(DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF"), true) == 0)
                {
                    string strReferenceVal;

                    strReferenceVal = "";



                    if ((References_Type != null) && (References_Type.Length > 0))
                    {
                        strReferenceVal += References_Type;
                    }

                    str += "REFERENCES " + strReferenceVal;
                }
            }

            return str;
        }


        public string DataType
        {
            get
            {
                // A missing Dtype reads as an empty string.
                if (Dtype == null)
                    return "";

                return SQLIdentifierFormatter.FormatUserIdentifier(Dtype.Type);
            }
            set
            {
                Dtype.Type = value;
            }
        }



        private string m_defaultValue;



        public override string DefaultValue
        {
            get
            {
                return m_defaultValue;
            }
            set
            {
                // Blank defaults are stored as null. The declaration builders check for null or
                // empty before appending " DEFAULT ".
                if (value == null || value.Trim().Length == 0)
                    m_defaultValue = null;
                else
                    m_defaultValue = value;
            }
        }

        public void SetXML(XmlNode pNode)
        {


            XmlNode node = null;

            // The flag is reset on every call, so an XML node without array data never inherits
            // the flag from an earlier read.
            isArrayType = false;

            // Array fields are read only when the connection supports array types. Otherwise
            // isArraySpprt keeps its previous value.
            if (UIUtilities.isArrayDTSupported(VsConnInst.DataConn))
            {


                isArraySpprt = true;

                if (Utilities.GetChildNodeToString(pNode, "OWNERTYPE") != null)
                {
                    OwnerType = Utilities.GetChildNodeToString(pNode, "OWNERTYPE");
                }

                node = pNode.SelectSingleNode("ARRAY_LENGTH");

                if (node == null)
                {
                    node = pNode.SelectSingleNode("array_length");
                }

                if (node != null)
                {

                    // Convert.ToInt32 throws on non-numeric ARRAY_LENGTH text. Its presence alone
                    // marks the parameter as an array.
                    ArraySize = Convert.ToInt32(node.InnerXml);

                    isArrayType = true;

                    string str;
                    str = Utilities.GetChildNodeToString(pNode, "SOURCETYPE");
                    if (str == null)
                        str = Utilities.GetChildNodeToString(pNode, "sourcetype");

                    // For an array, the data type is the element type taken from SOURCETYPE, not
                    // from TYPENAME.
                    DataType = fixDataTypeString(str);



                    ArrayType = Utilities.GetChildNodeToString(pNode, "TYPENAME");



                    if (ArrayType == null)
                        ArrayType = Utilities.GetChildNodeToString(pNode, "typename");

                    // When TYPENAME is the generic "ARRAY", the user-defined type name from UDTYPE
                    // is used instead.
                    if (ArrayType == "ARRAY")
                        ArrayType = Utilities.GetChildNodeToString(pNode, "UDTYPE");


                    node = pNode.SelectSingleNode("DATATYPE_LENGTH");

                    if (node == null)
                    {
                        node = pNode.SelectSingleNode("datatype_length");
                    }

                    if (node != null)
                    {
                        Length = Convert.ToInt32(node.InnerXml);
                    }

                    node = null;
                    node = pNode.SelectSingleNode("DATATYPE_SCALE");

                    if (node == null)
                    {
                        node = pNode.SelectSingleNode("datatype_scale");
                    }

                    if (node != null)
                    {
                        Scale = Convert.ToInt32(node.InnerXml);
                    }
                }
            }

            Name = Utilities.GetChildNodeToString(pNode, "PARMNAME");

            if (Name == null)
                Name = Utilities.GetChildNodeToString(pNode, "parmname");

            // If neither PARMNAME nor parmname is present, Name is null before formatting.
            Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);

            string strTmp = Utilities.GetChildNodeToString(pNode, "PARM_MODE");
            if (strTmp != null)
            {
                strTmp = strTmp.ToUpperInvariant();
                // "P" maps to IN and "O" maps to OUT. Any other value becomes INOUT. If PARM_MODE
                // is absent, Mode keeps its previous value.
                if ((strTmp.Equals("IN")) || (strTmp.Equals("P")))
                {
                    Mode = ParamMode.IN;
                }
                else if ((strTmp.Equals("OUT")) || (strTmp.Equals("O")))
                {
                    Mode = ParamMode.OUT;
                }
                else
                {
                    Mode = ParamMode.INOUT;
                }
            }

            // If the upper-case ORDINAL lookup yields 0, the lower-case element is tried next.
            ColNo = int.Parse(Utilities.GetChildNodeToInt(pNode, "ORDINAL"));
            if (ColNo == 0)
                ColNo = int.Parse(Utilities.GetChildNodeToInt(pNode, "ordinal"));

            node = null;
            node = pNode.SelectSingleNode("UDSCHEMA");
            if (node != null)
            {
                DataTypeSchema = SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml);
            }
            node = null;



            // Non-array parameters get their type, length and scale from TYPENAME, LENGTH and
            // SCALE. Array parameters already set these from SOURCETYPE and the DATATYPE_
            // elements.
            if (!isArrayType)
            {
                strTmp = Utilities.GetChildNodeToString(pNode, "TYPENAME");

                if (strTmp == null)
                    strTmp = Utilities.GetChildNodeToString(pNode, "typename");

                strTmp = fixDataTypeString(strTmp);

                DataType = strTmp;

                node = pNode.SelectSingleNode("LENGTH");
                if (node == null)
                    node = pNode.SelectSingleNode("length");

                if (node != null)
                {
                    Length = Convert.ToInt32(node.InnerXml);


                }

                node = null;
                node = pNode.SelectSingleNode("SCALE");
                if (node == null)
                    node = pNode.SelectSingleNode("scale");


                // For timestamp with time zone, the catalog SCALE value is the fractional-second
                // precision, so it goes to Precision rather than Scale.
                if (DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE) || DataType.ToUpperInvariant().Equals("TIMESTAMPWITHTIMEZONE") ||
                    DataType.ToUpperInvariant().Equals("TIMESTZ"))
                {
                    if (node != null)
                        Precision = Convert.ToInt32(node.InnerXml);
                }
                else
                {
                    if (node != null)
                        Scale = Convert.ToInt32(node.InnerXml);
                }
            }

            node = null;

            node = pNode.SelectSingleNode("COMMENT");

            string strCol;

            if ((node != null) && node.InnerXml.Trim().Length > 0)
            {
                strCol = node.InnerXml;
                // Special characters are cleaned up before the comment is stored. Whitespace-only
                // comments are not stored at all.
                UIUtilities.CleanupSpecialChars(ref strCol);
                Comment = strCol;

            }

            node = null;
            node = pNode.SelectSingleNode("ISBINARYDATA");
            if (node != null)
            {
                // This must run after DataType is set, because the binary rule depends on the
                // type.
                IsBinaryData = GetIsBinaryData(DataType, node.InnerXml);
            }

            node = null;
            bool skipScale = false;
            node = pNode.SelectSingleNode("PRECISION");



            if (node != null && node.InnerXml.Length > 0)
            {
                // REAL and DOUBLE ignore PRECISION. skipScale stays false for them.
                if (!(DataType.ToUpperInvariant().Equals("REAL") || DataType.ToUpperInvariant().Equals("DOUBLE")))
                {
                    Precision = Convert.ToInt32(node.InnerXml);


                    skipScale = true;
                }
            }
            else
            {
                // SelectSingleNode returns null when TYPENAME or SOURCETYPE is missing. The
                // resulting exception is swallowed, which skips the scale-to-precision move.
                try
                {
                    if (pNode.SelectSingleNode("TYPENAME").InnerText.ToString().ToUpperInvariant()
                        == "TIMESTAMP" || pNode.SelectSingleNode("TYPENAME").InnerText.ToString().ToUpperInvariant()
                        == "TIMESTMP")
                    {
                        // A plain TIMESTAMP reports its fractional digits as scale. Scale 6
                        // becomes Precision 6 and Scale 0.
                        if (Scale > 0)
                        {
                            Precision = Scale;
                            skipScale = true;
                            Scale = 0;
                        }
                    }

                    // Array timestamps are recognised by SOURCETYPE, because for arrays TYPENAME
                    // holds the array type name.
                    if (isArrayType && ArraySize > 0 && pNode.SelectSingleNode("SOURCETYPE").InnerText.ToString().ToUpperInvariant()
                               == "TIMESTAMP" == true && Scale > 0)
                    {
                        Precision = Scale;
                        skipScale = true;
                        Scale = 0;
                    }

                }
                catch
                {
                }

            }

            node = null;
            node = pNode.SelectSingleNode("UNITS");

            if (node != null)
            {
                Units = node.InnerXml;
            }


            // Without a usable PRECISION, decimal-like types take their precision from the length.
            // Length 10 gives Precision 10.
            if (!skipScale)
            {
                if (DataType.Equals(VSDataType.SQL_TYPE_DECIMAL) || DataType.Equals(VSDataType.SQL_TYPE_FLOAT) || DataType.Equals(VSDataType.SQL_TYPE_NUMERIC))
                {
                    Precision = Length;

                    if (!isArrayType)
                    {
                        node = null;
                        node = pNode.SelectSingleNode("SCALE");
                        if (node == null)
                            node = pNode.SelectSingleNode("scale");

                        if (node != null)
                            Scale = Convert.ToInt32(node.InnerXml);
                    }
                }


            }
            else
            {
                // Integer types carry no precision or scale, even when the catalog supplies a
                // PRECISION.
                if (DataType.Equals(VSDataType.SQL_TYPE_INTEGER) || DataType.Equals(VSDataType.SQL_TYPE_SMALLINIT) || DataType.Equals(VSDataType.SQL_TYPE_BIGINT))
                {
                    Precision = 0;
                    Scale = 0;
                }

                if (DataType.Equals(VSDataType.SQL_TYPE_DECIMAL) || DataType.Equals(VSDataType.SQL_TYPE_FLOAT) || DataType.Equals(VSDataType.SQL_TYPE_NUMERIC))
                {
                    // Length mirrors Precision so both read the same for decimal-like types.
                    // Precision 12 gives Length 12.
                    Length = Precision;

                    if (!isArrayType)
                    {
                        node = null;
                        node = pNode.SelectSingleNode("SCALE");
                        if (node == null)
                            node = pNode.SelectSingleNode("scale");

                        if (node != null)
                            Scale = Convert.ToInt32(node.InnerXml);
                    }
                }
            }


            node = null;
            node = pNode.SelectSingleNode("DEFAULT");

            // The emptiness check uses InnerXml, but the stored value is InnerText. The
            // DefaultValue setter turns blank text into null.
            if ((node != null) && node.InnerXml.Trim().Length > 0)
            {
                DefaultValue = node.InnerText;



            }
        }


        private string fixDataTypeString(string dt)
        {
            string str = dt;

            // A null or empty type is returned unchanged.
            if (dt == null || dt.Length == 0)
                return str;

            if (string.Compare(dt.Trim(), "DOUBLE-BYTE CHARACTER LARGE OBJECT", true) == 0)
                str = "DBCLOB";
            else if (string.Compare(dt.Trim(), "CHARACTER LARGE OBJECT", true) == 0)
                str = "CLOB";
            else if (string.Compare(dt.Trim(), "BINARY LARGE OBJECT", true) == 0)
                str = "BLOB";
            else if (string.Compare(dt.Trim(), "GRAPHIC VARYING", true) == 0)
                str = "VARGRAPHIC";
            else if (string.Compare(dt.Trim(), "BINARY VARYING", true) == 0)
                str = VSDataType.SQL_TYPE_VARBINARY;
            else if (VsConnInst.DataConn.DbPlatformName.Equals("IDS"))
            {
                // For IDS, a type string that begins with an inout or out keyword has that keyword
                // removed, so "out integer" becomes "integer". Only the all-lower and all-upper
                // spellings are removed.
                if (str.ToLowerInvariant().IndexOf("inout") == 0)
                {
                    str = str.Replace("inout", "").Trim();
                    str = str.Replace("INOUT", "").Trim();
                }
                else if (str.ToLowerInvariant().IndexOf("out") == 0)
                {
                    str = str.Replace("out", "").Trim();
                    str = str.Replace("OUT", "").Trim();
                }

            }
            return str;
        }

        public bool GetIsBinaryData(string dataType, string str)
        {
            if (str == null || str.Length == 0)
                return false;

            try
            {
                int iVal = Convert.ToInt32(str);
                if (
                    ((string.Compare(dataType, VSDataType.SQL_TYPE_CHAR, true) == 0) ||
                    (string.Compare(dataType, VSDataType.SQL_TYPE_CHARACTER, true) == 0) ||
                    (string.Compare(dataType, VSDataType.SQL_TYPE_VARCHAR, true) == 0) ||
                    (string.Compare(dataType, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0) ||
                    (string.Compare(dataType, VSDataType.SQL_TYPE_LONGVARCHAR_NOSPACE, true) == 0)))
                {
                    // For character types, a code of 0, -2 or -3 marks binary data. Non-numeric
                    // text falls through to the "B" check, and "B" marks binary data for any type.
                    if (iVal == 0) return true;
                    else if ((iVal == (-2)) || (iVal == (-3))) return true;
                }
            }
            catch
            {
            }

            if (string.Compare(str, "B", true) == 0)
                return true;

            return false;

        }

        public bool GetBoolValue(string str)
        {
            if (str == null || str.Length == 0)
                return false;

            // Only "Y" or "YES" count as true, ignoring case. Empty or null text is false.
            if ((string.Compare(str.ToUpperInvariant(), "Y", true) == 0) || (string.Compare(str.ToUpperInvariant(), "YES", true) == 0))
                return true;

            return false;
        }




    }
}
