/*
 * Lists the XML schemas registered on a database server and backs menu actions on that explorer
 * folder. Enumerate picks catalog tables by platform, adds the name and schema filters built by
 * obj_Filter and buildSchemaFilter, and turns one-letter status codes into words before wrapping
 * the rows in a reader. The Click_ handlers either launch a register or compare designer under a
 * path-like id, or unpack a zip of helper code to a fixed folder and open its solution.
 * SignUpFeatureList advertises those three actions. One static counter, shared by both designer
 * handlers, gives every launched designer a distinct title and id.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using EnvDTE;
using java.util.zip;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.ModelExtension.DbExtension.Common;
using IBM.Data.Tools.Project.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcnui;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// XMLSchemas class implements methods which perform various operations on XMLSchemas object in extension model
    /// </summary>
    public class XmlSchemas : MExtension
    {
        /// <summary>
        /// Shared by all instances and by both designer handlers, and never reset. It is
        /// incremented before each launch, so titles run on across both kinds, for example XML
        /// Schema1 and then Annotated XML Schema2.
        /// </summary>
        private static int vcounter = 0;

        public XmlSchemas()
        {
        }

        /// <summary>
        /// Builds a schemas model object whose parent is the connection, a unique designer id and
        /// the connection's XML data model. It then launches the register designer with code
        /// generation on save and hands the designer the explorer hierarchy.
        /// </summary>
        public void Click_RegisterXSR(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn.DataConn.VsConnInst == null)
            {
                MessageBox.Show(" DataConn is Null");
            }
            BravoZa.XmlSchemas xs = new BravoZa.XmlSchemas();
            xs.Parent = vsConn.DataConn;
            vcounter++;
            string counter = "XML Schema" + vcounter.ToString();
            string designerId = "";
            // With connection MyConn, database SAMPLE, node XML Schemas, user ADMIN and counter 3,
            // this yields //MyConn/SAMPLE/XML Schemas/ADMIN/XML Schema3. The counter suffix keeps
            // two designers opened on the same node from sharing an id.
            designerId = "//" + vsConn.DataConn.ConnectionName + "/" + vsConn.DbConnectionInst.Database + "/" + nodeName + "/" + vsConn.DefaultUserID + "/" + counter;
            string xXMLDataModel = "";
            xXMLDataModel = vsConn.GetXml();
            _DTE dteInst = VSServiceProvider.DteInst;
            // Extra designer arguments are the title, the connection and the automation root. The
            // compare handler also appends the XML data model.
            object[] xParams ={ counter, vsConn, dteInst };
            IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("B555C92E-3889-4182-AFA3-C41821E8E356", designerId, xs, xXMLDataModel, xParams, counter, IBMVSCodeGenerator.CodeGeneratorMode.OnSave);
            designer.DataViewHierarchy = hier;
        }

        /// <summary>
        /// Works in two steps. It first looks up the object id for the given schema name and
        /// relational schema and returns it through XSRObjId, then reads the component rows of that
        /// object. Any failure, including an empty first result, is shown in a message box and
        /// yields null. XSRObjId keeps whatever the first step managed to set.
        /// </summary>
        private DataTable GetSelectedXSRObject(string sqlIdentifier, string XMLSchemaName, VSConnection connInstance, out string XSRObjId)
        {
            DataTable dt = null;
            XSRObjId = "";
            string sql;
            if (connInstance == null)
            {
                MessageBox.Show("Connection is null");
                return null;
            }
            try
            {
                // Quotes are doubled so a name containing an apostrophe stays inside the string
                // literal, and a null name is treated as empty.
                sql = "select XSROBJECTID from sysibm.sysxsrobjects where XSROBJECTNAME='" + (XMLSchemaName ?? "").Replace("'", "''") + "' and  XSROBJECTSCHEMA ='" + (sqlIdentifier ?? "").Replace("'", "''") + "'";
                VSCommand ddcom = connInstance.CreateCommand(sql, System.Data.CommandType.Text);
                dt = ddcom.GetDataTable(VSTransactionOption.NoTransaction);
                // Takes the first matching row. The id is spliced unquoted into the next query, so
                // it must be numeric text for that query to parse.
                XSRObjId = dt.Rows[0][0].ToString();

                // The HTYPE, STATUS and OBJECTTYPE conditions match those in ExistingXSRObjects.
                // STATUS 'C' is the code that Enumerate shows as Complete.
                sql = "SELECT SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM " +
                     " SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS " +
                     " WHERE        SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND " +
                     "                          SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND " +
                     "                          (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S') " +
                     " and  SYSIBM.SYSXSROBJECTS.XSROBJECTID =" + XSRObjId;

                ddcom = connInstance.CreateCommand(sql, System.Data.CommandType.Text);
                dt = ddcom.GetDataTable(VSTransactionOption.NoTransaction);
            }
            catch (VSCommandException e)
            {
                MessageBox.Show(e.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                return null;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                return null;
            }
            return dt;
        }

        /// <summary>
        /// Returns id, name, relational schema and component for every object that passes the same
        /// catalog conditions. It uses the command's default transaction option, and exceptions are
        /// not caught here.
        /// </summary>
        private DataTable ExistingXSRObjects(VSConnection connInstance)
        {
            VSCommand cmd = null;
            string sql = "SELECT SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId,SYSIBM.SYSXSROBJECTS.XSROBJECTNAME xsrobjectname, SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT " +
                         "FROM            SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS " +
                         "WHERE        SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND " +
                         "                          SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND " +
                         "                          (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";
            cmd = connInstance.CreateCommand(sql, System.Data.CommandType.Text);
            return cmd.GetDataTable();
        }

        /// <summary>
        /// Follows the same flow as the register handler, but launches the compare designer and
        /// titles it Annotated XML Schema plus the shared counter. It also passes the XML data
        /// model among the designer arguments.
        /// </summary>
        public void Click_CompareXSRs(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn.DataConn.VsConnInst == null)
            {
                MessageBox.Show(" DataConn is Null");
            }
            BravoZa.XmlSchemas xs = new BravoZa.XmlSchemas();
            xs.Parent = vsConn.DataConn;
            vcounter++;
            string counter = "Annotated XML Schema" + vcounter.ToString();
            string designerId = "";
            designerId = "//" + vsConn.DataConn.ConnectionName + "/" + vsConn.DbConnectionInst.Database + "/" + nodeName + "/" + vsConn.DefaultUserID + "/" + counter;
            string xXMLDataModel = "";
            xXMLDataModel = vsConn.GetXml();
            _DTE dteInst = VSServiceProvider.DteInst;
            object[] xParams ={ counter, vsConn, dteInst, xXMLDataModel };
            IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("B8F265F8-7EFD-4bd7-BF31-414A6CF49BA7", designerId, xs, xXMLDataModel, xParams, counter, IBMVSCodeGenerator.CodeGeneratorMode.OnSave);
            designer.DataViewHierarchy = hier;
        }

        //Generates the sample XML helper code 
        public void Click_cmdGenerateXMLHelperCode(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
            => GenerateHelperClasses();

        /// <summary>
        /// Recreates C:\db2XmlHelperSample, unpacks db2XMLHelper.zip from the tools install folder
        /// into C:\, then opens the sample solution. The old folder is removed first so files from
        /// an earlier run do not mix with the newly extracted ones.
        /// </summary>
        private void GenerateHelperClasses()
        {   
            _DTE dteInst = VSServiceProvider.DteInst;
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(@"C:\db2XmlHelperSample");
                // Only an existing folder is deleted and recreated; when the folder is absent
                // nothing is created here. Any failure here, such as a locked file, is shown in a
                // message box and ends the method before anything is extracted.
                if (dirInfo.Exists)
                {
                    dirInfo.Delete(true);
                    dirInfo.Create();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Code Generation Information");
                return;
            }
            string installPath = VSHelperFncs.GetToolsInstallPath();
            string helperClassPath = installPath + @"\db2XMLHelper.zip";
            ZipFile vZipFile = new ZipFile(helperClassPath);
            // The solution is later opened from C:\db2XmlHelperSample, so the archive must hold
            // that folder at its root. Exceptions from opening or extracting the zip are not
            // caught in this method.
            DataServerDeploymentInstance.extractZipFile(vZipFile, @"C:\", null);
            // Processes pending window messages so the UI can repaint after extraction and before
            // the solution load starts.
            Application.DoEvents();
            try
            {
                dteInst.Solution.Open(@"C:\db2XmlHelperSample\db2XmlHelperSample.sln");
            }
            catch (Exception ex)
            {
                // When opening fails, the extracted files stay on disk. The message tells the user
                // where they are and which solution file to load by hand.
                MessageBox.Show("XML helper code is generated in C:\\db2XmlHelperSample but " + ex.Message + "\r\nPlease load C:\\db2XmlHelperSample\\db2XmlHelperSample.sln in Visual Studio 2008 to convert the project", "Code Generation Information");
            }
        }

        public void Click_UnRegisterXSR(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
        {
            MessageBox.Show("Inside UN register XSR");
        }

        /// <summary>
        /// The base class signs up its own features first. This override then adds the register,
        /// compare and helper-code features with FEAT_DONTCARE support.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            base.ListOfFeatures.SetFeature(ModelFeature.FEAT_GENERALGROUP_REGISTERXSR, IBM.Data.Tools.Extension.Common.SupportEnum.FEAT_DONTCARE);
            base.ListOfFeatures.SetFeature(ModelFeature.FEAT_GENERALGROUP_COMPAREXSR, IBM.Data.Tools.Extension.Common.SupportEnum.FEAT_DONTCARE);
            base.ListOfFeatures.SetFeature(ModelFeature.FEAT_Sample_XMLHelperCode, IBM.Data.Tools.Extension.Common.SupportEnum.FEAT_DONTCARE);
        }

        /// <summary>
        /// Finds the first folder-option row whose second column equals XmlSchemas,
        /// case-sensitively, and formats its third column as a LIKE prefix test on objName. If
        /// FormatModelIdentifier returns ABC, the result is " AND (objName LIKE 'ABC%')". Missing
        /// filter info, no matching row or a blank pattern each return an empty string, leaving the
        /// query unchanged.
        /// </summary>
        private string obj_Filter(VSConnection connInstance, string objName)
        {
            string filter = "";
            string strFilt = "";
            if (connInstance.ConnFilterInfo == null)
            {
                return "";
            }
            foreach (DataRow dr in connInstance.ConnFilterInfo.FolderOptions.Tables[0].Rows)
            {
                if (String.Compare(dr[1].ToString(), "XmlSchemas") == 0)
                {
                    strFilt = SQLIdentifierFormatter.FormatModelIdentifier(dr[2].ToString());
                    break;
                }
            }
            if (strFilt.Trim().Length > 0)
                filter = " AND (" + objName + " LIKE '" + strFilt.Replace("'", "''") + "%')";

            return filter;
        }

        /// <summary>
        /// ORs one LIKE prefix test on columnName per whitespace-separated entry of the
        /// connection's schema filter, doubling any quotes. For example "ADM  TEST" gives "AND (col
        /// LIKE 'ADM%' OR col LIKE 'TEST%')". Null filter info, or a null or blank filter, returns
        /// an empty string.
        /// </summary>
        private string buildSchemaFilter(VSConnection connInstance, string columnName)
        {
            if (connInstance.ConnFilterInfo == null)
                return "";

            if (connInstance.ConnFilterInfo.SchemaFilter == null)
                return "";
            if (connInstance.ConnFilterInfo.SchemaFilter.Trim().Length == 0)
                return "";

            // Split with no arguments splits on any whitespace character. Consecutive separators
            // produce empty entries, which the loop skips.
            string[] schemaFilterArray = connInstance.ConnFilterInfo.SchemaFilter.Split();
            if (schemaFilterArray == null)
                return "";
            string[] vSchemaList = schemaFilterArray;
            string filterWhere = "";
            string vSchemaFilter = "";

            filterWhere = "AND (";
            vSchemaFilter = "";

            // build the multiple schema filter
            for (int i = 0; i < vSchemaList.Length; i++)
            {
                if (vSchemaList[i].ToString().Length > 0) //only process it if there is at least one schema filter
                {
                    vSchemaFilter = vSchemaFilter + columnName + " LIKE '" + vSchemaList[i].Replace("'", "''") + "%' OR ";
                }
            }
            // filterWhere always starts as "AND (", so this branch always runs. The blank check
            // above guarantees at least one non-empty entry, so there is always a trailing " OR "
            // of four characters to cut off.
            if (filterWhere.Trim().Length > 0)
            {
                vSchemaFilter = vSchemaFilter.Substring(0, vSchemaFilter.Length - 4);
                filterWhere = filterWhere + vSchemaFilter + ")";
            }
            return filterWhere;
        }

        /// <summary>
        /// Chooses catalog tables by platform, appends both filters, runs the query without a
        /// transaction, rewrites status codes and returns the rows wrapped in a reader. It then
        /// posts a retrieved message to the output window. A null connection throws
        /// ArgumentException. Failures while rewriting or wrapping are logged and rethrown as
        /// EnumerateException; query failures are not wrapped here.
        /// </summary>
        public override DataReader  Enumerate(string typeNameFromHier,
                                               VSConnection vsConnection,
                                               string typeName,
                                               String sort)
        { 
            if (vsConnection == null)
            {
                throw new ArgumentException("XmlSchemas Enumerate");
            }

            string sql = "";
            String dbPlatformName = vsConnection.DataConn.DbPlatformName;
            // A platform name other than OS390, compared case-insensitively, reads the
            // SYSXSR-prefixed tables and keeps only object type 'S'. OS390 reads the XSR-prefixed
            // tables without that object-type condition. Neither branch filters on STATUS, so
            // schemas in every state are listed.
            if (dbPlatformName.ToUpper() != "OS390")
            {

                sql = "SELECT SYSIBM.SYSXSROBJECTS.XSROBJECTID as SqlIdentifier ,SYSIBM.SYSXSROBJECTS.XSROBJECTNAME as XmlSchemaName, SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as RelationalSchemaName,SYSIBM.SYSXSROBJECTS.STATUS as Status  ";
                sql += " FROM SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS ";
                sql += " WHERE SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND ";
                sql += " SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND ";
                sql += " (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P')  AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";
                sql += obj_Filter(vsConnection, "SYSIBM.SYSXSROBJECTS.XSROBJECTNAME");
                sql += buildSchemaFilter(vsConnection, "SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA");
            }
            else
            {
                sql = "SELECT SYSIBM.XSROBJECTS.XSROBJECTID as SqlIdentifier ,SYSIBM.XSROBJECTS.XSROBJECTNAME as XmlSchemaName, SYSIBM.XSROBJECTS.XSROBJECTSCHEMA as RelationalSchemaName,SYSIBM.XSROBJECTS.STATUS as Status  ";
                sql += " FROM SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS ";
                sql += " WHERE SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND ";
                sql += " SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND ";
                sql += " (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P')";
                sql += obj_Filter(vsConnection, "SYSIBM.XSROBJECTS.XSROBJECTNAME");
                sql += buildSchemaFilter(vsConnection, "SYSIBM.XSROBJECTS.XSROBJECTSCHEMA");
            }

            VSCommand cmd = vsConnection.CreateCommand(sql, System.Data.CommandType.Text);
            DataTable dataTable = cmd.GetDataTable(VSTransactionOption.NoTransaction);
            DataReader retval = null;

            try
            {
                if (dataTable != null)
                {
                    // Widens the column to 20 so that the words written below, up to ten
                    // characters long, are accepted where single-letter codes were stored.
                    dataTable.Columns["Status"].MaxLength = 20;
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        string status = "";
                        // Codes are compared case-insensitively: C, I, R and T become Complete,
                        // Incomplete, Replace and Temporary, and any other code is left as it was.
                        // For example, a row with status i ends up reading Incomplete.
                        status = dataTable.Rows[i]["Status"].ToString();

                        if (status.ToUpper() == "C")
                            dataTable.Rows[i]["Status"] = "Complete";
                        if (status.ToUpper() == "I")
                            dataTable.Rows[i]["Status"] = "Incomplete";
                        if (status.ToUpper() == "R")
                            dataTable.Rows[i]["Status"] = "Replace";
                        if (status.ToUpper() == "T")
                            dataTable.Rows[i]["Status"] = "Temporary";
                    }
                    // Commits the edits so the rows carry no pending modifications when the reader
                    // reads them.
                    dataTable.AcceptChanges();
                }
                // A null table also reaches this line and is passed to the reader as it is.
                retval = new AdoDotNetDataTableReader(dataTable);
            }
            catch (Exception e)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(e.Message);
                throw new EnumerateException("", e);
            }
            // The %1 in the localized template is replaced with the localized item name. This
            // message is posted only when nothing above threw.
            string strMsg = CNLS.loadString("TaskRetrievedFromDatabase");
            strMsg = strMsg.Replace("%1",CNLS.loadString("XMLSCHEMAS_ITEM"));
            VSServiceProvider.OutputManagerInst.AddMessage(strMsg);
            return retval;
        }
        
    }
}
