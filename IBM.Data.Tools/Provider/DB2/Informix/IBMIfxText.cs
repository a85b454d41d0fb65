using System.Collections;

using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL TEXT.
	/// </summary>
	public class IBMIfxText : VSDataTypeIfx
	{	
		#region Constructor/destructor/cleanup
		public IBMIfxText()
		{
			// Only TEXT itself is listed as compatible or promotable, so this column can neither
			// be changed to another type nor widened.
			m_type = VSDataType.SQL_TYPE_TEXT;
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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);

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
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);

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
            // A null, empty or blank storage name falls back to the bare type, so no "IN" clause
            // is written without a target.
            if (StorageForTextByte != null && StorageForTextByte.Trim().Length > 0)
            {
                // For example a storage name of "blobspace1" gives "TEXT IN blobspace1".
                s1 = Type + " IN " + StorageForTextByte;
            }
            else
            {
                s1 = Type;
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
