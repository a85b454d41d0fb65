/*
 * Adds two zSeries-only settings to the stored-procedure parameter property sheet: the character
 * subtype and the encoding scheme. Each property reads and writes flags on the parameter's data
 * type object through m_sp. The two registration and lookup hooks tie these properties into the
 * base class. One registers both property names as commands. The other supplies the fixed choice
 * lists when the base class asks for a dropdown by its localized label.
 */
using System;
using System.ComponentModel;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class SPPARAMOS390Properties : SPParamPropertiesDB2
    {
        #region SpParamPropertiesDB2 Methods 

        /// <summary>
        /// Localized choices for the subtype dropdown. The strings are loaded once, when the class
        /// is first used.
        /// </summary>
        private static string[] m_charSubTypeArray = { CNLS.loadString("CHAR_NO_SUBTYPE"),
		                                                         CNLS.loadString("CHAR_FOR_MIXED_DATA"),
                                                                 CNLS.loadString("CHAR_FOR_SBCS_DATA"),
                                                                 CNLS.loadString("CHAR_FOR_BIT_DATA")};

        /// <summary>
        /// Choices for the encoding dropdown, returned as they are.
        /// </summary>
        private static string[] m_encodingArray = {VSDataType.ENCODING_DEFAULT, 
                                                    VSDataType.ENCODING_EBCDIC, 
                                                    VSDataType.ENCODING_ASCII}; 
        public SPPARAMOS390Properties(VSConnection vsConn)
            : base(vsConn)
        {
        }

         public SPPARAMOS390Properties(Parameter param)
            : base(param)
        {
        }

        /// <summary>
        /// The getter checks the flags in a fixed order: no subtype, mixed, SBCS, then bit. If
        /// several flags are true, the first one in that order wins. If none is true, the getter
        /// reports no subtype.
        /// </summary>
        [Category("SPPARAM_WGT_GENERAL")]        
        [DisplayName("SPPARAM_SUB_CHAR_DTYPE")]
        [Description("SPPARAM_SUB_CHAR_DTYPE_DESC")]
        [TypeConverterAttribute(typeof(PropertyList))]
        public string SubCharDtpe
        {
            get
            {
                if (m_sp.Dtype.DataTypeObject.NoCharSubType)
                    return VSDataType.CHAR_NO_SUBTYPE;
                else if (m_sp.Dtype.DataTypeObject.ForMixedData)
                    return VSDataType.CHAR_FOR_MIXED_DATA;
                else if (m_sp.Dtype.DataTypeObject.ForSBCSData)
                    return VSDataType.CHAR_FOR_SBCS_DATA;
                else if (m_sp.Dtype.DataTypeObject.ForBitData)
                    return VSDataType.CHAR_FOR_BIT_DATA;

                return VSDataType.CHAR_NO_SUBTYPE;
            }
            set
            {
                // A null value is treated as a request for no subtype.
                if (value == null)
                    value = VSDataType.CHAR_NO_SUBTYPE;

                // Only the matching flag is set to true, and no other flag is touched here. Any
                // unrecognized value falls through to the final else and sets NoCharSubType.
                if (value.Equals(VSDataType.CHAR_NO_SUBTYPE))
                {
                    m_sp.Dtype.DataTypeObject.NoCharSubType = true;					
                }
                else if (value.Equals(VSDataType.CHAR_FOR_MIXED_DATA))
                {
                    m_sp.Dtype.DataTypeObject.ForMixedData = true;
                }
                else if (value.Equals(VSDataType.CHAR_FOR_SBCS_DATA))
                {
                    m_sp.Dtype.DataTypeObject.ForSBCSData = true;
                }
                else if (value.Equals(VSDataType.CHAR_FOR_BIT_DATA))
                {
                    m_sp.Dtype.DataTypeObject.ForBitData = true;
                }
                else
                    m_sp.Dtype.DataTypeObject.NoCharSubType = true;
            }
        }
        
        /// <summary>
        /// The property is matched against its localized display name, not the C# property name. A
        /// label such as the subtype label returns the subtype array. Any label other than the two
        /// handled here returns null.
        /// </summary>
        protected override object CheckWithTheSubClass(string whichProp)       
        {
            if (whichProp.Equals(CNLS.loadString("SPPARAM_SUB_CHAR_DTYPE")))
            {
                return m_charSubTypeArray;
            }
            if (whichProp.Equals(CNLS.loadString("SPPARAM_ENCODING_SCHEMA")))
            {
                return m_encodingArray;
            }
            return null;
        }

        /// <summary>
        /// These names must match the property names declared in this class, including the spelling
        /// SubCharDtpe.
        /// </summary>
        protected override void AddSubClassPropertyCommands()
        {
            base.PropertyCommands.Add(new PropertyCommand("SubCharDtpe", true, false));
            base.PropertyCommands.Add(new PropertyCommand("EncodingSchema", true, false));
        }       

        /// <summary>
        /// The getter checks default first, then EBCDIC, then ASCII, and falls back to default if
        /// no flag is set.
        /// </summary>
        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("SPPARAM_ENCODING_SCHEMA")]
        [Description("SPPARAM_ENCODING_SCHEMA_DESC")]
        [TypeConverterAttribute(typeof(PropertyList))]
        public string EncodingSchema
        {
            get
            {
                if (m_sp.Dtype.DataTypeObject.DefaultSchema)
                    return VSDataType.ENCODING_DEFAULT;
                else if (m_sp.Dtype.DataTypeObject.EBCDICSchema)
                    return VSDataType.ENCODING_EBCDIC;
                else if (m_sp.Dtype.DataTypeObject.ASCIISchema)
                    return VSDataType.ENCODING_ASCII;

                return VSDataType.ENCODING_DEFAULT;
            }
            set
            {
                // A null value becomes the default scheme. Any value that is neither EBCDIC nor
                // ASCII also ends in the final else and sets DefaultSchema.
                if (value == null)
                    value = VSDataType.ENCODING_DEFAULT.ToString();

                if (value.Equals(VSDataType.ENCODING_EBCDIC))
                {
                    m_sp.Dtype.DataTypeObject.EBCDICSchema= true;
                }
                else if (value.Equals(VSDataType.ENCODING_ASCII))
                {
                    m_sp.Dtype.DataTypeObject.ASCIISchema= true;
                }
                else 
                {
                    m_sp.Dtype.DataTypeObject.DefaultSchema= true;
                }
            }
        }
        #endregion SpParamPropertiesOS390 methods
    }
}
