using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	public class ProcedureVersion : MExtensionBase
	{
		public ProcedureVersion()
		{
		}

		/// <summary>
		/// Returns the show-script text for one version, or null when building it fails. The
		/// exception is swallowed so the deploy wizard still opens without a script.
		/// </summary>
		private string generateProcDDL(Provider.Common.VSConnection vsConn,
			string nodeID, string nodeName,
			IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
				nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ProcVerShowScript");
			}

			string retval = null;

			try
			{
				string connname = vsConn.DataConn.ConnectionName;
				//use connection node name if the connection name matches
				//the name without the version
				if (Provider.Package.Common.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connname))
				{
					vsConn.DataConn.ConnectionName = connname;
				}


				IBM.Data.Tools.BravoZa.StoredProcedure tabObj=null;
				string routineName, specificName;
				this.GetSPObject(vsConn, nodeID, schemaName, hier, itemId, out tabObj, out routineName, out specificName);

				retval = vsConn.ProceduresFolderProvider.GenerateShowScript(tabObj, nodeID, false);

			}
			catch
			{
				return retval;
			}
			return retval;
		}

		public void Click_ProcVerActivateVersion(Provider.Common.VSConnection vsConn,
			string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
				nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ProcVerActivateVersion");
			}
			string connname = vsConn.DataConn.ConnectionName;
			string routineName = this.getObjectProperty(hier, itemId, "ROUTINE");
			string specificName = this.getObjectProperty(hier, itemId, "SPECIFICNAME");

			// Must run before the connection name is read again below. It renames the connection
			// to the node name when the cache lookup matches.
			if (Provider.Package.Common.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connname))
			{
				vsConn.DataConn.ConnectionName = connname;
			}

			Provider.Common.VSProc prov = vsConn.ProceduresFolderProvider;
			string xml = vsConn.GetXml();
			string CMDTERM = BravoZa.Core.StatementSeparator;
			string operation = "";
			string routines = "";
			if (schemaName != null && schemaName.Trim().Length != 0)
				routines += schemaName + ".";
			routines += routineName;
			// Builds one statement plus the provider's terminator. For schema S, routine R and
			// version V1 it gives " ALTER PROCEDURE S.R ACTIVATE VERSION V1", then CRLF and
			// CMDTERM. With a blank schema the name is left unqualified.
			operation = " ALTER PROCEDURE " + routines + " ACTIVATE VERSION " + nodeID + "\r\n" + CMDTERM;
			// run commands
			try
			{
				// Any output the server returns goes to the output pane. An exception from the
				// script is reported there too, with the version and qualified name, and is not
				// rethrown.
				string rData = vsConn.ExecuteScriptNative(operation);
				if (rData != null && rData.Length != 0)
					Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(rData);
				try
				{
					// Resets the node path so the Versions folder reflects the new active version.
					// A failure here is ignored, because the statement itself has already
					// succeeded.
					hier.SetNodePath(itemId, "/Connection/Procedures/Procedure/Versions");
				}
				catch (Exception e) { }
			}
			catch (Exception)
			{
				string[] msgParams = { nodeID, routines };
				Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(IBM.Data.Tools.Utilities.Common.CNLS.loadString("ErrorCodegenActivatingVersion", msgParams));
			}
		}

		public void Click_ProcVerOpenDef(Provider.Common.VSConnection vsConn,
			string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{
			string connname = vsConn.DataConn.ConnectionName;
			string routineName = this.getObjectProperty(hier, itemId, "ROUTINE");
			string specificName = this.getObjectProperty(hier, itemId, "SPECIFICNAME");

			if (Provider.Package.Common.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connname))
			{
				vsConn.DataConn.ConnectionName = connname;
			}
			Provider.Common.VSProc prov = vsConn.ProceduresFolderProvider;
			string xml = null;

			// Providers that support specific names look up versions by specific name, which tells
			// overloaded routines apart. The others fall back to the routine name.
			if ( prov.SupportsSpecificName() )
			{
				xml = prov.DeriveVersions(schemaName, specificName);
			}
			else
			{
				xml = prov.DeriveVersions(schemaName, routineName);
			}
			xml = getVersionsXML(xml, nodeID);

			IBM.Data.Tools.BravoZa.StoredProcedure tabObj = new IBM.Data.Tools.BravoZa.StoredProcedure(vsConn.DataConn);
			tabObj.SetXML(xml);

			tabObj.MenuInvoked = IBM.Data.Tools.BravoZa.StoredProcedure.InvocationMenus.OPEN_DEF_VERSION;

			string title = null;
			string args = null;
			object[] userData = new object[2] { title, args };

			string newxml = vsConn.GetXml();
			// The connection was already dereferenced above, so this check only guards the
			// name-dependent steps that follow.
			if (vsConn == null || vsConn.DataConn == null || vsConn.DataConn.ConnectionName == null)
				return;
			string schema = tabObj.SpecificSchema;
			string version = tabObj.Version;
			// The designer key is connection.fullName.version, so each version gets its own
			// definition window.
			string modName = vsConn.DataConn.ConnectionName + "." + tabObj.FullName + "."
				+ version;

			string lstrGuidFromConnStr = Provider.Common.VSProviderUtil.GetConnGuidFromConnStr(vsConn.DbConnectionInst.ConnectionString);
			string lstrInvariantName = vsConn.DataConn.InvariantName;

			string label = tabObj.Name + "/" + version;
			// The moniker identifies the version for the designer by type, node id, specific name,
			// connection GUID, provider name, schema and version.
			IBM.Data.Tools.db2vcxml.Moniker monikerBase = new IBM.Data.Tools.db2vcxml.Moniker(
				IBM.Data.Tools.db2vcxml.Moniker.SPType, nodeID, "ADMF001", specificName, lstrGuidFromConnStr,
				lstrInvariantName, schema, version);

			IBM.Data.Tools.GUI.Designers.IBMVSScriptDesigner scr = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("D7C2005F-5BD7-4d2d-9186-225EB75A5132", modName, tabObj, newxml, userData, label, IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.ALTER, monikerBase.ToString()) as IBM.Data.Tools.GUI.Designers.IBMVSScriptDesigner;
			scr.DataViewHierarchy = hier;
			scr.DataViewHierarchy = hier;
		}

		public void Click_ProcVerShowScript(Provider.Common.VSConnection vsConn,
			string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
				nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ProcVerShowScript");
			}

			try
			{
				string connname = vsConn.DataConn.ConnectionName;
				//use connection node name if the connection name matches
				//the name without the version
				if (Provider.Package.Common.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connname))
				{
					vsConn.DataConn.ConnectionName = connname;
				}

				IBM.Data.Tools.BravoZa.StoredProcedure tabObj=null;
				string routineName, specificName;
				this.GetSPObject(vsConn, nodeID, schemaName, hier, itemId, out tabObj, out routineName, out specificName);

				string aData = vsConn.ProceduresFolderProvider.GenerateShowScript(tabObj, nodeID, false);

				IBM.Data.Tools.BravoZa.ScriptObj objScript = new IBM.Data.Tools.BravoZa.ScriptObj();
				objScript.ScriptText = aData;
				objScript.Parent = vsConn.DataConn;

				// The title path joins connection, node, schema, specific name and version. The
				// counter is appended when the designer is launched.
				string title = "//ProcScriptView" + vsConn.DataConn.ConnectionName +
					"/" + nodeName + "/" + schemaName + "/" + specificName
					+ "/" + nodeID;

				object[] userData = new object[1] { "ScriptView Designer " + (0) };

				string xml = vsConn.GetXml();
				// The counter is kept per script designer and connection. Incrementing it gives
				// each script window a distinct key, and the same number appears in the window
				// title.
				string onOwnerTit = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70" + vsConn.GetConnGuid();
				Common.MExtensionFactory.AddCounter(onOwnerTit);

				string ScriptDesignerPath = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70";
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner scr =
					IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner(
					ScriptDesignerPath, /*OwnerPath*/
					title + Common.MExtensionFactory.IncrementCounter(onOwnerTit),
					objScript, xml, userData,
					CNLS.loadString("ScriptDesignerTitle") + Common.MExtensionFactory.GetDesignerCounter(onOwnerTit) + "-" + vsConn.DataConn.ConnectionName);

				scr.DataViewHierarchy = hier;
			}
			catch (Exception)
			{
				Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorScriptDDL"));
			}
		}

		/// <summary>
		/// Builds a StoredProcedure holding only the row for version nodeID, parented to the
		/// current connection. Throws if that version is not in the derived XML.
		/// </summary>
		void GetSPObject(Provider.Common.VSConnection vsConn,
			string nodeID, string schemaName,
			DataViewHierarchyAccessor hier,
			int itemId, out IBM.Data.Tools.BravoZa.StoredProcedure tabObj,
			out string routineName, out string specificName)
		{

			tabObj = new IBM.Data.Tools.BravoZa.StoredProcedure();

			string xml = null;
			routineName = this.getObjectProperty(hier, itemId, "ROUTINE");
			specificName = this.getObjectProperty(hier, itemId, "SPECIFICNAME");

			// Same rule as the definition action: key the versions lookup by specific name when
			// the provider supports it, otherwise by routine name.
			if ( vsConn.ProceduresFolderProvider.SupportsSpecificName() )
			{
				xml = vsConn.ProceduresFolderProvider.DeriveVersions(schemaName, specificName);
			}
			else
			{
				xml = vsConn.ProceduresFolderProvider.DeriveVersions(schemaName, routineName);
			}
			xml = getVersionsXML(xml, nodeID);

			tabObj.Parent = vsConn.DataConn;
			tabObj.SetXML(xml);
		}

		public void Click_ProcVerRun(Provider.Common.VSConnection vsConn,
			string version,
			string nodeName, IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{
			try
			{
				string routineName = this.getObjectProperty(hier, itemId, "ROUTINE");
				string specificName = this.getObjectProperty(hier, itemId,
					"SPECIFICNAME");
				// Trim runs before the null checks, so a null schemaName or version throws
				// NullReferenceException here. The catch below still turns it into a message box,
				// because its Message does not start with "Proc".
				schemaName = schemaName.Trim();
				version = version.Trim();
				if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
					version == null || version.Length == 0)
				{
					throw new ArgumentException("Click_ProcVerRun");
				}
				Provider.Common.VSProc prov = vsConn.ProceduresFolderProvider;

				string key = "";

				Widgets.ProcedureRunOptionsDlg dlg = null;
				// Both branches build the same dialog; only the designer key differs. For specific
				// name P1 and routine name PROC it becomes "P1(PROC)", and when the two names
				// match it is just "P1".
				if (specificName.Equals(routineName))
				{
					dlg = new Widgets.ProcedureRunOptionsDlg(Widgets.ProcParamDataView.MODE.Execute,
						vsConn, schemaName, specificName, routineName, version);
					key = specificName;
				}
				else
				{
					dlg = new Widgets.ProcedureRunOptionsDlg(Widgets.ProcParamDataView.MODE.Execute,
						vsConn, schemaName, specificName, routineName, version);
					key = specificName + "(" + routineName + ")";
				}
				dlg.ShowDialog();
				// Lets pending window messages run after the modal dialog closes, before its
				// widget is read.
				Application.DoEvents();
				Widgets.ProcParamDataView lpar = dlg.ProcedureRuntOptionWidget;
				if (dlg.DialogResult == DialogResult.Cancel)
					return;
				Object result = lpar.Result;
				Provider.Common.VSCommand cmd = lpar.vsCmd;

				// An empty DataTable stands in for a null result so the result designer always
				// gets a table in slot 0 of userData.
				if (result == null)
				{
					result = new DataTable();
				}
				object[] userData = null;
				// The designer reads userData by position: result, object kind, schema, key,
				// command, connection name, connection, specific name, version. Keep this order if
				// you add entries.
				userData = new object[] { result, "PROC", schemaName,  
										key, 
										cmd,
										vsConn.DataConn.Name, vsConn, specificName
										, version};
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner designer = null;
				// The lookup uses the same GUID and schema.specificName key as the launch below,
				// so running the same procedure again refreshes the open result window instead of
				// opening another.
				designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.FindDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", schemaName + "." + specificName);
				if (designer != null)
				{
					designer.UserData = userData;
					designer.DataViewHierarchy = hier;
					IBM.Data.Tools.GUI.Designers.IBMVSDesignerView rView = null;
					// The first view of the reused designer is the one that shows the result, so
					// new user data only appears after RefreshViewData.
					rView = designer.ListOfDesignerViews[0] as IBM.Data.Tools.GUI.Designers.IBMVSDesignerView;
					rView.RefreshViewData();
					rView.Activate();
					designer.Activate();
					try
					{
						rView.Focus();
					}
					catch (Exception)
					{ }
					return;
				}
				designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", schemaName + "." + specificName, null, "", userData, "");
				designer.DataViewHierarchy = hier;

			}
			catch (Exception ex)
			{
				// A message starting with "Proc" is taken to mean the procedure cannot be run
				// here. Any other failure, including the ArgumentException above, shows the
				// general execution error.
				if (ex.Message.StartsWith("Proc"))
					MessageBox.Show(CNLS.loadString("RoutineExecNotSupp"));
				else
					MessageBox.Show(CNLS.loadString("RoutineExecError"));
			}
		}



		public void Click_ProcVerStepInto(Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn == null)
			{
				throw new ArgumentException("vsConn");
			}

			if (nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("nodeId");
			}

			if (schemaName == null || schemaName.Length == 0)
			{
				throw new ArgumentException("schemaName");
			}
			string routineName = this.getObjectProperty(hier, itemId, "ROUTINE");
			string specificName = this.getObjectProperty(hier, itemId, "SPECIFICNAME");
			// The node id doubles as the unique name that the debugger is given.
			string uName = nodeID;
			// Debugging needs a specific name to identify the routine. The routine name may still
			// be null and is passed through as it is.
			if ((specificName == null) || specificName.Length == 0)
			{
				throw new ArgumentException("uniqueName");
			}
			Provider.Common.VSProc prov = vsConn.ProceduresFolderProvider;
			prov.LaunchDebugger(routineName, schemaName, specificName, uName);
		}

		public void Click_ProcVerEnableDebugging(Provider.Common.VSConnection vsConn,
			string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
				nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ProcVerEnableDebugging");
			}

			string connname = vsConn.DataConn.ConnectionName;
			string routineName = this.getObjectProperty(hier, itemId, "ROUTINE");
			string specificName = this.getObjectProperty(hier, itemId, "SPECIFICNAME");
			if (Provider.Package.Common.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connname))
			{
				vsConn.DataConn.ConnectionName = connname;
			}
			Provider.Common.VSProc prov = vsConn.ProceduresFolderProvider;

			string xml = vsConn.GetXml();
			string CMDTERM = BravoZa.Core.StatementSeparator;
			string operation = "";
			string routines = "";
			if (schemaName != null && schemaName.Trim().Length != 0)
				routines += schemaName + ".";
			routines += routineName;
			// Same statement shape as activation, but it alters the given version to allow debug
			// mode.
			operation = " ALTER PROCEDURE " + routines + " ALTER VERSION " + nodeID + " ALLOW DEBUG MODE \r\n" + CMDTERM;
			// run commands
			try
			{
				string rData = vsConn.ExecuteScriptNative(operation);
				if (rData != null && rData.Length != 0)
					Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(rData);
				try
				{
					hier.SetNodePath(itemId, "/Connection/Procedures/Procedure/Versions");
				}
				catch (Exception e) { }
			}
			catch (Exception)
			{
				string[] msgParams = { nodeID, routines };
				Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(IBM.Data.Tools.Utilities.Common.CNLS.loadString("ErrorCodegenEnablingDebugForVersion", msgParams));
			}
		}

		public void Click_ProcVerDisableDebugging(Provider.Common.VSConnection vsConn,
			string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
				nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ProcVerDisableDebugging");
			}
			string connname = vsConn.DataConn.ConnectionName;
			string routineName = this.getObjectProperty(hier, itemId, "ROUTINE");
			string specificName = this.getObjectProperty(hier, itemId, "SPECIFICNAME");
			if (Provider.Package.Common.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connname))
			{
				vsConn.DataConn.ConnectionName = connname;
			}
			Provider.Common.VSProc prov = vsConn.ProceduresFolderProvider;

			string xml = vsConn.GetXml();
			string CMDTERM = BravoZa.Core.StatementSeparator;
			string operation = "";
			string routines = "";
			if (schemaName != null && schemaName.Trim().Length != 0)
				routines += schemaName + ".";
			routines += routineName;
			// Same statement shape, but it disallows debug mode for the given version.
			operation = " ALTER PROCEDURE " + routines + " ALTER VERSION " + nodeID + " DISALLOW DEBUG MODE \r\n" + CMDTERM;
			// run commands
			try
			{
				string rData = vsConn.ExecuteScriptNative(operation);
				if (rData != null && rData.Length != 0)
					Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(rData);
				try
				{
					hier.SetNodePath(itemId, "/Connection/Procedures/Procedure/Versions");
				}
				catch (Exception e) { }
			}
			catch (Exception)
			{
				string[] msgParams = { nodeID, routines };
				Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(IBM.Data.Tools.Utilities.Common.CNLS.loadString("ErrorCodegenEnablingDebugForVersion", msgParams));
			}
		}

		public void Click_ProcVerDelete(Provider.Common.VSConnection vsConn,
			string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{
			// Declared outside the try so the error message can still name the procedure when a
			// later step fails.
			string sp = "";
			try
			{
				if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
					nodeID == null || nodeID.Length == 0)
				{
					throw new ArgumentException("Click_ProcVerDelete");
				}

				// The routine name is optional here. Without it the confirmation text shows only
				// the schema prefix and the drop gets a null routine name.
				object rName = hier.GetObjectProperty(itemId, "ROUTINE");
				string routineName = null;

				if (rName != null &&
					(rName.ToString().Trim().Length != 0))
				{
					routineName = rName.ToString().Trim();
				}

				if (schemaName != null && schemaName.Trim().Length != 0)
					sp += schemaName.Trim() + ".";
				if (routineName != null)
					sp += routineName;
				string[] tempArrOfString = { nodeID.Trim(), sp };
				// Nothing is dropped unless the user answers Yes.
				DialogResult drChoice = MessageBox.Show(CNLS.loadString("DeleteWindowMessage_SPVersion", tempArrOfString), CNLS.loadString("Warning"),
					MessageBoxButtons.YesNo);
				if (drChoice == DialogResult.Yes)
				{
					Provider.Common.VSProc updObj = vsConn.ProceduresFolderProvider;
					// The database drop comes first. The tree node is removed only if the drop did
					// not throw.
					updObj.ExecuteDropObject(schemaName, routineName, nodeID);
					hier.DropObjectNode(itemId);
				}
			}
			catch (Exception)
			{
				string[] msgParams = { nodeID, sp };
				Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(IBM.Data.Tools.Utilities.Common.CNLS.loadString("ErrorCodegenDeletingSPVersion", msgParams));
			}
		}

		public void Click_ProcVerDeploy(Provider.Common.VSConnection vsConn,
			string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{

			if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
				nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_NativeProcDeploy");
			}
			object rName = hier.GetObjectProperty(itemId, "ROUTINE");

			string routineName = null;
			if (rName != null && (rName.ToString().Trim().Length != 0))
			{
				routineName = rName.ToString().Trim();
			}

			rName = hier.GetObjectProperty(itemId, "SPECIFICNAME");
			string specificName = null;
			if (rName != null && (rName.ToString().Trim().Length != 0))
			{
				specificName = rName.ToString().Trim();
			}
			try
			{
				// The script is built before the wizard opens. It is null if generation failed,
				// and the wizard receives it as it is.
				string xml = generateProcDDL(vsConn,
					nodeID, nodeName, uiHier,
					schemaName,
					hier, itemId);

				db2vcmui.gui.frmdeploy frmDeployInst = new db2vcmui.gui.frmdeploy(vsConn, schemaName, routineName, specificName, nodeID, vsConn.DataConn.ConnectionName,
					xml);
				frmDeployInst.ShowDialog();
			}
			catch
			{
				Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorLauchingDeployWiz"));
			}
		}

		public void Click_ProcVerDefinePackages(Provider.Common.VSConnection vsConn,
			string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName,
			DataViewHierarchyAccessor hier, int itemId)
		{

			if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
				nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_NativeProcDefinePackages");
			}
			object rName = hier.GetObjectProperty(itemId, "ROUTINE");

			string routineName = null;
			if (rName != null && (rName.ToString().Trim().Length != 0))
			{
				routineName = rName.ToString().Trim();
			}

			rName = hier.GetObjectProperty(itemId, "SPECIFICNAME");

			string specificName = null;
			if (rName != null && (rName.ToString().Trim().Length != 0))
			{
				specificName = rName.ToString().Trim();
			}

			try
			{
				string connname = vsConn.DataConn.ConnectionName;
				if (Provider.Package.Common.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connname))
				{
					vsConn.DataConn.ConnectionName = connname;
				}
				// The package wizard gets no script. Its last two arguments are null.
				db2vcmui.gui.frmPackageVar frmDefPkgInst = new db2vcmui.gui.frmPackageVar(vsConn, schemaName, routineName, specificName, nodeID, vsConn.DataConn.ConnectionName, null, null);
				frmDefPkgInst.ShowDialog();
			}
			catch
			{
				Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorLauchingPackagesWiz"));
			}
		}

		private string getVersionsXML(string xml, string nodeID)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xml);
			// The XPath picks the VERSION element whose child VERSION text equals nodeID, so the
			// derived versions XML must have a NewDataSet root with one VERSION row per version.
			// nodeID goes into the quoted literal as it stands.
			string xpath = "NewDataSet/VERSION[VERSION='" + nodeID + "']";
			XmlNode node = xmlDoc.SelectSingleNode(xpath);
			// If no row matches, node is null and this line throws; callers either catch that or
			// let it reach the menu handler.
			return node.OuterXml;
		}

		/// <summary>
		/// Returns the trimmed property text, or null when the property is missing or only
		/// whitespace, so callers never see an empty string.
		/// </summary>
		private string getObjectProperty(DataViewHierarchyAccessor hier, int itemId, string name)
		{
			string retval = null;
			object rName = hier.GetObjectProperty(itemId, name);
			if (rName != null &&
				(rName.ToString().Trim().Length != 0))
			{
				retval = rName.ToString().Trim();
			}
			return retval;
		}
		/// <summary>
		/// Turns on every procedure-version menu action after the base features are registered, so
		/// these settings take precedence over the base ones.
		/// </summary>
		public override void SignUpFeatureList()
		{
			base.SignUpFeatureList();
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerActivateVersion, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerOpenDef, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerShowScript, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerRun, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerStepInto, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerEnableDebugging, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerDisableDebugging, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerDelete, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerDeploy, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(IBM.Data.Tools.ModelExtension.Common.ModelFeature.cmdIBMProcVerDefinePackages, SupportEnum.Supported);
		}
	}
}
