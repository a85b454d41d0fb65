using System.Collections;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for BOOLEAN.
	/// </summary>
	public class IBMIfxBoolean : VSDataTypeIfx
	{
		#region Constructor/destructor/cleanup

		public IBMIfxBoolean()
		{
			// BOOLEAN lists only itself in both lists and uses the base declaration text.
			m_type = VSDataType.SQL_TYPE_BOOLEAN;
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}
		#endregion  Constructor/destructor/cleanup
		
		#region Methods

		/// <summary>
		/// ReSet Promotional data type list
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);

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
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);

			return m_compatibleDataTypes;
		}

		#endregion Methods
	}
}
