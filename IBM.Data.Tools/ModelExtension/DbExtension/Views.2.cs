using System;
using IBM.Data.Tools.ModelExtension.Common;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.ModelExtension.DbExtension;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	public class Views : MExtension
	{
		/**
		 * Private class variables
		 */
		
		// Counter for untitled views
		private static int viewCount = 0;
	
		/// <summary>
		///  Constructor
		///  </summary> 
		public Views() { }
		
		/// <summary>
		///  To respond to a right click on Views folder and
		///  launches the View designer.
		///  </summary> 
		/// <param name="vsConn">VS Connection</param>
		/// <param name="nodeID">Node Id</param>
		/// <param name="nodeName">Node Name</param>
		/// <param name="uiHier">VS UI Hierarchy </param>
		/// <param name="hier">Data view Hierarchy</param>
		/// <param name="itemId">VS item ID</param>	
		public void Click_NewView(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn.DataConn.VsConnInst == null)
			{
				System.Windows.Forms.MessageBox.Show(" DataConn is Null");
			}

			// Getting connection name
			string newConnName = vsConn.DataConn.ConnectionName;

			string newConnNam;
			if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnNam))
			{
				vsConn.DataConn.ConnectionName = newConnNam;
			}

			// Create a view object 
			View view = new View();
			view.Parent = vsConn.DataConn;
			viewCount++;

			// Assign temporary name to view 
			string name = CNLS.loadString("NEW_VIEW_DEFAULT") + viewCount.ToString();

			// Setup up object holder for designer to use
			object[] objectHolder = { name, vsConn };

			// Setup the mXql identifer for the designer
			string mXqlIdentifier = "//" + vsConn.DataConn.ConnectionName + "/" + vsConn.DbConnectionInst.Database + "/" + nodeName +  "/" + vsConn.DefaultUserID + "/" + name;

			// Saving as xml
			string xmlContent = "";
			xmlContent = vsConn.GetXml();

			// Creating a view designer to use
			IBMVSDesigner iBmds = IBMVSDesignerManager.LaunchDesigner("B7420DCC-8CB7-4364-8187-47840CB8E8EC", mXqlIdentifier, view, xmlContent, objectHolder, name, CodeGeneratorMode.InMemory);
			iBmds.DataViewHierarchy = hier;
		}

		/// <summary>
		///  To respond to a whether to Enable the options
		///  to get into the view designer.
		///  </summary>
		///  <returns>bool</returns> 
		///  <param name="vsConn">VS Connection</param>
		///  <param name="nodeID">Node Id</param>
		///  <param name="nodeName">Node Name</param>
		///  <param name="uiHier">VS UI Hierarchy </param>
		///  <param name="hier">Data view Hierarchy</param>
		///  <param name="itemId">VS item ID</param>	
		public bool Enable_NewView(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
		{
			return true;
		}
		
		/// <summary>
		///  Allows the extension to sign up for certain features. This is usually 
		///  called in the constructor 
		///  </summary>      
		public override void SignUpFeatureList()
		{
			base.SignUpFeatureList();
			ListOfFeatures.SetFeature(ModelFeature.NEW_VIEW_OPTION, SupportEnum.SUPPORTED);
			//newwizard
			ListOfFeatures.SetFeature(ModelFeature.NEW_VIEW_WIZARD_OPTION, SupportEnum.SUPPORTED);
		}

		/// <summary>
        ///  To respond to a right click on Views folder and click NewView With Wizard
        ///  launches the View Wizard.
        ///  </summary> 
        /// <param name="vsConn">VS Connection</param>
        /// <param name="nodeID">Node Id</param>
        /// <param name="nodeName">Node Name</param>
        /// <param name="uiHier">VS UI Hierarchy </param>
        /// <param name="hier">Data view Hierarchy</param>
        /// <param name="itemID">VS item ID</param>	
		public void Click_NewViewWiz(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{
			try
			{
				ExtensionUtil.createView_WithWizard(vsConn);
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("NewView with Wizard : Error launching view wizard. - " + e.Message);
			}
		}
	}
}
