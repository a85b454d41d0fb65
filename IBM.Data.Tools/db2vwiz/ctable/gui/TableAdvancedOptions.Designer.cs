using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vwiz.ctable.gui
{
    public class TableAdvancedOptions : Form
    {
        Label advancedOptionsDialogDescLabel;
        public ComboBox onUpdateComboBox;			
        public ComboBox onDeleteComboBox;			
        Label onUpdateLabel;					
        Label onDeleteLabel;
        public Button advOptHelpButton;
        public Button advOptOKButton;
        public Button advOptCancelButton;
        bool m_dlgResult;
        string m_constraintName;
        string m_onUpdate;
        string m_onDelete; 
        private System.ComponentModel.Container components;
        
        public TableAdvancedOptions(){
            InitializeComponent();
            internalInitialization();
        }

        private void internalInitialization(){
            IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);
            UserSettingsUtil.setFontForControl(this);
            putUpLabels();
        
            IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.table.advancedoptions");
            onDeleteComboBox.Items.Add("NO ACTION");
            onDeleteComboBox.Items.Add("RESTRICT");
            onDeleteComboBox.Items.Add("CASCADE");
            onDeleteComboBox.Items.Add("SET NULL");

            onUpdateComboBox.Items.Add("NO ACTION");
            onUpdateComboBox.Items.Add("RESTRICT");
        }        
        private void putUpLabels(){
            //Setting Form Level Labels
            this.Text = CNLS.loadString("ADV_OPTIONS_TITLEBAR");
            advancedOptionsDialogDescLabel.Text = CNLS.loadString("ADV_OPTIONS_DESC");
            CNLS.loadStringControlText("ADV_OPTIONS_ON_DELETE", onDeleteLabel);
            CNLS.loadStringControlText("ADV_OPTIONS_ON_UPDATE", onUpdateLabel);

            CNLS.loadStringControlText("BTN_OK_TEXT", advOptOKButton);
            CNLS.loadStringControlText("BTN_CANCEL_TEXT", advOptCancelButton);
            CNLS.loadStringControlText("BTN_HELP_TEXT", advOptHelpButton);
    
            //Setting User Accessible Names
            this.AccessibleDescription = advancedOptionsDialogDescLabel.Text;
            this.AccessibleName = advancedOptionsDialogDescLabel.Text;
            
            onDeleteComboBox.AccessibleDescription = onDeleteLabel.Text;
            onDeleteComboBox.AccessibleName = onDeleteLabel.Text;
            onUpdateComboBox.AccessibleDescription = onUpdateLabel.Text;
            onUpdateComboBox.AccessibleName = onUpdateLabel.Text;
        
            advOptOKButton.AccessibleDescription = advOptOKButton.Text;
            advOptOKButton.AccessibleName = advOptOKButton.Text;
            advOptCancelButton.AccessibleDescription = advOptCancelButton.Text;
            advOptCancelButton.AccessibleName = advOptCancelButton.Text;
            advOptHelpButton.AccessibleDescription = advOptHelpButton.Text;
            advOptHelpButton.AccessibleName = advOptHelpButton.Text;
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

        private void advOptCancelButton_Click(object sender, System.EventArgs e){
            DlgResult = false;
            Close();
        }

        private void advOptOKButton_Click(object sender, System.EventArgs e){
            DlgResult = true;
            Close();
        }

        public bool DlgResult{
			get{
                return m_dlgResult;
            }
            set{ 
                m_dlgResult = value;
            }
        }

        public string ConstraintName{
            get{
                return m_constraintName;
            }
            set{
                m_constraintName = value;
            }
        }

        public string OnUpdate{
            get{
                return m_onUpdate;
            }
            set{
                m_onUpdate = value;
            }
        }

        public string OnDelete{
            get{
                return m_onDelete;
            }
            set{
                m_onDelete = value;
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TableAdvancedOptions));
            this.onUpdateComboBox = new System.Windows.Forms.ComboBox();
            this.onDeleteComboBox = new System.Windows.Forms.ComboBox();
            this.onUpdateLabel = new System.Windows.Forms.Label();
            this.onDeleteLabel = new System.Windows.Forms.Label();
            this.advOptHelpButton = new System.Windows.Forms.Button();
            this.advOptOKButton = new System.Windows.Forms.Button();
            this.advOptCancelButton = new System.Windows.Forms.Button();
            this.advancedOptionsDialogDescLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // onUpdateComboBox
            // 
            this.onUpdateComboBox.AccessibleDescription = resources.GetString("onUpdateComboBox.AccessibleDescription");
            this.onUpdateComboBox.AccessibleName = resources.GetString("onUpdateComboBox.AccessibleName");
            this.onUpdateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("onUpdateComboBox.Anchor")));
            this.onUpdateComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("onUpdateComboBox.BackgroundImage")));
            this.onUpdateComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("onUpdateComboBox.Dock")));
            this.onUpdateComboBox.Enabled = ((bool)(resources.GetObject("onUpdateComboBox.Enabled")));
            this.onUpdateComboBox.Font = ((System.Drawing.Font)(resources.GetObject("onUpdateComboBox.Font")));
            this.onUpdateComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("onUpdateComboBox.ImeMode")));
            this.onUpdateComboBox.IntegralHeight = ((bool)(resources.GetObject("onUpdateComboBox.IntegralHeight")));
            this.onUpdateComboBox.ItemHeight = ((int)(resources.GetObject("onUpdateComboBox.ItemHeight")));
            this.onUpdateComboBox.Location = ((System.Drawing.Point)(resources.GetObject("onUpdateComboBox.Location")));
            this.onUpdateComboBox.MaxDropDownItems = ((int)(resources.GetObject("onUpdateComboBox.MaxDropDownItems")));
            this.onUpdateComboBox.MaxLength = ((int)(resources.GetObject("onUpdateComboBox.MaxLength")));
            this.onUpdateComboBox.Name = "onUpdateComboBox";
            this.onUpdateComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("onUpdateComboBox.RightToLeft")));
            this.onUpdateComboBox.Size = ((System.Drawing.Size)(resources.GetObject("onUpdateComboBox.Size")));
            this.onUpdateComboBox.TabIndex = ((int)(resources.GetObject("onUpdateComboBox.TabIndex")));
            this.onUpdateComboBox.Text = resources.GetString("onUpdateComboBox.Text");
            this.onUpdateComboBox.Visible = ((bool)(resources.GetObject("onUpdateComboBox.Visible")));
            // 
            // onDeleteComboBox
            // 
            this.onDeleteComboBox.AccessibleDescription = resources.GetString("onDeleteComboBox.AccessibleDescription");
            this.onDeleteComboBox.AccessibleName = resources.GetString("onDeleteComboBox.AccessibleName");
            this.onDeleteComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("onDeleteComboBox.Anchor")));
            this.onDeleteComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("onDeleteComboBox.BackgroundImage")));
            this.onDeleteComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("onDeleteComboBox.Dock")));
            this.onDeleteComboBox.Enabled = ((bool)(resources.GetObject("onDeleteComboBox.Enabled")));
            this.onDeleteComboBox.Font = ((System.Drawing.Font)(resources.GetObject("onDeleteComboBox.Font")));
            this.onDeleteComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("onDeleteComboBox.ImeMode")));
            this.onDeleteComboBox.IntegralHeight = ((bool)(resources.GetObject("onDeleteComboBox.IntegralHeight")));
            this.onDeleteComboBox.ItemHeight = ((int)(resources.GetObject("onDeleteComboBox.ItemHeight")));
            this.onDeleteComboBox.Location = ((System.Drawing.Point)(resources.GetObject("onDeleteComboBox.Location")));
            this.onDeleteComboBox.MaxDropDownItems = ((int)(resources.GetObject("onDeleteComboBox.MaxDropDownItems")));
            this.onDeleteComboBox.MaxLength = ((int)(resources.GetObject("onDeleteComboBox.MaxLength")));
            this.onDeleteComboBox.Name = "onDeleteComboBox";
            this.onDeleteComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("onDeleteComboBox.RightToLeft")));
            this.onDeleteComboBox.Size = ((System.Drawing.Size)(resources.GetObject("onDeleteComboBox.Size")));
            this.onDeleteComboBox.TabIndex = ((int)(resources.GetObject("onDeleteComboBox.TabIndex")));
            this.onDeleteComboBox.Text = resources.GetString("onDeleteComboBox.Text");
            this.onDeleteComboBox.Visible = ((bool)(resources.GetObject("onDeleteComboBox.Visible")));
            // 
            // onUpdateLabel
            // 
            this.onUpdateLabel.AccessibleDescription = resources.GetString("onUpdateLabel.AccessibleDescription");
            this.onUpdateLabel.AccessibleName = resources.GetString("onUpdateLabel.AccessibleName");
            this.onUpdateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("onUpdateLabel.Anchor")));
            this.onUpdateLabel.AutoSize = ((bool)(resources.GetObject("onUpdateLabel.AutoSize")));
            this.onUpdateLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("onUpdateLabel.Dock")));
            this.onUpdateLabel.Enabled = ((bool)(resources.GetObject("onUpdateLabel.Enabled")));
            this.onUpdateLabel.Font = ((System.Drawing.Font)(resources.GetObject("onUpdateLabel.Font")));
            this.onUpdateLabel.Image = ((System.Drawing.Image)(resources.GetObject("onUpdateLabel.Image")));
            this.onUpdateLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("onUpdateLabel.ImageAlign")));
            this.onUpdateLabel.ImageIndex = ((int)(resources.GetObject("onUpdateLabel.ImageIndex")));
            this.onUpdateLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("onUpdateLabel.ImeMode")));
            this.onUpdateLabel.Location = ((System.Drawing.Point)(resources.GetObject("onUpdateLabel.Location")));
            this.onUpdateLabel.Name = "onUpdateLabel";
            this.onUpdateLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("onUpdateLabel.RightToLeft")));
            this.onUpdateLabel.Size = ((System.Drawing.Size)(resources.GetObject("onUpdateLabel.Size")));
            this.onUpdateLabel.TabIndex = ((int)(resources.GetObject("onUpdateLabel.TabIndex")));
            this.onUpdateLabel.Text = resources.GetString("onUpdateLabel.Text");
            this.onUpdateLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("onUpdateLabel.TextAlign")));
            this.onUpdateLabel.Visible = ((bool)(resources.GetObject("onUpdateLabel.Visible")));
            // 
            // onDeleteLabel
            // 
            this.onDeleteLabel.AccessibleDescription = resources.GetString("onDeleteLabel.AccessibleDescription");
            this.onDeleteLabel.AccessibleName = resources.GetString("onDeleteLabel.AccessibleName");
            this.onDeleteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("onDeleteLabel.Anchor")));
            this.onDeleteLabel.AutoSize = ((bool)(resources.GetObject("onDeleteLabel.AutoSize")));
            this.onDeleteLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("onDeleteLabel.Dock")));
            this.onDeleteLabel.Enabled = ((bool)(resources.GetObject("onDeleteLabel.Enabled")));
            this.onDeleteLabel.Font = ((System.Drawing.Font)(resources.GetObject("onDeleteLabel.Font")));
            this.onDeleteLabel.Image = ((System.Drawing.Image)(resources.GetObject("onDeleteLabel.Image")));
            this.onDeleteLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("onDeleteLabel.ImageAlign")));
            this.onDeleteLabel.ImageIndex = ((int)(resources.GetObject("onDeleteLabel.ImageIndex")));
            this.onDeleteLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("onDeleteLabel.ImeMode")));
            this.onDeleteLabel.Location = ((System.Drawing.Point)(resources.GetObject("onDeleteLabel.Location")));
            this.onDeleteLabel.Name = "onDeleteLabel";
            this.onDeleteLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("onDeleteLabel.RightToLeft")));
            this.onDeleteLabel.Size = ((System.Drawing.Size)(resources.GetObject("onDeleteLabel.Size")));
            this.onDeleteLabel.TabIndex = ((int)(resources.GetObject("onDeleteLabel.TabIndex")));
            this.onDeleteLabel.Text = resources.GetString("onDeleteLabel.Text");
            this.onDeleteLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("onDeleteLabel.TextAlign")));
            this.onDeleteLabel.Visible = ((bool)(resources.GetObject("onDeleteLabel.Visible")));
            // 
            // advOptHelpButton
            // 
            this.advOptHelpButton.AccessibleDescription = resources.GetString("advOptHelpButton.AccessibleDescription");
            this.advOptHelpButton.AccessibleName = resources.GetString("advOptHelpButton.AccessibleName");
            this.advOptHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("advOptHelpButton.Anchor")));
            this.advOptHelpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("advOptHelpButton.BackgroundImage")));
            this.advOptHelpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("advOptHelpButton.Dock")));
            this.advOptHelpButton.Enabled = ((bool)(resources.GetObject("advOptHelpButton.Enabled")));
            this.advOptHelpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("advOptHelpButton.FlatStyle")));
            this.advOptHelpButton.Font = ((System.Drawing.Font)(resources.GetObject("advOptHelpButton.Font")));
            this.advOptHelpButton.Image = ((System.Drawing.Image)(resources.GetObject("advOptHelpButton.Image")));
            this.advOptHelpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advOptHelpButton.ImageAlign")));
            this.advOptHelpButton.ImageIndex = ((int)(resources.GetObject("advOptHelpButton.ImageIndex")));
            this.advOptHelpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("advOptHelpButton.ImeMode")));
            this.advOptHelpButton.Location = ((System.Drawing.Point)(resources.GetObject("advOptHelpButton.Location")));
            this.advOptHelpButton.Name = "advOptHelpButton";
            this.advOptHelpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("advOptHelpButton.RightToLeft")));
            this.advOptHelpButton.Size = ((System.Drawing.Size)(resources.GetObject("advOptHelpButton.Size")));
            this.advOptHelpButton.TabIndex = ((int)(resources.GetObject("advOptHelpButton.TabIndex")));
            this.advOptHelpButton.Text = resources.GetString("advOptHelpButton.Text");
            this.advOptHelpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advOptHelpButton.TextAlign")));
            this.advOptHelpButton.Visible = ((bool)(resources.GetObject("advOptHelpButton.Visible")));
            this.advOptHelpButton.Click += new System.EventHandler(this.advOptHelpButton_Click);
            // 
            // advOptOKButton
            // 
            this.advOptOKButton.AccessibleDescription = resources.GetString("advOptOKButton.AccessibleDescription");
            this.advOptOKButton.AccessibleName = resources.GetString("advOptOKButton.AccessibleName");
            this.advOptOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("advOptOKButton.Anchor")));
            this.advOptOKButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("advOptOKButton.BackgroundImage")));
            this.advOptOKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("advOptOKButton.Dock")));
            this.advOptOKButton.Enabled = ((bool)(resources.GetObject("advOptOKButton.Enabled")));
            this.advOptOKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("advOptOKButton.FlatStyle")));
            this.advOptOKButton.Font = ((System.Drawing.Font)(resources.GetObject("advOptOKButton.Font")));
            this.advOptOKButton.Image = ((System.Drawing.Image)(resources.GetObject("advOptOKButton.Image")));
            this.advOptOKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advOptOKButton.ImageAlign")));
            this.advOptOKButton.ImageIndex = ((int)(resources.GetObject("advOptOKButton.ImageIndex")));
            this.advOptOKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("advOptOKButton.ImeMode")));
            this.advOptOKButton.Location = ((System.Drawing.Point)(resources.GetObject("advOptOKButton.Location")));
            this.advOptOKButton.Name = "advOptOKButton";
            this.advOptOKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("advOptOKButton.RightToLeft")));
            this.advOptOKButton.Size = ((System.Drawing.Size)(resources.GetObject("advOptOKButton.Size")));
            this.advOptOKButton.TabIndex = ((int)(resources.GetObject("advOptOKButton.TabIndex")));
            this.advOptOKButton.Text = resources.GetString("advOptOKButton.Text");
            this.advOptOKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advOptOKButton.TextAlign")));
            this.advOptOKButton.Visible = ((bool)(resources.GetObject("advOptOKButton.Visible")));
            this.advOptOKButton.Click += new System.EventHandler(this.advOptOKButton_Click_1);
            // 
            // advOptCancelButton
            // 
            this.advOptCancelButton.AccessibleDescription = resources.GetString("advOptCancelButton.AccessibleDescription");
            this.advOptCancelButton.AccessibleName = resources.GetString("advOptCancelButton.AccessibleName");
            this.advOptCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("advOptCancelButton.Anchor")));
            this.advOptCancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("advOptCancelButton.BackgroundImage")));
            this.advOptCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.advOptCancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("advOptCancelButton.Dock")));
            this.advOptCancelButton.Enabled = ((bool)(resources.GetObject("advOptCancelButton.Enabled")));
            this.advOptCancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("advOptCancelButton.FlatStyle")));
            this.advOptCancelButton.Font = ((System.Drawing.Font)(resources.GetObject("advOptCancelButton.Font")));
            this.advOptCancelButton.Image = ((System.Drawing.Image)(resources.GetObject("advOptCancelButton.Image")));
            this.advOptCancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advOptCancelButton.ImageAlign")));
            this.advOptCancelButton.ImageIndex = ((int)(resources.GetObject("advOptCancelButton.ImageIndex")));
            this.advOptCancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("advOptCancelButton.ImeMode")));
            this.advOptCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("advOptCancelButton.Location")));
            this.advOptCancelButton.Name = "advOptCancelButton";
            this.advOptCancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("advOptCancelButton.RightToLeft")));
            this.advOptCancelButton.Size = ((System.Drawing.Size)(resources.GetObject("advOptCancelButton.Size")));
            this.advOptCancelButton.TabIndex = ((int)(resources.GetObject("advOptCancelButton.TabIndex")));
            this.advOptCancelButton.Text = resources.GetString("advOptCancelButton.Text");
            this.advOptCancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advOptCancelButton.TextAlign")));
            this.advOptCancelButton.Visible = ((bool)(resources.GetObject("advOptCancelButton.Visible")));
            this.advOptCancelButton.Click += new System.EventHandler(this.advOptCancelButton_Click_1);
            // 
            // advancedOptionsDialogDescLabel
            // 
            this.advancedOptionsDialogDescLabel.AccessibleDescription = resources.GetString("advancedOptionsDialogDescLabel.AccessibleDescription");
            this.advancedOptionsDialogDescLabel.AccessibleName = resources.GetString("advancedOptionsDialogDescLabel.AccessibleName");
            this.advancedOptionsDialogDescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("advancedOptionsDialogDescLabel.Anchor")));
            this.advancedOptionsDialogDescLabel.AutoSize = ((bool)(resources.GetObject("advancedOptionsDialogDescLabel.AutoSize")));
            this.advancedOptionsDialogDescLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("advancedOptionsDialogDescLabel.Dock")));
            this.advancedOptionsDialogDescLabel.Enabled = ((bool)(resources.GetObject("advancedOptionsDialogDescLabel.Enabled")));
            this.advancedOptionsDialogDescLabel.Font = ((System.Drawing.Font)(resources.GetObject("advancedOptionsDialogDescLabel.Font")));
            this.advancedOptionsDialogDescLabel.Image = ((System.Drawing.Image)(resources.GetObject("advancedOptionsDialogDescLabel.Image")));
            this.advancedOptionsDialogDescLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advancedOptionsDialogDescLabel.ImageAlign")));
            this.advancedOptionsDialogDescLabel.ImageIndex = ((int)(resources.GetObject("advancedOptionsDialogDescLabel.ImageIndex")));
            this.advancedOptionsDialogDescLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("advancedOptionsDialogDescLabel.ImeMode")));
            this.advancedOptionsDialogDescLabel.Location = ((System.Drawing.Point)(resources.GetObject("advancedOptionsDialogDescLabel.Location")));
            this.advancedOptionsDialogDescLabel.Name = "advancedOptionsDialogDescLabel";
            this.advancedOptionsDialogDescLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("advancedOptionsDialogDescLabel.RightToLeft")));
            this.advancedOptionsDialogDescLabel.Size = ((System.Drawing.Size)(resources.GetObject("advancedOptionsDialogDescLabel.Size")));
            this.advancedOptionsDialogDescLabel.TabIndex = ((int)(resources.GetObject("advancedOptionsDialogDescLabel.TabIndex")));
            this.advancedOptionsDialogDescLabel.Text = resources.GetString("advancedOptionsDialogDescLabel.Text");
            this.advancedOptionsDialogDescLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advancedOptionsDialogDescLabel.TextAlign")));
            this.advancedOptionsDialogDescLabel.Visible = ((bool)(resources.GetObject("advancedOptionsDialogDescLabel.Visible")));
            // 
            // TableAdvancedOptions
            // 
            this.AcceptButton = this.advOptOKButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.advancedOptionsDialogDescLabel);
            this.Controls.Add(this.onUpdateLabel);
            this.Controls.Add(this.onDeleteLabel);
            this.Controls.Add(this.advOptHelpButton);
            this.Controls.Add(this.advOptOKButton);
            this.Controls.Add(this.advOptCancelButton);
            this.Controls.Add(this.onUpdateComboBox);
            this.Controls.Add(this.onDeleteComboBox);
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
            this.Name = "TableAdvancedOptions";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }
        #endregion

        private void advOptOKButton_Click_1(object sender, System.EventArgs e) {
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void advOptCancelButton_Click_1(object sender, System.EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        private void advOptHelpButton_Click(object sender, System.EventArgs e) {
            try {
                this.OnHelpRequested(new HelpEventArgs(new System.Drawing.Point(0, 0)));
            }
            catch { }
        }        
    }
}
