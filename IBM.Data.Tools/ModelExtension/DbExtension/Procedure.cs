/*
 * The commands of a single stored-procedure node ("/Connection/Procedures/Procedure") in the data
 * explorer. MExtensionFactory finds each Click_<name> by reflection for the command cmdIBM<name>
 * of ModelFeature, once SignUpFeatureList has marked that command Supported, and hands it the
 * connection, the node's name and id, the hierarchy, the node's schema, the accessor, the item id
 * and the node's specific name. The handlers follow their siblings: the function node (delete,
 * run, script, definition, copy, web services), the procedure version node (debug mode, deploy,
 * packages) and the view and table nodes (web services).
 */
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;

using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	public class Procedure : MExtensionBase
	{
		/// <summary>
		/// Numbers the designers and web service names this class opens, as the siblings do.
		/// </summary>
		private static int m_int = 0;

		public Procedure()
			: base()
		{
		}

		#region command handlers

		public void Click_ProcDelete(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
			if (vsConn == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ProcDelete");
			}

			string[] strArray = { schemaName + "." + nodeID.Trim() };
			DialogResult ans = MessageBox.Show(CNLS.loadString("DeleteWindowMessage", strArray), CNLS.loadString("Warning"), MessageBoxButtons.YesNo);
			if (ans == DialogResult.Yes)
			{
				VSProc provider = vsConn.ProceduresFolderProvider;
				// A procedure in a module is dropped by its name through the module; any other by
				// its specific name where the platform has specific names.
				if (!provider.SupportsSpecificName() || getObjectProperty(hier, itemId, "Module") != null)
				{
					provider.ExecuteDropObject(schemaName, nodeID);
				}
				else
				{
					provider.ExecuteDropObject(schemaName, specificName);
				}
				hier.DropObjectNode(itemId);
			}
		}

		public void Click_ShowProcData(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			try
			{
				schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
				nodeID = nodeID.Trim();
				string uniqueName = getUniqueName(vsConn, nodeID, specificName);

				// The results designer is keyed by the specific name, with the procedure name after
				// it when the two differ.
				string key = uniqueName;
				if (!uniqueName.Equals(nodeID))
					key = uniqueName + "(" + nodeID + ")";

				Widgets.ProcedureRunOptionsDlg dlg = new Widgets.ProcedureRunOptionsDlg(Widgets.ProcParamDataView.MODE.Execute, vsConn, schemaName, uniqueName, nodeID);
				dlg.ShowDialog();
				Application.DoEvents();
				Widgets.ProcParamDataView lpar = dlg.ProcedureRuntOptionWidget;
				if (dlg.DialogResult == DialogResult.Cancel)
					return;
				object result = lpar.Result;
				VSCommand cmd = lpar.vsCmd;
				if (result == null)
				{
					result = new DataTable();
				}

				object[] userData = new object[] { result, "PROC", schemaName, key, cmd, vsConn.DataConn.Name, vsConn, uniqueName, nodeID };

				// A second run of the same procedure refreshes its open results designer.
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.FindDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", schemaName + "." + uniqueName);
				if (designer != null)
				{
					designer.UserData = userData;
					designer.DataViewHierarchy = hier;
					IBM.Data.Tools.GUI.Designers.IBMVSDesignerView rView = designer.ListOfDesignerViews[0] as IBM.Data.Tools.GUI.Designers.IBMVSDesignerView;
					rView.RefreshViewData();
					rView.Activate();
					designer.Activate();
					return;
				}
				designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", schemaName + "." + uniqueName, null, "", userData, "");
				designer.DataViewHierarchy = hier;
			}
			catch (Exception ex)
			{
				if (ex.Message.StartsWith("Proc"))
					MessageBox.Show(CNLS.loadString("RoutineExecNotSupp"));
				else
					MessageBox.Show(CNLS.loadString("RoutineExecError"));
			}
		}

		public void Click_ShowProcScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ShowProcScript");
			}
			try
			{
				fixConnectionName(vsConn);
				schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
				IBM.Data.Tools.BravoZa.StoredProcedure sp = getSPObject(vsConn, schemaName, getUniqueName(vsConn, nodeID, specificName), BravoZa.Core.DesignerOpenMode.Design);
				// A procedure with versions (DB2 for z/OS) gives the script of the node's version,
				// as the version commands do.
				string version = getObjectProperty(hier, itemId, "VERSION");

				IBM.Data.Tools.BravoZa.ScriptObj objScript = new IBM.Data.Tools.BravoZa.ScriptObj();
				objScript.ScriptText = version != null && vsConn.ProceduresFolderProvider.SupportsVersion(sp)
					? vsConn.ProceduresFolderProvider.GenerateShowScript(sp, version, true) : vsConn.ProceduresFolderProvider.GenerateShowScript(sp);
				objScript.Parent = vsConn.DataConn;

				string title = "//ProcScriptView" + vsConn.DataConn.ConnectionName + "/" + nodeName + "/" + schemaName + "/" + nodeID;
				object[] userData = new object[1] { "ScriptView Designer " + (0) };
				string xml = vsConn.GetXml();
				// Script designers are counted per connection, so each request opens a new window.
				string hashKey = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70" + vsConn.GetConnGuid();
				MExtensionFactory.AddCounter(hashKey);
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner scr = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner(
					"5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70",
					title + MExtensionFactory.IncrementCounter(hashKey),
					objScript, xml, userData,
					CNLS.loadString("ScriptDesignerTitle") + MExtensionFactory.GetDesignerCounter(hashKey) + "-" + vsConn.DataConn.ConnectionName);
				scr.DataViewHierarchy = hier;
			}
			catch (Exception)
			{
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorScriptDDL"));
			}
		}

		public void Click_ProcOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			openProcedureDesigner(vsConn, nodeID, schemaName, hier, itemId, specificName,
				BravoZa.Core.DesignerOpenMode.Design, BravoZa.StoredProcedure.InvocationMenus.OPEN_DEF_ACTIVE,
				IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.ALTER);
		}

		public void Click_ProcClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			openProcedureDesigner(vsConn, nodeID, schemaName, hier, itemId, specificName,
				BravoZa.Core.DesignerOpenMode.Clone, BravoZa.StoredProcedure.InvocationMenus.DEFAULT,
				IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
		}

		/// <summary>
		/// Opens the procedure in its designer with a new version name; the provider then writes
		/// ALTER PROCEDURE ... ADD VERSION for it.
		/// </summary>
		public void Click_NativeProcAddVersion(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			openProcedureDesigner(vsConn, nodeID, schemaName, hier, itemId, specificName,
				BravoZa.Core.DesignerOpenMode.Design, BravoZa.StoredProcedure.InvocationMenus.ADD_VERSION,
				IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.ALTER);
		}

		public void Click_ProcStartDebug(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			if (vsConn == null || nodeID == null || nodeID.Length == 0 || schemaName == null || schemaName.Length == 0)
			{
				throw new ArgumentException("Click_ProcStartDebug");
			}
			schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
			// The platform's procedure provider picks its debugger, as its status query does.
			vsConn.ProceduresFolderProvider.LaunchDebugger(nodeID, schemaName, specificName);
		}

		public void Click_ProcDebugU(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			if (vsConn == null || nodeID == null || nodeID.Length == 0 || schemaName == null || schemaName.Length == 0)
			{
				throw new ArgumentException("Click_ProcDebugU");
			}
			schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
			DebugLaunch.LaunchUnifiedDebugger(vsConn.ProceduresFolderProvider, nodeID, schemaName, specificName);
		}

		public void Click_NativeProcEnableDebugging(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			alterActiveVersionDebugMode(vsConn, nodeID, schemaName, hier, itemId, " ALLOW DEBUG MODE ");
		}

		public void Click_NativeProcDisableDebugging(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			alterActiveVersionDebugMode(vsConn, nodeID, schemaName, hier, itemId, " DISALLOW DEBUG MODE ");
		}

		public void Click_NativeProcDeploy(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_NativeProcDeploy");
			}
			string version = getObjectProperty(hier, itemId, "VERSION");
			try
			{
				// The deploy wizard gets the script of the node's version of the procedure, or null
				// when it could not be built.
				string ddl = null;
				try
				{
					fixConnectionName(vsConn);
					IBM.Data.Tools.BravoZa.StoredProcedure sp = getSPObject(vsConn, schemaName, getUniqueName(vsConn, nodeID, specificName), BravoZa.Core.DesignerOpenMode.Design);
					ddl = vsConn.ProceduresFolderProvider.GenerateShowScript(sp, version, true);
				}
				catch
				{
				}
				db2vcmui.gui.frmdeploy frmDeployInst = new db2vcmui.gui.frmdeploy(vsConn, schemaName, nodeID, specificName, version, vsConn.DataConn.ConnectionName, ddl);
				frmDeployInst.ShowDialog();
			}
			catch
			{
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorLauchingDeployWiz"));
			}
		}

		public void Click_NativeProcDefinePackages(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_NativeProcDefinePackages");
			}
			string version = getObjectProperty(hier, itemId, "VERSION");
			try
			{
				fixConnectionName(vsConn);
				db2vcmui.gui.frmPackageVar frmDefPkgInst = new db2vcmui.gui.frmPackageVar(vsConn, schemaName, nodeID, specificName, version, vsConn.DataConn.ConnectionName, null, null);
				frmDefPkgInst.ShowDialog();
			}
			catch
			{
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorLauchingPackagesWiz"));
			}
		}

		public void Click_ProcMSWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ProcMSWS");
			}
			try
			{
				schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
				nodeID = SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
				schemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
				vsConn.ProceduresFolderProvider.DeployMSWebService(schemaName, nodeID);
			}
			catch
			{
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
			}
		}

		public void Click_ProcIBMWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ProcIBMWS");
			}
			try
			{
				schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
				vsConn.ProceduresFolderProvider.DeployIBMWebService(schemaName, nodeID);
			}
			catch
			{
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
			}
		}

		public void Click_ProcDWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
		{
			if (vsConn == null || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_ProcDWS");
			}
			try
			{
				fixConnectionName(vsConn);
				IBM.Data.Tools.BravoZa.WebService webService = new IBM.Data.Tools.BravoZa.WebService(vsConn.DataConn);
				webService.Parent = vsConn.DataConn;
				m_int++;
				string name = CNLS.loadString("DEFAULT_WEBSVCE_NAME") + m_int.ToString();
				schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
				// The data web service designer reads the object's kind (the node id,
				// "Procedure"), schema, name and specific name from slots 3 to 6.
				object[] userData = { null, null, name, nodeName, schemaName, nodeID, specificName, null };
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner(
					"18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC", "Data Web Service Designer" + nodeName + m_int.ToString(),
					webService, vsConn.GetXml(), userData, name,
					IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
				designer.DataViewHierarchy = hier;
			}
			catch (Exception e)
			{
				MessageBox.Show("Click_ProcDWS : Error launching data web services designer. - " + e.Message);
			}
		}

		#endregion

		#region configuration overrides

		/// <summary>
		/// Marks the procedure node's commands Supported, so that MExtensionFactory calls their
		/// Click_ handlers.
		/// </summary>
		public override void SignUpFeatureList()
		{
			base.SignUpFeatureList();
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMShowProcData, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMShowProcScript, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMProcDelete, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMProcOpenDefn, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMProcClone, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMProcStartDebug, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMProcDebugU, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNativeProcEnableDebugging, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNativeProcDisableDebugging, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNativeProcAddVersion, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNativeProcDeploy, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNativeProcDefinePackages, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMProcMSWS, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMProcIBMWS, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMProcDWS, SupportEnum.Supported);
		}

		#endregion

		#region helper methods

		/// <summary>
		/// Loads the procedure's definition and opens it in the procedure designer: as it is
		/// (definition), as a copy to create under a new name (clone) or with a new version name
		/// (add version).
		/// </summary>
		private void openProcedureDesigner(VSConnection vsConn, string nodeID, string schemaName,
			DataViewHierarchyAccessor hier, int itemId, string specificName,
			BravoZa.Core.DesignerOpenMode openMode, BravoZa.StoredProcedure.InvocationMenus menu,
			IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode mode)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("openProcedureDesigner");
			}
			fixConnectionName(vsConn);
			schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
			string uniqueName = getUniqueName(vsConn, nodeID, specificName);

			IBM.Data.Tools.BravoZa.StoredProcedure sp = getSPObject(vsConn, schemaName, uniqueName, openMode);
			sp.MenuInvoked = menu;
			if (menu == BravoZa.StoredProcedure.InvocationMenus.ADD_VERSION)
			{
				sp.Version = sp.GetAVersion();
			}

			m_int++;
			string title = null;
			string args = "OPEN PROCEDURE" + m_int.ToString();
			object[] userData = new object[2] { title, args };

			// One designer per connection, procedure and version; a copy gets its own key.
			string key = vsConn.DataConn.ConnectionName + "." + schemaName + "." + sp.Name;
			if (sp.Version != null && sp.Version.Length != 0)
				key += "." + sp.Version;
			if (openMode == BravoZa.Core.DesignerOpenMode.Clone)
				key += "." + m_int.ToString();

			string moniker = vsConn.ProceduresFolderProvider.GenerateMoniker(nodeID, schemaName, specificName,
				VSProviderUtil.GetConnGuidFromConnStr(vsConn.DbConnectionInst.ConnectionString),
				vsConn.DataConn.InvariantName, sp.SpecificSchema, sp.Version);

			IBM.Data.Tools.GUI.Designers.IBMVSScriptDesigner designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner(
				"D7C2005F-5BD7-4d2d-9186-225EB75A5132", key, sp, vsConn.GetXml(), userData, sp.Name, mode, moniker)
				as IBM.Data.Tools.GUI.Designers.IBMVSScriptDesigner;
			if (designer == null)
			{
				return;
			}
			designer.DataViewHierarchy = hier;
		}

		/// <summary>
		/// Runs ALTER PROCEDURE ... ALTER ACTIVE VERSION with the debug clause and refreshes the
		/// procedures folder, so the node shows the new debug mode.
		/// </summary>
		private void alterActiveVersionDebugMode(VSConnection vsConn, string nodeID, string schemaName,
			DataViewHierarchyAccessor hier, int itemId, string debugClause)
		{
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("alterActiveVersionDebugMode");
			}
			fixConnectionName(vsConn);
			VSProc prov = vsConn.ProceduresFolderProvider;
			string CMDTERM = BravoZa.Core.StatementSeparator;
			string routines = "";
			if (schemaName.Trim().Length != 0)
				routines += schemaName.Trim() + ".";
			routines += nodeID;
			string operation = " ALTER PROCEDURE " + routines + " ALTER ACTIVE VERSION" + debugClause + "\r\n" + CMDTERM;
			try
			{
				string rData = vsConn.ExecuteScriptNative(operation);
				if (rData != null && rData.Length != 0)
					VSServiceProvider.OutputManagerInst.AddMessage(rData);
				try
				{
					prov.AddNodeToTree();
				}
				catch (Exception)
				{
				}
			}
			catch (Exception)
			{
				string[] msgParams = { getObjectProperty(hier, itemId, "VERSION"), routines };
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenEnablingDebugForVersion", msgParams));
			}
		}

		/// <summary>
		/// Builds a StoredProcedure from the provider's details of the procedure, parented to the
		/// connection.
		/// </summary>
		private IBM.Data.Tools.BravoZa.StoredProcedure getSPObject(VSConnection vsConn, string schemaName, string uniqueName, BravoZa.Core.DesignerOpenMode mode)
		{
			string xml = vsConn.ProceduresFolderProvider.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
			IBM.Data.Tools.BravoZa.StoredProcedure sp = new IBM.Data.Tools.BravoZa.StoredProcedure();
			sp.Parent = vsConn.DataConn;
			sp.SetProcedureXML(xml, mode);
			return sp;
		}

		/// <summary>
		/// The name the provider knows the procedure by: its specific name, or its name on
		/// platforms without specific names.
		/// </summary>
		private string getUniqueName(VSConnection vsConn, string nodeID, string specificName)
		{
			if (!vsConn.ProceduresFolderProvider.SupportsSpecificName() || specificName == null || specificName.Trim().Length == 0)
			{
				return nodeID;
			}
			return specificName.Trim();
		}

		/// <summary>
		/// Uses the connection node's name when the VS cache knows the connection under it.
		/// </summary>
		private void fixConnectionName(VSConnection vsConn)
		{
			string connName = vsConn.DataConn.ConnectionName;
			if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connName))
			{
				vsConn.DataConn.ConnectionName = connName;
			}
		}

		/// <summary>
		/// Returns the trimmed schema, with ".module" appended when the node has a Module property.
		/// </summary>
		private string processSchemaModuleName(string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			string module = getObjectProperty(hier, itemId, "Module");
			if (module != null)
			{
				schemaName = schemaName + "." + module;
			}
			return schemaName.Trim();
		}

		/// <summary>
		/// Returns the trimmed property text, or null when the property is missing or blank.
		/// </summary>
		private string getObjectProperty(DataViewHierarchyAccessor hier, int itemId, string name)
		{
			string retval = null;
			object value = null;
			try
			{
				value = hier.GetObjectProperty(itemId, name);
			}
			catch
			{
			}
			if (value != null && value.ToString().Trim().Length != 0)
			{
				retval = value.ToString().Trim();
			}
			return retval;
		}

		#endregion
	}
}
