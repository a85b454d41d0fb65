/*
 * Wraps a labelled drop-down list whose selection is read and set through two properties, by index
 * or by item text. The label's localized caption also serves as the list's accessible name and
 * description.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers.SQLView
{
    /// <summary>
    /// The view designer's WITH CHECK OPTION section: a list of None (0), Cascaded (1) and Local
    /// (2), in the order SQLViewMainView maps ComboIndex to the view's Checkoption.
    /// </summary>
    public class DB2ViewCheckOptions : IBMVSWidgetManager
    {
        private Label lblCheckOption;
        private ComboBox cmbCheckOption;

        public DB2ViewCheckOptions()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblCheckOption = new Label();
            this.cmbCheckOption = new ComboBox();
            this.SuspendLayout();
            //
            // lblCheckOption
            //
            this.lblCheckOption.AutoSize = true;
            this.lblCheckOption.Location = new System.Drawing.Point(3, 7);
            this.lblCheckOption.Name = "lblCheckOption";
            this.lblCheckOption.TabIndex = 0;
            this.lblCheckOption.Text = "Check option:";
            //
            // cmbCheckOption
            //
            this.cmbCheckOption.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCheckOption.Items.AddRange(new object[] { "None", "Cascaded", "Local" });
            this.cmbCheckOption.Location = new System.Drawing.Point(110, 4);
            this.cmbCheckOption.Name = "cmbCheckOption";
            this.cmbCheckOption.Size = new System.Drawing.Size(150, 21);
            this.cmbCheckOption.TabIndex = 1;
            this.cmbCheckOption.SelectedIndex = 0;
            //
            // DB2ViewCheckOptions
            //
            this.Controls.Add(this.lblCheckOption);
            this.Controls.Add(this.cmbCheckOption);
            this.Name = "DB2ViewCheckOptions";
            this.Size = new System.Drawing.Size(518, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void NLSize()
        {
            string caption = CNLS.loadString("OBJNAME_WGT_VIEW_CHECKOPTION");
            // Ampersands are removed and a colon is appended, so a caption of "&Check option"
            // becomes "Check option:".
            this.lblCheckOption.Text = caption.Replace("&", "") + ":";
        }

        public override void Accesselize()
        {
            // This reads the label text, so it carries the localized caption only if NLSize has
            // already run.
            this.cmbCheckOption.AccessibleName = this.lblCheckOption.Text;
            this.cmbCheckOption.AccessibleDescription = this.lblCheckOption.Text;
        }

        /// <summary>
        /// 0 None, 1 Cascaded, 2 Local.
        /// </summary>
        public int ComboIndex
        {
            get { return this.cmbCheckOption.SelectedIndex; }
            // Values other than -1 through 2 make the ComboBox throw ArgumentOutOfRangeException.
            set { this.cmbCheckOption.SelectedIndex = value; }
        }

        public string ComboText
        {
            get { return this.cmbCheckOption.Text; }
            set { this.cmbCheckOption.SelectedItem = value; }
        }
    }
}
