/*
 * Models a DB2 CHAR column whose subtype and encoding flags are kept consistent by cascading
 * property setters. ASCIISchema and EBCDICSchema exclude each other, and DefaultSchema is true
 * when neither is set. ForSBCSData, ForMixedData, ForBitData and CCSID form a second exclusive
 * group: setting any one true sets the others false, and ForBitData also restores the default
 * schema. Every clearing of CCSID resets the CCSID length to MIN_CCSID_LENGTH. GetFormalDecl
 * builds declaration text from the type, length, string units, extra parts and default value.
 */
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;
using System;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;
using System.Data.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
    /// DB2 SQL data type: CHAR
    /// </summary>
    public class IBMBitClass:VSDataTypeDB2
    {
        public IBMBitClass()
        {
            m_type = VSDataType.SQL_TYPE_CHARACTER;
            m_length = VSDataType.SQL_DEFAULT_CHARACTER_LENGTH;
            // Goes through the setter, so a true default also clears the SBCS, mixed and CCSID
            // subtypes and the ASCII and EBCDIC schema flags.
            ForBitData = VSDataType.SQL_DEFAULT_FORBITDATA_CHAR;
            DefaultSchema = true;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CHARACTER;
            // Must stay after the ForBitData assignment: when that default is true, its setter
            // clears CCSID, and the CCSID setter stores MIN_CCSID_LENGTH. Writing the field here
            // puts back the not-applicable marker that the CCSID setter later checks for.
            m_CCSIDLength = VSDataType.SQL_NOT_APPLICABLE;
        }

        #region Base Class Implementation

        /// <summary>
        /// Not all the Data type need to implement the Convert value. Check it in the DataTypeClasses
        /// </summary>
        /// <param name="val"></param>
        public override System.Object ConvertValue(System.String val)
        {
            // Character text needs no conversion, so the string is returned as given, null
            // included.
            return val;
        }      
        /// <summary>
        /// Get/Build Formal Data types declaration
        /// </summary>
        /// <param name="excludeExtra"></param>
        /// <param name="includeDefValue"></param>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            String ret = null;
            // With string units the length carries them, e.g. Type CHARACTER, Length 10 and units
            // OCTETS give "CHARACTER ( 10 OCTETS )"; without units the result is "CHARACTER ( 10
            // )".
            if (TypeStringUnits != null)
            {
                ret = Type +
                             " ( " +
                         Length + " " + TypeStringUnits + " )";
            }
            else
            {
                  ret = Type +
                             " ( " +
                          Length + " )";
            }
            // Attach the Extra information based on the feature support
            ret = ret + GetTheExtraDeclParts(excludeExtra);

            // Attach the Default value
            if (includeDefValue)
            {
                // The keyword and value are separated by tab characters, and the value is appended
                // exactly as DefaultValue returns it, with no quoting added here.
                ret = ret + "\tDEFAULT\t" + DefaultValue;
            }
            return ret;
        }

        #endregion

        #region Extra Feature - Character Sub Type ( Default ASCII Schema )
        //**********************************************************/
        //  Boolean Declaration for Variable
        //**********************************************************/
        /// <summary>
        /// IsSchemaDefault
        /// </summary>
        public override Boolean DefaultSchema
        {
            get
            {
                if ((ASCIISchema == false) && (EBCDICSchema == false))
                {
                    return true;
                }
                return false;
            }
            set
            {
                // Only true has an effect, clearing both schema flags; assigning false leaves them
                // unchanged, so moving off the default needs ASCIISchema or EBCDICSchema.
                if (value)
                {
                    ASCIISchema = false;
                    EBCDICSchema = false;
                }
            }
        }
        /// <summary>
        /// Get / Set Value for HasCharSubTypeASCII
        /// </summary>

        public override Boolean ASCIISchema
        {
            get
            {
                return m_ASCIISchema;
            }
            set
            {
                m_ASCIISchema = value;
                // Only a true value cascades; the nested EBCDICSchema = false call stops there
                // because false does not cascade back.
                if (value)
                {
                    EBCDICSchema = false;
                }
            }
        }

        /// <summary>
        /// Get / Set Value for HasCharSubTypeEBCDIC
        /// </summary>
        public override Boolean EBCDICSchema
        {
            get
            {
                return m_EBCDICSchema;
            }
            set
            {
                m_EBCDICSchema = value;
                if (value)
                {
                    ASCIISchema = false;
                }
            }
        }

        /// <summary>
        /// Get / Set Value for HasCharSubTypeSBCS
        /// </summary>
        public override Boolean ForSBCSData
        {
            get
            {
                return m_forSBCSData;
            }
            set
            {
                m_forSBCSData = value;
                // The other subtypes are cleared through their setters; the false values end the
                // recursion, but CCSID = false still resets the CCSID length to its minimum.
                if (value)
                {
                    ForMixedData = false;
                    ForBitData = false;
                    CCSID = false;
                }
            }
        }


        /// <summary>
        /// Get / Set Value for CharSubTypeMixed
        /// </summary>
        public override Boolean ForMixedData
        {
            get
            {
                return m_forMixedData;
            }
            set
            {
                m_forMixedData = value;
                if (value)
                {
                    ForSBCSData = false;
                    ForBitData = false;
                    CCSID = false;
                }
            }
        }

        /// <summary>
        /// Get / Set Value for FOR BIT DATA
        /// </summary>
        public override Boolean ForBitData
        {
            get
            {
                return m_forBitData;
            }
            set
            {
                m_forBitData = value;
                if (value)
                {
                    DefaultSchema = true;
                    ForSBCSData = false;
                    ForMixedData = false;
                    CCSID = false;
                }
            }
        }
        /// <summary>
        /// Get / Set Value for NoCharSubType
        /// </summary>
        public override Boolean NoCharSubType
        {
            get
            {
                // Reads the backing fields directly, so it is true exactly when none of the four
                // subtypes is set.
                if (m_forSBCSData == false &&
                    m_forMixedData == false &&
                    m_forBitData == false &&
                    m_CCSID == false)
                {
                    return true;
                }
                return false;
            }
            set
            {
                // Only true acts; clearing through the setters also resets the CCSID length
                // through the CCSID setter.
                if (value)
                {
                    ForSBCSData = false;
                    ForMixedData = false;
                    ForBitData = false;
                    CCSID = false;
                }

            }
        }

        /// <summary>
        /// Unicode
        /// </summary>
        public override Boolean CCSID
        {
            get
            {
                return this.m_CCSID;
            }
            set
            {
                this.m_CCSID = value;
                // m_CCSID is stored before the others are cleared; those calls pass false and do
                // not cascade back into this property.
                if (value)
                {
                    ForBitData = false;
                    ForMixedData = false;
                    ForBitData = false;
                    ForSBCSData = false;
                    NoCharSubType = false;
                    // A length still marked not applicable is raised to the minimum through the
                    // clamping setter; a length already set is kept.
                    if (CCSIDLength == VSDataType.SQL_NOT_APPLICABLE)
                    {
                        CCSIDLength = VSDataType.MIN_CCSID_LENGTH;
                    }
                }
                else
                {
                    // Turning CCSID off writes the field directly, skipping the clamp, and leaves
                    // the minimum length rather than the not-applicable marker.
                    m_CCSIDLength = VSDataType.MIN_CCSID_LENGTH;
                }
            }
        }

        /// <summary>
        /// Get / Set the Length
        /// </summary>
        public override int CCSIDLength
        {
            get
            {
                return this.m_CCSIDLength;
            }
            set
            {
                // Clamps into the inclusive range MIN_CCSID_LENGTH to MAX_CCSID_LENGTH, e.g. a
                // value above the maximum is stored as the maximum rather than rejected.
                if (value > VSDataType.MAX_CCSID_LENGTH)
                {
                    value = VSDataType.MAX_CCSID_LENGTH;
                }
                if (value < VSDataType.MIN_CCSID_LENGTH)
                {
                    value = VSDataType.MIN_CCSID_LENGTH;
                }
                this.m_CCSIDLength = value;
            }
        }

        #endregion
    }
}
