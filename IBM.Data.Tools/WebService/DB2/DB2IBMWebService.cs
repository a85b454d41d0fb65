/*
 * Deploys, redeploys and removes web services built from a database object's select statement and
 * its generated insert, delete and update statements, and records each deployed service as an XML
 * entry in the shared Model. Deploy and replace follow one path. They fill an IBMWebServiceDlg
 * with statements, apply the user's edits to a DB2DataAdapter's four commands, turn the adapter
 * and dialog into a string with DadxUtil.generateDadx, and run a TaskServerDataAccess task
 * synchronously. When that task reports no error, they save the entry with saveWebServicesToModel.
 * The saved TestUrl is what replace and delete later split with IBMWSUtils.getGroupFromUrl to
 * address the deployed service, and its statement elements are what replace reads back into the
 * dialog. After each task run, VsConnInst is re-initialized with the connection captured before
 * the run, and only then is the model touched.
 */
using System;
using System.Data.Common;
using IBM.Data.Tools.WebService.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.VSCache;
using EnvDTE;
using System.Xml;
using System.Windows.Forms;
using System.Net;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.WebService.DB2
{
    /// <summary>
    /// Provider-specific implementation of the base class's deploy, replace and delete operations,
    /// using DB2 commands and the DB2 command builder; its only state is the VSConnection handed to
    /// the base constructor and used here as VsConnInst.
    /// </summary>
    class DB2IBMWebService : IBMWebService
    {

        /// <summary>
        /// Holds no state of its own; everything runs on the connection passed to the base.
        /// </summary>
        public DB2IBMWebService(VSConnection vsConn)
            : base(vsConn)
        {
        }

        /**
         * Deploy IBM Web Service
         */
        public override bool DeployIBMWebService(string schemaName, string objectName, DbCommand cmd)
        {
            // Stays false on every early return (enable dialog declined, deploy dialog cancelled)
            // and on any error, which the catches report by message box instead of rethrowing; it
            // becomes true only after the service is deployed and its model entry saved.
            bool isSuccessful = false;
            try
            {

                // Default name offered in the dialog, e.g. schema SALES and object ORDERS give
                // SALES_ORDERS; the name read back from the dialog after it closes is the one
                // deployed.
                string wsName = schemaName + "_" + objectName;
                VSConnection wsEnableConn = null;
                bool wsEnabled = false;
                // Captured before the enable step so the same DbConnection can be handed back to
                // InitializeConnection here and again after the deploy task.
                DbConnection actualConn = this.VsConnInst.DbConnectionInst;
                // When getEnableInfo reports no enablement, the user is asked for a connection
                // string; only OK stores it and lets deployment go on, and any other result
                // returns false without a message.
                if (!IBMWSUtils.getEnableInfo(out wsEnableConn))
                {
                    IBM.Data.Tools.Provider.Common.EnableWSDialog esDlg = new EnableWSDialog();
                    DialogResult esResult = esDlg.ShowDialog();

                    if (esResult == DialogResult.OK)
                    {
                        IBMWSUtils.setEnableInfo(esDlg.ConnectionString);
                        wsEnabled = true;
                    }

                }
                else
                {
                    wsEnabled = true;
                }
                if (!wsEnabled)
                {
                    return isSuccessful;
                }
                // Re-initializes the shared connection with the DbConnection captured above before
                // any command is built.
                this.VsConnInst.InitializeConnection(this.VsConnInst.VsProviderInst, actualConn);
                // If cmd is not a DB2Command the cast gives null, the adapter has no select
                // command, and reading its text below throws into the outer catch, which reports a
                // deploy error.
                DB2Command dbCmd = cmd as DB2Command;
                DB2DataAdapter da = new DB2DataAdapter(dbCmd);
                // The builder generates insert, delete and update statements from the adapter's
                // select; passing true to its Get methods names their parameters after the source
                // columns.
                DB2CommandBuilder cmdbuilder = new DB2CommandBuilder(da);
                IBMWebServiceDlg iwd = new IBMWebServiceDlg(this.VsConnInst);
                iwd.Text = CNLS.loadString("DeployIBMWebService");
                iwd.WsCtl.WsNameVal = wsName;

                // The dialog starts with the select text and the select included; each generated
                // statement is added only when the builder can produce it.
                iwd.WsCtl.SelectStmt = da.SelectCommand.CommandText;
                iwd.WsCtl.IncudeSelect = true;
                try
                {
                    // Each generated statement is tried on its own: when the builder cannot
                    // produce one, for example when the select gives no key column for delete or
                    // update, the empty catch leaves that command null and its Include flag not
                    // set here, and the other statements are still offered.
                    da.DeleteCommand = cmdbuilder.GetDeleteCommand(true);
                    iwd.WsCtl.DeleteStmt = da.DeleteCommand.CommandText;
                    iwd.WsCtl.IncludeDelete = true;
                }
                catch
                {}
                try
                {
                    da.InsertCommand = cmdbuilder.GetInsertCommand(true);
                    iwd.WsCtl.InsertStmt = da.InsertCommand.CommandText;
                    iwd.WsCtl.IncludeInsert = true;
                }
                catch
                {}
                try
                {
                    da.UpdateCommand = cmdbuilder.GetUpdateCommand(true);
                    iwd.WsCtl.UpdateStmt = da.UpdateCommand.CommandText;
                    iwd.WsCtl.IncludeUpdate = true;
                }
                catch
                {}
                // derive parameters
                try
                {
                    // Fills the select's parameter collection from its text before the dialog
                    // opens; a failure leaves the collection as it was.
                    DB2CommandBuilder.DeriveParameters(da.SelectCommand);
                }
                catch
                {}

                // The user may change the name, each statement, its Include flag, the descriptions
                // and the WSDL location; only Cancel stops here, so any other result continues.
                DialogResult result = iwd.ShowDialog();
                if (result == DialogResult.Cancel)
                {
                    return isSuccessful;
                }
                wsName = iwd.WsCtl.WsNameVal;
                try
                {
                    // Edits are applied to the adapter: parameters are re-derived only when the
                    // text changed, so the parameters on an unedited command are kept; an excluded
                    // statement has its text cleared to an empty string, and that is what
                    // generateDadx receives for it.
                    if (iwd.WsCtl.IncudeSelect)
                    {
                        if (da.SelectCommand.CommandText != iwd.WsCtl.SelectStmt)
                        {
                            da.SelectCommand.CommandText = iwd.WsCtl.SelectStmt;

                            DB2CommandBuilder.DeriveParameters(da.SelectCommand);
                        }
                    }
                    else
                    {
                        da.SelectCommand.CommandText = "";
                    }
                }
                catch
                {}

                try
                {
                    if (iwd.WsCtl.IncludeInsert)
                    {
                        // Null when the builder could not generate an insert; the user's text then
                        // gets a new command bound to the select's connection before its
                        // parameters are derived.
                        if (da.InsertCommand == null)
                        {
                            DB2Command cmdInst = new DB2Command(iwd.WsCtl.InsertStmt);
                            cmdInst.Connection = da.SelectCommand.Connection;

                            da.InsertCommand = cmdInst;
                            DB2CommandBuilder.DeriveParameters(da.InsertCommand);
                        }
                        else
                        {
                            if (da.InsertCommand.CommandText != iwd.WsCtl.InsertStmt)
                            {
                                da.InsertCommand.CommandText = iwd.WsCtl.InsertStmt;

                                DB2CommandBuilder.DeriveParameters(da.InsertCommand);
                            }
                        }
                    }
                    else
                    {
                        // When insert is excluded, the command text is cleared, as for select,
                        // delete and update. If no insert command exists, the null reference is
                        // swallowed by the catch below.
                        da.InsertCommand.CommandText = "";
                    }
                }
                catch
                {}

                try
                {
                    // Delete follows the insert pattern; a failure at any step skips only the rest
                    // of this block, so the other statements are unaffected.
                    if (iwd.WsCtl.IncludeDelete)
                    {
                        if (da.DeleteCommand == null)
                        {
                            DB2Command cmdInst = new DB2Command(iwd.WsCtl.DeleteStmt);
                            cmdInst.Connection = da.SelectCommand.Connection;

                            da.DeleteCommand = cmdInst;
                            DB2CommandBuilder.DeriveParameters(da.DeleteCommand);
                        }
                        else
                        {
                            if (da.DeleteCommand.CommandText != iwd.WsCtl.DeleteStmt)
                            {
                                da.DeleteCommand.CommandText = iwd.WsCtl.DeleteStmt;

                                DB2CommandBuilder.DeriveParameters(da.DeleteCommand);
                            }
                        }
                    }
                    else
                    {
                        da.DeleteCommand.CommandText = "";
                    }
                }
                catch
                {}

                try
                {
                    // Example: the builder produced an update and the user left its text
                    // unchanged, so the command and its column-named parameters pass through as
                    // they are; if the user edited the text, the same command object gets the new
                    // text and freshly derived parameters.
                    if (iwd.WsCtl.IncludeUpdate)
                    {
                        if (da.UpdateCommand == null)
                        {
                            DB2Command cmdInst = new DB2Command(iwd.WsCtl.UpdateStmt);
                            cmdInst.Connection = da.SelectCommand.Connection;

                            da.UpdateCommand = cmdInst;
                            DB2CommandBuilder.DeriveParameters(da.UpdateCommand);
                        }
                        else
                        {
                            if (da.UpdateCommand.CommandText != iwd.WsCtl.UpdateStmt)
                            {
                                da.UpdateCommand.CommandText = iwd.WsCtl.UpdateStmt;

                                DB2CommandBuilder.DeriveParameters(da.UpdateCommand);
                            }
                        }
                    }
                    else
                    {
                        da.UpdateCommand.CommandText = "";
                    }
                }
                catch
                {}
                try
                {
                    string dadxStr = null;
                    // generateDadx turns the adapter's four commands and the dialog settings into
                    // the definition string passed to the deploy task; false means there is no
                    // definition, which is reported as a plain deploy error.
                    if (DadxUtil.generateDadx(da, iwd, out dadxStr))
                    {
                        TaskServerDataAccess ts = new TaskServerDataAccess();
                        // The task gets the dialog's service name and the definition string and
                        // runs synchronously; a res that StringUtil.bIsStringValid rejects counts
                        // as success, and any other res is error text shown to the user.
                        TaskDeployWebService task = ts.createTaskDeployWS(wsName, dadxStr, this.VsConnInst, ts, VSServiceProvider.TaskManagerInst);
                        string res = null;
                        task.RunSync(out res);
                        if (!StringUtil.bIsStringValid(res))
                        {
                            string wsDefn = null;
                            bool exists = false;
                            // Runs after the task and before the model write, handing VsConnInst
                            // back the connection captured at the start.
                            this.VsConnInst.InitializeConnection(this.VsConnInst.VsProviderInst, actualConn);
                            // task.url becomes the entry's TestUrl, which replace and delete later
                            // split to address this service; if saving fails, nothing is reported
                            // and the method returns false although the task succeeded.
                            if (DB2IBMWebService.saveWebServicesToModel(this.VsConnInst, iwd, task.url, out wsDefn, out exists))
                            {
                                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeploySuccess"));
                                isSuccessful = true;
                                if (StringUtil.bIsStringValid(iwd.WsCtl.WsdlLocation))
                                {
                                    // Save only if not empty
                                    try
                                    {
                                        bool store = true;
                                        // The file is named after the service, e.g. service
                                        // SALES_ORDERS with location C:\wsdl\ gives
                                        // C:\wsdl\SALES_ORDERS.wsdl; a location without a trailing
                                        // backslash is prefixed with two forward slashes and the
                                        // file name is appended to it directly.
                                        string wsdlDownloadPath = iwd.WsCtl.WsNameVal + ".wsdl";
                                        if (iwd.WsCtl.WsdlLocation.EndsWith(@"\"))
                                        {
                                            wsdlDownloadPath = iwd.WsCtl.WsdlLocation + wsdlDownloadPath;
                                        }
                                        else
                                        {
                                            wsdlDownloadPath = "//" + iwd.WsCtl.WsdlLocation + wsdlDownloadPath;
                                        }

                                        // An existing file is kept when the user answers No; Yes
                                        // lets DownloadFile overwrite it.
                                        if (System.IO.File.Exists(wsdlDownloadPath))
                                        {
                                            // need to ask to store or overwrite
                                            DialogResult overwriteResult = MessageBox.Show(CNLS.loadString("OverwriteMsg"), CNLS.loadString("DeployIBMWebService"), MessageBoxButtons.YesNo);
                                            if (overwriteResult == DialogResult.No)
                                            {
                                                store = false;
                                            }
                                        }
                                        if (store)
                                        {
                                            // need to store to file
                                            // Get the WSDL url from the test url
                                            string wsdlUrl = null;
                                            // The WSDL address is derived from the test URL; when
                                            // that fails or gives nothing, no file is written, and
                                            // any download or file error is swallowed, so it never
                                            // undoes the success already recorded.
                                            if (DadxUtil.getWSDLUrlFromTestURL(task.url, out wsdlUrl))
                                            {
                                                if (StringUtil.bIsStringValid(wsdlUrl))
                                                {
                                                    // Get the WSDL string from URL
                                                    WebClient wClient = new WebClient();
                                                    wClient.DownloadFile(wsdlUrl, wsdlDownloadPath);
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {}
                                }
                                // Starts a process with the test URL as its argument and a
                                // minimized window; it runs only after a successful save, and a
                                // failure to start falls to the catch below, which shows a deploy
                                // error while the method still returns true.
                                if (iwd.WsCtl.OpenTestClient)
                                {
                                    // Launch the test client
                                    System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo("IExplore.exe");
                                    processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
                                    processInfo.Arguments = task.url;
                                    System.Diagnostics.Process.Start(processInfo);
                                }
                            }
                        }
                        else
                        {
                            // Appends the task's error text to the message.
                            MessageBox.Show(CNLS.loadString("DeployError") + res, CNLS.loadString("GeneralError"));
                        }
                    }
                    else
                    {
                        // Reached when generateDadx returns false; no task was run.
                        MessageBox.Show(CNLS.loadString("DeployError"), CNLS.loadString("GeneralError"));
                    }
                }
                catch
                {
                    // Errors during generation, deployment or saving end here; errors in the
                    // earlier dialog steps end in the outer catch with the same message.
                    MessageBox.Show(CNLS.loadString("DeployError"), CNLS.loadString("GeneralError"));
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeployError"));
                }
            }
            catch
            {
                // Catches failures before the dialog closes, such as the null select after a
                // failed cast of cmd.
                MessageBox.Show(CNLS.loadString("DeployError"), CNLS.loadString("GeneralError"));
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeployError"));
            }
            return isSuccessful;
        }

        /**
         * Replace IBM Web Service
         */
        public override bool ReplaceIBMWebService(string wsName)
        {
            // Redeploys a saved service by name: it reads the entry from the model, refills the
            // dialog from it, applies the user's edits as deploy does, runs a replace task at the
            // stored project and folder, and rewrites the entry. There is no outer catch, so
            // exceptions from reading the entry or opening the dialog reach the caller.
            bool isSuccessful = false;
            VSWebService vsWs = new VSWebService(this.VsConnInst);
            // The entry is the XML string written by saveWebServicesToModel.
            string wsDefinitionXML = Model.createMaster().GetVSSpecialServerObject(vsWs, wsName);

            // This command stays the adapter's SelectCommand throughout; the later reassignments
            // of dbCmd create separate insert, delete and update commands and do not replace the
            // select.
            DB2Command dbCmd = new DB2Command();
            DB2DataAdapter da = new DB2DataAdapter(dbCmd);
            XmlDocument doc = new XmlDocument();
            // When the entry does not pass XmlUtil.bIsValidXml, or TestUrl is empty, the method
            // returns false with no message; a missing TestUrl attribute makes the indexer return
            // null, and the resulting exception goes to the caller.
            if (XmlUtil.bIsValidXml(wsDefinitionXML, out doc))
            {
                string testUrl = doc.DocumentElement.Attributes["TestUrl"].Value;

                if (StringUtil.bIsStringValid(testUrl))
                {
                    string projectName = null;
                    string folderPrefix = null;
                    // Splits the stored test URL into the project name and folder prefix that the
                    // replace task uses to target the deployed service.
                    IBMWSUtils.getGroupFromUrl(testUrl, out projectName, out folderPrefix);
                    IBMWebServiceDlg iwd = new IBMWebServiceDlg(this.VsConnInst);

                    XmlAttribute descriptionAttr = doc.DocumentElement.Attributes["Description"];
                    if (descriptionAttr != null)
                        iwd.WsCtl.WsdlDescr = descriptionAttr.Value;

                    // Element and attribute names here match those written by
                    // saveWebServicesToModel; an element saved for an excluded statement has no
                    // text, so the dialog gets an empty statement.
                    XmlNode xmlNode = doc.DocumentElement.SelectSingleNode(DACommandTypes.SELECT.ToString());
                    if (xmlNode != null)
                    {
                        iwd.WsCtl.SelectStmt = xmlNode.InnerText;
                        descriptionAttr = xmlNode.Attributes["Description"];
                        if (descriptionAttr != null)
                            iwd.WsCtl.SelectStmtDescr = descriptionAttr.Value;
                        XmlAttribute incAction = xmlNode.Attributes["IncludeSelect"];
                        if (incAction != null)
                            iwd.WsCtl.IncudeSelect = Convert.ToBoolean(incAction.Value);
                        dbCmd.CommandText = iwd.WsCtl.SelectStmt;
                    }

                    xmlNode = doc.DocumentElement.SelectSingleNode(DACommandTypes.INSERT.ToString());
                    if (xmlNode != null)
                    {
                        iwd.WsCtl.InsertStmt = xmlNode.InnerText;
                        descriptionAttr = xmlNode.Attributes["Description"];
                        if (descriptionAttr != null)
                            iwd.WsCtl.InsertStmtDescr = descriptionAttr.Value;
                        XmlAttribute incAction = xmlNode.Attributes["IncludeInsert"];
                        if (incAction != null)
                            iwd.WsCtl.IncludeInsert = Convert.ToBoolean(incAction.Value);
                        // Each stored statement gets its own command with no connection yet; the
                        // loop below assigns one.
                        dbCmd = new DB2Command(iwd.WsCtl.InsertStmt);
                        da.InsertCommand = dbCmd;
                    }

                    xmlNode = doc.DocumentElement.SelectSingleNode(DACommandTypes.DELETE.ToString());
                    if (xmlNode != null)
                    {
                        iwd.WsCtl.DeleteStmt = xmlNode.InnerText;
                        descriptionAttr = xmlNode.Attributes["Description"];
                        if (descriptionAttr != null)
                            iwd.WsCtl.DeleteStmtDescr = descriptionAttr.Value;
                        XmlAttribute incAction = xmlNode.Attributes["IncludeDelete"];
                        if (incAction != null)
                            iwd.WsCtl.IncludeDelete = Convert.ToBoolean(incAction.Value);
                        dbCmd = new DB2Command(iwd.WsCtl.DeleteStmt);
                        da.DeleteCommand = dbCmd;
                    }

                    xmlNode = doc.DocumentElement.SelectSingleNode(DACommandTypes.UPDATE.ToString());
                    if (xmlNode != null)
                    {
                        iwd.WsCtl.UpdateStmt = xmlNode.InnerText;

                        descriptionAttr = xmlNode.Attributes["Description"];
                        if (descriptionAttr != null)
                            iwd.WsCtl.UpdateStmtDescr = descriptionAttr.Value;
                        XmlAttribute incAction = xmlNode.Attributes["IncludeUpdate"];
                        if (incAction != null)
                            iwd.WsCtl.IncludeUpdate = Convert.ToBoolean(incAction.Value);
                        dbCmd = new DB2Command(iwd.WsCtl.UpdateStmt);
                        da.UpdateCommand = dbCmd;
                    }

                    // The statements run on the service's connection, and their parameters are
                    // derived before the dialog, as deploy derives the select's.
                    foreach (DB2Command stmtCmd in new DB2Command[] { da.SelectCommand, da.InsertCommand, da.DeleteCommand, da.UpdateCommand })
                    {
                        // Commands for elements absent from the entry are null; accessing them
                        // throws, and the catch moves on to the next one.
                        try
                        {
                            stmtCmd.Connection = (DB2Connection)this.VsConnInst.DbConnectionInst;
                            DB2CommandBuilder.DeriveParameters(stmtCmd);
                        }
                        catch
                        {}
                    }
                    // A stored statement that is the command builder's for the select takes the
                    // builder's command, its parameters named and typed after the columns, as deploy
                    // does; the stored text's markers carry no names.
                    DB2CommandBuilder cmdbuilder = new DB2CommandBuilder(da);
                    try
                    {
                        // When the stored text differs from what the builder generates, for
                        // example after a user edit at deploy, the stored command with its derived
                        // parameters is kept; a null command or a builder failure also leaves it
                        // unchanged.
                        if (da.DeleteCommand.CommandText == cmdbuilder.GetDeleteCommand(true).CommandText)
                            da.DeleteCommand = cmdbuilder.GetDeleteCommand(true);
                    }
                    catch
                    {}
                    try
                    {
                        if (da.InsertCommand.CommandText == cmdbuilder.GetInsertCommand(true).CommandText)
                            da.InsertCommand = cmdbuilder.GetInsertCommand(true);
                    }
                    catch
                    {}
                    try
                    {
                        if (da.UpdateCommand.CommandText == cmdbuilder.GetUpdateCommand(true).CommandText)
                            da.UpdateCommand = cmdbuilder.GetUpdateCommand(true);
                    }
                    catch
                    {}

                    // The dialog shows the name passed in; if the user changes it, the old entry
                    // is removed under this name after the task, and the new one is saved under
                    // the new name.
                    iwd.WsCtl.WsNameVal = wsName;
                    DialogResult result = iwd.ShowDialog();

                    // Only OK continues; unlike deploy, any other result returns false.
                    if (result == DialogResult.OK)
                    {
                        // From here to generateDadx, edits are applied exactly as in deploy, with
                        // each statement in its own try.
                        try 
                        {
                        if (iwd.WsCtl.IncudeSelect)
                        {
                            if (da.SelectCommand.CommandText != iwd.WsCtl.SelectStmt)
                            {
                                da.SelectCommand.CommandText = iwd.WsCtl.SelectStmt;

                                DB2CommandBuilder.DeriveParameters(da.SelectCommand);
                            }
                        }
                        else
                        {
                            da.SelectCommand.CommandText = "";
                        }
                        }
                        catch
                        {}
                        try
                        {
                            if (iwd.WsCtl.IncludeInsert)
                            {
                                if (da.InsertCommand == null)
                                {
                                    DB2Command cmdInst = new DB2Command(iwd.WsCtl.InsertStmt);
                                    cmdInst.Connection = da.SelectCommand.Connection;

                                    da.InsertCommand = cmdInst;
                                    DB2CommandBuilder.DeriveParameters(da.InsertCommand);
                                }
                                else
                                {
                                    if (da.InsertCommand.CommandText != iwd.WsCtl.InsertStmt)
                                    {
                                        da.InsertCommand.CommandText = iwd.WsCtl.InsertStmt;

                                        DB2CommandBuilder.DeriveParameters(da.InsertCommand);
                                    }
                                }
                            }
                            else
                            {
                                da.InsertCommand.CommandText = "";
                            }
                        }
                        catch {}

                        try
                        {
                            if (iwd.WsCtl.IncludeDelete)
                            {
                                if (da.DeleteCommand == null)
                                {
                                    DB2Command cmdInst = new DB2Command(iwd.WsCtl.DeleteStmt);
                                    cmdInst.Connection = da.SelectCommand.Connection;

                                    da.DeleteCommand = cmdInst;
                                    DB2CommandBuilder.DeriveParameters(da.DeleteCommand);
                                }
                                else
                                {
                                    if (da.DeleteCommand.CommandText != iwd.WsCtl.DeleteStmt)
                                    {
                                        da.DeleteCommand.CommandText = iwd.WsCtl.DeleteStmt;

                                        DB2CommandBuilder.DeriveParameters(da.DeleteCommand);
                                    }
                                }
                            }
                            else
                            {
                                da.DeleteCommand.CommandText = "";
                            }
                        }
                        catch {}

                        try
                        {
                            if (iwd.WsCtl.IncludeUpdate)
                            {
                                if (da.UpdateCommand == null)
                                {
                                    DB2Command cmdInst = new DB2Command(iwd.WsCtl.UpdateStmt);
                                    cmdInst.Connection = da.SelectCommand.Connection;

                                    da.UpdateCommand = cmdInst;
                                    DB2CommandBuilder.DeriveParameters(da.UpdateCommand);
                                }
                                else
                                {
                                    if (da.UpdateCommand.CommandText != iwd.WsCtl.UpdateStmt)
                                    {
                                        da.UpdateCommand.CommandText = iwd.WsCtl.UpdateStmt;

                                        DB2CommandBuilder.DeriveParameters(da.UpdateCommand);
                                    }
                                }
                            }
                            else
                            {
                                da.UpdateCommand.CommandText = "";
                            }
                        }
                        catch {}
                        try
                        {
                            string dadxStr = null;
                            if (DadxUtil.generateDadx(da, iwd, out dadxStr))
                            {
                                // Captured just before the replace task so the model update after
                                // it runs on the same connection.
                                DbConnection actualConn = this.VsConnInst.DbConnectionInst;
                                TaskServerDataAccess ts = new TaskServerDataAccess();
                                // Targets the project name and folder prefix taken from the stored
                                // TestUrl, not the service name.
                                TaskReplaceWebService task = ts.createTaskReplaceWS(projectName, dadxStr, folderPrefix, this.VsConnInst, ts, VSServiceProvider.TaskManagerInst);
                                string res = null;

                                task.RunSync(out res);
                                if (!StringUtil.bIsStringValid(res))
                                {
                                    this.VsConnInst.InitializeConnection(this.VsConnInst.VsProviderInst, actualConn);
                                    // Removes the entry under the original name;
                                    // saveWebServicesToModel then removes any entry under the
                                    // dialog's name before writing, so a renamed service is stored
                                    // under its new name alone.
                                    Model.createMaster().RemoveVSSpecialObject(new VSWebService(this.VsConnInst), wsName);
                                    string wsDefn = null;
                                    bool exists = false;

                                    // As in deploy, a failed save returns false with no message
                                    // even though the service was replaced.
                                    if (DB2IBMWebService.saveWebServicesToModel(this.VsConnInst, iwd, task.url, out wsDefn, out exists))
                                    {
                                        VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("RedeploySuccess"));
                                        isSuccessful = true;
                                        if (StringUtil.bIsStringValid(iwd.WsCtl.WsdlLocation))
                                        {
                                            // Save only if not empty
                                            try
                                            {
                                                bool store = true;
                                                // Same file naming and overwrite prompt as in
                                                // deploy; errors here are swallowed and leave the
                                                // recorded success in place.
                                                string wsdlDownloadPath = iwd.WsCtl.WsNameVal + ".wsdl";
                                                if (iwd.WsCtl.WsdlLocation.EndsWith(@"\"))
                                                {
                                                    wsdlDownloadPath = iwd.WsCtl.WsdlLocation + wsdlDownloadPath;
                                                }
                                                else
                                                {
                                                    wsdlDownloadPath = "//" + iwd.WsCtl.WsdlLocation + wsdlDownloadPath;
                                                }

                                                if (System.IO.File.Exists(wsdlDownloadPath))
                                                {
                                                    // need to ask to store or overwrite
                                                    DialogResult overwriteResult = MessageBox.Show(CNLS.loadString("OverwriteMsg"), CNLS.loadString("DeployIBMWebService"), MessageBoxButtons.YesNo);
                                                    
                                                    if (overwriteResult == DialogResult.No)
                                                    {
                                                        store = false;
                                                    }
                                                }
                                                if (store)
                                                {
                                                    // need to store to file
                                                    // Get the WSDL url from the test url
                                                    string wsdlUrl = null;
                                                    if (DadxUtil.getWSDLUrlFromTestURL(task.url, out wsdlUrl))
                                                    {
                                                        if (StringUtil.bIsStringValid(wsdlUrl))
                                                        {
                                                            // Get the WSDL string from URL
                                                            WebClient wClient = new WebClient();
                                                            wClient.DownloadFile(wsdlUrl, wsdlDownloadPath);
                                                        }
                                                    }
                                                }
                                            }
                                            catch {}
                                        }
                                    }

                                }
                                else
                                {
                                    // Only a task error is reported; when generateDadx returns
                                    // false or anything in this block throws, the empty catch
                                    // makes the method return false without a message.
                                    MessageBox.Show(CNLS.loadString("RedeployError") + res, CNLS.loadString("GeneralError"));
                                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("RedeployError"));
                                }
                            }
                        }
                        catch {}
                    }
                }
            }
            return isSuccessful;
        }


        /**
         * Delete IBM Web Service
         */
        public override bool DeleteIBMWebService(string wsName)
        {
            // Removes a deployed service by name: it reads the saved entry, takes the project and
            // folder from its TestUrl, runs the remove task, and removes the model entry only when
            // the task succeeds; every failure path shows a delete error and returns false.
            bool isSuccessful = false;
            try
            {
                VSWebService vsWs = new VSWebService(this.VsConnInst);
                string wsDefinitionXML = Model.createMaster().GetVSSpecialServerObject(vsWs,wsName);
                // An entry that StringUtil.bIsStringValid rejects is reported as a delete error;
                // malformed XML or a missing TestUrl attribute throws into the catch below, which
                // shows the same message.
                if (StringUtil.bIsStringValid(wsDefinitionXML))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(wsDefinitionXML);

                    string testUrl = doc.DocumentElement.Attributes["TestUrl"].Value;
                    if (StringUtil.bIsStringValid(testUrl))
                    {
                        string projectName = null;
                        string folderPrefix = null;
                        IBMWSUtils.getGroupFromUrl(testUrl, out projectName, out folderPrefix);
                        // Captured before the task so the connection can be restored before the
                        // model is changed.
                        DbConnection actualConn = this.VsConnInst.DbConnectionInst;
                        TaskServerDataAccess ts = new TaskServerDataAccess();
                        TaskRemoveWebService task = ts.createTaskRemoveWS(projectName, folderPrefix, this.VsConnInst, ts, VSServiceProvider.TaskManagerInst);
                        string res = null;

                        task.RunSync(out res);

                        // The model entry is removed only after the task reports no error, so
                        // after a failed removal the entry stays in the model.
                        if (!StringUtil.bIsStringValid(res))
                        {
                            this.VsConnInst.InitializeConnection(this.VsConnInst.VsProviderInst, actualConn);
                            Model.createMaster().RemoveVSSpecialObject(new VSWebService(this.VsConnInst), wsName);
                            VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteSuccess"));
                            isSuccessful = true;
                        }
                        else
                        {
                            // Appends the task's error text to the message.
                            MessageBox.Show(CNLS.loadString("DeleteError") + res, CNLS.loadString("GeneralError"));
                            VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteError"));
                        }
                    }
                    else
                    {
                        MessageBox.Show(CNLS.loadString("DeleteError"), CNLS.loadString("GeneralError"));
                        VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteError"));
                    }
                }
                else
                {
                    MessageBox.Show(CNLS.loadString("DeleteError"), CNLS.loadString("GeneralError"));
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteError"));
                }
            }
            catch 
            {
                MessageBox.Show(CNLS.loadString("DeleteError"), CNLS.loadString("GeneralError"));
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteError"));
            }
            return isSuccessful;
        }
        /**
         * Save IBM Web Services metadata into Model
         */
        public static bool saveWebServicesToModel(VSConnection vsConn, IBMWebServiceDlg ibmwsU, string url,out string completeWSDefn, out bool exists )
        {
            // Builds the entry that replace and delete read back. It is a root element named after
            // ObjectType.WEB_SERVICE with name, TestUrl, WSDL_Location and Description attributes,
            // then one child per statement kind with a Description and an Include flag. Returns
            // true when the string returned by SetVSSpecialServerObjects passes
            // StringUtil.bIsStringValid; any exception gives false.
            bool isSuccess = false;
            exists = false;
            completeWSDefn = null;
            try
            {
                string wsDefn = null;

                XmlDocument outputXmlDoc = new XmlDocument();
                XmlNode outputRoot = outputXmlDoc.CreateElement(ObjectType.WEB_SERVICE.ToString());

                outputXmlDoc.AppendChild(outputRoot);
                XmlAttribute attribute = outputXmlDoc.CreateAttribute("name");
                attribute.Value = ibmwsU.WsCtl.WsNameVal;
                outputRoot.Attributes.Append(attribute);

                attribute = outputXmlDoc.CreateAttribute("TestUrl");
                attribute.Value = url;
                outputRoot.Attributes.Append(attribute);

                attribute = outputXmlDoc.CreateAttribute("WSDL_Location");
                attribute.Value = ibmwsU.WsCtl.WsdlLocation;
                outputRoot.Attributes.Append(attribute);

                attribute = outputXmlDoc.CreateAttribute("Description");
                attribute.Value = ibmwsU.WsCtl.WsdlDescr;
                outputRoot.Attributes.Append(attribute);
                // The element name is the enum member's name, the same string replace gets from
                // DACommandTypes.SELECT.ToString().
                XmlNode commandNode = outputXmlDoc.CreateElement("" + DACommandTypes.SELECT);

                attribute = outputXmlDoc.CreateAttribute("Description");
                attribute.Value = ibmwsU.WsCtl.SelectStmtDescr;
                commandNode.Attributes.Append(attribute);
                attribute = outputXmlDoc.CreateAttribute("IncludeSelect");
                // A bool concatenated to a string gives True or False, the form Convert.ToBoolean
                // parses in replace.
                attribute.Value = "" + ibmwsU.WsCtl.IncudeSelect;
                commandNode.Attributes.Append(attribute);

                outputRoot.AppendChild(commandNode);

                // Statement text is stored only when the statement is included and its text is
                // valid; otherwise the element keeps only its attributes, e.g. an excluded insert
                // becomes an INSERT element with IncludeInsert set to False and no text.
                if (ibmwsU.WsCtl.IncudeSelect && StringUtil.bIsStringValid(ibmwsU.WsCtl.SelectStmt))
                {
                    commandNode.InnerText = ibmwsU.WsCtl.SelectStmt;
                }

                commandNode = outputXmlDoc.CreateElement("" + DACommandTypes.INSERT);
                attribute = outputXmlDoc.CreateAttribute("Description");
                attribute.Value = ibmwsU.WsCtl.InsertStmtDescr;
                commandNode.Attributes.Append(attribute);
                attribute = outputXmlDoc.CreateAttribute("IncludeInsert");
                attribute.Value = "" + ibmwsU.WsCtl.IncludeInsert;
                commandNode.Attributes.Append(attribute);

                outputRoot.AppendChild(commandNode);

                if (ibmwsU.WsCtl.IncludeInsert && StringUtil.bIsStringValid(ibmwsU.WsCtl.InsertStmt))
                {
                    commandNode.InnerText = ibmwsU.WsCtl.InsertStmt;
                }

                commandNode = outputXmlDoc.CreateElement("" + DACommandTypes.DELETE);
                attribute = outputXmlDoc.CreateAttribute("Description");
                attribute.Value = ibmwsU.WsCtl.DeleteStmtDescr;
                commandNode.Attributes.Append(attribute);
                attribute = outputXmlDoc.CreateAttribute("IncludeDelete");
                attribute.Value = "" + ibmwsU.WsCtl.IncludeDelete;
                commandNode.Attributes.Append(attribute);

                outputRoot.AppendChild(commandNode);

                if (ibmwsU.WsCtl.IncludeDelete && StringUtil.bIsStringValid(ibmwsU.WsCtl.DeleteStmt))
                {
                    commandNode.InnerText = ibmwsU.WsCtl.DeleteStmt;
                }

                commandNode = outputXmlDoc.CreateElement("" + DACommandTypes.UPDATE);

                attribute = outputXmlDoc.CreateAttribute("Description");
                attribute.Value = ibmwsU.WsCtl.UpdateStmtDescr;
                commandNode.Attributes.Append(attribute);
                attribute = outputXmlDoc.CreateAttribute("IncludeUpdate");
                attribute.Value = "" + ibmwsU.WsCtl.IncludeUpdate;
                commandNode.Attributes.Append(attribute);

                outputRoot.AppendChild(commandNode);

                if (ibmwsU.WsCtl.IncludeUpdate && StringUtil.bIsStringValid(ibmwsU.WsCtl.UpdateStmt))
                {
                    commandNode.InnerText = ibmwsU.WsCtl.UpdateStmt;
                }
                VSWebService vsWS = new VSWebService(vsConn);
                XmlDocument completeUdtmDom = Model.createMaster().DomInstance;
                Model vsModel = Model.createMaster();
                // Removes any entry already stored under the dialog's name before the new entry is
                // set, so a deploy over an existing name or a redeploy does not keep the earlier
                // definition.
                vsModel.RemoveVSSpecialObject(vsWS, ibmwsU.WsCtl.WsNameVal);
                wsDefn = Model.createMaster().SetVSSpecialServerObjects(vsWS, outputXmlDoc.OuterXml);

                if (StringUtil.bIsStringValid(wsDefn))
                {
                    isSuccess = true;
                }
            }
            catch (Exception)
            {
                isSuccess = false;
            }
            return isSuccess;
        }
    }
}
