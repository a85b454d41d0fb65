/*
 * Describes the DB2 VARGRAPHIC column type on top of the GRAPHIC class. It keeps the string
 * pass-through ConvertValue and replaces the settings and both type lists.
 */
using IBM.Data.DB2;
using System.Collections;
using IBM.Data.Tools.DataType.Common ;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Class IBMDB2VarGraphic.
	/// </summary>
	public class IBMDB2VarGraphic : IBMDB2Graphic
	{
		public IBMDB2VarGraphic()
		{
			m_type = VSDataType.SQL_TYPE_VARGRAPHIC;
			m_length = VSDataType.SQL_DEFAULT_VARGRAPHIC_LENGTH;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_VARGRAPHIC;
			m_maxLength = VSDataType.MAX_VARGRAPHIC_LENGTH;
			// These calls rebuild lists that the GRAPHIC constructor already filled through the
			// same virtual overrides.
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}
		#region abstract methods
		public override System.Collections.SortedList ReSetPromotionalDataTypeList()
		{
			// GRAPHIC itself is dropped from the promotion targets that the GRAPHIC class lists.
			m_PromotionalDataTypes.Clear();
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);  
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
			return m_PromotionalDataTypes;
		}

		public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
		{
			// Compatibility widens the GRAPHIC class's list with CHARACTER and VARCHAR, giving six
			// entries in key order. Clear keeps a repeated call from hitting SortedList's
			// duplicate-key error.
			m_compatibleDataTypes.Clear();
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER); 
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR); 
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC); 
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
			return m_compatibleDataTypes; 		
		}
		#endregion
	}
}
