/*
 * Provides a WinForms control for editing a list of DB2 parameters. A list box holds DB2Param
 * objects, and a group of editors (name, mode, position, data type, source column, source version,
 * nullable) edits whichever one is CurrentParam. Selecting a list item makes it CurrentParam, and
 * FillInTheParamRelatedGUIControls copies its fields into the editors; each editor's change
 * handler writes back into CurrentParam. Parameters come in from a DB2Command, a parameter list or
 * SQL text parsed by DB2SQLPAnalyzer. They go out ordered by paramOrderPosition through
 * GetTheLatestParamList, and renames and some removals raise CommandTextReplaceParamEvent for the
 * owner. SetUpSPRelatedWidgets and SetUpCommandTextRelatedWidgets switch between a restricted mode
 * and a fully editable mode.
 */
#define TRACE
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.Media;

using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui;
namespace IBM.Data.Tools.db2vcmui.gui
{
    /// <summary>
    /// Most editor handlers skip writing when CurrentParam is null. ParamNameField_LostFocus,
    /// ParamListBox_OnAddListItem and ParamListBox_OnRemoveListItemAfter read it without that
    /// check, so they depend on a parameter being current when they run.
    /// </summary>
    public class DB2ParameterWidget : System.Windows.Forms.UserControl
    {
        #region Events
        /// <summary>
        /// On a rename it is raised with ":oldName" as the constructor argument and ":newName" in
        /// StringData. When a parameter with a non-empty Origin is removed, it is raised with "?"
        /// as the constructor argument and ":name" in StringData. The subscriber decides how the
        /// command text changes.
        /// </summary>
        public event CommandTextReplaceEvent CommandTextReplaceParamEvent;
        public delegate void CommandTextReplaceEvent(
            object sender,
            IBMVSNetEventArgs arg);

        /// <summary>
        /// Raised only when an external button was registered through RegisterTheGenerateButton. It
        /// carries false in stored-procedure mode and true in command-text mode, so the owner shows
        /// or hides that button instead of this control doing it.
        /// </summary>
        public event CommandTextParamGenBtnEvent OnGenButtonVisible;
        public delegate void CommandTextParamGenBtnEvent(
            object sender,
            bool visible,
            System.Windows.Forms.Button genButton);

        #endregion Events

        #region Control Variables
        /// <summary>
        /// Holds DB2Param objects added under their paramName. Its designer settings forbid
        /// duplicate names, which routes duplicates to ParamListBox_OnDuplcateItemEncountered.
        /// </summary>
        private IBMVSNetListBox ParamListBox;
        private System.Windows.Forms.GroupBox ParamParameterGroupBox;
        private IBMDB2DataTypeWidget ParameterType;

        private System.Windows.Forms.Label CourceColumnLabel;
        private System.Windows.Forms.CheckBox IsNullableCheckBox;
        private System.Windows.Forms.Label ParamModeLabel;
        private System.Windows.Forms.ComboBox ParamModeComboBox;
        private System.Windows.Forms.Label ParamOrderLabel;
        private System.Windows.Forms.NumericUpDown ParamPositionField;
        private System.Windows.Forms.TextBox ParamNameField;
        private System.Windows.Forms.Label ParamNameLabel;

        private System.ComponentModel.Container components;
        #endregion Control Variables
        #region Static Member Variables

        /// <summary>
        /// Set only through the CurrentParam setter, so ParameterType is always bound to the same
        /// object the other editors write into.
        /// </summary>
        private IBM.Data.Tools.BravoZa.DB2Param m_currentParam = null;
        /// <summary>
        /// Re-entry guard for FillInTheParamRelatedGUIControls. Assigning editor values there
        /// raises their change events, and this flag makes nested calls return at once.
        /// </summary>
        private bool m_alreadyInProcessOfExecuting = false;

        private System.Windows.Forms.ComboBox SourceVersionComoBox;
        private System.Windows.Forms.Label SourceVersionLabel;
        /// <summary>
        /// Backing collection for ParamListBox, wired in the constructor. SetTheCollectionList can
        /// point the list box elsewhere without updating this field.
        /// </summary>
        private System.Collections.SortedList m_parametersList;
        /// <summary>
        /// Built-in generate button. It is hidden once an external button is registered, and its
        /// visibility is then left to the OnGenButtonVisible subscriber.
        /// </summary>
        public System.Windows.Forms.Button ParamGenerateButton = null;
        private CommandTextWidgetManager m_manager = null;

        /// <summary>
        /// Optional SQL parser. While it is null, AutoReflectTheParameters(string) leaves the list
        /// unchanged for any non-blank text.
        /// </summary>
        public IBM.Data.Tools.db2vcmui.nongui.DB2SQLParserAnalyzer DB2SQLPAnalyzer = null;
        private System.Windows.Forms.ComboBox SourceColumnComboBox;

        /// <summary>
        /// Upper limit applied by ValidateTheNameField to the trimmed parameter name; longer names
        /// are cut to their first 18 characters.
        /// </summary>
        private static int MAX_NAME_LENGTH = 18;

        #endregion Static Member Variables

        #region Constructor and friends

        /// <summary>
        /// External generate button supplied by the host. When non-null, the SetUp methods report
        /// visibility through OnGenButtonVisible instead of toggling ParamGenerateButton.
        /// </summary>
        public System.Windows.Forms.Button m_genButton = null;

        //------------------------------
        // DB2ParameterWidget
        //------------------------------
        public DB2ParameterWidget()
        {
            // Created before InitializeComponent runs, so the collection exists when it is
            // attached to ParamListBox below.
            m_parametersList = new SortedList();
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Runs after InitializeComponent so the child controls created there exist when IME
            // mode and the user's font are applied.
            IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);
            IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForControl(this);

            // Leaving the source column box normalises its text and stores it on CurrentParam; see
            // SourceColumnComboBox_LostFocus.
            this.SourceColumnComboBox.LostFocus += new System.EventHandler(SourceColumnComboBox_LostFocus);

            IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);

            // The parameter name is committed to CurrentParam and the list entry only when the
            // name field loses focus.
            this.ParamNameField.LostFocus += new System.EventHandler(ParamNameField_LostFocus);

            // Replaces the designer's placeholder texts, such as "&Add" and "Add Your Label text
            // Here", with localized strings and fills the mode and version drop-downs.
            putUpAllTheLabels();
            // Links the position spinner to the list box so the list box can drive it together
            // with its item order.
            ParamListBox.RegisterNumericUpDownControl(ParamPositionField);

            // The list box operates directly on m_parametersList, so items added or removed
            // through it change this SortedList instance.
            ParamListBox.ListBoxItemObjectCollection = this.m_parametersList;

            IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.parameterspecification");

        } // DB2ParameterWidget

        /// <summary>
        /// Swaps the list box's backing collection for the caller's SortedList; later list box
        /// operations act on that list.
        /// </summary>
        public void SetTheCollectionList(SortedList sl)
        {
            ParamListBox.ListBoxItemObjectCollection = sl;
        } // SetTheCollectionList

        /// <summary>
        /// Every caption and accessible name comes from CNLS.loadString, and this also fills the
        /// mode and source version drop-downs. It must run once, because each call appends the
        /// drop-down items again.
        /// </summary>
        private void putUpAllTheLabels()
        {
            ParamListBox.ListBoxLabel =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_LSTBOX_LBL");
            ParamListBox.RemoveButtonText =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_RMVBTN_LBL");
            ParamListBox.AddButtonText =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_ADDBTN_LBL");

            this.ParamParameterGroupBox.Text =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_GRPBOX_LBL");
            ParamNameLabel.Text =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_NAME_FLD_LBL");
            ParamNameField.AccessibleDescription = ParamNameLabel.Text;
            ParamNameField.AccessibleName = ParamNameLabel.Text;

            ParamModeLabel.Text =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_MODE_FLD_LBL");
            ParamModeComboBox.AccessibleDescription = ParamModeLabel.Text;
            ParamModeComboBox.AccessibleName = ParamModeLabel.Text;

            ParamOrderLabel.Text =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_ORDER_FLD_LBL");
            ParamPositionField.AccessibleDescription = ParamOrderLabel.Text;
            ParamPositionField.AccessibleName = ParamOrderLabel.Text;

            SourceColumnComboBox.AccessibleName =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_SRCCLMN_FLD_LBL");
            SourceColumnComboBox.AccessibleDescription =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_SRCCLMN_FLD_LBL");

            this.SourceVersionComoBox.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_SOURCE_VERSION_LABEL");
            this.SourceVersionComoBox.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_SOURCE_VERSION_LABEL");

            this.ParamNameField.AccessibleName =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_NAME_FLD_LBL");
            this.ParamNameField.AccessibleDescription =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_NAME_FLD_LBL");

            this.ParamModeComboBox.AccessibleName =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_MODE_FLD_LBL");
            this.ParamModeComboBox.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_MODE_FLD_LBL");

            this.ParamPositionField.AccessibleName =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_ORDER_FLD_LBL");
            this.ParamPositionField.AccessibleDescription =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_ORDER_FLD_LBL");

            CourceColumnLabel.Text =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_SRCCLMN_FLD_LBL");
            IsNullableCheckBox.Text =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_ISNULLABLE_FLD_LBL");

            SourceVersionLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_SOURCE_VERSION_LABEL");

            IsNullableCheckBox.AccessibleName =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_ISNULLABLE_FLD_LBL");
            IsNullableCheckBox.AccessibleDescription =
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DB2PARM_ISNULLABLE_FLD_LBL");

            // The four mode entries are localized display strings, and the fill method selects by
            // CurrentParam.paramMode. A stored mode therefore appears selected only when it equals
            // one of these strings exactly.
            ParamModeComboBox.Items.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_PARAM_TYPE_IN"));
            ParamModeComboBox.Items.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_PARAM_TYPE_OUT"));
            ParamModeComboBox.Items.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_PARAM_TYPE_IN_OUT"));
            ParamModeComboBox.Items.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_PARAM_TYPE_RETURN_VALUE"));

            // Entries are DataRowVersion enum names such as "Current". SourceVersion is stored and
            // shown as this text.
            SourceVersionComoBox.Items.Add(DataRowVersion.Current.ToString());
            SourceVersionComoBox.Items.Add(DataRowVersion.Default.ToString());
            SourceVersionComoBox.Items.Add(DataRowVersion.Original.ToString());
            SourceVersionComoBox.Items.Add(DataRowVersion.Proposed.ToString());

            // Overrides the designer caption of the built-in button with the localized "GENERATE"
            // string.
            ParamGenerateButton.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GENERATE");
            ParamGenerateButton.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GENERATE");
            ParamGenerateButton.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GENERATE");
        } // putUpAllTheLabels

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true, that is, from an explicit
            // Dispose call rather than finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Constructor and friends

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DB2ParameterWidget));
            this.ParamListBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
            this.ParamParameterGroupBox = new System.Windows.Forms.GroupBox();
            this.SourceColumnComboBox = new System.Windows.Forms.ComboBox();
            this.SourceVersionLabel = new System.Windows.Forms.Label();
            this.SourceVersionComoBox = new System.Windows.Forms.ComboBox();
            this.ParameterType = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
            this.CourceColumnLabel = new System.Windows.Forms.Label();
            this.IsNullableCheckBox = new System.Windows.Forms.CheckBox();
            this.ParamModeLabel = new System.Windows.Forms.Label();
            this.ParamModeComboBox = new System.Windows.Forms.ComboBox();
            this.ParamOrderLabel = new System.Windows.Forms.Label();
            this.ParamPositionField = new System.Windows.Forms.NumericUpDown();
            this.ParamNameField = new System.Windows.Forms.TextBox();
            this.ParamNameLabel = new System.Windows.Forms.Label();
            this.ParamGenerateButton = new System.Windows.Forms.Button();
            this.ParamParameterGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ParamPositionField)).BeginInit();
            this.SuspendLayout();
            //
            // ParamListBox
            //
            this.ParamListBox.AccessibleDescription = ((string)(resources.GetObject("ParamListBox.AccessibleDescription")));
            this.ParamListBox.AccessibleName = ((string)(resources.GetObject("ParamListBox.AccessibleName")));
            this.ParamListBox.AddButtonText = "&Add";
            this.ParamListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamListBox.Anchor")));
            this.ParamListBox.AutoScroll = ((bool)(resources.GetObject("ParamListBox.AutoScroll")));
            this.ParamListBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ParamListBox.AutoScrollMargin")));
            this.ParamListBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ParamListBox.AutoScrollMinSize")));
            this.ParamListBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamListBox.BackgroundImage")));
            this.ParamListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamListBox.Dock")));
            this.ParamListBox.DontTouchTheEnability = false;
            this.ParamListBox.DuplicateNotAllowed = true;
            this.ParamListBox.Enabled = ((bool)(resources.GetObject("ParamListBox.Enabled")));
            this.ParamListBox.Font = ((System.Drawing.Font)(resources.GetObject("ParamListBox.Font")));
            this.ParamListBox.IgnoreSelectedIndexChanged = false;
            this.ParamListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamListBox.ImeMode")));
            this.ParamListBox.ListBoxItemObjectCollection = null;
            this.ParamListBox.ListBoxLabel = "Add Your Label text Here";
            this.ParamListBox.Location = ((System.Drawing.Point)(resources.GetObject("ParamListBox.Location")));
            this.ParamListBox.Name = "ParamListBox";
            this.ParamListBox.RemoveButtonText = "&Remove";
            this.ParamListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamListBox.RightToLeft")));
            this.ParamListBox.SelectedListBoxItemIndex = -1;
            this.ParamListBox.Size = ((System.Drawing.Size)(resources.GetObject("ParamListBox.Size")));
            this.ParamListBox.TabIndex = ((int)(resources.GetObject("ParamListBox.TabIndex")));
            this.ParamListBox.Visible = ((bool)(resources.GetObject("ParamListBox.Visible")));
            this.ParamListBox.OnSelectedItemChanged += new System.EventHandler(this.ParamListBox_OnSelectedItemChanged);
            this.ParamListBox.OnMoveUpListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveUpListItemBefore);
            this.ParamListBox.OnAddClickButton += new System.EventHandler(this.ParamListBox_OnAddClickButton);
            this.ParamListBox.OnRemoveShuffleUp += new System.EventHandler(this.ParamListBox_OnRemoveShuffleUp);
            this.ParamListBox.OnAddListItem += new System.EventHandler(this.ParamListBox_OnAddListItem);
            this.ParamListBox.OnRemoveListItemAfter += new System.EventHandler(this.ParamListBox_OnRemoveListItemAfter);
            this.ParamListBox.OnMoveDownListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveDownListItemAfter);
            this.ParamListBox.OnRemoveListItemBefore += new IBMVSNetListBox.BoolReturnTypeEvent(this.ParamListBox_OnRemoveListItemBefore);
            this.ParamListBox.OnReplaceItemAfter += new System.EventHandler(this.ParamListBox_OnReplaceItemAfter);
            this.ParamListBox.OnMoveDownListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveDownListItemBefore);
            this.ParamListBox.OnMoveUpListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveUpListItemAfter);
            this.ParamListBox.OnDuplcateItemEncountered += new IBMVSNetListBox.DuplcateItemEncountered(this.ParamListBox_OnDuplcateItemEncountered);
            //
            // ParamParameterGroupBox
            //
            this.ParamParameterGroupBox.AccessibleDescription = ((string)(resources.GetObject("ParamParameterGroupBox.AccessibleDescription")));
            this.ParamParameterGroupBox.AccessibleName = ((string)(resources.GetObject("ParamParameterGroupBox.AccessibleName")));
            this.ParamParameterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamParameterGroupBox.Anchor")));
            this.ParamParameterGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamParameterGroupBox.BackgroundImage")));
            this.ParamParameterGroupBox.Controls.Add(this.SourceColumnComboBox);
            this.ParamParameterGroupBox.Controls.Add(this.SourceVersionLabel);
            this.ParamParameterGroupBox.Controls.Add(this.SourceVersionComoBox);
            this.ParamParameterGroupBox.Controls.Add(this.ParameterType);
            this.ParamParameterGroupBox.Controls.Add(this.CourceColumnLabel);
            this.ParamParameterGroupBox.Controls.Add(this.IsNullableCheckBox);
            this.ParamParameterGroupBox.Controls.Add(this.ParamModeLabel);
            this.ParamParameterGroupBox.Controls.Add(this.ParamModeComboBox);
            this.ParamParameterGroupBox.Controls.Add(this.ParamOrderLabel);
            this.ParamParameterGroupBox.Controls.Add(this.ParamPositionField);
            this.ParamParameterGroupBox.Controls.Add(this.ParamNameField);
            this.ParamParameterGroupBox.Controls.Add(this.ParamNameLabel);
            this.ParamParameterGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamParameterGroupBox.Dock")));
            this.ParamParameterGroupBox.Enabled = ((bool)(resources.GetObject("ParamParameterGroupBox.Enabled")));
            this.ParamParameterGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("ParamParameterGroupBox.Font")));
            this.ParamParameterGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamParameterGroupBox.ImeMode")));
            this.ParamParameterGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("ParamParameterGroupBox.Location")));
            this.ParamParameterGroupBox.Name = "ParamParameterGroupBox";
            this.ParamParameterGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamParameterGroupBox.RightToLeft")));
            this.ParamParameterGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("ParamParameterGroupBox.Size")));
            this.ParamParameterGroupBox.TabIndex = ((int)(resources.GetObject("ParamParameterGroupBox.TabIndex")));
            this.ParamParameterGroupBox.TabStop = false;
            this.ParamParameterGroupBox.Text = resources.GetString("ParamParameterGroupBox.Text");
            this.ParamParameterGroupBox.Visible = ((bool)(resources.GetObject("ParamParameterGroupBox.Visible")));
            //
            // SourceColumnComboBox
            //
            this.SourceColumnComboBox.AccessibleDescription = ((string)(resources.GetObject("SourceColumnComboBox.AccessibleDescription")));
            this.SourceColumnComboBox.AccessibleName = ((string)(resources.GetObject("SourceColumnComboBox.AccessibleName")));
            this.SourceColumnComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SourceColumnComboBox.Anchor")));
            this.SourceColumnComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SourceColumnComboBox.BackgroundImage")));
            this.SourceColumnComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SourceColumnComboBox.Dock")));
            this.SourceColumnComboBox.Enabled = ((bool)(resources.GetObject("SourceColumnComboBox.Enabled")));
            this.SourceColumnComboBox.Font = ((System.Drawing.Font)(resources.GetObject("SourceColumnComboBox.Font")));
            this.SourceColumnComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SourceColumnComboBox.ImeMode")));
            this.SourceColumnComboBox.IntegralHeight = ((bool)(resources.GetObject("SourceColumnComboBox.IntegralHeight")));
            this.SourceColumnComboBox.ItemHeight = ((int)(resources.GetObject("SourceColumnComboBox.ItemHeight")));
            this.SourceColumnComboBox.Location = ((System.Drawing.Point)(resources.GetObject("SourceColumnComboBox.Location")));
            this.SourceColumnComboBox.MaxDropDownItems = ((int)(resources.GetObject("SourceColumnComboBox.MaxDropDownItems")));
            this.SourceColumnComboBox.MaxLength = ((int)(resources.GetObject("SourceColumnComboBox.MaxLength")));
            this.SourceColumnComboBox.Name = "SourceColumnComboBox";
            this.SourceColumnComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SourceColumnComboBox.RightToLeft")));
            this.SourceColumnComboBox.Size = ((System.Drawing.Size)(resources.GetObject("SourceColumnComboBox.Size")));
            this.SourceColumnComboBox.TabIndex = ((int)(resources.GetObject("SourceColumnComboBox.TabIndex")));
            this.SourceColumnComboBox.Text = resources.GetString("SourceColumnComboBox.Text");
            this.SourceColumnComboBox.Visible = ((bool)(resources.GetObject("SourceColumnComboBox.Visible")));
            //
            // SourceVersionLabel
            //
            this.SourceVersionLabel.AccessibleDescription = ((string)(resources.GetObject("SourceVersionLabel.AccessibleDescription")));
            this.SourceVersionLabel.AccessibleName = ((string)(resources.GetObject("SourceVersionLabel.AccessibleName")));
            this.SourceVersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SourceVersionLabel.Anchor")));
            this.SourceVersionLabel.AutoSize = ((bool)(resources.GetObject("SourceVersionLabel.AutoSize")));
            this.SourceVersionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SourceVersionLabel.Dock")));
            this.SourceVersionLabel.Enabled = ((bool)(resources.GetObject("SourceVersionLabel.Enabled")));
            this.SourceVersionLabel.Font = ((System.Drawing.Font)(resources.GetObject("SourceVersionLabel.Font")));
            this.SourceVersionLabel.Image = ((System.Drawing.Image)(resources.GetObject("SourceVersionLabel.Image")));
            this.SourceVersionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SourceVersionLabel.ImageAlign")));
            this.SourceVersionLabel.ImageIndex = ((int)(resources.GetObject("SourceVersionLabel.ImageIndex")));
            this.SourceVersionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SourceVersionLabel.ImeMode")));
            this.SourceVersionLabel.Location = ((System.Drawing.Point)(resources.GetObject("SourceVersionLabel.Location")));
            this.SourceVersionLabel.Name = "SourceVersionLabel";
            this.SourceVersionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SourceVersionLabel.RightToLeft")));
            this.SourceVersionLabel.Size = ((System.Drawing.Size)(resources.GetObject("SourceVersionLabel.Size")));
            this.SourceVersionLabel.TabIndex = ((int)(resources.GetObject("SourceVersionLabel.TabIndex")));
            this.SourceVersionLabel.Text = resources.GetString("SourceVersionLabel.Text");
            this.SourceVersionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SourceVersionLabel.TextAlign")));
            this.SourceVersionLabel.Visible = ((bool)(resources.GetObject("SourceVersionLabel.Visible")));
            //
            // SourceVersionComoBox
            //
            this.SourceVersionComoBox.AccessibleDescription = ((string)(resources.GetObject("SourceVersionComoBox.AccessibleDescription")));
            this.SourceVersionComoBox.AccessibleName = ((string)(resources.GetObject("SourceVersionComoBox.AccessibleName")));
            this.SourceVersionComoBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SourceVersionComoBox.Anchor")));
            this.SourceVersionComoBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SourceVersionComoBox.BackgroundImage")));
            this.SourceVersionComoBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SourceVersionComoBox.Dock")));
            this.SourceVersionComoBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SourceVersionComoBox.Enabled = ((bool)(resources.GetObject("SourceVersionComoBox.Enabled")));
            this.SourceVersionComoBox.Font = ((System.Drawing.Font)(resources.GetObject("SourceVersionComoBox.Font")));
            this.SourceVersionComoBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SourceVersionComoBox.ImeMode")));
            this.SourceVersionComoBox.IntegralHeight = ((bool)(resources.GetObject("SourceVersionComoBox.IntegralHeight")));
            this.SourceVersionComoBox.ItemHeight = ((int)(resources.GetObject("SourceVersionComoBox.ItemHeight")));
            this.SourceVersionComoBox.Location = ((System.Drawing.Point)(resources.GetObject("SourceVersionComoBox.Location")));
            this.SourceVersionComoBox.MaxDropDownItems = ((int)(resources.GetObject("SourceVersionComoBox.MaxDropDownItems")));
            this.SourceVersionComoBox.MaxLength = ((int)(resources.GetObject("SourceVersionComoBox.MaxLength")));
            this.SourceVersionComoBox.Name = "SourceVersionComoBox";
            this.SourceVersionComoBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SourceVersionComoBox.RightToLeft")));
            this.SourceVersionComoBox.Size = ((System.Drawing.Size)(resources.GetObject("SourceVersionComoBox.Size")));
            this.SourceVersionComoBox.TabIndex = ((int)(resources.GetObject("SourceVersionComoBox.TabIndex")));
            this.SourceVersionComoBox.Text = resources.GetString("SourceVersionComoBox.Text");
            this.SourceVersionComoBox.Visible = ((bool)(resources.GetObject("SourceVersionComoBox.Visible")));
            this.SourceVersionComoBox.SelectedIndexChanged += new System.EventHandler(this.SourceVersionComoBox_SelectedIndexChanged);
            //
            // ParameterType
            //
            this.ParameterType.AccessibleDescription = ((string)(resources.GetObject("ParameterType.AccessibleDescription")));
            this.ParameterType.AccessibleName = ((string)(resources.GetObject("ParameterType.AccessibleName")));
            this.ParameterType.AllowDrop = true;
            this.ParameterType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParameterType.Anchor")));
            this.ParameterType.AS400 = false;
            this.ParameterType.AutoScroll = ((bool)(resources.GetObject("ParameterType.AutoScroll")));
            this.ParameterType.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ParameterType.AutoScrollMargin")));
            this.ParameterType.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ParameterType.AutoScrollMinSize")));
            this.ParameterType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParameterType.BackgroundImage")));
            this.ParameterType.DecimalPrecisionMaximumValue = new decimal(new int[] {
                                                                                        1,
                                                                                        0,
                                                                                        0,
                                                                                        -2147483648});
            this.ParameterType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParameterType.Dock")));
            this.ParameterType.Enabled = ((bool)(resources.GetObject("ParameterType.Enabled")));
            this.ParameterType.Font = ((System.Drawing.Font)(resources.GetObject("ParameterType.Font")));
            this.ParameterType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParameterType.ImeMode")));
            this.ParameterType.Location = ((System.Drawing.Point)(resources.GetObject("ParameterType.Location")));
            this.ParameterType.Name = "ParameterType";
            this.ParameterType.OS390 = false;
            this.ParameterType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParameterType.RightToLeft")));
            this.ParameterType.Size = ((System.Drawing.Size)(resources.GetObject("ParameterType.Size")));
            this.ParameterType.TabIndex = ((int)(resources.GetObject("ParameterType.TabIndex")));
            this.ParameterType.Type = "";
            this.ParameterType.Visible = ((bool)(resources.GetObject("ParameterType.Visible")));
            this.ParameterType.OnSQLTypeChanged += new System.EventHandler(this.ParameterType_OnSQLTypeChanged);
            this.ParameterType.OnDataTypeAttributesChanged += new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget.NotifyOfDtypeAttrChangedDelegate(this.ParameterType_OnDataTypeAttributesChanged);
            //
            // CourceColumnLabel
            //
            this.CourceColumnLabel.AccessibleDescription = ((string)(resources.GetObject("CourceColumnLabel.AccessibleDescription")));
            this.CourceColumnLabel.AccessibleName = ((string)(resources.GetObject("CourceColumnLabel.AccessibleName")));
            this.CourceColumnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CourceColumnLabel.Anchor")));
            this.CourceColumnLabel.AutoSize = ((bool)(resources.GetObject("CourceColumnLabel.AutoSize")));
            this.CourceColumnLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CourceColumnLabel.Dock")));
            this.CourceColumnLabel.Enabled = ((bool)(resources.GetObject("CourceColumnLabel.Enabled")));
            this.CourceColumnLabel.Font = ((System.Drawing.Font)(resources.GetObject("CourceColumnLabel.Font")));
            this.CourceColumnLabel.Image = ((System.Drawing.Image)(resources.GetObject("CourceColumnLabel.Image")));
            this.CourceColumnLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CourceColumnLabel.ImageAlign")));
            this.CourceColumnLabel.ImageIndex = ((int)(resources.GetObject("CourceColumnLabel.ImageIndex")));
            this.CourceColumnLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CourceColumnLabel.ImeMode")));
            this.CourceColumnLabel.Location = ((System.Drawing.Point)(resources.GetObject("CourceColumnLabel.Location")));
            this.CourceColumnLabel.Name = "CourceColumnLabel";
            this.CourceColumnLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CourceColumnLabel.RightToLeft")));
            this.CourceColumnLabel.Size = ((System.Drawing.Size)(resources.GetObject("CourceColumnLabel.Size")));
            this.CourceColumnLabel.TabIndex = ((int)(resources.GetObject("CourceColumnLabel.TabIndex")));
            this.CourceColumnLabel.Text = resources.GetString("CourceColumnLabel.Text");
            this.CourceColumnLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CourceColumnLabel.TextAlign")));
            this.CourceColumnLabel.Visible = ((bool)(resources.GetObject("CourceColumnLabel.Visible")));
            //
            // IsNullableCheckBox
            //
            this.IsNullableCheckBox.AccessibleDescription = ((string)(resources.GetObject("IsNullableCheckBox.AccessibleDescription")));
            this.IsNullableCheckBox.AccessibleName = ((string)(resources.GetObject("IsNullableCheckBox.AccessibleName")));
            this.IsNullableCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("IsNullableCheckBox.Anchor")));
            this.IsNullableCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("IsNullableCheckBox.Appearance")));
            this.IsNullableCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("IsNullableCheckBox.BackgroundImage")));
            this.IsNullableCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("IsNullableCheckBox.CheckAlign")));
            this.IsNullableCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("IsNullableCheckBox.Dock")));
            this.IsNullableCheckBox.Enabled = ((bool)(resources.GetObject("IsNullableCheckBox.Enabled")));
            this.IsNullableCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("IsNullableCheckBox.FlatStyle")));
            this.IsNullableCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("IsNullableCheckBox.Font")));
            this.IsNullableCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("IsNullableCheckBox.Image")));
            this.IsNullableCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("IsNullableCheckBox.ImageAlign")));
            this.IsNullableCheckBox.ImageIndex = ((int)(resources.GetObject("IsNullableCheckBox.ImageIndex")));
            this.IsNullableCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("IsNullableCheckBox.ImeMode")));
            this.IsNullableCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("IsNullableCheckBox.Location")));
            this.IsNullableCheckBox.Name = "IsNullableCheckBox";
            this.IsNullableCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("IsNullableCheckBox.RightToLeft")));
            this.IsNullableCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("IsNullableCheckBox.Size")));
            this.IsNullableCheckBox.TabIndex = ((int)(resources.GetObject("IsNullableCheckBox.TabIndex")));
            this.IsNullableCheckBox.Text = resources.GetString("IsNullableCheckBox.Text");
            this.IsNullableCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("IsNullableCheckBox.TextAlign")));
            this.IsNullableCheckBox.Visible = ((bool)(resources.GetObject("IsNullableCheckBox.Visible")));
            this.IsNullableCheckBox.CheckedChanged += new System.EventHandler(this.IsNullableCheckBox_CheckedChanged);
            //
            // ParamModeLabel
            //
            this.ParamModeLabel.AccessibleDescription = ((string)(resources.GetObject("ParamModeLabel.AccessibleDescription")));
            this.ParamModeLabel.AccessibleName = ((string)(resources.GetObject("ParamModeLabel.AccessibleName")));
            this.ParamModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamModeLabel.Anchor")));
            this.ParamModeLabel.AutoSize = ((bool)(resources.GetObject("ParamModeLabel.AutoSize")));
            this.ParamModeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamModeLabel.Dock")));
            this.ParamModeLabel.Enabled = ((bool)(resources.GetObject("ParamModeLabel.Enabled")));
            this.ParamModeLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamModeLabel.Font")));
            this.ParamModeLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamModeLabel.Image")));
            this.ParamModeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamModeLabel.ImageAlign")));
            this.ParamModeLabel.ImageIndex = ((int)(resources.GetObject("ParamModeLabel.ImageIndex")));
            this.ParamModeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamModeLabel.ImeMode")));
            this.ParamModeLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamModeLabel.Location")));
            this.ParamModeLabel.Name = "ParamModeLabel";
            this.ParamModeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamModeLabel.RightToLeft")));
            this.ParamModeLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamModeLabel.Size")));
            this.ParamModeLabel.TabIndex = ((int)(resources.GetObject("ParamModeLabel.TabIndex")));
            this.ParamModeLabel.Text = resources.GetString("ParamModeLabel.Text");
            this.ParamModeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamModeLabel.TextAlign")));
            this.ParamModeLabel.Visible = ((bool)(resources.GetObject("ParamModeLabel.Visible")));
            //
            // ParamModeComboBox
            //
            this.ParamModeComboBox.AccessibleDescription = ((string)(resources.GetObject("ParamModeComboBox.AccessibleDescription")));
            this.ParamModeComboBox.AccessibleName = ((string)(resources.GetObject("ParamModeComboBox.AccessibleName")));
            this.ParamModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamModeComboBox.Anchor")));
            this.ParamModeComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamModeComboBox.BackgroundImage")));
            this.ParamModeComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamModeComboBox.Dock")));
            this.ParamModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ParamModeComboBox.Enabled = ((bool)(resources.GetObject("ParamModeComboBox.Enabled")));
            this.ParamModeComboBox.Font = ((System.Drawing.Font)(resources.GetObject("ParamModeComboBox.Font")));
            this.ParamModeComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamModeComboBox.ImeMode")));
            this.ParamModeComboBox.IntegralHeight = ((bool)(resources.GetObject("ParamModeComboBox.IntegralHeight")));
            this.ParamModeComboBox.ItemHeight = ((int)(resources.GetObject("ParamModeComboBox.ItemHeight")));
            this.ParamModeComboBox.Location = ((System.Drawing.Point)(resources.GetObject("ParamModeComboBox.Location")));
            this.ParamModeComboBox.MaxDropDownItems = ((int)(resources.GetObject("ParamModeComboBox.MaxDropDownItems")));
            this.ParamModeComboBox.MaxLength = ((int)(resources.GetObject("ParamModeComboBox.MaxLength")));
            this.ParamModeComboBox.Name = "ParamModeComboBox";
            this.ParamModeComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamModeComboBox.RightToLeft")));
            this.ParamModeComboBox.Size = ((System.Drawing.Size)(resources.GetObject("ParamModeComboBox.Size")));
            this.ParamModeComboBox.TabIndex = ((int)(resources.GetObject("ParamModeComboBox.TabIndex")));
            this.ParamModeComboBox.Text = resources.GetString("ParamModeComboBox.Text");
            this.ParamModeComboBox.Visible = ((bool)(resources.GetObject("ParamModeComboBox.Visible")));
            this.ParamModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ParamModeComboBox_SelectedIndexChanged);
            //
            // ParamOrderLabel
            //
            this.ParamOrderLabel.AccessibleDescription = ((string)(resources.GetObject("ParamOrderLabel.AccessibleDescription")));
            this.ParamOrderLabel.AccessibleName = ((string)(resources.GetObject("ParamOrderLabel.AccessibleName")));
            this.ParamOrderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamOrderLabel.Anchor")));
            this.ParamOrderLabel.AutoSize = ((bool)(resources.GetObject("ParamOrderLabel.AutoSize")));
            this.ParamOrderLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamOrderLabel.Dock")));
            this.ParamOrderLabel.Enabled = ((bool)(resources.GetObject("ParamOrderLabel.Enabled")));
            this.ParamOrderLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamOrderLabel.Font")));
            this.ParamOrderLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamOrderLabel.Image")));
            this.ParamOrderLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamOrderLabel.ImageAlign")));
            this.ParamOrderLabel.ImageIndex = ((int)(resources.GetObject("ParamOrderLabel.ImageIndex")));
            this.ParamOrderLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamOrderLabel.ImeMode")));
            this.ParamOrderLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamOrderLabel.Location")));
            this.ParamOrderLabel.Name = "ParamOrderLabel";
            this.ParamOrderLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamOrderLabel.RightToLeft")));
            this.ParamOrderLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamOrderLabel.Size")));
            this.ParamOrderLabel.TabIndex = ((int)(resources.GetObject("ParamOrderLabel.TabIndex")));
            this.ParamOrderLabel.Text = resources.GetString("ParamOrderLabel.Text");
            this.ParamOrderLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamOrderLabel.TextAlign")));
            this.ParamOrderLabel.Visible = ((bool)(resources.GetObject("ParamOrderLabel.Visible")));
            //
            // ParamPositionField
            //
            this.ParamPositionField.AccessibleDescription = ((string)(resources.GetObject("ParamPositionField.AccessibleDescription")));
            this.ParamPositionField.AccessibleName = ((string)(resources.GetObject("ParamPositionField.AccessibleName")));
            this.ParamPositionField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamPositionField.Anchor")));
            this.ParamPositionField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamPositionField.Dock")));
            this.ParamPositionField.Enabled = ((bool)(resources.GetObject("ParamPositionField.Enabled")));
            this.ParamPositionField.Font = ((System.Drawing.Font)(resources.GetObject("ParamPositionField.Font")));
            this.ParamPositionField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamPositionField.ImeMode")));
            this.ParamPositionField.Location = ((System.Drawing.Point)(resources.GetObject("ParamPositionField.Location")));
            this.ParamPositionField.Name = "ParamPositionField";
            this.ParamPositionField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamPositionField.RightToLeft")));
            this.ParamPositionField.Size = ((System.Drawing.Size)(resources.GetObject("ParamPositionField.Size")));
            this.ParamPositionField.TabIndex = ((int)(resources.GetObject("ParamPositionField.TabIndex")));
            this.ParamPositionField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ParamPositionField.TextAlign")));
            this.ParamPositionField.ThousandsSeparator = ((bool)(resources.GetObject("ParamPositionField.ThousandsSeparator")));
            this.ParamPositionField.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("ParamPositionField.UpDownAlign")));
            this.ParamPositionField.Visible = ((bool)(resources.GetObject("ParamPositionField.Visible")));
            //
            // ParamNameField
            //
            this.ParamNameField.AccessibleDescription = ((string)(resources.GetObject("ParamNameField.AccessibleDescription")));
            this.ParamNameField.AccessibleName = ((string)(resources.GetObject("ParamNameField.AccessibleName")));
            this.ParamNameField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamNameField.Anchor")));
            this.ParamNameField.AutoSize = ((bool)(resources.GetObject("ParamNameField.AutoSize")));
            this.ParamNameField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamNameField.BackgroundImage")));
            this.ParamNameField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamNameField.Dock")));
            this.ParamNameField.Enabled = ((bool)(resources.GetObject("ParamNameField.Enabled")));
            this.ParamNameField.Font = ((System.Drawing.Font)(resources.GetObject("ParamNameField.Font")));
            this.ParamNameField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamNameField.ImeMode")));
            this.ParamNameField.Location = ((System.Drawing.Point)(resources.GetObject("ParamNameField.Location")));
            this.ParamNameField.MaxLength = ((int)(resources.GetObject("ParamNameField.MaxLength")));
            this.ParamNameField.Multiline = ((bool)(resources.GetObject("ParamNameField.Multiline")));
            this.ParamNameField.Name = "ParamNameField";
            this.ParamNameField.PasswordChar = ((char)(resources.GetObject("ParamNameField.PasswordChar")));
            this.ParamNameField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamNameField.RightToLeft")));
            this.ParamNameField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("ParamNameField.ScrollBars")));
            this.ParamNameField.Size = ((System.Drawing.Size)(resources.GetObject("ParamNameField.Size")));
            this.ParamNameField.TabIndex = ((int)(resources.GetObject("ParamNameField.TabIndex")));
            this.ParamNameField.Text = resources.GetString("ParamNameField.Text");
            this.ParamNameField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ParamNameField.TextAlign")));
            this.ParamNameField.Visible = ((bool)(resources.GetObject("ParamNameField.Visible")));
            this.ParamNameField.WordWrap = ((bool)(resources.GetObject("ParamNameField.WordWrap")));
            this.ParamNameField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamNameField_KeyUp);
            //
            // ParamNameLabel
            //
            this.ParamNameLabel.AccessibleDescription = ((string)(resources.GetObject("ParamNameLabel.AccessibleDescription")));
            this.ParamNameLabel.AccessibleName = ((string)(resources.GetObject("ParamNameLabel.AccessibleName")));
            this.ParamNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamNameLabel.Anchor")));
            this.ParamNameLabel.AutoSize = ((bool)(resources.GetObject("ParamNameLabel.AutoSize")));
            this.ParamNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamNameLabel.Dock")));
            this.ParamNameLabel.Enabled = ((bool)(resources.GetObject("ParamNameLabel.Enabled")));
            this.ParamNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamNameLabel.Font")));
            this.ParamNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamNameLabel.Image")));
            this.ParamNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamNameLabel.ImageAlign")));
            this.ParamNameLabel.ImageIndex = ((int)(resources.GetObject("ParamNameLabel.ImageIndex")));
            this.ParamNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamNameLabel.ImeMode")));
            this.ParamNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamNameLabel.Location")));
            this.ParamNameLabel.Name = "ParamNameLabel";
            this.ParamNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamNameLabel.RightToLeft")));
            this.ParamNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamNameLabel.Size")));
            this.ParamNameLabel.TabIndex = ((int)(resources.GetObject("ParamNameLabel.TabIndex")));
            this.ParamNameLabel.Text = resources.GetString("ParamNameLabel.Text");
            this.ParamNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamNameLabel.TextAlign")));
            this.ParamNameLabel.Visible = ((bool)(resources.GetObject("ParamNameLabel.Visible")));
            //
            // ParamGenerateButton
            //
            this.ParamGenerateButton.AccessibleDescription = ((string)(resources.GetObject("ParamGenerateButton.AccessibleDescription")));
            this.ParamGenerateButton.AccessibleName = ((string)(resources.GetObject("ParamGenerateButton.AccessibleName")));
            this.ParamGenerateButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamGenerateButton.Anchor")));
            this.ParamGenerateButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamGenerateButton.BackgroundImage")));
            this.ParamGenerateButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamGenerateButton.Dock")));
            this.ParamGenerateButton.Enabled = ((bool)(resources.GetObject("ParamGenerateButton.Enabled")));
            this.ParamGenerateButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ParamGenerateButton.FlatStyle")));
            this.ParamGenerateButton.Font = ((System.Drawing.Font)(resources.GetObject("ParamGenerateButton.Font")));
            this.ParamGenerateButton.Image = ((System.Drawing.Image)(resources.GetObject("ParamGenerateButton.Image")));
            this.ParamGenerateButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamGenerateButton.ImageAlign")));
            this.ParamGenerateButton.ImageIndex = ((int)(resources.GetObject("ParamGenerateButton.ImageIndex")));
            this.ParamGenerateButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamGenerateButton.ImeMode")));
            this.ParamGenerateButton.Location = ((System.Drawing.Point)(resources.GetObject("ParamGenerateButton.Location")));
            this.ParamGenerateButton.Name = "ParamGenerateButton";
            this.ParamGenerateButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamGenerateButton.RightToLeft")));
            this.ParamGenerateButton.Size = ((System.Drawing.Size)(resources.GetObject("ParamGenerateButton.Size")));
            this.ParamGenerateButton.TabIndex = ((int)(resources.GetObject("ParamGenerateButton.TabIndex")));
            this.ParamGenerateButton.Text = resources.GetString("ParamGenerateButton.Text");
            this.ParamGenerateButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamGenerateButton.TextAlign")));
            this.ParamGenerateButton.Visible = ((bool)(resources.GetObject("ParamGenerateButton.Visible")));
            this.ParamGenerateButton.Click += new System.EventHandler(this.ParamGenerateButton_Click);
            //
            // DB2ParameterWidget
            //
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ParamGenerateButton);
            this.Controls.Add(this.ParamListBox);
            this.Controls.Add(this.ParamParameterGroupBox);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "DB2ParameterWidget";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ParamParameterGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ParamPositionField)).EndInit();
            this.ResumeLayout(false);

        } // InitializeComponent

        #endregion Designer generated code

        #region Properties and friends

        /// <summary>
        /// The setter binds the data type widget to the same object, including null, before storing
        /// it, so the type editors never point at a different parameter than the other editors.
        /// </summary>
        public IBM.Data.Tools.BravoZa.DB2Param CurrentParam
        {
            get
            {
                return m_currentParam;
            }
            set
            {
                ParameterType.IBMDB2DataTypeObject = value;
                m_currentParam = value;
            }
        } // CurrentParam

        #endregion Properties and friends

        #region Nongui Operations

        /// <summary>
        /// Empties only the list box; the editors keep their values until
        /// FillInTheParamRelatedGUIControls or ClearAndDisableTheParamWidgets runs.
        /// </summary>
        public void Clear()
        {
            this.ParamListBox.Clear();
        } // Clear

        /// <summary>
        /// Hides the built-in button and routes the host's button clicks to
        /// ParamGenerateButton_Click. Calling it again adds another Click subscription.
        /// </summary>
        public void RegisterTheGenerateButton(System.Windows.Forms.Button genButton)
        {
            m_genButton = genButton;
            ParamGenerateButton.Visible = false;
            m_genButton.Click += new System.EventHandler(this.ParamGenerateButton_Click);
        } // RegisterTheGenerateButton

        /// <summary>
        /// Normalises the typed text with FormatUserIdentifier and adds it to the drop-down when it
        /// is non-blank and not already listed. It then stores the text, even if blank, as the
        /// current parameter's source column.
        /// </summary>
        private void SourceColumnComboBox_LostFocus(object sender, System.EventArgs e)
        {
            SourceColumnComboBox.Text =
                IBM.Data.Tools.db2vcmui.nongui.utilities.
                    Utilities.FormatUserIdentifier(SourceColumnComboBox.Text);
            if (SourceColumnComboBox.Text != null &&
                SourceColumnComboBox.Text.Trim().Length != 0 &&
                  SourceColumnComboBox.Items.Contains(SourceColumnComboBox.Text) == false)
            {
                SourceColumnComboBox.Items.Add(SourceColumnComboBox.Text);
            }
            if (m_currentParam != null)
            {
                m_currentParam.SourceColumn = SourceColumnComboBox.Text;
            }
        } // SourceColumnComboBox_LostFocus

        /// <summary>
        /// CurrentParam is cleared first, so change events raised by blanking the editors find no
        /// current parameter and cannot write empty values into the previously selected one.
        /// </summary>
        private void clearAllParamWidgets()
        {
            CurrentParam = null;
            ParameterType.Type = null;
            ParamNameField.Text = null;
            ParamModeComboBox.Text = null;
            ParamPositionField.Text = null;
            SourceColumnComboBox.Text = null;
            SourceColumnComboBox.SelectedIndex = -1; // Set to none
            SourceVersionComoBox.Text = null;
            IsNullableCheckBox.CheckState = CheckState.Unchecked;
            ParamModeComboBox.SelectedText = null;
        } // clearAllParamWidgets

        /// <summary>
        /// Also disables the list box's remove button, because nothing is selected once the editors
        /// are cleared.
        /// </summary>
        public void ClearAndDisableTheParamWidgets()
        {
            clearAllParamWidgets();
            ParamParameterGroupBox.Enabled = false;
            ParamListBox.ListBoxItemRemoverButton.Enabled = false;
        } // ClearAndDisableTheParamWidgets

        /// <summary>
        /// Rebuilds the drop-down from the keys of sourceColumns after passing them through
        /// FormatUserIdentifier, and skips keys that format to text already listed. A null list
        /// switches to Simple style with no entries, and a non-null list switches to DropDown. The
        /// current parameter's source column is then selected if present; with no parameter,
        /// nothing is selected.
        /// </summary>
        private void setUpTheSourceComboBox(SortedList sourceColumns)
        {
            SourceColumnComboBox.Items.Clear();
            if (sourceColumns != null)
            {
                SourceColumnComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                for (int i = 0; i < sourceColumns.Count; i++)
                {
                    string scName =
                        IBM.Data.Tools.db2vcmui.
                            nongui.utilities.Utilities.FormatUserIdentifier(
                              (string)sourceColumns.GetKey(i));
                    if (SourceColumnComboBox.Items.Contains(scName) == false)
                    {
                        SourceColumnComboBox.Items.Add(scName);
                    }
                }
            }
            else
            {
                SourceColumnComboBox.DropDownStyle = ComboBoxStyle.Simple;
            }
            if (m_currentParam != null)
            {
                SourceColumnComboBox.SelectedItem = m_currentParam.SourceColumn;
            }
            else
            {
                SourceColumnComboBox.SelectedIndex = -1;
            }
        } // setUpTheSourceComboBox

        /// <summary>
        /// Restricted mode: the external button is reported hidden or the built-in one is hidden,
        /// and add, remove, move, mode, position, type and nullable controls are disabled.
        /// DontTouchTheEnability is set to true before the buttons are disabled. The name field and
        /// the source column and version boxes stay editable.
        /// </summary>
        public void SetUpSPRelatedWidgets(SortedList sourceColumns)
        {
            setUpTheSourceComboBox(sourceColumns);
            if (m_genButton != null)
            {
                if (OnGenButtonVisible != null)
                {
                    OnGenButtonVisible(this, false, m_genButton);
                }
            }
            else
            {
                ParamGenerateButton.Visible = false;
            }

            ParamListBox.DontTouchTheEnability = true;
            ParamListBox.ItemMoveUpButton.Enabled = false;
            ParamListBox.ItemMoveDownButton.Enabled = false;
            ParamListBox.ListBoxItemAdderButton.Enabled = false;
            ParamListBox.ListBoxItemRemoverButton.Enabled = false;
            ParamModeComboBox.Enabled = false;
            ParamPositionField.Enabled = false;
            ParameterType.Enabled = false;
            IsNullableCheckBox.Enabled = false;
        } // SetUpSPRelatedWidgets

        /// <summary>
        /// Editable mode: the reverse of SetUpSPRelatedWidgets. It shows the generate button,
        /// clears DontTouchTheEnability and re-enables the list box buttons and the parameter
        /// editors.
        /// </summary>
        public void SetUpCommandTextRelatedWidgets(SortedList sourceColumns)
        {
            setUpTheSourceComboBox(sourceColumns);

            if (m_genButton != null)
            {
                if (OnGenButtonVisible != null)
                {
                    OnGenButtonVisible(this, true, m_genButton);
                }
            }
            else
            {
                ParamGenerateButton.Visible = true;
            }

            ParamListBox.DontTouchTheEnability = false;
            ParamListBox.ItemMoveUpButton.Enabled = true;
            ParamListBox.ItemMoveDownButton.Enabled = true;
            ParamListBox.ListBoxItemAdderButton.Enabled = true;
            ParamListBox.ListBoxItemRemoverButton.Enabled = true;
            ParamPositionField.Enabled = true;
            ParamModeComboBox.Enabled = true;
            ParameterType.Enabled = true;
            IsNullableCheckBox.Enabled = true;
        } // SetUpCommandTextRelatedWidgets

        /// <summary>
        /// Copies CurrentParam into every editor, or clears and disables them when the list is
        /// empty or nothing is current. It is called after selection changes, removals, bulk loads
        /// and blank command text.
        /// </summary>
        public void FillInTheParamRelatedGUIControls()
        {
            if (m_alreadyInProcessOfExecuting == true)
            {
                return; // Handle the Events Recursion
            }
            m_alreadyInProcessOfExecuting = true;

            // An empty list wins even when CurrentParam is still set, so the editors are disabled
            // rather than showing a parameter that is no longer listed.
            if (ParamListBox.NumberOfItemsInTheListBox == 0 ||
                CurrentParam == null)
            {
                ClearAndDisableTheParamWidgets();
            }
            else
            {
                ParamParameterGroupBox.Enabled = true;
                ParamModeComboBox.SelectedItem = CurrentParam.paramMode;
                // Refreshes the type editor from the DB2Param the CurrentParam setter already
                // bound to it.
                ParameterType.SetTheParamTypeAttrs(false);
                ParamNameField.Text = CurrentParam.paramName;
                SourceVersionComoBox.Text = CurrentParam.SourceVersion;

                // A source column not yet in the drop-down is normalised, written back onto the
                // parameter and added to the list, so the SelectedItem assignment below finds it.
                // For example, a column not listed in its formatted form gets that form stored and
                // added.
                if (CurrentParam.SourceColumn != null &&
                    CurrentParam.SourceColumn.Trim().Length != 0 &&
                      SourceColumnComboBox.Items.Contains(
                            IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(
                               CurrentParam.SourceColumn)) == false)
                {
                    CurrentParam.SourceColumn =
                        IBM.Data.Tools.db2vcmui.
                            nongui.utilities.Utilities.FormatUserIdentifier(CurrentParam.SourceColumn);
                    SourceColumnComboBox.Items.Add(CurrentParam.SourceColumn);
                }

                // A null or blank source column leaves the drop-down without a selection instead
                // of selecting an empty entry.
                if (CurrentParam.SourceColumn == null ||
                    CurrentParam.SourceColumn.Trim().Length == 0)
                {
                    SourceColumnComboBox.SelectedIndex = -1;
                }
                else
                {
                    SourceColumnComboBox.SelectedItem = CurrentParam.SourceColumn;
                }

                if (CurrentParam.IsNullable == true)
                {
                    IsNullableCheckBox.CheckState = CheckState.Checked;
                }
                else
                {
                    IsNullableCheckBox.CheckState = CheckState.Unchecked;
                }

                ParamModeComboBox.SelectedText = CurrentParam.paramMode;
            }
            m_alreadyInProcessOfExecuting = false;
        } // FillInTheParamRelatedGUIControls

        #endregion Nongui Operations

        #region GUI Operations

        /// <summary>
        /// Creates a parameter with null arguments and adds it under its paramName. CurrentParam is
        /// set before the add because ParamListBox_OnAddListItem numbers the new item through
        /// CurrentParam.
        /// </summary>
        private void ParamListBox_OnAddClickButton(object sender, System.EventArgs e)
        {
            CurrentParam = new IBM.Data.Tools.BravoZa.DB2Param(null, null);
            ParamListBox.AddToTheListBox(CurrentParam, CurrentParam.paramName);
        } // ParamListBox_OnAddClickButton

        private void ParamListBox_OnAddListItem(object sender, System.EventArgs e)
        {
            // Numbers the just-added parameter with the list's item count, so positions follow
            // insertion order. It relies on CurrentParam being the object that was added.
            CurrentParam.paramOrderPosition = ParamListBox.NumberOfItemsInTheListBox;
        } // ParamListBox_OnAddListItem

        /// <summary>
        /// Ignores a cleared selection (index -1) and events without a payload. Otherwise the
        /// payload, expected to be an IBMVSNetEventArgs carrying a DB2Param, becomes current and is
        /// shown.
        /// </summary>
        private void ParamListBox_OnSelectedItemChanged(object sender, System.EventArgs ee)
        {
            if (ParamListBox.SelectedListBoxItemIndex == -1)
            {
                return;
            }
            IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
            if (e.EventDataObject == null)
            {
                return;
            }
            CurrentParam = (IBM.Data.Tools.BravoZa.DB2Param)e.EventDataObject;
            FillInTheParamRelatedGUIControls();
        } // ParamListBox_OnSelectedItemChanged

        /// <summary>
        /// Shows a localized message naming the duplicate key and always returns true to the list
        /// box.
        /// </summary>
        private bool ParamListBox_OnDuplcateItemEncountered(object sender, string key)
        {
            string[] args = { key };
            System.Windows.Forms.MessageBox.Show(
                  IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZ_DUPLICATE_PARAM", args),
                  IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZ_DUP_MSG_TITLE"));
            return true;
        } // ParamListBox_OnDuplcateItemEncountered

        /// <summary>
        /// Converts the item's zero-based index to its 1-based order position (index 2 becomes
        /// position 3). Unlike the other move handlers, it also makes the moved item current.
        /// </summary>
        private void ParamListBox_OnMoveDownListItemAfter(object sender, System.EventArgs ee)
        {
            IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
            IBM.Data.Tools.BravoZa.DB2Param cp =
                CurrentParam = (IBM.Data.Tools.BravoZa.DB2Param)e.EventDataObject;
            cp.paramOrderPosition = e.Index + 1;
        } // ParamListBox_OnMoveDownListItemAfter

        /// <summary>
        /// Same index-to-position rule as the other move handlers, applied to the item before the
        /// move.
        /// </summary>
        private void ParamListBox_OnMoveDownListItemBefore(object sender, System.EventArgs ee)
        {
            IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
            IBM.Data.Tools.BravoZa.DB2Param cp =
                (IBM.Data.Tools.BravoZa.DB2Param)e.EventDataObject;
            cp.paramOrderPosition = e.Index + 1;
        } // ParamListBox_OnMoveDownListItemBefore

        /// <summary>
        /// Records the moved-up item's new 1-based position from its list index.
        /// </summary>
        private void ParamListBox_OnMoveUpListItemAfter(object sender, System.EventArgs ee)
        {
            IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
            IBM.Data.Tools.BravoZa.DB2Param cp =
                (IBM.Data.Tools.BravoZa.DB2Param)e.EventDataObject;
            cp.paramOrderPosition = e.Index + 1;
        } // ParamListBox_OnMoveUpListItemAfter

        /// <summary>
        /// Records the item's 1-based position from its list index before the move-up.
        /// </summary>
        private void ParamListBox_OnMoveUpListItemBefore(object sender, System.EventArgs ee)
        {
            IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
            IBM.Data.Tools.BravoZa.DB2Param cp =
                (IBM.Data.Tools.BravoZa.DB2Param)e.EventDataObject;
            cp.paramOrderPosition = e.Index + 1;
        } // ParamListBox_OnMoveUpListItemBefore

        /// <summary>
        /// After a removal, renumbers CurrentParam from the list's selected index plus one and then
        /// refreshes the editors from it.
        /// </summary>
        private void ParamListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
        {
            CurrentParam.paramOrderPosition = ParamListBox.SelectedListBoxItemIndex + 1;
            FillInTheParamRelatedGUIControls();
        } // ParamListBox_OnRemoveListItemAfter

        /// <summary>
        /// Always allows the removal. A parameter with a non-empty Origin first raises the replace
        /// event with "?" and ":name" and then has its Origin cleared; one with a null or empty
        /// Origin is removed without notifying anyone.
        /// </summary>
        private bool ParamListBox_OnRemoveListItemBefore(
            object sender,
            IBM.Data.Tools.db2vcmui.eventargs.IBMVSNetEventArgs arg)
        {
            IBM.Data.Tools.BravoZa.DB2Param param =
                (IBM.Data.Tools.BravoZa.DB2Param)arg.EventDataObject;
            if (param.Origin == null ||
                param.Origin.Count == 0)
            {
                return true;
            }

            if (CommandTextReplaceParamEvent != null)
            {
                IBMVSNetEventArgs ia = new IBMVSNetEventArgs("?");
                ia.StringData = ":" + param.paramName;
                CommandTextReplaceParamEvent(this, ia);
            }
            param.Origin.Clear();
            return true;
        } // ParamListBox_OnRemoveListItemBefore

        /// <summary>
        /// Called for items shifted after a removal. Each gets its position from its new index, so
        /// an item that moves to index 1 becomes position 2, keeping positions 1..n with no gap.
        /// </summary>
        private void ParamListBox_OnRemoveShuffleUp(object sender, System.EventArgs ee)
        {
            IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
            if (e.EventDataObject == null)
            {
                return;
            }
            IBM.Data.Tools.BravoZa.DB2Param cp =
                (IBM.Data.Tools.BravoZa.DB2Param)e.EventDataObject;
            cp.paramOrderPosition = e.Index + 1;
        } // ParamListBox_OnRemoveShuffleUp

        /// <summary>
        /// After a rename, the old name arrives in StringData. For example, renaming P1 to P2
        /// raises the event with ":P1" and ":P2" so the owner can update the command text.
        /// </summary>
        private void ParamListBox_OnReplaceItemAfter(object sender, System.EventArgs ee)
        {
            IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
            if (e.EventDataObject == null)
            {
                return;
            }
            IBM.Data.Tools.BravoZa.DB2Param cp =
                (IBM.Data.Tools.BravoZa.DB2Param)e.EventDataObject;
            string oldName = e.StringData;
            if (CommandTextReplaceParamEvent != null)
            {
                IBMVSNetEventArgs ia = new IBMVSNetEventArgs(":" + oldName);
                ia.StringData = ":" + cp.paramName;
                CommandTextReplaceParamEvent(this, ia);
            }
        } // ParamListBox_OnReplaceItemAfter

        /// <summary>
        /// Validates on every key release, so over-long names are cut while typing rather than only
        /// on leaving the field.
        /// </summary>
        private void ParamNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            nameValidator(ParamNameField, ParamListBox,
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("ERR_PARAM_NAME_TOO_LONG"),
                IBM.Data.Tools.Utilities.Common.CNLS.loadString("ERR_TITLE_PARAM_NAME_LONG"));
        }

        /// <summary>
        /// Does nothing while the list is empty. Otherwise it truncates an over-long name and
        /// pushes the field text into the list entry; the DB2Param's own paramName changes only in
        /// ParamNameField_LostFocus.
        /// </summary>
        private void nameValidator(TextBox field,
            IBMVSNetListBox listBox,
            string err,
            string title)
        {
            if (listBox.NumberOfItemsInTheListBox == 0)
            {
                return;
            }
            ValidateTheNameField(field, err, title);

            listBox.ReplaceTheListBoxEntry(field.Text, null, true);
        } // nameValidator

        /// <summary>
        /// Null or blank text is left as is. Length is measured after trimming, and truncation
        /// writes back the trimmed prefix: 20 letters A to T become ABCDEFGHIJKLMNOPQR, followed by
        /// a message box.
        /// </summary>
        private void ValidateTheNameField(TextBox field, string err, string title)
        {
            string name = field.Text;
            if (name == null)
            {
                return;
            }
            name = name.Trim();
            if (name == "")
            {
                return;
            }

            int maxlen = MAX_NAME_LENGTH;
            if (name.Length > maxlen)
            {
                field.Text = name.Substring(0, maxlen);
                System.Windows.Forms.MessageBox.Show(err, title);
            }
        } // ValidateTheNameField

        /// <summary>
        /// A blank name is replaced by the current parameter's stored name. Otherwise the text is
        /// normalised with FormatUserIdentifier and the list entry is renamed from the old name;
        /// paramName changes only if that replacement succeeds, and the field reverts otherwise.
        /// </summary>
        private void ParamNameField_LostFocus(object sender, System.EventArgs e)
        {
            if (ParamNameField.Text == null || ParamNameField.Text.Trim().Equals(""))
            {
                ParamNameField.Text = CurrentParam.paramName;
                ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text, null, true);
            }
            else
            {
                string oldOne = CurrentParam.paramName;
                ParamNameField.Text =
                    IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(
                       ParamNameField.Text);
                if (ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text, oldOne, false))
                {
                    CurrentParam.paramName = ParamNameField.Text;
                }
                else
                {
                    ParamNameField.Text = CurrentParam.paramName;
                }
            }
        } // ParamNameField_LostFocus

        /// <summary>
        /// Writes the checkbox state back as a bool; when no parameter is current, the change is
        /// ignored.
        /// </summary>
        private void IsNullableCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (CurrentParam != null)
            {
                CurrentParam.IsNullable =
                    (IsNullableCheckBox.CheckState == CheckState.Checked);
            }
        } // IsNullableCheckBox_CheckedChanged

        /// <summary>
        /// Replaces the list with the given parameters. It first clears the list and editors, and a
        /// null or empty input stops there. Blank source columns are filled from the parameter's
        /// own name when that name is an existing drop-down item, and this changes the caller's
        /// objects. Clones are added, skipping names already in the list.
        /// </summary>
        public void AutoReflectTheParameters(ArrayList paramList)
        {
            ParamListBox.Clear();
            ClearAndDisableTheParamWidgets();

            if (paramList == null ||
                paramList.Count == 0)
            {
                return;
            }

            foreach (IBM.Data.Tools.BravoZa.DB2Param pm in paramList)
            {
                if (pm.SourceColumn == null ||
                    pm.SourceColumn.Trim().Length == 0)
                {
                    // The match uses paramName unformatted against drop-down items that were
                    // formatted, so for example a parameter named ID gets SourceColumn ID only if
                    // "ID" itself is listed.
                    if (SourceColumnComboBox.Items.Contains(pm.paramName))
                    {
                        pm.SourceColumn = pm.paramName;
                    }
                }
            }

            for (int i = 0; i < paramList.Count; i++)
            {
                CurrentParam =
                    (IBM.Data.Tools.BravoZa.DB2Param)paramList[i];
                if (ParamListBox.CheckForDuplicate(CurrentParam.paramName) == false)
                {
                    // Clones are what the list box holds, so later edits do not alter the objects
                    // in the caller's list.
                    CurrentParam = CurrentParam.Clone();
                    ParamListBox.AddToTheListBox(CurrentParam, CurrentParam.paramName);
                }
            }
        } // AutoReflectTheParameters

        /// <summary>
        /// Blank or null text clears the list and, since the list is then empty, disables the
        /// editors. With an analyzer set, the parsed parameters replace the list only when at least
        /// one is found; otherwise the current list stays.
        /// </summary>
        public void AutoReflectTheParameters(string cmdString)
        {
            if ((cmdString == null) ||
                (cmdString.Trim().Length == 0))
            {
                this.Clear();
                this.FillInTheParamRelatedGUIControls();
                return;
            }

            if (DB2SQLPAnalyzer != null)
            {
                ArrayList paramList =
                    DB2SQLPAnalyzer.GetTheParametersInTheSQLStmnt(cmdString);
                if (paramList.Count != 0)
                {
                    this.AutoReflectTheParameters(paramList);
                }
            }
        } // AutoReflectTheParameters

        /// <summary>
        /// Returns the parameters ordered by paramOrderPosition rather than list order. Each is
        /// keyed by position minus one and read back by keys 0..n-1, so positions 2,1,3 come out as
        /// 1,2,3. Positions must be exactly 1..n: a repeated position makes SortedList.Add throw,
        /// and a missing one yields a null entry.
        /// </summary>
        public ArrayList GetTheLatestParamList()
        {
            ArrayList retval = new ArrayList();
            SortedList sl = new SortedList();

            for (int i = 0; i < ParamListBox.NumberOfItemsInTheListBox; i++)
            {
                IBM.Data.Tools.BravoZa.DB2Param pm =
                    (IBM.Data.Tools.BravoZa.DB2Param)
                      ParamListBox.ListBoxItemObjectCollection.GetByIndex(i);
                sl.Add(pm.paramOrderPosition - 1, pm);
            }

            for (int i = 0; i < sl.Count; i++)
            {
                retval.Add(sl[i]);
            }
            return retval;
        } // GetTheLatestParamList

        /// <summary>
        /// Appends, without clearing first, one converted DB2Param per command parameter, numbered
        /// 1..n in command order. It refreshes the editors for the last one, which stays current.
        /// The returned SortedList is keyed by zero-based index.
        /// </summary>
        public SortedList UpdateTheWidgetWithDB2Command(IBM.Data.DB2.DB2Command cmd)
        {
            SortedList parameters = new SortedList();

            IBM.Data.DB2.DB2ParameterCollection par = cmd.Parameters;
            int count = par.Count;
            for (int i = 0; i < count; i++)
            {
                IBM.Data.DB2.DB2Parameter  param = par[i];

                CurrentParam = DB2SchemaConnComboBox.ConvertDB2ParameterToVSDB2Param(param);
                parameters.Add(i, CurrentParam);
                CurrentParam.paramOrderPosition = i + 1;
                ParamListBox.AddToTheListBox(CurrentParam, CurrentParam.paramName);
            }
            FillInTheParamRelatedGUIControls();
            return parameters;
        } // UpdateTheWidgetWithDB2Command

        /// <summary>
        /// Converts the widget's DB2Param form back into a provider parameter and appends it to the
        /// command's collection.
        /// </summary>
        public static void SetUpTheDB2Parameter(IBM.Data.DB2.DB2Command cmd,
            IBM.Data.Tools.BravoZa.DB2Param param)
        {
            IBM.Data.DB2.DB2Parameter p =
                DB2SchemaConnComboBox.ConvertVSDB2ParamToDB2Parameter(param);
            cmd.Parameters.Add(p);
        } // SetUpTheDB2Parameter

        /// <summary>
        /// Serialises the command's parameters, not the widget's list; the instance method only
        /// forwards to the static writer.
        /// </summary>
        public void ToXML(XmlTextWriter writer, IBM.Data.DB2.DB2Command cmd)
        {
            WriteOutTheXML(writer, cmd);
        } // ToXML

        /// <summary>
        /// Each command parameter is converted and written by DB2Param.ToXML in command order, with
        /// positions set to 1..n regardless of any earlier values.
        /// </summary>
        public static void WriteOutTheXML(XmlTextWriter writer, IBM.Data.DB2.DB2Command cmd)
        {
            string cmdText = cmd.CommandText;

            IBM.Data.DB2.DB2ParameterCollection par = cmd.Parameters;
            int count = par.Count;
            for (int i = 0; i < count; i++)
            {
                IBM.Data.DB2.DB2Parameter param = par[i];

                IBM.Data.Tools.BravoZa.DB2Param gp =
                    DB2SchemaConnComboBox.ConvertDB2ParameterToVSDB2Param(param);
                gp.paramOrderPosition = i + 1;
                gp.ToXML(writer);
            }
        } // WriteOutTheXML

        /// <summary>
        /// Stores the localized display text of the chosen mode, the same text
        /// FillInTheParamRelatedGUIControls later selects by.
        /// </summary>
        private void ParamModeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (CurrentParam != null)
            {
                CurrentParam.paramMode = ParamModeComboBox.Text;
            }
        } // ParamModeComboBox_SelectedIndexChanged

        /// <summary>
        /// Stores the chosen DataRowVersion name, such as "Original", as text.
        /// </summary>
        private void SourceVersionComoBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (CurrentParam != null)
            {
                CurrentParam.SourceVersion = SourceVersionComoBox.Text;
            }
        } // SourceVersionComoBox_SelectedIndexChanged

        private void SourceColumnComboBox_TextChanged(object sender, System.EventArgs e)
        {
            if (CurrentParam != null)
            {
                CurrentParam.SourceColumn =
                    IBM.Data.Tools.db2vcmui.nongui.utilities.
                        Utilities.FormatUserIdentifier(SourceColumnComboBox.Text);
            }
        } // SourceColumnComboBox_TextChanged

        private void SourceColumnComboBox_Enter(object sender, System.EventArgs e)
        {
        } // SourceColumnComboBox_Enter

        private void ParamGenerateButton_Click(object sender, System.EventArgs e)
        {
        } // ParamGenerateButton_Click

        /// <summary>
        /// Copies the type name chosen in the type widget onto the current parameter.
        /// </summary>
        private void ParameterType_OnSQLTypeChanged(object sender, System.EventArgs e)
        {
            if (CurrentParam != null)
            {
                CurrentParam.Type = ParameterType.Type;
            }
        } // ParameterType_OnSQLTypeChanged

        /// <summary>
        /// Stores the type widget's attribute object by reference on the current parameter and
        /// returns null to the widget.
        /// </summary>
        private IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType ParameterType_OnDataTypeAttributesChanged(
            object sender,
            IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType dtype)
        {
            if (CurrentParam != null)
            {
                CurrentParam.m_db2Type = dtype;
            }
            return null;
        } // ParameterType_OnDataTypeAttributesChanged

        #endregion GUI Operations

        #region PROPERTIES

        public CommandTextWidgetManager Manager
        {
            get
            {
                return m_manager;
            }
            set
            {
                m_manager = value;
            }
        } // Manager
        #endregion PROPERTIES
    }
}
