using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1FlexGrid;
using IBM.Data.Tools;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.GUI;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.GUI.Designers.Function
{
	public class ReturnTypeWidget : IBMVSWidgetManager
	{
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		public System.Windows.Forms.Label LabelParameterGrid;
		public System.Windows.Forms.Label labelParamProperties;
		public IBM.Data.Tools.Widgets.ReturnTypeGridWidget returnTypeGridWidget1;
		public IBM.Data.Tools.Widgets.ColumnPropertiesWidget columnPropertiesWidget1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		DataConn dc;

		/// <summary>
		/// Event Manegement for modifying the signature
		/// </summary>
		public event ReturnTypeWidgettEventHandler OnParamChange;
        public delegate void ReturnTypeWidgettEventHandler(object sender, EventArgs args);

		public ReturnTypeWidget()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.columnPropertiesWidget1 = new IBM.Data.Tools.Widgets.ColumnPropertiesWidget();
			this.LabelParameterGrid = new System.Windows.Forms.Label();
			this.labelParamProperties = new System.Windows.Forms.Label();
			this.returnTypeGridWidget1 = new IBM.Data.Tools.Widgets.ReturnTypeGridWidget();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 350F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.columnPropertiesWidget1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.LabelParameterGrid, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelParamProperties, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.returnTypeGridWidget1, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(501, 270);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// columnPropertiesWidget1
			// 
			this.columnPropertiesWidget1.CodeGenerator = null;
			this.columnPropertiesWidget1.CollapseExpandButton = null;
			this.columnPropertiesWidget1.DataConnectionXML = null;
			this.columnPropertiesWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.columnPropertiesWidget1.ExpandInitially = false;
			this.columnPropertiesWidget1.IncludeConnectionXML = true;
			this.columnPropertiesWidget1.Location = new System.Drawing.Point(353, 30);
			this.columnPropertiesWidget1.MasterModelDOM = null;
			this.columnPropertiesWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
			this.columnPropertiesWidget1.ModelDOMXpath = null;
			this.columnPropertiesWidget1.Name = "columnPropertiesWidget1";
			this.columnPropertiesWidget1.OriginalMasterModelDOM = null;
			this.columnPropertiesWidget1.Sectionlize = true;
			this.columnPropertiesWidget1.Size = new System.Drawing.Size(145, 237);
			this.columnPropertiesWidget1.TabIndex = 1;
			this.columnPropertiesWidget1.UIManager = null;
			this.columnPropertiesWidget1.Value = null;
			this.columnPropertiesWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			// 
			// LabelParameterGrid
			// 
			this.LabelParameterGrid.AutoSize = true;
			this.LabelParameterGrid.Location = new System.Drawing.Point(3, 0);
			this.LabelParameterGrid.Name = "LabelParameterGrid";
			this.LabelParameterGrid.Size = new System.Drawing.Size(35, 13);
			this.LabelParameterGrid.TabIndex = 2;
			this.LabelParameterGrid.Text = "label1";
			// 
			// labelParamProperties
			// 
			this.labelParamProperties.AutoSize = true;
			this.labelParamProperties.Location = new System.Drawing.Point(353, 0);
			this.labelParamProperties.Name = "labelParamProperties";
			this.labelParamProperties.Size = new System.Drawing.Size(35, 13);
			this.labelParamProperties.TabIndex = 3;
			this.labelParamProperties.Text = "label1";
			// 
			// returnTypeGridWidget1
			// 
			this.returnTypeGridWidget1.AutoSize = true;
			this.returnTypeGridWidget1.CodeGenerator = null;
			this.returnTypeGridWidget1.CollapseExpandButton = null;
			this.returnTypeGridWidget1.DataConnectionXML = null;
			this.returnTypeGridWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.returnTypeGridWidget1.ExpandInitially = false;
			this.returnTypeGridWidget1.IncludeConnectionXML = true;
			this.returnTypeGridWidget1.Location = new System.Drawing.Point(3, 30);
			this.returnTypeGridWidget1.MasterModelDOM = null;
			this.returnTypeGridWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
			this.returnTypeGridWidget1.ModelDOMXpath = null;
			this.returnTypeGridWidget1.Name = "returnTypeGridWidget1";
			this.returnTypeGridWidget1.OriginalMasterModelDOM = null;
			this.returnTypeGridWidget1.Sectionlize = true;
			this.returnTypeGridWidget1.Size = new System.Drawing.Size(344, 237);
			this.returnTypeGridWidget1.SkipEnterCell_And_AfterRowColChange = false;
			this.returnTypeGridWidget1.TabIndex = 0;
			this.returnTypeGridWidget1.UIManager = null;
			this.returnTypeGridWidget1.Value = null;
			this.returnTypeGridWidget1.XMLManagerRootTagName = "TABLE_COLUMNS_WIDGET";
			// 
			// ReturnTypeWidget
			// 
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ReturnTypeWidget";
			this.Size = new System.Drawing.Size(501, 270);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <param name="manager"></param>
		///<param name="xPath"></param>
		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			try
			{
				this.returnTypeGridWidget1.Initialize(this, null);
				this.columnPropertiesWidget1.Initialize(this, null);
				this.returnTypeGridWidget1.RegisterPropertyControl(this.columnPropertiesWidget1);
				DataTable dt = this.returnTypeGridWidget1.DefineGridColumns();
				this.returnTypeGridWidget1.SetGridColumnsDefinition(dt);
				this.returnTypeGridWidget1.OnImportHandler += new ColumnsGridWidget.ImportEventHandler(this.OnImportMethod);
				this.returnTypeGridWidget1.ModifySignatureEvent += new ReturnTypeGridWidget.ReturnTypeGridWidgetEventHandler(this.signatureModifier);				
				IBMVSDesignerView dwndr = this.UIManager as IBMVSDesignerView;
				StoredProcedure sp = new StoredProcedure();
				IBM.Data.Tools.BravoZa.Function udf = new IBM.Data.Tools.BravoZa.Function();
				if (dwndr.ParentDesigner.InputObject.GetType().Equals(sp.GetType()))
				{
					sp = dwndr.ParentDesigner.InputObject as StoredProcedure;
					if (sp != null)
					{
						dc = sp.Parent as DataConn;
					}
				}
				else if (dwndr.ParentDesigner.InputObject.GetType().Equals(udf.GetType()))
				{
					udf = dwndr.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Function;
					if (sp != null)
					{
						dc = udf.Parent as DataConn;
					}
				}
			}
			catch(Exception _) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FunctionDesigner).TraceError, _.StackTrace);
				VsaiDB2Trace.FncData(344, 1, _.StackTrace);	
			}
		}

		private void signatureModifier(Object sender, System.EventArgs args)
		{
			if(this.OnParamChange != null)
				this.OnParamChange(sender, args);
		}
		public override void NLSize()
		{		
			this.LabelParameterGrid.Text = CNLS.loadString("SP_PARAMETERS_SECTION_TITLE");
			this.labelParamProperties.Text = CNLS.loadString("SP_PARAM_PROPERTIES");
		}
		public override void Accesselize()
		{
			this.returnTypeGridWidget1.Accesselize();
			this.returnTypeGridWidget1.AccessibleName = this.LabelParameterGrid.Text;
			this.returnTypeGridWidget1.AccessibleDescription = this.LabelParameterGrid.Text;
			this.columnPropertiesWidget1.ColumnProperty.AccessibleName = this.labelParamProperties.Text;
			this.columnPropertiesWidget1.ColumnProperty.AccessibleDescription = this.labelParamProperties.Text;
		}

		public void OnImportMethod(object sender, System.EventArgs e)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FunctionDesigner).TraceInfo);
				VsaiDB2Trace.FncEntry(343);

				ColumnsGridWidget gridWidget = sender as ColumnsGridWidget;
				if(gridWidget == null) 
					return;

				StoredProcedure sp = new StoredProcedure();
				IBM.Data.Tools.BravoZa.Function udf = new IBM.Data.Tools.BravoZa.Function();
				IBMVSDesignerView dView = this.UIManager as IBMVSDesignerView;
				if(dView.ParentDesigner.InputObject.GetType().Equals(sp.GetType()))
				{
					sp = dView.ParentDesigner.InputObject as StoredProcedure;
					if(sp == null)
						return;
				}
				else if(dView.ParentDesigner.InputObject.GetType().Equals(udf.GetType()))
				{
					udf = dView.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Function;
					if(udf == null)
						return;
				}

				if (dc == null) 
					return;
				using (IBMVSTblMappingImport IC_Dialog = new IBMVSTblMappingImport())
				{
					IC_Dialog.VsConnInst = dc.VsConnInst;
					IC_Dialog.SetSQLAnalyzer(gridWidget.m_db2ParserAnalyzer);
					IC_Dialog.Init(gridWidget.DataConnectionXML,  CNLS.loadString("IMPORT"), udf.SchemaName);
					IC_Dialog.ShowDialog();
					if(IC_Dialog.DialogResult == DialogResult.Cancel)
						return;
					ArrayList al = IC_Dialog.ListOfImportedTables;
					this.returnTypeGridWidget1.PopulateTheSPParamListWithImportedCols(al);
				}
			}
			catch(Exception _) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FunctionDesigner).TraceError, _.StackTrace);
				VsaiDB2Trace.FncData(343, 1, _.StackTrace);	
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FunctionDesigner).TraceInfo);
		}

	}
}
