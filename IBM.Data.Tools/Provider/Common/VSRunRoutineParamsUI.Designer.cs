namespace IBM.Data.Tools.Provider.Common
{
    partial class VSRunRoutineParamsUI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.rtnParamDataSet = new IBM.Data.Tools.Provider.Common.rtnParamDataSet();
            this.rTNPARAMTableAdapter = new IBM.Data.Tools.Provider.Common.RTNPARAMTableAdapter();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtnParamDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(150, 150);
            this.dataGridView1.TabIndex = 0;
            // 
            // rtnParamDataSet
            // 
            this.rtnParamDataSet.DataSetName = "rtnParamDataSet";
            this.rtnParamDataSet.Locale = new System.Globalization.CultureInfo("en-US");
            this.rtnParamDataSet.RemotingFormat = System.Data.SerializationFormat.Xml;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "PARMNAME";
            this.dataGridViewTextBoxColumn1.HeaderText = "PARMNAME";
            this.dataGridViewTextBoxColumn1.Name = "PARMNAME";
            this.dataGridViewTextBoxColumn1.ValueType = typeof(string);
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "TYPE";
            this.dataGridViewTextBoxColumn2.HeaderText = "TYPE";
            this.dataGridViewTextBoxColumn2.Name = "TYPE";
            this.dataGridViewTextBoxColumn2.ValueType = typeof(string);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "DIRECTION";
            this.dataGridViewTextBoxColumn3.HeaderText = "DIRECTION";
            this.dataGridViewTextBoxColumn3.Name = "DIRECTION";
            this.dataGridViewTextBoxColumn3.ValueType = typeof(string);
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "VALUE";
            this.dataGridViewTextBoxColumn4.HeaderText = "VALUE";
            this.dataGridViewTextBoxColumn4.Name = "VALUE";
            this.dataGridViewTextBoxColumn4.ValueType = typeof(string);
            // 
            // VSRunRoutineParamsUI
            // 
            this.Controls.Add(this.dataGridView1);
            this.Name = "VSRunRoutineParamsUI";
            this.Load += new System.EventHandler(this.VSRunRoutineParamsUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtnParamDataSet)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private IBM.Data.Tools.Provider.Common.rtnParamDataSet rtnParamDataSet;
        private IBM.Data.Tools.Provider.Common.RTNPARAMTableAdapter rTNPARAMTableAdapter;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    }
}
