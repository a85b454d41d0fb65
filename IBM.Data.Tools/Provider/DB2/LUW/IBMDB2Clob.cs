/*
 * Describes the DB2 CLOB column type by reusing the BLOB class with its own type, length, unit,
 * default and maximum length, and its own compatibility and promotion lists.
 */
using System;
using IBM.Data.DB2;
using System.Collections;
using IBM.Data.Tools.DataType.Common ;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Class IBMDB2Clob.
	/// </summary>
	public class IBMDB2Clob : IBMDB2Blob
	{
		public IBMDB2Clob()
		{
			m_type = VSDataType.SQL_TYPE_CLOB;
			m_length = VSDataType.SQL_DEFAULT_CLOB_LENGTH;
			m_unit = VSDataType.SQL_DEFAULT_CLOB_UNIT;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CLOB;
			m_maxLength = VSDataType.MAX_CLOB_LENGTH;
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}

		#region abstract methods

		/// <summary>
		/// Text is kept as a string rather than turned into bytes, so the inherited ConvertToString
		/// returns it through its string branch; a null input gives null.
		/// </summary>
		public override Object ConvertValue(String val)
		{
			try
			{ 
				return val;
			}
			catch(Exception)
			{
				return null;
			}
		}
		
		public override System.Collections.SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
			return m_PromotionalDataTypes; 
		}

		public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
		{
			// Unlike the BLOB list, the compatible types here are only character types, and
			// LONGVARCHAR is among them.
			m_compatibleDataTypes.Clear();
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);  
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB); 
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
			return m_compatibleDataTypes; 
		}

		#endregion
	}
}
