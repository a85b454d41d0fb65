using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers.ScriptView
{
    /// <summary>
    /// The SQL script designer (named by ScriptViewDesignerFactory): its input is a ScriptObj on a
    /// connection, its one view ScriptViewMain shows the script in the code editor and the result
    /// sets of a run in the grid. Execute runs the editor's text on the connection, Check Syntax
    /// prepares it.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class ScriptViewDesigner : IBMVSScriptDesigner
    {
        /// <summary>
        /// Set by the debugger's script host (ScriptViewHost) for the scripts it opens.
        /// </summary>
        private bool m_autoCreateODBCSource = false;

        public ScriptViewDesigner()
        {
            this.XMLManagerRootTagName = "SCRIPT_VIEW";
            this.ManagerID = "SCRIPT_VIEW";
        }

        /// <summary>
        /// Asks that an ODBC data source be created for the script's connection.
        /// </summary>
        public void AutoCreateODBCSource(bool autoCreate)
        {
            m_autoCreateODBCSource = autoCreate;
        }

        protected override void DesignerInitializer(object[] args)
        {
            DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
        }

        protected override ArrayList GetDesignerViews()
        {
            ArrayList retArr = new ArrayList();
            retArr.Add(Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll"));
            retArr.Add("IBM.Data.Tools.GUI.Designers.ScriptViewMain");
            return retArr;
        }

        /// <summary>
        /// Execute and Check Syntax; their tool tips are the ones the package's script view
        /// toolbar commands carry.
        /// </summary>
        protected override ArrayList GetDesignerToolBarItems()
        {
            IBMVSDesignerToolBarItem execute = new IBMVSDesignerToolBarItem();
            execute.ToolBarItemLabel = CNLS.loadString("BUTTON_EXECUTE_SCRIPT_TOOLTIP");
            execute.Enabled = true;
            execute.ToolBarItemToolTip = CNLS.loadString("BUTTON_EXECUTE_SCRIPT_TOOLTIP");
            execute.OnToolBarItemClick += Execute_OnMenu1Click;
            execute.ToolBarItemImage = DB2DesignerGraphics.GetSQLViewExecuteImage();

            IBMVSDesignerToolBarItem checkSyntax = new IBMVSDesignerToolBarItem();
            checkSyntax.ToolBarItemLabel = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
            checkSyntax.Enabled = true;
            checkSyntax.ToolBarItemToolTip = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
            checkSyntax.OnToolBarItemClick += SyntaxCheck_OnMenu2Click;
            checkSyntax.ToolBarItemImage = DB2DesignerGraphics.GetSQLViewSyntaxCheckImage();

            ArrayList retArr = new ArrayList();
            retArr.Add(execute);
            retArr.Add(checkSyntax);
            return retArr;
        }

        /// <summary>
        /// The views are initialized first, so the editor exists: it gets the script text.
        /// </summary>
        protected override void PostInitialize()
        {
            this.DefaultView = this.ListOfDesignerViews[0] as IBMVSDesignerView;
            ScriptViewMain view = (ScriptViewMain)this.ListOfDesignerViews[0];
            ScriptObj script = this.InputObject as ScriptObj;
            if (view.m_cw != null && script != null && script.ScriptText != null)
                view.m_cw.SetText(script.ScriptText);
        }

        /// <summary>
        /// A script is no database object: closing it asks for nothing to be saved.
        /// </summary>
        public override int IsDesignerDirty()
        {
            return 0;
        }

        /// <summary>
        /// Saving runs the script, as Execute does; the base script generation is cancelled.
        /// </summary>
        public override IBMVSScriptEventArgs ExecuteScript(bool confirmToExecute)
        {
            IBMVSScriptEventArgs retVal = new IBMVSScriptEventArgs(this);
            retVal.Cancel = true;
            Execute_OnMenu1Click(this, EventArgs.Empty);
            return retVal;
        }

        public override IBMVSScriptEventArgs ExecuteScript()
        {
            return ExecuteScript(true);
        }

        private string scriptText()
        {
            ScriptViewMain view = (ScriptViewMain)this.ListOfDesignerViews[0];
            if (view.m_cw == null)
                return null;
            return view.m_cw.GetText();
        }

        /// <summary>
        /// Runs the editor's text on the connection and shows the result sets in the grid; an
        /// error is shown and written to the output pane.
        /// </summary>
        private void Execute_OnMenu1Click(object sender, EventArgs args)
        {
            ScriptViewMain view = (ScriptViewMain)this.ListOfDesignerViews[0];
            DataConn dc = this.InputObject == null ? null : this.InputObject.Parent as DataConn;
            string text = scriptText();
            if (dc == null || dc.VsConnInst == null || text == null || text.Trim().Length == 0)
                return;

            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            string error = null;
            ArrayList results = null;
            try
            {
                results = dc.VsConnInst.ExecuteScript(text, VSTransactionOption.Commit, out error);
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            Cursor.Current = previousCursor;

            if (error != null && error.Length != 0)
            {
                IBMVSDesigner.WriteOutput(error);
                MessageBox.Show(error, CNLS.loadString("DATA_VIEW_ERROR"));
                return;
            }
            ArrayList dataSets = new ArrayList();
            if (results != null)
            {
                foreach (object result in results)
                {
                    if (result is DataSet)
                        dataSets.Add(result);
                }
            }
            if (dataSets.Count > 0)
                view.DisplayDataSet((DataSet[])dataSets.ToArray(typeof(DataSet)));
        }

        private void SyntaxCheck_OnMenu2Click(object sender, EventArgs args)
        {
            string text = scriptText();
            if (text != null)
                ValidateSQL(text);
        }
    }
}
