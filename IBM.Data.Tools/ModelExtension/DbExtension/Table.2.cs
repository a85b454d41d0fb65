/*
 * Handles table commands from the data explorer's context menu: each Visible_ method decides
 * whether a command appears for the selected node, and each Click_ method carries it out against
 * the given schema and table. Click handlers read the table's definition through the connection's
 * tables-folder provider, build the model object or data table that a designer needs, launch that
 * designer with a positional info array, and then attach the explorer hierarchy to it. The static
 * counter is shared by every instance and numbers the definition and web service designers it
 * opens. The show-data command layers schema, identity, key and XML schema repository details onto
 * the fetched rows. The XAML command rewrites a sample project template on disk and opens it in
 * the environment.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using java.util.zip;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    ///  <para>Provides the database specific extensions to the VS 
    /// Core Table objects as exposed in the DataExplorer's probject 
    /// explorer and server explorer.
    /// </para>
    /// <para> This class also defines the Table specs as dictated by the 
    /// the <b>MissingMemberInvoker</b> class and deriving from the base class, 
    /// MExtensionBase.
    /// </para>
    /// <remarks> Objects of this class are instantiated by the MissingMemberInvoker 
    /// on need basis using reflection</remarks>
    /// </summary>

    public class Table : MExtensionBase
    {
        #region field and constructor 
        /// <summary>
        /// The number of designer windows that the extension has opened
        /// </summary>
        static int count = 0;

        /// <summary>
        /// Creates the table extension
        /// </summary>
        public Table()
        {
        }

        #endregion
        /// <summary>
        /// This is the visibility target for tableDelete. The parameters are used to identify
        /// the visibility criteria. 
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">not used by this sample.</param>
        /// <param name="uiHier">not used by this sample.</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public bool Visible_TableDelete(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Delete is hidden for the same nodes as the other table commands; see IsTableVisible
            // for the TYPE rule.
            return IsTableVisible(hier,itemId);
        }

        /// <summary>
        /// This is the operation to perform when user clicks on the table delete method/object/prop.
        /// The parameters are used to identify
        /// the action.
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">the name of the node(like table/SP)</param>
        /// <param name="uiHier">the reference back to the VS Data Explorer Hierarchy</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableDelete(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Argument checks run before any prompt or database call, so a bad invocation throws
            // instead of showing a confirmation for a nameless object.
            if (vsConn == null || nodeID == null || nodeID.Length == 0 || schemaName == null || schemaName.Length == 0)
                throw new ArgumentException("Click_TableDelete");
            DialogResult bt;
            // The prompt names the object as trimmed schema and table joined by a dot, e.g.
            // "ADMIN" and " EMP " become "ADMIN.EMP"; the untrimmed values are still what is sent
            // to the drop.
            string[] s = new string[] { schemaName.Trim() + "." + nodeID.Trim() };
            bt = (MessageBox.Show(CNLS.loadString("DeleteWindowMessage", s), CNLS.loadString("Warning"), MessageBoxButtons.YesNo));
            // Anything but Yes, including closing the box, leaves the table untouched.
            if (bt != DialogResult.Yes)
                return;
            VSTable provider = vsConn.TablesFolderProvider;
            // The explorer node is removed only after the drop returns; if the drop throws, the
            // exception propagates and the node stays in the tree.
            provider.ExecuteDropObject(schemaName, nodeID);
            hier.DropObjectNode(itemId);
        }
        /// <summary>
        /// This is the operation to perform when user selects "show data" method/prop/object
        /// The parameters are used to identify
        /// the action.
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">the name of the node</param>
        /// <param name="uiHier">the reference back to the VS Data Explorer Hierarchy</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableShowData(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            int maxRow = 0;
            string strToWrite = "";
            try
            {
                // Defaults to false when either the data connection or its feature list is
                // missing, so the plain select path is taken.
                bool bIsRbaFeatureSupported = false;
                if (vsConn.DataConn != null)
                {
                    if (vsConn.DataConn.VsConnInst.ListOfFeatures != null)
                    {
                        bIsRbaFeatureSupported = vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.StoredProcedure_Rba);
                    }
                }

                strToWrite = CNLS.loadString("MSG_GETDATA_TABLE");
                // The %1 placeholder in the localized message is filled from a.a with the schema
                // and table names.
                strToWrite = strToWrite.Replace("%1", IBM.Data.Tools.db2vcmui.nongui.utilities.a.a(schemaName, nodeID , null));
                VSServiceProvider.OutputManagerInst.AddMessage(strToWrite);

                // let's get the designer going with the values set
                VSTable provider = vsConn.TablesFolderProvider;
                // Reads the deep XML definition of the table; the parsed Table object below is
                // built from it but the grid itself works from the rows and catalog queries that
                // follow.
                String specificDetails = provider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
                IBM.Data.Tools.BravoZa.Table tab = new IBM.Data.Tools.BravoZa.Table();
                tab.SetXML(specificDetails);
                VSCommand cmd = null;
                int presetRows = 0;
                if (bIsRbaFeatureSupported == true)
                {
                    // read the preset row limit; -1 means no limit, other negative values fall back to 100
                    IBM.Data.Tools.db2vcxml.p.d(ref presetRows);
                    // Negative values other than -1 are clamped to 100; e.g. -5 becomes 100, while
                    // -1 and any non-negative value pass through unchanged.
                    if (presetRows < 0 && presetRows != -1)
                        presetRows = 100;
                    // With the feature supported the limit goes straight into the select, e.g. a
                    // limit of 50 gives "Select first 50 * from " followed by the formatted schema
                    // and table names.
                    if (presetRows != -1)
                        cmd = vsConn.CreateCommand("Select first " + presetRows.ToString() + " * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID), System.Data.CommandType.Text);
                    else
                        cmd = vsConn.CreateCommand("Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID), System.Data.CommandType.Text);
                }
                else
                {
                    IBM.Data.Tools.db2vcxml.p.d(ref maxRow);
                    // Same clamping as for presetRows: -7 becomes 100, -1 is kept to mean no
                    // limit.
                    if (maxRow < 0 && maxRow != -1)
                        maxRow = 100;
                    // if maxRow is -1 no row limit is applied
                    if (maxRow != -1)
                    {
                        // The provider supplies the row-limiting clause for maxRow, appended after
                        // a space to the plain select.
                        cmd = vsConn.CreateCommand("Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID) + " " + provider.GetSQLForMaxRowsSQL(maxRow), System.Data.CommandType.Text);
                    }
                    else
                    {
                        cmd = vsConn.CreateCommand("Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID), System.Data.CommandType.Text);
                    }
                }
                // The rows shown in the grid; everything below only adjusts column metadata on
                // this table.
                DataTable data = cmd.GetDataTable();

                //Start : Added code for the support of Auto increment + Primary keys 
                VSDataAdapter adapter = null;
                DbDataAdapter dAdapter = null;
                // The adapter is built from the same command, so FillSchema describes exactly the
                // columns that were just selected.
                adapter = vsConn.CreateDataAdapter(cmd);
                dAdapter = adapter.DbDataAdapterInst;

                // Holds the schema-only copy whose column flags are copied onto the fetched rows.
                DataSet dSet = new DataSet();
                // FillSchema supplies read-only and auto-increment flags for the source columns.
                try
                {
                    //First we need to fill in the schema..this will supply the read only and auto increment info
                    dAdapter.FillSchema(dSet, SchemaType.Source, SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID));
                }
                catch
                {
                    // On failure the fetched table itself becomes Tables[0], so the copy loop
                    // below reads each column's flags from itself and changes nothing.
                    dSet.Tables.Add(data);
                }

                // Columns are matched by position, which assumes FillSchema returns the same
                // columns in the same order as the select.
                for (int a = 0; a < data.Columns.Count; a++)
                {
                    // ReadOnly is copied both ways, but AutoIncrement is only ever switched on
                    // here, never off.
                    data.Columns[a].ReadOnly = dSet.Tables[0].Columns[a].ReadOnly;
                    if (dSet.Tables[0].Columns[a].AutoIncrement)
                    {
                        data.Columns[a].AutoIncrement = true;
                    }
                }

                // Per-column catalog details; the same table is also handed to the designer in
                // ucInfo, and stays null if the provider call fails.
                DataTable details = null;
                string intMax = "0";
                // A single try covers every row, so the first failure (an unknown column, an
                // unparsable number) silently skips all remaining columns.
                try
                {
                    details = provider.GetDataTableDbObjectDetails(schemaName, nodeID);
                    // Each row describes one column of the table, named by its COLNAME value.
                    for (int v = 0; v < details.Rows.Count; v++)
                    {
                        DataRow dr = details.Rows[v];

                        //Only an IDENTITY column with an increment is set up as auto increment
                        if (dr["IDENTITY"] != null && dr["IDENTITY"].ToString().ToUpper() == "Y" && dr["INCREMENT"] != null && dr["INCREMENT"].ToString().Trim().Length > 0)
                        {
                            // The column is looked up by name; a name that is not in the fetched
                            // table yields null and ends the loop through the catch.
                            data.Columns[dr["COLNAME"].ToString()].AutoIncrement = true;
                            Int64 intIncrementValue = Int64.Parse(dr["INCREMENT"].ToString());
                            data.Columns[dr["COLNAME"].ToString()].AutoIncrementStep = intIncrementValue;

                            // START and INCREMENT come from the catalog row; a non-numeric value
                            // throws and ends processing of the remaining columns.
                            Int64 intValueSeed = Int64.Parse(dr["START"].ToString());
                            // The seed depends on whether rows were fetched: an empty table starts
                            // from the catalog START, a non-empty one from the current maximum.
                            if (data.Rows.Count == 0)
                            {
                                // Seed is START itself, e.g. START 100 and INCREMENT 5
                                // give a seed of 100.
                                data.Columns[dr["COLNAME"].ToString()].AutoIncrementSeed = intValueSeed;
                            }
                            else
                            {
                                try
                                {
                                    VSConnection coin = vsConn;
                                    // Queries the largest existing value of the identity column
                                    // across the whole table, not just the fetched rows, so a row
                                    // limit does not lower it.
                                    VSCommand maxCmd = coin.CreateCommand("Select MAX(" + SQLIdentifierFormatter.FormatModelIdentifier(dr["COLNAME"].ToString()) + ") from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID), System.Data.CommandType.Text);
                                    DataTable dt = maxCmd.GetDataTable();
                                    intMax = dt.Rows[0][0].ToString();
                                    // E.g. MAX 40 with INCREMENT 5 gives a seed of 45, one step
                                    // past the largest value; if the column holds only nulls the
                                    // empty text fails to parse and the seed stays at START.
                                    intValueSeed = (Int64.Parse(intMax));
                                    intValueSeed = intValueSeed + intIncrementValue;
                                }
                                catch
                                {
                                }
                                // Set whether or not the MAX query succeeded, so a failed query
                                // leaves the seed at the catalog START value.
                                data.Columns[dr["COLNAME"].ToString()].AutoIncrementSeed = intValueSeed;
                            }
                        }

                        // A positive KEYSEQ marks the column as part of a key; a value that does
                        // not parse is ignored for that column only.
                        if (dr["KEYSEQ"] != null)
                        {
                            try
                            {
                                // E.g. KEYSEQ 1 or 2 sets Unique, while 0 leaves the column
                                // unconstrained.
                                long keySeq = long.Parse(dr["KEYSEQ"].ToString());
                                if (keySeq > 0)
                                    data.Columns[dr["COLNAME"].ToString()].Unique = true;
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }

                // Primary key columns are marked Unique a second time from the provider's key XML,
                // independent of the details loop above.
                string KeysXML = "";
                try
                {
                    KeysXML = provider.GetPrimaryKeys(schemaName, nodeID);
                    XmlDocument docColPrimKey = new XmlDocument();
                    // An empty string means the table has no primary key and no column is changed.
                    if (KeysXML.Length > 0)
                    {
                        docColPrimKey.LoadXml(KeysXML);
                        // Every COLNAME element anywhere in the XML names one key column; an
                        // unknown name makes the indexer return null, the assignment throws, and
                        // the remaining key columns are skipped.
                        for (int i = 0; i < docColPrimKey.SelectNodes("//COLNAME").Count; i++)
                        {
                            data.Columns[docColPrimKey.SelectNodes("//COLNAME").Item(i).InnerText].Unique = true;
                        }
                    }
                }
                catch
                { }

                //End : Added code for the support of Auto increment + Primary keys

                DataTable dtXSR = new DataTable();
                // True only for servers whose version is at least 9 and whose platform name is
                // OS390; it selects which catalog table names the repository query uses.
                bool isZOS = false;
                // Any failure here is swallowed and dtXSR keeps whatever state it reached, at
                // minimum an empty table, so the grid still opens without repository data.
                try
                {
                    if (vsConn.IsFeatureSupported(ProviderFeature.XmlSchemaRepository))
                    {
                        #region xsrstuff
                        string xsrcmdtext = "";
                        // Only the first two characters of the server version are parsed, e.g.
                        // "09.07.0000" gives "09" and so 9.0.
                        float floatValue = float.Parse(vsConn.DataConn.ServerVersion.Substring(0, 2));
                        if (floatValue >= 9.0)
                        {
                            if (vsConn.DataConn.DbPlatformName.ToUpper() == "OS390")
                                isZOS = true;
                        }
                        if (!isZOS)
                        {
                            // The default query reads the SYSXSR-prefixed catalog tables and also
                            // filters on OBJECTTYPE 'S'.
                            xsrcmdtext = "SELECT  SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, SYSIBM.SYSXSROBJECTS.XSROBJECTNAME xsrobjectname, SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId, SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE        SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND                          (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";
                        }
                        else
                        {
                            // The OS390 query reads the XSR-prefixed catalog tables and has no
                            // OBJECTTYPE filter.
                            xsrcmdtext = "SELECT  SYSIBM.XSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, SYSIBM.XSROBJECTS.XSROBJECTNAME xsrobjectname, SYSIBM.XSROBJECTS.XSROBJECTID as XSRObjectId, SYSIBM.XSROBJECTCOMPONENTS.COMPONENT FROM SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS WHERE        SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND                          (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.XSROBJECTS.STATUS = 'C')";
                        }

                        VSCommand xsrcmd = vsConn.CreateCommand(xsrcmdtext, CommandType.Text);
                        dtXSR = xsrcmd.GetDataTable();
                        if (dtXSR != null)
                        {
                            //Create a new column in the datatable for the validity of the XSR object
                            dtXSR.Columns.Add(new DataColumn(CNLS.loadString("XSR_VALID"), typeof(System.Boolean)));

                            //Added to support referential integrity checking for xsr
                            dtXSR.Columns.Add(new DataColumn(CNLS.loadString("XSR_REF"), typeof(System.Boolean)));

                            // Every repository row starts with both flags false; nothing in this
                            // method sets them true.
                            for (int rowcounter = 0; rowcounter < dtXSR.Rows.Count; rowcounter++)
                            {
                                dtXSR.Rows[rowcounter][CNLS.loadString("XSR_VALID")] = false;
                                dtXSR.Rows[rowcounter][CNLS.loadString("XSR_REF")] = false;
                            }
                            //Add a column for the namespaces
                            dtXSR.Columns.Add(new DataColumn(CNLS.loadString("NAMESPACES"), typeof(System.String)));

                        }
                        #endregion
                    }
                }
                catch
                {
                }

                // The designer receives these ten values by position, so adding, removing or
                // reordering entries changes what each slot holds.
                object[] ucInfo = new object[] { data, "TABLE", schemaName, nodeID, cmd, vsConn.DataConn.Name, vsConn, dSet, dtXSR, details };
                String TableTitle = schemaName + "." + nodeID + "[" + CNLS.loadString("DATA_VIEW_TITLE") + "]";
                String hierarchy = "";
                // Combines connection name, database, node name, schema, table and the localized
                // data view title into one path-like name for the designer document.
                hierarchy = "//" + vsConn.DataConn.ConnectionName + "/" + provider.DbConnection.Database + "/" + nodeName + "/" + schemaName + "/" + nodeID + ":" + CNLS.loadString("DATA_VIEW_TITLE");
                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", hierarchy, null, "", ucInfo, TableTitle);
                strToWrite = CNLS.loadString("MSG_GETDATA_TABLE_SUCCESS");
                strToWrite = strToWrite.Replace("%1", IBM.Data.Tools.db2vcmui.nongui.utilities.a.a(schemaName, nodeID, null));
                // The hierarchy is attached after launch; the success message is written only once
                // the launch has returned without throwing.
                designer.DataViewHierarchy = hier;
                VSServiceProvider.OutputManagerInst.AddMessage(strToWrite);
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when present, and the same text goes
                // both to the output window and to a message box.
                if (ex.InnerException != null)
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

        /// <summary>
        /// This is the visibility target for Show Script Preview feature. The parameters are used to identify
        /// the visibility criteria. 
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">the name of the node</param>
        /// <param name="uiHier">the reference back to the VS Data Explorer Hierarchy</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public bool Visible_TableShowScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Script preview uses the same TYPE rule as the other table commands.
            return IsTableVisible(hier, itemId);
        }

        /// <summary>
        /// This is the operation to perform when user selects "Show Script Preview" method/prop/object.
        /// The parameters are used to identify the action.
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">the name of the node</param>
        /// <param name="uiHier">the reference back to the VS Data Explorer Hierarchy</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableShowScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Validation runs outside the try, so these argument exceptions reach the caller
            // instead of becoming the logged error message.
            if (vsConn == null || nodeID == null || nodeID.Length == 0 || schemaName == null || schemaName.Length == 0)
            {
                // This indicates a design flaw, such as trying to launch a designer that doesn't exist
                throw new ArgumentException("Click_TableShowScript");
            }

            try
            {
                // Code added for adding connection name in cache for console tool changes
                string newConnName;
                // When the cached connection name is corrected, the new name is written back
                // before it is used in the document name and designer title below.
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName))                    // fixing conn name in cache
                    vsConn.DataConn.ConnectionName = newConnName;   // changing conn name in VSConnection Object

                // let's get the script designer going with the values set
                IBM.Data.Tools.BravoZa.Table table = new IBM.Data.Tools.BravoZa.Table();
                String xml = vsConn.TablesFolderProvider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
                // Parent is set before SetXML so the table object is linked to its connection when
                // the XML is loaded.
                table.Parent = vsConn.DataConn;
                table.SetXML(xml);
                // The DDL text comes from the provider's script generator working on the parsed
                // table, not from the raw XML.
                String scriptText = vsConn.TablesFolderProvider.GenerateShowScript(table);
                ScriptObj scriptObj = new ScriptObj();
                scriptObj.ScriptText = scriptText;
                scriptObj.Parent = vsConn.DataConn;

                // Document name base: connection name, node name, schema and table, prefixed by a
                // fixed marker; a counter is appended below.
                string title = "//TableScriptView" + vsConn.DataConn.ConnectionName + "/" + nodeName + "/" + schemaName + "/" + nodeID;
                // Single-entry info array holding a fixed label with a literal 0.
                Object[] ucInfoArr = { "ScriptView Designer " + 0 };
                string connXml = vsConn.GetXml();
                string dataConnGuid = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70" + vsConn.GetConnGuid();
                IBM.Data.Tools.ModelExtension.Common.MExtensionFactory.AddCounter(dataConnGuid);
                // The counter value is appended so that repeated previews of the same table get
                // distinct document names.
                string documentName = title + IBM.Data.Tools.ModelExtension.Common.MExtensionFactory.IncrementCounter(dataConnGuid).ToString();
                // Title is the localized designer name, the current counter for this connection, a
                // dash and the connection name.
                string designerTitle = CNLS.loadString("ScriptDesignerTitle") + IBM.Data.Tools.ModelExtension.Common.MExtensionFactory.GetDesignerCounter(dataConnGuid) + "-" + vsConn.DataConn.ConnectionName;
                IBMVSDesigner designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70", documentName, scriptObj, connXml, ucInfoArr, designerTitle);
                designer.DataViewHierarchy = hier;
            }
            catch (Exception ee)
            {
                // Only the fixed localized message is logged; the exception's own text is not
                // shown.
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorScriptDDL"));
                
            }
        }

        /// <summary>
        /// This is the operation to perform when user clicks on Add Table as MS Web Service. The parameters are used to identify
        /// the action.
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">not used by this sample.</param>
        /// <param name="uiHier">not used by this sample.</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableMSWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Null or empty connection, table or schema throws before any deployment is tried.
            if (vsConn == null || nodeID == null || nodeID.Length == 0 || schemaName == null || schemaName.Length == 0)
            {
                // This indicates a design flaw, such as trying to launch a designer that doesn't exist
                throw new ArgumentException("Click_TableShowScript");
            }

            try
            {
                // Delimit the nodeID
                nodeID = SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
                VSTable provider = vsConn.TablesFolderProvider;
                // All deployment work happens in the provider; any exception becomes the single
                // localized codegen error in the output window.
                provider.DeployMSWebService(schemaName, nodeID);
            }
            catch (Exception ex)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }
        }

        /// <summary>
        /// This is the operation to perform when user clicks on Add Table as DS Web Service. The parameters are used to identify
        /// the action.
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">not used by this sample.</param>
        /// <param name="uiHier">not used by this sample.</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableDSWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Same argument rule as the other web service commands: missing connection, table or
            // schema throws.
            if (vsConn == null || nodeID == null || nodeID.Length == 0 || schemaName == null || schemaName.Length == 0)
            {
                // This indicates a design flaw, such as trying to launch a designer that doesn't exist
                throw new ArgumentException("Click_Table_Add_As_Web_Service");
            }

            try
            {
                // The command currently only shows a message box naming the action.
                MessageBox.Show(" Clicked Table - Add As Web Service");
            }
            catch (Exception ex)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenDSWS"));
            }
        }

        /// <summary>
        /// This is the visibility target for tableDSWS. The parameters are used to identify
        /// the visibility criteria. 
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">not used by this sample.</param>
        /// <param name="uiHier">not used by this sample.</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public bool Visible_TableDSWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Always shown, regardless of the node's TYPE property.
            return true;
        }

        /// <summary>
        /// This is the operation to perform when user clicks on Add Table as IBM Web Service. The parameters are used to identify
        /// the action.
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">not used by this sample.</param>
        /// <param name="uiHier">not used by this sample.</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableIBMWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Missing connection, table or schema throws before the provider is reached.
            if (vsConn == null || nodeID == null || nodeID.Length == 0 || schemaName == null || schemaName.Length == 0)
            {
                // This indicates a design flaw, such as trying to launch a designer that doesn't exist
                throw new ArgumentException("Click_TableIBMWS");
            }

            try
            {
                VSTable provider = vsConn.TablesFolderProvider;
                // Schema and table are passed unformatted; failures are reported only as a
                // localized message in the output window.
                provider.DeployIBMWebService(schemaName, nodeID);
            }
            catch (Exception ex)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }
        }

        /// <summary>
        /// This is the operation to perform when user clicks on the table New Trigger with Wizard method/object/prop .
        /// The parameters are used to identify
        /// the action.
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">the name of the node(like table/SP)</param>
        /// <param name="uiHier">the reference back to the VS Data Explorer Hierarchy</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableNewTrigger(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            try
            {
                // The wizard gets the connection, table and schema; any failure is shown with the
                // exception message instead of propagating.
                ExtensionUtil.createTrigger_WithWizard(vsConn, nodeID, schemaName);
            }
            catch (Exception e)
            {
                MessageBox.Show("NewTrigger with Wizard : Error launching trigger wizard. - " + e.Message);
            }

        }

        /// <summary>
        /// This is the operation to perform when user clicks on the table New Xaml with Wizard method/object/prop.
        /// The parameters are used to identify
        /// the action.
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">the name of the node(like table/SP)</param>
        /// <param name="uiHier">the reference back to the VS Data Explorer Hierarchy</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableNewXaml(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // The environment object is taken first because it is needed at the end to open the
            // generated solution.
            _DTE dte = VSServiceProvider.DteInst;

            try
            {
                // The sample folder is fixed; if it exists it is wiped and recreated so stale
                // files from an earlier run cannot remain.
                DirectoryInfo dirInfo = new DirectoryInfo("C:\\db2XamlHelperSample");
                if (dirInfo.Exists)
                {
                    dirInfo.Delete(true);
                    dirInfo.Create();
                }

            }
            catch (Exception excForDir)
            {
                // A failure to clear the folder, for instance files held open by the sample
                // solution, ends the command before anything is extracted.
                MessageBox.Show(excForDir.Message + "\r\n IBMVPFSampleApp could not be created. Please make sure IBMVPFSampleApp solution is not open.", "XAML Code Generator");
                return;
            }

            String installPath = VSHelperFncs.GetToolsInstallPath();
            // The template archive is expected in the tools install directory.
            String filePath = installPath + "\\" + "IBMWPFSampleApp.zip";
            ZipFile zipFile = new ZipFile(filePath);


            // We have the zip file, now we need a destination
            IBM.Data.Tools.db2vcnui.k.a(zipFile, "C:\\db2XamlHelperSample", null);

            // Lets the UI process pending messages before the file rewriting starts.
            System.Windows.Forms.Application.DoEvents();

            VSTable provider = vsConn.TablesFolderProvider;

            // Entries 0 and 3 stay null so they do not restrict the column query; 1 and 2 restrict
            // it to this schema and table.
            string[] restrictions = new string[4];

            restrictions[1] = schemaName;
            restrictions[2] = nodeID;

            // The RichTextBox serves only to load and save each template file as plain text.
            RichTextBox RTB = new RichTextBox();
            RTB.LoadFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\SampleDataSet.xsd", RichTextBoxStreamType.PlainText);
            string strOutput = RTB.Text;
            // The template query is replaced before the bare name on the next line, because after
            // that replacement this full text would no longer be found.
            strOutput = strOutput.Replace("SELECT DEPTNO FROM DEPARTMENT", "SELECT * FROM " + schemaName + "." + nodeID);

            // Every remaining occurrence of the template table name now becomes the selected
            // table's name.
            strOutput = strOutput.Replace("DEPARTMENT", nodeID);
            // str1 is the single template mapping to be replaced and str3 the per-column pattern;
            // both hold the same text.
            String str1 = "<Mapping SourceColumn=\"DEPTNO\" DataSetColumn=\"DEPTNO\" />";
            String str3 = "<Mapping SourceColumn=\"DEPTNO\" DataSetColumn=\"DEPTNO\" />";
            // One row per column of the selected table, in the order the provider returns them.
            DataTable schema = vsConn.DbConnectionInst.GetSchema("Columns", restrictions);
            String str2 = "";

            foreach (DataRow dr in schema.Rows)
            {
                // E.g. columns ID and NAME give two mapping lines, one for ID and one for NAME,
                // each followed by a line break.
                str2 = str2 + str3.Replace("DEPTNO", dr["COLUMN_NAME"].ToString()) + "\r\n";
            }

            strOutput = strOutput.Replace(str1, str2);

            // Template element for one dataset column: a string restricted by a maximum length,
            // with every generator property derived from the column name.
            String str4 = "<xs:element name=\"DEPTNO\" msprop:Generator_UserColumnName=\"DEPTNO\" msprop:Generator_ColumnVarNameInTable=\"columnDEPTNO\" msprop:Generator_ColumnPropNameInRow=\"DEPTNO\" msprop:Generator_ColumnPropNameInTable=\"DEPTNOColumn\">";
            str4 = str4 + "<xs:simpleType>";
            str4 = str4 + "<xs:restriction base=\"xs:string\">";
            str4 = str4 + "<xs:maxLength value=\"3\" />";
            str4 = str4 + "</xs:restriction>";
            str4 = str4 + "</xs:simpleType>";
            str4 = str4 + "</xs:element>";

            str2 = "";
            foreach (DataRow dr in schema.Rows)
            {
                str2 = str2 + str4.Replace("DEPTNO", dr["COLUMN_NAME"].ToString()) + "\r\n";
                // Every element ends up with a maximum length of 255, whatever the column's real
                // type or size; rerunning this on the growing string is harmless because each 3 is
                // replaced once.
                str2 = str2.Replace("xs:maxLength value=\"3\"", "xs:maxLength value=\"255\"");
            }
            strOutput = strOutput.Replace("[ELEMENTS]", str2);
            // The keys placeholder is removed, so the generated dataset declares no keys.
            strOutput = strOutput.Replace("[KEYS]", "");
            RTB.Text = strOutput;
            RTB.SaveFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\SampleDataSet.xsd", RichTextBoxStreamType.PlainText);


            string connectionString = vsConn.DbConnectionInst.ConnectionString;
            RTB.Text = ""; strOutput = "";
            RTB.LoadFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\app.config", RichTextBoxStreamType.PlainText);
            strOutput = RTB.Text;
            // The template's database setting is replaced by the full live connection string, in
            // this file and in the two settings files below.
            strOutput = strOutput.Replace("Database=SAMPLE", connectionString);
            RTB.Text = strOutput;
            RTB.SaveFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\app.config", RichTextBoxStreamType.PlainText);

            RTB.Text = ""; strOutput = "";
            RTB.LoadFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\properties\Settings.Designer.cs", RichTextBoxStreamType.PlainText);
            strOutput = RTB.Text;
            strOutput = strOutput.Replace("Database=SAMPLE", connectionString);
            RTB.Text = strOutput;
            RTB.SaveFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\properties\Settings.Designer.cs", RichTextBoxStreamType.PlainText);


            RTB.Text = ""; strOutput = "";
            RTB.LoadFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\properties\Settings.settings", RichTextBoxStreamType.PlainText);
            strOutput = RTB.Text;
            strOutput = strOutput.Replace("Database=SAMPLE", connectionString);
            RTB.Text = strOutput;
            RTB.SaveFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\properties\Settings.settings", RichTextBoxStreamType.PlainText);

            RTB.Text = ""; strOutput = "";
            RTB.LoadFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\Window1.xaml.cs", RichTextBoxStreamType.PlainText);
            strOutput = RTB.Text;
            strOutput = strOutput.Replace("DEPARTMENT", nodeID);
            // Both the template table name and the explicit object-name placeholder are replaced
            // with the selected table name.
            strOutput = strOutput.Replace("<REPLACEWITHOBJECTNAME>", nodeID);
            RTB.Text = strOutput;
            RTB.SaveFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\Window1.xaml.cs", RichTextBoxStreamType.PlainText);

            RTB.Text = ""; strOutput = "";
            RTB.LoadFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\Window1.xaml", RichTextBoxStreamType.PlainText);
            strOutput = RTB.Text;
            // All three placeholders get the first column's name; a table with no column rows
            // makes Rows[0] throw and ends the command.
            strOutput = strOutput.Replace("DEPTNO", schema.Rows[0]["COLUMN_NAME"].ToString());
            strOutput = strOutput.Replace("LBL2", schema.Rows[0]["COLUMN_NAME"].ToString());
            strOutput = strOutput.Replace("LBL1", schema.Rows[0]["COLUMN_NAME"].ToString());
            RTB.Text = strOutput;
            RTB.SaveFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\Window1.xaml", RichTextBoxStreamType.PlainText);

            //check if you can open the solution you want
            try
            {
                // Failure to open the solution is reported with instructions to open it by hand;
                // the files stay generated.
                dte.Solution.Open(@"C:\db2XamlHelperSample\IBMWPFSampleApp.sln");
            }
            catch (Exception exc)
            {
                MessageBox.Show(@"XAML helper code is generated in C:\db2XamlHelperSample but " + exc.Message + "\r\n" + "Please load C:\\db2XamlHelperSample\\IBMWPFSampleApp.sln in Visual Studio 2008", "XAML Code Generation Information");
            }

            try
            {
                // Opens the dataset schema in its designer and runs the custom tool to regenerate
                // its code; any error here is ignored.
                dte.ItemOperations.OpenFile(@"C:\db2XamlHelperSample\IBMwpfddatabinding\SampleDataSet.xsd", EnvDTE.Constants.vsViewKindDesigner);
                dte.ExecuteCommand("Project.RunCustomTool", "");
            }
            catch { }

        }
        /// <summary>
        /// This is the operation to perform when user clicks on the table New Index with Wizard method/object/prop.
        /// The parameters are used to identify
        /// the action.
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">the name of the node(like table/SP)</param>
        /// <param name="uiHier">the reference back to the VS Data Explorer Hierarchy</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableNewIdx(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            try
            {
                // The index wizard gets the connection, table and schema; failures surface only as
                // a message box with the exception text.
                ExtensionUtil.createIndex_WithWizard(vsConn, nodeID, schemaName);
            }
            catch (Exception e)
            {
                MessageBox.Show("NewIndex with Wizard : Error launching index wizard. - " + e.Message);
            }
        }

        /// <summary>
        /// The base features are registered first, and the table-specific features are then marked
        /// as supported on the same list.
        /// </summary>
        public override void SignUpFeatureList()
        {
            // Transfer into the extended table object the supported functions
            base.SignUpFeatureList();

            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_Procedure, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_Function, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_CloneTable, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_NewTriggerWizard, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_NewIndexWizard, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_AddAsWebService, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_NewXaml, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_UpdateTableWizard, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_OpenUpdateTableWizard, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_CreateDeployDWS, SupportEnum.SUPPORTED);
            base.ListOfFeatures.SetFeature(ModelFeature.ExtendedTable_AddAsIWS, SupportEnum.SUPPORTED);
        }

        #region Open Defn

        public bool Visible_TableOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Open-definition follows the shared TYPE rule.
            return IsTableVisible(hier, itemId);
        }
        /// <summary>
        /// This is the operation to perform when user clicks on the "open defn" method/object/prop
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">not used by this sample.</param>
        /// <param name="uiHier">not used by this sample.</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // The Data Extension uses UTF8 internally to facilitate unix compatibility among ohter things
            // GetXmlDbObjectDetailsDeep will return the xml to us, in UTF8, we can use it now
            string newConnName;
            // The corrected connection name is stored before the designer's hierarchy name is
            // built from it.
            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName))                    // fixing conn name in cache
                vsConn.DataConn.ConnectionName = newConnName;   // changing conn name in VSConnection Object
            VSTable provider = vsConn.TablesFolderProvider;
            string hierarchy;
            // The definition is read and parsed with SetXML, so the designer edits the existing
            // table.
            String specificDetails = provider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
            IBM.Data.Tools.BravoZa.Table table = new IBM.Data.Tools.BravoZa.Table();
            table.Parent = vsConn.DataConn;
            table.SetXML(specificDetails);
            // The designer is launched only when a connection name is available; otherwise the
            // command ends silently after reading the definition.
            if (vsConn != null && vsConn.DataConn != null && vsConn.DataConn.ConnectionName != null)
            {
                hierarchy = "";
                // Each part is added only when f.b accepts it, e.g. connection "DB", schema
                // "ADMIN" and table "EMP" give "DB.ADMIN.EMP".
                if (IBM.Data.Tools.db2vcxml.f.b(schemaName))
                {
                    hierarchy = vsConn.DataConn.ConnectionName + "." + schemaName + ".";
                }
                if (IBM.Data.Tools.db2vcxml.f.b(nodeID))
                {
                    hierarchy += nodeID;
                }
                // The shared counter makes each label differ, e.g. the third designer opened gets
                // "OPEN TABLE3".
                count++;
                object[] ucInfoArr2 = { "OPEN TABLE" + count, vsConn };
                String newXML = "";
                newXML = vsConn.GetXml();
                // OPEN mode, together with the designer id, connection XML and table object,
                // distinguishes this from the clone command's CREATE launch.
                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("660CCF19-FB6B-41ab-8EE3-65F76B3F31BF", hierarchy, table, newXML, ucInfoArr2, table.Name, IBMVSCodeGenerator.CodeGeneratorMode.OPEN);
                designer.DataViewHierarchy = hier;
            }
        }
        #endregion

        #region Clone Table

        public bool Visible_TableClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Clone follows the shared TYPE rule.
            return IsTableVisible(hier, itemId);
        }
        /// <summary>
        /// This is the operation to perform when user clicks on the "clone table" method/object/prop
        /// </summary>
        /// <param name="vsConn">the connection to use to connect to the database</param>
        /// <param name="nodeID">the name of the selected node</param>
        /// <param name="nodeName">not used by this sample.</param>
        /// <param name="uiHier">not used by this sample.</param>
        /// <param name="schemaName">the name of the schema that contains the node</param>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        public void Click_TableClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // The Data Extension uses UTF8 internally to facilitate unix compatibility among ohter things
            // GetXmlDbObjectDetailsDeep will return the xml to us, in UTF8, we can use it now
            string newConnName;
            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName))                    // fixing conn name in cache
                vsConn.DataConn.ConnectionName = newConnName;   // changing conn name in VSConnection Object
            VSTable provider = vsConn.TablesFolderProvider;
            string hierarchy;
            String specificDetails = provider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
            IBM.Data.Tools.BravoZa.Table table = new IBM.Data.Tools.BravoZa.Table();
            table.Parent = vsConn.DataConn;
            // CloneFromXML is used in place of SetXML, so the designer starts from a copy of the
            // definition rather than the existing table.
            table.CloneFromXML(specificDetails); // containment/hierarchy init
            if (vsConn != null)
            {
                if (vsConn.DataConn != null && vsConn.DataConn.ConnectionName != null)
                {
                    // For the OS390 platform the copied description is cleared; other platforms
                    // keep it.
                    if (vsConn.DataConn.DbPlatformName != null && vsConn.DataConn.DbPlatformName.ToUpper() == "OS390")
                    {
                        table.Description = "";
                    }
                    hierarchy = "";
                    if (IBM.Data.Tools.db2vcxml.f.b(schemaName))
                    {
                        hierarchy = vsConn.DataConn.ConnectionName + "." + schemaName + ".";
                    }
                    // The hierarchy name uses the cloned table's Name, not the selected nodeID, so
                    // it reflects whatever name the copy carries.
                    if (IBM.Data.Tools.db2vcxml.f.b(table.Name))
                    {
                        hierarchy += table.Name;
                    }
                    count++;
                    object[] ucInfoArr2 = { "OPEN TABLE" + count, vsConn };
                    String newXML = "";
                    newXML = vsConn.GetXml();
                    // CREATE mode launches the same designer as open-definition but for a new
                    // table built from the copy.
                    IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("660CCF19-FB6B-41ab-8EE3-65F76B3F31BF", hierarchy, table, newXML, ucInfoArr2, table.Name, IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
                    designer.DataViewHierarchy = hier;
                }
            }
        }
        #endregion

        /// <summary>
        /// Decides whether the table commands are shown for the selected node; a node
        /// whose TYPE property is "N" hides them.
        /// </summary>
        /// <param name="hier">the reference back to the VS Data Explorer commands</param>
        /// <param name="itemId">the item id mapping back to the actual DataViewHierarchy VS core code</param>
        private bool IsTableVisible(DataViewHierarchyAccessor hier, int itemId)
        {
            // Defaults to visible; only an explicit TYPE of "N" hides the command.
            bool visible = true;
            object type = hier.GetObjectProperty(itemId, "TYPE");
            // A node without a TYPE property keeps its table commands.
            if (type == null)
                return visible;
            // A TYPE value that is not a string makes this cast throw.
            string typeName = (string)type;
            // The comparison trims and ignores case, so " n " hides the command while an empty
            // string keeps it.
            if (typeName != null && typeName.Length != 0 && string.Compare(typeName.Trim(), "N", true) == 0)
            {
                visible = false;
            }
            return visible;
        }

        public void Click_TableDWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemID)
        {
            try
            {
                // Code added for adding connection name in cache for console tool changes
                string newConnName;
                // As in the other designers, the corrected connection name is stored before
                // anything uses it.
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName))                    // fixing conn name in cache
                    vsConn.DataConn.ConnectionName = newConnName;   // changing conn name in VSConnection Object

                // create ds class and set parent property
                DWS dwsObj = new DWS(vsConn.DataConn);
                dwsObj.Parent = vsConn.DataConn;
                // Shares the static counter with the definition designers, so default names and
                // document names keep rising across all of them.
                count++;

                // A null name tells the designer to create a new web service rather than edit one.
                string wsName = null; // create new webservice
                string strOutputXml = "";
                strOutputXml = vsConn.GetXml();

                // Set Web Service Name
                string defaultName = CNLS.loadString("DEFAULT_WEBSVCE_NAME") + count.ToString();

                // launch designer
                object[] ucArray = new object[8];
                ucArray[0] = wsName;
                ucArray[1] = null;

                ucArray[2] = defaultName;
                ucArray[3] = nodeName;
                ucArray[4] = schemaName;
                ucArray[5] = nodeID;

                // The document name joins a fixed label, the node name and the counter, so
                // repeated launches do not collide.
                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC", ("Data Web Service Designer" + nodeName + count), dwsObj, strOutputXml, ucArray, defaultName, IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
                designer.DataViewHierarchy = hier;
            }

            catch (Exception ex)
            {
                // Launch errors are shown in a message box and do not stop the method.
                MessageBox.Show("Click_CreateDeployDWS : Error launching data web services designer. - " + ex.Message);
            }

            // Runs after the designer launch, so it cannot prevent it.
            if (vsConn == null || nodeID == null || nodeID.Length == 0)
            {
                // This indicates a design flaw, such as trying to launch a designer that doesn't exist
                throw new ArgumentException("Click_Table_Add_As_Web_Service");
            }
        }
    
}
//end class Table

}
