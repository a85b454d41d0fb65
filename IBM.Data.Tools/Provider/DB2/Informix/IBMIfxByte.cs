using System.Collections;

using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL BYTE.
	/// </summary>
	public class IBMIfxByte : VSDataTypeIfx
	{	
		#region Constructor/destructor/cleanup
		public IBMIfxByte()
		{
			// BYTE lists only itself as compatible and promotable, matching TEXT; both may name a
			// storage location.
			m_type = VSDataType.SQL_TYPE_BYTE;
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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);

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
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);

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
            // A null or whitespace storage name leaves out the "IN" clause, so only a non-blank
            // name is written.
            if (StorageForTextByte != null && StorageForTextByte.Trim().Length > 0)
            {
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
