using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;
using System.Collections;

namespace IBM.Data.Tools.Provider.DB2
{

    #region DB2 UDT
    // Class Udt
    public class IBMDB2SpecialUDT : IBMDB2Integer
    {
        /// <summary>
        /// The IBMDB2Integer constructor runs first through the implicit base call. This
        /// constructor then replaces only the type and both lists, so every other field keeps the
        /// integer settings.
        /// </summary>
        public IBMDB2SpecialUDT()
        {
            m_type = VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED;
            // The chained assignment stores one SortedList object in both fields, so any later
            // change to one list also shows in the other.
            m_compatibleDataTypes = m_PromotionalDataTypes = MakeTheDtypeCompatibleWithAll();
        }

        /// <summary>
        /// Returns the text unchanged, null included, without the integer parsing a base
        /// ConvertValue might do.
        /// </summary>
        public override object ConvertValue(string val)
        {
            return val;
        }

        /// <summary>
        /// Set the specified value as the DisplayID for Special UDT
        /// </summary>
        public override string DisplayID
        {
            // Reports the INTEGER constant rather than m_type, so this type shows the integer ID
            // even though its type is the special user-defined one. The property is get-only here.
            get
            {
                return VSDataType.SQL_TYPE_INTEGER;
            }
        }

    }
	#endregion
}
