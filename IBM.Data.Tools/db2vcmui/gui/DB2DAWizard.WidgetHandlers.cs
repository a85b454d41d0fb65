/*
 * Event handlers for a wizard that configures a DB2 data adapter from a connection and four
 * command text widgets: select, insert, update and delete. The connection page's Next handler
 * builds the connection XML and a parser analyzer, then hands both to all four widgets, so the
 * command pages depend on it having run. Each command keeps a dirty flag that its text-changed
 * handler sets; the lost-focus and parameter-dialog paths read it. Table mapping XML, held in
 * m_tableMappingXML, is derived from the select command or chosen in the mapping dialog. It is
 * parsed back into source columns and into the adapter's TableMappings.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.IO;
using System.Resources;
using ActiproSoftware.Wizard;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui;


namespace IBM.Data.Tools.db2vcmui.gui
{
    /// <summary>
    /// Summary description for DB2DAWizard.
    /// </summary>
    public partial class DB2DAWizard : WizardDialogForm
    {
        #region Widget Event Handlers
        // -------------------------------------------------------------------
        // widget event handers
        // -------------------------------------------------------------------

        // During the Connection Page's Next Button Click:
        // Compose the XML string from the server, database, userid and password
        // Connect to the database and save the connection object
        // Determine if this is a new connection object from the last connection,
        // if so create a new SQLParserAnalyzer with it.
        // Initialize the 3 remaining widgets with the Connection XML string, a null param widget
        // and the SQLParserAnalyzer.
        // Save the Connection objects and provide it to the 3 command widgets.
        private void SQLConnectionPage_NextButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            // The composed XML is stored back on the widget, so the comparison below and every
            // Init call use the same string.
            m_DB2ConnectionWidget.ConnectionStringXML = m_DB2ConnectionWidget.ComposeTheConXMLString();
            m_db2Connection = m_DB2ConnectionWidget.DB2ConnectionInstance;
            
            // A new analyzer is built only when there is none, it has no connection XML, or its
            // XML differs from the current one. Coming back to this page with unchanged connection
            // details keeps the analyzer and leaves the command widgets as they were. Changing
            // only the database, for example, gives a different XML string, so all four widgets
            // are initialized again.
            if ( m_db2SQLParserAnalyzer == null || m_db2SQLParserAnalyzer.ConnXML == null ||
               (!(m_db2SQLParserAnalyzer.ConnXML.Equals(m_DB2ConnectionWidget.ConnectionStringXML))))
            {
                m_db2SQLParserAnalyzer = new DB2SQLParserAnalyzer(m_DB2ConnectionWidget.ConnectionStringXML);
                if (this.m_tableMappingXML != null)
                {
                    // The table name is cut out by offset: it starts at the opening tag's index
                    // plus 18, that tag's length, and runs up to the closing tag. For
                    // "<DATASET_TBL_NAME>T1</DATASET_TBL_NAME>" at index 0 the start is 18, the
                    // closing tag is at 20, and the length is 2, which gives "T1".
                    if (this.m_tableMappingXML.IndexOf("<DATASET_TBL_NAME>") > -1)
                    {
                        m_db2SQLParserAnalyzer.m_datatsetTblName = m_tableMappingXML.Substring(m_tableMappingXML.IndexOf("<DATASET_TBL_NAME>") + 18, m_tableMappingXML.IndexOf("</DATASET_TBL_NAME>") - m_tableMappingXML.IndexOf("<DATASET_TBL_NAME>") - 18);
                    }
                    // Same extraction with 17, the length of "<DA_SELECT_STMNT>".
                    // SelectShapeGenerator writes the command type name into this element, so the
                    // value copied is a name such as "Text".
                    if (this.m_tableMappingXML.IndexOf("<DA_SELECT_STMNT>") > -1)
                    {
                        m_db2SQLParserAnalyzer.m_daSelectStmt = m_tableMappingXML.Substring(m_tableMappingXML.IndexOf("<DA_SELECT_STMNT>") + 17, m_tableMappingXML.IndexOf("</DA_SELECT_STMNT>") - m_tableMappingXML.IndexOf("<DA_SELECT_STMNT>") - 17);
                    }
                    // m_connStr is the connection string that DataMappingBtn_Click reads from
                    // accepted mapping XML; it is passed to the new analyzer.
                    m_db2SQLParserAnalyzer.m_connStr = m_connStr;
                }
                // Each widget gets the shared analyzer and the connection XML but no parameter
                // widget. A parameter widget is linked only while launchTheParameterWidget has its
                // dialog open.
                SelectCommandTextWidget.Init(DB2SelectCommand, m_DB2ConnectionWidget.ConnectionStringXML, null, m_db2SQLParserAnalyzer);
                
                InsertCommandTextWidget.Init(DB2InsertCommand, m_DB2ConnectionWidget.ConnectionStringXML, null, m_db2SQLParserAnalyzer);
                
                
                UpdateCommandTextWidget.Init(DB2UpdateCommand, m_DB2ConnectionWidget.ConnectionStringXML, null, m_db2SQLParserAnalyzer);
                
                DeleteCommandTextWidget.Init(DB2DeleteCommand, m_DB2ConnectionWidget.ConnectionStringXML, null, m_db2SQLParserAnalyzer);

                // These widgets hold the select command object current at this moment. Later
                // handlers reassign DB2SelectCommand from the select widget, so the field and
                // these references may point to different objects.
                InsertCommandTextWidget.SelectCmd = DB2SelectCommand;
                UpdateCommandTextWidget.SelectCmd = DB2SelectCommand;
                DeleteCommandTextWidget.SelectCmd = DB2SelectCommand;

            }

            // Runs on every Next, even when the analyzer is kept, so the commands always get the
            // connection just made.
            _setTheCommandsConnectionObject();

            // Setting e.Cancel after changing SelectedIndex cancels the wizard's own Next move, so
            // the jump to page index 2 takes effect.
            this.WizardPageStepNumber = 2;

            // continue at the "SQL Statement - Select" pagwe
            Wizard.SelectedIndex = 2;
            e.Cancel = true;
        }

        /// <summary>
        /// When m_skipConnPage is set, the wizard jumps from here straight to index 2.
        /// SQLConnectionPage_NextButtonClick then does not run, so the command widgets are not
        /// initialized by it on that path.
        /// </summary>
        private void startPage_NextButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            this.WizardPageStepNumber = 1;
            if (m_skipConnPage)
            {
                Wizard.SelectedIndex = 2;
                e.Cancel = true;
            }
        }


        /// <summary>
        /// This is the mirror of the skip in startPage_NextButtonClick: with the connection page
        /// skipped, Back returns straight to the first page.
        /// </summary>
        private void SQLOptionPage_BackButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            if (m_skipConnPage)
            {
                Wizard.SelectedIndex = 0;
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Invoked when the "clear" and "autogenerate" buttons should be modified.
        /// </summary>
        /// <param name="cmdType">the present command type</param>
        /// <param name="clrBtn">the clear btn</param>
        /// <param name="autoGenBtn">the autogen btn</param>
        private void takeCareOfTheCommandButtons(CommandType cmdType, Button clrBtn, Button autoGenBtn)
        {
            // Cases: for a Text command with a Text select, both buttons show; for a Text command
            // with a stored-procedure select, only Clear shows; for any other command type, both
            // are hidden. Auto-generate depends on DB2SelectCommand's type, not only on cmdType.
            if ( cmdType.Equals(CommandType.Text))
            {
                clrBtn.Visible = true;
                if (DB2SelectCommand.CommandType.Equals(CommandType.StoredProcedure))
                {
                    autoGenBtn.Visible = false;
                }
                else
                {
                    autoGenBtn.Visible = true;
                }
            }
            else
            {
                clrBtn.Visible = false;
                autoGenBtn.Visible = false;
            }
        }
        /// <summary>
        /// When Command type changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cmdType"></param>
        private void DeleteCommandTextWidget_OnCMDTypeChanged(object sender, CommandType cmdType)
        {
            // The command is re-read from the widget before the buttons are updated. Cached result
            // set objects are dropped and the manager is marked dirty, because the old shape
            // belongs to the previous command type.
            DB2DeleteCommand = DeleteCommandTextWidget.GetTheDB2Command();
            takeCareOfTheCommandButtons(cmdType, DeleteClearBtn, DeleteAutoGenerateBtn);
            DeleteCommandTextWidget.Manager.ResultSetObjects = null;
            DeleteCommandTextWidget.Manager.DirtyFlag = true;
        }

        /// <summary>
        /// When Command type changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cmdType"></param>
        private void UpdateCommandTextWidget_OnCMDTypeChanged(object sender, CommandType cmdType)
        {
            // Same steps as the delete handler, for the update command and its buttons.
            DB2UpdateCommand = UpdateCommandTextWidget.GetTheDB2Command();
            takeCareOfTheCommandButtons(cmdType, UpdateClearBtn, UpdateAutoGenerateBtn);
            UpdateCommandTextWidget.Manager.ResultSetObjects = null;
            UpdateCommandTextWidget.Manager.DirtyFlag = true;
        }

        /// <summary>
        /// When Command type changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cmdType"></param>
        private void InsertCommandTextWidget_OnCMDTypeChanged(object sender, CommandType cmdType)
        {
            // Same steps as the delete handler, for the insert command and its buttons.
            DB2InsertCommand = InsertCommandTextWidget.GetTheDB2Command();
            takeCareOfTheCommandButtons(cmdType, InsertClearBtn, InsertAutoGenerateBtn);
            InsertCommandTextWidget.Manager.ResultSetObjects = null;
            InsertCommandTextWidget.Manager.DirtyFlag = true;
        }

        /// <summary>
        /// Handles the Command Type Change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cmdType"></param>
        private void SelectCommandTextWidget_OnCMDTypeChanged(object sender, CommandType cmdType)
        {
            // The select page has no auto-generate button, so only Clear visibility follows the
            // command type.
            DB2SelectCommand = SelectCommandTextWidget.GetTheDB2Command();
            if (cmdType.Equals(CommandType.Text))
            {
                SelectClearBtn.Visible = true;
            }
            else
            {
                SelectClearBtn.Visible = false;
            }
            SelectCommandTextWidget.Manager.ResultSetObjects = null;
            SelectCommandTextWidget.Manager.DirtyFlag = true;
            // Order matters: m_dontCreateTheTableMapping must be cleared and the XML nulled before
            // createTheTableMapping. Otherwise that method would return the old XML. With null
            // XML, createTheTableMappingSortedList re-derives the mapping from the new command.
            m_selectMappingDirty = true;
            m_dontCreateTheTableMapping = false;
            m_tableMappingXML = null;
           // The adapter's mappings are emptied first, so none from the old select survive if
           // regeneration returns early.
           m_db2DataDataAdapter.TableMappings.Clear(); 
            m_tableMappingXML = this.createTheTableMapping();
        }
        /// <summary>
        /// Handles the event when the command textbox loses focus.
        /// </summary>
        private void SelectCommandTextWidget_OnDB2CommandLostFocus(object sender, string text, CommandType cmdType)
        {
            // m_previousSelectCommand records the text as it stands when focus leaves the select
            // box.
            DB2SelectCommand = SelectCommandTextWidget.GetTheDB2Command();
            m_previousSelectCommand = DB2SelectCommand.CommandText;
            // Widget result sets are dropped only if the text changed, so moving focus without
            // editing keeps them.
            if (this.m_SelectDirty)
            {
                SelectCommandTextWidget.ResultSetObjects = null;
            }
           
        }
        private void InsertCommandTextWidget_OnDB2CommandLostFocus(object sender, string text, CommandType cmdType)
        {
            // Same as the select lost-focus handler, without recording the previous text.
            DB2InsertCommand = InsertCommandTextWidget.GetTheDB2Command();
            if (this.m_InsertDirty)
            {
                InsertCommandTextWidget.ResultSetObjects = null;
            }
            
        }
        private void UpdateCommandTextWidget_OnDB2CommandLostFocus(object sender, string text, CommandType cmdType)
        {
            // Same as the select lost-focus handler, without recording the previous text.
            DB2UpdateCommand = UpdateCommandTextWidget.GetTheDB2Command();
            if (this.m_UpdateDirty)
            {
                UpdateCommandTextWidget.ResultSetObjects = null;
            }
           
        }
        private void DeleteCommandTextWidget_OnDB2CommandLostFocus(object sender, string text, CommandType cmdType)
        {
            // Same as the select lost-focus handler, without recording the previous text.
            DB2DeleteCommand = DeleteCommandTextWidget.GetTheDB2Command();
            if (this.m_DeleteDirty)
            {
                DeleteCommandTextWidget.ResultSetObjects = null;
            }
           
        }


        /// <summary>
        /// update the state 'm_dirty' if a command text widget changes
        /// </summary>
        /// <param name="sender">comamnd textwidget</param>
        /// <param name="text">text from command textwidget</param>
        /// <param name="cmdType">command type</param>
        private void SelectCommandTextWidget_OnDB2CommandTextChanged(object sender, string text
                                        , CommandType cmdType)
        {
            // Select edits also mark the mapping dirty, so the next mapping build re-parses the
            // statement instead of reusing the saved XML.
            this.m_SelectDirty = true;
            m_selectMappingDirty = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="text"></param>
        /// <param name="cmdType"></param>
        private void InsertCommandTextWidget_OnDB2CommandTextChanged(object sender, string text
                                                                , CommandType cmdType)
        {
            // Insert edits affect only their own parameters, not the table mapping.
            this.m_InsertDirty = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="text"></param>
        /// <param name="cmdType"></param>
        private void UpdateCommandTextWidget_OnDB2CommandTextChanged(object sender, string text
                                                                , CommandType cmdType)
        {
            // Update edits affect only their own parameters, not the table mapping.
            this.m_UpdateDirty = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="text"></param>
        /// <param name="cmdType"></param>
        private void DeleteCommandTextWidget_OnDB2CommandTextChanged(object sender, string text
                                                            , CommandType cmdType)
        {
            // Delete edits affect only their own parameters, not the table mapping.
            this.m_DeleteDirty = true;
        }

        private void SelParamBTN_Click(object sender, EventArgs e)
        {
            // launchTheParameterWidget can set the flag itself through ref. A false result, from a
            // parse error or a parameter count mismatch, also forces it true, so the next click
            // regenerates or rechecks the parameters.
            bool pAreOK = launchTheParameterWidget(DB2SelectCommand, SelectCommandTextWidget, ref m_SelectDirty);
            m_SelectDirty = m_SelectDirty || (!pAreOK);
        }

        private void InsertParamBTN_Click(object sender, EventArgs e)
        {
            // Same as SelParamBTN_Click, for the insert command.
            bool pAreOK = launchTheParameterWidget(DB2InsertCommand, InsertCommandTextWidget, ref m_InsertDirty);
            m_InsertDirty = m_InsertDirty || (!pAreOK);
        }

        private void UpdateParamBTN_Click(object sender, EventArgs e)
        {
            // Same as SelParamBTN_Click, for the update command.
            bool pAreOK = launchTheParameterWidget(DB2UpdateCommand, UpdateCommandTextWidget, ref m_UpdateDirty);
            m_UpdateDirty = m_UpdateDirty || (!pAreOK);
        }

        private void DeleteParamBTN_Click(object sender, EventArgs e)
        {
            // Same as SelParamBTN_Click, for the delete command.
            bool pAreOK = launchTheParameterWidget(DB2DeleteCommand, DeleteCommandTextWidget, ref m_DeleteDirty);
            m_DeleteDirty = m_DeleteDirty || (!pAreOK);
        }

        /// <summary>
        /// Columns from the saved mapping XML win. Only when that gives null or an empty list are
        /// the four widgets' lists merged, in the order select, insert, update, delete.
        /// </summary>
        private SortedList getTheListOfSourceColumns()
        {
            SortedList sourceColumns = GetTheSourceColumnsFromTableMapping();
            if (sourceColumns != null
                && sourceColumns.Count != 0
                )
            {
                return sourceColumns;
            }
            sourceColumns = this.SelectCommandTextWidget.GetTheListOfSourceColumns();
            SortedList tmp = this.InsertCommandTextWidget.GetTheListOfSourceColumns();
            sourceColumns = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.MergeTheSortedLists(sourceColumns, tmp);
            tmp = UpdateCommandTextWidget.GetTheListOfSourceColumns();
            sourceColumns = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.MergeTheSortedLists(sourceColumns, tmp);
            tmp = DeleteCommandTextWidget.GetTheListOfSourceColumns();
            sourceColumns = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.MergeTheSortedLists(sourceColumns, tmp);
            return sourceColumns;
        }

        /// <summary>
        /// Shows a modal parameter dialog for one command and writes accepted parameters back to
        /// the widget's manager. It returns false on a parser error or when the accepted count does
        /// not match the command's count. The widget is unlinked from the dialog on each of the
        /// three return paths.
        /// </summary>
        private bool launchTheParameterWidget(DB2Command cmd, CommandTextWIdget cWidget, ref bool dirtyFlag)
        {
            // create the param dialog box and open it
            if (m_pdlg != null)
            {
                // Only one parameter dialog is kept in m_pdlg; the previous one is disposed before
                // a new one is made.
                m_pdlg.Dispose();
            }
            m_pdlg = new DB2ParameterDlgWindow();

            // center this dlg window on its parent
            m_pdlg.StartPosition = FormStartPosition.CenterParent;
            m_pdlg.HideTheForm = false;

            // set the delegates
            cWidget.LinkWithTheParamWidget(m_pdlg.m_DB2ParameterWidget);
            m_pdlg.Command = cmd;
            bool resolutionOK = true;
            // Get a list of parameters that are in the guts of the manager
            if (cWidget.Manager.ListOfParameters.Count == 0)   // if its not there, generate them
            {
                if (dirtyFlag == true)
                {
                    cWidget.Manager.ListOfParameters = cWidget.Manager.GenerateTheParameters(true	// not dirty, documented	
                                                                        , false		// no quote hack in parser
                                                                        );
                    if (m_db2SQLParserAnalyzer.LastError != null) // this should take care of any parse problems
                    {
                        // The analyzer's error is cleared so it does not fail later calls, and the
                        // method returns before the dialog is shown.
                        m_db2SQLParserAnalyzer.LastError = null;
                        dirtyFlag = true;
                        cWidget.LinkWithTheParamWidget(null);
                        return false;
                    }
                }
            }
            // The column list is built after any parameter generation and offered to the parameter
            // widget, which receives it through SetupParamWidget.
            SortedList sourceColumns = getTheListOfSourceColumns();


            cWidget.SetupParamWidget(sourceColumns);
            m_pdlg.m_DB2ParameterWidget.Manager = cWidget.Manager;
            m_pdlg.m_DB2ParameterWidget.AutoReflectTheParameters(cWidget.Manager.ListOfParameters);
            m_pdlg.ShowDialog(this);
            // This count is read after the dialog closes but before the OK branch replaces the
            // list.
            int origParamCount = cWidget.Manager.ListOfParameters.Count;
            int noOfparamsInFnc = origParamCount;
            if (m_pdlg.DialogResult == DialogResult.OK)
            {
                cWidget.Manager.ListOfParameters = m_pdlg.m_DB2ParameterWidget.GetTheLatestParamList();
                if (cWidget.Manager.CMDType.Equals(CommandType.Text))   // check the num params with the actual text
                {
                    // check the count with the statement
                    // need to check if the actual command text is the same

                    int updatedParamCount = cWidget.Manager.ListOfParameters.Count;
                    // The statement is re-parsed only when the dialog changed the count and the
                    // command is dirty; otherwise the original count is the expected one. Example:
                    // a statement with two markers where the user removes one gives 1 against 2.
                    // Both paths then expect 2, so the error below is shown.
                    if (updatedParamCount != origParamCount)
                    {
                        if (dirtyFlag == true)
                        {
                            noOfparamsInFnc = m_db2SQLParserAnalyzer.GetTheParametersInTheSQLStmnt(cWidget.Manager.DB2Command).Count;
                            if (m_db2SQLParserAnalyzer.LastError != null) // this should take care of any parse problems
                            {
                                m_db2SQLParserAnalyzer.LastError = null;
                                cWidget.LinkWithTheParamWidget(null);
                                return false;
                            }
                        }
                    }
                    if (noOfparamsInFnc != cWidget.Manager.ListOfParameters.Count)
                    {
                        // ListOfParameters need to contain as many entries as there are parameters in the command
                        // Don't have that many set up in the Parameter Widget
                        MessageBox.Show(this, CNLS.loadString("NMP_PARAM_NOT_ENOUGH"),
                                             CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"),
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Error);
                        // The message is shown, but the refresh below still runs with the shorter
                        // list, and the caller marks the command dirty.
                        resolutionOK = false;
                    }
                }
                // manager takes the param list and refreshes the DB2 Command inside the mngr
                cWidget.Manager.RefreshTheDB2CommanDB2Parameters();
            }
            cWidget.LinkWithTheParamWidget(null);
            return resolutionOK;
        }

        private void DataMappingBtn_Click(object sender, EventArgs e)
        {
            bool selDbDir;
            // Saved because createTheTableMappingSortedList clears m_selectMappingDirty for Text
            // commands; Cancel restores it below.
            bool orgSelectDirty = m_selectMappingDirty;
            

            // set the command text to what we have in ourselves
            DB2SelectCommand = SelectCommandTextWidget.FinalizeTheDB2Command(out selDbDir);
            // create mapping list
            ArrayList tableMappinglist = createTheTableMappingSortedList();
            IBMVSDataTblMappingDlg iBMVSDataTblMappingDlg = new IBMVSDataTblMappingDlg();
            iBMVSDataTblMappingDlg.SqlAnalyzer = m_db2SQLParserAnalyzer;
            iBMVSDataTblMappingDlg.Init(m_DB2ConnectionWidget.ConnectionStringXML, tableMappinglist, DB2SelectCommand, this.m_tableMappingXML);
            iBMVSDataTblMappingDlg.ShowDialog(this);
            if (iBMVSDataTblMappingDlg.DialogResult.Equals(System.Windows.Forms.DialogResult.OK))
            {
                ArrayList tblNmMappingList = iBMVSDataTblMappingDlg.GetTheDataTableMappingList();
                // SelectShapeGenerator later uses m_numResultSets as the result set count for a
                // stored procedure whose mapping list is empty.
                m_numResultSets = tblNmMappingList.Count;
                setUpTheTableMapping(tblNmMappingList);
                m_tableMappingXML = iBMVSDataTblMappingDlg.GetXML();
                if (this.m_tableMappingXML != null) {
                    // The connection string of the connection the mapping was made on.
                    this.m_connStr = DB2SQLParserAnalyzer.ConnectionStringOfConnXML(this.m_tableMappingXML);
                }
                
                // This lies outside the null check, so with no XML the analyzer receives the
                // m_connStr value already held.
                m_db2SQLParserAnalyzer.m_connStr = m_connStr;
                
                // From now on createTheTableMapping returns the XML the user accepted instead of
                // regenerating it, until a select command or procedure change clears this flag.
                m_dontCreateTheTableMapping = true;
                

            }
            else
            {
                m_selectMappingDirty = orgSelectDirty;
            }
            iBMVSDataTblMappingDlg.Dispose();
        }

        /// <summary>
        /// Reads m_tableMappingXML and returns each distinct formatted column NAME found under any
        /// DA_TABLE_MAP. It returns null when the XML is empty or whitespace, or when no
        /// DA_TABLE_MAPPING_LIST root is found. Keys are sorted, so two tables that both map "ID"
        /// give one entry.
        /// </summary>
        internal SortedList GetTheSourceColumnsFromTableMapping()
        {
            string tableMappingXML = m_tableMappingXML;
            if (tableMappingXML == null || tableMappingXML.Trim().Length == 0)
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            // A null resolver means no external DTDs or entities are fetched while loading.
            document.XmlResolver = null;
            document.LoadXml(tableMappingXML);
            XmlNode root = document.SelectSingleNode("DA_TABLE_MAPPING_LIST");
            if (root == null)
            {
                return null;
            }
            XmlNodeList tableNodeList = root.SelectNodes("DA_TABLE_MAP");
            SortedList sortedList = new SortedList();
            foreach (XmlNode tableMappingNode in tableNodeList)
            {
                XmlNode columnMappingRootNode = tableMappingNode.SelectSingleNode("DA_COLUMN_MAPPING_LIST");
                XmlNodeList columnNodeList = columnMappingRootNode.SelectNodes("DA_COLUMN_MAP");
                foreach (XmlNode columnNode in columnNodeList)
                {
                    string columnName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(columnNode, "NAME"));
                    // SortedList.Add throws on a duplicate key, so names already seen are skipped.
                    if (!sortedList.Contains(columnName))
                    {
                        sortedList.Add(columnName, columnName);
                    }
                }
            }
            return sortedList;
        }
        
        internal ArrayList FillInTblMappingListFromXML(string xml)
        {
            // Instance wrapper kept so callers inside the wizard use the same static parser.
            return TblMappingObjectsFromXML(xml);
        }
        public static ArrayList TblMappingObjectsFromXML(string xml)
        {
            XmlNode root;
            return TblMappingObjectsFromXML(xml, out root);
        }
        /// <summary>
        /// root stays null unless the DA_TABLE_MAPPING_LIST element exists. Each DA_TABLE_MAP
        /// becomes one DataMapTableObject, in document order, filled by its own FromXML.
        /// </summary>
        public static ArrayList TblMappingObjectsFromXML(string xml, out XmlNode root)
        {
            root = null;
            if (xml == null || xml.Trim().Length == 0)
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            XmlNode rootX = document.SelectSingleNode("DA_TABLE_MAPPING_LIST");
            if (rootX == null)
            {
                return null;
            }
            root = rootX;
            XmlNodeList tableNodeList = rootX.SelectNodes("DA_TABLE_MAP");
            ArrayList tables = new ArrayList();
            foreach (XmlNode tableNode in tableNodeList)
            {
                DataMapTableObject table = new DataMapTableObject();
                tables.Add(table);
                table.FromXML(tableNode);
            }
            return tables;
        }
        /// <summary>
        /// This function creates a SortedList of DataTableMapping.
        /// These are pre-populated in a list based on the output/input parameters and
        /// columns returned back in the present statement.
        /// </summary>
        /// <returns></returns>
        internal ArrayList createTheTableMappingSortedList()
        {
            ArrayList tblMappingList = null;
            // register the db2->auni type funciton.
            DB2SQLParserColumnObjectClass.RegisterADataTypeFuncDeterminer(new DB2SQLParserColumnObjectClass.DetermineDtypeFunction(m_db2SQLParserAnalyzer.Db2DtypeConvertor));

            if (DB2SelectCommand.CommandType == CommandType.Text)	// a SQL statement..
            {
                // A Text select is re-parsed only when its mapping is dirty or no XML is saved.
                // Otherwise the list stays null and is rebuilt from the XML at the end.
                if (m_selectMappingDirty == true
                    || m_tableMappingXML == null
                    || m_tableMappingXML.Trim().Length == 0)
                {
                    tblMappingList = m_db2SQLParserAnalyzer.GetTheTableMappingSortedList(
                                                                                  DB2SelectCommand.CommandText,
                                                                                  m_DB2ConnectionWidget.ConnectionStringXML
                                                                                  );

                    // check for the VALUES function
                    if ((tblMappingList == null
                        || tblMappingList.Count == 0)
                        )
                    {
                        string value = DB2SelectCommand.CommandText;
                        // VALUES fallback: "values (1, 2)" trims to 13 characters, more than 6,
                        // and its first six upper-cased are "VALUES", so one table named "Table"
                        // is made. A bare "VALUES" is not longer than 6 and gets no table.
                        if (value != null
                            && value.Trim().Length > "VALUES".Length)
                        {
                            value = value.Trim();
                            value = value.ToUpperInvariant().Substring(0, "VALUES".Length);
                            if (value != null
                                && value.Equals("VALUES"))
                            {
                                tblMappingList = new ArrayList();
                                DataMapTableObject table = new DataMapTableObject();
                                table.SourceTableName = "Table";
                                tblMappingList.Add(table);
                            }
                        }
                    }
                }
                // Cleared whether the list was parsed or will come from saved XML.
                m_selectMappingDirty = false;
            }
            else
            {
                // A stored-procedure select with no procedure chosen has no shape. Saved XML and
                // adapter mappings are discarded, and an empty list is returned.
                if (SelectCommandTextWidget.Manager.CurrentSPObject == null)
                {
                    m_tableMappingXML = null;
                    m_db2DataDataAdapter.TableMappings.Clear();
                    return new ArrayList();
                }

                // we MUST do this because the stored proc does not return resultsset till it is invoked.
                if (m_tableMappingXML == null
                    || m_tableMappingXML.Trim().Length == 0)
                {
                    // Shape discovery runs only when no mapping XML is saved, so a saved
                    // stored-procedure shape is reused without running the procedure again.
                    tblMappingList = DB2VSTblMappingWidgetManager.DiscoverTheSpShape(DB2SelectCommand, false, this, m_db2SQLParserAnalyzer);
                    
                    if (tblMappingList == null)  // if invaild shape could not be found then create a 0 result set stored procedure
                    {
                        tblMappingList = new ArrayList();
                    }
                    else
                    {
                        // The discovered list holds column objects; it is reduced to their
                        // distinct parent tables in first-seen order.
                        ArrayList retList = new ArrayList();
                        foreach (DataMapColumnObject dmco in tblMappingList)
                        {
                            if (!retList.Contains(dmco.ParentTable))
                                retList.Add(dmco.ParentTable);
                        }
                        tblMappingList = retList;
                    }
                }
            }
            // Whenever no list was computed above, the saved XML is parsed instead.
            if (tblMappingList == null
                && (m_tableMappingXML != null && m_tableMappingXML.Trim().Length > 0))
            {
                tblMappingList = FillInTblMappingListFromXML(m_tableMappingXML);
            }

            return tblMappingList;
        }

        /// <summary>
        /// This is an utility function which creates the TableMapping
        /// </summary>
        internal string createTheTableMapping()
        {
            // Set after the user accepts the mapping dialog, so that their choices are not
            // overwritten by a regenerated mapping.
            if (m_dontCreateTheTableMapping)
            {
                return m_tableMappingXML;
            }

            // The wait cursor covers parsing and, for stored procedures, shape discovery; the
            // original cursor is restored afterwards.
            Cursor originalCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            ArrayList tblMappingList = createTheTableMappingSortedList();
            string tblMappingXML = _genTblMappingXML(tblMappingList);
            Cursor.Current = originalCursor;
            return tblMappingXML;
        }

        internal string _genTblMappingXML(ArrayList l)
        {
            
            // The adapter is set up before serializing, so its TableMappings and m_tableMappingXML
            // describe the same list.
            setUpTheTableMapping(l);
            m_tableMappingXML = SelectShapeGenerator(l, DB2SelectCommand, m_numResultSets);

            return m_tableMappingXML;
        }

        /// <summary>
        /// Given a sorted list of DataMapTableObject(s) generates the 
        /// following XML string:
        /// The pseudo DTD:
        /// <!ELEMENT DataAdpaterTblMappingList ( DataAdpaterTblMapping+ )  >
        /// <!ELEMENT DataAdpaterTblMapping			(/DataAdpaterTblMapping)  />
        /// <!ELEMENT DataAdpaterColMapping	(/DataAdpaterColMapping)  >
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public static string SelectShapeGenerator(ArrayList l, DB2Command selCommand, int numResults)
        {
            StringBuilder sbr = new StringBuilder();
            StringWriter sw = new StringWriter(sbr);
            XmlTextWriter writer = new XmlTextWriter(sw);

            int numResultSetsLocal = l.Count;
            // Example: a stored procedure with two result sets but no discovered tables has
            // l.Count 0, so 2 from numResults is written instead.
            if (numResultSetsLocal == 0
                && selCommand != null
                && selCommand.CommandType.Equals(CommandType.StoredProcedure))
            {
                // for stored procedures this just could mean that the SP stmt has no resultsets
                numResultSetsLocal = numResults;
            }

            writer.WriteStartElement("DA_TABLE_MAPPING_LIST");
            writer.WriteElementString("DA_NUM_RESULT_SETS", numResultSetsLocal.ToString());
            if (selCommand != null)
            {
                writer.WriteElementString("DA_SELECT_STMNT", selCommand.CommandType.ToString());
            }
            else
            {
                writer.WriteElementString("DA_SELECT_STMNT", CommandType.Text.ToString());
            }

            foreach (DataMapTableObject t in l)
            {
                t.GetXML(writer);
            }
            writer.WriteEndElement();
            string retStr = sbr.ToString();
            writer.Close();
            return retStr;
        }

        private void setUpTheTableMapping(ArrayList tblMappingList)
        {
            SetTheTableMapping(tblMappingList, m_db2DataDataAdapter);
        }

        /// <summary>
        /// The adapter's existing mappings are cleared first, so a null or empty list leaves it
        /// with none. Each table object becomes a DataTableMapping from SourceTableName to the
        /// formatted TableName, with SourceName-to-TargetName column mappings. Everything is added
        /// in one AddRange. If building fails, the adapter stays empty and the error is only shown
        /// in a message box.
        /// </summary>
        public static void SetTheTableMapping(ArrayList tblMappingList, DB2DataAdapter da)
        {
            try
            {
                da.TableMappings.Clear();
                if (tblMappingList == null
                    || tblMappingList.Count == 0)
                {
                    return;
                }
                DataTableMapping[] tblMappings = new DataTableMapping[tblMappingList.Count];
                for (int i = 0; i < tblMappingList.Count; i++)
                {
                    DataMapTableObject tblObject = (DataMapTableObject)tblMappingList[i];
                    DataColumnMapping[] columnMappings = new DataColumnMapping[tblObject.ListOfColumns.Count];
                    int j;
                    for (j = 0; j < tblObject.ListOfColumns.Count; j++)
                    {
                        DataMapColumnObject colObject = (DataMapColumnObject)tblObject.ListOfColumns[j];
                        columnMappings[j] = new DataColumnMapping(colObject.SourceName, colObject.TargetName);
                    }
                    // strip off the schema qualified name for the data table
                    string tblName = tblObject.TableName;
                    tblName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(tblName);
                    
                    tblMappings[i] = new DataTableMapping(tblObject.SourceTableName, tblName, columnMappings);
                }
                da.TableMappings.AddRange(tblMappings);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
                return;
            }
        }

        private void Wizard_BeforePageSelect(object sender, WizardPageCancelEventArgs e)
        {
            // The summary page is filled in just before it is shown, so it reflects the final
            // commands and mappings.
            if (e.Page.Equals(SummaryPage))
            {
                this.handleTheSummaryPage();
            }
        }

        private void DB2DAWizard_Closing(object sender, CancelEventArgs e)
        {
            // The dialog closes only when m_ItsOkToClose is set; any other close attempt is
            // cancelled.
            e.Cancel = !(m_ItsOkToClose);
        }

        private void SelectCommandTextWidget_OnDB2SPChanged(object sender, StoredProcObject spObject)
        {
            // Changes fired during initialization keep the loaded mapping. Afterwards, a change
            // invalidates the mapping only when the select command already has non-blank text.
            if (!m_initialzationInProgress)
            {
                if (this.DB2SelectCommand != null
                    && DB2SelectCommand.CommandText != null
                    && DB2SelectCommand.CommandText.Trim().Length != 0)
                {
                    SelectCommandTextWidget.Manager.ResultSetObjects = null;
                    SelectCommandTextWidget.Manager.DirtyFlag = true;
                    m_selectMappingDirty = true;
                    m_SelectDirty = true;
                    m_dontCreateTheTableMapping = false;
                    m_tableMappingXML = null;
                    m_db2DataDataAdapter.TableMappings.Clear();
                }
            }
            // Updated in every case, so SelectShapeGenerator has the procedure's result set count
            // even when no tables are discovered.
            m_numResultSets = spObject.NumResultSets;
        }

        private void Wizard_AfterPageSelect(object sender, EventArgs e)
        {
            // The accessibility copy and focus run only when a page is actually selected.
            if (this.Wizard.SelectedPage != null)
            {
                setAccessibilityProperties();
                this.Wizard.SelectedPage.Focus();
            }


        }

        private void setAccessibilityProperties()
        {
            // The selected page's accessible name and description are copied to the wizard control
            // and then to the form, so the form always reports the current page.
            Wizard.AccessibleDescription = Wizard.SelectedPage.AccessibleDescription;
            Wizard.AccessibleName = Wizard.SelectedPage.AccessibleName;
            this.AccessibleName = Wizard.AccessibleName;
            this.AccessibleDescription = Wizard.AccessibleDescription;
        }
        #endregion

    }  // class defn ends
}
