/*
 * Operator words and routine language names used to build catalog filters, kept as string
 * constants.
 */
namespace IBM.Data.Tools.db2vcxml
{
	public class FilterOperators
	{
		public const string EmptyText = "";
		public const string InOperator ="IN";
		public const string NotInOperator ="NOT IN";
		public const string ContainsOperator ="contains";
		public const string EndsWithOperator ="endswith";
		public const string StartsWithOperator = "startswith";
		public const string SqlLanguage = "SQL";
		public const string CLanguage = "C";
		public const string JavaLanguage = "JAVA";
		public const string ClrLanguage = "CLR";
		/// <summary>
		/// The percent sign is the SQL LIKE wildcard, used with LikeOperator and NotLikeOperator.
		/// </summary>
		public const string LikeWildcard = "%";
		public const string LikeOperator = "like";
		public const string NotLikeOperator = "not like";

	}
}
