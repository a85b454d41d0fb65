using System.Data.Common;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
   /// <summary>
   /// Description for TablespaceLUW.
   /// </summary>
   public class TablespaceLUW : VSTablespace
   {
      public TablespaceLUW(VSConnection vsConnection) : base(vsConnection) {}

      /// <summary>
      /// Lists tablespaces with the name of their buffer pool, ordered by name. The inner join
      /// leaves out any tablespace whose buffer pool id has no match in SYSCAT.BUFFERPOOLS.
      /// </summary>
      public override VSCommand GetDbObject()
      {

         // DISTINCT collapses rows that come out identical after the join.
         return GetSQLCommand("SELECT DISTINCT t.TBSpace, t.TbSpaceType, "
                            + "t.Datatype,t.Extentsize,  t.PreFetchSize, "
                            + "t.Overhead, t.TransferRate,t.NGName, "
                            + "t.BufferpoolId, b.bpName,  " 
                            + "t.Remarks, t.TBSpaceId , t.PAGESIZE "
                            + "from SYSCAT.tablespaces as t, "
                            + "SYSCAT.bufferpools as b  "
                            + "where t.Bufferpoolid = b.Bufferpoolid "
                            + " ORDER BY TBSpace "
                            + " FOR FETCH ONLY WITH UR");

      }
   }
}
