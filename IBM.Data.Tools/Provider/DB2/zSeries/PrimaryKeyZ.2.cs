/*
 * Builds the catalog query that returns a table's primary key with its columns and their type
 * names. GetDbObjectDetails checks the schema and table names, escapes them into a WHERE fragment
 * and passes it to GetQuery, which joins the constraint, key-column and column catalogs. The
 * finished text goes to the inherited GetSQLCommand.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  using System;
  using IBM.Data.Tools.Provider.Common;
  using IBM.Data.Tools.Utilities.Common;
  using IBM.Data.Tools.Provider.DB2;

	public class PrimaryKeyZ : VSPrimaryKeyDB2
	{
		#region Constructors 
		public PrimaryKeyZ( VSConnection vsConnection ): base(vsConnection) {}		
		#endregion
        
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names are needed because they become equality tests, and an empty one could
			// never match.
			if( schemaName == null || 
				schemaName.Length == 0 || 
				uniqueName == null ||
				uniqueName.Length == 0 )
			{
                VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.PRIMARYKEY).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			} 

			// Quotes are doubled so a name such as A'B is sent as A''B. The fragment begins with
			// "and" because GetQuery adds it after its own WHERE conditions.
			string sql_where = " and a.TBCREATOR='" + schemaName.Replace("'", "''") + "'and a.TBNAME = '" + uniqueName.Replace("'", "''") + "'";
			return base.GetSQLCommand( this.GetQuery(sql_where) );
		}
    
        private string GetQuery(  string where_stmt )
        {
          // Only constraints of type 'P' are kept, with one row per key column. Ordering by COLSEQ
          // keeps the columns in key order within each constraint.
          string sql_stmt = "SELECT a.CONSTNAME, a.TBCREATOR AS TABSCHEMA, a.TBNAME AS TABNAME, a.CREATOR AS DEFINER, a.TYPE, c.TYPENAME , b.COLNAME, b.COLSEQ  " +
              " FROM SYSIBM.SYSTABCONST a, SYSIBM.SYSKEYCOLUSE b , SYSIBM.SYSCOLUMNS c " +
              " WHERE a.TBCREATOR = b.TBCREATOR AND  a.TBNAME = b.TBNAME " +        
              " AND  a.CONSTNAME = b.CONSTNAME AND a.TYPE IN ('P') " +        
              " AND b.TBCREATOR = c.TBCREATOR AND b.TBNAME = c.TBNAME AND b.COLNAME = c.NAME ";
        
          string sql_order = " ORDER BY a.CONSTNAME, COLSEQ" ;

          return sql_stmt + where_stmt + sql_order;
        } 	    
    }
}
