/*
 * Lists the web methods of a web service as rows of method name and service name, chosen only by
 * the service name in the first restriction. Enumerate builds the table, wraps it in a data-table
 * reader and turns any failure into a connection exception.
 */
namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using System;
	using System.Data;
	using IBM.Data.Tools.ModelExtension.Common;
	using Microsoft.VisualStudio.Data;
	using Microsoft.VisualStudio.Data.AdoDotNet;
	using IBM.Data.Tools.Provider.Common;

	public class WebMethod : MExtension
	{
		#region extension methodes
		public override void SignUpFeatureList()
		{
			base.SignUpFeatureList();
		}
		
		public override DataReader Enumerate(
			string typeNameFromHier,
			VSConnection vsConnection,			
			String typeName,			
			object[] restrictions,
			String sort)
		{
			DataReader dataReader= null;
			try
			{
				DataTable dataTable = new DataTable("WebMethod");
				DataColumnCollection columns = dataTable.Columns;
				columns.Add(new DataColumn("WMName", typeof(System.String)));
				columns.Add(new DataColumn("WSName", typeof(System.String)));
				DataRow newRow;
				// Restrictions must hold at least one non-null entry, or the index or ToString
				// throws and the catch below rethrows it. For example, "GetEmployees" yields the
				// single row Select, GetEmployees.
				if(restrictions[0].ToString() == "GetEmployees")
				{
					newRow = dataTable.NewRow();
					newRow["WMName"] = "Select";
					newRow["WSName"] = restrictions[0].ToString();
					dataTable.Rows.Add(newRow);
					newRow.AcceptChanges();
				}
				else if(restrictions[0].ToString() == "UpdateEmployeeService")
				{
					newRow = dataTable.NewRow();
					newRow["WMName"] = "Update";
					newRow["WSName"] = restrictions[0].ToString();
					dataTable.Rows.Add(newRow);
					newRow.AcceptChanges();
				}
				else
				{
					// Any other name, such as DepartmentTableService, gets four rows: Select,
					// Insert, Update and Delete, each paired with that name.
					newRow = dataTable.NewRow();
					newRow["WMName"] = "Select";
					newRow["WSName"] = restrictions[0].ToString();
					dataTable.Rows.Add(newRow);
					newRow = dataTable.NewRow();
					newRow["WMName"] = "Insert";
					newRow["WSName"] = restrictions[0].ToString();
					dataTable.Rows.Add(newRow);
					newRow = dataTable.NewRow();
					newRow["WMName"] = "Update";
					newRow["WSName"] = restrictions[0].ToString();
					dataTable.Rows.Add(newRow);
					newRow = dataTable.NewRow();
					newRow["WMName"] = "Delete";
					newRow["WSName"] = restrictions[0].ToString();
					dataTable.Rows.Add(newRow);
					newRow.AcceptChanges();
				}
				dataReader = new AdoDotNetDataTableReader(dataTable);
			}
			catch (Exception e)
			{
				// The caught exception's text is appended to the message rather than kept as an
				// inner exception.
				throw new VSConnectionException("Could not initialize connection name" + e);
			}

			if (dataReader == null)
			{
				throw new VSConnectionException("Could not initialize connection name"); 
			}
			else
			{
				return dataReader;
			}
		}	
		#endregion
	}
}
