/*
 * Builds unique-key DDL whose constraint clause carries no name, and repeats the parent's catalog
 * lookup. GetUKCodeGen here hides the base method instead of overriding it. GetCreateDDL is
 * therefore overridden again so that calls made through the base type reach this version,
 * including the ADD steps of the inherited alter logic. The query and escaping helpers are
 * repeated because the parent's copies are private.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class UniqueKeyZv6 : UniqueKeyZ
    {
        public UniqueKeyZv6(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        public override string GetCreateDDL(IUniqueKey dbObject)
        {

            string sql = "";
            UniqueKey uk = dbObject as UniqueKey;
            if (uk != null)
                sql = GetUKCodeGen(uk);

            return sql;
        }


        public string GetUKCodeGen(UniqueKey uk)
        {
            string columns = null;
            string statement = null;

            try
            {
                // A key that is not schema-qualified produces null rather than an error.
                if (!(uk.IsSchemaQualified()))
                {
                    return null;
                }


                // The column text comes from the key's ToString. A null there also yields null.
                columns = uk.ToString();
                if (columns == null)
                    return null;

                // Example: column text C1, C2 gives a new line, a tab and UNIQUE (C1, C2), with no
                // CONSTRAINT name.
                statement = Environment.NewLine + '\t' + "UNIQUE (" + columns + ")";

            }
            catch (Exception e)
            {
                // Errors are shown to the user in a message box, and whatever statement was built,
                // usually null, is returned.
                MessageBox.Show("In GetUKCodeGen: " + e.Message);
            }

            return statement;
        }



        /// <summary>
        /// Uses the same validation and catalog query as UniqueKeyZ, rebuilt from this class's own
        /// private helpers.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2_Z).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            string filterClause = " and a.TBCREATOR='" + EscapeLiteral(schemaName) + "'" + "and a.TBNAME = '" + EscapeLiteral(uniqueName) + "'";

            // Use the base class's method
            return base.GetSQLCommand(GetSQLStatementDB2(filterClause));


        }

        private string GetSQLStatementDB2(string filterClause)
        {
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
