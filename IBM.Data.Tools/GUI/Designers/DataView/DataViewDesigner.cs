using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;

using Microsoft.VisualStudio.Shell.Interop;
using System.Reflection;

namespace IBM.Data.Tools.GUI.Designers.DataView
{
	/// <summary>
	///  Data View Designer. The designer contains two views | Data View and Schema (XML) view
	/// </summary>
	[Obfuscation(Exclude = true, Feature = "renaming", ApplyToMembers = false)]
	public class DataViewDesigner : IBMVSScriptDesigner
	{
		/// <summary>
		/// This member variable signifies whether the designer has been opened
		/// to import to data marker.
		/// </summary>
		public bool bImport = false;

		/// <summary>
		/// this is toolbar item which save the datatable as .cs/.vb
		/// </summary>
		public IBMVSDesignerToolBarItem ToolbarExecute;

		/// <summary>
		/// this is toolbar item which import the data from a procedure resultset
		/// </summary>
		public IBMVSDesignerToolBarItem ToolbarDiscover;

		/// <summary>
		/// this field holds whether the current designer is dirty
		/// </summary>
		private int isDesDirty = 1;

		/// <summary>
		/// this method is constructor which intialize the xml root tag and manager ID
		/// </summary>
		public DataViewDesigner()
		{
			// The root tag and the manager ID are both set to the same "DATAVIEW" string.
			this.XMLManagerRootTagName = "DATAVIEW";
			this.ManagerID = "DATAVIEW";
			IBM.Data.Tools.GUI.Designers.DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
		}

		/// <summary>
		/// Intialize the designer with the values passed by the controll panel
		/// </summary>
		/// <param name="args"> char[] </param>
		protected override void DesignerInitializer(object[] args)
		{
		}

		/// <summary>
		/// Intializes the dataview master DOM model that contains the runtime information about the datatable
		/// </summary>
		/// <param name="xPath"></param>
		protected override void InitializeTheMasterDomModel(string xPath)
		{
		}

		/// <summary>
		/// the method called after the designer views have been initialized.
		/// this method is used to do any tasks that need to be finished after all the 
		/// views have been initialized
		/// </summary>
		protected override void PostInitialize()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			VsaiDB2Trace.FncEntry(100);
			// The first view is the data view, or the resultset definition view (no mainView) when
			// the designer was opened with the resultset definition marker.
			this.DefaultView = ListOfDesignerViews[0] as IBMVSDesignerView;
			DataViewMainView mainView = ListOfDesignerViews[0] as DataViewMainView;
			if (this.DefaultView == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "PostInitialize");
				VsaiDB2Trace.FncData(100, 1, "PostInitialize : DefaultView is null");
				throw new System.Exception("PostInitialize : DefaultView is null");
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			VsaiDB2Trace.FncRetcode(100, 0);

			this.DefaultView.ExpandInitially = true;
			// Subscribing here makes sure every save finishes the pending grid edit and commits it
			// before the save runs.
			this.OnBeforeSaveHandler += new BeforeSaveDesignerEventHandler(DataViewDesigner_OnBeforeSaveHandler);
			if (mainView != null)
				mainView.scrollUp();

			//Disable the built-in toolbar items
			IBMVSDesignerToolBarImp.DisableAllBuiltInToolBarItems();
		}

		/// <summary>
		/// this method is used the check the designer isDirty or not
		/// call checkIsDirty to see if the table can be closed
		/// It might have been process of editing the table. 
		/// </summary>
		/// <returns></returns>
		public override int IsDesignerDirty()
		{
			// The return value follows the convention used here, where 1 means dirty and 0 means
			// clean.
			return checkIsDirty();
		}

		/// <summary>
		/// The method checks if the DataTable contained in the view has changes that need to be committed
		/// and enables or disables the action buttons accordingly
		/// </summary>
		private int checkIsDirty()
		{
			DataViewMainView mapControl = null;
			int isDesignerDirty = 0;

			// While no views exist yet, the dirty state cached by OnClose or ExecuteScript is
			// returned; the field starts at 1, so the designer counts as dirty until a check or
			// save has run.
			if (ListOfDesignerViews.Count == 0)
			{
				return isDesDirty;
			}

			mapControl = ListOfDesignerViews[0] as DataViewMainView;

			if (mapControl != null)
			{
				// CaseSensitive is turned on before GetChanges is called below, so edits that only
				// change letter case are also compared as case-sensitive.
				DataTable DT = mapControl.DataGrid.DataSource;
				if (DT != null)
					mapControl.DataGrid.DataSource.CaseSensitive = true;
				if (DT == null)
				{
					// With no bound table the designer reports itself clean and leaves the buttons
					// unchanged.
					return 0;
				}
				DataTable changes = null;
				IBM.Data.Tools.Widgets.CommandButtonWidget buttons = null;
				buttons = mapControl.ActionButtons;
				if (DT != null)
				{
					// An empty table disables delete, update, cancel and export; each is assigned
					// only when its state would actually change, which avoids redundant property
					// writes.
					if (DT.Rows.Count == 0)
					{
						if (buttons.DeleteButton.Enabled)
							buttons.DeleteButton.Enabled = false;
						if (buttons.UpdateButton.Enabled)
							buttons.UpdateButton.Enabled = false;
						if (buttons.CancelButton.Enabled)
							buttons.CancelButton.Enabled = false;
						if (buttons.ExportButton.Enabled)
							buttons.ExportButton.Enabled = false;
					}
					else
					{
						buttons.DeleteButton.Enabled = true;
						if (!buttons.ExportButton.Enabled)
							buttons.ExportButton.Enabled = true;
						
					}
				}

				// GetChanges returns null when there are no added, modified or deleted rows, and
				// that null drives the clean branch.
				changes = DT.GetChanges();

				if (changes == null)
				{
					if (buttons.UpdateButton.Enabled)
						buttons.UpdateButton.Enabled = false;
					if (buttons.CancelButton.Enabled)
						buttons.CancelButton.Enabled = false;
					isDesignerDirty = 0;
				}
				else
				{
					// There are changes to the DataTable
					isDesignerDirty = 1;
					if (!buttons.UpdateButton.Enabled)
						buttons.UpdateButton.Enabled = true;
					if (!buttons.CancelButton.Enabled)
						buttons.CancelButton.Enabled = true;
				}
			}

			if (isDesignerDirty == 1)
			{
				System.Diagnostics.Debugger.Log(1, "isDirthy", isDesignerDirty.ToString());
			}

			if (mapControl != null)
			{
				// ResumeLayout runs here with no matching SuspendLayout in this method.
				mapControl.ResumeLayout();
			}

			return isDesignerDirty;
		}

		protected override void OnClose(object sender, IBMVSDesignerCloseEventArgs args)
		{
			// The state is cached on close so that IsDesignerDirty still has an answer after the
			// views have gone.
			isDesDirty = checkIsDirty();
		}

		/// <summary>
		/// Triggerd the event when the obj is closed before saving
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void DataViewDesigner_OnBeforeSaveHandler(object sender, IBMVSDesignerCloseEventArgs args)
		{
			DataViewMainView mapControl = null;
			mapControl = ListOfDesignerViews[0] as DataViewMainView;

			// When the XML view is the active one, its editor text is copied back into the column
			// first, so the commit below includes those edits.
			DataViewXMLView xmlView = this.CurrentActiveView as DataViewXMLView;
			if (xmlView != null)
			{
				mapControl.UpdateXMLColFromEditor();
			}

			if (mapControl != null)
			{
				mapControl.finishEdit();
				mapControl.commitTheChange();
			}
		}

		/// <summary>
		/// This method is called when the designer is saved. It saves the data of the data view, or the
		/// resultset definition to the model.
		/// </summary>
		/// <param name="confirmToExecute">indicates if the execute should be confirmed by seeking user consent</param>
		/// <returns>Value of the Execute operation</returns>
		public override IBMVSScriptEventArgs ExecuteScript(bool confirmToExecute)
		{
			IBMVSScriptEventArgs retValueIBM = new IBMVSScriptEventArgs(this);
			// The cached state is reset to clean before saving, even if the save that follows then
			// fails or is skipped.
			isDesDirty = 0;

			EventArgs args = new EventArgs();
			if (ListOfDesignerViews.Count == 0)
			{
				return retValueIBM;
			}

			object[] objParms = UserData;
			if (objParms != null && objParms.Length > 0)
			{
				// DataTable and DataSet are matched by short type name; the "RESULTSETDEF" string
				// marker routes the save to the resultset definition view instead of the data
				// grid.
				if (objParms[0].GetType().Name.Equals("DataTable") || objParms[0].GetType().Name.Equals("DataSet") || objParms[0].Equals("RESULTSETDEF"))
				{
					if (objParms[0].Equals("RESULTSETDEF"))
					{
						DB2ProcResultsetDefView resview = null;
						resview = (DB2ProcResultsetDefView)ListOfDesignerViews[0];
						resview.SaveToModel();
					}
					else
					{
						Save_OnMenu2Click(this, args);
					}
				}
			}
			return retValueIBM;
		}

		/// <summary>
		/// This call will execute the saved script.
		/// </summary>
		/// <returns>Value of the Execute operation</returns>
		public override IBMVSScriptEventArgs ExecuteScript()
		{
			return ExecuteScript(true);
		}

		/// <summary>
		///  Overriden method to load the views.
		/// </summary>
		protected override ArrayList GetDesignerViews()
		{
			ArrayList retArr = new ArrayList();
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			VsaiDB2Trace.FncEntry(101);
			// Path.Combine never returns null or an empty string for these inputs, so in practice
			// this check only matters if ToolsLocation is unusual.
			string path = System.IO.Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
			if (path == null || path == "")
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "GetDesignerViews");
				throw new Exception("GetDesignerViews : path is null");
			}

			object userData = UserData;
			object[] userParms = userData as object[];

			// The base class expects entries in pairs: an assembly path followed by the full type
			// name of the view to load from it.
			if (userParms != null && userParms.Length > 0 && "RESULTSETDEF".Equals(userParms[0]))
			{
				retArr.Add(path);
				retArr.Add("IBM.Data.Tools.GUI.Designers.DataView.DB2ProcResultsetDefView");
			}
			else
			{
				retArr.Add(path);
				retArr.Add("IBM.Data.Tools.GUI.Designers.DataView.DataViewMainView");
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			VsaiDB2Trace.FncRetcode(101, 0);
			return retArr;
		}

		/// <summary>
		/// Overriden method to load the toolbar items of the Data View Designer
		/// </summary>
		protected override ArrayList GetDesignerToolBarItems()
		{
			// This must run before the getters below are used, because they read the static image
			// palette.
			IBM.Data.Tools.GUI.Designers.DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			VsaiDB2Trace.FncEntry(102);

			IBMVSDesignerToolBarItem item1 = new IBMVSDesignerToolBarItem();
			if (item1 == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "GetDesignerToolBarItems");
				throw new System.Exception("GetDesignerToolBarItems : Item1 is null");
			}
			item1.ToolBarItemLabel = CNLS.loadString("IMPORT_DATA_TOOLBAR_LABEL");
			item1.Enabled = true;
			item1.ToolBarItemToolTip = CNLS.loadString("IMPORT_DATA_TOOLBAR_TOOLTIP");
			item1.OnToolBarItemClick += Import_OnMenu1Click;
			item1.ToolBarItemImage = IBM.Data.Tools.GUI.Designers.DB2DesignerGraphics.GetDataViewImportImage();

			IBMVSDesignerToolBarItem item2 = new IBMVSDesignerToolBarItem();
			if (item2 == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "GetDesignerToolBarItems");
				VsaiDB2Trace.FncData(102, 2, "GetDesignerToolBarItems : Item2 is null");
				throw new System.Exception("GetDesignerToolBarItems : item2 is null");
			}
			item2.ToolBarItemLabel = CNLS.loadString("EXPORT_DATA_TOOLBAR_LABEL");
			item2.Enabled = true;
			item2.ToolBarItemToolTip = CNLS.loadString("EXPORT_DATA_TOOLBAR_TOOLTIP");
			item2.OnToolBarItemClick += Export_OnMenu2Click;
			item2.ToolBarItemImage = IBM.Data.Tools.GUI.Designers.DB2DesignerGraphics.GetDataViewExportImage();


			IBMVSDesignerToolBarItem item3 = new IBMVSDesignerToolBarItem();
			if (item3 == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "GetDesignerToolBarItems");
				VsaiDB2Trace.FncData(102, 3, "GetDesignerToolBarItems : Item3 is null");
				throw new System.Exception("GetDesignerToolBarItems : item3 is null");
			}
			// The ampersand mnemonic marker is stripped from the refresh string, because the label
			// and tooltip are shown without accelerator handling.
			item3.ToolBarItemLabel = CNLS.loadString("BUTTON_REFRESH").Replace("&", "");
			item3.Enabled = true;
			item3.ToolBarItemToolTip = CNLS.loadString("BUTTON_REFRESH").Replace("&", "");
			item3.OnToolBarItemClick += Refresh_OnMenu2Click;
			item3.ToolBarItemImage = IBM.Data.Tools.GUI.Designers.DB2DesignerGraphics.GetDataViewRefreshImage();



			ArrayList retArr = new ArrayList();
			retArr.Add(item1);
			retArr.Add(item2);
			retArr.Add(item3);

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			VsaiDB2Trace.FncRetcode(102, 0);
			return retArr;
		}

		/// <summary>
		/// The event handler when import wizard finished
		/// </summary>
		private void Import_OnMenu1Click(object sender, EventArgs args)
		{
			bImport = true;
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			DataViewMainView dataViewMainView = (DataViewMainView)ListOfDesignerViews[0];
			if (dataViewMainView == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "ImportMenu: manager is null");
				throw new System.Exception("Import : getmanager is null");
			}
			
			// The flag is overwritten with the result of the import, so it stays true only when
			// the import reports success.
			bImport = dataViewMainView.ImportData();

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
		}

		/// <summary>
		/// Implement this 'Save As/Save' Menu Action in the File Menu.
		/// </summary>
		public override IBMVSScriptEventArgs FileSaveMenuActionCallBack()
		{
			return FileSaveMenuActionCallBack(true);
		}

		/// <summary>
		/// Implement this 'Save As/Save' Menu Action in the File Menu.
		/// </summary>
		/// <param name="confirmToExecute">indicates if the execute should be confirmed</param>
		public override IBMVSScriptEventArgs FileSaveMenuActionCallBack(bool confirmToExecute)
		{
			return ExecuteScript(confirmToExecute);
		}



		/// <summary>
		/// The event handler when the execute menu the function is clicked
		/// </summary>
		private void Execute_OnMenu1Click(object sender, EventArgs args)
		{
		}

		#region Menu Handlers

		/// <summary>
		/// The event handler when the discover ellipsis button in the toolbar is clicked
		/// This will launch the procedure discovery of the resultset definition view
		/// </summary>
		private void Discover_OnMenu1Click(object sender, EventArgs args)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			DB2ProcResultsetDefView dataViewMainView = (DB2ProcResultsetDefView)ListOfDesignerViews[0];
			if (dataViewMainView == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "Discover: manager is null");
				throw new System.Exception("Discover : getmanager is null");
			}

			dataViewMainView.Discover();
		}

		/// <summary>
		/// The event handler when export wizard finished
		/// </summary>
		private void Export_OnMenu2Click(object sender, EventArgs args)
		{

			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			DataViewMainView dataViewMainView = (DataViewMainView)ListOfDesignerViews[0];
			if (dataViewMainView == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "ExportMenu: manager is null");
				throw new System.Exception("Export : getmanager is null");
			}

			dataViewMainView.ExportData();


			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
		}

		/// <summary>
		/// The event handler when the save menu click
		/// </summary>
		private void Save_OnMenu2Click(object sender, EventArgs args)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			DataViewMainView dataViewMainView = (DataViewMainView)ListOfDesignerViews[0];
			if (dataViewMainView == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "SaveMenu: manager is null");
				throw new System.Exception("Save : getmanager is null");
			}

			bool LcSuccess = dataViewMainView.SaveData();
			if (LcSuccess)
			{
				// The import flag is cleared only after a successful save, so a failed save leaves
				// imported data still marked as pending.
				bImport = false;
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			dataViewMainView.DataGrid.Focus();
		}

		/// <summary>
		/// The event handler when the refresh menu click
		/// </summary>
		private void Refresh_OnMenu2Click(object sender, EventArgs args)
		{

			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
			DataViewMainView dataViewMainView = (DataViewMainView)ListOfDesignerViews[0];
			if (dataViewMainView == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceError, "RefreshMenu: manager is null");
				throw new System.Exception("Refresh : getmanager is null");
			}
			dataViewMainView.RefreshData();
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAVIEWER).TraceInfo);
		}
		#endregion
	}
}
