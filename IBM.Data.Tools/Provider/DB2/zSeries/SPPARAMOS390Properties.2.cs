/*
 * Adds two drop-down properties to a procedure parameter's grid: the character subtype and the
 * encoding scheme. Each property reads and writes boolean flags on the parameter's data type
 * modifier. The getter picks the first flag that is set, in a fixed order, and the setter sets one
 * flag. The grid fetches the allowed values from CheckWithTheSubClass, which matches the localized
 * display name against the static lists. AddSubClassPropertyCommands registers both properties by
 * their member names.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  using System;
  using System.ComponentModel;
  using IBM.Data.Tools.DataType.Common;
  using IBM.Data.Tools.BravoZa;
  using IBM.Data.Tools.Property;
  using IBM.Data.Tools.Provider.Common;
  using IBM.Data.Tools.Utilities.Forms.CommonResources;
  using IBM.Data.Tools.Property.Impl;
  using IBM.Data.Tools.Utilities.Common;
  

  public class SPPARAMOS390Properties : SPParamPropertiesDB2
  {
    #region Constructors

    public SPPARAMOS390Properties( VSConnection vsConn): base(vsConn) {}
    public SPPARAMOS390Properties(SPParameter param): base (param) {}
    
    #endregion

		#region New properties
		/// <summary>
		/// The attribute arguments are resource keys, and the PropertyList converter turns the
		/// value into a drop-down list.
		/// </summary>
		[DisplayName("SPPARAM_SUB_CHAR_DTYPE")]
		[Category("SPPARAM_WGT_GENERAL" )]
		[Description("SPPARAM_SUB_CHAR_DTYPE_DESC")]
		[TypeConverter(typeof(PropertyList))]

    public string SubCharDtpe
    {
      // The flags are checked in this order: no subtype, mixed, SBCS, then bit. When no flag is
      // set, the result is no subtype.
      get 
      {
        // get the data type text
        if (m_sp.GetDataTypeInformation().DataTypeModifier.NoCharSubType == true)
          return VSDataType.CHAR_NO_SUBTYPE;
			  else if (m_sp.GetDataTypeInformation().DataTypeModifier.ForMixedData == true)
					return VSDataType.CHAR_FOR_MIXED_DATA;
        else if (m_sp.GetDataTypeInformation().DataTypeModifier.ForSBCSData == true)
					return VSDataType.CHAR_FOR_SBCS_DATA;
				else if (m_sp.GetDataTypeInformation().DataTypeModifier.ForBitData == true)
					return VSDataType.CHAR_FOR_BIT_DATA;
				else
          return VSDataType.CHAR_NO_SUBTYPE;
      }
      // Each branch sets only the matching flag to true and leaves the others unchanged, so when
      // several flags are true the getter's check order decides what is shown. A null or
      // unrecognized value selects no subtype.
      set
      {
        if ( value == null )
          value = VSDataType.CHAR_NO_SUBTYPE;
        if (value.Equals(VSDataType.CHAR_NO_SUBTYPE))
          m_sp.GetDataTypeInformation().DataTypeModifier.NoCharSubType = true;
        else if( value.Equals(VSDataType.CHAR_FOR_SBCS_DATA))
          m_sp.GetDataTypeInformation().DataTypeModifier.ForSBCSData = true;
				else if( value.Equals(VSDataType.CHAR_FOR_MIXED_DATA))
					m_sp.GetDataTypeInformation().DataTypeModifier.ForMixedData = true;
				else if( value.Equals(VSDataType.CHAR_FOR_BIT_DATA))
					m_sp.GetDataTypeInformation().DataTypeModifier.ForBitData = true;
				else
					m_sp.GetDataTypeInformation().DataTypeModifier.NoCharSubType = true;
      }
    }
		#endregion
    #region Overriden methods
    /// <summary>
    /// The argument is compared with the localized display names. Any other property gives null,
    /// and a null argument throws.
    /// </summary>
    protected override object CheckWithTheSubClass(string whichProp)
    {
      if(whichProp.Equals(CNLS.loadString("SPPARAM_SUB_CHAR_DTYPE")))
        return charSubType;
      if(whichProp.Equals(CNLS.loadString("SPPARAM_ENCODING_SCHEMA")))
        return encodingTypes;
      return null;
    }
    protected override void AddSubClassPropertyCommands()
    {
      PropertyCommands.Add(new PropertyCommand("SubCharDtpe", true, false));
      PropertyCommands.Add(new PropertyCommand("EncodingSchema", true, false));
    }
    #endregion

    #region Encoding schema
		#region New properties
		[DisplayName("SPPARAM_ENCODING_SCHEMA")]
		[Category("SPPARAM_WGT_GENERAL" )]
		[Description("SPPARAM_ENCODING_SCHEMA_DESC")]
		[TypeConverter(typeof(PropertyList))]
    public string EncodingSchema
    {
      // The flags are checked in this order: default, EBCDIC, then ASCII. When no flag is set, the
      // result is default.
      get 
      {
        if (m_sp.GetDataTypeInformation().DataTypeModifier.DefaultSchema == true)
          return VSDataType.ENCODING_DEFAULT;
        else if (m_sp.GetDataTypeInformation().DataTypeModifier.EBCDICSchema == true)
          return VSDataType.ENCODING_EBCDIC;
        else if (m_sp.GetDataTypeInformation().DataTypeModifier.ASCIISchema == true)
          return VSDataType.ENCODING_ASCII;
        return VSDataType.ENCODING_DEFAULT;
      }
      set
      {
        // A null or unrecognized value sets DefaultSchema. As with the subtype setter, the other
        // flags are left unchanged.
        if ( value == null)
          value = VSDataType.ENCODING_DEFAULT.ToString();
        if(value.Equals(VSDataType.ENCODING_DEFAULT))
          m_sp.GetDataTypeInformation().DataTypeModifier.DefaultSchema = true;
        else if (value.Equals(VSDataType.ENCODING_EBCDIC))
          m_sp.GetDataTypeInformation().DataTypeModifier.EBCDICSchema = true;
        else if( value.Equals(VSDataType.ENCODING_ASCII))
          m_sp.GetDataTypeInformation().DataTypeModifier.ASCIISchema = true;          
        else
          m_sp.GetDataTypeInformation().DataTypeModifier.DefaultSchema = true;
      }
    }
		#endregion
    
    #endregion

    /// <summary>
    /// These choices are loaded from resources once, when the class is first initialized.
    /// </summary>
    private static string[] charSubType = new string[] {
                          CNLS.loadString("CHAR_NO_SUBTYPE"), 
                          CNLS.loadString("CHAR_FOR_MIXED_DATA"), 
                          CNLS.loadString("CHAR_FOR_SBCS_DATA"), 
                          CNLS.loadString("CHAR_FOR_BIT_DATA")};

    /// <summary>
    /// Unlike the subtype list, these choices are the VSDataType constants themselves, which are
    /// the same values the getter returns.
    /// </summary>
    private static string[] encodingTypes = new string[] { 
                          VSDataType.ENCODING_DEFAULT, 
                          VSDataType.ENCODING_EBCDIC, 
                          VSDataType.ENCODING_ASCII };
  }
}
