using System.Collections;

using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for SQL BIGSERIAL.
	/// </summary>
	public class IBMIfxBigSerial : VSDataTypeIfx
	{	
		#region Constructor/destructor/cleanup

		public IBMIfxBigSerial()
		{
			m_type = VSDataType.SQL_TYPE_BIGSERIAL;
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
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BIGSERIAL, VSDataType.SQL_TYPE_BIGSERIAL);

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
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BIGSERIAL, VSDataType.SQL_TYPE_BIGSERIAL);

			return m_compatibleDataTypes;
		}

        /// <summary>
        /// Get formal declaration for this data type.
        /// </summary>
        /// <param name="includeDefValue"></param>
        /// <returns></returns>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string decl = null;
            // Zero or a negative start value gives the bare type name; 1000 gives "BIGSERIAL (
            // 1000 )".
            if (StartIndexForSerial > 0)
            {
                decl = Type + " ( " + StartIndexForSerial.ToString() + " )";
            }
            else
            {
                decl = Type;
            }
            // No DEFAULT is written for BIGSERIAL whatever includeDefValue says.
            return decl;
        }

		#endregion Methods public
	}
}
