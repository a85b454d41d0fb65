/*
 * Hosts the command console view, a single code editor whose text holds "=>" prompts that
 * CmdConsoleDesigner's Execute handler reads commands from and writes results into. The
 * constructor sets up the editor and subscribes to activation. PostInitialize fetches the editor's
 * CodeView into codeView and writes the first prompt. Activation hides the parent designer's
 * toolbar items.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Util;
using IBM.Data.Tools.Utilities.Common;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

namespace IBM.Data.Tools.GUI.Designers
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public partial class CmdConsole : ScriptCodeEditorView
    {
         /// <summary>
         /// Null until PostInitialize sets it; CmdConsoleDesigner reads and writes the console text
         /// through it.
         /// </summary>
         internal CodeView codeView;
        public CmdConsole()
        {
            this.InitializeComponent();
            base.OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.CmdConsole_OnActivateHandler);
            this.ibmvsideCodeEditor1.ExpandInitially = true;
            this.ibmvsideCodeEditor1.TitleCaption = CNLS.loadString("CMDCONSOLE_CAPTION");
            this.ibmvsideCodeEditor1.Enabled = true;
        }
        /// <summary>
        /// Errors are traced and swallowed, including a parent designer that is not a
        /// CmdConsoleDesigner (the cast leaves cmdConsoleDesigner null), and true is returned in
        /// every case.
        /// </summary>
        private bool CmdConsole_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {

            try
            {

                IBMVSDesignerToolBarImp.enableTooBarItem(false, false, IBMVSDesignerToolBarImp.m_showScript, base.ParentDesigner);
                CmdConsoleDesign.CmdConsoleDesigner cmdConsoleDesigner = base.ParentDesigner as CmdConsoleDesign.CmdConsoleDesigner;
                ArrayList listOfToolBarItems = cmdConsoleDesigner.ListOfToolBarItems;
                IEnumerator enumerator = listOfToolBarItems.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    IBMVSDesignerToolBarItem toolbarItem = (IBMVSDesignerToolBarItem)enumerator.Current;
                    toolbarItem.Visible = false;
                    toolbarItem.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2DESIGNERS).TraceError, ex.StackTrace);
                
            }
            return true;
        }
        protected override void PostInitialize()
        {
            try
            {
                  // Looks the CodeView up by the editor control's name; any failure here is traced
                  // and rethrown.
                  codeView = GetCodeEditor(ibmvsideCodeEditor1.Name);
                if (codeView != null)
                {
                    // Writes the starting prompt; the Execute handler runs only the text after the
                    // last "=>".
                    codeView.SetText("=>");
                    codeView.Focus();
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2DESIGNERS).TraceError, ex.StackTrace);
                throw ex;
            }
        }
    }
}
