using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.GUI;
using IBM.Data.Tools.BravoZa;
using System.Windows.Forms;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class PrimaryKeyZ : VSPrimaryKeyDB2
    {
        #region VSPrimaryKeyZ methods
        public PrimaryKeyZ(VSConnection vsConnection)
            : 
            base(vsConnection)
        {
        }

        /// <summary>
        /// Finds the primary-key columns for one table. Both names are required and are quoted with
        /// doubled single quotes.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if ((schemaName == null) || (schemaName.Length == 0) ||
               (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERBASE).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(620, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            // The filter is appended after the join conditions, so it must begin with " and". The
            // column join to SYSCOLUMNS matches on creator.
            string aFilter = " and a.TBCREATOR='" + schemaName.Replace("'", "''") +
                             "'and a.TBNAME = '" + uniqueName.Replace("'", "''") + "'";
            return (base.GetSQLCommand(getSQLDetails(aFilter)));
        }

        private string getSQLDetails(string aFilter)
        {
            string sql = "SELECT a.CONSTNAME, a.TBCREATOR AS TABSCHEMA, " +
                            "a.TBNAME AS TABNAME, a.CREATOR AS DEFINER, a.TYPE, " +
                            "c.TYPENAME , b.COLNAME, b.COLSEQ " +
                      " FROM SYSIBM.SYSTABCONST a, SYSIBM.SYSKEYCOLUSE b , SYSIBM.SYSCOLUMNS c " +
                      " WHERE " +
                      " a.TBCREATOR = b.TBCREATOR AND " +
                      " a.TBNAME = b.TBNAME " +
                      " AND " +
                      " a.CONSTNAME = b.CONSTNAME AND a.TYPE IN ('P') " +
                      " AND b.TBCREATOR = c.TBCREATOR AND b.TBNAME = c.TBNAME AND b.COLNAME = c.NAME ";
            // Sorting by COLSEQ gives the key columns in the order they are declared in the key.
            string orderBy = " ORDER BY a.CONSTNAME, COLSEQ";
            return (sql + aFilter + orderBy);
        }
        #endregion VSPKeyZ methods
    }
}
