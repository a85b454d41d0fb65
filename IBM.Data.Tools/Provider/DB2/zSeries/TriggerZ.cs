/*
 * Builds the catalog lookup for a table's triggers and the statement that sets the current schema,
 * on top of the shared trigger base class. GetDbObjectDetails checks the table owner and name,
 * escapes them into a where clause, and has CreateCatalogQuery wrap it in a SELECT on
 * SYSIBM.SYSTRIGGERS before the inherited GetSQLCommand turns the text into a command.
 * CreateUIParamPropertyInst supplies the TriggerPropertiesZ panel, and setCurrentSchemaSQL reads
 * its statement prefix from the connection kept at construction.
 */
using System;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	///<summary>
	/// Refer to ibm.data.tools.provider.db2.common.TriggerDB2.cs.
	///</summary>
	public class TriggerZ : VSTriggerDB2
	{
		/// <summary>
		/// The VSConnection part that isequivalent to what the VS .NET VSConnection
		/// does in a ADO.NET Data Provider VS .NET VSConnection implementation.</summary>
		private VSConnection dw;

		/// <summary>
		/// Refer to ibm.data.tools.provider.db2.common.TriggerDB2.cs.
		/// </summary>
		/// <param name="vsConnection"></param>
		public TriggerZ(VSConnection vsConnection) : base(vsConnection)
		{
			// Kept so setCurrentSchemaSQL can read the connection's SetCurrentSchemaSQL prefix.
			dw = vsConnection;
		}

		/// <summary>
		/// Refer to ibm.data.tools.provider.db2.common.TriggerDB2.cs.
		/// </summary>
		public override void CreateUIParamPropertyInst()
		{
			UIParamPropertiesInst = new TriggerPropertiesZ(this.VsConnectionInst.DataConn);
		}

		/// <summary>
		/// Refer to ibm.data.tools.provider.db2.common.TriggerDB2.cs.
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="uniqueName"></param>
		/// <returns></returns>
		public override VSCommand GetDbObjectDetails(
			string schemaName, string uniqueName)
		{
			// Only null or zero-length names are rejected; a name of spaces passes. The failure is
			// traced before the exception is thrown.
			if ((schemaName == null) || (schemaName.Length == 0) 
				|| (uniqueName == null) || (uniqueName.Length == 0))
			{
				IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(
					IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(
					IBM.Data.Tools.Utilities.Common.VSComponent.PROVIDERBASE).TraceError,
					"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// Doubling each single quote keeps a name inside its SQL literal, so O'NEIL becomes
			// 'O''NEIL'.
			string whereCausestr = 
				" where TBOWNER =  '" + schemaName.Replace("'", "''") +
				"'and TBNAME = '" + uniqueName.Replace("'", "''") + "'";

			// The filter is on the owning table, so the command returns every trigger on that
			// table.
			return GetSQLCommand(CreateCatalogQuery(whereCausestr));
		}

		/// <summary>
		/// CatalogQuery to IQI the trigger details.
		/// </summary>
		/// <param name="whereCausestr">Where Cause str passed in by the IQI
		/// cursor from the Trigger node.</param>
		/// <returns>The Constructed CatalogQuery.</returns>
		private string CreateCatalogQuery(string whereCausestr)
		{
			string catalogQuery = null;

			try
			{
				// The where clause is inserted exactly as given, so it must begin with a space and
				// the keyword. ORDER BY CREATEDTS lists the oldest trigger first.
				catalogQuery = "SELECT "
					+ "SCHEMA AS TRIGSCHEMA, "
					+ "NAME AS TRIGNAME, "
					+ "OWNER AS DEFINER, "
					+ "CREATEDBY AS QUALIFIER, "
					+ "TBOWNER AS TABSCHEMA, "
					+ "TBNAME AS TABNAME, "
					+ "TRIGTIME, "
					+ "TRIGEVENT, "
					+ "GRANULARITY, "
					+ "TEXT, "
					+ "REMARKS, "
					+ "CREATEDTS AS CREATE_TIME "
					+ "FROM SYSIBM.SYSTRIGGERS " + whereCausestr
					+ " ORDER BY CREATEDTS";
			}
			catch (Exception exp)
			{
				// If this path runs, catalogQuery is still null and null is returned.
				IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(
					IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(
					IBM.Data.Tools.Utilities.Common.VSComponent.DBPROVIDERDATA).TraceError,
					exp.StackTrace);
			}
			// A label and then the full query text are both written at the error trace level.
			IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(
				IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(
				IBM.Data.Tools.Utilities.Common.VSComponent.DBPROVIDERDATA).TraceError,
				"ZSeriesCatalogQuery");
			IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(
				IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(
				IBM.Data.Tools.Utilities.Common.VSComponent.DBPROVIDERDATA).TraceError,
				catalogQuery);

			return catalogQuery;
		}

		/// <summary>
		/// Refer to ibm.data.tools.provider.db2.common.TriggerDB2.cs.
		/// </summary>
		/// <param name="schemaName"></param>
		/// <returns></returns>
		public override string setCurrentSchemaSQL(string schemaName)
		{
			string str = null;

			// Null, empty or whitespace-only names return null. Trim is used only for this test,
			// and the name itself is not trimmed.
			if (schemaName != null && schemaName.Trim().Length != 0)
			{
				// For schema A'B the result is the connection's prefix followed by 'A''B'.
				str = dw.SetCurrentSchemaSQL +
					"'" + schemaName.Replace("'", "''") + "'";
			}

			return str;
		}

	} // End of the Class TriggerZ.

} // End of the namespace IBM.Data.Tools.Provider.DB2.zSeries.
