/*
 * Describes a double precision column type: the constructor sets its type code, default length and
 * default value, then builds compatibility and promotion lists that each hold only this type.
 */
using System;
using System.Collections;

using IBM.Data.Informix;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	public class IBMIfxDoublePrecision : VSDataTypeIfx
	{
		public IBMIfxDoublePrecision():base()
		{
			m_type = VSDataType.SQL_TYPE_DOUBLE_PRECISION;
			m_length = VSDataType.SQL_DEFAULT_DOUBLE_LENGTH;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DOUBLE;
            m_compatibleDataTypes = this.ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = this.ReSetPromotionalDataTypeList();

		}

		public override object ConvertValue(string val)
		{
			try
			{
				// Parsing uses the current culture, and null gives 0. Unparsable text such as abc
				// throws, so the method returns null.
				return Convert.ToDouble(val);
			}
			catch (Exception ex)
			{
				return null;
			}
		}

        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Clear runs on the field's existing list, so that list must already exist when the
            // constructor calls this method.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE_PRECISION, VSDataType.SQL_TYPE_DOUBLE_PRECISION);
            return m_PromotionalDataTypes;
        }


        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE_PRECISION, VSDataType.SQL_TYPE_DOUBLE_PRECISION);
            return m_compatibleDataTypes;
        }


	}
}
