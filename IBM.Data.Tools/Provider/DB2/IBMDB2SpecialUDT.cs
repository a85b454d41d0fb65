using System;
using IBM.Data.Tools.Provider.Common ;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// ID implementation for DB2 SQL Data Type Special User Defined.  IBM_DB2 specific.
	/// </summary>
	public class IBMDB2SpecialUDT : IBMDB2Integer
	{
    /// <summary>
    /// Constructor.
    /// </summary>
    public IBMDB2SpecialUDT()
    {
      m_type = VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED;
      // One list instance serves as both the compatible and the promotion list, so a change to
      // either shows in both.
      m_compatibleDataTypes = m_PromotionalDataTypes = MakeTheDtypeCompatibleWithAll();
    }

    /// <summary>
    /// Conversion method.
    /// </summary>
    /// <param name="val">string parameter.</param>
    /// <returns>object.</returns>
    public override object ConvertValue( string val)
    {
	  // The text is returned unchanged and is never parsed, so any string is accepted.
	  return val;
    }

    /// <summary>
    /// Defines the value.
    /// </summary>
    /// <value>integer.</value>
    public override string DisplayID
    {
      get
      {
        // The type reports the integer id for display, while its own type id stays the special
        // user-defined one.
        return VSDataType.SQL_TYPE_INTEGER;
      }
    }
	}
}
