using System.Collections;

using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL IBMIfxSerial.
	/// </summary>
	public class IBMIfxSerial : VSDataTypeIfx
	{	
		#region Constructor/destructor/cleanup
		public IBMIfxSerial()
		{
			// SERIAL lists only itself in both lists, so it cannot be converted to another type.
			m_type = VSDataType.SQL_TYPE_SERIAL;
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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);

			return m_PromotionalDataTypes;
		}

		/// <summary>
		/// ReSet Compatibility Data Type List
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);

			return m_compatibleDataTypes;
		}

        /// <summary>
        /// Get formal declaration for this data type.
        /// </summary>
        /// <param name="includeDefValue"></param>
        /// <returns></returns>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string s1 = null;
            // A start value of zero or less leaves out the parentheses, so the server picks its
            // own start value.
            if (StartIndexForSerial > 0)
            {
                s1 = Type + " ( " + StartIndexForSerial.ToString() + " )";
            }
            else
            {
                s1 = Type;
            }
            // No DEFAULT clause is added, even when includeDefValue is true, because the server
            // generates serial values itself.
            return s1;
        }
		#endregion Methods public
	}
}
