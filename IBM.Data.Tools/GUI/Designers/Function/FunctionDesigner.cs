/*
 * Provides the Visual Studio designer for a database user-defined function. It generates create,
 * alter, drop, grant/revoke and comment DDL by comparing the edited Function (InputObject) with
 * the loaded one (OriginalInputObject), and hands the actual SQL text building to the connection's
 * function-folder and routine-privilege providers. DesignerInitializer hooks the base class script
 * events to handlers here, which forward each event to the two views and, after a successful run,
 * fill in the schema and specific name and reset privilege state. The viewActivated flags are
 * shared state: when a view has not been marked active, the Generate methods populate it from the
 * object before building DDL. The toolbar offers a run command, which opens a run-options dialog
 * and then reuses or launches a results designer, and a prepare-only syntax check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using System.IO;
using System.Reflection;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Data;
using System.Diagnostics;
using System.Security.Policy;
using System.ComponentModel;

using IBM.Data.Tools;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.eventargs;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.GUI.Designers.Function
{
    using Function = IBM.Data.Tools.BravoZa.Function;

    /// <summary>
    /// Designer for Functions
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class FunctionDesigner : IBMVSScriptDesigner
    {
        // ------------------------------ Fields ----------------------------------
        internal VSUDFManager UDFManager;
        /// <summary>
        /// Built in DesignerInitializer from DataConnectionXML and assigned to UDFManager as well,
        /// so the manager and this designer work with the same analyzer instance.
        /// </summary>
        internal DB2SQLParserAnalyzer SQLParserAnalyzer;
        /// <summary>
        /// Cached text of the original function body, computed lazily by isSQLBodyDirty so repeated
        /// dirty checks do not re-extract it; Designer_AfterExecuteScriptMethod sets it back to
        /// null so the next check recomputes it from the saved state.
        /// </summary>
        internal string origSQLBodyStr;
        /// <summary>
        /// Filled from the user settings through an out parameter in DesignerInitializer.
        /// </summary>
        public string StatementSeparator;
        /// <summary>
        /// Set to true by OnSuccessfulScriptExecutionHandler_Method and read by
        /// FunctionDesigner_OnExecuteAfterScriptHandler to decide whether to close the designer;
        /// nothing in this class sets it back to false.
        /// </summary>
        public bool success;
        /// <summary>
        /// One flag per view position, read at index 0 and 1 (main view and authorization view) by
        /// GenerateCreateStatement and GenerateAlterStatement and passed whole to IsDirty_perf;
        /// within this class only index 1 is ever set to true.
        /// </summary>
        public bool[] viewActivated;
        public bool scriptExecuted = false;
        // Constructor
        public FunctionDesigner()
        {
            // Both the XML root tag and the manager id are the same literal, so the base designer
            // identifies this designer's data under "FUNCTION".
            XMLManagerRootTagName = "FUNCTION";
            ManagerID = "FUNCTION";
            viewActivated = new bool[3];
            scriptExecuted = false;
        }

        /// <summary>
        /// args[0] is read as the URL of the input object and args[1] as connection XML; both go to
        /// the VSUDFManager constructor together with DataConnectionXML, and a non-string element
        /// becomes null through the as cast.
        /// </summary>
        protected override void DesignerInitializer(object[] args)
        {
            string urlForInputObject = args[0] as string;
            string dcxml = args[1] as string;
            UDFManager = new VSUDFManager(DataConnectionXML, urlForInputObject, dcxml);
            // Errors raised by the non-GUI manager are routed to OnNonGuiErrorEvent, which shows
            // them in a message box.
            UDFManager.OnErrorEvent += new EventHandler(OnNonGuiErrorEvent);
            SQLParserAnalyzer = new DB2SQLParserAnalyzer(DataConnectionXML);
            UDFManager.SQLParserAnalyzer = SQLParserAnalyzer;
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);

            if (args == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, "ArgumentException: DesignerInitializer");
                throw new ArgumentException("DesignerInitializer");

            }

            // The separator comes back through an out parameter, so StatementSeparator is
            // overwritten on every initialization.
            UserSettingsUtil.getStatementSeparator(out this.StatementSeparator);
            // Each base class script and close event is wired to a handler below; the before, show
            // and success handlers forward to every view, and the after handler may close the
            // designer.
            OnExecuteBeforeScriptHandler += new ScriptEventHandler(OnExecuteBeforeScriptHandler_Method);
            OnSuccessfulScriptExecutionHandler += new ScriptEventHandler(OnSuccessfulScriptExecutionHandler_Method);
            OnShowScriptHandler += new ScriptEventHandler(OnShowScriptHandler_Method);
            OnCloseHandler += new IBMVSDesignerCore.CloseDesignerEventHandler(FunctionDesigner_OnCloseHandler);
            OnExecuteAfterScriptHandler += new ScriptEventHandler(FunctionDesigner_OnExecuteAfterScriptHandler);
            // Prepares the shared toolbar image list that GetDesignerToolBarItems later draws its
            // execute and syntax-check icons from.
            DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
        }

        /// <summary>
        /// Builds SQLAnalyzer from the XML of the parent connection's VS connection instance; the
        /// direct cast throws if Parent is some other type, while a null parent or null VsConnInst
        /// leaves SQLAnalyzer unchanged.
        /// </summary>
        protected override void InitializeTheMasterDomModel(string xPath)
        {
            DataConn obj = (DataConn)InputObject.Parent;

            if (obj != null && obj.VsConnInst != null)
            {
                SQLAnalyzer = new DB2SQLParserAnalyzer(obj.VsConnInst.GetXml());
            }
        }

        /// <summary>
        /// ListOfDesignerViews keeps the order returned by GetDesignerViews, so index 0 is
        /// FunctionMainView and becomes the view shown first.
        /// </summary>
        protected override void PostInitialize()
        {
            // By default, the first view is assigned as the DefaultView
            DefaultView = ListOfDesignerViews[0] as IBMVSDesignerView;
        }

        /// <summary>
        /// Return a list of Designer views that need to be created 
        /// </summary>
        /// <returns>returns an ArrayList of view objects used by the IBMVS designer</returns>
        protected override ArrayList GetDesignerViews()
        {
            // The list holds pairs of assembly path followed by full type name, so two views give
            // four entries; other methods here index views 0 and 1 as main and authorization view,
            // which depends on this order.
            ArrayList list = new ArrayList();
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
            // Both views are loaded from the same assembly file inside the tools folder.
            string asmLocation = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");

            list.Add(asmLocation);
            list.Add("IBM.Data.Tools.GUI.Designers.Function.FunctionMainView");
            list.Add(asmLocation);
            list.Add("IBM.Data.Tools.GUI.Designers.AuthorizationView");
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);

            return list;
        }

        /// <summary>
        /// Generate Drop statement based on user options
        /// </summary>
        /// <returns>Returns null if the options are invalid or object input is invalid</returns>
        protected override string GenerateDropStatement()
        {
            // Returns the provider's drop DDL, or null when the input is not a Function; a
            // VSCreateDDLException is passed on as a new exception with the same message and DDL,
            // while any other exception is only traced and the method returns whatever DDL held.
            string DDL = null;

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
                Function newObj = this.InputObject as Function;

                if (newObj == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, "Function object is null ");
                    return null;
                }
                // The function's parent is expected to be the data connection; its VS connection
                // instance supplies the function provider that knows the platform's DROP syntax.
                DataConn DB2DS = newObj.Parent as DataConn;

                VSFunc VSFn = DB2DS.VsConnInst.FuncFolderProvider;

                DDL = VSFn.GetDropDDL(newObj);
            }
            catch (VSCreateDDLException cde)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, cde.Message);
                VsaiDB2Trace.FncData(115, 1, cde.Message);//traceid from 115-119
                throw new VSCreateDDLException(cde.Message, cde.DDL);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, "Error in Code generation for drop");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.Message);
                VsaiDB2Trace.FncData(115, 2, "Error in Code generation for drop " + e.Message);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, DDL);
            return DDL;
        }

        /// <summary>
        /// The cast to IBMVSNetEventArgs runs outside the try, so an argument of another type
        /// throws to the event source; a non-string EventDataObject fails inside the try and is
        /// only traced.
        /// </summary>
        protected virtual void OnNonGuiErrorEvent(object sender, EventArgs ee)
        {
            IBMVSNetEventArgs args = (IBMVSNetEventArgs)ee;
            try
            {
                string title = (string)args.EventDataObject;
                string body = args.StringData;
                // Shows the two strings from the event arguments in a message box.
                MessageBox.Show(title, body);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(116, 1, e.Message);
            }
        }

        /// <summary>
        /// Generate create statement based on user options
        /// </summary>
        /// <returns></returns>
        /// 

        protected override string GenerateCreateStatement()
        {
            // Builds CREATE DDL through the connection's function provider after making sure both
            // views hold the function's data; returns null when the input is not a Function, the
            // parent is not a DataConn or the provider is missing.
            string DDL = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
                Function obj = this.InputObject as Function;

                if (obj == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, "Function object is null ");
                    return null;
                }

                DataConn DB2DS = obj.Parent as DataConn;

                if (DB2DS != null)
                {
                    VSFunc VSFn = DB2DS.VsConnInst.FuncFolderProvider;

                    if (VSFn != null)
                    {
                        // When the main view has not been activated, its parameter widget is built
                        // and filled from the function first; this method does not set the flag,
                        // so this population repeats on every call while index 0 stays false.
                        if (!viewActivated[0])
                        {
                            FunctionMainView Createview = ListOfDesignerViews[0] as FunctionMainView;
                            Createview.populateFnParamWidget();
                            Createview.populateFnParams(obj);
                        }
                        // The flag is set before populating so the authorization view is loaded
                        // only once: first from the original object, then with the current
                        // object's privileges applied on top.
                        if (!viewActivated[1])
                        {
                            viewActivated[1] = true;
                            AuthorizationView pView = ListOfDesignerViews[1] as AuthorizationView;
                            pView.FromObject(this.OriginalInputObject);
                            pView.setObjectPrivileges(obj);
                        }
                        // The provider reads the Function object itself, so any changes made by
                        // the view population above are included in the generated DDL.
                        DDL = VSFn.GetCreateDDL(obj);
                    }
                }
            }
            catch (VSCreateDDLException cde)
            {
                string title = cde.Message;
                // Wraps the message between a localized header line and trailer line, giving "*
                // header fnheader *", a CRLF, the message, a CRLF, then "* trailer fnheader *",
                // and rethrows it with the original DDL.
                string str = "* " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_ERROR_DESIGNER_HEADER") + " " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("OLEDB_FN_ERROR_HEADER") + " *" + "\r\n" + title + "\r\n" + "* " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_ERROR_DESIGNER_TRAILER") + " " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("OLEDB_FN_ERROR_HEADER") + " *";
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, str);
                VsaiDB2Trace.FncData(117, 1, str);//traceid from 117-118
                VsaiDB2Trace.FncData(117, 2, cde.Message);
                throw new VSCreateDDLException(str, cde.DDL);
            }

            catch (Exception e)
            {
                // Any other failure is traced only, and the method falls through to return DDL,
                // which is still null unless the provider call had completed.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, "Error in Code generation for create");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.Message);
                VsaiDB2Trace.FncData(117, 3, e.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);

            return DDL;
        }

        /// <summary>
        /// In CREATE mode the grant script covers every privilege on the current object; in ALTER
        /// mode the provider compares the original and new privilege lists so only changes are
        /// emitted; any other mode returns null.
        /// </summary>
        protected override string GenerateGrantStatement()
        {
            Function newObj = this.InputObject as Function;
            Function origObj = this.OriginalInputObject as Function;
            DataConn DB2DS = newObj.Parent as DataConn;
            if (newObj == null)
            {
                return null;
            }
            string DDL = null;

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
                if (DB2DS != null)
                {
                    // The as cast means a privilege provider of another type yields null, and then
                    // no grant DDL is produced.
                    VSPrivilegeRoutine PrivProviderObj = DB2DS.VsConnInst.PrivilegeRoutineObjectProvider as VSPrivilegeRoutine;

                    if (PrivProviderObj != null)
                    {
						if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.CREATE)
						{
							// Create: always show privileges from the current object
							DDL = PrivProviderObj.GetGrantRevokeStatement(newObj.ListOfPrivileges, newObj);
						}
						else if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
						{
							// Alter: show only the changes
							DDL = PrivProviderObj.GetGrantRevokeStatement(origObj.ListOfPrivileges, newObj.ListOfPrivileges, newObj);
						}
                    }
                }
            }
            catch (VSCreateDDLException cde)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, cde.Message);
                VsaiDB2Trace.FncData(118, 1, cde.Message);//traceid 118-119
                throw new VSCreateDDLException(cde.Message, cde.DDL);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, "Error in code generation for privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.Message);
                VsaiDB2Trace.FncData(118, 1, e.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);

            return DDL;
        }

        /// <summary>
        /// Returns an empty string, not null, when UDFManager.IDS is set; in ALTER mode it
        /// delegates to GenerateCommentsForAlter, otherwise it asks the function provider for
        /// comment statements for the new object.
        /// </summary>
        protected override string GenerateComments()
        {
            string DDL = "";

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
                // Exits before any object lookup, so for this case no comment statements are ever
                // generated, whatever the mode.
                if (UDFManager.IDS)//Zen
                {
                    return DDL;
                }
                if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                {
                    return GenerateCommentsForAlter();
                }
                Function newObj = this.InputObject as Function;
                DataConn DB2DS = newObj.Parent as DataConn;
                if (DB2DS != null)
                {
                    VSFunc VSFn = DB2DS.VsConnInst.FuncFolderProvider;
                    if (VSFn != null)
                    {
                        DDL = VSFn.GetComments(newObj);
                    }
                }
            }
            catch (VSCreateDDLException cde)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, cde.Message);
                VsaiDB2Trace.FncData(119, 1, cde.Message);//tracid 119-120
                throw new VSCreateDDLException(cde.Message, cde.DDL);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(119, 2, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);

            return DDL;
        }

        /// <summary>
        /// Returns null unless both the edited and the original input are Function objects; the
        /// provider receives the original first and the new second, so it can compare them.
        /// </summary>
        protected string GenerateCommentsForAlter()
        {
            string DDL = null;

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
                Function newObj = this.InputObject as Function;
                Function origObj = this.OriginalInputObject as Function;

                if (newObj == null || origObj == null)
                {
                    return null;
                }

                DataConn DB2DS = newObj.Parent as DataConn;
                if (DB2DS != null)
                {
                    VSFunc VSFn = DB2DS.VsConnInst.FuncFolderProvider;

                    if (VSFn != null)
                    {
                        DDL = VSFn.GetComments(origObj, newObj);
                    }
                }
            }
            catch (VSCreateDDLException cde)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, cde.Message);
                VsaiDB2Trace.FncData(120, 1, cde.Message);//TRACEid 120
                throw new VSCreateDDLException(cde.Message, cde.DDL);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(120, 1, e.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);

            return DDL;
        }

        /// <summary>
        /// The views and the object are refreshed first; only then are success and scriptExecuted
        /// set, so the flags are still unset while that work runs.
        /// </summary>
        public void OnSuccessfulScriptExecutionHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
            Designer_AfterExecuteScriptMethod(sender, args);
            this.success = true;
            this.scriptExecuted = true;
        }

        /// <summary>
        /// Runs after a successful script: resets the body cache, lets every view react and
        /// re-enables it, completes the schema and specific name on the function, and in ALTER mode
        /// refreshes privilege views and clears pending privilege changes.
        /// </summary>
        public void Designer_AfterExecuteScriptMethod(object sender, IBMVSScriptEventArgs args)
        {
            // Clearing the cache makes the next isSQLBodyDirty call rebuild the original body, so
            // the saved state becomes the new baseline.
            origSQLBodyStr = null;
            IEnumerator enumerator = null;
            IBMVSDesignerView childView;
            enumerator = ListOfDesignerViews.GetEnumerator();
            while (enumerator.MoveNext())
            {
                childView = enumerator.Current as IBMVSDesignerView;
                if (childView != null)
                {
                    childView.AfterExecuteScriptMethod(sender, args);
                    // Views are enabled again here after the script has run.
                    childView.Enabled = true;
                }
            }

            Function newObj = InputObject as Function;
            if (newObj == null)
            {
                return;
            }

            DataConn dbSchema = null;
            if (InputObject != null && InputObject.Parent != null)
            {
                dbSchema = InputObject.Parent as DataConn;
            }

            if (dbSchema != null && dbSchema.VsConnInst != null)
            {
                try
                {
                    // If schemaName is empty, then set it to the current schemaname
                    if (newObj.SchemaName == null || newObj.SchemaName.Length == 0)
                    {
                        if (dbSchema.VsConnInst.CurrentSchema != null)
                        {
                            // With quoted-name support the current schema is stored in quoted
                            // form; otherwise it is upper-cased, so a current schema of myschema
                            // becomes MYSCHEMA.
                            if (dbSchema.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Functions_QuotedObjectNames))
                            {
                                newObj.SchemaName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getQuotedNameForObject(dbSchema.VsConnInst.CurrentSchema);
                            }
                            else
                            {
                                newObj.SchemaName = dbSchema.VsConnInst.CurrentSchema.ToUpperInvariant();
                            }
                        }
                    }

                    // We need to set the specific name on the object
                    if (newObj.m_specificName == null || newObj.m_specificName.Length == 0)
                    {
                        // We can use the information schema API to get the specificname
                        newObj.m_specificName = dbSchema.VsConnInst.FuncFolderProvider.GetSpecificName(newObj.SchemaName, newObj.Name, newObj.ParamList.Count + newObj.ReturnTypeList.Count);
                    }
                }
                catch { }
            }

            if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
            {
                if (dbSchema != null && dbSchema.VsConnInst != null)
                {
                    //IDS11 We are not refreshing this panel.
                    //It would be cleaner if we put the methods AuthorizationView.ObjectName, ObjectSchema, and ObjectType
                    //on IBMVSDesignerView. Then we don't need the cast to AuthorizationView and we may be able to handle
                    //even non-standard views that contain a privileges UI
                    for (int i = 0; i < this.ListOfDesignerViews.Count; i++)
                    {
                        AuthorizationView authView = ListOfDesignerViews[i] as AuthorizationView;
                        if (authView != null)
                        {
                            if (!dbSchema.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Functions_Privileges))
                            {
                                ((Control)this.ListOfDesignerViews[i]).Enabled = false;
                            }
                            else
                            {
                                authView.ChangeEnabledValuesAfterSuccessfulSave();
                            }
                        }
                    }
                }

                // Cleanup the new list to avoid re-granting.
                newObj.CleanPrivilegesListAfterSuccessfulSave();
            }
        }

        /// <summary>
        /// Forwards the before-execution event to every view in list order; entries that are not
        /// IBMVSDesignerView are skipped.
        /// </summary>
        public void OnExecuteBeforeScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
            IEnumerator enumerator = ListOfDesignerViews.GetEnumerator();
            while (enumerator.MoveNext())
            {
                IBMVSDesignerView childView = enumerator.Current as IBMVSDesignerView;
                if (childView != null)
                {
                    childView.OnExecuteBeforeScript(sender, args);
                }
            }
        }

        /// <summary>
        /// Forwards the show-script event to every view in list order, skipping entries that are
        /// not IBMVSDesignerView.
        /// </summary>
        public void OnShowScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
            IEnumerator enumerator = ListOfDesignerViews.GetEnumerator();
            while (enumerator.MoveNext())
            {
                IBMVSDesignerView childView = enumerator.Current as IBMVSDesignerView;
                if (childView != null)
                {
                    childView.OnShowScriptMethod(sender, args);
                }
            }
        }

        public delegate void AfterSaveEventHandler(object sender, EventArgs e);

        #region Zen UDF
        /// <summary>
        /// Closes the designer after a script run only when the provider supports quoted function
        /// names and a successful execution has already set success.
        /// </summary>
        public void FunctionDesigner_OnExecuteAfterScriptHandler(object sender, IBMVSScriptEventArgs args)
        {
            DataConn dbSchema = null;
            if (InputObject != null && InputObject.Parent != null)
            {
                dbSchema = InputObject.Parent as DataConn;
            }
            if (dbSchema != null && dbSchema.VsConnInst != null)
            {
                if (dbSchema.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Functions_QuotedObjectNames))
                {
                    if (success == true)
                    {
						// For IDS, close the designer after executing DDL.
						this.Close();
                    }
                }
            }
        }

        private void FunctionDesigner_OnCloseHandler(object sender, IBMVSDesignerCloseEventArgs args)
        {
        }
        #endregion

        // This method will check if the designer is in its default state or not. If it is in default state,
        // the designer can be closed without prompting for saving the changes.
        public override int IsDesignerDirty()
        {
            // The object is reset first so both dirty checks see current data; a changed SQL body
            // returns 1 at once, otherwise IsDirty_perf compares the remaining properties using
            // the view activation flags, and 1 means dirty, 0 means clean.
            this.ReSetTheObject();
            if (this.isSQLBodyDirty()) return 1;
            Function newFunction = this.InputObject as Function;
            if (newFunction.IsDirty_perf(this.OriginalInputObject, viewActivated))
                return 1;
            return 0;
        }

        /// <summary>
        /// Compares the function body against a cached form of the original body: both null or both
        /// empty gives false, only one null gives true, otherwise the cached original is compared
        /// case-sensitively with the new body.
        /// </summary>
        public bool isSQLBodyDirty()
        {
            // Without both objects there is nothing to compare, so the body counts as unchanged.
            if (this.InputObject == null || this.OriginalInputObject == null)
                return false;
            // First check the basics, like comments etc
            Function newFunction = this.InputObject as Function;
            Function origFunction = this.OriginalInputObject as Function;
            if (newFunction == null || origFunction == null)
                return false;

            // If one of them is empty or null and the other is not, just return true.

            // If both are null or they are empty strings, return false
            if (((origFunction.SQLBody == null && newFunction.SQLBody == null) ||
                (origFunction.SQLBody != null && newFunction.SQLBody != null &&
                origFunction.SQLBody.Length == 0 && newFunction.SQLBody.Length == 0)))
            {
                return false;
            }

            // Next compute and store the original SP body, so we don't have to do it over and over.
            if (origFunction.SQLBody != null && newFunction.SQLBody != null)
            {
                // If we have not computed the original SP Body, do so now
                if (origSQLBodyStr == null)
                {
                    // For these platform flags the original body is first normalized through the
                    // main view's getSqlBody, and origFunction.SQLBody is overwritten with that
                    // result.
                    if (UDFManager.OS390 || UDFManager.AS400 || UDFManager.IDS)//Zen
                    {
                        FunctionMainView origView = ListOfDesignerViews[0] as FunctionMainView;
                        if (origView != null)
                        {
                            origFunction.SQLBody = origView.getSqlBody(origFunction.SQLBody);
                        }
                    }
                    origSQLBodyStr = IBMVSDesignerUtilities.LocateSPBody(origFunction.SQLBody);
                    // A body starting with CREATE, checked case-sensitively, is reduced to its
                    // body part with LocateSPBody; any other text is taken whole, so a body
                    // starting with create in lower case is kept as is.
                    if (origFunction.SQLBody.StartsWith("CREATE"))//Zen
                    {
                        origSQLBodyStr = IBMVSDesignerUtilities.LocateSPBody(origFunction.SQLBody);
                    }
                    else
                    {
                        origSQLBodyStr = origFunction.SQLBody;
                    }
                }
            }
            else
            {
                return true;
            }
            // The third argument false makes the comparison case-sensitive, and whitespace also
            // counts, so a change of case alone marks the body dirty.
            if (string.Compare(origSQLBodyStr, newFunction.SQLBody, false) == 0)
            {
                return false;
            }
            return true;
        }

        #region Toolbar Items Managemenet
        /// <summary>
        /// Builds two toolbar items: the run item, whose visibility and enabled state come from
        /// EnableOrDisableExecute, and a syntax-check item that is always enabled; an exception is
        /// traced and the items built so far are returned.
        /// </summary>
        protected override ArrayList GetDesignerToolBarItems()
        {
            ArrayList list = new ArrayList();
            try
            {
                IBMVSDesignerToolBarItem menu1 = new IBMVSDesignerToolBarItem();
                menu1.ToolBarItemLabel = CNLS.loadString("cmdidFunctionRun");

                bool visible;
                bool enabled;
                EnableOrDisableExecute(out visible, out enabled);

                menu1.Enabled = enabled;
                menu1.Visible = visible;
                menu1.ToolBarItemImage = DB2DesignerGraphics.GetExecuteSQLCodeImage();
                menu1.ToolBarItemToolTip = CNLS.loadString("cmdidFunctionRun");
                // Clicking the run item goes through FNDesigner_OnExecute to Execute.
                menu1.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(this.FNDesigner_OnExecute);
                list.Add(menu1);

                IBMVSDesignerToolBarItem menu2 = new IBMVSDesignerToolBarItem();
                menu2.ToolBarItemLabel = CNLS.loadString("BUTTON_CHECK_SYNTAX");
                menu2.Enabled = true;
                menu2.ToolBarItemToolTip = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
                menu2.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(this.SyntaxCheck_OnMenu2Click);
                menu2.ToolBarItemImage = DB2DesignerGraphics.GetSQLViewSyntaxCheckImage();
                list.Add(menu2);
            }
            catch (Exception e) { VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.StackTrace); }
            return list;
        }

        /// <summary>
        /// Runs the generated script in prepare-only mode, shows the validation result text in a
        /// dialog, then clears and nulls SQLValidateResult so the next check starts empty; all
        /// exceptions are swallowed and the old cursor is restored.
        /// </summary>
        private void SyntaxCheck_OnMenu2Click(System.Object sender, System.EventArgs args)
        {
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DataConn dbObj = this.getDataConnectionFromHierarchy();
                if (dbObj != null)
                {
                    String error = null;
                    // The command option is switched to Prepare only for the duration of the
                    // syntax check and is then reset to Execute, also when generating or running
                    // the script throws.
                    dbObj.VsConnInst.vsDbCommandInstOption = VSDbCommandInstOption.Prepare;
                    try
                    {
                        dbObj.VsConnInst.ExecuteScript(this.GenerateCode(), VSTransactionOption.None, out error);
                    }
                    finally
                    {
                        dbObj.VsConnInst.vsDbCommandInstOption = VSDbCommandInstOption.Execute;
                    }
                    Form f = null;
                    // SQLValidateResult is read after the option has been reset to Execute,
                    // relying on the prepare run having filled it.
                    f = new sqlValidationResult(dbObj.VsConnInst.SQLValidateResult.ToString().Trim());
                    f.ShowDialog();
                    dbObj.VsConnInst.SQLValidateResult.Clear();
                    dbObj.VsConnInst.SQLValidateResult = null;
                }
            }
            catch { }
            Cursor.Current = oldCursor;
        }

        /// <summary>
        /// Produces ALTER DDL only when IsDesignerDirty returns 1, after populating unvisited views
        /// as in GenerateCreateStatement; a clean designer or a non-Function input or original
        /// returns null.
        /// </summary>
        protected override string GenerateAlterStatement()
        {
            string DDL = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
                Function newObj = this.InputObject as Function;
                Function origObj = this.OriginalInputObject as Function;
                if (newObj == null || origObj == null)
                {
                    return null;
                }
                DataConn DB2DS = newObj.Parent as DataConn;
                VSFunc VSFn = DB2DS.VsConnInst.FuncFolderProvider;

                // Calling IsDesignerDirty also runs ReSetTheObject, so the object is refreshed
                // before the views are populated and the DDL is built.
                if (this.IsDesignerDirty() == 1)
                {
                    if (!viewActivated[0])
                    {
                        FunctionMainView Createview = ListOfDesignerViews[0] as FunctionMainView;
                        Createview.populateFnParamWidget();
                        Createview.populateFnParams(newObj);
                    }
                    if (!viewActivated[1])
                    {
                        viewActivated[1] = true;
                        AuthorizationView pView = ListOfDesignerViews[1] as AuthorizationView;
                        pView.FromObject(this.OriginalInputObject);
                        pView.setObjectPrivileges(newObj);
                    }
                    DDL = VSFn.GetAlterDDL(origObj, newObj);
                }
            }
            catch (VSCreateDDLException cde)
            {
                string title = cde.Message;
                string str = "* " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_ERROR_DESIGNER_HEADER") + " " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("OLEDB_FN_ERROR_HEADER") + " *" + "\r\n" + title + "\r\n" + "* " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_ERROR_DESIGNER_TRAILER") + " " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("OLEDB_FN_ERROR_HEADER") + " *";
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, str);
                VsaiDB2Trace.FncData(121, 1, str);//trace 121 122
                throw new VSCreateDDLException(str, cde.DDL);
            }

            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, "Error in Code generation for create");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.Message);
                VsaiDB2Trace.FncData(121, 2, e.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);

            return DDL;
        }

        /// <summary>
        /// Starts from false and false, asks QueryStatusExecute for the real state and records it
        /// on the connection's feature list as routine execution supported or unsupported, so other
        /// code reading that feature sees this result.
        /// </summary>
        private void EnableOrDisableExecute(out bool visible, out bool enabled)
        {
            visible = false;
            enabled = false;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
                this.QueryStatusExecute(out visible, out enabled);
                Function newObj = this.InputObject as Function;
                DataConn dbObj = null;
                if (newObj != null && newObj.Parent != null)
                {
                    dbObj = newObj.Parent as DataConn;
                }
                if (dbObj != null)
                {
                    if (!enabled)
                    {
                        // A disabled run command marks routine execution unsupported for the whole
                        // connection, not just for this designer.
                        dbObj.VsConnInst.ListOfFeatures.SetFeature(ProviderFeature.Functions_RoutineExecution, SupportEnum.Unsupported);
                    }
                    else
                    {
                        dbObj.VsConnInst.ListOfFeatures.SetFeature(ProviderFeature.Functions_RoutineExecution, SupportEnum.Supported);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(122, 1, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
        }

        /// <summary>
        /// Wraps Execute with entry and exit tracing; exceptions are traced, and the return-code
        /// trace always reports 0.
        /// </summary>
        private void FNDesigner_OnExecute(System.Object sender, System.EventArgs args)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
                VsaiDB2Trace.FncEntry(123);
                this.Execute();
            }
            catch (Exception e) { VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, e.StackTrace); VsaiDB2Trace.FncData(123, 1, e.StackTrace); }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
            VsaiDB2Trace.FncRetcode(123, 0);
        }

        /// <summary>
        /// Defaults both outputs to false and lets DebugLaunch decide using the function name,
        /// schema and specific name; exceptions are not caught here, only the exit trace runs in
        /// finally, so callers such as EnableOrDisableExecute must catch them.
        /// </summary>
        public void QueryStatusExecute(out bool visible, out bool enabled)
        {
            visible = false;
            enabled = false;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
                VsaiDB2Trace.FncEntry(124);
                Function newObj = this.InputObject as Function;
                DataConn dbObj = newObj.Parent as DataConn;
                if (dbObj != null)
                {
                    DebugLaunch.QueryStatusExecute(dbObj.VsConnInst, newObj.Name, newObj.SchemaName,
                        newObj.m_specificName, out visible, out enabled);
                }
                else
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceError, (dbObj == null) ? "dc == null" : "ConnectionStringFromVSConnection failed");
                    VsaiDB2Trace.FncData(124, 1, "ConnectionStringFromVSConnection failed");
                }
            }
            finally
            {
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CORE).TraceInfo);
            }
        }

        /// <summary>
        /// Opens the run-options dialog for the function and, unless cancelled, passes the inputs
        /// and command to a results designer, reusing one already open for the same schema and
        /// specific name.
        /// </summary>
        public void Execute()
        {
            try
            {
                DataConn dbSchema = (DataConn)InputObject.Parent;
                if (dbSchema != null)
                {
                    ProcedureRunOptionsDlg dlg = null;
                    Function newObj = this.InputObject as Function;
                    // An empty schema name is replaced by the connection's current schema as
                    // given, without quoting or upper-casing, unlike
                    // Designer_AfterExecuteScriptMethod.
                    if (newObj.SchemaName == null || newObj.SchemaName.Length == 0)
                    {
                        if (dbSchema.VsConnInst.CurrentSchema != null)
                        {
                            newObj.SchemaName = dbSchema.VsConnInst.CurrentSchema;
                        }
                    }
                    String schemaName = newObj.SchemaName;
                    String finalName = newObj.m_specificName;//Zen

                    // The signature is built once: with no parameters it is just the name,
                    // otherwise the name plus parameter types, so f with INTEGER and VARCHAR gives
                    // f(INTEGER,VARCHAR, the trailing comma is removed, and the lower-cased result
                    // is f(integer,varchar).
                    if (dbSchema.DbPlatformName.Equals("IDS") && newObj.SignatureForIDS == null)
                    {
                        if (newObj.ParamList.Values.Count == 0)
                        {
                            newObj.SignatureForIDS = newObj.Name;
                        }
                        else
                        {
                            String s = (newObj.Name + "(");
                            foreach (Parameter temp in newObj.ParamList.Values)
                            {
                                s = s + temp.DataType + ",";

                            }
                            newObj.SignatureForIDS = s.Remove(s.Length - 1, 1) + ")";
                        }
                        newObj.SignatureForIDS = newObj.SignatureForIDS.ToLowerInvariant();
                    }

                    // When the package-name feature is supported and a module name is set, the
                    // module is appended, so schema S with module M becomes S.M.
                    if (dbSchema.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.StoredProcedures_PackageName) && newObj != null && newObj.ModuleName != null && newObj.ModuleName.Trim().Length > 0)
                    {
                        schemaName = schemaName + "." + newObj.ModuleName;
                    }
                    // On this platform double quotes are removed from the specific name; on IDS
                    // the lower-cased signature replaces it.
                    if (dbSchema.DbPlatformName.Equals("UW"))  //Zen: UDF w/ quoted name
                    {
                        finalName = finalName.Replace("\"", "");
                    }
                    else if (dbSchema.DbPlatformName.Equals("IDS"))//Zen
                    {
                        finalName = newObj.SignatureForIDS;
                    }
                    // Scalar functions pass true, false to the dialog; every other output type
                    // passes false, true.
                    if (newObj.m_outputType.Equals("Scalar"))
                    {
                        dlg = new IBM.Data.Tools.Widgets.ProcedureRunOptionsDlg(IBM.Data.Tools.Widgets.ProcParamDataView.MODE.Execute, dbSchema.VsConnInst, schemaName, finalName, true, false, newObj.Name);
                    }
                    else
                    {
                        dlg = new IBM.Data.Tools.Widgets.ProcedureRunOptionsDlg(IBM.Data.Tools.Widgets.ProcParamDataView.MODE.Execute, dbSchema.VsConnInst, schemaName, finalName, false, true, newObj.Name);
                    }//Zen UDF w/ quoted names
                    IBM.Data.Tools.Widgets.ProcParamDataView genWidget = dlg.ProcedureRuntOptionWidget;

                    dlg.ShowDialog();

                    // A cancelled dialog ends the run without launching or updating any results
                    // designer.
                    if (dlg.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }

                    object inputAndOutputTable = genWidget.Result;
                    IBM.Data.Tools.Provider.Common.VSCommand cmd = genWidget.vsCmd;
                    // A null result is replaced by an empty DataTable so the results designer
                    // always receives a table object.
                    if (inputAndOutputTable == null)
                    {
                        inputAndOutputTable = new DataTable();
                    }

                    object[] UserData = null;
                    // If schemaName is empty, then set it to the current schemaname
                    if (newObj.SchemaName == null || newObj.SchemaName.Length == 0)
                    {
                        if (dbSchema.VsConnInst.CurrentSchema != null)
                        {
                            newObj.SchemaName = dbSchema.VsConnInst.CurrentSchema;
                        }
                    }
                    // The nine entries are positional: result table, the tag PROC, schema,
                    // specific name, command, connection name, connection instance, specific name
                    // again, and function name.
                    UserData = new Object[9] {inputAndOutputTable, "PROC", newObj.SchemaName,
												 newObj.m_specificName, cmd, dbSchema.VsConnInst.DataConn.Name, dbSchema.VsConnInst, newObj.m_specificName, newObj.Name};

                    IBMVSDesigner designer = null;
                    // An open results designer is looked up by designer type id and
                    // schema.specificName; if one is found it receives the new UserData, refreshes
                    // its first view and is brought to focus, and no second designer is launched.
                    designer = IBMVSDesignerManager.FindDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", newObj.SchemaName + "." + newObj.m_specificName);//Zen	//specific name
                    if (designer != null)
                    {
                        designer.UserData = UserData;
                        IBMVSDesignerView view = designer.ListOfDesignerViews[0] as IBMVSDesignerView;

                        view.RefreshViewData();
                        view.Activate();
                        designer.Activate(); // need to call this, so the designer comes to focus
                        try
                        {
                            view.Focus();
                            // no method in IBMVSDesignerView to SetFocus in View. since it is empty space 
                            // in the views, so oldview 2 viewfocus kept till another view is activated
                        }
                        catch (Exception)
                        {

                        }
                        return; // takeover at last point the stuff below 
                    }
                    // Otherwise a new results designer is launched with the same id, key and
                    // UserData.
                    designer = IBMVSDesignerManager.LaunchDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", newObj.SchemaName + "." + newObj.m_specificName, null, "", UserData, "");
                }
            }
            catch (Exception e)
            {
                // Messages starting with Proc produce the routine-execution-not-supported message;
                // any other exception produces the generic routine execution error.
                if (e.Message.StartsWith("Proc"))
                    MessageBox.Show(CNLS.loadString("RoutineExecNotSupp"));
                else
                    MessageBox.Show(CNLS.loadString("RoutineExecError"));
            }
        }
        #endregion
    }
}
