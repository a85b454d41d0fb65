/*
 * Lists every schema in SYSCAT.SCHEMATA, one row per schema with its owner, definer and remarks,
 * sorted by schema name.
 */
using System.Data.Common;

using IBM.Data.Tools.Provider.Common;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
   /// <summary>
   /// Description for SchemaLUW.
   /// </summary>
   public class SchemaLUW : VSSchema
   {
      public SchemaLUW(VSConnection vsConnection): base(vsConnection) {}

      public override VSCommand GetDbObject()
      {

         // FOR FETCH ONLY WITH UR makes this a read-only, uncommitted-read query, so it can see
         // uncommitted rows.
         return GetSQLCommand("SELECT schemaName, owner, definer, remarks "
                              + "FROM SYSCAT.Schemata "
                              + " ORDER BY schemaName "
                              + " FOR FETCH ONLY WITH UR");

      }
   }
}
