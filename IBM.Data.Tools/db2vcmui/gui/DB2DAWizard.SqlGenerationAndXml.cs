/*
 * Finishes the DB2 data adapter wizard and moves its settings to and from an XML document rooted
 * at DATA_ADAPTER. WrapUpAndTakeCareOfTheComponentTray checks table mappings, the parser state and
 * command parameters. It drops the insert, update and delete commands whose check boxes are
 * cleared, then hands the adapter and its commands to the code bridge, and m_ItsOkToClose records
 * whether the wizard may close. GetXML writes the wizard state in the same element layout that
 * setTheDAFromXML reads back. setTheDAFromXML also keeps the parsed document in m_DAXMLDoc, which
 * GenerateTheTableMappingFromXML and the wrap-up later use. The auto-generate buttons build a
 * separate adapter over the select text so a DB2CommandBuilder can derive the other three
 * commands.
 */
namespace IBM.Data.Tools.db2vcmui.gui
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using ActiproSoftware.Wizard;
    using IBM.Data.DB2;
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.db2vcmui.nongui;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.db2vutlx;
    using IBM.Data.Tools.Utilities.Common;
    public partial class DB2DAWizard : ActiproSoftware.Wizard.WizardDialogForm
    {
        /// <summary>
        /// Returns true only when every check passes and the four commands have been moved onto
        /// m_db2DataDataAdapter; each false return leaves the wizard open for correction.
        /// genTableMapping asks for mappings to be validated, useTheXMLName takes the tray variable
        /// name from the loaded document, and a null errMsgForNoTblMapping lets a non-procedure
        /// select continue without mappings.
        /// </summary>
        public bool WrapUpAndTakeCareOfTheComponentTray(IBMVSCodeBridge vsCodeBridge, bool genTableMapping, 
                                                            bool useTheXMLName, string errMsgForNoTblMapping)
        {
            try
            {
                // Table mappings were not requested, so a stored procedure is switched onto the
                // requested path, and a text command with no mappings is rejected only when the
                // caller supplied a message for that case.
                if (!genTableMapping)
                {
                    // Table Mapping was not gnerated at this point
                    if (DB2SelectCommand.CommandType.Equals(CommandType.StoredProcedure))
                    {
                        genTableMapping = true; // No point in confusing developer at this point because the
                                                // SP does not return standard Result Sets
                    }
                    else if (m_db2DataDataAdapter.TableMappings.Count == 0 ||
                        m_tableMappingXML == null || m_tableMappingXML.Trim().Length == 0)
                    {
                        // With a null message the missing mappings are tolerated, and control
                        // reaches the createTheTableMapping call in the outer else branch.
                        if (errMsgForNoTblMapping != null)
                        {
                            MessageBox.Show(this, errMsgForNoTblMapping,
                                            CNLS.loadString("DISCOVER_WIPING_TITLE"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            m_ItsOkToClose = false;
                            return false;
                        }
                    }
                }
                if (genTableMapping)
                {
                   
                    // For a stored procedure, mappings come from the loaded DATA_ADAPTER document
                    // when m_xml is set; otherwise mappings and their XML must already exist,
                    // because no shape is derived from the procedure here.
                    if (DB2SelectCommand.CommandType.Equals(CommandType.StoredProcedure))
                    {
                        //
                        // Stored Procedure call
                        //
                        if (m_xml != null)
                        {
                            // GenerateTheTableMappingFromXML clears the adapter's mappings first,
                            // so a zero result means the document held no table map with at least
                            // one column map, and the adapter is left with none.
                            if (GenerateTheTableMappingFromXML(m_db2DataDataAdapter,m_DAXMLDoc) == 0)
                            {
                                MessageBox.Show(this, CNLS.loadString("DISCOVER_DO_TABLE_MAPPING"),
                                                CNLS.loadString("DISCOVER_WIPING_TITLE"),
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                m_ItsOkToClose = false;
                                return false;
                            }
                        }
                        else if (m_db2DataDataAdapter.TableMappings.Count == 0 ||
                                 m_tableMappingXML == null || m_tableMappingXML.Trim().Length == 0)
                        {
                            MessageBox.Show(this, CNLS.loadString("DISCOVER_DO_TABLE_MAPPING"),
                                                 CNLS.loadString("DISCOVER_WIPING_TITLE"),
                                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                            m_ItsOkToClose = false;
                            return false;
                        }  
                    }
                    else
                        m_db2DataDataAdapter.SelectShape = createTheTableMapping();
                }
                else
                    m_db2DataDataAdapter.SelectShape = createTheTableMapping();


                // A parser error resets the state so that the select text is parsed again and the
                // mappings are rebuilt on the next attempt: the select is marked dirty, the
                // mappings and their XML are discarded, and the method returns false without
                // showing a message.
                if (m_db2SQLParserAnalyzer.LastError != null)
                {
                    m_db2SQLParserAnalyzer.LastError = null;
                    m_SelectDirty = true;
                    SelectCommandTextWidget.Manager.DirtyFlag = true;  // To force the regenration of the MetaData
                    m_dontCreateTheTableMapping = false;
                    m_ItsOkToClose = false;
                    m_db2DataDataAdapter.TableMappings.Clear();
                    m_tableMappingXML = null;
                    return false;
                    
                }
                // Clearing a command here means the finalize steps below skip it, tfansferTheData
                // receives null for it, and GetXML later writes its element empty.
                if (!GenInsertCheckBox.Checked)
                    m_db2InsertCommand = null;
                if (!GenUpdateCheckBox.Checked)
                    m_db2UpdateCommand = null;
                if (!GenDeleteCheckBox.Checked)
                    m_db2DeleteCommand = null;

                // The widgets' dirty flags are taken from the wizard's own per-command fields
                // before finalizing, so each widget knows whether its text changed since the last
                // time it was processed.
                SelectCommandTextWidget.Manager.DirtyFlag = m_SelectDirty;                
                InsertCommandTextWidget.Manager.DirtyFlag = m_InsertDirty;
                UpdateCommandTextWidget.Manager.DirtyFlag = m_UpdateDirty;
                DeleteCommandTextWidget.Manager.DirtyFlag = m_DeleteDirty;

                bool paramsMatch;
                // The select command is always finalized; paramsMatch false means its parameter
                // list does not fit the statement, and the close is refused.
                DB2SelectCommand = SelectCommandTextWidget.FinalizeTheDB2Command(out paramsMatch);
                if (!paramsMatch)
                {                    
                    MessageBox.Show(this, CNLS.loadString("NMP_PARAM_NOT_ENOUGH"), 
                                          CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"), 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_ItsOkToClose = false;
                    return false;
                }

                // Only commands still present are finalized. ReplaceTheColonParamsWithQMark runs
                // only after the parameter check succeeds for that command.
                if (DB2InsertCommand != null)
                {
                    DB2InsertCommand = InsertCommandTextWidget.FinalizeTheDB2Command(out paramsMatch);
                    if (!paramsMatch)
                    {
                        MessageBox.Show(this, CNLS.loadString("NMP_PARAM_NOT_ENOUGH"), 
                                        CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"), 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_ItsOkToClose = false;
                        return false;
                    }
                    InsertCommandTextWidget.ReplaceTheColonParamsWithQMark();
                }
                if (DB2UpdateCommand != null)
                {
                    DB2UpdateCommand = UpdateCommandTextWidget.FinalizeTheDB2Command(out paramsMatch);
                    if (!paramsMatch)
                    {
                        MessageBox.Show(this, CNLS.loadString("NMP_PARAM_NOT_ENOUGH"), 
                                        CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"), 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_ItsOkToClose = false;
                        return false;
                    }
                    UpdateCommandTextWidget.ReplaceTheColonParamsWithQMark();
                }
                if (DB2DeleteCommand != null)
                {
                    DB2DeleteCommand = DeleteCommandTextWidget.FinalizeTheDB2Command(out paramsMatch);
                    if (!paramsMatch)
                    {
                        MessageBox.Show(this, CNLS.loadString("NMP_PARAM_NOT_ENOUGH"), 
                                        CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"), 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    DeleteCommandTextWidget.ReplaceTheColonParamsWithQMark();
                }
                // The select widget's replacement is done last, once every other command has
                // passed its parameter check.
                SelectCommandTextWidget.ReplaceTheColonParamsWithQMark();


                // Time to wrap up everything...
                DB2Connection conn = null;
                // With a bridge, the connection it returns replaces m_db2Connection; otherwise the
                // current connection stays, and _setTheCommandsConnectionObject is called in both
                // cases.
                if (vsCodeBridge != null)
                    conn = addConnectionToTheCodeGenModel(vsCodeBridge);
                if (conn != null)
                    m_db2Connection = conn;
                _setTheCommandsConnectionObject();

                // The adapter is registered as a service only for the duration of the transfer
                // below, and the finally block removes it again, even if adding to the tray or
                // transferring throws.
                if (!m_dontPersistAsObject)
                {
                    if (vsCodeBridge != null)
                        vsCodeBridge.AddService(typeof(DB2DataAdapter), m_db2DataDataAdapter);
                }
                
                try
                {

                    if (!m_dontPersistAsObject)
                    {
                        if (vsCodeBridge != null)
                        {
                            // With useTheXMLName, the tray variable name comes from DA_NAME in the
                            // loaded document; when no name is found, the default adapter name is
                            // used and designTime is passed as false.
                            if (!useTheXMLName)
                                vsCodeBridge.AddToTheComponentTray(m_db2DataDataAdapter);
                            else
                            {
                                // Use the var name in the XML
                                string varName = null;
                                bool designTime = true;
                                if (m_DAXMLDoc != null)
                                {
                                    XmlNode topNode = m_DAXMLDoc.SelectSingleNode("/DATA_ADAPTER");
                                    varName = Utilities.GetChildNodeToString(topNode, "DA_NAME");
                                }
                                if (varName == null)
                                {
                                    varName = IBMDB2CodeGenCore.DEFAULT_DATAADAPTER_VAR_NAME;
                                    designTime = false;
                                }
                                vsCodeBridge.AddToTheComponentTray(m_db2DataDataAdapter, varName, designTime);
                            }
                        }
                    }
                    // Each call receives the adapter's current command, the wizard's finished
                    // command, the bridge and a default variable name, and its result replaces
                    // that command on the adapter; commands dropped above are passed as null.
                    m_db2DataDataAdapter.SelectCommand = tfansferTheData(m_db2DataDataAdapter.SelectCommand, DB2SelectCommand,
                                                                         vsCodeBridge, IBMDB2CodeGenCore.DEFAULT_SELECT_VAR_NAME);
                    m_db2DataDataAdapter.UpdateCommand = tfansferTheData(m_db2DataDataAdapter.UpdateCommand, DB2UpdateCommand,
                                                                         vsCodeBridge, IBMDB2CodeGenCore.DEFAULT_UPDATE_VAR_NAME);
                    m_db2DataDataAdapter.DeleteCommand = tfansferTheData(m_db2DataDataAdapter.DeleteCommand, DB2DeleteCommand,
                                                                         vsCodeBridge, IBMDB2CodeGenCore.DEFAULT_DELETE_VAR_NAME);
                    m_db2DataDataAdapter.InsertCommand = tfansferTheData(m_db2DataDataAdapter.InsertCommand, DB2InsertCommand,
                                                                         vsCodeBridge, IBMDB2CodeGenCore.DEFAULT_INSERT_VAR_NAME); 

                    // Whatever createTheTableMapping assigned earlier in this method, the select
                    // shape ends up as m_tableMappingXML.
                    m_db2DataDataAdapter.SelectShape = m_tableMappingXML;
                }
                finally
                {
                    if (!m_dontPersistAsObject)
                    {
                        if (vsCodeBridge != null)
                            vsCodeBridge.RemoveService(typeof(DB2DataAdapter));
                    }
                }
                // Reached only when no check failed and the transfer did not throw.
                m_ItsOkToClose = true;


                // The parser's connection is closed only on this successful path; the early
                // returns leave it as it was.
                m_db2SQLParserAnalyzer.CloseTheConnection();


                // For a stored procedure, the DA_NUM_RESULT_SETS value inside the shape is
                // refreshed from the final mapping count.
                if (m_db2DataDataAdapter.SelectCommand.CommandType.Equals(CommandType.StoredProcedure))
                    m_db2DataDataAdapter.SelectShape = upDateTheNumResultSets(m_db2DataDataAdapter.SelectShape);
                return true;
            }
            catch (Exception e)
            {
                // Any exception, including one from the transfer after the finally block has run,
                // is shown by its message and keeps the wizard open.
                MessageBox.Show(e.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
                m_ItsOkToClose = false;
                return false;
            }
        }
        /// <summary>
        /// Writes the stored table-mapping XML raw into the writer, first stripping a leading XML
        /// declaration so the fragment can sit inside DATA_ADAPTER. For example, "&lt;?xml
        /// version="1.0"?&gt;&lt;DA_TABLE_MAPPING_LIST&gt;…" is stored back as
        /// "&lt;DA_TABLE_MAPPING_LIST&gt;…". Nothing is written when the field is null.
        /// </summary>
        private void tableMappingToXML(XmlTextWriter writer)
        {
            if (m_tableMappingXML != null)
            {
                string xml_w = m_tableMappingXML.Trim();
                if (xml_w.StartsWith("<?"))
                {
                    // The declaration ends at the first ">". When no ">" is found, the text is
                    // written unchanged; when the text does not start with "<?", the untrimmed
                    // field is written.
                    int idxRight = xml_w.IndexOf(">");
                    if (idxRight != -1)
                    {
                        xml_w = xml_w.Substring(idxRight + 1);
                        m_tableMappingXML = xml_w;
                    }
                }
                writer.WriteRaw(m_tableMappingXML);
            }

        }
        /// <summary>
        /// The Next button stays disabled while the alias is null, empty or only whitespace.
        /// </summary>
        private void On_DBAliasTextChanged(object sender, String dbAliasText)
        {
            if (dbAliasText == null || dbAliasText.Trim().Length == 0)
            {
                this.Wizard.NextButtonEnabled = false;
                return;
            }
            this.Wizard.NextButtonEnabled = true;
        }
        private void GenInsertCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void GenUpdateCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void GenDeleteCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Builds a separate adapter over the current select text and m_db2Connection and wraps it
        /// in a new m_db2CommandBuilder. The builder is set to null first, so a failed call leaves
        /// no builder from an earlier select. Returns false after showing a message when there is
        /// no connection or an exception occurs.
        /// </summary>
        private bool generateSQLFromSelectStatement()
        {
            try
            {
                m_db2CommandBuilder = null;
                // From the ADP docs, when the select statement is only a simple table name, then it actually will prevent
                // the CommandBuilder from automatically deriving the insert, update, and delete commands.
                // For that reasons, we apply our assumption here: the select statement must be a full SELECT statement so not
                // the simple table name...
                if (m_db2Connection == null || m_db2Connection.ConnectionString == null)
                {
                    MessageBox.Show(CNLS.loadString("NMP_DAWIZARD_NO_GEN_SQLSTMNT"), CNLS.loadString("NMP_DAWIZARD_NO_AUTO_GEN"));
                    return false;

                }
                // This adapter is held only by the builder; the wizard's own adapter is not
                // touched.
                IBM.Data.DB2.DB2DataAdapter da = new DB2DataAdapter();
                da.SelectCommand = new DB2Command(DB2SelectCommand.CommandText, m_db2Connection);
                // create the DB2CommandBuilder object, which is not exposed back to anyone else
                m_db2CommandBuilder = new DB2CommandBuilder(da);
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
                return false;
            }            
        }
        /// <summary>
        /// Fills the insert widget from the builder's derived command. The wait cursor is restored
        /// on each path, and when the builder returns null the widget is left as it was.
        /// </summary>
        private void InsertAutoGenerateBtn_Click(object sender, EventArgs e)
        {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            if (!generateSQLFromSelectStatement())
            {
               Cursor.Current = cursor;
               return;
            }
            try
            {
                IBM.Data.DB2.DB2Command insertCommand = m_db2CommandBuilder.GetInsertCommand();
                if (insertCommand != null)
                {
                    InsertCommandTextWidget.Manager.AssignTheDB2CommandProperty(insertCommand);
                    InsertCommandTextWidget.Manager.AssignTheParameters(insertCommand);
                }
                Cursor.Current = cursor;
            }
            catch (Exception ef)
            {
                Cursor.Current = cursor;
                MessageBox.Show(ef.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }
        /// <summary>
        /// Same flow as the insert button, using the builder's derived update command for the
        /// update widget.
        /// </summary>
        private void UpdateAutoGenerateBtn_Click(object sender, EventArgs e)
        {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            if (!generateSQLFromSelectStatement())
            {
                Cursor.Current = cursor;
                return;
            }
            try
            {
                IBM.Data.DB2.DB2Command updateCommand = m_db2CommandBuilder.GetUpdateCommand();
                if (updateCommand != null)
                {
                    UpdateCommandTextWidget.Manager.AssignTheDB2CommandProperty(updateCommand);
                    UpdateCommandTextWidget.Manager.AssignTheParameters(updateCommand);

                }
                Cursor.Current = cursor;
            }
            catch (Exception ef)
            {
                Cursor.Current = cursor;
                MessageBox.Show(ef.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }
        /// <summary>
        /// Same flow as the insert button, using the builder's derived delete command for the
        /// delete widget.
        /// </summary>
        private void DeleteAutoGenerateBtn_Click(object sender, EventArgs e)
        {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            if (!generateSQLFromSelectStatement())
            {
                Cursor.Current = cursor;
                return;
            }
            try
            {
                IBM.Data.DB2.DB2Command deleteCommand = m_db2CommandBuilder.GetDeleteCommand();
                if (deleteCommand != null)
                {
                    DeleteCommandTextWidget.Manager.AssignTheDB2CommandProperty(deleteCommand);
                    DeleteCommandTextWidget.Manager.AssignTheParameters(deleteCommand);
                }
                Cursor.Current = cursor;
            }
            catch (Exception ef)
            {
                Cursor.Current = cursor;
                MessageBox.Show(ef.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }
        /// <summary>
        /// Advances the step counter shown in page titles. When the connection string of the chosen
        /// connection differs from m_connStr, the select widget is reset so that stale SQL or a
        /// procedure from the previous database is not kept.
        /// </summary>
        private void SQLOptionPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            WizardPageStepNumber = WizardPageStepNumber + 1;
            // The connection string of the chosen connection (its DBCONNSTRING, or CONNSTRING in the
            // connection element the connection page keeps) tells whether the database changed.
            string dbName = DB2SQLParserAnalyzer.ConnectionStringOfConnXML(m_db2SQLParserAnalyzer.ConnXML);

            if (!dbName.Equals(m_connStr))
            {
                SelectCommandTextWidget.CommandTypeComboBox.SelectedIndex = 0;
                SelectCommandTextWidget.ibmvssqlEditor1.Text = "";
                SelectCommandTextWidget.cmdProcTypeWidget1.CurrentSPObject = null;
                // mustInitialize asks the select widget to set itself up again for the new
                // connection, and m_connStr then holds the string used for the next comparison.
                SelectCommandTextWidget.mustInitialize = true;  
                m_connStr = dbName;
            }
        }
        /// <summary>
        /// When no connection name exists yet, one is generated together with a connection string
        /// before the SQL page is used. The title bar then shows the current step number through a
        /// localized format string.
        /// </summary>
        private void SQLOptionPage_Enter(object sender, EventArgs e)
        {
            if (m_DB2ConnectionWidget.ConnectionName == null || m_DB2ConnectionWidget.ConnectionName.Trim().Length == 0)
            {
                m_DB2ConnectionWidget.ConnectionName = m_DB2ConnectionWidget.GenerateTheConnectionName();
                m_DB2ConnectionWidget.ConnectionString = m_DB2ConnectionWidget.ComposeTheConnectionString();
                m_DB2ConnectionWidget.DB2ConnectionInstance.ConnectionString = m_DB2ConnectionWidget.ConnectionString;
                m_DB2ConnectionWidget.DB2ConnectionInstance.HidePassword();
            }
            Wizard.FormAcceptButton = WizardAcceptButtonDefault.CustomAccept;
            string[] tArgs = new string[] { this.WizardPageStepNumber.ToString() };
            this.SQLOptionPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR",tArgs);
        }
        /// <summary>
        /// Next is enabled only once the connection widget holds a non-blank connection name.
        /// </summary>
        private void ConnectionPage_Enter(object sender, EventArgs e)
        {

            string tempConName = m_DB2ConnectionWidget.ConnectionName;
            if (tempConName == null || tempConName.Trim().Length == 0)
            {
                this.Wizard.NextButtonEnabled = false;
                return;
            }
            this.Wizard.NextButtonEnabled = true;
        }
        /// <summary>
        /// Serializes the wizard state in the order DA_NAME, the connection XML, DA_SKIP_CONN_PAGE,
        /// the three generate flags, the four statement elements and the table-mapping list. The
        /// flags are written as bool.ToString() values such as "True", which getTheBooleanproperty
        /// reads back without regard to case.
        /// </summary>
        public string GetXML()
        {
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            xmlWriter.WriteRaw(_CNLS.GetXMLProLogEncoding());
            xmlWriter.WriteStartElement("DATA_ADAPTER");
            // DA_NAME is written empty when the adapter has no designer site.
            if (m_db2DataDataAdapter.Site != null)
                xmlWriter.WriteElementString("DA_NAME", m_db2DataDataAdapter.Site.Name);
            else
                xmlWriter.WriteElementString("DA_NAME", String.Empty);
            // Connection Section 
            xmlWriter.WriteRaw(m_DB2ConnectionWidget.ComposeTheConXMLString());

            // options
            xmlWriter.WriteElementString("DA_SKIP_CONN_PAGE", m_skipConnPage.ToString());

            // auto gen
            xmlWriter.WriteElementString("DA_GEN_INSERT_STMNT", GenInsertCheckBox.Checked.ToString());
            xmlWriter.WriteElementString("DA_GEN_UPDATE_STMNT", GenUpdateCheckBox.Checked.ToString());
            xmlWriter.WriteElementString("DA_GEN_DELETE_STMNT", GenDeleteCheckBox.Checked.ToString());

            
            // The 4 SQL Statements
            xmlWriter.WriteStartElement("DA_SELECT_STMNT");
            SelectCommandTextWidget.GetXML(xmlWriter);
            xmlWriter.WriteEndElement();

            // The insert, update and delete elements are always written; they stay empty when the
            // corresponding command was dropped, so the reader always finds all four.
            xmlWriter.WriteStartElement("DA_INSERT_STMNT");
            if (m_db2InsertCommand != null)            
                InsertCommandTextWidget.GetXML(xmlWriter);           
            xmlWriter.WriteEndElement();
            
            xmlWriter.WriteStartElement("DA_UPDATE_STMNT");
            if (m_db2UpdateCommand != null)            
                UpdateCommandTextWidget.GetXML(xmlWriter);     
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("DA_DELETE_STMNT");
            if (m_db2DeleteCommand != null)
                DeleteCommandTextWidget.GetXML(xmlWriter);
            xmlWriter.WriteEndElement();

            // The mapping list becomes the last child of DATA_ADAPTER, where setTheDAFromXML looks
            // for DA_TABLE_MAPPING_LIST.
            tableMappingToXML(xmlWriter);

            xmlWriter.WriteEndElement();
            string ret_xml = sb.ToString();
            xmlWriter.Close();
            return ret_xml;            
        }
        /// <summary>
        /// A missing value reads as false. Otherwise the trimmed text must equal "true" in any
        /// case; for example, " True " gives true and "yes" gives false.
        /// </summary>
        private bool getTheBooleanproperty(XmlNode topNode, string xpath)
        {
            string val = Utilities.GetChildNodeToString(topNode, xpath);
            if (val == null)
                return false;
            return val.Trim().ToLowerInvariant().Equals("true");
        }

        /// <summary>
        /// Rebuilds the adapter's table mappings from DA_TABLE_MAPPING_LIST/DA_TABLE_MAP and
        /// returns how many were added. For example, two DA_TABLE_MAP entries of which only one has
        /// DA_COLUMN_MAP children give 1. The adapter's mappings are cleared first, so a return of
        /// 0 leaves it with none.
        /// </summary>
        public static int GenerateTheTableMappingFromXML(DB2DataAdapter da, XmlDocument doc)
        {
            da.TableMappings.Clear();
            XmlNode topNode = doc.SelectSingleNode("/DATA_ADAPTER");


            XmlNode tblMappingListNode = topNode.SelectSingleNode("DA_TABLE_MAPPING_LIST");
            if (tblMappingListNode == null)
                return 0;
            XmlNodeList tblMapping = tblMappingListNode.SelectNodes("DA_TABLE_MAP");
            if (tblMapping == null || tblMapping.Count == 0)
                return 0;
            // The array is sized for every table map, but skipped entries never fill a slot, so it
            // can end with null slots that the second pass drops.
            DataTableMapping[] dataTableMapping = new DataTableMapping[tblMapping.Count];

            int dataTableMappingCount = 0;
            foreach(XmlNode child in tblMapping)
            {
                XmlNode colMappingListNode = child.SelectSingleNode("DA_COLUMN_MAPPING_LIST");
                if (colMappingListNode == null)
                    continue;
                XmlNodeList colMap = colMappingListNode.SelectNodes("DA_COLUMN_MAP");
                if (colMap == null || colMap.Count == 0)
                    continue;
                DataColumnMapping[] dataColMapping = new DataColumnMapping[colMap.Count];    
                int dataColMappingCount = 0;
                foreach (XmlNode child_child in colMap)
                {
                    string srcColName = Utilities.GetChildNodeToString(child_child, "SOURCE_COL_NAME");
                    string outDSColName = Utilities.GetChildNodeToString(child_child, "DATASET_COL_NAME");
                    // A missing dataset name falls back to the source name. For example, a map
                    // with only SOURCE_COL_NAME EMPNO maps EMPNO to EMPNO; table names are handled
                    // the same way below.
                    if (outDSColName == null)
                        outDSColName = srcColName;
                    dataColMapping[dataColMappingCount++] = new DataColumnMapping(srcColName, outDSColName);
                }
                string srcTblName = Utilities.GetChildNodeToString(child, "SOURCE_TBL_NAME");
                string outDSTblName = Utilities.GetChildNodeToString(child, "DATASET_TBL_NAME");
                if (outDSTblName == null)
                    outDSTblName = srcTblName;
                dataTableMapping[dataTableMappingCount++] = new DataTableMapping(srcTblName, outDSTblName, dataColMapping);
                
            }
            if (dataTableMappingCount == 0)
                return dataTableMappingCount;
            // The counter is reused to count only the mappings actually added to the adapter.
            dataTableMappingCount = 0;
            // clear up the zero col mapping ones
            foreach (DataTableMapping map in dataTableMapping)
            {
                if (map != null && map.ColumnMappings != null && map.ColumnMappings.Count != 0)
                {
                    dataTableMappingCount++;
                    da.TableMappings.Add(map);
                }
            }
            return dataTableMappingCount;
        }
        /// <summary>
        /// Holds the parsed DATA_ADAPTER document; setTheDAFromXML replaces it, and the wrap-up
        /// reads DA_NAME and the mappings from it.
        /// </summary>
        public XmlDocument DAConfigXMLDocument
        {
            get { return m_DAXMLDoc; }
            set { m_DAXMLDoc = value; }
        }
        /// <summary>
        /// Loads a DATA_ADAPTER document into the wizard and onto da: the connection XML, the
        /// connection name, the skip flag, the generate flags, the four commands and the
        /// table-mapping list. The parsed document is kept in m_DAXMLDoc for later use.
        /// </summary>
        private void setTheDAFromXML(DB2DataAdapter da, string xml)
        {        
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);

            // Create the Doc that will be shared with the Skeleton and the Wizard
            m_DAXMLDoc = new XmlDocument();
            // With a null resolver, loading does not fetch external DTDs or entities referenced by
            // the text.
            m_DAXMLDoc.XmlResolver = null;
            m_DAXMLDoc.LoadXml(xml);
            XmlNode topNode = m_DAXMLDoc.SelectSingleNode("/DATA_ADAPTER");

            XmlNode child  = topNode.SelectSingleNode("DATACONNECTION");
            // Only the DATACONNECTION element is serialized into the string builder, so connStrXML
            // holds just that element for the connection widget.
            child.WriteTo(xmlWriter);
            string connStrXML = sb.ToString();
            m_DB2ConnectionWidget.ConnectionStringXML = connStrXML;
            
            // A name already held in m_dbConnName overrides the one parsed from the connection
            // XML; otherwise the wizard adopts the widget's name.
            if (m_dbConnName == null || m_dbConnName.Trim().Length == 0) // i.e. not set from the Code Gen Place Holder
                m_dbConnName = m_DB2ConnectionWidget.ConnectionName;
            else
                m_DB2ConnectionWidget.ConnectionName = m_dbConnName;
           
            m_skipConnPage = getTheBooleanproperty(topNode, "DA_SKIP_CONN_PAGE");

            GenInsertCheckBox.Checked = getTheBooleanproperty(topNode, "DA_GEN_INSERT_STMNT");
            GenUpdateCheckBox.Checked = getTheBooleanproperty(topNode, "DA_GEN_UPDATE_STMNT");
            GenDeleteCheckBox.Checked = getTheBooleanproperty(topNode, "DA_GEN_DELETE_STMNT");

            //
            // The SQL Commands
            //
            da.SelectCommand = setUpTheDB2Cmd(topNode, "DA_SELECT_STMNT",da.SelectCommand);
            // These calls follow the assignment of the connection XML above, and
            // constructTheDB2Command attaches each new command to the widget's
            // DB2ConnectionInstance. Each existing command on da is disposed and replaced.
            da.InsertCommand = setUpTheDB2Cmd(topNode, "DA_INSERT_STMNT",da.InsertCommand);
            da.UpdateCommand = setUpTheDB2Cmd(topNode, "DA_UPDATE_STMNT",da.UpdateCommand);
            da.DeleteCommand = setUpTheDB2Cmd(topNode, "DA_DELETE_STMNT",da.DeleteCommand);
            
            m_db2DataDataAdapter = da; // After setting the 4 commands, set the data adapter

            // Without a mapping list, the method returns leaving m_tableMappingXML,
            // m_numResultSets and the select shape unchanged.
            XmlNode tblMappingListNode = topNode.SelectSingleNode("DA_TABLE_MAPPING_LIST");
            if (tblMappingListNode == null)
                return;
            try
            {
                // A missing or unparsable count is ignored, and m_numResultSets keeps its previous
                // value.
                m_numResultSets = Int32.Parse(Utilities.GetChildNodeToInt(tblMappingListNode, "DA_NUM_RESULT_SETS"));
            }
            catch (Exception)
            { }
            // The whole list element is kept as text both in the field and in SelectShape, which
            // tableMappingToXML later writes back into GetXML's output.
            m_tableMappingXML = tblMappingListNode.OuterXml;
            m_db2DataDataAdapter.SelectShape = m_tableMappingXML;
        }       
        
        /// <summary>
        /// Returns null for a blank shape, and returns the shape unchanged when its root is not
        /// DA_TABLE_MAPPING_LIST or has no DA_NUM_RESULT_SETS child. Otherwise the count is set to
        /// the adapter's mapping count, for example 3 for three mappings, or to m_numResultSets
        /// when there are none, and the document is serialized again.
        /// </summary>
        private string upDateTheNumResultSets(string selectShape)
        {
            if (selectShape == null || selectShape.Trim().Length == 0)
                return null;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(selectShape);
            // Selected from the document node, this relative path matches only a root element with
            // that name.
            XmlNode topNode = doc.SelectSingleNode("DA_TABLE_MAPPING_LIST");
            if (topNode == null)
                return selectShape;
            XmlNode childNode = topNode.SelectSingleNode("DA_NUM_RESULT_SETS");
            if (childNode == null)
                return selectShape;
            int num = 0;
            if (m_db2DataDataAdapter.TableMappings != null)
                num = m_db2DataDataAdapter.TableMappings.Count;
            if (num == 0)
                num = m_numResultSets;
            childNode.InnerText = num.ToString();

            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            doc.WriteTo(xmlWriter);
            selectShape = sb.ToString();
            xmlWriter.Close();

            return selectShape;
        }
        /// <summary>
        /// Builds the command described by the element at xpath; when that element is missing, an
        /// empty Text command bound to the current connection is returned instead, and the existing
        /// command is still disposed.
        /// </summary>
        private DB2Command setUpTheDB2Cmd(XmlNode topNode, string xpath, DB2Command existingCmd)
        {
            XmlNode cmdNode = topNode.SelectSingleNode(xpath);
            if (cmdNode != null)
            { 
                string cmdText = Utilities.GetChildNodeToString(cmdNode, "SQL_STMNT");
                string cmdType = Utilities.GetChildNodeToString(cmdNode, "COMMAND_TYPE");
                XmlNodeList paramNodes = cmdNode.SelectNodes("CMD_PARAMS/COLUMN");
                return constructTheDB2Command(cmdText,paramNodes,existingCmd,cmdType);
            }
            return constructTheDB2Command(null,null,existingCmd,null);
        }
        //
        // Sets all the values based on the given params
        //
        private DB2Command constructTheDB2Command(string cmdText, XmlNodeList paramNodes, DB2Command existingCommand, string cmdType)
        {
            // dispose the existing into the world...might as well save some memory for it if it is a big query
            if (existingCommand != null)
                existingCommand.Dispose();
            // A new command is always created. The type is StoredProcedure only when the text
            // matches "StoredProcedure" ignoring case and whitespace; a blank or any other value
            // gives Text.
            DB2Command cmd = new DB2Command();
            if (cmdType == null || cmdType.Trim().Length == 0)
                cmdType = CommandType.Text.ToString();

            if (cmdType.Trim().ToUpperInvariant().Equals(CommandType.StoredProcedure.ToString().ToUpperInvariant()))
                cmd.CommandType = CommandType.StoredProcedure;
            else
                cmd.CommandType = CommandType.Text;

            // The connection is attached before the emptiness checks, so even a command with no
            // text carries it.
            cmd.Connection = m_DB2ConnectionWidget.DB2ConnectionInstance;
            
            if (cmdText == null || cmdText.Trim().Length == 0)
                return cmd;
            cmd.CommandText = cmdText;
            
            if (paramNodes == null || paramNodes.Count == 0)
                return cmd;
            // Each CMD_PARAMS/COLUMN node is turned into a DB2Param and handed to
            // SetUpTheDB2Parameter, one call per node in document order.
            foreach (XmlNode child in paramNodes)
            {
                DB2Param param = DB2Param.ClassFactoryFromXML(child);
                DB2ParameterWidget.SetUpTheDB2Parameter(cmd, param);
            }

            return cmd;
        }
    } // end of class
} // end of namespace
