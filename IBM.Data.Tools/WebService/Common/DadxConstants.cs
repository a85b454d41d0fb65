/*
 * Names the XML elements and attributes of a DADX document as string constants. Element names
 * carry the dadx: prefix bound by xmlnsDadx, while attribute names and parameter-mode values are
 * unprefixed; being const, each value is compiled into every caller.
 */
namespace IBM.Data.Tools.WebService.Common
{
	public class DadxConstants
	{
		public const string operation     = "dadx:operation";
		public const string dadxDadx      = "dadx:DADX";
		public const string query         = "dadx:query";
		public const string call          = "dadx:call";
		/// <summary>
		/// insert, update and delete share the single value dadx:update, as do SQL_insert,
		/// SQL_update and SQL_delete with dadx:SQL_update, so a name comparison cannot tell these
		/// kinds apart.
		/// </summary>
		public const string insert        = "dadx:update";
		public const string update        = "dadx:update";
		public const string delete        = "dadx:update";
		public const string SQL_query     = "dadx:SQL_query";
		public const string documentation = "dadx:documentation";
		public const string SQL_insert    = "dadx:SQL_update";
		public const string SQL_update    = "dadx:SQL_update";
		public const string SQL_delete    = "dadx:SQL_update";
		public const string SQL_call      = "dadx:SQL_call";
		public const string result_set_metadata = "dadx:result_set_metadata";
		public const string result_set    = "dadx:result_set";
		public const string column        = "dadx:column";
		public const string name          = "name";
		public const string type          = "type";
		public const string parameter     = "parameter";
		public const string rowName       = "rowName";
		public const string metadata      = "metadata";
		public const string nullable      = "nullable";
		public const string kind          = "kind";
		public const string parmMode_in   = "in";
		public const string parmMode_out  = "out";
		public const string parmMode_inout   = "inout";
		public const string parmMode_retval   = "retval";
		public const string dadx          = "dadx";
		public const string xmlnsDadx     = "xmlns:dadx";
	}
}
