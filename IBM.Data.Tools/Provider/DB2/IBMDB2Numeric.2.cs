using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;
using System.Collections;

namespace IBM.Data.Tools.Provider.DB2
{
    // Class Numeric
    public class IBMDB2Numeric : VSDataTypeDB2
    {
        /// <summary>
        /// Starts with scale 0 rather than a default scale constant, and borrows the DECIMAL
        /// default precision and default value. Length is copied from precision once.
        /// </summary>
        public IBMDB2Numeric()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_NUMERIC;
            m_scale = 0;
            m_precision = VSDataType.SQL_DEFAULT_DECIMAL_PRECISION;
            m_length = m_precision;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DECIMAL;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Convert the string to its original format
        /// </summary>
        public override object ConvertValue(string val)
        {
            try
            {
                // The result is a decimal with any fraction kept: "2.5" gives 2.5m even while
                // scale is 0.
                return Convert.ToDecimal(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Promotional & compatilbile array

        /// <summary>
        /// Formalize the PromotionalDataType 
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Same promotion targets as IBMDB2Decimal, with DECIMAL rather than NUMERIC as the
            // first target.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Formalize the CompatibleDataType 
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // NUMERIC itself is not among the compatible types; DECIMAL is listed in its place.
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.SQL_TYPE_SMALLINIT);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            return m_compatibleDataTypes;
        }
        #endregion

        #region Property
        /// <summary>
        /// Same clamp as Decimal. With the starting scale of 0, lowering precision never changes
        /// scale until a positive scale has been set.
        /// </summary>
        public override int Precision
        {
            get
            {
                return m_precision;
            }
            set
            {
                m_precision = value;
                // If it has exceeded its restricting
                if (m_precision < m_scale)
                    m_scale = m_precision;
            }
        }

        /// <summary>
        /// With precision 7, setting scale 9 stores 7, the most the clamp allows.
        /// </summary>
        public override int Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                // If it has exceeded its restricting
                if (value > m_precision)
                    value = m_precision;
                m_scale = value;
            }
        }
        #endregion    

        #region Get Formal Decl
        /// <summary>
        /// Scale is written even when it is 0. With precision 7 the text is Type followed by " (
        /// 7,0 )".
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string decl = Type +
                     " ( " +
                     Precision +
                     "," +
                     Scale +
                     " )";
            if (includeDefValue)
                decl += "\tDEFAULT\t" + DefaultValue;
            return decl;
        }
        #endregion
    }
}
