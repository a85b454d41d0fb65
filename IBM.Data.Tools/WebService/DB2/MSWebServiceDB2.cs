/*
 * Turns a DB2 command into an ASP.NET web service inside the active C# or Visual Basic web
 * project. The two public entry points find the project and wrap the command in a DB2DataAdapter.
 * One of them lets the user edit the select, insert, update and delete statements in a dialog.
 * Both pick a CodeDOM provider from the project's App_Code files and hand everything to a static
 * GenerateWebService overload. That overload builds one class through the Generate*Method helpers,
 * writes the code file, .asmx, .resx and Web.config, and adds them to the project. The helpers
 * read the static _language, which GenerateWebService sets first, so they must be called after it.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.DB2;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.WebService.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.WebService.DB2
{
    /// <summary>
    /// Entry points for DB2 commands on top of MSWebService. GenerateSelectMethod drives the XML
    /// shredding path and CallWebServicesDesigner drives the full query/insert/update/delete path.
    /// The static members do the code generation and can also run external tools against the site.
    /// </summary>
    internal class MSWebServiceDB2 : MSWebService
    {
        #region Fields
		static string _codeNameSpace = "IBM.Data.DB2";
		/// <summary>
		/// Set by each GenerateWebService overload on entry and read by the method builders to
		/// choose C# verbatim string literals or plain Visual Basic ones, and to choose the
		/// Web.config template. Because it is static, every builder sees the value from the most
		/// recent GenerateWebService call.
		/// </summary>
		static string _language = null;
		#endregion
        #region Methods
        /// <summary>
        /// Takes the first project from Utility.GetActiveCsharpOrVbProjList. projectPath gets the
        /// project's FullName, which GenerateWebService later cuts at its last backslash to find
        /// the site folder. Returns false and leaves all three outputs null when the list call
        /// fails, the list is null or empty, or an exception occurs.
        /// </summary>
        public bool GetActiveProjectInfo(out string projectName, out string projectPath, out EnvDTE.Project project)
        {
            // Out parameters must be assigned on every path, so they start as null before any
            // early return.
            projectName = null;// out parm
            projectPath = null;// out parm
            project = null;// out parm

            try
                {
                    ArrayList projList;
                    string errMsg;

                    if (!Utility.GetActiveCsharpOrVbProjList(out projList, out errMsg))
                    {
                        return false;
                    }
                    if (projList != null)
                    {
                        // The loop returns during its first pass, so only the first project in the
                        // list is ever used.
                        foreach (Project proj in projList)
                        {
                            project = proj;
                            projectPath = project.FullName;
                            projectName = project.Name;
                            return true;
                        }
                    }
                }
                catch
                {
                    return false;
                }
                return false;
        }

		/// <summary>
		/// The connection passed here is reached later as VsConnInst and handed to the web service
		/// dialog.
		/// </summary>
		public MSWebServiceDB2(VSConnection connInst) : base(connInst)
		{
		}

		/// <summary>
		/// Path for XML shredding. It cleans the name, finds the project, wraps the command in an
		/// adapter, derives parameters, may prompt for a password, picks the provider and calls the
		/// nine-argument GenerateWebService. The dialog is filled but not shown here, so its values
		/// are the ones set just below. xmlDecomposeValues is split later at its first '^' into a
		/// relational schema and a document id. Returns true only when all files were generated.
		/// </summary>
		public override bool GenerateSelectMethod(string dsName, string methodName, DbCommand selectCommand, string xmlDecomposeValues, string xmlSchemaName)
		{
			bool bFlag=false;
			try
			{

				// The name is adjusted in place through ref. The service name joins dsName and
				// methodName with an underscore: "Orders" and "GetAll" give "Orders_GetAll", which
				// is then adjusted again in case the join brought in characters the helper
				// changes.
				IBM.Data.Tools.db2vcxml.FileUtil.fixNameToFileFriendlyCodeGen(ref methodName);
				string entireName=dsName + "_" + methodName;
			
				string wsNameWithoutBlanks=entireName;
				IBM.Data.Tools.db2vcxml.FileUtil.fixNameToFileFriendlyCodeGen(ref wsNameWithoutBlanks);
				
				// get active csharp or vb project
				EnvDTE.Project selectedProject=null;
				string selectedProject_projName=null, selectedProject_projPath=null;
				bool retval = this.GetActiveProjectInfo(out selectedProject_projName, out selectedProject_projPath, out selectedProject);
				
				// Without an active C# or Visual Basic project nothing is written; the user is
				// told to open a web site and false is returned.
				if (!retval)
				{
					MessageBox.Show(CNLS.loadString("OpenWebSiteMessage"),
						CNLS.loadString("ErrorMsgWSTitle"));
					return bFlag;
				}

				// retrieve select statement and parameters
				DB2Command sc=selectCommand as DB2Command;
				DB2DataAdapter _da = new DB2DataAdapter(sc);
				DB2CommandBuilder _dcb = new DB2CommandBuilder(_da);

				MSWebServiceDlg wsDlg = new MSWebServiceDlg(this.VsConnInst);
				wsDlg.SelectedProject = selectedProject_projPath;
				wsDlg.WsNameVal = wsNameWithoutBlanks;
				wsDlg.SelectStmt = _da.SelectCommand.CommandText;
				wsDlg.IncudeSelect = true;
				
				// derive parameters
				try
				{
					// DeriveParameters reads the parameter list from the database, which matters
					// for stored procedures. A failure is ignored, so generation goes on with
					// whatever parameters the command already holds.
					DB2CommandBuilder.DeriveParameters(_da.SelectCommand);
				}
				catch 
				{
				}

				// The dialog was never shown, so this reads back the same cleaned name assigned
				// above.
				wsNameWithoutBlanks = wsDlg.WsNameVal;
					
				// A second connection with the same string is built only to seed the credential
				// prompt, so the select command's own connection is not touched unless the prompt
				// succeeds.
				DB2ConnectionStringBuilder sb = new IBM.Data.DB2.DB2ConnectionStringBuilder(_da.SelectCommand.Connection.ConnectionString); 
				DB2Connection acsb = new DB2Connection();
				acsb.ConnectionString = sb.ConnectionString;

				try
				{
					// The prompt appears only when both the "userid" and "user id" entries are
					// non-empty and no password is present. On OK, the prompt's connection
					// replaces the select command's connection. From then on, every read of
					// SelectCommand.Connection.ConnectionString, including the one copied into the
					// generated code, comes from that connection.
					if (sb["userid"] != null && sb["userid"].ToString().Length != 0 && 
						sb["user id"] != null && sb["user id"].ToString().Length != 0 &&
						(sb["password"] == null || sb["password"] == ""))
					{
						// prompt for user id and pwd
						CodegenPromptDlg connHelper = new CodegenPromptDlg(acsb);
						connHelper.UserID = sb["user id"].ToString();
						if (DialogResult.OK == connHelper.ShowDialog())
						{
							_da.SelectCommand.Connection = (DB2Connection)connHelper.DbConn;
						}
					}
				}
				catch
				{
					// Any exception during the check or the prompt only shows the incorrect
					// password message; generation continues with the original connection.
					MessageBox.Show(CNLS.loadString("IncorrectPwd"),CNLS.loadString("ErrorMsgWSTitle"));
				}

				// set db command texts
				try
				{
					// Parameters are derived again only when the statement text changed, so an
					// unchanged command keeps what it has. Blanking the text when select is
					// excluded makes GenerateWebService skip the select-based method, because it
					// tests for non-empty text.
					if (wsDlg.IncudeSelect)
					{
						if (_da.SelectCommand.CommandText != wsDlg.SelectStmt)
						{
							_da.SelectCommand.CommandText = wsDlg.SelectStmt;
							DB2CommandBuilder.DeriveParameters(_da.SelectCommand);
						}
					}
					else
					{
						_da.SelectCommand.CommandText = "";
					}
				}
				catch 
				{
				}

				// choose the code provider from the project language
				CodeDomProvider provider = null;
				// Returns "CSharp", "Visual Basic" or null. With null no provider is made, and
				// GenerateWebService returns false at its provider check.
				string projectLanguage = this.GetLanguageOfSelectedProject(selectedProject.ProjectItems);
				if (string.Compare(projectLanguage, "CSharp") == 0)
				{
					provider = new CSharpCodeProvider();
				}
				else if (string.Compare(projectLanguage, "Visual Basic") == 0)
				{
					provider = new VBCodeProvider();
				}
					
				// entireName is passed as dsName, and wsNameWithoutBlanks names the class and the
				// files.
				if (GenerateWebService(entireName, _da, provider, selectedProject, selectedProject_projPath, projectLanguage, wsNameWithoutBlanks, 
					xmlDecomposeValues, xmlSchemaName))
				{
					bFlag=true;
				}
					
				return bFlag;
			}
			catch 
			{
				// Any exception not handled above ends the call with false, and nothing more is
				// generated.
				return bFlag;
			}			
		}

		/// <summary>
		/// Full designer path. The command builder proposes insert, update and delete statements
		/// from the select. The user reviews them in the dialog, the edits are applied to the
		/// adapter, and the eight-argument GenerateWebService writes one method per command whose
		/// text is non-empty. Returns false on cancel, on a missing project or on any unhandled
		/// exception.
		/// </summary>
		public override bool CallWebServicesDesigner(string dsName, string methodName, DbCommand selectCommand)
		{
			bool bFlag=false;
			try
			{
				IBM.Data.Tools.db2vcxml.FileUtil.fixNameToFileFriendlyCodeGen(ref methodName);
				string entireName=dsName + "_" + methodName;
			
				string wsNameWithoutBlanks=entireName;
				IBM.Data.Tools.db2vcxml.FileUtil.fixNameToFileFriendlyCodeGen(ref wsNameWithoutBlanks);
				
				// get active csharp or vb project
                EnvDTE.Project selectedProject = null;
				string selectedProject_projName=null, selectedProject_projPath=null;
                bool retval=this.GetActiveProjectInfo(out selectedProject_projName, out selectedProject_projPath, out selectedProject);
                if (!retval)
				{
					MessageBox.Show(CNLS.loadString("OpenWebSiteMessage"),
						CNLS.loadString("ErrorMsgWSTitle"));
					return bFlag;
				}

				// retrieve select statement and parameters
				DB2Command sc=selectCommand as DB2Command;
			
				DB2DataAdapter _da = new DB2DataAdapter(sc);
				DB2CommandBuilder _dcb= new DB2CommandBuilder(_da);
				
				MSWebServiceDlg wsDlg = new MSWebServiceDlg(this.VsConnInst);
                wsDlg.SelectedProject = selectedProject_projPath;
				wsDlg.WsNameVal =wsNameWithoutBlanks;
				wsDlg.SelectStmt = _da.SelectCommand.CommandText;
				wsDlg.IncudeSelect = true;

				try
				{
					// GetDeleteCommand(true) names parameters after columns. When the builder
					// cannot produce a statement for this select it throws, the empty catch leaves
					// the command unset and the dialog's include flag is not set to true. The same
					// holds for insert and update below.
					_da.DeleteCommand = (DB2Command)_dcb.GetDeleteCommand(true);
					wsDlg.DeleteStmt = _da.DeleteCommand.CommandText;
					wsDlg.IncludeDelete = true;
				}
				catch
				{
				}

				try
				{
					_da.InsertCommand = (DB2Command)_dcb.GetInsertCommand(true);
					wsDlg.InsertStmt = _da.InsertCommand.CommandText;
					wsDlg.IncludeInsert = true;
				}
				catch
				{
				}

				try
				{
					_da.UpdateCommand = (DB2Command)_dcb.GetUpdateCommand(true);
					wsDlg.UpdateStmt = _da.UpdateCommand.CommandText;
					wsDlg.IncludeUpdate = true;
				}
				catch
				{
				}

				try
				{
					DB2CommandBuilder.DeriveParameters(_da.SelectCommand);
				}
				catch 
				{
				}

				// Cancel stops before any file is touched. Every other result continues with the
				// values the user left in the dialog.
				DialogResult dlgResult = wsDlg.ShowDialog();
				if (dlgResult == DialogResult.Cancel)
				{
					return bFlag;
				}

                // From here on the steps repeat GenerateSelectMethod: take the edited name, prompt
                // for a password if needed, and apply the edited select text.
                wsNameWithoutBlanks = wsDlg.WsNameVal;
                DB2ConnectionStringBuilder sb = new IBM.Data.DB2.DB2ConnectionStringBuilder(_da.SelectCommand.Connection.ConnectionString);
                DB2Connection acsb = new DB2Connection();
                acsb.ConnectionString = sb.ConnectionString;
                try
                {
                    if (sb["userid"] != null && sb["userid"].ToString().Length != 0 &&
                        sb["user id"] != null && sb["user id"].ToString().Length != 0 &&
                        (sb["password"] == null || sb["password"] == ""))
                    {
                        // prompt for user id and pwd
                        CodegenPromptDlg connHelper = new CodegenPromptDlg(acsb);
                        connHelper.UserID = sb["user id"].ToString();
                        if (DialogResult.OK == connHelper.ShowDialog())
                        {
                            _da.SelectCommand.Connection = (DB2Connection)connHelper.DbConn;
                        }
                    }

                }
                catch
                {
                    MessageBox.Show(CNLS.loadString("IncorrectPwd"),CNLS.loadString("ErrorMsgWSTitle"));
                }

				try
				{
					if (wsDlg.IncudeSelect)
					{
						if (_da.SelectCommand.CommandText != wsDlg.SelectStmt)
						{
							_da.SelectCommand.CommandText = wsDlg.SelectStmt;
							DB2CommandBuilder.DeriveParameters(_da.SelectCommand);
						}
					}
					else
					{
						_da.SelectCommand.CommandText = "";
					}
				}
				catch
				{
				}

				try
				{
					// A statement typed by the user with no builder command becomes a new
					// DB2Command on the select command's connection, with parameters derived from
					// the database. An existing command is changed only when its text differs.
					// When insert is excluded, its text is blanked. A null command lands in the
					// empty catch. Either way GenerateWebService skips commands that are null or
					// have empty text.
					if (wsDlg.IncludeInsert)
					{
						if (_da.InsertCommand == null)
						{
                            DB2Command ins_db2 = new DB2Command(wsDlg.InsertStmt);
                            ins_db2.Connection = _da.SelectCommand.Connection;
                            _da.InsertCommand = ins_db2;
							DB2CommandBuilder.DeriveParameters(_da.InsertCommand);
						}
						else if (_da.InsertCommand.CommandText != wsDlg.InsertStmt)
						{
							_da.InsertCommand.CommandText = wsDlg.InsertStmt;
							DB2CommandBuilder.DeriveParameters(_da.InsertCommand);
						}

					}
					else
					{
						_da.InsertCommand.CommandText = "";

					}
				}
				catch
				{
				}

				try
				{
                    // Same handling as insert, for the delete statement.
                    if (wsDlg.IncludeDelete)
					{
						if (_da.DeleteCommand == null)
						{
                            DB2Command dl_db2 = new DB2Command( wsDlg.DeleteStmt);
							dl_db2.Connection=_da.SelectCommand.Connection;
							_da.DeleteCommand = dl_db2;
							DB2CommandBuilder.DeriveParameters( _da.DeleteCommand);
						}
						else if (_da.DeleteCommand.CommandText != wsDlg.DeleteStmt)
						{
							_da.DeleteCommand.CommandText = wsDlg.DeleteStmt;
							DB2CommandBuilder.DeriveParameters( _da.DeleteCommand);
						}

					}
					else
					{
						_da.DeleteCommand.CommandText = "";

					}
				}
				catch
				{
				}

				try
				{
					// Same handling as insert, for the update statement.
					if (wsDlg.IncludeUpdate)
					{
						if (_da.UpdateCommand == null)
						{
                            DB2Command upt_db2 = new DB2Command(wsDlg.UpdateStmt);
                            upt_db2.Connection = _da.SelectCommand.Connection;
                            _da.UpdateCommand = upt_db2;
							DB2CommandBuilder.DeriveParameters(_da.UpdateCommand);
						}
						else if (_da.UpdateCommand.CommandText != wsDlg.UpdateStmt)
						{
							_da.UpdateCommand.CommandText = wsDlg.UpdateStmt;
							DB2CommandBuilder.DeriveParameters(_da.UpdateCommand);
						}

					}
					else
					{
						_da.UpdateCommand.CommandText = "";

					}
				}
				catch
				{
				}

				// choose the code provider from the project language
				CodeDomProvider provider = null;
				// Same language detection as in GenerateSelectMethod; an unknown language leaves
				// provider null and generation returns false.
				string projectLanguage = this.GetLanguageOfSelectedProject(selectedProject.ProjectItems);
				if (string.Compare(projectLanguage, "CSharp") == 0)
				{
					provider = new CSharpCodeProvider();
				}
				else if (string.Compare(projectLanguage, "Visual Basic") == 0)
				{
					provider = new VBCodeProvider();
				}

                // The AJAX flag controls the System.Web.Script.Services import and the
                // ScriptService attribute on the generated class.
                bool includeAjax = wsDlg.IncludeAjax;
				if (GenerateWebService(entireName, _da, provider, selectedProject, selectedProject_projPath, projectLanguage,
                     wsNameWithoutBlanks, includeAjax))
				{
					bFlag = true;
				}

				return bFlag;
			}
			catch 
			{
				return bFlag;
			}

		}

		#region Private Methods
        /// <summary>
        /// Looks inside the App_Code folder's direct items. The first name containing ".cs" selects
        /// "CSharp" and the first containing ".vb" selects "Visual Basic". Matching is by
        /// substring, so "Service.cs" and "Data.csv" both count, and ".cs" is tested before ".vb"
        /// for each item. Returns null when there is no App_Code folder or no matching file.
        /// </summary>
        private string  GetLanguageOfSelectedProject(EnvDTE.ProjectItems projectItems)
		{
			string project_language =null;
			foreach (EnvDTE.ProjectItem project_item in  projectItems)
			{
				if (project_item.Name.Equals("App_Code"))
				{
					foreach (EnvDTE.ProjectItem cs_vb_project_item  in  project_item.ProjectItems)
					{	
						int big_indx = cs_vb_project_item.Name.IndexOf(".cs");
						if (big_indx != -1)
						{
							project_language ="CSharp";
							// break leaves only the inner loop; the outer loop goes on, but only
							// another item named App_Code could change the result.
							break;
						}
						
						big_indx = cs_vb_project_item.Name.IndexOf(".vb");
						if (big_indx != -1)
						{
							project_language ="Visual Basic";
							return project_language;
						}

					}

				}
			}
			return project_language;
		}

		/// <summary>
		/// Builds the shredding service. The namespace is fixed as XML_DECOMPOSEDOCUMENT, and
		/// GenerateXmlDecomposeMethod renames the class to the same name, which the .asmx template
		/// receives for both. Files are still named after wsName. The code file goes to App_code,
		/// the .asmx and .resx to the project folder, and Web.config is rewritten. Returns false
		/// for a null adapter or provider, a missing folder, a declined overwrite, or any
		/// exception. An exception can come after some files are already written and added to the
		/// project.
		/// </summary>
		public static bool GenerateWebService(string dsName, DB2DataAdapter da, CodeDomProvider provider, EnvDTE.Project project, string projectPath,
			string projectLanguage, string wsName, string xmlDecomposeValues, string xmlSchemaName)
		{
			bool bFlag = false;
			// Must be set before the builders run, because they read the static field to choose
			// the literal syntax.
			_language = projectLanguage;

			try
			{
				if (da == null || provider == null)
				{
					return bFlag;
				}

				CodeNamespace sampleNames = new CodeNamespace("XML_DECOMPOSEDOCUMENT");
				bool webMethodFlag = false;
				string targetName = null;

				// look for a web service already in the project
				foreach (EnvDTE.ProjectItem project_item in project.ProjectItems)
				{
					if (project_item.Name.IndexOf(".asmx") != -1)
					{
						webMethodFlag = true;
						targetName = project_item.get_FileNames(0);
						break;
					}
				}

				provider.CreateCompiler();
				// One generator writes both the import snippets and the namespace. The options
				// give blank lines between members, a three-space indent and "C" bracing, which
				// puts braces on their own lines.
				ICodeGenerator gen = provider.CreateGenerator();
				CodeGeneratorOptions options = new CodeGeneratorOptions();
				options.BlankLinesBetweenMembers = true;
				options.IndentString = "   ";
				options.BracingStyle = "C";
				// Named from wsName before the empty-name fallback below, so that fallback affects
				// only file names.
				CodeTypeDeclaration resultType = new CodeTypeDeclaration(wsName);
				resultType.IsClass = true;

				// the shredding method comes from the select command
				if (da.SelectCommand != null && IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(da.SelectCommand.CommandText))
				{
					GenerateXmlDecomposeMethod(da, dsName, webMethodFlag, ref resultType, xmlDecomposeValues, xmlSchemaName);
				}

				if (!IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(wsName))
				{
					wsName = dsName;
				}

				if (resultType != null)
				{
					sampleNames.Types.Add(resultType);
				}

				if (sampleNames.Types.Count == 0)
				{
					return bFlag;
				}

				string codeFileName = null;
				string asmxFileName = null;
				string webConfigFileName = null;
				// FullName is cut at its last backslash. "C:\Web\Site\" gives "C:\Web\Site". When
				// the project path has no backslash, the folder of the existing .asmx found above
				// is used instead. When that also fails, false is returned.
				int slashIndex = projectPath.LastIndexOf("\\");
				if (slashIndex == -1)
				{
					// fall back to the folder of the existing web service
					slashIndex = targetName.LastIndexOf("\\");
					if (slashIndex != -1)
					{
						projectPath = targetName;
					}
				}
				if (slashIndex == -1)
				{
					return bFlag;
				}

				string projectFolder = projectPath.Substring(0, slashIndex);
				codeFileName = projectFolder;
				if (string.Compare(projectLanguage, "CSharp", true) == 0)
				{
					codeFileName = codeFileName + "\\App_code\\" + wsName + ".cs";
				}
				else if (string.Compare(projectLanguage, "Visual Basic", true) == 0)
				{
					codeFileName = codeFileName + "\\App_code\\" + wsName + ".vb";
				}
				asmxFileName = projectFolder + "\\" + wsName + ".asmx";
				webConfigFileName = projectFolder + "\\Web.config";

				// Only the code file is confirmed before overwrite; the .asmx, .resx and
				// Web.config are replaced without asking.
				if (File.Exists(codeFileName))
				{
					DialogResult overwrite = MessageBox.Show(CNLS.loadString("OverwriteMsg"),
						CNLS.loadString("GenerateWebMethods"), MessageBoxButtons.YesNo);
					if (overwrite == DialogResult.No)
					{
						return bFlag;
					}
				}

				// code behind file
				StreamWriter writer = File.CreateText(codeFileName);
				// For C#, each using directive is written as a raw snippet at the top of the file,
				// outside the namespace. For Visual Basic the imports are added to the namespace
				// and emitted by the generator. The web service imports appear only when an
				// existing service was found.
				if (string.Compare(projectLanguage, "CSharp", true) == 0)
				{
					CodeGeneratorOptions snippetOptions = new CodeGeneratorOptions();
					gen.GenerateCodeFromCompileUnit(new CodeSnippetCompileUnit("using System;"), writer, snippetOptions);
					gen.GenerateCodeFromCompileUnit(new CodeSnippetCompileUnit("using System.Data;"), writer, snippetOptions);
					if (webMethodFlag)
					{
						gen.GenerateCodeFromCompileUnit(new CodeSnippetCompileUnit("using System.Web.Services;"), writer, snippetOptions);
						gen.GenerateCodeFromCompileUnit(new CodeSnippetCompileUnit("using System.Web.Services.Protocols;"), writer, snippetOptions);
						gen.GenerateCodeFromCompileUnit(new CodeSnippetCompileUnit("using System.Web;"), writer, snippetOptions);
						gen.GenerateCodeFromCompileUnit(new CodeSnippetCompileUnit("using System.Web.Script.Services;"), writer, snippetOptions);
					}
					gen.GenerateCodeFromCompileUnit(new CodeSnippetCompileUnit("using IBM.Data.DB2;"), writer, snippetOptions);
					gen.GenerateCodeFromCompileUnit(new CodeSnippetCompileUnit("using System.Data.Common;"), writer, snippetOptions);
				}
				else
				{
					sampleNames.Imports.Add(new CodeNamespaceImport("System"));
					sampleNames.Imports.Add(new CodeNamespaceImport("System.Data"));
					if (webMethodFlag)
					{
						sampleNames.Imports.Add(new CodeNamespaceImport("System.Web.Services"));
						sampleNames.Imports.Add(new CodeNamespaceImport("System.Web.Services.Protocols"));
						sampleNames.Imports.Add(new CodeNamespaceImport("System.Web"));
						sampleNames.Imports.Add(new CodeNamespaceImport("System.Web.Script.Services"));
					}
					sampleNames.Imports.Add(new CodeNamespaceImport("IBM.Data.DB2"));
					sampleNames.Imports.Add(new CodeNamespaceImport("System.Data.Common"));
				}
				// The writer is closed before AddFromFile so the file on disk is complete when the
				// project picks it up.
				gen.GenerateCodeFromNamespace(sampleNames, writer, options);
				writer.Close();
				project.ProjectItems.AddFromFile(codeFileName);

				// service entry file
				if (IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(asmxFileName))
				{
					writer = File.CreateText(asmxFileName);
					if (string.Compare(projectLanguage, "CSharp", true) == 0)
					{
						// The template gets the language tag, the service name, the code file
						// extension and the fixed name twice, which matches both the namespace and
						// the renamed class.
						writer.Write(String.Format(WebServiceUtil.asmx, "c#", wsName, "cs", "XML_DECOMPOSEDOCUMENT", "XML_DECOMPOSEDOCUMENT"));
					}
					else
					{
						writer.Write(String.Format(WebServiceUtil.asmxVb, "vb", wsName, "XML_DECOMPOSEDOCUMENT", "XML_DECOMPOSEDOCUMENT"));
					}
					writer.Flush();
					writer.Close();

					// A fixed resource file is written next to the .asmx, named by appending
					// ".resx" to its full name.
					writer = File.CreateText(asmxFileName + ".resx");
					writer.Write(WebServiceUtil.asmxResx);
					writer.Flush();
					writer.Close();
				}
				project.ProjectItems.AddFromFile(asmxFileName);

				// web.config
				if (File.Exists(webConfigFileName))
				{
					File.Delete(webConfigFileName);
					writer = File.CreateText(webConfigFileName);
					if (string.Compare("CSharp", _language, true) == 0)
					{
						writer.Write(String.Format(WebServiceUtil.webConfig1));
					}
					else
					{
						writer.Write(String.Format(WebServiceUtil.webConfig));
					}
					writer.Flush();
					writer.Close();
				}
				else
				{
					writer = File.CreateText(webConfigFileName);
					writer.Write(String.Format(WebServiceUtil.webConfig));
					writer.Flush();
					writer.Close();
				}

				project.ProjectItems.AddFromFile(webConfigFileName);
				// The generated code file is opened in the editor with the view kind string given
				// here; true is set only after every file step has finished.
				VSServiceProvider.DteInst.ItemOperations.OpenFile(codeFileName, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
				bFlag = true;
			}
			catch
			{
				bFlag = false;
			}
			return bFlag;
		}

		/// <summary>
		/// Builds the service class for the designer path. The namespace is named after dsName and
		/// the class after wsName, and the same two names go to the .asmx template, so the
		/// directive points at the generated class. Methods are added in the order Select, Insert,
		/// Update, Delete, each only when its command exists and has non-empty text. File layout,
		/// overwrite prompt and Web.config handling follow the other overload.
		/// </summary>
		public static bool GenerateWebService(string dsName, DB2DataAdapter da,CodeDomProvider provider, EnvDTE.Project project, string projectPath, 
			string projectLanguage, string wsName, bool includeAjax)
		{
			bool bFlag = false;
			// Set first because GenerateWSMethod and GenerateDMLMethod read it to choose the
			// literal syntax.
			_language = projectLanguage;

			try
			{
				if (da == null)
				{
					return false;
				}		

				if (provider == null)
				{
					return false;
				}

				// create namespace
				CodeNamespace sampleNames=new CodeNamespace(dsName); 

				bool webMethodFlag = false;
				string targetName=null;
								
				// check whether the project already holds a web service
				foreach (EnvDTE.ProjectItem project_item in  project.ProjectItems)
				{
					// Same detection as the other overload: an existing .asmx turns on WebMethod
					// attributes and web imports and gives a fallback folder path.
					int big_indx = project_item.Name.IndexOf(".asmx");
					if (big_indx != -1)
					{
						webMethodFlag = true;
						targetName = project_item.get_FileNames(0);
						break;
					}
				}

				// set up the managed code
				provider.CreateCompiler();
				ICodeGenerator gen = provider.CreateGenerator(); 
				CodeGeneratorOptions options = new CodeGeneratorOptions();
				options.BlankLinesBetweenMembers = true;
				options.IndentString = "   ";
				options.BracingStyle = "C";
				CodeTypeDeclaration resultType = new CodeTypeDeclaration(wsName); 
				resultType.IsClass =true; 

				if (da.SelectCommand != null)
				{
					if (IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(da.SelectCommand.CommandText))
					{
						// add select method to service
						GenerateWSMethod(da, dsName, webMethodFlag, ref resultType, includeAjax);
					}
				}

				// insert command
				if (da.InsertCommand != null)
				{
					if (IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(da.InsertCommand.CommandText))
					{
						// Each data-changing method is appended to resultType through the ref
						// parameter. A failed method is simply missing from the class and does not
						// stop generation.
						GenerateWebTransaction(da, dsName, DACommandTypes.INSERT, webMethodFlag, projectLanguage, ref resultType);
					}
				}

				// update command
				if (da.UpdateCommand != null)
				{
					if (IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(da.UpdateCommand.CommandText))
					{
						GenerateWebTransaction(da, dsName, DACommandTypes.UPDATE, webMethodFlag, projectLanguage, ref resultType);
					}
				}

				// delete command
				if (da.DeleteCommand != null)
				{
					if (IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(da.DeleteCommand.CommandText))
					{
						GenerateWebTransaction(da, dsName, DACommandTypes.DELETE, webMethodFlag, projectLanguage, ref resultType);
					}
				}

				// Applied after the class was named, so a blank wsName gives files named after
				// dsName while the class keeps the blank name.
				if (!IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(wsName))
				{
					wsName = dsName;
				}

				if (resultType != null)
				{
					sampleNames.Types.Add(resultType);
				}

				if (sampleNames.Types.Count == 0) 
				{ 
					return bFlag; 
				}

				// Declare the namespace.
				string fileStringToWriteNameSpace =null;
				string filename = null;
				string webconfig=null;
				int indx = projectPath.LastIndexOf("\\");
				
				if (indx == -1)
				{
					// fall back to the folder of the existing web service
					indx = targetName.LastIndexOf("\\");
					if (indx != -1)
					{
						projectPath = targetName;
					}
				}

				if (indx == -1)
				{
					return bFlag;
				}

				// Folder plus "\App_code\" plus wsName and the language's extension. Folder
				// "C:\Web\Site" and wsName "Svc" give "C:\Web\Site\App_code\Svc.cs" for C#.
				fileStringToWriteNameSpace = projectPath.Substring(0, indx);
				
				if (string.Compare(_language, "CSharp", true) == 0)
				{
					fileStringToWriteNameSpace = fileStringToWriteNameSpace + "\\App_code\\" + wsName + ".cs";
				}
				else if (string.Compare(_language, "Visual Basic", true) == 0)
				{
					fileStringToWriteNameSpace = fileStringToWriteNameSpace + "\\App_code\\" + wsName + ".vb";
				}
				
				// web service
				filename = projectPath.Substring(0, indx) + "\\" + wsName + ".asmx";
				webconfig = projectPath.Substring(0, indx) + "\\Web.config";

				if (File.Exists(fileStringToWriteNameSpace))
				{
					DialogResult dlgResult = MessageBox.Show(CNLS.loadString("OverwriteMsg"), 
						CNLS.loadString("GenerateWebMethods"), MessageBoxButtons.YesNo);
					if (dlgResult == DialogResult.No)
					{ 
						return bFlag; 
					}
				}

				StreamWriter namespacefs = File.CreateText(fileStringToWriteNameSpace); 

				try
				{
				// write web service file //
				if (string.Compare(_language, "CSharp", true) == 0)
				{
					CodeGeneratorOptions csOption = new CodeGeneratorOptions();
					CodeSnippetCompileUnit systemImport =new CodeSnippetCompileUnit("using System;");
					gen.GenerateCodeFromCompileUnit(systemImport, namespacefs, csOption);
					CodeSnippetCompileUnit datImport =new CodeSnippetCompileUnit("using System.Data;");
					gen.GenerateCodeFromCompileUnit(datImport, namespacefs, csOption);

					if (webMethodFlag)
					{
						CodeSnippetCompileUnit webServiceImport =new CodeSnippetCompileUnit("using System.Web.Services;");
						gen.GenerateCodeFromCompileUnit(webServiceImport, namespacefs, csOption);

						CodeSnippetCompileUnit protImport =new CodeSnippetCompileUnit("using System.Web.Services.Protocols;");
						gen.GenerateCodeFromCompileUnit(protImport, namespacefs, csOption);

						CodeSnippetCompileUnit importWebServices =new CodeSnippetCompileUnit("using System.Web;");
						gen.GenerateCodeFromCompileUnit(importWebServices, namespacefs, csOption);

						// The script services import is added only when the AJAX option was
						// chosen, matching the ScriptService attribute that GenerateWSMethod adds.
						if (includeAjax)
						{
							CodeSnippetCompileUnit importWebScriptServices =new CodeSnippetCompileUnit("using System.Web.Script.Services;");
							gen.GenerateCodeFromCompileUnit(importWebScriptServices, namespacefs, csOption);
						}
					}

					CodeSnippetCompileUnit flatImport =new CodeSnippetCompileUnit("using IBM.Data.DB2;");
					gen.GenerateCodeFromCompileUnit(flatImport, namespacefs, csOption);
					CodeSnippetCompileUnit commonImport =new CodeSnippetCompileUnit("using System.Data.Common;");
					gen.GenerateCodeFromCompileUnit(commonImport, namespacefs, csOption);
				}
				else
				{
					sampleNames.Imports.Add(new CodeNamespaceImport("System")); 	
					sampleNames.Imports.Add(new CodeNamespaceImport("System.Data")); 	 

					if (webMethodFlag)
					{
						sampleNames.Imports.Add(new CodeNamespaceImport("System.Web.Services")); 	
						sampleNames.Imports.Add(new CodeNamespaceImport("System.Web.Services.Protocols"));
						sampleNames.Imports.Add(new CodeNamespaceImport("System.Web"));

						if (includeAjax)
						{
							sampleNames.Imports.Add(new CodeNamespaceImport("System.Web.Script.Services"));			
						}
					}

					sampleNames.Imports.Add(new CodeNamespaceImport("IBM.Data.DB2"));
					sampleNames.Imports.Add(new CodeNamespaceImport("System.Data.Common")); 
				}

				gen.GenerateCodeFromNamespace(sampleNames, namespacefs, options); 
		
				namespacefs.Close(); 

				}
				finally
				{
					namespacefs.Close();
				}
				project.ProjectItems.AddFromFile(fileStringToWriteNameSpace);

				if (IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(filename))
				{
					StreamWriter sw = File.CreateText(filename);
				
					if (string.Compare(_language, "CSharp", true) == 0)
					{
						// dsName fills the namespace slot and wsName the class slot, the same
						// names used for the CodeNamespace and CodeTypeDeclaration above.
						sw.Write(String.Format(WebServiceUtil.asmx, "c#", wsName, "cs", dsName, wsName));
					}
					else
					{
						sw.Write(String.Format(WebServiceUtil.asmxVb, "vb", wsName, dsName, wsName));
					}
				
					sw.Flush();
					sw.Close();

					System.IO.StreamWriter asmxResultStreamWriter = File.CreateText(filename + ".resx"); 
					asmxResultStreamWriter.Write(WebServiceUtil.asmxResx);
					asmxResultStreamWriter.Flush();
					asmxResultStreamWriter.Close();
				}

				project.ProjectItems.AddFromFile(filename);

				// write web.config, as required
				StreamWriter configfs;
				// Same Web.config rule as the other overload: an existing file is replaced by the
				// language-specific template, and a new one always uses webConfig.
				if (File.Exists(webconfig))
				{
					File.Delete(webconfig);
					configfs = File.CreateText(webconfig);
					if (string.Compare("CSharp", _language, true) == 0)
					{
						configfs.Write(String.Format(WebServiceUtil.webConfig1));
					}
					else
					{
						configfs.Write(String.Format(WebServiceUtil.webConfig));
					}
					configfs.Flush();
					configfs.Close();
				}
				else
				{
					configfs = File.CreateText(webconfig);
					configfs.Write(String.Format(WebServiceUtil.webConfig));
					configfs.Flush();
					configfs.Close();
				}

				project.ProjectItems.AddFromFile(webconfig);		
				VSServiceProvider.DteInst.ItemOperations.OpenFile(fileStringToWriteNameSpace, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
				bFlag = true;
			}
			catch
			{
				bFlag = false; 
			}
			return bFlag;
			
		}

        /// <summary>
        /// Builds a quoted address from the project property at index 17 plus "/", wsName and
        /// ".asmx": base "B" and service "Svc" give "\"B/Svc.asmx\"". It then starts the browser
        /// executable at the fixed path asynchronously through the task manager without waiting.
        /// Returns false only on an exception, so a null command still gives true.
        /// </summary>
        public static bool LaunchWebService(EnvDTE.Project project, string wsName)
        {
            bool bFlag = false;
            try
            {
                string url = project.Properties.Item(17).Value.ToString();
                TaskServerDataAccess tsda = new TaskServerDataAccess();
                string parameterList = "\"" + url + "/" + wsName + ".asmx" + "\"";
                TaskExecuteCommand comd = tsda.createTaskExecuteCommand("C:\\Program Files\\Internet Explorer\\iexplore", parameterList, VSServiceProvider.TaskManagerInst);

                if (comd != null)
                {
                    comd.RunAsync();
                }
                bFlag = true;
            }
            catch { }

            return bFlag;
        }

        /// <summary>
        /// Precompiles the site with aspnet_compiler. The tool path comes from the VS80COMNTOOLS
        /// variable: "C:\A\B\Common7\Tools\" splits into six parts, which passes the more-than-five
        /// check, and its first three parts give "C:\A\B\VC\aspnet_compiler". A missing variable
        /// makes Split throw, which is caught, so the method returns false.
        /// </summary>
        public static bool AddCompactFrameworkAssembly(EnvDTE.Project project)
        {
            bool bFlag = false;
            try
            {
                string evc8_path = System.Environment.GetEnvironmentVariable("VS80COMNTOOLS");
                string[] pathparts = evc8_path.Split(new char[] { '\\' });
                if (pathparts.Length > 5)
                {
                    string evc8_compiler_path = pathparts[0] + "\\" + pathparts[1] + "\\" + pathparts[2] + "\\VC\\aspnet_compiler";

                    // The virtual path is the address from its last '/' onward, so "B/Site" gives
                    // "/Site". An address without '/' makes Substring throw, and the method
                    // returns false.
                    string url = project.Properties.Item(17).Value.ToString();
                    int lastIndexOfSlash = url.LastIndexOf("/");
                    string virtualPath = url.Substring(lastIndexOfSlash, url.Length - lastIndexOfSlash);

                    // The project property at index 14 is passed as the physical path after -p.
                    // RunSync waits for the compiler and reads its error output into stdErrMsg.
                    // True means the command was built and, when non-null, run.
                    string projPath = project.Properties.Item(14).Value.ToString();
                    string parameterList = " -v \"" + virtualPath + "\" -p \"" + projPath + "\"";

                    TaskServerDataAccess tsda = new TaskServerDataAccess();
                    TaskExecuteCommand comd = tsda.createTaskExecuteCommand(evc8_compiler_path, parameterList, VSServiceProvider.TaskManagerInst);

                    string stdErrMsg = null;
                    if (comd != null)
                    {
                        comd.RunSync(out stdErrMsg);
                    }
                    bFlag = true;
                }
            }
            catch { }

            return bFlag;

        }

        /// <summary>
        /// Emits a public Insert, Update or Delete method returning the ExecuteNonQuery row count.
        /// The method creates its own connection, adapter and command, copies the design-time
        /// connection string, command type, text and parameters into it, opens the connection, and
        /// executes inside try. It rethrows DB2Exception and closes in finally. Returns false for
        /// SELECT, for a command with empty text, or on any exception; the method is added to
        /// resultType only on success.
        /// </summary>
        public static bool GenerateDMLMethod(DB2DataAdapter da, string dsName, DACommandTypes commandType, bool addWebMethod, string projectLanguage, ref CodeTypeDeclaration resultType)
        {
            bool bFlag = false;
            if (commandType == DACommandTypes.SELECT)
            {
                return bFlag;
            }

            try
            {
                bool bGenerate = false;
                DB2Command command = null;
                string commandVarName = null;
                string adapterPropertyName = null;
                string methodName = null;
                string connectionString = null;

                switch (commandType)
                {
                    case DACommandTypes.INSERT:
                        if (IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(da.InsertCommand.CommandText))
                        {
                            bGenerate = true;
                            methodName = "Insert";
                            command = da.InsertCommand;
                            commandVarName = "db2InsertCommand1";
                            adapterPropertyName = "InsertCommand";
                            connectionString = da.InsertCommand.Connection.ConnectionString;
                        }
                        break;
                    case DACommandTypes.UPDATE:
                        if (IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(da.UpdateCommand.CommandText))
                        {
                            bGenerate = true;
                            methodName = "Update";
                            command = da.UpdateCommand;
                            commandVarName = "db2UpdateCommand1";
                            adapterPropertyName = "UpdateCommand";
                            connectionString = da.UpdateCommand.Connection.ConnectionString;
                        }
                        break;
                    case DACommandTypes.DELETE:
                        if (IBM.Data.Tools.db2vcxml.StringUtil.isNotEmpty(da.DeleteCommand.CommandText))
                        {
                            bGenerate = true;
                            methodName = "Delete";
                            command = da.DeleteCommand;
                            commandVarName = "db2DeleteCommand1";
                            adapterPropertyName = "DeleteCommand";
                            connectionString = da.DeleteCommand.Connection.ConnectionString;
                        }
                        break;
                }

                if (!bGenerate)
                {
                    return bFlag;
                }

                CodeMemberMethod method = new CodeMemberMethod();
                if (addWebMethod)
                {
                    // The WebMethod attribute is added only when the project already held an
                    // .asmx, which is what addWebMethod carries.
                    method.CustomAttributes.Add(new CodeAttributeDeclaration("WebMethod"));
                }

                method.Name = methodName;
                method.ReturnType = new CodeTypeReference("System.Int32");
                method.Attributes = MemberAttributes.Public;
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Connection), "db2Connection1", new CodeObjectCreateExpression(typeof(DB2Connection))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2DataAdapter), "db2DataAdapter1", new CodeObjectCreateExpression(typeof(DB2DataAdapter))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Command), commandVarName, new CodeObjectCreateExpression(typeof(DB2Command))));
                // The design-time connection string is copied into the generated source as a plain
                // double-quoted literal.
                method.Statements.Add(new CodeSnippetExpression("db2Connection1.ConnectionString = \"" + connectionString + "\""));
                // The command is attached to the adapter property, so parameters later added
                // through that property land on the same object that ExecuteNonQuery is called on.
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + adapterPropertyName + " = " + commandVarName));
                // The enum member name is written as text, for example "CommandType.Text".
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + adapterPropertyName + ".CommandType = CommandType." + command.CommandType));

                string commandText = command.CommandText;
                IBM.Data.Tools.db2vcxml.StringUtil.fixStringForCodeGen(ref commandText);
                // C# gets a verbatim @"..." literal, so backslashes and line breaks in the
                // statement stay as written; Visual Basic gets a regular literal.
                if (string.Compare(_language, "CSharp", true) == 0)
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + adapterPropertyName + ".CommandText = @\"" + commandText + "\""));
                }
                else
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + adapterPropertyName + ".CommandText = \"" + commandText + "\""));
                }

                // Each parameter becomes a method argument named after the adjusted parameter name
                // plus "_param", typed through TypeMapping by its DB2Type, and an Add statement
                // that sets its value from that argument. For "CUSTID" of type Integer, C# gets
                // Add(@"CUSTID", DB2Type.Integer).Value = CUSTID_param.
                foreach (DB2Parameter para in command.Parameters)
                {
                    string paraName = para.ParameterName;
                    IBM.Data.Tools.db2vcxml.FileUtil.fixNameToFileFriendlyCodeGen(ref paraName);
                    CodeParameterDeclarationExpression methodPara = new CodeParameterDeclarationExpression(TypeMapping.Mapping[para.DB2Type], paraName + "_param");
                    method.Parameters.Add(methodPara);

                    string closeQuote = "\"";
                    // A name that already starts with a quote supplies its own delimiters. For
                    // "\"ID\"", C# emits @"ID" and Visual Basic emits "ID", with no extra quotes
                    // added.
                    if (para.ParameterName.StartsWith("\""))
                    {
                        closeQuote = "";
                    }
                    string openQuote = closeQuote;
                    if (string.Compare(projectLanguage, "CSharp", true) == 0)
                    {
                        openQuote = "@" + closeQuote;
                    }

                    string addFormat = "db2DataAdapter1." + adapterPropertyName + ".Parameters.Add(" + openQuote + "{0}" + closeQuote + ", DB2Type.{1}).Value = {2}";
                    method.Statements.Add(new CodeSnippetExpression(string.Format(addFormat, para.ParameterName, para.DB2Type, paraName + "_param")));
                }

                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1." + adapterPropertyName + ".Connection = db2Connection1"));
                // Open is emitted before the try, so only failures after opening reach the finally
                // that closes the connection.
                method.Statements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("db2Connection1"), "Open"));

                CodeTryCatchFinallyStatement tryExecute = new CodeTryCatchFinallyStatement();
                // result is declared before the try so the return after it can read the value.
                // Since the catch rethrows, the return is reached only after a successful execute.
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(int), "result"));
                tryExecute.TryStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("result"),
                    new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(commandVarName), "ExecuteNonQuery")));

                CodeCatchClause catchClause = new CodeCatchClause("ex", new CodeTypeReference("DB2Exception"));
                catchClause.Statements.Add(new CodeThrowExceptionStatement(new CodeVariableReferenceExpression("ex")));
                tryExecute.CatchClauses.Add(catchClause);
                tryExecute.FinallyStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("db2Connection1"), "Close"));

                method.Statements.Add(tryExecute);
                method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("result")));
                resultType.Members.Add(method);
                bFlag = true;
            }
            catch
            {
                bFlag = false;
            }
            return bFlag;
        }

        /// <summary>
        /// Returns false only for SELECT. Otherwise it is true whenever no exception escapes, and
        /// whether GenerateDMLMethod added a member shows only in resultType.
        /// </summary>
        public static bool GenerateWebTransaction(DB2DataAdapter da, string dsName, DACommandTypes commandType, bool addWebMethod, string projectLanguage, ref CodeTypeDeclaration resultType)
        {
            bool bFlag = false;
            if (commandType == DACommandTypes.SELECT)
            {
                return bFlag;
            }

            try
            {
                GenerateDMLMethod(da, dsName, commandType, addWebMethod, projectLanguage, ref resultType);
                bFlag = true;
            }
            catch
            {
                bFlag = false;
            }
            return bFlag;
        }

        /// <summary>
        /// Emits a public Shred method returning a DataSet filled from the select command, and
        /// renames the class to XML_DECOMPOSEDOCUMENT to match the namespace and .asmx that the
        /// nine-argument GenerateWebService writes. For stored procedures, input parameters with
        /// known names get constant values: RSCHEMA and DOCUMENTID from xmlDecomposeValues,
        /// XMLSCHEMANAME from xmlSchemaName, a fixed 1 for VALIDATION, and DBNull for ACTIONFILE,
        /// DOCSTORE and CONTINUE. The class always gets the WebService, WebServiceBinding and
        /// ScriptService attributes.
        /// </summary>
        public static bool GenerateXmlDecomposeMethod(DB2DataAdapter da, string dsName, bool addWebMethod, ref CodeTypeDeclaration resultType, string xmlDecomposeValues, string xmlSchemaName)
        {
            bool bFlag = false;
            string methodName = null;
            try
            {
                resultType.Name = "XML_DECOMPOSEDOCUMENT";

                if (da.SelectCommand.CommandType == CommandType.StoredProcedure)
                {
                    // The RETURN parameter is dropped from the design-time command so it is not
                    // turned into a method argument. A procedure without that parameter still
                    // gets a Shred method.
                    try
                    {
                        DB2Parameter returnPara = da.SelectCommand.Parameters["RETURN"];
                        da.SelectCommand.Parameters.Remove(returnPara);
                    }
                    catch
                    {
                    }
                }

                methodName = "Shred";
                CodeMemberMethod method = new CodeMemberMethod();
                if (addWebMethod)
                {
                    method.CustomAttributes.Add(new CodeAttributeDeclaration("WebMethod"));
                }

                method.Name = methodName;
                method.ReturnType = new CodeTypeReference("DataSet");
                method.Attributes = MemberAttributes.Public;
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Connection), "db2Connection1", new CodeObjectCreateExpression(typeof(DB2Connection))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2DataAdapter), "db2DataAdapter1", new CodeObjectCreateExpression(typeof(DB2DataAdapter))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Command), "db2SelectCommand1", new CodeObjectCreateExpression(typeof(DB2Command))));
                method.Statements.Add(new CodeSnippetExpression("db2Connection1.ConnectionString = \"" + da.SelectCommand.Connection.ConnectionString + "\""));
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand = db2SelectCommand1"));
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandType = CommandType." + da.SelectCommand.CommandType));

                string commandText = da.SelectCommand.CommandText;
                IBM.Data.Tools.db2vcxml.StringUtil.fixStringForCodeGen(ref commandText);
                if (string.Compare(_language, "CSharp", true) == 0)
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandText = @\"" + commandText + "\""));
                }
                else
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandText = \"" + commandText + "\""));
                }

                // method parameters
                foreach (DB2Parameter para in da.SelectCommand.Parameters)
                {
                    CodeParameterDeclarationExpression methodPara = new CodeParameterDeclarationExpression(TypeMapping.Mapping[para.DB2Type], para.ParameterName.Replace("@", "") + "_param");
                    if (para.Direction == ParameterDirection.InputOutput)
                    {
                        methodPara.Direction = FieldDirection.Ref;
                    }
                    if (para.Direction == ParameterDirection.Output)
                    {
                        methodPara.Direction = FieldDirection.Out;
                    }
                    if (para.Direction == ParameterDirection.ReturnValue)
                    {
                        methodPara.Direction = FieldDirection.Out;
                    }
                    method.Parameters.Add(methodPara);
                }

                // command parameters
                string addFormat = "db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1}).Value =";
                foreach (DB2Parameter para in da.SelectCommand.Parameters)
                {
                    // xmlDecomposeValues is split at its first '^': "SALES^doc1" gives schema
                    // "SALES" and document id "doc1", and "A^b^c" gives "A" and "bc". The split
                    // runs once per parameter. A value with no '^' makes Substring throw on the
                    // first parameter, which ends the method with false.
                    int caretIndex = xmlDecomposeValues.IndexOf("^");
                    string relationalSchema = xmlDecomposeValues.Substring(0, caretIndex);
                    string documentId = xmlDecomposeValues.Substring(caretIndex).Replace("^", "");
                    string paraName = para.ParameterName.Replace("@", "") + "_param";

                    // A plain statement binds every parameter from its argument. For a procedure,
                    // non-input parameters are added without a value so the procedure can return
                    // them, and input parameters are matched by name against the shredding
                    // arguments.
                    if (da.SelectCommand.CommandType != CommandType.StoredProcedure)
                    {
                        method.Statements.Add(new CodeSnippetExpression(string.Format(addFormat + " {2}", para.ParameterName, para.DB2Type, paraName)));
                    }
                    else if (para.ParameterName != "RETURN")
                    {
                        if (para.Direction != ParameterDirection.Input)
                        {
                            method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1})", para.ParameterName, para.DB2Type)));
                        }
                        else if (para.ParameterName == "RSCHEMA")
                        {
                            // The constants are placed in the generated source as quoted string
                            // literals, so the values become fixed when the code is generated.
                            method.Statements.Add(new CodeSnippetExpression(string.Format(addFormat + "\"" + relationalSchema + "\"", para.ParameterName, para.DB2Type, paraName)));
                        }
                        else if (para.ParameterName == "XMLSCHEMANAME")
                        {
                            method.Statements.Add(new CodeSnippetExpression(string.Format(addFormat + "\"" + xmlSchemaName + "\"", para.ParameterName, para.DB2Type, paraName)));
                        }
                        else if (para.ParameterName == "DOCUMENTID")
                        {
                            method.Statements.Add(new CodeSnippetExpression(string.Format(addFormat + "\"" + documentId + "\"", para.ParameterName, para.DB2Type, paraName)));
                        }
                        else if (para.ParameterName == "VALIDATION")
                        {
                            method.Statements.Add(new CodeSnippetExpression(string.Format(addFormat + "1", para.ParameterName, para.DB2Type, paraName)));
                        }
                        else if (para.ParameterName == "ACTIONFILE" || para.ParameterName == "DOCSTORE" || para.ParameterName == "CONTINUE")
                        {
                            method.Statements.Add(new CodeSnippetExpression(string.Format(addFormat + "DBNull.Value", para.ParameterName, para.DB2Type, paraName)));
                        }
                        else
                        {
                            method.Statements.Add(new CodeSnippetExpression(string.Format(addFormat + " {2}", para.ParameterName, para.DB2Type, paraName)));
                        }
                    }
                }

                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Connection = db2Connection1"));
                // No explicit Open is emitted for this method. DataAdapter.Fill opens a closed
                // connection itself and closes it again, and the finally below closes it in any
                // case.
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DataSet), "ds", new CodeObjectCreateExpression(typeof(DataSet))));

                CodeTryCatchFinallyStatement tryFill = new CodeTryCatchFinallyStatement();
                tryFill.TryStatements.Add(new CodeSnippetExpression("db2DataAdapter1.Fill(ds)"));

                // After Fill, each out or ref argument is assigned from the command parameter of
                // the same name without '@'. The cast target comes from VSDataObjectConceptMapper,
                // given the upper-case DB2Type name: DB2Type.Integer is passed as "INTEGER" and
                // the returned framework type name is written into the cast.
                if (da.SelectCommand.CommandType == CommandType.StoredProcedure)
                {
                    // copy output values back to the method parameters
                    foreach (DB2Parameter para in da.SelectCommand.Parameters)
                    {
                        if (para.ParameterName == "RETURN")
                        {
                            continue;
                        }
                        if (para.Direction == ParameterDirection.InputOutput || para.Direction == ParameterDirection.Output ||
                            para.Direction == ParameterDirection.ReturnValue)
                        {
                            string paraName = para.ParameterName.Replace("@", "") + "_param";
                            VSDataObjectConceptMapper mapper = new VSDataObjectConceptMapper();
                            object[] values = new object[] { para.DB2Type.ToString().ToUpper() };
                            string frameworkType = (string)mapper.MapValuesToConcept("", "FRAMEWORKDATATYPE", values);
                            tryFill.TryStatements.Add(new CodeSnippetExpression(paraName + " = (" + frameworkType + ")(db2DataAdapter1.SelectCommand.Parameters[\"" +
                                para.ParameterName.Replace("@", "") + "\"].Value)"));
                        }
                    }
                }

                // DB2Exception is rethrown to the caller of the generated method, and the finally
                // closes the connection whether Fill succeeds or fails.
                CodeCatchClause catchClause = new CodeCatchClause("ex", new CodeTypeReference("DB2Exception"));
                catchClause.Statements.Add(new CodeThrowExceptionStatement(new CodeVariableReferenceExpression("ex")));
                tryFill.CatchClauses.Add(catchClause);
                tryFill.FinallyStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("db2Connection1"), "Close"));

                method.Statements.Add(tryFill);
                method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ds")));
                resultType.Members.Add(method);

                resultType.CustomAttributes.Add(new CodeAttributeDeclaration("WebService"));
                resultType.CustomAttributes.Add(new CodeAttributeDeclaration("WebServiceBinding"));
                resultType.CustomAttributes.Add(new CodeAttributeDeclaration("ScriptService"));
                bFlag = true;
            }
            catch
            {
                bFlag = false;
            }
            return bFlag;
        }

        /// <summary>
        /// Emits a public Select method returning a DataSet. Its steps are those of
        /// GenerateXmlDecomposeMethod, except that every procedure input is bound from its argument
        /// rather than from constants. The class gets WebService and WebServiceBinding, and gets
        /// ScriptService only when includeAjax is set. Returns false on any exception, in which
        /// case no method is added.
        /// </summary>
        public static bool GenerateWSMethod(DB2DataAdapter da, string dsName, bool addWebMethod, ref CodeTypeDeclaration resultType, bool includeAjax)
        {
            bool bFlag = false;
            string methodName = null;
            try
            {
                if (da.SelectCommand.CommandType == CommandType.StoredProcedure)
                {
                    // check for empty return value
                    try
                    {
                        // Removal of RETURN is wrapped in its own try, so a procedure without that
                        // parameter still gets a Select method.
                        DB2Parameter returnPara = da.SelectCommand.Parameters["RETURN"];
                        da.SelectCommand.Parameters.Remove(returnPara);
                    }
                    catch
                    {
                    }
                }

                methodName = "Select";
                CodeMemberMethod method = new CodeMemberMethod();
                if (addWebMethod)
                {
                    method.CustomAttributes.Add(new CodeAttributeDeclaration("WebMethod"));
                }

                method.Name = methodName;
                method.ReturnType = new CodeTypeReference("DataSet");
                method.Attributes = MemberAttributes.Public;
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Connection), "db2Connection1", new CodeObjectCreateExpression(typeof(DB2Connection))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2DataAdapter), "db2DataAdapter1", new CodeObjectCreateExpression(typeof(DB2DataAdapter))));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DB2Command), "db2SelectCommand1", new CodeObjectCreateExpression(typeof(DB2Command))));
                method.Statements.Add(new CodeSnippetExpression("db2Connection1.ConnectionString = \"" + da.SelectCommand.Connection.ConnectionString + "\""));
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand = db2SelectCommand1"));
                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandType = CommandType." + da.SelectCommand.CommandType));

                string commandText = da.SelectCommand.CommandText;
                IBM.Data.Tools.db2vcxml.StringUtil.fixStringForCodeGen(ref commandText);
                if (string.Compare(_language, "CSharp", true) == 0)
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandText = @\"" + commandText + "\""));
                }
                else
                {
                    method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.CommandText = \"" + commandText + "\""));
                }

                // method parameters
                foreach (DB2Parameter para in da.SelectCommand.Parameters)
                {
                    CodeParameterDeclarationExpression methodPara = new CodeParameterDeclarationExpression(TypeMapping.Mapping[para.DB2Type], para.ParameterName.Replace("@", "") + "_param");
                    if (para.Direction == ParameterDirection.InputOutput)
                    {
                        methodPara.Direction = FieldDirection.Ref;
                    }
                    if (para.Direction == ParameterDirection.Output)
                    {
                        methodPara.Direction = FieldDirection.Out;
                    }
                    if (para.Direction == ParameterDirection.ReturnValue)
                    {
                        methodPara.Direction = FieldDirection.Out;
                    }
                    method.Parameters.Add(methodPara);
                }

                // command parameters
                foreach (DB2Parameter para in da.SelectCommand.Parameters)
                {
                    string paraName = para.ParameterName.Replace("@", "") + "_param";
                    if (da.SelectCommand.CommandType != CommandType.StoredProcedure)
                    {
                        method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1}).Value = {2}", para.ParameterName, para.DB2Type, paraName)));
                    }
                    else if (para.ParameterName != "RETURN")
                    {
                        // Procedure inputs take their argument values. Output-type parameters are
                        // added empty and are read back into the out or ref arguments after Fill.
                        if (para.Direction == ParameterDirection.Input)
                        {
                            method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1}).Value = {2}", para.ParameterName, para.DB2Type, paraName)));
                        }
                        else
                        {
                            method.Statements.Add(new CodeSnippetExpression(string.Format("db2DataAdapter1.SelectCommand.Parameters.Add(\"{0}\", DB2Type.{1})", para.ParameterName, para.DB2Type)));
                        }
                    }
                }

                method.Statements.Add(new CodeSnippetExpression("db2DataAdapter1.SelectCommand.Connection = db2Connection1"));
                method.Statements.Add(new CodeVariableDeclarationStatement(typeof(DataSet), "ds", new CodeObjectCreateExpression(typeof(DataSet))));

                CodeTryCatchFinallyStatement tryFill = new CodeTryCatchFinallyStatement();
                tryFill.TryStatements.Add(new CodeSnippetExpression("db2DataAdapter1.Fill(ds)"));

                if (da.SelectCommand.CommandType == CommandType.StoredProcedure)
                {
                    // copy output values back to the method parameters
                    foreach (DB2Parameter para in da.SelectCommand.Parameters)
                    {
                        if (para.ParameterName == "RETURN")
                        {
                            continue;
                        }
                        if (para.Direction == ParameterDirection.InputOutput || para.Direction == ParameterDirection.Output ||
                            para.Direction == ParameterDirection.ReturnValue)
                        {
                            string paraName = para.ParameterName.Replace("@", "") + "_param";
                            VSDataObjectConceptMapper mapper = new VSDataObjectConceptMapper();
                            object[] values = new object[] { para.DB2Type.ToString().ToUpper() };
                            string frameworkType = (string)mapper.MapValuesToConcept("", "FRAMEWORKDATATYPE", values);
                            tryFill.TryStatements.Add(new CodeSnippetExpression(paraName + " = (" + frameworkType + ")(db2DataAdapter1.SelectCommand.Parameters[\"" +
                                para.ParameterName.Replace("@", "") + "\"].Value)"));
                        }
                    }
                }

                CodeCatchClause catchClause = new CodeCatchClause("ex", new CodeTypeReference("DB2Exception"));
                catchClause.Statements.Add(new CodeThrowExceptionStatement(new CodeVariableReferenceExpression("ex")));
                tryFill.CatchClauses.Add(catchClause);
                tryFill.FinallyStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("db2Connection1"), "Close"));

                method.Statements.Add(tryFill);
                method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ds")));
                resultType.Members.Add(method);

                resultType.CustomAttributes.Add(new CodeAttributeDeclaration("WebService"));
                resultType.CustomAttributes.Add(new CodeAttributeDeclaration("WebServiceBinding"));
                // ScriptService goes on the class only for the AJAX option, matching the script
                // services import written by the eight-argument GenerateWebService.
                if (includeAjax)
                {
                    resultType.CustomAttributes.Add(new CodeAttributeDeclaration("ScriptService"));
                }
                bFlag = true;
            }
            catch
            {
                bFlag = false;
            }
            return bFlag;
        }

        #endregion
        #endregion

    }

}
