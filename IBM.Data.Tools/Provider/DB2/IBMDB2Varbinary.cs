using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;
using System;
using System.Collections;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// VARBINARY column type; length is in bytes and a value is compatible with and promotable only
    /// to VARBINARY.
    /// </summary>
    public class IBMDB2Varbinary : VSDataTypeDB2
    {
        public IBMDB2Varbinary()
        {
            m_type = VSDataType.SQL_TYPE_VARBINARY;
            m_length = VSDataType.SQL_DEFAULT_VARBINARY_LENGTH;
            // Both lists are cleared and refilled in place, so the base constructor must already
            // have created them.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        #region Base Class Implementation

        public override System.Object ConvertValue(System.String val)
        {
            System.Object ret = null;
            try
            {
                // The text is kept as its UTF-8 bytes, as BLOB and FOR BIT DATA values are; "AB"
                // gives 0x41 0x42, and null text gives null instead of an exception.
                ret = System.Text.Encoding.UTF8.GetBytes(val);
            }
            catch (Exception)
            {
                ret = null;
            }
            return ret;
        }
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARBINARY
                                               , VSDataType.SQL_TYPE_VARBINARY);
            return m_PromotionalDataTypes;
        }

        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARBINARY
                                               , VSDataType.SQL_TYPE_VARBINARY);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// get/set the length in bytes
        /// </summary>
        public override Int32 Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }
        /// <summary>
        /// Get/Build Data types formarlly
        /// </summary>
        /// <param name="excludeExtra"></param>
        /// <param name="includeDefValue"></param>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // No extras or default are appended; both flags are ignored. With length 10 this gives
            // "VARBINARY ( 10 )".
            String ret = Type +
                        " ( " +
                        Length + " )";
            return ret;
        }

        #endregion
    }
}
