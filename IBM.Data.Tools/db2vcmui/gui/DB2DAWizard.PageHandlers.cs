/*
 * Drives a page-by-page wizard that builds the select, insert, update and delete DB2Commands of a
 * DB2DataAdapter. Page Enter handlers set the title bar step number and default button, and each
 * SQL page's Next handler turns its command widget's text into a DB2Command, stopping on parser
 * errors or too few parameters. Handlers cancel the wizard's own move and set
 * Wizard.SelectedIndex, skipping pages whose Gen checkbox is clear. On Finish the connection and
 * commands go to the Visual Studio component tray through IBMVSCodeBridge unless
 * m_dontPersistAsObject is set, and the form closes only when that wrap-up succeeds.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using Microsoft.Win32;
using EnvDTE;
using IBM.Data.DB2;
using ActiproSoftware.Wizard;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.db2vcnui;

namespace IBM.Data.Tools.db2vcmui.gui
{
	public partial class DB2DAWizard : ActiproSoftware.Wizard.WizardDialogForm
	{
        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Runs the wizard on a new, empty adapter so the dialog can be shown without a
            // designer.
            DB2DataAdapter dataAdapter = new DB2DataAdapter();
            System.Windows.Forms.Application.Run(new DB2DAWizard(dataAdapter));
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            // Writes the new page index and caption to the console each time the selected page
            // changes.
            Console.WriteLine("AFTERPAGESELECT: " + this.Wizard.SelectedIndex.ToString() + ", " + this.Wizard.SelectedPage.PageCaption);
        }

        protected override void OnBackButtonClick(WizardPageCancelEventArgs e)
        {
        }

        protected override void OnSelectionChanging(WizardPageCancelEventArgs e)
        {
        }

        protected override void OnCancelButtonClick(EventArgs e)
        {
            // The flag is raised before Close so that this close counts as allowed, the same as on
            // the Finish path.
            m_ItsOkToClose = true;
            Close();
        }

        protected override void OnHelpButtonClick(EventArgs e)
        {
            // Any failure to find or open the help file is swallowed, so pressing Help never ends
            // the dialog with an error.
            try
            {
            	Help.ShowHelp(this, this.helpProvider1.HelpNamespace, helpProvider1.GetHelpKeyword(this));
            }

            catch
            {
            }
        }

        protected override void OnLayoutButtons(WizardLayoutButtonsEventArgs e)
        {
        }

        protected override void OnNextButtonClick(WizardPageCancelEventArgs e)
        {
        }

        #region getttesrandsetters
        /// <summary>
        /// Each of the four command properties replaces a null value with a new command of
        /// CommandType.Text. After any assignment the getter is therefore not null, and the Enter
        /// handlers can read CommandType without a check.
        /// </summary>
        public DB2Command DB2SelectCommand
        {
            set
            {
                if (value == null)
                {
                    value = new DB2Command();
                    value.CommandType = CommandType.Text;
                }

                m_db2SelectCommand = value;
            }
            get
            {
                return m_db2SelectCommand;
            }
        }

        public DB2Command DB2InsertCommand
        {
            set
            {
                if (value == null)
                {
                    value = new DB2Command();
                    value.CommandType = CommandType.Text;
                }                
                m_db2InsertCommand = value;
            }
            get
            {
                return m_db2InsertCommand;
            }
        }

        public DB2Command DB2UpdateCommand
        {
            set
            {
                if (value == null)
                {
                    value = new DB2Command();
                    value.CommandType = CommandType.Text;
                }
                m_db2UpdateCommand = value;
            }
            get
            {
                return m_db2UpdateCommand;
            }
        }

        public DB2Command DB2DeleteCommand
        {
            set
            {
                if (value == null)
                {
                    value = new DB2Command();
                    value.CommandType = CommandType.Text;
                }
                m_db2DeleteCommand = value;
            }
            get
            {
                return m_db2DeleteCommand;
            }
        }

        #endregion
        #region eventlisteners
        /// <summary>
        /// The query builder is not offered; the button only shows a localized error message.
        /// </summary>
        private void SelectQBBtn_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show(CNLS.loadString("DB2_QB_NOT_AVAILABLE")
			,CNLS.loadString("DB2_GENERAL_ERROR"));

            return;
        }

        /// <summary>
        /// Index 3 is the select page, which always comes before the insert page; cancelling stops
        /// the wizard's own back move.
        /// </summary>
        private void SQLInsertPage_BackButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            this.WizardPageStepNumber -= 1;
            this.Wizard.SelectedIndex = 3;
            e.Cancel = true;
        }

        private void SQLInsertPage_NextButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            // The page's dirty flag is copied into the widget's manager first, so the parameter
            // step and the finalize call see whether the text was edited.
            InsertCommandTextWidget.Manager.DirtyFlag = m_InsertDirty;

            // Parameters are built only when the text is dirty and none exist yet, so parameters
            // the user already set up are kept.
            if ((InsertCommandTextWidget.Manager.ListOfParameters.Count == 0) && (m_InsertDirty))
            {
                InsertCommandTextWidget.Manager.ListOfParameters = InsertCommandTextWidget.Manager.GenerateTheParameters(true, false);
            }

            // Parameter generation can leave an error on the SQL analyzer; if so, navigation is
            // cancelled here before the command is finalized.
            if (checkTheSQLAnalyzerStatus(e, ref m_InsertDirty, ref InsertCommandTextWidget.Manager.DirtyFlag) == false)
            {
                return;  // Don't do anything if cancel was true 
            }

            bool enoughParms;
            // The finalized command goes through the DB2InsertCommand setter, so a null result is
            // stored as an empty Text command.
            DB2InsertCommand = InsertCommandTextWidget.FinalizeTheDB2Command(out enoughParms);
            // If parse errors have occurred, then return.
            if (checkTheSQLAnalyzerStatus(e, ref m_InsertDirty, ref InsertCommandTextWidget.Manager.DirtyFlag) == false)
            {
                return;  // Don't do anything if cancel was true 
            }

            // Too few parameters for the SQL keeps the user on this page with a warning.
            if (!enoughParms)
            {
                MessageBox.Show(this, CNLS.loadString("NMP_PARAM_NOT_ENOUGH"), CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }

            this.WizardPageStepNumber += 1;
            // Cancel stops the wizard's own move, and the next page is picked by hand. Example:
            // with update unchecked and delete checked, the wizard jumps to index 6; with both
            // unchecked it jumps to the summary at 7.
            e.Cancel = true;
            if (GenUpdateCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 5;
            }
            else if (GenDeleteCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 6;
            }
            else
            {
                this.Wizard.SelectedIndex = 7;
            }

            // Dirty flags are cleared only on this success path, so any earlier return leaves the
            // page marked for rework.
            m_InsertDirty = false;
            InsertCommandTextWidget.Manager.DirtyFlag = m_InsertDirty;
        }

        private void SQLDeletePage_Enter(object sender, EventArgs e)
        {
            // The cast converts the utility enum's No value to the Actipro enum by its underlying
            // number, so Enter does not accept the page as Finish.
            this.Wizard.FormAcceptButton = ((ActiproSoftware.Wizard.WizardAcceptButtonDefault)IBM.Data.Tools.Utilities.WizardAcceptButtonDefault.No);
            // The title bar shows the running step count kept by the Next and Back handlers, not
            // the page index.
            this.SQLDeletePage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", new String[] { this.WizardPageStepNumber.ToString() });
            // The command type of the stored command is passed along with this page's Clear and
            // AutoGenerate buttons.
            takeCareOfTheCommandButtons(DB2DeleteCommand.CommandType, DeleteClearBtn,DeleteAutoGenerateBtn);
        }

        private void Wizard_Enter(object sender, EventArgs e)
        {
            // Accessibility properties are set and focus goes to the page only when a page is
            // selected.
            if (this.Wizard.SelectedPage != null)
            {
                setAccessibilityProperties();
                this.Wizard.SelectedPage.Focus();
            }                                
        }

        private void SQLUpdatePage_Enter(object sender, EventArgs e)
        {
            this.Wizard.FormAcceptButton = ((ActiproSoftware.Wizard.WizardAcceptButtonDefault)IBM.Data.Tools.Utilities.WizardAcceptButtonDefault.No);
            this.SQLUpdatePage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", new String[] { this.WizardPageStepNumber.ToString() });
            takeCareOfTheCommandButtons(DB2UpdateCommand.CommandType, UpdateClearBtn,UpdateAutoGenerateBtn);
        }

        private void SQLSelectPage_Enter(object sender, EventArgs e)
        {
            this.Wizard.FormAcceptButton = ((ActiproSoftware.Wizard.WizardAcceptButtonDefault)IBM.Data.Tools.Utilities.WizardAcceptButtonDefault.No);
            this.SQLSelectPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", new String[] { this.WizardPageStepNumber.ToString() });
        }

        private void SQLInsertPage_Enter(object sender, EventArgs e)
        {
            this.Wizard.FormAcceptButton = ((ActiproSoftware.Wizard.WizardAcceptButtonDefault)IBM.Data.Tools.Utilities.WizardAcceptButtonDefault.No);
            this.SQLInsertPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", new String[] { this.WizardPageStepNumber.ToString() });
            takeCareOfTheCommandButtons(DB2InsertCommand.CommandType, InsertClearBtn,InsertAutoGenerateBtn);
        }

        private void SQLUpdatePage_NextButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            // Same sequence as the insert page: sync the dirty flag, build parameters if needed,
            // check the analyzer, finalize, check again, then verify the parameter count.
            UpdateCommandTextWidget.Manager.DirtyFlag = m_UpdateDirty;

            if ((UpdateCommandTextWidget.Manager.ListOfParameters.Count == 0) && (m_UpdateDirty))
            {
                UpdateCommandTextWidget.Manager.ListOfParameters = UpdateCommandTextWidget.Manager.GenerateTheParameters(true, false);
            }

            if (checkTheSQLAnalyzerStatus(e, ref m_UpdateDirty, ref UpdateCommandTextWidget.Manager.DirtyFlag) == false)
            {
                return;  // Don't do anything if cancel was true 
            }

            bool enoughParms;
            DB2UpdateCommand = UpdateCommandTextWidget.FinalizeTheDB2Command(out enoughParms);
            // If parse errors have occurred, then return.
            if (checkTheSQLAnalyzerStatus(e, ref m_UpdateDirty, ref UpdateCommandTextWidget.Manager.DirtyFlag) == false)
            {
                return;  // Don't do anything if cancel was true 
            }

            if (!enoughParms)
            {
                MessageBox.Show(this, CNLS.loadString("NMP_PARAM_NOT_ENOUGH"), CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }

            this.WizardPageStepNumber += 1;
            e.Cancel = true;
            // From update the only pages left are delete at 6 and the summary at 7.
            if (GenDeleteCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 6;
            }
            else
            {
                this.Wizard.SelectedIndex = 7;
            }

            m_UpdateDirty = false;
            UpdateCommandTextWidget.Manager.DirtyFlag = m_UpdateDirty;
        }

        private void SQLUpdatePage_BackButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            // Goes back to the insert page at 4 if it was generated, else to the select page at 3;
            // the step count drops by one in either case.
            this.WizardPageStepNumber -= 1;
            e.Cancel = true;
            if (GenInsertCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 4;
            }
            else
            {
                this.Wizard.SelectedIndex = 3;
            }
        }

        /// <summary>
        /// Reports whether the SQL analyzer holds an error. On error it clears LastError so the
        /// next check does not see a stale error, cancels navigation, and marks both the page flag
        /// and the widget flag dirty so the next Next rebuilds parameters. DirtyFlag can be passed
        /// by ref only because it is a field, so the widget manager is written to directly.
        /// </summary>
        private bool checkTheSQLAnalyzerStatus(WizardPageCancelEventArgs e,ref bool dirtyFlag,ref bool cmdWidgetDirtyFlag)
        {
            if (this.m_db2SQLParserAnalyzer.LastError != null)
            {
                this.m_db2SQLParserAnalyzer.LastError = null;
                e.Cancel = true;  // Don't do anything
                dirtyFlag = true;
                cmdWidgetDirtyFlag = true;
                return false; 
            }
            return true;
        }

        private void SQLSelectPage_NextButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            // A stored-procedure select needs table mappings before going on; mappings count as
            // missing when the adapter has none or the mapping XML is null or blank. Text selects
            // pass this check either way.
            if ((this.m_db2DataDataAdapter.TableMappings.Count == 0 || this.m_tableMappingXML == null || this.m_tableMappingXML.Trim().Length == 0))
            {
                if (DB2SelectCommand.CommandType.Equals(CommandType.StoredProcedure))
                {
                    MessageBox.Show(this, CNLS.loadString("DISCOVER_DO_TABLE_MAPPING"), CNLS.loadString("DISCOVER_WIPING_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                    return;
                }
            }

            SelectCommandTextWidget.Manager.DirtyFlag = m_SelectDirty;

            if ((SelectCommandTextWidget.Manager.ListOfParameters.Count == 0) && (m_SelectDirty))
            {
                SelectCommandTextWidget.Manager.ListOfParameters = SelectCommandTextWidget.Manager.GenerateTheParameters(true, false);
            }

            if (checkTheSQLAnalyzerStatus(e, ref m_SelectDirty, ref SelectCommandTextWidget.Manager.DirtyFlag) == false)
            {
                return;  // Don't do anything if cancel was true 
            }

            bool enoughParms;
            DB2SelectCommand = SelectCommandTextWidget.FinalizeTheDB2Command(out enoughParms);
            // If parse errors have occurred, then return.
            if (checkTheSQLAnalyzerStatus(e, ref m_SelectDirty, ref SelectCommandTextWidget.Manager.DirtyFlag) == false)
            {
                return;  // Don't do anything if cancel was true 
            }

            if (!enoughParms)
            {
                MessageBox.Show(this, CNLS.loadString("NMP_PARAM_NOT_ENOUGH"), CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }

            this.WizardPageStepNumber += 1;
            e.Cancel = true;
            // The next page is the first generated one in the order insert, update, delete,
            // falling back to the summary at 7.
            if (GenInsertCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 4;
            }
            else if (GenUpdateCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 5;
            }
            else if (GenDeleteCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 6;
            }
            else
            {
                this.Wizard.SelectedIndex = 7;
            }

            m_SelectDirty = false;
            SelectCommandTextWidget.Manager.DirtyFlag = m_SelectDirty;
        }

        private void SQLSelectPage_BackButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            this.WizardPageStepNumber -= 1;
            // Index 2 is the page before the select page.
            this.Wizard.SelectedIndex = 2;
            e.Cancel = true;
        }

        private void SQLDeletePage_BackButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            this.WizardPageStepNumber -= 1;
            e.Cancel = true;
            // Goes back to the nearest generated page before delete: update at 5, then insert at
            // 4, else select at 3.
            if (GenUpdateCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 5;
            }
            else if (GenInsertCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 4;
            }
            else
            {
                this.Wizard.SelectedIndex = 3;
            }
        }

        private void SummaryPage_BackButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            this.WizardPageStepNumber -= 1;
            e.Cancel = true;
            // Goes back to the last generated page: delete, update, insert, then select.
            if (GenDeleteCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 6;
            }
            else if (GenUpdateCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 5;
            }
            else if (GenInsertCheckBox.Checked)
            {
                this.Wizard.SelectedIndex = 4;
            }
            else
            {
                this.Wizard.SelectedIndex = 3;
            }
        }

        private void SQLDeletePage_NextButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            this.DeleteCommandTextWidget.Manager.DirtyFlag = m_DeleteDirty;

            if ((this.DeleteCommandTextWidget.Manager.ListOfParameters.Count == 0) && (m_DeleteDirty))
            {
                this.DeleteCommandTextWidget.Manager.ListOfParameters = this.DeleteCommandTextWidget.Manager.GenerateTheParameters(true, false);
            }

            if (checkTheSQLAnalyzerStatus(e, ref m_DeleteDirty, ref this.DeleteCommandTextWidget.Manager.DirtyFlag) == false)
            {
                return;  // Don't do anything if cancel was true 
            }

            bool enoughParms;
            this.DB2DeleteCommand = DeleteCommandTextWidget.FinalizeTheDB2Command(out enoughParms);
            // If parse errors have occurred, then return.
            if (checkTheSQLAnalyzerStatus(e, ref m_DeleteDirty, ref this.DeleteCommandTextWidget.Manager.DirtyFlag) == false)
            {
                return;  // Don't do anything if cancel was true 
            }

            if (!enoughParms)
            {
                MessageBox.Show(this, CNLS.loadString("NMP_PARAM_NOT_ENOUGH"), CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }

            // Delete is the last SQL page, so success always goes to the summary at 7.
            e.Cancel = true;
            this.WizardPageStepNumber += 1;
            this.Wizard.SelectedIndex = 7;

            m_DeleteDirty = false;
            this.DeleteCommandTextWidget.Manager.DirtyFlag = m_DeleteDirty;
        }

        private void SummaryPage_Enter(object sender, EventArgs e)
        {
            handleTheSummaryPage();
        }

        private void handleTheSummaryPage()
        {
            // On the summary page Finish becomes the default button.
            this.Wizard.FormAcceptButton = ((ActiproSoftware.Wizard.WizardAcceptButtonDefault)IBM.Data.Tools.Utilities.WizardAcceptButtonDefault.Finish);
            this.SummaryPage.PageTitleBarText = CNLS.loadString("WIZ_PAGE5_TITLE_BAR");
            // The list is emptied first so entering the page again does not add duplicate rows.
            if (SummaryListView.Items != null)
            {
                SummaryListView.Items.Clear();
            }

            // The select row is always Yes because the select command is built on every run; the
            // other three rows follow their Gen checkboxes.
            populateTheListView(SummaryListView, GUtilities.GetTheMessageString("NMP_DAWIZARD_SQLOPTPAGE_GENSELECT"), CNLS.loadString("NMP_YES_LBL"));

            string genCheckState;

            if (GenInsertCheckBox.Checked)
            {
                genCheckState = CNLS.loadString("NMP_YES_LBL");
            }
            else
            {
                genCheckState = CNLS.loadString("NMP_NO_LBL");
            }

            populateTheListView(SummaryListView, GUtilities.GetTheMessageString("NMP_DAWIZARD_SQLOPTPAGE_GENINSERT"), genCheckState);

            if (GenUpdateCheckBox.Checked)
            {
                genCheckState = CNLS.loadString("NMP_YES_LBL");
            }
            else
            {
                genCheckState = CNLS.loadString("NMP_NO_LBL");
            }

            populateTheListView(SummaryListView, GUtilities.GetTheMessageString("NMP_DAWIZARD_SQLOPTPAGE_GENUPDATE"), genCheckState);

            if (GenDeleteCheckBox.Checked)
            {
                genCheckState = CNLS.loadString("NMP_YES_LBL");
            }
            else
            {
                genCheckState = CNLS.loadString("NMP_NO_LBL");
            }

            populateTheListView(SummaryListView, GUtilities.GetTheMessageString("NMP_DAWIZARD_SQLOPTPAGE_GENDELETE"), genCheckState);
        }

        private void populateTheListView(ListView lv, String attr, String val)
        {
            // Each row has two columns: the option label, then its Yes or No value.
            string[] entries = { attr, val };
            ListViewItem vItem = new ListViewItem(entries);
            lv.Items.Add(vItem);
        }
        #endregion
        #region ibmhelpers
        private DB2Connection addConnectionToTheCodeGenModel(IBMVSCodeBridge vsCodeBridge)
        {
            // Returns null when there is no connection or nothing is to be put on the tray.
            if (m_db2Connection == null || m_dontPersistAsObject)
            {
                return null;
            }

            // A connection with an empty or blank connection string is added under the default
            // name without looking for an equal one on the tray.
            if (m_db2Connection.ConnectionString == null || m_db2Connection.ConnectionString.Trim().Length == 0)
            {
                vsCodeBridge.AddToTheComponentTray(m_db2Connection, IBMDB2CodeGenCore.DB2_DEFAULT_CONNECTION_NAME);
                return m_db2Connection;
            }

            // Otherwise the tray is searched for a connection of the same type that compares equal
            // through areDB2ConnectionsTheSame.
            IBMVSCodeBridge.ComponentComparer componentComparer = new IBMVSCodeBridge.ComponentComparer(areDB2ConnectionsTheSame);

            DB2Connection existingConnectionObject = (DB2Connection)vsCodeBridge.ComponentExistsOnTheComponentTray(m_db2Connection.GetType(), componentComparer);

            // A matching connection already on the tray is used instead of m_db2Connection, which
            // is then not added; HidePassword is called on it first.
            if (existingConnectionObject != null)
            {
                existingConnectionObject.HidePassword();
                return existingConnectionObject;
            }

            // Try to add it 
            vsCodeBridge.AddToTheComponentTray(m_db2Connection, IBMDB2CodeGenCore.DB2_DEFAULT_CONNECTION_NAME);		
            return m_db2Connection;
        }

        private bool areDB2ConnectionsTheSame(IComponent c)
        {
            // The cast fails for a component with no Site or of another type; any exception counts
            // as not the same.
            try
            {
                DB2Connection otherDB2Connection = (DB2Connection)c.Site.Component;
                return IBMDB2CodeGenCore.Compare2DB2Connections(m_db2Connection, otherDB2Connection);
            }

            catch (Exception e)
            {
                Debug.Assert(e != null);
                return false;
            }
        }

        /// <summary>
        /// Merges a newly built command into the adapter's command. With no adapter command, cmd is
        /// returned, and added to the tray under name when persisting. With no new command, the
        /// adapter's command is disposed and null is returned.
        /// </summary>
        private DB2Command tfansferTheData(DB2Command daCommand, DB2Command cmd, IBMVSCodeBridge vsCodeBridge, string name)
        {
            if (daCommand == null)
            {
                if (cmd != null && vsCodeBridge != null && (m_dontPersistAsObject == false))
                {
                    vsCodeBridge.AddToTheComponentTray(cmd, name);
                    return cmd;
                }
                return cmd;
            }

            if (cmd == null)
            {
                daCommand.Dispose();
                return null;
            }

            // The data of cmd is moved into daCommand, and the returned command replaces daCommand
            // for the rest of the method.
            daCommand = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.TransferTheDB2CommandData(daCommand, cmd, false);

            if (vsCodeBridge != null && m_dontPersistAsObject == false)
            {
                // Get rid of the old commands
                cmd.Dispose();

                IComponent removalObject = null;

                // A sited command is replaced on the tray under its current site name.
                if (daCommand.Site != null)
                {
                    removalObject = vsCodeBridge.RemoveAndReplaceFromTheComponentTray(daCommand, daCommand.Site.Name);
                }

                // It was never in there to begin with so add it 
                // as if for the first time
                if (removalObject == null)
                {
                    // Reached when the command had no site or the replace returned null; any old
                    // entry is removed before the command is added as new under name.
                    vsCodeBridge.RemoveFromTheComponentTray(daCommand);

                    vsCodeBridge.AddToTheComponentTray(daCommand, name);
                }
            }

            return daCommand;
        }

        public DB2DataAdapter GetDb2DataAdapterInstance()
        {
            return m_db2DataDataAdapter;
        }

        private bool areDB2DataAdaptersTheSame(IComponent c)
        {
            // Same test as for connections: a wrong type or missing Site gives false.
            try
            {
                DB2DataAdapter otherDB2DataAdapter = (DB2DataAdapter)c.Site.Component;
                return IBMDB2CodeGenCore.Compare2DB2DataAdapters(this.GetDb2DataAdapterInstance(), otherDB2DataAdapter);
            }

            catch (Exception e)
            {
                Debug.Assert(e != null);
                return false;
            }
        }
        #endregion
        #region clearbtnsandfinishedbtns
        protected override void OnFinishButtonClick(EventArgs e)
        {
            // The bridge stays null when m_dontPersistAsObject is set, so the wrap-up works
            // without touching the tray.
            IBMVSCodeBridge vsCodeBridge = null;
            m_ItsOkToClose = true;
            if (m_dontPersistAsObject == false)
            {
                vsCodeBridge = DB2CodeGenManager.GetTheVSCodeGenBridgeInstance();
            }

            // Table mapping is generated unless m_dontCreateTheTableMapping is set. The dialog
            // closes only when the wrap-up returns true.
            if (WrapUpAndTakeCareOfTheComponentTray(vsCodeBridge, (m_dontCreateTheTableMapping == false)) == true)
            {
                Close();
            }
        }

        private void _setTheCommandsConnectionObject()
        {
            // The shared connection goes to the select command with no check, and to each of the
            // other commands only when it is not null.
            DB2SelectCommand.Connection = m_db2Connection;
            if (DB2InsertCommand != null)
            {
                DB2InsertCommand.Connection = m_db2Connection;
            }
            if (DB2UpdateCommand != null)
            {
                DB2UpdateCommand.Connection = m_db2Connection;
            }
            if (DB2DeleteCommand != null)
            {
                DB2DeleteCommand.Connection = m_db2Connection;
            }
        }
        #endregion
        public bool WrapUpAndTakeCareOfTheComponentTray(IBMVSCodeBridge vsCodeBridge, bool genTableMapping)
        {
            // Calls the four-argument overload with false and the localized table-mapping message.
            // Its result overwrites m_ItsOkToClose, so a failed wrap-up clears the true value set
            // by OnFinishButtonClick.
            m_ItsOkToClose = WrapUpAndTakeCareOfTheComponentTray(vsCodeBridge,
                                                                 genTableMapping,
                                                                 false,
                                                                 CNLS.loadString("DISCOVER_DO_TABLE_MAPPING"));
            return m_ItsOkToClose;
        }
    }
}
