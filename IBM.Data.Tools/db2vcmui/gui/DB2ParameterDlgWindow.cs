/*
 * Shows a dialog that hosts a DB2ParameterWidget for editing the parameters of a DB2Command.
 * Construction runs InitializeComponent and then internalInitialization, which loads the labels,
 * pushes the command into the widget through the Command setter and hands the Generate button to
 * the widget. The widget calls back to show or hide that button, and to rename a parameter inside
 * the command text. OK notifies OnDB2DialogClosed subscribers with the command, while Cancel
 * notifies no one; both then hide or close the form according to HideTheForm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;


namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Summary description for DB2ParameterDlgWindow.
	/// </summary>
	public class DB2ParameterDlgWindow : System.Windows.Forms.Form 
	{
		#region member data
		public DB2ParameterWidget m_DB2ParameterWidget;		
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Button HelpBtn;
		private System.Windows.Forms.Button OKBtn;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Event Handler for returning new SQLCommand at close.
		/// </summary>
		public event IBMDB2PparamDLGEventHandler OnDB2DialogClosed;
		/// <summary>
		/// Shared by the Command property, the rename handler and the OK notification; once the
		/// Command setter has run it is never null.
		/// </summary>
		private DB2Command m_cmd;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private Button GenButton;
		/// <summary>
		/// Designer positions of the two buttons, captured once during initialization so that later
		/// Generate toggles can restore the original layout.
		/// </summary>
		Point OKBtnLocation;
		Point GenBtnLocation;
		private bool m_hideTheForm;
		#endregion member data

		/// <summary>
		/// Delegate used to hand the command to listeners when the dialog is confirmed.
		/// </summary>
		public delegate void IBMDB2PparamDLGEventHandler(object sender, DB2Command cmd);

		#region constructor
		/// <summary>
		/// Dialog Constructor
		/// </summary>
		public DB2ParameterDlgWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Passing null makes the Command setter create an empty DB2Command, so m_cmd is never
			// null afterwards.
			internalInitialization(null);
		}

		/// <summary>
		/// Dialog Constructor that populates the DB2Command strucutre
		/// </summary>
		/// <param name="cmd">contains the command to be processed</param>
		public DB2ParameterDlgWindow(DB2Command cmd)
		{
			// Overwritten by the Command setter in internalInitialization, which also replaces a
			// null cmd with a new command.
			m_cmd = cmd;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			internalInitialization(cmd);
		}//eo constructor

		/// <summary>
		/// Initialize the widget accordingly. Also adjust the size of the dialog to fit the contents of the widget
		/// </summary>
		/// <param name="cmd">command passed in (if any)</param>
		private void internalInitialization(DB2Command cmd)
		{
			m_hideTheForm = false;
			_CNLS.SetControlsImeModeProperty(this);
			UserSettingsUtil.setFontForDialog(this);
			putUpAllTheLabels();
			// Must come after InitializeComponent, because the setter calls into
			// m_DB2ParameterWidget.
			Command = cmd;
			HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.parameterspecification");
			HelpHelper.RegisterDynamicHelp(m_DB2ParameterWidget, "vs.ibmdb.parameterspecification");
			this.ShowInTaskbar = false;
			this.ControlBox = false;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			m_DB2ParameterWidget.RegisterTheGenerateButton(this.GenButton);
			// Read only here, after the designer has placed the buttons, so each toggle returns
			// them to these same points.
			GenBtnLocation = GenButton.Location;
			OKBtnLocation = OKBtn.Location;
		}
		#endregion constructor

		#region supported properties
		/// <summary>
		/// Gets or Sets the DB2Command object for this window
		/// (null handled)
		/// </summary>
		public DB2Command Command
		{
			get { return m_cmd; }
			set
			{
				if (value == null) value = new DB2Command();
				m_cmd = value;
				// Clearing first stops parameters from a previously assigned command from staying
				// in the widget.
				m_DB2ParameterWidget.Clear();
				this.m_DB2ParameterWidget.UpdateTheWidgetWithDB2Command(m_cmd);
			}
		}
		#endregion supported properties

		/// <summary>
		/// Replaces the designer texts from the resource file with CNLS strings, and reuses each
		/// caption as the button's accessible name and description.
		/// </summary>
		private void putUpAllTheLabels()
		{
			CancelBtn.Text = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
			HelpBtn.Text =   CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");
			OKBtn.Text =     CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
			Text =           CNLS.loadString("NMP_DB2PRM_DLG_TITLE_LABEL");
			GenButton.Text = CNLS.loadString("GENERATE");
		
			this.GenButton.AccessibleName = CNLS.loadString("GENERATE");
			this.GenButton.AccessibleDescription = CNLS.loadString("GENERATE");

			
			this.HelpBtn.AccessibleName = CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");
			this.HelpBtn.AccessibleDescription = CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");

			
			this.OKBtn.AccessibleName = CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
			this.OKBtn.AccessibleDescription = CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
			
			this.CancelBtn.AccessibleName = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
			this.CancelBtn.AccessibleDescription = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
			
		}
	

		#region IDisposable override
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion IDisposable override

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DB2ParameterDlgWindow));
			this.m_DB2ParameterWidget = new IBM.Data.Tools.db2vcmui.gui.DB2ParameterWidget();
			this.OKBtn = new System.Windows.Forms.Button();
			this.HelpBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.GenButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_DB2ParameterWidget
			// 
			this.m_DB2ParameterWidget.AccessibleDescription = resources.GetString("m_DB2ParameterWidget.AccessibleDescription");
			this.m_DB2ParameterWidget.AccessibleName = resources.GetString("m_DB2ParameterWidget.AccessibleName");
			this.m_DB2ParameterWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_DB2ParameterWidget.Anchor")));
			this.m_DB2ParameterWidget.AutoScroll = ((bool)(resources.GetObject("m_DB2ParameterWidget.AutoScroll")));
			this.m_DB2ParameterWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_DB2ParameterWidget.AutoScrollMargin")));
			this.m_DB2ParameterWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_DB2ParameterWidget.AutoScrollMinSize")));
			this.m_DB2ParameterWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_DB2ParameterWidget.BackgroundImage")));
			this.m_DB2ParameterWidget.CurrentParam = null;
			this.m_DB2ParameterWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_DB2ParameterWidget.Dock")));
			this.m_DB2ParameterWidget.Enabled = ((bool)(resources.GetObject("m_DB2ParameterWidget.Enabled")));
			this.m_DB2ParameterWidget.Font = ((System.Drawing.Font)(resources.GetObject("m_DB2ParameterWidget.Font")));
			this.m_DB2ParameterWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_DB2ParameterWidget.ImeMode")));
			this.m_DB2ParameterWidget.Location = ((System.Drawing.Point)(resources.GetObject("m_DB2ParameterWidget.Location")));
			this.m_DB2ParameterWidget.Manager = null;
			this.m_DB2ParameterWidget.Name = "m_DB2ParameterWidget";
			this.m_DB2ParameterWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_DB2ParameterWidget.RightToLeft")));
			this.m_DB2ParameterWidget.Size = ((System.Drawing.Size)(resources.GetObject("m_DB2ParameterWidget.Size")));
			this.m_DB2ParameterWidget.TabIndex = ((int)(resources.GetObject("m_DB2ParameterWidget.TabIndex")));
			this.m_DB2ParameterWidget.Visible = ((bool)(resources.GetObject("m_DB2ParameterWidget.Visible")));
			this.m_DB2ParameterWidget.OnGenButtonVisible += new IBM.Data.Tools.db2vcmui.gui.DB2ParameterWidget.CommandTextParamGenBtnEvent(this.m_DB2ParameterWidget_OnGenButtonVisible);
			this.m_DB2ParameterWidget.CommandTextReplaceParamEvent += new IBM.Data.Tools.db2vcmui.gui.DB2ParameterWidget.CommandTextReplaceEvent(this.m_DB2ParameterWidget_CommandTextReplaceParamEvent);
			// 
			// OKBtn
			// 
			this.OKBtn.AccessibleDescription = resources.GetString("OKBtn.AccessibleDescription");
			this.OKBtn.AccessibleName = resources.GetString("OKBtn.AccessibleName");
			this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OKBtn.Anchor")));
			this.OKBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OKBtn.BackgroundImage")));
			this.OKBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OKBtn.Dock")));
			this.OKBtn.Enabled = ((bool)(resources.GetObject("OKBtn.Enabled")));
			this.OKBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OKBtn.FlatStyle")));
			this.OKBtn.Font = ((System.Drawing.Font)(resources.GetObject("OKBtn.Font")));
			this.OKBtn.Image = ((System.Drawing.Image)(resources.GetObject("OKBtn.Image")));
			this.OKBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKBtn.ImageAlign")));
			this.OKBtn.ImageIndex = ((int)(resources.GetObject("OKBtn.ImageIndex")));
			this.OKBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OKBtn.ImeMode")));
			this.OKBtn.Location = ((System.Drawing.Point)(resources.GetObject("OKBtn.Location")));
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OKBtn.RightToLeft")));
			this.OKBtn.Size = ((System.Drawing.Size)(resources.GetObject("OKBtn.Size")));
			this.OKBtn.TabIndex = ((int)(resources.GetObject("OKBtn.TabIndex")));
			this.OKBtn.Text = resources.GetString("OKBtn.Text");
			this.OKBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKBtn.TextAlign")));
			this.OKBtn.Visible = ((bool)(resources.GetObject("OKBtn.Visible")));
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// HelpBtn
			// 
			this.HelpBtn.AccessibleDescription = resources.GetString("HelpBtn.AccessibleDescription");
			this.HelpBtn.AccessibleName = resources.GetString("HelpBtn.AccessibleName");
			this.HelpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("HelpBtn.Anchor")));
			this.HelpBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HelpBtn.BackgroundImage")));
			this.HelpBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("HelpBtn.Dock")));
			this.HelpBtn.Enabled = ((bool)(resources.GetObject("HelpBtn.Enabled")));
			this.HelpBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("HelpBtn.FlatStyle")));
			this.HelpBtn.Font = ((System.Drawing.Font)(resources.GetObject("HelpBtn.Font")));
			this.HelpBtn.Image = ((System.Drawing.Image)(resources.GetObject("HelpBtn.Image")));
			this.HelpBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HelpBtn.ImageAlign")));
			this.HelpBtn.ImageIndex = ((int)(resources.GetObject("HelpBtn.ImageIndex")));
			this.HelpBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("HelpBtn.ImeMode")));
			this.HelpBtn.Location = ((System.Drawing.Point)(resources.GetObject("HelpBtn.Location")));
			this.HelpBtn.Name = "HelpBtn";
			this.HelpBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("HelpBtn.RightToLeft")));
			this.HelpBtn.Size = ((System.Drawing.Size)(resources.GetObject("HelpBtn.Size")));
			this.HelpBtn.TabIndex = ((int)(resources.GetObject("HelpBtn.TabIndex")));
			this.HelpBtn.Text = resources.GetString("HelpBtn.Text");
			this.HelpBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HelpBtn.TextAlign")));
			this.HelpBtn.Visible = ((bool)(resources.GetObject("HelpBtn.Visible")));
			this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.AccessibleDescription = resources.GetString("CancelBtn.AccessibleDescription");
			this.CancelBtn.AccessibleName = resources.GetString("CancelBtn.AccessibleName");
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CancelBtn.Anchor")));
			this.CancelBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CancelBtn.BackgroundImage")));
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CancelBtn.Dock")));
			this.CancelBtn.Enabled = ((bool)(resources.GetObject("CancelBtn.Enabled")));
			this.CancelBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CancelBtn.FlatStyle")));
			this.CancelBtn.Font = ((System.Drawing.Font)(resources.GetObject("CancelBtn.Font")));
			this.CancelBtn.Image = ((System.Drawing.Image)(resources.GetObject("CancelBtn.Image")));
			this.CancelBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelBtn.ImageAlign")));
			this.CancelBtn.ImageIndex = ((int)(resources.GetObject("CancelBtn.ImageIndex")));
			this.CancelBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CancelBtn.ImeMode")));
			this.CancelBtn.Location = ((System.Drawing.Point)(resources.GetObject("CancelBtn.Location")));
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CancelBtn.RightToLeft")));
			this.CancelBtn.Size = ((System.Drawing.Size)(resources.GetObject("CancelBtn.Size")));
			this.CancelBtn.TabIndex = ((int)(resources.GetObject("CancelBtn.TabIndex")));
			this.CancelBtn.Text = resources.GetString("CancelBtn.Text");
			this.CancelBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelBtn.TextAlign")));
			this.CancelBtn.Visible = ((bool)(resources.GetObject("CancelBtn.Visible")));
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// GenButton
			// 
			this.GenButton.AccessibleDescription = resources.GetString("GenButton.AccessibleDescription");
			this.GenButton.AccessibleName = resources.GetString("GenButton.AccessibleName");
			this.GenButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GenButton.Anchor")));
			this.GenButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GenButton.BackgroundImage")));
			this.GenButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GenButton.Dock")));
			this.GenButton.Enabled = ((bool)(resources.GetObject("GenButton.Enabled")));
			this.GenButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("GenButton.FlatStyle")));
			this.GenButton.Font = ((System.Drawing.Font)(resources.GetObject("GenButton.Font")));
			this.GenButton.Image = ((System.Drawing.Image)(resources.GetObject("GenButton.Image")));
			this.GenButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenButton.ImageAlign")));
			this.GenButton.ImageIndex = ((int)(resources.GetObject("GenButton.ImageIndex")));
			this.GenButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GenButton.ImeMode")));
			this.GenButton.Location = ((System.Drawing.Point)(resources.GetObject("GenButton.Location")));
			this.GenButton.Name = "GenButton";
			this.GenButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GenButton.RightToLeft")));
			this.GenButton.Size = ((System.Drawing.Size)(resources.GetObject("GenButton.Size")));
			this.GenButton.TabIndex = ((int)(resources.GetObject("GenButton.TabIndex")));
			this.GenButton.Text = resources.GetString("GenButton.Text");
			this.GenButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenButton.TextAlign")));
			this.GenButton.Visible = ((bool)(resources.GetObject("GenButton.Visible")));
			// 
			// DB2ParameterDlgWindow
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.CancelBtn;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.GenButton);
			this.Controls.Add(this.m_DB2ParameterWidget);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.HelpBtn);
			this.Controls.Add(this.OKBtn);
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
			this.Name = "DB2ParameterDlgWindow";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}//eo InitializeComponent
		#endregion Windows Form Designer generated code

		#region events
		/// <summary>
		/// EventHandler for the OK button
		/// This handler packages the command and sends it to
		/// everyone who is listening to OnDB2DialogClosed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			// Subscribers receive the live m_cmd, including any text rewritten by parameter
			// renames. With no subscriber, only DialogResult is set here.
			if (OnDB2DialogClosed != null)
			{
				OnDB2DialogClosed(this, m_cmd);
				// Hiding keeps the instance and its command alive for reuse, whereas Close ends
				// the form.
				if (HideTheForm) this.Hide(); else Close();
			}
		}
		/// <summary>
		/// eventhandler for the cancel button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			// Cancel sets DialogResult but raises no event, so edits already applied to m_cmd are
			// not reported.
			if (HideTheForm) this.Hide(); else Close();
		}//eo CancelBtn_Click

		/// <summary>
		/// gets or sets if the form is to be hidden after closing
		/// this value is only checked when the form is closed via the OK or CANCEL buttons
		/// </summary>
		public bool HideTheForm
		{
			get { return m_hideTheForm; }
			set { m_hideTheForm = value; }
		}

		private void m_DB2ParameterWidget_CommandTextReplaceParamEvent(object sender, IBMVSNetEventArgs arg)
		{
			// The widget sends the old parameter text in StringData and its replacement as
			// EventDataObject, which must be a string or the cast throws. A delegate is passed
			// instead of a replacement string so that a '$' in the new name is inserted as-is, not
			// read as a group reference.
			string replacewith = (string) arg.EventDataObject;
			// Every occurrence is substituted, not just the first, but only where no name character
			// follows it. For example, replacing ":x" with ":id" in "A = :x OR B = :xy" gives
			// "A = :id OR B = :xy".
			m_cmd.CommandText = System.Text.RegularExpressions.Regex.Replace(m_cmd.CommandText,
				System.Text.RegularExpressions.Regex.Escape(arg.StringData) + @"(?!\w)", delegate { return replacewith; });
		}//eo m_DB2ParameterWidget_CommandTextReplaceParamEvent

		/// <summary>
		/// EventHandler for the help button, launch the help in idehelp: the topic F1 shows for this dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HelpBtn_Click(object sender, EventArgs e)
		{
			db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword("vs.ibmdb.parameterspecification");
		}//eo HelpBtn_Click

		private void m_DB2ParameterWidget_OnGenButtonVisible(object sender, bool visible, System.Windows.Forms.Button genButton)
		{
			// When Generate is hidden, OK moves into Generate's former spot. Showing Generate puts
			// both buttons back at their recorded positions. The else branch is reached exactly
			// when visible is true.
			if (!visible)
			{	
				OKBtn.Location = GenBtnLocation;
				GenButton.Visible = false;
			}
			else if (visible)
			{	
				GenButton.Location = GenBtnLocation;
				OKBtn.Location = OKBtnLocation;
				GenButton.Visible = true;
			}
		}
		#endregion
	}
}
