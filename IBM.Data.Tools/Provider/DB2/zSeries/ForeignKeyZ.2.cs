/*
 * Specializes foreign-key handling for the z platform: it swaps in its own UI property object,
 * overrides the details query to read the SYSIBM catalog tables, and maps the catalog's one-letter
 * delete rules to DDL keywords. GetDbObjectDetails builds a filter for one table, GetFKeyDetail
 * wraps it in the join query, and GetSQLCommand turns that text into a command. Update rules
 * always convert to an empty string.
 */
using System;
using System.Data.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries 
{
    public class ForeignKeyZ : VSForeignKeyDB2
    {
        public ForeignKeyZ(VSConnection vsConnection) 
            : base(vsConnection)
        {
        }

        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new ForeignKeyPropertiesZ();
        }

        public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
        {
            // Both names are required; a null or empty one is traced and rejected with
            // ArgumentException.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONSOLE).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            // Single quotes are doubled so a name such as A'B stays inside its SQL literal; the
            // filter begins with " and" because GetFKeyDetail appends it to an existing WHERE
            // condition.
            string whereClause = " and a.CREATOR='" + schemaName.Replace("'", "''") + "' and a.TBNAME = '" + uniqueName.Replace("'", "''") + "'";

            return GetSQLCommand(GetFKeyDetail(whereClause));
        }

        private String GetFKeyDetail(String whereClause)
        {
            // The inner query joins each relationship with its foreign-key columns for the
            // filtered table; the outer query pairs every foreign-key column with the parent
            // table's key column of the same sequence number, so FK column 2 lines up with parent
            // key column 2. Rows come out grouped per constraint and ordered by column sequence.
            String refTableDetails = 
            "SELECT T1.CONSTNAME, T1.TABSCHEMA, T1.TABNAME,  T1.REFTABSCHEMA, T1.REFTABNAME, T1.DELETE_RULE, T1.FKCOLUMN_NAME ,T1.FKCOLSEQ, T2.COLNAME as PKCOLUMN_NAME ,T2.COLSEQ  as PKCOLSEQ FROM " +
            "(SELECT a.RELNAME AS CONSTNAME,  a.CREATOR AS TABSCHEMA, a.TBNAME AS TABNAME,  a.REFTBCREATOR AS REFTABSCHEMA, a.REFTBNAME AS REFTABNAME, a.DELETERULE as DELETE_RULE,  b.COLNAME as FKCOLUMN_NAME ,b.COLSEQ as FKCOLSEQ FROM " + 
            " SYSIBM.SYSRELS a ,SYSIBM.SYSFOREIGNKEYS b " +
            " where (a.RELNAME = b.RELNAME and a.CREATOR = b.CREATOR " +
            " and a.TBNAME = b.TBNAME " +  whereClause + " )) AS T1, SYSIBM.SYSKEYCOLUSE T2 " +
            " where (T1.REFTABSCHEMA = T2.TBCREATOR and " + 
            " T1.REFTABNAME = T2.TBNAME AND T1.FKCOLSEQ = T2.COLSEQ )";

            String orderBy = " ORDER BY T1.TABSCHEMA, T1.TABNAME, T1.CONSTNAME, T1.FKCOLSEQ";
            return refTableDetails + orderBy;
        }

        public override String ConvertOnDeleteRuleToString(String catalogStr)
        {
            String retStr = "";
            try
            {
                if (catalogStr != null && catalogStr.Trim().Length > 0)
                {
                    // Only the first character counts, and it is not trimmed: "C" gives CASCADE,
                    // while " C" passes the length check but falls to the default and gives an
                    // empty string. Null or blank input also yields an empty string.
                    char[] chArr = catalogStr.ToCharArray();
                    switch (chArr[0])
                    {
                        case 'A': retStr = "NO ACTION"; break;
                        case 'C': retStr = "CASCADE"; break;
                        case 'N': retStr = "SET NULL"; break;
                        case 'R': retStr = "RESTRICT"; break;
                        default: retStr = ""; break;
                    }
                }
            }

            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceError, "Error converting onDelete to string");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceError, e.Message);
            }

            return retStr;
        }

        public override String ConvertOnUpdateRuleToString(String catalogStr)
        {
            return "";
        }
 
    }
}
