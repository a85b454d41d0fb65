/*
 * Lists the operations of one sample web service for the data explorer, keyed by the service name
 * passed as the first restriction. The result is a fixed table of method and service name pairs,
 * built in code and not read from the server.
 */
using System;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.ModelExtension.Common;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

namespace IBM.Data.Tools.ModelExtension.DbExtension {
	public class WebMethod  : MExtension {
		private static int COUNTER = 0;
		public WebMethod() : base() { }

		public override void SignUpFeatureList() { base.SignUpFeatureList(); }
		public override DataReader Enumerate (string 		typeNameFromHier,
											  VSConnection 	vsConnection,
											  string 		typeName,
											  object[] 	restrictions,
											  string 		sort)    {
			DataReader dr = null;
			try {
				DataTable dtable = new DataTable("WebMethod");
				DataColumnCollection columns = dtable.Columns;
				columns.Add(new DataColumn("WMName",typeof(string)));
				columns.Add(new DataColumn("WSName",typeof(string)));
				// GetEmployees yields only Select, and UpdateEmployeeService yields only Update.
				// Any other name, DepartmentTableService included, yields Select, Insert, Update
				// and Delete.
				if(restrictions[0].ToString() == "GetEmployees") {
					DataRow newRow = dtable.NewRow();
					newRow["WMName"]="Select";
					// Each row repeats the requested service name, so the rows can be tied back to
					// their parent node.
					newRow["WSName"]=restrictions[0].ToString();
					dtable.Rows.Add(newRow);
					newRow.AcceptChanges();
				} else if (restrictions[0].ToString() ==
						  "UpdateEmployeeService") {
					DataRow newRow = dtable.NewRow();
					newRow["WMName"]="Update";
					newRow["WSName"]=restrictions[0].ToString();
					dtable.Rows.Add(newRow);
					newRow.AcceptChanges();
				} else {
					DataRow newRow = dtable.NewRow();
					newRow["WMName"]="Select";
					newRow["WSName"]=restrictions[0].ToString();
					dtable.Rows.Add(newRow);
					newRow = dtable.NewRow();
					newRow["WMName"]="Insert";
					newRow["WSName"]=restrictions[0].ToString();
					dtable.Rows.Add(newRow);
					newRow = dtable.NewRow();
					newRow["WMName"]="Update";
					newRow["WSName"]=restrictions[0].ToString();
					dtable.Rows.Add(newRow);
					newRow = dtable.NewRow();
					newRow["WMName"]="Delete";
					newRow["WSName"]=restrictions[0].ToString();
					dtable.Rows.Add(newRow);
					newRow.AcceptChanges();
				}
				dr = new AdoDotNetDataTableReader(dtable);
			} catch (Exception e) { 
				// A null or empty restrictions array, or a null first element, fails inside the
				// try and reaches the caller as this connection exception.
				throw new VSConnectionException("Could not initialize connection name" + e);
			}   
			if (dr == null)   throw new VSConnectionException("Could not initialize connection name");
				return dr;
		}
	}
}
