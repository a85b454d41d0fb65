/*
 * Runs the designer view for a data web service. One widget holds the service name and namespace;
 * the other holds a grid of operations, each a name plus an SQL statement or a procedure name.
 * generateArtifacts fills a template generator config from that grid, and generateTrailer adds the
 * server settings. generateWSDL or generateWSDLForShowScript then run the template's XSLT and
 * write the files, and Deploy chains these steps, builds the archive with newWar and hands it to
 * DeployUtility. The field ds holds the server options shared by all these steps and is read at
 * fixed table and row positions. FromObject and ToObject move data between the widgets and the
 * WebService object, and the save methods store the grid and options as a blob row.
 */
namespace IBM.Data.Tools.GUI.Designers.DWS
{
    using System;
    using System.IO;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Diagnostics;
	using System.Net.Sockets;
	using System.Runtime.InteropServices;
	using System.Xml;
	using System.Xml.XPath;
	using System.Xml.Xsl;
	using System.Security.Principal;

    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Provider.Package.Common;
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Widgets;


    using IBM.Data.DB2;
    using IBM.Data.Tools.db2vcutl91.util;
    using System.Data.Common;

    using IBM.Data.Tools.Provider.Common;
    using System.Reflection;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.Shell;
    using System.IO.Compression;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;




	/// <summary>
    /// This class handles the Web Service deployment view in the designer
	/// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    
    public class WebSvceInfoView : ScriptCodeEditorView 
	{
        
        #region Instance variable declaration

		/// <summary>
		/// Holds designer components; Dispose releases it when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set in PostInitialize by casting ParentDesigner; it stays null if the parent designer is
		/// of another type.
		/// </summary>
		public DataWebSvceDesigner DWSDesigner;
		private WebSvceNameWidget webSvceNameWidget1;
		public WebSvceOperationsWidget webSvceOperationsWidget1;
        /// <summary>
        /// The data connection that owns the edited WebService, set in InitializeTheChildren. The
        /// save, duplicate-check and advanced-options code all run their commands through it.
        /// </summary>
        private DataConn dc;
        /// <summary>
        /// Server options DataSet, null until the advanced-options dialog returns OK or
        /// generateTrailer fills it through ServerInfo. Positions read by this class: Tables[0] row
        /// 0 columns 0–3 are server name, deploy server entry, install location and host; Tables[1]
        /// row 0 column 0 is the port; Tables[3] rows 0–2 column 1 feed the context root and
        /// datasource ids; Tables[4] row 0 column 2 "Y" opens the invocation dialog.
        /// </summary>
        private DataSet ds = null;
        /// <summary>
        /// Filled by ToObject from the first deploy server entry and saved as the "depsrvr" option.
        /// </summary>
        private string deployServer = null;
        /// <summary>
        /// WSDL address. Deploy builds it from host, port and service name, FromObject in ALTER
        /// mode reads it from UserData[3], and both save methods store it.
        /// </summary>
        public string wsdlLocn = "";
        public string endPoint = "";
        /// <summary>
        /// Pretty-printed WSDL text stored by OnShowScriptMethod.
        /// </summary>
        public string wsdl = null;
        /// <summary>
        /// Key of this service's row in SYSWS.DTWSPRJ95. saveWebServiceInfoToDB assigns a new Guid,
        /// FromObject in ALTER mode takes it from the object, and saveUpdateWebServiceInfoToDB
        /// writes to that row.
        /// </summary>
        public string wsId = "";
        /// <summary>
        /// Framed error text built by generateWSDLForShowScript when no server settings are
        /// available; it is also sent to the output manager.
        /// </summary>
        public string wsDesErrors = "";

        #endregion Instance variable declaration
		#region Constructors

        /// <summary>
        /// The Constructor: Takes in the parent - Data Web Services Designer
        /// </summary>
		public WebSvceInfoView ()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Deactivate from in-view test data tab.
             OnDeActivateHandler +=
                new ActivateDesignerEventHandler(this.WebSvceInfoView_OnDeActivateHandler);
			// Activate from in-view test data tab.
             OnActivateHandler +=
                new ActivateDesignerEventHandler(this.WebSvceInfoView_OnActivateHandler);
		}

		#endregion  Constructors
		/// <summary>
		/// Initialize child widgets.
		/// </summary>
		protected override void InitializeTheChildren (IBMVSWidgetManager manager, string xPath)
		{
            // The view expects the input object to be a WebService whose Parent is a DataConn. dc
            // depends on both casts.
            WebService ws = this.ParentDesigner.InputObject as WebService;

            dc = ws.Parent as DataConn;

            // Both widgets are initialized with this view as owner before their properties are
            // set.
            webSvceNameWidget1.Initialize(this, null);
            webSvceNameWidget1.ExpandInitially = true;

            webSvceOperationsWidget1.Initialize(this, null);
            webSvceOperationsWidget1.ExpandInitially = true;


            // The column definition is taken from the operations widget and applied back at 103,
            // after the name widget has been resized.
            DataTable dtWidth = webSvceOperationsWidget1.DefineGridColumns();

            // Shrinks the name section by 70 pixels from its designed height.
            webSvceNameWidget1.Height = webSvceNameWidget1.Height - 70;
            webSvceOperationsWidget1.SetGridColumnsDefinition(dtWidth);

			this.ToolbarActivateImage = DB2DesignerGraphics.GetWebSvceInfoViewImage();

            // Starts with the resource default namespace. FromObject in ALTER mode overwrites it
            // with the saved value.
            this.webSvceNameWidget1.txtNamespaceURI.Text = CNLS.loadString("DEFAULT_WEBSVCE_URI");
            // Gives the operations widget the connection XML and the owning DataConn so it can
            // work against the same database.
            this.webSvceOperationsWidget1.setDataConnXML(this.DataConnectionXML, this.dc);

            // The advanced-options button opens the server dialog. An OK result replaces ds (see
            // btnAdvOptions_Click).
            webSvceNameWidget1.btnAdvOptions.Click += new EventHandler(btnAdvOptions_Click);

		}


        /// <summary>
        /// This method is called from InitializeTheChildren.
        /// Do not modify/add/delete initialization here.
        /// Use InitializeTheChildren for that purpose.
        /// Use this method to call nly those APIs that requires all child widgets to be initialized.
        /// Refer method PostRealize.
        /// </summary>
        protected override void PostInitialize()
        {
            // Done here rather than in InitializeTheChildren because the parent designer must be
            // fully set up first.
            DWSDesigner = ParentDesigner as DataWebSvceDesigner;
            // The returned DataSet is discarded here. ServerInfo calls getDefaultAdvOptions again
            // whenever ds is still null.
            this.webSvceNameWidget1.getDefaultAdvOptions();
        }


        /// <summary>
        /// This method is called to change the widget captions when the language is changed.
        /// NL support for the captions is inlined in this method.
        /// </summary>
        public override void NLSize()
        {
            // Title and tooltip come from the resource loader, so they follow the current UI
            // language.
            this.DesignerTitle= CNLS.loadString("WEBSVC_INFO_VIEW_TITLE");
            this.ToolbarActivateToolTip = CNLS.loadString("WEBSVC_INFO_VIEW");

            // The name widget localizes its own labels; only its section title is set from here.
            webSvceNameWidget1.NLSize();
            webSvceNameWidget1.TitleCaption = CNLS.loadString("WEBSVCENAME_WGT_SECTION_TITLE");

            webSvceOperationsWidget1.TitleCaption = CNLS.loadString("OPERATIONS_WGT_SECTION_TITLE");
        }


        /// <summary>
        /// Method which is overriden and called to enable accesibility.
        /// </summary>
        public override void Accesselize()
        {
            webSvceNameWidget1.Accesselize();
            webSvceOperationsWidget1.Accesselize();
            // Accessible name and description reuse whatever title caption is current, so they
            // match NLSize's result only if NLSize ran first.
            webSvceOperationsWidget1.AccessibleName = webSvceOperationsWidget1.TitleCaption;
            webSvceOperationsWidget1.AccessibleDescription = webSvceOperationsWidget1.TitleCaption;
        }
        

        /// <summary>
        /// Builds the web archive. It runs CreateWr.exe from the tools folder, passing the project
        /// folder and a zip path in C:\Temp, waits for it to exit, then copies the zip to a .war
        /// beside it. It returns only the file name, and Deploy adds the folder.
        /// </summary>
        private String newWar(String location)
        {
            
            String newLoc = location;
            // Drops the last character, the trailing separator Deploy appends.
            // "…\svcProjectOrders\" becomes "…\svcProjectOrders".
            newLoc = newLoc.Substring(0, newLoc.Length - 1);
            // For service name "Orders" this gives "svcProjectOrders.zip"; the .war at 232 gets
            // the same base name.
            String name = "svcProject" + this.webSvceNameWidget1.txtWebSvceName.Text + ".zip";
            String cw = VSHelperFncs.GetToolsInstallPath() + "\\CreateWr.exe";
            ProcessStartInfo startInfo = new ProcessStartInfo(cw);
            startInfo.CreateNoWindow = true;

            
            String arg = "";
            
            // C:\Temp must exist as the tool's output folder; it is created when missing.
            DirectoryInfo di = new DirectoryInfo("C:\\Temp");
            try
            {
                di.Refresh();
            }
            catch
            { }

            if (!di.Exists)
            {
                di.Create();
            }

            String target = "C:\\Temp";
            // Any stale zip from an earlier run is deleted so the tool writes a fresh one;
            // failures to refresh or delete are ignored.
            FileInfo fin = new FileInfo("C:\\Temp\\" + name);
            try
            {
                fin.Refresh();
            }
            catch
            { }
            if (fin.Exists)
            {
                try
                {
                    fin.Delete();
                }
                catch
                { }
            }
            // Quotes the folder argument when it holds a space, so the tool receives it as a
            // single argument.
            if (newLoc.IndexOf(" ") != -1)
            {
                arg += "\"" + newLoc + "\"";
            }
            else
                arg += newLoc;
            if (!target.EndsWith("\\"))
            {
                target += "\\";
            }
            target += name;

            // Example argument string: "C:\My Temp\…\svcProjectOrders"
            // C:\Temp\svcProjectOrders.zip. Only the part containing a space gets quotes.
            if (target.IndexOf(" ") != -1)
            {
                arg += " \"" + target + "\"";
            }
            else
                arg += (" " + target);
            startInfo.Arguments = arg;
            
            
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            // The UI thread blocks until the tool exits. Its exit code is not read; the File.Copy
            // below throws if no zip was produced.
            Process p = Process.Start(startInfo);
            p.WaitForExit();


            try
            {
                // File.Copy without an overwrite flag throws when the target exists, so any old
                // .war is removed first.
                System.IO.File.Delete("C:\\Temp\\svcProject" + this.webSvceNameWidget1.txtWebSvceName.Text + ".war");
            }
            catch { }
            System.IO.File.Copy("C:\\Temp\\" + name, "C:\\Temp\\svcProject" + this.webSvceNameWidget1.txtWebSvceName.Text + ".war");
            return ("svcProject" + this.webSvceNameWidget1.txtWebSvceName.Text + ".war");
        }

        public static string GetTempDir()
        {
            // Path.GetTempPath ends with a separator, so callers append "dwsdotnetprojects\…"
            // directly.
            return Path.GetTempPath();
        }

        

        /// <summary>
        /// Applies the stylesheet text transfomsrc to the XML text xml and returns the result as a
        /// string. A stylesheet load error is traced and shown in a message box, transform becomes
        /// null and no output is produced. An empty input document is skipped the same way.
        /// </summary>
        string transformXML(String transfomsrc, String xml)
        {

            XslCompiledTransform transform = new XslCompiledTransform();
            StringWriter output = null;
            
            // Load the style sheet.
            StringReader stringReader = new StringReader(transfomsrc);
            if (stringReader != null)
            {
                XmlTextReader xsltReader = new XmlTextReader(stringReader);
                // A null resolver stops the stylesheet reader from fetching external resources
                // while it loads.
                xsltReader.XmlResolver = null;

                try
                {
                    transform.Load(xsltReader);
                }
                catch (Exception e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.WSDEPLOY).TraceError, "XSLT error:" + e.Message);
                    VsaiDB2Trace.FncData(708, 1, e.Message);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                    transform = null;
                }

                if (transform != null)
                {

                    // Load the data and transform.
                    XmlDocument doc = new XmlDocument();
                    // LoadXml throws on malformed input; this method does not catch that, so it
                    // propagates to the caller.
                    doc.LoadXml(xml);
                    if (doc != null && doc.InnerXml.Length > 0)
                    {
                        output = new StringWriter();
                        XPathNavigator nav = doc.CreateNavigator();


                        // Writing to a StringWriter makes any emitted XML declaration name utf-16,
                        // which generateWSDL later rewrites.
                        transform.Transform(nav, null, output);
                    }
                }
            }

            return output.ToString();
        }

        public override void OnShowScriptMethod(object sender, IBMVSScriptEventArgs args)
        {
            // The Show Script action stores the generated WSDL in the wsdl field instead of
            // deploying anything.
            this.wsdl = generateWSDLForShowScript();
        }
        /// <summary>
        /// Produces the same WSDL as Deploy would, in a freshly rebuilt working folder, and returns
        /// it indented. No archive is built. Missing server settings still return a WSDL, built
        /// without the trailer's server settings, after showing an error.
        /// </summary>
        public String generateWSDLForShowScript()
        {
            // Makes sure the DSWS template folder exists under the tools path before it is copied
            // below.
            createWorkingDir();

            String targetDir = "";
            DirectoryInfo workingDir = null;
            String svcName = "";
            try
            {
                svcName = this.webSvceNameWidget1.txtWebSvceName.Text;
                // The working folder lives under the user temp folder; for service "Orders" it is
                // <temp>dwsdotnetprojects\svcProjectOrders.
                targetDir = GetTempDir() + "dwsdotnetprojects\\svcProject" + svcName;

                System.Windows.Forms.Application.DoEvents(); // let windows send wm_paint msg 

                workingDir = new DirectoryInfo(targetDir);
                workingDir.Refresh();
                // Any earlier folder for the same service is deleted recursively so no stale files
                // from a previous run remain.
                if (workingDir.Exists)
                {
                    workingDir.Delete(true);
                }
                workingDir.Create();
            }
            catch
            {
                //  catch all possible exceptions. If something goes wrong, the subsequent access to these locations will 
                // ... throw proper messages to end user.
            }

            // VJ's project folder :<ToolsInstallDirectory>\vsnet\DSWS

            string vjProjectBinFolder = "";
            vjProjectBinFolder = VSHelperFncs.GetToolsInstallPath() + "\\DSWS";
            string targetProjectBinFolder = targetDir;
            // Copies the template project, which must supply generateWSDL.xsl read at 336, into
            // the working folder.
            DeployUtility.copyDirectory(vjProjectBinFolder, targetProjectBinFolder);

            System.Windows.Forms.Application.DoEvents(); // let windows send wm_paint msg 

            // Generate the artifacts
            XmlDocument xdoc = null;
            // Order matters: generateArtifacts clones operations from the template's placeholder
            // nodes, and generateTrailer then removes those placeholders and sets ds.
            generateArtifacts(out xdoc);
            bool returnCode = generateTrailer(xdoc);

            // The filled config is saved into the working folder; this path does not delete it
            // afterwards.
            xdoc.Save(targetDir + "\\generatorConfig.xml");

            StreamReader xslSR = new StreamReader(targetDir + "\\generateWSDL.xsl");
            String xslContent = xslSR.ReadToEnd();
            xslSR.Close();
            string wsdlFromXslt = transformXML(xslContent, xdoc.InnerXml);
            XmlDocument out2Doc = new XmlDocument();
            // The transform result is parsed and then re-indented. PrettyPrint returns an empty
            // string if it cannot parse its input.
            out2Doc.LoadXml(wsdlFromXslt);
            wsdlFromXslt = PrettyPrint(out2Doc.InnerXml);
        
            // Reached when generateTrailer found no server settings. The framed message is thrown
            // and caught right below, so the net effect is a general error box plus the message in
            // the output manager.
            if (!returnCode)
            {
                try
                {
                    string msg1 = CNLS.loadString("USER_ERROR_WEBSERVICE_MISSING_DEPLOYSERVER_FORWSDL");
                    wsDesErrors = "* " + CNLS.loadString("USER_ERROR_DESIGNER_HEADER")
                        + " " + CNLS.loadString("WEBSVCE_ERROR_HEADER") + " *\r\n"
                    + msg1 + "\r\n"
                    + "* " + CNLS.loadString("USER_ERROR_DESIGNER_TRAILER")
                        + " " + CNLS.loadString("WEBSVCE_ERROR_HEADER") + " *";

                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.WSUI).TraceError, wsDesErrors);

					VsaiDB2Trace.FncData(707, 1, wsDesErrors);
                    throw new VSCreateDDLException(wsDesErrors, null);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(CNLS.loadString("DesignerExecError")
                        + "\r\n"
                        + CNLS.loadString("DesignerExecErrorp"), CNLS.loadString("DB2_GENERAL_ERROR")
                        );
                    VSServiceProvider.OutputManagerInst.AddMessage(this.wsDesErrors);
                }
            }
            return wsdlFromXslt;
        }

        /// <summary>
        /// Full deployment: fills in the template project, writes the WSDL and config files, builds
        /// the .war, copies or deploys it to the chosen server and checks that the WSDL can be read
        /// back. Returns true on success and also when the user cancels the Tomcat prompt. Returns
        /// false when no server settings are available or the operations cannot be read from the
        /// deployed WSDL.
        /// </summary>
        public bool Deploy()
        {
            // Deploy begins like generateWSDLForShowScript: it ensures the template folder exists,
            // then rebuilds the per-service working folder from it.
            createWorkingDir();

            String targetDir = "";
            DirectoryInfo workingDir = null;
            String svcName = "";

            try
            {
                svcName = this.webSvceNameWidget1.txtWebSvceName.Text;
                targetDir = GetTempDir() + "dwsdotnetprojects\\svcProject" + svcName;

                // Progress messages go to the output window, and the DoEvents calls between steps
                // let it repaint while work runs on the UI thread.
                IBMVSDesigner.WriteOutput ("Starting deployment of "+ svcName +"...");

                System.Windows.Forms.Application.DoEvents(); // let windows send wm_paint msg 

                workingDir = new DirectoryInfo(targetDir);
                workingDir.Refresh();
                if (workingDir.Exists)
                {
                    workingDir.Delete(true);
                }
                workingDir.Create();
            }
            catch
            {
                //  catch all possible exceptions. If something goes wrong, the subsequent access to these locations will 
                // ... throw proper messages to end user.
            }

            // VJ's project folder :<ToolsInstallDirectory>\vsnet\DSWS

            string vjProjectBinFolder = "";
            vjProjectBinFolder = VSHelperFncs.GetToolsInstallPath() + "\\DSWS";
            string targetProjectBinFolder = targetDir;
            // The template copy supplies generateWSDL.xsl and the WEB-INF files that generateWSDL
            // edits in place.
            DeployUtility.copyDirectory(vjProjectBinFolder, targetProjectBinFolder);

            IBMVSDesigner.WriteOutput(IBM.Data.Tools.Utilities.Common.CNLS.loadString("WEBSERVICE_CREATE_MSG") + " " + svcName);
            

            System.Windows.Forms.Application.DoEvents(); // let windows send wm_paint msg 

            // Generate the artifacts
            generateWSDL(targetDir);
            // generateWSDL returns early, writing nothing, when generateTrailer finds no server
            // settings. ds is the field it leaves null in that case.
            if (ds == null)
            {
                IBMVSDesigner.WriteOutput(CNLS.loadString("USER_ERROR_WEBSERVICE_MISSING_DEPLOYSERVER_FORWSDL"));
                return false;
            }
            IBMVSDesigner.WriteOutput(IBM.Data.Tools.Utilities.Common.CNLS.loadString("WEBSERVICE_CREATE_SUCCESS") + " " + svcName);
            
            System.Windows.Forms.Application.DoEvents(); // let windows send wm_paint msg 

            IBMVSDesigner.WriteOutput(IBM.Data.Tools.Utilities.Common.CNLS.loadString("WAR_FILE_CREATE_MSG") + " " + svcName);
            
            System.Windows.Forms.Application.DoEvents(); // let windows send wm_paint msg

            try
            {
                // These two files are removed from the working folder before it is handed to
                // newWar. Missing files are ignored.
                File.Delete(targetDir + "\\Config.xml");
            }
            catch { }
            
            try
            {
                File.Delete(targetDir + "\\generateWSDL.xsl");
            }
            catch { }
            // Upper-casing both sides makes the server-name comparison ignore case.
            String servname = ds.Tables[0].Rows[0][0].ToString().ToUpperInvariant();
            bool tomcatflag = false;
            if (servname == "Apache Tomcat v5.5".ToUpperInvariant())
            {
                //in case of tomcat we need to prompt saying that axis will be deployed separately....

                String axisPrompt = "You selected the SOAP binding type for Web service '" + this.webSvceNameWidget1.txtWebSvceName.Text + "'. By\r\n";
                axisPrompt = axisPrompt + "default, the selected Web server product 'Apache Tomcat v5.5' does\r\n"; 
                axisPrompt = axisPrompt + "not include support for Apache Axis SOAP processing.\r\n";
                axisPrompt = axisPrompt + "\r\n";
                axisPrompt = axisPrompt + "\r\n";
                axisPrompt = axisPrompt + "Download and install a supported version of Apache Axis before using the\r\n";
                axisPrompt = axisPrompt + "SOAP binding type. You can download it from http://ws.apache.org/axis.";
                // Cancel stops here and returns true, which the summary above also documents; the
                // archive has not been built.
                DialogResult result = MessageBox.Show(axisPrompt, "Web Service Requires Apache Axis SOAP Engine", MessageBoxButtons.OKCancel);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    IBMVSDesigner.WriteOutput("Web service deployment aborted.");
                    return true;
                }
                

                
                // servname is reused from here on as the server subfolder that receives the
                // archive.
                servname = "\\webapps\\";
                tomcatflag = true;
                try
                {
                    File.Delete(targetDir + "\\WEB-INF\\geronimo-web.xml");
                }
                catch { }
                string ctxst = CreateContext();
                StreamWriter sw = new StreamWriter(targetDir + "\\META-INF\\context.xml");
                sw.WriteLine(ctxst);
                sw.Close();
            }
            else
            {
                servname = "\\deploy\\";

            }
            // Deploy appended the trailing separator because newWar strips one character before
            // using the folder path.
            string warFileName = newWar(targetDir + "\\");

            IBMVSDesigner.WriteOutput(IBM.Data.Tools.Utilities.Common.CNLS.loadString("WAR_FILE_CREATE_SUCCESS") + " " + svcName + "\r\n" + IBM.Data.Tools.Utilities.Common.CNLS.loadString("WEBSERVICE_START_SRVR_MSG"));
            
            System.Windows.Forms.Application.DoEvents();
            // genOtherFiles has an empty body, so this call does nothing.
            genOtherFiles();

            // Deploy the war file - go to MM and deploy the service as .war file only
            string mmLocn = ds.Tables[0].Rows[0].ItemArray[2].ToString();
            try
            {
                // Any earlier archive at the destination is deleted before the server step; a
                // missing file is ignored.
                File.Delete(mmLocn + servname + warFileName);
            }
            catch { }

            DirectoryInfo di = null;
            // C:\Temp is created when missing, because the non-Tomcat branch passes the archive
            // from there.
            try
            {
                di = new DirectoryInfo("C:\\Temp");
                di.Refresh();
                if (!di.Exists)
                {
                di.Create();
                }
            }
            catch
            {
                if (!di.Exists)
                {
                    di.Create();
                }

            }

            System.Windows.Forms.Application.DoEvents();
            // The Tomcat path gets the archive's location inside the server folder; every other
            // server gets the copy newWar left in C:\Temp.
            if (tomcatflag)
                DeployUtility.STartTomcat(ds, mmLocn + servname + warFileName);
            else
                DeployUtility.StartWAS(ds, "C:\\Temp\\" + warFileName);
            IBMVSDesigner.WriteOutput (IBM.Data.Tools.Utilities.Common.CNLS.loadString("WEBSERVICE_STARTED_SRVR_MSG")); 
            System.Windows.Forms.Application.DoEvents();
            
            // Built from the host (Tables[0] column 3), the port (Tables[1] row 0), "/svcProject"
            // plus the service name, and "/wsdl". The same form is used at 558.
            this.wsdlLocn = "http://" + ds.Tables[0].Rows[0].ItemArray[3].ToString() + ":" + ds.Tables[1].Rows[0].ItemArray[0].ToString() + "/svcProject" + this.webSvceNameWidget1.txtWebSvceName.Text + "/wsdl";

            // The consumer is pointed at the new WSDL address. A GetOperations failure makes
            // Deploy return false, meaning the deployed service could not be read back.
            dc.VsConnInst.IBMWebServiceConsumer.Initialize(wsdlLocn);

            if (dc.VsConnInst != null && dc.VsConnInst.IBMWebServiceConsumer != null)
            {
                try
                {
                    dc.VsConnInst.IBMWebServiceConsumer.GetOperations();
                }
                catch
                {
                    return false;
                }
            }

            IBMVSDesigner.WriteOutput (IBM.Data.Tools.Utilities.Common.CNLS.loadString("WEBSERVICE_DEPLOY_SUCCESS") + " " + svcName); 
            
            // A "Y" in Tables[4] row 0 column 2 opens the invocation dialog on the deployed WSDL.
            // Any exception from the dialog is swallowed.
            if (ds.Tables[4].Rows[0].ItemArray[2].ToString().Equals("Y")) //Call new wizard
            {
                try
                {
                    webServiceInvocationDlgWindow win = new webServiceInvocationDlgWindow();

                    // This local dc hides the field of the same name within this block.
                    DataConn dc = null;
                    WebService ws = this.ParentDesigner.InputObject as WebService;
                    dc = ws.Parent as DataConn;

                    win.vsConn = dc.VsConnInst;
                    win.wsURL = "http://" + ds.Tables[0].Rows[0].ItemArray[3].ToString() + ":" + ds.Tables[1].Rows[0].ItemArray[0].ToString() + "/svcProject" + this.webSvceNameWidget1.txtWebSvceName.Text + "/wsdl";
                    win.StartPosition = FormStartPosition.CenterScreen;
                    win.ShowDialog();


                }
                catch
                { }

            }

            return true;
            

        }
        private void genOtherFiles()
        {
        }

        /// <summary>
        /// Makes sure DSWS exists under the tools path. If it does not, copies it from
        /// tools\vsnet\projecttemplates\DSWS under the tools path's parent. Errors are swallowed,
        /// so a failure shows up when the folder is used later.
        /// </summary>
        private void createWorkingDir()
        {
            try
            {
                string toolsInstallDir = VSHelperFncs.GetToolsInstallPath();
                DirectoryInfo workingDirTools = new DirectoryInfo(toolsInstallDir + "\\DSWS");
                if (workingDirTools.Exists)
                {
                    return;
                }
                String target = VSHelperFncs.GetToolsInstallPath ();
                String source = VSHelperFncs.GetToolsInstallPath();
                // Cuts the last path segment. "C:\X\bin" becomes "C:\X", so the source is
                // "C:\X\tools\vsnet\projecttemplates\DSWS".
                source = source.Substring (0, source.LastIndexOf("\\"));
                DeployUtility.copyDirectory(source + "\\tools\\vsnet\\projecttemplates\\DSWS", target );
            }
            catch
            {
                //  catch all possible exceptions. If something goes wrong, the subsequent access to these locations will 
                // ... throw proper messages to end user.
            }
        }

        /// <summary>
        /// Returns the context.xml text for the Tomcat branch. Char 34 is the double quote, so the
        /// output is an XML declaration, &lt;Context path=""&gt;, a ResourceLink with
        /// global=Tables[3] row 1 column 1, name="jdbc/&lt;service&gt;" and
        /// type="javax.sql.DataSource", and &lt;/Context&gt;.
        /// </summary>
        private String CreateContext()
        {
            String jndiName = ds.Tables[3].Rows[1][1].ToString();
            String innerpart = "jdbc/" + this.webSvceNameWidget1.txtWebSvceName.Text;
            String resultValue = "<?xml version="+
            (System.Convert.ToChar(34)).ToString()+"1.0"+(System.Convert.ToChar(34)).ToString() +" encoding="+
            (System.Convert.ToChar(34)).ToString()+"UTF-8"+(System.Convert.ToChar(34)).ToString()+"?>\r\n";
            resultValue = resultValue + "<Context path="+ (System.Convert.ToChar(34)).ToString() +(System.Convert.ToChar(34)).ToString() + ">\r\n";
            resultValue = resultValue + "<ResourceLink global="+(System.Convert.ToChar(34)).ToString()+
            jndiName + (System.Convert.ToChar(34)).ToString()+" name="+(System.Convert.ToChar(34)).ToString()+
            innerpart+(System.Convert.ToChar(34)).ToString()+" type="+(System.Convert.ToChar(34)).ToString()+
            "javax.sql.DataSource"+(System.Convert.ToChar(34)).ToString()+"/>\r\n";
            resultValue = resultValue + "</Context>";
            return resultValue;
        }

        /// <summary>
        /// Builds the config and the WSDL, then edits the copied template under path in place. It
        /// writes WEB-INF\wsdl\&lt;name&gt;.wsdl, renames the service in server-config.wsdd, saves
        /// a trimmed WEB-INF\Config.xml, and fills geronimo-web.xml and web.xml with names from ds.
        /// </summary>
        public void generateWSDL(String path)
        {
            String svcname = this.webSvceNameWidget1.txtWebSvceName.Text;
            XmlDocument xdoc = null;
            generateArtifacts(out xdoc);
            bool returnCode = generateTrailer(xdoc);
            // Missing server settings end the method silently, with nothing written; Deploy
            // detects this by finding ds null.
            if (!returnCode)
                return;

            xdoc.Save(path + "\\generatorConfig.xml");

            StreamReader xslSR = new StreamReader(path + "\\generateWSDL.xsl");
            String xslContent = xslSR.ReadToEnd();
            xslSR.Close();
            string wsdlFromXslt = transformXML(xslContent, xdoc.InnerXml);

            // Replacing utf-16 with utf-8 text since jsp code in extension does not like utf-16
			wsdlFromXslt = wsdlFromXslt.Replace("utf-16", "utf-8");

			XmlDocument out2Doc = new XmlDocument();
			out2Doc.LoadXml(wsdlFromXslt);
			// Re-parsing before PrettyPrint re-indents the transform output; if parsing fails
			// here, LoadXml throws to the caller.
			wsdlFromXslt = PrettyPrint(out2Doc.InnerXml); 

            //generate the wsdl file in webservice
            DirectoryInfo di = new DirectoryInfo(path + "\\WEB-INF\\wsdl");
            // WEB-INF\wsdl is created when the template lacks it.
            if (!di.Exists)
            {
                di.Create();
            }
            StreamWriter wsdlWriter = new StreamWriter(path + "\\WEB-INF\\wsdl\\" + svcname + ".wsdl");
            wsdlWriter.WriteLine(wsdlFromXslt);
            wsdlWriter.Close();
            //change the server config file from data to service
            String svccfg = "";
            XmlDocument serverconfig = new XmlDocument();
            serverconfig.Load(path + "\\WEB-INF\\server-config.wsdd");
            svccfg = serverconfig.OuterXml;
            // Every occurrence of the template's placeholder service name "sampleDotNet2" in the
            // descriptor is replaced with the real service name.
            svccfg = svccfg.Replace("sampleDotNet2",this.webSvceNameWidget1.txtWebSvceName.Text);
            StreamWriter outputStreamsvc = new StreamWriter(path + "\\WEB-INF\\server-config.wsdd");
            outputStreamsvc.WriteLine(svccfg);
            outputStreamsvc.Close();
            //remove the conifg file changes here...
            XmlNamespaceManager nsMgr;
            XmlNodeList nl;

            // The WSDL is already written, so generator-only parts are now stripped. The first
            // endpoints, customSchemaInfo and artifactGenerator elements go, along with every
            // parameterList, responseType and resultSetMetadata. What remains is saved as
            // WEB-INF\Config.xml.
            String doxNS = xdoc.DocumentElement.Attributes["xmlns:dsc"].Value;
            nsMgr = new XmlNamespaceManager(xdoc.NameTable);
            nsMgr.AddNamespace("dsc", doxNS);
            nl = xdoc.SelectNodes("//dsc:endpoints", nsMgr);
            if (nl.Count > 0)
            {
                nl[0].ParentNode.RemoveChild(nl[0]);
            }
            
            nl = xdoc.SelectNodes("//dsc:customSchemaInfo", nsMgr);
            if (nl.Count > 0)
            {
                nl[0].ParentNode.RemoveChild(nl[0]);
            }
            nl = xdoc.SelectNodes("//dsc:artifactGenerator", nsMgr);
            if (nl.Count > 0)
            {
                nl[0].ParentNode.RemoveChild(nl[0]);
            }
            

            XmlNodeList dscNodes = xdoc.SelectNodes("//dsc:parameterList", nsMgr);
            for (int i = 0; i < dscNodes.Count; i++)
            {
                dscNodes[i].ParentNode.RemoveChild(dscNodes[i]);
            }
            
            dscNodes = xdoc.SelectNodes("//dsc:responseType", nsMgr);
            for (int i = 0; i < dscNodes.Count; i++)
            {
                dscNodes[i].ParentNode.RemoveChild(dscNodes[i]);
            }
            dscNodes = xdoc.SelectNodes("//dsc:resultSetMetadata", nsMgr);
            for (int i = 0; i < dscNodes.Count; i++)
            {
                dscNodes[i].ParentNode.RemoveChild(dscNodes[i]);
            }

            StreamWriter configWriter = new StreamWriter(path + "\\WEB-INF\\Config.xml");
		    configWriter.WriteLine(xdoc.OuterXml);
		    configWriter.Close();
            try
            {
                // The full generator config saved at 624 is only needed for the transform; it is
                // deleted once Config.xml exists.
                File.Delete(path + "\\generatorConfig.xml");
            }
            catch { }



            //modify geronimo-web.xml and web.xml
            xdoc = new XmlDocument();

            xdoc.Load(path + "\\WEB-INF\\geronimo-web.xml");
            String Stemp = "";
            Stemp = xdoc.DocumentElement.Attributes["xmlns:dep"].Value;
            nsMgr = new XmlNamespaceManager(xdoc.NameTable);
            nsMgr.AddNamespace("dep", Stemp);
            // The dependency whose type is "rar" gets its groupId from Tables[3] row 2 and its
            // artifactId from Tables[3] row 1, the same values generateTrailer puts into the
            // datasource properties.
            XmlNodeList rar = xdoc.SelectNodes("//dep:type[text()='rar']", nsMgr);
            rar[0].ParentNode.SelectSingleNode("dep:groupId", nsMgr).InnerText = ds.Tables[3].Rows[2].ItemArray.GetValue(1).ToString();
            rar[0].ParentNode.SelectSingleNode("dep:artifactId", nsMgr).InnerText = ds.Tables[3].Rows[1].ItemArray.GetValue(1).ToString();
            // Relies on the template layout: the second child of the second top-level node
            // receives the context root, "svcProject" plus the service name.
            xdoc.ChildNodes[1].ChildNodes[1].InnerText = "svcProject" + svcname;

            //find the name space here
            Stemp = xdoc.DocumentElement.Attributes["xmlns:naming"].Value;
            nsMgr = new XmlNamespaceManager(xdoc.NameTable);
            nsMgr.AddNamespace("naming", Stemp);
            // Only the first match of each naming element is set; the resource ref-name becomes
            // "jdbc/<service>", matching CreateContext and web.xml.
            nl = xdoc.SelectNodes("//naming:groupId", nsMgr);
            nl[0].InnerText = ds.Tables[3].Rows[2].ItemArray.GetValue(1).ToString();
            nl = xdoc.SelectNodes("//naming:artifactId", nsMgr);
            nl[0].InnerText = ds.Tables[3].Rows[1].ItemArray.GetValue(1).ToString();
            nl = xdoc.SelectNodes("//naming:name", nsMgr);
            nl[0].InnerText = ds.Tables[3].Rows[1].ItemArray.GetValue(1).ToString();
            nl = xdoc.SelectNodes("//naming:ref-name", nsMgr);
            nl[0].InnerText = "jdbc/" + svcname;
            configWriter=new StreamWriter(path + "\\WEB-INF\\geronimo-web.xml");
            configWriter.WriteLine(xdoc.OuterXml);
            configWriter.Close();
            
            svcname = this.webSvceNameWidget1.txtWebSvceName.Text;
            xdoc = new XmlDocument();
            xdoc.Load(path + "\\WEB-INF\\web.xml");
            // web.xml is also edited by position. The first id attribute and the root's first
            // child get the service name, and the first child of the root's last child gets
            // "jdbc/<service>".
            xdoc.SelectNodes("//@id")[0].InnerText = svcname;
            xdoc.ChildNodes[1].ChildNodes[0].InnerText = svcname;
            xdoc.ChildNodes[1].LastChild.ChildNodes[0].InnerText = "jdbc/" + svcname;
            configWriter = new StreamWriter(path + "\\WEB-INF\\web.xml");
            configWriter.WriteLine(xdoc.OuterXml);
            configWriter.Close();


		}

		/// <summary>
		/// Re-serializes XML text with indentation through a UTF-16 MemoryStream and reads it back
		/// as text. Malformed input is caught as XmlException, and the result is then an empty
		/// string.
		/// </summary>
		private string  PrettyPrint(string XML )
        //uses the XMLWriter to format the XML data
        {
            string Result = "";
            MemoryStream MS = new MemoryStream();
            XmlTextWriter W = new XmlTextWriter(MS, Encoding.Unicode);
            XmlDocument D= new XmlDocument();

            try
            {
                // Load the XmlDocument with the XML.
                D.LoadXml(XML);
                W.Formatting = Formatting.Indented;

                // Write the XML into a formatting XmlTextWriter
                D.WriteContentTo(W);
                W.Flush();
                MS.Flush();

                // Have to rewind the MemoryStream in order to read
                // its contents.
                MS.Position = 0;

                // Read MemoryStream contents into a StreamReader.
                StreamReader SR = new StreamReader(MS);

                // Extract the text from the StreamReader.
                string FormattedXML = SR.ReadToEnd();

                Result = FormattedXML;
            }
            catch (XmlException)
            {
            }

            MS.Close();
            W.Close();

            return Result;
        }
        /// <summary>
        /// Stamps the root of the template config with the service name and namespace from the name
        /// widget, and sets tns to the same namespace. It needs the template's serviceName,
        /// targetNamespace, buildNumber and xmlns:tns attributes to exist.
        /// </summary>
        private void generateHeader(XmlDocument xdoc)
        {
            String svcname = this.webSvceNameWidget1.txtWebSvceName.Text;
            String Stemp="";
            Stemp = xdoc.DocumentElement.Attributes["xmlns:dsc"].Value; 
            String targetspace = this.webSvceNameWidget1.txtNamespaceURI.Text;
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(xdoc.NameTable);
            nsMgr.AddNamespace("dsc", Stemp);
            xdoc.DocumentElement.Attributes["serviceName"].Value = svcname;
            xdoc.DocumentElement.Attributes["targetNamespace"].Value =  targetspace ;

            // The build number is the current UTC time as text, so every generation gets a
            // different value.
            xdoc.DocumentElement.Attributes["buildNumber"].Value=DateTime.UtcNow.ToUniversalTime().ToString();
            xdoc.DocumentElement.Attributes["xmlns:tns"].Value = targetspace;
            XmlNode queryNode = xdoc.SelectNodes("//dsc:operations", nsMgr)[0].SelectNodes("//dsc:query", nsMgr)[0];

        }
        /// <summary>
        /// Adds the server-dependent parts of the config. Returns false, leaving xdoc untouched,
        /// when ServerInfo yields no DataSet. Otherwise ds is stored, endpoints and generator
        /// properties are filled, and the two placeholder operations are removed.
        /// </summary>
        private bool generateTrailer(XmlDocument xdoc)
        {
            ds = this.ServerInfo();
            if (ds == null)
                return false;
            String svcname = this.webSvceNameWidget1.txtWebSvceName.Text;
            String targetspace = this.webSvceNameWidget1.txtNamespaceURI.Text;
            String Stemp = "";
            Stemp = xdoc.DocumentElement.Attributes["xmlns:dsc"].Value;
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(xdoc.NameTable);
            nsMgr.AddNamespace("dsc", Stemp);

            // The $server$, $port$ and $contextRoot$ tokens stay literal. For service "Orders" the
            // paths end in "/services/Orders" and "/rest/Orders/".
            xdoc.SelectNodes("//dsc:endpoints/dsc:soapEndpointURL", nsMgr)[0].InnerText = "http://$server$:$port$/$contextRoot$/services/" + svcname;
            xdoc.SelectNodes("//dsc:endpoints/dsc:restEndpointURL", nsMgr)[0].InnerText = "http://$server$:$port$/$contextRoot$/rest/" + svcname + "/";

            xdoc.SelectNodes("//dsc:artifactGenerator", nsMgr)[0].Attributes["type"].Value = "APP_SERVER_WASCE_V1_1";
            XmlNodeList nl = xdoc.SelectNodes("//dsc:artifactGenerator/dsc:properties/dsc:property", nsMgr);
            foreach (XmlNode xn in nl)
            {
                // Property names are compared lower-cased, so the template's capitalization does
                // not matter.
                String propName = xn.Attributes["name"].Value.ToLowerInvariant();
                if (propName == "artifact.datasourceartifactid")
                {
                    xn.Attributes["value"].Value = ds.Tables[3].Rows[1].ItemArray.GetValue(1).ToString();
                }
                else if (propName == "artifact.datasourcegroupid")
                {
                    xn.Attributes["value"].Value = ds.Tables[3].Rows[2].ItemArray.GetValue(1).ToString();
                }
                else if (propName == "artifact.contextroot")
                {
                    // The context root comes from Tables[3] row 0, not from the service-name
                    // textbox.
                    xn.Attributes["value"].Value = "svcProject" + ds.Tables[3].Rows[0].ItemArray.GetValue(1).ToString();
                }
            }
            nl = xdoc.SelectNodes("//dsc:artifactGenerator//dsc:earProperties/dsc:property", nsMgr);
            foreach (XmlNode xn in nl)
            {
                String propName = xn.Attributes["name"].Value.ToLowerInvariant();
                if (propName == "artifact.applicationname")
                {
                    // For "Orders" this yields application "svcProjectOrdersEAR" and web module
                    // "svcProjectOrdersWeb.war".
                    xn.Attributes["value"].Value = "svcProject" + svcname + "EAR";
                }
                else if (propName == "artifact.earmoduleweburi")
                {
                    xn.Attributes["value"].Value = "svcProject" + svcname + "Web.war";
                }
                else if (propName == "artifact.moduleartifactid")
                {
                    xn.Attributes["value"].Value = "svcProject" + svcname + "EAR";
                }
            }

            // These placeholder call and query nodes are the ones generateArtifacts cloned, so
            // this removal must run after generateArtifacts.
            XmlNode nodecall = xdoc.SelectSingleNode("/dsc:config/dsc:operations/dsc:call[@operationName ='$TEMP_PROCOPT$']", nsMgr);
            xdoc.SelectSingleNode("/dsc:config/dsc:operations", nsMgr).RemoveChild(nodecall);
            
            //remove the call
            XmlNode nodequery = xdoc.SelectSingleNode("/dsc:config/dsc:operations/dsc:query[@operationName ='$TEMPOTSQL$']", nsMgr);
            xdoc.SelectSingleNode("/dsc:config/dsc:operations", nsMgr).RemoveChild(nodequery);
            return true;
        }
        
        /// <summary>
        /// Maps a lower-cased ParameterDirection name to a mode. "input" becomes "in",
        /// "inputoutput" becomes "inout", "output" becomes "out", and any other text passes through
        /// unchanged.
        /// </summary>
        private string convertToWSDLType(string parmode)
        {
            
            string wsdlMode = parmode;
            if (parmode == "inout")
            {
                wsdlMode = "inout";
            }

            if (parmode == "input")
            {
                wsdlMode = "in";
            }

            if (parmode == "inputoutput")
            {
                wsdlMode = "inout";
            }

            if (parmode == "output")
            {
                wsdlMode = "out";
            }

            return wsdlMode;

        }
        /// <summary>
        /// Loads the generator template and appends one operation per grid row, cloned from the
        /// template's first call or query node. Column 0 is the operation name and column 1 is the
        /// SQL. A row whose SQL contains none of select, delete, update, insert or values as a word
        /// is treated as a procedure name. xdoc2 is set before any work is done, so the caller gets
        /// the document even if a later step throws.
        /// </summary>
        public void generateArtifacts(out XmlDocument xdoc2)
        {
            // Uses a local DataConn from the WebService's parent rather than the field, so it
            // works even if the field has not been set.
            XmlDocument xdoc = new XmlDocument();
            DataConn dc = null;
            WebService ws = this.ParentDesigner.InputObject as WebService;
            dc = ws.Parent as DataConn;

            string toolsInstallDir = VSHelperFncs.GetToolsInstallPath();

            // Reads the template from the tools DSWS folder, which createWorkingDir prepares.
            xdoc.Load(toolsInstallDir + "\\DSWS\\generatorConfig.xml");
            xdoc2 = xdoc;


            String svcname = this.webSvceNameWidget1.txtWebSvceName.Text;
            String targetspace = this.webSvceNameWidget1.txtNamespaceURI.Text;

            // Each grid row becomes one operation. Column 0 is the name and column 1 is the SQL or
            // procedure name.
            DataTable dt = this.webSvceOperationsWidget1.gridColumns.DataSource;
            
            // generate header
            generateHeader(xdoc);
            String doxNS = "";
            doxNS = xdoc.DocumentElement.Attributes["xmlns:dsc"].Value;
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(xdoc.NameTable);
            nsMgr.AddNamespace("dsc", doxNS);
            
			// The first call and query anywhere in the document serve as clone templates. They
			// stay in place here, and generateTrailer removes them.
			XmlNode ns = xdoc.SelectNodes("//dsc:operations", nsMgr)[0].SelectNodes("//dsc:call", nsMgr)[0];
			XmlNode ns2 = xdoc.SelectNodes("//dsc:operations", nsMgr)[0].SelectNodes("//dsc:query", nsMgr)[0];
			
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string operName = dt.Rows[i][0].ToString();
                string operSQL = dt.Rows[i][1].ToString();
                //generate a call operation
                if ((!Regex.IsMatch(operSQL.Trim().ToLowerInvariant(), @"\bselect\b")) &&
                    (!Regex.IsMatch(operSQL.Trim().ToLowerInvariant(), @"\bdelete\b")) &&
                    (!Regex.IsMatch(operSQL.Trim().ToLowerInvariant(), @"\bupdate\b")) &&
                    (!Regex.IsMatch(operSQL.Trim().ToLowerInvariant(), @"\binsert\b")) &&
                    (!Regex.IsMatch(operSQL.Trim().ToLowerInvariant(), @"\bvalues\b"))
                    )
                {
                    // Splits the procedure identifier. With two or more parts, p[0] is the schema
                    // and p[1] the procedure.
                    ArrayList p = Utilities.ParseUserIdentifiers(operSQL);

                    DB2Connection connStub = dc.VsConnInst.DbConnectionInst as DB2Connection;
                    // Opens the shared connection only if it is closed or broken, and leaves it
                    // open afterwards.
                    if (connStub.State == ConnectionState.Closed || connStub.State == ConnectionState.Broken)
                        connStub.Open();

                    DB2Command cmd = connStub.CreateCommand();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = connStub;
                    cmd.CommandText = operSQL.Trim();
                    cmd.Connection = connStub;
                    // Reads the procedure's parameters from the database. There is no catch around
                    // it here, so an unknown procedure aborts the whole generation.
                    DB2CommandBuilder.DeriveParameters(cmd);

                    //translation
                    XmlNode newnode = null;
                    newnode = ns.CloneNode(true);

                    newnode.Attributes["operationName"].Value = operName;
                    String stemp = "";
                    String sparmlist = "";
                    
                    stemp = "";
                    sparmlist="";
                    foreach (DB2Parameter param in cmd.Parameters)
                    {
                        if (param.Direction != ParameterDirection.ReturnValue)
                        {
                            // Each name is appended, so the list keeps the procedure's order.
                            // Example: parameters A and B give ":A,:B," and, after the trailing
                            // comma is trimmed, "CALL P (:A,:B)".
                            sparmlist = sparmlist + ":" + param.ParameterName + ",";
                        }
                    }
                    if (sparmlist.Length > 0)
                    {
                        sparmlist = sparmlist.Substring(0, sparmlist.Length - 1);
                        stemp = "CALL " + operSQL + " (" + sparmlist + ")";
                    }
                    else
                    {
                        stemp = "CALL " + operSQL + " ()";
                    }
                    newnode.SelectSingleNode("dsc:statement", nsMgr).FirstChild.Value = stemp;

                    //properties
                    String cleanSP, cleanSchema;

                    // "S.P" gives schema S and procedure P. An unqualified "P" takes the
                    // connection's user name as its schema.
                    if (p.Count > 1)
                    {
                        cleanSP = p[1].ToString();
                        cleanSchema = p[0].ToString();
                    }
                    else
                    {
                        cleanSP = p[0].ToString();
                        cleanSchema = dc.UserName;
                    }
                    
                    // Overwrites the first two property children of the cloned node, which the
                    // template must provide.
                    newnode.SelectSingleNode("dsc:properties", nsMgr).ChildNodes[0].Attributes["name"].Value = "procedureName";
                    newnode.SelectSingleNode("dsc:properties", nsMgr).ChildNodes[0].Attributes["value"].Value = cleanSP;
                    newnode.SelectSingleNode("dsc:properties", nsMgr).ChildNodes[1].Attributes["name"].Value = "procedureSchema";
                    newnode.SelectSingleNode("dsc:properties", nsMgr).ChildNodes[1].Attributes["value"].Value = cleanSchema;
                    
                    //parameter list
                    XmlNode pl = newnode.SelectSingleNode("dsc:parameterList", nsMgr);
                    // Each non-return parameter is cloned from the template parameter and
                    // appended. The template copy keeps $PARAMNAME$ and is removed at the end of
                    // this method.
                    XmlNode parameter = pl.SelectSingleNode("dsc:parameter", nsMgr);
                    foreach (DB2Parameter param in cmd.Parameters)
                    {
                        if (param.Direction != ParameterDirection.ReturnValue)
                        {
                            XmlNode newnode2 = null;
                            newnode2 = parameter.CloneNode(true);
                            newnode2.Attributes["isNullable"].Value = param.IsNullable.ToString().ToLowerInvariant();
                            // ParameterDirection.Input becomes "input" and then "in"; InputOutput
                            // becomes "inout".
                            newnode2.Attributes["mode"].Value = convertToWSDLType(param.Direction.ToString().ToLowerInvariant());
                            newnode2.Attributes["name"].Value = param.ParameterName;
                            newnode2.Attributes["typeName"].Value = param.DB2Type.ToString();
                            
                            pl.AppendChild(newnode2);

                        }
                    }

                    //end translation
                    if (newnode != null)
                    {
                        xdoc.SelectNodes ("//dsc:operations", nsMgr)[0].AppendChild(newnode);

                    }



                }
                else
                {
                    DB2Connection connStub = dc.VsConnInst.DbConnectionInst as DB2Connection;
                    if (connStub.State == ConnectionState.Closed || connStub.State == ConnectionState.Broken)
                        connStub.Open();

                    //selectstmt
                    DB2Command cmd = connStub.CreateCommand();
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = connStub;
                    cmd.CommandText = operSQL.Trim();
                    cmd.Connection = connStub;
                    DataTable dTable = new DataTable();
                    DataTable schemaTable = null;
                    
                        // Any failure in a query row, such as bad SQL, drops that operation
                        // from the generated service and writes the error to the output window.
                        try
                        {
                            // For SQL text, DeriveParameters yields one parameter per marker. That
                            // is what lets the loop below describe them by position.
                            DB2CommandBuilder.DeriveParameters(cmd);
                            // get ns of the node after cloning it.

                            XmlNode newnode = ns2.CloneNode(true);

                            newnode.Attributes["operationName"].Value = operName;
                            newnode.SelectSingleNode("dsc:statement", nsMgr).FirstChild.Value = operSQL.Trim();
                            XmlNode parmlist = newnode.SelectSingleNode("dsc:parameterList", nsMgr);
                            int cnt = 1;
                            XmlNode oldnode = parmlist.SelectSingleNode("dsc:parameter", nsMgr);
                            foreach (DB2Parameter param in cmd.Parameters)
                            {
                                // A DBNull value is bound to each marker so the schema-only
                                // execution at 1082 can run without real inputs.
                                param.Value = System.DBNull.Value;
                                XmlNode newnode2 = oldnode.CloneNode(true);
                                newnode2.Attributes["isNullable"].Value = param.IsNullable.ToString().ToLowerInvariant();
                                newnode2.Attributes["mode"].Value = "in";
                                // Positions are 1-based in marker order; query parameters are
                                // always written with mode "in".
                                newnode2.Attributes["position"].Value = cnt.ToString();
                                newnode2.Attributes["typeName"].Value = param.DB2Type.ToString();
                                
                                cnt = cnt + 1;
                                parmlist.AppendChild(newnode2);
                                // The template parameter is removed after the first clone; every
                                // later pass clones the same template.
                                if (oldnode.ParentNode == parmlist)
                                    parmlist.RemoveChild(oldnode);
                                
                            
                            }


                            // SchemaOnly returns column metadata without fetching rows.
                            DB2DataReader rdr = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
                            try
                            {
                                // If the schema table cannot be read, schemaTable stays null and
                                // is passed to dataType as is.
                                schemaTable = rdr.GetSchemaTable();
                            }
                            catch
                            {
                            }
                            // Loading the schema-only reader gives dTable the result's columns and
                            // no data rows.
                            dTable.Load(rdr);

                            XmlNode rsm = newnode.SelectSingleNode("dsc:resultSetMetadata", nsMgr);
                            XmlNode nd = rsm.SelectSingleNode("dsc:column", nsMgr);
                            for (int colCounter = 0; colCounter < dTable.Columns.Count; colCounter++)
                            {
                                XmlNode newnode2 = nd.CloneNode(true);
                                newnode2.Attributes["isNullable"].Value = dTable.Columns[colCounter].AllowDBNull.ToString().ToLowerInvariant();
                                newnode2.Attributes["name"].Value = dTable.Columns[colCounter].ColumnName;
                                newnode2.Attributes["typeName"].Value = dataType(dTable.Columns[colCounter].ColumnName, schemaTable);
                                rsm.AppendChild(newnode2);
                                }
                            // The template column is removed once all real columns are appended
                            // after it.
                            rsm.RemoveChild(nd);
                            //copy the node to the doc
                            XmlNode siblingNode = xdoc.SelectNodes("//dsc:operations", nsMgr)[0];
                            siblingNode.AppendChild(newnode);

                        }
                        catch (Exception ex)
                        {
                            IBMVSDesigner.WriteOutput(operName + ": " + ex.Message);
                        }
                    
                }
            }

            //remove the nodes that are unwanted......
            XmlNodeList xNodes = xdoc.SelectNodes("//dsc:parameterList//dsc:parameter[@typeName='$TEMP$']", nsMgr);

            for (int p = 0; p < xNodes.Count; p++)
            {
                xNodes[p].ParentNode.ParentNode.RemoveChild(xNodes[p].ParentNode);

            }

            // Removes leftover template parameters still named $PARAMNAME$, such as the one left
            // in each call's list.
            xNodes = xdoc.SelectNodes("//dsc:parameterList//dsc:parameter[@name='$PARAMNAME$']", nsMgr);

            for (int p = 0; p < xNodes.Count; p++)
            {
                xNodes[p].ParentNode.RemoveChild(xNodes[p]);
            }
        }

        /// <summary>
        /// Looks up the column by name in the schema table. It compares the ProviderType text with
        /// each DB2Type member's hash code as text, and returns the matched name upper-cased. An
        /// Integer column gives "INTEGER"; no match gives "VARCHAR". If a name appears twice, the
        /// last match wins.
        /// </summary>
        private String dataType(String columnName, DataTable schemaTable)
        {
            String returnValue = "VARCHAR";
            for (int i = 0; i < schemaTable.Rows.Count; i++)
            {
                if (schemaTable.Rows[i]["ColumnName"].ToString() == columnName)
                {
                    String dbValue = schemaTable.Rows[i]["ProviderType"].ToString();
                    if (dbValue == DB2Type.BigInt.GetHashCode().ToString()) returnValue = "BigInt";
                    if (dbValue == DB2Type.Binary.GetHashCode().ToString()) returnValue = "Binary";
                    if (dbValue == DB2Type.Blob.GetHashCode().ToString()) returnValue = "Blob";
                    if (dbValue == DB2Type.Char.GetHashCode().ToString()) returnValue = "Character";
                    if (dbValue == DB2Type.Clob.GetHashCode().ToString()) returnValue = "Clob";
                    if (dbValue == DB2Type.Date.GetHashCode().ToString()) returnValue = "Date";
                    if (dbValue == DB2Type.Decimal.GetHashCode().ToString()) returnValue = "Decimal";
                    if (dbValue == DB2Type.DecimalFloat.GetHashCode().ToString()) returnValue = "DecimalFloat";
                    if (dbValue == DB2Type.Double.GetHashCode().ToString()) returnValue = "Double";
                    if (dbValue == DB2Type.Float.GetHashCode().ToString()) returnValue = "Float";
                    if (dbValue == DB2Type.Integer.GetHashCode().ToString()) returnValue = "Integer";
                    if (dbValue == DB2Type.LongVarBinary.GetHashCode().ToString()) returnValue = "LongVarBinary";
                    if (dbValue == DB2Type.LongVarChar.GetHashCode().ToString()) returnValue = "LongVarChar";
                    if (dbValue == DB2Type.LongVarGraphic.GetHashCode().ToString()) returnValue = "LongVarGraphic";
                    if (dbValue == DB2Type.Numeric.GetHashCode().ToString()) returnValue = "Numeric";
                    if (dbValue == DB2Type.Real.GetHashCode().ToString()) returnValue = "Real";
                    if (dbValue == DB2Type.SmallInt.GetHashCode().ToString()) returnValue = "SmallInt";
                    if (dbValue == DB2Type.Time.GetHashCode().ToString()) returnValue = "Time";
                    if (dbValue == DB2Type.Timestamp.GetHashCode().ToString()) returnValue = "Timestamp";
                    if (dbValue == DB2Type.VarBinary.GetHashCode().ToString()) returnValue = "VarBinary";
                    if (dbValue == DB2Type.VarChar.GetHashCode().ToString()) returnValue = "VarChar";
                    if (dbValue == DB2Type.VarGraphic.GetHashCode().ToString()) returnValue = "VarGraphic";
                    if (dbValue == DB2Type.Xml.GetHashCode().ToString()) returnValue = "Xml";
                }
            }
            return returnValue.ToUpperInvariant();
        }

        /// <summary>
		/// Syncs widgets to XML Doc
		/// </summary>
		public override void ToXML ()
		{

			XmlDocument XMLDoc = this.MasterModelDOM;
			
		}
        #region Class Activation Events Handler Methods

		/// <summary>
		/// Syncs widgets from XML Doc
		/// </summary>
		public override void FromXML ()
		{
		}
	
        /// <summary>
        /// Clean-up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion Class Activation Events Handler Methods
		
		#region Component Designer generated code	

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// WebServiceOperationsWidget
			this.webSvceOperationsWidget1 = new IBM.Data.Tools.Widgets.WebSvceOperationsWidget();

			// WebSvceNameWidget
			this.webSvceNameWidget1 = new IBM.Data.Tools.Widgets.WebSvceNameWidget();

			this.SuspendLayout();
			//
			// WebSvceOperationsWidget1
			//
			this.webSvceOperationsWidget1.AutoSize = true;
			this.webSvceOperationsWidget1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.webSvceOperationsWidget1.CodeGenerator = null;
			this.webSvceOperationsWidget1.CollapseExpandButton = null;
			this.webSvceOperationsWidget1.DataConnectionXML = null;
			this.webSvceOperationsWidget1.ExpandInitially = true;
			this.webSvceOperationsWidget1.IncludeConnectionXML = true;
			this.webSvceOperationsWidget1.Location = new System.Drawing.Point(3, 231);
			this.webSvceOperationsWidget1.MasterModelDOM = null;
			this.webSvceOperationsWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.webSvceOperationsWidget1.ModelDOMXpath = null;
			this.webSvceOperationsWidget1.Name = "webSvceOperationsWidget1";
			this.webSvceOperationsWidget1.OriginalMasterModelDOM = null;
			this.webSvceOperationsWidget1.Sectionlize = true;
			this.webSvceOperationsWidget1.Size = new System.Drawing.Size(579, 283);
            this.webSvceOperationsWidget1.SkipEnterCell_And_AfterRowColChange = false;
			this.webSvceOperationsWidget1.TabIndex = 2;
			this.webSvceOperationsWidget1.Anchor =
                (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right);
			this.webSvceOperationsWidget1.UIManager = null;
			this.webSvceOperationsWidget1.Value = null;
			this.webSvceOperationsWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			//
			// WebSvceNameWidget1
			//
			this.webSvceNameWidget1.AutoSize = true;
			this.webSvceNameWidget1.AutoScroll = true;
			this.webSvceNameWidget1.CodeGenerator = null;
			this.webSvceNameWidget1.CollapseExpandButton = null;
			this.webSvceNameWidget1.DataConnectionXML = null;
			this.webSvceNameWidget1.ExpandInitially = true;
			this.webSvceNameWidget1.IncludeConnectionXML = true;
			this.webSvceNameWidget1.Location = new System.Drawing.Point(3, 3);
			this.webSvceNameWidget1.MasterModelDOM = null;
			this.webSvceNameWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.webSvceNameWidget1.ModelDOMXpath = null;
			this.webSvceNameWidget1.Name = "webSvceNameWidget1";
			this.webSvceNameWidget1.NamespaceURI_Label = "";
			this.webSvceNameWidget1.OriginalMasterModelDOM = null;
			this.webSvceNameWidget1.Sectionlize = true;
			this.webSvceNameWidget1.Size = new System.Drawing.Size(416, 148);
			this.webSvceNameWidget1.TabIndex = 0;
			this.webSvceNameWidget1.Anchor =
                (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right);
			this.webSvceNameWidget1.UIManager = null;
			this.webSvceNameWidget1.Value = null;
			this.webSvceNameWidget1.WebSvceName = "";
			this.webSvceNameWidget1.WebSvceName_Label = "";
			this.webSvceNameWidget1.XMLManagerRootTagName = "OBJECT_NAME_WIDGET";
			//
			// WebSvceInfoView
			//
			this.Controls.Add(this.webSvceNameWidget1);
			this.Controls.Add(this.webSvceOperationsWidget1);
			this.Name = "WebSvceInfoView";
			this.Size = new System.Drawing.Size(667, 1400);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Component Designer generated code	

        /// <summary>
        /// Returns the field ds when set, otherwise the name widget's defaults. It does not store
        /// the result; generateTrailer assigns the field.
        /// </summary>
        private DataSet ServerInfo()
        {
            DataSet ds = this.ds;
            if (ds == null)
            {
                ds = this.webSvceNameWidget1.getDefaultAdvOptions();
            }
            return ds;
        }
		#region Public Methods
		/// <summary>
		/// Fills the view from a WebService. In ALTER mode the operations and namespace come from
		/// the saved blob row; otherwise operations are generated from the database object named in
		/// UserData. Exceptions are traced and swallowed, and the name-field lock is applied
		/// afterwards either way.
		/// </summary>
		public override void FromObject (IBM.Data.Tools.BravoZa.Core obj)
		{
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch (VSComponent.WSUI).TraceInfo);
			// Returns the parameters object if initialization is done correctly.
				WebService targ = obj as WebService;
				if (targ == null)
					return;
				
				String objType = null;
				String schema = null;
				String sName = null;
				String specificRoutineName=null;
				String type=null;

				// UserData layout used here: [1] the VSConnection (ALTER), [2] the service name,
				// [3] the WSDL location in ALTER mode or the object type otherwise, [4] schema,
				// [5] object name, [6] specific routine name, [7] routine type.
				object[] dc = this.ParentDesigner.UserData;
				
				if (this.ParentDesigner.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                {
					VSConnection vsConn = (VSConnection)dc[1];

					// A name already typed in the widget takes precedence over the one passed in
					// UserData.
					if (!this.webSvceNameWidget1.txtWebSvceName.Text.Equals (""))
					{
						targ.Name = this.webSvceNameWidget1.txtWebSvceName.Text;
						
					}else
					{
						targ.Name = (string)dc[2];
						this.webSvceNameWidget1.txtWebSvceName.Text = targ.Name;
					}
                    //set all the details for the object that alter will populate
                    this.wsId = targ.Id;
                    obj.Name = targ.Name;

                    try
                    {
                        wsdlLocn = (string)dc[3];
                    }
                    catch
                    { }
					string sqlStmt = "";
					sqlStmt = "Select ID, SVCINFO from SYSWS.DTWSPRJ95";
					// Name and id are escaped with escapeSqlLiteral before being put into the
					// query text.
					VSCommand cmm = vsConn.CreateCommand(sqlStmt + " WHERE SVCNAME = '" + escapeSqlLiteral(obj.Name) + "' and ID = '" + escapeSqlLiteral(targ.Id) + "'", System.Data.CommandType.Text);
					VSDataReader rx = cmm.ExecuteReader();

					DataTable dTable = new DataTable();
					dTable.Load(rx.DbDataReaderInst);
					byte[] Blob = null;
					// Reads the blob from the first row; if no row matches, the outer catch traces
					// the error.
					Blob = dTable.Rows[0]["Svcinfo"] as byte[];
					// GetTempFileName creates an empty file, so it is deleted first or
					// FileMode.CreateNew would fail.
					string binFile = System.IO.Path.GetTempFileName();

					try
					{
						System.IO.File.Delete(binFile);
					}
					catch
					{ }
					
					System.IO.FileStream fs = new System.IO.FileStream(binFile, System.IO.FileMode.CreateNew);
					System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);
					try
					{
						bw.Write(Blob);
					}
					finally
					{
						bw.Close();
						fs.Close();
					}

					DataSet ds = new DataSet();
					// Restores the DataSet written by the save methods: Tables[0] holds the
					// operations and Tables[1] the options, with namespaceUri in column 0.
					ds=IBM.Data.Tools.db2vcmui.gui.DWSUtility.ReadBinary(binFile);
					System.IO.File.Delete(binFile);
				
					try
					{
						this.webSvceOperationsWidget1.gridColumns.DataSource = ds.Tables[0];
                        this.webSvceNameWidget1.txtNamespaceURI.Text = ds.Tables[1].Rows[0].ItemArray[0].ToString();
                    }
					catch
					{
					}
				}
				else
				{
					if (dc != null)
					{
						// An empty or whitespace-only name is replaced by UserData[2].
						if (targ.Name == null || targ.Name.Trim().Length == 0)
							targ.Name = (string)dc[2];
					
						if ((string)dc[3] != null)
							objType = (string)dc[3];
						if ((string)dc[4] != null)
							schema = (string)dc[4];
						if ((string)dc[5] != null)
							sName = (string)dc[5];
						if ((string)dc[6] != null)
							specificRoutineName = (string)dc[6];
						if ((string)dc[7] != null)
							type = (string)dc[7];
					}
										
					// Operations are generated only when UserData gives an object type.
					if( objType != null )
					{
						this.addOperationsToGrid( objType, schema, sName, specificRoutineName,type);
					}
					obj.Name = targ.Name;
                
					this.webSvceNameWidget1.txtWebSvceName.Text = (string)dc[2];
				}
				
				webSvceNameWidget1.initParamGrid(this.webSvceNameWidget1.txtWebSvceName.Text,this.dc);
		}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf (VSTrace.GetTraceSwitch (VSComponent.WSUI).TraceError, ex.Message);
				VsaiDB2Trace.FncData(706, 1, ex.Message);
			}
			// Runs even after an exception above, so an altered service's name field is always
			// disabled.
			if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
				this.restrictUIForAlter();
            VSTrace.ExitIf (VSTrace.GetTraceSwitch (VSComponent.WSUI).TraceInfo);

        }

        /// <summary>
        /// Disables the name textbox. The saved row is found by SVCNAME, so the name must stay
        /// fixed while altering.
        /// </summary>
        private void restrictUIForAlter()
        {
            try
            {
                this.webSvceNameWidget1.txtWebSvceName.Enabled = false;
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.WSUI).TraceInfo);
            }
            catch (Exception x)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.WSUI).TraceError, x.Message);
                VsaiDB2Trace.FncData(705, 1, x.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.WSUI).TraceInfo);
        }
		/// <summary>
		/// Copies name, namespace, non-blank operations and the deploy server into the WebService.
		/// Errors in the operations part are traced separately from the outer catch.
		/// </summary>
		public override void ToObject (IBM.Data.Tools.BravoZa.Core obj)
		{
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch (VSComponent.WSUI).TraceInfo);
				WebService targ = obj as WebService;
				if (targ == null)
					return;

				DataConn dc = targ.Parent as DataConn;

				targ.Name = this.webSvceNameWidget1.WebSvceName;
				targ.namespaceURI = this.webSvceNameWidget1.NamespaceURI;
                
                try
                {
					VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.WSUI).TraceInfo);
					DataTable dt = this.webSvceOperationsWidget1.gridColumns.DataSource;
					SortedList sl = new SortedList();
					// An empty grid source returns at once, so the deploy server list is not set
					// in that case.
					if (dt == null)
						return;
					// Rows with a blank name or SQL are skipped, and keys keep the original row
					// index. With rows 0–2 and row 1 blank, the keys are 0 and 2.
					for (int i = 1; i <= dt.Rows.Count; i++)
					{
						string[] temp = new String[2];
						
                        if (this.webSvceOperationsWidget1.gridColumns.DataSource.Rows[i - 1][0].ToString().Trim().Length > 0 && this.webSvceOperationsWidget1.gridColumns.DataSource.Rows[i - 1][1].ToString().Trim().Length > 0)
                        {
							temp[0] = this.webSvceOperationsWidget1.gridColumns.DataSource.Rows[i - 1][0].ToString();
							temp[1] = this.webSvceOperationsWidget1.gridColumns.DataSource.Rows[i - 1][1].ToString();
                            sl.Add(i - 1, temp);
                        }
					}

					targ.m_listOfOperations = sl;
                }
                catch (Exception ex)
                {
                    VSTrace.WriteLineIf (VSTrace.GetTraceSwitch (VSComponent.WSUI).TraceError, ex.StackTrace);
                    VsaiDB2Trace.FncData(704, 1, ex.Message);
                }
                VSTrace.ExitIf (VSTrace.GetTraceSwitch (VSComponent.WSUI).TraceInfo);
                targ.m_deployServerList = new SortedList();
                // The deploy server comes from ds, then from the name widget's defaults, and
                // otherwise is an empty string.
                if (ds != null)
                {
                     targ.m_deployServerList.Add(0,ds.Tables[0].Rows[0].ItemArray[1]);
                }
                else if (this.webSvceNameWidget1.defaultDs != null)
                {
                    targ.m_deployServerList.Add(0, this.webSvceNameWidget1.defaultDs.Tables[0].Rows[0].ItemArray[1]);
                }
                else
                {
                    targ.m_deployServerList.Add(0, "");
                }
                if (targ.m_deployServerList[0 ] != null)
                    this.deployServer = targ.m_deployServerList [0].ToString();
            }
            catch (Exception x)
            {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch (VSComponent.WSUI).TraceError, x.Message);
                VsaiDB2Trace.FncData(704, 2, x.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.WSUI).TraceInfo);
		}
		//to jump to grid cell
		private bool WebSvceInfoView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
		{
			
			// Activating the view puts focus on the service name box.
			webSvceNameWidget1.txtWebSvceName.Focus();

			
			return true;
		}
		//to stop focus... to stop movement of other tabs on clicking on one tab
        private bool WebSvceInfoView_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            
            return true;
        }

		#endregion Public Methods
		
		#region Private Methods
		//validation
		private bool ValidateData ()
		{
			try
			{
				// Shows the missing-name message and returns false when the name is invalid. An
				// exception during the check is traced and the method returns true.
				if (!IBM.Data.Tools.db2vcxml.StringUtil.bIsStringValid (this.webSvceNameWidget1.WebSvceName))
				{
					MessageBox.Show (CNLS.loadString("TABCOLS_NO_TABLE_NAME"));
					return false;
				}
			}
			catch (Exception x)
			{
				VSTrace.WriteLineIf (VSTrace.GetTraceSwitch (VSComponent.WSUI).TraceError, x.Message);
				VsaiDB2Trace.FncData(703, 1, x.Message);
			}
			return true;
		}

        /// <summary>
        /// Doubles single quotes so a value fits inside a quoted SQL literal; "O'Brien" becomes
        /// "O''Brien". Null stays null.
        /// </summary>
        private static string escapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
		#endregion Private Methods
		/// <summary>
		/// This method is called to add operations to grid
		/// </summary>
		public void addOperationsToGrid(string objType, string schemaName, string nodeId, string specificName, string type)
		{
            // nodeId is made file-friendly in place before it is used in the SQL below.
            IBM.Data.Tools.db2vcxml.FileUtil.fixNameToFileFriendlyCodeGen(ref nodeId);   //defect fix 64870
            string newName = schemaName + "_" + nodeId;
            string tmpName = newName;
            IBM.Data.Tools.db2vcxml.FileUtil.fixNameToFileFriendlyCodeGen(ref tmpName);

				DataConn dc = null;
				WebService ws = this.ParentDesigner.InputObject as WebService;
				dc = ws.Parent as DataConn;

			
				VSCommand cmd = null;
				// Tables and views get "select * from schema.name" and procedures a
				// stored-procedure command. Other objects are functions: type "T" gets the
				// table-function command and anything else the scalar one.
				if (objType.Equals("Table") || objType.Equals("View"))
				{
					cmd = dc.VsConnInst.CreateCommand("select * from " + schemaName + "." + nodeId);
				}
				else if (objType.Equals("Procedure"))
				{
					cmd = dc.VsConnInst.CreateCommand(schemaName + "." + nodeId);
					cmd.DbCommandInst.CommandType = System.Data.CommandType.StoredProcedure;
				}
                else if (type == "T")
                {
                    cmd = dc.VsConnInst.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, specificName, nodeId);	//do not write NLS strings here (since they are fetched using default thread locale)
                }
                else
                    cmd = dc.VsConnInst.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, specificName, nodeId); // Defect# 60688

				DB2Command cmm = cmd.DbCommandInst as DB2Command;
				DB2DataAdapter dba = new DB2DataAdapter (cmm);
				// The command builder derives delete, insert and update statements from the select
				// command. When a step fails, its text stays null and its row is skipped.
				DB2CommandBuilder cb = new DB2CommandBuilder (dba);
                
				// Four name/SQL pairs, Operation1 to Operation4. Each slot is allocated before its
				// try block, so the null checks at 1627–1631 are safe even if generation fails.
				object[][] par= new object[4][];
				
				par[0] = new object[2];
				par[0][0] = "Operation1";
				par[0][1] = dba.SelectCommand.CommandText;
				
				
				try
				{
					par[1] = new object[2];
					par[1][0] = "Operation2";
					dba.DeleteCommand = cb.GetDeleteCommand (true);
					par[1][1] = dba.DeleteCommand.CommandText;
				}
				catch
				{
					//do nothing..............
				}
				
				try
				{
					par[2] = new object[2];
				par[2][0] = "Operation3";
				dba.InsertCommand = cb.GetInsertCommand (true);
				
					par[2][1] = dba.InsertCommand.CommandText;
				}
				catch
				{
					//do nothing.............................
				}
				try
				{
					par[3] = new object[2];
				par[3][0] = "Operation4";
				dba.UpdateCommand = cb.GetUpdateCommand (true);
				
				
					par[3][1] = dba.UpdateCommand.CommandText;
				}
				catch
				{
					//do nothing.........................
				}
				
				// Operation1, the select or call text itself, is always added.
				this.webSvceOperationsWidget1.gridColumns.AddRow(par [0]);

            if (par[1][1] != null)
                this.webSvceOperationsWidget1.gridColumns.AddRow(par[1]);
            if (par[2][1] != null)
			    this.webSvceOperationsWidget1.gridColumns.AddRow(par[2]);
            if (par[3][1] != null)
                this.webSvceOperationsWidget1.gridColumns.AddRow(par[3]);
		}

        public void saveWebServiceInfoToDB()
        {
            // A failing probe select is taken to mean the table is missing, so it is created with
            // the columns the other methods read.
            string sqlStmt = "Select id from SYSWS.DTWSPRJ95";
            VSCommand selectCmd = dc.VsConnInst.CreateCommand(sqlStmt, System.Data.CommandType.Text);
            try
            {
                VSDataReader drVS = selectCmd.ExecuteReader();
                drVS.DbDataReaderInst.Close();
            }
            catch
            {
                //create table here
                string queryTable = "Create Table SYSWS.DTWSPRJ95(id  varchar(100) not null primary Key, svcName Varchar(250) not null, isDeployed character(1),svcInfo Blob,warfile blob)";
                VSCommand createCmd = dc.VsConnInst.CreateCommand(queryTable, System.Data.CommandType.Text);
                VSDataReader createReader = createCmd.ExecuteReader();
                createReader.DbDataReaderInst.Close();
            }
            // Builds the DataSet that FromObject reads back: the operations table first, then one
            // OPTIONS row with namespaceUri, wsdllocn, endpoint and depsrvr.
            System.Data.DataSet ds = new DataSet();
            System.Data.DataTable dtOper = new DataTable("SERVERS");
            dtOper.Columns.Add(CNLS.loadString("OPERATIONS_WGT_OPER_NAME"));
            dtOper.Columns.Add(CNLS.loadString("OPERATIONS_WGT_OPERATION"));
            DataRow dr;
            for (int i = 0; i < this.webSvceOperationsWidget1.gridColumns.DataSource.Rows.Count; i++)
            {
                dr = dtOper.NewRow();
                dr[CNLS.loadString("OPERATIONS_WGT_OPER_NAME")] = this.webSvceOperationsWidget1.gridColumns.DataSource.Rows[i][0];
                dr[CNLS.loadString("OPERATIONS_WGT_OPERATION")] = this.webSvceOperationsWidget1.gridColumns.DataSource.Rows[i][1];
                dtOper.Rows.Add(dr);
            }
            System.Data.DataTable dtOptions = new DataTable("OPTIONS");
            dtOptions.Columns.Add("namespaceUri");
            dtOptions.Columns.Add("wsdllocn");
            dtOptions.Columns.Add("endpoint");
            dtOptions.Columns.Add("depsrvr");
            dr = dtOptions.NewRow();
            dr["namespaceUri"] = this.webSvceNameWidget1.txtNamespaceURI.Text;
            dr["wsdllocn"] = wsdlLocn;
            dr["endpoint"] = endPoint;
            dr["depsrvr"] = this.deployServer;
            dtOptions.Rows.Add(dr);

            ds.Tables.Add(dtOper);
            ds.Tables.Add(dtOptions);

            // The DataSet is written to a fixed file path, stored in svcInfo, and the file is
            // deleted afterwards.
            IBM.Data.Tools.db2vcmui.gui.DWSUtility.WriteBinary("C:\\testbinarysave.bin", ds);
            // Each call creates a new Guid key and keeps it in wsId for later updates.
            Guid g1 = Guid.NewGuid();
            this.wsId = g1.ToString();
            IBM.Data.Tools.db2vcmui.gui.DWSUtility.SaveBinaryToColumn("C:\\testbinarysave.bin", g1.ToString(), this.webSvceNameWidget1.WebSvceName, this.dc.VsConnInst, "SYSWS.DTWSPRJ95", "svcInfo");
            try
            {
                System.IO.File.Delete("C:\\testbinarysave.bin");
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds the same DataSet as saveWebServiceInfoToDB and rewrites the blob of the
        /// existing row whose id is in wsId.
        /// </summary>
        public void saveUpdateWebServiceInfoToDB()
        {
            string sqlStmt = "Select id from SYSWS.DTWSPRJ95 where SVCNAME = '" + escapeSqlLiteral(this.webSvceNameWidget1.txtWebSvceName.Text) + "'";
            VSCommand selectCmd = dc.VsConnInst.CreateCommand(sqlStmt, System.Data.CommandType.Text);
            VSDataReader drVS = null;
            try
            {
                drVS = selectCmd.ExecuteReader();
                drVS.DbDataReaderInst.Read();
                drVS.DbDataReaderInst.GetString(0);
            }
            catch
            { }
            if (drVS != null)
                drVS.DbDataReaderInst.Close();

            System.Data.DataSet ds = new DataSet();
            System.Data.DataTable dtOper = new DataTable("SERVERS");
            dtOper.Columns.Add(CNLS.loadString("OPERATIONS_WGT_OPER_NAME"));
            dtOper.Columns.Add(CNLS.loadString("OPERATIONS_WGT_OPERATION"));
            DataRow dr;
            for (int i = 0; i < this.webSvceOperationsWidget1.gridColumns.DataSource.Rows.Count; i++)
            {
                dr = dtOper.NewRow();
                dr[CNLS.loadString("OPERATIONS_WGT_OPER_NAME")] = this.webSvceOperationsWidget1.gridColumns.DataSource.Rows[i][0];
                dr[CNLS.loadString("OPERATIONS_WGT_OPERATION")] = this.webSvceOperationsWidget1.gridColumns.DataSource.Rows[i][1];
                dtOper.Rows.Add(dr);
            }
            System.Data.DataTable dtOptions = new DataTable("OPTIONS");
            dtOptions.Columns.Add("namespaceUri");
            dtOptions.Columns.Add("wsdllocn");
            dtOptions.Columns.Add("endpoint");
            dtOptions.Columns.Add("depsrvr");
            dr = dtOptions.NewRow();
            dr["namespaceUri"] = this.webSvceNameWidget1.txtNamespaceURI.Text;
            dr["wsdllocn"] = wsdlLocn;
            dr["endpoint"] = endPoint;
            dr["depsrvr"] = this.deployServer;
            dtOptions.Rows.Add(dr);

            ds.Tables.Add(dtOper);
            ds.Tables.Add(dtOptions);

            IBM.Data.Tools.db2vcmui.gui.DWSUtility.WriteBinary("C:\\testbinarysave.bin", ds);
            // Updates the row keyed by wsId instead of inserting, so wsId must already hold the
            // saved id.
            IBM.Data.Tools.db2vcmui.gui.DWSUtility.SaveBinaryToColumnUpdate("C:\\testbinarysave.bin", this.wsId, this.webSvceNameWidget1.WebSvceName, this.dc.VsConnInst, "SYSWS.DTWSPRJ95", "svcInfo");
           
            try
            {
                System.IO.File.Delete("C:\\testbinarysave.bin");
            }
            catch
            { }
           
           

        }
        /// <summary>
        /// Returns true when any row has the current service name. A failing query returns false.
        /// </summary>
        public bool checkIfDuplicateWebSvce()
        {
            string sqlStmt = "Select id from SYSWS.DTWSPRJ95 where SVCNAME = '" + escapeSqlLiteral(this.webSvceNameWidget1.txtWebSvceName.Text) + "'";
            VSCommand selectCmd = dc.VsConnInst.CreateCommand(sqlStmt, System.Data.CommandType.Text);
            VSDataReader drVS = null;
            try
            {
                drVS = selectCmd.ExecuteReader();
            }
            catch
            { }
            if (drVS != null)
            {
                bool hasRows = drVS.DbDataReaderInst.HasRows;
                drVS.DbDataReaderInst.Close();
                if (hasRows)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Opens the server options dialog for the current service. OK replaces ds with the
        /// dialog's DataSet; Cancel leaves ds as it was.
        /// </summary>
        private void btnAdvOptions_Click(object sender, EventArgs e)
        {
            WebSvceAdvOptionsWidget dialog = new WebSvceAdvOptionsWidget();
            dialog.initParamGrid(this.webSvceNameWidget1.WebSvceName, this.dc);

            dialog.populateServersFromDB();
            dialog.populateDefaultAdvOptionsFromDB();

            dialog.ShowDialog();
            if (dialog.DialogResult == DialogResult.OK)
            {
                ds = dialog.ds;//keep data/values in the object if user presses ok......
                //if cancelled, then go back to the dafaults
            }
        }
    }
}
