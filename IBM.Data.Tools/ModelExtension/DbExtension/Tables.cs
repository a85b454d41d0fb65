using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.GUI.Designers;
using static IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Tables feature extension
    /// </summary>
    public class Tables : MExtension
    {
        #region static fields
        /// <summary>
        /// Index
        /// </summary>
        private static int m_int = 0;
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public Tables() : base()
        {
            return;
        }
        #endregion

        #region LUW specific methods
        /// <summary>
        /// Clicked table newtable - launch designer
        /// </summary>
        /// <param name="vsConn">Currently selected node connection</param>
        /// <param name="nodeID">Currently selected node identifier</param>
        /// <param name="nodeName">Currently selected node name</param>
        /// <param name="uiHier">DP node as VS hierarchy</param>
        /// <param name="hier">DP node as viewer hierarchy</param>
        /// <param name="itemID">Currently selected node item identifier</param>
        public void Click_NewTable(VSConnection vsConn, string nodeID, string nodeName,
            IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
        {
            try
            {
                // fix connection name
                string newName = vsConn.DataConn.ConnectionName;
                // The connection name is replaced only when the cache lookup returns true, so on
                // false the current name is kept.
                if (VSServiceProvider.FixConnNameInVSCache(
                    vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newName))
                    vsConn.DataConn.ConnectionName = newName;

                // compose a table
                BravoZa.Table tab = new BravoZa.Table();
                // The new table is parented to the selected connection before the designer
                // receives it.
                tab.Parent = vsConn.DataConn;

                // The counter is static, so every Tables instance shares it and each new designer
                // gets a fresh number: the first click gives suffix 1, the second 2. It is never
                // reset or decremented, and the increment is not synchronized.
                m_int++;

                // fetch connection string
                string xmlData = "";
                // The connection's XML is what goes to the designer as its data.
                xmlData = vsConn.GetXml();
                // The default table name is the localized prefix followed by the counter. With
                // m_int at 3, the result is that prefix plus "3".
                string tmpname = CNLS.loadString("DEFAULT_TABLE_NAME") + m_int.ToString();

                object[] args = new object[3];
                // Only the third slot is filled; the first two are passed as null.
                args[2] = tmpname;

                // The same counter suffixes the caption, so the default table name and the "Table
                // Designer" title always share one number.
                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner(
                    "660CCF19-FB6B-41ab-8EE3-65F76B3F31BF",
                    "Table Designer" + m_int,
                    tab, xmlData, args, tmpname,
                    CodeGeneratorMode.CREATE);

                // The hierarchy is set after launch, so if LaunchDesigner throws, nothing is
                // attached and the error path runs.
                designer.DataViewHierarchy = hier;

                return;
            }
            catch (Exception e)
            {
                // Any failure here, including one in connection-name handling, is shown to the
                // user and not rethrown.
                MessageBox.Show("NewTable : Error launching table designer. - " + e.Message);
            }

            return;
        }

        /// <summary>
        /// Enables "new table" menu item
        /// </summary>
        /// <param name="vsConn">Currently selected node connection</param>
        /// <param name="nodeID">Currently selected node identifier</param>
        /// <param name="nodeName">Currently selected node name</param>
        /// <param name="uiHier">DP node as VS hierarchy</param>
        /// <param name="hier">DP node as viewer hierarchy</param>
        /// <param name="itemId">Currently selected node item identifier</param>
        /// <returns>True if the "New Table" menu item is enabled</returns>
        public bool Enable_NewTable(VSConnection vsConn, string nodeID, string nodeName,
            IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
        {
            // Always enabled, whatever node or connection is selected.
            return true;
        }

        /// <summary>
        /// Clicked table newtable with wizard - launch wizard
        /// </summary>
        /// <param name="vsConn">Currently selected node connection</param>
        /// <param name="nodeID">Currently selected node identifier</param>
        /// <param name="nodeName">Currently selected node name</param>
        /// <param name="uiHier">DP node as VS hierarchy</param>
        /// <param name="hier">DP node as viewer hierarchy</param>
        /// <param name="itemID">Currently selected node item identifier</param>
        public void Click_NewTableWiz(VSConnection vsConn, string nodeID, string nodeName,
            IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
        {
            try
            {
                ExtensionUtil.createTable_WithWizard(vsConn);
            }
            catch (Exception e)
            {
                // Wizard failures are reported in the same way as designer failures and are not
                // rethrown.
                MessageBox.Show("NewTable with Wizard : Error launching table wizard. - " + e.Message);
            }

            return;
        }
        #endregion

        #region sign up feature methods
        /// <summary>
        /// Sign up on supported features.
        /// </summary>
        public override void SignUpFeatureList()
        {
            // Base features are registered first, so the settings below are added on top of them.
            base.SignUpFeatureList();
            // All platforms new table
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewTable, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewTableWiz, SupportEnum.Supported);
            base.ListOfProviderFeatures.SetFeature(ProviderFeature.IS_CLIENT, SupportEnum.Supported);
        }
        #endregion
    }
}
