/*
 * Produces the single folder row placed under a procedure's result-set node. Enumerate builds an
 * in-memory table with Name, Schema and Routine columns and fills one row whose Name is always
 * ResultSet. It copies schema and routine from the restrictions when both are present, then wraps
 * the table in a reader.
 */
namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using System;
	using System.Data;
	using Microsoft.VisualStudio.Data;
	using Microsoft.VisualStudio.Shell.Interop;
	using IBM.Data.Tools.Extension.Common;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.ModelExtension.Common;
	using IBM.Data.Tools.Utilities.Common;

	public class ProcedureRSets : IBM.Data.Tools.ModelExtension.Common.MExtension
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ProcedureRSets()
		{
		}
		
		/// <summary>
		/// Enumerate the IBM procedures result sets Folder through this method.
		/// </summary>
		/// <param name="typeNameFromHier">This is the ExtensionID attribute specified in the .ddle file</param>
		/// <param name="vsConnection">Connection object which contains hook to get to the IBM procedures</param>
		/// <param name="typeName">This is the ID attribute specified in the .ddle file</param>
		/// <param name="restrictions">Schema and routine name of the procedure</param>
		/// <param name="sort">Sorting information of the contents of this data table</param>
		/// <returns>The DataReaderObject containing the table of result sets</returns>
		public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection,
			string typeName, object[] restrictions, string sort)
		{
			DataReader dataReader = null;
			try
			{
				/* Now retrieve/enumerate the procedures */
				DataTable dataT= new DataTable("");

				DataColumnCollection cols = dataT.Columns;
				cols.Add(new DataColumn("Name",typeof(string)));
				cols.Add(new DataColumn("Schema",typeof(string)));
				cols.Add(new DataColumn("Routine",typeof(string)));	

				DataRow dataR = dataT.NewRow();
				dataR["Name"] = "ResultSet";
				// Here restrictions[0] is the schema and restrictions[1] the routine. When the
				// connection or either value is missing, the row is still added with only Name
				// set, leaving Schema and Routine as DBNull.
				if(vsConnection != null && restrictions != null && restrictions.Length >1 && restrictions[0] != null && restrictions[0].ToString() != null && restrictions[0].ToString().Length > 0 && restrictions[1] != null && restrictions[1].ToString() != null && restrictions[1].ToString().Length > 0)
				{
					dataR["Schema"] = restrictions[0].ToString();
					dataR["Routine"] = restrictions[1].ToString();
					/* This is an ugly hack for VS bug when excuting a procedure from the command window. */
					ProviderCommon.SchemaForRSHack = restrictions[0].ToString();
					// The schema and procedure name are also stored in static ProviderCommon
					// fields, so each enumeration overwrites the values left by the previous one.
					ProviderCommon.SpNameForRSHack = restrictions[1].ToString();
				}
				dataT.Rows.Add(dataR);
				// Marks the new row Unchanged rather than Added before the reader is built.
				dataR.AcceptChanges();
				/* Return the DataReader */
				dataReader = new Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetDataTableReader(dataT);
			}
			catch(Exception ex)
			{
				// Any failure is rethrown as an EnumerateException with the original as its inner
				// exception.
				throw new EnumerateException("Could not enumerate ProcedureRSets",ex);
			}
			return dataReader;
		}
	}
}
