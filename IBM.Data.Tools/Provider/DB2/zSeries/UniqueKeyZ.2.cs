/*
 * Looks up the unique-key constraints of one table in the mainframe catalog. GetDbObjectDetails
 * checks both names, escapes them into a filter clause, appends that clause to a fixed catalog
 * join and passes the text to the inherited GetSQLCommand. Rows come back one per key column,
 * ordered by constraint name and then column position, so each constraint's columns arrive
 * together and in key order.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class UniqueKeyZ : VSUniqueKeyDB2
    {
        public UniqueKeyZ(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        /// <summary>
        /// Gives the designer a z-specific properties object for unique-key parameters in place of
        /// the one the DB2 base class would create.
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new UniqueKeyPropertiesZ();
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Null or empty names are rejected with a trace entry before any SQL is built, so the
            // filter never compares against an empty literal.
            if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2_Z).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            // The clause opens with " and" because it is appended after the fixed WHERE
            // conditions. Each name has its quotes doubled first, so AB'C becomes 'AB''C'.
            string filterClause = " and a.TBCREATOR='" + EscapeLiteral(schemaName) + "'" + "and a.TBNAME = '" + EscapeLiteral(uniqueName) + "'";

            // Use the base class's method
            return base.GetSQLCommand(GetSQLStatementDB2(filterClause));


        }

        private string GetSQLStatementDB2(string filterClause)
        {
            // a.TYPE IN ('U') keeps only unique constraints. Joining SYSCOLUMNS on creator, table
            // and column name adds each key column's TYPENAME.
            return
                "SELECT a.CONSTNAME, a.TBCREATOR AS TABSCHEMA, " +
                "a.TBNAME AS TABNAME, a.CREATOR AS DEFINER, " +
                "a.TYPE, c.TYPENAME, " +
                "b.COLNAME, b.COLSEQ " +
                " FROM " +
                "SYSIBM.SYSTABCONST a, SYSIBM.SYSKEYCOLUSE b , SYSIBM.SYSCOLUMNS c " +
                "WHERE a.TBCREATOR = b.TBCREATOR AND " +
                " a.TBNAME = b.TBNAME " +
                " AND " +
                " a.CONSTNAME = b.CONSTNAME AND a.TYPE IN ('U') " +
                " AND b.TBCREATOR = c.TBCREATOR AND b.TBNAME = c.TBNAME AND b.COLNAME = c.NAME "
                         + filterClause + " ORDER BY a.CONSTNAME, COLSEQ";
        }

        private static string EscapeLiteral(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }

    }

} // namespace IBM.Data.Tools.Provider.DB2.zSeries
