using System.Collections;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL lvarchar.
	/// </summary>
	public class IBMIfxLVarchar : VSDataTypeIfx
	{
		#region Constructor/destructor/cleanup
		public IBMIfxLVarchar()
		{
			// The type code is set first so that any base logic keyed on the type sees the right
			// value before the lists are built.
			m_type = VSDataType.SQL_TYPE_LVARCHAR;
			// Each reset clears the inherited list and refills it, so calling it again later gives
			// the same single entry, not a duplicate key in the SortedList.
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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);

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
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);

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
            // Length is always written in parentheses, even when zero, so a length of 0 yields
            // "LVARCHAR ( 0 )"; for example a length of 2048 gives "LVARCHAR ( 2048 )".
            s1 = Type + " ( " + Length + " )";
            if (includeDefValue)
            {
                // The default clause is appended as given, with tabs as separators; DefaultValue
                // must already be valid SQL text, because nothing here quotes it.
                s1 = s1 + "\tDEFAULT\t" + DefaultValue;
            }
            return s1;
        }
		#endregion Methods public
	}
}
