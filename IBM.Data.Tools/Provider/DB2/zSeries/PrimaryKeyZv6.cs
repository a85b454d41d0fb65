using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.GUI;
using IBM.Data.Tools.BravoZa;
using System.Windows.Forms;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class PrimaryKeyZv6 : PrimaryKeyZ
    {
        #region VSPrimaryKeyZv6 methods
        public PrimaryKeyZv6(VSConnection vsConnection)
            : 
            base(vsConnection)
        {
        }

        /// <summary>
        /// Produces DDL only for a PrimaryKey instance. Any other IPrimaryKey gives an empty
        /// string.
        /// </summary>
        public override string GetCreateDDL(IPrimaryKey dbObject)
        {
            string strSql = "";
            if (dbObject is PrimaryKey)
            {
                strSql = GetPKCodeGen((PrimaryKey)dbObject);
            }
            return strSql;
        }

		private string GetPKCodeGen(PrimaryKey pk)
		{
			string columns = null;
			string constraintText = null;

			try
			{
				// A key that is not unique yields null, so this method can return null as well as
				// an empty string.
				if (pk.IsUnique == false)
					return null;

				// The column list comes from this object's ToString(), not from pk.
				columns = ToString();

				if (columns == null)
				{
					return null;
				}

				// The result is a constraint fragment starting with a newline and a tab, meant to
				// be placed inside a CREATE or ALTER TABLE body.
				constraintText = "\r\n\tPRIMARY KEY (" + columns + ")";
			}
			catch (Exception e)
			{
				// Errors are shown to the user and give null, not an exception.
				MessageBox.Show("In VSPrimaryKeyZv6 - GetPKCodeGen: " + e.Message);
			}
			return constraintText;
		}  

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if ((schemaName == null) || (schemaName.Length == 0) ||
               (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERBASE).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(621, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            // Uses the same filter shape as PrimaryKeyZ, and it must begin with " and" because it
            // is appended to the WHERE clause.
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
            string orderBy = " ORDER BY a.CONSTNAME, COLSEQ";

            return (sql + aFilter + orderBy);
        }

        #endregion VSPKeyZv6 methods
    }
}
