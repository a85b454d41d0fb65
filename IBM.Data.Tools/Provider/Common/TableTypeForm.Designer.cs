namespace IBM.Data.Tools.Provider.Common
{
    partial class TableTypeForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSelect = new System.Windows.Forms.Label();
            this.lblzOSTblTypes = new System.Windows.Forms.Label();
            this.lbliSeriesTblTypes = new System.Windows.Forms.Label();
            this.lblLUWTblTypes = new System.Windows.Forms.Label();
            this.chbxLUWTblTypeT = new System.Windows.Forms.CheckBox();
            this.chbxLUWTblTypeH = new System.Windows.Forms.CheckBox();
            this.chbxLUWTblTypeS = new System.Windows.Forms.CheckBox();
            this.chbxLUWTblTypeU = new System.Windows.Forms.CheckBox();
            this.chbxLUWTblTypeN = new System.Windows.Forms.CheckBox();
            this.chbxiSeriesTblTypeT = new System.Windows.Forms.CheckBox();
            this.chbxiSeriesTblTypeL = new System.Windows.Forms.CheckBox();
            this.chbxiSeriesTblTypeP = new System.Windows.Forms.CheckBox();
            this.chbxzOSTblTypeT = new System.Windows.Forms.CheckBox();
            this.chbxzOSTblTypeG = new System.Windows.Forms.CheckBox();
            this.chbxzOSTblTypeX = new System.Windows.Forms.CheckBox();
            this.chbxzOSTblTypeN = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.Controls.Add(this.lblSelect, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblzOSTblTypes, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbliSeriesTblTypes, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblLUWTblTypes, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chbxLUWTblTypeT, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.chbxLUWTblTypeH, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.chbxLUWTblTypeS, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.chbxLUWTblTypeU, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.chbxLUWTblTypeN, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.chbxiSeriesTblTypeT, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.chbxiSeriesTblTypeL, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.chbxiSeriesTblTypeP, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.chbxzOSTblTypeT, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.chbxzOSTblTypeG, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.chbxzOSTblTypeX, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.chbxzOSTblTypeN, 4, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(296, 152);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblSelect
            // 
            this.lblSelect.AutoSize = true;
            this.lblSelect.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSelect.Location = new System.Drawing.Point(3, 0);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Padding = new System.Windows.Forms.Padding(4);
            this.lblSelect.Size = new System.Drawing.Size(54, 21);
            this.lblSelect.TabIndex = 0;
            this.lblSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblzOSTblTypes
            // 
            this.lblzOSTblTypes.AutoSize = true;
            this.lblzOSTblTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblzOSTblTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblzOSTblTypes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblzOSTblTypes.Location = new System.Drawing.Point(3, 81);
            this.lblzOSTblTypes.Name = "lblzOSTblTypes";
            this.lblzOSTblTypes.Padding = new System.Windows.Forms.Padding(4);
            this.lblzOSTblTypes.Size = new System.Drawing.Size(54, 21);
            this.lblzOSTblTypes.TabIndex = 0;
            this.lblzOSTblTypes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbliSeriesTblTypes
            // 
            this.lbliSeriesTblTypes.AutoSize = true;
            this.lbliSeriesTblTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbliSeriesTblTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbliSeriesTblTypes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbliSeriesTblTypes.Location = new System.Drawing.Point(3, 51);
            this.lbliSeriesTblTypes.Name = "lbliSeriesTblTypes";
            this.lbliSeriesTblTypes.Padding = new System.Windows.Forms.Padding(4);
            this.lbliSeriesTblTypes.Size = new System.Drawing.Size(54, 21);
            this.lbliSeriesTblTypes.TabIndex = 0;
            this.lbliSeriesTblTypes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLUWTblTypes
            // 
            this.lblLUWTblTypes.AutoSize = true;
            this.lblLUWTblTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLUWTblTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLUWTblTypes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLUWTblTypes.Location = new System.Drawing.Point(3, 21);
            this.lblLUWTblTypes.Name = "lblLUWTblTypes";
            this.lblLUWTblTypes.Padding = new System.Windows.Forms.Padding(4);
            this.lblLUWTblTypes.Size = new System.Drawing.Size(54, 21);
            this.lblLUWTblTypes.TabIndex = 0;
            this.lblLUWTblTypes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chbxLUWTblTypeT
            // 
            this.chbxLUWTblTypeT.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxLUWTblTypeT.Location = new System.Drawing.Point(63, 24);
            this.chbxLUWTblTypeT.Name = "chbxLUWTblTypeT";
            this.chbxLUWTblTypeT.Size = new System.Drawing.Size(37, 24);
            this.chbxLUWTblTypeT.TabIndex = 1;
            this.chbxLUWTblTypeT.Text = "T";
            // 
            // chbxLUWTblTypeH
            // 
            this.chbxLUWTblTypeH.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxLUWTblTypeH.Location = new System.Drawing.Point(106, 24);
            this.chbxLUWTblTypeH.Name = "chbxLUWTblTypeH";
            this.chbxLUWTblTypeH.Size = new System.Drawing.Size(43, 24);
            this.chbxLUWTblTypeH.TabIndex = 2;
            this.chbxLUWTblTypeH.Text = "H";
            // 
            // chbxLUWTblTypeS
            // 
            this.chbxLUWTblTypeS.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxLUWTblTypeS.Location = new System.Drawing.Point(155, 24);
            this.chbxLUWTblTypeS.Name = "chbxLUWTblTypeS";
            this.chbxLUWTblTypeS.Size = new System.Drawing.Size(43, 24);
            this.chbxLUWTblTypeS.TabIndex = 3;
            this.chbxLUWTblTypeS.Text = "S";
            // 
            // chbxLUWTblTypeU
            // 
            this.chbxLUWTblTypeU.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxLUWTblTypeU.Location = new System.Drawing.Point(204, 24);
            this.chbxLUWTblTypeU.Name = "chbxLUWTblTypeU";
            this.chbxLUWTblTypeU.Size = new System.Drawing.Size(38, 24);
            this.chbxLUWTblTypeU.TabIndex = 4;
            this.chbxLUWTblTypeU.Text = "U";
            // 
            // chbxLUWTblTypeN
            // 
            this.chbxLUWTblTypeN.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxLUWTblTypeN.Location = new System.Drawing.Point(251, 24);
            this.chbxLUWTblTypeN.Name = "chbxLUWTblTypeN";
            this.chbxLUWTblTypeN.Size = new System.Drawing.Size(34, 24);
            this.chbxLUWTblTypeN.TabIndex = 5;
            this.chbxLUWTblTypeN.Text = "N";
            // 
            // chbxiSeriesTblTypeT
            // 
            this.chbxiSeriesTblTypeT.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxiSeriesTblTypeT.Location = new System.Drawing.Point(63, 54);
            this.chbxiSeriesTblTypeT.Name = "chbxiSeriesTblTypeT";
            this.chbxiSeriesTblTypeT.Size = new System.Drawing.Size(37, 24);
            this.chbxiSeriesTblTypeT.TabIndex = 6;
            this.chbxiSeriesTblTypeT.Text = "T";
            // 
            // chbxiSeriesTblTypeL
            // 
            this.chbxiSeriesTblTypeL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxiSeriesTblTypeL.Location = new System.Drawing.Point(106, 54);
            this.chbxiSeriesTblTypeL.Name = "chbxiSeriesTblTypeL";
            this.chbxiSeriesTblTypeL.Size = new System.Drawing.Size(43, 24);
            this.chbxiSeriesTblTypeL.TabIndex = 7;
            this.chbxiSeriesTblTypeL.Text = "L";
            // 
            // chbxiSeriesTblTypeP
            // 
            this.chbxiSeriesTblTypeP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxiSeriesTblTypeP.Location = new System.Drawing.Point(155, 54);
            this.chbxiSeriesTblTypeP.Name = "chbxiSeriesTblTypeP";
            this.chbxiSeriesTblTypeP.Size = new System.Drawing.Size(43, 24);
            this.chbxiSeriesTblTypeP.TabIndex = 8;
            this.chbxiSeriesTblTypeP.Text = "P";
            // 
            // chbxzOSTblTypeT
            // 
            this.chbxzOSTblTypeT.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxzOSTblTypeT.Location = new System.Drawing.Point(63, 84);
            this.chbxzOSTblTypeT.Name = "chbxzOSTblTypeT";
            this.chbxzOSTblTypeT.Size = new System.Drawing.Size(37, 24);
            this.chbxzOSTblTypeT.TabIndex = 9;
            this.chbxzOSTblTypeT.Text = "T";
            // 
            // chbxzOSTblTypeG
            // 
            this.chbxzOSTblTypeG.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxzOSTblTypeG.Location = new System.Drawing.Point(106, 84);
            this.chbxzOSTblTypeG.Name = "chbxzOSTblTypeG";
            this.chbxzOSTblTypeG.Size = new System.Drawing.Size(43, 24);
            this.chbxzOSTblTypeG.TabIndex = 10;
            this.chbxzOSTblTypeG.Text = "G";
            // 
            // chbxzOSTblTypeX
            // 
            this.chbxzOSTblTypeX.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxzOSTblTypeX.Location = new System.Drawing.Point(155, 84);
            this.chbxzOSTblTypeX.Name = "chbxzOSTblTypeX";
            this.chbxzOSTblTypeX.Size = new System.Drawing.Size(43, 24);
            this.chbxzOSTblTypeX.TabIndex = 11;
            this.chbxzOSTblTypeX.Text = "X";
            // 
            // chbxzOSTblTypeN
            // 
            this.chbxzOSTblTypeN.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbxzOSTblTypeN.Location = new System.Drawing.Point(204, 84);
            this.chbxzOSTblTypeN.Name = "chbxzOSTblTypeN";
            this.chbxzOSTblTypeN.Size = new System.Drawing.Size(38, 24);
            this.chbxzOSTblTypeN.TabIndex = 12;
            this.chbxzOSTblTypeN.Text = "N";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHelp.Location = new System.Drawing.Point(210, 116);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(70, 23);
            this.btnHelp.TabIndex = 15;
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCancel.Location = new System.Drawing.Point(136, 116);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOk.Location = new System.Drawing.Point(62, 116);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 23);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // TableTypeForm
            // 
            this.AutoScroll = true;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(302, 143);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableTypeForm";
            this.Text = "Specify Table Type Filters";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.TblTypeForm_HelpRequested);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblLUWTblTypes;
        private System.Windows.Forms.Label lblzOSTblTypes;
        private System.Windows.Forms.Label lbliSeriesTblTypes;
        private System.Windows.Forms.Label lblSelect;
        private System.Windows.Forms.CheckBox chbxLUWTblTypeT;
        private System.Windows.Forms.CheckBox chbxLUWTblTypeH;
        private System.Windows.Forms.CheckBox chbxLUWTblTypeS;
        private System.Windows.Forms.CheckBox chbxLUWTblTypeU;
        private System.Windows.Forms.CheckBox chbxiSeriesTblTypeT;
        private System.Windows.Forms.CheckBox chbxiSeriesTblTypeL;
        private System.Windows.Forms.CheckBox chbxzOSTblTypeT;
        private System.Windows.Forms.CheckBox chbxzOSTblTypeG;
        private System.Windows.Forms.CheckBox chbxzOSTblTypeX;
        private System.Windows.Forms.CheckBox chbxzOSTblTypeN;
        private System.Windows.Forms.CheckBox chbxiSeriesTblTypeP;
        private System.Windows.Forms.CheckBox chbxLUWTblTypeN;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        public string lblSelect_Label
        {
            get
            {
                return this.lblSelect.Text; ;
            }
            set
            {
                this.lblSelect.Text = value;
            }
                
        }

    }
}
