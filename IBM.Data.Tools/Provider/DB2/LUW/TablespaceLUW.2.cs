/*
 * Supplies the query that lists DB2 LUW tablespaces along with their storage settings and the name
 * of the buffer pool each one uses. It joins SYSCAT.TABLESPACES to SYSCAT.BUFFERPOOLS.
 */
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// This class derives from VSTablespace to do the work of obtaining
	/// the list of tablespaces from the LUW database catalog (syscat.tablespaces)
	/// </summary>
	public class TablespaceLUW: VSTablespace
	{
		/// <summary>
		/// public constructor for creating a new TablespaceLUW object
		/// </summary>
        public TablespaceLUW(IBM.Data.Tools.Provider.Common.VSConnection vsConnection)
            : base(vsConnection){ }
		
		/// <summary>
		/// This method returns a command object containing the catalog query for
		/// fetching all tablespaces from the database connection that is 
		/// passed in through the TablaspaceLUW constructor
		/// </summary>
		/// <returns></returns>
		public override VSCommand GetDbObject()
		{
            // The inner join on BUFFERPOOLID supplies bpName, so a tablespace whose buffer pool id
            // has no matching row is left out of the list. The read is read-only at
            // uncommitted-read isolation, ordered by tablespace name.
            return GetSQLCommand("SELECT DISTINCT t.TBSpace, t.TbSpaceType, t.Datatype,t.Extentsize,  t.PreFetchSize, t.Overhead, t.TransferRate,t.NGName, t.BufferpoolId, b.bpName,  t.Remarks, t.TBSpaceId , t.PAGESIZE from SYSCAT.tablespaces as t, SYSCAT.bufferpools as b  where t.Bufferpoolid = b.Bufferpoolid  ORDER BY TBSpace  FOR FETCH ONLY WITH UR");
		}	
	}
}
