/*
 * Describes the DB2 VARCHAR column type on top of the CHARACTER class. It sets its own type,
 * length, FOR BIT DATA default, default value and maximum length, and replaces both type lists.
 */
using IBM.Data.DB2 ;
using System.Collections;
using System.Data.Common;
using IBM.Data.Tools.DataType.Common ;

namespace IBM.Data.Tools.Provider.DB2.LUW 
{
	/// <summary>
	/// Class IBMDB2VarChar.
	/// </summary>
	public class IBMDB2VarChar : IBMDB2Character
	{
		public IBMDB2VarChar()
		{
			m_type = VSDataType.SQL_TYPE_VARCHAR;
			m_length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
			m_forBitData = VSDataType.SQL_DEFAULT_FORBITDATA_VARCHAR;  
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_VARCHAR;
			m_maxLength = VSDataType.MAX_VARCHAR_LENGTH;
			// Both virtual list builders also ran during the base constructor; these calls rebuild
			// the lists once this class's fields are set.
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}

		#region abstract methods

		public override System.Collections.SortedList ReSetPromotionalDataTypeList()
		{
			// CHARACTER is left out of the promotion targets even though it is in the
			// compatibility list below.
			m_PromotionalDataTypes.Clear();
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB); 
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
			return m_PromotionalDataTypes;
		}

		public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
		{
			// Besides the character types, dates, times, timestamps and timestamps with time zone
			// count as compatible. Clear runs first because SortedList.Add throws on a repeated
			// key.
			m_compatibleDataTypes.Clear();
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);  
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATE, VSDataType.SQL_TYPE_DATE); 
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIME);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP); 
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE);  
			return m_compatibleDataTypes;
		}

		#endregion
	}
}
