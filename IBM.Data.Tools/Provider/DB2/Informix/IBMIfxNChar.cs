using System.Collections;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL NCHAR.
	/// </summary>
	public class IBMIfxNChar : VSDataTypeIfx
	{
		#region Constructor/destructor/cleanup
		public IBMIfxNChar()
		{
			// NCHAR lists only itself as compatible and promotable.
			m_type = VSDataType.SQL_TYPE_NCHAR;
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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);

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
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);

			return m_compatibleDataTypes;
		}

        /// <summary>
        /// Get formal declaration for this data type.
        /// </summary>
        /// <param name="includeDefValue"></param>
        /// <returns></returns>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string s1;
            // Length is always written, unlike NVARCHAR, so a length of 0 still yields "NCHAR ( 0
            // )".
            s1 = Type + " ( " + Length + " )";
            if (includeDefValue)
            {
                s1 = s1 + "\tDEFAULT\t" + DefaultValue;
            }
            return s1;
        }

		#endregion Methods
	}
}
