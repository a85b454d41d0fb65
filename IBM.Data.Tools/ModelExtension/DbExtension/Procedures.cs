using System;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.BravoZa;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
  /// <summary>
  /// Exposes all the procedures on the database connection as subnodes.
  /// </summary>
  public class Procedures : MExtension
  {
    // Increment the count of stored procedures to provide unique designer names.
    static private int m_spNum;

    /// <summary>
    /// Creates a new Procedures instance.
    /// </summary>
    public Procedures()
    {
    }

    /// <summary>
    /// Launches the Create Procedure Designer.
    /// </summary>
    /// <param name="vsConn">The current data connection.</param>
    /// <param name="nodeId">The associated node's id.</param>
    /// <param name="nodeName">The name of the node.</param>
    /// <param name="uiHier">The node's hierarchy.</param>
    /// <param name="hier">The node's DataViewHierarchyAccessor.</param>
    /// <param name="itemId">The item ID.</param>
    public void Click_NewProc(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
    {
      string connName = vsConn.DataConn.ConnectionName;
      // FixConnNameInVSCache may hand back a corrected connection name. The connection is renamed
      // only when it returns true; otherwise the existing name is kept.
      if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connName))
        vsConn.DataConn.ConnectionName = connName;
      // This must come after the rename above, so the XML passed to the designer carries the
      // updated connection name.
      string connXml = vsConn.GetXml();
      string szDom = null, szRel = null;
      // Set up a GUI StoredProcedure that is the default for CREATE.
      IBM.Data.Tools.BravoZa.StoredProcedure sp = new IBM.Data.Tools.BravoZa.StoredProcedure(vsConn.DataConn);
      // GetAName supplies the default name for the new procedure. The same string is also passed
      // to the designer as its name argument.
      string procName = sp.GetAName();
      // providerType reuses the generated procedure name. It is passed with szDom and szRel, both
      // still null, in the designer's argument array.
      string providerType = procName;

      // Launch the create designer.
      IBMVSScriptDesigner designer =
        IBMVSDesignerManager.LaunchDesigner(
          "D7C2005F-5BD7-4d2d-9186-225EB75A5132",
          "CreateSpDesigner" + m_spNum++, sp, connXml,
          new object[] { szDom, szRel, providerType },
          procName, IBMVSCodeGenerator.CodeGeneratorMode.CREATE) as IBMVSScriptDesigner;
      // The launch result is cast with "as", so anything that is not an IBMVSScriptDesigner comes
      // back as null. In that case no hierarchy is attached.
      if (designer == null)
        return;
      // This keeps the accessor of the node that launched the designer on the designer itself.
      designer.DataViewHierarchy = hier;
    }

    /// <summary>
    /// Determines if the Create Procedure Designer is available.
    /// </summary>
    /// <param name="vsConn">The current data connection.</param>
    /// <param name="nodeId">The associated node's id.</param>
    /// <param name="nodeName">The name of the node.</param>
    /// <param name="uiHier">The node's hierarchy.</param>
    /// <param name="hier">The node's DataViewHierarchyAccessor.</param>
    /// <param name="itemId">The item ID.</param>
    /// <returns>true if the action is currently available.</returns>
    public bool Enable_NewProc(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
    {

      // The designer action is always enabled, whatever the connection or node.
      return true;
    }

    /// <summary>
    /// Handles the z/OS Options action by showing a message.
    /// </summary>
    /// <param name="vsConn">The current data connection.</param>
    /// <param name="nodeId">The associated node's id.</param>
    /// <param name="nodeName">The name of the node.</param>
    /// <param name="uiHier">The node's hierarchy.</param>
    /// <param name="hier">The node's DataViewHierarchyAccessor.</param>
    /// <param name="itemId">The item ID.</param>
    public void Click_zOSOptions(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
    {
      try
      {
        MessageBox.Show("Jordan");
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }
    }

    /// <summary>
    /// Determines if the z/OS Options action is available.
    /// </summary>
    /// <param name="vsConn">The current data connection.</param>
    /// <param name="nodeId">The associated node's id.</param>
    /// <param name="nodeName">The name of the node.</param>
    /// <param name="uiHier">The node's hierarchy.</param>
    /// <param name="hier">The node's DataViewHierarchyAccessor.</param>
    /// <param name="itemId">The item ID.</param>
    /// <returns>true if the action is currently available.</returns>
    public bool Visible_zOSOptions(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
    {
      // Check the database level.
      if (vsConn.ListOfFeatures.IsFeatureSupported("DB2_08.01"))
        return true;
      // The options entry is hidden unless the connection reports the "DB2_08.01" feature as
      // supported.
      return false;
    }

    /// <summary>
    /// Identifies the features supported by this model extension and their Support level.
    /// </summary>
    public override void SignUpFeatureList()
    {
      // The base features are registered first, so the procedure features set below add to or
      // override them.
      base.SignUpFeatureList();
      base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewProc, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewProcWiz, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMzOSOptions, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewProcCLRWiz, SupportEnum.Supported);
    }

    /// <summary>
    /// launch createProcedure wizard
    /// </summary>
    /// <param name="vsConn"></param>
    /// <param name="nodeID"></param>
    /// <param name="nodeName"></param>
    /// <param name="uiHier"></param>
    /// <param name="hier"></param>
    /// <param name="itemID"></param>
    public void Click_NewProcWiz(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
    {
      // Any exception from launching the wizard is shown and its stack trace is traced. It is not
      // passed on to the caller of this command handler.
      try
      {
        ExtensionUtil.createSP_WithWizard(vsConn);
      }
      catch (Exception ex)
      {
        MessageBox.Show("New SP with Wizard : Error launching procedure wizard. - " + ex.Message);
        VsaiDB2Trace.FncData(692, 1, ex.StackTrace);
      }
    }

    /// <summary>
    /// New CLR SP with Wizard
    /// </summary>
    /// <param name="vsConn"></param>
    /// <param name="nodeID"></param>
    /// <param name="nodeName"></param>
    /// <param name="uiHier"></param>
    /// <param name="hier"></param>
    /// <param name="itemID"></param>
    public void Click_NewProcCLRWiz(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
    {
      // Any exception from launching the CLR wizard is shown and traced here rather than passed to
      // the caller.
      try
      {
        ExtensionUtil.createCLRSP_WithWizard(vsConn);
      }
      catch (Exception ex)
      {
        MessageBox.Show("New CLR SP with Wizard : Error launching CLR SP wizard. - " + ex.Message);
        VsaiDB2Trace.FncData(691, 1, ex.StackTrace);
      }
    }

    /// <summary>
    /// New CLR SP with Wizard Visible
    /// </summary>
    /// <param name="vsConn"></param>
    /// <param name="nodeID"></param>
    /// <param name="nodeName"></param>
    /// <param name="uiHier"></param>
    /// <param name="hier"></param>
    /// <param name="itemID"></param>
    public bool Visible_NewProcCLRWiz(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
    {
      // This checks the provider feature reported by the connection, not the
      // cmdIBMNewProcCLRWiz model feature registered in SignUpFeatureList. The entry
      // is visible only when the provider supports CLR routines.
      if (vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.CLR_SP))
        return true;
      return false;
    }
  }
}
