/*
 * Reuses the conversion, length and type lists of IBMDB2Integer, whose constructor runs first,
 * then switches the type to IDENTITY.
 */
using System.Data.Common;

using IBM.Data.DB2;



using IBM.Data.Tools.DataType.Common;
using System.Data.OleDb;



namespace IBM.Data.Tools.Provider.DB2
{
    public class IBMDB2Identity : IBMDB2Integer
    {

        public IBMDB2Identity()
        {
            m_type = VSDataType.SQL_TYPE_IDENTITY;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_INTEGER;
        }


    }
}
