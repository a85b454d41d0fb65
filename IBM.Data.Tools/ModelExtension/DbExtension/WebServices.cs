using System;
using System.IO;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.db2vcxml;
using System.Xml;
using System.Xml.XPath;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using IBM.Data.Tools.db2vcmui.gui;
using System.Windows.Forms;






namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Menu handlers and enumeration for web services: designer launch, the stored connection used
    /// for web services, and the list of services from the database and the server.
    /// </summary>
    public class WebServices : MExtension
    {
        /// <summary>
        /// Constructor.
        ///
        /// This public constructor has no arguments is required:
        /// Menus extension classes are dynamically instantiated at runtime;
        /// you must supply this public parameterless constructor.
        /// </summary>
        public WebServices()
        {            
        }
        /// <summary>
        /// Static counter, separate from the one in Views, used to number new web service names and
        /// designer captions within the session.
        /// </summary>
        static int m_int;


        /// <summary>
        /// Handler for the .NET CLR web service action; it does nothing.
        /// </summary>
        /// <param name="vsConn">
        /// Connection of the data object the action was selected (clicked) on.
        /// </param>
        /// <param name="nodeID">
        /// Node id of data object that was clicked.
        /// </param>
        public void Click_NewCLRWS(VSConnection vsConn,
            string nodeID,
            string nodeName,
             Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier,
                Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {

        }

        /// <summary>
        /// Deploys a web service for the current schema through the tables folder provider.
        /// </summary>
        /// <param name="vsConn">Tyepesafe object referencing connection and adding the NewDB2WebService.</param>
        /// <param name="nodeID">Node id of table that was clicked.</param>
        public void Click_NewDB2WS(VSConnection vsConn,
            string nodeID,
            string nodeName,
             Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier,
                Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn == null || nodeID == null || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_TableIBMWS");
            }
            try
            {
                vsConn.TablesFolderProvider.DeployIBMWebService(vsConn.CurrentSchema, "department");
            }
            catch
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));

            }
        }


        /// <summary>
        /// Reads the stored web service connection string from the tools settings and opens a DB2
        /// connection from it; returns false when the setting is absent, empty, or anything throws.
        /// </summary>
        public static bool getEnableInfo(out VSConnection enabledConn)
        {
            bool bRet = false;
            enabledConn = null;
            try
            {

                string connNode;

                if (VSCache.Model.getToolsSetting("WSEnabledConn", out connNode) && StringUtil.bIsStringValid(connNode))
                {
                    VSProviderFactory factory = new VSProviderFactory();
                    enabledConn = factory.CreateConnection(connNode, "IBM.Data.DB2");
                    if (enabledConn != null)
                    {
                        bRet = true;
                    }
                }


            }
            catch
            {
                bRet = false;
            }
            return bRet;

        }
        /// <summary>
        /// Stores the given connection string under the same setting key that getEnableInfo reads.
        /// </summary>
        public static bool setEnableInfo(string connStr)
        {

            bool bRet = false;
            try
            {
                VSCache.Model.setToolsSetting("WSEnabledConn", connStr);
                bRet = true;
            }
            catch
            {
                bRet = false;
            }
            return bRet;

        }

        /// <summary>
        /// Shows the dialog for the connection that web services use
        /// and stores the chosen connection string.
        /// </summary>
        /// <param name="vsConn">Tyepesafe object referencing connection and adding the NewDB2WebService.</param>
        /// <param name="nodeID">Node id of table that was clicked.</param>
        public void Click_EnableDb(VSConnection vsConn,
            string nodeID,
            string nodeName,
            Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier,
            Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            // The same argument check as Click_NewDB2WS applies here: a null connection or empty
            // node id throws before any dialog is shown.
            if (vsConn == null || nodeID == null || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_TableIBMWS");
            }

            VSConnection enabledConn = null;

            EnableWSDialog enableWS = new EnableWSDialog();
            // When a connection is already stored, its server, database, user and password prefill
            // the dialog; the password is the stored string's (PWD), as a connection made from a
            // string keeps none.
            if (getEnableInfo(out enabledConn))
            {
                enableWS.ServerName = enabledConn.DataConn.ServerName;
                enableWS.Database = enabledConn.DataConn.DatabaseAliasName;
                enableWS.UserName = enabledConn.DataConn.UserName;
                string connNode;
                VSCache.Model.getToolsSetting("WSEnabledConn", out connNode);
                DbConnectionStringBuilder stored = new DbConnectionStringBuilder();
                stored.ConnectionString = connNode;
                enableWS.Password = stored.ContainsKey("PWD") ? (string)stored["PWD"] : enabledConn.DataConn.Password;
            }
            
            DialogResult result =  enableWS.ShowDialog();
            // The setting is written only when the dialog is confirmed; Cancel leaves the stored
            // connection unchanged.
            if (result == DialogResult.OK)
            {
                setEnableInfo(enableWS.ConnectionString );
            }

            
        }
        /// <summary>
        /// Opens the data web service designer for a new web service.
        /// </summary>
        /// <param name="vsConn">Tyepesafe object referencing connection and adding the NewDB2WebService.</param>
        /// <param name="nodeID">Node id of table that was clicked.</param>
        public void Click_CreateDeployDWS(VSConnection vsConn,
            string nodeID,
            string nodeName,
            Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier,
            Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemID)
        { 
            try
            {
                //Refresh new alias name.
                String newConnName = vsConn.DataConn.ConnectionName;
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,
                    vsConn.DataConn.InvariantName, out newConnName))
                {
                    vsConn.DataConn.ConnectionName = newConnName;
                }

                //// Get instance of our web service object
                BravoZa.WebService core = new BravoZa.WebService(vsConn.DataConn);
                core.Parent = vsConn.DataConn;


                // Incremented before building the default name, so the first service is numbered
                // 1; the same number is reused in the designer caption.
                m_int++;
                string procedureSchema = null;
                string procedureName = null;
                string xmlFragment = "";
                xmlFragment = vsConn.GetXml();

                String initialname = CNLS.loadString("DEFAULT_WEBSVCE_NAME") + m_int.ToString();
                // Only the first three slots are filled; schema and procedure name stay null for a
                // service not tied to a procedure.
                object[] designerParams = new object[8];
                designerParams[0] = procedureSchema;
                designerParams[1] = procedureName;
                designerParams[2] = initialname;

                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC",
                    "Data Web Service Designer" + m_int, core, xmlFragment, designerParams, initialname, 
                    IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
                designer.DataViewHierarchy = hier;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Click_CreateDeployDWS : Error launching data web services designer. - " + ex.Message);
            }
        }

        /// <summary>
        /// This method is called by Menus Extension shell when 
        /// initializing extensions so that the IBM Data Tools for VS NET know what
        /// features are supported by this Extender. 
        ///
        /// DataTools for VS NET will assume a feature is not suppored if 
        /// it has not been anounced and therefore ignore them.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewCLRWS, Extension.Common.SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewDB2WS, Extension.Common.SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMCreateDeployDWS, Extension.Common.SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMEnableDb, Extension.Common.SupportEnum.Supported);
        }

        /// <summary>
        /// Lists the services stored in the database; the location, endpoint and server columns
        /// start as SVCNAME and are overwritten from each row's decoded Svcinfo.
        /// </summary>
        public DataTable EnumerateDWS(string typeNameFromHier,
           VSConnection vsConnection,
            string typeName,
           string sort)
        {
            if (vsConnection == null)
            {
                throw new ArgumentException("WebServices Enumerate");
            }
            String query = "";
            query = "Select ID as Id,SVCNAME as Name,ISDEPLOYED as Deployed,SVCNAME as Wsdllocation,SVCNAME as Endpoint,SVCNAME as depsrvr,SVCINFO from SYSWS.DTWSPRJ95";
            VSCommand sqlCommand = vsConnection.CreateCommand(query, CommandType.Text);
            System.Data.DataTable dt = new System.Data.DataTable();
            VSDataReader sqlReader;
            // A failing query is swallowed and leaves dt empty, so the caller still gets a table,
            // only with no stored rows.
            try
            {
                sqlReader = sqlCommand.ExecuteReader();
                dt.Load(sqlReader.DbDataReaderInst);
            }
            catch (Exception ex)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(ex.Message);
                dt = new System.Data.DataTable();
                foreach (string column in new string[] { "Id", "Name", "Deployed", "Wsdllocation", "Endpoint", "depsrvr", "SVCINFO" })
                {
                    dt.Columns.Add(column);
                }
 
            }
            
            byte[] dataObject = null;
            // Each row's blob goes through its own temporary file in turn, so rows are decoded one
            // after another.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dataObject = dt.Rows[i]["Svcinfo"] as byte[];
                    if (dataObject == null)
                    {
                        continue;
                    }
                    string tempFile = System.IO.Path.GetTempFileName();
                    try
                    {
                        System.IO.File.Delete(tempFile);
                    }
                    catch
                    {

                    }
                    System.IO.FileStream stream;
                    stream = new System.IO.FileStream(tempFile, System.IO.FileMode.CreateNew);

                    System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
                    try
                    {
                        writer.Write(dataObject);
                    }
                    finally
                    {
                        writer.Close();
                        stream.Close();
                    }
                    DataSet ds = new DataSet(); ;

                    ds = IBM.Data.Tools.db2vcmui.gui.DWSUtility.ReadBinary(tempFile);
                    try
                    {
                        System.IO.File.Delete(tempFile);
                    }
                    catch
                    {

                    }
                    
                    try
                    {
                        string previousWsdl = dt.Rows[i]["Wsdllocation"].ToString();
                        // Decoded table 1, row 0, holds WSDL location, endpoint and deploying
                        // server in columns 1, 2 and 3.
                        dt.Rows[i]["Wsdllocation"] = ds.Tables[1].Rows[0].ItemArray[1];
                        string previousEndpoint = dt.Rows[i]["Endpoint"].ToString(); ;
                        dt.Rows[i]["Endpoint"] = ds.Tables[1].Rows[0].ItemArray[2];
                        string previousServer = dt.Rows[i]["Depsrvr"].ToString();
                        dt.Rows[i]["Depsrvr"] = ds.Tables[1].Rows[0].ItemArray[3];
                        dt.AcceptChanges();
                    }
                    catch(Exception ex)
                    {
                        VSServiceProvider.OutputManagerInst.AddMessage(ex.Message);
                        throw new EnumerateException("", ex);
                    }

                }
            }
            // Reports in the output window that web services were retrieved, even when the table
            // is empty.
            string tasksep = CNLS.loadString("TaskRetrievedFromDatabase");
            tasksep = tasksep.Replace("%1", CNLS.loadString("WEBSERVICES_ITEM"));
            VSServiceProvider.OutputManagerInst.AddMessage(tasksep);
            return dt;

        }
        /// <summary>
        /// Appends the services reported by the server to combinedDt; the target row layout follows
        /// the column order of the EnumerateDWS query.
        /// </summary>
        public DataReader EnumerateWORF(System.Data.DataTable combinedDt,
           string typeNameFromHier,
           VSConnection vsConnection,
            string typeName,
           string sort)
        {
            DataReader vsReader = null;

            System.Data.DataTable dt = null;

            try
            {
                VSCache.Model ptrViewModel = VSCache.Model.createMaster();

                string viewXml = ptrViewModel.GetVSServerObjects(new VSWebService(vsConnection));
                dt = new System.Data.DataTable("WebServices");
                DataColumnCollection columns = dt.Columns;
                columns.Add(new System.Data.DataColumn("Name", typeof(System.String)));               
                // Column names for endpoint and WSDL location come from localized strings, and the
                // same strings name the XML attributes read below.
                columns.Add(new System.Data.DataColumn(CNLS.loadString("WEB_SERVICES_END_PT"), typeof(System.String)));
                columns.Add(new System.Data.DataColumn(CNLS.loadString("WEB_SERVICES_WSDL_LOCN"), typeof(System.String)));

                XmlDocument xdoc = new XmlDocument();
                if (XmlUtil.bIsValidXml(viewXml, out xdoc))
                {
                    DataRow dataRow;
                    foreach (XmlNode node in xdoc.DocumentElement.ChildNodes)
                    {
                        // A node missing any of the three attributes is skipped without affecting
                        // the other nodes.
                        try
                        {
                            dataRow = dt.NewRow();
                            dataRow["Name"] = node.Attributes["name"].Value;                            
                            dataRow[CNLS.loadString("WEB_SERVICES_END_PT")] = node.Attributes[CNLS.loadString("WEB_SERVICES_END_PT")].Value;
                            dataRow[CNLS.loadString("WEB_SERVICES_WSDL_LOCN")] = node.Attributes[CNLS.loadString("WEB_SERVICES_WSDL_LOCN")].Value;
                            dt.Rows.Add(dataRow);
                            dataRow.AcceptChanges();
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading server objects is rethrown as a connection exception
                // carrying the original text.
                throw new VSConnectionException("Could not initialize connection name"+ex);
            }

            {
                // Columns map as Id empty, Name, Deployed empty, Wsdllocation, Endpoint, depsrvr
                // empty; the SVCINFO column is left unset.
                System.Data.DataRow dataRow = combinedDt.NewRow();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dataRow[0] = "";
                    dataRow[1] = dt.Rows[i][0];
                    dataRow[2] = "";
                    dataRow[3] = dt.Rows[i][2];
                    dataRow[4] = dt.Rows[i][1];
                    dataRow[5] = "";
                    combinedDt.Rows.Add(dataRow);
                    dataRow = combinedDt.NewRow();
                }
                vsReader = new AdoDotNetDataTableReader(combinedDt);
                if (vsReader == null)
                {
                    throw new VSConnectionException("Could not initialize connection name");
                }

                return vsReader;
            }
        }
        /// <summary>
        /// Enumerates the web services: those stored in the database
        /// followed by those known to the server.
        /// </summary>
        /// <param name="typeNameFromHier">
        /// Node type string, same string returns as node name in tree (from Test_Ext_Type).
        /// </param>
        /// <param name="vsConnection">
        /// Connection to enumerate.
        /// </param>
        /// <returns>
        /// Returns a DataReader over the combined table.
        /// </returns>
        public override DataReader Enumerate(
           string typeNameFromHier,
           VSConnection vsConnection,
            string typeName,
           string sort)
        {
            DataReader vsReader = null;

            System.Data.DataTable combinedDt;


           // Database rows come first and server rows are appended after them; EnumerateWORF needs
           // the table built here with its column order.
           combinedDt = EnumerateDWS(typeNameFromHier, vsConnection, typeName, sort);

            vsReader = EnumerateWORF(combinedDt, typeNameFromHier, vsConnection, typeName, sort); 

            return vsReader;
        }
    }
}
