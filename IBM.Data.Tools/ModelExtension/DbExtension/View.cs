using System;

using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vcxml;
using System.Windows.Forms;
using EnvDTE;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class View : MExtensionBase
    {
        /// <summary>
        /// Static, so it is shared by every View instance and by both Click_ViewOpenDefn and
        /// Click_ViewDWS. It numbers designer parameters and web service names so each launch
        /// differs, e.g. the third increment gives "OPEN VIEW3".
        /// </summary>
        static int m_int;

        public View()
        {

        }
        /// <summary>
        /// Always reports the command as enabled, whatever the node.
        /// </summary>
        public bool Enable_NewView(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            return true;
        }
        /// <summary>
        /// Builds the view's source text by appending column 0 of every returned row, in the order
        /// returned. The text starts empty, so the replacements below also work when no row
        /// came back.
        /// </summary>
        private string getViewtText(VSConnection vsConn, string schemaname, string objectname)
        {
            string viewtext = "";
            VSCommand cmd = vsConn.ViewsFolderProvider.GetSourceSQL(schemaname, objectname);
            System.Data.DataTable dt = cmd.GetDataTable();
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    viewtext += row[0].ToString();
                }
            }

            // Order matters: "x0." must be replaced before "x0". For example "Ax0.B" becomes
            // "A\r\nB", but with the calls swapped it would become "A.B".
            viewtext = viewtext.Replace("x0.", "\r\n");
            viewtext = viewtext.Replace("x0", "");

            return viewtext;
        }

        public void Click_ViewOpenDefn(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {

            string newConnName = vsConn.DataConn.ConnectionName;
            // The connection name is overwritten only when the cache lookup returns true.
            // Otherwise the current name is kept.
            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName))
                vsConn.DataConn.ConnectionName = newConnName;

            VSView view = vsConn.ViewsFolderProvider;
            string xmlView = view.GetXmlDbObjectDetailsDeep(schemaName, nodeID);

            // Details come from the XML first, then SQL replaces them with the source text read
            // from the catalog.
            IBM.Data.Tools.BravoZa.View ibmView = new IBM.Data.Tools.BravoZa.View();
            ibmView.Parent = vsConn.DataConn;
            ibmView.setXMLForObject(xmlView, Core.DesignerOpenMode.Open);
            ibmView.SQL = getViewtText(vsConn, schemaName, nodeID);
            m_int++;
            object[] param = { "OPEN VIEW" + m_int, vsConn };
            string welcomeTitle = ""; string openViewKey = "";
            openViewKey = vsConn.GetXml();

            // Title shape: "//connection/database/node name/schema/view". It also identifies the
            // designer window.
            welcomeTitle = "//" + vsConn.DataConn.ConnectionName + "/" + view.DbConnection.Database + "/" + nodeName + "/" + schemaName + "/" + nodeID;

            IBM.Data.Tools.GUI.Designers.IBMVSDesigner uivu = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("B7420DCC-8CB7-4364-8187-47840CB8E8EC", welcomeTitle, ibmView, openViewKey, param, schemaName + "." + nodeID, IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.ALTER);
            uivu.DataViewHierarchy = hier;
        }

        /// <summary>
        /// Returns true only when a designer of the view-designer type is already registered under
        /// id.
        /// </summary>
        private bool findViewDesigner(string id)
        {
            bool bFlag = false;
            IBM.Data.Tools.GUI.Designers.IBMVSDesigner uivu = null;
            uivu = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.FindDesigner("B7420DCC-8CB7-4364-8187-47840CB8E8EC", id);
            if (uivu != null)
            {
                bFlag = true;
            }
            else
            {
                bFlag = false;
            }

            return bFlag;
        }
        public void Click_ViewDelete(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {


            VSView viewProvider = vsConn.ViewsFolderProvider;
            string welcomeTitle = "//" + vsConn.DataConn.ConnectionName + "/" + viewProvider.DbConnection.Database + "/" + nodeName + "/" + schemaName + "/" + nodeID;

            // The qualified name is trimmed so the confirmation text reads "SCHEMA.VIEW" without
            // padding.
            string[] strErrParts = { schemaName.Trim() + "." + nodeID.Trim() };
            DialogResult dlg;
            dlg = MessageBox.Show(CNLS.loadString("DeleteWindowMessage", strErrParts), CNLS.loadString("Warning"), MessageBoxButtons.YesNo);
            {
                // The database object is dropped first. The explorer node is removed only if
                // ExecuteDropObject returns without throwing.
                if (dlg == System.Windows.Forms.DialogResult.Yes)
                {
                    //drop the object now
                    VSView view = vsConn.ViewsFolderProvider;
                    view.ExecuteDropObject(schemaName, nodeID);
                    //drop node from VS hierarchy
                    hier.DropObjectNode(itemId);
                }
            }
        }
        public void Click_ViewClone(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            string newConnName = vsConn.DataConn.ConnectionName;
            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName))
                vsConn.DataConn.ConnectionName = newConnName;
            VSView view = vsConn.ViewsFolderProvider;
            string strView = view.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
            // Clone mode constructor. The designer below gets an empty key and uses the view
            // object's Name in its title instead of nodeID.
            IBM.Data.Tools.BravoZa.View viewObject = new IBM.Data.Tools.BravoZa.View(strView, Core.DesignerOpenMode.Clone);
            viewObject.Parent = vsConn.DataConn;

            string objectName = "";
            if (StringUtil.bIsStringValid(schemaName))
            {
                objectName = schemaName + ".";
            }
            if (StringUtil.bIsStringValid(nodeID))
            {
                objectName += nodeID;
            }

            // Uses m_int without incrementing it, so a clone shares the parameter text of the most
            // recent open.
            object[] param =
            {
                    "OPEN VIEW" + m_int, vsConn
            };
            string welcomeTitle = "";
            welcomeTitle = "//" + vsConn.DataConn.ConnectionName + "/" + view.DbConnection.Database + "/" + nodeName + "/" + schemaName + "/" + viewObject.Name;

            IBM.Data.Tools.GUI.Designers.IBMVSDesigner uivu = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("B7420DCC-8CB7-4364-8187-47840CB8E8EC", welcomeTitle, viewObject, "", param, schemaName + "." + viewObject.Name, IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
            uivu.DataViewHierarchy = hier;
        }

        public void Click_ShowViewData(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            string str = "";

            try
            {
                bool bFeatureExist = false;
                // bFeatureExist stays false unless DataConn and its feature list are both
                // non-null. The view details below are only fetched when it is false.
                if (vsConn.DataConn != null)
                {
                    if (vsConn != null)
                    {
                        if (vsConn.DataConn.VsConnInst.ListOfFeatures != null)
                        {
                            bFeatureExist = vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix);
                        }
                    }
                }
                str = CNLS.loadString("MSG_CHANGE_DATA_CANCELED");
                str = str.Replace("%1",IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(schemaName, nodeID, null));
                VSServiceProvider.OutputManagerInst.AddMessage(str);

                VSView viewProvider = vsConn.ViewsFolderProvider;
                int iMaxRows = 0;
                UserSettingsUtil.getMaxRows(out iMaxRows);
                // -1 means no row limit. Any other negative value is coerced to 100, e.g. -5
                // becomes 100. Zero and positive values are passed through unchanged.
                if ((iMaxRows < 0) && (iMaxRows != -1))
                    iMaxRows = 100;
                VSCommand vSCommand = null;
                // Three query shapes: no limit, the provider's "first n" syntax when the Informix feature is
                // supported, or a provider-built suffix from GetSQLForMaxRowsSQL otherwise.
                if (iMaxRows == -1)
                    vSCommand = vsConn.CreateCommand("Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "."
                                                    + SQLIdentifierFormatter.FormatModelIdentifier(nodeID), System.Data.CommandType.Text);
                else
                    if (vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix))
                    vSCommand = vsConn.CreateCommand("Select first " + iMaxRows.ToString() + " * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "."
                                                                                            + SQLIdentifierFormatter.FormatModelIdentifier(nodeID), System.Data.CommandType.Text);
                else
                    vSCommand = vsConn.CreateCommand("Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "."
                                                    + SQLIdentifierFormatter.FormatModelIdentifier(nodeID) + " " + viewProvider.GetSQLForMaxRowsSQL(iMaxRows), System.Data.CommandType.Text);


                string objectName = "";
                // An empty objectName leaves viewObject null, so the view object is built only
                // when details were fetched and non-empty.
                if (!bFeatureExist)
                    objectName = viewProvider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);

                IBM.Data.Tools.BravoZa.View viewObject = null;

                if (objectName.Length > 0)
                    viewObject = new IBM.Data.Tools.BravoZa.View(objectName);

                if (viewObject != null)
                    viewObject.Parent = vsConn.DataConn;

                System.Data.DataTable dt = vSCommand.GetDataTable();
                VSDataAdapter dataAdapter = null;
                System.Data.Common.DbDataAdapter OleDbDataAdapter = null;
                dataAdapter = vsConn.CreateDataAdapter(vSCommand);
                OleDbDataAdapter = dataAdapter.DbDataAdapterInst;

                System.Data.DataSet ds;
                ds = new System.Data.DataSet();

                // If FillSchema throws, the fetched table itself becomes ds.Tables[0]. The loop
                // below then copies ReadOnly and AutoIncrement flags from dt onto itself, leaving
                // them unchanged.
                try
                {
                    // fill the schema
                    OleDbDataAdapter.FillSchema(ds, System.Data.SchemaType.Source, SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "."
                                                    + SQLIdentifierFormatter.FormatModelIdentifier(nodeID));
                }
                catch (Exception ex)
                {
                    ds.Tables.Add(dt);
                }


                // Assumes ds.Tables[0] has at least as many columns as dt, in the same order,
                // because columns are matched by index and not by name.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    dt.Columns[i].ReadOnly = ds.Tables[0].Columns[i].ReadOnly;
                    if (ds.Tables[0].Columns[i].AutoIncrement == true)
                    {
                        dt.Columns[i].AutoIncrement = true;
                    }
                }


                System.Data.DataTable dtColumns = null;
                try
                {
                    // Any failure here, such as a missing column or a START or INCREMENT value
                    // that Int64.Parse rejects, ends the loop silently. Identity settings already
                    // applied to earlier columns stay in place, and dtColumns may be null or
                    // partly used.
                    dtColumns = dtColumns = viewProvider.GetDataTableDbObjectDetails(schemaName, nodeID);

                    for (int i = 0; i < dtColumns.Rows.Count; i++)
                    {
                        // A column counts as identity only when IDENTITY is "Y" in any case and
                        // INCREMENT is non-blank. For START "1" and INCREMENT "1", new rows get 1,
                        // 2, 3 and so on.
                        if ((dtColumns.Rows[i]["IDENTITY"] != null) && (dtColumns.Rows[i]["IDENTITY"].ToString().ToUpperInvariant() == "Y") &&
                            (dtColumns.Rows[i]["INCREMENT"] != null) && (dtColumns.Rows[i]["INCREMENT"].ToString().Trim().Length > 0))
                        {
                            dt.Columns[dtColumns.Rows[i]["COLNAME"].ToString()].AutoIncrement = true;
                            Int64 lValue = Int64.Parse(dtColumns.Rows[i]["START"].ToString());
                            dt.Columns[dtColumns.Rows[i]["COLNAME"].ToString()].AutoIncrementSeed = lValue;
                            lValue = Int64.Parse(dtColumns.Rows[i]["INCREMENT"].ToString());
                            dt.Columns[dtColumns.Rows[i]["COLNAME"].ToString()].AutoIncrementStep = lValue;
                        }
                    }
                }
                catch (Exception ex)
                {

                }
                System.Data.DataTable dtXSROBJECTS = new System.Data.DataTable();
                bool bIsZOS = false;
                try
                {
                    // XML schema repository objects are queried only when the provider reports
                    // XmlSchemas. Otherwise an empty table is passed to the
                    // designer.
                    if (vsConn.IsFeatureSupported(ProviderFeature.XmlSchemas))
                    {
                        string xsrObjectsSql = "";
                        // The z/OS catalog is used only when the platform name is "OS390" and the
                        // z/OS SQL feature is supported. The two catalogs use different table
                        // names, and only the non-z/OS query filters OBJECTTYPE = 'S'.
                        if ((vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390") && VSProviderFactory.isZOSFeatureSupported(vsConn.DbConnectionInst as IBM.Data.DB2.DB2Connection, ProviderFeature.XML.ToString().ToUpperInvariant()))
                            bIsZOS = true;
                        if (bIsZOS)
                        {
                            xsrObjectsSql = "SELECT  SYSIBM.XSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, SYSIBM.XSROBJECTS.XSROBJECTNAME xsrobjectname, " +
                                                       "SYSIBM.XSROBJECTS.XSROBJECTID as XSRObjectId, SYSIBM.XSROBJECTCOMPONENTS.COMPONENT " +
                                                       "FROM SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS WHERE " +
                                                       "       SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND " +
                                                       "                         SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND " +
                                                       "                         (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.XSROBJECTS.STATUS = 'C')";
                        }
                        else
                        {
                            xsrObjectsSql = "SELECT  SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, SYSIBM.SYSXSROBJECTS.XSROBJECTNAME xsrobjectname, " +
                                       "SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId, SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT " +
                                       "FROM SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE " +
                                       "       SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND " +
                                       "                         SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND " +
                                       "                         (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";
                        }
                        vSCommand = vsConn.CreateCommand(xsrObjectsSql, System.Data.CommandType.Text);
                        dtXSROBJECTS = vSCommand.GetDataTable();
                        if (dtXSROBJECTS != null)
                        {
                            // Column names come from localized strings, so any code that reads
                            // these columns must look them up through the same CNLS keys.
                            dtXSROBJECTS.Columns.Add(new System.Data.DataColumn(CNLS.loadString("XSR_VALID"), typeof(Boolean)));
                            dtXSROBJECTS.Columns.Add(new System.Data.DataColumn(CNLS.loadString("XSR_REF"), typeof(Boolean)));

                            for (int i = 0; i < dtXSROBJECTS.Rows.Count; i++)
                            {
                                // Both flags start false for every row. NAMESPACES is added after
                                // this loop, so it stays null in every row.
                                dtXSROBJECTS.Rows[i][CNLS.loadString("XSR_VALID")] = false;
                                dtXSROBJECTS.Rows[i][CNLS.loadString("XSR_REF")] = false;
                            }
                            dtXSROBJECTS.Columns.Add(new System.Data.DataColumn(CNLS.loadString("NAMESPACES"), typeof(string)));
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                //convert all the date columns to string as the date
                //format returned is different then string format, in DataGrid that is causing an exception
                try
                {
                    // DataColumn.DataType cannot be changed once the table holds data, so the types
                    // change on an empty copy, into which the rows are then added.
                    System.Data.DataTable dtString = dt.Clone();
                    for (int iColCount = 0; iColCount < dtString.Columns.Count; iColCount++)
                    {
                        if (dtString.Columns[iColCount].DataType == typeof(DateTime))
                        {
                            dtString.Columns[iColCount].DataType = typeof(string);
                        }
                    }
                    foreach (System.Data.DataRow row in dt.Rows)
                        dtString.Rows.Add(row.ItemArray);
                    dtString.AcceptChanges();
                    dt = dtString;
                }
                catch (Exception ex)
                { }

                // The designer reads this array by position, so the order and count of the
                // elements must not change.
                object[] param = { dt, "TABLE", schemaName, nodeID, vSCommand, vsConn.DataConn.Name, vsConn, ds, dtXSROBJECTS, dtColumns, "VIEW" };
                IBM.Data.Tools.Utilities.Common.XmlObjectUtil.CreateXmlDocument(vsConn.DataConn);

                string viewKey = schemaName + "." + nodeID;
                string welcomeTitle = "";
                // This title embeds ConnectionName, like the other designers in this class.
                welcomeTitle = "//" + vsConn.DataConn.ConnectionName + "/" + viewProvider.DbConnection.Database + "/" + nodeName + "/" + schemaName + "/" + nodeID + ":" + CNLS.loadString("DATA_VIEW_TITLE");
                IBM.Data.Tools.GUI.Designers.IBMVSDesigner uivu = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", welcomeTitle, null, "", param, viewKey);
                uivu.DataViewHierarchy = hier;
                str = CNLS.loadString("MSG_GETDATA_VIEW_SUCCESS");
                str = str.Replace("%1",IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(schemaName, nodeID, null));
                VSServiceProvider.OutputManagerInst.AddMessage("Successfuly retrived data for view[" + schemaName + "." + nodeID + "]");
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when it exists, because that is where
                // the provider's error text is carried.
                if ((ex.InnerException != null) && (ex.InnerException.Message != null))
                {
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + ex.InnerException.Message);
                    MessageBox.Show(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + ex.InnerException.Message, CNLS.loadString("DATA_VIEW_ERROR_CAPTION"));
                }
                else
                {
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + ex.Message);
                    MessageBox.Show(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + ex.Message, CNLS.loadString("DATA_VIEW_ERROR_CAPTION"));
                }
            }

        }
        public void Click_ShowViewScript(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            // Validation happens outside the try, so ArgumentException reaches the caller and is
            // not turned into an output-window message.
            if (vsConn == null || schemaName == null || schemaName.Length <= 0 || nodeID == null || nodeID.Length <= 0)
            {
                throw new ArgumentException("Click_ShowViewScript");
            }
            try
            {
                string newConnName = vsConn.DataConn.ConnectionName;
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName))
                    vsConn.DataConn.ConnectionName = newConnName;
                IBM.Data.Tools.BravoZa.View viewObject = new IBM.Data.Tools.BravoZa.View();
                viewObject.Parent = vsConn.DataConn;
                string xmlView = vsConn.ViewsFolderProvider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
                viewObject.SetXML(xmlView);
                string conScript = vsConn.ViewsFolderProvider.GenerateShowScript(viewObject);
                ScriptObj scriptObj = new ScriptObj();
                scriptObj.ScriptText = conScript;
                scriptObj.Parent = vsConn.DataConn;
                string welcomeTitle = "//ViewScriptView" + vsConn.DataConn.ConnectionName + "/" + nodeName + "/" + schemaName + "/" + nodeID;
                object[] param = { "ScriptView Designer " + 0 };

                string tree_viewKey = vsConn.GetXml();
                // The counter key is per connection. AddCounter registers it and IncrementCounter
                // gives a new suffix, so repeated script windows on one connection get distinct
                // titles.
                string viewKey = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70" + vsConn.GetConnGuid();
                ModelExtension.Common.MExtensionFactory.AddCounter(viewKey);
                string welcomeTitle1 = welcomeTitle + ModelExtension.Common.MExtensionFactory.IncrementCounter(viewKey);
                object[] titleParts = { CNLS.loadString("ScriptDesignerTitle"), ModelExtension.Common.MExtensionFactory.GetDesignerCounter(viewKey), "-", vsConn.DataConn.ConnectionName };
                IBM.Data.Tools.GUI.Designers.IBMVSDesigner uivu = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70", welcomeTitle1, scriptObj, tree_viewKey, param, string.Concat(titleParts));
                uivu.DataViewHierarchy = hier;
            }
            catch (Exception ex)
            {
                // Any failure while scripting is reported only as a generic message in the output
                // window.
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorScriptDDL"));
            }
        }
        public void Click_ViewNewXaml(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            EnvDTE._DTE db2WizDTE;
            db2WizDTE = VSServiceProvider.DteInst;
            // One sample folder per view name. An existing folder is deleted recursively and
            // recreated. If that fails, for example because files are in use, a message is shown
            // and nothing is generated.
            string strWizDest = "C:\\db2XamlHelperSample" + System.IO.Path.GetFileName(nodeID);
            System.IO.DirectoryInfo dirInfo;
            try
            {
                dirInfo = new System.IO.DirectoryInfo(strWizDest);
                if (dirInfo.Exists)
                {
                    dirInfo.Delete(true); dirInfo.Create();
                }
            }
            catch (Exception exDir)
            {
                MessageBox.Show(CNLS.loadString("XAML_SOLN_OPEN"), "XAML Code Generator");
                return;
            }
            string path = VSHelperFncs.GetToolsInstallPath();
            // Drops the last path segment, e.g. "C:\A\B" becomes "C:\A", before appending the
            // template path.
            path = path.Substring(0, path.LastIndexOf("\\"));
            IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.copyDirectory(path + "\\tools\\vsnet\\projecttemplates\\IBMWPFSampleApp", strWizDest);

            VSTable tableProvider = vsConn.TablesFolderProvider;
            // Restrictions follow the provider's Columns schema order: catalog, schema, table,
            // column.
            string[] restrictions = { null, schemaName, nodeID, null };
            RichTextBox rb = new RichTextBox();
            rb.LoadFile(strWizDest + "\\IBMwpfddatabinding\\SampleDataSet.xsd", RichTextBoxStreamType.PlainText);
            string strTemp = rb.Text;

            // The full template query is replaced before the bare "DEPARTMENT" token. In the other
            // order the query text would no longer match.
            strTemp = strTemp.Replace("SELECT DEPTNO FROM DEPARTMENT", "SELECT * FROM "+ SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "."+ SQLIdentifierFormatter.FormatModelIdentifier(nodeID));
            strTemp = strTemp.Replace("DEPARTMENT", nodeID);

            string src = "<Mapping SourceColumn=\"DEPTNO\" DataSetColumn=\"DEPTNO\" />";
            string tgt = "<Mapping SourceColumn=\"DEPTNO\" DataSetColumn=\"DEPTNO\" />";
            System.Data.DataTable dtColumns = vsConn.DbConnectionInst.GetSchema("Columns", restrictions);

            string strNewText = "";
            foreach (System.Data.DataRow dr in dtColumns.Rows)
            {
                // One column mapping per view column replaces the single template mapping.
                strNewText = strNewText + tgt.Replace("DEPTNO", dr["COLUMN_NAME"].ToString()) + "\r\n";
            }
            strTemp = strTemp.Replace(src, strNewText);

            src = "<xs:element name=\"DEPTNO\" msprop:Generator_UserColumnName=\"DEPTNO\" msprop:Generator_ColumnVarNameInTable=\"columnDEPTNO\" msprop:Generator_ColumnPropNameInRow=\"DEPTNO\" msprop:Generator_ColumnPropNameInTable=\"DEPTNOColumn\">";
            src = src + "<xs:simpleType>";
            src = src + "<xs:restriction base=\"xs:string\">";
            src = src + "<xs:maxLength value=\"3\" />";
            src = src + "</xs:restriction>";
            src = src + "</xs:simpleType>";
            src = src + "</xs:element>";


            strNewText = "";
            foreach (System.Data.DataRow dr in dtColumns.Rows)
            {
                strNewText = strNewText + src.Replace("DEPTNO", dr["COLUMN_NAME"].ToString()) + "\r\n";
                // Runs on all text built so far on each pass, so every element ends with maxLength
                // 255, not the template's 3.
                strNewText = strNewText.Replace("xs:maxLength value=\"3\"", "xs:maxLength value=\"255\"");
            }
            strTemp = strTemp.Replace("[ELEMENTS]", strNewText);

            string strKeys = "";
            strKeys = "<xs:unique name=\"Constraint1\" msdata:PrimaryKey=\"true\">";
            strKeys = strKeys + "<xs:selector xpath=\".//mstns:DEPARTMENT\" />";
            strKeys = strKeys + "<xs:field xpath=\"mstns:DEPTNO\" />";
            strKeys = strKeys + "</xs:unique>";
            strTemp = strTemp.Replace("[KEYS]", "");
            rb.Text = strTemp;
            rb.SaveFile(strWizDest + "\\IBMwpfddatabinding\\SampleDataSet.xsd", RichTextBoxStreamType.PlainText);

            string strConnStrWPF = vsConn.DbConnectionInst.ConnectionString;
            rb.Text = "";
            strTemp = "";
            rb.LoadFile(strWizDest + "\\IBMwpfddatabinding\\app.config", RichTextBoxStreamType.PlainText);
            strTemp = rb.Text;
            // The same connection string substitution is applied to app.config and both settings
            // files, so the generated project connects to this database.
            strTemp = strTemp.Replace("Database=SAMPLE", strConnStrWPF);
            rb.Text = strTemp;
            rb.SaveFile(strWizDest + "\\IBMwpfddatabinding\\app.config", RichTextBoxStreamType.PlainText);

            rb.Text = "";
            strTemp = "";
            rb.LoadFile(strWizDest + "\\IBMwpfddatabinding\\properties\\Settings.Designer.cs", RichTextBoxStreamType.PlainText);
            strTemp = rb.Text;
            strTemp = strTemp.Replace("Database=SAMPLE", strConnStrWPF);
            rb.Text = strTemp;
            rb.SaveFile(strWizDest + "\\IBMwpfddatabinding\\properties\\Settings.Designer.cs", RichTextBoxStreamType.PlainText);

            rb.Text = "";
            strTemp = "";
            rb.LoadFile(strWizDest + "\\IBMwpfddatabinding\\properties\\Settings.settings", RichTextBoxStreamType.PlainText);
            strTemp = rb.Text;
            strTemp = strTemp.Replace("Database=SAMPLE", strConnStrWPF);
            rb.Text = strTemp;
            rb.SaveFile(strWizDest + "\\IBMwpfddatabinding\\properties\\Settings.settings", RichTextBoxStreamType.PlainText);

            rb.Text = "";
            strTemp = "";
            rb.LoadFile(strWizDest + "\\IBMwpfddatabinding\\Window1.xaml.cs", RichTextBoxStreamType.PlainText);
            strTemp = rb.Text;
            strTemp = strTemp.Replace("DEPARTMENT", nodeID);
            strTemp = strTemp.Replace("<REPLACEWITHOBJECTNAME>", nodeID);            
            rb.Text = strTemp;
            rb.SaveFile(strWizDest + "\\IBMwpfddatabinding\\Window1.xaml.cs", RichTextBoxStreamType.PlainText);

            rb.Text = "";
            strTemp = "";
            rb.LoadFile(strWizDest + "\\IBMwpfddatabinding\\Window1.xaml", RichTextBoxStreamType.PlainText);
            strTemp = rb.Text;
            // Labels and binding use the first column only. At least one column row must have been
            // returned.
            strTemp = strTemp.Replace("DEPTNO", dtColumns.Rows[0]["COLUMN_NAME"].ToString());
            strTemp = strTemp.Replace("LBL2", dtColumns.Rows[0]["COLUMN_NAME"].ToString());
            strTemp = strTemp.Replace("LBL1", dtColumns.Rows[0]["COLUMN_NAME"].ToString());
            rb.Text = strTemp;
            rb.SaveFile(strWizDest + "\\IBMwpfddatabinding\\Window1.xaml", RichTextBoxStreamType.PlainText);
            rb.Dispose();

            string strWPFProject = strWizDest + "\\IBMWPFSampleApp.sln";
            try
            {
                // If the solution cannot be opened, the files stay on disk and the user is told
                // where to load them.
                db2WizDTE.Solution.Open(strWPFProject);
            }
            catch (Exception exUn)
            {
                MessageBox.Show("XAML helper code is generated in C:\\db2XamlHelperSample but " + exUn.Message + "\r\nPlease load C:\\db2XamlHelperSample\\IBMWPFSampleApp.sln in Visual Studio 2008", "XAML Code Generation Information");                
            }
            try
            {
                // Opens the dataset schema in the given editor and runs its custom tool to
                // regenerate the typed dataset. Failures are ignored.
                db2WizDTE.ItemOperations.OpenFile(strWizDest + "\\IBMwpfddatabinding\\SampleDataSet.xsd", "{7651A702-06E5-11D1-8EBD-00A0C90F26EA}");
                db2WizDTE.ExecuteCommand("Project.RunCustomTool", "");
            }
            catch (Exception exGen)
            {
            }
        }
        public void Click_ViewMSWS(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn == null || schemaName == null || schemaName.Length <= 0 || nodeID == null || nodeID.Length <= 0)
            {
                throw new ArgumentException("Click_ViewMSWS");
            }
            try
            {
                // Identifiers are formatted before deployment here, while Click_ViewIBMWS passes
                // them unformatted.
                nodeID = SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
                schemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
                vsConn.ViewsFolderProvider.DeployMSWebService(schemaName, nodeID);
            }
            catch (Exception ex)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }
        }
        public void Click_ViewIBMWS(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn == null || schemaName == null || schemaName.Length <= 0 || nodeID == null || nodeID.Length <= 0)
            {
                throw new ArgumentException("Click_ViewMSWS");
            }
            try
            {
                // The raw schema and view names are passed as received.
                vsConn.ViewsFolderProvider.DeployIBMWebService(schemaName, nodeID);
            }
            catch (Exception ex)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }
        }

        public void Click_ViewNewTrigger(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
        {
            try
            {                
                // Errors are shown in a message box and are not rethrown.
                ExtensionUtil.createTrigger_WithWizard(vsConn, nodeID, schemaName);                
            }
            catch (Exception ex)
            {
               MessageBox.Show( "NewTrigger with Wizard : Error launching trigger wizard. - " + ex.Message);
            }
        }

        /// <summary>
        /// Advertises each view command this extension handles after the base features are
        /// registered.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();

            ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewView, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMViewOpenDefn, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMViewDelete, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMViewClone, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMShowViewScript, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMShowViewData, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMViewNewXaml, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMViewMSWS, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ModelFeature.cmdIBMViewIBMWS, SupportEnum.Supported);
        }
        public void Click_ViewDWS(VSConnection vsConn, string nodeID, string nodeName, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemID)
        {
            try
            {

                string newConnName = vsConn.DataConn.ConnectionName;
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName))
                    vsConn.DataConn.ConnectionName = newConnName;
                IBM.Data.Tools.BravoZa.WebService ws = new IBM.Data.Tools.BravoZa.WebService(vsConn.DataConn);
                ws.Parent = vsConn.DataConn;
                // Shared with Click_ViewOpenDefn, so web service default names keep counting
                // across both commands.
                m_int++;
                string webServiceType = null;
                string modelFileName = null;
                string modelURL1 = "";

                modelURL1 = vsConn.GetXml();
                string webServiceName = CNLS.loadString("DEFAULT_WEBSVCE_NAME") + m_int.ToString();
                // The designer reads these values by position. The type, model file and last two
                // slots are left null.
                object[] param = { webServiceType, modelFileName, webServiceName, nodeName, schemaName, nodeID, null, null };
                IBM.Data.Tools.GUI.Designers.IBMVSDesigner uivu = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC", "Data Web Service Designer" + nodeName + m_int, ws, modelURL1, param, webServiceName, IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
                uivu.DataViewHierarchy = hier;
            }
            catch (Exception e)
            {
                MessageBox.Show( "Click_CreateDeployDWS : Error launching data web services designer. - " + e.Message);
            }
            // This check runs only after the designer launch has been attempted, so it cannot
            // prevent the launch.
            if (vsConn == null || nodeID == null || nodeID.Length <= 0)
            {
                throw new ArgumentException("Click_Table_Add_As_Web_Service");
            }
        }
    }
}
