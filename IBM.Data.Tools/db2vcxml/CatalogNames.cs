/*
 * Names used when querying the database catalog: catalog object kinds, object type words, catalog
 * column names and short lowercase source identifiers, all kept as string constants.
 */
namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Common constants
	/// </summary>
	public class CatalogNames
	{
		public const string Schemas = "SCHEMAS";		
		public const string Tablespaces = "TABLESPACES";		
		public const string Indexes = "INDEXS";
		public const string Triggers = "TRIGGERS";
		public const string Tables = "TABLES";
		public const string IndexType = "INDEX";
		public const string TriggerType = "TRIGGER";
		public const string TableType = "TABLE";		
		public const string ViewType = "VIEW";
		/// <summary>
		/// The same TABNAME and TABSCHEMA text is written as literals in
		/// DbHelper.GetSchemaAndNameColumns, so changing these values does not change that method.
		/// </summary>
		public const string TabNameColumn = "TABNAME";
		public const string TabSchemaColumn = "TABSCHEMA";
		public const string DbTblSource	="ibmdbtbl";
		public const string DbViewSource	="ibmdbvw";
		public const string DbSpSource	="ibmdbsp";
		public const string DbUdfSource	="ibmdbudf";
		public const string ProcedureType	="PROCEDURE";
		public const string FunctionType	="FUNCTION";
		public const string ScriptType	    ="SCRIPT";
		public const string CreatorColumn		="CREATOR";
		public const string NameColumn        ="NAME";
		public const string UdTypeColumn      ="UDTYPE";
	}
}
