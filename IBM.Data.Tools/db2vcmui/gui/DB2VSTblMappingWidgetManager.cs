/*
 * A Windows Forms panel for editing how a command's result sets map to data tables and columns,
 * shown as a tree with a root node, table nodes and column nodes. FromXML reads DA_TABLE_MAP
 * entries from the master model DOM into m_listOfTables, and PopulateTheDataTblMapTreeControl
 * builds the tree from that list. Selecting a node shows its details in the fields, and edits in
 * the fields, type widget and check box are written to the selected node's object. ToXML writes
 * the command type, the table count and each table back to the DOM. For stored procedures,
 * Discover asks for input values, runs the procedure and rebuilds the tree from the returned
 * tables. Import merges tables chosen in a dialog. The shared m_ignoreSelectedIndexChange flag
 * stops the handlers from writing back while code fills the tree or fields. Command must be
 * assigned before ToXML, Add or Discover run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Xml;


using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.DB2;
using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.db2vcxml;
using System.Collections;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vtask;


namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Implements the base manager's hooks: InitializeTheMasterDomModel, InitializeTheChildren,
	/// NLSize, ToXML, FromXML, IsOkToExit and IsOkToCancel.
	/// </summary>
	public class DB2VSTblMappingWidgetManager : IBMVSBaseUIManager
	{
		/// <summary>
		/// Every handler casts nodes from this tree to DataTblTreeNode, so only nodes of that type
		/// or its subclasses may be added to it.
		/// </summary>
		internal System.Windows.Forms.TreeView DataTblTree;


		public System.Windows.Forms.Button DiscoverBtn;
		private System.Windows.Forms.Button AddButton;
		private System.Windows.Forms.Button RemoveButton;
		public System.Windows.Forms.Button ItemMoveDownButton;
		public System.Windows.Forms.Button ItemMoveUpButton;
		internal System.Windows.Forms.GroupBox DataTblMappingGroupBox;
		internal System.Windows.Forms.TextBox SrcColTextField;
		private System.Windows.Forms.Label TblNameLabel;
		internal System.Windows.Forms.Label SrcColLabel;
		internal System.Windows.Forms.Label TargetNameLabel;
		internal System.Windows.Forms.TextBox TargetNameTextField;
		/// <summary>
		/// While true, AfterSelect and the field, type and check box handlers return at once. Code
		/// sets it while it fills the tree or fields, so displayed values are not written back into
		/// the node being shown.
		/// </summary>
		internal bool m_ignoreSelectedIndexChange = false;   
		/// <summary>
		/// Set on the first Discover click and never cleared here. From then on, every OK click
		/// shows an information message after the OK event has been raised.
		/// </summary>
		private bool m_discoveryHasBeenDone = false;
		internal System.Windows.Forms.GroupBox LineDivider;
		/// <summary>
		/// Holds DataMapTableObject entries. It is created in InitializeTheChildren, exposed as
		/// ListOfDataMappingObjects, refilled by FromXML and emptied by clearTheTopRoot.
		/// </summary>
		internal ArrayList m_listOfTables;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// This field and the next are passed by ref to every DisplayData call, so the node being
		/// shown can replace them.
		/// </summary>
		internal DataMapColumnObject m_currentColumnObject;
		internal DataMapTableObject  m_currentTableObject;
		public System.Windows.Forms.Button HelpBtn;
		public System.Windows.Forms.Button CancelBtn;
		public System.Windows.Forms.Button OkBtn;
		public System.Windows.Forms.Button ImportBtn;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label DataSetTblLabel;
		internal System.Windows.Forms.TextBox TblNameTextField;
		internal System.Windows.Forms.TextBox SourceTableTextField;

		internal System.Windows.Forms.Label ImagePanelLabel;
        internal System.Windows.Forms.PictureBox ImagePanel;
		public event IBMVSDataMappingBtnCLickEventHandler OnOkClickEvent;
		public event IBMVSDataMappingBtnCLickEventHandler OnCancelClickEvent;
		public event IBMVSDataMappingBtnCLickEventHandler OnHelpClickEvent;
		public event IBMVSDataMappingBtnCLickEventHandler OnImportClickEvent;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Recorded by EnableTheAddRemoveImportBtns; false until that method is called with a
		/// stored procedure command.
		/// </summary>
		public bool	IsCommandTypeSP = false;
		/// <summary>
		/// Replaced on every rebuild of the tree in PopulateTheDataTblMapTreeControl.
		/// </summary>
		private DataTblTreeNode m_root;
        internal IBMDB2DataTypeWidget ibmdB2DataTypeWidget1;
        internal CheckBox NullableCheckBox;
		/// <summary>
		/// The node that was selected when a table-name, source-column or source-table field last
		/// changed. The LostFocus handlers write the field's final text to this node instead of to
		/// whatever node is selected at that moment.
		/// </summary>
		private DataTblTreeNode m_prevFocusedNode;

		/// <summary>
		/// Supplies ModelConnObject, which gives the default schema during discovery and the
		/// connection the procedure runs on. It is also handed to the import dialog.
		/// </summary>
		public DB2SQLParserAnalyzer SQLAnalyzer;
		public delegate void IBMVSDataMappingBtnCLickEventHandler(object sender);
		/// <summary>
		/// Its CommandType decides the names of added tables and the value stored in
		/// DA_SELECT_STMNT. Its CommandText names the procedure that discovery runs.
		/// </summary>
		public DB2Command Command;
		/// <summary>
		/// Holds the column list from the last Discover click, or null if that discovery stopped
		/// early.
		/// </summary>
		public ArrayList SPDiscovery;
		
		/// <summary>
		/// InitializeComponent must run first, so the controls exist before the IME mode, font and
		/// dynamic help keyword are applied to them.
		/// </summary>
		public DB2VSTblMappingWidgetManager()
		{
			InitializeComponent();
			db2vutlx._CNLS.SetControlsImeModeProperty(this);//RTC61733

			db2vcxml.UserSettingsUtil.setFontForControl(this);
			HelpHelper.RegisterDynamicHelp(this,"vs.ibmdb.dataadapterconfiguration.mapping");
		}


		#region -- Windows-Generated-Code --
		/// <summary> Clean up any resources being used. 	</summary>
		protected override void Dispose (  bool disposing ){
			// Only the managed components are released when disposing; the base class handles the
			// rest.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region -- Required-Designer-Code --

		/// <summary> Required method for Designer support -- do not modify	the contents of this method with the code editor.	</summary>
		private void InitializeComponent (  )
		{
            // Designer code creates every control, applies its localized resources, wires its
            // events and adds it to the form, all inside a suspended layout.
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2VSTblMappingWidgetManager));
            // The type widget starts out describing a VARCHAR of length 256. The same default is
            // given twice: as the DB type object below and as the wrapper object further down.
            IBMDB2VarChar dtypeObject = new IBMDB2VarChar();
            IBMDB2TypeWrapper dtypeWrapper = new IBMDB2TypeWrapper();
            this.DataTblTree = new System.Windows.Forms.TreeView();
            this.AddButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.ItemMoveDownButton = new System.Windows.Forms.Button();
            this.ItemMoveUpButton = new System.Windows.Forms.Button();
            this.DataTblMappingGroupBox = new System.Windows.Forms.GroupBox();
            this.NullableCheckBox = new System.Windows.Forms.CheckBox();
            this.ibmdB2DataTypeWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
            this.DataSetTblLabel = new System.Windows.Forms.Label();
            this.TblNameTextField = new System.Windows.Forms.TextBox();
            this.TargetNameLabel = new System.Windows.Forms.Label();
            this.TargetNameTextField = new System.Windows.Forms.TextBox();
            this.SrcColLabel = new System.Windows.Forms.Label();
            this.LineDivider = new System.Windows.Forms.GroupBox();
            this.TblNameLabel = new System.Windows.Forms.Label();
            this.SrcColTextField = new System.Windows.Forms.TextBox();
            this.SourceTableTextField = new System.Windows.Forms.TextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.HelpBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.ImportBtn = new System.Windows.Forms.Button();
            this.ImagePanelLabel = new System.Windows.Forms.Label();
            this.ImagePanel = new System.Windows.Forms.PictureBox();
            this.DiscoverBtn = new System.Windows.Forms.Button();
            this.DataTblMappingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImagePanel)).BeginInit();
            this.SuspendLayout();
            // 
            // DataTblTree
            // 
            resources.ApplyResources(this.DataTblTree, "DataTblTree");
            // Keeps the selected node highlighted while focus is in the detail fields, so the user
            // can see which node the edits go to.
            this.DataTblTree.HideSelection = false;
            this.DataTblTree.Name = "DataTblTree";
            // The only tree event wired here. It drives the detail fields through DisplayData.
            this.DataTblTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DataTblTree_AfterSelect);
            // 
            // AddButton
            // 
            resources.ApplyResources(this.AddButton, "AddButton");
            this.AddButton.Name = "AddButton";
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // RemoveButton
            // 
            resources.ApplyResources(this.RemoveButton, "RemoveButton");
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // ItemMoveDownButton
            // 
            resources.ApplyResources(this.ItemMoveDownButton, "ItemMoveDownButton");
            this.ItemMoveDownButton.Name = "ItemMoveDownButton";
            this.ItemMoveDownButton.Click += new System.EventHandler(this.ItemMoveDownButton_Click);
            // 
            // ItemMoveUpButton
            // 
            resources.ApplyResources(this.ItemMoveUpButton, "ItemMoveUpButton");
            this.ItemMoveUpButton.Name = "ItemMoveUpButton";
            this.ItemMoveUpButton.Click += new System.EventHandler(this.ItemMoveUpButton_Click);
            // 
            // DataTblMappingGroupBox
            // 
            resources.ApplyResources(this.DataTblMappingGroupBox, "DataTblMappingGroupBox");
            this.DataTblMappingGroupBox.Controls.Add(this.NullableCheckBox);
            this.DataTblMappingGroupBox.Controls.Add(this.ibmdB2DataTypeWidget1);
            this.DataTblMappingGroupBox.Controls.Add(this.DataSetTblLabel);
            this.DataTblMappingGroupBox.Controls.Add(this.TblNameTextField);
            this.DataTblMappingGroupBox.Controls.Add(this.TargetNameLabel);
            this.DataTblMappingGroupBox.Controls.Add(this.TargetNameTextField);
            this.DataTblMappingGroupBox.Controls.Add(this.SrcColLabel);
            this.DataTblMappingGroupBox.Controls.Add(this.LineDivider);
            this.DataTblMappingGroupBox.Controls.Add(this.TblNameLabel);
            this.DataTblMappingGroupBox.Controls.Add(this.SrcColTextField);
            this.DataTblMappingGroupBox.Controls.Add(this.SourceTableTextField);
            this.DataTblMappingGroupBox.Name = "DataTblMappingGroupBox";
            this.DataTblMappingGroupBox.TabStop = false;
            // 
            // NullableCheckBox
            // 
            resources.ApplyResources(this.NullableCheckBox, "NullableCheckBox");
            this.NullableCheckBox.Name = "NullableCheckBox";
            this.NullableCheckBox.CheckedChanged += new System.EventHandler(this.NullableCheckBox_CheckedChanged);
            // 
            // ibmdB2DataTypeWidget1
            // 
            resources.ApplyResources(this.ibmdB2DataTypeWidget1, "ibmdB2DataTypeWidget1");
            this.ibmdB2DataTypeWidget1.AS400 = false;
            this.ibmdB2DataTypeWidget1.DecimalPrecisionMaximumValue = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            dtypeObject.ASCIISchema = false;
            dtypeObject.CCSID = false;
            dtypeObject.CCSIDLength = 37;
            dtypeObject.DefaultSchema = true;
            dtypeObject.DefaultValue = "\' \'";
            dtypeObject.EBCDICSchema = false;
            dtypeObject.ForBitData = false;
            dtypeObject.ForMixedData = false;
            dtypeObject.ForSBCSData = false;
            dtypeObject.Length = 256;
            dtypeObject.NoCharSubType = true;
            dtypeObject.Precision = 0;
            dtypeObject.Scale = 0;
            dtypeObject.Unit = null;
            this.ibmdB2DataTypeWidget1.IBMDB2DataTypeDBTypeObject = dtypeObject;
            dtypeWrapper.ASCIISchema = false;
            dtypeWrapper.CCSIDLength = 37;
            dtypeWrapper.CCSIDSubType = false;
            dtypeWrapper.CharSubType = "No Character Subtype";
            dtypeWrapper.DefaultSchema = true;
            dtypeWrapper.DefaultValue = "\' \'";
            dtypeWrapper.EBCDICSchema = false;
            dtypeWrapper.EncodingSchema = "Default";
            dtypeWrapper.ForBitData = false;
            dtypeWrapper.ForMixedData = false;
            dtypeWrapper.ForSBCSData = false;
            dtypeWrapper.NoCharSubType = true;
            dtypeWrapper.paramLength = 256;
            dtypeWrapper.paramPrecision = 0;
            dtypeWrapper.paramScale = 0;
            dtypeWrapper.paramUnit = null;
            dtypeWrapper.Type = "VARCHAR";
            this.ibmdB2DataTypeWidget1.IBMDB2DataTypeObject = dtypeWrapper;
            this.ibmdB2DataTypeWidget1.Name = "ibmdB2DataTypeWidget1";
            this.ibmdB2DataTypeWidget1.OS390 = false;
            this.ibmdB2DataTypeWidget1.Type = "";
            this.ibmdB2DataTypeWidget1.OnSQLTypeChanged += new System.EventHandler(this.ibmdB2DataTypeWidget1_OnSQLTypeChanged);
            this.ibmdB2DataTypeWidget1.OnDataTypeAttributesChanged += new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget.NotifyOfDtypeAttrChangedDelegate(this.ibmdB2DataTypeWidget1_OnDataTypeAttributesChanged);
            // 
            // DataSetTblLabel
            // 
            resources.ApplyResources(this.DataSetTblLabel, "DataSetTblLabel");
            this.DataSetTblLabel.Name = "DataSetTblLabel";
            // 
            // TblNameTextField
            // 
            resources.ApplyResources(this.TblNameTextField, "TblNameTextField");
            this.TblNameTextField.Name = "TblNameTextField";
            this.TblNameTextField.TextChanged += new System.EventHandler(this.TblNameTextField_TextChanged);
            // 
            // TargetNameLabel
            // 
            resources.ApplyResources(this.TargetNameLabel, "TargetNameLabel");
            this.TargetNameLabel.Name = "TargetNameLabel";
            // 
            // TargetNameTextField
            // 
            resources.ApplyResources(this.TargetNameTextField, "TargetNameTextField");
            this.TargetNameTextField.Name = "TargetNameTextField";
            this.TargetNameTextField.TextChanged += new System.EventHandler(this.TargetNameTextField_TextChanged);
            // 
            // SrcColLabel
            // 
            resources.ApplyResources(this.SrcColLabel, "SrcColLabel");
            this.SrcColLabel.Name = "SrcColLabel";
            // 
            // LineDivider
            // 
            resources.ApplyResources(this.LineDivider, "LineDivider");
            this.LineDivider.Name = "LineDivider";
            this.LineDivider.TabStop = false;
            // 
            // TblNameLabel
            // 
            resources.ApplyResources(this.TblNameLabel, "TblNameLabel");
            this.TblNameLabel.Name = "TblNameLabel";
            // 
            // SrcColTextField
            // 
            resources.ApplyResources(this.SrcColTextField, "SrcColTextField");
            this.SrcColTextField.Name = "SrcColTextField";
            this.SrcColTextField.TextChanged += new System.EventHandler(this.SrcColTextField_TextChanged);
            // 
            // SourceTableTextField
            // 
            resources.ApplyResources(this.SourceTableTextField, "SourceTableTextField");
            this.SourceTableTextField.Name = "SourceTableTextField";
            // Read-only for the user. Its TextChanged handler still runs whenever code sets its
            // text.
            this.SourceTableTextField.ReadOnly = true;
            this.SourceTableTextField.TextChanged += new System.EventHandler(this.SourceTableTextField_TextChanged);
            // 
            // imageList1
            // 
            resources.ApplyResources(this.imageList1, "imageList1");
            // The image list is attached to the tree in InitializeTheChildren. Index 0 is the root
            // node's icon.
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // HelpBtn
            // 
            resources.ApplyResources(this.HelpBtn, "HelpBtn");
            this.HelpBtn.Name = "HelpBtn";
            this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // CancelBtn
            // 
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // OkBtn
            // 
            resources.ApplyResources(this.OkBtn, "OkBtn");
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // ImportBtn
            // 
            resources.ApplyResources(this.ImportBtn, "ImportBtn");
            this.ImportBtn.Name = "ImportBtn";
            this.ImportBtn.Click += new System.EventHandler(this.ImportBtn_Click);
            // 
            // ImagePanelLabel
            // 
            resources.ApplyResources(this.ImagePanelLabel, "ImagePanelLabel");
            this.ImagePanelLabel.Name = "ImagePanelLabel";
            // 
            // ImagePanel
            // 
            resources.ApplyResources(this.ImagePanel, "ImagePanel");
            this.ImagePanel.Name = "ImagePanel";
            this.ImagePanel.TabStop = false;
            // 
            // DiscoverBtn
            // 
            resources.ApplyResources(this.DiscoverBtn, "DiscoverBtn");
            this.DiscoverBtn.Name = "DiscoverBtn";
            this.DiscoverBtn.Click += new System.EventHandler(this.DiscoverBtn_Click);
            // 
            // DB2VSTblMappingWidgetManager
            // 
            this.Controls.Add(this.DiscoverBtn);
            this.Controls.Add(this.ImportBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.HelpBtn);
            this.Controls.Add(this.DataTblMappingGroupBox);
            this.Controls.Add(this.ItemMoveDownButton);
            this.Controls.Add(this.ItemMoveUpButton);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.DataTblTree);
            this.Controls.Add(this.ImagePanelLabel);
            this.Controls.Add(this.ImagePanel);
            this.Name = "DB2VSTblMappingWidgetManager";
            // The form's own resources are applied after all child controls have been added.
            resources.ApplyResources(this, "$this");
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DB2VSTblMappingWidgetManager_Paint);
            // Layout is resumed in reverse order of suspension: group box first, then the form.
            this.DataTblMappingGroupBox.ResumeLayout(false);
            this.DataTblMappingGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImagePanel)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		///<summary>
		/// This is called anytime a new panel needs to be initialized
		/// from the masterModelDOM
		///</summary>
		protected override void InitializeTheMasterDomModel (  string xPath ){
          // Creates the two nodes that ToXML later fills. Null leaves them without a value until
          // then.
          CreateAndAppendNode("DA_SELECT_STMNT",null);
          CreateAndAppendNode("DA_NUM_RESULT_SETS",null);
		}


		///<summary>
		/// This is called one time when the dialog is first being constructed
		/// and not again. Subclasses do not have to implement, as NOOP is the
		/// default behavior
		///</summary>
		protected override void InitializeTheChildren (  IBMVSWidgetManager manager, string xPath ){
                // Runs once, so the table list is created only here. FromXML and
                // PopulateTheDataTblMapTreeControl need it to exist.
                m_listOfTables  = new ArrayList();			
			    DataTblTree.ImageList = imageList1;

                // The LostFocus handlers are attached in code rather than in the designer. They
                // commit the final text to the node remembered in m_prevFocusedNode.
                TblNameTextField.LostFocus +=new EventHandler(TblNameTextField_LostFocus);
                SrcColTextField.LostFocus +=new EventHandler(SrcColTextField_LostFocus);
                TargetNameTextField.LostFocus+=new EventHandler(TargetNameTextField_LostFocus);

		}

		/// <summary>
		/// Loads every visible label from CNLS by key. Each control's accessible name and
		/// description are set to the same string as its label, for screen readers.
		/// </summary>
		public override void NLSize(){
			DataTblMappingGroupBox.Text = CNLS.loadString("DATA_MAPPING_DETAIL");
			TblNameLabel.Text = CNLS.loadString("SRCMAP_TABLE_NAME");
			DataSetTblLabel.Text = CNLS.loadString("DATASETMAP_TABLE");
			AddButton.Text = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
			RemoveButton.Text = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");
			SrcColLabel.Text = CNLS.loadString("SOURCE_NAME");
			TargetNameLabel.Text = CNLS.loadString("TARGET_NAME");
			OkBtn.Text = CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
			ImportBtn.Text = CNLS.loadString("TABLE_IMPORTING");
			CancelBtn.Text = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
			HelpBtn.Text = CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");
			ImagePanelLabel.Text = CNLS.loadString("DATA_MAPPING_DESC");
            NullableCheckBox.Text = CNLS.loadString("NMP_DB2PARM_ISNULLABLE_FLD_LBL");


			AddButton.AccessibleName = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
			AddButton.AccessibleDescription = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
			HelpBtn.AccessibleName = CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");
			HelpBtn.AccessibleDescription = CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");
			OkBtn.AccessibleName = CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
			OkBtn.AccessibleDescription = CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
			CancelBtn.AccessibleName = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
			CancelBtn.AccessibleDescription = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
			ImportBtn.AccessibleName = CNLS.loadString("TABLE_IMPORTING");
			ImportBtn.AccessibleDescription = CNLS.loadString("TABLE_IMPORTING");
			RemoveButton.AccessibleName  = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");
			RemoveButton.AccessibleDescription  = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");

			TblNameTextField.AccessibleName = CNLS.loadString("DATASETMAP_TABLE");
			TblNameTextField.AccessibleDescription = CNLS.loadString("DATASETMAP_TABLE");
			SourceTableTextField.AccessibleName = CNLS.loadString("SRCMAP_TABLE_NAME");
			SourceTableTextField.AccessibleDescription = CNLS.loadString("SRCMAP_TABLE_NAME");		
			SrcColTextField.AccessibleName = CNLS.loadString("SOURCE_NAME");
			SrcColTextField.AccessibleDescription = CNLS.loadString("SOURCE_NAME");		       
			TargetNameTextField.AccessibleName  = CNLS.loadString("TARGET_NAME");
			TargetNameTextField.AccessibleDescription  = CNLS.loadString("TARGET_NAME");
            NullableCheckBox.AccessibleName = CNLS.loadString("NMP_DB2PARM_ISNULLABLE_FLD_LBL");
            NullableCheckBox.AccessibleDescription = CNLS.loadString("NMP_DB2PARM_ISNULLABLE_FLD_LBL");
			// The Discover button's accessible text is copied from its loaded label instead of
			// being loaded again.
			DiscoverBtn.Text = CNLS.loadString("DISCOVER");
			DiscoverBtn.AccessibleDescription = DiscoverBtn.Text;
			DiscoverBtn.AccessibleName = DiscoverBtn.Text;
		}

		/// <summary>
		/// The enable flag is applied only to stored procedure commands. For example, (false, true)
		/// disables Add, Remove, Import, the type widget and the Nullable box, makes the source
		/// column field read-only and shows Discover. For any other command the buttons keep their
		/// current state and only Discover is hidden.
		/// </summary>
		public void  EnableTheAddRemoveImportBtns ( bool  enable, bool isSPCommand ){

			if(isSPCommand){
				AddButton.Enabled = enable;
				RemoveButton.Enabled = enable;
				ImportBtn.Enabled = enable;
                ibmdB2DataTypeWidget1.Enabled = enable;
                NullableCheckBox.Enabled = enable;
				SrcColTextField.ReadOnly = !enable;				 
				IsCommandTypeSP = isSPCommand;
				DiscoverBtn.Visible = isSPCommand;

			}else{
				IsCommandTypeSP = isSPCommand;
				DiscoverBtn.Visible = false;
			}
		}
		
		/// <summary>
		/// Does nothing when no DOM is attached. Otherwise it stores the command type's enum name,
		/// such as "StoredProcedure", and the table count, for example "2" for two tables. Then
		/// each table object writes itself under the model node, which is looked up again for each
		/// table.
		/// </summary>
		public override void ToXML(){
			if(this.MasterModelDOM == null){
				return;
			}							
			XmlNode ModelNode;
			SetXmlNodeValueRelative("DA_SELECT_STMNT", Command.CommandType.ToString());
			SetXmlNodeValueRelative("DA_NUM_RESULT_SETS",this.ListOfDataMappingObjects.Count.ToString());		

			foreach(DataMapTableObject tblObj in this.ListOfDataMappingObjects){
				ModelNode = this.MasterModelDOM.SelectSingleNode(ModelDOMXpath);
				tblObj.ToXML(ModelNode);
			}		
		}

		/// <summary>
		/// The list is cleared first, so loading twice does not duplicate tables. Each DA_TABLE_MAP
		/// child, in document order, becomes a new table object. The object is added to the list
		/// before it reads its node. Rebuilding the tree at the end makes the display match the
		/// list.
		/// </summary>
		public  override void FromXML()
		{
			XmlNode ModelNode = this.MasterModelDOM.SelectSingleNode(    ModelDOMXpath );
			XmlNodeList ChildNodes = ModelNode.SelectNodes(    "DA_TABLE_MAP" );
			this.ListOfDataMappingObjects.Clear();
			foreach(  XmlNode node in ChildNodes ){
				DataMapTableObject o = new DataMapTableObject();
				this.ListOfDataMappingObjects.Add(o);
				o.FromXML(node);

			}		
			PopulateTheDataTblMapTreeControl();
		}


		/// <summary>
		/// Both checks return true unconditionally, so this panel never blocks leaving or
		/// cancelling.
		/// </summary>
		public override bool IsOkToExit()
		{
			return true;
		}
		public override bool IsOkToCancel()
		{
			return true;
		}
		

		/// <summary>
		/// The setter only swaps the list reference. The tree shows the new list only after
		/// PopulateTheDataTblMapTreeControl runs.
		/// </summary>
		public ArrayList ListOfDataMappingObjects 
		{
			get{return m_listOfTables;}
			set{m_listOfTables = value;    }
		}



		/// <summary>
		/// Rebuilds the whole tree from m_listOfTables with the handlers suppressed. The tree's own
		/// font becomes bold italic. The root, and any table or column node whose constructor left
		/// NodeFont unset, gets a regular copy of that font.
		/// </summary>
		public void PopulateTheDataTblMapTreeControl(){
			//clear the tree
			m_ignoreSelectedIndexChange = true;
			DataTblTree.Nodes.Clear();	
			Font f = new Font( DataTblTree.Font, FontStyle.Bold | FontStyle.Italic  );
			DataTblTree.Font = f;
			DataTblTreeNode root = new DataTblTreeNode(null, CNLS.loadString("MAPPING_TABLES"),this);
			root.NodeFont = new Font( DataTblTree.Font, FontStyle.Regular  );
			DataTblTree.Nodes.Add(root);
			root.ImageIndex = 0;
 
			m_root = root;
			DataMapTableObjectTreeNode tableNode = null;
			int tableLevelIndex = 0;
			// Each table node is labelled with TableName. Its column nodes are labelled with
			// TargetName and attached through the index that Nodes.Add returned for the table.
			for(int i=0; i<m_listOfTables.Count;i++)   { 		
			DataMapTableObject tbl = (DataMapTableObject) m_listOfTables[i];			
  				tableNode = new DataMapTableObjectTreeNode(tbl,tbl.TableName,this);
				if(tableNode.NodeFont == null)
				{
					tableNode.NodeFont = new Font( DataTblTree.Font, FontStyle.Regular  );
				}
				tableLevelIndex = root.Nodes.Add(tableNode);
				
				for(int j=0; j<tbl.ListOfColumns.Count;j++){
					DataMapColumnObject col = (DataMapColumnObject) tbl.ListOfColumns[j];
                    DataMapTableColumnTreeNode colNode = new DataMapTableColumnTreeNode(col, col.TargetName, this);
					if(colNode.NodeFont == null)
					{
						colNode.NodeFont = new Font( DataTblTree.Font, FontStyle.Regular  );
					}
					root.Nodes[tableLevelIndex].Nodes.Add(colNode);
				}
			}

			// Suppression ends before the root is expanded. When the root has children and is
			// collapsed, Toggle expands it and the method returns without calling DisplayData. In
			// every other case the root's data is displayed directly.
			m_ignoreSelectedIndexChange = false;
			if(root.Nodes.Count!=0){

				if(root.IsExpanded == false)
				{
					root.Toggle();
					return;
				}
			}
			root.DisplayData(ref m_currentColumnObject , ref m_currentTableObject);
		}

		/// <summary>
		/// Ignored while code is filling the tree. Otherwise it shows the newly selected node's
		/// details and updates the current column and table objects.
		/// </summary>
		private void DataTblTree_AfterSelect(object sender, TreeViewEventArgs e)
		{  
			if(m_ignoreSelectedIndexChange == true) {
				return;
			}
			DataTblTreeNode treeControl = (DataTblTreeNode) e.Node;			
			treeControl.DisplayData(ref m_currentColumnObject, ref m_currentTableObject);
			 
		}
		/// <summary>
		/// Does nothing without a selection. The node itself decides what removal means at its
		/// level.
		/// </summary>
		private void RemoveButton_Click(object sender, System.EventArgs e)
		{    
      
			if(DataTblTree.SelectedNode == null) {return;}
			DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;
			treeControl.RemoveTheNode();

			
		}

		/// <summary>
		/// Builds the name for a new table. For a stored procedure the command text is split into
		/// identifiers. With two or more parts, for example [S, P], the name is "P_RS"; with fewer
		/// parts it is null. Other command types always use "ResultSet". The selected node's
		/// AddTheNode then uses that name.
		/// </summary>
		private void AddButton_Click(object sender, System.EventArgs e)
		{       
      if(DataTblTree.SelectedNode == null) {return;}
			DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;      
      string tableName=null;
      if(Command.CommandType.Equals(CommandType.StoredProcedure)){
        ArrayList identifiers= db2vcmui.nongui.utilities.Utilities.ParseUserIdentifiers(Command.CommandText);            
        if(identifiers==null || identifiers.Count <2){
          tableName=null;
        }else{
          tableName=identifiers[1] as string;            
          tableName+="_RS";            
        }       
      }else{
        tableName="ResultSet";
      }			
			treeControl.AddTheNode(tableName, null);

			
		}

    /// <summary>
    /// Both move handlers do nothing without a selection. Otherwise they let the selected node move
    /// itself among its siblings.
    /// </summary>
    private void ItemMoveUpButton_Click(object sender, System.EventArgs e)
    {

      if(DataTblTree.SelectedNode == null) {return;}
      DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;
	    treeControl.MoveUp();
    }
    private void ItemMoveDownButton_Click(object sender, System.EventArgs e)
    {

      if(DataTblTree.SelectedNode == null) {return;}
      DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;
	    treeControl.MoveDown();
    }

	/// <summary>
	/// Shows or hides the Cancel, OK and Help buttons. Import and Discover are left as they are.
	/// </summary>
	public void SetCommandButtonsVisibility(bool visible){
		this.CancelBtn.Visible = visible;
		this.OkBtn.Visible = visible;
		this.CancelBtn.Visible = visible;
		this.HelpBtn.Visible = visible;
	}


        /// <summary>
        /// The panel does nothing itself on Cancel. It only notifies subscribers, and with none
        /// attached the click has no effect.
        /// </summary>
        private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			if(this.OnCancelClickEvent!= null){
				OnCancelClickEvent(this);
			}
		}

		/// <summary>
		/// Subscribers are notified first. The help viewer opens only when a help provider has been
		/// assigned to helpProvider1.
		/// </summary>
		private void HelpBtn_Click(object sender, System.EventArgs e)
		{
			if(this.OnHelpClickEvent!= null){
				OnHelpClickEvent(this);
			}
			if(helpProvider1 != null){
				Help.ShowHelp(this,helpProvider1.HelpNamespace,this.helpProvider1.GetHelpKeyword(this));
			}
		}
	

		/// <summary>
		/// Subscribers run before the discovery message, so the message appears after their OK
		/// handling.
		/// </summary>
		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			if(this.OnOkClickEvent != null){
				OnOkClickEvent(this);
			}
			if(m_discoveryHasBeenDone == true) {
				MessageBox.Show(CNLS.loadString("DISCOVERED_SP_DATA_MSG"), CNLS.loadString("DISCOVERED_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			
		}
		
		/// <summary>
		/// Linear search comparing FullName with case-sensitive string equality. It returns the
		/// entry already in the list, not the argument, so callers can reach that entry's UINode.
		/// </summary>
		private DataMapTableObject tableAlreadyInTheList(DataMapTableObject tblObject){
			foreach(DataMapTableObject tbl in m_listOfTables){
				if(tbl.FullName.Equals(tblObject.FullName))
				{
					return tbl;
				}
			}
			return null;
		}
		/// <summary>
		/// Subscribers are notified, then the modal import dialog opens with the analyzer and the
		/// connection XML. On Cancel the dialog is disposed and nothing changes. Otherwise the
		/// imported list is read before disposal and merged into the tree without clearing it.
		/// </summary>
		private void ImportBtn_Click(object sender, System.EventArgs e)
		{

		if(this.OnImportClickEvent != null){
			OnImportClickEvent(this);
		}

		IBMVSTblMappingImport import = new IBMVSTblMappingImport();
        import.SetSQLAnalyzer(SQLAnalyzer);
		import.Init(DataConnectionXML);		
		import.ShowDialog(this);
		if(import.DialogResult == DialogResult.Cancel) {import.Dispose(); return;}

		ArrayList list = import.ListOfImportedTables;
		import.Dispose();
		PopulateTheTreeWithDiscoveredColumns(list);			

		}

		/// <summary>
		/// Merges without clearing the tree first.
		/// </summary>
		public void PopulateTheTreeWithDiscoveredColumns(ArrayList list){
			PopulateTheTreeWithDiscoveredColumns(list,false);
		}

		/// <summary>
		/// Walks from the given node up to the root, clearing the children of each node on the way,
		/// and then the root's. It also empties m_listOfTables. From a column node this clears the
		/// column's, its table's and then the root's children. It returns the root, which becomes
		/// the parent for the rebuilt tables.
		/// </summary>
		private TreeNode clearTheTopRoot(DataTblTreeNode node){
			TreeNode topRoot = node;
			for(;(topRoot.Parent != null);topRoot = topRoot.Parent){
				topRoot.Nodes.Clear();
			}
			topRoot.Nodes.Clear();
			m_listOfTables.Clear();
			return topRoot;
		}



         /// <summary>
         /// A node must be selected, because its table mapping object is read first. With wipeOut,
         /// or when the selection has no table object, columns are grouped under tables below
         /// SelNode. Otherwise every column is appended to the selected table. Suppression covers
         /// all tree changes and is lifted on both exit paths.
         /// </summary>
         public void PopulateTheTreeWithDiscoveredColumns(ArrayList list, bool wipeOut)
        {
            DataTblTreeNode selNode = (DataTblTreeNode)DataTblTree.SelectedNode;
            m_ignoreSelectedIndexChange = true;
            DataTblTreeNode SelNode = selNode;
            DataMapTableObject selTable = SelNode.GetTheTableMappingObject();
            if (wipeOut == true)
            {
                SelNode = clearTheTopRoot(SelNode) as DataTblTreeNode;
                selTable = null;
            }

            if (selTable == null)
            {// populate with the entire list
                // Each column's parent table is matched by FullName against the listed tables. On
                // a match, the column is cloned into that table's node unless the node already
                // holds it. With no match, the parent table is cloned, added under SelNode,
                // labelled with its TableName and given a clone of the column. For example,
                // columns A and B of T1 and C of T2 give T1 holding A and B, then T2 holding C,
                // when T1 is listed after its first column.
                foreach (DataMapColumnObject col in list)
                {
                    DataMapTableObject tbl =
                        col.ParentTable;

                    // attempt to find the collapsible table/node
                    tbl = tableAlreadyInTheList(tbl);
                    DataTblTreeNode treeTbl = null;
                    if (tbl != null)
                    {
                        treeTbl = (DataTblTreeNode)tbl.UINode;
                        if (treeTbl.IsColAlreadyInTheList(col) == false)
                        {
                            treeTbl.AddTheNode(col.Clone(tbl));
                        }
                    }
                    else
                    {
                        tbl = col.ParentTable;
                        tbl = (DataMapTableObject)tbl.Clone(null);
                        treeTbl = SelNode.AddTheNode(tbl);
                        treeTbl.Text = tbl.TableName;
                        treeTbl.AddTheNode(col.Clone(treeTbl.Object));
                    }
                }

                // The details pane is refreshed for whatever node is selected after the merge, if
                // any.
                DataTblTreeNode treeControl = (DataTblTreeNode)DataTblTree.SelectedNode;

                if (DataTblTree.SelectedNode != null)
                {
                    treeControl.DisplayData(ref m_currentColumnObject, ref m_currentTableObject);
                }

                m_ignoreSelectedIndexChange = false;
                return;
            }

            // append to the selected one
            for (int i = 0; i < list.Count; i++)
            {
                // Columns the selected node already holds are skipped. Every other column is
                // cloned with the selected table as its parent before it is added.
                DataMapColumnObject col = (DataMapColumnObject)list[i];
                if (SelNode.IsColAlreadyInTheList(col) == false)
                {
                    col = (DataMapColumnObject)col.Clone(selTable);
                    SelNode.AddTheNode(col);
                }
            }

            m_ignoreSelectedIndexChange = false;
            
            // Expands the selected node when it now has children. Suppression has already ended,
            // so any events this triggers run normally.
            if (SelNode.Nodes.Count != 0)
            {

                if (SelNode.IsExpanded == false)
                {
                    SelNode.Toggle();
                }
            }

            DataTblTreeNode treeControl2 = (DataTblTreeNode)DataTblTree.SelectedNode;

            if (DataTblTree.SelectedNode != null)
            {
                treeControl2.DisplayData(ref m_currentColumnObject, ref m_currentTableObject);
            }
        }

		/// <summary>
		/// Renames the selected node's table on every keystroke and remembers that node for the
		/// LostFocus handler. It does nothing while code is filling the fields.
		/// </summary>
		private void TblNameTextField_TextChanged(object sender, System.EventArgs e)
		{
			if(m_ignoreSelectedIndexChange == true) {return;}
					
			DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;     
			m_prevFocusedNode = treeControl;


			if(treeControl != null)
				treeControl.UpdateTheTableName(TblNameTextField.Text);
		}

		/// <summary>
		/// Applies the field's final text to the remembered node. Handlers are suppressed
		/// meanwhile, so changes this update causes are not written back.
		/// </summary>
		private void TblNameTextField_LostFocus(object sender, System.EventArgs e)
		{
			m_ignoreSelectedIndexChange = true;
			if(m_prevFocusedNode != null)
				m_prevFocusedNode.UpdateTheTableName(TblNameTextField.Text);
			m_ignoreSelectedIndexChange = false;

		}

		/// <summary>
		/// Pushes each keystroke into the selected node's source column and remembers the node.
		/// Suppressed while code fills the fields.
		/// </summary>
		private void SrcColTextField_TextChanged(object sender, System.EventArgs e)
		{
			if(m_ignoreSelectedIndexChange == true) {return;}
					
			DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;	
			m_prevFocusedNode = treeControl;
      if(treeControl!=null)
        treeControl.UpdateTheSourceColumn(SrcColTextField.Text);


		}

		/// <summary>
		/// Commits the final source column text to the remembered node, with the handlers
		/// suppressed meanwhile.
		/// </summary>
		private void SrcColTextField_LostFocus(object sender, System.EventArgs e)
		{
			m_ignoreSelectedIndexChange = true;
			if(m_prevFocusedNode != null)
				m_prevFocusedNode.UpdateTheSourceColumn(SrcColTextField.Text);
			m_ignoreSelectedIndexChange = false;
		}

		/// <summary>
		/// Sets and then clears the suppression flag, so it always ends false and updates no node.
		/// Target name edits are applied keystroke by keystroke in the TextChanged handler.
		/// </summary>
		private void TargetNameTextField_LostFocus(object sender, System.EventArgs e)
		{
			m_ignoreSelectedIndexChange = true;
			m_ignoreSelectedIndexChange = false;
		}

		/// <summary>
		/// For a column node, both TargetName and Name take the typed text. Typing "CUST_ID" sets
		/// both to "CUST_ID". The node's label is updated for any node type, including table and
		/// root nodes.
		/// </summary>
		private void TargetNameTextField_TextChanged(object sender, System.EventArgs e)
		{
			if(m_ignoreSelectedIndexChange == true) {return;}
					
			DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;	
			m_prevFocusedNode = treeControl;
			if(treeControl == null) {return;}
      
      DataMapColumnObject col = treeControl.Object as DataMapColumnObject;
      if(col!=null){
        col.TargetName = TargetNameTextField.Text;
        col.Name       = col.TargetName; 
      }
          
      treeControl.Text = TargetNameTextField.Text;
    
		}

		/// <summary>
		/// This handler has no suppression check, so text set by code during display is also pushed
		/// into the selected node's source table name. The field is read-only, so only code changes
		/// it.
		/// </summary>
		private void SourceTableTextField_TextChanged(object sender, System.EventArgs e)
		{
			DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;	
			m_prevFocusedNode = treeControl;
			if(treeControl == null) {return;}
			treeControl.UpdateTheSourceTblName(SourceTableTextField.Text);
		}

		/// <summary>
		/// Rejects a null label (an edit ended with no change), a blank label, or a name that
		/// UpdateTheName refuses. In each of these cases CancelEdit makes the tree keep the old
		/// label.
		/// </summary>
		private void DataTblTree_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{		
			DataTblTreeNode treeControl = (DataTblTreeNode) e.Node;
			if(e.Label == null || e.Label.Trim().Length == 0 || treeControl.UpdateTheName(e.Label) == false){
				e.CancelEdit = true;
			}
		}

		/// <summary>
		/// Copies the widget's DB type object onto the selected column. Table and root nodes are
		/// left untouched, as are updates made while code is filling the fields.
		/// </summary>
		private void ibmdB2DataTypeWidget1_OnSQLTypeChanged(object sender, System.EventArgs e)
		{			
			if(m_ignoreSelectedIndexChange == true) {return;}
					
			DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;	
			if(treeControl == null) {return;}
		
			DataMapColumnObject o = treeControl.Object as DataMapColumnObject;
			if(o != null){				
				o.DType = ibmdB2DataTypeWidget1.IBMDB2DataTypeDBTypeObject;				
			}
			
		}

		/// <summary>
		/// Stores the changed type on the selected column. It returns null on every path, including
		/// when suppressed or when nothing is selected.
		/// </summary>
		private IBMDB2DataType ibmdB2DataTypeWidget1_OnDataTypeAttributesChanged(object sender, IBMDB2DataType dtype)
		{
			if(m_ignoreSelectedIndexChange == true) {return null;}
					
			DataTblTreeNode treeControl = (DataTblTreeNode) DataTblTree.SelectedNode;	
			if(treeControl == null) {return null;}
			DataMapColumnObject o = treeControl.Object as DataMapColumnObject;
			if(o != null){				
				o.DType = dtype;				
			}		
			return null;
		}

		/// <summary>
		/// Mirrors the check box onto the selected column's Nullable flag. Ignored for table and
		/// root nodes and while code is filling the fields.
		/// </summary>
		private void NullableCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
            if (m_ignoreSelectedIndexChange == true) { return; }

            DataTblTreeNode treeControl = (DataTblTreeNode)DataTblTree.SelectedNode;
            if (treeControl == null) { return; }
            DataMapColumnObject o = treeControl.Object as DataMapColumnObject;
            if (o != null)
            {
                o.Nullable = NullableCheckBox.Checked;
            }


		}

		/// <summary>
		/// The flag is set before discovery runs, so the OK message appears even when discovery is
		/// cancelled or fails. A successful result clears the whole tree and rebuilds it from the
		/// discovered columns.
		/// </summary>
		private void DiscoverBtn_Click(object sender, System.EventArgs e){

			m_discoveryHasBeenDone = true;
			SPDiscovery = DoTheDiscovery();			
			if(SPDiscovery == null){return;}			
			PopulateTheTreeWithDiscoveredColumns(SPDiscovery,true);

    }

		/// <summary>
		/// Splits the command's parameters into IN or INOUT parameters and all others, each kept in
		/// a SortedList keyed by name. A duplicate name makes SortedList.Add throw
		/// ArgumentException. An input's value starts from its default, and a default of "NULL" in
		/// any case, with surrounding spaces, becomes null.
		/// </summary>
		public static ArrayList SpParameterSetUp(DB2Command cmd, bool processSpParams, IWin32Window parentUI)
		{
			ArrayList paramList = DB2SchemaConnComboBox.CovertDB2CMDParamsToDB2SPParamsArray(cmd);
			SortedList inParams = new SortedList();
			SortedList outParams = new SortedList();
			foreach(IBMDB2Param param in paramList){
				if(param.ParamXMLMode.Equals(DB2Param.NMP_PARAM_MODE_IN) || param.ParamXMLMode.Equals(DB2Param.NMP_PARAM_MODE_IN_OUT)){
					param.paramValue = param.DefaultValue;
					if(param.paramValue != null && param.paramValue.Trim().ToUpperInvariant().Equals("NULL")){
						param.paramValue = null;
					}
					inParams.Add(param.paramName, param);
				}else{
					outParams.Add(param.paramName, param);
				}
			}

			// With no inputs, every output becomes a DB2Parameter valued DBNull at its 1-based
			// order position minus one. The list is returned without a dialog, even when
			// processSpParams is false.
			if(inParams.Count == 0){
				foreach(string key in outParams.Keys){
					DB2Param outParam = (DB2Param) outParams[key];
					DB2Parameter dbParam = DB2SchemaConnComboBox.ConvertVSDB2ParamToDB2Parameter(outParam);
					dbParam.Value = DBNull.Value;
					paramList[outParam.paramOrderPosition - 1] = dbParam;
				}
				return paramList;
			}

			if(!processSpParams){
				return null;
			}

			// The dialog collects input values and is titled with the parsed procedure name. Any
			// result but OK stops the setup with null.
			ParamValueInputDialog dialog = new ParamValueInputDialog(inParams);
			dialog.ProcedureNameTitle = db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(cmd.CommandText);
			DialogResult result = dialog.ShowDialog(parentUI);
			if(result != DialogResult.OK){
				return null;
			}

			// Each input's DB2Parameter takes the entered value, or DBNull when none was given.
			// Outputs get DBNull. For IN a at position 1 and OUT b at position 2, element 0 holds
			// a with its value and element 1 holds b.
			foreach(string key in inParams.Keys){
				DB2Param inParam = (DB2Param) inParams[key];
				DB2Parameter dbParam = DB2SchemaConnComboBox.ConvertVSDB2ParamToDB2Parameter(inParam);
				if(inParam.Db2ValueObject == null){
					dbParam.Value = DBNull.Value;
				}else{
					dbParam.Value = inParam.Db2ValueObject;
				}
				paramList[inParam.paramOrderPosition - 1] = dbParam;
			}

			foreach(string key in outParams.Keys){
				DB2Param outParam = (DB2Param) outParams[key];
				DB2Parameter dbParam = DB2SchemaConnComboBox.ConvertVSDB2ParamToDB2Parameter(outParam);
				dbParam.Value = DBNull.Value;
				paramList[outParam.paramOrderPosition - 1] = dbParam;
			}
			return paramList;
		}

		/// <summary>
		/// Runs discovery for this panel's command, asks for parameter values and owns the dialogs.
		/// </summary>
		public ArrayList DoTheDiscovery()
		{
			return DiscoverTheSpShape(Command, true, this, SQLAnalyzer);
		}

		/// <summary>
		/// Returns null for a missing or blank command, an unparsable command text, a cancelled
		/// parameter setup or a failed run. The procedure name is the second parsed identifier. The
		/// schema is the first identifier when there are exactly two; otherwise it is the
		/// connection's default owner. Either one passes through the same parse and format chain.
		/// </summary>
		public static ArrayList DiscoverTheSpShape(DB2Command cmd, bool processSpParams, IWin32Window parentUI, DB2SQLParserAnalyzer sqlAnalyzer)
		{
			if(cmd == null || cmd.CommandText == null || cmd.CommandText.Trim().Length == 0){
				return null;
			}

			string procName = null;
			ArrayList identifiers = db2vcmui.nongui.utilities.Utilities.ParseUserIdentifiers(cmd.CommandText);
			if(identifiers == null || identifiers.Count < 2){
				procName = null;
			}else{
				procName = identifiers[1] as string;
			}

			string commandText = cmd.CommandText;
			ArrayList parts = db2vcmui.nongui.utilities.Utilities.ParseUserIdentifiers(commandText);
			if(parts == null){
				return null;
			}

			string schemaName;
			if(parts.Count == 2){
				schemaName = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(
					db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(
					db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier((string) parts[0])));
			}else{
				schemaName = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(
					db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(
					db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(sqlAnalyzer.ModelConnObject.DefaultOwner)));
			}

			ArrayList paramList = SpParameterSetUp(cmd, processSpParams, parentUI);
			if(paramList == null){
				return null;
			}

			// A wait cursor is shown while the procedure runs and is restored on both the failure
			// and the success path.
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			string error;
			ArrayList results = ExecuteSP(commandText, paramList, out error, sqlAnalyzer);
			if(results == null || (error != null && error.Trim().Length != 0)){
				Cursor.Current = oldCursor;
				MessageBox.Show(error, CNLS.loadString("DB2_GENERAL_ERROR"));
				return null;
			}

			// Tables named "INPUT" are skipped and do not count. The others become PROC_RS1,
			// PROC_RS2 and so on, with source names "Table", "Table1", "Table2". With a null
			// procedure name the prefix is just "_RS". Only the first DataSet in the results is
			// read.
			ArrayList columns = new ArrayList();
			string sourceTableName = "Table";
			string tablePrefix = procName + "_RS";
			int tableCount = 0;
			foreach(DataTable table in ((DataSet) results[0]).Tables){
				if(table.TableName.Equals("INPUT")){
					continue;
				}
				DataMapTableObject tblObj = new DataMapTableObject();
				tblObj.TableName = tablePrefix + (tableCount + 1);
				tblObj.SchemaName = schemaName;
				if(tableCount > 0){
					sourceTableName = "Table" + tableCount;
				}
				tableCount++;
				tblObj.SourceTableName = sourceTableName;

				// The column's .NET type name, such as "System.Int32", is passed to
				// DotNetClassFactory, and the first entry of the sorted result becomes the DB2
				// type. Nullable follows AllowDBNull. The source name is the formatted column
				// name, while the target name and Name keep it unchanged. Columns go both into
				// their table and into one flat list, which the caller regroups by ParentTable.
				foreach(DataColumn column in table.Columns){
					string typeName = column.DataType.ToString();
					string columnName = column.ColumnName;
					DataMapColumnObject col = new DataMapColumnObject();
					col.Name = columnName;
					col.ParentTable = tblObj;
					SortedList types = IBMDB2DataType.DotNetClassFactory(typeName);
					col.DType = (IBMDB2DataType) types.GetByIndex(0);
					col.Nullable = column.AllowDBNull;
					col.SourceName = db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(columnName);
					col.TargetName = columnName;
					tblObj.ListOfColumns.Add(col);
					columns.Add(col);
				}
			}

			Cursor.Current = oldCursor;
			return columns;
		}

		/// <summary>
		/// The procName argument receives the full command text from DiscoverTheSpShape. The
		/// runtime settings carry the parameter list and DbCommitRollback.Rollback. The task runs
		/// synchronously with grid display off. Null is returned when no task is created, in which
		/// case error stays null, or when the run yields no results or a non-blank error.
		/// </summary>
		public static ArrayList ExecuteSP(string procName, ArrayList dbParamList, out string error, DB2SQLParserAnalyzer sqlAnalyzer)
		{
			error = null;
			RuntimeSettingsRoutine settings = new RuntimeSettingsRoutine(null, null, dbParamList, DbCommitRollback.Rollback);
			TaskManager taskManager = TaskManager.createTaskManager();
			TaskServerDataAccess dataAccess = new TaskServerDataAccess();
			TaskExecuteRoutine task = dataAccess.createTaskExecuteRoutine(procName, db2vcxml.ObjectType.SP, settings, null, taskManager, sqlAnalyzer.ModelConnObject);
			if(task == null){
				return null;
			}
			task.DisplayGrid = false;
			ArrayList results = task.RunSync(out error);
			if(results == null || (error != null && error.Trim().Length != 0)){
				return null;
			}
			return results;
		}

    /// <summary>
    /// Height fixes are reapplied to six of the buttons on every paint of the panel.
    /// </summary>
    private void DB2VSTblMappingWidgetManager_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
        db2vcxml.UserSettingsUtil.fixControlHeight(e, this.AddButton);
        db2vcxml.UserSettingsUtil.fixControlHeight(e, this.RemoveButton);
        db2vcxml.UserSettingsUtil.fixControlHeight(e, this.OkBtn);
        db2vcxml.UserSettingsUtil.fixControlHeight(e, this.DiscoverBtn);
        db2vcxml.UserSettingsUtil.fixControlHeight(e, this.HelpBtn);
        db2vcxml.UserSettingsUtil.fixControlHeight(e, this.ImportBtn);
    }
	}
}
