using IBM.Data.Tools.DataType.DB2;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.UI.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Provider specific subclass of VSDataType, typically for that provider's
	/// datatypes and general logic
	/// </summary>
	public class VSDataTypeI : VSDataTypeDB2
	{
		public	VSDataTypeI()
		{
			// The iSeries default long VARCHAR length is 32681, set in each constructor so the
			// value is the same however the object is created.
			SQL_DEFAULT_LONG_VARCHAR_LENGTH	=	32681;
		}

		public	VSDataTypeI(VSConnection vsConn) : base(vsConn)
		{
			SQL_DEFAULT_LONG_VARCHAR_LENGTH	=	32681;
		}

		public	VSDataTypeI(string type) : base(type)
		{
			SQL_DEFAULT_LONG_VARCHAR_LENGTH	=	32681;
		}
	}
}
