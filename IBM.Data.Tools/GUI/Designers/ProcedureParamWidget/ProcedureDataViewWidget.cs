using System;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.GUI.Designers.ProcedureParamWidget
{
	/// <summary>
	///  ProcedureDataViewWidget. 
	///  Grid for procedure parameter input with an Execute button and a Commit option.
	/// </summary>
	public class ProcedureDataViewWidget :  IBM.Data.Tools.GUI.Designers.IBMVSDesignerView
	{
		#region Private Data Members
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button cmdExecute;
		private IBM.Data.Tools.Widgets.GridControlWidget m_ParamDataGrid;
        private System.Windows.Forms.CheckBox chkCommit;
        private ImageList imageList1;
		#endregion

		#region Public Properties
        /// <summary>
        /// Delegate for Button Event.
        /// </summary>
        public delegate void ButtonClickedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// ButtonClicked Event. Raised when the Execute button is clicked.
        /// </summary>
        public event ButtonClickedEventHandler ButtonClicked;

        /// <summary>
        /// This property returns whether the Commit for procedure execution is checked or not.
        /// </summary>
        public bool CommitAfterExecution
        {
            // This reflects the checkbox at the moment it is read. Callers should read it when
            // Execute fires.
            get {return this.chkCommit.Checked;}
        }
        #endregion

		#region Constructor
		public ProcedureDataViewWidget()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
            // The designer-generated text is replaced here with the localized label, so this must
            // run after InitializeComponent.
            chkCommit.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PROC_COMMIT");
		}
		#endregion


        /// <summary>
        /// Method: Accesselize
        /// Keyboard Accessibility.
        /// </summary>
        public override void  Accesselize()
        {
	        this.m_ParamDataGrid.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PARAM_INPUT_GRID");
	        this.m_ParamDataGrid.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PARAM_INPUT_GRID");
	        this.cmdExecute.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("BUTTON_EXECUTE");
	        this.cmdExecute.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("BUTTON_EXECUTE");
	        this.chkCommit.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PROC_COMMIT");
	        this.chkCommit.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PROC_COMMIT");
        }

        /// <summary>
        /// Overrides IBMVSDesignerView.NLSize().
        /// Nothing to translate here.
        /// </summary>
        public override void NLSize()
        {
        }

        /// <summary>
        /// Accessor - Returns the GridControlWidget as Read Only property.
        /// </summary>
        public GridControlWidget ParamDataGrid
        {
	        get {return this.m_ParamDataGrid;}
        }

        /// <summary>
        /// Accessor - Returns the Execute Button as Read Only property.
        /// </summary>
        public Button ExecuteButton
        {
	        get {return this.cmdExecute;}
        }

        /// <summary>
        /// Set Focus in the Param Data Grid. Called to set focus after Button Click.
        /// </summary>
        public void SetFocus()
        {
	        // The focus goes to the inner Grid, not to the wrapper widget, so that keyboard input
	        // lands in the cells.
	        this.m_ParamDataGrid.Grid.Focus();
        }

		#region Windows Form Designer generated code 
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			// Only the container is disposed here. The image list belongs to that container, while
			// child controls are disposed by the base class.
			if(disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcedureDataViewWidget));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cmdExecute = new System.Windows.Forms.Button();
            this.m_ParamDataGrid = new IBM.Data.Tools.Widgets.GridControlWidget();
            this.chkCommit = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.SystemColors.ButtonFace;
            this.imageList1.Images.SetKeyName(0, "checkSyntax.bmp");
            this.imageList1.Images.SetKeyName(1, "execute.bmp");
            // 
            // cmdExecute
            // 
            this.cmdExecute.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.cmdExecute.BackColor = System.Drawing.SystemColors.Control;
            this.cmdExecute.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.cmdExecute.ImageKey = "execute.bmp";
            this.cmdExecute.ImageList = this.imageList1;
            this.cmdExecute.Location = new System.Drawing.Point(-1000, -1000);
            this.cmdExecute.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.cmdExecute.Name = "cmdExecute";
            this.cmdExecute.Size = new System.Drawing.Size(25, 24);
            this.cmdExecute.TabIndex = 1;
            this.cmdExecute.Click += new System.EventHandler(this.cmdExecute_Click);
            // 
            // m_ParamDataGrid
            // 
            this.m_ParamDataGrid.AllowAddNew = false;
            this.m_ParamDataGrid.AllowSorting = true;
            this.m_ParamDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_ParamDataGrid.CodeGenerator = null;
            this.m_ParamDataGrid.Col = -1;
            this.m_ParamDataGrid.ColumnHeader = true;
            this.m_ParamDataGrid.CurrentValue = "";
            this.m_ParamDataGrid.DataConnectionXML = null;
            this.m_ParamDataGrid.DataSource = ((System.Data.DataTable)(resources.GetObject("m_ParamDataGrid.DataSource")));
            this.m_ParamDataGrid.ExpandInitially = true;
            this.m_ParamDataGrid.GridContextMenu = null;
            this.m_ParamDataGrid.GridLine = true;
            this.m_ParamDataGrid.IncludeConnectionXML = true;
            this.m_ParamDataGrid.Location = new System.Drawing.Point(0, 20);
            this.m_ParamDataGrid.MasterModelDOM = null;
            this.m_ParamDataGrid.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.m_ParamDataGrid.ModelDOMXpath = null;
            this.m_ParamDataGrid.Name = "m_ParamDataGrid";
            this.m_ParamDataGrid.OriginalMasterModelDOM = null;
            this.m_ParamDataGrid.ReadOnly = false;
            this.m_ParamDataGrid.RecordIndicator = true;
            this.m_ParamDataGrid.Row = -1;
            this.m_ParamDataGrid.Rows = 1;
            this.m_ParamDataGrid.Sectionlize = true;
            this.m_ParamDataGrid.Size = new System.Drawing.Size(617, 228);
            this.m_ParamDataGrid.TabIndex = 0;
            this.m_ParamDataGrid.UIManager = null;
            this.m_ParamDataGrid.Value = null;
            this.m_ParamDataGrid.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // chkCommit
            // 
            this.chkCommit.AutoSize = true;
            this.chkCommit.Location = new System.Drawing.Point(4, 1);
            this.chkCommit.Name = "chkCommit";
            this.chkCommit.Size = new System.Drawing.Size(76, 18);
            this.chkCommit.TabIndex = 2;
            this.chkCommit.Text = "checkBox1";
            // 
            // ProcedureDataViewWidget
            // 
            this.Controls.Add(this.chkCommit);
            this.Controls.Add(this.m_ParamDataGrid);
            this.Controls.Add(this.cmdExecute);
            this.Name = "ProcedureDataViewWidget";
            this.Size = new System.Drawing.Size(620, 251);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion


        /// <summary>
        /// Private method to Execute the procedure.
        /// </summary>
        /// <param name="sender">sender Object.</param>
        /// <param name="e">EventArgs e</param>
        private void cmdExecute_Click(object sender, EventArgs e)
        { 
	        try
	        {
		        // With no subscriber, a click does nothing. Any exception thrown by a subscriber
		        // is shown to the user in a message box.
		        if(this.ButtonClicked != null)
			        this.ButtonClicked(sender, e); 
	        }
	        catch(Exception ex)
	        {
		        MessageBox.Show(this, IBM.Data.Tools.Utilities.Common.CNLS.loadString("MSG_EX_PROC") + "\r\n" + ex.Message, IBM.Data.Tools.Utilities.Common.CNLS.loadString("MSG_EX_PROC"));
	        }
        }

    }
}
