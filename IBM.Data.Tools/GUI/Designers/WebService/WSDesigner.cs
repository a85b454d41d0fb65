using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using IBM.Data.Tools.Utilities.Common;
using System.Drawing;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using Microsoft.VisualStudio.Shell.Interop;
using System.IO;

namespace IBM.Data.Tools.GUI.Designers.WebService
{
    /// <summary>
    /// WS Designer.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class WSDesigner : IBMVSScriptDesigner
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WSDesigner"/> class.
        /// </summary>
        public WSDesigner() {
            // Both values name the root tag and manager used by the base designer.
            XMLManagerRootTagName = "TABLE";
            ManagerID = "TABLE";
        }


        #region override method

        /// <summary>
        /// Method overriden to initialize 
        /// </summary>
        /// <seealso cref="IBMVSDesigner.DesignerInitializer"/>
        protected override void DesignerInitializer(object[] args) {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

            // A null argument array is rejected before any handlers are attached.
            if (args == null) {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, "ArgumentException: DesignerInitializer");
                throw new System.ArgumentException("DesignerInitializer");
            }

            // Each handler is attached every time this runs, so a second initialization of the
            // same instance would call it twice per event.
            OnExecuteAfterScriptHandler += new IBMVSScriptDesigner.ScriptEventHandler(this.OnExecuteAfterScriptHandler_Method);
            OnExecuteBeforeScriptHandler += new IBMVSScriptDesigner.ScriptEventHandler(this.OnExecuteBeforeScriptHandler_Method);
            OnSuccessfulScriptExecutionHandler += new IBMVSScriptDesigner.ScriptEventHandler(this.OnSuccessfulScriptExecutionHandler_Method);
            OnShowScriptHandler += new IBMVSScriptDesigner.ScriptEventHandler(this.OnShowScriptHandler_Method);
            
            //Initialize the ToolbarItem Image List
            DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
        }

        /// <summary>
        /// Creates the SQL analyzer from the parent connection.
        /// </summary>
        /// <seealso cref="InitializeTheMasterDomModel"/>
        protected override void InitializeTheMasterDomModel(string xPath)
        {
            // The direct cast throws if the parent is not a DataConn; a parent without a
            // connection leaves SQLAnalyzer unset.
            IBM.Data.Tools.BravoZa.DataConn thisParent = (DataConn)this.InputObject.Parent;
            if(thisParent!=null && thisParent.VsConnInst!=null)
            this.SQLAnalyzer = new IBM.Data.Tools.db2vcmui.nongui.DB2SQLParserAnalyzer(thisParent.VsConnInst.GetXml());

        }

        /// <summary>
        /// Sets the default view for this designer.
        /// </summary>
        /// <seealso cref="BaseDesigner.PostInitialize"/>
        /// <seealso cref="IBMVSScriptDesigner.DefaultView"/>
        protected override void PostInitialize()
        {
            // Takes the first view from the list built from GetDesignerViews; if that is not an
            // IBMVSDesignerView, DefaultView becomes null.
            DefaultView = ListOfDesignerViews[0] as IBMVSDesignerView;
        }


        /// <summary>
        /// Method overriden to get the collection of Designer Views.
        /// NOTE: The format of the ArrayList content is as shown below:
        ///       1st index has adddll path used for LoadFrom.
        ///       2nd index has dynamic Class Name
        /// </summary>
        /// <returns>ArrayList object.</returns>
        /// <seealso cref="IBMVSDesigner.GetDesignerViews"/>
        protected override ArrayList GetDesignerViews()
        {
            // Order matters: index 0 is the assembly path to load and index 1 the full class name
            // of the view inside it.
            ArrayList ret = new ArrayList();

            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

            // The view assembly is resolved under the tools install folder.
            string dll = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
            ret.Add(dll);

            ret.Add("IBM.Data.Tools.GUI.Designers.WebService.WSMainView");

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

            return ret;
        }

        /// <summary>
        /// Method overridden to generate Drop Statement.
        /// </summary>
        /// <returns>string</returns>
        /// <seealso cref="IBMVSScriptDesigner.GenerateDropStatement" />
        protected override string GenerateDropStatement()
        {
            // This designer produces no drop statement, so callers receive null.
            string create = null;
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, create);
            return create;
        }

        /// <summary>
        /// Method overridden to generate Create Function Statement.
        /// </summary>
        /// <returns>string</returns>
        /// <seealso cref="IBMVSScriptDesigner.GenerateCreateStatement" />
        protected override string GenerateCreateStatement()
        {
            // The create statement stays null; the try block only traces entry.
            string create = null;

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

            }
            catch (VSCreateDDLException)
            {
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, "Error in Code generation for create");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

            return create;
        }

        /// <summary>
        /// Method overridden to generate Alter Function Statement.
        /// </summary>
        /// <returns>string</returns>
        /// <seealso cref="IBMVSScriptDesigner.GenerateAlterStatement" />
        protected override string GenerateAlterStatement()
        {
            // The alter statement stays null.
            string alter = null;

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

            }
            catch (VSCreateDDLException)
            {
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, "Error in code generation for alter");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.Message);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, alter);
            return alter;
        }


        /// <summary>
        /// Method overridden to generate Grant Statement.
        /// </summary>
        /// <returns>string</returns>
        /// <seealso cref="IBMVSScriptDesigner.GenerateGrantStatement" />
        protected override string GenerateGrantStatement()
        {
            // No grant statement is produced for this designer.
            return null;
        }

        /// <summary>
        /// Method overridden to generate Comments Statement.
        /// </summary>
        /// <returns>string</returns>
        /// <seealso cref="IBMVSScriptDesigner.GenerateComments" />
        protected override string GenerateComments()
        {
            string comments = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
            }
            catch (VSCreateDDLException)
            {
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
            return comments;
        }

        /// <summary>
        /// Generates the comments for alter.
        /// </summary>
        protected string GenerateCommentsForAlter()
        {
            string comments = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
            }
            catch (VSCreateDDLException)
            {
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
            return comments;
        }

        /// <summary>
        /// Trigger to be executed after executing the script
        /// </summary>        
        /// <param name="sender">Sender Object</param>
        /// <param name="args">OutputResult Instance</param>
        public void OnExecuteAfterScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
        }

        /// <summary>
        /// Trigger to be executed after successfully executing the script
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="args">OutputResult Instance</param>
        public void OnSuccessfulScriptExecutionHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
        }


        /// <summary>
        /// Remenant implementatio of AfterExecuteScriptMethod for the derived designer
        /// </summary>
        public void Designer_AfterExecuteScriptMethod(object sender, IBMVSScriptEventArgs args)
        {
            // Forwards the event to every view; list entries that are not designer views are
            // skipped.
            foreach (object curObject in this.ListOfDesignerViews)
            {
                IBMVSDesignerView curView = curObject as IBMVSDesignerView;
                if (curView != null)
                    curView.AfterExecuteScriptMethod(sender, args);
            }
        }

        /// <summary>
        /// Trigger to be executed before executing the script
        /// </summary>  
        /// <param name="sender">Sender Object</param>
        /// <param name="args">Args</param>
        public void OnExecuteBeforeScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
            // Every designer view gets the event before the script runs; other entries are
            // skipped.
            foreach (object curObject in this.ListOfDesignerViews)
            {
                IBMVSDesignerView curView = curObject as IBMVSDesignerView;
                if (curView != null)
                    curView.OnExecuteBeforeScript(sender, args);
            }
        }
        
        /// <summary>
        /// Trigger to be executed Show script
        /// </summary>        
        /// <param name="sender">Sender Object</param>
        /// <param name="args">OutputResult Instance</param>
        public void OnShowScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
            // Only entries that are designer views are notified.
            foreach (object curObject in this.ListOfDesignerViews)
            {
                IBMVSDesignerView curView = curObject as IBMVSDesignerView;
                if (curView != null)
                    curView.OnShowScriptMethod(sender, args);
            }
        }


        /// <summary>
        /// This event handler is called when the design windows is trying to close.
        /// This can be used to prompt the user for any confiramtion in case the
        /// user has modifed the contents of the designer window.
        /// </summary>
        public override int IsDesignerDirty()
        {
            //Synchronize the Up to date Script into DOM
            this.ReSetTheObject();
            int rtn = 0;
            // Returns 1 when the object differs from the original and 0 otherwise.
            if (InputObject.IsDirty(this.OriginalInputObject))
                rtn = 1;
            return rtn;
        }

        /// <summary>
        /// Represents the method that will handle the AfterSave event.
        /// </summary>
        public delegate void AfterSaveEventHandler(object sender, EventArgs e);

        #endregion
    }
}
