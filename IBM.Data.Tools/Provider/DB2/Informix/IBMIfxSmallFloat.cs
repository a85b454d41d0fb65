using System;
using System.Collections;
using System.Data.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SMALLFLOAT.
	/// </summary>
	public class IBMIfxSmallFloat : VSDataTypeIfx
	{
		#region Constructor/destructor/cleanup

		public IBMIfxSmallFloat()
		{
			// SMALLFLOAT accepts only itself in both lists; the base class supplies the
			// declaration text.
			m_type = VSDataType.SQL_TYPE_SMALLFLOAT;
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}
			
		#endregion Constructor/destructor/cleanup

		#region methods public

		/// <summary>
		/// ReSet Promotional data type list
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			
			// The key and value are the same type code, so lookups by type code find the entry.
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);
			
			return m_PromotionalDataTypes;
		}

		/// <summary>
		/// ReSet Compatibility Data Type List
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			//Common DataTypes
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);
		
			return m_compatibleDataTypes;
		}


		#endregion Methods public
	}
}
