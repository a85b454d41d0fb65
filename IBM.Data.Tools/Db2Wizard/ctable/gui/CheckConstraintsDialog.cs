/*
 * Drives a modal dialog for editing a list of check constraints held in a SortedList that the list
 * box control also uses as its item collection. The list box raises add, select, move and remove
 * events, and the handlers here keep each constraint's Ordinal in step with its list position and
 * load the current constraint into the name, condition and comment fields. Edits flow back from
 * those fields into whichever constraint is current. Each time the form is activated it snapshots
 * the list keyed by Ordinal, unless the last OK failed validation. Cancel rebuilds the list box
 * from that snapshot, and OK succeeds only if every constraint has a non-blank condition.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Db2Wizard.ctable.gui
{

	/// <summary>
	/// Dialog for adding check constraints to a table.
	/// </summary>
	public class CheckConstraintsDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Applied to NameTextBox.MaxLength in buffer, where it overrides the length loaded from
		/// the designer resources.
		/// </summary>
		public const int MaxNameLength = 18;
		public IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox ConstraintListBox;
		private System.Windows.Forms.Label checkConstraintsDialogDescLabel;
		private System.Windows.Forms.Label checkConditionLabel;
		public System.Windows.Forms.Button HelpPushButton;
		public System.Windows.Forms.Button CancelPushButton;
		public System.Windows.Forms.Button OkPushButton;
		private System.Windows.Forms.GroupBox checkConstraintsGroupBox;
		public System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.Label addCheckConsConstraintNameLabel;
		public System.Windows.Forms.TextBox CommentTextBox;
		private System.Windows.Forms.Label addCheckConsCommentLabel;
		private bool inAdd;
		/// <summary>
		/// Shared with ConstraintListBox as its item collection and exposed through Constraints;
		/// validation and the Activated snapshot both read it.
		/// </summary>
		public SortedList ConstraintList;
		/// <summary>
		/// Snapshot taken on activation, keyed by Ordinal so that enumeration returns constraints
		/// in list order; Cancel rebuilds the list box from it.
		/// </summary>
		private SortedList oldTableCheckConstraintListBoxEntries;
		/// <summary>
		/// The constraint the edit fields are bound to; null means nothing is selected, and then
		/// the field handlers write nothing.
		/// </summary>
		private CheckConstraint tableColumnCheckConstraintObject;
		/// <summary>
		/// Set by Ok_Click and consumed by the next Activated event, so the snapshot is not retaken
		/// with unvalidated edits while the dialog is still open.
		/// </summary>
		public bool ValidationFailed;
		private System.ComponentModel.Container components = null;
		private IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor checkConditionTextBox;
		private DB2SQLParserAnalyzer dB2SQLParserAnalyzer;

		/// <summary>
		/// Unlike the versioned constructor, this one does not call buffer, so no SQL analyzer,
		/// constraint list or name-length limit is set up here.
		/// </summary>
		public CheckConstraintsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			EnableTextBoxes(false);

			IBM.Data.Tools.db2vcnui.ControlHelpBinder.SetAccessibleNameAndDescriptionForControl(this, "vs.ibmdb.table.addcheckconstraints");
		}

		public CheckConstraintsDialog(string db2version)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// All remaining setup depends on the version string, which is passed through to the
			// SQL analyzer.
			this.buffer(db2version);
		}


		public void buffer(string db2version)
		{
			IBM.Data.Tools.db2vutlx.IBMCommonUtilities.SetAccessibilityForControl(this);
			IBM.Data.Tools.db2vcxml.FormStyler.ApplyStyle(this);

			IBM.Data.Tools.db2vcnui.ControlHelpBinder.SetAccessibleNameAndDescriptionForControl(this, "vs.ibmdb.table.addcheckconstraints");
			//Need to parser in certain case: eg. to add check condition expression
			dB2SQLParserAnalyzer = new DB2SQLParserAnalyzer(db2version);
			// The editor is given the analyzer before any text is loaded into it.
			checkConditionTextBox.DB2SQLAnalyzer = dB2SQLParserAnalyzer;

			//
			// Initialize the texts from the resources.
			//
			Initialize();
					
			//
			// Initialize the list box object
			//
			ConstraintList	= new SortedList();
			// From here on, ConstraintList and the list box share one collection, so changes made
			// through the list box show up in Constraints.
			ConstraintListBox.ListBoxItemObjectCollection		= ConstraintList;
			// The LostFocus handler is attached in code because the designer block does not wire
			// it.
			NameTextBox.LostFocus += new System.EventHandler(this.addCheckConsConstraintNameTextBox_LostFocus);

			//
			// Restrict the length of the constraint name
			//
			NameTextBox.MaxLength = MaxNameLength;

			//
			// Intialise the Dialog box
			//	
			EnableTextBoxes(false);
		}


		/// <summary>
		/// The localized texts have to be loaded before the accessibility block below, because that
		/// block copies the label texts into accessible names.
		/// </summary>
		private void Initialize()
		{
			//
			// Get strings from resource
			//
			this.Text											= CNLS.loadString("ADD_CHECK_CONSTRAINTS_TITLEBAR");
			this.checkConstraintsDialogDescLabel.Text			= CNLS.loadString("ADD_CHECK_CONSTRAINTS_DESC");				
			CNLS.loadStringControlText("ADD_CHECK_CONSTRAINTS_GROUP_BOX", this.checkConstraintsGroupBox);
			CNLS.loadStringControlText("ADD_CHECK_CONSTRAINTS_NAME", this.addCheckConsConstraintNameLabel);
			CNLS.loadStringControlText("ADD_CHECK_CONSTRAINTS_CHECK_CONDITION", this.checkConditionLabel);
			CNLS.loadStringControlText("INDX_WIZ_COMMENT", this.addCheckConsCommentLabel);
			CNLS.loadStringControlText("BTN_OK_TEXT", this.OkPushButton);
			CNLS.loadStringControlText("BTN_CANCEL_TEXT", this.CancelPushButton);
			CNLS.loadStringControlText("BTN_HELP_TEXT", this.HelpPushButton);
			ConstraintListBox.ListBoxLabel = CNLS.loadString("ADD_CHECK_CONSTRAINTS_LISTBOX_LABEL");
			ConstraintListBox.AddButtonText    = CNLS.loadString("ADD_CHECK_CONSTRAINTS_ADD_BUTTON");
			ConstraintListBox.RemoveButtonText = CNLS.loadString("ADD_CHECK_CONSTRAINTS_REMOVE_BUTTON");

			//
			// Initialise accessibility
			//
			checkConstraintsGroupBox.AccessibleDescription = checkConstraintsGroupBox.Text;
			// Accessible names mirror the localized captions, so they follow the resource language
			// and not the designer defaults.
			checkConstraintsGroupBox.AccessibleName = checkConstraintsGroupBox.Text;
			NameTextBox.AccessibleDescription = addCheckConsConstraintNameLabel.Text;
			NameTextBox.AccessibleName = addCheckConsConstraintNameLabel.Text;
			checkConditionTextBox.SetAccessiblity(checkConditionLabel.Text);
			CommentTextBox.AccessibleDescription = addCheckConsCommentLabel.Text;
			CommentTextBox.AccessibleName = addCheckConsCommentLabel.Text;
			OkPushButton.AccessibleDescription = OkPushButton.Text;
			OkPushButton.AccessibleName = OkPushButton.Text;
			CancelPushButton.AccessibleDescription = CancelPushButton.Text;
			CancelPushButton.AccessibleName = CancelPushButton.Text;
			HelpPushButton.AccessibleDescription = HelpPushButton.Text;
			HelpPushButton.AccessibleName = HelpPushButton.Text; 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resDocViewer = new System.Resources.ResourceManager(typeof(CheckConstraintsDialog));
			this.ConstraintListBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
			this.HelpPushButton = new System.Windows.Forms.Button();
			this.CancelPushButton = new System.Windows.Forms.Button();
			this.OkPushButton = new System.Windows.Forms.Button();
			this.checkConstraintsDialogDescLabel = new System.Windows.Forms.Label();
			this.checkConstraintsGroupBox = new System.Windows.Forms.GroupBox();
			this.checkConditionTextBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.addCheckConsConstraintNameLabel = new System.Windows.Forms.Label();
			this.CommentTextBox = new System.Windows.Forms.TextBox();
			this.addCheckConsCommentLabel = new System.Windows.Forms.Label();
			this.checkConditionLabel = new System.Windows.Forms.Label();
			this.checkConstraintsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ibmvsNetListBox1
			// 
			this.ConstraintListBox.AccessibleDescription = ((string)(resDocViewer.GetObject("ibmvsNetListBox1.AccessibleDescription")));
			this.ConstraintListBox.AccessibleName = ((string)(resDocViewer.GetObject("ibmvsNetListBox1.AccessibleName")));
			this.ConstraintListBox.AddButtonText = "&Add";
			this.ConstraintListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("ibmvsNetListBox1.Anchor")));
			this.ConstraintListBox.AutoScroll = ((bool)(resDocViewer.GetObject("ibmvsNetListBox1.AutoScroll")));
			this.ConstraintListBox.AutoScrollMargin = ((System.Drawing.Size)(resDocViewer.GetObject("ibmvsNetListBox1.AutoScrollMargin")));
			this.ConstraintListBox.AutoScrollMinSize = ((System.Drawing.Size)(resDocViewer.GetObject("ibmvsNetListBox1.AutoScrollMinSize")));
			this.ConstraintListBox.BackgroundImage = ((System.Drawing.Image)(resDocViewer.GetObject("ibmvsNetListBox1.BackgroundImage")));
			this.ConstraintListBox.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("ibmvsNetListBox1.Dock")));
			this.ConstraintListBox.DontTouchTheEnability = false;
			this.ConstraintListBox.DuplicateNotAllowed = true;
			this.ConstraintListBox.Enabled = ((bool)(resDocViewer.GetObject("ibmvsNetListBox1.Enabled")));
			this.ConstraintListBox.Font = ((System.Drawing.Font)(resDocViewer.GetObject("ibmvsNetListBox1.Font")));
			this.ConstraintListBox.IgnoreSelectedIndexChanged = false;
			this.ConstraintListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("ibmvsNetListBox1.ImeMode")));
			this.ConstraintListBox.ListBoxItemObjectCollection = null;
			this.ConstraintListBox.ListBoxLabel = "Check constraints";
			this.ConstraintListBox.Location = ((System.Drawing.Point)(resDocViewer.GetObject("ibmvsNetListBox1.Location")));
			this.ConstraintListBox.Name = "ibmvsNetListBox1";
			this.ConstraintListBox.RemoveButtonText = "&Remove";
			this.ConstraintListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("ibmvsNetListBox1.RightToLeft")));
			this.ConstraintListBox.SelectedListBoxItemIndex = -1;
			this.ConstraintListBox.Size = ((System.Drawing.Size)(resDocViewer.GetObject("ibmvsNetListBox1.Size")));
			this.ConstraintListBox.TabIndex = ((int)(resDocViewer.GetObject("ibmvsNetListBox1.TabIndex")));
			this.ConstraintListBox.Visible = ((bool)(resDocViewer.GetObject("ibmvsNetListBox1.Visible")));
			this.ConstraintListBox.OnSelectedItemChanged += new System.EventHandler(this.ibmvsNetListBox1_OnSelectedItemChanged);
			this.ConstraintListBox.OnMoveUpListItemBefore += new System.EventHandler(this.ibmvsNetListBox1_OnMoveUpListItemBefore);
			this.ConstraintListBox.OnAddClickButton += new System.EventHandler(this.ibmvsNetListBox1_OnAddClickButton);
			this.ConstraintListBox.OnRemoveShuffleUp += new System.EventHandler(this.ibmvsNetListBox1_OnRemoveShuffleUp);
			this.ConstraintListBox.Load += new System.EventHandler(this.ibmvsNetListBox1_Load);
			this.ConstraintListBox.OnRemoveListItemAfter += new System.EventHandler(this.ibmvsNetListBox1_OnRemoveListItemAfter);
			this.ConstraintListBox.OnMoveDownListItemAfter += new System.EventHandler(this.ibmvsNetListBox1_OnMoveDownListItemAfter);
			this.ConstraintListBox.OnMoveDownListItemBefore += new System.EventHandler(this.ibmvsNetListBox1_OnMoveDownListItemBefore);
			this.ConstraintListBox.OnMoveUpListItemAfter += new System.EventHandler(this.ibmvsNetListBox1_OnMoveUpListItemAfter);
			// 
			// checkConstraintsHelpButton
			// 
			this.HelpPushButton.AccessibleDescription = ((string)(resDocViewer.GetObject("checkConstraintsHelpButton.AccessibleDescription")));
			this.HelpPushButton.AccessibleName = ((string)(resDocViewer.GetObject("checkConstraintsHelpButton.AccessibleName")));
			this.HelpPushButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("checkConstraintsHelpButton.Anchor")));
			this.HelpPushButton.BackgroundImage = ((System.Drawing.Image)(resDocViewer.GetObject("checkConstraintsHelpButton.BackgroundImage")));
			this.HelpPushButton.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("checkConstraintsHelpButton.Dock")));
			this.HelpPushButton.Enabled = ((bool)(resDocViewer.GetObject("checkConstraintsHelpButton.Enabled")));
			this.HelpPushButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resDocViewer.GetObject("checkConstraintsHelpButton.FlatStyle")));
			this.HelpPushButton.Font = ((System.Drawing.Font)(resDocViewer.GetObject("checkConstraintsHelpButton.Font")));
			this.HelpPushButton.Image = ((System.Drawing.Image)(resDocViewer.GetObject("checkConstraintsHelpButton.Image")));
			this.HelpPushButton.ImageAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConstraintsHelpButton.ImageAlign")));
			this.HelpPushButton.ImageIndex = ((int)(resDocViewer.GetObject("checkConstraintsHelpButton.ImageIndex")));
			this.HelpPushButton.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("checkConstraintsHelpButton.ImeMode")));
			this.HelpPushButton.Location = ((System.Drawing.Point)(resDocViewer.GetObject("checkConstraintsHelpButton.Location")));
			this.HelpPushButton.Name = "checkConstraintsHelpButton";
			this.HelpPushButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("checkConstraintsHelpButton.RightToLeft")));
			this.HelpPushButton.Size = ((System.Drawing.Size)(resDocViewer.GetObject("checkConstraintsHelpButton.Size")));
			this.HelpPushButton.TabIndex = ((int)(resDocViewer.GetObject("checkConstraintsHelpButton.TabIndex")));
			this.HelpPushButton.Text = ((string)(resDocViewer.GetObject("checkConstraintsHelpButton.Text")));
			this.HelpPushButton.TextAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConstraintsHelpButton.TextAlign")));
			this.HelpPushButton.Visible = ((bool)(resDocViewer.GetObject("checkConstraintsHelpButton.Visible")));
			this.HelpPushButton.Click += new System.EventHandler(this.Help_Click);
			// 
			// checkConstraintsCancelButton
			// 
			this.CancelPushButton.AccessibleDescription = ((string)(resDocViewer.GetObject("checkConstraintsCancelButton.AccessibleDescription")));
			this.CancelPushButton.AccessibleName = ((string)(resDocViewer.GetObject("checkConstraintsCancelButton.AccessibleName")));
			this.CancelPushButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("checkConstraintsCancelButton.Anchor")));
			this.CancelPushButton.BackgroundImage = ((System.Drawing.Image)(resDocViewer.GetObject("checkConstraintsCancelButton.BackgroundImage")));
			this.CancelPushButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelPushButton.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("checkConstraintsCancelButton.Dock")));
			this.CancelPushButton.Enabled = ((bool)(resDocViewer.GetObject("checkConstraintsCancelButton.Enabled")));
			this.CancelPushButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resDocViewer.GetObject("checkConstraintsCancelButton.FlatStyle")));
			this.CancelPushButton.Font = ((System.Drawing.Font)(resDocViewer.GetObject("checkConstraintsCancelButton.Font")));
			this.CancelPushButton.Image = ((System.Drawing.Image)(resDocViewer.GetObject("checkConstraintsCancelButton.Image")));
			this.CancelPushButton.ImageAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConstraintsCancelButton.ImageAlign")));
			this.CancelPushButton.ImageIndex = ((int)(resDocViewer.GetObject("checkConstraintsCancelButton.ImageIndex")));
			this.CancelPushButton.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("checkConstraintsCancelButton.ImeMode")));
			this.CancelPushButton.Location = ((System.Drawing.Point)(resDocViewer.GetObject("checkConstraintsCancelButton.Location")));
			this.CancelPushButton.Name = "checkConstraintsCancelButton";
			this.CancelPushButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("checkConstraintsCancelButton.RightToLeft")));
			this.CancelPushButton.Size = ((System.Drawing.Size)(resDocViewer.GetObject("checkConstraintsCancelButton.Size")));
			this.CancelPushButton.TabIndex = ((int)(resDocViewer.GetObject("checkConstraintsCancelButton.TabIndex")));
			this.CancelPushButton.Text = ((string)(resDocViewer.GetObject("checkConstraintsCancelButton.Text")));
			this.CancelPushButton.TextAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConstraintsCancelButton.TextAlign")));
			this.CancelPushButton.Visible = ((bool)(resDocViewer.GetObject("checkConstraintsCancelButton.Visible")));
			this.CancelPushButton.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// checkConstraintsOkButton
			// 
			this.OkPushButton.AccessibleDescription = ((string)(resDocViewer.GetObject("checkConstraintsOkButton.AccessibleDescription")));
			this.OkPushButton.AccessibleName = ((string)(resDocViewer.GetObject("checkConstraintsOkButton.AccessibleName")));
			this.OkPushButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("checkConstraintsOkButton.Anchor")));
			this.OkPushButton.BackgroundImage = ((System.Drawing.Image)(resDocViewer.GetObject("checkConstraintsOkButton.BackgroundImage")));
			this.OkPushButton.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("checkConstraintsOkButton.Dock")));
			this.OkPushButton.Enabled = ((bool)(resDocViewer.GetObject("checkConstraintsOkButton.Enabled")));
			this.OkPushButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resDocViewer.GetObject("checkConstraintsOkButton.FlatStyle")));
			this.OkPushButton.Font = ((System.Drawing.Font)(resDocViewer.GetObject("checkConstraintsOkButton.Font")));
			this.OkPushButton.Image = ((System.Drawing.Image)(resDocViewer.GetObject("checkConstraintsOkButton.Image")));
			this.OkPushButton.ImageAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConstraintsOkButton.ImageAlign")));
			this.OkPushButton.ImageIndex = ((int)(resDocViewer.GetObject("checkConstraintsOkButton.ImageIndex")));
			this.OkPushButton.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("checkConstraintsOkButton.ImeMode")));
			this.OkPushButton.Location = ((System.Drawing.Point)(resDocViewer.GetObject("checkConstraintsOkButton.Location")));
			this.OkPushButton.Name = "checkConstraintsOkButton";
			this.OkPushButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("checkConstraintsOkButton.RightToLeft")));
			this.OkPushButton.Size = ((System.Drawing.Size)(resDocViewer.GetObject("checkConstraintsOkButton.Size")));
			this.OkPushButton.TabIndex = ((int)(resDocViewer.GetObject("checkConstraintsOkButton.TabIndex")));
			this.OkPushButton.Text = ((string)(resDocViewer.GetObject("checkConstraintsOkButton.Text")));
			this.OkPushButton.TextAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConstraintsOkButton.TextAlign")));
			this.OkPushButton.Visible = ((bool)(resDocViewer.GetObject("checkConstraintsOkButton.Visible")));
			this.OkPushButton.Click += new System.EventHandler(this.Ok_Click);
			// 
			// checkConstraintsDialogDescLabel
			// 
			this.checkConstraintsDialogDescLabel.AccessibleDescription = ((string)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.AccessibleDescription")));
			this.checkConstraintsDialogDescLabel.AccessibleName = ((string)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.AccessibleName")));
			this.checkConstraintsDialogDescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.Anchor")));
			this.checkConstraintsDialogDescLabel.AutoSize = ((bool)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.AutoSize")));
			this.checkConstraintsDialogDescLabel.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.Dock")));
			this.checkConstraintsDialogDescLabel.Enabled = ((bool)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.Enabled")));
			this.checkConstraintsDialogDescLabel.Font = ((System.Drawing.Font)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.Font")));
			this.checkConstraintsDialogDescLabel.Image = ((System.Drawing.Image)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.Image")));
			this.checkConstraintsDialogDescLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.ImageAlign")));
			this.checkConstraintsDialogDescLabel.ImageIndex = ((int)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.ImageIndex")));
			this.checkConstraintsDialogDescLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.ImeMode")));
			this.checkConstraintsDialogDescLabel.Location = ((System.Drawing.Point)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.Location")));
			this.checkConstraintsDialogDescLabel.Name = "checkConstraintsDialogDescLabel";
			this.checkConstraintsDialogDescLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.RightToLeft")));
			this.checkConstraintsDialogDescLabel.Size = ((System.Drawing.Size)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.Size")));
			this.checkConstraintsDialogDescLabel.TabIndex = ((int)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.TabIndex")));
			this.checkConstraintsDialogDescLabel.Text = ((string)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.Text")));
			this.checkConstraintsDialogDescLabel.TextAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.TextAlign")));
			this.checkConstraintsDialogDescLabel.Visible = ((bool)(resDocViewer.GetObject("checkConstraintsDialogDescLabel.Visible")));
			// 
			// checkConstraintsGroupBox
			// 
			this.checkConstraintsGroupBox.AccessibleDescription = ((string)(resDocViewer.GetObject("checkConstraintsGroupBox.AccessibleDescription")));
			this.checkConstraintsGroupBox.AccessibleName = ((string)(resDocViewer.GetObject("checkConstraintsGroupBox.AccessibleName")));
			this.checkConstraintsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("checkConstraintsGroupBox.Anchor")));
			this.checkConstraintsGroupBox.BackgroundImage = ((System.Drawing.Image)(resDocViewer.GetObject("checkConstraintsGroupBox.BackgroundImage")));
			this.checkConstraintsGroupBox.Controls.Add(this.checkConditionTextBox);
			this.checkConstraintsGroupBox.Controls.Add(this.NameTextBox);
			this.checkConstraintsGroupBox.Controls.Add(this.addCheckConsConstraintNameLabel);
			this.checkConstraintsGroupBox.Controls.Add(this.CommentTextBox);
			this.checkConstraintsGroupBox.Controls.Add(this.addCheckConsCommentLabel);
			this.checkConstraintsGroupBox.Controls.Add(this.checkConditionLabel);
			this.checkConstraintsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("checkConstraintsGroupBox.Dock")));
			this.checkConstraintsGroupBox.Enabled = ((bool)(resDocViewer.GetObject("checkConstraintsGroupBox.Enabled")));
			this.checkConstraintsGroupBox.Font = ((System.Drawing.Font)(resDocViewer.GetObject("checkConstraintsGroupBox.Font")));
			this.checkConstraintsGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("checkConstraintsGroupBox.ImeMode")));
			this.checkConstraintsGroupBox.Location = ((System.Drawing.Point)(resDocViewer.GetObject("checkConstraintsGroupBox.Location")));
			this.checkConstraintsGroupBox.Name = "checkConstraintsGroupBox";
			this.checkConstraintsGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("checkConstraintsGroupBox.RightToLeft")));
			this.checkConstraintsGroupBox.Size = ((System.Drawing.Size)(resDocViewer.GetObject("checkConstraintsGroupBox.Size")));
			this.checkConstraintsGroupBox.TabIndex = ((int)(resDocViewer.GetObject("checkConstraintsGroupBox.TabIndex")));
			this.checkConstraintsGroupBox.TabStop = false;
			this.checkConstraintsGroupBox.Text = ((string)(resDocViewer.GetObject("checkConstraintsGroupBox.Text")));
			this.checkConstraintsGroupBox.Visible = ((bool)(resDocViewer.GetObject("checkConstraintsGroupBox.Visible")));
			// 
			// checkConditionTextBox
			// 
			this.checkConditionTextBox.AccessibleDescription = ((string)(resDocViewer.GetObject("checkConditionTextBox.AccessibleDescription")));
			this.checkConditionTextBox.AccessibleName = ((string)(resDocViewer.GetObject("checkConditionTextBox.AccessibleName")));
			this.checkConditionTextBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.checkConditionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("checkConditionTextBox.Anchor")));
			this.checkConditionTextBox.AutoScroll = ((bool)(resDocViewer.GetObject("checkConditionTextBox.AutoScroll")));
			this.checkConditionTextBox.AutoScrollMargin = ((System.Drawing.Size)(resDocViewer.GetObject("checkConditionTextBox.AutoScrollMargin")));
			this.checkConditionTextBox.AutoScrollMinSize = ((System.Drawing.Size)(resDocViewer.GetObject("checkConditionTextBox.AutoScrollMinSize")));
			this.checkConditionTextBox.BackgroundImage = ((System.Drawing.Image)(resDocViewer.GetObject("checkConditionTextBox.BackgroundImage")));
			this.checkConditionTextBox.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("checkConditionTextBox.Dock")));
			this.checkConditionTextBox.DontDisplaySQLError = false;
			this.checkConditionTextBox.Enabled = ((bool)(resDocViewer.GetObject("checkConditionTextBox.Enabled")));
			this.checkConditionTextBox.Font = ((System.Drawing.Font)(resDocViewer.GetObject("checkConditionTextBox.Font")));
			this.checkConditionTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("checkConditionTextBox.ImeMode")));
			this.checkConditionTextBox.Location = ((System.Drawing.Point)(resDocViewer.GetObject("checkConditionTextBox.Location")));
			this.checkConditionTextBox.Name = "checkConditionTextBox";
			this.checkConditionTextBox.ReadOnly = false;
			this.checkConditionTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("checkConditionTextBox.RightToLeft")));
			this.checkConditionTextBox.Size = ((System.Drawing.Size)(resDocViewer.GetObject("checkConditionTextBox.Size")));
			this.checkConditionTextBox.SQLValidateButton = null;
			this.checkConditionTextBox.TabIndex = ((int)(resDocViewer.GetObject("checkConditionTextBox.TabIndex")));
			this.checkConditionTextBox.Visible = ((bool)(resDocViewer.GetObject("checkConditionTextBox.Visible")));
			this.checkConditionTextBox.OnDB2EditorTextChanged += new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor.IBMEditorTextChangedEventHandler(this.checkConditionTextBox_OnDB2EditorTextChanged);
			// 
			// addCheckConsConstraintNameTextBox
			// 
			this.NameTextBox.AccessibleDescription = ((string)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.AccessibleDescription")));
			this.NameTextBox.AccessibleName = ((string)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.AccessibleName")));
			this.NameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.Anchor")));
			this.NameTextBox.AutoSize = ((bool)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.AutoSize")));
			this.NameTextBox.BackgroundImage = ((System.Drawing.Image)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.BackgroundImage")));
			this.NameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.Dock")));
			this.NameTextBox.Enabled = ((bool)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.Enabled")));
			this.NameTextBox.Font = ((System.Drawing.Font)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.Font")));
			this.NameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.ImeMode")));
			this.NameTextBox.Location = ((System.Drawing.Point)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.Location")));
			this.NameTextBox.MaxLength = ((int)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.MaxLength")));
			this.NameTextBox.Multiline = ((bool)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.Multiline")));
			this.NameTextBox.Name = "addCheckConsConstraintNameTextBox";
			this.NameTextBox.PasswordChar = ((char)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.PasswordChar")));
			this.NameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.RightToLeft")));
			this.NameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.ScrollBars")));
			this.NameTextBox.Size = ((System.Drawing.Size)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.Size")));
			this.NameTextBox.TabIndex = ((int)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.TabIndex")));
			this.NameTextBox.Text = ((string)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.Text")));
			this.NameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.TextAlign")));
			this.NameTextBox.Visible = ((bool)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.Visible")));
			this.NameTextBox.WordWrap = ((bool)(resDocViewer.GetObject("addCheckConsConstraintNameTextBox.WordWrap")));
			this.NameTextBox.TextChanged += new System.EventHandler(this.addCheckConsConstraintNameTextBox_TextChanged);
			this.NameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.addCheckConsConstraintNameTextBox_KeyUp);
			// 
			// addCheckConsConstraintNameLabel
			// 
			this.addCheckConsConstraintNameLabel.AccessibleDescription = ((string)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.AccessibleDescription")));
			this.addCheckConsConstraintNameLabel.AccessibleName = ((string)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.AccessibleName")));
			this.addCheckConsConstraintNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.Anchor")));
			this.addCheckConsConstraintNameLabel.AutoSize = ((bool)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.AutoSize")));
			this.addCheckConsConstraintNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.Dock")));
			this.addCheckConsConstraintNameLabel.Enabled = ((bool)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.Enabled")));
			this.addCheckConsConstraintNameLabel.Font = ((System.Drawing.Font)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.Font")));
			this.addCheckConsConstraintNameLabel.Image = ((System.Drawing.Image)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.Image")));
			this.addCheckConsConstraintNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.ImageAlign")));
			this.addCheckConsConstraintNameLabel.ImageIndex = ((int)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.ImageIndex")));
			this.addCheckConsConstraintNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.ImeMode")));
			this.addCheckConsConstraintNameLabel.Location = ((System.Drawing.Point)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.Location")));
			this.addCheckConsConstraintNameLabel.Name = "addCheckConsConstraintNameLabel";
			this.addCheckConsConstraintNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.RightToLeft")));
			this.addCheckConsConstraintNameLabel.Size = ((System.Drawing.Size)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.Size")));
			this.addCheckConsConstraintNameLabel.TabIndex = ((int)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.TabIndex")));
			this.addCheckConsConstraintNameLabel.Text = ((string)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.Text")));
			this.addCheckConsConstraintNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.TextAlign")));
			this.addCheckConsConstraintNameLabel.Visible = ((bool)(resDocViewer.GetObject("addCheckConsConstraintNameLabel.Visible")));
			// 
			// addCheckConsCommentCommentTextBox
			// 
			this.CommentTextBox.AccessibleDescription = ((string)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.AccessibleDescription")));
			this.CommentTextBox.AccessibleName = ((string)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.AccessibleName")));
			this.CommentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.Anchor")));
			this.CommentTextBox.AutoSize = ((bool)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.AutoSize")));
			this.CommentTextBox.BackgroundImage = ((System.Drawing.Image)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.BackgroundImage")));
			this.CommentTextBox.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.Dock")));
			this.CommentTextBox.Enabled = ((bool)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.Enabled")));
			this.CommentTextBox.Font = ((System.Drawing.Font)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.Font")));
			this.CommentTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.ImeMode")));
			this.CommentTextBox.Location = ((System.Drawing.Point)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.Location")));
			this.CommentTextBox.MaxLength = ((int)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.MaxLength")));
			this.CommentTextBox.Multiline = ((bool)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.Multiline")));
			this.CommentTextBox.Name = "addCheckConsCommentCommentTextBox";
			this.CommentTextBox.PasswordChar = ((char)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.PasswordChar")));
			this.CommentTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.RightToLeft")));
			this.CommentTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.ScrollBars")));
			this.CommentTextBox.Size = ((System.Drawing.Size)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.Size")));
			this.CommentTextBox.TabIndex = ((int)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.TabIndex")));
			this.CommentTextBox.Text = ((string)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.Text")));
			this.CommentTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.TextAlign")));
			this.CommentTextBox.Visible = ((bool)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.Visible")));
			this.CommentTextBox.WordWrap = ((bool)(resDocViewer.GetObject("addCheckConsCommentCommentTextBox.WordWrap")));
			this.CommentTextBox.TextChanged += new System.EventHandler(this.addCheckConsCommentCommentTextBox_TextChanged);
			// 
			// addCheckConsCommentLabel
			// 
			this.addCheckConsCommentLabel.AccessibleDescription = ((string)(resDocViewer.GetObject("addCheckConsCommentLabel.AccessibleDescription")));
			this.addCheckConsCommentLabel.AccessibleName = ((string)(resDocViewer.GetObject("addCheckConsCommentLabel.AccessibleName")));
			this.addCheckConsCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("addCheckConsCommentLabel.Anchor")));
			this.addCheckConsCommentLabel.AutoSize = ((bool)(resDocViewer.GetObject("addCheckConsCommentLabel.AutoSize")));
			this.addCheckConsCommentLabel.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("addCheckConsCommentLabel.Dock")));
			this.addCheckConsCommentLabel.Enabled = ((bool)(resDocViewer.GetObject("addCheckConsCommentLabel.Enabled")));
			this.addCheckConsCommentLabel.Font = ((System.Drawing.Font)(resDocViewer.GetObject("addCheckConsCommentLabel.Font")));
			this.addCheckConsCommentLabel.Image = ((System.Drawing.Image)(resDocViewer.GetObject("addCheckConsCommentLabel.Image")));
			this.addCheckConsCommentLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("addCheckConsCommentLabel.ImageAlign")));
			this.addCheckConsCommentLabel.ImageIndex = ((int)(resDocViewer.GetObject("addCheckConsCommentLabel.ImageIndex")));
			this.addCheckConsCommentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("addCheckConsCommentLabel.ImeMode")));
			this.addCheckConsCommentLabel.Location = ((System.Drawing.Point)(resDocViewer.GetObject("addCheckConsCommentLabel.Location")));
			this.addCheckConsCommentLabel.Name = "addCheckConsCommentLabel";
			this.addCheckConsCommentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("addCheckConsCommentLabel.RightToLeft")));
			this.addCheckConsCommentLabel.Size = ((System.Drawing.Size)(resDocViewer.GetObject("addCheckConsCommentLabel.Size")));
			this.addCheckConsCommentLabel.TabIndex = ((int)(resDocViewer.GetObject("addCheckConsCommentLabel.TabIndex")));
			this.addCheckConsCommentLabel.Text = ((string)(resDocViewer.GetObject("addCheckConsCommentLabel.Text")));
			this.addCheckConsCommentLabel.TextAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("addCheckConsCommentLabel.TextAlign")));
			this.addCheckConsCommentLabel.Visible = ((bool)(resDocViewer.GetObject("addCheckConsCommentLabel.Visible")));
			// 
			// checkConditionLabel
			// 
			this.checkConditionLabel.AccessibleDescription = ((string)(resDocViewer.GetObject("checkConditionLabel.AccessibleDescription")));
			this.checkConditionLabel.AccessibleName = ((string)(resDocViewer.GetObject("checkConditionLabel.AccessibleName")));
			this.checkConditionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resDocViewer.GetObject("checkConditionLabel.Anchor")));
			this.checkConditionLabel.AutoSize = ((bool)(resDocViewer.GetObject("checkConditionLabel.AutoSize")));
			this.checkConditionLabel.Dock = ((System.Windows.Forms.DockStyle)(resDocViewer.GetObject("checkConditionLabel.Dock")));
			this.checkConditionLabel.Enabled = ((bool)(resDocViewer.GetObject("checkConditionLabel.Enabled")));
			this.checkConditionLabel.Font = ((System.Drawing.Font)(resDocViewer.GetObject("checkConditionLabel.Font")));
			this.checkConditionLabel.Image = ((System.Drawing.Image)(resDocViewer.GetObject("checkConditionLabel.Image")));
			this.checkConditionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConditionLabel.ImageAlign")));
			this.checkConditionLabel.ImageIndex = ((int)(resDocViewer.GetObject("checkConditionLabel.ImageIndex")));
			this.checkConditionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("checkConditionLabel.ImeMode")));
			this.checkConditionLabel.Location = ((System.Drawing.Point)(resDocViewer.GetObject("checkConditionLabel.Location")));
			this.checkConditionLabel.Name = "checkConditionLabel";
			this.checkConditionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("checkConditionLabel.RightToLeft")));
			this.checkConditionLabel.Size = ((System.Drawing.Size)(resDocViewer.GetObject("checkConditionLabel.Size")));
			this.checkConditionLabel.TabIndex = ((int)(resDocViewer.GetObject("checkConditionLabel.TabIndex")));
			this.checkConditionLabel.Text = ((string)(resDocViewer.GetObject("checkConditionLabel.Text")));
			this.checkConditionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resDocViewer.GetObject("checkConditionLabel.TextAlign")));
			this.checkConditionLabel.Visible = ((bool)(resDocViewer.GetObject("checkConditionLabel.Visible")));
			// 
			// TableCheckConstraints
			// 
			this.AcceptButton = this.OkPushButton;
			this.AccessibleDescription = ((string)(resDocViewer.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resDocViewer.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resDocViewer.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resDocViewer.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resDocViewer.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resDocViewer.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resDocViewer.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resDocViewer.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.checkConstraintsGroupBox);
			this.Controls.Add(this.checkConstraintsDialogDescLabel);
			this.Controls.Add(this.HelpPushButton);
			this.Controls.Add(this.CancelPushButton);
			this.Controls.Add(this.OkPushButton);
			this.Controls.Add(this.ConstraintListBox);
			this.Enabled = ((bool)(resDocViewer.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resDocViewer.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resDocViewer.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resDocViewer.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resDocViewer.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resDocViewer.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resDocViewer.GetObject("$this.MinimumSize")));
			this.Name = "TableCheckConstraints";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resDocViewer.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resDocViewer.GetObject("$this.StartPosition")));
			this.Text = ((string)(resDocViewer.GetObject("$this.Text")));
			this.Activated += new System.EventHandler(this.TableCheckConstraints_Activated);
			this.checkConstraintsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the live ConstraintList field itself, so callers see and share every edit made
		/// in the dialog.
		/// </summary>
		public SortedList Constraints
		{
			get { return ConstraintList; }
		}

		public bool IsReady
		{
			get { return inAdd; }
			set { inAdd = value; }
		}

		/// <summary>
		/// Sets the table check constraint list box entires.
		/// </summary>
		private void setTableCheckConstraintListBoxEntries()
		{
			// Uses the snapshot that Activated built, clears the list box, and then re-adds each
			// entry in ascending Ordinal order. For example, snapshot keys 0, 1 and 2 are re-added
			// as items 0, 1 and 2, because setTableColumnCheckConstraintObject renumbers each
			// entry from the current item count.
			ConstraintListBox.Clear();
			IEnumerator keys = oldTableCheckConstraintListBoxEntries.Keys.GetEnumerator();

			while ( keys.MoveNext() ) 
			{
				CheckConstraint constraint = (CheckConstraint)oldTableCheckConstraintListBoxEntries[keys.Current];
				// Each re-added entry briefly becomes current, so after the loop the fields show
				// the last restored constraint.
				tableColumnCheckConstraintObject = constraint;
				setTableColumnCheckConstraintObject();
			}
			// Rebinds the shared collection after the Clear call so that ConstraintList stays the
			// list box's item store.
			ConstraintListBox.ListBoxItemObjectCollection = ConstraintList;  
			// With an empty snapshot the loop never runs, so the fields have to be blanked and
			// disabled explicitly.
			if( oldTableCheckConstraintListBoxEntries.Count == 0 )
			{
				tableColumnCheckConstraintObject = null;
				setCheckConstraintWidgets(); 				
			}
		}


		/// <summary>
		/// Handles the Click event of the Cancel control.
		/// </summary>
		private void Cancel_Click(object sender, System.EventArgs e)
		{
			//
			// Reset the list
			//
			DialogResult = DialogResult.Cancel;
			// The result is set before the list is rolled back; the button's designer DialogResult
			// is Cancel as well.
			setTableCheckConstraintListBoxEntries();
		}

		/// <summary>
		/// Handles the Click event of the Ok control.
		/// </summary>
		private void Ok_Click(object sender, System.EventArgs e)
		{
			// On failure the dialog stays open, and the flag stops the reactivation that follows
			// the message box from overwriting the snapshot.
			ValidationFailed = !checkInOkAreAllTheConstraintsEntered();
			if(ValidationFailed)
				return;
			
			//
			// Update the wizard.
			//
			DialogResult = DialogResult.OK;
			// Hide keeps the form instance, so the caller can still read Constraints afterwards.
			Hide();
		}
		
		/// <summary>
		/// Checks that every constraint has a check condition.
		/// </summary>
		private bool checkInOkAreAllTheConstraintsEntered()
		{
			// Stops at the first constraint whose condition is null, empty or only whitespace (for
			// example "   "), and names it in the message. An empty list passes.
			IEnumerator keys = Constraints.Keys.GetEnumerator();
			while (keys.MoveNext())
			{
				CheckConstraint constraint = (CheckConstraint)Constraints[keys.Current];
				if(constraint.CheckExpression == null || constraint.CheckExpression.Trim().Length == 0)
				{
					ValidationFailed = true;
					string[] MESGS = new string[] { constraint.ConstraintName };
					MessageBox.Show(CNLS.loadString("TBL_CONST_ERR_NO_CHK_CONDITION", MESGS), CNLS.loadString("TBL_CONST_ERR"));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Enables the text boxes.
		/// </summary>
		/// <param name="shouldEnable">if set to <c>true</c> [should enable].</param>
		private void EnableTextBoxes(bool shouldEnable)
		{
			NameTextBox.Enabled = shouldEnable;
			checkConditionTextBox.Enabled = shouldEnable;
			CommentTextBox.Enabled = shouldEnable;
		}

		#region ibmvsNetListBox1
		/// <summary>
		/// Handles the OnAddClickButton event of the list box control.
		/// This event fires after the Add button is pressed.
		/// Enables the edit fields and adds a new constraint to the list.
		/// </summary>
		private void ibmvsNetListBox1_OnAddClickButton(object sender, System.EventArgs e)
		{
			//
			// Enable other UI components
			//
			EnableTextBoxes(true);
			//
			// Create new constraint object
			//
			tableColumnCheckConstraintObject = new CheckConstraint();
			// The new constraint becomes current before it is added, so the enabled fields edit it
			// right away.
			setTableColumnCheckConstraintObject();
		}

		/// <summary>
		/// Sets the table column check constraint object.
		/// </summary>
		private void setTableColumnCheckConstraintObject()
		{
			//
			// Set the position of the new constraint in the list
			//
			tableColumnCheckConstraintObject.Ordinal = ConstraintListBox.NumberOfItemsInTheListBox;
			// Ordinal is set to the item count before the add, which is the index the new item
			// receives; with 2 items it gets Ordinal 2.
			ConstraintListBox.AddToTheListBox(tableColumnCheckConstraintObject, tableColumnCheckConstraintObject.ConstraintName);
			//
			// Sets the text in the dialog box objects
			//
			setCheckConstraintWidgets();
		}

		/// <summary>
		/// Sets the check constraint widgets.
		/// </summary>
		private void setCheckConstraintWidgets()
		{
			//
			// Check if there is objects in the collection
			//
			if( tableColumnCheckConstraintObject == null )
			{
				NameTextBox.Text	= null;
				checkConditionTextBox.Text					= null;
				CommentTextBox.Text		= null;
				EnableTextBoxes(false);
			} 
			else 
			{
				// Setting CommentTextBox.Text raises its TextChanged handler, which writes the
				// value back into the current constraint; that is why the current object is
				// assigned before this method runs.
				NameTextBox.Text	= tableColumnCheckConstraintObject.ConstraintName;
				checkConditionTextBox.Text					= tableColumnCheckConstraintObject.CheckExpression;
				CommentTextBox.Text		= tableColumnCheckConstraintObject.Comment;					
			}
		}

		private void ibmvsNetListBox1_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Handles the OnSelectedItemChanged event of the list box control.
		/// This event fires after a list box item is selected and
		/// shows the selected constraint in the edit fields.
		/// </summary>
		private void ibmvsNetListBox1_OnSelectedItemChanged(object sender, System.EventArgs e)
		{
			//
			// An item on the list box is selected
			//
			if(ConstraintListBox.SelectedListBoxItemIndex != -1)
			{
				// The list box must raise this event with ColumnEventArgs, otherwise the cast
				// throws.
				IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs eventArgs = (IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs)(object)e;
				if(eventArgs.getListBoxObject() != null)
				{
					tableColumnCheckConstraintObject = (CheckConstraint)eventArgs.getListBoxObject();
					setCheckConstraintWidgets();
				}
			}
		}

		/// <summary>
		/// Handles the TextChanged event of the constraint name text box.
		/// </summary>
		private void addCheckConsConstraintNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Handles the LostFocus event of the constraint name text box.
		/// </summary>
		private void addCheckConsConstraintNameTextBox_LostFocus(object sender, System.EventArgs e)
		{
			// The name is normalized with NameUtilities.TrimLeadingDot before it is stored
			// anywhere.
			NameTextBox.Text = NameUtilities.TrimLeadingDot(NameTextBox.Text);
			if(ConstraintListBox.NumberOfItemsInTheListBox != 0)
			{
				// The list box entry is looked up by the constraint's old name, so it must be
				// replaced before the object is renamed on the next lines.
				ConstraintListBox.ReplaceTheListBoxEntry(NameTextBox.Text, tableColumnCheckConstraintObject.ConstraintName, false);
				if(tableColumnCheckConstraintObject != null)
				{
					tableColumnCheckConstraintObject.ConstraintName = NameTextBox.Text;
				}
			}
		}

		/// <summary>
		/// Handles the OnMoveUpListItemAfter event of the list box control.
		/// </summary>
		private void ibmvsNetListBox1_OnMoveUpListItemAfter(object sender, System.EventArgs e)
        {
			IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs moveUpAfterEventArgs = (IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs)(object) e;
			// After a move up, the moved item becomes current and takes the index the event
			// reports, which keeps Ordinal equal to list position for the snapshot keys.
			CheckConstraint afterConstraint = tableColumnCheckConstraintObject = (CheckConstraint)moveUpAfterEventArgs.getListBoxObject();
			afterConstraint.Ordinal = moveUpAfterEventArgs.getIndex();
		}
   
		/// <summary>
		/// Handles the OnMoveUpListItemBefore event of the list box control.
		/// </summary>
		private void ibmvsNetListBox1_OnMoveUpListItemBefore(object sender, System.EventArgs e)
		{
			IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs moveUpBeforeEventArgs = (IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs)(object) e;
			CheckConstraint beforeConstraint = (CheckConstraint)moveUpBeforeEventArgs.getListBoxObject();
			// The before-event also stores the reported index, so both items involved in the swap
			// end up with consistent ordinals.
			beforeConstraint.Ordinal = moveUpBeforeEventArgs.getIndex();
		}

		/// <summary>
		/// Handles the OnMoveDownListItemAfter event of the list box control.
		/// </summary>
		private void ibmvsNetListBox1_OnMoveDownListItemAfter(object sender, System.EventArgs e)
		{
			IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs moveDownAfterEventArgs = (IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs)(object) e;
			// Works like the move-up handler: the moved item becomes current and its Ordinal
			// follows the reported index.
			CheckConstraint afterConstraint = tableColumnCheckConstraintObject = (CheckConstraint)moveDownAfterEventArgs.getListBoxObject();
			afterConstraint.Ordinal = moveDownAfterEventArgs.getIndex();
		}

		/// <summary>
		/// Handles the OnMoveDownListItemBefore event of the list box control.
		/// </summary>
		private void ibmvsNetListBox1_OnMoveDownListItemBefore(object sender, System.EventArgs e)
		{
			IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs moveDownBeforeEventArgs = (IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs)(object) e;
			CheckConstraint beforeConstraint = (CheckConstraint)moveDownBeforeEventArgs.getListBoxObject();
			// Stores the reported index on the item the before-event carries, the counterpart of
			// the move-down after-event.
			beforeConstraint.Ordinal = moveDownBeforeEventArgs.getIndex();
		}
	
		/// <summary>
		/// Handles the OnDB2EditorTextChanged event of the checkConditionTextBox control.
		/// </summary>
		private void checkConditionTextBox_OnDB2EditorTextChanged(object sender, string text)
		{
			// Editor text is stored only when a constraint is current; when none is, the typed
			// condition is dropped.
			if(tableColumnCheckConstraintObject != null)
				tableColumnCheckConstraintObject.CheckExpression = text; 			
		}

		/// <summary>
		/// Handles the OnRemoveListItemAfter event of the list box control.
		/// </summary>
		private void ibmvsNetListBox1_OnRemoveListItemAfter(object sender, System.EventArgs e)
		{
			// An empty list after a removal clears and disables the fields; otherwise the current
			// constraint takes the selected index as its Ordinal and the fields are refreshed.
			if(ConstraintListBox.NumberOfItemsInTheListBox == 0)
			{
				tableColumnCheckConstraintObject = null;
				setCheckConstraintWidgets();
			} 
			else 
			{
				tableColumnCheckConstraintObject.Ordinal = ConstraintListBox.SelectedListBoxItemIndex;
				setCheckConstraintWidgets();  
			}
		}
		
		/// <summary>
		/// Handles the OnRemoveShuffleUp event of the list box control.
		/// </summary>
		private void ibmvsNetListBox1_OnRemoveShuffleUp(object sender, System.EventArgs e)
		{
			// Raised for items that move up to fill a removed slot; each takes its new index so
			// that ordinals stay contiguous.
			IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs eventArgs = (IBM.Data.Tools.db2vcmui.eventargs.ColumnEventArgs)(object)e;
			if(eventArgs.getListBoxObject() == null)
				return;
			CheckConstraint nextConstraint = (CheckConstraint)eventArgs.getListBoxObject();
			nextConstraint.Ordinal = eventArgs.getIndex();
		}

		/// <summary>
		/// Handles the KeyUp event of the constraint name text box.
		/// This way all the updates to the constraining name is consistent at both the listbox and the object
		/// </summary>
		private void addCheckConsConstraintNameTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Reacts only to Tab and only when the list has items, then pushes the typed name into
			// the list box entry.
			if(!e.KeyCode.Equals(System.Windows.Forms.Keys.Tab))
				return;
			if(ConstraintListBox.NumberOfItemsInTheListBox == 0)
				return;
			ConstraintListBox.ReplaceTheListBoxEntry(NameTextBox.Text, null, true);
		}

		/// <summary>
		/// Handles the Click event of the help button.
		/// </summary>
		private void Help_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Raises help as if it were requested at point (0,0); any exception is swallowed
				// so that a help failure leaves the dialog usable.
				this.OnHelpRequested(new HelpEventArgs(new System.Drawing.Point(0, 0)));
			}
			catch{}
		}
		#endregion

		/// <summary>
		/// Handles the TextChanged event of the comment text box.
		/// </summary>
		private void addCheckConsCommentCommentTextBox_TextChanged(object sender, System.EventArgs e)
		{
			
			// Keeps the current constraint's comment in step with every keystroke; when none is
			// current, the text is not stored.
			if(tableColumnCheckConstraintObject != null)
				tableColumnCheckConstraintObject.Comment = CommentTextBox.Text; 
		}

		/// <summary>
		/// Handles the Activated event of the TableCheckConstraints control.
		/// </summary>
		private void TableCheckConstraints_Activated(object sender, System.EventArgs e)
		{

			// A normal activation rebuilds the snapshot from the live list. An activation that
			// directly follows a failed OK keeps the old snapshot and only clears the flag.
			if(!ValidationFailed)
			{
				oldTableCheckConstraintListBoxEntries = new SortedList();
				IEnumerator keys = Constraints.Keys.GetEnumerator();
				while (keys.MoveNext())
				{
					CheckConstraint constraint = ((CheckConstraint)Constraints[keys.Current]);
					// SortedList.Add throws on a duplicate key, so two constraints must never
					// share an Ordinal when the form is activated.
					oldTableCheckConstraintListBoxEntries.Add(constraint.Ordinal, constraint);
				}
				return;
			}
			ValidationFailed = false;
		}
	}
}
