/*
 * Describes a CLOB column type by reusing the BLOB type and overwriting its type code, default
 * length, unit, default value and maximum length in the constructor. Each reset method clears the
 * existing list field, refills it and returns that same list, which the constructor assigns back
 * to the field.
 */
using System;
using System.Collections;

using IBM.Data.Informix;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	public class IBMDB2Clob : IBMDB2Blob
	{
		public IBMDB2Clob()
            : base()
		{
			m_type = VSDataType.SQL_TYPE_CLOB;
			m_length = VSDataType.SQL_DEFAULT_CLOB_LENGTH;
            m_unit = VSDataType.SQL_DEFAULT_CLOB_UNIT;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CLOB;
			m_maxLength = VSDataType.MAX_CLOB_LENGTH;
            // A CLOB is compatible with CHARACTER, VARCHAR, LONGVARCHAR and CLOB, but promotes
            // only to CLOB.
            m_compatibleDataTypes = this.ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = this.ReSetPromotionalDataTypeList();
		}

		public override object ConvertValue(string val)
		{
			try
			{
				// The text is kept as is, and null stays null.
				return val;
			}
			catch (Exception ex)
			{
				return null;
			}
		}

        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            return m_PromotionalDataTypes;
        }


        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
            return m_compatibleDataTypes;
        }


	}
}
