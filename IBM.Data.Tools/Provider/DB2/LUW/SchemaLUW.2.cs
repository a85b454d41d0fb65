/*
 * Supplies the query that lists every schema in a DB2 LUW database from SYSCAT.SCHEMATA, returning
 * name, owner, definer and remarks. There is no filter.
 */
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// This class derives from VSSchema to do the work of obtaining
	/// the list of schemas from the LUW database catalog (syscat.schemas)
	/// </summary>
	public class SchemaLUW: VSSchema
	{
		/// <summary>
		/// public constructor for creating a new SchemaLUW object
		/// </summary>
        public SchemaLUW(IBM.Data.Tools.Provider.Common.VSConnection vsConnection)
            : base(vsConnection) { }
		
		/// <summary>
		/// This method returns a command object containing the catalog query for
		/// fetching all schemas from the database connection that is 
		/// passed in through the SchemaLUW constructor
		/// </summary>
		/// <returns></returns>
		public override VSCommand GetDbObject()
		{
			// FOR FETCH ONLY marks the cursor read-only, and WITH UR reads at uncommitted-read
			// isolation. The rows come back ordered by schema name.
			return GetSQLCommand("SELECT schemaName, owner, definer, remarks FROM SYSCAT.Schemata  ORDER BY schemaName  FOR FETCH ONLY WITH UR");
		}
	}
}
