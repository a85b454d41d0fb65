using System;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;



namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class Views : MExtension
    {
        /// <summary>
        /// Constructor.
        ///
        /// This public constructor has no arguments is required:
        /// Views extension classes are dynamically instantiated at runtime;
        /// you must supply this public parameterless constructor.
        /// </summary>
        public Views()
        {
        }

        /// <summary>
        /// Static counter used to generate unique new view names.
        /// </summary>
        static int m_int;

        /// <summary>
        /// Opens a designer for NEW View creation.
        /// </summary>
        /// <param name="vsConn">
        /// Connection of the data object the action was selected (clicked) on.
        /// </param>
        /// <param name="nodeID">
        /// Node id of data object that was clicked.
        /// </param>
        public void Click_NewView(VSConnection vsConn,
            string nodeID,
            string nodeName,
             Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier,
                Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier,int itemId)
        {
            // A missing connection instance only shows a message; execution continues with the
            // same connection afterwards.
            if (vsConn.DataConn.VsConnInst == null)
            {
                System.Windows.Forms.MessageBox.Show(" DataConn is Null");
            }
            //Refresh new alias name.
            String newConnName = vsConn.DataConn.ConnectionName;
            // When the cached connection name no longer matches the connection string and
            // provider, the refreshed name replaces it before it is used in the instance key
            // below.
            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,
                vsConn.DataConn.InvariantName, out newConnName))
            {
                vsConn.DataConn.ConnectionName = newConnName;
            }



            //// Get instance of our View object
            BravoZa.View core = new BravoZa.View();
            // The view is parented to the connection's data object, after its name may have been
            // refreshed above, so the designer sees the current alias.
            core.Parent = vsConn.DataConn;

            // The counter is static and shared by every Views instance, so each click in the
            // session gets the next number; it starts again at zero in each new process.
            m_int++;
            //Give Viw a unique name.
            string viewName = Utilities.Common.CNLS.loadString("NEW_VIEW_DEFAULT") + m_int.ToString(); 
            // Package into params[] all that we need to get
            // a DesignerView instance.
            object[] designerParams = new object[2] { viewName, vsConn };

            // Prepare an instance key
 

            string instanceKey = "";
            // The instance key combines connection name, database, node name, default user and
            // view name; two launches with the same parts give the same key.
            instanceKey = "//" + vsConn.DataConn.ConnectionName + "/" + vsConn.DbConnectionInst.Database + "/" + nodeName + "/" + vsConn.DefaultUserID + "/" + viewName;
            string xmlFragment = "";
            xmlFragment = vsConn.GetXml();

            // Launch (generically) a designer view by
            // 1. setting an instance key
            // 2. passing references to designer object and params                                  
            // Also,pass xml fragment for save file.
            // (Xml representation for object aggregations)                            
            IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner(
                "B7420DCC-8CB7-4364-8187-47840CB8E8EC",instanceKey,core, xmlFragment, designerParams,  viewName,IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
            // The hierarchy accessor is handed to the designer after launch, so the designer can
            // work with the data view tree it was opened from.
            designer.DataViewHierarchy = hier;
        }

        /// <summary>
        /// Tells whether the New View menu item is enabled.
        /// </summary>
        /// <param name="vsConn">
        /// Connection of the selected node.
        /// </param>
        /// <returns>
        /// Always returns true (enable menu).
        /// </returns>
        public bool Enable_NewView(VSConnection vsConn,
            string nodeID,
            string nodeName,
            Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier,
            Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            // enable Connection menu item
            return true;
        }
        /// <summary>
        /// This method is called by Menus Extension shell when 
        /// initializing extensions so that the IBM Data Tools for VS NET know what
        /// features are supported by this Extender. 
        ///
        /// DataTools for VS NET will assume a feature is not suppored if 
        /// it has not been anounced and therefore ignore them.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            // Both the designer and the wizard entries must be announced here; a feature not
            // announced is treated as unsupported and its menu item is ignored.
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewView, Extension.Common.SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewViewWiz, Extension.Common.SupportEnum.Supported);
        }
        public void Click_NewViewWiz(VSConnection vsConn,
            string nodeID,
            string nodeName,
             Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier,
                Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier,
            int itemID)
        {
            // Any failure from the wizard is shown to the user as a message instead of propagating
            // to the menu shell.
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
