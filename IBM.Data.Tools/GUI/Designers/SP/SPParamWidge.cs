/*
 * Lays out a two-column panel for editing stored procedure or function parameters, with a
 * parameter grid on the left and a property panel on the right. InitializeTheChildren links the
 * two widgets, builds the grid's columns and hooks its import and signature-change events. It also
 * takes the data connection from the designer's input object. FromObject fills the grid from a
 * procedure's parameter list, and ToObject writes the grid rows back into that list.
 * OnImportMethod needs the connection saved during initialization and returns early without it.
 * Signature changes reported by the grid are passed on through OnParamChange.
 */
using System;
using System.Collections;
using System.Data; 
using System.Data.Sql;
using System.Drawing;
using System.Windows.Forms;
using EnvDTE;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.db2vcmui.gui;
using Document = EnvDTE.Document;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.GUI.Designers.SP
{
	public class SPParamWidge : IBMVSWidgetManager
	{
		private TableLayoutPanel tableLayoutPanel1;
		public Label LabelParameterGrid;
		public Label labelParamProperties;
		public SPParamGridWidget spParamGridWidget1;
		public ColumnPropertiesWidget columnPropertiesWidget1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Raised whenever the grid fires ModifySignatureEvent; subscribers receive the grid's
		/// sender and arguments unchanged, not this control.
		/// </summary>
		public event SPParamWidgetEventHandler OnParamChange;
		/// <summary>
		/// Connection that owns the edited object, set in InitializeTheChildren; OnImportMethod
		/// returns without doing anything while it is null.
		/// </summary>
		private DataConn dc;

		public delegate void SPParamWidgetEventHandler(object sender, EventArgs args);

		public SPParamWidge()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Column 0 has a fixed width of 350 and holds the grid; column 1 holds the property panel.
		/// Row 0 is a fixed 27-pixel strip for the two labels, whose placeholder text is replaced
		/// in NLSize.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.columnPropertiesWidget1 = new IBM.Data.Tools.Widgets.ColumnPropertiesWidget();
			this.LabelParameterGrid = new System.Windows.Forms.Label();
			this.labelParamProperties = new System.Windows.Forms.Label();
			this.spParamGridWidget1 = new IBM.Data.Tools.Widgets.SPParamGridWidget();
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
			this.tableLayoutPanel1.Controls.Add(this.spParamGridWidget1, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(501, 270);
			this.tableLayoutPanel1.TabIndex = 0;
			this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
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
			this.columnPropertiesWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.columnPropertiesWidget1.ModelDOMXpath = null;
			this.columnPropertiesWidget1.Name = "columnPropertiesWidget1";
			this.columnPropertiesWidget1.OriginalMasterModelDOM = null;
			this.columnPropertiesWidget1.Sectionlize = true;
			this.columnPropertiesWidget1.Size = new System.Drawing.Size(145, 237);
			this.columnPropertiesWidget1.TabIndex = 1;
			this.columnPropertiesWidget1.UIManager = null;
			this.columnPropertiesWidget1.Value = null;
			this.columnPropertiesWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			this.columnPropertiesWidget1.Load += new System.EventHandler(this.columnPropertiesWidget1_Load);
			// 
			// LabelParameterGrid
			// 
			this.LabelParameterGrid.AutoSize = true;
			this.LabelParameterGrid.Location = new System.Drawing.Point(3, 0);
			this.LabelParameterGrid.Name = "LabelParameterGrid";
			this.LabelParameterGrid.Size = new System.Drawing.Size(31, 13);
			this.LabelParameterGrid.TabIndex = 2;
			this.LabelParameterGrid.Text = "label1";
			// 
			// labelParamProperties
			// 
			this.labelParamProperties.AutoSize = true;
			this.labelParamProperties.Location = new System.Drawing.Point(353, 0);
			this.labelParamProperties.Name = "labelParamProperties";
			this.labelParamProperties.Size = new System.Drawing.Size(31, 13);
			this.labelParamProperties.TabIndex = 3;
			this.labelParamProperties.Text = "label1";
			// 
			// spParamGridWidget1
			// 
			this.spParamGridWidget1.AutoSize = true;
			this.spParamGridWidget1.CodeGenerator = null;
			this.spParamGridWidget1.CollapseExpandButton = null;
			this.spParamGridWidget1.DataConnectionXML = null;
			this.spParamGridWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.spParamGridWidget1.ExpandInitially = false;
			this.spParamGridWidget1.IncludeConnectionXML = true;
			this.spParamGridWidget1.Location = new System.Drawing.Point(3, 30);
			this.spParamGridWidget1.MasterModelDOM = null;
			this.spParamGridWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.spParamGridWidget1.ModelDOMXpath = null;
			this.spParamGridWidget1.Name = "spParamGridWidget1";
			this.spParamGridWidget1.OriginalMasterModelDOM = null;
			this.spParamGridWidget1.Sectionlize = true;
			this.spParamGridWidget1.Size = new System.Drawing.Size(344, 237);
			this.spParamGridWidget1.SkipEnterCell_And_AfterRowColChange = false;
			this.spParamGridWidget1.TabIndex = 0;
			this.spParamGridWidget1.UIManager = null;
			this.spParamGridWidget1.Value = null;
			this.spParamGridWidget1.XMLManagerRootTagName = "TABLE_COLUMNS_WIDGET";
			this.spParamGridWidget1.Load += new System.EventHandler(this.spParamGridWidget1_Load);
			// 
			// SPParamWidge
			// 
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "SPParamWidge";
			this.Size = new System.Drawing.Size(501, 270);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			try
			{
				this.spParamGridWidget1.Initialize(this, null);
				this.columnPropertiesWidget1.Initialize(this, null);

				this.spParamGridWidget1.RegisterPropertyControl(columnPropertiesWidget1);
				// The grid supplies its own column layout as a DataTable, which is then applied
				// back to it as the grid's column definition.
				DataTable dataTable = this.spParamGridWidget1.DefineGridColumns();
				this.spParamGridWidget1.SetGridColumnsDefinition(dataTable);
				this.spParamGridWidget1.OnImportHandler += new IBM.Data.Tools.Widgets.ColumnsGridWidget.ImportEventHandler(this.OnImportMethod);
				this.spParamGridWidget1.ModifySignatureEvent += new IBM.Data.Tools.Widgets.SPParamGridWidget.SPParamGridWidgetEventHandler(this.signatureModifier);
				// The input object is matched by exact runtime type against StoredProcedure and
				// then Function, so a subclass of either matches neither branch and dc stays
				// unset.
				IBMVSDesignerView ibmVsDesignerView = this.UIManager as IBMVSDesignerView;
				StoredProcedure sp = new StoredProcedure();
				IBM.Data.Tools.BravoZa.Function function = new IBM.Data.Tools.BravoZa.Function();
				Type spType = sp.GetType();
				object inputObject1 = ibmVsDesignerView.ParentDesigner.InputObject;
				if (inputObject1.GetType().Equals(spType))
				{
					sp = ibmVsDesignerView.ParentDesigner.InputObject as StoredProcedure;
					if (sp != null)
						this.dc = sp.Parent as DataConn;
				}
				else
				{
					Type functionType = function.GetType();
					object inputObject2 = ibmVsDesignerView.ParentDesigner.InputObject;
					if (inputObject2.GetType().Equals(functionType))
					{
						function = ibmVsDesignerView.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Function;
						if (sp != null)
							this.dc = function.Parent as DataConn;
					}
				}
				// Only for providers that report SPPARAM_ADD_RESULTSETPOINTER: if the object has a
				// non-empty ModuleName, the table, labels, grid and property panel are all
				// disabled, so its parameters are shown but cannot be edited here.
				if (this.dc.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.SPPARAM_ADD_RESULTSETPOINTER))
				{
					if (sp != null && sp.ModuleName != null && sp.ModuleName.Length > 0)
					{
						this.tableLayoutPanel1.Enabled = false;
						this.columnPropertiesWidget1.Enabled = false;
						this.LabelParameterGrid.Enabled = false;
						this.labelParamProperties.Enabled = false;
						this.spParamGridWidget1.Enabled = false;
					}
					if (function != null && function.ModuleName != null && function.ModuleName.Length > 0)
					{
						this.tableLayoutPanel1.Enabled = false;
						this.columnPropertiesWidget1.Enabled = false;
						this.LabelParameterGrid.Enabled = false;
						this.labelParamProperties.Enabled = false;
						this.spParamGridWidget1.Enabled = false;
					}
				}
			}
			catch (Exception e)
			{
				// Any failure during setup is only traced, and the control keeps whatever
				// initialization finished before the exception.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(145, 1, e.StackTrace);
			}
		}

		/// <summary>
		/// Relays the grid's signature-change notification to OnParamChange, and does nothing when
		/// there are no subscribers.
		/// </summary>
		private void signatureModifier(object sender, EventArgs args)
		{
			if (this.OnParamChange != null)
				OnParamChange(sender, args);
		}

		/// <summary>
		/// Accesselize copies these label texts into accessible names, so it picks up the localized
		/// titles only if it runs after this method.
		/// </summary>
		public override void NLSize()
		{

			this.LabelParameterGrid.Text = CNLS.loadString("SP_PARAMETERS_SECTION_TITLE");
			this.labelParamProperties.Text = CNLS.loadString("SP_PARAM_PROPERTIES");
		}

		public override void Accesselize()
		{
			this.spParamGridWidget1.Accesselize();
			this.spParamGridWidget1.AccessibleName = this.LabelParameterGrid.Text;
			this.spParamGridWidget1.AccessibleDescription = this.LabelParameterGrid.Text;

			this.columnPropertiesWidget1.ColumnProperty.AccessibleName = this.labelParamProperties.Text;
			this.columnPropertiesWidget1.ColumnProperty.AccessibleDescription = this.labelParamProperties.Text;
		}

		/// <summary>
		/// Rebuilds the grid from sp.ParamList in the list's key order.
		/// SkipEnterCell_And_AfterRowColChange is set only while the grid is cleared, and
		/// skipEnableDisableCall is set around each row insert. Field enabling is then done once,
		/// based on the data type of the last parameter added.
		/// </summary>
		public void FromObject(StoredProcedure sp)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceInfo);
				this.spParamGridWidget1.SkipEnterCell_And_AfterRowColChange = true;
				this.spParamGridWidget1.gridColumns.ClearAll(IBM.Data.Tools.Widgets.GridControlWidget.CLEAR_OPTION.ContentOnly);
				this.spParamGridWidget1.SkipEnterCell_And_AfterRowColChange = false;
				IEnumerator enumSPParams = sp.ParamList.Keys.GetEnumerator();
				IBM.Data.Tools.Property.SPParamProperties spParamPropertiesInst = null;
				while (enumSPParams.MoveNext())
				{
					Parameter spParam = sp.ParamList[enumSPParams.Current] as Parameter;
					// A cursor-typed parameter, whether or not its type name is quoted, gets
					// ActionFlag "NONE" before it is shown.
					if (spParam.DataType.Equals(VSDataType.SQL_TYPE_CURSOR) || IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getObjectNameWithoutQuotes(spParam.DataType).Equals(VSDataType.SQL_TYPE_CURSOR))
						spParam.ActionFlag = "NONE";
					spParamPropertiesInst = null;
					if (sp != null)
						spParamPropertiesInst = sp.CreateUIParamPropertyInst() as IBM.Data.Tools.Property.SPParamProperties;

					// Each grid row holds a property wrapper whose ContainedObject is set to the
					// Parameter instance taken from sp.
					spParamPropertiesInst.ContainedObject = spParam; 
					this.spParamGridWidget1.skipEnableDisableCall = true;
					this.spParamGridWidget1.AddGridRow(spParamPropertiesInst);
					this.spParamGridWidget1.skipEnableDisableCall = false;
				}
				this.spParamGridWidget1.EnableDisableFields(spParamPropertiesInst.DataType);
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(207, 1, e.StackTrace);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceInfo);
		}

		/// <summary>
		/// Clears sp.ParamList in place and refills it with clones of the parameters held by the
		/// grid rows, numbered by row position. For example, three rows give keys 1, 2 and 3 with
		/// ColNo 1, 2 and 3, so grid order becomes parameter order. Rows without a property object
		/// or contained parameter are skipped, which leaves a gap in the keys.
		/// </summary>
		public void ToObject(IBM.Data.Tools.BravoZa.StoredProcedure sp)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceInfo);
				SortedList sortedSPParams = sp.ParamList;
				// Clearing happens before the data source check, so a grid with no DataTable
				// leaves sp with an empty parameter list.
				sortedSPParams.Clear();
				DataTable dataTable = this.spParamGridWidget1.gridColumns.DataSource;
				if (dataTable == null)
				{
					return;
				}
				// Row numbers run from 1 to Rows.Count inclusive, and each number is used for
				// UserData, the list key and ColNo.
				for (int gridRow = 1; gridRow <= dataTable.Rows.Count; ++gridRow)
				{
					IBM.Data.Tools.Property.SPParamProperties spParamProperties = (IBM.Data.Tools.Property.SPParamProperties) this.spParamGridWidget1.gridColumns.UserData(gridRow);
					Parameter objClone = null;
					if (spParamProperties != null && spParamProperties.ContainedObject != null)
					{
						objClone = (Parameter) ((Parameter)spParamProperties.ContainedObject).Clone();
						objClone.ColNo = gridRow;
						sortedSPParams.Add(gridRow, objClone);
					}
				}
				sp.ParamList = sortedSPParams;
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(146, 1, e.StackTrace);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceInfo);
		}
		/// <summary>
		/// Handles the grid's import request and accepts only a ColumnsGridWidget sender. Opens a
		/// modal import dialog on dc's connection using the grid's SQL analyzer. Unless the dialog
		/// is cancelled, the tables the user picked are passed to the grid, which adds parameters
		/// from their columns.
		/// </summary>
		public void OnImportMethod(object sender, EventArgs e)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceInfo);
				ColumnsGridWidget parentCol = sender as ColumnsGridWidget;
				if (parentCol == null) return;

				StoredProcedure sp = new StoredProcedure();
				IBM.Data.Tools.BravoZa.Function function = new IBM.Data.Tools.BravoZa.Function();
				IBMVSDesignerView ibmVsDesignerView = this.UIManager as IBMVSDesignerView;
				// If the input is neither type, sp stays the newly constructed StoredProcedure,
				// and its SchemaName is the one given to the dialog.
				if (ibmVsDesignerView.ParentDesigner.InputObject.GetType().Equals(sp.GetType()))
				{
					sp = ibmVsDesignerView.ParentDesigner.InputObject as StoredProcedure;
					if (sp == null) return;
				}
				else if (ibmVsDesignerView.ParentDesigner.InputObject.GetType().Equals(function.GetType()))
				{
					function = ibmVsDesignerView.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Function;
					if (function == null) return;
				}
				if (this.dc == null) return;
				// The using block disposes the dialog on every exit, whether the user cancels, an
				// error occurs or the import finishes.
				using (IBMVSTblMappingImport importTableMapping = new IBMVSTblMappingImport())
				{
					importTableMapping.VsConnInst = this.dc.VsConnInst;
					importTableMapping.SetSQLAnalyzer(parentCol.m_db2ParserAnalyzer);
					// For a function input, the function's SchemaName is the one passed to the
					// dialog.
					importTableMapping.Init(parentCol.DataConnectionXML, CNLS.loadString("IMPORT"), (ibmVsDesignerView.ParentDesigner.InputObject is IBM.Data.Tools.BravoZa.Function) ? function.SchemaName : sp.SchemaName);
					importTableMapping.ShowDialog();

					if (importTableMapping.DialogResult == DialogResult.Cancel)
						return;

					System.Collections.ArrayList arrayList = importTableMapping.ListOfImportedTables;
					spParamGridWidget1.PopulateTheSPParamListWithImportedCols(arrayList);
				}
			}
			catch (Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(147, 1, exc.StackTrace);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.II_MD_BOUND_WIDGETS).TraceInfo);
		}

		/// <summary>
		/// This handler and the two Load handlers below are subscribed in InitializeComponent but
		/// do nothing.
		/// </summary>
		private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
		{

		}

		private void spParamGridWidget1_Load(object sender, EventArgs e)
		{

		}

		private void columnPropertiesWidget1_Load(object sender, EventArgs e)
		{

		}
	}
}
