using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// The class implements the datatype object
	/// and the associated methods
	/// </summary>
	public class VSDataTypeZ : VSDataTypeDB2
	{
		public VSDataTypeZ() : base()
		{
			// This static default is shared by all data types. Every constructor sets it to 4004,
			// so whichever zSeries data type is created last decides the value for everyone.
			VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH = 4004;
		}
		public VSDataTypeZ(VSConnection vsConn) : base(vsConn)
		{
			VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH = 4004;
		}
		public VSDataTypeZ(string type) : base(type)
		{
			VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH = 4004;
		}
	}
}
