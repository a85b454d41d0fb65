using System;
using System.Windows.Forms;

using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.GUI.Designers.ScriptView;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Debugger.IDE
{
    internal class ScriptViewHost : Control, IConnectionNotifier, IScriptDesignerLauncher
    {
        delegate void DesignerLaunchHandler(VSConnection conn, String connString);

        DesignerLaunchHandler m_newConnDelegate;

        public ScriptViewHost()
        {
            CreateControl();

            m_newConnDelegate = new DesignerLaunchHandler(LaunchScriptDesigner);
        }

        // The script designer has to be displayed on the control's thread
        public void NotifyConnection(VSConnection conn, String createString)
        {
            Invoke(m_newConnDelegate, new Object[] { conn, createString });
        }


        public void LaunchScriptDesigner(VSConnection conn, String createString)
        {
            string scriptViewDesignerFactoryID =
                    ScriptViewDesignerFactory.ScriptViewDesignerFactoryID;

            // Append the designer counter value for this connection (inner connections)
            string scriptID = scriptViewDesignerFactoryID + conn.GetConnGuid();
            MExtensionFactory.AddCounter(scriptID);
            
            // create the script object we will host in the designer
            IBM.Data.Tools.BravoZa.ScriptObj scriptObj = new IBM.Data.Tools.BravoZa.ScriptObj();
            scriptObj.ScriptText = createString;
            scriptObj.Parent = conn.DataConn;

            object[] designerInitParams = new object[] { Properties.Resources.XMLDISP_SortedKey_Debug + 0 };

            String connXml = conn.GetXml();
            IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner(scriptViewDesignerFactoryID,
                                                                         Properties.Resources.ID_Trace +
                                                                             0 +
                                                                             Guid.NewGuid().ToString(
                                                                                 Properties.Resources.
                                                                                     TollwayCoinPrefix),
                                                                         scriptObj,
                                                                         connXml,
                                                                         designerInitParams,
                                                                         CNLS.loadString(
                                                                                 Properties.Resources.
                                                                                     XMLDISP_DebugDesignerUntitled) +
                                                                         MExtensionFactory.
                                                                             GetDesignerCounter(
                                                                                 scriptID));

            // Now, set the datasource that we are connecting to the design time connection
            // because it fails quite regularly....
            DataViewHierarchyAccessor hierarchy = null;
            // Succeeds only when it can resolve a hierarchy for this connection from the three
            // data services, and its result is written to the out variable.
            bool b = MVSDataHelpers.HierarchyAccessorFromVSConnection(DebuggerPackage.s_Instance.GetService<DataProviderManager>(), 
                DebuggerPackage.s_Instance.GetService<DataExplorerConnectionManager>(),
                                                      DebuggerPackage.s_Instance.GetService<DataConnectionFactory>(),
                                                      conn, out hierarchy);
            if (b)
            {
                designer.DataViewHierarchy = hierarchy;
            }

            ScriptViewDesigner scriptDesigner = designer as ScriptViewDesigner;
            if (scriptDesigner != null)
                scriptDesigner.AutoCreateODBCSource(true); 
        }
    }
}
