/*
 * AnnotatedXSRDesigner is the designer shell: it sets its manager ID, names the view type to load,
 * adds one toolbar item, and runs registration when its script executes. GetDesignerViews returns
 * an assembly path plus the full type name of AnnotatedXSRMainView, so ListOfDesignerViews[0] is
 * expected to be that view. ExecuteScript calls RegisterAnnotatedXSD on it and returns arguments
 * with Cancel set to true. The Generate*Statement methods return empty strings and IsDesignerDirty
 * returns 1.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    namespace AnnotatedXMLSchema
    {
        /// <summary>
        /// This designer activates the Annotated XSR Designer class for displaying 
        /// AnnotatedXMLSchemaDesigner UI
        /// </summary>
         [Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=false)]

        public class AnnotatedXSRDesigner : IBMVSScriptDesigner
        {
            public AnnotatedXSRDesigner() : base()
            {
                // The root tag and the manager ID are both "AnnotatedXSR".
                XMLManagerRootTagName = "AnnotatedXSR";
                this.ManagerID = "AnnotatedXSR";
            }

            protected override void DesignerInitializer(object[] args)
            {
                // Both script events are hooked here, and the built-in toolbar image list is
                // loaded before any toolbar image is requested.
                OnExecuteAfterScriptHandler += new ScriptEventHandler(OnExecuteAfterScriptHandler_Method);
                OnSuccessfulScriptExecutionHandler += new ScriptEventHandler(OnSuccessfulScriptExecutionHandler_Method);
                DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
            }

            protected override void InitializeTheMasterDomModel(string xPath)
            {
            }
            //this function will get invoked after execute
            public void OnSuccessfulScriptExecutionHandler_Method(object sender, IBMVSScriptEventArgs args)
            {
               // Shows a fixed message box after a script runs successfully.
               MessageBox.Show("DS2");
            }

            protected override void PostInitialize()
            {
            }

            public void OnExecuteAfterScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
            {
            }

            private void XSRDesigner_OnMenu1Click(object sender, EventArgs args)
            {
                MessageBox.Show("DS4");
            }

            protected override ArrayList GetDesignerToolBarItems()
            {
                // The image list is loaded again so GetDataViewImportImage below has images to
                // return.
                DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);
                VsaiDB2Trace.FncEntry(710);
                IBMVSDesignerToolBarItem item1 = new IBMVSDesignerToolBarItem();
                if (item1 == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "GetDesignerToolBarItems");
                    VsaiDB2Trace.FncData(710, 1, "GetDesignerToolBarItems");
                    throw new Exception("GetDesignerToolBarItems : Item1 is null");
                }
                item1.ToolBarItemLabel = CNLS.loadString("IMPORT_DATA_TOOLBAR_LABEL");
                item1.Enabled = true;
                item1.ToolBarItemToolTip = CNLS.loadString("IMPORT_DATA_TOOLBAR_TOOLTIP");
                // Clicking the single toolbar item shows a fixed message box.
                item1.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(XSRDesigner_OnMenu1Click);
                item1.ToolBarItemImage = DB2DesignerGraphics.GetDataViewImportImage();
                ArrayList retVal = new ArrayList();
                retVal.Add(item1);
                // The returned list always holds exactly this one item.
                return retVal;
            }

            public override IBMVSScriptEventArgs ExecuteScript(bool confirmToExecute)
            {
                IBMVSScriptEventArgs retVal = new IBMVSScriptEventArgs(this);
                // Cancel is set before any work, so every return from this method reports the
                // script as cancelled.
                retVal.Cancel = true;
                
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);
                VsaiDB2Trace.FncEntry(709);
                // A direct cast: a first view of another type throws InvalidCastException before
                // the null check.
                AnnotatedXSRMainView contrlView = (AnnotatedXSRMainView)this.ListOfDesignerViews[0];
                if (contrlView == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "ExportMenu: manager is null");
                    VsaiDB2Trace.FncData(709, 1, "ExportMenu: manager is null");
                    throw new Exception("Export : getmanager is null");
                }
                contrlView.RegisterAnnotatedXSD();
                // The exit trace runs only on the success path; an exception from registration
                // skips it.
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);
                return retVal;
            }

            public override IBMVSScriptEventArgs ExecuteScript()
            {
                // Delegates with confirmToExecute set to true.
                return ExecuteScript(true);
            }

            /// <summary>
            /// Subclasser can override this method to specify the type of their child 
            /// </summary>
            protected override ArrayList GetDesignerViews()
            {
                // The list holds the assembly path under the tools location, then the full type
                // name of the view to create from it.
                ArrayList viewTypes = new ArrayList();
                String mainLocation = System.IO.Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
                viewTypes.Add(mainLocation);
                viewTypes.Add("IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema.AnnotatedXSRMainView");
                return viewTypes;
            }

            public override int IsDesignerDirty()
            {
                // Always returns 1.
                int retVal = 1; // Default Value
                return retVal;
            }

            protected override string GenerateDropStatement()
            {
                
                // Returns an empty statement; the drop, alter, create and grant generators all do
                // the same.
                return "";
                
            }
            protected override string GenerateAlterStatement()
            {
                return "";
            }
            protected override string GenerateCreateStatement()
            {
               return "";
            }

            protected override string GenerateGrantStatement()
            {
                return ""; 
            }
            
            public string GetComments()
            {
                // Returns an empty string.
                return "";
            }
             
        }
    }
}
