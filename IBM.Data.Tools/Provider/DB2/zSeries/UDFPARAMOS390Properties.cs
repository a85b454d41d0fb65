/*
 * Serves two drop-down properties of a mainframe function parameter, the character subtype and the
 * encoding scheme, and keeps both as boolean flags on m_sp.Dtype.DataTypeObject. Each getter
 * checks its flags in a fixed order and falls back to a default. Each setter turns the chosen
 * string into one flag. CheckWithTheSubClass gives the property grid each property's choice list,
 * matched by localized display name, and AddSubClassPropertyCommands registers both properties by
 * name.
 */
using System;
using System.ComponentModel;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;


namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	public class UDFPARAMOS390Properties : UDFParamPropertiesDB2
	{
        /// <summary>
        /// The subtype choices are localized once, when the type is first used, and all instances
        /// share them; the encoding choices are the VSDataType constants as they are.
        /// </summary>
        private static string[] m_charSubTypeArray = { CNLS.loadString("CHAR_NO_SUBTYPE"), CNLS.loadString("CHAR_FOR_MIXED_DATA"), CNLS.loadString("CHAR_FOR_SBCS_DATA"), CNLS.loadString("CHAR_FOR_BIT_DATA") };
        private static string[] m_encodingArray = { VSDataType.ENCODING_DEFAULT, VSDataType.ENCODING_EBCDIC, VSDataType.ENCODING_ASCII };

		public UDFPARAMOS390Properties(VSConnection vsConn) : base(vsConn)
		{ 
		}
		
        public UDFPARAMOS390Properties(Parameter param)
            : base(param)
        {
        }

        #region SubCharType
        /// <summary>
        /// The DisplayName key is the one CheckWithTheSubClass localizes and compares, so changing
        /// it here also requires changing it there, or this property loses its choice list.
        /// </summary>
        [CategoryAttribute("UDFPARAM_WGT_GENERAL"), TypeConverter(typeof(PropertyList)), DescriptionAttribute("UDFPARAM_CHAR_SUBTYPE_DESC"), DisplayName("UDFPARAM_CHAR_SUBTYPE")]
        public string SubCharDtpe
        {
            get
            {
                // When several flags are true, the first match in this order wins: no subtype,
                // mixed, SBCS, bit data; with no flag set, no subtype is reported.
                if (m_sp.Dtype.DataTypeObject.NoCharSubType)
                    return VSDataType.CHAR_NO_SUBTYPE;
                else if (m_sp.Dtype.DataTypeObject.ForMixedData)
                    return VSDataType.CHAR_FOR_MIXED_DATA;
                else if (m_sp.Dtype.DataTypeObject.ForSBCSData)
                    return VSDataType.CHAR_FOR_SBCS_DATA;
                else if (m_sp.Dtype.DataTypeObject.ForBitData)
                    return VSDataType.CHAR_FOR_BIT_DATA;
                else
                    return VSDataType.CHAR_NO_SUBTYPE;
            }
            set
            {   //reset the setting
                // Null is turned into no subtype, and any unrecognized text, such as "XYZ", also
                // reaches the final branch that sets NoCharSubType.
                if (value == null)
                    value = VSDataType.CHAR_NO_SUBTYPE;
                if (value.Equals(VSDataType.CHAR_NO_SUBTYPE))
                    m_sp.Dtype.DataTypeObject.NoCharSubType = true;
                else if (value.Equals(VSDataType.CHAR_FOR_MIXED_DATA))
                    m_sp.Dtype.DataTypeObject.ForMixedData = true;
                else if (value.Equals(VSDataType.CHAR_FOR_SBCS_DATA))
                    m_sp.Dtype.DataTypeObject.ForSBCSData = true;
                else if (value.Equals(VSDataType.CHAR_FOR_BIT_DATA))
                    m_sp.Dtype.DataTypeObject.ForBitData = true;
                else    
                    m_sp.Dtype.DataTypeObject.NoCharSubType = true;
            }
        }
        
        #endregion


		//Check property commands to see if any of the subproperties of the zSeries type
		//need to override the PropertyList method for getting the collection
        protected override object CheckWithTheSubClass(string whichProp)
        {
            // whichProp is compared with the localized display name, not the property name, so
            // "SubCharDtpe" would not match; every other property gets null.
            if (whichProp.Equals(CNLS.loadString("UDFPARAM_CHAR_SUBTYPE")))
                return m_charSubTypeArray;
            if (whichProp.Equals(CNLS.loadString("UDFPARAM_ENCODING_SCHEMA")))
                return m_encodingArray;
            return null;
        }

        //Override parent's method to set specific properties for this object
        protected override void AddSubClassPropertyCommands()
        {
            // These strings must match the names of the SubCharDtpe and EncodingSchema properties
            // declared in this class.
            PropertyCommands.Add(new PropertyCommand("SubCharDtpe", true, false));
            PropertyCommands.Add(new PropertyCommand("EncodingSchema", true, false));
        }


        #region EncodingSchema
        [TypeConverter(typeof(PropertyList)), DisplayName("UDFPARAM_ENCODING_SCHEMA"), CategoryAttribute("UDFPARAM_WGT_GENERAL"), DescriptionAttribute("UDFPARAM_ENCODING_SCHEMA_DESC")]
        public string EncodingSchema
        {
            get
            {
                // The default flag is checked first, then EBCDIC and ASCII; when no flag is set,
                // the default encoding is reported.
                if (m_sp.Dtype.DataTypeObject.DefaultSchema)
                    return VSDataType.ENCODING_DEFAULT;
                else if ( m_sp.Dtype.DataTypeObject.EBCDICSchema)
                    return VSDataType.ENCODING_EBCDIC;
                else if (m_sp.Dtype.DataTypeObject.ASCIISchema)
                    return VSDataType.ENCODING_ASCII;
                else return VSDataType.ENCODING_DEFAULT;
            }
            set
            {   //reset the setting
                // Null becomes ENCODING_DEFAULT, which has no branch of its own and, like any
                // unrecognized value, reaches the else that sets DefaultSchema.
                if (value == null)
                    value = VSDataType.ENCODING_DEFAULT.ToString();
                if (value.Equals(VSDataType.ENCODING_EBCDIC))
                    m_sp.Dtype.DataTypeObject.EBCDICSchema = true;
                else if (value.Equals(VSDataType.ENCODING_ASCII))
                    m_sp.Dtype.DataTypeObject.ASCIISchema = true;
                else
                    m_sp.Dtype.DataTypeObject.DefaultSchema = true;
            }
        }
        #endregion
    }
}
