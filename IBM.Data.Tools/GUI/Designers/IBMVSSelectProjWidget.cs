/*
 * A Windows Forms control lets the user choose where generated output goes: an existing project
 * file picked from a combo box, a new project file path typed or chosen with a save dialog, or no
 * project, along with a check box for executing a script against the database. The three radio
 * buttons and the check box drive one another through their CheckedChanged handlers, which also
 * enable or disable the matching inputs, so code that sets them programmatically runs the same
 * logic. The state is saved and restored as a PROJECT_SELECTION_OPTIONS element with
 * USERSELECTION, USERSELECTION_FILE and EXECUTE_SCRIPT_CHECKBOX children. This happens through an
 * XmlTextWriter, through the manager's master DOM, or by reading a given node. Validation checks
 * the chosen path and shows a message box for each failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using System.Collections;
using System.IO;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    [GuidAttribute("F9319F6D-5EAB-486f-A030-764873804646")]
    public class IBMVSSelectProjWidget : IBMVSWidgetCore
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Stored without the dot; both file validators prepend "." before comparing it with
        /// Path.GetExtension, so a path ending in ".ibmdbp" matches.
        /// </summary>
        private const string projectExtension = "ibmdbp"; //DB2_PROJECT_EXTENSION

        public RadioButton newProjRadioBtn;
        public TextBox newProjectSelection;
        public Button newProjDirLocationBtn;
        public ComboBox existingProjSelection;
        public RadioButton noProjRadioBtn;
        public GroupBox projectSelectiongroupBox;
        public RadioButton existingProjRadioBtn;
        private GroupBox groupBox1;
        public CheckBox executeScriptCheckBox;
        private string m_DB2ProjName;

        public enum UserSelection
        {
            EXISTING_PROJECT,
            NEW_PROJECT,
            NO_PROJECT
        };

        public IBMVSSelectProjWidget()
        {
            //This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// The getter does not read the stored field; it derives the name from whichever radio
        /// button is checked, through GetDB2ProjectName, so it returns null when no project is
        /// selected.
        /// </summary>
        public string DB2Project
        {
            get { return GetDB2ProjectName(); }
            set { m_DB2ProjName = value; }
        }

        public IBMVSSelectProjWidget.UserSelection UserProjectSelection
        {
            // The existing-project button takes precedence over the new-project one, and
            // NO_PROJECT is returned whenever neither is checked, even if the hidden no-project
            // button is not checked either.
            get
            {
                if (this.existingProjRadioBtn.Checked)
                {
                    return IBMVSSelectProjWidget.UserSelection.EXISTING_PROJECT;
                }
                if (this.newProjRadioBtn.Checked)
                {
                    return IBMVSSelectProjWidget.UserSelection.NEW_PROJECT;
                }
                return IBMVSSelectProjWidget.UserSelection.NO_PROJECT;
            }
            // Any value other than EXISTING_PROJECT or NEW_PROJECT checks the no-project button;
            // each assignment fires that button's CheckedChanged handler, which unchecks the
            // others and sets which inputs are enabled.
            set
            {
                if (value == IBMVSSelectProjWidget.UserSelection.EXISTING_PROJECT)
                {
                    existingProjRadioBtn.Checked = true;
                }
                else if (IBMVSSelectProjWidget.UserSelection.NEW_PROJECT == value)
                {
                    newProjRadioBtn.Checked = true;
                }
                else
                {
                    noProjRadioBtn.Checked = true;
                }
            }
        }
        public bool CheckBoxChecked
        {
            get
            {
                return executeScriptCheckBox.Checked;
            }
            set
            {
                executeScriptCheckBox.Checked = value;
            }
        }
        public bool CheckBoxVisble
        {
            get
            {
                return executeScriptCheckBox.Visible;
            }
            set
            {
                // The thin group box under the check box is shown or hidden together with the
                // check box, so hiding the check box leaves no empty frame above the project
                // group.
                executeScriptCheckBox.Visible = value;
                if (executeScriptCheckBox.Visible == false)
                {
                    groupBox1.Visible = false;
                }
                else
                {
                    groupBox1.Visible = true;
                }
            }
        }

        #region overrides protected void InitializeTheChildren(IBMVsWidgetManager manager, string rootXML)
        /// <summary>
        /// Intialize this user control with the widget manager passed in 
        /// </summary>
        /// <param name="manager">IBM VS Widget Manager that contains this user control</param>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string rootXML)
        {
            // The combo box is cleared first so that calling this again does not append the
            // project names and the browse entry a second time.
            this.existingProjSelection.Items.Clear();
            this._childInitializer();
            // NLSize runs last and replaces the placeholder texts set in InitializeComponent with
            // loaded strings.
            this.NLSize();
        }
        #endregion

        protected void _childInitializer()
        {
            // The project names are added before the browse entry, so the browse entry is always
            // the last item in the list; with no projects it is the only one.
            this.populateTheDB2ProjectComboBox();
            this.existingProjSelection.Items.Add(CNLS.loadString("EXISITNG_PROJECT_GROUPBOX_BROWSE"));
            this.CheckBoxVisble = true;
            // Checking the no-project button runs its handler, which unchecks the other two; the
            // explicit unchecks and disables after it bring the inputs to the same state even if
            // the handler ran earlier. This button stays hidden (Visible is false in
            // InitializeComponent), so the initial choice is not shown to the user.
            this.noProjRadioBtn.Checked = true;
            this.existingProjRadioBtn.Checked = false;
            this.newProjRadioBtn.Checked = false;
            this.existingProjSelection.Enabled = false;
            this.newProjectSelection.Enabled = false;
            this.newProjDirLocationBtn.Enabled = false;
        }

        // Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Generated Code
        /// <summary>
        /// The no-project and existing-project buttons share the location (8, 16), and only the
        /// latter is visible; the check box starts checked, and the event handlers that drive the
        /// rest of the control are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.executeScriptCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.projectSelectiongroupBox = new System.Windows.Forms.GroupBox();
            this.newProjDirLocationBtn = new System.Windows.Forms.Button();
            this.newProjectSelection = new System.Windows.Forms.TextBox();
            this.newProjRadioBtn = new System.Windows.Forms.RadioButton();
            this.existingProjSelection = new System.Windows.Forms.ComboBox();
            this.existingProjRadioBtn = new System.Windows.Forms.RadioButton();
            this.noProjRadioBtn = new System.Windows.Forms.RadioButton();
            this.projectSelectiongroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // executeScriptCheckBox
            // 
            this.executeScriptCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.executeScriptCheckBox.Checked = true;
            this.executeScriptCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.executeScriptCheckBox.Font = new System.Drawing.Font("Arial", 8.25F);
            this.executeScriptCheckBox.Location = new System.Drawing.Point(8, 8);
            this.executeScriptCheckBox.Name = "executeScriptCheckBox";
            this.executeScriptCheckBox.Size = new System.Drawing.Size(544, 24);
            this.executeScriptCheckBox.TabIndex = 0;
            this.executeScriptCheckBox.Text = "text Execute script against the database";
            this.executeScriptCheckBox.CheckedChanged += new System.EventHandler(this.executeScript_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(0, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(512, 8);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // projectSelectiongroupBox
            // 
            this.projectSelectiongroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.projectSelectiongroupBox.Controls.Add(this.newProjDirLocationBtn);
            this.projectSelectiongroupBox.Controls.Add(this.newProjectSelection);
            this.projectSelectiongroupBox.Controls.Add(this.newProjRadioBtn);
            this.projectSelectiongroupBox.Controls.Add(this.existingProjSelection);
            this.projectSelectiongroupBox.Controls.Add(this.existingProjRadioBtn);
            this.projectSelectiongroupBox.Controls.Add(this.noProjRadioBtn);
            this.projectSelectiongroupBox.Location = new System.Drawing.Point(0, 48);
            this.projectSelectiongroupBox.Name = "projectSelectiongroupBox";
            this.projectSelectiongroupBox.Size = new System.Drawing.Size(512, 152);
            this.projectSelectiongroupBox.TabIndex = 1;
            this.projectSelectiongroupBox.TabStop = false;
            this.projectSelectiongroupBox.Text = "Project Selection";
            // 
            // newProjDirLocationBtn
            // 
            this.newProjDirLocationBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newProjDirLocationBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.newProjDirLocationBtn.Location = new System.Drawing.Point(472, 112);
            this.newProjDirLocationBtn.Name = "newProjDirLocationBtn";
            this.newProjDirLocationBtn.Size = new System.Drawing.Size(32, 20);
            this.newProjDirLocationBtn.TabIndex = 7;
            this.newProjDirLocationBtn.Text = "...";
            this.newProjDirLocationBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.newProjDirLocationBtn.Click += new System.EventHandler(this.newProjDirLocationBtn_Click);
            // 
            // newProjectSelection
            // 
            this.newProjectSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newProjectSelection.Location = new System.Drawing.Point(24, 112);
            this.newProjectSelection.Name = "newProjectSelection";
            this.newProjectSelection.Size = new System.Drawing.Size(448, 20);
            this.newProjectSelection.TabIndex = 6;
            this.newProjectSelection.Text = "";
            // 
            // newProjRadioBtn
            // 
            this.newProjRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newProjRadioBtn.Font = new System.Drawing.Font("Arial", 8.25F);
            this.newProjRadioBtn.Location = new System.Drawing.Point(8, 80);
            this.newProjRadioBtn.Name = "newProjRadioBtn";
            this.newProjRadioBtn.Size = new System.Drawing.Size(480, 24);
            this.newProjRadioBtn.TabIndex = 4;
            this.newProjRadioBtn.Text = "Add to a new project";
            this.newProjRadioBtn.CheckedChanged += new System.EventHandler(this.newProjRadioBtn_CheckedChanged);
            // 
            // existingProjSelection
            // 
            this.existingProjSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.existingProjSelection.Location = new System.Drawing.Point(24, 48);
            this.existingProjSelection.Name = "existingProjSelection";
            this.existingProjSelection.Size = new System.Drawing.Size(480, 21);
            this.existingProjSelection.TabIndex = 5;
            this.existingProjSelection.SelectedIndexChanged += new System.EventHandler(this.onSelectedIndexChange);
            // 
            // existingProjRadioBtn
            // 
            this.existingProjRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.existingProjRadioBtn.Font = new System.Drawing.Font("Arial", 8.25F);
            this.existingProjRadioBtn.Location = new System.Drawing.Point(8, 16);
            this.existingProjRadioBtn.Name = "existingProjRadioBtn";
            this.existingProjRadioBtn.Size = new System.Drawing.Size(488, 24);
            this.existingProjRadioBtn.TabIndex = 3;
            this.existingProjRadioBtn.Text = "Add to an existing project";
            this.existingProjRadioBtn.CheckedChanged += new System.EventHandler(this.existingProjRadioBtn_CheckedChanged);
            // 
            // noProjRadioBtn
            // 
            this.noProjRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noProjRadioBtn.Checked = true;
            this.noProjRadioBtn.Font = new System.Drawing.Font("Arial", 8.25F);
            this.noProjRadioBtn.Location = new System.Drawing.Point(8, 16);
            this.noProjRadioBtn.Name = "noProjRadioBtn";
            this.noProjRadioBtn.Size = new System.Drawing.Size(488, 24);
            this.noProjRadioBtn.TabIndex = 2;
            this.noProjRadioBtn.TabStop = true;
            this.noProjRadioBtn.Text = "No Project";
            this.noProjRadioBtn.Visible = false;
            this.noProjRadioBtn.CheckedChanged += new System.EventHandler(this.noProjRadioBtn_CheckedChanged);
            // 
            // IBMVSSelectProjWidget
            // 
            this.Controls.Add(this.projectSelectiongroupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.executeScriptCheckBox);
            this.Name = "IBMVSSelectProjWidget";
            this.Size = new System.Drawing.Size(512, 208);
            this.projectSelectiongroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void newProjDirLocationBtn_Click(object sender, EventArgs e)
        {
            //Bring up a save file dialog to obtain the filename.
            String filter = CNLS.loadString("DB2_PROJECT_FILES_GENDDL") + " (*.ibmdbp)|*.ibmdbp";
            // SaveAFileDlg returns the dialog's FileName whether or not the user confirmed, so a
            // blank result (cancel) leaves the text box unchanged.
            String sTemp = this.SaveAFileDlg(filter, CNLS.loadString("NEW_DB2_PROJECT_LOCATION"), this);
            if ((null != sTemp) && (sTemp.Length != 0))
            {
                this.newProjectSelection.Text = sTemp;
            }
        }

        private void existingProjSelection_TextChanged()
        {
        }

        #region Public Widget Members
        /// <summary>
        /// This function needs to be in alighnment with whatever ProjectHandler's CreateAProject requires as its input.
        /// </summary>
        public string GetDB2ProjectName()
        {
            // Stays null when neither the existing- nor the new-project button is checked, which
            // is what WriteXML and ToXML then store as the file.
            string projectName = null;
            if (this.existingProjRadioBtn.Checked)
            {
                projectName = this.existingProjSelection.Text;
            }
            else if (this.newProjRadioBtn.Checked)
            {
                projectName = this.newProjectSelection.Text;
            }
            return projectName;
        }

        /// <summary>
        /// This function need to be in alighnment with aboce get node.
        /// </summary>
        public void SetDB2ProjectName(String projName)
        {
            // Which control receives the name depends on the radio button checked at call time, so
            // a selection must be applied before this is called, as setTheWidgetState does; with
            // no project selected the name is dropped.
            if (this.existingProjRadioBtn.Checked)
            {
                setExistingProjSelectionTextBox(projName);
            }
            else if (this.newProjRadioBtn.Checked)
            {
                this.newProjectSelection.Text = projName  ;
            }
        }
        #endregion Public Widget Members

        #region Helper functions
        
        /// <summary>
        /// Uses the same mapping as the UserProjectSelection setter: anything but the two project
        /// values selects no project.
        /// </summary>
        public void SetRadioBtnSelection(IBMVSSelectProjWidget.UserSelection selection)
        {
            if (selection.Equals(IBMVSSelectProjWidget.UserSelection.EXISTING_PROJECT))
            {
                this.existingProjRadioBtn.Checked = true;
            }
            else if (selection.Equals(IBMVSSelectProjWidget.UserSelection.NEW_PROJECT))
            {
                this.newProjRadioBtn.Checked = true;
            }
            else
            {
                this.noProjRadioBtn.Checked = true;
            }
        }
        private void existingProjRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Only the button that becomes checked acts; the CheckedChanged event of the button
            // being unchecked also fires, but its handler does nothing because of this test.
            if (this.existingProjRadioBtn.Checked)
            {
                this.noProjRadioBtn.Checked = false;
                this.newProjRadioBtn.Checked = false;
                this.existingProjSelection.Enabled = true;
                this.newProjDirLocationBtn.Enabled = false;
                this.newProjectSelection.Enabled = false;
            }
        }


        private void newProjRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the path text box and its browse button and disables the combo box, so only
            // the input for the chosen option can be edited.
            if (this.newProjRadioBtn.Checked)
            {
                this.noProjRadioBtn.Checked = false;
                this.existingProjRadioBtn.Checked = false;
                this.newProjDirLocationBtn.Enabled = true;
                this.newProjectSelection.Enabled = true;
                this.existingProjSelection.Enabled = false;
                
            }
        }

        private void noProjRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // All three inputs are disabled, since no file name is needed without a project.
            if (this.noProjRadioBtn.Checked)
            {
                this.existingProjRadioBtn.Checked = false;
                this.newProjRadioBtn.Checked = false;
                this.newProjDirLocationBtn.Enabled = false;
                this.newProjectSelection.Enabled = false;
                this.existingProjSelection.Enabled = false;
            }
        }

        private void populateTheDB2ProjectComboBox()
        {
            // SortedList enumerates its keys in sorted order, so the combo box lists the project
            // names alphabetically.
            SortedList projectNames = IBMVSDesignerUtilities.GetDB2ProjectNamesForTheCurrentSolution();
            // With a null or empty list the method returns before setting SelectedIndex, leaving
            // the combo box without a selection.
            if (null == projectNames || projectNames.Count == 0 )
            {
                return;
            }
            IEnumerator projectNamesList = projectNames.Keys.GetEnumerator();
            while (projectNamesList.MoveNext())
            {
                string item = (string)projectNamesList.Current;
                this.existingProjSelection.Items.Add(item);
            }
            // Selecting index 0 raises onSelectedIndexChange; the first item is a project name,
            // not the browse entry, so no file dialog opens here.
            this.existingProjSelection.SelectedIndex = 0;
        }

        private void newProjectSelection_TextChanged(object sender, EventArgs e)
        {
        }

        private void onSelectedIndexChange(object sender, EventArgs e)
        {
            // The text must be non-blank, which also skips the event raised when the selection is
            // cleared.
            if ((null != existingProjSelection.Text) && (existingProjSelection.Text.Trim().Length != 0))
            {
                // Only the browse entry opens a file dialog; picking a listed project name just
                // leaves it as the combo box text.
                if ( 0 == string.Compare (existingProjSelection.SelectedItem.ToString(), CNLS.loadString("EXISITNG_PROJECT_GROUPBOX_BROWSE")))
                {
                    String filter = CNLS.loadString("DB2_PROJECT_FILES_GENDDL") + " (*.ibmdbp)|*.ibmdbp";
                    
                    String sTemp = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.SelectAFileDlg(filter, CNLS.loadString("EXISTING_DB2_PROJECT_LOCATION"), this);
                    if ((null != sTemp) && (sTemp.Trim().Length != 0))
                    {
                        // The chosen file is inserted at the top of the list and shown as the
                        // text, so the browse entry stays last.
                        this.setExistingProjSelectionTextBox(sTemp);
                    }
                    else
                    {
                        // A blank result, such as a cancelled dialog, clears the selection so that
                        // the browse entry is not left as the chosen project.
                        this.existingProjSelection.SelectedIndex = -1;
                    }
                }
            }

        }
        #endregion

        private void setExistingProjSelectionTextBox (string existingProjectFileName)
        {
            // Null or blank names are ignored, leaving the current combo box text as it was.
            if ((null == existingProjectFileName) || (existingProjectFileName.Trim().Length == 0))
            {
                return;
            }

            // A file already in the list is only shown, so picking the same file twice does not
            // add a duplicate item.
            if (this.existingProjSelection.Items.Contains(existingProjectFileName))
            {
                this.existingProjSelection.Text = existingProjectFileName;
            }
            else
            {
                this.existingProjSelection.Items.Insert(0, existingProjectFileName);
                this.existingProjSelection.Text = existingProjectFileName;
            }
        }
        private void executeScript_CheckedChanged(object sender, EventArgs e)
        {
            // With the check box cleared, the no-project option is disabled and a project is
            // required. Checking the no-project button runs its handler, and the test below is
            // then true, so the existing-project button is checked; its handler unchecks the other
            // two and enables the combo box. The net result is always the existing-project option.
            if (this.executeScriptCheckBox.Checked == false)
            {
                this.noProjRadioBtn.Enabled = false;
                this.noProjRadioBtn.Checked = true;
                if (this.noProjRadioBtn.Checked == true)
                {
                    this.existingProjRadioBtn.Checked = true;
                }
            }
            else
            {
                // With the check box set, both project buttons are unchecked and all inputs
                // disabled; the no-project button is re-enabled but not checked, and
                // UserProjectSelection then reports NO_PROJECT because neither project button is
                // checked.
                this.noProjRadioBtn.Enabled = true;
                this.existingProjRadioBtn.Checked = false;
                this.existingProjSelection.Enabled = false;
                this.newProjRadioBtn.Checked = false;
                this.newProjDirLocationBtn.Enabled = false;
                this.newProjectSelection.Enabled = false;
            }

        }

        public bool GetCheckBoxState()
        {
            return this.executeScriptCheckBox.Checked;
        }
        #region QueryDesigner Utility functions

        protected override void InitializeTheMasterDomModel(string widgetsXMLPath)
        {
            CreateProjectSelectionXMLNodes(this);
        }

        /// <summary>
        /// Creates the project selection nodes in the master model if they are not there yet.
        /// </summary>
        /// <param name="manager">The widget core object.</param>
        internal static void CreateProjectSelectionXMLNodes(IBMVSWidgetCore manager)
        {
            // Nodes are created only under the manager's model root; if that root is missing
            // nothing is done.
            XmlNode querySessionRoot = manager.MasterModelDOM.SelectSingleNode(manager.ModelDOMXpath);
            if (querySessionRoot == null)  return;
            XmlNode resultsetGroupNode = querySessionRoot.SelectSingleNode("PROJECT_SELECTION_OPTIONS");
            // An existing options node is left untouched, so calling this repeatedly does not
            // overwrite saved state.
            if (resultsetGroupNode != null) return;
            XmlNode projActionSelectionNode = manager.CreateAndAppendNode("PROJECT_SELECTION_OPTIONS", querySessionRoot);
            XmlNode userSelectionNode = manager.CreateAndAppendNode("USERSELECTION", projActionSelectionNode);
            // Default values match what the control's initial state would write: no project, an
            // empty file element, and "True", which is the text bool.ToString gives for a checked
            // box.
            userSelectionNode.InnerText = IBMVSSelectProjWidget.UserSelection.NO_PROJECT.ToString();
            userSelectionNode = manager.CreateAndAppendNode("USERSELECTION_FILE", projActionSelectionNode);
            userSelectionNode = manager.CreateAndAppendNode("EXECUTE_SCRIPT_CHECKBOX", projActionSelectionNode);
            userSelectionNode.InnerText = "True";
        }
        public override void NLSize()
        {
            // Each control's visible text and accessible name are set from the same loaded string,
            // so screen readers announce what is displayed.
            this.existingProjRadioBtn.Text = CNLS.loadString("PROJ_SELECTION_EXISTINGPROJ");
            this.existingProjRadioBtn.AccessibleName = CNLS.loadString("PROJ_SELECTION_EXISTINGPROJ");
            this.existingProjRadioBtn.AccessibleRole = AccessibleRole.RadioButton;

            this.newProjRadioBtn.Text = CNLS.loadString("PROJ_SELECTION_NEWPROJ");
            this.newProjRadioBtn.AccessibleName = CNLS.loadString("PROJ_SELECTION_NEWPROJ");
            this.newProjRadioBtn.AccessibleRole = AccessibleRole.RadioButton;

            this.noProjRadioBtn.Text = CNLS.loadString("PROJ_SELECTION_NOPROJECT");
            this.noProjRadioBtn.AccessibleName = CNLS.loadString("PROJ_SELECTION_NOPROJECT");
            this.noProjRadioBtn.AccessibleRole = AccessibleRole.RadioButton;

            this.projectSelectiongroupBox.Text = CNLS.loadString("PROJ_SELECTION_GROUPBOX");
            this.projectSelectiongroupBox.AccessibleName = CNLS.loadString("PROJ_SELECTION_GROUPBOX");
            this.projectSelectiongroupBox.AccessibleRole = AccessibleRole.Grouping;

            this.executeScriptCheckBox.Text = CNLS.loadString("EXECUTE_CHECKBOX_LABEL");
            this.executeScriptCheckBox.AccessibleName = CNLS.loadString("EXECUTE_CHECKBOX_LABEL");
            this.executeScriptCheckBox.AccessibleRole = AccessibleRole.CheckButton;

            this.existingProjSelection.AccessibleRole = AccessibleRole.ComboBox;
            this.newProjectSelection.AccessibleRole = AccessibleRole.Text;
            this.newProjDirLocationBtn.AccessibleRole = AccessibleRole.PushButton;

        }
        #endregion

        #region IBMVSWidgetCore Members

        public override void WriteXML(System.Xml.XmlTextWriter writer)
        {
            //Caller of WriteXML has already written a startElement with tag "PROJECT_SELECTION_WIDGET_NAME"
            writer.WriteStartElement("PROJECT_SELECTION_OPTIONS");
            // The enum name is written, which is the form setTheWidgetState passes to Enum.Parse
            // when it reads the value back.
            writer.WriteElementString("USERSELECTION", this.UserProjectSelection.ToString());
            writer.WriteElementString("USERSELECTION_FILE", GetDB2ProjectName());
            writer.WriteElementString("EXECUTE_SCRIPT_CHECKBOX", this.executeScriptCheckBox.Checked.ToString());
            writer.WriteEndElement();
        }
        public override void ReadXML(XmlNode root) 
        {
            // Reading is done by setTheWidgetState, the same routine FromXML uses with the
            // manager's node.
            setTheWidgetState(root);
        }

        private void setTheWidgetState(XmlNode node)
        {
            if (null == node) return;
            XmlNode projectSelectionNode = node.SelectSingleNode("PROJECT_SELECTION_OPTIONS");
            if (null == projectSelectionNode)
            {
                // Without a saved options node, the second item is selected when the list has at
                // least two entries. For projects A and B plus the browse entry, B is selected.
                // With a single project plus the browse entry, index 1 is the browse entry, so
                // onSelectedIndexChange opens the file dialog.
                if (this.existingProjSelection.Items.Count > 1)
                {
                    this.existingProjSelection.SelectedIndex = 1;
                }
                return;
            }
            string userSelection = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(projectSelectionNode, "USERSELECTION");
            if ((null == userSelection) || (userSelection.Trim().Length == 0))
            {
                // A missing or blank value falls back to no project.
                this.UserProjectSelection = IBMVSSelectProjWidget.UserSelection.NO_PROJECT;
            }
            else
            {
                // Enum.Parse is case-sensitive and throws ArgumentException for any text that is
                // not one of the three enum names, and that exception leaves this method.
                this.UserProjectSelection = (IBMVSSelectProjWidget.UserSelection)Enum.Parse(typeof(IBMVSSelectProjWidget.UserSelection), userSelection.Trim());
            }
            // The selection is applied before the name, because SetDB2ProjectName picks the combo
            // box or the text box from the checked button.
            SetDB2ProjectName(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(projectSelectionNode, "USERSELECTION_FILE"));
            // Setting the check box below can run executeScript_CheckedChanged, which overwrites
            // the radio buttons; for example, clearing it forces the existing-project option. The
            // value read back here is the one to restore afterwards.
            IBMVSSelectProjWidget.UserSelection savedSelection = this.UserProjectSelection;
            string sTemp = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(projectSelectionNode, "EXECUTE_SCRIPT_CHECKBOX");
            // A missing element or any casing of "true" checks the box; any other text, including
            // an empty element, clears it.
            if ((null == sTemp) || (sTemp.Trim().ToUpperInvariant().Equals("TRUE")))
            {
                this.executeScriptCheckBox.Checked = true;
            }
            else
            {
                this.executeScriptCheckBox.Checked = false;
            }
            // The check box handler may change the radio buttons, so the saved choice is applied again.
            this.UserProjectSelection = savedSelection;
        }
        public override void ToXML() 
        {
            // Nothing is stored until a manager with a master DOM is attached.
            if (null == UIManager) return;
            XmlDocument masterModelDOM = UIManager.MasterModelDOM;
            if (masterModelDOM == null) return;
            // The paths are relative to this widget's node and mirror the element names WriteXML
            // and CreateProjectSelectionXMLNodes use.
            SetXmlNodeValueRelative("PROJECT_SELECTION_OPTIONS/USERSELECTION", this.UserProjectSelection.ToString());
            SetXmlNodeValueRelative("PROJECT_SELECTION_OPTIONS/USERSELECTION_FILE", GetDB2ProjectName());
            SetXmlNodeValueRelative("PROJECT_SELECTION_OPTIONS/EXECUTE_SCRIPT_CHECKBOX", this.executeScriptCheckBox.Checked.ToString());
        }
        public override void FromXML() 
        {
            if (null == UIManager) return;
            // The widget's node is passed as the parent of PROJECT_SELECTION_OPTIONS, the same
            // shape ReadXML receives.
            setTheWidgetState (GetXMLNodeAbsolute());
        }
        public override bool Validation() 
        {
            // The && operator stops at the first failing check, so at most one message box is
            // shown for each call.
            if (this.existingProjRadioBtn.Checked)
            {
                return this.validateTheProjectName(this.existingProjSelection.Text) && this.fileValidationForExisitngProject(this.existingProjSelection.Text);
            }
            else if (this.newProjRadioBtn.Checked)
            {
                return this.validateTheProjectName(this.newProjectSelection.Text) && this.fileValidationForNewProject(this.newProjectSelection.Text);
            }
            // Choosing no project needs no file and always passes.
            return true;
        }

        private bool validateTheProjectName(string text)
        {

            if ((null == text) || (text.Trim().Length == 0))
            {
                MessageBox.Show(CNLS.loadString("DB2PROJ_FILENAME_NOTENTERED"), CNLS.loadString("DB2PROJ_FILENAME_NOTENTERED_CAPTION"));
                return false;
            }
            // The browse entry can end up as the combo box text, so it is rejected as a project
            // name.
            if (text.Equals(CNLS.loadString("EXISITNG_PROJECT_GROUPBOX_BROWSE")))
            {
                MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_INVALID"), CNLS.loadString("DB2_PROJ_SEL_INVALID_TITLE"));
                return false;
            }
            return true;

        }

        private bool fileValidationForNewProject(string proj)
        {
                try
                {
                    // For "C:\work\proj" the root is "C:\", the file name is "proj" and the
                    // directory is "C:\work"; a relative path such as "proj" has an empty root and
                    // is rejected below.
                    String sTemp = Path.GetPathRoot(proj);
                    String extension = Path.GetExtension(proj);
                    string fileName = Path.GetFileName(proj);
                    string fileDir = Path.GetDirectoryName(proj);
                    if ((null == sTemp) || (sTemp.Trim().Length == 0))
                    {
                        MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_INVALID_PATH_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_INVALID_PATH_TITLE"));
                        return false;

                    }

                    // Only the drive or share root has to exist; missing subfolders are not
                    // rejected here.
                    if (Directory.Exists(sTemp) == true)
                    {
                        if ((null == fileName) || (fileName.Trim().Length == 0))
                        {
                            MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_MISSINGFILENAME_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_INVALIDFILENAME_TITLE"));
                            return false;

                        }


                        // For "C:\work\proj" this checks only "work"; for "C:\proj.ibmdbp" the
                        // directory is the root itself, which passes without any name check.
                        if (!this.validateDirectoryNames(fileDir))
                        {
                            MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_INVALID_FILEORDIRECTORY_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_INVALID_FILEORDIRECTORY_TITLE"));
                            return false;
                        }
                        if (!this.ValidateProjectFileName(fileName))
                        {
                            MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_INVALID_FILEORDIRECTORY_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_INVALID_FILEORDIRECTORY_TITLE"));
                            return false;
                        }
                        if (Path.HasExtension(proj) == true)
                        {
                            // String.Equals is an ordinal, case-sensitive comparison, so ".IBMDBP"
                            // is rejected with the extension message.
                            if (!Path.GetExtension(proj).Equals("." + IBMVSSelectProjWidget.projectExtension))
                            {
                                MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_INVALID_EXTENSION_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_INVALID_EXTENSION_TITLE"));
                                return false;
                            }
                        }
                        else
                        {
                            // The extension is added only to the local copy for the existence
                            // check below; the text box and GetDB2ProjectName still return the
                            // name without it.
                            proj = proj + "." + IBMVSSelectProjWidget.projectExtension;
                        }
                        if (File.Exists(proj) == true)
                        {
                            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                            // SaveAFileDlg turns off the dialog's own overwrite prompt, so this
                            // Yes/No box is where an existing file is confirmed; No fails
                            // validation.
                            DialogResult result = MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_OVERWRITE_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_OVERWRITE_TITLE"), buttons);
                            if (result == DialogResult.Yes)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_INVALID_PATH_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_INVALID_PATH_TITLE"));
                        return false;

                    }
                }
                catch
                {
                    // Path methods can throw on malformed input, which is reported the same way as
                    // a bad root.
                    MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_INVALID_PATH_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_INVALID_PATH_TITLE"));
                    return false;

                }

        }


        private bool fileValidationForExisitngProject(string proj)
        {
           
            try
            {
                // The file must already exist on disk; a path that is only in the combo box list
                // does not pass.
                if (File.Exists(proj) == false)
                {
                    MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_FILENOTEXISTS_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_INVALIDFILENAME_TITLE"));
                    return false;

                }
                // A path with no extension at all passes, as long as the file exists.
                if (Path.HasExtension(proj) == true )
                {
                    if (!Path.GetExtension(proj).Equals("." + IBMVSSelectProjWidget.projectExtension))
                    {
                        MessageBox.Show(CNLS.loadString("DB2_PROJ_SEL_INVALID_EXTENSION_CAPTION"), CNLS.loadString("DB2_PROJ_SEL_INVALID_EXTENSION_TITLE"));
                        return false;
                    }
                }
                return true;

            }
            catch
            {
                // Any exception fails validation silently, without a message box.
                return false;

            }

        }
        /// <summary>
        /// Once we have the name of the file with path and extension, validate the directory names.
        /// </summary>
        /// <param name="path">The directory part of the project file path.</param>
        public bool validateDirectoryNames(string path)
        {
            DirectoryInfo directoryInfo;
            try
            {
                // Null or blank input fails, as does any exception thrown while building
                // DirectoryInfo objects.
                if ((null == path) || (path.Trim().Length == 0))
                {
                    return false;
                }
                directoryInfo = new DirectoryInfo(path);
                String directoryName = null;
                directoryName = directoryInfo.Name;
                
                // The walk goes up from the last folder and stops at the root, whose name (such as
                // "C:\") would fail ValidateDirectoryName because of its colon. For "C:\a\b" it
                // checks "b", then "a", then stops at "C:\".
                if (!(directoryName.Equals(directoryInfo.Root.Name)))
                {
                    directoryInfo = directoryInfo.Parent;
                    if (ValidateDirectoryName( directoryName) == false)
                        return false;
                    while (!(directoryInfo.Name.Equals(directoryInfo.Root.Name)))
                    {
                        directoryName = directoryInfo.Name;
                        if (ValidateDirectoryName(directoryName) == false)
                            return false;

                        directoryInfo = directoryInfo.Parent;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }

        public bool ValidateDirectoryName(string name)
        {

            char[] invalidChars = { '*', ':', '?', '<', '>', '|','"' };//Incomplete List Check for more details
            // Blank names fail as well as names containing any listed character; the colon in the
            // list is why a drive root must never reach this method.
            if ( (null == name) || (name.Trim().Length == 0) || (name.IndexOfAny (invalidChars) >= 0))
            {
                return false;
            }
            return true;
        }

        public bool ValidateProjectFileName(string name)
        {
            
            // Slashes are included here, unlike in the directory check, because this is a single
            // file name that must not contain a path separator.
            char[] invalidChars = { '*', ':', '?', '<', '>', '|', '"', '/', '\\', '&', '#','%' };//Incomplete List Check for more details
            if ((null == name) || (name.Trim().Length == 0) || (name.IndexOfAny(invalidChars) >= 0))
            {
                return false;
            }
            return true;
        }
        public string SaveAFileDlg(string filter, string title,IWin32Window ctrl)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = filter;
                saveFileDialog.Title = title;
                // The dialog does not warn about an existing file; fileValidationForNewProject
                // asks instead when the input is validated.
                saveFileDialog.OverwritePrompt = false;
                saveFileDialog.ShowDialog(ctrl);
                // The dialog's result is not checked, so a cancelled dialog returns its FileName
                // unchanged, which for a newly created dialog is an empty string that the caller
                // ignores.
                return saveFileDialog.FileName;
            }
        }
        #endregion
        
        
    }
}
