/*
 * Data-type provider for the mainframe variant; every constructor sets the static
 * VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH to 4004 after the base constructor, which affects
 * every user of that value.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;



namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// Summary description for VSDataTypeZ.
	/// </summary>
	public class VSDataTypeZ : VSDataTypeDB2
	{
		public VSDataTypeZ( ) : base ()
		{
			VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH = 4004;			
		}
		public VSDataTypeZ(VSConnection vsConn) : base (vsConn)
		{
			VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH = 4004;			
		}
		public VSDataTypeZ( string type ) : base (type)
		{
			VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH = 4004;			
		}
	}
}
