/*
 * Acts as the script designer for a web-service user-defined function, tagging its XML and manager
 * ID as "FUNCTION". DesignerInitializer must run first: it loads the user's statement separator
 * and attaches four script-event handlers, three of which pass each event on to every designer
 * view. The create, drop and grant DDL come from providers reached through the input object's
 * parent DataConn and its VsConnInst. VSCreateDDLException from those providers is traced and
 * thrown again, while other exceptions are traced and the method returns whatever DDL it had.
 * GetDesignerViews names the views to load, and PostInitialize makes the first loaded view the
 * default.
 */
namespace IBM.Data.Tools.GUI.Designers.WebService
{
    using IBM.Data.Tools;
    using IBM.Data.Tools.Extension.Common;
    using IBM.Data.Tools.GUI.Designers;
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.db2vcmui;
    using IBM.Data.Tools.db2vcmui.nongui;
    using IBM.Data.Tools.db2vcxml;
    using Microsoft.VisualStudio.TextManager.Interop;
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    [Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=false)]
    public class WSUDFDesigner : IBMVSScriptDesigner
    {
        /// <summary>
        /// Filled from the user's settings through an out parameter in DesignerInitializer, so it
        /// holds no value until that method has run.
        /// </summary>
        public string StatementSeparator;

        /// <summary>
        /// Both the XML manager's root tag and the base ManagerID get the same "FUNCTION" tag, so
        /// the two identifiers stay in step.
        /// </summary>
        public WSUDFDesigner()
        {
            this.XMLManagerRootTagName = "FUNCTION";
            base.ManagerID = "FUNCTION";
        }

        /// <summary>
        /// The only check on args is for null, which is traced and throws ArgumentException. The
        /// handlers are attached with +=, so each call registers them one more time.
        /// </summary>
        protected override void DesignerInitializer(object[] args)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
            if (args == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, "ArgumentException: DesignerInitializer");
                throw new ArgumentException("DesignerInitializer");
            }
            // The separator is read before any handler is attached, so every script event raised
            // after this method sees the stored value.
            UserSettingsUtil.getStatementSeparator(out this.StatementSeparator);
            // The after-execute event goes to Designer_AfterExecuteScriptMethod, not to the empty
            // OnExecuteAfterScriptHandler_Method.
            base.OnExecuteAfterScriptHandler += new IBMVSScriptDesigner.ScriptEventHandler(this.Designer_AfterExecuteScriptMethod);
            base.OnExecuteBeforeScriptHandler += new IBMVSScriptDesigner.ScriptEventHandler(this.OnExecuteBeforeScriptHandler_Method);
            base.OnSuccessfulScriptExecutionHandler += new IBMVSScriptDesigner.ScriptEventHandler(this.OnSuccessfulScriptExecutionHandler_Method);
            base.OnShowScriptHandler += new IBMVSScriptDesigner.ScriptEventHandler(this.OnShowScriptHandler_Method);
            // Fills the shared built-in toolbar image list before any view is created from
            // GetDesignerViews.
            IBM.Data.Tools.GUI.Designers.DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
        }

        protected override string GenerateAlterStatement()
        {
            string ddl = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
            }
            catch (VSCreateDDLException)
            {
            }
            catch (Exception exception2)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, "Error in code generation for alter");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, exception2.Message);
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, ddl);
            return ddl;
        }

        protected override string GenerateComments()
        {
            string str = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
            }
            catch (VSCreateDDLException)
            {
            }
            catch (Exception exception)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, exception.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
            return str;
        }

        protected string GenerateCommentsForAlter()
        {
            string str = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
            }
            catch (VSCreateDDLException)
            {
            }
            catch (Exception exception)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, exception.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
            return str;
        }

        /// <summary>
        /// Returns null when the input is not a WebServiceFunction, its parent is not a DataConn,
        /// or the connection has no function-folder provider. Otherwise the provider's GetCreateDDL
        /// supplies the text. Any exception other than VSCreateDDLException is traced and ddl stays
        /// null.
        /// </summary>
        protected override string GenerateCreateStatement()
        {
            string ddl = null;
            try
            {
                VSFunc funcFolderProvider;
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
                WebServiceFunction input = base.InputObject as WebServiceFunction;
                if (input == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, "Function object is null ");
                    return null;
                }
                DataConn parent = input.Parent as DataConn;
                if (parent != null)
                {
                    funcFolderProvider = parent.VsConnInst.FuncFolderProvider;
                    if (funcFolderProvider != null)
                    {
                        ddl = funcFolderProvider.GetCreateDDL(input);
                    }
                }
            }
            catch (VSCreateDDLException exception)
            {
                string str;
                string message = exception.Message;
                // Puts the provider's message between localized header and trailer lines. A
                // message "X" becomes three lines: "* header fn-header *", then "X", then "*
                // trailer fn-header *".
                object[] objArray1 = new object[11] { "* ", CNLS.loadString("USER_ERROR_DESIGNER_HEADER"), " ", CNLS.loadString("OLEDB_FN_ERROR_HEADER"), " *\r\n", message, "\r\n* ", CNLS.loadString("USER_ERROR_DESIGNER_TRAILER"), " ", CNLS.loadString("OLEDB_FN_ERROR_HEADER"), " *" };
                str = string.Concat(objArray1);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNC).TraceError, str);
                // 205 is the same trace code that the general catch below writes in hex as 0xcd,
                // and both paths use subcode 1.
                VsaiDB2Trace.FncData(205, 1, str);
                // The new exception carries the framed message but keeps the provider's DDL
                // unchanged, so callers still get any partial script.
                throw new VSCreateDDLException(str, exception.DDL);
            }
            catch (Exception exception2)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNC).TraceError, "Error in Code generation for create");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNC).TraceError, exception2.Message);
                VsaiDB2Trace.FncData(0xcd, 1, exception2.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNC).TraceInfo);
            return ddl;
        }

        /// <summary>
        /// Unlike create, the parent and provider are used without null checks. If either is null,
        /// the exception reaches the general catch, which traces it and returns null.
        /// </summary>
        protected override string GenerateDropStatement()
        {
            string dropDDL = null;
            try
            {
                VSFunc funcFolderProvider;
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
                WebServiceFunction input = base.InputObject as WebServiceFunction;
                if (input == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, "Function object is null ");
                    return null;
                }
                DataConn parent = input.Parent as DataConn;
                funcFolderProvider = parent.VsConnInst.FuncFolderProvider;
                dropDDL = funcFolderProvider.GetDropDDL(input);
            }
            catch (VSCreateDDLException exception)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, exception.Message);
                VsaiDB2Trace.FncData(0xcc, 1, exception.Message);
                // The message is passed on as it came, without the header and trailer that create
                // adds.
                throw new VSCreateDDLException(exception.Message, exception.DDL);
            }
            catch (Exception exception2)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, "Error in Code generation for drop");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, exception2.Message);
                VsaiDB2Trace.FncData(0xcc, 2, exception2.Message);
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceError, dropDDL);
            return dropDDL;
        }

        /// <summary>
        /// Builds GRANT/REVOKE text through the connection's routine-privilege provider. It returns
        /// null when the input is not a WebServiceFunction, there is no DataConn, the provider cast
        /// fails, or the mode is neither CREATE nor ALTER.
        /// </summary>
        protected override string GenerateGrantStatement()
        {
            string str = null;
            WebServiceFunction orgObject = base.InputObject as WebServiceFunction;
            WebServiceFunction old = base.OriginalInputObject as WebServiceFunction;
            // The connection is worked out before the null check on the input, so the conditional
            // keeps that step from dereferencing a null input.
            DataConn dataConn = (orgObject != null) ? orgObject.Parent as DataConn : null;
            if (orgObject == null)
            {
                return null;
            }
            try
            {
                VSPrivilegeRoutine privilegeRoutineObjectProvider;
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesigner).TraceInfo);
                if (dataConn != null)
                {
                    // The provider is cast with as, so a provider of any other type leaves the
                    // result null rather than throwing.
                    privilegeRoutineObjectProvider = dataConn.VsConnInst.PrivilegeRoutineObjectProvider as VSPrivilegeRoutine;
                    if (privilegeRoutineObjectProvider != null)
                    {
                        // In CREATE mode the statement is built from the current privilege list
                        // alone; in ALTER mode the original and current lists are compared, as the
                        // other function designers do. Any other mode leaves the result null.
                        if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.CREATE)
                        {
                            str = privilegeRoutineObjectProvider.GetGrantRevokeStatement(orgObject.ListOfPrivileges, orgObject);
                        }
                        else if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                        {
                            // ALTER reads the original input object's privileges, so
                            // OriginalInputObject must also be a WebServiceFunction in this mode.
                            str = privilegeRoutineObjectProvider.GetGrantRevokeStatement(old.ListOfPrivileges, orgObject.ListOfPrivileges, orgObject);
                        }
                    }
                }
            }
            catch (VSCreateDDLException exception)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesigner).TraceError, exception.Message);
                throw new VSCreateDDLException(exception.Message, exception.DDL);
            }
            catch (Exception exception2)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesigner).TraceError, "Error in code generation for privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesigner).TraceError, exception2.Message);
                VsaiDB2Trace.FncData(0xce, 2, exception2.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesigner).TraceInfo);
            return str;
        }

        protected override ArrayList GetDesignerViews()
        {
            ArrayList list = new ArrayList();
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
            // Both view entries use this one path, built from the tools location plus the assembly
            // file name.
            string item = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
            list.Add(item);
            list.Add("IBM.Data.Tools.GUI.Designers.WebService.WSUDFView");
            list.Add(item);
            list.Add("IBM.Data.Tools.GUI.Designers.AuthorizationView");
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTIONDesiger).TraceInfo);
            // The returned list is read in pairs of assembly path then type name; both views load
            // from the same LandaNex.dll under the tools location, so adding a view means appending
            // two entries in that order.
            return list;
        }

        /// <summary>
        /// The parent is cast directly, so a parent that is not a DataConn throws
        /// InvalidCastException, while a null parent skips the block. With no connection,
        /// SQLAnalyzer keeps its earlier value. Otherwise it is rebuilt from the connection's XML.
        /// </summary>
        protected override void InitializeTheMasterDomModel(string xPath)
        {
            DataConn parent = (DataConn) base.InputObject.Parent;
            if ((parent != null) && (parent.VsConnInst != null))
            {
                base.SQLAnalyzer = new DB2SQLParserAnalyzer(parent.VsConnInst.GetXml());
            }
        }

        public void OnExecuteAfterScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
        }

        /// <summary>
        /// Passes the before-execute event to each entry of ListOfDesignerViews in list order, and
        /// skips entries that are not IBMVSDesignerView.
        /// </summary>
        public void OnExecuteBeforeScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
            IEnumerator enumerator = base.ListOfDesignerViews.GetEnumerator();
            while (enumerator.MoveNext())
            {
                IBMVSDesignerView current = enumerator.Current as IBMVSDesignerView;
                if (current != null)
                {
                    current.OnExecuteBeforeScript(sender, args);
                }
            }
        }

        /// <summary>
        /// Passes the show-script event to every view the same way, so each view can react to the
        /// generated script.
        /// </summary>
        public void OnShowScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
            IEnumerator enumerator = base.ListOfDesignerViews.GetEnumerator();
            while (enumerator.MoveNext())
            {
                IBMVSDesignerView current = enumerator.Current as IBMVSDesignerView;
                if (current != null)
                {
                    current.OnShowScriptMethod(sender, args);
                }
            }
        }

        /// <summary>
        /// Attached to the successful-execution event in DesignerInitializer, so that event does
        /// nothing in this designer.
        /// </summary>
        public void OnSuccessfulScriptExecutionHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
        }

        /// <summary>
        /// The view at index 0 becomes the default. If that entry is not an IBMVSDesignerView, the
        /// as cast leaves DefaultView null.
        /// </summary>
        protected override void PostInitialize()
        {
            base.DefaultView = base.ListOfDesignerViews[0] as IBMVSDesignerView;
        }

        /// <summary>
        /// This is the handler attached to the after-execute event. It gives each view its
        /// AfterExecuteScriptMethod call in list order.
        /// </summary>
        public void Designer_AfterExecuteScriptMethod(object sender, IBMVSScriptEventArgs args)
        {
            IEnumerator enumerator = base.ListOfDesignerViews.GetEnumerator();
            while (enumerator.MoveNext())
            {
                IBMVSDesignerView current = enumerator.Current as IBMVSDesignerView;
                if (current != null)
                {
                    current.AfterExecuteScriptMethod(sender, args);
                }
            }
        }

        /// <summary>
        /// Returns 1 on every call, whatever has been edited.
        /// </summary>
        public override int IsDesignerDirty()
        {
            return 1;
        }

        public delegate void AfterSaveEventHandler(object sender, EventArgs e);
    }
}
