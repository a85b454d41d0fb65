/*
 * Describes the fixed-length character type and the options of its declaration: a character
 * subtype (single-byte, mixed, bit data or a CCSID code page) and an encoding schema (ASCII,
 * EBCDIC or default). The property setters keep each group mutually exclusive. Setting one option
 * true sets the others false through their own setters, while setting an option false touches
 * nothing else, which is also why the setters calling one another never loop. DefaultSchema and
 * NoCharSubType store nothing and are derived from the other flags. The CCSID length is clamped to
 * its allowed range whenever it is assigned through its property.
 */
using System;
using IBM.Data.DB2;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// IBMBitClass is used to describe the type SQL_CHARACTER
    /// </summary>
    public class IBMBitClass : VSDataTypeDB2
    {
        public IBMBitClass ()
        {
            // Subclasses such as IBMDB2Blob run this constructor first and then overwrite the
            // type-specific values.
            m_type = VSDataType.SQL_TYPE_CHARACTER;
            m_length = VSDataType.SQL_DEFAULT_CHARACTER_LENGTH;
            // Assigned through the setter, so a true default also forces the default schema and
            // clears the other subtypes.
            ForBitData = VSDataType.SQL_DEFAULT_FORBITDATA_CHAR;
            // Setting DefaultSchema true clears both ASCIISchema and EBCDICSchema.
            this.DefaultSchema = true;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CHARACTER;
            // Goes through the clamping CCSIDLength setter, so whatever is stored lies between
            // MIN_CCSID_LENGTH and MAX_CCSID_LENGTH.
            CCSIDLength = VSDataType.SQL_NOT_APPLICABLE;
        }

        /// <summary>
        /// Convert native value (string )to the object of this type
        /// </summary>
        /// <param name="val">the data , before the conversion, a string type object</param>
        /// <returns>the data , after conversion, a object reference</returns>
        override  public object ConvertValue(String val)
        {
            // Character values need no conversion, so the input string, null included, is returned
            // unchanged.
            return val;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            String ret;
            // Length 10 gives Type ( 10 ), and the text from GetTheExtraDeclParts, which receives
            // excludeExtra, follows right after the parenthesis.
            ret = Type + " ( " + Length + " )";
            ret += GetTheExtraDeclParts(excludeExtra);
            if (includeDefValue)
                ret += "\tDEFAULT\t" + this.DefaultValue;
            return ret;
        }

        /// <summary>
        /// [isn't Required when set true] ASCIISchema manner for CCSID
        /// </summary>
        override public bool DefaultSchema
        {
            get
            {
                // Default schema means neither ASCII nor EBCDIC is chosen; it is computed from
                // those two rather than stored.
                if (this.ASCIISchema)
                    return false;
                if (this.EBCDICSchema)
                    return false;
                return true;
            }

            set
            {
                // Only true has an effect, clearing both explicit schemas; assigning false leaves
                // them as they are, so DefaultSchema can still read true afterwards.
                if (value)
                {
                    this.ASCIISchema = false;
                    this.EBCDICSchema = false;
                }
            }
        }

        /// <summary>
        /// [Optional but applicable]ASCIISchema manner for CCSID
        /// </summary>
        override public bool ASCIISchema
        {
            get
            {
                return m_ASCIISchema;
            }

            set
            {
                // The field is stored before the other schema is cleared, and clearing with false
                // does not cascade back, so the mutual calls stop after one step.
                m_ASCIISchema = value;
                if (value) 
                    this.EBCDICSchema = false;
            }
        }

        /// <summary>
        /// [Optional but applicable]EBCDICSchema manner for CCSID
        /// </summary>
        override public bool EBCDICSchema
        {
            get
            {
                return m_EBCDICSchema;
            }

            set
            {
                // Mirror of ASCIISchema: choosing EBCDIC clears ASCII, and that false assignment
                // goes no further.
                m_EBCDICSchema = value;
                if (value)
                    this.ASCIISchema = false;
            }
        }

        /// <summary>
        /// [isn't Required when set true] For Sbcs-data character data is represented by single-byte character set(SBCS)
        /// </summary>
        override public bool ForSBCSData
        {
            get
            {
                return m_forSBCSData;
            }

            set
            {
                // Choosing single-byte data clears mixed, bit and CCSID, leaving it the only
                // subtype; assigning false clears only this flag, so NoCharSubType may then read
                // true.
                m_forSBCSData = value;
                if (value)
                {
                    this.ForMixedData = false;
                    this.ForBitData = false;
                    this.CCSID = false;
                }
            }
        }

        /// <summary>
        /// [isn't Required when set true] Character data is represented by Graphic Character Sets
        /// </summary>
        override public bool ForMixedData
        {
            get
            {
                return m_forMixedData;
            }

            set
            {
                // Choosing mixed data clears the single-byte, bit and CCSID subtypes in the same
                // way.
                m_forMixedData = value;
                if (value)
                {
                    this.ForSBCSData = false;
                    this.ForBitData = false ;
                    this.CCSID = false;
                }
            }
        }

        /// <summary>
        /// [isn't Required when set true] Character data without code page attribute is present
        /// </summary>
        override public bool ForBitData
        {
            get
            {
                return m_forBitData;
            }

            set
            {
                // Besides clearing the other subtypes, choosing bit data resets the schema to
                // default, which clears ASCII and EBCDIC.
                m_forBitData = value;
                if (value)
                {
                    this .DefaultSchema = true ;
                    this.ForSBCSData = false ;
                    this.ForMixedData = false;
                    this.CCSID = false ;
                }
            }
        }

        /// <summary>
        /// [isn't Required when set true] For NullCharSubType-data character data is represented by bit,sbcs or mixed character set
        /// </summary>
        override public bool NoCharSubType
        {
            get
            {
                // True when none of the four subtype fields is set, for example right after
                // ForSBCSData is set false with nothing else chosen.
                if (!(m_forSBCSData || m_forMixedData || m_CCSID || m_forBitData))
                    return true;

                return false;
            }

            set
            {
                // Only true acts, clearing all four subtypes; false changes nothing because the
                // getter already reflects the stored flags.
                if (value)
                {
                    this.ForMixedData = false;
                    this.ForSBCSData = false;
                    this.ForBitData = false;
                    this.CCSID = false;
                }
            }
        }

        /// <summary>
        /// [isn't Required when set true] For CCSID-data character data is represented by a specified code page
        /// </summary>
        override public bool CCSID
        {
            get
            {
                return this.m_CCSID ;
            }

            set
            {
                // The flag is stored first; choosing CCSID then clears the other subtypes.
                m_CCSID = value;
                if (value)
                {
                    this.ForBitData = false;
                    this.ForMixedData = false ;
                    this.ForBitData = false;
                    this.ForSBCSData = false;
                    this.NoCharSubType = false;
                    // If the length still equals SQL_NOT_APPLICABLE it is given MIN_CCSID_LENGTH,
                    // so a chosen code page has a length within the allowed range.
                    if (this.CCSIDLength == VSDataType.SQL_NOT_APPLICABLE)
                    this.CCSIDLength  = VSDataType.MIN_CCSID_LENGTH;
                }
                else
                {
                    // Turning CCSID off writes the field directly, resetting the length to
                    // MIN_CCSID_LENGTH without going through the clamping setter.
                    m_CCSIDLength = VSDataType.MIN_CCSID_LENGTH;
                }
            }
        }

        /// <summary>
        /// [isn't Required when set true] For CCSID-CCSID Length for CCSID
        /// </summary>
        override public int CCSIDLength
        {
            get
            {
                return m_CCSIDLength;
            }

            set
            {
                // Out-of-range values are clamped, not rejected: anything above MAX_CCSID_LENGTH
                // stores the maximum and anything below MIN_CCSID_LENGTH stores the minimum.
                if (value > VSDataType.MAX_CCSID_LENGTH)
                    value = VSDataType.MAX_CCSID_LENGTH;
                else if (value < VSDataType.MIN_CCSID_LENGTH)
                    value = VSDataType.MIN_CCSID_LENGTH;
                m_CCSIDLength = value;
            }
        }
    }
}
