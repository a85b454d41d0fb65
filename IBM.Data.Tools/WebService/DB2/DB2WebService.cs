/*
 * Publishes, republishes and removes a database-backed web service from the development
 * environment, and stores each service's settings as an XML entry in the local object cache.
 * Deployment (the three-argument a) builds select, insert, update and delete statements from a
 * command with a command builder, lets the user edit them in a dialog, generates a service
 * description from the adapter and dialog, runs a deploy task, and then saves the settings through
 * SaveWebServiceInfo. Republishing (b) reads that cached XML back to refill the dialog, runs a
 * replace task and saves again, while removal (the one-argument a) runs a remove task and drops
 * the cache entry. All three share the base class's VsConnInst and reinitialise it with its own
 * captured DbConnection after each task, before touching the cache. Results reach the user through
 * message boxes and the output window, and each method returns true only once its server task and
 * cache update have both gone through.
 */
namespace IBM.Data.Tools.WebService.DB2 {
    using IBM.Data.DB2;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Provider.Package.Common;
    using IBM.Data.Tools.Task.Common;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.VSCache;
    using IBM.Data.Tools.WebService.Common;
    using Microsoft.VisualStudio.Data;
    using System;
    using System.Data.Common;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Concrete service handler for DB2 commands; every server task and cache access goes through
    /// the VSConnection handed to the base constructor.
    /// </summary>
    internal class DB2WebService : IBMWebService {
        public DB2WebService(VSConnection connection) : base(connection) {
        }

        /// <summary>
        /// Deploys a new service from command and proposes prefix_suffix as its name; for example,
        /// prefix "EMP" and suffix "Query" give "EMP_Query". Returns false when enabling is
        /// declined, the dialog is cancelled or a step fails. Returns true once the deploy task's
        /// output is not treated as an error and the settings are cached. command must be a
        /// DB2Command: any other type becomes null through the as-cast, and the resulting exception
        /// is caught by the outer handler and reported as a deploy error.
        /// </summary>
        public override bool a(string prefix, string suffix, DbCommand command) {
            bool flag = false;
            try {
                string str = prefix + "_" + suffix;
                VSConnection enableConnection = null;
                bool enabled = false;
                // The connection object is captured before any dialog runs, so that VsConnInst can
                // be reinitialised with it both before the commands are built and again after the
                // deploy task.
                DbConnection dbConnectionInst = base.VsConnInst.DbConnectionInst;
                // When getEnableInfo returns true, deployment goes ahead directly. Otherwise the
                // user is asked for a connection string, which is passed to setEnableInfo before
                // going on.
                if (IBMWSUtils.getEnableInfo(out enableConnection)) {
                    enabled = true;
                } else {
                    EnableWSDialog dialog = new EnableWSDialog();
                    if (dialog.ShowDialog() == DialogResult.OK) {
                        IBMWSUtils.setEnableInfo(dialog.ConnectionString);
                        enabled = true;
                    }
                }
                // Declining the enable dialog ends deployment with false, before the connection is
                // touched.
                if (!enabled) {
                    return flag;
                }
                // The shared connection is reinitialised with its own provider and the captured
                // DbConnection before the command builder works from the select command.
                base.VsConnInst.InitializeConnection(base.VsConnInst.VsProviderInst, dbConnectionInst);
                DB2Command selectCommand = command as DB2Command;
                DB2DataAdapter adapter = new DB2DataAdapter(selectCommand);
                DB2CommandBuilder builder = new DB2CommandBuilder(adapter);
                // The dialog starts with the proposed name and the select text, with select
                // included. The other three statements and their Include flags are filled in below
                // only when the builder can generate them.
                IBMWebServiceDlg dlg = new IBMWebServiceDlg(base.VsConnInst) {
                    Text = CNLS.loadString("DeployIBMWebService"),
                    WsCtl = { WsNameVal = str, SelectStmt = adapter.SelectCommand.CommandText, IncudeSelect = true }
                };
                // Each generated statement has its own try block, so a statement the builder
                // cannot produce (for example, update or delete for a table without a key) just
                // stays empty and unticked instead of stopping deployment. Passing true makes the
                // builder name parameters after columns rather than positionally.
                try {
                    adapter.DeleteCommand = (DB2Command) builder.GetDeleteCommand(true);
                    dlg.WsCtl.DeleteStmt = adapter.DeleteCommand.CommandText;
                    dlg.WsCtl.IncludeDelete = true;
                } catch {
                }
                try {
                    adapter.InsertCommand = (DB2Command) builder.GetInsertCommand(true);
                    dlg.WsCtl.InsertStmt = adapter.InsertCommand.CommandText;
                    dlg.WsCtl.IncludeInsert = true;
                } catch {
                }
                try {
                    adapter.UpdateCommand = (DB2Command) builder.GetUpdateCommand(true);
                    dlg.WsCtl.UpdateStmt = adapter.UpdateCommand.CommandText;
                    dlg.WsCtl.IncludeUpdate = true;
                } catch {
                }
                // Deriving the select's parameters is best effort; a failure leaves the command as
                // it was.
                try {
                    DB2CommandBuilder.DeriveParameters(adapter.SelectCommand);
                } catch {
                }
                // Cancel ends with false. Any other result goes on, and the name the user may have
                // edited replaces the proposed one.
                if (dlg.ShowDialog() == DialogResult.Cancel) {
                    return flag;
                }
                str = dlg.WsCtl.WsNameVal;
                // The dialog's choices are applied to the adapter one statement at a time, each in
                // its own try block so one failure does not stop the rest. A statement is
                // re-derived only when its text changed, so unchanged generated commands keep the
                // parameters the builder gave them. An excluded select is blanked, not removed.
                try {
                    if (dlg.WsCtl.IncudeSelect) {
                        if (adapter.SelectCommand.CommandText != dlg.WsCtl.SelectStmt) {
                            adapter.SelectCommand.CommandText = dlg.WsCtl.SelectStmt;
                            DB2CommandBuilder.DeriveParameters(adapter.SelectCommand);
                        }
                    } else {
                        adapter.SelectCommand.CommandText = "";
                    }
                } catch {
                }
                try {
                    // If the builder failed earlier, InsertCommand is still null, so a new command
                    // is created from the user's text on the select command's connection and its
                    // parameters are derived. Otherwise the existing command is reused.
                    if (dlg.WsCtl.IncludeInsert) {
                        if (adapter.InsertCommand == null) {
                            DB2Command command3 = new DB2Command(dlg.WsCtl.InsertStmt) {
                                Connection = adapter.SelectCommand.Connection
                            };
                            adapter.InsertCommand = command3;
                            DB2CommandBuilder.DeriveParameters(adapter.InsertCommand);
                        } else if (adapter.InsertCommand.CommandText != dlg.WsCtl.InsertStmt) {
                            adapter.InsertCommand.CommandText = dlg.WsCtl.InsertStmt;
                            DB2CommandBuilder.DeriveParameters(adapter.InsertCommand);
                        }
                    } else {
                        adapter.InsertCommand.CommandText = "";
                    }
                } catch {
                }
                // Delete follows the same create-or-update pattern as insert when included, and
                // blanks its text when excluded.
                try {
                    if (!dlg.WsCtl.IncludeDelete) {
                        adapter.DeleteCommand.CommandText = "";
                    } else {
                        if (adapter.DeleteCommand == null) {
                            DB2Command command1 = new DB2Command(dlg.WsCtl.DeleteStmt) {
                                Connection = adapter.SelectCommand.Connection
                            };
                            adapter.DeleteCommand = command1;
                            DB2CommandBuilder.DeriveParameters(adapter.DeleteCommand);
                        } else if (adapter.DeleteCommand.CommandText != dlg.WsCtl.DeleteStmt) {
                            adapter.DeleteCommand.CommandText = dlg.WsCtl.DeleteStmt;
                            DB2CommandBuilder.DeriveParameters(adapter.DeleteCommand);
                        }
                    }
                } catch {
                }
                // Update is handled like delete: if included, the command is created or re-derived
                // when edited; if excluded, its text is blanked.
                try {
                    if (dlg.WsCtl.IncludeUpdate) {
                        if (adapter.UpdateCommand == null) {
                            DB2Command command2 = new DB2Command(dlg.WsCtl.UpdateStmt) {
                                Connection = adapter.SelectCommand.Connection
                            };
                            adapter.UpdateCommand = command2;
                            DB2CommandBuilder.DeriveParameters(adapter.UpdateCommand);
                        } else if (adapter.UpdateCommand.CommandText != dlg.WsCtl.UpdateStmt) {
                            adapter.UpdateCommand.CommandText = dlg.WsCtl.UpdateStmt;
                            DB2CommandBuilder.DeriveParameters(adapter.UpdateCommand);
                        }
                    } else {
                        adapter.UpdateCommand.CommandText = "";
                    }
                } catch {
                }
                // From here on, any exception shows a deploy error dialog and writes the same
                // message to the output window.
                try {
                    string fileContent = null;
                    // The description text comes from generateDadx, which works from the adapter's
                    // commands and the dialog. When it returns false, nothing is sent to the
                    // server and the result stays false.
                    if (!DadxUtil.generateDadx(adapter, dlg, out fileContent)) {
                        MessageBox.Show(CNLS.loadString("DeployError"), CNLS.loadString("GeneralError"));
                    } else {
                        // The data-access object is both the factory for the deploy task and one
                        // of its arguments. After RunSync, outputFile decides which branch runs
                        // below.
                        TaskServerDataAccess me = new TaskServerDataAccess();
                        TaskDeployWebService taskDeployWebService = me.createTaskDeployWS(str, fileContent, base.VsConnInst, me, VSServiceProvider.TaskManagerInst);
                        string outputFile = null;
                        taskDeployWebService.RunSync(out outputFile);
                        // The branch taken when f.b accepts outputFile counts as failure, and
                        // outputFile is appended to the error message shown.
                        if (f.b(outputFile)) {
                            MessageBox.Show(CNLS.loadString("DeployError") + outputFile, CNLS.loadString("GeneralError"));
                        } else {
                            string message = null;
                            bool noBind = false;
                            // Before SaveWebServiceInfo writes to the cache, the connection is
                            // reinitialised again with the DbConnection captured at the start.
                            base.VsConnInst.InitializeConnection(base.VsConnInst.VsProviderInst, dbConnectionInst);
                            // Success is reported, and the result becomes true, only once the
                            // settings are saved under the task's URL. That URL is the TestUrl
                            // that b and the one-argument a read back later.
                            if (SaveWebServiceInfo(base.VsConnInst, dlg, taskDeployWebService.url, out message, out noBind)) {
                                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeploySuccess"));
                                flag = true;
                                // A WSDL copy is saved only when f.b accepts the WSDL location.
                                // The file is named after the service: location C:\ws and name
                                // EMP_Query give C:\ws\EMP_Query.wsdl, and a location already
                                // ending in a backslash gets no second one.
                                if (f.b(dlg.WsCtl.WsdlLocation)) {
                                    // Any failure while saving the WSDL copy is swallowed, so it
                                    // changes neither the result nor the messages.
                                    try {
                                        bool flag2 = true;
                                        string filename = dlg.WsCtl.WsNameVal + ".wsdl";
                                        if (!dlg.WsCtl.WsdlLocation.EndsWith(@"\")) {
                                            filename = dlg.WsCtl.WsdlLocation + @"\" + filename;
                                        } else {
                                            filename = dlg.WsCtl.WsdlLocation + filename;
                                        }
                                        // An existing file is replaced only if the user answers
                                        // Yes; No skips the download. The question is needed
                                        // because WebClient.DownloadFile overwrites a file that is
                                        // already there.
                                        if (File.Exists(filename) && (MessageBox.Show(CNLS.loadString("OverwriteMsg"), CNLS.loadString("DeployIBMWebService"), MessageBoxButtons.YesNo) == DialogResult.No)) {
                                            flag2 = false;
                                        }
                                        if (flag2) {
                                            string role = null;
                                            // The file is downloaded from role only when
                                            // DadxUtil.a returns true for the service URL and f.b
                                            // accepts role.
                                            if (DadxUtil.a(taskDeployWebService.url, out role) && db2vcxml.f.b(role)) {
                                                new WebClient().DownloadFile(role, filename);
                                            }
                                        }
                                    } catch {
                                    }
                                }
                                // If the user asked for a test client, a browser process is
                                // started minimized with the service URL as its argument. Nothing
                                // waits for it.
                                if (dlg.WsCtl.OpenTestClient) {
                                    ProcessStartInfo psi = new ProcessStartInfo("IExplore.exe") {
                                        WindowStyle = ProcessWindowStyle.Minimized,
                                        Arguments = taskDeployWebService.url
                                    };
                                    Process.Start(psi);
                                }
                            }
                        }
                    }
                } catch {
                    MessageBox.Show(CNLS.loadString("DeployError"), CNLS.loadString("GeneralError"));
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeployError"));
                }
            } catch {
                // The outer handler also covers failures before and during the dialogs, such as a
                // command that is not a DB2Command.
                MessageBox.Show(CNLS.loadString("DeployError"), CNLS.loadString("GeneralError"));
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeployError"));
            }
            return flag;
        }

        /// <summary>
        /// Republishes the service named webServiceName from its cached settings. The cached XML
        /// refills the dialog with name, descriptions, statements and include flags. After OK, the
        /// description is regenerated, a replace task runs against the group and connection parsed
        /// from TestUrl, and the cache entry is replaced. Returns true only when the new entry is
        /// saved. Cancel, a cache read that db2vcxml.i.a rejects, or a TestUrl that f.b rejects all
        /// return false without a message.
        /// </summary>
        public override bool b(string webServiceName) {
            bool flag = false;
            VSWebService item = new VSWebService(base.VsConnInst);
            string str = Model.createMaster().GetVSSpecialServerObject(item, webServiceName);
            // No command builder is used here. The adapter wraps an empty command whose text comes
            // from the cache, and insert, update and delete commands exist only if the cached XML
            // has their elements.
            DB2Command selectCommand = new DB2Command();
            DB2DataAdapter adapter = new DB2DataAdapter(selectCommand);
            XmlDocument document = new XmlDocument();
            // db2vcxml.i.a fills document from the cached string; when it returns false, the
            // method returns false.
            if (db2vcxml.i.a(str, out document)) {
                // TestUrl is the URL that SaveWebServiceInfo stored at the last deploy.
                // getGroupFromUrl splits it into the group name and connection name that the
                // replace task needs.
                string text = document.DocumentElement.Attributes["TestUrl"].Value;
                if (db2vcxml.f.b(text)) {
                    string wsName = null;
                    string connName = null;
                    IBMWSUtils.getGroupFromUrl(text, out wsName, out connName);
                    IBMWebServiceDlg dlg = new IBMWebServiceDlg(base.VsConnInst);
                    XmlAttribute attribute = document.DocumentElement.Attributes["Description"];
                    if (attribute != null) {
                        dlg.WsCtl.WsdlDescr = attribute.Value;
                    }
                    // Each statement is a child element named after its DACommandTypes value, as
                    // SaveWebServiceInfo writes it. Missing elements or attributes leave the
                    // dialog's defaults. Include flags are read with Convert.ToBoolean, which
                    // accepts the True and False text that bool.ToString wrote.
                    XmlNode node = document.DocumentElement.SelectSingleNode(DACommandTypes.SELECT.ToString());
                    if (node != null) {
                        dlg.WsCtl.SelectStmt = node.InnerText;
                        attribute = node.Attributes["Description"];
                        if (attribute != null) {
                            dlg.WsCtl.SelectStmtDescr = attribute.Value;
                        }
                        attribute = node.Attributes["IncludeSelect"];
                        if (attribute != null) {
                            dlg.WsCtl.IncudeSelect = Convert.ToBoolean(attribute.Value);
                        }
                        // The cached select text is put on the adapter's command so that, after
                        // the dialog, only a changed statement is re-derived.
                        selectCommand.CommandText = dlg.WsCtl.SelectStmt;
                    }
                    node = document.DocumentElement.SelectSingleNode(DACommandTypes.INSERT.ToString());
                    if (node != null) {
                        dlg.WsCtl.InsertStmt = node.InnerText;
                        attribute = node.Attributes["Description"];
                        if (attribute != null) {
                            dlg.WsCtl.InsertStmtDescr = attribute.Value;
                        }
                        attribute = node.Attributes["IncludeInsert"];
                        if (attribute != null) {
                            dlg.WsCtl.IncludeInsert = Convert.ToBoolean(attribute.Value);
                        }
                        // Commands created from the cache have no connection yet. After OK they
                        // are compared with the dialog text and re-derived only if edited.
                        adapter.InsertCommand = new DB2Command(dlg.WsCtl.InsertStmt);
                    }
                    node = document.DocumentElement.SelectSingleNode(DACommandTypes.DELETE.ToString());
                    if (node != null) {
                        dlg.WsCtl.DeleteStmt = node.InnerText;
                        attribute = node.Attributes["Description"];
                        if (attribute != null) {
                            dlg.WsCtl.DeleteStmtDescr = attribute.Value;
                        }
                        attribute = node.Attributes["IncludeDelete"];
                        if (attribute != null) {
                            dlg.WsCtl.IncludeDelete = Convert.ToBoolean(attribute.Value);
                        }
                        adapter.DeleteCommand = new DB2Command(dlg.WsCtl.DeleteStmt);
                    }
                    node = document.DocumentElement.SelectSingleNode(DACommandTypes.UPDATE.ToString());
                    if (node != null) {
                        dlg.WsCtl.UpdateStmt = node.InnerText;
                        attribute = node.Attributes["Description"];
                        if (attribute != null) {
                            dlg.WsCtl.UpdateStmtDescr = attribute.Value;
                        }
                        attribute = node.Attributes["IncludeUpdate"];
                        if (attribute != null) {
                            dlg.WsCtl.IncludeUpdate = Convert.ToBoolean(attribute.Value);
                        }
                        adapter.UpdateCommand = new DB2Command(dlg.WsCtl.UpdateStmt);
                    }
                    // The name is set last and comes from the argument, not the cache, so the
                    // dialog shows the name the entry was looked up by.
                    dlg.WsCtl.WsNameVal = webServiceName;
                    // Any result other than OK returns false with no further work.
                    if (dlg.ShowDialog() == DialogResult.OK) {
                        // Edits are applied as in deployment: each statement in its own try block,
                        // re-derived only when its text changed, and blanked when excluded.
                        try {
                            if (dlg.WsCtl.IncudeSelect) {
                                if (adapter.SelectCommand.CommandText != dlg.WsCtl.SelectStmt) {
                                    adapter.SelectCommand.CommandText = dlg.WsCtl.SelectStmt;
                                    DB2CommandBuilder.DeriveParameters(adapter.SelectCommand);
                                }
                            } else {
                                adapter.SelectCommand.CommandText = "";
                            }
                        } catch {
                        }
                        try {
                            if (dlg.WsCtl.IncludeInsert) {
                                if (adapter.InsertCommand == null) {
                                    DB2Command command5 = new DB2Command(dlg.WsCtl.InsertStmt) {
                                        Connection = adapter.SelectCommand.Connection
                                    };
                                    adapter.InsertCommand = command5;
                                    DB2CommandBuilder.DeriveParameters(adapter.InsertCommand);
                                } else if (adapter.InsertCommand.CommandText != dlg.WsCtl.InsertStmt) {
                                    adapter.InsertCommand.CommandText = dlg.WsCtl.InsertStmt;
                                    DB2CommandBuilder.DeriveParameters(adapter.InsertCommand);
                                }
                            } else {
                                adapter.InsertCommand.CommandText = "";
                            }
                        } catch {
                        }
                        try {
                            if (dlg.WsCtl.IncludeDelete) {
                                if (adapter.DeleteCommand == null) {
                                    DB2Command command3 = new DB2Command(dlg.WsCtl.DeleteStmt) {
                                        Connection = adapter.SelectCommand.Connection
                                    };
                                    adapter.DeleteCommand = command3;
                                    DB2CommandBuilder.DeriveParameters(adapter.DeleteCommand);
                                } else if (adapter.DeleteCommand.CommandText != dlg.WsCtl.DeleteStmt) {
                                    adapter.DeleteCommand.CommandText = dlg.WsCtl.DeleteStmt;
                                    DB2CommandBuilder.DeriveParameters(adapter.DeleteCommand);
                                }
                            } else {
                                adapter.DeleteCommand.CommandText = "";
                            }
                        } catch {
                        }
                        try {
                            if (dlg.WsCtl.IncludeUpdate) {
                                if (adapter.UpdateCommand == null) {
                                    DB2Command command4 = new DB2Command(dlg.WsCtl.UpdateStmt) {
                                        Connection = adapter.SelectCommand.Connection
                                    };
                                    adapter.UpdateCommand = command4;
                                    DB2CommandBuilder.DeriveParameters(adapter.UpdateCommand);
                                } else if (adapter.UpdateCommand.CommandText != dlg.WsCtl.UpdateStmt) {
                                    adapter.UpdateCommand.CommandText = dlg.WsCtl.UpdateStmt;
                                    DB2CommandBuilder.DeriveParameters(adapter.UpdateCommand);
                                }
                            } else {
                                adapter.UpdateCommand.CommandText = "";
                            }
                        } catch {
                        }
                        // Any exception during regeneration, the replace task or the cache update
                        // is swallowed without a message. The result is true only if the cache
                        // write had already succeeded.
                        try {
                            string str3 = null;
                            // When generateDadx returns false, nothing is sent and the method
                            // returns false without a message.
                            if (DadxUtil.generateDadx(adapter, dlg, out str3)) {
                                // The connection is captured before the replace task so that it
                                // can be reinitialised with it afterwards.
                                DbConnection dbConnectionInst = base.VsConnInst.DbConnectionInst;
                                TaskServerDataAccess me = new TaskServerDataAccess();
                                // The replace task targets the group and connection parsed from
                                // the old TestUrl, while the new description carries the dialog's
                                // current settings.
                                TaskReplaceWebService replaceWebService = me.createTaskReplaceWS(wsName, str3, connName, base.VsConnInst, me, VSServiceProvider.TaskManagerInst);
                                string outputFile = null;
                                replaceWebService.RunSync(out outputFile);
                                // As in deployment, the branch where f.b accepts outputFile is the
                                // failure path. It shows outputFile in the message, logs a
                                // redeploy error and leaves the cache untouched.
                                if (f.b(outputFile)) {
                                    MessageBox.Show(CNLS.loadString("RedeployError") + outputFile, CNLS.loadString("GeneralError"));
                                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("RedeployError"));
                                } else {
                                    // After the replace, the entry under the original name is
                                    // removed, and SaveWebServiceInfo then stores one under the
                                    // dialog's name with the original TestUrl. A service renamed
                                    // in the dialog is therefore cached under its new name but
                                    // keeps the same URL.
                                    base.VsConnInst.InitializeConnection(base.VsConnInst.VsProviderInst, dbConnectionInst);
                                    Model.createMaster().RemoveVSSpecialObject(new VSWebService(base.VsConnInst), webServiceName);
                                    string message = null;
                                    bool noBind = false;
                                    if (SaveWebServiceInfo(base.VsConnInst, dlg, text, out message, out noBind)) {
                                        VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("RedeploySuccess"));
                                        flag = true;
                                        // The WSDL copy is saved as in deployment, with the
                                        // download address derived from the replace task's URL.
                                        if (f.b(dlg.WsCtl.WsdlLocation)) {
                                            try {
                                                bool flag3 = true;
                                                string str6 = dlg.WsCtl.WsNameVal + ".wsdl";
                                                if (!dlg.WsCtl.WsdlLocation.EndsWith(@"\")) {
                                                    str6 = dlg.WsCtl.WsdlLocation + @"\" + str6;
                                                } else {
                                                    str6 = dlg.WsCtl.WsdlLocation + str6;
                                                }
                                                if (File.Exists(str6) && (MessageBox.Show(CNLS.loadString("OverwriteMsg"), CNLS.loadString("DeployIBMWebService"), MessageBoxButtons.YesNo) == DialogResult.No)) {
                                                    flag3 = false;
                                                }
                                                if (flag3) {
                                                    string str7 = null;
                                                    if (DadxUtil.a(replaceWebService.url, out str7) && db2vcxml.f.b(str7)) {
                                                        new WebClient().DownloadFile(str7, str6);
                                                    }
                                                }
                                            } catch {
                                            }
                                        }
                                    }
                                }
                            }
                        } catch {
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Removes the service named webServiceName from the server and from the cache. The cached
        /// XML supplies TestUrl, which getGroupFromUrl splits into the group and connection names
        /// the remove task needs. A cache string f.b rejects, a TestUrl f.b rejects, a task error
        /// or any exception shows a delete error and logs it. True is returned only after the task
        /// succeeds and the cache entry is removed.
        /// </summary>
        public override bool a(string webServiceName) {
            bool flag = false;
            try {
                VSWebService item = new VSWebService(base.VsConnInst);
                string str = Model.createMaster().GetVSSpecialServerObject(item, webServiceName);
                if (db2vcxml.f.b(str)) {
                    XmlDocument document = new XmlDocument();
                    // With XmlResolver set to null, LoadXml does not resolve external resources,
                    // such as a DTD that the cached text refers to.
                    document.XmlResolver = null;
                    document.LoadXml(str);
                    string text = document.DocumentElement.Attributes["TestUrl"].Value;
                    if (db2vcxml.f.b(text)) {
                        string wsName = null;
                        string connName = null;
                        IBMWSUtils.getGroupFromUrl(text, out wsName, out connName);
                        DbConnection dbConnectionInst = base.VsConnInst.DbConnectionInst;
                        TaskServerDataAccess me = new TaskServerDataAccess();
                        TaskRemoveWebService removeWebService = me.createTaskRemoveWS(wsName, connName, base.VsConnInst, me, VSServiceProvider.TaskManagerInst);
                        string outputFile = null;
                        removeWebService.RunSync(out outputFile);
                        // On the failure branch, the cache entry is kept, so the service still
                        // appears and removal can be tried again.
                        if (f.b(outputFile)) {
                            MessageBox.Show(CNLS.loadString("DeleteError") + outputFile, CNLS.loadString("GeneralError"));
                            VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteError"));
                        } else {
                            // The connection is reinitialised with the object captured before the
                            // task, then the cache entry under the requested name is removed.
                            base.VsConnInst.InitializeConnection(base.VsConnInst.VsProviderInst, dbConnectionInst);
                            Model.createMaster().RemoveVSSpecialObject(new VSWebService(base.VsConnInst), webServiceName);
                            VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteSuccess"));
                            flag = true;
                        }
                    } else {
                        MessageBox.Show(CNLS.loadString("DeleteError"), CNLS.loadString("GeneralError"));
                        VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteError"));
                    }
                } else {
                    MessageBox.Show(CNLS.loadString("DeleteError"), CNLS.loadString("GeneralError"));
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteError"));
                }
            } catch {
                MessageBox.Show(CNLS.loadString("DeleteError"), CNLS.loadString("GeneralError"));
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DeleteError"));
            }
            return flag;
        }

        /// <summary>
        /// Writes the dialog's settings as one cache entry. The root WebService element carries
        /// name, TestUrl, WSDL_Location and Description attributes, with SELECT, INSERT, DELETE and
        /// UPDATE children that each hold a Description and an Include flag. message and noBind are
        /// always returned as null and false. Returns true only when f.b accepts the result of
        /// SetVSSpecialServerObjects; any exception yields false.
        /// </summary>
        public static bool SaveWebServiceInfo(VSConnection connection, IBMWebServiceDlg dlg, string testUrl, out string message, out bool noBind) {
            bool flag = false;
            noBind = false;
            message = null;
            try {
                XmlDocument document = new XmlDocument();
                // Element names come from enum names, so b finds the same children by calling
                // ToString on the same DACommandTypes values.
                XmlNode newChild = document.CreateElement(ObjectType.WebService.ToString());
                document.AppendChild(newChild);
                XmlAttribute attribute = document.CreateAttribute("name");
                attribute.Value = dlg.WsCtl.WsNameVal;
                newChild.Attributes.Append(attribute);
                attribute = document.CreateAttribute("TestUrl");
                attribute.Value = testUrl;
                newChild.Attributes.Append(attribute);
                attribute = document.CreateAttribute("WSDL_Location");
                attribute.Value = dlg.WsCtl.WsdlLocation;
                newChild.Attributes.Append(attribute);
                attribute = document.CreateAttribute("Description");
                attribute.Value = dlg.WsCtl.WsdlDescr;
                newChild.Attributes.Append(attribute);
                newChild = document.CreateElement(DACommandTypes.SELECT.ToString());
                attribute = document.CreateAttribute("Description");
                attribute.Value = dlg.WsCtl.SelectStmtDescr;
                newChild.Attributes.Append(attribute);
                attribute = document.CreateAttribute("IncludeSelect");
                // bool.ToString writes True or False, which b reads back with Convert.ToBoolean.
                attribute.Value = dlg.WsCtl.IncudeSelect.ToString();
                newChild.Attributes.Append(attribute);
                document.DocumentElement.AppendChild(newChild);
                // Statement text becomes the child's inner text only when the statement is
                // included and f.b accepts it. An excluded statement keeps its description and
                // flag but has empty text, and b then refills the dialog with that empty text.
                if (dlg.WsCtl.IncudeSelect && db2vcxml.f.b(dlg.WsCtl.SelectStmt)) {
                    newChild.InnerText = dlg.WsCtl.SelectStmt;
                }
                newChild = document.CreateElement(DACommandTypes.INSERT.ToString());
                attribute = document.CreateAttribute("Description");
                attribute.Value = dlg.WsCtl.InsertStmtDescr;
                newChild.Attributes.Append(attribute);
                attribute = document.CreateAttribute("IncludeInsert");
                attribute.Value = dlg.WsCtl.IncludeInsert.ToString();
                newChild.Attributes.Append(attribute);
                document.DocumentElement.AppendChild(newChild);
                if (dlg.WsCtl.IncludeInsert && db2vcxml.f.b(dlg.WsCtl.InsertStmt)) {
                    newChild.InnerText = dlg.WsCtl.InsertStmt;
                }
                newChild = document.CreateElement(DACommandTypes.DELETE.ToString());
                attribute = document.CreateAttribute("Description");
                attribute.Value = dlg.WsCtl.DeleteStmtDescr;
                newChild.Attributes.Append(attribute);
                attribute = document.CreateAttribute("IncludeDelete");
                attribute.Value = dlg.WsCtl.IncludeDelete.ToString();
                newChild.Attributes.Append(attribute);
                document.DocumentElement.AppendChild(newChild);
                if (dlg.WsCtl.IncludeDelete && db2vcxml.f.b(dlg.WsCtl.DeleteStmt)) {
                    newChild.InnerText = dlg.WsCtl.DeleteStmt;
                }
                newChild = document.CreateElement(DACommandTypes.UPDATE.ToString());
                attribute = document.CreateAttribute("Description");
                attribute.Value = dlg.WsCtl.UpdateStmtDescr;
                newChild.Attributes.Append(attribute);
                attribute = document.CreateAttribute("IncludeUpdate");
                attribute.Value = dlg.WsCtl.IncludeUpdate.ToString();
                newChild.Attributes.Append(attribute);
                document.DocumentElement.AppendChild(newChild);
                if (dlg.WsCtl.IncludeUpdate && db2vcxml.f.b(dlg.WsCtl.UpdateStmt)) {
                    newChild.InnerText = dlg.WsCtl.UpdateStmt;
                }
                VSWebService service = new VSWebService(connection);
                XmlDocument domInstance = Model.createMaster().DomInstance;
                // Any entry under the dialog's name is removed before the new XML is stored, so
                // this method can be used both for a first save and for rewriting an existing
                // entry.
                Model.createMaster().RemoveVSSpecialObject(service, dlg.WsCtl.WsNameVal);
                string result = Model.createMaster().SetVSSpecialServerObjects(service, document.OuterXml);
                if (db2vcxml.f.b(result)) {
                    flag = true;
                }
            } catch (Exception) {
                flag = false;
            }
            return flag;
        }
    }
}
