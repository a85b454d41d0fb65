/*
 * Supplies the Visual Studio design-time behavior for a DB2DataAdapter component: configuring it
 * when it is first created, the right-click commands, and dataset generation. When the component
 * gets its defaults, the configuration wizard opens, and afterward Verbs is read so the command
 * collection is built. The collection is cached in m_verbs and built lazily. Each read of Verbs
 * recomputes the enabled state from whether the select command has a nonblank connection string,
 * and OnConfigureAdapter repeats that check after its wizard closes. The static previewData path
 * serializes an adapter to XML, reads its DA_NAME, and rebuilds an adapter from that XML to reset
 * its select-command parameter values.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using VSConstants = Microsoft.VisualStudio.VSConstants;

namespace IBM.Data.Tools.db2vcmui.gui
{
  /// <summary>
  /// Designer class for DB2 data Adapter.
  /// <br/>
  /// This class implements the designer functionality of 
  /// DB2 data Adapter.  This class provide access 
  /// to user its wizards operation.  User can set the data adapter
  /// design time property on Visual Studio PropertyBrowser.
  /// User also can access the SQl statement generation
  /// wizards by right-click on the data adapter.
  /// </summary>  
  [global::System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true, Feature = "renaming")]
  internal class DB2DataAdapterDesigner : ComponentDesigner
  {
    /// <summary>
    /// The Enabled flag of this verb is the single source the other two verbs copy, so all three
    /// are switched on or off together.
    /// </summary>
    private DesignerVerb m_addToConnDesignVerb = null;
    private DesignerVerb m_previewDataDesignVerb = null;
    private DesignerVerb m_genDataSetDataDesignVerb = null;

    /// <summary>
    /// Cached verb collection; the Verbs getter rebuilds it whenever it is null or empty.
    /// </summary>
    private DesignerVerbCollection m_verbs = null;

    public override void Initialize(IComponent component)
    {
      // A failure to load the package is swallowed here so that base.Initialize still runs and the
      // designer stays usable.
      try
      {
        LoadSEExtensionPackage();
      }
      catch (Exception)
      {
      }

      base.Initialize(component);
    }

    /// <summary>
    /// Define the default values for DB2 Data adapter at design time
    /// </summary>    
#pragma warning disable 612,618
    [Obsolete]
    public override void OnSetComponentDefaults()
#pragma warning restore 612,618
    {
      base.OnSetComponentDefaults();

      // Assumes the designed component is a DB2DataAdapter; any other type throws
      // InvalidCastException here.
      DB2DataAdapter da = (DB2DataAdapter)this.Component;

      // Replace changes every occurrence, so a site named "dB2DataAdapter1" becomes
      // "db2DataAdapter1".
      if (da.Site.Name != null && (da.Site.Name.IndexOf("dB2") != -1))
      {
        da.Site.Name = da.Site.Name.Replace("dB2", "db2");
      }

      //***Also set the Select Command...
      DB2DAWizard wizard = new DB2DAWizard(da);
      wizard.StartPosition = FormStartPosition.CenterScreen;
      try
      {
        wizard.ShowDialog();
        // Reading Verbs here builds the collection and sets the enabled flags from the connection
        // the wizard may have just assigned.
        if (m_verbs == null)
        {
          m_verbs = this.Verbs;
        }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message, "Error");
      }
    }

    public override DesignerVerbCollection Verbs
    {
      get
      {
        // The verbs are created only on this first build, so later reads just refresh their
        // Enabled flags.
        if (m_verbs == null || m_verbs.Count == 0)
        {
          m_verbs = new DesignerVerbCollection();

          m_addToConnDesignVerb = new DesignerVerb(CNLS.loadString("DA_ADD_TO_CONN"), new EventHandler(this.OnAddToConnectionNode));

          m_verbs.Add(new DesignerVerb(CNLS.loadString("OPT_ADAP_CONFIGURE_DATA_ADAPTER"), new EventHandler(this.OnConfigureAdapter)));
          m_genDataSetDataDesignVerb = new DesignerVerb(CNLS.loadString("OPT_ADAP_GEN_DATASET"), new EventHandler(this.OnGenerateDataset));
          m_verbs.Add(m_genDataSetDataDesignVerb);
          m_previewDataDesignVerb = new DesignerVerb(CNLS.loadString("OPT_ADAP_PREV_DATA"), new EventHandler(this.OnPreviewData));
        }

        DB2DataAdapter da = this.Component as DB2DataAdapter;
        // A component that is not a DB2DataAdapter gets the collection back with its enabled flags
        // left unchanged.
        if (da == null)
        {
          return m_verbs;
        }

        // A connection string that is empty or only whitespace counts the same as having no
        // connection.
        if (da.SelectCommand == null || da.SelectCommand.Connection == null
            || da.SelectCommand.Connection.ConnectionString == null || da.SelectCommand.Connection.ConnectionString.Trim().Length == 0)
        {
          m_addToConnDesignVerb.Enabled = false;
        }
        else
        {
          m_addToConnDesignVerb.Enabled = true;
        }

        m_genDataSetDataDesignVerb.Enabled = m_addToConnDesignVerb.Enabled;
        m_previewDataDesignVerb.Enabled = m_addToConnDesignVerb.Enabled;

        return m_verbs;
      }
    }

    private void OnConfigureAdapter(object sender, EventArgs e)
    {
      DB2DataAdapter da = (DB2DataAdapter)this.Component;
      DB2DAWizard wizard = new DB2DAWizard(da);
      wizard.StartPosition = FormStartPosition.CenterScreen;
      try
      {
        wizard.ShowDialog();
        // This is the same test the Verbs getter uses, so the verb state matches whatever
        // connection the wizard left on the adapter.
        if (da.SelectCommand == null || da.SelectCommand.Connection == null
            || da.SelectCommand.Connection.ConnectionString == null || da.SelectCommand.Connection.ConnectionString.Trim().Length == 0)
        {
          m_addToConnDesignVerb.Enabled = false;
        }
        else
        {
          m_addToConnDesignVerb.Enabled = true;
        }

        m_genDataSetDataDesignVerb.Enabled = m_addToConnDesignVerb.Enabled;
        m_previewDataDesignVerb.Enabled = m_addToConnDesignVerb.Enabled;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Error");
      }
    }

    private void OnGenerateDataset(object sender, EventArgs e)
    {
      // Unlike in Initialize, a failure to load the package is not caught here and propagates out
      // of the verb handler.
      LoadSEExtensionPackage();
      DataExplorerConnectionManager connMgr = (DataExplorerConnectionManager)VSServiceProvider.GetService(typeof(DataExplorerConnectionManager).GUID);
      DataProviderManager manager1 = (DataProviderManager)VSServiceProvider.GetService(typeof(DataProviderManager).GUID);

      DB2DataAdapter da = (DB2DataAdapter)this.Component;

      // The dataset form opens only when the adapter has at least one table mapping and a nonblank
      // SelectShape; otherwise a warning is shown and nothing else happens.
      if (da.TableMappings.Count == 0
          || da.SelectShape == null || da.SelectShape.Trim().Length == 0)
      {
        MessageBox.Show(CNLS.loadString("SPECIFY_TBL_MAPPING"),
             CNLS.loadString("DISCOVER_WIPING_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return;
      }

      DB2DataSetGenForm frm = new DB2DataSetGenForm(da);
      frm.StartPosition = FormStartPosition.CenterScreen;
      frm.ShowDialog();
    }

    // loads the extension package into the Visual Studio shell.
    private static void LoadSEExtensionPackage()
    {
      _DTE dteInstance = (_DTE)IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetTheDTEInstanceObject();
      // The DTE object is used as an OLE service provider so that the shell service can be queried
      // from it.
      Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dteInstance;

      IntPtr serviceIntPtr;
      Guid serviceGuid = typeof(IVsShell).GUID;
      int hr = serviceProvider.QueryService(ref serviceGuid, ref serviceGuid, out serviceIntPtr);
      // ThrowOnFailure turns a failing HRESULT into an exception, which callers either swallow
      // (Initialize) or let escape (OnGenerateDataset).
      ErrorHandler.ThrowOnFailure(hr);

      IVsShell vsShell = (IVsShell)Marshal.GetObjectForIUnknown(serviceIntPtr);
      // The runtime callable wrapper holds its own reference, so the reference added by
      // QueryService is released right away.
      Marshal.Release(serviceIntPtr);

      IVsPackage packageVsShell;
      Guid packageGuid = new Guid("{1a1d2d85-ed10-48c5-83cf-b916629793cd}");
      // Loading a package that is already loaded succeeds without reloading it.
      hr = vsShell.LoadPackage(ref packageGuid, out packageVsShell);
      ErrorHandler.ThrowOnFailure(hr);
    }
    private void OnPreviewData(object sender, EventArgs ee)
    {
    }

    /// <summary>
    /// Returns true only when the adapter rebuilt from the XML has a select command with nonblank
    /// text. It returns false when no adapter is produced, the command is missing or blank, or
    /// anything throws.
    /// </summary>
    public static bool processPreviewData(String massagedXml, String daName)
    {
      try
      {
        DB2DAWizard wizard = new DB2DAWizard(massagedXml);
        IBM.Data.DB2.DB2DataAdapter adapter = wizard.GetDb2DataAdapterInstance();
        if (adapter != null)
        {
          IBM.Data.DB2.DB2Command sp = adapter.SelectCommand;

          if (sp != null && sp.CommandText.Trim().Length != 0)
          {

            // The returned parameters are matched to the select command's parameters by name, and
            // their values are copied across.
            ArrayList list = DB2VSTblMappingWidgetManager.SpParameterSetUp(sp, true, null);
            //for table shape, if the list count is 0, there are no parameters to reset
            if (list == null || list.Count != 0)
            {
              //resetting the procedure parameters
              IEnumerator myEnumerator = list.GetEnumerator();
              while (myEnumerator.MoveNext())
              {
                IBM.Data.DB2.DB2Parameter param = (IBM.Data.DB2.DB2Parameter)myEnumerator.Current;
                if (param != null)
                {
                  adapter.SelectCommand.Parameters[param.ParameterName].Value = param.Value;
                }
              }
            }

            return true;
          }
        }
      }
      catch (Exception)
      {
        return false;
      }

      return false;
    }

    /// <summary>
    /// Builds the xml and the name of the given data adapter and
    /// passes them to processPreviewData().
    /// </summary>    
    public static bool previewData(DB2DataAdapter da)
    {
      // These empty defaults mean that a null adapter, or a failed serialization, still reaches
      // processPreviewData, with empty strings.
      String daName = "";
      String massagedXml = "";

      try
      {
        if (da != null)
        {
          massagedXml = DB2DAWizard.XMLize(da);
          daName = getDataAdapterName(massagedXml);
        }
      }
      catch (Exception e)
      {
      }

      return processPreviewData(massagedXml, daName);
    }

    /// <summary>
    /// Returns the text of the DA_NAME element directly under the root. It returns an empty string
    /// when the XML is invalid, the element is absent, or parsing throws.
    /// </summary>
    public static String getDataAdapterName(String daxml)
    {
      String daName = "";
      try
      {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        if (!XmlUtil.bIsValidXml(daxml, out doc))
        {
          if (XmlUtil.bIsValidXml(daxml, out doc))
          {
            XmlUtil.logMessage("The Massaged Xml is valid now..Yea!!!", false);
          }
          else
          {
            return daName;
          }
        }

        if (doc.DocumentElement != null)
        {
          // A relative XPath with no axis matches only direct children of the root element, not
          // deeper descendants.
          System.Xml.XmlNode daNmaeNode = doc.DocumentElement.SelectSingleNode("DA_NAME");
          if (daNmaeNode != null)
          {
            daName = daNmaeNode.InnerText;
          }
        }
      }
      catch (Exception e)
      {
        XmlUtil.logMessage("Exception while de-duping the Select Info!!!");
      }
      return daName;
    }

    private void OnAddToConnectionNode(object sender, EventArgs ee)
    {
    }
  }

}
