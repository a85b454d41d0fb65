/*
 * A dialog that shows a routine variable's character value as text, with an expression box at the
 * top, a read-only multiline value box filling the middle, and a progress label beside a Close
 * button at the bottom. Its public members let a caller fill the expression box, grow the progress
 * label while the value is being read, hand over the value bytes, and mark retrieval as complete.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Debugger.Visualizers
{
    /// <summary>
    /// Shows a character value (CLOB, long VARCHAR) of a routine variable as text. The debug thread
    /// viewer fills in the expression and the value while the dialog is open.
    /// </summary>
    [System.Reflection.Obfuscation(ApplyToMembers=true, Feature="renaming", Exclude=true)]
    public class frmTextVisualizer : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.TextBox txtExpression;
        private System.Windows.Forms.Label lblExpression;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Button btnClose;

        public frmTextVisualizer()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because it sets text on controls that
            // method creates.
            InitializeNLS();
        }

        private void InitializeNLS()
        {
            this.Text = CNLS.loadString("DB2VDBGC_TEXT_VISUALIZER");
            lblExpression.Text = CNLS.loadString("CHK_CONST_EXPRESSION") + ":";
            btnClose.Text = CNLS.loadString("CLOSE");
            lblProgress.Text = CNLS.loadString("DB2VDBGC_RETRIEVING_VALUE") + " ";
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each call appends one "|" to the progress label, as the other visualizers do.
        /// </summary>
        public void UpdateProgressBar()
        {
            string slRetrv = lblProgress.Text;
            // Past 180 characters the label goes back to the bare prefix, so the bar of "|"
            // characters starts over instead of growing without limit.
            if (slRetrv.Length > 180)
            {
                slRetrv = CNLS.loadString("DB2VDBGC_RETRIEVING_VALUE") + " ";
            }
            lblProgress.Text = slRetrv + "|";
            // Update and Refresh repaint the label at once, without waiting for the message loop.
            lblProgress.Update();
            lblProgress.Refresh();
        }

        internal void ResetProgressBar()
        {
            // A later UpdateProgressBar call appends "|" to this completion message until the text
            // passes 180 characters.
            lblProgress.Text = CNLS.loadString("CompletedSuccessfully");
            lblProgress.Update();
            lblProgress.Refresh();
        }

        public TextBox getTxtExpression()
        {
            return txtExpression;
        }

        /// <summary>
        /// The value arrives as the UTF-8 bytes the debug thread viewer read back.
        /// </summary>
        public void setText(byte[] bytes)
        {
            // Invalid UTF-8 sequences decode to replacement characters instead of throwing.
            txtValue.Text = Encoding.UTF8.GetString(bytes);
        }

        private void InitializeComponent()
        {
            this.topPanel = new System.Windows.Forms.Panel();
            this.txtExpression = new System.Windows.Forms.TextBox();
            this.lblExpression = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.topPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.txtExpression);
            this.topPanel.Controls.Add(this.lblExpression);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(692, 40);
            this.topPanel.TabIndex = 0;
            // 
            // txtExpression
            // 
            this.txtExpression.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtExpression.Location = new System.Drawing.Point(115, 9);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.Size = new System.Drawing.Size(570, 22);
            this.txtExpression.TabIndex = 1;
            // 
            // lblExpression
            // 
            this.lblExpression.AutoSize = true;
            this.lblExpression.Location = new System.Drawing.Point(6, 12);
            this.lblExpression.Name = "lblExpression";
            this.lblExpression.TabIndex = 0;
            this.lblExpression.Text = "Expression:";
            // 
            // txtValue
            // 
            this.txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtValue.Multiline = true;
            this.txtValue.Name = "txtValue";
            this.txtValue.ReadOnly = true;
            this.txtValue.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtValue.TabIndex = 1;
            this.txtValue.WordWrap = false;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.lblProgress);
            this.bottomPanel.Controls.Add(this.btnClose);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(692, 46);
            this.bottomPanel.TabIndex = 2;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(6, 14);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.TabIndex = 1;
            this.lblProgress.Text = "Retrieving complete value";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnClose.Location = new System.Drawing.Point(574, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(110, 30);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmTextVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 495);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "frmTextVisualizer";
            this.ShowIcon = false;
            this.Text = "Text Visualizer";
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
