namespace IBM.Data.Tools.db2vc2cs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using IBM.Data;
    using IBM.Data.Tools;
    using IBM.Data.Tools.db2vcnui;
    using IBM.Data.Tools.db2vcmui;
    using IBM.Data.Tools.db2vcmui.gui;
    using IBM.Data.Tools.db2vcmui.nongui;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.db2vmdlx;
    using IBM.Data.Tools.db2vutlx;
    using IBM.Data.Tools.db2vstrt;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;
    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Data;

    /// <summary>
    /// This class gives pop up launching options like Control Center, Health Center, Replication Center etc.
    /// </summary>
    [ProgId("IBM.db2vc2cs.CommandHelper.3")]
    [Guid("729552b0-ab50-4b7c-9463-86108aa8aeb6"),
    ClassInterface(ClassInterfaceType.None),
    Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
    public class CommandHelper : ICommandHelper2
    {
        private void RunDB2Process(string executableName, string arguments)
        {
            RunDB2ProcessTrace.enter("CommandHelper.RunDB2Process", m_traceComp, 1, m_thisFile, 0);
            try
            {
                ProcessStartInfo processInfo = new ProcessStartInfo();
                // If GetDB2Path returns null, Path.Combine throws ArgumentNullException, which is
                // traced and rethrown below.
                string db2Path = CommandHelper.GetDB2Path();
                string db2BinDirPath = Path.Combine(db2Path, "bin");
                string fullPath = Path.Combine(db2BinDirPath, executableName);
                RunDB2ProcessTrace.text(0, "Running " + fullPath + " " + arguments);
                // Shell execute is required to start a .bat file by name. Execution waits on
                // WaitForExit, so the calling thread is held until the launched tool closes.
                processInfo.UseShellExecute = true;
                processInfo.ErrorDialog = false;
                processInfo.FileName = fullPath;
                processInfo.Arguments = arguments;
                processInfo.CreateNoWindow = true;
                processInfo.WorkingDirectory = db2BinDirPath;
                processInfo.WindowStyle = ProcessWindowStyle.Hidden; //Prevent wnd 
                using (Process process = Process.Start(processInfo))
                {
                    RunDB2ProcessTrace.text(0, "Waiting for exit");
                    process.WaitForExit();
                }
            }
            catch (Exception e)
            {
                RunDB2ProcessTrace.error(0, e.ToString() + "\r\n" + e.StackTrace, 0);
                // Rethrowing with "throw e" resets the exception's stack trace; the original one
                // is captured only in the trace output above.
                throw e;
            }
            finally
            {
                RunDB2ProcessTrace.exit(0, 0);
            }
        }// end method RunDB2Process()

        /// <summary>
        /// This method is for showing Development Center.
        /// </summary>
        public void ShowDevCenter()
        {
            ShowDevCenterTrace.enter("CommandHelper.ShowDevCenter", m_traceComp, 1, m_thisFile, 20);
            try
            {
                RunDB2Process("db2dc.bat", "dc");
            }
            finally
            {
                ShowDevCenterTrace.exit(20, 0);
            }
        }// end method ShowDevCenter()


        /// <summary>
        /// Method to show Control center
        /// </summary>
        public void ShowControlCenter()
        {
            ShowControlCenterTrace.enter("CommandHelper.ShowControlCenter", m_traceComp, 1, m_thisFile, 30);
            try
            {
                RunDB2Process("db2cc.bat", "");
            }
            finally
            {
                // Exit is traced once, with code 30, in the finally block.
                ShowControlCenterTrace.exit(30, 0);
            }
        }// end method ShowControlCenter()
            

        /// <summary>
        /// This method is for launching Replication Center.
        /// </summary>
        public void ShowReplicationCenter()
        {
            ShowReplicationCenterTrace.enter("CommandHelper.ShowReplicationCenter", m_traceComp, 1, m_thisFile, 40);
            try
            {
                RunDB2Process("db2rc.bat", "");
            }
            finally
            {
                ShowReplicationCenterTrace.exit(40, 0);
            }
        }// end method ShowReplicationCenter()

        /// <summary>
        /// This method is for launching Command Center.
        /// </summary>
        public void ShowCommandCenter()
        {
            ShowCommandCenterTrace.enter("CommandHelper.ShowCommandCenter", m_traceComp, 1, m_thisFile, 50);
            try
            {
                RunDB2Process("db2ce.bat", "");
            }
            finally
            {
                ShowCommandCenterTrace.exit(50, 0);
            }
        }// end method ShowCommandCenter()

        /// <summary>
        /// This method is for launching Task Center.
        /// </summary>
        public void ShowTaskCenter()
        {
            ShowTaskCenterTrace.enter("CommandHelper.ShowTaskCenter", m_traceComp, 1, m_thisFile, 50);
            try
            {
                RunDB2Process("db2tc.bat", "");
            }
            finally
            {
                ShowTaskCenterTrace.exit(50, 0);
            }
        }// end method ShowTaskCenter()

        /// <summary>
        /// This method is for launching Health Center.
        /// </summary>
        public void ShowHealthCenter()
        {
            ShowHealthCenterTrace.enter("CommandHelper.ShowHealthCenter", m_traceComp, 1, m_thisFile, 50);
            try
            {
                RunDB2Process("db2hc.bat", "");
            }
            finally
            {
                ShowHealthCenterTrace.exit(50, 0);
            }
        }// end method ShowHealthCenter()

        /// <summary>
        /// This method is for showing Journal Center.
        /// </summary>
        public void ShowJournalCenter()
        {
            ShowJournalCenterTrace.enter("CommandHelper.ShowJournalCenter", m_traceComp, 1, m_thisFile, 80);
            try
            {
                RunDB2Process("db2journal.bat", "");
            }
            finally
            {
                ShowJournalCenterTrace.exit(80, 0);
            }
        }

        /// <summary>
        /// This method is for showing Info Center.
        /// </summary>
        public void ShowInfoCenter()
        {
            ShowInfoCenterTrace.enter("CommandHelper.ShowInfoCenter", m_traceComp, 1, m_thisFile, 90);
            try
            {
                RunDB2Process("db2ic.bat", "");
            }
            finally
            {
                ShowInfoCenterTrace.exit(90, 0);
            }
        }// end method ShowInfoCenter()
        
        /// <summary>
        /// This method is for showing License Center.
        /// </summary>
        public void ShowLicenseCenter()
        {
            // License Center shares the Info Center trace object and trace codes, so their entries
            // cannot be told apart in the trace.
            ShowInfoCenterTrace.enter("CommandHelper.ShowLicenseCenter", m_traceComp, 1, m_thisFile, 90);
            try
            {
                RunDB2Process("db2lc.bat", "");
            }
            finally
            {
                ShowInfoCenterTrace.exit(90, 0);
            }
        }


        /// <summary>
        /// This method is for showing ODS.
        /// </summary>
        public void ShowODS()
        {
            // With Data Studio full client installed, the consolidated Data Studio product is
            // launched instead of the Optim product.
            if (IsDSClient())
            {
                ShowOptimTools("installInfo/location[@id='IBM Data Studio']", " -product com.ibm.datastudio.consolidated.product.ide");
            }
            else
            {
                ShowOptimTools("installInfo/location[@id='IBM Optim']", " -product com.ibm.datastudio.developer.product.ide");
            }
        }

        /// <summary>
        /// This method is for showing ODA.
        /// </summary>
        public void ShowODA()
        {
            if (IsDSClient())
            {
                ShowOptimTools("installInfo/location[@id='IBM Data Studio']", " -product com.ibm.datastudio.consolidated.product.ide");
            }
            else
            {
                ShowOptimTools("installInfo/location[@id='IBM Optim']", " -product com.ibm.datastudio.administrator.product.ide");
            }
        }

        /// <summary>
        /// This method is for showing IDA.
        /// </summary>
        public void ShowIDA()
        {
            ShowOptimTools("installInfo/location[@id='IBM InfoSphere']", " -product com.ibm.rational.data.architect.product.ide");
        }

        /// <summary>
        /// This method is for showing QueryTuner.
        /// </summary>
        public void ShowQueryTuner()
        {
            ShowOptimTools("installInfo/location[@id='IBM Optim']", " -product com.ibm.datatools.dsoe.product.ide"); 
        }
        
        /// <summary>
        /// This method is for showing installed Optim tools.
        /// </summary>
        /// <param name="location">Xpath of tool in installInfo/location file</param>
        /// <param name="argument">The argument to pass to initialize Optim Tool</param>
        public void ShowOptimTools(String location, String argument)
        {
            XmlDocument xmlDoc = new XmlDocument();
            string xmlLocation = CommandHelper.GetInstalledXmlLocation();
            if (!string.IsNullOrEmpty(xmlLocation))
            {
                xmlDoc.Load(xmlLocation);
                XmlNode locationNode = xmlDoc.SelectSingleNode(location);
                if (locationNode != null)
                {
                    // This assumes the location node has an eclipseLocation property with a value
                    // attribute; if either is missing, the chained access throws
                    // NullReferenceException.
                    XmlAttributeCollection attr = locationNode.SelectSingleNode("property[@name='eclipseLocation']").Attributes;
                    // eclipse.exe is started from the install folder with the product id as its
                    // argument; the folder is also used as the working directory. Nothing waits
                    // for it to exit.
                    string path = attr["value"].Value.ToString() + "\\eclipse.exe";
                    Process.Start(new ProcessStartInfo
                        {
                          UseShellExecute = false,
                          ErrorDialog = false,
                          FileName = path,
                          Arguments = argument,
                          CreateNoWindow = true,
                          WorkingDirectory = attr["value"].Value.ToString(),
                          WindowStyle = ProcessWindowStyle.Hidden
                        });
                }
            }
        }
        

        /// <summary>
        /// This method checks for filepath of installation manager installed file
        /// </summary>
        /// <returns>XML location in string</returns>
        public static String GetInstalledXmlLocation()
        {
           String xmlLocation = "";
           // The Installation Manager registry file is searched in a fixed order: all-users
           // profile, the user's profile, ProgramData, then AppData. The first file found wins,
           // and an empty string means none was found.
           if (File.Exists(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\Application Data\\IBM\\Installation Manager\\installed.xml"))
           {
              xmlLocation = Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\Application Data\\IBM\\Installation Manager\\installed.xml";
           }
           else if (File.Exists(Environment.GetEnvironmentVariable("USERPROFILE") + "\\Application Data\\IBM\\Installation Manager\\installed.xml"))
           {
              xmlLocation = Environment.GetEnvironmentVariable("USERPROFILE") + "\\Application Data\\IBM\\Installation Manager\\installed.xml";
           }
           // For Windows 7
           else if (File.Exists(Environment.GetEnvironmentVariable("PROGRAMDATA") + "\\IBM\\Installation Manager\\installed.xml"))
           {
              xmlLocation = Environment.GetEnvironmentVariable("PROGRAMDATA") + "\\IBM\\Installation Manager\\installed.xml";
           }
           else if (File.Exists(Environment.GetEnvironmentVariable("APPDATA") + "\\IBM\\Installation Manager\\installed.xml"))
           {
              xmlLocation = Environment.GetEnvironmentVariable("APPDATA") + "\\IBM\\Installation Manager\\installed.xml";
           }
           return xmlLocation;
        }

        /// <summary>
        /// This method find out if the optim tool asked for is installed or not
        /// </summary>
        /// <param name="optimtool">ods for IBM Optim Tools, ida for IBM InfoSphere Data Architect</param>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public static bool IsOptimToolExisting(String optimtool)
        {
            // An unrecognized tool name leaves xPath empty; SelectSingleNode then throws
            // XPathException rather than returning false.
            String xPath = "";
            if (optimtool == "ods")
            {
                xPath = "installInfo/location/package[@name='IBM Optim Development Studio']"; // XPath to find IBM Optim Development Studio installed
            }
            else if (optimtool == "oda")
            {
                xPath = "installInfo/location/package[@name='IBM Optim Database Administrator for DB2 for Linux, UNIX, and Windows']"; // XPath to find IBM Optim Database Admin installed
            }
            else if (optimtool == "ida")
            {
                xPath = "installInfo/location/package[@name='IBM InfoSphere Data Architect']"; // XPath to find IBM InfoSphere Data Architect 
            }
            else if (optimtool == "querytuner")
            {
                xPath = "installInfo/location/package[@name='IBM Optim Query Tuner Client']"; // XPath to find Query Tuner client installed
            }

            XmlDocument xmlDoc = new XmlDocument();
            string xmlLocation = CommandHelper.GetInstalledXmlLocation();
            // With no registry file, every tool reports as not installed.
            if (!string.IsNullOrEmpty(xmlLocation))
            {
                xmlDoc.Load(xmlLocation);

                XmlNode aNode = xmlDoc.SelectSingleNode(xPath);
                if (aNode != null)
                {
                    // which means the requested tool is installed
                    return true;
                }
                else
                {
                    // Need to check if DS is installed since DS can be used as a dev tool
                    if (optimtool == "ods" || optimtool == "oda")
                    {
                        aNode = xmlDoc.SelectSingleNode("installInfo/location/package[@name='IBM Data Studio full client']"); // XPath to find IBM Data Studio
                        if ( aNode != null )
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// This method checks if the client has only DS instead of Optim Dev Studio or Admin Studio
        /// </summary>
        /// <returns>if DS is installed</returns>
        public Boolean IsDSClient()
        {
            XmlDocument xmlDoc = new XmlDocument();
            string xmlLocation = CommandHelper.GetInstalledXmlLocation();
            if (!string.IsNullOrEmpty(xmlLocation))
            {
                xmlDoc.Load(xmlLocation);
                XmlNode aNode = xmlDoc.SelectSingleNode("installInfo/location/package[@name='IBM Data Studio full client']"); // XPath to find IBM Data Studio installed
                if (aNode != null)
                {
                    // which means IBM Data Studio is installed
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// This method provides way to select connection from VS and DS.
        /// It pop-up out the widow and selects connection.
        /// </summary>
        public void SelectConnection(string initialConnectionName, out string selectedConnectionName)
        {
            SelectConnectionTrace.enter("SelectConnection", m_traceComp, 1, m_thisFile, 100);
            selectedConnectionName = "";

            using (DB2ConnSelectionForm connForm = new DB2ConnSelectionForm())
            {
                // An empty or null initial name leaves the form's default selection in place.
                if (initialConnectionName != null && initialConnectionName.Length > 0)
                {
                    connForm.ConnectionName = initialConnectionName;
                }
                // selectedConnectionName stays an empty string unless the user confirms with OK.
                DialogResult result = connForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    selectedConnectionName = connForm.ConnectionName;
                }   
            }
            SelectConnectionTrace.exit(100, 0);
        }

        /// <summary>
        /// Call GC's collect method.  This is used periodically by the Explorer
        /// to free object that were created in .NET but haven't been found to be garbage due
        /// to the fact that they are COM visible and thus can never go out of scope.
        /// </summary>
        public void CollectGarbage()
        {
            CollectGarbageTrace.enter("CollectGarbage", m_traceComp, 1, m_thisFile, 110);
            // This forces a full, blocking collection on every call.
            GC.Collect();
            CollectGarbageTrace.exit(110, 0);
        }

        /// <summary>
        /// The gets the management|options file.
        /// </summary>
        /// <param name="fileNameOut">Returns the management|options file name.</param>
        public void GetOptionsFileName(out string fileNameOut)
        {
            GetOptionsFileNameTrace.enter("GetOptionsFileName", m_traceComp, 1, m_thisFile, 120);
            fileNameOut = FileUtil.getDefaultUserSettingsFile();
            GetOptionsFileNameTrace.exit(120, 0);
        }

        /// <summary>
        /// This gets the XML <options>...</options>
        /// </summary>
        /// <param name="xmlOut">Put the options XML here.</param>
        public void GetOptionsFileXML(out string xmlOut)
        {
            GetOptionsFileXMLTrace.enter("GetOptionsFileXML", m_traceComp, 1, m_thisFile, 130);
            xmlOut = UserSettingsUtil.UserSettingsAsXml;
            GetOptionsFileXMLTrace.exit(130, 0);
        }


        /// <summary>
        /// This sets the management.xml XML as obtained from GetOptionsFileXML
        /// </summary>
        /// <param name="xmlIn">Take the options XML here.</param>
        public void SetOptionsFileXML(string xmlIn)
        {
            SetOptionsFileXMLTrace.enter("SetOptionsFileXML", m_traceComp, 1, m_thisFile, 140);
            // The XML is assigned and then saved right away, so each call writes the settings to
            // disk.
            UserSettingsUtil.UserSettingsAsXml = xmlIn;
            UserSettingsUtil.DoSave();
            SetOptionsFileXMLTrace.exit(140, 0);
        }

        /// <summary>
        /// For bwc.
        /// </summary>
        /// <param name="val"></param>
        [Obsolete]
        public void IsAddinAvailable(out bool val)
        {
            val = true;
        }

        /// <summary>
        /// Get the Java encoding corresponding to the DB2 codepage of the os.
        /// </summary>
        /// <param name="valOut"></param>
        public void GetXMLEncoding(out string valOut)
        {
            GetXMLEncodingTrace.enter("GetXMLEncoding", m_traceComp, 1, m_thisFile, 160);
            valOut = _CNLS.GetXMLProLogEncoding();
            GetXMLEncodingTrace.exit(160, 0);
        }

        /// <summary>
        /// Gets the size and name of the font.
        /// </summary>
        /// <param name="fontNameIn"></param>
        /// <param name="fontSizeIn"></param>
        /// <param name="fontNameOut"></param>
        /// <param name="fontSizeOut"></param>
        public void MyChooseFont(
            string fontNameIn,
            float fontSizeIn,
            out string fontNameOut,
            out float fontSizeOut)
        {
            MyChooseFontTrace.enter("MyChooseFont", m_traceComp, 1, m_thisFile, 170);
            fontNameOut = "";
            fontSizeOut = 0;

            using (FontDialog fontDialog1 = new FontDialog())
            {
                fontDialog1.ShowColor = false;
                fontDialog1.ShowApply = false;
                fontDialog1.ShowEffects = false;
                fontDialog1.ShowHelp = false;
                fontDialog1.AllowScriptChange = false;

                // The initial font is built in points from the caller's values, and its size is
                // returned in points, so the caller works in one unit. When the dialog is cancelled,
                // the outputs stay an empty name and size 0.
                using (Font initialFont = new Font(fontNameIn, fontSizeIn, System.Drawing.GraphicsUnit.Point))
                {
                    fontDialog1.Font = initialFont;

                    if (fontDialog1.ShowDialog() != DialogResult.Cancel)
                    {
                        fontNameOut = fontDialog1.Font.Name;
                        fontSizeOut = fontDialog1.Font.SizeInPoints;

                    }
                }
            }
            MyChooseFontTrace.exit(170, 0);
        }


        /// <summary>
        /// Converts connection string XML between already serialized versions.
        /// </summary>
        /// <param name="versionOld" type="string">Such as DC19V1.3</param>
        /// <param name="versionNew" type="string">Such as DC19V1.4</param>
        /// <param name="xmlIn" type="string">This is the input connection XML</param>
        /// <param name="xmlOut" type="string">This is the output connection XML</param>
        public void ConvertConnectionXML(
            string versionOld,
            string versionNew,
            string xmlIn,
            out string xmlOut)
        {
            ConvertConnectionXMLTrace.enter("ConvertConnectionXML", m_traceComp, 1, m_thisFile, 180);

            // The only conversion is renaming every DBALIAS= keyword to DATABASE=; the version
            // arguments are not consulted. A null xmlIn throws NullReferenceException.
            string xml = xmlIn.Replace("DBALIAS=", "DATABASE=");
            xmlOut = xml;

            ConvertConnectionXMLTrace.exit(180, 0);
        }

        public void GetModelXML(string connName, out string xmlOut)
        {
            GetModelXMLTrace.enter("CommandHelper.GetModelXML", m_traceComp, 1, m_thisFile, 0);
            xmlOut = "";
            Model mdl = Model.createMaster(null);
            if (null != mdl)
            {
                // An empty connection name returns the XML for all connections. A null name throws
                // NullReferenceException here.
                if (connName.Length == 0)
                {
                    xmlOut = mdl.getAllXML();
                }
                else
                {
                    xmlOut = mdl.getXMLForConn(connName);
                }
            }
            GetModelXMLTrace.exit(0, 0);
        }

        public void RunParameterValueDialog(
            string connName, // not yet used.
            string xmlIn,
            out string xmlOut,
            out int iOutRC   // 0 OK, 1 user canceled, 2 no input parameters, 3 error.
            )
        {
            xmlOut = "";
            iOutRC = 0;
            XmlDocument doc = new XmlDocument();
            // Malformed xmlIn throws XmlException out of this method instead of returning rc 3.
            doc.LoadXml(xmlIn);
            XmlNode node = doc.SelectSingleNode("SP");
            if (null == node)
            {
                node = doc.SelectSingleNode("UDF");
                if (null == node)
                {
                    // Input with neither an SP nor a UDF root returns with rc 0 and empty xmlOut,
                    // which looks the same as success with nothing to return.
                    return;
                }
            }
            XmlNodeList nodes = node.SelectNodes("COLUMNS/COLUMN");
            if (null == nodes || 0 == nodes.Count)
            {
                iOutRC = 2;
                return;
            }

            // SortedList orders the input parameters by name, not by position, so
            // paramOrderPosition records each one's place in the full column list for the dialog.
            // Two IN or INOUT parameters with the same name make Add throw ArgumentException.
            SortedList inParams = new SortedList();
            int j = 0;

            // Holds every column in document order, including OUT parameters, so the output XML
            // keeps the original parameter order. For example, columns A(IN), B(OUT), C(INOUT)
            // give positions 0 and 2 in inParams, while all three are written out.
            ArrayList inOutParams = new ArrayList(nodes.Count);

            foreach (XmlNode aParam in nodes)
            {
                IBMDB2Param iParam = new IBMDB2Param(aParam);
                inOutParams.Insert(j, iParam);

                string mode = iParam.paramMode;

                // Modes are compared against localized resource strings, so the paramMode produced
                // by IBMDB2Param must use the same loaded text for IN and INOUT to be recognized.
                if (mode.Equals(CNLS.loadString("PARAM_TYPE_IN"))
                  || mode.Equals(CNLS.loadString("PARAM_TYPE_IN_OUT")))
                {
                    iParam.paramOrderPosition = j;
                    inParams.Add(iParam.paramName, iParam);
                }

                // j advances for every column, whether or not it is an input, so positions match
                // indexes in inOutParams.
                ++j;
            }

            // Columns exist but none are IN or INOUT, so no dialog is shown and rc 2 is returned,
            // the same as having no columns at all.
            if (0 == inParams.Count)
            {
                iOutRC = 2;
                return;
            }

            DialogResult dr;
            using (ParamValueInputDialog dialog = new ParamValueInputDialog(inParams))
            {
                dr = dialog.ShowDialog();
            }
            if (DialogResult.Cancel == dr)
            {
                iOutRC = 1;
                return;
            }
            else if (DialogResult.OK != dr)
            {
                iOutRC = 3;
                return;
            }
            else
            {
                // Each parameter's XML fragment is appended with no enclosing root element, so the
                // result is a sequence of sibling elements.
                for (int i = 0; i < inOutParams.Count; ++i)
                {
                    IBMDB2Param iParam = (IBMDB2Param)inOutParams[i];
                    string sParam = iParam.ToXML();
                    xmlOut += sParam;
                }
            }
        }// end method RunParameterValueDialog

        public void FormatModelIdentifier(string valIn, out string valOut)
        {
            FormatModelIdentifierTrace.enter("FormatModelIdentifier", m_traceComp, 1, m_thisFile, 210);
            valOut = Utilities.FormatModelIdentifier(valIn);
            FormatModelIdentifierTrace.exit(210, 0);
        }

        public void ParseUserIdentifier(string valIn, out string valOut)
        {
            ParseUserIdentifierTrace.enter("ParseUserIdentifier", m_traceComp, 1, m_thisFile, 220);
            valOut = Utilities.ParseUserIdentifier(valIn);
            ParseUserIdentifierTrace.exit(220, 0);
        }

        public void GetQuotedNameForObject(string valIn, out string valOut)
        {
            GetQuotedNameForObjectTrace.enter("GetQuotedNameForObject", m_traceComp, 1, m_thisFile, 230);
            valOut = Utilities.getQuotedNameForObject(valIn);
            GetQuotedNameForObjectTrace.exit(230, 0);
        }

        public bool IsProviderInstalled(string invariantName)
        {
            IsProviderInstalledTrace.enter("CommandHelper.IsProviderInstalled", m_traceComp, 1, m_thisFile, 0);
            DbProviderFactory factory = null;
            try
            {
                // GetFactory throws instead of returning null when the invariant name is not
                // registered, so a null factory below means the lookup failed.
                factory = DbProviderFactories.GetFactory(invariantName); // this will NOT return null.
            }
            catch (ArgumentException ae)
            {
                IsProviderInstalledTrace.text(0, ae.Message);
            }
            bool val = (null != factory);
            IsProviderInstalledTrace.exit(0, val ? 1 : 0);
            return val;
        }

        /// <summary>
        /// Kept for backward compatibility; does nothing but trace.
        /// </summary>
        [Obsolete]
        public void ForceCacheSave()
        {
            ForceCacheSaveTrace.enter("CommandHelper.ForceCacheSave", m_traceComp, 1, m_thisFile, 0);
            ForceCacheSaveTrace.exit(0, 0);
        }

        public void ConnectionIsOpenAndSupportsThisScriptType(
            IBM.Data.Tools.db2vstrt.IServiceProvider ssp,
            string connectionName,
            string scriptType,
            out bool isOpen,
            out bool isSupported)
        {
            isOpen = false;
            isSupported = true;
            // Every exception is swallowed, so callers get whatever isOpen and isSupported held
            // when the failure happened (false and true at the start).
            try
            {
                // The caller passes the add-in's own service provider interface, which is cast to
                // the Visual Studio OLE interface; an object that does not implement it throws
                // InvalidCastException, which the empty catch below absorbs.
                Microsoft.VisualStudio.OLE.Interop.IServiceProvider vssp =
                 (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)ssp;
                DataConnection dataConnection = null;
                if (MVSDataHelpers.DataConnectionFromConnectionName(vssp, connectionName, out dataConnection))
                {
                    isOpen = (dataConnection.State == DataConnectionState.Open);
                }
                string connectionString, invariantCName;
                // Script support is checked only for an open connection; when the connection is
                // closed or cannot be resolved, isSupported keeps its optimistic default of true.
                if (isOpen && MVSDataHelpers.ConnectionStringAndInvariantNameFromConnectionName(vssp, connectionName, out connectionString, out invariantCName))
                {
                    VSProviderFactory factory = new VSProviderFactory();
                    VSConnection conn = factory.CreateConnection(invariantCName, connectionString);
                    isSupported = conn.SupportsScriptType(scriptType);
                }
            }
            catch
            {
            }
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        ///<summary>Method to get the DB2 install path</summary>
        public static string GetDB2Path()
        {
            IBM.Data.DB2.DB2ConnPool dbConnPool = null;
            IBM.Data.Tools.db2vutlx.Trace trace = new IBM.Data.Tools.db2vutlx.Trace("CommandHelper.GetDB2Path()", CTrace.traceComponents.Misc, 1, m_thisFile);
            // Get DB2 install path
            String path = null;
            try
            {
                // Tries the static lookup first; only when it returns null is a DB2ConnPool
                // constructed and the lookup retried, since creating the pool may be what makes
                // the path available. A MissingMethodException from either call is traced and null
                // is returned.
                path = IBM.Data.DB2.DB2ConnPool.InternalOperation7();
                if (path == null)
                {
                    dbConnPool = new IBM.Data.DB2.DB2ConnPool();
                    path = IBM.Data.DB2.DB2ConnPool.InternalOperation7();             
                }
            }
            catch (MissingMethodException mme)
            {
                trace.error(0, mme.ToString(), Marshal.GetHRForException(mme));
            }
            trace.exit(0, 0);
            return path;
        }

        //Reads the text from an external file.
        public static string ReadFromTheFile(string filename)
        {
            string fileInStr = null;
            ReadFromTheFileTrace.enter("CommandHelper.ReadFromTheFile", m_traceComp, 1, m_thisFile, 0);
            // A null or blank file name returns null without any file access.
            if (filename == null || filename.Trim() == "")
            {
                ReadFromTheFileTrace.exit(1, 0);
                return fileInStr;
            }

            StringBuilder sb = new StringBuilder();
            StringWriter sWriter = new StringWriter(sb);

            try
            {
                using (FileStream fileReader = new FileStream(filename, FileMode.Open, FileAccess.Read))
                using (StreamReader stmReader =
                         new StreamReader(fileReader))
                {
                    string line;
                    while ((line = stmReader.ReadLine()) != null)
                    {
                        sWriter.WriteLine(line);
                    }
                }
                // Each line is rewritten with WriteLine, so line endings become the platform
                // newline and the result always ends with one, even if the file did not.
                fileInStr = sb.ToString();
            }
            catch (Exception e)
            {

                System.Console.WriteLine(e.Message);
                System.Console.WriteLine(e.StackTrace);
            }
            finally
            {
                ReadFromTheFileTrace.exit(0, 0);
            }
            return fileInStr;
        }//end method


        //same as the above but readInto a SW
        public static bool ReadFileIntoWriter(string filename, StringWriter sWriter)
        {
            // retVal is set to false when opening or reading the file fails; a null or blank file
            // name also returns false.
            bool retVal = true;
            ReadFileIntoWriterTrace.enter("CommandHelper.ReadFileIntoWriter", m_traceComp, 1, m_thisFile, 0);
            if (filename == null || filename.Trim() == "")
            {
                ReadFileIntoWriterTrace.exit(1, 0);
                return false;
            }

            try
            {
                using (FileStream fileReader = new FileStream(filename, FileMode.Open, FileAccess.Read))
                using (StreamReader stmReader =
                         new StreamReader(fileReader))
                {
                    string line;
                    while ((line = stmReader.ReadLine()) != null)
                    {
                        // Lines read before an error stay in sWriter, so a failure can leave partial
                        // content.
                        sWriter.WriteLine(line);
                    }
                }
            }
            catch (Exception e)
            {
                retVal = false;
                System.Console.WriteLine(e.Message);
                System.Console.WriteLine(e.StackTrace);
            }
            finally
            {
                ReadFileIntoWriterTrace.exit(0, 0);
            }
            return retVal;
        } //end method

        // trace defines
        private static CTrace RunDB2ProcessTrace = new CTrace();
        private static CTrace ShowExplorerTrace = new CTrace();
        private static CTrace ShowDevCenterTrace = new CTrace();
        private static CTrace ShowControlCenterTrace = new CTrace();
        private static CTrace ShowReplicationCenterTrace = new CTrace();
        private static CTrace ShowCommandCenterTrace = new CTrace();
        private static CTrace ShowTaskCenterTrace = new CTrace();
        private static CTrace ShowHealthCenterTrace = new CTrace();
        private static CTrace ShowJournalCenterTrace = new CTrace();
        private static CTrace ShowInfoCenterTrace = new CTrace();
        private static CTrace SelectConnectionTrace = new CTrace();
        private static CTrace CollectGarbageTrace = new CTrace();
        private static CTrace GetOptionsFileNameTrace = new CTrace();
        private static CTrace GetOptionsFileXMLTrace = new CTrace();
        private static CTrace SetOptionsFileXMLTrace = new CTrace();
        private static CTrace GetXMLEncodingTrace = new CTrace();
        private static CTrace MyChooseFontTrace = new CTrace();
        private static CTrace ConvertConnectionXMLTrace = new CTrace();
        private static CTrace GetModelXMLTrace = new CTrace();
        private static CTrace FormatModelIdentifierTrace = new CTrace();
        private static CTrace ParseUserIdentifierTrace = new CTrace();
        private static CTrace GetQuotedNameForObjectTrace = new CTrace();
        private static CTrace IsProviderInstalledTrace = new CTrace();
        private static CTrace ForceCacheSaveTrace = new CTrace();
        private static CTrace ReadFromTheFileTrace = new CTrace();
        private static CTrace ReadFileIntoWriterTrace = new CTrace();

        private static string m_thisFile = "CommandHelper.cs";
        private static CTrace.traceComponents m_traceComp = CTrace.traceComponents.Misc;
    } // end class CommandHelper
} // end namespace 
