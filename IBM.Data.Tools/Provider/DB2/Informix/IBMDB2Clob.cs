using System;
using System.Collections;
using IBM.Data.Tools;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
  /// <summary>
  /// Large text column type that reuses the binary large object base and replaces its type, length,
  /// unit, default value, maximum length and both type lists with the text ones.
  /// </summary>
  public class IBMDB2Clob:IBMDB2Blob
  {
    
		public IBMDB2Clob() 
		{
			m_type = VSDataType.SQL_TYPE_CLOB;
			m_length = VSDataType.SQL_DEFAULT_CLOB_LENGTH;
			m_unit = VSDataType.SQL_DEFAULT_CLOB_UNIT;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CLOB;
			m_maxLength = VSDataType.MAX_CLOB_LENGTH;
			// Both reset methods clear and refill the list already held in the field, so that list
			// must exist before this constructor body runs.
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList ();
		} 
   
    //***********************************************************  
    //*method:     ConvertValue(String val)                     * 
    //*@param:      val:a value to be converted                 * 
    //*@return:     The converted value                         * 
    //***********************************************************/ 
    public override object ConvertValue(String val)
    {
      try
      {
        // Text is kept as entered with no parsing, and a null input stays null.
        return val;
      }
      catch (Exception)
      {
        return null;
      }
    } 
 
    //***********************************************************  
    //*method:     ReSetPromotionalDataTypeList()               * 
    //*Description:This method is used to form a list of         * 
    //*            those data types to which a certain data type* 
    //*            may be promoted.(for concat,addition method)* 
    //*@return:      The list object including the data types    * 
    //*              that can promote to current data type      * 
    //***********************************************************/ 
    public override SortedList ReSetPromotionalDataTypeList()
    {
      // Clearing first lets this method run more than once, because SortedList.Add throws on a
      // duplicate key.
      m_PromotionalDataTypes.Clear ();
      m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
      return m_PromotionalDataTypes;
    } 
 
    //***********************************************************  
    //*method:     ReSetCompatibilityDataTypeList()             * 
    //*Description:This method is used to form a list of         * 
    //*            those data types to which a certain data type* 
    //*            may be assigned (for assignment/equality      * 
    //*            methods) 
    //*@return:      The list object including the data types    * 
    //*              that can be assigned                       * 
    //***********************************************************/ 
    public override SortedList ReSetCompatibilityDataTypeList()
    {
      m_compatibleDataTypes.Clear ();
      // Keys and values are the same type code, so callers can look up either one, and each code
      // may appear only once.
      m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
      m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
      m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
      m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
      return m_compatibleDataTypes;
    } 
  }
}
