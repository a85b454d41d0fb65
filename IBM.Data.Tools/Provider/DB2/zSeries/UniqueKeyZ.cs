using System;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// Unique key support for zSeries.
	/// </summary>
    public class UniqueKeyZ : VSUniqueKeyDB2
    {
        #region Constructors

        /// <summary>
		/// Constructor to instantiate the Unique Key.
		/// </summary>
		/// <param name="vsConnection">Connection</param>
        public UniqueKeyZ(VSConnection vsConnection)
			: base(vsConnection)
		{

		}

		#endregion Constructors

        public override void CreateUIParamPropertyInst()
        {
            this.UIParamPropertiesInst = new UniqueKeyPropertiesZ();
        }

        /// <summary>
        /// Both names are required; null or empty throws ArgumentException before any SQL is built.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UNIQUEKEY_P2).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(655, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// Single quotes are doubled so a name like O'B becomes 'O''B' in the literal. No space
			// precedes the second "and", which is valid SQL because the literal's closing quote
			// ends the token.
			string strFilter = " and a.TBCREATOR='" + schemaName.Replace("'", "''") + "'" + "and a.TBNAME = '" + uniqueName.Replace("'", "''") + "'";
			return GetSQLCommand(getSQLDetails(strFilter));
		}


		/// <summary>
		/// The filter must begin with " and ..." because it is appended straight after the last
		/// join condition and before ORDER BY.
		/// </summary>
		private string getSQLDetails(string aFilter)
		{
			// Also the wherefilter for the select will be appended to this statement before setting the command object.
			string whereSELECT = "SELECT a.CONSTNAME, a.TBCREATOR AS TABSCHEMA, a.TBNAME AS TABNAME, a.CREATOR AS DEFINER, a.TYPE, c.TYPENAME, b.COLNAME, b.COLSEQ  FROM SYSIBM.SYSTABCONST a, SYSIBM.SYSKEYCOLUSE b , SYSIBM.SYSCOLUMNS c WHERE a.TBCREATOR = b.TBCREATOR AND  a.TBNAME = b.TBNAME  AND  a.CONSTNAME = b.CONSTNAME AND a.TYPE IN ('U')  AND b.TBCREATOR = c.TBCREATOR AND b.TBNAME = c.TBNAME AND b.COLNAME = c.NAME ";
            // Sorting by constraint name, then column sequence, keeps each key's columns together
            // and in key order.
            string whereOrderBy = " ORDER BY a.CONSTNAME, COLSEQ";
            VsaiDB2Trace.FncData(656, 1, whereSELECT + aFilter + whereOrderBy);
			return whereSELECT + aFilter + whereOrderBy;
		}
	}
}
