using System; 
 
namespace IBM.Data.Tools.Provider.DB2.Informix 
{ 
  /// <summary>
  /// Double-precision number type whose only compatible and promotion type is itself.
  /// </summary>
  public class IBMIfxDoublePrecision:VSDataTypeIfx
  {
    #region Constructors

    public IBMIfxDoublePrecision():base() 
    {
      this.m_type = IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_DOUBLE_PRECISION;
      this.m_length=IBM.Data.Tools.DataType.Common.VSDataType.SQL_DEFAULT_DOUBLE_LENGTH;
      this.m_defaultValue=IBM.Data.Tools.DataType.Common.VSDataType.SQL_DEFAULT_VALUE_DOUBLE;
      // The reset methods refill the existing lists and return the same objects, so the lists set
      // up by the base constructor must already exist here.
      this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
      this.m_PromotionalDataTypes =ReSetPromotionalDataTypeList ();
    }
    #endregion
    #region Methods

    //***********************************************************  
    //*method:     ConvertValue(String val)                     * 
    //*@param:      val:a value to be converted                 * 
    //*@return:     The converted value                         * 
    //***********************************************************/ 
    public override object ConvertValue(String val)  
    { 
      try 
      { 
        // Parsing uses the current culture, so "1.5" becomes 1.5 where the decimal mark is a point
        // but fails where it is a comma. A null input gives 0.0, not null.
        return Convert.ToDouble (val); 
      } 
      catch (Exception) 
      { 
        // Text that is not a number or is beyond the double range ends up here, so callers get
        // null for any input that cannot be parsed.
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
    public override System.Collections.SortedList ReSetPromotionalDataTypeList () 
    { 
      // The list is cleared before adding because SortedList.Add throws on a key it already holds.
      m_PromotionalDataTypes.Clear (); 
      m_PromotionalDataTypes.Add (IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_DOUBLE_PRECISION, IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_DOUBLE_PRECISION); 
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
    public override System.Collections.SortedList ReSetCompatibilityDataTypeList () 
    { 
      m_compatibleDataTypes.Clear (); 
      m_compatibleDataTypes.Add (IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_DOUBLE_PRECISION, IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_DOUBLE_PRECISION); 
      return m_compatibleDataTypes; 
    }

    #endregion

  }
}
