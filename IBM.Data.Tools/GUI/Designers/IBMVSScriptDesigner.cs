/*
 * Builds, previews, runs and adds to a project the SQL script for a database object edited in a
 * designer. Each generation pass clears Code, calls ToXML and ReSetTheObject, then appends pieces
 * with writeCode in call order: header, drop, create or alter statement, comments, grant and
 * trailer, chosen by Mode. The public entry points raise cancellable events before handing off to
 * private workers, and listeners subscribe through AddDesignerListeners. After a successful run
 * the designer switches Mode to ALTER, so later generations produce alter text for the object that
 * now exists.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.DB2;
using IBM.Data.Tools.GUI.Common;
using System.Diagnostics;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.GUI.Designers {
    [System.Runtime.InteropServices.Guid("8FD2A66B-5D83-45af-9BC8-30BCDC608ACB")]
    public partial class IBMVSScriptDesigner : IBMVSDesigner {

 
        #region Script Generation Support
        /// <summary>
        /// Asks the user for confirmation first; see the overload.
        /// </summary>
        public virtual IBMVSScriptEventArgs ExecuteScript()
        {
            return ExecuteScript(true);
        }

        /// <summary>
        /// Steps run in order: the confirmation prompt, the before-handler (which may set Cancel),
        /// the worker, then the after-handler. The after-handler is raised even when the worker
        /// itself set Cancel or filled errors, so listeners must check those fields. Only a refused
        /// prompt or a cancel from the before-handler skips it.
        /// </summary>
        public virtual IBMVSScriptEventArgs ExecuteScript(bool confirmToExecute)
        {
            IBMVSScriptEventArgs eventArgs = new IBMVSScriptEventArgs(this);
            if (confirmToExecute)
            {
                if (this.askIfOkToExecute() == false)
                {
                    eventArgs.Cancel = true;
                    return eventArgs;
                }
            }
            if (OnExecuteBeforeScriptHandler != null)
                OnExecuteBeforeScriptHandler(this, eventArgs);
            if (eventArgs.Cancel)
                return eventArgs;
            this.executeTheScript(eventArgs);
            if (OnExecuteAfterScriptHandler != null)
                OnExecuteAfterScriptHandler(this, eventArgs);
            return eventArgs;
        }
        /// <summary>
        /// Saving the designer does the same as executing the script with confirmation.
        /// </summary>
        public virtual IBMVSScriptEventArgs FileSaveMenuActionCallBack()
        {
            return this.FileSaveMenuActionCallBack(true);
        }
        public virtual IBMVSScriptEventArgs FileSaveMenuActionCallBack(bool confirmToExecute)
        {
            return this.ExecuteScript(confirmToExecute);
        }

        /// <summary>
        /// Looks up the connection first in the designer hierarchy and then in the object's parent.
        /// With neither, it returns with error still null, which the caller reads as success.
        /// </summary>
        protected virtual void CommandExecuter(out string error, ServerCore sObj, string sql)
        {
            error = null;
            DataConn connection = getDataConnectionFromHierarchy();
            if (connection == null)
                connection = sObj.Parent as DataConn;
            if (connection == null)
                return;
            
            int retCode = 0;
            // The create modes, AUTOMATIC included, run the script as a create, and ALTER runs it
            // as an alter. In DROP or any other mode nothing runs and retCode stays 0.
            if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.CREATE) ||
            Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALWAYS_CREATE) ||
            Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC))
                retCode =  sObj.ExecuteCreateObject(sql);
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALTER))
                retCode = sObj.ExecuteAlterObject(sObj, sql);
            // A zero return code, including the case where nothing ran, is reported as an error;
            // any nonzero code counts as success.
            if (retCode == 0)
                error = "Internal error";
            if (retCode != 0)
            {
                // Switching to ALTER makes the next GenerateCode emit an alter statement. Then the
                // title is refreshed, the success event is raised with null args, and SetObject
                // reloads the input object.
                Mode = IBMVSCodeGenerator.CodeGeneratorMode.ALTER;
                updateTitle(sObj);
                if (OnSuccessfulScriptExecutionHandler != null)
                    OnSuccessfulScriptExecutionHandler(this, null);
                SetObject(InputObject);
            }
        }

        /// <summary>
        /// Builds the caption from the connection name, the schema and the object name joined by
        /// CaptionSeparator. For example, connection C, schema S and name T with a separator of "."
        /// give "C.S.T", and with no schema "C.T".
        /// </summary>
        private void updateTitle(ServerCore svobj)
        {
            string objectName = "";
            string siblingName = "";
            objectName = svobj.Name;
            if (svobj.SchemaName != null)
                objectName = svobj.SchemaName + CaptionSeparator + objectName;

            DataConn dataConn = svobj.Parent as DataConn;
            siblingName = dataConn.ConnectionName + CaptionSeparator + objectName;
            UpdateDesignerTitle(siblingName);
        }

        /// <summary>
        /// Checks syntax by preparing the text as a command on the active designer's connection,
        /// without running it. Empty text returns with no message. Any exception, including one
        /// from a null argument or a missing connection, is shown as a failure message followed by
        /// the exception text.
        /// </summary>
        internal static void ValidateSQL(string si)
        {
            try
            {
                if (si.Length == 0)
                    return;                

                DataConn dataConn = null;
                IBMVSDesigner designer = IBMVSDesignerManager.CurrentActiveDesigner;
                dataConn = designer.getDataConnectionFromHierarchy();
                IBM.Data.Tools.Provider.Common.VSConnection vsConn = null;
                vsConn = dataConn.VsConnInst;

                IBM.Data.Tools.Provider.Common.VSCommand cmd = vsConn.CreateCommand(si);
                cmd.DbCommandInst.Prepare();
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("CHECK_SYNTAX1"), CNLS.loadString("CHECK_SYNTAX2"));
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("CHECK_SYNTAX3") + "\r\n" + e.Message, CNLS.loadString("CHECK_SYNTAX2"));
            }
        }

        /// <summary>
        /// Worker for ExecuteScript. Problems found here are reported through args.errors,
        /// args.Cancel and message boxes, while exceptions from ToXML, ReSetTheObject or generation
        /// errors other than VSCreateDDLException propagate to the caller.
        /// </summary>
        private void executeTheScript(IBMVSScriptEventArgs args)
        {
            EnvDTE.Window wndBefExecute = null;

            // Brings the output window forward and raises a shell command with the pane name as an
            // argument. Any failure here is ignored so that the script still runs.
            try
            {
                EnvDTE._DTE applicationObject = IBMVSDesignerImp.m_applicationObject;
                wndBefExecute = applicationObject.ActiveWindow;

                // Falls back to the package's DTE object when the designer's object is null.
                if (applicationObject == null)
                    applicationObject = IBMDesFMPkg.Instance.m_dteObject;
                if (applicationObject != null)
                {
                    applicationObject.Windows.Item(EnvDTE.Constants.vsWindowKindOutput).Visible = true;
                    object omparam1 = null;
                    object omparam2 = "IBM Output Message Pane";
                    applicationObject.Commands.Raise("{1496A755-94DE-11D0-8C3F-00C04FC2AAE2}", 1627, ref omparam2, ref omparam1);
                }
            }
            catch (Exception)
            {
            }
            // The saved cursor is restored on each exit path below.
            Cursor c = Cursor.Current;
            this.ToXML();
            // Each early exit below reactivates the window that was active before execution and
            // swallows any error from doing so.
            ServerCore sObj = this.InputObject as ServerCore;
            if (sObj == null)
            {
                args.errors = "Internal error - InputObject property is null";
                args.Cancel = true;
                try
                {
                    wndBefExecute.Activate();
                }
                catch { }
                return;
            }
            
            // Execution needs the object's parent connection, so a missing one cancels before any
            // script is generated.
            DataConn dcObj = sObj.Parent as DataConn;
            if (dcObj == null)
            {
                args.errors = "Internal error - DataConnection of InputObject is null";
                args.Cancel = true;
                try
                {
                    wndBefExecute.Activate();
                }
                catch { }
                return;
            }
            
            // GenerateCode calls ToXML and ReSetTheObject itself as well, so this state is rebuilt
            // again inside generation.
            this.ReSetTheObject();
            string script = null;
            try
            {
                script = this.GenerateCode();
            }
            catch(IBM.Data.Tools.Provider.Common.VSCreateDDLException exc) {

                // A failure to build the create DDL writes the partial DDL and the message to the
                // output pane, restores the cursor, shows an error and cancels; nothing is sent to
                // the database.
                args.Cancel = true;
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DesignerCommon).TraceError, exc.StackTrace);
                IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(exc.DDL);
                IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(exc.Message);
                Cursor.Current = c;
                System.Windows.Forms.MessageBox.Show(this.m_designer, CNLS.loadString("DesignerExecError") + "\r\n" +
                CNLS.loadString("DesignerExecErrorp"), CNLS.loadString("DB2_GENERAL_ERROR"));
                try{
                    wndBefExecute.Activate();
                }catch{}
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            bool isAddToProjectChkBoxChecked = false;
            // The out flag set while building the project-selection XML decides whether the script
            // is run at all. When it is false, nothing is sent to the database and only the cursor
            // is restored.
            args.Data = IBMVSDesignerUtilities.ConstructProjectSelectionOptionXML(this, out isAddToProjectChkBoxChecked);
            if (isAddToProjectChkBoxChecked)
            {
                string error = null;
                try
                {
                    // An exception during execution sets Cancel at once, while an error string
                    // from CommandExecuter sets Cancel below only if it is not blank.
                    this.CommandExecuter(out error, sObj, script);
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    args.Cancel = true;
                }
                Cursor.Current = c;
                args.errors = error;
                args.script = script;
                // A null or whitespace-only error counts as success, and the script and error are
                // left in args either way.
                if (error != null && error.Trim().Length != 0)
                {
                    Cursor.Current = c;
                    System.Windows.Forms.MessageBox.Show(this.m_designer, CNLS.loadString("DesignerExecError") + "\r\n" +
                    CNLS.loadString("DesignerExecErrorp"), CNLS.loadString("DB2_GENERAL_ERROR"));
                    try
                    {
                        wndBefExecute.Activate();
                    }
                    catch { }
                    args.Cancel = true;
                }
            }
            else
            {
                Cursor.Current = c;
            }
            try
            {
                // The previous window is reactivated here only when nothing ran. In every case
                // Server Explorer is shown and the connection is refreshed, and failures are
                // ignored.
                if (!isAddToProjectChkBoxChecked) {
                    wndBefExecute.Activate();
                }
                EnvDTE._DTE applicationObject = IBMVSDesignerImp.m_applicationObject;
                applicationObject.ExecuteCommand("View.ServerExplorer", "");
                applicationObject.ExecuteCommand("OtherContextMenus.DatabaseConnection.Refresh", "");
            }
            catch {}
        }

        /// <summary>
        /// Because the field is static, one Yes answer turns off the prompt for every designer in
        /// the process from then on. A No leaves it false, so the next execution asks again.
        /// </summary>
        private static bool alreadyShown = false;
        private bool askIfOkToExecute()
        {
            if (alreadyShown)
                return true;
            string message = CNLS.loadString("DES_ASK_IF_OK_TO_EXECUTE_SCRIPT_LINE1") + "\r\n" +
                CNLS.loadString("DES_ASK_IF_OK_TO_EXECUTE_SCRIPT_LINE2") + "\r\n" +
                CNLS.loadString("DES_ASK_IF_OK_TO_EXECUTE_SCRIPT_LINE3") + "\r\n" +
                CNLS.loadString("DES_ASK_IF_OK_TO_EXECUTE_SCRIPT_LINE4");
            DialogResult result = System.Windows.Forms.MessageBox.Show(message, CNLS.loadString("DES_EXECUTE_SCRPT_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result.Equals(DialogResult.No)) {
                return false;
            }
            alreadyShown = true;
            return true;
        }
            
        /// <summary>
        /// Listeners can cancel before any code is generated.
        /// </summary>
        public virtual void ShowScript()
        {
            IBMVSScriptEventArgs eventArgs = new IBMVSScriptEventArgs(this);
            if (this.OnShowScriptHandler != null)
                OnShowScriptHandler(this, eventArgs);
            if (eventArgs.Cancel)
                return;
            this.showScript();
        }

        /// <summary>
        /// Rebuilds the master DOM as one root element named XMLManagerRootTagName, with ManagerID
        /// in its TYPE attribute, wrapping the connection XML when IncludeConnectionXML is set. The
        /// project-selection nodes are created after the document is loaded.
        /// </summary>
        internal override void CreateTheMasterDOM()
        {
            MasterModelDOM = new System.Xml.XmlDocument();
            string custXML = "<" + XMLManagerRootTagName + " TYPE=\"" + ManagerID + "\">";
            if (IncludeConnectionXML)
                custXML = custXML + DataConnectionXML;
            custXML = custXML + "</" + XMLManagerRootTagName + ">";
            MasterModelDOM.LoadXml(custXML);

            IBMVSSelectProjWidget.CreateProjectSelectionXMLNodes(this.m_designer);
        }

        private void showScript()
        {
            Cursor cr = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            string script = null;

            // onlyShowScript is set around this generation call, so it reads true only while the
            // preview's code is being built.
            try{
                this.onlyShowScript = true;
                script = this.GenerateCode();
                this.onlyShowScript = false;
            }
            catch (IBM.Data.Tools.Provider.Common.VSCreateDDLException ddlex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DesignerCommon).TraceError, ddlex.StackTrace);
                IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(ddlex.Message);
                // On a DDL failure the preview still shows a frame: GenCodeWithPartialCode wraps
                // the partial DDL, or empty text if there is none, with the header, comments,
                // grant and trailer.
                if (ddlex.DDL == null)
                    ddlex.DDL = "";
                script = GenCodeWithPartialCode(ddlex.DDL);
            }
            this.m_sqlDisplayerView.SetSQLText(script);
            this.m_sqlDisplayerView.DesignerTitle = CNLS.loadString("DES_GENERATED_SCRIPT");
            System.String objName = null;
            // objName stays null for a missing or empty name and is passed that way into the
            // status text, along with the user name and a timestamp.
            if (InputObject != null && InputObject.Name != null && InputObject.Name.Length != 0)
            {
                objName = InputObject.Name;
            }
            System.String user = System.Environment.UserName;
            String[] items = { objName, user, DiscoveryUtil.getCurrentTimeStamp() };
            this.m_sqlDisplayerView.SetStatusBarText(CNLS.loadString("WZ_SP_STATUS_MSG_GENERATED_CODE", items));
            Cursor.Current = cr;
            this.m_sqlDisplayerView.Activate();
        }

        /// <summary>
        /// Unlike execution, a DDL failure here is not fatal: the partial DDL becomes the script.
        /// Other exceptions propagate.
        /// </summary>
        public virtual void AddToProjectScript()
        {
            IBMVSScriptEventArgs eventArgs = new IBMVSScriptEventArgs(this);
            this.ToXML();
            try
            {
                eventArgs.script = this.GenerateCode();
            }
            catch (IBM.Data.Tools.Provider.Common.VSCreateDDLException ddlex)
            {
                eventArgs.script = ddlex.DDL;
            }
            
            eventArgs.Data = null;
            eventArgs.DesignerInstance = this;
            eventArgs.errors = null;
            if (OnBeforeAddToProjectHandler != null)
                OnBeforeAddToProjectHandler(this, eventArgs);
            if (eventArgs.Cancel)
                return;
            this.addToProjectScript(eventArgs);
        }

        private void addToProjectScript(IBMVSScriptEventArgs args)
        {
            // Returns with no after-event when the dialog is cancelled.
            IBMVSAddToProjectForm addToProjForm = new IBMVSAddToProjectForm(this.m_designer);
            DialogResult result = addToProjForm.ShowDialog();
            if (result.Equals(DialogResult.Cancel))
                return;
            bool throwAway = false;
            // The XML is rebuilt after the dialog so it reflects the user's choice, and a
            // NO_PROJECT selection stops here with no after-event.
            string customProjXML = IBMVSDesignerUtilities.ConstructProjectSelectionOptionXML(this, out throwAway);
            string createNewProjectCheckBoxChecked =
            GetXmlNodeValueRelative("PROJECT_SELECTION_OPTIONS/USERSELECTION");
            if (createNewProjectCheckBoxChecked.Equals("NO_PROJECT"))
                return;
            int errorCode = -1;
            string errorText = "";

            IBM.Data.Tools.db2vutlx.CUtilAPIs.processDB2ProjectXML(customProjXML, args.script, out errorCode, out errorText);
            // The after-handler is raised only once processDB2ProjectXML has run, and any nonzero
            // code becomes a localized failure message in args.errors.
            if (OnAfterAddToProjectHandler != null)
            {
                if (errorCode != 0)
                    args.errors = CNLS.loadString("DES_ADD_TO_PROJECT_FAILED");
                else
                    args.errors = null;
                OnAfterAddToProjectHandler(this, args);
            }
        }
        #endregion
        #region Events and Delegates

        /// <summary>
        /// The new keyword hides an inherited member of the same name.
        /// </summary>
        new public delegate void ScriptEventHandler(object sender, IBMVSScriptEventArgs args);

        public event ScriptEventHandler OnExecuteBeforeScriptHandler;

        public event ScriptEventHandler OnExecuteAfterScriptHandler;

        public event ScriptEventHandler OnShowScriptHandler;

        public event ScriptEventHandler OnBeforeAddToProjectHandler;

        public event ScriptEventHandler OnAfterAddToProjectHandler;

        public event ScriptEventHandler OnSuccessfulScriptExecutionHandler;

        #endregion
        /// <summary>
        /// Only IBMVSScriptDesignerListener instances get the five script events, while the base
        /// registration runs for every listener. RemoveDesignerListeners mirrors this and must be
        /// kept in step with it.
        /// </summary>
        public override void AddDesignerListeners(IBMVSDesignerListener listener)
        {
            if (listener is IBMVSScriptDesignerListener)
            {
                IBMVSScriptDesignerListener mListener = listener as IBMVSScriptDesignerListener;
                OnExecuteBeforeScriptHandler += mListener.OnExecuteBeforeScript;
                OnExecuteAfterScriptHandler += mListener.OnExecuteAfterScript;
                OnShowScriptHandler += mListener.OnShowScript;
                OnBeforeAddToProjectHandler += mListener.OnBeforeAddToProject;
                OnAfterAddToProjectHandler += mListener.OnAfterAddToProject;
            }
            base.AddDesignerListeners(listener);
        }

        public override void RemoveDesignerListeners(IBMVSDesignerListener listener)
        {
            if (listener is IBMVSScriptDesignerListener)
            {
                IBMVSScriptDesignerListener mListener = listener as IBMVSScriptDesignerListener;
                OnExecuteBeforeScriptHandler -= mListener.OnExecuteBeforeScript;
                OnExecuteAfterScriptHandler -= mListener.OnExecuteAfterScript;
                OnShowScriptHandler -= mListener.OnShowScript;
                OnBeforeAddToProjectHandler -= mListener.OnBeforeAddToProject;
                OnAfterAddToProjectHandler -= mListener.OnAfterAddToProject;
            }
            base.RemoveDesignerListeners(listener);
        }

        /// <summary>
        /// Every command is reported as enabled and, below, as valid.
        /// </summary>
        public override bool IsCommandEnabled(IBMVSDesignerManager.IBMVSDesignerCommonEnum command)
        {
            return true;
        }

        public override bool IsCommandValid(IBMVSDesignerManager.IBMVSDesignerCommonEnum command)
        {
            return true;
        }

        /// <summary>
        /// Virtual; this version sets all three identifiers to null.
        /// </summary>
        public virtual void GetScriptSQLIdentifiers(out string objectName, out string schemaName, out string specificName)
        {
            objectName = null;
            schemaName = null;
            specificName = null;
        }

        /// <summary>
        /// Clears the internal view list so the SQL displayer is its only entry, sets that view to
        /// the current Mode, and gives it the index that Add returned.
        /// </summary>
        internal override void HandleTheSpecialInternalDesignerViews()
        {
            this.m_designer.m_listOfInternalDesignerViews.Clear();
            this.m_sqlDisplayerView = new SQLDisplayerView();
            this.m_sqlDisplayerView.populateMode(this.Mode);
            int idx=this.m_designer.m_listOfInternalDesignerViews.Add(this.m_sqlDisplayerView);
            this.m_sqlDisplayerView.ViewInitializer(this,idx);
        }

        #region Common methods for script generation
        /// <summary>
        /// Skips blank drop text. With separator "@" and drop text "DROP X", it writes the lines
        /// "@", the errors-off option, "@", "DROP X" and the errors-on option, so errors from the
        /// drop are turned off.
        /// </summary>
        public void generateDrop()
        {
            String dropStmt = this.GenerateDropStatement();
            if (dropStmt == null || dropStmt.Trim().Length == 0)
                return;
            writeCode(statementSeparator);
            writeCode("-- <ScriptOptions errors=\"off\"/>");
            writeCode(statementSeparator);
            writeCode(dropStmt);
            // An extra separator is added only when the drop text begins with the separator.
            if (dropStmt.IndexOf(statementSeparator) == 0)
                writeCode(statementSeparator);
            writeCode("-- <ScriptOptions errors=\"on\"/>");
        }

        /// <summary>
        /// The separator option line is written first whether or not any header text exists.
        /// </summary>
        public void generateHeader()
        {
            this.generateSeparatorStatement();
            if (ScriptHeaderText == null || ScriptHeaderText.Trim().Length == 0)
                return;
            writeCode(statementSeparator);
            writeCode(ScriptHeaderText);
        }

        /// <summary>
        /// With separator "@" and trailer "T", it appends "@\r\nT\r\n@", and the final separator
        /// has no line break after it.
        /// </summary>
        public void generateTrailer()
        {
            if (ScriptTrailerText == null || ScriptTrailerText.Trim().Length == 0)
                return;
            writeCode(statementSeparator, false);
            writeCode("\r\n", false);
            writeCode(ScriptTrailerText);
            writeCode(statementSeparator, false);
        }

        /// <summary>
        /// Grant and comment steps write nothing for null or blank text, and otherwise put a
        /// separator line in front of it.
        /// </summary>
        public void generateGrant()
        {
            String stmt = this.GenerateGrantStatement();
            if (stmt == null || stmt.Trim().Length == 0)
                return;
            writeCode(statementSeparator);
            writeCode(stmt);
        }

        public void generateComments()
        {
            String stmt = this.GenerateComments();
            if (stmt == null || stmt.Trim().Length == 0)
                return;
            writeCode(statementSeparator);
            writeCode(stmt);
        }

        /// <summary>
        /// Uses the same frame as GenerateCode, but in CREATE and ALTER modes it writes the given
        /// partial DDL where the statement would go. ALWAYS_CREATE writes neither the partial text
        /// nor a drop, and DROP writes no drop.
        /// </summary>
        public string GenCodeWithPartialCode(string partial)
        {
            this.Code = null;
            this.ToXML();
            this.ReSetTheObject();

            if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALWAYS_CREATE))
            {
                this.generateHeader();
                this.writeCode(statementSeparator);
                this.generateComments();
                this.generateGrant();
                this.generateTrailer();
            }
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.CREATE))
            {
                this.generateHeader();
                this.writeCode(statementSeparator);
                this.writeCode(partial);
                this.generateComments();
                this.generateGrant();
                this.generateTrailer();
            }
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALTER))
            {
                this.generateHeader();
                // In ALTER mode a separator follows the header only when header text exists, in
                // all three generators.
                if (ScriptHeaderText != null && ScriptHeaderText.Trim().Length != 0)
                    this.writeCode(statementSeparator);
                this.writeCode(partial);
                this.generateComments();
                this.generateGrant();
                this.generateTrailer();
            }
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.DROP))
            {
                this.generateHeader();
                this.writeCode(statementSeparator);
                this.generateTrailer();
            }
            return this.Code;
        }
        /// <summary>
        /// Produces the script frame with no statement body in any mode.
        /// </summary>
        public string GenCodeWithnoCode()
        {
            this.Code = null;
            this.ToXML();
            this.ReSetTheObject();

            if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALWAYS_CREATE))
            {
                this.generateHeader();
                this.writeCode(statementSeparator);
                this.generateComments();
                this.generateGrant();
                this.generateTrailer();
            }
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.CREATE))
            {
                this.generateHeader();
                this.writeCode(statementSeparator);
                this.generateComments();
                this.generateGrant();
                this.generateTrailer();
            }
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALTER))
            {
                this.generateHeader();
                if (ScriptHeaderText != null && ScriptHeaderText.Trim().Length != 0)
                    this.writeCode(statementSeparator);
                this.generateComments();
                this.generateGrant();
                this.generateTrailer();
            }
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.DROP))
            {
                this.generateHeader();
                this.writeCode(statementSeparator);
                this.generateTrailer();
            }
            return this.Code;
        }
        /// <summary>
        /// ALWAYS_CREATE writes the header, drop, a separator and the create statement; CREATE
        /// writes the header, a separator and the create statement; ALTER writes the header and the
        /// alter statement; DROP writes the header, a separator and the drop. In any other mode no
        /// branch writes anything. The finally blocks append the remaining parts even when a
        /// generator throws, so Code still holds that text when the exception leaves.
        /// </summary>
        public override string GenerateCode()
        {
            this.Code = null;
            this.ToXML();
            this.ReSetTheObject();

            if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALWAYS_CREATE))
            {
                this.generateHeader();
                this.generateDrop();
                this.writeCode(statementSeparator);
                try
                {
                    this.writeCode(GenerateCreateStatement());
                }
                catch(Exception e)
                {
                    throw e;
                }
                finally
                {
                    this.generateComments();
                    this.generateGrant();
                    this.generateTrailer();
                }
            }
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.CREATE))
            {
                this.generateHeader();
                this.writeCode(statementSeparator);
                try
                {
                    this.writeCode(GenerateCreateStatement());
                }
                catch (IBM.Data.Tools.Provider.Common.VSCreateDDLException ddlex)
                {
                    // The DDL exception is rethrown as a new one carrying the same message and DDL
                    // text.
                    throw new IBM.Data.Tools.Provider.Common.VSCreateDDLException(ddlex.Message, ddlex.DDL);
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    this.generateComments();
                    this.generateGrant();
                    this.generateTrailer();
                }
            }
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALTER))
            {
                this.generateHeader();
                if (ScriptHeaderText != null && ScriptHeaderText.Trim().Length != 0)
                    this.writeCode(statementSeparator);
                try
                {
                    this.writeCode(GenerateAlterStatement());
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    this.generateComments();
                    this.generateGrant();
                    this.generateTrailer();
                }
            }
            else if (Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.DROP))
            {
                this.generateHeader();
                this.writeCode(statementSeparator);
                try
                {
                    this.generateDrop();
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    this.generateTrailer();
                }
            }
            return this.Code;
        }

        /// <summary>
        /// For example, with separator "@" this writes the line -- &lt;ScriptOptions
        /// statementSeparator="@"/&gt;.
        /// </summary>
        private void generateSeparatorStatement()
        {
            this.writeCode("-- <ScriptOptions statementSeparator=\"" + statementSeparator + "\"/>");
        }

        /// <summary>
        /// Read from the user settings on every access, with "@" used when the setting cannot be
        /// read.
        /// </summary>
        public string statementSeparator
        {
            get
            {
                string sep;
                bool ret = UserSettingsUtil.getStatementSeparator(out sep);
                if (ret)
                    return sep;
                else
                    return "@";
            }
        }

        #endregion
    }
}
