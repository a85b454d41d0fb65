/*
 * Turns a DB2 command into generated ASP.NET web service code inside a Visual Studio web site
 * project. The two deploy methods pick the first web service project, wrap the passed command in a
 * DB2DataAdapter, settle the statement text and a missing password, and choose a C# or Visual
 * Basic CodeDom provider from the files under App_Code. generateWebMethod and generateMethod then
 * build one class through codeGenSelect, codeGenIUD or codeGenMethod, write it with an .asmx page,
 * a .resx and Web.config, and add each file to the project. The static language field, set by the
 * generate methods, steers literal syntax in the code-gen helpers.
 */
namespace IBM.Data.Tools.WebService.DB2
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Windows.Forms;
    using System.IO;
    using IBM.Data.DB2;
    using Microsoft.VisualStudio.Data;
    using IBM.Data.Tools.Provider.Package.Common;
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.WebService.Common;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Task.Common;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using EnvDTE;
    using System.CodeDom;
    using System.CodeDom.Compiler;

    class DB2MSWebService : MSWebService
    {
        /// <summary>
        /// Holds the lang value last passed to generateMethod or generateWebMethod. codeGenIUD,
        /// codeGenMethod and codeGenSelect compare it to "CSharp", ignoring case, to choose between
        /// a verbatim C# string literal and a plain one, and the Web.config rewrite reads it too.
        /// Being static, it is one value shared by all instances, so the helpers see whatever the
        /// most recent generate call stored. A helper called before any generate call sees null,
        /// which compares unequal to "CSharp" and yields the non-C# form.
        /// </summary>
        static string language;
        /// <summary>
        /// Reports the first project from Utilities.GetTheListOfWebServiceProjects through the
        /// three out parameters and returns true. The default project the utility also returns is
        /// not consulted, so with several web service projects the first list entry wins. It
        /// returns false, without showing anything itself, when the utility call fails, the list is
        /// null or empty, or any step throws; in that last case proj may already be set even though
        /// false comes back.
        /// </summary>
        public bool getSelectedProjectInfo(out string selectedProjectName, out string selectedProjectFullName, out Project proj)
        {
            selectedProjectName = null;
            selectedProjectFullName = null;
            proj = null;
            try
            {
                ArrayList projList = null;
                string defaultProj = null;
                if (Utilities.GetTheListOfWebServiceProjects(out projList, out defaultProj) == false)
                {
                    return false;
                }

                if (projList != null && projList.Count > 0)
                {
                    // The loop returns on its first pass, so it only takes element zero; an
                    // element that is not a Project makes the implicit cast throw, and the catch
                    // below turns that into false.
                    foreach (Project project in projList)
                    {
                        proj = project;
                        selectedProjectFullName = proj.FullName;
                        selectedProjectName = proj.Name;
                        return true;
                    }
                }
                return false;
            }
            catch // ignore the exception
            {
                return false;
            }
        }
        /// <summary>
        /// Passes the Visual Studio connection to MSWebService; the deploy methods later hand
        /// VsConnInst to MSWebServiceDlg.
        /// </summary>
        public DB2MSWebService(VSConnection vsConn): base(vsConn)
        {
            
        }
        /// <summary>
        /// Generates a single Shred web method for a DB2 command, passing xsrschema and xsrname
        /// through to codeGenMethod, where they become literal parameter values. The object name is
        /// made file-friendly, the project chosen, the select text and password settled and the
        /// language detected before generateMethod writes the files. MSWebServiceDlg is configured
        /// here but ShowDialog is not called on it in this method, so the name and statement read
        /// back from it are the values set just before. Returns true only when generateMethod
        /// succeeds; a missing project shows a message and returns false, and any exception also
        /// yields false.
        /// </summary>
        public override bool DeployXSRWebService(string schemaName, string objectName, DbCommand cmd, string xsrschema,string xsrname)
        {
            bool bDeploy = false;

            try
            {
                // Only objectName is adjusted before joining; schemaName enters daName as passed,
                // and the joined asmxName is adjusted again afterwards.
                FileUtil.fixNameToFileFriendlyCodeGen(ref objectName);

                // For schema "ADMIN" and object "ORDERS" this gives "ADMIN_ORDERS". daName is the
                // fallback file name in generateMethod and, in generateWebMethod, the name of the
                // generated namespace.
                string daName = schemaName + "_" + objectName;
                string asmxName = daName;
                FileUtil.fixNameToFileFriendlyCodeGen(ref asmxName);

                Project proj = null;
                string selectedProjectName = null;
                string selectedProjectFullName = null;

                bDeploy = getSelectedProjectInfo(out selectedProjectName, out selectedProjectFullName, out proj);
                if (bDeploy == false)
                {
                    MessageBox.Show(CNLS.loadString("OpenWebSiteMessage"), CNLS.loadString("ErrorMsgWSTitle"));
                    return bDeploy;
                }

                // If cmd is not a DB2Command, db2cmd is null and the adapter construction or the
                // first use of its SelectCommand below throws, which the outer catch turns into a
                // false result.
                DB2Command db2cmd = cmd as DB2Command;
                DB2DataAdapter db2DataAdapter = new DB2DataAdapter(db2cmd);
                DB2CommandBuilder commandBuilder = new DB2CommandBuilder(db2DataAdapter);

                MSWebServiceDlg msDlg = new MSWebServiceDlg(VsConnInst);

                msDlg.SelectedProject = selectedProjectFullName;

                msDlg.WsNameVal = asmxName;
                // The dialog's select statement is seeded with the current command text, so the
                // comparison further down only rewrites the command when the two differ.
                msDlg.SelectStmt = db2DataAdapter.SelectCommand.CommandText ;

                msDlg.IncudeSelect = true;
                //Derive parameters for the select command
                try
                {
                    // Fills the select command's parameter collection from the database; a failure
                    // is ignored and generation continues with whatever parameters the command
                    // holds at that point.
                    DB2CommandBuilder.DeriveParameters(db2DataAdapter.SelectCommand);
                }
                catch { }

                asmxName = msDlg.WsNameVal;

                // The connection string is parsed so individual keys can be tested, and a separate
                // DB2Connection with the same string is given to the password prompt, leaving the
                // command's own connection untouched unless the prompt succeeds.
                DB2ConnectionStringBuilder db2connStrBuilder = new DB2ConnectionStringBuilder(db2DataAdapter.SelectCommand.Connection.ConnectionString);
                DB2Connection db2Connection = new DB2Connection();
                db2Connection.ConnectionString = db2connStrBuilder.ConnectionString;
                CodegenPromptDlg connectDbDlg;

                //UID is present but password is not.
                try
                {
                    // The prompt appears only when both the "userid" and "user id" entries are
                    // non-empty and the password entry is missing or empty. Any exception in this
                    // block, including one from the key lookups, shows the IncorrectPwd message,
                    // and deployment then carries on with the existing connection.
                    if( db2connStrBuilder["userid"] != null && db2connStrBuilder["userid"].ToString().Length != 0 
                        && db2connStrBuilder["user id"] != null && db2connStrBuilder["user id"].ToString().Length != 0 )
                        if (db2connStrBuilder["password"] == null || db2connStrBuilder["password"].ToString().Equals(""))
                        {
                            // Ask for password.
                            connectDbDlg = new CodegenPromptDlg(db2Connection);
                            connectDbDlg.UserID = db2connStrBuilder["user id"].ToString();
                            // On OK the select command switches to the connection the dialog
                            // produced; on any other result it keeps the original connection
                            // without a password.
                            if (DialogResult.OK == connectDbDlg.ShowDialog())
                            {
                                // succeeded with ID and password
                                db2DataAdapter.SelectCommand.Connection = (DB2Connection)connectDbDlg.DbConn;
                            }
                        }
                }
                catch   
                {
                    MessageBox.Show(CNLS.loadString("IncorrectPwd"), CNLS.loadString("ErrorMsgWSTitle"));
                }

                try
                {
                    // An edited statement replaces the command text and its parameters are derived
                    // again; if the select is excluded its text is emptied, and the generate
                    // methods then skip the select method because they require valid text.
                    // Exceptions here are ignored.
                    if (msDlg.IncudeSelect == true)
                    {
                        if (db2DataAdapter.SelectCommand.CommandText != msDlg.SelectStmt)
                        {
                            db2DataAdapter.SelectCommand.CommandText = msDlg.SelectStmt;
                            //Derive parameters for the select command
                            DB2CommandBuilder.DeriveParameters(db2DataAdapter.SelectCommand);
                        }
                    }
                    else
                    {
                        db2DataAdapter.SelectCommand.CommandText = "";
                    }
                }
                catch { }

                // GetProjectTypeFromItem decides the language from App_Code file names. When it
                // returns null or any other value, cp stays null and generateMethod returns false
                // straight away, so nothing is written.
                CodeDomProvider cp = null;
                string lang = null;
                lang = GetProjectTypeFromItem(proj.ProjectItems);
                if (String.Compare(lang, "CSharp") == 0)
                {
                    cp = new Microsoft.CSharp.CSharpCodeProvider();
                }
                else if (String.Compare(lang, "Visual Basic") == 0)
                {
                    cp = new Microsoft.VisualBasic.VBCodeProvider();
                }

                // generateMethod both builds the code and writes every file; its result becomes
                // this method's result.
                bDeploy = generateMethod(daName, db2DataAdapter, cp, proj, selectedProjectFullName, lang, asmxName, xsrschema, xsrname);
                if (bDeploy==false)
                    return bDeploy;
                
                bDeploy = true;
            }
            catch { }

            return bDeploy;
        }

        /// <summary>
        /// Generates a web service class with Select, Insert, Update and Delete methods for a DB2
        /// command. A command builder proposes the three modifying statements from the select, the
        /// statements, service name and AJAX option pass through MSWebServiceDlg, and a missing
        /// password is prompted for before generateWebMethod writes the files. Cancelling the
        /// dialog returns false before anything is written; any exception also yields false.
        /// </summary>
        public override bool DeployMSWebService(string schemaName, string objectName, DbCommand cmd)
        {
            bool bDeploy = false;

            try
            {
                // Both names are adjusted here, unlike in DeployXSRWebService, so daName and the
                // default service name are built from adjusted parts.
                FileUtil.fixNameToFileFriendlyCodeGen(ref objectName);
                FileUtil.fixNameToFileFriendlyCodeGen(ref schemaName);

                string daName = schemaName + "_" + objectName;
                string asmxName = daName;
                FileUtil.fixNameToFileFriendlyCodeGen(ref asmxName);

                Project proj = null;
                string selectedProjectName = null;
                string selectedProjectFullName = null;

                bDeploy = getSelectedProjectInfo(out selectedProjectName, out selectedProjectFullName, out proj);
                if (bDeploy == false)
                {
                    MessageBox.Show(CNLS.loadString("OpenWebSiteMessage"), CNLS.loadString("ErrorMsgWSTitle"));
                    return bDeploy;
                }

                DB2Command db2cmd = cmd as DB2Command;
                DB2DataAdapter db2DataAdapter = new DB2DataAdapter(db2cmd);
                DB2CommandBuilder commandBuilder = new DB2CommandBuilder(db2DataAdapter);
                // Double quotes around identifiers make the generated INSERT, UPDATE and DELETE
                // statements quote table and column names.
                commandBuilder.QuotePrefix = "\"";
                commandBuilder.QuoteSuffix = "\"";

                MSWebServiceDlg msDlg = new MSWebServiceDlg(VsConnInst);

                msDlg.SelectedProject = selectedProjectFullName;
                
                msDlg.WsNameVal = asmxName;
                msDlg.SelectStmt = db2DataAdapter.SelectCommand.CommandText;

                msDlg.IncudeSelect = true;

                try
                {
                    // Passing true makes the builder name parameters after columns. Each of the
                    // three statements is tried separately: when the builder cannot produce one,
                    // the exception is swallowed, that adapter command stays null and the dialog's
                    // statement and include flag for it are left as they were.
                    db2DataAdapter.DeleteCommand = commandBuilder.GetDeleteCommand(true);
                    msDlg.DeleteStmt = db2DataAdapter.DeleteCommand.CommandText;
                    msDlg.IncludeDelete = true;

                }
                catch { }

                try
                {
                    db2DataAdapter.InsertCommand = commandBuilder.GetInsertCommand(true);
                    msDlg.InsertStmt = db2DataAdapter.InsertCommand.CommandText;
                    msDlg.IncludeInsert = true;
                }
                catch { }

                try
                {
                    db2DataAdapter.UpdateCommand = commandBuilder.GetUpdateCommand(true); 
                    msDlg.UpdateStmt = db2DataAdapter.UpdateCommand.CommandText;
                    msDlg.IncludeUpdate = true;
                }
                catch { }

                //Derive parameters for the select command
                try
                {
                    DB2CommandBuilder.DeriveParameters(db2DataAdapter.SelectCommand);
                }
                catch { }

                // Only Cancel aborts; any other dialog result goes on with the values the dialog
                // now holds.
                DialogResult result = msDlg.ShowDialog();
                if (result == DialogResult.Cancel)
                {
                    return bDeploy;
                }

                asmxName = msDlg.WsNameVal;

                //Get the connection string
                DB2ConnectionStringBuilder connStrBuilder = new DB2ConnectionStringBuilder(db2DataAdapter.SelectCommand.Connection.ConnectionString);
                // As in DeployXSRWebService, the prompt works on a separate connection built from
                // the same string.
                DB2Connection db2Connection = new DB2Connection();
                db2Connection.ConnectionString = connStrBuilder.ConnectionString;
                CodegenPromptDlg dlg;

                //UID is present but password is not.
                try
                {
                    // Same prompt condition as in DeployXSRWebService: both user-id entries set,
                    // password missing or empty.
                    if( connStrBuilder["userid"] != null && connStrBuilder["userid"].ToString().Length != 0 
                        && connStrBuilder["user id"] != null && connStrBuilder["user id"].ToString().Length != 0 )
                        if (connStrBuilder["password"] == null || connStrBuilder["password"].ToString().Equals(""))
                        {
                            // Ask for password.
                            dlg = new CodegenPromptDlg(db2Connection);
                            dlg.UserID = connStrBuilder["user id"].ToString();
                            if (DialogResult.OK == dlg.ShowDialog())
                            {
                                // succeeded with ID and password
                                db2DataAdapter.SelectCommand.Connection = (DB2Connection)dlg.DbConn;
                                // The builder's commands, made before the prompt, get it too.
                                foreach (DB2Command builtCommand in new DB2Command[] { db2DataAdapter.InsertCommand, db2DataAdapter.DeleteCommand, db2DataAdapter.UpdateCommand })
                                {
                                    // A statement the builder could not produce is still null here
                                    // and is skipped.
                                    if (builtCommand != null)
                                        builtCommand.Connection = (DB2Connection)dlg.DbConn;
                                }
                            }
                        }
                }
                catch { MessageBox.Show(CNLS.loadString("IncorrectPwd"), CNLS.loadString("ErrorMsgWSTitle")); }

                //Select Command
                try
                {
                    // Same select handling as in DeployXSRWebService, but here SelectStmt may hold
                    // text the user edited in the dialog.
                    if (msDlg.IncudeSelect == true)
                    {
                        if (db2DataAdapter.SelectCommand.CommandText != msDlg.SelectStmt)
                        {
                            db2DataAdapter.SelectCommand.CommandText = msDlg.SelectStmt;
                            DB2CommandBuilder.DeriveParameters(db2DataAdapter.SelectCommand);
                        }
                    }
                    else
                    {
                        db2DataAdapter.SelectCommand.CommandText = "";
                    }
                }
                catch { }

                //Insert Command
                try
                {
                    // For an included insert, a statement the builder could not produce gets a new
                    // command from the dialog text, and an edited statement replaces the old text;
                    // parameters are derived in both cases. For an excluded insert the text is
                    // emptied; when InsertCommand is null that assignment throws, the catch
                    // swallows it and the command stays null. Either an empty text or a null
                    // command makes generateWebMethod leave out the Insert method.
                    if (msDlg.IncludeInsert == true)
                    {
                        if (db2DataAdapter.InsertCommand == null)
                        {
                            DB2Command newCommand = new DB2Command(msDlg.InsertStmt);
                            // Sharing the select command's connection means a password obtained
                            // from the prompt also applies to the new command.
                            newCommand.Connection = db2DataAdapter.SelectCommand.Connection;
                            db2DataAdapter.InsertCommand = newCommand;
                            DB2CommandBuilder.DeriveParameters(db2DataAdapter.InsertCommand);
                        }
                        else if (db2DataAdapter.InsertCommand.CommandText != msDlg.InsertStmt)
                        {
                            db2DataAdapter.InsertCommand.CommandText = msDlg.InsertStmt;
                            DB2CommandBuilder.DeriveParameters(db2DataAdapter.InsertCommand);
                        }
                    }
                    else
                    {
                        db2DataAdapter.InsertCommand.CommandText = "";
                    }
                }
                catch { }

                //Delete Command
                try
                {
                    // Same three cases as for the insert: a new command from the dialog when the
                    // builder produced none, new text when edited, empty or null when excluded.
                    if (msDlg.IncludeDelete == true)
                    {
                        if (db2DataAdapter.DeleteCommand == null)
                        {
                            DB2Command newCommand = new DB2Command(msDlg.DeleteStmt);
                            newCommand.Connection = db2DataAdapter.SelectCommand.Connection;
                            db2DataAdapter.DeleteCommand = newCommand;
                            DB2CommandBuilder.DeriveParameters(db2DataAdapter.DeleteCommand);
                        }
                        else if (db2DataAdapter.DeleteCommand.CommandText != msDlg.DeleteStmt)
                        {
                            db2DataAdapter.DeleteCommand.CommandText = msDlg.DeleteStmt;
                            DB2CommandBuilder.DeriveParameters(db2DataAdapter.DeleteCommand);
                        }
                    }
                    else
                    {
                        db2DataAdapter.DeleteCommand.CommandText = "";
                    }
                }
                catch { }

                //Update Command
                try
                {
                    // Update follows the same rules; whatever text survives is what codeGenIUD
                    // later embeds in the generated Update method.
                    if (msDlg.IncludeUpdate == true)
                    {
                        if (db2DataAdapter.UpdateCommand == null)
                        {
                            DB2Command newCommand = new DB2Command(msDlg.UpdateStmt);
                            newCommand.Connection = db2DataAdapter.SelectCommand.Connection;
                            db2DataAdapter.UpdateCommand = newCommand;
                            DB2CommandBuilder.DeriveParameters(db2DataAdapter.UpdateCommand);
                        }
                        else if (db2DataAdapter.UpdateCommand.CommandText != msDlg.UpdateStmt)
                        {
                            db2DataAdapter.UpdateCommand.CommandText = msDlg.UpdateStmt;
                            DB2CommandBuilder.DeriveParameters(db2DataAdapter.UpdateCommand);
                        }
                    }
                    else
                    {
                        db2DataAdapter.UpdateCommand.CommandText = "";
                    }
                }
                catch { }

                // Language detection as in DeployXSRWebService; a null provider makes
                // generateWebMethod return false.
                CodeDomProvider cp = null;
                string lang = null;
                lang = GetProjectTypeFromItem(proj.ProjectItems);
                if (String.Compare(lang, "CSharp") == 0)
                {
                    cp = new Microsoft.CSharp.CSharpCodeProvider();
                }
                else if (String.Compare(lang, "Visual Basic") == 0)
                {
                    cp = new Microsoft.VisualBasic.VBCodeProvider();
                }
                bool bajax = false;
                // IncludeAjax decides whether System.Web.Script.Services is imported into the
                // generated file and whether codeGenSelect adds the ScriptService attribute to the
                // class.
                bajax = msDlg.IncludeAjax;

                // daName names the generated namespace, and asmxName names the class and the
                // files.
                bDeploy = generateWebMethod(daName, db2DataAdapter, cp, proj, selectedProjectFullName, lang, asmxName,bajax);
                if (bDeploy == false)
                    return bDeploy;
                
                bDeploy = true;
            }
            catch { }

            return bDeploy;
        }

        /// <summary>
        /// Looks for a top-level project item named exactly "App_Code" and classifies its direct
        /// children by substring: a child whose name contains ".cs" gives "CSharp", one containing
        /// ".vb" gives "Visual Basic". The ".cs" test runs first for each child, so the first
        /// matching child decides, and a name such as "Theme.css" also counts as a ".cs" match.
        /// Without an App_Code item or a matching child the result is null.
        /// </summary>
        private string GetProjectTypeFromItem(ProjectItems projitems)
        {
            string lang = null;
            foreach(ProjectItem item in projitems )
            {
                if(item.Name == "App_Code")
                {
                    foreach( ProjectItem item1 in item.ProjectItems )
                    {
                        int retcode = item1.Name.IndexOf(".cs");
                        if (retcode != -1)
                        {
                            lang = "CSharp";
                            // break ends only the scan of this App_Code item's children; the outer
                            // loop continues over the remaining top-level items before lang is
                            // returned.
                            break;
                        }
                       
                        retcode = item1.Name.IndexOf(".vb");
                        
                        if (retcode != -1)
                        {
                            lang = "Visual Basic";
                            // A ".vb" match returns at once, without finishing either loop.
                            return lang;
                        }
                    }
                }
            }
            return lang;


        }
        /// <summary>
        /// Builds the XML_DECOMPOSEDOCUMENT namespace holding one class whose Shred method comes
        /// from codeGenMethod, writes it under App_Code next to an .asmx page, its .resx and
        /// Web.config, adds those files to proj and opens the code file. The static language field
        /// is set before anything else, so codeGenMethod sees lang. Returns false for a null
        /// adapter or provider, when no directory can be taken from projectName or the .asmx path,
        /// when the user declines to overwrite an existing code file, or on any exception; true
        /// only once the code file has been opened.
        /// </summary>
        public static bool generateMethod( string daName, DB2DataAdapter daInst, CodeDomProvider cp, Project proj,
                                  string projectName, string lang, string fileName, string xsrschema, string xsrname)
        {
            bool ret = false;
            language = lang;

            try
            {
                if (daInst == null || cp == null)
                    return ret;

                System.CodeDom.CodeNamespace generatedns = new System.CodeDom.CodeNamespace("XML_DECOMPOSEDOCUMENT");
                string wsFileName = null;
                bool isWebService = false;

                // find the web service name
                foreach (ProjectItem item in proj.ProjectItems)
                {
                    // Only top-level items are searched; the first whose name contains ".asmx"
                    // marks the project as a web service project and supplies the path used below
                    // when projectName has no backslash. isWebService also controls the WebMethod
                    // attribute and the web-related using directives.
                    int retcode = item.Name.IndexOf(".asmx");

                    if (retcode != -1)
                    {
                        isWebService = true;
                        wsFileName = item.get_FileNames(0);
                        break;
                    }
                }

                cp.CreateCompiler();
                // Only the generator is used; it writes both the using snippets and the namespace
                // to the same stream.
                ICodeGenerator newGenerator = cp.CreateGenerator();

                // Generated code gets blank lines between members, a three-space indent and C
                // bracing, which puts opening braces on their own lines.
                CodeGeneratorOptions opts = new CodeGeneratorOptions();
                opts.BlankLinesBetweenMembers = true;
                opts.IndentString = "   ";
                opts.BracingStyle = "C";

                // Code generation logic for generating method stubs and custom classes
                CodeTypeDeclaration generatedClass = new CodeTypeDeclaration(fileName);
                // The class starts out named after fileName, but codeGenMethod renames it to
                // XML_DECOMPOSEDOCUMENT, and the .asmx page below is written with that name.
                generatedClass.IsClass = true;

                // The Shred method is added only for a select command with valid text; otherwise
                // the class stays empty but is still added to the namespace and written out, since
                // generatedClass is not set to null anywhere here.
                if (daInst.SelectCommand != null && StringUtil.bIsStringValid(daInst.SelectCommand.CommandText))
                {
                    codeGenMethod(daInst, daName, isWebService, ref generatedClass, xsrschema, xsrname);
                }

                // The class has already been named by this point, so this fallback only affects
                // the file names.
                if (!StringUtil.bIsStringValid(fileName))
                    fileName = daName;

                if (generatedClass != null)
                {
                    generatedns.Types.Add(generatedClass);
                }
                if (generatedns.Types.Count != 0)
                {
                    // Write the code to a file!
                    String fp = null;
                    String filepath = null;
                    String webconfigpath = null;
                    // The directory comes from projectName up to its last backslash. A projectName
                    // without one falls back to the .asmx item's path; if the project has no .asmx
                    // item, wsFileName is null, the call throws and the catch returns false. If
                    // neither path has a backslash, nothing is written and false is returned.
                    int index = projectName.LastIndexOf("\\");

                    if (index == -1)
                    {
                        index = wsFileName.LastIndexOf("\\");

                        if (index != -1)
                            projectName = wsFileName;
                    }

                    if (index != -1)
                    {
                        fp = projectName.Substring(0, index);

                        // A lang matching neither name would leave fp as the bare directory; the
                        // callers in this class only pass a non-null provider together with
                        // "CSharp" or "Visual Basic".
                        if (string.Compare(lang, "CSharp", true) == 0)
                            fp = fp + "\\App_Code\\" + fileName + ".cs";
                        else if (string.Compare(lang, "Visual Basic", true) == 0)
                            fp = fp + "\\App_Code\\" + fileName + ".vb";

                        // The service page and Web.config go in the site root, and the code file
                        // goes under App_Code. For example, "C:\Sites\Shop\x" with fileName
                        // "ADMIN_ORDERS" gives "C:\Sites\Shop\App_Code\ADMIN_ORDERS.cs" and
                        // "C:\Sites\Shop\ADMIN_ORDERS.asmx".
                        filepath = projectName.Substring(0, index) + "\\" + fileName + ".asmx";
                        webconfigpath = projectName.Substring(0, index) + "\\Web.config";

                        // Declining the overwrite prompt skips every write, including the .asmx
                        // page and Web.config, and the method returns false.
                        bool OverWrite = true;
                        if (File.Exists(fp))
                        {
                            DialogResult dres = MessageBox.Show(CNLS.loadString("OverwriteMsg"), CNLS.loadString("GenerateWebMethods"), MessageBoxButtons.YesNo);
                            if (dres == DialogResult.No)
                                OverWrite = false;
                        }

                        if (OverWrite)
                        {
                            // File.CreateText replaces an existing file and throws if the App_Code
                            // directory does not exist, which ends in a false result.
                            StreamWriter outputFile = File.CreateText(fp);

                            // C# using directives are written as raw snippet compile units ahead
                            // of the namespace, each with default options; Visual Basic gets the
                            // same namespaces through the namespace's Imports collection, which
                            // the generator emits with the namespace. Here
                            // System.Web.Script.Services is included whenever the project is a web
                            // service project.
                            if (String.Compare(lang, "CSharp", true) == 0)
                            {
                                CodeSnippetCompileUnit snippet = new CodeSnippetCompileUnit("using System;");
                                CodeGeneratorOptions dummyOpts = new CodeGeneratorOptions();
                                newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                snippet = new CodeSnippetCompileUnit("using System.Data;");
                                newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                if (isWebService == true)
                                {
                                    snippet = new CodeSnippetCompileUnit("using System.Web.Services;");
                                    newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                    snippet = new CodeSnippetCompileUnit("using System.Web.Services.Protocols;");
                                    newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                    snippet = new CodeSnippetCompileUnit("using System.Web;");
                                    newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);
                                    snippet = new CodeSnippetCompileUnit("using System.Web.Script.Services;");
                                    newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);
                                }

                                snippet = new CodeSnippetCompileUnit("using IBM.Data.DB2;");
                                newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                snippet = new CodeSnippetCompileUnit("using System.Data.Common;");
                                newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);
                            }
                            else
                            {
                                generatedns.Imports.Add(new CodeNamespaceImport("System"));
                                generatedns.Imports.Add(new CodeNamespaceImport("System.Data"));

                                if (isWebService == true)
                                {
                                    generatedns.Imports.Add(new CodeNamespaceImport("System.Web.Services"));

                                    generatedns.Imports.Add(new CodeNamespaceImport("System.Web.Services.Protocols"));

                                    generatedns.Imports.Add(new CodeNamespaceImport("System.Web"));
                                    generatedns.Imports.Add(new CodeNamespaceImport("System.Web.Script.Services"));
                                }

                                generatedns.Imports.Add(new CodeNamespaceImport("IBM.Data.DB2"));

                                generatedns.Imports.Add(new CodeNamespaceImport("System.Data.Common"));
                            }

                            // The namespace goes to the same writer after the directives; closing
                            // flushes the writer so the file is complete on disk before
                            // AddFromFile.
                            newGenerator.GenerateCodeFromNamespace(generatedns, outputFile, opts);
                            outputFile.Close();

                            proj.ProjectItems.AddFromFile(fp);

                            if (StringUtil.bIsStringValid(filepath))
                            {
                                outputFile = File.CreateText(filepath);
                                if (String.Compare(lang, "CSharp", true) == 0)
                                {
                                    // The two trailing arguments are the namespace and class name
                                    // the code file declares, both XML_DECOMPOSEDOCUMENT here; the
                                    // Visual Basic template takes one argument fewer, with no file
                                    // extension.
                                    outputFile.Write(String.Format(WebServiceUtil.asmx, "c#", fileName, "cs", "XML_DECOMPOSEDOCUMENT", "XML_DECOMPOSEDOCUMENT"));
                                }
                                else
                                {
                                    outputFile.Write(String.Format(WebServiceUtil.asmxVb, "vb", fileName, "XML_DECOMPOSEDOCUMENT", "XML_DECOMPOSEDOCUMENT"));
                                }
                                outputFile.Flush();
                                outputFile.Close();

                                // .resx file
                                outputFile = File.CreateText(filepath + ".resx");
                                outputFile.Write(WebServiceUtil.asmxResx);
                                outputFile.Flush();
                                outputFile.Close();
                            }
                            // Unlike the writes above, this AddFromFile sits outside the filepath
                            // check.
                            proj.ProjectItems.AddFromFile(filepath);

                            // An absent Web.config gets the webConfig template. An existing one is
                            // deleted and rewritten in full, from webConfig1 for C# and webConfig
                            // otherwise, so none of its previous contents survive.
                            if (!File.Exists(webconfigpath))
                            {
                                // .web.config file
                                outputFile = File.CreateText(webconfigpath);
                                outputFile.Write(String.Format(WebServiceUtil.webConfig));
                                outputFile.Flush();
                                outputFile.Close();
                            }
                            else
                            {
                                File.Delete(webconfigpath);
                                // .web.config file
                                outputFile = File.CreateText(webconfigpath);
                                if (String.Compare("CSharp", language, true) == 0)
                                {
                                    outputFile.Write(String.Format(WebServiceUtil.webConfig1));
                                }
                                else
                                {
                                    outputFile.Write(String.Format(WebServiceUtil.webConfig));
                                }
                                outputFile.Flush();
                                outputFile.Close();
                            }

                            proj.ProjectItems.AddFromFile(webconfigpath);

                            // Opens the generated code file in the editor through the DTE; ret
                            // becomes true only after this call returns.
                            VSServiceProvider.DteInst.ItemOperations.OpenFile(fp, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
                            ret = true;
                        }
                    }
                }
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Same file-writing flow as generateMethod, but the namespace is named daName, the class
        /// keeps fileName, and the class receives Select, Insert, Update and Delete methods
        /// according to which adapter commands are present with valid text. bajax decides whether
        /// System.Web.Script.Services is imported and whether codeGenSelect adds the ScriptService
        /// attribute. Returns false in the same cases as generateMethod.
        /// </summary>
        public static bool generateWebMethod(string daName, DB2DataAdapter daInst, CodeDomProvider cp, Project proj,
                                  string projectName, string lang, string fileName,bool bajax)
        {
            bool ret = false;
            language = lang;

            try
            {
                if (daInst == null || cp == null)
                    return ret;

                System.CodeDom.CodeNamespace generatedns = new System.CodeDom.CodeNamespace(daName);

                string wsFileName = null;
                bool isWebService = false;

                // find the web service name
                foreach (ProjectItem item in proj.ProjectItems)
                {
                    int retcode = item.Name.IndexOf(".asmx");

                    if (retcode != -1)
                    {
                        isWebService = true;
                        wsFileName = item.get_FileNames(0);
                        break;
                    }
                }

                cp.CreateCompiler();
                ICodeGenerator newGenerator = cp.CreateGenerator();

                CodeGeneratorOptions opts = new CodeGeneratorOptions();
                opts.BlankLinesBetweenMembers = true;
                opts.IndentString = "   ";
                opts.BracingStyle = "C";

                // Code generation logic for generating method stubs and custom classes
                CodeTypeDeclaration generatedClass = new CodeTypeDeclaration(fileName);
                generatedClass.IsClass = true;

                // Members are added in the order Select, Insert, Update, Delete. The helpers'
                // results are not checked, and each helper adds its method only at the end of its
                // work, so a helper that fails just leaves its method out.
                if (daInst.SelectCommand != null && StringUtil.bIsStringValid(daInst.SelectCommand.CommandText))
                {
                    codeGenSelect(daInst, daName, isWebService, ref generatedClass, bajax);
                }

                if (daInst.InsertCommand != null && StringUtil.bIsStringValid(daInst.InsertCommand.CommandText))
                {
                    codeGenIUDDataSet(daInst, daName, DACommandTypes.INSERT, isWebService, lang, ref generatedClass);
                }

                if ( daInst.UpdateCommand != null && StringUtil.bIsStringValid(daInst.UpdateCommand.CommandText))
                {
                    codeGenIUDDataSet(daInst, daName, DACommandTypes.UPDATE, isWebService, lang, ref generatedClass);
                }

                if ( daInst.DeleteCommand != null && StringUtil.bIsStringValid(daInst.DeleteCommand.CommandText))
                {
                    codeGenIUDDataSet(daInst, daName, DACommandTypes.DELETE, isWebService, lang, ref generatedClass);
                }

                if (!StringUtil.bIsStringValid(fileName))
                    fileName = daName;

                if (generatedClass != null)
                {
                    generatedns.Types.Add(generatedClass);
                }
                if (generatedns.Types.Count != 0)
                {
                    // Write the code to a file!
                    String fp = null;
                    String filepath = null;
                    String webconfigpath = null;
                    // Path resolution, the overwrite prompt and the failure cases match
                    // generateMethod.
                    int index = projectName.LastIndexOf("\\");

                    if (index == -1)
                    {
                        index = wsFileName.LastIndexOf("\\");

                        if (index != -1)
                            projectName = wsFileName;
                    }

                    if (index != -1)
                    {
                        fp = projectName.Substring(0, index);

                        if (string.Compare(lang, "CSharp", true) == 0)
                            fp = fp + "\\App_Code\\" + fileName + ".cs";
                        else if (string.Compare(lang, "Visual Basic", true) == 0)
                            fp = fp + "\\App_Code\\" + fileName + ".vb";

                        filepath = projectName.Substring(0, index) + "\\" + fileName + ".asmx";
                        webconfigpath = projectName.Substring(0, index) + "\\Web.config";

                        bool OverWrite = true;
                        if (File.Exists(fp))
                        {
                            DialogResult dres = MessageBox.Show(CNLS.loadString("OverwriteMsg"), CNLS.loadString("GenerateWebMethods"), MessageBoxButtons.YesNo);
                            if (dres == DialogResult.No)
                                OverWrite = false;
                        }

                        if (OverWrite)
                        {
                            StreamWriter outputFile = File.CreateText(fp);

                            if (String.Compare(lang, "CSharp", true) == 0)
                            {
                                CodeSnippetCompileUnit snippet = new CodeSnippetCompileUnit("using System;");
                                CodeGeneratorOptions dummyOpts = new CodeGeneratorOptions();
                                newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                snippet = new CodeSnippetCompileUnit("using System.Data;");
                                newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                if (isWebService == true)
                                {
                                    snippet = new CodeSnippetCompileUnit("using System.Web.Services;");
                                    newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                    snippet = new CodeSnippetCompileUnit("using System.Web.Services.Protocols;");
                                    newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                    snippet = new CodeSnippetCompileUnit("using System.Web;");
                                    newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);
                                    // The Script.Services using directive is written only under
                                    // the same flag that makes codeGenSelect add the ScriptService
                                    // attribute.
                                    if (bajax)
                                    {
                                        snippet = new CodeSnippetCompileUnit("using System.Web.Script.Services;");
                                        newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);
                                    }
                                }

                                snippet = new CodeSnippetCompileUnit("using IBM.Data.DB2;");
                                newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);

                                snippet = new CodeSnippetCompileUnit("using System.Data.Common;");
                                newGenerator.GenerateCodeFromCompileUnit(snippet, outputFile, dummyOpts);
                            }
                            else
                            {
                                generatedns.Imports.Add(new CodeNamespaceImport("System"));
                                generatedns.Imports.Add(new CodeNamespaceImport("System.Data"));

                                if (isWebService == true)
                                {
                                    generatedns.Imports.Add(new CodeNamespaceImport("System.Web.Services"));

                                    generatedns.Imports.Add(new CodeNamespaceImport("System.Web.Services.Protocols"));

                                    generatedns.Imports.Add(new CodeNamespaceImport("System.Web"));
                                    if (bajax)
                                    {
                                        generatedns.Imports.Add(new CodeNamespaceImport("System.Web.Script.Services"));
                                    }
                                }

                                generatedns.Imports.Add(new CodeNamespaceImport("IBM.Data.DB2"));

                                generatedns.Imports.Add(new CodeNamespaceImport("System.Data.Common"));
                            }

                            newGenerator.GenerateCodeFromNamespace(generatedns, outputFile, opts);
                            outputFile.Close();

                            proj.ProjectItems.AddFromFile(fp);

                            if (StringUtil.bIsStringValid(filepath))
                            {
                                outputFile = File.CreateText(filepath);
                                if (String.Compare(lang, "CSharp", true) == 0)
                                {
                                    // Here the page refers to namespace daName and class fileName,
                                    // the names the code file was generated with. Example: daName
                                    // "ADMIN_ORDERS" and service name "OrderService" give
                                    // namespace ADMIN_ORDERS with class OrderService in
                                    // App_Code\OrderService.cs and a page OrderService.asmx.
                                    outputFile.Write(String.Format(WebServiceUtil.asmx, "c#", fileName, "cs", daName, fileName));
                                }
                                else
                                {
                                    outputFile.Write(String.Format(WebServiceUtil.asmxVb, "vb", fileName, daName, fileName));
                                }
                                outputFile.Flush();
                                outputFile.Close();

                                // .resx file
                                outputFile = File.CreateText(filepath + ".resx");
                                outputFile.Write(WebServiceUtil.asmxResx);
                                outputFile.Flush();
                                outputFile.Close();
                            }
                            proj.ProjectItems.AddFromFile(filepath);

                            if (!File.Exists(webconfigpath))
                            {
                                // .web.config file
                                outputFile = File.CreateText(webconfigpath);
                                outputFile.Write(String.Format(WebServiceUtil.webConfig));
                                outputFile.Flush();
                                outputFile.Close();
                            }
                            else
                            {
                                // The choice of Web.config template reads the static language
                                // field, which this method set from lang at its start.
                                File.Delete(webconfigpath);
                                // .web.config file
                                outputFile = File.CreateText(webconfigpath);
                                if (String.Compare("CSharp", language, true) == 0)
                                {
                                    outputFile.Write(String.Format(WebServiceUtil.webConfig1));
                                }
                                else
                                {
                                    outputFile.Write(String.Format(WebServiceUtil.webConfig));
                                }
                                outputFile.Flush();
                                outputFile.Close();
                            }
                            proj.ProjectItems.AddFromFile(webconfigpath);

                            VSServiceProvider.DteInst.ItemOperations.OpenFile(fp, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
                            ret = true;
                        }
                    }
                }
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Starts a browser executable at a fixed path on the generated .asmx page through the task
        /// manager. The page address is the value of project property 17 plus "/" plus fileName
        /// plus ".asmx": a site path ending in "/Shop" and fileName "ADMIN_ORDERS" give
        /// ".../Shop/ADMIN_ORDERS.asmx". Returns true once the task has been requested and started,
        /// or when createTaskExecuteCommand returned null; any exception, for example from reading
        /// the property, yields false.
        /// </summary>
        public static bool TestWS(Project proj, string fileName)
        {
            bool ret = false;

            IBM.Data.Tools.Task.Common.Task DeployManifestTask;
            try
            {
                string path = proj.Properties.Item(17).Value.ToString(); // Get Full Web Site Path

                TaskServerDataAccess tda = new TaskServerDataAccess();
                string IeLaunchPath = path + "/" + fileName + ".asmx";
                DeployManifestTask = tda.createTaskExecuteCommand("C:\\Program Files\\Internet Explorer\\iexplore", IeLaunchPath, VSServiceProvider.TaskManagerInst);
                if (DeployManifestTask != null)
                {
                    DeployManifestTask.RunAsync();
                }
                ret = true;
            }
            catch
            {
                // Ignore the exception
            }

            return ret;
        }
        /// <summary>
        /// Precompiles the web site with aspnet_compiler, run through RunSync. The tool path is
        /// built from the first three backslash-separated parts of the VS80COMNTOOLS variable plus
        /// "\VC\aspnet_compiler". Returns false when the variable is missing, has five or fewer
        /// parts, or any step throws; otherwise true, without inspecting what the compiler
        /// reported.
        /// </summary>
        public static bool BuildWS(Project proj)
        {
            bool ret = false;
            try
            {
                string netinstalldir = System.Environment.GetEnvironmentVariable("VS80COMNTOOLS");
                // Example: "C:\Program Files\Dev Tools\Common7\Tools\" splits into six parts, the
                // last one empty, giving "C:\Program Files\Dev Tools\VC\aspnet_compiler";
                // "C:\Dev\Common7\Tools\" gives only five parts and nothing runs.
                string[] dirs = netinstalldir.Split('\\');
                if(dirs.Length > 5)
                {
                    string cmdPath = dirs[0] + "\\" + dirs[1] + "\\" + dirs[2] + "\\VC\\aspnet_compiler";
                    string ws = proj.Properties.Item(17).Value.ToString(); // Get Full Web Site Path
                    int index = ws.LastIndexOf("/");
                    // wsName keeps the slash: a property value ending in "/Shop" gives "/Shop". A
                    // value without "/" makes Substring throw, and the method returns false.
                    string wsName = ws.Substring(index, ws.Length - index);
                    string path = proj.Properties.Item(14).Value.ToString(); // Get Full Web Site Path
                    // aspnet_compiler's -v option takes the virtual path and -p the physical path,
                    // so wsName serves as the virtual path and the value of property 14 as the
                    // physical one.
                    string cmdArgs = " -v " + wsName + " -p " + path;

                    TaskServerDataAccess tda = new TaskServerDataAccess();
                    IBM.Data.Tools.Task.Common.Task aspNetCompilerTask = tda.createTaskExecuteCommand(cmdPath, cmdArgs, VSServiceProvider.TaskManagerInst);
                    string origStdOut = null;
                    if (aspNetCompilerTask != null)
                    {
                        // The captured standard output is not examined; ret becomes true whatever
                        // the compiler reports.
                        aspNetCompilerTask.RunSync(out origStdOut);
                    }
                    ret = true;

                }
            }
            catch
            {
                // Ignore the exception
            }

            return ret;
        }

        /// <summary>
        /// Adds a public method named Insert, Update or Delete that returns the affected row count.
        /// The generated body builds its own connection, adapter and command, embeds the
        /// design-time connection string and the adjusted statement as literals, takes one method
        /// parameter per DB2 parameter, opens the connection, runs ExecuteNonQuery in a try block
        /// that rethrows DB2Exception and closes the connection in finally, and returns the count.
        /// Returns false for NONE, for empty statement text or on any exception such as a null
        /// adapter command; the class is changed only on success.
        /// </summary>
        public static bool codeGenIUD( DB2DataAdapter daInst, string daName, DACommandTypes commandType, bool bIsWebMethod,string lang, ref CodeTypeDeclaration generatedClass)
        {
            bool ret = false;

            if (commandType == DACommandTypes.NONE)
                return ret;           

            try
            {
                bool bCommandAvailable = false;
                DB2Command dbCommand = null;
                string connString = null;
                string dbCommandName = null;
                string opName = null;
                string dbCommandText = null;

                // Each case selects the operation name, the adapter command, the name of the
                // generated command variable and the adapter property to assign; a command with
                // empty text leaves bCommandAvailable false and the method returns false.
                switch (commandType)
                {
                    case DACommandTypes.INSERT:
                        {
                            if (StringUtil.bIsStringValid(daInst.InsertCommand.CommandText))
                            {
                                bCommandAvailable = true;
                                opName = "Insert";
                                dbCommand = daInst.InsertCommand;
                                // dbCommandText holds a variable name for the generated code, not
                                // SQL; the SQL comes from dbCommand.CommandText below.
                                dbCommandText = "db2InsertCommand1";
                                dbCommandName = "InsertCommand";
                                connString = daInst.InsertCommand.Connection.ConnectionString;
                            }
                        }
                        break;
                    case DACommandTypes.DELETE:
                        {
                            if (StringUtil.bIsStringValid(daInst.DeleteCommand.CommandText))
                            {
                                bCommandAvailable = true;
                                opName = "Delete";
                                dbCommand = daInst.DeleteCommand;
                                dbCommandText = "db2DeleteCommand1";
                                dbCommandName = "DeleteCommand";
                                connString = daInst.DeleteCommand.Connection.ConnectionString;
                            }
                        }
                        break;
                    case DACommandTypes.UPDATE:
                        {
                            if (StringUtil.bIsStringValid(daInst.UpdateCommand.CommandText))
                            {
                                bCommandAvailable = true;
                                opName = "Update";
                                dbCommand = daInst.UpdateCommand;
                                dbCommandText = "db2UpdateCommand1";
                                dbCommandName = "UpdateCommand";
                                connString = daInst.UpdateCommand.Connection.ConnectionString;
                            }
                        }
                        break;
                }

                if (bCommandAvailable == false)
                    return ret;
            
                // Test for WebMethod
                CodeMemberMethod method = new CodeMemberMethod();
                // The WebMethod attribute is added only when generateWebMethod found an .asmx item
                // in the project.
                if (bIsWebMethod)
                {
                    CodeAttributeDeclaration webmethod = new CodeAttributeDeclaration("WebMethod");
                    method.CustomAttributes.Add(webmethod);
                }

                method.Name = opName;
                method.ReturnType = new CodeTypeReference("System.Int32");

                method.Attributes = MemberAttributes.Public;
                
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Connection), "db2Connection1", new CodeObjectCreateExpression(typeof(DB2Connection))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2DataAdapter), "db2DataAdapter1", new CodeObjectCreateExpression(typeof(DB2DataAdapter))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Command), dbCommandText, new CodeObjectCreateExpression(typeof(DB2Command))));
                // The connection string of the design-time command, including any password it
                // holds, is copied verbatim into the generated source.
                method.Statements.Add(new CodeSnippetExpression("db2Connection1.ConnectionString = \"" + connString + "\""));
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + dbCommandName + " = " + dbCommandText));
                // CommandType prints as its enum member name, so a text command produces
                // "CommandType.Text" in the generated code.
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + dbCommandName + ".CommandType = CommandType." + dbCommand.CommandType));

                // The statement is copied and passed through StringUtil.fixCommandText before
                // embedding. C# gets a verbatim @"..." literal, in which backslashes and line
                // breaks stay as written; other languages get a plain quoted literal.
                string daCmdText = new string( dbCommand.CommandText.ToCharArray() );
                StringUtil.fixCommandText(ref daCmdText);

                if (String.Compare(language, "CSharp", true) == 0)
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + dbCommandName + ".CommandText = @\"" + daCmdText + "\""));
                }
                else
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + dbCommandName + ".CommandText = \"" + daCmdText + "\""));
                }

                string paramName;
                string prefix;
                string openingPrefix;
                // Each DB2 parameter becomes a method parameter typed through TypeMapping.Mapping
                // and a generated Parameters.Add call that assigns it. The C# name is the
                // file-friendly parameter name plus "_param"; for other languages the first
                // character of that name is dropped before "_param" is appended.
                foreach (DB2Parameter param in dbCommand.Parameters)
                {
                    paramName = param.ParameterName;
                    FileUtil.fixNameToFileFriendlyCodeGen(ref paramName);
                    CodeParameterDeclarationExpression codeParamExp = null;
                    if (String.Compare(language, "CSharp", true) == 0)
                    {
                        codeParamExp = new CodeParameterDeclarationExpression(TypeMapping.Mapping[param.DB2Type], paramName + "_param");
                    }
                    else
                    {
                        codeParamExp = new CodeParameterDeclarationExpression(TypeMapping.Mapping[param.DB2Type], paramName.Substring(1) + "_param");
                    }
                    method.Parameters.Add(codeParamExp);

                    // The parameter name is wrapped in double quotes unless it already starts with
                    // one, and C# adds "@" for a verbatim literal. For C# and a name ORDER_ID of
                    // type Integer, with the file-friendly fixup leaving it alone, the line reads
                    // db2DataAdapter1.InsertCommand.Parameters.Add(@"ORDER_ID",
                    // DB2Type.Integer).Value = ORDER_ID_param. A name that already carries its own
                    // quotes, such as "ID", becomes @"ID" with no extra quotes. The opening "@"
                    // follows the lang argument, while the branch below follows the static
                    // language field.
                    prefix = "\"";
                    if (param.ParameterName.StartsWith("\""))
                    {
                        prefix = "";
                    }
                    openingPrefix = prefix;
                    if (String.Compare(lang, "CSharp", true) == 0)
                        openingPrefix = "@" + prefix;

                    if (String.Compare(language, "CSharp", true) == 0)
                    {
                        method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1." + dbCommandName + ".Parameters.Add("
                        + openingPrefix + "{0}" + prefix + ", DB2Type.{1}).Value = {2}", param.ParameterName, param.DB2Type, paramName + "_param")));
                    }
                    else
                    {
                        method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1." + dbCommandName + ".Parameters.Add("
                        + openingPrefix + "{0}" + prefix + ", DB2Type.{1}).Value = {2}", param.ParameterName, param.DB2Type, paramName.Substring(1) + "_param")));
                    }
                }

                // The generated command is bound to the generated connection, and Open is emitted
                // before the try block, so only ExecuteNonQuery sits inside it.
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + dbCommandName + ".Connection = db2Connection1"));
                method.Statements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("db2Connection1"), "Open"));

                CodeTryCatchFinallyStatement tryCatch = new CodeTryCatchFinallyStatement();

                // result is declared without a value and assigned inside the try; the return
                // statement after the try reads it.
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(System.Int32), "result"));
                tryCatch.TryStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("result"),
                new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(dbCommandText), "ExecuteNonQuery")));

                // The catch clause rethrows the DB2Exception as ex, and the finally clause closes
                // the connection whether or not the command succeeded.
                CodeCatchClause cCatchExeption = new CodeCatchClause("ex", new CodeTypeReference("DB2Exception"));
                cCatchExeption.Statements.Add(new CodeThrowExceptionStatement(new CodeVariableReferenceExpression("ex")));
                tryCatch.CatchClauses.Add(cCatchExeption);

                tryCatch.FinallyStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("db2Connection1"), "Close"));

                method.Statements.Add(tryCatch);

                method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("result")));

                generatedClass.Members.Add(method);

                ret = true;
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Calls codeGenIUD and returns true whenever that call does not throw, without looking at
        /// its result; codeGenIUD catches its own exceptions, so for any command type other than
        /// NONE this returns true even when no method was added.
        /// </summary>
        public static bool codeGenIUDDataSet(DB2DataAdapter daInst, string daName, DACommandTypes commandType, bool bIsWebMethod, string lang, ref CodeTypeDeclaration generatedClass)
        {
            bool ret = false;

            if (commandType == DACommandTypes.NONE)
                return ret;

            try
            {
                codeGenIUD(daInst, daName, commandType, bIsWebMethod,lang, ref generatedClass);

                ret = true;
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Adds a public Shred method returning a DataSet filled by the select command, and marks
        /// the class with WebService, WebServiceBinding and ScriptService attributes. For stored
        /// procedures it first removes a return parameter from the adapter's select command, then
        /// binds fixed values for the parameters named RSCHEMA, XMLSCHEMANAME, DOCUMENTID,
        /// VALIDATION, ACTIONFILE, DOCSTORE and CONTINUE, taking the schema and document id from
        /// xsrschema and the name from xsrname. Returns false on any exception, for example when
        /// xsrschema has no '^' and the command has parameters.
        /// </summary>
        public static bool codeGenMethod(DB2DataAdapter daInst, string daName,
                                       bool bIsWebMethod, ref CodeTypeDeclaration generatedClass, string xsrschema,string xsrname)
        {
            bool ret = false;
            string methodName = null;

            try
            {
                // Fix for the class name
                generatedClass.Name = "XML_DECOMPOSEDOCUMENT";

                // Handle returns
                if (daInst.SelectCommand.CommandType == CommandType.StoredProcedure)
                {
                    try
                    {
                        // remove return parameter from select command parameter as it is already
                        // there is method return parameter
                        DB2Parameter oRetParam = daInst.SelectCommand.Parameters["RETURN"];
                        // Removing the parameter changes the collection of the command object the
                        // adapter holds, which is the command passed to the deploy method, so the
                        // generated signature and bindings no longer include it.
                        daInst.SelectCommand.Parameters.Remove(oRetParam);
                    }
                    catch
                    {
                        try
                        {
                            // As codeGenSelect does: without a parameter named "RETURN", a leading
                            // ReturnValue parameter is removed instead.
                            DB2Parameter firstParam = daInst.SelectCommand.Parameters[0];
                            // Only a first parameter with ReturnValue direction is removed; any
                            // other first parameter stays in place.
                            if (firstParam.Direction == ParameterDirection.ReturnValue)
                            {
                                daInst.SelectCommand.Parameters.Remove(firstParam);
                            }
                        }
                        catch { } // No return param.
                    }
                }

                methodName = "Shred";

                CodeMemberMethod method = new CodeMemberMethod();
                if (bIsWebMethod)
                {
                    CodeAttributeDeclaration webmethod = new CodeAttributeDeclaration("WebMethod");
                    method.CustomAttributes.Add(webmethod);
                }

                method.Name = methodName;
                method.ReturnType = new CodeTypeReference("DataSet");


                method.Attributes = MemberAttributes.Public;

                // The generated Shred body creates its own connection, adapter and command,
                // copying the design-time connection string and command type into it as literals.
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Connection), "db2Connection1", new CodeObjectCreateExpression(typeof(DB2Connection))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2DataAdapter), "db2DataAdapter1", new CodeObjectCreateExpression(typeof(DB2DataAdapter))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Command), "db2SelectCommand1", new CodeObjectCreateExpression(typeof(DB2Command))));
                method.Statements.Add(new CodeSnippetExpression("db2Connection1.ConnectionString = \"" + daInst.SelectCommand.Connection.ConnectionString + "\""));
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand = db2SelectCommand1"));
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandType = CommandType." + daInst.SelectCommand.CommandType));

                // The statement text is copied, passed through StringUtil.fixCommandText and
                // embedded as a verbatim literal for C# or a plain literal otherwise, as in
                // codeGenIUD.
                string selectCmdText = new string(daInst.SelectCommand.CommandText.ToCharArray());
                StringUtil.fixCommandText(ref selectCmdText);

                if (String.Compare(language, "CSharp", true) == 0)
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandText = @\"" + selectCmdText + "\""));
                }
                else
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandText = \"" + selectCmdText + "\""));
                }

                // Every remaining parameter appears in the generated signature, named with "@"
                // removed plus "_param", so "@DOCID" becomes DOCID_param. InputOutput maps to ref,
                // and Output and ReturnValue to out. Parameters that later receive fixed values
                // still appear here.
                foreach (DB2Parameter param in daInst.SelectCommand.Parameters)
                {
                    CodeParameterDeclarationExpression codeParamExp = new CodeParameterDeclarationExpression(TypeMapping.Mapping[param.DB2Type], param.ParameterName.Replace("@", "") + "_param");

                    if (param.Direction == ParameterDirection.InputOutput)
                    {
                        codeParamExp.Direction = FieldDirection.Ref;
                    }

                    if (param.Direction == ParameterDirection.Output)
                    {
                        codeParamExp.Direction = FieldDirection.Out;
                    }

                    if (param.Direction == ParameterDirection.ReturnValue)
                    {
                        codeParamExp.Direction = FieldDirection.Out;
                    }

                    method.Parameters.Add(codeParamExp);
                }
                foreach (DB2Parameter param in daInst.SelectCommand.Parameters)
                {
                    // xsrschema holds the schema and the document id separated by '^'
                    string schemaPart = xsrschema.Substring(0, xsrschema.IndexOf("^"));
                    // Example: "ADMIN^DOC42" gives schema "ADMIN" and document id "DOC42"; the id
                    // keeps everything after the first '^' with any further '^' removed, so
                    // "A^B^C" yields "A" and "BC". Without a '^', IndexOf returns -1 and Substring
                    // throws, ending the method with false. The split is recomputed for every
                    // parameter but gives the same parts each time.
                    string documentIdPart = xsrschema.Substring(xsrschema.IndexOf("^"), xsrschema.Length - xsrschema.IndexOf("^"));
                    documentIdPart = documentIdPart.Replace("^", "");

                    // For a stored procedure, a parameter named RETURN is skipped, and input
                    // parameters with the listed names receive literal values in the generated
                    // code instead of the method parameter: the schema part, xsrname, the document
                    // id, the number 1, or DBNull.Value. Any other input parameter is bound to its
                    // method parameter, and non-input parameters are added without a value. For
                    // other command types every parameter is bound to its method parameter.
                    if (daInst.SelectCommand.CommandType == CommandType.StoredProcedure)
                    {
                        if (param.ParameterName != "RETURN")
                        {
                            if (param.Direction == ParameterDirection.Input)
                            {
                                if (param.ParameterName == "RSCHEMA")
                                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Parameters.Add(\"" + param.ParameterName + "\", DB2Type." + param.DB2Type + ").Value =" + Convert.ToChar(34) + schemaPart + Convert.ToChar(34)));
                                else if (param.ParameterName == "XMLSCHEMANAME")
                                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Parameters.Add(\"" + param.ParameterName + "\", DB2Type." + param.DB2Type + ").Value =" + Convert.ToChar(34) + xsrname + Convert.ToChar(34)));
                                else if (param.ParameterName == "DOCUMENTID")
                                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Parameters.Add(\"" + param.ParameterName + "\", DB2Type." + param.DB2Type + ").Value =" + Convert.ToChar(34) + documentIdPart + Convert.ToChar(34)));
                                else if (param.ParameterName == "VALIDATION")
                                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Parameters.Add(\"" + param.ParameterName + "\", DB2Type." + param.DB2Type + ").Value =1"));
                                else if (param.ParameterName == "ACTIONFILE" || param.ParameterName == "DOCSTORE" || param.ParameterName == "CONTINUE")
                                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Parameters.Add(\"" + param.ParameterName + "\", DB2Type." + param.DB2Type + ").Value =DBNull.Value"));
                                else
                                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Parameters.Add(\"" + param.ParameterName + "\", DB2Type." + param.DB2Type + ").Value = " + param.ParameterName.Replace("@", "") + "_param"));
                            }
                            else
                            {
                                method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1})", param.ParameterName, param.DB2Type)));
                            }
                        }
                    }
                    else
                    {
                        method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1}).Value = {2}", param.ParameterName, param.DB2Type, param.ParameterName.Replace("@", "") + "_param")));
                    }
                }
 
                // The generated adapter's command gets the generated connection; no Open is
                // emitted because Fill opens a closed connection itself and closes it again
                // afterwards.
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Connection = db2Connection1"));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DataSet), "ds", new CodeObjectCreateExpression(typeof(DataSet))));

                CodeTryCatchFinallyStatement tryCatch = new CodeTryCatchFinallyStatement();

                tryCatch.TryStatements.Add(new CodeSnippetExpression("db2DataAdapter1.Fill(ds)"));
                // After Fill, each InputOutput, Output or ReturnValue parameter of a stored
                // procedure is copied back to its ref or out method parameter, cast to the .NET
                // type name the concept mapper returns for the upper-cased DB2Type name. For an
                // output parameter COUNT of type Integer the emitted line is COUNT_param =
                // (T)(db2DataAdapter1.SelectCommand.Parameters["COUNT"].Value), with T the mapped
                // type name.
                if (daInst.SelectCommand.CommandType == CommandType.StoredProcedure)
                {
                    foreach (DB2Parameter param in daInst.SelectCommand.Parameters)
                    {
                        if (param.ParameterName != "RETURN")
                        {
                            if (param.Direction == ParameterDirection.InputOutput
                                || param.Direction == ParameterDirection.Output
                                || param.Direction == ParameterDirection.ReturnValue)
                            {
                                string varname = param.ParameterName.Replace("@", "") + "_param";
                                VSDataObjectConceptMapper mapper = new VSDataObjectConceptMapper();
                                object[] args = new object[] { param.DB2Type.ToString().ToUpperInvariant() };
                                string netTypeString = (string)mapper.MapValuesToConcept("", "FRAMEWORKDATATYPE", args);
                                tryCatch.TryStatements.Add(new CodeSnippetExpression(varname + " = (" + netTypeString + ")(db2DataAdapter1.SelectCommand.Parameters[\"" + param.ParameterName.Replace("@", "") + "\"].Value)"));
                            }
                        }
                    }
                }

                CodeCatchClause cCatchExeption = new CodeCatchClause("ex", new CodeTypeReference("DB2Exception"));
                cCatchExeption.Statements.Add(new CodeThrowExceptionStatement(new CodeVariableReferenceExpression("ex")));
                tryCatch.CatchClauses.Add(cCatchExeption);

                tryCatch.FinallyStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("db2Connection1"), "Close"));

                method.Statements.Add(tryCatch);
                method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ds")));

                generatedClass.Members.Add(method);

                // All three class attributes are added unconditionally in this method, so the
                // class carries ScriptService although generateMethod has no AJAX option.
                CodeAttributeDeclaration webservice = new CodeAttributeDeclaration("WebService");
                generatedClass.CustomAttributes.Add(webservice);

                CodeAttributeDeclaration webservicebinding = new CodeAttributeDeclaration("WebServiceBinding");
                generatedClass.CustomAttributes.Add(webservicebinding);

                CodeAttributeDeclaration webserviceScriptAttr = new CodeAttributeDeclaration("ScriptService");
                generatedClass.CustomAttributes.Add(webserviceScriptAttr);

                ret = true;
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Adds a public Select method returning a DataSet filled by the select command and marks
        /// the class with WebService, WebServiceBinding and, when bajax is set, ScriptService.
        /// Stored procedure handling follows codeGenMethod except that no parameter gets a fixed
        /// value: input parameters are bound from method parameters, array parameters become
        /// one-dimensional arrays, and output values are copied back after Fill. Like codeGenMethod
        /// it can remove a return parameter from the adapter's select command. Returns false on any
        /// exception.
        /// </summary>
        public static bool codeGenSelect( DB2DataAdapter daInst, string daName, bool bIsWebMethod, ref CodeTypeDeclaration generatedClass, bool bajax)
        {
            bool ret = false;
            string methodName = null;

            try
            {
                DB2Parameter firstParam, retparam;
                // Handle returns
                if (daInst.SelectCommand.CommandType == CommandType.StoredProcedure)
                {
                    try
                    {
                        // A hard coded return will be present in case of native 9.1
                        retparam = daInst.SelectCommand.Parameters["RETURN"];

                        daInst.SelectCommand.Parameters.Remove(retparam);
                    }
                    catch
                    {
                        try
                        {
                            firstParam = daInst.SelectCommand.Parameters[0];
                            if (firstParam.Direction == ParameterDirection.ReturnValue)
                            {
                                daInst.SelectCommand.Parameters.Remove(firstParam);
                            }
                        }
                        catch { } // No return param for select .
                    }
                }

                methodName = "Select";

                CodeMemberMethod method = new CodeMemberMethod();
                if (bIsWebMethod)
                {
                    CodeAttributeDeclaration webmethod = new CodeAttributeDeclaration("WebMethod");
                    method.CustomAttributes.Add(webmethod);
                }

                method.Name = methodName;
                method.ReturnType = new CodeTypeReference("DataSet");

                method.Attributes = MemberAttributes.Public;

                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Connection), "db2Connection1", new CodeObjectCreateExpression(typeof(DB2Connection))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2DataAdapter), "db2DataAdapter1", new CodeObjectCreateExpression(typeof(DB2DataAdapter))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Command), "db2SelectCommand1", new CodeObjectCreateExpression(typeof(DB2Command))));

                method.Statements.Add(new CodeSnippetExpression("db2Connection1.ConnectionString = \"" + daInst.SelectCommand.Connection.ConnectionString + "\""));
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand = db2SelectCommand1"));
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandType = CommandType." + daInst.SelectCommand.CommandType));

                string selectCmdText = new string (daInst.SelectCommand.CommandText.ToCharArray());
                StringUtil.fixCommandText(ref selectCmdText);

                if (String.Compare(language, "CSharp", true) == 0)
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandText = @\"" + selectCmdText + "\""));
                }
                else
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandText = \"" + selectCmdText + "\""));
                }

                // The signature is built as in codeGenMethod: "@" removed plus "_param", with ref
                // for InputOutput and out for Output and ReturnValue.
                foreach (DB2Parameter fparam in daInst.SelectCommand.Parameters)
                {
                    CodeParameterDeclarationExpression codeParamExp = new CodeParameterDeclarationExpression(TypeMapping.Mapping[fparam.DB2Type], fparam.ParameterName.Replace("@", "") + "_param");
                    if (fparam.Direction == ParameterDirection.InputOutput)
                    {
                        codeParamExp.Direction = FieldDirection.Ref;
                    }

                    if (fparam.Direction == ParameterDirection.Output)
                    {
                        codeParamExp.Direction = FieldDirection.Out;
                    }

                    if (fparam.Direction == ParameterDirection.ReturnValue)
                    {
                        codeParamExp.Direction = FieldDirection.Out;
                    }

                    // A parameter with an ArrayLength above zero becomes a one-dimensional array
                    // whose element type is the DbType name, so a DbType.Int32 parameter is
                    // declared as Int32[]; this replaces the type chosen from TypeMapping.
                    if (fparam.ArrayLength > 0)
                    {
                        codeParamExp.Type.ArrayRank = 1;
                        codeParamExp.Type.BaseType = fparam.DbType.ToString();
                    }

                    method.Parameters.Add(codeParamExp);
                }

                // For stored procedures, RETURN is skipped, input parameters are bound to their
                // method parameters and other directions are declared without a value; for other
                // command types every parameter is bound to its method parameter.
                foreach (DB2Parameter param in daInst.SelectCommand.Parameters)
                {
                    if (daInst.SelectCommand.CommandType == CommandType.StoredProcedure)
                    {
                        if (param.ParameterName != "RETURN")
                        {
                            if (param.Direction == ParameterDirection.Input)
                            {
                                method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1}).Value = {2}", param.ParameterName, param.DB2Type, param.ParameterName.Replace("@", "") + "_param")));

                                if (param.ArrayLength > 0)
                                {
                                    method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1}).ArrayLength = " + Convert.ToString(param.ArrayLength), param.ParameterName, param.DB2Type, param.ParameterName.Replace("@", "") + "_param")));
                                }

                            }
                            else
                            {
                                method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1})", param.ParameterName, param.DB2Type)));
                            }
                        }
                    }
                    else
                    {
                        method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1}).Value = {2}", param.ParameterName, param.DB2Type, param.ParameterName.Replace("@", "") + "_param")));
                    }
                }
                
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Connection = db2Connection1"));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DataSet), "ds", new CodeObjectCreateExpression(typeof(DataSet))));

                CodeTryCatchFinallyStatement tryCatch = new CodeTryCatchFinallyStatement();
                tryCatch.TryStatements.Add(new CodeSnippetExpression("db2DataAdapter1.Fill(ds)"));
                // Output values are copied back after Fill in the same way as in codeGenMethod.
                if (daInst.SelectCommand.CommandType == CommandType.StoredProcedure)
                {
                    foreach (DB2Parameter fparam in daInst.SelectCommand.Parameters)
                    {
                        if (fparam.ParameterName != "RETURN")
                        {
                            if (fparam.Direction == ParameterDirection.InputOutput
                                || fparam.Direction == ParameterDirection.Output
                                || fparam.Direction == ParameterDirection.ReturnValue)
                            {
                                string varname = fparam.ParameterName.Replace("@", "") + "_param";
                                VSDataObjectConceptMapper mapper = new VSDataObjectConceptMapper();
                                object[] args = new object[] { fparam.DB2Type.ToString().ToUpperInvariant() };
                                string netTypeString = (string)mapper.MapValuesToConcept("", "FRAMEWORKDATATYPE", args);
                                tryCatch.TryStatements.Add(new CodeSnippetExpression(varname + " = (" + netTypeString + ")(db2DataAdapter1.SelectCommand.Parameters[\"" + fparam.ParameterName.Replace("@", "") + "\"].Value)"));
                            }
                        }
                    }
                }

                CodeCatchClause cCatchExeption = new CodeCatchClause("ex", new CodeTypeReference("DB2Exception"));
                cCatchExeption.Statements.Add(new CodeThrowExceptionStatement(new CodeVariableReferenceExpression("ex")));
                tryCatch.CatchClauses.Add(cCatchExeption);

                tryCatch.FinallyStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("db2Connection1"), "Close"));

                method.Statements.Add(tryCatch);
                method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ds")));

                generatedClass.Members.Add(method);

                CodeAttributeDeclaration webservice = new CodeAttributeDeclaration("WebService");
                generatedClass.CustomAttributes.Add(webservice);

                CodeAttributeDeclaration webservicebinding = new CodeAttributeDeclaration("WebServiceBinding");
                generatedClass.CustomAttributes.Add(webservicebinding);
                // ScriptService is added only with bajax, the same flag under which
                // generateWebMethod writes the Script.Services using directive.
                if (bajax)
                {
                    CodeAttributeDeclaration webserviceScriptAttr = new CodeAttributeDeclaration("ScriptService");
                    generatedClass.CustomAttributes.Add(webserviceScriptAttr);
                }

                ret = true;
            }
            catch
            {
                ret = false;
            }
            return ret;
        }
    }
}
