using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;


using IBM.Data.DB2;

using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;

using static IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator;
using IBM.Data.Tools.GUI.Designers;
namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class Table : MExtensionBase
    {
        private static int m_int;

        public Table() { }


        #region SOLUTION EXPLORER NODE HANDLERS - TABLE - DELETE TABLE

        public bool Visible_TableDelete(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            return removeForNickName(hier, itemId);
        }

		/// <summary>
		/// Asks for confirmation and then drops the table on the server. The explorer node is
		/// removed only after the drop succeeds. Any failure leaves the node in place and logs an
		/// error.
		/// </summary>
		public void Click_TableDelete(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_TableDelete");
            }
            // The qualified name is trimmed and used only in messages. The drop itself receives
            // the untrimmed schema and name.
            string[] args = {schemaName.Trim() +"."+ nodeID.Trim()};
            try
            {
                DialogResult result = System.Windows.Forms.MessageBox.Show(CNLS.loadString("DeleteWindowMessage", args), CNLS.loadString("Warning"), MessageBoxButtons.YesNo);
                if(result == DialogResult.Yes)
				{
                    VSTable tbl = vsConn.TablesFolderProvider;

                    tbl.ExecuteDropObject(schemaName, nodeID);
                    hier.DropObjectNode(itemId);
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("executedSuccessfully"));				
				}
            }
            catch (Exception ex)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenDeletingTable", args));
            }
        }
		#endregion

        #region SOLUTION EXPLORER NODE HANDLERS - TABLE - SHOW DATA


        public void Click_TableShowData(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            string strSuccess = "";
            try
            {
                bool IsFetchSupported = false;

                if (vsConn.DataConn != null && vsConn != null && vsConn.DataConn.VsConnInst.ListOfFeatures != null && vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix))
                {
                    IsFetchSupported = true;
                }

                strSuccess = CNLS.loadString("MSG_GETDATA_TABLE");
                strSuccess = strSuccess.Replace("%1", IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(schemaName, nodeID, null));
                VSServiceProvider.OutputManagerInst.AddMessage(strSuccess);


				VSTable tblProv = vsConn.TablesFolderProvider;
				string strXMLForTable = tblProv.GetXmlDbObjectDetailsDeep(schemaName, nodeID);

				IBM.Data.Tools.BravoZa.Table tbl = new IBM.Data.Tools.BravoZa.Table();
				tbl.SetXML(strXMLForTable);
                VSCommand cmd = null;
                int maxRows = 0;
                int maxRowToRetrieve = 0;
                if (!IsFetchSupported)
                {

                    UserSettingsUtil.getMaxRows(out maxRows);

                    /* To support Unlimited number of rows */
                    if (maxRows < 0)
                    {
                        // A negative setting other than -1 is treated as invalid and replaced by
                        // the default of 100 rows. -1 itself means unlimited. For example, -5
                        // becomes 100 and -1 stays -1.
                        if (maxRows != -1)
                        {
                            maxRows = 100;
                        }
                    }
                    maxRowToRetrieve = maxRows;
                    // With -1 no row-limit clause is appended, so the whole table is selected. Any
                    // other value gets the provider's max-rows SQL appended after the table name.
                    if (maxRows == -1)
                    {
                        cmd = vsConn.CreateCommand("Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID), CommandType.Text);
                    }
                    else
                    {
                        cmd = vsConn.CreateCommand("Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID) + " " + tblProv.GetSQLForMaxRowsSQL(maxRows), CommandType.Text);
                    }

                }
                else
                {
					// This branch runs when the provider supports the data viewer SQL feature. The
					// limit is placed as "first N" right after SELECT instead of after the table
					// name. The same rule applies: negative values other than -1 become 100.
					UserSettingsUtil.getMaxRows(out maxRowToRetrieve);
					if (maxRowToRetrieve < 0)
					{
						if (maxRowToRetrieve != -1)
						{
							maxRowToRetrieve = 100;
						}
					}
                    cmd = vsConn.CreateCommand("Select " + (maxRowToRetrieve == -1 ? "" : "first " + maxRowToRetrieve.ToString() + " ") + "* from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID), CommandType.Text);
                }

                DataTable dtColumns = cmd.GetDataTable();
                VSDataAdapter adap = null;
                DbDataAdapter dataAdap = null;

				adap = vsConn.CreateDataAdapter(cmd);
                dataAdap = adap.DbDataAdapterInst;
                DataSet ds = new DataSet();
                try
                {
                    // If FillSchema fails, the already fetched data table is added as table 0. The
                    // loop below then copies its own ReadOnly and AutoIncrement flags back onto
                    // itself, so it can still index ds.Tables[0].
                    dataAdap.FillSchema(ds, SchemaType.Source, SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID));
                }
                catch
                {
                    ds.Tables.Add(dtColumns);
                }
				// Columns are matched by position, not name. This relies on FillSchema returning
				// the columns in the same order as the SELECT * result.
				for (int col = 0; col < dtColumns.Columns.Count; col++)
				{
					dtColumns.Columns[col].ReadOnly = ds.Tables[0].Columns[col].ReadOnly;
					if (ds.Tables[0].Columns[col].AutoIncrement == true)
					{
						dtColumns.Columns[col].AutoIncrement = true;
					}
				}
                DataTable dtIdentity = null;
                string maxValue = "0";
                try
                {
                    // Every failure in the identity and key pass is swallowed. The viewer still
                    // opens, just without seeds or uniqueness flags. dtIdentity may then be null
                    // when it is passed to the designer.
                    dtIdentity = dtIdentity = tblProv.GetDataTableDbObjectDetails(schemaName, nodeID);
                    for (int i = 0; i < dtIdentity.Rows.Count; i++)
                    {
                        string identityValue = "Y";
                        // The catalog marks identity columns with "Y" in general but with "I" on
                        // OS390. A row counts as an identity column only if its IDENTITY value
                        // matches the platform's letter and INCREMENT is not blank.
                        if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
                        {
                            identityValue = "I";
                        }
                        if (dtIdentity.Rows[i]["IDENTITY"] != null && identityValue == dtIdentity.Rows[i]["IDENTITY"].ToString().ToUpperInvariant() && dtIdentity.Rows[i]["INCREMENT"] != null && dtIdentity.Rows[i]["INCREMENT"].ToString().Trim().Length != 0)
                        {
                            dtColumns.Columns[dtIdentity.Rows[i]["COLNAME"].ToString()].AutoIncrement = true;
                            long increment = Int64.Parse(dtIdentity.Rows[i]["INCREMENT"].ToString());
                            dtColumns.Columns[dtIdentity.Rows[i]["COLNAME"].ToString()].AutoIncrementStep = increment;

                            long Seed = Int64.Parse(dtIdentity.Rows[i]["START"].ToString());
                            if (dtColumns.Rows.Count == 0)
                            {
                                // For an empty table the seed is START itself. For
                                // example, START 10 and INCREMENT 5 give seed 10.
                                dtColumns.Columns[dtIdentity.Rows[i]["COLNAME"].ToString()].AutoIncrementSeed = Seed;
                            }
                            else
                            {
                                try
                                {
									VSConnection tmpvsconn = vsConn;
									// This queries the current maximum of the identity column, so
									// new rows added in the viewer continue after existing data.
									string[] e = { "Select MAX(", SQLIdentifierFormatter.FormatModelIdentifier(dtIdentity.Rows[i]["COLNAME"].ToString()), ") from ", SQLIdentifierFormatter.FormatModelIdentifier(schemaName), ".", SQLIdentifierFormatter.FormatModelIdentifier(nodeID) };
									cmd = tmpvsconn.CreateCommand(string.Concat(e), System.Data.CommandType.Text);

                                    DataTable MaxDt = cmd.GetDataTable();

                                    maxValue = MaxDt.Rows[0][0].ToString();
                                    // The next value is MAX plus INCREMENT. For example, a maximum
                                    // of 42 with increment 1 gives 43. If the query or parse
                                    // throws, for instance on a NULL maximum, the empty catch
                                    // leaves Seed at START.
                                    Seed = Int64.Parse(maxValue);
                                    Seed += increment;

                                }
                                catch
                                {
                                }
                                dtColumns.Columns[dtIdentity.Rows[i]["COLNAME"].ToString()].AutoIncrementSeed = Seed;
                            }
                        }
                        // On platforms other than OS390, any column with KEYSEQ greater than 0 is
                        // marked Unique. An unparsable KEYSEQ is ignored.
                        if (vsConn.DataConn.DbPlatformName.ToUpperInvariant().Equals("OS390") == false)
                        {
                            if (dtIdentity.Rows[i]["KEYSEQ"] != null)
                            {
                                try
                                {
                                    long KeySeq = Int64.Parse(dtIdentity.Rows[i]["KEYSEQ"].ToString());
                                    if (KeySeq > 0)
                                    {
                                        dtColumns.Columns[dtIdentity.Rows[i]["COLNAME"].ToString()].Unique = true;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {

                    // Each COLNAME in the primary-key XML is marked Unique. An empty string skips
                    // the XML parse, and a name absent from dtColumns throws into the empty catch.
                    string strXML = tblProv.GetPrimaryKeys(schemaName, nodeID);
                    XmlDocument doc = new XmlDocument();
                    if (0 < strXML.Length)
                    {
                        doc.LoadXml(strXML);
                        for (int newIndex = 0; newIndex < doc.SelectNodes("//COLNAME").Count; newIndex++)
                            dtColumns.Columns[doc.SelectNodes("//COLNAME")[newIndex].InnerText].Unique = true;
                    }
                }
                catch
                {
                }

                DataTable dtXSROData = new DataTable();

                bool bIsZOS = false;
                try
                {
                    if (vsConn.IsFeatureSupported(ProviderFeature.XmlSchemas))
                    {

                        string queryScript = "";

                        // get the correct version of the DB2 engine
                        float fDB2Version = float.Parse(vsConn.DataConn.ServerVersion.Substring(0, 2));

                        // The z/OS catalog query is used only when the platform is OS390 and the
                        // connection also reports the XML server feature. Otherwise OS390 falls
                        // through to the generic SYSIBM.SYSXSROBJECTS query.
                        if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390" && VSProviderFactory.isZOSFeatureSupported(vsConn.DbConnectionInst as DB2Connection, ProviderFeature.XML.ToString().ToUpperInvariant()))
                        {
                            bIsZOS = true;
                        }

                        if (bIsZOS)
                        {
                            queryScript = "SELECT " +
                                " SYSIBM.XSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, " +
                                " SYSIBM.XSROBJECTS.XSROBJECTNAME xsrobjectname, " +
                                " SYSIBM.XSROBJECTS.XSROBJECTID as XSRObjectId, " +
                                " SYSIBM.XSROBJECTCOMPONENTS.COMPONENT " +
                                "FROM SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS " +
                                "WHERE " +
                                "       SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID " +
                                "       AND                                " +
                                "       SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID " +
                                "       AND                                " +
                                "       (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P') " +
                                "       AND (SYSIBM.XSROBJECTS.STATUS = 'C')";
                        }
                        else
                        {
                            if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "AS400")
                            {
                                queryScript = "SELECT " +
                                 " QSYS2.XSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, " +
                                 " QSYS2.XSROBJECTS.XSROBJECTNAME xsrobjectname, " +
                                 " QSYS2.XSROBJECTS.XSROBJECTID as XSRObjectId, " +
                                 " QSYS2.XSROBJECTCOMPONENTS.COMPONENT " +
                                 "FROM QSYS2.XSROBJECTCOMPONENTS, QSYS2.XSROBJECTHIERARCHIES, QSYS2.XSROBJECTS " +
                                 "WHERE " +
                                 "       QSYS2.XSROBJECTCOMPONENTS.XSRCOMPONENTID = QSYS2.XSROBJECTHIERARCHIES.XSRCOMPONENTID " +
                                 "       AND                                " +
                                 "       QSYS2.XSROBJECTHIERARCHIES.XSROBJECTID = QSYS2.XSROBJECTS.XSROBJECTID " +
                                 "       AND                                " +
                                 "       (QSYS2.XSROBJECTHIERARCHIES.HTYPE = 'P') " +
                                 "       AND (QSYS2.XSROBJECTS.STATUS = 'C')";

                                //Add this statement to filter for the schema filters 
                                queryScript = queryScript + buildFilter(vsConn, "QSYS2.XSROBJECTS.XSROBJECTSCHEMA");

                                //Add this statement to filter using the XSR Filter box
                                if (vsConn.ConnFilterInfo != null && vsConn.ConnFilterInfo.XmlSchemaFilter != null && vsConn.ConnFilterInfo.XmlSchemaFilter.Trim().Length > 0)
                                {
                                    // Single quotes are doubled so the filter text stays inside
                                    // the SQL literal. It is used as a name prefix, so "PO"
                                    // matches any name starting with "PO".
                                    queryScript = queryScript + " AND QSYS2.XSROBJECTS.XSROBJECTNAME LIKE '" + vsConn.ConnFilterInfo.XmlSchemaFilter.Replace("'", "''") + "%'";
                                }
                            }
                            else
                            {
                                queryScript = "SELECT " +
                                            " SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, " +
                                            " SYSIBM.SYSXSROBJECTS.XSROBJECTNAME xsrobjectname, " +
                                            " SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId, " +
                                            " SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT " +
                                            "FROM SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS " +
                                            "WHERE " +
                                            "       SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID " +
                                            "       AND                                " +
                                            "       SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID " +
                                            "       AND                                " +
                                            "       (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') " +
                                            "       AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') " +
                                            "       AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";
                            }
                        }


                        cmd = vsConn.CreateCommand(queryScript, CommandType.Text);
                        dtXSROData = cmd.GetDataTable();

                        if (dtXSROData != null)
                        {
                            // The two Boolean columns are set to false on every row. The
                            // NAMESPACES column is added after that loop, so its cells start
                            // empty.
                            dtXSROData.Columns.Add(new DataColumn(CNLS.loadString("XSR_VALID"), typeof(Boolean)));
                            dtXSROData.Columns.Add(new DataColumn(CNLS.loadString("XSR_REF"), typeof(Boolean)));

                            for (int dtIndex = 0; dtIndex < dtXSROData.Rows.Count; dtIndex++)
                            {
                                dtXSROData.Rows[dtIndex][CNLS.loadString("XSR_VALID")] = false;
                                dtXSROData.Rows[dtIndex][CNLS.loadString("XSR_REF")] = false;
                            }
                            dtXSROData.Columns.Add(new DataColumn(CNLS.loadString("NAMESPACES"), typeof(string)));
                        }
                    }
                }
                catch
                {
                }

                // The designer reads these parameters by position, so their order must not change.
                // cmd here is the last command built, which is the XSR query when that block ran.
                object[] designParams = new object[] { dtColumns, "TABLE", schemaName, nodeID, cmd, vsConn.DataConn.Name, vsConn, ds, dtXSROData, dtIdentity };
                string tabTitle = schemaName + "." + nodeID + "[" + CNLS.loadString("DATA_VIEW_TITLE") + "]";
                // The key includes the connection name, database, node, schema and table.
                // Opening the same table's data again on the same connection therefore maps to the
                // same designer key.
                string uniqueKey = "//" + vsConn.DataConn.ConnectionName + "/" + tblProv.DbConnection.Database + "/" + nodeName + "/" + schemaName + "/" + nodeID + ":" + CNLS.loadString("DATA_VIEW_TITLE");
                IBMVSDesigner designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", uniqueKey, null, "", designParams, tabTitle);

                //Successful - End of IBM VSX DataViewer Log
                strSuccess = CNLS.loadString("MSG_GETDATA_TABLE_SUCCESS");
                strSuccess = strSuccess.Replace("%1", IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(schemaName, nodeID, null));


                designer.DataViewHierarchy = hier;

                VSServiceProvider.OutputManagerInst.AddMessage(strSuccess);
			}
			catch (Exception ex)
			{
				// The inner exception's message is preferred, since it usually carries the
				// provider's error text.
				if (ex.InnerException != null && ex.InnerException.Message != null)
				{
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + ex.InnerException.Message);
					System.Windows.Forms.MessageBox.Show(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + ex.InnerException.Message, CNLS.loadString("DATA_VIEW_ERROR_CAPTION"));
				}
				else
				{
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + ex.Message);
					System.Windows.Forms.MessageBox.Show(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + ex.Message, CNLS.loadString("DATA_VIEW_ERROR_CAPTION"));
				}
			}
        }
        /// <summary>
        /// Builds an "AND (col LIKE 'a%' OR col LIKE 'b%')" clause from the connection's schema
        /// filter. Returns an empty string when no filter is set or it is blank.
        /// </summary>
        private string buildFilter(VSConnection vsConnection, string filterCrt)
        {
            if (vsConnection.ConnFilterInfo == null || vsConnection.ConnFilterInfo.SchemaFilter == null)
            {
                return "";
            }
            if (vsConnection.ConnFilterInfo.SchemaFilter.Trim().Length == 0)
            {
                return "";
            }
            // Split() with no separators splits on whitespace. Consecutive spaces produce empty
            // entries, which the loop skips.
            object[] crtArray = vsConnection.ConnFilterInfo.SchemaFilter.Split();
            if (crtArray == null)
            {
                return "";
            }
            String strOutput = "";
            String strCrtOutput = "";

            strOutput = "AND (";

            strCrtOutput = "";
            for (int jj = 0; jj < crtArray.Length; jj++)
            {
                if (crtArray[jj].ToString().Length > 0)
                {
                    // Each term becomes a prefix match with its quotes doubled. For example,
                    // filter "AB CD" on column X gives "X LIKE 'AB%' OR X LIKE 'CD%' OR ".
                    strCrtOutput = strCrtOutput + filterCrt + " LIKE '" + crtArray[jj].ToString().Replace("'", "''") + "%' OR ";
                }
            }
            // strOutput already holds "AND (", so this branch always runs. Because the filter was
            // checked non-blank above, at least one term exists and strCrtOutput is at least four
            // characters long.
            if (strOutput.Trim().Length > 0)
            {
                // Removes the trailing " OR ", which is exactly four characters.
                strCrtOutput = strCrtOutput.Substring(0, strCrtOutput.Length - 4);
                strOutput = strOutput + strCrtOutput + ")";
            }
            return strOutput;


        }


        #endregion
        #region SOLUTION EXPLORER NODE HANDLERS - TABLE -SHOW SCRIPT

        public bool Visible_TableShowScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            return removeForNickName(hier, itemId);
        }
        public void Click_TableShowScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_TableShowScript");
            }
            try
            {
                string connCaption = vsConn.DataConn.ConnectionName;

                // The connection's cached display name is refreshed first, because it becomes part
                // of the designer key and tab title.
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connCaption))
                {
                    vsConn.DataConn.ConnectionName = connCaption;
                }

                //Restore the specified table object
                IBM.Data.Tools.BravoZa.Table table_ = new IBM.Data.Tools.BravoZa.Table();
                string tableXML_ = vsConn.TablesFolderProvider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
                // Parent must be set before SetXML, as in the other handlers that build a Table.
                table_.Parent = vsConn.DataConn;
                table_.SetXML(tableXML_);
                string scriptText_ = vsConn.TablesFolderProvider.GenerateShowScript(table_);

                //Create a script with the table object
                ScriptObj script = new ScriptObj();
                script.ScriptText = scriptText_;
                script.Parent = vsConn.DataConn;

                IBMVSDesigner designer;
                string uniqueKey = "//TableScriptView" + vsConn.DataConn.ConnectionName + "/" + nodeName + "/" + schemaName + "/" + nodeID;
                object[] designerParam = new object[1] { "ScriptView Designer " + 0 };
                String vsConnXml = vsConn.GetXml();
                // The counter is kept per connection GUID, so each script view on a connection
                // gets a distinct key and a numbered title.
                string counterKey = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70" + vsConn.GetConnGuid();
                MExtensionFactory.AddCounter(counterKey);
                designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70", uniqueKey + MExtensionFactory.IncrementCounter(counterKey), script, vsConnXml, designerParam, CNLS.loadString("ScriptDesignerTitle") + MExtensionFactory.GetDesignerCounter(counterKey) + "-" + vsConn.DataConn.ConnectionName);

                designer.DataViewHierarchy = hier;

            }
            catch
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorScriptDDL"));
            }

        }
		#endregion
		#region SOLUTION EXPLORER NODE HANDLERS - TABLE ADD AS MS WEB SERVICE

		public void Click_TableMSWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_TableShowScript");
            }
            try
            {
				// The identifiers are passed to the deployment in model-formatted form, while the
				// IBM web service handler passes the raw names.
				nodeID = SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
				schemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);

                vsConn.TablesFolderProvider.DeployMSWebService(schemaName, nodeID);
            }
            catch
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }
        }
        #endregion
        #region SOLUTION EXPLORER NODE HANDLERS - TABLE ADD AS Data WEB SERVICE

        public void Click_TableDSWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_Table_Add_As_Web_Service");
            }


            try
            {
                System.Windows.Forms.MessageBox.Show(" Clicked Table - Add As Web Service");
            }
            catch
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenDSWS"));
            }

        }

        public bool Visible_TableDSWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            return true;
        }

		#endregion
		#region SOLUTION EXPLORER NODE HANDLERS - TABLE ADD AS IBM WEB SERVICE

		public void Click_TableIBMWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_TableIBMWS");
            }
            try
            {
                vsConn.TablesFolderProvider.DeployIBMWebService(schemaName, nodeID);
            }
            catch
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }

        }

		#endregion
		#region SOLUTION EXPLORER NODE HANDLERS - TABLE NEW TRIGGER

		public void Click_TableNewTrigger(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            try
            {
                ExtensionUtil.createTrigger_WithWizard(vsConn, nodeID, schemaName);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("NewTrigger with Wizard : Error launching trigger wizard. - " + ex.Message);
            }
        }

		#endregion
		#region SOLUTION EXPLORER NODE HANDLERS - TABLE-NEW XAML


		public void Click_TableNewXaml(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            _DTE dte = VSServiceProvider.DteInst;

            // The output folder is fixed per table name. Generating for the same table twice
            // reuses the same folder.
            String XamlDirSuffix = "C:\\db2XamlHelperSample" + Path.GetFileName(nodeID);
            try
            {
                // Regenerating is refused while the sample solution for this table is open,
                // because its folder is about to be deleted. Paths are compared
                // case-insensitively.
                if (dte.Solution.IsOpen && dte.Solution.FullName.ToLowerInvariant().Equals((XamlDirSuffix + "\\IBMWPFSampleApp.sln".ToString()).ToLowerInvariant()))
                {
                    System.Windows.Forms.MessageBox.Show(CNLS.loadString("XAML_SOLN_OPEN"), "XAML Code Generator");
                    return;
                }
                //Try to delete the Dir 
                DirectoryInfo XamlDir = new DirectoryInfo(XamlDirSuffix);
                // An existing folder is deleted and recreated empty. Any failure, such as a locked
                // file, shows the "solution open" message and stops before any files are copied.
                if (XamlDir.Exists)
                {
                    XamlDir.Delete(true);
                    XamlDir.Create();
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("XAML_SOLN_OPEN"), "XAML Code Generator");
                return;
            }

            String installPath = VSHelperFncs.GetToolsInstallPath();
            // The last path segment of the tools install path is dropped to reach the parent
            // folder that holds tools\vsnet\projecttemplates.
            installPath = installPath.Substring(0, installPath.LastIndexOf("\\"));
            IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.copyDirectory((installPath + "\\tools\\vsnet\\projecttemplates\\IBMWPFSampleApp"), XamlDirSuffix);

            VSTable tblProv = vsConn.TablesFolderProvider;

            // Restriction slots follow the provider's Columns schema collection: index 1 is the
            // schema and index 2 is the table. Slots 0 and 3 stay null, meaning no restriction.
            String[] tableDetails = new string[4];
            tableDetails[1] = schemaName;
            tableDetails[2] = nodeID;
            
            RichTextBox rtf = new RichTextBox();
            rtf.LoadFile(XamlDirSuffix + "\\IBMwpfddatabinding\\SampleDataSet.xsd", RichTextBoxStreamType.PlainText);
            String original = rtf.Text;
            // The template's sample query and table name are placeholders. The full query is
            // replaced first, so the later DEPARTMENT replacement does not touch it.
            original = original.Replace("SELECT DEPTNO FROM DEPARTMENT", "SELECT * FROM " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID));
            original = original.Replace("DEPARTMENT", nodeID);
            String templateMapping = "<Mapping SourceColumn=\"DEPTNO\" DataSetColumn=\"DEPTNO\" />";
            String columnMapping = "<Mapping SourceColumn=\"DEPTNO\" DataSetColumn=\"DEPTNO\" />";
            DataTable dt = null;
            dt = vsConn.DbConnectionInst.GetSchema("Columns", tableDetails);
            String replaceString = "";
            foreach (DataRow tmpRow in dt.Rows)
            {
                replaceString = replaceString + columnMapping.Replace("DEPTNO", tmpRow["COLUMN_NAME"].ToString()) + "\r\n";
            }
            // The template's single column mapping is replaced by one mapping line per column of
            // the table.
            original = original.Replace(templateMapping, replaceString);
            String str = "<xs:element name=\"DEPTNO\" msprop:Generator_UserColumnName=\"DEPTNO\" msprop:Generator_ColumnVarNameInTable=\"columnDEPTNO\" msprop:Generator_ColumnPropNameInRow=\"DEPTNO\" msprop:Generator_ColumnPropNameInTable=\"DEPTNOColumn\">";
            str = str + "<xs:simpleType>";
            str = str + "<xs:restriction base=\"xs:string\">";
            str = str + "<xs:maxLength value=\"3\" />";
            str = str + "</xs:restriction>";
            str = str + "</xs:simpleType>";
            str = str + "</xs:element>";
            replaceString = "";
            foreach (DataRow tmpRow in dt.Rows)
            {
                replaceString = replaceString + str.Replace("DEPTNO", tmpRow["COLUMN_NAME"].ToString()) + "\r\n";
                // Each generated element is declared as a string with a maximum length of 255
                // instead of the template's 3, whatever the real column type is.
                replaceString = replaceString.Replace("xs:maxLength value=\"3\"", "xs:maxLength value=\"255\"");
            }
            original = original.Replace("[ELEMENTS]", replaceString);

            // The [KEYS] placeholder is removed, so the generated dataset declares no keys.
            original = original.Replace("[KEYS]", "");


            rtf.Text = original;
            rtf.SaveFile(XamlDirSuffix + "\\IBMwpfddatabinding\\SampleDataSet.xsd", RichTextBoxStreamType.PlainText);


            String connString = vsConn.DbConnectionInst.ConnectionString;
            rtf.Text = "";
            original = "";
            rtf.LoadFile(XamlDirSuffix + "\\IBMwpfddatabinding\\app.config", RichTextBoxStreamType.PlainText);
            original = rtf.Text;
            // Every occurrence of the template's sample connection text is replaced by the live
            // connection string, in app.config and in both settings files.
            original = original.Replace("Database=SAMPLE", connString);
            rtf.Text = original;
            rtf.SaveFile(XamlDirSuffix + "\\IBMwpfddatabinding\\app.config", RichTextBoxStreamType.PlainText);

            rtf.Text = "";
            original = "";
            rtf.LoadFile(XamlDirSuffix + "\\IBMwpfddatabinding\\properties\\Settings.Designer.cs", RichTextBoxStreamType.PlainText);
            original = rtf.Text;
            original = original.Replace("Database=SAMPLE", connString);
            rtf.Text = original;
            rtf.SaveFile(XamlDirSuffix + "\\IBMwpfddatabinding\\properties\\Settings.Designer.cs", RichTextBoxStreamType.PlainText);

            rtf.Text = "";
            original = "";
            rtf.LoadFile(XamlDirSuffix + "\\IBMwpfddatabinding\\properties\\Settings.settings", RichTextBoxStreamType.PlainText);
            original = rtf.Text;
            original = original.Replace("Database=SAMPLE", connString);
            rtf.Text = original;
            rtf.SaveFile(XamlDirSuffix + "\\IBMwpfddatabinding\\properties\\Settings.settings", RichTextBoxStreamType.PlainText);

            rtf.Text = "";
            original = "";
            rtf.LoadFile(XamlDirSuffix + "\\IBMwpfddatabinding\\Window1.xaml.cs", RichTextBoxStreamType.PlainText);
            original = rtf.Text;
            original = original.Replace("DEPARTMENT", nodeID);
            original = original.Replace("<REPLACEWITHOBJECTNAME>", nodeID);
            rtf.Text = original;
            rtf.SaveFile(XamlDirSuffix + "\\IBMwpfddatabinding\\Window1.xaml.cs", RichTextBoxStreamType.PlainText);

            rtf.Text = "";
            original = "";
            rtf.LoadFile(XamlDirSuffix + "\\IBMwpfddatabinding\\Window1.xaml", RichTextBoxStreamType.PlainText);
            original = rtf.Text;
            // The window binds only the first column, so dt must have at least one row. A table
            // with no visible columns throws here, after the earlier files have already been
            // written.
            original = original.Replace("DEPTNO", dt.Rows[0]["COLUMN_NAME"].ToString());
            original = original.Replace("LBL2", dt.Rows[0]["COLUMN_NAME"].ToString());
            original = original.Replace("LBL1", dt.Rows[0]["COLUMN_NAME"].ToString());
            rtf.Text = original;
            rtf.SaveFile(XamlDirSuffix + "\\IBMwpfddatabinding\\Window1.xaml", RichTextBoxStreamType.PlainText);
            rtf.Dispose();
            // A failure to open the solution is reported along with the folder, so the user can
            // open the generated files by hand.
            try
            {
                // Open the Solution
                dte.Solution.Open(XamlDirSuffix + "\\IBMWPFSampleApp.sln");
            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show("XAML helper code is generated in " + XamlDirSuffix + " but " + ex1.Message + "\r\nPlease load " + XamlDirSuffix + "\\IBMWPFSampleApp.sln in Visual Studio 2008", "XAML Code Generation Information");
            }
            try
            {
                // Open the file
                dte.ItemOperations.OpenFile(XamlDirSuffix + "\\IBMwpfddatabinding\\SampleDataSet.xsd", "{7651A702-06E5-11D1-8EBD-00A0C90F26EA}");
                //Run Custom tool
                dte.ExecuteCommand("Project.RunCustomTool", "");
            }
            catch
            {
            }
        }
        #endregion
        #region SOLUTION EXPLORER NODE HANDLERS - TABLE NEW INDEX

        public void Click_TableNewIdx(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            try
            {
                ExtensionUtil.createIndex_WithWizard(vsConn, nodeID, schemaName);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("NewIndex with Wizard : Error launching index wizard. - " + ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// Enables every table menu action for this extension. Visibility is still decided per node
        /// by the Visible_ handlers.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableDelete, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableShowData, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableShowScript, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableMSWS, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableDWS, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableIBMWS, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableNewTrigger, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableNewXaml, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableNewIdx, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableClone, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMTableOpenDefn, SupportEnum.Supported);
        }

        #region SOLUTION EXPLORER NODE HANDLERS - TABLE OPEN DEFINITION


        public bool Visible_TableOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            return removeForNickName(hier, itemId);
        }

        public void Click_TableOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            string connCaption = vsConn.DataConn.ConnectionName;

            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connCaption))
            {
                vsConn.DataConn.ConnectionName = connCaption;
            }

            VSTable tblProv = vsConn.TablesFolderProvider;
            string strXMLForTable = tblProv.GetXmlDbObjectDetailsDeep(schemaName, nodeID);

            IBM.Data.Tools.BravoZa.Table tbl = new IBM.Data.Tools.BravoZa.Table();
            tbl.Parent = vsConn.DataConn;
            tbl.SetXML(strXMLForTable);
            // These checks come after vsConn.DataConn has already been used above, so they only
            // guard the key building and the designer launch.
            if (vsConn == null)
            {
                return;
            }
            if (vsConn.DataConn == null)
            {
                return;
            }
            if (vsConn.DataConn.ConnectionName == null)
            {
                return;
            }
            String uniqueKey = "";
            if (StringUtil.bIsStringValid(schemaName))
            {
                uniqueKey = vsConn.DataConn.ConnectionName + "." + schemaName + ".";
            }
            if (StringUtil.bIsStringValid(nodeID))
            {
                uniqueKey = uniqueKey + nodeID;
            }

            // m_int is static, so the counter is shared by all Table instances. Each open, clone
            // or web service designer therefore gets a new number in its parameters.
            m_int++;
			object[] designParam = new object[3] { "OPEN TABLE" + m_int, vsConn, null };
            String vsConnXml = "";
            vsConnXml = vsConn.GetXml();
            IBMVSDesigner designer;
            designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("660CCF19-FB6B-41ab-8EE3-65F76B3F31BF", uniqueKey, tbl, vsConnXml, designParam, tbl.Name, CodeGeneratorMode.ALTER);
            designer.DataViewHierarchy = hier;
        }
        #endregion
		#region SOLUTION EXPLORER NODE HANDLERS - TABLE CLONE

		public bool Visible_TableClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			return removeForNickName(hier, itemId);
		}

		public void Click_TableClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			string connCaption = vsConn.DataConn.ConnectionName;
			if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connCaption))
			{
				vsConn.DataConn.ConnectionName = connCaption;
			}

			VSTable tblProv = vsConn.TablesFolderProvider;
			string strXMLForTable = tblProv.GetXmlDbObjectDetailsDeep(schemaName, nodeID);

			IBM.Data.Tools.BravoZa.Table tbl = new IBM.Data.Tools.BravoZa.Table();
			tbl.Parent = vsConn.DataConn;
			tbl.SetTableXML(strXMLForTable, Core.DesignerOpenMode.CLONE);
			if (vsConn == null)
			{
				return;
			}
			if (vsConn.DataConn == null)
			{
				return;
			}
			if (vsConn.DataConn.ConnectionName == null)
			{
				return;
			}
			// On OS390 the cloned table's tablespace is cleared rather than reusing the source's.
			if ((vsConn.DataConn.DbPlatformName != null) && (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390"))
			{
				tbl.TableSpace = "";
			}
			String uniqueKey = "";
			if (StringUtil.bIsStringValid(schemaName))
			{
				uniqueKey = vsConn.DataConn.ConnectionName + "." + schemaName + ".";
			}
			if (StringUtil.bIsStringValid(tbl.Name))
			{
				uniqueKey = uniqueKey + tbl.Name;
			}

			m_int++;
			// The source name goes into the designer parameters, and then tbl.Name is cleared. The
			// designer therefore starts with an unnamed copy and an empty title. The key still
			// uses the source name, because it was built before the clear.
			object[] designParam = new object[3] { "OPEN TABLE" + m_int, vsConn, tbl.Name };
			tbl.Name = "";
			String vsConnXml = "";
			vsConnXml = vsConn.GetXml();
			IBMVSDesigner designer;
			designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("660CCF19-FB6B-41ab-8EE3-65F76B3F31BF", uniqueKey, tbl, vsConnXml, designParam, tbl.Name, CodeGeneratorMode.CREATE);
			designer.DataViewHierarchy = hier;
		}
		#endregion
        /// <summary>
        /// Hides a menu item when the node's TYPE property is "N", compared case-insensitively and
        /// trimmed. A null or empty TYPE leaves the item visible.
        /// </summary>
        private bool removeForNickName(DataViewHierarchyAccessor hier, int itemId)
        {
            bool returnFlag = true;
            object objectProperty = hier.GetObjectProperty(itemId, "TYPE");
            if (objectProperty == null)
            {
                return returnFlag;
            }
            string strType = (string)objectProperty;
            if (strType != null && strType.Length != 0 && string.Compare(strType.Trim(), "N", true) == 0)
            {
                returnFlag = false;
            }
            return returnFlag;
        }

		#region SOLUTION EXPLORER NODE HANDLERS - TABLE ADD AS WEB SERVICE

		/// <summary>
		/// Create and Deploy Web Service from VS Designer
		/// </summary>
		public void Click_TableDWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemID)
		{

            try{

            String connCaption = vsConn.DataConn.ConnectionName;

            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connCaption))
            {
                vsConn.DataConn.ConnectionName = connCaption;
            }

			// The output file and directory stay null here, so the designer decides where the
			// service is written.
			BravoZa.WebService webservice = new BravoZa.WebService(vsConn.DataConn);
			webservice.Parent = vsConn.DataConn;
			m_int++;

			string outputFile = null;
			string outputDir = null;

			string vsConnXml = "";
			vsConnXml = vsConn.GetXml();

			string webServiceName = CNLS.loadString("DEFAULT_WEBSVCE_NAME") + m_int.ToString();
			object[] designParam = new object[8] { outputFile, outputDir, webServiceName, nodeName, schemaName, nodeID, null, null };
			IBMVSDesigner designer;
			// The designer key includes the node name and the shared counter, so every launch
			// opens a new designer.
			designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC", "Data Web Service Designer" + nodeName + m_int, webservice, vsConnXml, designParam, webServiceName, CodeGeneratorMode.CREATE);
			designer.DataViewHierarchy = hier;
		}

		catch (Exception ex){
			System.Windows.Forms.MessageBox.Show("Click_CreateDeployDWS : Error launching data web services designer. - " + ex.Message);
		
		}

			if (vsConn == null || nodeID == null || nodeID.Length == 0)
			{
				throw new ArgumentException("Click_Table_Add_As_Web_Service");
			}
		}

		#endregion
	}
}
