using System;
using System.Collections;
using Microsoft.VisualStudio.Data;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common ;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2
{
  /// <summary>
  /// The DB2 implementation of the Numeric data type
  /// </summary>
  public class IBMDB2Numeric: VSDataTypeDB2
  {
    ///Default Constructor
    public  IBMDB2Numeric()
		{
      // Order matters: the length is copied from the precision, so the precision must be set
      // first.
      m_type = VSDataType.SQL_TYPE_NUMERIC;
      m_scale = 0;
      m_precision = VSDataType.SQL_DEFAULT_DECIMAL_PRECISION;
      m_length = m_precision;
      m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DECIMAL;
      // Both lists are rebuilt here so the type starts with its full set of compatible and
      // promotion types.
      m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
      m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
    }

    /// <summary>
    /// Conversion Method
    /// </summary>
    /// <param name="val"> string parameter to parse</param>
    /// <returns>Object encapsulates the conversion</returns>
    public override  object ConvertValue( string val)
    {
      // Any parse failure yields null rather than an exception, so callers must check for null. A
      // null string converts to 0, not null.
      try
      {
          return System.Convert.ToDecimal(val);
        }
        catch (System.Exception)
        {
          return null; //conversion failed
        }
    }
    /// <summary>
    /// Resets list of Promotion Data Types. 
    /// </summary>
    /// <returns>SortedList of valid Promotion Data Types</returns>
    public override  SortedList ReSetPromotionalDataTypeList()
    {
      //clear the existing list and add the new ones
      m_PromotionalDataTypes.Clear();
      // A SortedList throws on a duplicate key, so the Clear above must come before these adds.
      m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL );		
      m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
      m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
      return m_PromotionalDataTypes;
    }

    /// <summary>
    /// Resets the CompatibilityList of the data type. 
    /// </summary>
    public override  SortedList ReSetCompatibilityDataTypeList()
    {
      //clear the existing list and add the new ones
      m_compatibleDataTypes.Clear();
      // Keys and values are the same type id; the list is used as a set of types this one can
      // convert to.
      m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER );
      m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.SQL_TYPE_SMALLINIT );
      m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER );
      m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT );
      m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL );	
      m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR );
      m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
      m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
      return m_compatibleDataTypes;
    }

    /// <summary>
    /// Gets or Sets the Precision Property.
    /// </summary>
    public override int Precision
    {
      get
      {
		  return m_precision;
      }
      set
      {
		  // The scale must never exceed the precision. For example, with precision 5 and scale 2,
		  // setting precision to 1 also lowers the scale to 1.
		  m_precision = value;

		  //If precision is lesser than scale, sets scale equal to precision
		  if(m_precision < m_scale)
			  m_scale = m_precision;
      }
    }

    /// <summary>
    /// Gets or Sets the Scale Property.
    /// </summary>
    public override int Scale
    {
		
      get
      {
		  return m_scale;
      }
      set
      {
		  //If scale is more than precision, sets precision equal to scale
		  if(value > m_precision)
			  value = m_precision;
		  // The value is clamped to the current precision rather than raising it. For example,
		  // with precision 5, setting the scale to 9 stores 5.
		  m_scale = value;
      }
    }

    /// <summary>
    /// This method overrides the GetFormalDecl of the base class
    /// </summary>
    /// <param name="excludeExtra">Have to include Extra string</param>
    /// <param name="includeDefValue">Have to include default Value</param>
    /// <returns>Returns the Data type with Extra strings</returns> 
    public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
    {
      string fdecl;
      // This produces text such as "Type ( 5,2 )" from the current precision and scale. The
      // excludeExtra flag does not change the result.
      fdecl =  Type + " ( " + Precision + "," + Scale + " )";
      if (includeDefValue)
      {
          // Tabs separate the DEFAULT keyword from the value. The value is appended as it is held,
          // with no quoting.
          fdecl = fdecl + "\tDEFAULT\t" + DefaultValue;
      }
      return fdecl;
    }
  }
}
