/*
 * Supplies the server's data type handler, which differs from its DB2 base only in that every
 * constructor sets the default long varchar length to 32681. The value is written through the
 * VSDataType type, so it applies beyond the single instance being built.
 */
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    public class VSDataTypeI : VSDataTypeDB2
    {
        public VSDataTypeI()
            : base()
        {
            // the default long varchar length for iSeries is 32681
            VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH = 32681;
        }

        public VSDataTypeI(VSConnection vsConn)
            : base(vsConn)
        {
            // the default long varchar length for iSeries is 32681
            VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH = 32681;
        }

        public VSDataTypeI(string type)
            : base(type)
        {
            // the default long varchar length for iSeries is 32681
            VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH = 32681;
        }
    }
}
