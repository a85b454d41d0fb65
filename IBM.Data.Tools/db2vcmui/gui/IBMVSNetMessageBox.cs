/*
 * Shows a message in a fixed dialog with a read-only SQL editor, an OK button and a status label.
 * The constructor builds the layout from resources, then applies IME mode and the user's dialog
 * font and grays the editor background. Callers set Message, MsgTitle and OKButtonText before
 * showing it. On resize the button and label are kept a fixed distance from the bottom edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// UI control class.
	/// </summary>
	public class IBMVSNetMessageBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKButton;
		private	System.Windows.Forms.Label StatusBarLabel;
		/// <summary>
		/// Message reads and writes this editor's Text.
		/// </summary>
		private IBMVSSQLEditor MessageTextField;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public IBMVSNetMessageBox()
		{
			// Must run first, since the following lines use MessageTextField and the form
			// properties it creates.
			InitializeComponent();
			// Sets a Property for Ime Mode (Cannot be set on VS-XML)
			_CNLS.SetControlsImeModeProperty(this);
			UserSettingsUtil.setFontForDialog(this);
			MessageTextField.db2IntellisenseEditorWidget.BackColor=Color.LightGray;
			MakeITColorfull=false;
			ShowInTaskbar = false;
			ControlBox = false;
			MaximizeBox = false;
			MinimizeBox = false;
		}

		/// <summary>
		/// Does nothing; kept for backward compatibility.
		/// </summary>
		public String[] GrayedOutCode
		{
			get
			{
				string [] grayedOutCode = new string[1];
				grayedOutCode[0] = "hello";
				return grayedOutCode;
			}
			set
			{
				//DOES NOTHING KEPT FOR BACKWARD COMPATIBILITY
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Form designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSNetMessageBox));
			this.OKButton = new System.Windows.Forms.Button();
			this.StatusBarLabel = new System.Windows.Forms.Label();
			this.MessageTextField = new IBMVSSQLEditor();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.AccessibleDescription = resources.GetString("OKButton.AccessibleDescription");
			this.OKButton.AccessibleName = resources.GetString("OKButton.AccessibleName");
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OKButton.Anchor")));
			this.OKButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OKButton.BackgroundImage")));
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OKButton.Dock")));
			this.OKButton.Enabled = ((bool)(resources.GetObject("OKButton.Enabled")));
			this.OKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OKButton.FlatStyle")));
			this.OKButton.Font = ((System.Drawing.Font)(resources.GetObject("OKButton.Font")));
			this.OKButton.Image = ((System.Drawing.Image)(resources.GetObject("OKButton.Image")));
			this.OKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKButton.ImageAlign")));
			this.OKButton.ImageIndex = ((int)(resources.GetObject("OKButton.ImageIndex")));
			this.OKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OKButton.ImeMode")));
			this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
			this.OKButton.Name = "OKButton";
			this.OKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OKButton.RightToLeft")));
			this.OKButton.Size = ((System.Drawing.Size)(resources.GetObject("OKButton.Size")));
			this.OKButton.TabIndex = ((int)(resources.GetObject("OKButton.TabIndex")));
			this.OKButton.Text = resources.GetString("OKButton.Text");
			this.OKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKButton.TextAlign")));
			this.OKButton.Visible = ((bool)(resources.GetObject("OKButton.Visible")));
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// StatusBarLabel
			// 
			this.StatusBarLabel.AccessibleDescription = resources.GetString("StatusBarLabel.AccessibleDescription");
			this.StatusBarLabel.AccessibleName = resources.GetString("StatusBarLabel.AccessibleName");
			this.StatusBarLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("StatusBarLabel.Anchor")));
			this.StatusBarLabel.AutoSize = ((bool)(resources.GetObject("StatusBarLabel.AutoSize")));
			this.StatusBarLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("StatusBarLabel.Dock")));
			this.StatusBarLabel.Enabled = ((bool)(resources.GetObject("StatusBarLabel.Enabled")));
			this.StatusBarLabel.Font = ((System.Drawing.Font)(resources.GetObject("StatusBarLabel.Font")));
			this.StatusBarLabel.Image = ((System.Drawing.Image)(resources.GetObject("StatusBarLabel.Image")));
			this.StatusBarLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StatusBarLabel.ImageAlign")));
			this.StatusBarLabel.ImageIndex = ((int)(resources.GetObject("StatusBarLabel.ImageIndex")));
			this.StatusBarLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("StatusBarLabel.ImeMode")));
			this.StatusBarLabel.Location = ((System.Drawing.Point)(resources.GetObject("StatusBarLabel.Location")));
			this.StatusBarLabel.Name = "StatusBarLabel";
			this.StatusBarLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("StatusBarLabel.RightToLeft")));
			this.StatusBarLabel.Size = ((System.Drawing.Size)(resources.GetObject("StatusBarLabel.Size")));
			this.StatusBarLabel.TabIndex = ((int)(resources.GetObject("StatusBarLabel.TabIndex")));
			this.StatusBarLabel.Text = resources.GetString("StatusBarLabel.Text");
			this.StatusBarLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StatusBarLabel.TextAlign")));
			this.StatusBarLabel.Visible = ((bool)(resources.GetObject("StatusBarLabel.Visible")));
			// 
			// MessageTextField
			// 
			((System.Windows.Forms.Control)(this.MessageTextField)).AccessibleDescription = resources.GetString("MessageTextField.AccessibleDescription");
			((System.Windows.Forms.Control)(this.MessageTextField)).AccessibleName = resources.GetString("MessageTextField.AccessibleName");
			((System.Windows.Forms.Control)(this.MessageTextField)).AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			((System.Windows.Forms.Control)(this.MessageTextField)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("MessageTextField.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.MessageTextField)).AutoScroll = ((bool)(resources.GetObject("MessageTextField.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.MessageTextField)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("MessageTextField.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.MessageTextField)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("MessageTextField.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.MessageTextField)).BackColor = System.Drawing.SystemColors.Control;
			((System.Windows.Forms.Control)(this.MessageTextField)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MessageTextField.BackgroundImage")));
			((System.Windows.Forms.Control)(this.MessageTextField)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("MessageTextField.Dock")));
			this.MessageTextField.DontDisplaySQLError = false;
			((System.Windows.Forms.Control)(this.MessageTextField)).Enabled = ((bool)(resources.GetObject("MessageTextField.Enabled")));
			((System.Windows.Forms.Control)(this.MessageTextField)).Font = ((System.Drawing.Font)(resources.GetObject("MessageTextField.Font")));
			((System.Windows.Forms.Control)(this.MessageTextField)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("MessageTextField.ImeMode")));
			((System.Windows.Forms.Control)(this.MessageTextField)).Location = ((System.Drawing.Point)(resources.GetObject("MessageTextField.Location")));
			((System.Windows.Forms.Control)(this.MessageTextField)).Name = "MessageTextField";
			this.MessageTextField.ReadOnly = true;
			((System.Windows.Forms.Control)(this.MessageTextField)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("MessageTextField.RightToLeft")));
			((System.Windows.Forms.Control)(this.MessageTextField)).Size = ((System.Drawing.Size)(resources.GetObject("MessageTextField.Size")));
			this.MessageTextField.SQLValidateButton = null;
			((System.Windows.Forms.Control)(this.MessageTextField)).TabIndex = ((int)(resources.GetObject("MessageTextField.TabIndex")));
			((System.Windows.Forms.Control)(this.MessageTextField)).Visible = ((bool)(resources.GetObject("MessageTextField.Visible")));
			// 
			// IBMVSNetMessageBox
			// 
			this.AcceptButton = this.OKButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.MessageTextField);
			this.Controls.Add(this.StatusBarLabel);
			this.Controls.Add(this.OKButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "IBMVSNetMessageBox";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.SizeChanged += new System.EventHandler(this.IBMVSNetMessageBox_SizeChanged);
			this.ResumeLayout(false);
		}
		#endregion

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Because OKButton.DialogResult is OK and it is the AcceptButton, a modal ShowDialog
			// returns OK, and Enter acts like a click.
			Close();
		}

		private void IBMVSNetMessageBox_SizeChanged(object sender, EventArgs e)
		{			
			// For a 400 by 300 form, the button goes to (312, 236) and the label to (8, 236), 64
			// pixels above the bottom edge.
			OKButton.Location=new Point(this.Width - 88 ,this.Height - 64);
			StatusBarLabel.Location=new Point(8 ,this.Height - 64);
		}

		/// <summary>
		/// Sets the OK button text
		/// </summary>
		public string OKButtonText
		{
			set
			{
				OKButton.Text = value;
				OKButton.AccessibleDescription = value;
				OKButton.AccessibleName = value;
			}
			get
			{
				return OKButton.Text ;
			}
		}

		/// <summary>
		/// Does nothing kept for backward compatibility
		/// </summary>
		public String[] UserDefinedKeyWords
		{
			get
			{
				return new string[] { "dummy" };
			}
			set
			{
			}
		}

		/// <summary>
		/// Does nothing kept for backward compatibility
		/// </summary>
		public bool MakeITColorfull
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public string Message
		{
			set
			{
				MessageTextField.Text = value;
			}
			get
			{
				return MessageTextField.Text;
			}
		}

		public string MsgTitle
		{
			get
			{
				return this.Text;
			}
			set
			{
				// The title goes to the editor's SetAccessiblity before it becomes the form
				// caption.
				MessageTextField.SetAccessiblity(value);
				this.Text = value;
			}
		}

		public System.Windows.Forms.Label StatusBarMessage
		{
			get
			{
				return StatusBarLabel;
			}
			set
			{
				// Assigning only rebinds the field and leaves the Controls collection as it was,
				// so later resizes move the assigned label.
				StatusBarLabel=value;
			}
		}
	}
}
