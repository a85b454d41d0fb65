using System.Collections;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for DateTime.
	/// </summary>
	public class IBMIfxDateTime : VSDataTypeIfx
	{
		#region Constructor/destructor/cleanup
		public IBMIfxDateTime()
		{
			m_type = VSDataType.SQL_TYPE_DATETIME;
			// A default value is set only for DATETIME among these types, so it has a preset
			// DEFAULT before the user enters one.
			m_defaultValue = VSDataType.SQL_DEFAULT_IDS_VALUE_DATETIME;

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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);
			
			return m_PromotionalDataTypes;
		}

		/// <summary>
		/// ReSet Compatibility Data Type List
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);
			
			return m_compatibleDataTypes;
		}
		/// <summary>
		///Get formal declaration for this data type.
		/// </summary>
		/// <param name="includeDefValue"></param>
		/// <returns></returns>
		public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
		{
			// The qualifier follows a single space with no check, so an empty qualifier leaves a
			// trailing space after the type name.
			string s1 = Type + " " + TimeQualifierForDateTime;
			if (includeDefValue)
			{
				s1 = s1 + "\tDEFAULT\t" + DefaultValue;
			}

			return s1;
		}
		#endregion Methods public
	}
}
