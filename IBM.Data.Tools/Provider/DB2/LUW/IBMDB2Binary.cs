/*
 * Makes BINARY a VARBINARY subclass with its own type name and the character default length;
 * conversion, declaration and the rebuilt lists, which hold only VARBINARY, come from the base.
 */
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.Common;
using System.Data.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class IBMDB2Binary : IBMDB2Varbinary
    {

        public IBMDB2Binary(): base()
        {
            m_type = VSDataType.SQL_TYPE_BINARY;
            m_length = VSDataType.SQL_DEFAULT_CHARACTER_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
    }
}
