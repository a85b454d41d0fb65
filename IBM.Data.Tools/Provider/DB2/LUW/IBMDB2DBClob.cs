/*
 * Describes the DB2 DBCLOB column type on top of the BLOB class, replacing its type settings and
 * both lists, and keeping pasted values as strings.
 */
using System;
using IBM.Data.DB2;
using System.Collections;
using IBM.Data.Tools.DataType.Common ;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Class IBMDB2DBClob.
	/// </summary>
	public class IBMDB2DBClob : IBMDB2Blob
	{
		/// <summary>
		/// The BLOB base constructor has already run and, through virtual dispatch, filled both
		/// lists with this class's entries; the calls at the end rebuild them once the fields below
		/// are set.
		/// </summary>
		public IBMDB2DBClob()
		{
			m_type = VSDataType.SQL_TYPE_DBCLOB;
			m_length = VSDataType.SQL_DEFAULT_DBCLOB_LENGTH;
			m_unit = VSDataType.SQL_DEFAULT_DBCLOB_UNIT;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DBCLOB;
			m_maxLength = VSDataType.MAX_DBCLOB_LENGTH;
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}

		#region abstract methods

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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB); 
			return m_PromotionalDataTypes;
		}
		
		public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
		{
			// Only graphic types are compatible here, none of the single-byte character types that
			// the CLOB list accepts.
			m_compatibleDataTypes.Clear();
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
			return m_compatibleDataTypes;		
		}

		#endregion
	}
}
