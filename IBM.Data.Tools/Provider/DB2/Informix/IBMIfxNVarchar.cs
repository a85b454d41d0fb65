using System.Collections;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL NVARCHAR.
	/// </summary>
	public class IBMIfxNVarchar : VSDataTypeIfx
	{
		#region Constructor/destructor/cleanup

			public IBMIfxNVarchar()
		{
			m_type = VSDataType.SQL_TYPE_NVARCHAR;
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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);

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
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);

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
            // A length below 1 gives the bare type without the reserve value.
            if (Length < 1)
            {
                s1 = Type;
            }
            else 
            {
                // The second number is the reserve, written after the length; for example length
                // 100 and reserve 10 give "NVARCHAR ( 100,10 )".
                s1 = Type + " ( " + Length + "," + ReserveForNVarchar + " )";
            }
            if (includeDefValue)
            {
                s1 = s1 + "\tDEFAULT\t" + DefaultValue;
            }

            return s1;
        }
		#endregion Methods public
	}
}
