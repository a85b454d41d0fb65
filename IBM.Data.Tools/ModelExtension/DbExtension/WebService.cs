namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using System;
	using System.Data;
	using IBM.Data.Tools.Provider.Package.Common;
	using IBM.Data.Tools.Provider.Common;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Data;
	using IBM.Data.Tools.ModelExtension.Common;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.GUI.Designers;
	using static IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator;
	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.VSCache;
	using Microsoft.VisualStudio.Shell.Interop;
	using System.Windows.Forms;
	using IBM.Data.Tools.Widgets;
	using EnvDTE;
	using System.Diagnostics;
	using IBM.Data.Tools.Extension.Common;
	using Microsoft.VisualStudio.Data.AdoDotNet;
	using IBM.Data.Tools.Provider.Common;

	/// <summary>
	/// Explorer extension for web-service nodes: command handlers for run, redeploy, delete and
	/// open, plus the node list shown under the web-service folder.
	/// </summary>
	public class WebService : MExtension
	{
		/// <summary>
		/// Shared by every instance and only incremented, so each opened definition gets a distinct
		/// designer name such as "OPEN WEB SERVICE3" for the third open.
		/// </summary>
		static int m_int=0;
		#region Command handlers
		#region Run IBM .Net Web Service
		public void Click_RunIBMWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			if (VSServiceProvider.DteInst != null)
			{
				int major = 0;
				int minor = 0;		
				UIUtilities.getDBMajorMinorVersion(vsConn.DbConnectionInst.ServerVersion, out major, out minor);

				// Only UW at 9.5 or any later version takes this branch directly. Other servers go
				// on to the Id lookup instead.
				if ((string.Compare(vsConn.DataConn.DbPlatformName, "UW", true) == 0) && ((major > 9) || ((major == 9) && (minor >= 5))))
				{
					Click_RunDWS(vsConn, nodeID, nodeName, uiHier, schemaName, hier, itemId);
				}
				else
				{
					// An empty or null Id selects the WORF path.
					schemaName = (string)hier.GetObjectProperty(itemId, "Id"); 
					if (String.IsNullOrEmpty(schemaName))
					{
						Click_RunWORFWS(vsConn, nodeID, nodeName, uiHier, schemaName, hier, itemId);
					}
					else 
					{
						Click_RunDWS(vsConn, nodeID, nodeName, uiHier, schemaName, hier, itemId);						
					}
				}
			}
		}
		public void Click_RunWORFWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			// The folder lists a deployed service's test URL (TestUrl) as its end point.
			string TestUrl = (string)hier.GetObjectProperty(itemId, "Endpoint");
			// Opens the node's test URL in a minimized browser window. A null or empty URL still
			// starts the browser, with no page argument.
			ProcessStartInfo psi = new ProcessStartInfo("IExplore.exe");
			psi.WindowStyle = ProcessWindowStyle.Minimized; 
			psi.Arguments = TestUrl;
			System.Diagnostics.Process.Start(psi);
		}
		public void Click_RunDWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			// Any failure while building or showing the dialog is swallowed, so the user sees no
			// error.
			try
			{
				webServiceInvocationDlgWindow runDeployedWS=null;
				runDeployedWS = new webServiceInvocationDlgWindow();
				runDeployedWS.vsConn = vsConn;
				// Reassigns the schema name from the node, but the dialog only receives the
				// connection and the WSDL location.
				schemaName = (string)hier.GetObjectProperty(itemId, "Id"); 
				runDeployedWS.wsURL = (string)hier.GetObjectProperty(itemId, "Wsdl Location"); 

				//Center the run window
				runDeployedWS.StartPosition = FormStartPosition.CenterParent;
				runDeployedWS.ShowDialog();
				runDeployedWS.Dispose();
			}
			catch
			{
			}
		}
		#endregion		

		#region Redeploy IBM .Net Web Service		
		public void Click_RedeployIBMWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			// The message names the table command, not this handler, so it cannot be used to tell
			// which command failed.
			if (vsConn == null || nodeID == null || nodeID.Length == 0 )
			{
				throw new ArgumentException("Click_TableIBMWS");
			}
			try
			{
				// On failure, only a generic code-generation message goes to the output window.
				// The exception itself is dropped.
				vsConn.IBMWebServiceProvider.ReplaceIBMWebService(nodeID);
			}
			catch
			{
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
			}
		}
		#endregion

		#region Delete IBM .Net Web Service
		public void Click_DeleteIBMWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn == null || nodeID == null || nodeID.Length == 0 )
			{
				throw new ArgumentException("Click_TableDelete");
			}

			// Uses the same dispatch rule as Click_RunIBMWS, so run and delete always pick the
			// same service kind for a node.
			if (VSServiceProvider.DteInst != null)
			{
				int major = 0;
				int minor = 0;		
				UIUtilities.getDBMajorMinorVersion(vsConn.DbConnectionInst.ServerVersion, out major, out minor);
						
				if((string.Compare(vsConn.DataConn.DbPlatformName, "UW", true) == 0) && ((major > 9) || ((major == 9) && (minor >= 5))))
				{
					Click_DeleteDWS(vsConn, nodeID, nodeName, uiHier, schemaName, hier, itemId);
				}
				else
				{
					schemaName = (string)hier.GetObjectProperty(itemId, "Id");
					if (String.IsNullOrEmpty(schemaName))
						Click_DeleteWORFWS(vsConn, nodeID, nodeName, uiHier, schemaName, hier, itemId);
					else 
						Click_DeleteDWS(vsConn, nodeID, nodeName, uiHier, schemaName, hier, itemId);
				}
			}
		
		}
		
		public void Click_DeleteWORFWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			// Trim is called before any null check, so a null nodeID throws here when this method
			// is called directly.
			string[] messageTokens = {nodeID.Trim()};
			DialogResult result = MessageBox.Show(CNLS.loadString("DeleteWindowMessage", messageTokens),
				CNLS.loadString("Warning"),
				MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				// The cache entry and the tree node are removed only when the provider reports
				// success. Otherwise the node stays visible.
				if (vsConn.IBMWebServiceProvider.DeleteIBMWebService(nodeID))
				{
					IBM.Data.Tools.VSCache.Model.createMaster().RemoveVSSpecialObject(
						new VSWebService(vsConn), nodeID);
					hier.DropObjectNode(itemId);				
				}
			}
		}

		public void Click_DeleteDWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			string[] messageTokens = {nodeID.Trim()};
			DialogResult result = MessageBox.Show(CNLS.loadString("DeleteWindowMessageDWS", messageTokens),
				CNLS.loadString("Warning"),
				MessageBoxButtons.YesNo);
			// Read after the dialog closes, so the row identity comes from the node as it is at
			// confirmation time.
			schemaName = (string)hier.GetObjectProperty(itemId, "Id");
			if (result == DialogResult.Yes)
			{
				// Each single quote is doubled so the names stay inside their SQL string literals.
				// For example, O'Neil becomes O''Neil.
				string safeNodeID = (nodeID == null) ? null : nodeID.Replace("'", "''");
				string safeSchemaName = (schemaName == null) ? null : schemaName.Replace("'", "''");
				string insertDWSDelete = "Delete from SYSWS.DTWSPRJ95 where SVCNAME = '" + safeNodeID  + "' and ID = '" + safeSchemaName + "'";
				VSCommand insertDWSDeleteCmd = vsConn.CreateCommand(insertDWSDelete, CommandType.Text);
				try
				{
					// The node is dropped only if the statement does not throw. On failure the
					// error is shown and the node remains.
					insertDWSDeleteCmd.ExecuteReader().DbDataReaderInst.Close();
					hier.DropObjectNode(itemId);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, CNLS.loadString("Warning"));
					return;
				}
				finally
				{
					insertDWSDeleteCmd.DbCommandInst.Dispose();
				}
			}
		}
		#endregion
				
		public void Click_WSOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			string connName = vsConn.DataConn.ConnectionName;
			// Corrects the connection name against the cache first, so IDEString below is built
			// from the fixed name.
			if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connName))
			{
				vsConn.DataConn.ConnectionName = connName;
			}
			VSWebService webservice = vsConn.WebServiceFolderProvider;
			schemaName = (string)hier.GetObjectProperty(itemId, "Id");
			string wsdlLoc = (string)hier.GetObjectProperty(itemId, "Wsdl Location"); 
			string def = webservice.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
			IBM.Data.Tools.BravoZa.WebService VDWebservice = new IBM.Data.Tools.BravoZa.WebService();
			// Parent is set again after SetXML, which keeps it on the connection even if loading
			// the XML changed it.
			VDWebservice.Parent = vsConn.DataConn;
			VDWebservice.SetXML(def);
			VDWebservice.Parent = vsConn.DataConn;
			m_int++;
			object[] optArray = new object[]
			{
				"OPEN WEB SERVICE" + m_int,    //wsName
				vsConn,
				nodeID,
				wsdlLoc//uriName
			};

			//Retrieve webservice attributes
			string connstr = "";
			connstr = vsConn.GetXml();
			string IDEString;
			IDEString = vsConn.DataConn.ConnectionName + "." + VDWebservice.Name;
			// The fixed GUID selects the designer. Its document name has the form
			// "connection.service", and its key has the form "schema.node".
			IBMVSDesigner codeGen=IBMVSDesignerManager.LaunchDesigner(
				"18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC", IDEString, VDWebservice, connstr, optArray, (schemaName + "." + nodeID),CodeGeneratorMode.ALTER);
			codeGen.DataViewHierarchy = hier;
			return;
		}
		#endregion
		#region extension methodes
		
		/// <summary>
		/// The base registers its features first. The web-service node's four commands (redeploy,
		/// run, delete, open) are then marked Supported, so that their Click_ handlers are called.
		/// </summary>
		public override void SignUpFeatureList()
		{
			base.SignUpFeatureList();
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMRedeployIBMWS, SupportEnum.Supported);			
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMRunIBMWS, SupportEnum.Supported);			
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMDeleteIBMWS, SupportEnum.Supported);			
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMWSOpenDefn, SupportEnum.Supported);	
		}
		
		/// <summary>
		/// Returns a fixed list of three sample service names. It does not query the connection, so
		/// sort and restrictions are ignored.
		/// </summary>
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
				DataTable dataTable = new DataTable("WebServices");
				DataColumnCollection columns = dataTable.Columns;
				columns.Add(new DataColumn("WSName", typeof(System.String)));
				DataRow newRow = dataTable.NewRow();
				newRow["WSName"] = "DepartmentTableService";
				dataTable.Rows.Add(newRow);
				newRow = dataTable.NewRow();
				newRow["WSName"] = "GetEmployees";
				dataTable.Rows.Add(newRow);
				newRow = dataTable.NewRow();
				newRow["WSName"] = "UpdateEmployeeService";
				dataTable.Rows.Add(newRow);
				// Only the last added row is accepted, and the others stay in the Added state.
				newRow.AcceptChanges();
				dataReader = new AdoDotNetDataTableReader(dataTable);
			}
			catch (Exception e)
			{
				// Wraps any table-building failure in the connection exception used by other
				// enumerators, so callers handle a single exception type.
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
