using System;
using IBM.Data.Tools.BravoZa;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Extension.Common;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using System.Data;
using IBM.Data.Tools.GUI.Designers;


namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Data-view extension for XML schema repository objects: it lists registered schemas, opens
    /// the register and compare designers, and copies the helper-code sample.
    /// </summary>
    public class XmlSchemas : MExtension
    {

        private static int m_int = 0;



        public XmlSchemas()
        {


        }


        public void Click_RegisterXSR(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn.DataConn.VsConnInst == null)
            {
                MessageBox.Show(" DataConn is Null");
            }

            BravoZa.XmlSchema xmlschema = new BravoZa.XmlSchema();
            xmlschema.Parent = vsConn.DataConn;

            // The counter is static, so it is shared by every instance and by both designers and
            // is never reset in the process. Each launch gets the next suffix, e.g. "XML Schema1",
            // then "Annotated XML Schema2".
            m_int++;
            string xmlschemaName = "XML Schema" + m_int.ToString();
            string vsBrowserUrlFormat = "";
            // Moniker for the designer window, e.g. "//conn/DB/node/USER/XML Schema1". The schema
            // name part keeps it unique per launch.
            vsBrowserUrlFormat = "//" + vsConn.DataConn.ConnectionName + "/" + vsConn.DbConnectionInst.Database + "/" + nodeName + "/" + vsConn.DefaultUserID + "/" + xmlschemaName;

            string schemaxml;
            schemaxml = "";
            schemaxml = vsConn.GetXml();

            EnvDTE._DTE dte = IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.DteInst;

            object[] args = { xmlschemaName, vsConn, dte };

            IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner(
                "B555C92E-3889-4182-AFA3-C41821E8E356", vsBrowserUrlFormat, xmlschema, schemaxml, args,
                xmlschemaName, IBMVSCodeGenerator.CodeGeneratorMode.CREATE);

            // Attaches the designer to the data-view hierarchy the command came from.
            designer.DataViewHierarchy = hier;

        }
        private DataTable getXSRDataTable(String objectschema, String objectname, IBM.Data.Tools.Provider.Common.VSConnection vsConn, out string id)
        {
            DataTable dt = null;
            id = "";



            if (vsConn == null)
            {
               MessageBox.Show("Connection is null");
               return null;
            }
            try
            {
                // Single quotes are doubled for the SQL literal, e.g. "A'B" becomes "A''B". A null
                // name or schema is treated as empty.
                string safeName = (objectname ?? "").Replace("'", "''");
                string safeSchema = (objectschema ?? "").Replace("'", "''");
                string sql = "select XSROBJECTID from sysibm.sysxsrobjects where XSROBJECTNAME='"+safeName+"' and  XSROBJECTSCHEMA ='"+safeSchema+"'";

                IBM.Data.Tools.Provider.Common.VSCommand comm= vsConn.CreateCommand(sql,CommandType.Text);
                dt = comm.GetDataTable(IBM.Data.Tools.Provider.Common.VSTransactionOption.Commit);
                // Only the first matching row's id is used. When nothing matches, indexing throws,
                // and the general catch shows the message and returns null.
                id=dt.Rows[0][0].ToString();
                // The id is concatenated unquoted, so the second query relies on it being the
                // numeric XSROBJECTID read above.
                sql ="SELECT SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM  SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE "+
                                      "      SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          " +
                                      "     SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND                          " +
                                      "     (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S') and " +
                                      " SYSIBM.SYSXSROBJECTS.XSROBJECTID ="+id ;
                comm = vsConn.CreateCommand(sql, CommandType.Text);
                dt = comm.GetDataTable(IBM.Data.Tools.Provider.Common.VSTransactionOption.Commit);
                return dt;
            }
            catch (IBM.Data.Tools.Provider.Common.VSCommandException e)
            {
               MessageBox.Show(e.Message, CNLS.loadString("DATA_VIEW_ERROR"));
               return null;
            }
            catch (System.Exception e)
            {
               MessageBox.Show(e.Message, CNLS.loadString("DATA_VIEW_ERROR"));
               return null;
            }
            
            
            
        }
        private DataTable getXsrTable(IBM.Data.Tools.Provider.Common.VSConnection vsConn)
        {
            IBM.Data.Tools.Provider.Common.VSCommand cmd = null;
            
            // Returns only complete (STATUS 'C') schemas (OBJECTTYPE 'S') through their primary
            // ('P') hierarchy rows.
            string sqlcmd = "SELECT SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId,SYSIBM.SYSXSROBJECTS.XSROBJECTNAME as xsrobjectname, " +
            " SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM            "+
            "SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE " +
            " SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          " +
            "      SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND                          " +
            "      (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";


            
            cmd = vsConn.CreateCommand(sqlcmd, CommandType.Text); 

            return cmd.GetDataTable();
        }

        public void Click_CompareXSRs(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn.DataConn.VsConnInst == null)
            {
                MessageBox.Show(" DataConn is Null");
            }

            BravoZa.XmlSchema xmlschema = new BravoZa.XmlSchema();
            xmlschema.Parent = vsConn.DataConn;

            m_int++;
            string xmlschemaName = "Annotated XML Schema" + m_int.ToString();
            string vsBrowserUrlFormat = "";
            vsBrowserUrlFormat = "//" + vsConn.DataConn.ConnectionName + "/" + vsConn.DbConnectionInst.Database + "/" + nodeName + "/" + vsConn.DefaultUserID + "/" + xmlschemaName;

            string schemaxml;
            schemaxml = "";
            schemaxml = vsConn.GetXml();

            EnvDTE._DTE dte = IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.DteInst;

            // Unlike register, the compare designer also receives the connection XML as a fourth
            // argument.
            object[] args = { xmlschemaName, vsConn, dte, schemaxml };


            IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner(
                "B8F265F8-7EFD-4bd7-BF31-414A6CF49BA7", vsBrowserUrlFormat, xmlschema, schemaxml, args,
                xmlschemaName, IBMVSCodeGenerator.CodeGeneratorMode.CREATE);

            designer.DataViewHierarchy = hier;
        }


         public void Click_cmdGenerateXMLHelperCode(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
           {
               generateCode();
           }


        private void generateCode()
        {
            EnvDTE._DTE dte = IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.DteInst;

            String destDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "db2XmlHelperSample");

            System.IO.DirectoryInfo dirInfo;
            try
            {
                dirInfo = new System.IO.DirectoryInfo(destDir);
                // An existing sample folder is deleted and recreated so files from an earlier copy
                // do not remain. Any failure here, such as a locked file, is shown to the user
                // and abandons generation.
                if (dirInfo.Exists)
                {
                    dirInfo.Delete(true);
                    dirInfo.Create();
                }
            }
            catch (Exception e)
            { 
                MessageBox.Show(e.Message, "Code Generation Information");
                return;             
            }

            String toolsPath = IBM.Data.Tools.Provider.Package.Common.VSHelperFncs.GetToolsInstallPath();
            // Drops the last path segment, e.g. "D:\\x\\bin" becomes "D:\\x", so the templates
            // folder is found beside it.
            toolsPath = System.IO.Path.GetDirectoryName(toolsPath);

            IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.copyDirectory(toolsPath + "\\tools\\vsnet\\projecttemplates\\db2XmlHelperSample", destDir);
            try
            {
                // If opening fails, the copied files stay in place and the user is told where they
                // are.
                dte.Solution.Open(System.IO.Path.Combine(destDir, "db2XmlHelperSample.sln"));
            }
            catch (Exception e)
            {
                MessageBox.Show("XML helper code is generated in " + destDir + " but " + e.Message + "\r\nPlease load " + System.IO.Path.Combine(destDir, "db2XmlHelperSample.sln") + " in Visual Studio 2008 to convert the project", "Code Generation Information");
            }
        }



        public void Click_UnRegisterXSR(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            MessageBox.Show("Inside UN register XSR");
        }

		
        /// <summary>
        /// Advertises register, unregister, compare and the XML helper code sample as supported for
        /// this node.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            this.ListOfFeatures.SetFeature(ModelFeature.cmdIBMRegisterXSR, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.cmdIBMUnRegisterXSR, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.cmdIBMCompareXSRs, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.cmdGenerateXMLHelperCode, SupportEnum.Supported);
        }




        private String buildFilter(IBM.Data.Tools.Provider.Common.VSConnection vsConnection, String filterCrt, String filterObjectName)
        {
            String schInfo = IBM.Data.Tools.Provider.Common.VSProviderFactory.getSchemaFilter(vsConnection.DataConn.ConnString, vsConnection.ConnFilterInfo);
            
            // Quote characters are stripped and the list is split on commas, dropping empty
            // entries. For example "\"A\",,\"B\"" gives ["A","B"]. If nothing is left, outFilter
            // stays empty and no schema condition is added.
            schInfo = schInfo.Replace("\"", "");
            schInfo = schInfo.Replace("'", "");
            String[] schemasArr = schInfo.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            bool sysSchemaExcludedCrt = false;
            // For AS400 the system-schema flag passed to the shared filter builder is set.
            if (vsConnection.DataConn.DbPlatformName == "AS400")
            {
                sysSchemaExcludedCrt = true;
            }

            bool excludeSysSchemaFlg = vsConnection.ConnFilterInfo.ExcludeSystemSchemas;
            String outFilter = "";
            if (schemasArr.Length > 0)
            {
                outFilter = IBM.Data.Tools.Provider.Common.VSProviderFactory.addMultipleSchFiltering(filterCrt, outFilter, schemasArr, sysSchemaExcludedCrt, excludeSysSchemaFlg,vsConnection.DbConnectionInst);
            }
            int inx = 0;

            inx = outFilter.IndexOf("where", StringComparison.OrdinalIgnoreCase);
            if (inx >= 0)
            {
                // Only the condition part of the schema filter is kept, so it can be joined to the
                // existing WHERE clause. For example " WHERE X IN ('A','B')" finds "where" at
                // index 1, skips its 5 letters and becomes " AND  X IN ('A','B')". Only the first
                // "where" is cut out.
                outFilter = " AND " + outFilter.Substring(inx + 5, outFilter.Length - inx - 5);
            }


            if (vsConnection.ConnFilterInfo != null && vsConnection.ConnFilterInfo.XmlSchemaFilter != null
                && vsConnection.ConnFilterInfo.XmlSchemaFilter.Trim().Length > 0)
            {

                String xmlschemaFilter = vsConnection.ConnFilterInfo.XmlSchemaFilter;
                if (xmlschemaFilter != null && xmlschemaFilter.Trim().Length > 0)
                {
                    xmlschemaFilter = xmlschemaFilter.Replace("\"", "");
                    xmlschemaFilter = xmlschemaFilter.Replace("'", "");
                    // Prefix match on the XML schema name. For example filter " PO " becomes "AND
                    // name LIKE 'PO%'". Quotes are removed first so the value cannot end the
                    // literal.
                    outFilter = outFilter + " AND " + filterObjectName + " LIKE '" + xmlschemaFilter.Trim() + "%'";
                }
            }

            return outFilter;
        }


        public override Microsoft.VisualStudio.Data.DataReader Enumerate(string typeNameFromHier, IBM.Data.Tools.Provider.Common.VSConnection vsConnection, string typeName, string sort)
        {
            // Enumeration cannot continue without a connection, so this is reported as an argument
            // error.
            if (vsConnection == null)
            {
                throw new ArgumentException("XmlSchemas Enumerate");
            }

            string sqlCmd = "";
            String dbplatform = vsConnection.DataConn.DbPlatformName;

            // The catalog depends on the platform: OS390 uses SYSIBM.XSROBJECTS, AS400 uses QSYS2,
            // and all others use SYSIBM.SYSXSROBJECTS. Only the last form also restricts
            // OBJECTTYPE to 'S'. None of them filter on STATUS, so incomplete schemas are listed
            // too.
            if (dbplatform.ToUpperInvariant() == "OS390")
            {
                 sqlCmd = "SELECT SYSIBM.XSROBJECTS.XSROBJECTID as SqlIdentifier ,SYSIBM.XSROBJECTS.XSROBJECTNAME as XmlSchemaName, SYSIBM.XSROBJECTS.XSROBJECTSCHEMA as RelationalSchemaName,SYSIBM.XSROBJECTS.STATUS as Status  ";
                 sqlCmd += " FROM SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS ";
                 sqlCmd += " WHERE SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND ";
                 sqlCmd += " SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND ";
                 sqlCmd += " (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P')";
                 sqlCmd += buildFilter(vsConnection,"SYSIBM.XSROBJECTS.XSROBJECTSCHEMA","SYSIBM.XSROBJECTS.XSROBJECTNAME");
            }
            else if (dbplatform.ToUpperInvariant() == "AS400")
            {
                 sqlCmd = "SELECT QSYS2.XSROBJECTS.XSROBJECTID as SqlIdentifier ,QSYS2.XSROBJECTS.XSROBJECTNAME as XmlSchemaName, QSYS2.XSROBJECTS.XSROBJECTSCHEMA as RelationalSchemaName,QSYS2.XSROBJECTS.STATUS as Status  ";
                 sqlCmd += " FROM QSYS2.XSROBJECTCOMPONENTS, QSYS2.XSROBJECTHIERARCHIES, QSYS2.XSROBJECTS ";
                 sqlCmd += " WHERE QSYS2.XSROBJECTCOMPONENTS.XSRCOMPONENTID = QSYS2.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND ";
                 sqlCmd += " QSYS2.XSROBJECTHIERARCHIES.XSROBJECTID = QSYS2.XSROBJECTS.XSROBJECTID AND ";
                 sqlCmd += " (QSYS2.XSROBJECTHIERARCHIES.HTYPE = 'P')";
                 sqlCmd += buildFilter(vsConnection, "QSYS2.XSROBJECTS.XSROBJECTSCHEMA", "QSYS2.XSROBJECTS.XSROBJECTNAME");
            }
            else
            {
                 sqlCmd = "SELECT SYSIBM.SYSXSROBJECTS.XSROBJECTID as SqlIdentifier ,SYSIBM.SYSXSROBJECTS.XSROBJECTNAME as XmlSchemaName, SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as RelationalSchemaName,SYSIBM.SYSXSROBJECTS.STATUS as Status  ";
                 sqlCmd += " FROM SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS ";
                 sqlCmd += " WHERE SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND ";
                 sqlCmd += " SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND ";
                 sqlCmd += " (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P')  AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";
                 sqlCmd += buildFilter(vsConnection, "SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA", "SYSIBM.SYSXSROBJECTS.XSROBJECTNAME");
            }

            IBM.Data.Tools.Provider.Common.VSCommand cmd = vsConnection.CreateCommand(sqlCmd, CommandType.Text);
            DataTable xsrDataTable = cmd.GetDataTable(IBM.Data.Tools.Provider.Common.VSTransactionOption.Commit);
            Microsoft.VisualStudio.Data.DataReader reader = null;

            try
            {
                if (xsrDataTable != null)
                {
                    // The catalog Status column holds a single letter, so its limit is raised to
                    // 20 to let the expanded words (up to ten characters, "Incomplete") be stored.
                    xsrDataTable.Columns["Status"].MaxLength= 20;
                    // Expand the Status abbreviations (C-Complete, I-Incomplete, R-Replace, T-Temporary).
                    for (int inx = 0; inx < xsrDataTable.Rows.Count; inx++)
                    {
                        String txt = "";
                        txt = xsrDataTable.Rows[inx]["Status"].ToString();
                        if (txt.ToUpperInvariant() == "C")
                        {
                            xsrDataTable.Rows[inx]["Status"] = "Complete";
                        }
                        if (txt.ToUpperInvariant() == "I")
                        {
                            xsrDataTable.Rows[inx]["Status"] = "Incomplete";
                        }
                        if (txt.ToUpperInvariant() == "R")
                        {
                            xsrDataTable.Rows[inx]["Status"] = "Replace";
                        }
                        if (txt.ToUpperInvariant() == "T")
                        {
                            xsrDataTable.Rows[inx]["Status"] = "Temporary";
                        }
                    }
                    // Commits the status rewrites so the rows read as unchanged rather than
                    // modified.
                    xsrDataTable.AcceptChanges();
                }

                reader = new Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetDataTableReader(xsrDataTable);

            }
            catch (System.Exception e)
            {
                // The error is logged to the output window before being wrapped for the caller.
                IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(e.Message);
                throw new IBM.Data.Tools.Provider.Common.EnumerateException("", e);
            }

            // "%1" in the localized message is replaced with the item name.
            String retrieve = CNLS.loadString("TaskRetrievedFromDatabase");
            retrieve = retrieve.Replace("%1", CNLS.loadString("XMLSCHEMAS_ITEM"));
            IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(retrieve);

            return reader;
        }

    }
}
