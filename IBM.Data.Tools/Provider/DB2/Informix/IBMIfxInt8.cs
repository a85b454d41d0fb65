using System.Collections;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL int8.
	/// </summary>
	public class IBMIfxInt8 : VSDataTypeIfx
	{
		#region Constructor/destructor/cleanup
		public IBMIfxInt8()
		{
			// INT8 lists only itself as compatible and promotable, so it has no declaration
			// override and no allowed type change.
			m_type = VSDataType.SQL_TYPE_INT8;
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}
		#endregion Constructor/destructor/cleanup

		#region Methods public
		/// <summary>
		/// ReSet Promotional data type list
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			//Common DataTypes
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);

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
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);

			return m_compatibleDataTypes;
		}


		#endregion Methods public
	}
}
