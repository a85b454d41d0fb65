/*
 * Runs a designer for a database web service object. It loads a single view, builds create text
 * through the connection's web-service provider, and on execute checks for a duplicate name,
 * deploys through the view, saves the service info and switches to ALTER mode. Script events
 * raised by the base designer are relayed to every entry in ListOfDesignerViews. The first entry
 * of ListOfDesignerViews is read as a WebSvceInfoView by GenerateCode, ExecuteScript,
 * saveToDatabase and Execute, so that view has to sit at index 0. Error text built while
 * generating or executing is kept in wsDesErrors and written to the output manager when execution
 * fails.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Widgets;
using System.Windows.Forms;
using System.Collections;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcxml;
using System.Reflection;

namespace IBM.Data.Tools.GUI.Designers.DWS
{
    /// <summary>
    /// Data Web Services designer.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class DataWebSvceDesigner : IBMVSScriptDesigner
    {
        /// <summary>
        /// Set after ExecuteScript finishes a save. Either this flag or ALTER mode makes
        /// EnableOrDisableExecute show and enable the run button.
        /// </summary>
        private bool saveDone;
        /// <summary>
        /// Set to true by the success handler after its views have been notified; nothing in this
        /// class clears it again.
        /// </summary>
        public bool success;

        /// <summary>
        /// Filled from the user settings in DesignerInitializer.
        /// </summary>
        public String StatementSeparator;

        /// <summary>
        /// Becomes true once the user answers Yes to the execute prompt, and later calls to
        /// askIfOkToExecute then skip the prompt.
        /// </summary>
        private bool alreadyShown;

        /// <summary>
        /// Constructor
        /// </summary>
        public DataWebSvceDesigner()
            : base()
        {
            this.XMLManagerRootTagName = "WEBSERVICE";
            
            base.ManagerID = "WEBSERVICE";
        }

        /// <summary>
        /// Designer specific initializations
        /// </summary>
        /// <param name="args"></param>
        protected override void DesignerInitializer(object[] args)
        {
            Core node = args[0] as Core;
            Core project = args[1] as Core;
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
            if (args == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "ArgumentException: DesignerInitializer");
                VsaiDB2Trace.FncData(870, (int)VsaiDB2Trace.Severity.ERROR, "ArgumentException: DesignerInitializer");
                throw new ArgumentException("DesignerInitializer");
            }
            UserSettingsUtil.getStatementSeparator(out StatementSeparator);
            // The three handlers hooked here relay the before-execute, successful-execution and
            // show-script events on to the views.
            base.OnExecuteBeforeScriptHandler += new IBMVSScriptDesigner.ScriptEventHandler(OnExecuteBeforeScriptHandler_Method);

            base.OnSuccessfulScriptExecutionHandler += new IBMVSScriptDesigner.ScriptEventHandler(OnSuccessfulScriptExecutionHandler_Method);

            base.OnShowScriptHandler += new IBMVSScriptDesigner.ScriptEventHandler(OnShowScriptHandler_Method);
            DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
        }

        protected override void InitializeTheMasterDomModel(string xPath)
        {
            // A direct cast, so a parent that is not a DataConn throws, while a null parent gives
            // null and leaves SQLAnalyzer unset.
            DataConn vsconn = (DataConn)(this.InputObject.Parent);
            if (vsconn != null && vsconn.VsConnInst != null)
            {
                // The analyzer is built from the XML of the connection instance.
                this.SQLAnalyzer = new DB2SQLParserAnalyzer(vsconn.VsConnInst.GetXml());
            }
        }

        protected override void PostInitialize()
        {
            // GetDesignerViews names one view, so index 0 is that WebSvceInfoView.
            this.DefaultView = base.ListOfDesignerViews[0] as IBMVSDesignerView;
        }
        /// <summary>
        /// Gets the Designer Views ID to be loaded in the Designer
        /// </summary>
        /// <returns>ArrayList containing View Objects</returns>
        protected override ArrayList GetDesignerViews()
        {
            // The list holds an assembly path followed by a view class name; this single pair
            // yields the WebSvceInfoView that the rest of the class reads at index 0.
            ArrayList result = new ArrayList();
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
            string assemblyName = System.IO.Path.Combine(Extension.Common.ExtensionUtil.ToolsLocation,"LandaNex.dll");
            if (base.InputObject != null && base.InputObject.Parent != null)
            {
                Core node = base.InputObject.Parent;
            }
            result.Add(assemblyName);
            result.Add("IBM.Data.Tools.GUI.Designers.DWS.WebSvceInfoView");

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
            return result;
        }

        protected virtual void OnNonGuiErrorEvent(object sender, EventArgs ee)
        {
            // This cast sits outside the try, so event args of any other type are not caught here;
            // the object's string becomes the message text and StringData becomes the caption.
            IBMVSNetEventArgs eventArgs = (IBMVSNetEventArgs)ee;

            try
            {
                String prefix = (String)eventArgs.EventDataObject;
                String suffix = eventArgs.StringData;

                MessageBox.Show(prefix, suffix);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(871, (int)VsaiDB2Trace.Severity.ERROR, e.StackTrace);
            }
        }

        /// <summary>
        /// The last user-facing error block. ExecuteScript clears it at the start,
        /// GenerateCreateStatement or ExecuteScript fill it on failure, and ExecuteScript's catch
        /// writes it to the output window.
        /// </summary>
        String wsDesErrors = null;
        /// <summary>
        /// Generate the code to render
        /// </summary>
        /// <returns></returns>
        protected override String GenerateCreateStatement()
        {
            // Stays null when the input is not a WebService, when its parent is not a DataConn, or
            // when the provider is null; otherwise it holds the provider's create text.
            String xmlInString = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
                IBM.Data.Tools.BravoZa.WebService webServiceObj = this.InputObject as IBM.Data.Tools.BravoZa.WebService;
                if (webServiceObj == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Web Service object is null ");
                    VsaiDB2Trace.FncData(872, (int)VsaiDB2Trace.Severity.ERROR, "Web Service object is null ");
                    return null;
                }
                DataConn vsconn = webServiceObj.Parent as DataConn;
                if (vsconn != null)
                {
                    VSWebService vsWS = vsconn.VsConnInst.WebServiceFolderProvider;
                    if (vsWS != null)
                    {
                        xmlInString = vsWS.GetCreateDDL(webServiceObj);
                    }
                }

            }
            catch (VSCreateDDLException ex)
            {
                string strBefore = ex.Message;
                // Wraps the provider message between a starred header line and a starred trailer
                // line, both built from localized strings: "* header webservice *", CRLF, the
                // message, CRLF, "* trailer webservice *".
                string strAfter = "* " + CNLS.loadString("USER_ERROR_DESIGNER_HEADER") + " " + CNLS.loadString("WEBSVCE_ERROR_HEADER") + " *\r\n" + strBefore + "\r\n* " + CNLS.loadString("USER_ERROR_DESIGNER_TRAILER") + " " + CNLS.loadString("WEBSVCE_ERROR_HEADER") + " *";
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, strAfter);
                VsaiDB2Trace.FncData(872, (int)VsaiDB2Trace.Severity.ERROR, strAfter);
                this.wsDesErrors = strAfter;
                // Thrown again as a new exception that carries the wrapped text and keeps the
                // original DDL, so ExecuteScript's catch receives it.
                throw new VSCreateDDLException(strAfter, ex.DDL);
            }
            catch (Exception ex3)
            {
                // Any other failure is only traced, and the method then returns whatever
                // xmlInString holds, which is null if the failure came before the assignment.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, @"Error in Code generation for create");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, ex3.Message);
                VsaiDB2Trace.FncData(872, 2, ex3.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
            return xmlInString;
        }

        #region Callback Events
        public delegate void AfterSaveEventHandler(object sender, EventArgs e);

        /// <summary>
        /// On succesful Script Execution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnSuccessfulScriptExecutionHandler_Method(object sender,
            IBMVSScriptEventArgs args)
        {
            // The views are notified first, and only after that is success set.
            Designer_AfterExecuteScriptMethod(sender, args);
            this.success = true;
        }

        /// <summary>
        /// When designer executes the script
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void Designer_AfterExecuteScriptMethod(object sender,
            IBMVSScriptEventArgs args)
        {
            // Each view receives the after-execute callback and has Enabled set to true; entries
            // that are not an IBMVSDesignerView are skipped.
            IEnumerator i = this.ListOfDesignerViews.GetEnumerator();
            while (i.MoveNext())
            {
                IBMVSDesignerView view = i.Current as IBMVSDesignerView;
                if (view != null)
                {
                    view.AfterExecuteScriptMethod(sender, args);
                    view.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Before Scripting is executed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnExecuteBeforeScriptHandler_Method(object sender,
            IBMVSScriptEventArgs args)
        {
            // Passes the event to every view before the script runs, again skipping entries that
            // are not views.
            IEnumerator i = this.ListOfDesignerViews.GetEnumerator();
            while (i.MoveNext())
            {
                IBMVSDesignerView view = i.Current as IBMVSDesignerView;
                if (view != null)
                    view.OnExecuteBeforeScript(sender, args);
            }
        }
        #endregion


        #region Code Generation
        /// <summary>
        /// To find out if any changes were done in the Designer. If any changes were done
        /// then the code needs to be re-generated
        /// </summary>
        /// <returns>the generated code, or null when nothing has changed</returns>

        public override String GenerateCode()
        {

            // In ALTER mode an unchanged designer produces nothing. In any other case the result
            // is the WSDL text held by the first view.
            if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
            {
                if (this.IsDesignerDirty() == (int)DB2DesignerSpecificEnums.DESIGNER_HAS_NO_CHANGES)
                {
                    //do not generate anything.
                    return null;
                }
            }

            // The first view is expected to be a WebSvceInfoView.
            WebSvceInfoView info = ListOfDesignerViews[0] as WebSvceInfoView;
            return info.wsdl;
        }

      
        /// <summary>
        /// Method to update all the Views that the Script object has been set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnShowScriptHandler_Method(object sender,
            IBMVSScriptEventArgs args)
        {
            // Tells each view that the script was shown.
            IEnumerator i = this.ListOfDesignerViews.GetEnumerator();
            while (i.MoveNext())
            {
                IBMVSDesignerView view = i.Current as IBMVSDesignerView;
                if (view != null)
                    view.OnShowScriptMethod(sender, args);
            }
            WebSvceInfoView webSvceInfoView = ListOfDesignerViews[0] as WebSvceInfoView;
        }
        #endregion

        #region ReconcileData
		///<summary>
        ///Returns whether the designer holds changes wrt master DOM
		///</summary>
        public override int IsDesignerDirty()
        {
            // ReSetTheObject runs before InputObject is compared with OriginalInputObject, and the
            // result is one of the two DB2DesignerSpecificEnums values cast to int.
            ReSetTheObject();
            if (InputObject.IsDirty(this.OriginalInputObject)) return (int)DB2DesignerSpecificEnums.DESIGNER_HAS_CHANGES;
            return (int)DB2DesignerSpecificEnums.DESIGNER_HAS_NO_CHANGES;
        }
        #endregion

        #region Code generation
        /// <summary>
        /// Generate the alter code. In this case we do not need it and hence return null.
        /// </summary>
        /// <returns></returns>
        protected override String GenerateAlterStatement()
        {
            return null;
        }

        /// <summary>
        /// This will get the user to Confirm before Executing the Script
        /// </summary>
        /// <returns></returns>
        public override IBMVSScriptEventArgs ExecuteScript(bool confirmToExecute)
        {
            // Cancel becomes true only when the user declines the prompt; failures during
            // execution are reported but leave Cancel false.
            IBMVSScriptEventArgs args = new IBMVSScriptEventArgs(this);
            if (confirmToExecute && !askIfOkToExecute())
            {
                args.Cancel = true;
                return args;
            }

            try
            {
                // Cleared so that text from an earlier run is not printed again.
                this.wsDesErrors = null;
                // The return value is discarded. A VSCreateDDLException raised here fills
                // wsDesErrors and ends in the catch below.
                GenerateCreateStatement();

                //Check if web service is already available
                WebSvceInfoView webSvceInfoView = ListOfDesignerViews[0] as WebSvceInfoView;
                // A duplicate name stops the run only in CREATE mode; in ALTER mode Deploy runs
                // even when the name already exists.
                if (webSvceInfoView.checkIfDuplicateWebSvce() && Mode == IBMVSCodeGenerator.CodeGeneratorMode.CREATE)
                {

                    wsDesErrors = "* " + CNLS.loadString("USER_ERROR_DESIGNER_HEADER") + " " + CNLS.loadString("WEBSVCE_ERROR_HEADER") + " *\r\n"
                     + CNLS.loadString("USER_ERROR_WEBSERVICE_NAME_EXISTS")
                     + "\r\n* " + CNLS.loadString("USER_ERROR_DESIGNER_TRAILER") + " " + CNLS.loadString("WEBSVCE_ERROR_HEADER") + " *";

                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, wsDesErrors);
                    VsaiDB2Trace.FncData(873, (int)VsaiDB2Trace.Severity.ERROR, wsDesErrors);
                    // Caught by the catch below, which shows a general message and writes
                    // wsDesErrors to the output window.
                    throw new VSCreateDDLException(wsDesErrors, null);
                }
                else
                {   //deploy webservice
                    if (!webSvceInfoView.Deploy())
                    {
                        //deploy failed
                        wsDesErrors = "* " + CNLS.loadString("USER_ERROR_DESIGNER_HEADER") + " " + CNLS.loadString("WEBSVCE_ERROR_HEADER") + " *\r\n"
                             + CNLS.loadString("USER_ERROR_WEBSERVICE_DEPLOY_ERROR")
                             + "\r\n* " + CNLS.loadString("USER_ERROR_DESIGNER_TRAILER") + " " + CNLS.loadString("WEBSVCE_ERROR_HEADER") + " *";
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, wsDesErrors);
                        VsaiDB2Trace.FncData(873, 2, wsDesErrors);
                        throw new VSCreateDDLException(wsDesErrors, null);
                    }
                }
                // Reached only after a successful deploy, while Mode still holds its value from
                // before the save, so a new service is inserted rather than updated.
                saveToDatabase();
                saveDone = true;
                //After successful execution, DB Object's mode is set to Alter for further changes
                this.Mode = IBMVSCodeGenerator.CodeGeneratorMode.ALTER;
                //Once done with saving to DB, the original object should be set to a new complement object.
                SetObject(this.InputObject);
                
            }
            catch
            {
                // Every failure ends here, including a duplicate name or a failed deploy. Mode is
                // left unchanged, so the next run takes the same path again.
                MessageBox.Show(CNLS.loadString("DesignerExecError") + "\r\n" + CNLS.loadString("DesignerExecErrorp"), CNLS.loadString("DB2_GENERAL_ERROR"));
                VSServiceProvider.OutputManagerInst.AddMessage(wsDesErrors);				
            }			

            if (args.Cancel)
            {
                return args;
            }
            return args;
        }

        

        #endregion

        #region Verbs
        /// <summary>
        /// Ask the user if she is really sure that they want to execute the script
        /// </summary>
        /// <returns></returns>
        private bool askIfOkToExecute()
        {
            if (this.alreadyShown)
            {
                return true;
            }

            String message = CNLS.loadString("DES_ASK_IF_OK_TO_EXECUTE_SCRIPT_LINE1") + "\r\n" + CNLS.loadString("DES_ASK_IF_OK_TO_EXECUTE_SCRIPT_LINE2")
                + "\r\n" + CNLS.loadString("DES_ASK_IF_OK_TO_EXECUTE_SCRIPT_LINE3") + "\r\n" + CNLS.loadString("DES_ASK_IF_OK_TO_EXECUTE_SCRIPT_LINE4");

            DialogResult result = MessageBox.Show(message, CNLS.loadString("DES_EXECUTE_SCRPT_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only an explicit No declines. Because alreadyShown is set only on Yes, a No means
            // the user is asked again next time.
            if (result.Equals(DialogResult.No))
            {
                return false;
            }

            this.alreadyShown = true;
            return true;

        }

        public void saveToDatabase()
        {
            // Mode chooses between updating and inserting the service info; ExecuteScript calls
            // this before it switches Mode to ALTER.
            WebSvceInfoView webSvceInfoView = ListOfDesignerViews[0] as WebSvceInfoView;
            if (Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                webSvceInfoView.saveUpdateWebServiceInfoToDB();
            else
                webSvceInfoView.saveWebServiceInfoToDB();
        
        }
        #endregion

        #region Frameworks
        /// <summary>
        /// Gets all the toolbar items to add to the designer
        /// </summary>
        /// <returns></returns>
        protected override ArrayList GetDesignerToolBarItems()
        {
            // Builds one run button whose state is taken from EnableOrDisableExecute at the moment
            // the list is built; on an error the failure is traced and the list comes back empty.
            ArrayList list = new ArrayList();
            try
            {
                IBMVSDesignerToolBarItem toolBarItem = new IBMVSDesignerToolBarItem();
                toolBarItem.ToolBarItemLabel = CNLS.loadString("cmdidWebServiceRun");
                bool visible = false;
                bool enabled = false;
                this.EnableOrDisableExecute(out visible, out enabled);
                toolBarItem.Enabled = enabled;
                toolBarItem.Visible = visible;
                toolBarItem.ToolBarItemImage = DB2DesignerGraphics.GetExecuteSQLCodeImage();
                toolBarItem.ToolBarItemToolTip = CNLS.loadString("cmdidWebServiceRun");
                // A click goes through DWSDesigner_OnExecute to Execute.
                toolBarItem.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(this.DWSDesigner_OnExecute);
                list.Add(toolBarItem);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(874, (int)VsaiDB2Trace.Severity.ERROR, e.StackTrace);
            }
            return list;
        }

        private void EnableOrDisableExecute(out bool visible, out bool enabled)
        {
            visible = false;
            enabled = false;

            // For example, a new service that has not yet been executed gets a hidden, disabled
            // button; after its first save, or when opened in ALTER mode, the button is shown and
            // enabled.
            if ((this.saveDone || this.Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALTER)))
            {
                visible = true;
                enabled = true;
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
        }

        private void DWSDesigner_OnExecute(object sender, EventArgs args)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
                VsaiDB2Trace.FncEntry(875);
                // Execute catches its own exceptions, so errors seldom reach the trace below.
                this.Execute();
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(875, (int)VsaiDB2Trace.Severity.ERROR, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
        }

        public void Execute()
        {
            try
            {
                // Opens a modal invocation dialog pointed at the connection instance and at the
                // WSDL location held by the first view.
                webServiceInvocationDlgWindow execRoutine = new webServiceInvocationDlgWindow();
                DataConn conn = null;
                // The web service comes from the designer's input; a missing parent or
                // connection throws and is swallowed below with no message.
                IBM.Data.Tools.BravoZa.WebService webService = base.InputObject as IBM.Data.Tools.BravoZa.WebService;
                conn = webService.Parent as DataConn;          
                execRoutine.vsConn = conn.VsConnInst;
                WebSvceInfoView webSvceInfoView = ListOfDesignerViews[0] as WebSvceInfoView;

                
                execRoutine.wsURL = webSvceInfoView.wsdlLocn;
                execRoutine.StartPosition = FormStartPosition.CenterScreen;
                // Blocks until the user closes the dialog.
                execRoutine.ShowDialog();
                


            }
            catch { }
        }
        #endregion  
    }
}
