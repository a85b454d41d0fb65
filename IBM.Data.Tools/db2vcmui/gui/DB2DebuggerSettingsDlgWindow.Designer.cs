using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using IBM.Data.Tools;
namespace IBM.Data.Tools.db2vcmui.gui {
	using IBM.Data.Tools.GUI.Designers;

	public partial class DB2DebuggerSettingsDlgWindow : Form {
		private IBM.Data.Tools.Widgets.PropertyControlWidget mProp;
		private Button HlpBtn;
		private Button CancelButtonn;
		private Button OKButton;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
            this.mProp = new IBM.Data.Tools.Widgets.PropertyControlWidget();
            this.HlpBtn = new System.Windows.Forms.Button();
            this.CancelButtonn = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mProp
            // 
            this.mProp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mProp.CodeGenerator = null;
            this.mProp.DataConnectionXML = null;
            this.mProp.ExpandInitially = false;
            this.mProp.IncludeConnectionXML = true;
            this.mProp.Location = new System.Drawing.Point(0, 0);
            this.mProp.MasterModelDOM = null;
            this.mProp.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.mProp.ModelDOMXpath = null;
            this.mProp.Name = "mProp";
            this.mProp.OriginalMasterModelDOM = null;
            this.mProp.PropertyClass = null;
            this.mProp.Sectionlize = true;
            this.mProp.Size = new System.Drawing.Size(356, 307);
            this.mProp.TabIndex = 0;
            this.mProp.UIManager = null;
            this.mProp.Value = null;
            this.mProp.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // HlpBtn
            // 
            this.HlpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.HlpBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.HlpBtn.Location = new System.Drawing.Point(267, 314);
            this.HlpBtn.Name = "HlpBtn";
            this.HlpBtn.Size = new System.Drawing.Size(89, 24);
            this.HlpBtn.TabIndex = 5;
            this.HlpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // CancelButtonn
            // 
            this.CancelButtonn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButtonn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButtonn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CancelButtonn.Location = new System.Drawing.Point(171, 314);
            this.CancelButtonn.Name = "CancelButtonn";
            this.CancelButtonn.Size = new System.Drawing.Size(89, 24);
            this.CancelButtonn.TabIndex = 4;
            this.CancelButtonn.Click += new System.EventHandler(this.CancelButtonn_Click);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.OKButton.Location = new System.Drawing.Point(75, 314);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(89, 24);
            this.OKButton.TabIndex = 6;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // DB2DebuggerSettingsDlgWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(357, 344);
            this.Controls.Add(this.HlpBtn);
            this.Controls.Add(this.CancelButtonn);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.mProp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DB2DebuggerSettingsDlgWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DB2DebuggerSettingsDlgWindow";
            this.Load += new System.EventHandler(this.DB2DebuggerSettingsDlgWindow_Load);
            this.ResumeLayout(false);

        }
    }
}
