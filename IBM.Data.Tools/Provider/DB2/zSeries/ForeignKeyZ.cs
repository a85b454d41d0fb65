using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class ForeignKeyZ : VSForeignKeyDB2
    {
        #region VSForeignKeyZ methods

        public ForeignKeyZ(VSConnection vsConnection)
            :
            base(vsConnection)
        {
        }
        #endregion VSForeignKeyZ methods

        public override void CreateUIParamPropertyInst()
        {
            this.UIParamPropertiesInst = new ForeignKeyPropertiesZ();
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Both names must be non-empty, because an empty value would build a filter that
            // matches nothing.
            if ((schemaName == null) || (schemaName.Length == 0) ||
               (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERBASE).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(607, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            // Single quotes are doubled so that a name such as O'BRIEN stays inside the SQL
            // literal. This filter is spliced into the inner subquery, aliased a.
            string aFilter = " and a.CREATOR='" + schemaName.Replace("'", "''") +
                              "' and a.TBNAME = '" + uniqueName.Replace("'", "''") + "'";
            return (base.GetSQLCommand(getSQLDetails(aFilter)));
        }

        private string getSQLDetails(string aFilter)
        {
            // The foreign-key columns are paired with the referenced key columns by ordinal
            // position (FKCOLSEQ = COLSEQ). The first FK column therefore matches the first key
            // column of the referenced table.
            string sql = "SELECT T1.CONSTNAME, T1.TABSCHEMA, T1.TABNAME, " +
                          " T1.REFTABSCHEMA, T1.REFTABNAME, T1.DELETE_RULE, T1.FKCOLUMN_NAME ,T1.FKCOLSEQ, T2.COLNAME as PKCOLUMN_NAME " +
                          ",T2.COLSEQ  as PKCOLSEQ FROM (SELECT a.RELNAME AS CONSTNAME,  a.CREATOR AS TABSCHEMA, a.TBNAME AS TABNAME, " +
                          " a.REFTBCREATOR AS REFTABSCHEMA, a.REFTBNAME AS REFTABNAME, a.DELETERULE as DELETE_RULE, " +
                          " b.COLNAME as FKCOLUMN_NAME ,b.COLSEQ as FKCOLSEQ FROM  SYSIBM.SYSRELS a ,SYSIBM.SYSFOREIGNKEYS b " +
                          " where (a.RELNAME = b.RELNAME and a.CREATOR = b.CREATOR " +
                          " and a.TBNAME = b.TBNAME " +
                          aFilter +
                          " )) AS T1, SYSIBM.SYSKEYCOLUSE T2 " +
                          " where (T1.REFTABSCHEMA = T2.TBCREATOR and " +
                          " T1.REFTABNAME = T2.TBNAME AND T1.FKCOLSEQ = T2.COLSEQ )";
            // Keeps the rows of one constraint together and in column order, which callers that
            // group rows by constraint depend on.
            string orderBy = " ORDER BY T1.TABSCHEMA, T1.TABNAME, T1.CONSTNAME, T1.FKCOLSEQ";

            return (sql + orderBy);
        }

        /// <summary>
        /// Maps the catalog delete rule code to its SQL keyword. Only the first character is read.
        /// Blank, null or unknown codes give an empty string.
        /// </summary>
        public override string ConvertOnDeleteRuleToString(string catalogStr)
        {
            string convertedStr = "";
            try
            {
                if (catalogStr == null || catalogStr.Trim().Length == 0)
                {
                    return convertedStr;
                }
                char[] ch = catalogStr.ToCharArray();
                switch (ch[0])
                {
                    case 'A':
                        convertedStr = "NO ACTION";
                        break;
                    case 'C':
                        convertedStr = "CASCADE";
                        break;
                    case 'N':
                        convertedStr = "SET NULL";
                        break;
                    case 'R':
                        convertedStr = "RESTRICT";
                        break;
                    default:
                        convertedStr = "";
                        break;
                };
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FKEY).TraceError, "Error converting onDelete to string");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FKEY).TraceError, e.Message);
                VsaiDB2Trace.FncData(606, 1, e.Message);
            }
            return convertedStr;
        }

        /// <summary>
        /// Always empty, so no ON UPDATE rule is reported for this platform.
        /// </summary>
        public override string ConvertOnUpdateRuleToString(string catalogStr)
        {
            return "";
        }
    }
}
