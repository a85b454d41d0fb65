/*
 * Gives the user a True/False drop-down that sets whether a transaction is committed, and exposes
 * the choice as a bool. The constructor has to build the combo first and only then select "False"
 * as the default. CommitTrans converts between the combo text and a bool in both directions. The
 * items stay the literal strings "True" and "False", because NLSize does not change them and
 * Boolean.Parse depends on them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// This is the commit transaction options widget which will be places 
    /// on top left above the TablesViewGrid
    /// </summary>
    public class CommitTransOptionsWidget : IBMVSWidgetManager
    {
        #region Control Fields
        private System.Windows.Forms.ComboBox cmbCombo;
        System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public CommitTransOptionsWidget()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // NLSize has an empty body, so the item texts stay unlocalized.
            NLSize();

            // This will be the default value to be set for the Commit checkbox, hence fixed
            this.cmbCombo.SelectedItem = cmbCombo.Items[1];
        }

        #region Component Designer generated code
        /// <summary>
        /// This method will initialize the controls
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbCombo = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cmbCombo
            // 
            this.cmbCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCombo.FormattingEnabled = true;
            this.cmbCombo.Items.AddRange(new object[] {
            "True",
            "False"});
            this.cmbCombo.Location = new System.Drawing.Point(3, 3);
            this.cmbCombo.Margin = new System.Windows.Forms.Padding(0);
            this.cmbCombo.Name = "cmbCombo";
            this.cmbCombo.Size = new System.Drawing.Size(273, 21);
            this.cmbCombo.TabIndex = 0;
            // 
            // CommitTransOptionsWidget
            // 
            this.Controls.Add(this.cmbCombo);
            this.Name = "CommitTransOptionsWidget";
            this.Size = new System.Drawing.Size(273, 23);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// This property will set/get the commit transaction value
        /// </summary>
        public bool CommitTrans
        {
            get
            {
                // Boolean.Parse throws FormatException on text that is not "True" or "False", such
                // as an empty string.
                return Boolean.Parse(cmbCombo.Text);
            }
            set
            {
                // bool.ToString gives "True" or "False", which matches an item exactly, so the
                // drop-down list selects it.
                cmbCombo.Text = value.ToString();
            }
        }

        /// <summary>
        /// Returns the combo box as a plain Control.
        /// </summary>
        public Control CommitCheckbox
        {
            get
            {
                return this.cmbCombo;
            }
        }
        #endregion

        #region Children Realization
        public override void Accesselize()
        {
            cmbCombo.AccessibleDescription = CNLS.loadString("PROC_COMMIT");
            cmbCombo.AccessibleName = CNLS.loadString("PROC_COMMIT");
        }

        public override void NLSize()
        {

        }
        #endregion
    }


}
