/*
 * Holds a single catalog column name, DBALIAS, as a constant.
 */
namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Common constants
	/// </summary>
	public class CatalogColumns
	{
		public const string DbAliasColumn = "DBALIAS";		
	}
}
