using System.Collections;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL Interval.
	/// </summary>
	public class IBMIfxInterval : VSDataTypeIfx
	{	
		#region Constructor/destructor/cleanup

		public IBMIfxInterval()
		{
			m_type = VSDataType.SQL_TYPE_INTERVAL;
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}
		#endregion Constructor/destructor/cleanup

		#region Methods
		/// <summary>
		/// ReSet Promotional data type list
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);

			return m_PromotionalDataTypes;
		}

		/// <summary>
		/// ReSet Compatibility Data Type List
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);

			return m_compatibleDataTypes;
		}

        /// <summary>
        /// Get formal declaration for this data type.
        /// </summary>
        /// <param name="includeDefValue"></param>
        /// <returns></returns>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // INTERVAL uses the same qualifier property as DATETIME, so both build "type
            // qualifier" the same way.
            string s1 = Type + " " + TimeQualifierForDateTime;
            if (includeDefValue)
            {
                s1 = s1 + "\tDEFAULT\t" + DefaultValue;
            }

            return s1;
        }
		#endregion Methods
	}
}
