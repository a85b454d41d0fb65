/*
 * Handles the stored-procedure menu commands of a database explorer connection node. Click_
 * methods run when a command is chosen, and Enable_ and Visible_ methods decide whether it is
 * usable or shown, all taking the same connection, node and hierarchy arguments. The new-procedure
 * command first repairs the cached connection name and then launches a script designer, while the
 * wizard commands hand off to ExtensionUtil and turn any failure into a message box.
 * SignUpFeatureList adds the procedure features after those the base class registers.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;

using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Extension.Common;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	#region Procedures
	public class Procedures : MExtension
	{
		/// <summary>
		/// Shared by all instances and only ever incremented, so each designer launched in the
		/// process gets a distinct name, for example CreateSpDesigner0 and then CreateSpDesigner1.
		/// </summary>
		private static int iCounter = 0;
		
		public Procedures():base()
		{
		}
		
		public void Click_NewProc(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId) 
		{
			string originalName = vsConn.DataConn.ConnectionName;
			// The connection name is replaced only when this call returns true; otherwise the
			// existing name stays.
			if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out originalName))
			{
				vsConn.DataConn.ConnectionName = originalName;
			}

			// Read after the name repair, so the XML carries the corrected connection name.
			string xml = vsConn.GetXml();
		
			string schemaUDTName = null;
			string dbAlias = null;
			t db2 = new t(vsConn.DataConn);
			string cursor = db2.n();

			string target = cursor;			
			// Schema and alias go to the designer as null; only the target carries a value, the
			// same string passed as cursor.
			object[] callArgs = new object[3]{schemaUDTName, dbAlias, target};
	
			// Initialize the Designer here.
			IBMVSScriptDesigner designer = IBMVSDesignerManager.LaunchDesigner("D7C2005F-5BD7-4d2d-9186-225EB75A5132",  
				"CreateSpDesigner" +  iCounter++ , db2,
				xml, callArgs, cursor,
				CodeGeneratorMode.New) as IBMVSScriptDesigner;

			// If the designer is not created or is not a script designer, the command ends without
			// attaching the hierarchy.
			if( designer == null ) 
			{
				return;
			}
			
			// Links the designer to the explorer hierarchy this command came from.
			designer.DataViewHierarchy = hier;
		}
		
		public bool Enable_NewProc(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
		{
			// The command is always enabled, whatever the connection or node.
			return true;
		}
		
		public void Click_zOSOptions(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{			
			try
			{
				System.Windows.Forms.MessageBox.Show("Alex");
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message );
			}
		}
		public bool Visible_zOSOptions(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
		{
			// Shown only when the connection reports the DB2_08.01 feature.
			if (vsConn.ListOfFeatures.IsFeatureSupported("DB2_08.01"))
                return true;
			else
				return false;
		}
		public override void SignUpFeatureList () 
		{
			// The base registration runs first, and the four settings below then mark each
			// procedure feature Supported.
			base.SignUpFeatureList();
			ListOfFeatures.SetFeature(ModelFeature.DbCreateProceduresWithWizard, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ModelFeature.DbBuildStoredProcedure, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ModelFeature.DbRoutineJavaSupport, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.DbRoutineCLRSupport, SupportEnum.Supported);
			return;
		}
		public void Click_NewProcWiz(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{			
			try
			{
				ExtensionUtil.createSP_WithWizard(vsConn);
			}
			catch (Exception e)
			{
                // The error is shown rather than rethrown, so a failed wizard launch does not
                // escape the command handler.
                MessageBox.Show("New SP with Wizard : Error launching procedure wizard. - " + e.Message);
			}
		}
		public void Click_NewProcCLRWiz(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{			
			try
			{
                ExtensionUtil.createCLRSP_WithWizard(vsConn);
			}
			catch (Exception e)
			{
                MessageBox.Show("New CLR SP with Wizard : Error launching CLR SP wizard. - " + e.Message);
			}
		}
        public bool Visible_NewProcCLRWiz(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
        {
            // Visibility follows the provider feature, not the model features set in
            // SignUpFeatureList.
            if (vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.DbCreateClrProceduresWithWizard))
                return true;
            else
                return false;
        }

	}
	#endregion

}
