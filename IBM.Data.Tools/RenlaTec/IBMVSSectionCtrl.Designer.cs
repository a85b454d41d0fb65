namespace RenlaTec
{
    partial class IBMVSSectionCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel4 = new System.Windows.Forms.Panel();
            this.SectionLabel = new System.Windows.Forms.Label();
            this.SectionToggleBtn = new System.Windows.Forms.Button();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.AutoSize = true;
            this.panel4.Controls.Add(this.SectionLabel);
            this.panel4.Controls.Add(this.SectionToggleBtn);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(150, 21);
            this.panel4.TabIndex = 15;
            this.panel4.Paint += new System.Windows.Forms.PaintEventHandler(this.panel4_Paint);
            // 
            // SectionLabel
            // 
            this.SectionLabel.AutoSize = true;
            this.SectionLabel.Location = new System.Drawing.Point(22, 3);
            this.SectionLabel.Name = "SectionLabel";
            this.SectionLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SectionLabel.Size = new System.Drawing.Size(43, 15);
            this.SectionLabel.TabIndex = 4;
            this.SectionLabel.Text = "Section";
            this.SectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SectionLabel.Click += new System.EventHandler(this.SectionLabel_Click);
            // 
            // SectionToggleBtn
            // 
            this.SectionToggleBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SectionToggleBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.SectionToggleBtn.Location = new System.Drawing.Point(1, 1);
            this.SectionToggleBtn.Name = "SectionToggleBtn";
            this.SectionToggleBtn.Size = new System.Drawing.Size(19, 17);
            this.SectionToggleBtn.TabIndex = 5;
            this.SectionToggleBtn.Text = "+";
            this.SectionToggleBtn.Click += new System.EventHandler(this.SectionToggleBtn_Click);
            // 
            // IBMVSSectionCtrl
            // 
            this.Controls.Add(this.panel4);
            this.Name = "IBMVSSectionCtrl";
            this.Size = new System.Drawing.Size(150, 21);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label SectionLabel;
        private System.Windows.Forms.Button SectionToggleBtn;
    }
}
