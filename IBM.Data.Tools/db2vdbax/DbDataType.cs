/*
 * Declares an empty data-type class with only a parameterless constructor.
 */
using IBM.Data.Tools.db2vcnui;

namespace IBM.Data.Tools.db2vdbax
{
	public class DbDataType
	{
		public DbDataType()
		{
		}
	}
}
