/*
 * Dialog that edits a list of table check constraints, each a CheckConstraints object holding a
 * name, a condition and a comment. The list box control displays the constraints and is handed the
 * SortedList that ListOfConstraints returns. Selecting an entry makes it m_currentConstraint and
 * copies its fields into the edit widgets, and edits flow back into that object through the
 * widgets' change and focus handlers. On the first activation of each showing, every constraint
 * and its three strings are snapshotted by Position; Cancel rebuilds the list from that snapshot,
 * and OK first requires every constraint to have a non-blank condition.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcnui;

namespace IBM.Data.Tools.db2vwiz.ctable.gui
{
	public class TableCheckConstraints : System.Windows.Forms.Form
	{
	  /// <summary>
	  /// List control whose add, select, move and remove events drive the handlers below; its item
	  /// collection is m_checkConstraints once the connXML constructor has run.
	  /// </summary>
	  public IBMVSNetListBox ibmvsNetListBox1;

	  /// <summary>
	  /// Runs only the designer setup, disables the edit widgets and registers help; no analyzer,
	  /// labels or list collection are set, so m_checkConstraints stays null.
	  /// </summary>
	  public TableCheckConstraints()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			enableTheWidgets(false);
			// Register for context sensitive help
			HelpHelper.RegisterDynamicHelp( this, "vs.ibmdb.table.addcheckconstraints");
		}

		public TableCheckConstraints(string connXML)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			internalInitialization(connXML);
		}
		private void internalInitialization(string connXML)
		{
			_CNLS.SetControlsImeModeProperty(this);
			IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForControl(this);
			// Register for context sensitive help
			HelpHelper.RegisterDynamicHelp( this, "vs.ibmdb.table.addcheckconstraints");
			// The analyzer built from connXML must exist before it is handed to the condition
			// editor on the next line.
			m_analyzer = new DB2SQLParserAnalyzer(connXML);
			checkConditionTextBox.DB2SQLAnalyzer = m_analyzer;
			putUpLabels();
			// The list box and ListOfConstraints share this one SortedList instance.
			m_checkConstraints = new SortedList();
			ibmvsNetListBox1.ListBoxItemObjectCollection = m_checkConstraints;
			// LostFocus is wired here rather than in the designer code; it is the handler that
			// stores the formatted name into the current constraint.
			addCheckConsConstraintNameTextBox.LostFocus += new System.EventHandler(addCheckConsConstraintNameTextBox_LostFocus);
	    // Overrides the MaxLength the designer loaded from resources, so names are capped at 18
	    // characters.
	    addCheckConsConstraintNameTextBox.MaxLength = TableCheckConstraints.MAX_CHECK_CONSTRAINT_NAME_LENGTH;
			// Nothing is editable until Add is clicked or an entry is selected.
			enableTheWidgets(false);
		}
		private void putUpLabels()
		{
			Text = CNLS.loadString("ADD_CHECK_CONSTRAINTS_TITLEBAR");
			checkConstraintsDialogDescLabel.Text = CNLS.loadString("ADD_CHECK_CONSTRAINTS_DESC");
			CNLS.loadStringControlText("ADD_CHECK_CONSTRAINTS_GROUP_BOX",checkConstraintsGroupBox);
			CNLS.loadStringControlText("ADD_CHECK_CONSTRAINTS_NAME",addCheckConsConstraintNameLabel);
			CNLS.loadStringControlText("ADD_CHECK_CONSTRAINTS_CHECK_CONDITION",checkConditionLabel);
			CNLS.loadStringControlText("INDX_WIZ_COMMENT",addCheckConsCommentLabel);
			CNLS.loadStringControlText("BTN_OK_TEXT",checkConstraintsOkButton);
			CNLS.loadStringControlText("BTN_CANCEL_TEXT",checkConstraintsCancelButton);
			CNLS.loadStringControlText("BTN_HELP_TEXT",checkConstraintsHelpButton);
			ibmvsNetListBox1.ListBoxLabel = CNLS.loadString("ADD_CHECK_CONSTRAINTS_LISTBOX_LABEL");
			ibmvsNetListBox1.AddButtonText = CNLS.loadString("ADD_CHECK_CONSTRAINTS_ADD_BUTTON");
			ibmvsNetListBox1.RemoveButtonText = CNLS.loadString("ADD_CHECK_CONSTRAINTS_REMOVE_BUTTON");

      //Accessibility
      this.checkConstraintsGroupBox.AccessibleDescription = this.checkConstraintsGroupBox.Text;
      this.checkConstraintsGroupBox.AccessibleName = this.checkConstraintsGroupBox.Text;

      this.addCheckConsConstraintNameTextBox.AccessibleDescription = this.addCheckConsConstraintNameLabel.Text;
      this.addCheckConsConstraintNameTextBox.AccessibleName = this.addCheckConsConstraintNameLabel.Text;

      this.checkConditionTextBox.SetAccessiblity(checkConditionLabel.Text);

      this.addCheckConsCommentCommentTextBox.AccessibleDescription = this.addCheckConsCommentLabel.Text;
      this.addCheckConsCommentCommentTextBox.AccessibleName = this.addCheckConsCommentLabel.Text;

      this.checkConstraintsOkButton.AccessibleDescription = this.checkConstraintsOkButton.Text;
      this.checkConstraintsOkButton.AccessibleName = this.checkConstraintsOkButton.Text;

      this.checkConstraintsCancelButton.AccessibleDescription = this.checkConstraintsCancelButton.Text;
      this.checkConstraintsCancelButton.AccessibleName = this.checkConstraintsCancelButton.Text;

      this.checkConstraintsHelpButton.AccessibleDescription = this.checkConstraintsHelpButton.Text;
      this.checkConstraintsHelpButton.AccessibleName = this.checkConstraintsHelpButton.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TableCheckConstraints));
			this.ibmvsNetListBox1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
			this.checkConstraintsHelpButton = new System.Windows.Forms.Button();
			this.checkConstraintsCancelButton = new System.Windows.Forms.Button();
			this.checkConstraintsOkButton = new System.Windows.Forms.Button();
			this.checkConstraintsDialogDescLabel = new System.Windows.Forms.Label();
			this.checkConstraintsGroupBox = new System.Windows.Forms.GroupBox();
			this.checkConditionTextBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
			this.addCheckConsConstraintNameTextBox = new System.Windows.Forms.TextBox();
			this.addCheckConsConstraintNameLabel = new System.Windows.Forms.Label();
			this.addCheckConsCommentCommentTextBox = new System.Windows.Forms.TextBox();
			this.addCheckConsCommentLabel = new System.Windows.Forms.Label();
			this.checkConditionLabel = new System.Windows.Forms.Label();
			this.checkConstraintsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ibmvsNetListBox1
			// 
			this.ibmvsNetListBox1.AccessibleDescription = resources.GetString("ibmvsNetListBox1.AccessibleDescription");
			this.ibmvsNetListBox1.AccessibleName = resources.GetString("ibmvsNetListBox1.AccessibleName");
			this.ibmvsNetListBox1.AddButtonText = "&Add";
			this.ibmvsNetListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsNetListBox1.Anchor")));
			this.ibmvsNetListBox1.AutoScroll = ((bool)(resources.GetObject("ibmvsNetListBox1.AutoScroll")));
			this.ibmvsNetListBox1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsNetListBox1.AutoScrollMargin")));
			this.ibmvsNetListBox1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsNetListBox1.AutoScrollMinSize")));
			this.ibmvsNetListBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ibmvsNetListBox1.BackgroundImage")));
			this.ibmvsNetListBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsNetListBox1.Dock")));
			this.ibmvsNetListBox1.DontTouchTheEnability = false;
			this.ibmvsNetListBox1.DuplicateNotAllowed = true;
			this.ibmvsNetListBox1.Enabled = ((bool)(resources.GetObject("ibmvsNetListBox1.Enabled")));
			this.ibmvsNetListBox1.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsNetListBox1.Font")));
			this.ibmvsNetListBox1.IgnoreSelectedIndexChanged = false;
			this.ibmvsNetListBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsNetListBox1.ImeMode")));
			this.ibmvsNetListBox1.ListBoxItemObjectCollection = null;
			this.ibmvsNetListBox1.ListBoxLabel = "Check constraints";
			this.ibmvsNetListBox1.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsNetListBox1.Location")));
			this.ibmvsNetListBox1.Name = "ibmvsNetListBox1";
			this.ibmvsNetListBox1.RemoveButtonText = "&Remove";
			this.ibmvsNetListBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsNetListBox1.RightToLeft")));
			this.ibmvsNetListBox1.SelectedListBoxItemIndex = -1;
			this.ibmvsNetListBox1.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsNetListBox1.Size")));
			this.ibmvsNetListBox1.TabIndex = ((int)(resources.GetObject("ibmvsNetListBox1.TabIndex")));
			this.ibmvsNetListBox1.Visible = ((bool)(resources.GetObject("ibmvsNetListBox1.Visible")));
			this.ibmvsNetListBox1.OnSelectedItemChanged += new System.EventHandler(this.ibmvsNetListBox1_OnSelectedItemChanged);
			this.ibmvsNetListBox1.OnMoveUpListItemBefore += new System.EventHandler(this.ibmvsNetListBox1_OnMoveUpListItemBefore);
			this.ibmvsNetListBox1.OnAddClickButton += new System.EventHandler(this.ibmvsNetListBox1_OnAddClickButton);
			this.ibmvsNetListBox1.OnRemoveShuffleUp += new System.EventHandler(this.ibmvsNetListBox1_OnRemoveShuffleUp);
			this.ibmvsNetListBox1.Load += new System.EventHandler(this.ibmvsNetListBox1_Load);
			this.ibmvsNetListBox1.OnRemoveListItemAfter += new System.EventHandler(this.ibmvsNetListBox1_OnRemoveListItemAfter);
			this.ibmvsNetListBox1.OnMoveDownListItemAfter += new System.EventHandler(this.ibmvsNetListBox1_OnMoveDownListItemAfter);
			this.ibmvsNetListBox1.OnMoveDownListItemBefore += new System.EventHandler(this.ibmvsNetListBox1_OnMoveDownListItemBefore);
			this.ibmvsNetListBox1.OnMoveUpListItemAfter += new System.EventHandler(this.ibmvsNetListBox1_OnMoveUpListItemAfter);
			// 
			// checkConstraintsHelpButton
			// 
			this.checkConstraintsHelpButton.AccessibleDescription = resources.GetString("checkConstraintsHelpButton.AccessibleDescription");
			this.checkConstraintsHelpButton.AccessibleName = resources.GetString("checkConstraintsHelpButton.AccessibleName");
			this.checkConstraintsHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkConstraintsHelpButton.Anchor")));
			this.checkConstraintsHelpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkConstraintsHelpButton.BackgroundImage")));
			this.checkConstraintsHelpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkConstraintsHelpButton.Dock")));
			this.checkConstraintsHelpButton.Enabled = ((bool)(resources.GetObject("checkConstraintsHelpButton.Enabled")));
			this.checkConstraintsHelpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkConstraintsHelpButton.FlatStyle")));
			this.checkConstraintsHelpButton.Font = ((System.Drawing.Font)(resources.GetObject("checkConstraintsHelpButton.Font")));
			this.checkConstraintsHelpButton.Image = ((System.Drawing.Image)(resources.GetObject("checkConstraintsHelpButton.Image")));
			this.checkConstraintsHelpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsHelpButton.ImageAlign")));
			this.checkConstraintsHelpButton.ImageIndex = ((int)(resources.GetObject("checkConstraintsHelpButton.ImageIndex")));
			this.checkConstraintsHelpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkConstraintsHelpButton.ImeMode")));
			this.checkConstraintsHelpButton.Location = ((System.Drawing.Point)(resources.GetObject("checkConstraintsHelpButton.Location")));
			this.checkConstraintsHelpButton.Name = "checkConstraintsHelpButton";
			this.checkConstraintsHelpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkConstraintsHelpButton.RightToLeft")));
			this.checkConstraintsHelpButton.Size = ((System.Drawing.Size)(resources.GetObject("checkConstraintsHelpButton.Size")));
			this.checkConstraintsHelpButton.TabIndex = ((int)(resources.GetObject("checkConstraintsHelpButton.TabIndex")));
			this.checkConstraintsHelpButton.Text = resources.GetString("checkConstraintsHelpButton.Text");
			this.checkConstraintsHelpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsHelpButton.TextAlign")));
			this.checkConstraintsHelpButton.Visible = ((bool)(resources.GetObject("checkConstraintsHelpButton.Visible")));
			this.checkConstraintsHelpButton.Click += new System.EventHandler(this.checkConstraintsHelpButton_Click);
			// 
			// checkConstraintsCancelButton
			// 
			this.checkConstraintsCancelButton.AccessibleDescription = resources.GetString("checkConstraintsCancelButton.AccessibleDescription");
			this.checkConstraintsCancelButton.AccessibleName = resources.GetString("checkConstraintsCancelButton.AccessibleName");
			this.checkConstraintsCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkConstraintsCancelButton.Anchor")));
			this.checkConstraintsCancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkConstraintsCancelButton.BackgroundImage")));
			this.checkConstraintsCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.checkConstraintsCancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkConstraintsCancelButton.Dock")));
			this.checkConstraintsCancelButton.Enabled = ((bool)(resources.GetObject("checkConstraintsCancelButton.Enabled")));
			this.checkConstraintsCancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkConstraintsCancelButton.FlatStyle")));
			this.checkConstraintsCancelButton.Font = ((System.Drawing.Font)(resources.GetObject("checkConstraintsCancelButton.Font")));
			this.checkConstraintsCancelButton.Image = ((System.Drawing.Image)(resources.GetObject("checkConstraintsCancelButton.Image")));
			this.checkConstraintsCancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsCancelButton.ImageAlign")));
			this.checkConstraintsCancelButton.ImageIndex = ((int)(resources.GetObject("checkConstraintsCancelButton.ImageIndex")));
			this.checkConstraintsCancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkConstraintsCancelButton.ImeMode")));
			this.checkConstraintsCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("checkConstraintsCancelButton.Location")));
			this.checkConstraintsCancelButton.Name = "checkConstraintsCancelButton";
			this.checkConstraintsCancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkConstraintsCancelButton.RightToLeft")));
			this.checkConstraintsCancelButton.Size = ((System.Drawing.Size)(resources.GetObject("checkConstraintsCancelButton.Size")));
			this.checkConstraintsCancelButton.TabIndex = ((int)(resources.GetObject("checkConstraintsCancelButton.TabIndex")));
			this.checkConstraintsCancelButton.Text = resources.GetString("checkConstraintsCancelButton.Text");
			this.checkConstraintsCancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsCancelButton.TextAlign")));
			this.checkConstraintsCancelButton.Visible = ((bool)(resources.GetObject("checkConstraintsCancelButton.Visible")));
			this.checkConstraintsCancelButton.Click += new System.EventHandler(this.checkConstraintsCancelButton_Click_1);
			// 
			// checkConstraintsOkButton
			// 
			this.checkConstraintsOkButton.AccessibleDescription = resources.GetString("checkConstraintsOkButton.AccessibleDescription");
			this.checkConstraintsOkButton.AccessibleName = resources.GetString("checkConstraintsOkButton.AccessibleName");
			this.checkConstraintsOkButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkConstraintsOkButton.Anchor")));
			this.checkConstraintsOkButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkConstraintsOkButton.BackgroundImage")));
			this.checkConstraintsOkButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkConstraintsOkButton.Dock")));
			this.checkConstraintsOkButton.Enabled = ((bool)(resources.GetObject("checkConstraintsOkButton.Enabled")));
			this.checkConstraintsOkButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkConstraintsOkButton.FlatStyle")));
			this.checkConstraintsOkButton.Font = ((System.Drawing.Font)(resources.GetObject("checkConstraintsOkButton.Font")));
			this.checkConstraintsOkButton.Image = ((System.Drawing.Image)(resources.GetObject("checkConstraintsOkButton.Image")));
			this.checkConstraintsOkButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsOkButton.ImageAlign")));
			this.checkConstraintsOkButton.ImageIndex = ((int)(resources.GetObject("checkConstraintsOkButton.ImageIndex")));
			this.checkConstraintsOkButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkConstraintsOkButton.ImeMode")));
			this.checkConstraintsOkButton.Location = ((System.Drawing.Point)(resources.GetObject("checkConstraintsOkButton.Location")));
			this.checkConstraintsOkButton.Name = "checkConstraintsOkButton";
			this.checkConstraintsOkButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkConstraintsOkButton.RightToLeft")));
			this.checkConstraintsOkButton.Size = ((System.Drawing.Size)(resources.GetObject("checkConstraintsOkButton.Size")));
			this.checkConstraintsOkButton.TabIndex = ((int)(resources.GetObject("checkConstraintsOkButton.TabIndex")));
			this.checkConstraintsOkButton.Text = resources.GetString("checkConstraintsOkButton.Text");
			this.checkConstraintsOkButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsOkButton.TextAlign")));
			this.checkConstraintsOkButton.Visible = ((bool)(resources.GetObject("checkConstraintsOkButton.Visible")));
			this.checkConstraintsOkButton.Click += new System.EventHandler(this.checkConstraintsOkButton_Click_1);
			// 
			// checkConstraintsDialogDescLabel
			// 
			this.checkConstraintsDialogDescLabel.AccessibleDescription = resources.GetString("checkConstraintsDialogDescLabel.AccessibleDescription");
			this.checkConstraintsDialogDescLabel.AccessibleName = resources.GetString("checkConstraintsDialogDescLabel.AccessibleName");
			this.checkConstraintsDialogDescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkConstraintsDialogDescLabel.Anchor")));
			this.checkConstraintsDialogDescLabel.AutoSize = ((bool)(resources.GetObject("checkConstraintsDialogDescLabel.AutoSize")));
			this.checkConstraintsDialogDescLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkConstraintsDialogDescLabel.Dock")));
			this.checkConstraintsDialogDescLabel.Enabled = ((bool)(resources.GetObject("checkConstraintsDialogDescLabel.Enabled")));
			this.checkConstraintsDialogDescLabel.Font = ((System.Drawing.Font)(resources.GetObject("checkConstraintsDialogDescLabel.Font")));
			this.checkConstraintsDialogDescLabel.Image = ((System.Drawing.Image)(resources.GetObject("checkConstraintsDialogDescLabel.Image")));
			this.checkConstraintsDialogDescLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsDialogDescLabel.ImageAlign")));
			this.checkConstraintsDialogDescLabel.ImageIndex = ((int)(resources.GetObject("checkConstraintsDialogDescLabel.ImageIndex")));
			this.checkConstraintsDialogDescLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkConstraintsDialogDescLabel.ImeMode")));
			this.checkConstraintsDialogDescLabel.Location = ((System.Drawing.Point)(resources.GetObject("checkConstraintsDialogDescLabel.Location")));
			this.checkConstraintsDialogDescLabel.Name = "checkConstraintsDialogDescLabel";
			this.checkConstraintsDialogDescLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkConstraintsDialogDescLabel.RightToLeft")));
			this.checkConstraintsDialogDescLabel.Size = ((System.Drawing.Size)(resources.GetObject("checkConstraintsDialogDescLabel.Size")));
			this.checkConstraintsDialogDescLabel.TabIndex = ((int)(resources.GetObject("checkConstraintsDialogDescLabel.TabIndex")));
			this.checkConstraintsDialogDescLabel.Text = resources.GetString("checkConstraintsDialogDescLabel.Text");
			this.checkConstraintsDialogDescLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsDialogDescLabel.TextAlign")));
			this.checkConstraintsDialogDescLabel.Visible = ((bool)(resources.GetObject("checkConstraintsDialogDescLabel.Visible")));
			// 
			// checkConstraintsGroupBox
			// 
			this.checkConstraintsGroupBox.AccessibleDescription = resources.GetString("checkConstraintsGroupBox.AccessibleDescription");
			this.checkConstraintsGroupBox.AccessibleName = resources.GetString("checkConstraintsGroupBox.AccessibleName");
			this.checkConstraintsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkConstraintsGroupBox.Anchor")));
			this.checkConstraintsGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkConstraintsGroupBox.BackgroundImage")));
			this.checkConstraintsGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                               this.checkConditionTextBox,
                                                                                               this.addCheckConsConstraintNameTextBox,
                                                                                               this.addCheckConsConstraintNameLabel,
                                                                                               this.addCheckConsCommentCommentTextBox,
                                                                                               this.addCheckConsCommentLabel,
                                                                                               this.checkConditionLabel});
			this.checkConstraintsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkConstraintsGroupBox.Dock")));
			this.checkConstraintsGroupBox.Enabled = ((bool)(resources.GetObject("checkConstraintsGroupBox.Enabled")));
			this.checkConstraintsGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("checkConstraintsGroupBox.Font")));
			this.checkConstraintsGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkConstraintsGroupBox.ImeMode")));
			this.checkConstraintsGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("checkConstraintsGroupBox.Location")));
			this.checkConstraintsGroupBox.Name = "checkConstraintsGroupBox";
			this.checkConstraintsGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkConstraintsGroupBox.RightToLeft")));
			this.checkConstraintsGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("checkConstraintsGroupBox.Size")));
			this.checkConstraintsGroupBox.TabIndex = ((int)(resources.GetObject("checkConstraintsGroupBox.TabIndex")));
			this.checkConstraintsGroupBox.TabStop = false;
			this.checkConstraintsGroupBox.Text = resources.GetString("checkConstraintsGroupBox.Text");
			this.checkConstraintsGroupBox.Visible = ((bool)(resources.GetObject("checkConstraintsGroupBox.Visible")));
			// 
			// checkConditionTextBox
			// 
			this.checkConditionTextBox.AccessibleDescription = resources.GetString("checkConditionTextBox.AccessibleDescription");
			this.checkConditionTextBox.AccessibleName = resources.GetString("checkConditionTextBox.AccessibleName");
			this.checkConditionTextBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.checkConditionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkConditionTextBox.Anchor")));
			this.checkConditionTextBox.AutoScroll = ((bool)(resources.GetObject("checkConditionTextBox.AutoScroll")));
			this.checkConditionTextBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("checkConditionTextBox.AutoScrollMargin")));
			this.checkConditionTextBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("checkConditionTextBox.AutoScrollMinSize")));
			this.checkConditionTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkConditionTextBox.BackgroundImage")));
			this.checkConditionTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkConditionTextBox.Dock")));
			this.checkConditionTextBox.DontDisplaySQLError = false;
			this.checkConditionTextBox.Enabled = ((bool)(resources.GetObject("checkConditionTextBox.Enabled")));
			this.checkConditionTextBox.Font = ((System.Drawing.Font)(resources.GetObject("checkConditionTextBox.Font")));
			this.checkConditionTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkConditionTextBox.ImeMode")));
			this.checkConditionTextBox.Location = ((System.Drawing.Point)(resources.GetObject("checkConditionTextBox.Location")));
			this.checkConditionTextBox.Name = "checkConditionTextBox";
			this.checkConditionTextBox.ReadOnly = false;
			this.checkConditionTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkConditionTextBox.RightToLeft")));
			this.checkConditionTextBox.Size = ((System.Drawing.Size)(resources.GetObject("checkConditionTextBox.Size")));
			this.checkConditionTextBox.SQLValidateButton = null;
			this.checkConditionTextBox.TabIndex = ((int)(resources.GetObject("checkConditionTextBox.TabIndex")));
			this.checkConditionTextBox.Visible = ((bool)(resources.GetObject("checkConditionTextBox.Visible")));
			this.checkConditionTextBox.OnDB2EditorTextChanged += new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor.IBMEditorTextChangedEventHandler(this.checkConditionTextBox_OnDB2EditorTextChanged);
			// 
			// addCheckConsConstraintNameTextBox
			// 
			this.addCheckConsConstraintNameTextBox.AccessibleDescription = resources.GetString("addCheckConsConstraintNameTextBox.AccessibleDescription");
			this.addCheckConsConstraintNameTextBox.AccessibleName = resources.GetString("addCheckConsConstraintNameTextBox.AccessibleName");
			this.addCheckConsConstraintNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("addCheckConsConstraintNameTextBox.Anchor")));
			this.addCheckConsConstraintNameTextBox.AutoSize = ((bool)(resources.GetObject("addCheckConsConstraintNameTextBox.AutoSize")));
			this.addCheckConsConstraintNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("addCheckConsConstraintNameTextBox.BackgroundImage")));
			this.addCheckConsConstraintNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("addCheckConsConstraintNameTextBox.Dock")));
			this.addCheckConsConstraintNameTextBox.Enabled = ((bool)(resources.GetObject("addCheckConsConstraintNameTextBox.Enabled")));
			this.addCheckConsConstraintNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("addCheckConsConstraintNameTextBox.Font")));
			this.addCheckConsConstraintNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("addCheckConsConstraintNameTextBox.ImeMode")));
			this.addCheckConsConstraintNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("addCheckConsConstraintNameTextBox.Location")));
			this.addCheckConsConstraintNameTextBox.MaxLength = ((int)(resources.GetObject("addCheckConsConstraintNameTextBox.MaxLength")));
			this.addCheckConsConstraintNameTextBox.Multiline = ((bool)(resources.GetObject("addCheckConsConstraintNameTextBox.Multiline")));
			this.addCheckConsConstraintNameTextBox.Name = "addCheckConsConstraintNameTextBox";
			this.addCheckConsConstraintNameTextBox.PasswordChar = ((char)(resources.GetObject("addCheckConsConstraintNameTextBox.PasswordChar")));
			this.addCheckConsConstraintNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("addCheckConsConstraintNameTextBox.RightToLeft")));
			this.addCheckConsConstraintNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("addCheckConsConstraintNameTextBox.ScrollBars")));
			this.addCheckConsConstraintNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("addCheckConsConstraintNameTextBox.Size")));
			this.addCheckConsConstraintNameTextBox.TabIndex = ((int)(resources.GetObject("addCheckConsConstraintNameTextBox.TabIndex")));
			this.addCheckConsConstraintNameTextBox.Text = resources.GetString("addCheckConsConstraintNameTextBox.Text");
			this.addCheckConsConstraintNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("addCheckConsConstraintNameTextBox.TextAlign")));
			this.addCheckConsConstraintNameTextBox.Visible = ((bool)(resources.GetObject("addCheckConsConstraintNameTextBox.Visible")));
			this.addCheckConsConstraintNameTextBox.WordWrap = ((bool)(resources.GetObject("addCheckConsConstraintNameTextBox.WordWrap")));
			this.addCheckConsConstraintNameTextBox.TextChanged += new System.EventHandler(this.addCheckConsConstraintNameTextBox_TextChanged);
			this.addCheckConsConstraintNameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.addCheckConsConstraintNameTextBox_KeyUp);
			// 
			// addCheckConsConstraintNameLabel
			// 
			this.addCheckConsConstraintNameLabel.AccessibleDescription = resources.GetString("addCheckConsConstraintNameLabel.AccessibleDescription");
			this.addCheckConsConstraintNameLabel.AccessibleName = resources.GetString("addCheckConsConstraintNameLabel.AccessibleName");
			this.addCheckConsConstraintNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("addCheckConsConstraintNameLabel.Anchor")));
			this.addCheckConsConstraintNameLabel.AutoSize = ((bool)(resources.GetObject("addCheckConsConstraintNameLabel.AutoSize")));
			this.addCheckConsConstraintNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("addCheckConsConstraintNameLabel.Dock")));
			this.addCheckConsConstraintNameLabel.Enabled = ((bool)(resources.GetObject("addCheckConsConstraintNameLabel.Enabled")));
			this.addCheckConsConstraintNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("addCheckConsConstraintNameLabel.Font")));
			this.addCheckConsConstraintNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("addCheckConsConstraintNameLabel.Image")));
			this.addCheckConsConstraintNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("addCheckConsConstraintNameLabel.ImageAlign")));
			this.addCheckConsConstraintNameLabel.ImageIndex = ((int)(resources.GetObject("addCheckConsConstraintNameLabel.ImageIndex")));
			this.addCheckConsConstraintNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("addCheckConsConstraintNameLabel.ImeMode")));
			this.addCheckConsConstraintNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("addCheckConsConstraintNameLabel.Location")));
			this.addCheckConsConstraintNameLabel.Name = "addCheckConsConstraintNameLabel";
			this.addCheckConsConstraintNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("addCheckConsConstraintNameLabel.RightToLeft")));
			this.addCheckConsConstraintNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("addCheckConsConstraintNameLabel.Size")));
			this.addCheckConsConstraintNameLabel.TabIndex = ((int)(resources.GetObject("addCheckConsConstraintNameLabel.TabIndex")));
			this.addCheckConsConstraintNameLabel.Text = resources.GetString("addCheckConsConstraintNameLabel.Text");
			this.addCheckConsConstraintNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("addCheckConsConstraintNameLabel.TextAlign")));
			this.addCheckConsConstraintNameLabel.Visible = ((bool)(resources.GetObject("addCheckConsConstraintNameLabel.Visible")));
			// 
			// addCheckConsCommentCommentTextBox
			// 
			this.addCheckConsCommentCommentTextBox.AccessibleDescription = resources.GetString("addCheckConsCommentCommentTextBox.AccessibleDescription");
			this.addCheckConsCommentCommentTextBox.AccessibleName = resources.GetString("addCheckConsCommentCommentTextBox.AccessibleName");
			this.addCheckConsCommentCommentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("addCheckConsCommentCommentTextBox.Anchor")));
			this.addCheckConsCommentCommentTextBox.AutoSize = ((bool)(resources.GetObject("addCheckConsCommentCommentTextBox.AutoSize")));
			this.addCheckConsCommentCommentTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("addCheckConsCommentCommentTextBox.BackgroundImage")));
			this.addCheckConsCommentCommentTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("addCheckConsCommentCommentTextBox.Dock")));
			this.addCheckConsCommentCommentTextBox.Enabled = ((bool)(resources.GetObject("addCheckConsCommentCommentTextBox.Enabled")));
			this.addCheckConsCommentCommentTextBox.Font = ((System.Drawing.Font)(resources.GetObject("addCheckConsCommentCommentTextBox.Font")));
			this.addCheckConsCommentCommentTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("addCheckConsCommentCommentTextBox.ImeMode")));
			this.addCheckConsCommentCommentTextBox.Location = ((System.Drawing.Point)(resources.GetObject("addCheckConsCommentCommentTextBox.Location")));
			this.addCheckConsCommentCommentTextBox.MaxLength = ((int)(resources.GetObject("addCheckConsCommentCommentTextBox.MaxLength")));
			this.addCheckConsCommentCommentTextBox.Multiline = ((bool)(resources.GetObject("addCheckConsCommentCommentTextBox.Multiline")));
			this.addCheckConsCommentCommentTextBox.Name = "addCheckConsCommentCommentTextBox";
			this.addCheckConsCommentCommentTextBox.PasswordChar = ((char)(resources.GetObject("addCheckConsCommentCommentTextBox.PasswordChar")));
			this.addCheckConsCommentCommentTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("addCheckConsCommentCommentTextBox.RightToLeft")));
			this.addCheckConsCommentCommentTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("addCheckConsCommentCommentTextBox.ScrollBars")));
			this.addCheckConsCommentCommentTextBox.Size = ((System.Drawing.Size)(resources.GetObject("addCheckConsCommentCommentTextBox.Size")));
			this.addCheckConsCommentCommentTextBox.TabIndex = ((int)(resources.GetObject("addCheckConsCommentCommentTextBox.TabIndex")));
			this.addCheckConsCommentCommentTextBox.Text = resources.GetString("addCheckConsCommentCommentTextBox.Text");
			this.addCheckConsCommentCommentTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("addCheckConsCommentCommentTextBox.TextAlign")));
			this.addCheckConsCommentCommentTextBox.Visible = ((bool)(resources.GetObject("addCheckConsCommentCommentTextBox.Visible")));
			this.addCheckConsCommentCommentTextBox.WordWrap = ((bool)(resources.GetObject("addCheckConsCommentCommentTextBox.WordWrap")));
			this.addCheckConsCommentCommentTextBox.TextChanged += new System.EventHandler(this.addCheckConsCommentCommentTextBox_TextChanged);
			// 
			// addCheckConsCommentLabel
			// 
			this.addCheckConsCommentLabel.AccessibleDescription = resources.GetString("addCheckConsCommentLabel.AccessibleDescription");
			this.addCheckConsCommentLabel.AccessibleName = resources.GetString("addCheckConsCommentLabel.AccessibleName");
			this.addCheckConsCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("addCheckConsCommentLabel.Anchor")));
			this.addCheckConsCommentLabel.AutoSize = ((bool)(resources.GetObject("addCheckConsCommentLabel.AutoSize")));
			this.addCheckConsCommentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("addCheckConsCommentLabel.Dock")));
			this.addCheckConsCommentLabel.Enabled = ((bool)(resources.GetObject("addCheckConsCommentLabel.Enabled")));
			this.addCheckConsCommentLabel.Font = ((System.Drawing.Font)(resources.GetObject("addCheckConsCommentLabel.Font")));
			this.addCheckConsCommentLabel.Image = ((System.Drawing.Image)(resources.GetObject("addCheckConsCommentLabel.Image")));
			this.addCheckConsCommentLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("addCheckConsCommentLabel.ImageAlign")));
			this.addCheckConsCommentLabel.ImageIndex = ((int)(resources.GetObject("addCheckConsCommentLabel.ImageIndex")));
			this.addCheckConsCommentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("addCheckConsCommentLabel.ImeMode")));
			this.addCheckConsCommentLabel.Location = ((System.Drawing.Point)(resources.GetObject("addCheckConsCommentLabel.Location")));
			this.addCheckConsCommentLabel.Name = "addCheckConsCommentLabel";
			this.addCheckConsCommentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("addCheckConsCommentLabel.RightToLeft")));
			this.addCheckConsCommentLabel.Size = ((System.Drawing.Size)(resources.GetObject("addCheckConsCommentLabel.Size")));
			this.addCheckConsCommentLabel.TabIndex = ((int)(resources.GetObject("addCheckConsCommentLabel.TabIndex")));
			this.addCheckConsCommentLabel.Text = resources.GetString("addCheckConsCommentLabel.Text");
			this.addCheckConsCommentLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("addCheckConsCommentLabel.TextAlign")));
			this.addCheckConsCommentLabel.Visible = ((bool)(resources.GetObject("addCheckConsCommentLabel.Visible")));
			// 
			// checkConditionLabel
			// 
			this.checkConditionLabel.AccessibleDescription = resources.GetString("checkConditionLabel.AccessibleDescription");
			this.checkConditionLabel.AccessibleName = resources.GetString("checkConditionLabel.AccessibleName");
			this.checkConditionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkConditionLabel.Anchor")));
			this.checkConditionLabel.AutoSize = ((bool)(resources.GetObject("checkConditionLabel.AutoSize")));
			this.checkConditionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkConditionLabel.Dock")));
			this.checkConditionLabel.Enabled = ((bool)(resources.GetObject("checkConditionLabel.Enabled")));
			this.checkConditionLabel.Font = ((System.Drawing.Font)(resources.GetObject("checkConditionLabel.Font")));
			this.checkConditionLabel.Image = ((System.Drawing.Image)(resources.GetObject("checkConditionLabel.Image")));
			this.checkConditionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConditionLabel.ImageAlign")));
			this.checkConditionLabel.ImageIndex = ((int)(resources.GetObject("checkConditionLabel.ImageIndex")));
			this.checkConditionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkConditionLabel.ImeMode")));
			this.checkConditionLabel.Location = ((System.Drawing.Point)(resources.GetObject("checkConditionLabel.Location")));
			this.checkConditionLabel.Name = "checkConditionLabel";
			this.checkConditionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkConditionLabel.RightToLeft")));
			this.checkConditionLabel.Size = ((System.Drawing.Size)(resources.GetObject("checkConditionLabel.Size")));
			this.checkConditionLabel.TabIndex = ((int)(resources.GetObject("checkConditionLabel.TabIndex")));
			this.checkConditionLabel.Text = resources.GetString("checkConditionLabel.Text");
			this.checkConditionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConditionLabel.TextAlign")));
			this.checkConditionLabel.Visible = ((bool)(resources.GetObject("checkConditionLabel.Visible")));
			// 
			// TableCheckConstraints
			// 
			this.AcceptButton = this.checkConstraintsOkButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.checkConstraintsGroupBox);
			this.Controls.Add(this.checkConstraintsDialogDescLabel);
			this.Controls.Add(this.checkConstraintsHelpButton);
			this.Controls.Add(this.checkConstraintsCancelButton);
			this.Controls.Add(this.checkConstraintsOkButton);
			this.Controls.Add(this.ibmvsNetListBox1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "TableCheckConstraints";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Activated += new System.EventHandler(this.TableCheckConstraints_Activated);
			this.checkConstraintsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

    private IBMVSSQLEditor checkConditionTextBox;
    private Label checkConstraintsDialogDescLabel;
    private Label checkConditionLabel;
    public Button checkConstraintsHelpButton;
    public Button checkConstraintsCancelButton;
    public Button checkConstraintsOkButton;
    private GroupBox checkConstraintsGroupBox;
    public TextBox addCheckConsConstraintNameTextBox;
    private Label addCheckConsConstraintNameLabel;
    public TextBox addCheckConsCommentCommentTextBox;
    private Label addCheckConsCommentLabel;
    /// <summary>
    /// Backing value for DlgResult, which only the Close-based click handlers set; it is separate
    /// from Form.DialogResult.
    /// </summary>
    private bool m_dlgResult;
    private System.ComponentModel.Container components = null;

	  public const int MAX_CHECK_CONSTRAINT_NAME_LENGTH = 18;

    public System.Collections.SortedList ListOfConstraints { get { return m_checkConstraints; } }
    public SortedList m_checkConstraints;
    /// <summary>
    /// Snapshot of constraint objects keyed by Position; null means no snapshot has been taken for
    /// the current showing, and both OK and Cancel reset it to null.
    /// </summary>
    private SortedList m_saveListOfConstraints;
    /// <summary>
    /// Saved name, condition and comment for each snapshotted constraint, under the same Position
    /// key.
    /// </summary>
    private SortedList m_saveValuesOfConstraints;
    private CheckConstraints m_currentConstraint;
    /// <summary>
    /// Set when OK validation fails, so the reactivation that follows skips its work once.
    /// </summary>
    public bool m_somethingHasGoneWrong;
    private DB2SQLParserAnalyzer m_analyzer;

    /// <summary>
    /// Restore the constraints
    /// </summary>
    private void restoreTheChecks()
    {
      // Rebuilds the list by re-adding the saved objects in ascending Position order, overwriting
      // any edits with the saved strings.
      ibmvsNetListBox1.Clear();
      IEnumerator it = m_saveListOfConstraints.Keys.GetEnumerator();
      while (it.MoveNext())
      {
        CheckConstraints check = (CheckConstraints)m_saveListOfConstraints[it.Current];
        string[] values = (string[])m_saveValuesOfConstraints[it.Current];
        // Array order is name, condition, comment, as written by TableCheckConstraints_Activated.
        check.ConstraintName = values[0];
        check.CheckCondition = values[1];
        check.ConstraintComment = values[2];
        // Must be set before addToTheCkListBox, which numbers, adds and displays
        // m_currentConstraint.
        m_currentConstraint = check;
        addToTheCkListBox();
      }
      ibmvsNetListBox1.ListBoxItemObjectCollection = m_checkConstraints;
      // With an empty snapshot nothing was re-added, so the widgets are cleared and disabled here
      // instead.
      if (m_saveListOfConstraints.Count == 0)
      {
        m_currentConstraint = null;
        fillInTheColumnWidgets();
      }
    }
    private void checkConstraintsCancelButton_Click(object sender, System.EventArgs e)
    {
      DlgResult = false;
      restoreTheChecks();
      Close();
    }
    private void checkConstraintsOkButton_Click(object sender, System.EventArgs e)
    {
      DlgResult = true;
      Close();
    }

    private bool checkForCheckConditions()
    {
      // Walks constraints in key order and stops at the first blank one; a condition of "   "
      // trims to length 0, so a message naming that constraint is shown and false is returned.
      System.Collections.IEnumerator it = ListOfConstraints.Keys.GetEnumerator();
      while (it.MoveNext())
      {
        CheckConstraints check = (CheckConstraints)ListOfConstraints[it.Current];
        if (check.CheckCondition == null ||
             check.CheckCondition.Trim().Length == 0)
        {
          m_somethingHasGoneWrong = true;
          String[] substitutionText = {check.ConstraintName};
          System.Windows.Forms.MessageBox.Show(CNLS.loadString("TBL_CONST_ERR_NO_CHK_CONDITION",substitutionText),
                                                                             CNLS.loadString("TBL_CONST_ERR"));
          return false;
        }
      }
      return true;
    }

    private void checkConstraintsOkButton_Click_1(object sender, System.EventArgs e)
    {
      // On failure the dialog stays open with its snapshot intact.
      m_somethingHasGoneWrong = !checkForCheckConditions();
      if (m_somethingHasGoneWrong == true)
      {
        return;
      }
      DialogResult = DialogResult.OK;
      // Dropping the snapshot makes the next showing take a fresh one.
      m_saveListOfConstraints = null;
      this.Hide();
    }

    private void checkConstraintsCancelButton_Click_1(object sender, System.EventArgs e)
    {
      // The Cancel button also carries DialogResult.Cancel from the designer; edits are undone
      // before the snapshot is discarded.
      DialogResult = DialogResult.Cancel;
      restoreTheChecks();
      m_saveListOfConstraints = null;
    }

    private void enableTheWidgets(bool enable)
    {
      addCheckConsConstraintNameTextBox.Enabled = enable;
      checkConditionTextBox.Enabled = enable;
      addCheckConsCommentCommentTextBox.Enabled = enable;
    }

    private void ibmvsNetListBox1_OnAddClickButton(object sender,  System.EventArgs e)
    {
      // The new constraint starts with empty fields and is appended at the end of the list.
      enableTheWidgets(true);
      m_currentConstraint = new CheckConstraints();
      addToTheCkListBox();
    }

    private void addToTheCkListBox()
    {
      // Position is the item count before adding; with 2 items the new one gets Position 2,
      // keeping positions 0..n-1.
      m_currentConstraint.Position = ibmvsNetListBox1.NumberOfItemsInTheListBox;
      ibmvsNetListBox1.AddToTheListBox(m_currentConstraint, m_currentConstraint.ConstraintName);
      fillInTheColumnWidgets();
    }

    private void fillInTheColumnWidgets()
    {
      // With no current constraint the fields are blanked and disabled; the comment box's
      // TextChanged then writes nothing because m_currentConstraint is null.
      if (m_currentConstraint == null)
      {
        addCheckConsConstraintNameTextBox.Text = null;
        checkConditionTextBox.Text = null;
        addCheckConsCommentCommentTextBox.Text = null;
        enableTheWidgets(false);
        return;
      }
      // Setting the comment box Text raises its TextChanged, which writes the same value back into
      // m_currentConstraint, so callers set m_currentConstraint before calling this.
      addCheckConsConstraintNameTextBox.Text = m_currentConstraint.ConstraintName;
      checkConditionTextBox.Text = m_currentConstraint.CheckCondition;
      addCheckConsCommentCommentTextBox.Text = m_currentConstraint.ConstraintComment;
      enableTheWidgets(true);
    }

    private void ibmvsNetListBox1_Load(object sender, System.EventArgs e)
    {

    }

    private void ibmvsNetListBox1_OnSelectedItemChanged(object sender, EventArgs ee)
    {
      // A cleared selection or an event without a data object leaves the current constraint and
      // widgets unchanged.
      if (ibmvsNetListBox1.SelectedListBoxItemIndex == -1)
      {
        return;
      }
      IBMVSNetEventArgs e = ee as IBMVSNetEventArgs;
      if (e.EventDataObject == null)
      {
        return;
      }
      m_currentConstraint = (CheckConstraints)e.EventDataObject;
      fillInTheColumnWidgets();
    }

    /// <summary>
    /// Typing a name changes only the list text (via KeyUp); the constraint's name is stored on
    /// LostFocus.
    /// </summary>
    private void addCheckConsConstraintNameTextBox_TextChanged(object sender, System.EventArgs e)
    {

    }

    private void addCheckConsCommentCommentTextBox_TextChanged(object sender, System.EventArgs e)
    {
      if (m_currentConstraint != null)
      {
        m_currentConstraint.ConstraintComment = addCheckConsCommentCommentTextBox.Text;
      }
    }

    private void addCheckConsConstraintNameTextBox_LostFocus(object sender, System.EventArgs e)
    {
      // The formatted name replaces the typed text; with an empty list it is not stored anywhere.
      addCheckConsConstraintNameTextBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(addCheckConsConstraintNameTextBox.Text);
      if (ibmvsNetListBox1.NumberOfItemsInTheListBox == 0)
      {
        return;
      }
      // The list entry is renamed from the constraint's old name to the new text before the object
      // itself takes the new name.
      ibmvsNetListBox1.ReplaceTheListBoxEntry(addCheckConsConstraintNameTextBox.Text , m_currentConstraint.ConstraintName, false);
      if (m_currentConstraint != null)
      {
        m_currentConstraint.ConstraintName = addCheckConsConstraintNameTextBox.Text;
      }
    }

    /// <summary>
    /// Both the Before and After move events set the object's Position to its new index, keeping
    /// Position equal to list order, which the snapshot and restore rely on; the After events also
    /// make the moved object current.
    /// </summary>
    private void ibmvsNetListBox1_OnMoveUpListItemAfter(object sender, EventArgs ee)
    {
      IBMVSNetEventArgs e = ee as IBMVSNetEventArgs;
      CheckConstraints check = m_currentConstraint = (CheckConstraints)e.EventDataObject;
      check.Position = e.Index;
    }

    private void ibmvsNetListBox1_OnMoveUpListItemBefore(object sender, EventArgs ee)
    {
        IBMVSNetEventArgs e = ee as IBMVSNetEventArgs;
        CheckConstraints check = (CheckConstraints)e.EventDataObject;
        check.Position =  e.Index;
    }

    private void ibmvsNetListBox1_OnMoveDownListItemAfter(object sender, EventArgs ee)
    {
      IBMVSNetEventArgs e = ee as IBMVSNetEventArgs;
      CheckConstraints check = m_currentConstraint = (CheckConstraints)e.EventDataObject;
      check.Position = e.Index;
    }

    private void ibmvsNetListBox1_OnMoveDownListItemBefore(object sender, EventArgs ee)
    {
      IBMVSNetEventArgs e = ee as IBMVSNetEventArgs;
      CheckConstraints check = (CheckConstraints)e.EventDataObject;
      check.Position = e.Index;
    }

    /// <summary>
    /// The condition editor reports its text through this event, which is copied into the current
    /// constraint.
    /// </summary>
    private void checkConditionTextBox_OnDB2EditorTextChanged(object sender, string text)
    {
      if (m_currentConstraint != null)
      {
        m_currentConstraint.CheckCondition = text;
      }
    }

    private void ibmvsNetListBox1_OnRemoveListItemAfter(object sender, System.EventArgs e)
    {
      // After a removal that empties the list, the current constraint is cleared, so the widgets
      // are blanked and disabled.
      if (ibmvsNetListBox1.NumberOfItemsInTheListBox == 0)
      {
        m_currentConstraint = null;
      }
      else 
      {
        // Otherwise the current constraint's Position is set to the selected index before its
        // fields are shown.
        m_currentConstraint.Position = ibmvsNetListBox1.SelectedListBoxItemIndex;
      }
      fillInTheColumnWidgets();
    }

    private void ibmvsNetListBox1_OnRemoveShuffleUp(object sender, EventArgs ee)
    {
      // Raised for entries that shift after a removal; each takes its new index as Position, and
      // events without a data object are ignored.
      IBMVSNetEventArgs e = ee as IBMVSNetEventArgs;
      if (e.EventDataObject == null)
      {
        return;
      }
      CheckConstraints check = (CheckConstraints)e.EventDataObject;
      check.Position = e.Index;
    }

    private void addCheckConsConstraintNameTextBox_KeyUp(object sender, KeyEventArgs e)
    {
      // Tab is skipped because leaving the box is handled by LostFocus.
      if (e.KeyCode.Equals(Keys.Tab))
      {
        return;
      }
      if (ibmvsNetListBox1.NumberOfItemsInTheListBox == 0)
      {
        return;
      }
      // Updates only the displayed text of the entry while typing; the object's name is untouched.
      ibmvsNetListBox1.ReplaceTheListBoxEntry(addCheckConsConstraintNameTextBox.Text, null, true);
    }

    private void checkConstraintsHelpButton_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Raises HelpRequested as if at point (0,0); any exception from the help system is
        // swallowed.
        this.OnHelpRequested(new HelpEventArgs(new System.Drawing.Point(0,0)));
      }
      catch
      {
        // do nothing
      }
    }

    private void TableCheckConstraints_Activated(object sender, System.EventArgs e)
    {
      // The reactivation after a failed OK clears the flag once and takes no snapshot.
      if (m_somethingHasGoneWrong)
      {
        m_somethingHasGoneWrong = false;
        return;
      }
      // Later activations of the same showing keep the first snapshot.
      if (m_saveListOfConstraints != null)
      {
        return;
      }
      // Snapshot taken on the first activation of each showing so Cancel can rebuild the list. Keyed by Position, so
      // two constraints sharing a Position would make SortedList.Add throw; positions must stay
      // unique across moves and removals.
      m_saveListOfConstraints = new SortedList();
      m_saveValuesOfConstraints = new SortedList();
      IEnumerator it = ListOfConstraints.Keys.GetEnumerator();
      while (it.MoveNext())
      {
        CheckConstraints check = (CheckConstraints)ListOfConstraints[it.Current];
        m_saveListOfConstraints.Add(check.Position, check);
        m_saveValuesOfConstraints.Add(check.Position, new string[] {check.ConstraintName, check.CheckCondition, check.ConstraintComment});
      }
    }
    /// <summary>
    /// Set true or false only by checkConstraintsOkButton_Click and
    /// checkConstraintsCancelButton_Click; the designer-wired OK and Cancel handlers use
    /// Form.DialogResult instead.
    /// </summary>
    public bool DlgResult
    {
      get
      {
        return this.m_dlgResult;
      }
      set
      {
        this.m_dlgResult = value;
      }
    }
  }
}
