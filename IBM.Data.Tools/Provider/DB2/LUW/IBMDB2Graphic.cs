/*
 * Describes the DB2 GRAPHIC column type. The constructor sets the type, length, default and
 * maximum length and builds the compatibility and promotion lists, and ConvertValue passes pasted
 * text through as a string. No unit is set here, so m_unit keeps whatever the base class gives it.
 */
using System;
using IBM.Data.DB2;
using System.Collections;
using System.Data.Common;
using IBM.Data.Tools.DataType.Common ;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Class IBMDB2Graphic.
	/// </summary>
    public class IBMDB2Graphic : IBMBitClass
    {
        public IBMDB2Graphic()
        {
            m_type = VSDataType.SQL_TYPE_GRAPHIC;
            m_length = VSDataType.SQL_DEFAULT_GRAPHIC_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_GRAPHIC;
            m_maxLength = VSDataType.MAX_GRAPHIC_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

		#region abstract methods
		
		//for d&d or copy&paste to transfer string value into special DbParameter value  
			public override Object ConvertValue(String val)
			{
				try
				{
					// The input is returned unchanged, and a null string yields null.
					return val;
				}
				catch(Exception)
				{
					return null;
				}
			}

			public override System.Collections.SortedList ReSetPromotionalDataTypeList()
			{
				// The list is rebuilt from empty on each call because SortedList.Add rejects
				// duplicate keys; entries come back sorted by key, not in the order they were
				// added.
				m_PromotionalDataTypes.Clear();
				m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);  
				m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
				m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
				m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
				return m_PromotionalDataTypes;
			}

			public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
			{
				// This list holds the same four types as the promotion list above.
				m_compatibleDataTypes.Clear();
				m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC); 
				m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
				m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
				m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
				return m_compatibleDataTypes; 		
			}

		#endregion
	}
}
