/*
 * Lists the result sets of one procedure, identified by name, schema and specific name. The
 * procedures provider supplies the reader directly; if it throws, an empty reader is prepared. The
 * provider's routine result-set value then decides whether to offer the definition dialog, which
 * appears only when that value is null or empty. The dialog is seeded with saved definitions and
 * the procedure name found by GetDbObject, and after OK derivation runs once more. Errors in this
 * fallback are traced and reported, never rethrown.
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
	using IBM.Data.Tools.ModelExtension.Common;
	using IBM.Data.Tools.Widgets;

	/// <summary>
	/// VS Model Extension for Procedure ResultSet. This extension is triggered when someone expands the ResultSets
	/// node in the DDLE tree for a result set underneath the Procedures node. Used on ZOS and iSeries for deferred
	/// result sets
	/// </summary>
	public class ProcedureRSetSE : IBM.Data.Tools.ModelExtension.Common.MExtensionBase
	{
		public ProcedureRSetSE()
		{
		}
		/// <summary>
		/// Responsible for reading the procedure result sets.
		/// </summary>
		public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, object[] restrictions, string sort)
		{
			//check if restrictions contains what we expect it to
			if (vsConnection == null || ((restrictions == null) || (restrictions.Length < 3) || ((restrictions[0] == null) || (restrictions[0].ToString() == null) || (restrictions[0].ToString().Length == 0)) || ((restrictions[1] == null) || (restrictions[1].ToString() == null) || (restrictions[1].ToString().Length == 0)) || ((restrictions[2] == null) || (restrictions[2].ToString() == null) || (restrictions[2].ToString().Length == 0))))
			{
				// Three non-empty restrictions are required here, one more than ProcedureRSet
				// needs: procedure name, schema and specific name, in that order.
				throw new ArgumentException("ProcedureRSet Enumerate");
			}
			DataReader dataReader = null;
			String procname = restrictions[0].ToString();
			String schemaname = restrictions[1].ToString();
			String specname = restrictions[2].ToString();
			try
			{
				// The specific name takes part only in this first lookup; the fallback below works
				// from procedure name and schema alone.
				dataReader = vsConnection.ProceduresFolderProvider.GetDataReaderRSDetails(procname,schemaname,specname);
			}
			catch(Exception ee)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.General).TraceInfo, "Error discovering result set. Now trying to open UI"+ee.Message);
				try
				{
				//give user chance to open result set designer to add rs info
				//create empty data table (to do this the caller, IdeExtMgr needs to be changed. It does not like null reader ret values)
				dataReader = new Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetDataTableReader(new DataTable());

				// A non-empty value here skips the dialog entirely and leaves the empty reader as
				// the result; only null or empty leads to the definition UI.
				String flag=vsConnection.ProceduresFolderProvider.GetRoutineResultSets(procname,schemaname);
                
				if(flag==null || flag.Length==0)
				{
					VSCommand resultSetRS2 = vsConnection.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(procname, schemaname);
					DataSet dscopy = new DataSet();
					try
					{
						// Failures loading or cleaning the saved definitions are ignored, leaving
						// dscopy as an empty DataSet for the dialog.
						dscopy = vsConnection.ProceduresFolderProvider.getResultSetDefDataset(vsConnection, procname, schemaname);
						vsConnection.ProceduresFolderProvider.cleanUpDatasetForMsBug(ref dscopy);
					}
					catch
					{
						//we don't care
					}

					string nameOfSP=null;
					// nameOfSP comes from the PROCNAME column of the first row; when no row is
					// found it stays null and the dialog gets null for that argument.
					DataTable isprocFoundTable= vsConnection.ProceduresFolderProvider.GetDbObject(procname,schemaname).GetDataTable();
					
					//proc found,get the name
					if (isprocFoundTable != null && isprocFoundTable.Rows != null && isprocFoundTable.Rows.Count > 0)
					{											
					 nameOfSP = isprocFoundTable.Rows[0]["PROCNAME"].ToString();
					}

					//Unable to get the resultset for  UDF/SP so open the resultset designer
					ResultsetDefdlg dlg = null;
					//open UI first time
					dlg = new ResultsetDefdlg();
					dlg.Initialize(dscopy, resultSetRS2, procname,nameOfSP,schemaname, vsConnection,vsConnection.GetXml());
					dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
					dlg.ShowDialog();
					System.Windows.Forms.DialogResult dlgResult = dlg.DialogResult;
					dlg.Dispose();

					/* User can press the ok to get the recreated result set info, or cancel the operation */
					if (dlgResult != System.Windows.Forms.DialogResult.Cancel)
					{
					/* encountered an error extracting result set informaton. Probably the procedure need to be built
					 * Since we've gotten this far from the UI. We know that the user pressed ok. In that case we can 
					 * force it to build, and attempt to refresh result sets again */
						dscopy = vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(procname, schemaname);
						// There is a single re-derive after a non-Cancel close. A null DataSet
						// keeps the empty reader; otherwise the reader covers only the first
						// table.
						if(dscopy != null)
							dataReader = new Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetDataTableReader(dscopy.Tables[0]);
					}
				}
				}
				catch(Exception ee1)
				{
					// Covers everything after the first failure, including the dialog and the
					// second derivation: the error is traced, a localized message is shown, and
					// the current reader is returned.
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.General).TraceInfo, "Error showing result set definition UI"+ee1.Message);

					//tell the user about it
					System.Windows.Forms.MessageBox.Show(CNLS.loadString("Error_Rs"));
				}

				
			}
			return dataReader;
		}

		public void Click_OpenRSDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			System.Windows.Forms.MessageBox.Show("inside");
		}

		public override void SignUpFeatureList()
		{
			//let extension manager know which features are supported
			base.SignUpFeatureList ();
			base.ListOfFeatures.SetFeature( ModelFeature.OpenRSDefn, SupportEnum.Supported);
		}
	}
}
