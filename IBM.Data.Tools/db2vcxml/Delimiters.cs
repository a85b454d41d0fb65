/*
 * Separator constants: CommaSeparator is a string, while the other three are chars.
 */
namespace IBM.Data.Tools.db2vcxml
{
	public class Delimiters
	{
		public const string CommaSeparator ="," ;
		public const char DotSeparator ='.' ;
		public const char SpaceSeparator =' ' ;
		public const char SemicolonSeparator = ';';
	}
}
