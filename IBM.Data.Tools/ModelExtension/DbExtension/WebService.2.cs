/*
 * Handles the menu actions for a published web service node in the data explorer: running it,
 * redeploying it, deleting it and opening it in a designer. The run and delete entry points parse
 * the server version and platform name. They then route either to the DWS handlers or, when the
 * node has no Id, to the WORF handlers. Node properties such as Id, TestUrl and Wsdl Location are
 * read through the hierarchy accessor at itemId. Enumerate gives the explorer a fixed list of
 * sample service names, and SignUpFeatureList switches off four add and code-generation features.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Widgets;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.ModelExtension.DbExtension.Common;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.ModelExtension.Common;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.VSCache;
using System.Data;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension {
	public class WebService  : MExtension {
		/// <summary>
		/// Shared by all instances and raised on every designer open, so each launch gets a
		/// distinct title such as OPEN WEB SERVICE1, then OPEN WEB SERVICE2.
		/// </summary>
		private static int COUNTER = 0;
		public WebService() : base() { }
		public void	Click_RunIBMWS(VSConnection vsConn,
							string nodeID, string nodeName,
							IVsUIHierarchy uiHier,
							string schemaName,
							DataViewHierarchyAccessor hier,
							int itemId) {
			if(VSServiceProvider.DteInst != null) {
				string vers = vsConn.DbConnectionInst.ServerVersion;
				int ver = 0;
				int fp = 0;
				// Splits the version at each dot, and a part that is missing or not a number
				// leaves ver or fp at 0. For example, "9.5.0" gives ver 9 and fp 5.
				string[] verCode = vers.Split('.');
				if (verCode.Length > 0) { Int32.TryParse(verCode[0],out ver); }
				if (verCode.Length > 1) { Int32.TryParse(verCode[1], out fp); }
				// The platform match ignores case. Version 9.5 or any later major version takes
				// the DWS path, while older servers fall through to the Id check below.
				if(String.Compare(vsConn.DataConn.DbPlatformName,
								 "UW", true) == 0) {
					if(ver >= 9) {
						if(ver > 9 || fp >= 5) {
							Click_RunDWS(vsConn,nodeID,nodeName,uiHier,
							 schemaName,hier,itemId);
							return;
						}
					}
				}
				// Otherwise the choice rests on the node's Id property: a non-empty Id means a DWS
				// service, and an empty one means a WORF service.
				schemaName = (string)hier.GetObjectProperty(itemId,
					"Id");
				if(!String.IsNullOrEmpty(schemaName))
					Click_RunDWS(vsConn,nodeID,nodeName,uiHier,
					 schemaName,hier,itemId);
				else
					Click_RunWORFWS(vsConn,nodeID,nodeName,uiHier,
					 schemaName,hier,itemId);
			}
		}

		public void Click_RunWORFWS( VSConnection vsConn, 
									 string nodeID, 
									 string nodeName,
									 IVsUIHierarchy uiHier, 
									 string schemaName,
									 DataViewHierarchyAccessor hier,
									 int itemId)
		{
			// Opens the node's TestUrl in a minimized browser process, with no dialog or designer
			// involved.
			string testurl = 
				(string) hier.GetObjectProperty(itemId,"TestUrl");
			System.Diagnostics.ProcessStartInfo pi = 
				new System.Diagnostics.ProcessStartInfo("IExplore.exe");
			pi.WindowStyle  = System.Diagnostics.ProcessWindowStyle.Minimized;
			pi.Arguments = testurl;
			System.Diagnostics.Process.Start(pi);
		}

		public void Click_RunDWS(VSConnection vsConn, string nodeID, string nodeName, 
			IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier,
			int itemId) {
			// Shows the invocation dialog modally, centred on its parent and pointed at the node's
			// WSDL location. Any exception while building or showing it ends the call without a
			// message.
			webServiceInvocationDlgWindow wsClient = null;
			try {
				wsClient = new webServiceInvocationDlgWindow();
				wsClient.vsConn = vsConn;
				schemaName = (string)hier.GetObjectProperty(itemId,"Id");
				wsClient.wsURL  = (string)hier.GetObjectProperty(itemId,
												"Wsdl Location");
				wsClient.StartPosition = FormStartPosition.CenterParent;
				wsClient.ShowDialog();
			} catch(Exception ){}
			finally {
				if (wsClient != null) wsClient.Dispose();
			}
		}

		public void Click_RedeployIBMWS(VSConnection vsConn, 
										string nodeID, string nodeName,
										IVsUIHierarchy uiHier,
										string schemaName,
										DataViewHierarchyAccessor hier,
										int itemId) {
			// A missing connection or an empty node ID throws. A provider failure is reported in
			// the output window instead of being thrown.
			if (vsConn != null && nodeID != null && nodeID.Length != 0) {
				try {
					vsConn.IBMWebServiceProvider.ReplaceIBMWebService(
						nodeID);
				} catch (Exception) {
					VSServiceProvider.OutputManagerInst.AddMessage(
						CNLS.loadString("ErrorCodegenMSWS"));
				}
			} else {
				throw new ArgumentException("Click_TableIBMWS");
			}
		}
		public void Click_DeleteIBMWS(VSConnection vsConn, 
									  string nodeID, string nodeName,
									  IVsUIHierarchy uiHier,
									  string schemaName,
									  DataViewHierarchyAccessor hier,
									  int itemId) {
			// Throws on a missing connection or node ID and does nothing without a DTE instance.
			// The version and platform routing below follows the run handler.
			if (vsConn != null && nodeID != null && nodeID.Length != 0) {
				if ( VSServiceProvider.DteInst == null)
					return;
				string vers = vsConn.DbConnectionInst.ServerVersion;
				int ver = 0;
				int fp = 0;
				string[] verCode = vers.Split('.');
				if (verCode.Length > 0) { Int32.TryParse(verCode[0],out ver); }  
				if (verCode.Length > 1) { Int32.TryParse(verCode[1],out fp); }
				if(String.Compare(vsConn.DataConn.DbPlatformName,
							     "UW", true) == 0) {
					if(ver > 9 || (ver == 9 && fp >= 5)) {
						Click_DeleteDWS(vsConn,nodeID,nodeName,uiHier,
						 schemaName,hier,itemId);
						return;
					}
                    
				}
				schemaName = (string)hier.GetObjectProperty(itemId,
									"Id");
				if(!String.IsNullOrEmpty(schemaName))
					Click_DeleteDWS(vsConn,nodeID,nodeName,uiHier,
					 schemaName,hier,itemId);
				else 
					Click_DeleteWORFWS(vsConn,nodeID,nodeName,uiHier,
					 schemaName,hier,itemId);
			} else {
				throw new ArgumentException("Click_TableDelete");
			}
		}

		public void Click_DeleteWORFWS(VSConnection vsConn, 
									   string nodeID, 
									   string nodeName, 
									   IVsUIHierarchy uiHier, 
									   string schemaName,
									   DataViewHierarchyAccessor hier, 
									   int itemId) {
			// Asks for confirmation with the trimmed node ID in the message. On Yes the provider
			// delete runs, and the model cache entry and the explorer node are removed only if the
			// provider reports success.
			string[] msg = {nodeID.Trim()};
			DialogResult result =  MessageBox.Show(
									CNLS.loadString("DeleteWindowMessage",msg),
									CNLS.loadString("Warning"),
									MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes) {
				if(vsConn.IBMWebServiceProvider.DeleteIBMWebService(nodeID)) {
					Model.createMaster().RemoveVSSpecialObject(
										new VSWebService(vsConn),nodeID);
					hier.DropObjectNode(itemId);
				}
			}
		}

		public void Click_DeleteDWS(VSConnection vsConn, 
									string nodeID, 
									string nodeName, 
									IVsUIHierarchy uiHier, 
									string schemaName,
									DataViewHierarchyAccessor hier, 
									int itemId) {
			string[] msg = {nodeID.Trim()};
			DialogResult result = MessageBox.Show(
									CNLS.loadString("DeleteWindowMessageDWS",msg),
									CNLS.loadString("Warning"),
									MessageBoxButtons.YesNo);
			// The node's Id is read again here, so the schemaName passed in is not used.
			schemaName = (string)hier.GetObjectProperty(itemId,"Id");
			if (result == DialogResult.Yes) {
                // Deletes the row that matches the service name and Id, with each single quote
                // doubled (O'Brien becomes O''Brien). A null Id is treated as empty.
                string sqltext = "Delete from SYSWS.DTWSPRJ95 where SVCNAME = '" + nodeID.Replace("'", "''") + "' and ID = '" + (schemaName ?? "").Replace("'", "''") + "'";
				VSCommand cmd = vsConn.CreateCommand(sqltext,System.Data.CommandType.Text);
				try {
					// The node is dropped only if the command runs without an exception; on
					// failure it stays in place and the error is shown.
					cmd.ExecuteReader().DbDataReaderInst.Close();
					hier.DropObjectNode(itemId);
				} catch (Exception e) {
					MessageBox.Show(e.Message, CNLS.loadString("Warning"));
				} finally {
					cmd.DbCommandInst.Dispose();
				}
			}
		}

		public void Click_WSOpenDefn(VSConnection vsConn,
									string nodeID, string nodeName,
									IVsUIHierarchy uiHier,
									string schemaName,
									DataViewHierarchyAccessor hier,
									int itemId) {									 
			// Refreshes the connection name from the cache first, because it forms the designer
			// tab text.
			string newConnName = vsConn.DataConn.ConnectionName;
			if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName))
				vsConn.DataConn.ConnectionName = newConnName;
			VSWebService wf = vsConn.WebServiceFolderProvider;
			schemaName = (string)hier.GetObjectProperty(itemId,"Id");
			string testurl = (string) hier.GetObjectProperty(itemId,"Wsdl Location");
			// Fetches the service details XML by Id and node ID and loads it into a service
			// object, whose Name completes the tab text.
			string xmlws = wf.GetXmlDbObjectDetailsDeep(schemaName,nodeID);
			BravoZa.DMSWebService ws = new BravoZa.DMSWebService();
			ws.Parent = vsConn.DataConn;
			ws.SetXML(xmlws);
			ws.Parent = vsConn.DataConn;
			COUNTER++;
			// Designer arguments are a per-open unique title, the connection, the node ID and the
			// WSDL location.
			object[] msg = {"OPEN WEB SERVICE" + COUNTER,vsConn,
								nodeID,testurl};
			string xml = "";
			xml = vsConn.GetXml();
			string tabtext = vsConn.DataConn.ConnectionName + "." + ws.Name;
			// Launches in design-only mode with Id.nodeID as the key, then hands the designer the
			// hierarchy accessor.
			IBMVSDesigner d = IBMVSDesignerManager.LaunchDesigner(
										"18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC",
										tabtext,ws, xml,
									msg,schemaName+"."+nodeID,
						IBMVSCodeGenerator.CodeGeneratorMode.DESIGN_ONLY_MODE);
			d.DataViewHierarchy = hier;
		}

		public override void SignUpFeatureList()  
		{
			base.SignUpFeatureList();
			// After the base list is registered, turns off adding DWS services and methods and
			// both code-generation features.
			this.ListOfFeatures.SetFeature(ModelFeature.CanAddDWSWebService,SupportEnum.NotSupported);
			this.ListOfFeatures.SetFeature(ModelFeature.CanAddRETWebMethod,SupportEnum.NotSupported);
			this.ListOfFeatures.SetFeature(ModelFeature.CanGenerateDWSCode,SupportEnum.NotSupported);
			this.ListOfFeatures.SetFeature(ModelFeature.CanGenerateWSCode,SupportEnum.NotSupported);
		}
		/// <summary>
		/// Returns the same three sample service names whatever the connection, restrictions or
		/// sort. Any failure while building the table is rethrown as a connection exception.
		/// </summary>
		public override DataReader Enumerate (string typeNameFromHier, VSConnection vsConnection, string typeName, object[] restrictions, string sort)    {
			DataReader dr = null;
			try {
				DataTable dtable = new DataTable("WebServices");
				DataColumnCollection columns = dtable.Columns;
				columns.Add(new DataColumn("WSName",typeof(string)));
				DataRow newRow = dtable.NewRow();
				newRow["WSName"]="DepartmentTableService";
				dtable.Rows.Add(newRow);
				newRow = dtable.NewRow();
				newRow["WSName"]="GetEmployees";
				dtable.Rows.Add(newRow);
				newRow = dtable.NewRow();
				newRow["WSName"]="UpdateEmployeeService";
				dtable.Rows.Add(newRow);
				newRow.AcceptChanges();
				dr = new AdoDotNetDataTableReader(dtable);
			} catch (Exception e) {   
				throw new VSConnectionException("Could not initialize connection name" + e);
			}
			if (dr == null)   
				 throw new VSConnectionException("Could not initialize connection name");
   
			return dr;
		}
	}
}
