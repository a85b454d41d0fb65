using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;

using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// This class supplies a cover for the formal data type class (IBMDB2DataType) so that if the data
    /// type is changed, the formal data type class can also be changed.  To notify the owner of the
    /// wrapper when the data type is changed, an event called OnDataTypeChange is supplied.
    /// </summary>
    public class IBMDB2TypeWrapper
    {

       /// <summary>
      	/// Delegate for notifying the owner when the Type for the data type is changed.
       	/// </summary>
        public delegate IBMDB2DataType NotifyOfDtypeChangedDelegate(object sender,string  newDataType);

        /// <summary>
      	/// Event for the class.  Will notify owner's of the Type is changed.
       	/// </summary>
        public event NotifyOfDtypeChangedDelegate OnDataTypeChange = null;

        /// <summary>
      	/// Supply the formal data type class so that it can be access through this class.
       	/// </summary>
        public IBMDB2DataType m_db2Type = null;
		
		/// <summary>
		/// Supply an empty constructor.
		/// </summary>
		public IBMDB2TypeWrapper()
		{
			// The factory is called with null rather than leaving the field empty, because every
			// property below reads m_db2Type without a null check.
			m_db2Type = IBMDB2DataType.ClassFactory(null);
		}

		/// <summary>
		/// Supply a string representation of the type.
		/// </summary>
		/// <param name="type">The type for this instance</param>
		public IBMDB2TypeWrapper(string type)
		{
			m_db2Type = IBMDB2DataType.ClassFactory(type);
		}

		/// <summary>
		/// The IBM DB2 data type we are wrapping.
		/// </summary>
		public string Type
		{
			get{return m_db2Type.Type; }
			set
			{
			    // The value is copied before the event is raised so the same string reaches either
			    // the handler or the factory.
			    String tmp = value;
                if (OnDataTypeChange != null)
                {
                    // When a handler is attached, the handler alone supplies the new type object
                    // and the class factory is never called; whatever the handler returns becomes
                    // the wrapped type, so a handler that returns null makes every other property
                    // of the wrapper fail.
                    m_db2Type = OnDataTypeChange(this, tmp);
                    return;
                }
                m_db2Type = IBMDB2DataType.ClassFactory(tmp);
			}
		}

		/// <summary>
		/// Flag that indicates if this data type is for bit data.
		/// </summary>
		public bool ForBitData
		{
			get{return m_db2Type.ForBitData;}
  			set{ m_db2Type.ForBitData = value; }
		}
		
		/// <summary>
		/// Flag that indicates if this data type can be used for mixed data.
		/// </summary>
		public bool ForMixedData
		{
			get{return m_db2Type.ForMixedData;}
  			set{ m_db2Type.ForMixedData = value; }
		}
		/// <summary>
		/// Flag for containing subtype data CCSID for this data type.
		/// </summary>
		public bool CCSIDSubType
		{
			// CCSIDSubType maps onto the type's CCSID flag, while CCSIDLength holds the numeric
			// value; the XML element named CCSID carries the number, not this flag.
			get{return m_db2Type.CCSID;}
  			set{ m_db2Type.CCSID = value; }
		}
		/// <summary>
		/// Holds the CCSID length of this data type.
		/// </summary>
		public int CCSIDLength
		{
			get{return m_db2Type.CCSIDLength;}
			set{ m_db2Type.CCSIDLength = value; }
		}

		/// <summary>
		/// Flag for allowing only SBCS data.
		/// </summary>
		public bool ForSBCSData
		{
			get{return m_db2Type.ForSBCSData;}
  			set{ m_db2Type.ForSBCSData = value; }
		}

		/// <summary>
		/// String representation of the character subtype.
		/// </summary>
		public string CharSubType
		{
			// Character subtype and encoding schema travel as strings here and are converted by
			// the wrapped type, so the XML loader can assign the raw element text.
			get{return m_db2Type.ToCharSubTypeString();}
  			set{ m_db2Type.StringToCharSubType(value); }
		}

		/// <summary>
		/// A string to represent the encoding schema.
		/// </summary>
		public string EncodingSchema
		{
			get{return m_db2Type.ToEncodingSchemaString();}
			set{ m_db2Type.StringToEncodingSchema(value); }
		}

		/// <summary>
		/// Flag to indicate that this type does not have character setting subtypes.
		/// </summary>
		public bool NoCharSubType
		{
			get{return m_db2Type.NoCharSubType;}
			set{ m_db2Type.NoCharSubType = value; }
		}

		/// <summary>
		/// Flag to indicate that this data type uses the current default encoding schema.
		/// </summary>
		public bool DefaultSchema
		{
			get{return m_db2Type.DefaultSchema;}
			set{ m_db2Type.DefaultSchema = value; }
		}

		/// <summary>
		/// Flag to indicate that this data type uses EBCDIC encoding schema.
		/// </summary>
		public bool EBCDICSchema
		{
			get{return m_db2Type.EBCDICSchema;}
			set{ m_db2Type.EBCDICSchema = value; }
		}

		/// <summary>
		/// Flag to indicate that this data type uses ASCII encoding schema.
		/// </summary>
		public bool ASCIISchema
		{
			get{return m_db2Type.ASCIISchema;}
			set{ m_db2Type.ASCIISchema = value; }
		}

        /// <summary>
      	/// The unit for character subtype.  For example OCTETS.
       	/// </summary>
        public string paramUnit
        {
            get { return m_db2Type.Unit; }
            set { m_db2Type.Unit = value; }
        }
        /// <summary>
      	/// The precision for the data type.  This is only valid for DECIMAL.
       	/// </summary>
		public int paramPrecision
        { 
			get{ return m_db2Type.Precision; }
			set{ m_db2Type.Precision = value; }
        }
        /// <summary>
      	/// The scale for the data type.  This is only valid for DECIMAL.
       	/// </summary>
		public int paramScale
        { 
			get{ return m_db2Type.Scale; }
			set{ m_db2Type.Scale = value; }
        }
 
        /// <summary>
      	/// The length for the type.  For STRING and CHAR's this should be the representation of the length in characters.  For
        /// DBLE's this should be the length in memory.  Currently JDBC does not support the length, but DB2 does so this has been
        /// supplied.
       	/// </summary>
        public int paramLength
        { 
			get{ return m_db2Type.Length; }
			set{ m_db2Type.Length = value; }
        }

        /// <summary>
      	/// The default value for this attribute.
       	/// </summary>
        public string DefaultValue
        {
            get { return m_db2Type.DefaultValue; }
            set { m_db2Type.DefaultValue = value; }
        }

        /// <summary>
      	/// Flag to validate the length for this data type.
       	/// </summary>
        public bool ValidateLength(int length)
        {
            // Only asks the wrapped type; the length stored in paramLength is not changed by this
            // call.
            return m_db2Type.ValidateLength(length);
        }

		/// <summary>
		/// The list of data types that this data type can be converted to.
		/// </summary>
		public SortedList CompatibleDataTypes
		{
			get{return m_db2Type.CompatibleDataTypes;}
		}

		/// <summary>
		/// The list of data types that this data type can be converted to.
		/// </summary>
		public SortedList PromotionalDataTypes
		{
			get{return m_db2Type.PromotionalDataTypes;}
		}
		
		/// <summary>
		/// Current data type is always CHAR
		/// Create a list of data types that are promoted into this data type
		/// </summary>
		public SortedList MakeTheDtypeCompatibleWithAll()
		{
			return m_db2Type.MakeTheDtypeCompatibleWithAll();
		}
		
		/// <summary>
		/// Current data type is always promotable to CHAR
		/// </summary>
		public SortedList MakeTheDtypePromotableToAll()
		{
			return m_db2Type.MakeTheDtypePromotableToAll();
		}

        /// <summary>
        /// Get the ID to display for this type
        /// </summary>
        public string DisplayID
        {
            get
            {
                return m_db2Type.DisplayID;
            }
        }
	}

	/// <summary>
	/// A basic data container class for parameters in a stored procedure.  This is also would work for a method in
    /// a class.
	/// </summary>
	public class IBMDB2Param : IBMDB2TypeWrapper
	{
		/// <summary>
		/// Generated names are this prefix followed by the shared counter, for example VAR1, VAR2.
		/// </summary>
		private const string DEFAULT_PARAMETER_NAME = "VAR";
		
		/// <summary>
		/// Static counter for appending to the default parameter name.
		/// </summary>
		private static int m_paramNameID = 1;
		
        /// <summary>
      	/// The default mode for SPs is IN.
       	/// </summary>
        private static string DEFAULT_SP_PARAM_MODE = CNLS.loadString("PARAM_TYPE_IN");

        /// <summary>
      	/// PARM MODE values for XML, is now DB2 Stored Procedure Builder Format. prior to this, it is the same as parameterdirection.
      	/// </summary>
        public const string PARAM_IN_MODE = "IN";
        /// <summary>
        /// These are the PARM_MODE spellings written to and read from saved XML; the PARAM_MODE_*
        /// values below are the ParameterDirection names that older XML used.
        /// </summary>
        public const string PARAM_OUT_MODE = "OUT";
        public const string PARAM_INOUT_MODE = "INOUT";

        /// <summary>
        /// Flag to indicate that this is an in param.
        /// </summary>
        public static string PARAM_MODE_IN = ParameterDirection.Input.ToString();

		/// <summary>
        /// Flag to indicate that this is an out param.
        /// </summary>
        public static string PARAM_MODE_OUT = ParameterDirection.Output.ToString();

        /// <summary>
        /// Flag to indicate that this is an in/out param.
        /// </summary>
        public static string PARAM_MODE_IN_OUT = ParameterDirection.InputOutput.ToString();

        /// <summary>
        /// Flag to indicate that this is a return value.
        /// </summary>
        public static string PARAM_MODE_RETURN_VALUE = ParameterDirection.ReturnValue.ToString();
		
		/// <summary>
        /// The data type that will be set for all new parameters.
        /// </summary>
        private static string DEFAULT_PARAM_TYPE = "VARCHAR";

		/// <summary>
        /// The FOR BIT DATA attribute set for all parameters.
        /// </summary>
        public static bool DEFAULT_FOR_BIT_DATA = false;

		/// <summary>
		/// The name of this parameter.
		/// </summary>
		private string m_name;
		
		/// <summary>
		/// The may be used to represent a comment from the user about this parameter.
		/// </summary>
		private string m_comment;
		
		/// <summary>
		/// The mode of the this parameter.
		/// </summary>
		private string m_mode;

        /// <summary>
        /// flag that determines if the parameter is nullable.  This is intended for columns and fields, not sp
        /// parameters however it may make sense to allow for stubbing purposes.
        /// </summary>
        public bool Nullable = true;

		/// <summary>
		/// PARM MODE format is now DB2 Stored Procedure Builder Format
		/// </summary>
		private string m_xmlParamMode;
		
		/// <summary>
		/// Many parameters can be defined for any given procedure.  This instance var is used to store the position it is 
		/// placed in the formalized list of parameters to the procedure.
		/// </summary>
		private int m_orderPosition;
		
		/// <summary>
		/// The value of the parameter.
		/// </summary>
		private string m_paramValue;
		
		/// <summary>
		/// The Origin of the parameter is where it came from.  A given parameter may be referenced or used by more than one SQL.
		/// </summary>
		private SortedList m_origin;
		
		public IBMDB2Param()
		{
			initializeParam(null);
		}

        public IBMDB2Param(string name)
        {
            initializeParam(name);
        }

		/// <summary>
		/// Create a parameter by the given name that can be used only in the see sql statement.
		/// If a null origin is supplied the parameter origin will be null.
		/// </summary>
		public IBMDB2Param(string name, string origin)
		{
			// The parameter registers itself under the SQL name, so a SortedList rejects a second
			// Add of the same origin.
			initializeParam(name);
			if (origin != null)
				m_origin.Add(origin, this);
		}
		
		/// <summary>
		/// Convert to one of the PARM MODES that DB2 Stored Procedure Builder expects. This only applies to saved
        /// XML.
		/// </summary>
		/// <param name="mode">mode represented in a Visual Data Tools way or a Stored Procedure Builder way</param>
		/// <returns>String representation for DB2 Stored Procedure Builder XML PARM MODE</returns>
		public static string ConvertToSpModeFormat(string mode)
		{
			// Accepts either the ParameterDirection name or either localized label for each mode;
			// anything else, including the return value mode, passes through unchanged. A null
			// mode throws here.
			if(mode.Equals(PARAM_MODE_IN) || mode.Equals(CNLS.loadString("PARAM_TYPE_IN"))
			   || mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_IN")))
				return PARAM_IN_MODE;
			else if(mode.Equals(PARAM_MODE_IN_OUT) || mode.Equals(CNLS.loadString("PARAM_TYPE_IN_OUT"))
				    || mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_IN_OUT")))
				return PARAM_INOUT_MODE;
			else if(mode.Equals(PARAM_MODE_OUT) || mode.Equals(CNLS.loadString("PARAM_TYPE_OUT"))
					|| mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_OUT")))
				return PARAM_OUT_MODE;
            else //For return type, keep it as it is.
                return mode;
		}

		/// <summary>
		/// Common method to be used by constructor.
		/// </summary>
		/// <param name="name">The name of this param</param>
		private void initializeParam(string name)
		{
			// Both paths go through the identifier formatter so generated and supplied names are
			// stored in the same form.
			if (name == null)
			{
				// GetAParamName provides a way for each subclass to have its own
				// unique new param name.
				m_name = SQLIdentifierFormatter.FormatUserIdentifier(GetAParamName());
			}
			else
			{
				m_name = SQLIdentifierFormatter.FormatUserIdentifier(name);
			}
			m_comment = null;
			// Setting paramMode through its property also sets ParamXMLMode, which the XML writer
			// relies on.
			paramMode = DefaultParameterMode;
			// Assigning Type goes through the wrapper setter, so a subscribed OnDataTypeChange
			// handler would see this call; it replaces the type object built by the base
			// constructor.
			Type = DEFAULT_PARAM_TYPE;

			// ForBitData is set after Type because the flag lives on the type object, and
			// replacing the type would discard an earlier value.
			ForBitData = DEFAULT_FOR_BIT_DATA;
			
			m_orderPosition = 0;
			paramValue = null;
			m_origin = new SortedList();

            Nullable = true;
		}

		/// <summary>
		/// The origin data object containing a list of SQL statemtns that use this parameter.
		/// </summary>
		public SortedList Origin
		{
			get{return m_origin;}
		}
		
		/// <summary>
		/// This method returns the strings holding the list of SQL statements that reference
		/// this parameter.
		/// </summary>
		public string[] OKToDelete()
		{
			// Returns null rather than an empty array when no SQL statement references the
			// parameter, so callers must check for null.
			if (m_origin == null || m_origin.Count == 0)
				return null;
			string [] names = new string[m_origin.Count];
			IEnumerator enu = m_origin.Keys.GetEnumerator();
			int i = 0;
			while (enu.MoveNext())
			{
				string sqlName = (string)enu.Current;
				names[i++] = sqlName;
			}
			return names;
		}
		
		/// <summary>
		/// Remove an item from the origin attr.
		/// </summary>
		/// <param name="sql">The sql name to</param>
		/// <returns>The item removed from the list</returns>
		public string RemoveFromOrigin(string sql)
		{
			if (!m_origin.Contains(sql))
				return null;
			m_origin.Remove(sql);
			return sql;
		}

		/// <summary>
        /// When the SQL names actually equate to the same SQL statement, but different.  This fools
        /// the object into thinking they are different.  This method will remove the old type and add
        /// the new one.
		/// </summary>
		/// <param name="oldSQL">old key</param>
        /// <param name="newSQL">new key</param>
		public void ReplaceOriginEntry(string oldSQL, string newSQL)
		{
			// The new key is added only when the old one was present, so a rename of an unknown
			// key leaves the list unchanged.
			if (RemoveFromOrigin(oldSQL) == null)
				return;
			m_origin.Add(newSQL, this);			
		}

		/// <summary>
        /// The position within the list of parameters for this param.
		/// </summary>
		public int paramOrderPosition
		{
			get{return m_orderPosition;}
			set{m_orderPosition = value;}
		}

        /// <summary>
      	/// For SPs the parameter mode is IN.
       	/// </summary>
		protected virtual string  DefaultParameterMode
		{
			get{return DEFAULT_SP_PARAM_MODE;}
		}
		
		/// <summary>
		/// The value of the parameter.
		/// </summary>
		public virtual string  paramValue
		{
			get{return m_paramValue;}
			set{m_paramValue = value;}
		}
		
		/// <summary>
        /// The mode of this parameter.  The expected acceptable types are IN, OUT and IN OUT.
		/// </summary>
		public virtual string  paramMode
		{
			get{return m_mode;}
			set  
			{
				// An empty or blank mode falls back to the localized IN label.
				if (value==null || (value.Trim()).Equals(""))
				{
					value = CNLS.loadString("NMP_PARAM_TYPE_IN");
				}
				m_mode = value;
				// ParamXMLMode is updated only for recognized labels; an unrecognized mode keeps
				// the previous ParamXMLMode.
				if(m_mode.Equals(CNLS.loadString("PARAM_TYPE_IN"))
				   || m_mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_IN")))
					ParamXMLMode = PARAM_IN_MODE;
				else if(m_mode.Equals(CNLS.loadString("PARAM_TYPE_IN_OUT")) 
					    || m_mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_IN_OUT")))
					ParamXMLMode = PARAM_INOUT_MODE;
				else if(m_mode.Equals(CNLS.loadString("PARAM_TYPE_OUT"))
					    || m_mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_OUT")))
					ParamXMLMode = PARAM_OUT_MODE;
				else if(m_mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_RETURN_VALUE")))
					ParamXMLMode = PARAM_MODE_RETURN_VALUE;
			}
		}

        /// <summary>
      	/// XML can be in DB2 Stored Procedure Builder format.
       	/// </summary>
		public string ParamXMLMode
		{
			get{return m_xmlParamMode;}
			set{m_xmlParamMode = value;}
		}

		/// <summary>
        /// An comment string for this parameter.
		/// </summary>
        public string paramComment
        { 
			get{ return m_comment; }
			set { m_comment = value; }
        }


        /// <summary>
        /// The name for this parameter.
        /// </summary>
        public string paramName
        {
            get
            {
                return m_name;
            }
            set
            {
                // An empty or blank name is replaced by a generated one, which also advances the
                // shared counter.
                if (value == null || (value.Trim()).Equals(""))
                {
                    value = GetAParamName();
                }
                m_name = SQLIdentifierFormatter.FormatUserIdentifier(value);
            }
        }

        protected virtual string DefaultParameterName
        {
            get { return DEFAULT_PARAMETER_NAME; }
        }

        /// <summary>
        /// get a parameter name for param.  This is used internally by default and
        /// can also be called externally to get a default name that will not be
        /// unique.
		/// </summary>
        virtual public string GetAParamName()
        {
            // Each call consumes a number even when the name is not used, so names can skip
            // values, and two instances can still end up with the same name if one is set
            // explicitly.
            string rc = DefaultParameterName + m_paramNameID;
            m_paramNameID++;
            return rc;
        }

        /// <summary>
        /// Get a string representation of this parameter.
        /// </summary>
        public string ToXML()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StringWriter sw = new System.IO.StringWriter(sb);
            XmlTextWriter tw = new XmlTextWriter(sw);
            ToXML(tw);
            // The text is read before Close; StringWriter already holds everything written, so the
            // order does not lose output.
            string xmltext = sb.ToString();
            tw.Close();
            return xmltext;
        }

		/// <summary>
        /// Construct the object based on an XML node.
        /// <br>
        /// The node.selectSingleNode will not throw an exception if the child doesn't exist.
        /// instead, it returns null.  Every child is checked to see if it exists.
		/// </summary>
		public IBMDB2Param(XmlNode node)
		{
			if (node != null)
			{
				// COLNAME is used when PARMNAME is missing; paramName never yields null here
				// because its setter replaces null with a generated name.
				paramName = SQLIdentifierFormatter.FormatModelIdentifier(utilities.Utilities.GetChildNodeToString(node, "PARMNAME") ?? utilities.Utilities.GetChildNodeToString(node, "COLNAME"));
				if (paramName == null)
                    paramName = SQLIdentifierFormatter.FormatModelIdentifier(utilities.Utilities.GetChildNodeToString(node, "COLNAME"));
                // Type is assigned before length, scale and the rest because assigning it replaces
                // the type object that holds them.
                Type = utilities.Utilities.GetChildNodeToString(node, "TYPENAME");
                string length = utilities.Utilities.GetChildNodeToString(node, "LENGTH");
                string scale = utilities.Utilities.GetChildNodeToString(node, "SCALE");
                string unit = utilities.Utilities.GetChildNodeToString(node, "UNIT");
                string precision = utilities.Utilities.GetChildNodeToString(node, "PRECISION");
                string subtype = utilities.Utilities.GetChildNodeToString(node, "CHARACTER_SUBTYPE");
                string ccsidlength = utilities.Utilities.GetChildNodeToString(node, "CCSID");
                string mode = utilities.Utilities.GetChildNodeToString(node, "PARM_MODE");
                string orderpos = utilities.Utilities.GetChildNodeToString(node, "PARM_ORDER");
				if (orderpos == null)
                    orderpos = utilities.Utilities.GetChildNodeToString(node, "COLNO");

                string comment = utilities.Utilities.GetChildNodeToString(node, "REMARK");
                string encodingSchema = utilities.Utilities.GetChildNodeToString(node, "ENCODING_SCHEMA");
				paramValue = utilities.Utilities.GetChildNodeToString(node, "PARAM_VALUE");
				try
				{
                    // An explicit FOR_BIT_DATA element wins; otherwise the type decides from the
                    // node. Any parse failure clears the flag.
                    if (node.SelectSingleNode("FOR_BIT_DATA".ToString()) != null)
                        ForBitData = Boolean.Parse(utilities.Utilities.GetChildNodeToBool(node, "FOR_BIT_DATA".ToString()));
                    else
                        ForBitData = IBMDB2DataType.CheckForBitDataExistence(node);
				} 
				catch(Exception)
				{
					ForBitData = false;
				}

                if (length != null)
                {
                    // XmlConvert throws on non-numeric text, and unlike FOR_BIT_DATA these
                    // conversions are not caught.
                    paramLength = XmlConvert.ToInt32(length.Trim());
                }
                if (scale != null)
                {
                    paramScale = XmlConvert.ToInt32(scale.Trim());
                }
                if (unit != null)
                { 
                    paramUnit = unit.Trim();
                }
                if (precision != null)
                {
                    paramPrecision = XmlConvert.ToInt32(precision.Trim());
                }
                else
                if (Type.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) || Type.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
                {
                    // With no PRECISION element, DECIMAL and FLOAT take their precision from
                    // LENGTH, for example LENGTH 15 gives precision 15.
                    paramPrecision = paramLength;
                }
                string nullsnode = utilities.Utilities.GetChildNodeToString(node, "NULLS");
                // A missing NULLS element or the value Y means nullable; any other value,
                // including lowercase y, means not nullable.
                if (nullsnode == null ||
                    nullsnode.Equals("Y"))
                {
                    Nullable = true;
                }
                else
                {
                    Nullable = false;
                }
                if (subtype != null)
                {
                    CharSubType = subtype.Trim();
                }
                if (ccsidlength != null)
                {
                    CCSIDLength = XmlConvert.ToInt32(ccsidlength.Trim());
                }
                if (encodingSchema != null)
                {
                    EncodingSchema = encodingSchema.Trim();
                }
                if (mode != null)
                {
                    mode = mode.Trim();
                    // Both the saved keyword and the older ParameterDirection name are accepted;
                    // any unrecognized value is loaded as IN OUT.
                    if (mode.Equals(PARAM_IN_MODE) ||
                        mode.Equals(PARAM_MODE_IN))
                    {
                        paramMode = CNLS.loadString("PARAM_TYPE_IN");
                    }
                    else
                        if (mode.Equals(PARAM_OUT_MODE) ||
                            mode.Equals(PARAM_MODE_OUT))
                    {
                        paramMode = CNLS.loadString("PARAM_TYPE_OUT");
                    }
                    else
                        if (mode.Equals(PARAM_MODE_RETURN_VALUE))
                    {
                        paramMode = CNLS.loadString("NMP_PARAM_TYPE_RETURN_VALUE");
                    }
                    else
                    {
                        paramMode = CNLS.loadString("PARAM_TYPE_IN_OUT");
                    }
                }
                if (orderpos != null)
                {
                    paramOrderPosition = XmlConvert.ToInt32(orderpos.Trim());
                }
                if (comment != null)
                {
                    paramComment = comment.Trim();
                }
			}
			// Origins are not read back from SQL_REFERENCES; a loaded parameter always starts with
			// an empty origin list.
			m_origin = new SortedList();
		}

		/// <summary>
		/// Construct an XML representation holding the SQL information to be stored.
		/// </summary>
		public virtual void ToXML(System.Xml.XmlTextWriter writer)
		{
			writer.WriteStartElement("COLUMN");
			WriteOutTheParamDetailBody(writer);
			writer.WriteEndElement();
		}
		
		/// <summary>
        /// Write out the parameters details that fall between the COLUMN element tags.
		/// </summary>
		public virtual void WriteOutTheParamDetailBody(XmlTextWriter writer)
		{
			writer.WriteElementString("PARMNAME", SQLIdentifierFormatter.ParseUserIdentifier(paramName));
			writer.WriteElementString("TYPENAME", Type);
			// NULLS is written as Y or N from Nullable.
			writer.WriteElementString("NULLS", Nullable ? "Y" : "N");
			writer.WriteElementString("LENGTH", XmlConvert.ToString(paramLength));
			writer.WriteElementString("SCALE", XmlConvert.ToString(paramScale));
			writer.WriteElementString("UNIT", paramUnit);
			writer.WriteElementString("PRECISION", XmlConvert.ToString(paramPrecision));
			writer.WriteElementString("CHARACTER_SUBTYPE", CharSubType);
            writer.WriteElementString("FOR_BIT_DATA".ToString(), ForBitData.ToString());
			writer.WriteElementString("CCSID", XmlConvert.ToString(CCSIDLength));
			//DB2 Stored Procedure Builder XML format
			writer.WriteElementString("PARM_MODE", ParamXMLMode);
			writer.WriteElementString("PARM_ORDER", XmlConvert.ToString(paramOrderPosition));
			writer.WriteElementString("REMARK", paramComment);
			// PARAM_VALUE is written only when set, matching the loader, which leaves paramValue
			// null when the element is absent.
			if(paramValue!=null)
				writer.WriteElementString("PARAM_VALUE", paramValue);
			writer.WriteElementString("ENCODING_SCHEMA", EncodingSchema);

            writer.WriteStartElement("SQL_REFERENCES");
            if (Origin != null)
            {
                IEnumerator enu = Origin.Keys.GetEnumerator();
                while (enu.MoveNext())
                {
                    string sqlname = (string)enu.Current;
                writer.WriteElementString("SQL_NAME", sqlname);
				}
			}
            writer.WriteEndElement();
		}

		/// <summary>
		/// Return the the same thing that IBMDB2Param.GetDB2ParamDecl() returns.  Overrides
		/// the parent.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return GetDB2ParamDecl();
		}
		
		/// <summary>
		/// Get a mode, param and type string
		/// </summary>
		/// <param name="includeMode">Set to true to include the paremeter I/O mode</param>
		/// <param name="tabSeparated">Separate the 3 bits of information using columns as
		/// opposed to blank space.  This can be used for better alignment.
		/// </param>
		public string GetDB2ParamDecl(bool includeMode, bool tabSeparated)
		{
			return GetDB2ParamDecl(includeMode, tabSeparated, false);
		}

		/// <summary>
		/// Get a mode, param and type string
		/// </summary>
		/// <param name="includeMode">Set to true to include the paremeter I/O mode</param>
		/// <param name="tabSeparated">Separate the 3 bits of information using columns as
		/// opposed to blank space.  This can be used for better alignment.
		/// </param>
		/// <param name="forceDB2ModeFormat">Set to true if the SPB format for PARM_MODE is needed, i.e. converted to IN, INOUT, OUT</param>
		public string GetDB2ParamDecl(bool includeMode, bool tabSeparated, bool forceDB2ModeFormat)
		{
			string rc = null;
			if (includeMode)
            {
				// With forceDB2ModeFormat the localized label is replaced by IN, INOUT or OUT, as
				// in DB2 SQL text.
				rc = paramMode;
				if(forceDB2ModeFormat && paramMode != null)
					rc = ConvertToSpModeFormat(paramMode);

                if (tabSeparated)
                    rc += "\t";
                else
                    rc += " ";
				}
			// When includeMode is false rc is still null, and string concatenation treats null as
			// empty, so the result starts with the name.
			rc += paramName;
            if (tabSeparated)
                rc += "\t\t";
            else
                rc += " ";
			rc += m_db2Type.GetFormalDecl(false, false);
			return rc;
		}
		
		/// <summary>
		/// Get a  mode, param and type string.
		/// </summary>
		/// <param name="includeMode">Set to true to include the paremeter I/O mode</param>
		public string GetDB2ParamDecl(bool includeMode)
		{
			return GetDB2ParamDecl(includeMode, true);
		}
		
		/// <summary>
		/// Get param param and type string.
		/// </summary>
		public string GetDB2ParamDecl()
		{
			return GetDB2ParamDecl(true);
		}

		/// <summary>
		/// Construct the data type's declaration only.
		/// </summary>
		/// <param name="excludeExtra">Exclude any extra decl elements.</param>
		/// <param name="includeDefaultValue">Include the default value</param>
		/// <returns></returns>
		public string GetDataTypeFormalDesc(bool excludeExtra, bool includeDefaultValue)
		{
			return m_db2Type.GetFormalDecl(excludeExtra, includeDefaultValue);
		}

		/// <summary>
        /// Return the parameter value converted by the db2 data type.
		/// </summary>
		public object Db2ValueObject
		{
			get
			{
                return m_db2Type.ConvertValue(this.paramValue);
            }
        }
	}
}
