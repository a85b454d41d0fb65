using System;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// Unique key handling for zSeries v6, adding CREATE DDL generation to the catalog query.
    /// </summary>
    public class UniqueKeyZv6:UniqueKeyZ
    {		
		#region Constructors
		/// <summary>
		/// Constructor to instantiate the unique key.
		/// </summary>
		/// <param name="vsConnection">vsConnection</param>
		public UniqueKeyZv6(VSConnection vsConnection):base(vsConnection){		}
		#endregion Constructors

		#region Code generation overrides

		#region Code gen

		/// <summary>
		/// gets the code that creates this unique key.
		/// </summary>
		public override string GetCreateDDL(IUniqueKey dbObject)
		{
			// Returns an empty string when the object is not a UniqueKey, but null from
			// GetUKCodeGen when the key is not unique.
			string strReturnCode = "";
			UniqueKey uk = dbObject as UniqueKey;
			if (uk != null) 
			{
				strReturnCode = GetUKCodeGen(uk);
			}
			return strReturnCode;
		}


		public string GetUKCodeGen(UniqueKey uk)
		{
			string strColumns = null;
			string strUKCreateCode = null;

			try
			{
				// Only unique keys produce DDL; the column list comes from the key's ToString.
				if (!uk.IsUnique) return null;
				strColumns = uk.ToString();
				if (strColumns == null) return null;
			
				// Example: columns "A, B" produce "\r\n\tUNIQUE (A, B)", a fragment meant to sit
				// inside a CREATE TABLE column list.
				strUKCreateCode = "\r\n\tUNIQUE (" + strColumns +")";
			}
			catch (Exception e)
			{
				// On failure, a message box is shown and null is returned.
				System.Windows.Forms.MessageBox.Show("In GetUKCodeGen: " + e.Message);
			}

			return strUKCreateCode;
		}
		#endregion Code gen
	
	
		/// <summary>
		/// Gets the SQL command with the specified filter to fetch the properties of the
		/// required unique key.
		/// </summary>
		/// <param name="schemaName">Name of the schema.</param>
		/// <param name="uniqueName">Name of the unique key.</param>
		/// <returns>The SQL command object.</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names are required; null or empty throws ArgumentException.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UNIQUEKEY_P2).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(657, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			string strFilter = " and a.TBCREATOR='" + schemaName.Replace("'", "''") + "'" + "and a.TBNAME = '" + uniqueName.Replace("'", "''") + "'";
			return GetSQLCommand(getSQLDetails(strFilter));
		}


		/// <summary>
		/// Same catalog join as the base class; the filter must start with " and".
		/// </summary>
		private string getSQLDetails(string aFilter)
		{
			// Also the wherefilter for the select will be appended to this statement before setting the command object.
			string whereSELECT = "SELECT a.CONSTNAME, a.TBCREATOR AS TABSCHEMA, a.TBNAME AS TABNAME, a.CREATOR AS DEFINER, a.TYPE, c.TYPENAME, b.COLNAME, b.COLSEQ  FROM SYSIBM.SYSTABCONST a, SYSIBM.SYSKEYCOLUSE b , SYSIBM.SYSCOLUMNS c WHERE a.TBCREATOR = b.TBCREATOR AND  a.TBNAME = b.TBNAME  AND  a.CONSTNAME = b.CONSTNAME AND a.TYPE IN ('U')  AND b.TBCREATOR = c.TBCREATOR AND b.TBNAME = c.TBNAME AND b.COLNAME = c.NAME ";
            string whereOrderBy = " ORDER BY a.CONSTNAME, COLSEQ";
            VsaiDB2Trace.FncData(658, 1, whereSELECT + aFilter + whereOrderBy);
			return whereSELECT + aFilter + whereOrderBy;
		}
		#endregion Code generation overrides
    }
}
