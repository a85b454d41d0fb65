using System.Collections;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL IBMIfxSerial8.
	/// </summary>
	public class IBMIfxSerial8 : VSDataTypeIfx
	{	
		#region Constructor/destructor/cleanup
		public IBMIfxSerial8()
		{
			m_type = VSDataType.SQL_TYPE_SERIAL8;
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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);

			return m_PromotionalDataTypes;
		}

		/// <summary>
		/// ReSet Compatibility Data Type List
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);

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
            // As with SERIAL, only a positive start value is written; for example 100 gives
            // "SERIAL8 ( 100 )".
            if (StartIndexForSerial > 0)
            {
                s1 = Type + " ( " + StartIndexForSerial.ToString() + " )";
            }
            else
            {
                s1 = Type;
            }
            // includeDefValue is ignored here, so a serial column is never declared with a
            // default.
            return s1;
        }
		#endregion Methods
	}
}
