/*
 * Supplies the result-set rows shown under a stored procedure node. Enumerate first asks the
 * procedures provider to derive the result sets. If that throws, it falls back to a modal
 * result-set definition dialog seeded with any saved definitions. After the user confirms, it
 * derives the result sets once more. Unless the input check throws, a non-null reader always goes
 * back to the caller, and errors in the fallback are traced and reported instead of rethrown.
 */
namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using System;
	using System.Data;
	using System.Data.Odbc;
	using Microsoft.VisualStudio.Data;
	using Microsoft.VisualStudio.Shell.Interop;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.Extension.Common;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Provider.Package.Common;
	using IBM.Data.Tools.ModelExtension.Common;
	using IBM.Data.Tools.Widgets;

	/// <summary>
    /// IBM ProcedureRSet Extension
	/// </summary>
    public class ProcedureRSet : IBM.Data.Tools.ModelExtension.Common.MExtensionBase
	{
		public ProcedureRSet()
		{
		}
		/// <summary>
		/// Responsible for reading the procedure result sets. 
		/// </summary>
		public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, object[] restrictions, string sort)
		{
			// restrictions[0] must hold the procedure name and restrictions[1] the schema, both
			// non-empty, and a connection is required; otherwise an ArgumentException is thrown
			// before any database work.
			if (vsConnection == null || ((restrictions == null) || (restrictions.Length < 2) || ((restrictions[0] == null) || (restrictions[0].ToString() == null) || (restrictions[0].ToString().Length == 0)) || ((restrictions[1] == null) || (restrictions[1].ToString() == null) || (restrictions[1].ToString().Length == 0))))
			{
				throw new ArgumentException("ProcedureRSet Enumerate");
			}
			DataReader dataReader = null;
			String procname = restrictions[0].ToString();
			String schemaname = restrictions[1].ToString();
            try
            {
				// Only the first table of the derived DataSet is exposed through the reader; any
				// further tables are ignored.
				DataSet ds = vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(procname , schemaname);
				dataReader = new Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetDataTableReader(ds.Tables[0]);
                return dataReader;
            }
            catch (Exception ex)
            {
                try
				{
				/* encountered an error extracting result set informaton. Probably the procedure need to be built
				 * We can popup a message box asking the user if they'd like to force it to build, and then attempt
				 * to refresh result sets again */
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.General).TraceInfo, "Error discovering result set. Now trying to open UI"+ex.Message);
				
				//give user chance to open result set designer to add rs info
				//create empty data table (to do this the caller, IdeExtMgr needs to be changed. It does not like null reader ret values)
				dataReader = new Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetDataTableReader(new DataTable());

				// The cached connection name is refreshed before the dialog receives the
				// connection and its XML.
				string newName = vsConnection.DataConn.ConnectionName;
				if(VSServiceProvider.FixConnNameInVSCache(vsConnection.DataConn.ConnString,vsConnection.DataConn.InvariantName,out newName))
					vsConnection.DataConn.ConnectionName = newName;

				VSProc prc = vsConnection.ProceduresFolderProvider;

				String xml=vsConnection.GetXml();
				String disname ="";

				VSCommand resultSetRS2 = prc.GetDeriveResultSetRoutineCmd(procname, schemaname);

				// dscopy starts as an empty DataSet and stays empty if loading the saved
				// definitions or the clean-up fails, so the dialog still opens, just with nothing
				// filled in.
				DataSet dscopy = new DataSet();
				try
				{
					dscopy = vsConnection.ProceduresFolderProvider.getResultSetDefDataset(vsConnection, procname, schemaname);
					vsConnection.ProceduresFolderProvider.cleanUpDatasetForMsBug(ref dscopy);
				}
				catch
				{
					//we don't care.Go on and return a reader with 0 rows. This is a fail-safe hack for the bug.
				}

				// The object's XML details are loaded into a Procedure only to obtain p.Name,
				// which the dialog receives alongside the raw procedure name from the
				// restrictions.
				disname = prc.GetXmlDbObjectDetails(procname, schemaname);

				IBM.Data.Tools.BravoZa.Procedure p = new IBM.Data.Tools.BravoZa.Procedure(vsConnection.DataConn);
				p.SetXML(disname);
				ResultsetDefdlg dlg = null;
				//open UI first time
				dlg = new ResultsetDefdlg();
				dlg.Initialize(dscopy, resultSetRS2, procname,p.Name,schemaname, vsConnection,xml);
				dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				dlg.ShowDialog();
				System.Windows.Forms.DialogResult dlgResult = dlg.DialogResult;
				dlg.Dispose();

				// Both branches break, so the body runs at most once. A Cancel leaves the empty
				// reader; any other result re-derives the result sets and, when a DataSet comes
				// back, returns a reader over its first table.
				while (dlgResult != System.Windows.Forms.DialogResult.Cancel)	//UI returns ds table
				{
					/* encountered an error extracting result set informaton. Probably the procedure need to be built
					 * Since we've gotten this far from the UI. We know that the user pressed ok. In that case we can 
					 * force it to build, and attempt to refresh result sets again */
					dscopy = vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(procname , schemaname);
					if(dscopy == null)
						break;
					else
					{
						dataReader = new Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetDataTableReader(dscopy.Tables[0]);
						break;
					}
				}
				}
				catch(Exception ex1)
				{
					// Any failure while preparing or showing the dialog, or while re-deriving, is
					// traced and reported with a localized message, and the reader set so far is
					// returned.
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.General).TraceInfo, "Error showing result set definition UI"+ex1.Message);

					//tell the user about it
					System.Windows.Forms.MessageBox.Show(CNLS.loadString("Error_Rs"));
				}
			}
			return dataReader;
		}

		/// <summary>
		/// Event handler event for Result Set Definitions->Result Set Definition menu item.
		/// Opens the UI to manage result set information through Add-Edit-Delete ops. This UI is usually 
		/// used by people with elevated privileges who want to tweak the RS information to incorporate 
		/// versioning
		/// </summary>
		public void Click_OpenRSDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			System.Windows.Forms.MessageBox.Show("inside");
		}
		
		/// <summary>
		/// Provide the supported feature.
		/// Adds "Open Result Set Definition" menu item to procedures if supported
		/// </summary>
		public override void SignUpFeatureList()
		{
			//let extension manager know which features are supported
			base.SignUpFeatureList ();
			base.ListOfFeatures.SetFeature(ModelFeature.OpenRSDefn, SupportEnum.Supported);
		}
	}
}
