/*
 * A fixed dialog that shows a read-only message in an IntelliSense editor control, with a status
 * label and an OK button along the bottom. Callers set Message, MsgTitle, OKButtonText and the
 * StatusBarMessage label before showing it. The constructor builds the controls from resources,
 * then applies IME and user font settings and hides the title-bar buttons. OK, or Enter as the
 * AcceptButton, closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.GUI.Designers
{
    [Guid("33936261-43A5-4708-B6C3-9E46CF325FA7")]
    /// <summary>
    /// Summary description for IBMVSDesignerMessageBox.
    /// </summary>
    public class IBMVSDesignerMessageBox : System.Windows.Forms.Form
    {

        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Label StatusBarLabel;
        private IBMIntellisenseEditor MessageTextField;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public IBMVSDesignerMessageBox()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _CNLS.SetControlsImeModeProperty(this);
            UserSettingsUtil.setFontForDialog(this);
            MessageTextField.db2IntellisenseEditorWidget.BackColor = System.Drawing.Color.LightGray;


            // make this unresizeable message box
            ShowInTaskbar = false;
            // These repeat the InitializeComponent settings, so the title bar shows no close,
            // minimize or maximize buttons.
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }		
#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSDesignerMessageBox));
            this.OKButton = new System.Windows.Forms.Button();
            this.StatusBarLabel = new System.Windows.Forms.Label();
            this.MessageTextField = new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor();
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
            this.MessageTextField.AccessibleDescription = resources.GetString("MessageTextField.AccessibleDescription");
            this.MessageTextField.AccessibleName = resources.GetString("MessageTextField.AccessibleName");
            this.MessageTextField.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.MessageTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("MessageTextField.Anchor")));
            this.MessageTextField.AutoScroll = ((bool)(resources.GetObject("MessageTextField.AutoScroll")));
            this.MessageTextField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("MessageTextField.AutoScrollMargin")));
            this.MessageTextField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("MessageTextField.AutoScrollMinSize")));
            this.MessageTextField.BackColor = System.Drawing.SystemColors.Control;
            this.MessageTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MessageTextField.BackgroundImage")));
            this.MessageTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("MessageTextField.Dock")));
            this.MessageTextField.Enabled = ((bool)(resources.GetObject("MessageTextField.Enabled")));
            this.MessageTextField.Font = ((System.Drawing.Font)(resources.GetObject("MessageTextField.Font")));
            this.MessageTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("MessageTextField.ImeMode")));
            this.MessageTextField.Location = ((System.Drawing.Point)(resources.GetObject("MessageTextField.Location")));
            this.MessageTextField.Name = "MessageTextField";
            this.MessageTextField.ReadOnly = true;
            this.MessageTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("MessageTextField.RightToLeft")));
            this.MessageTextField.Size = ((System.Drawing.Size)(resources.GetObject("MessageTextField.Size")));
            this.MessageTextField.SQLValidateButton = null;
            this.MessageTextField.TabIndex = ((int)(resources.GetObject("MessageTextField.TabIndex")));
            this.MessageTextField.Visible = ((bool)(resources.GetObject("MessageTextField.Visible")));
            // 
            // IBMVSDesignerMessageBox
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
            this.Name = "IBMVSDesignerMessageBox";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.SizeChanged += new System.EventHandler(this.IBMVSDesignerMessageBox_SizeChanged);
            this.ResumeLayout(false);

        }
		#endregion

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is OK, so ShowDialog returns OK.
            this.Close();
        }

        private void IBMVSDesignerMessageBox_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps both controls 64 px above the form's outer bottom edge and OK 88 px from its
            // right edge. For example, a 400x300 form puts OK at (312, 236) and the label at (8,
            // 236).
            OKButton.Location = new Point(this.Width - 88, this.Height - 64);
            StatusBarLabel.Location = new Point(8, this.Height - 64);
        }

        public string OKButtonText
        {
            get { return OKButton.Text; }
            // The caption is copied into the accessible name and description so they match the
            // visible text.
            set { OKButton.Text = value; OKButton.AccessibleDescription = value; OKButton.AccessibleName = value; }
        }
        public string Message
        {
            get { return MessageTextField.Text; }
            set { MessageTextField.Text = value; }
        }
        public string MsgTitle
        {
            get { return Text; }
            // Passes the title to the editor's accessibility settings before it becomes the window
            // caption.
            set { MessageTextField.SetAccessiblity(value); Text = value; }
        }

        /// <summary>
        /// Gives callers the label itself, so they can set its text or other properties directly.
        /// </summary>
        public Label StatusBarMessage
        {
            get { return StatusBarLabel; }
            set { StatusBarLabel = value; }
        }
    }
}
