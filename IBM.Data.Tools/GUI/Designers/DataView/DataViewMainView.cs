using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.GUI.Designers.DataView
{
	/// <summary>
	/// The data view designer's main view (named by DataViewDesigner): the rows of a table or view,
	/// or a routine's result, in a grid with the update, delete, cancel, refresh, import and export
	/// buttons (VSDataView). The designer's user data gives, by position: 0 the rows (DataTable or
	/// DataSet), 1 the object kind ("TABLE" or "PROC"), 2 the schema, 3 the name, 4 the select
	/// command (a routine's), 6 the connection and, for tables and views, 8 the XML schema
	/// repository objects. Routine results are shown read-only; a table's changes are written back,
	/// and its rows read again, through the connection's tables provider.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
	public class DataViewMainView : IBMVSDesignerView
	{
		private VSDataView vsDataView1;
		private DataTable m_table;
		private VSCommand m_selectCmd;
		private VSConnection m_vsConn;
		private string m_schemaName;
		private string m_objectName;
		private bool m_readOnly = true;

		public DataViewMainView()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.vsDataView1 = new VSDataView();
			this.SuspendLayout();
			//
			// vsDataView1
			//
			this.vsDataView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.vsDataView1.ExpandInitially = true;
			this.vsDataView1.Location = new System.Drawing.Point(3, 3);
			this.vsDataView1.Name = "vsDataView1";
			this.vsDataView1.Sectionlize = false;
			this.vsDataView1.Size = new System.Drawing.Size(600, 470);
			this.vsDataView1.TabIndex = 0;
			//
			// DataViewMainView
			//
			this.Controls.Add(this.vsDataView1);
			this.Name = "DataViewMainView";
			this.Size = new System.Drawing.Size(610, 480);
			this.ResumeLayout(false);
		}

		public GridControlWidget DataGrid
		{
			get { return this.vsDataView1.DataGrid; }
		}

		public CommandButtonWidget ActionButtons
		{
			get { return this.vsDataView1.CommandButtons; }
		}

		protected override void InitializeTheMasterDomModel(string xPath)
		{
		}

		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			this.vsDataView1.Initialize(this, null);
			this.ActionButtons.ButtonUpdateClicked += new CommandButtonWidget.ButtonUpdateClickedEventHandler(this.update_Click);
			this.ActionButtons.ButtonDelClicked += new CommandButtonWidget.ButtonDeleteClickedEventHandler(this.delete_Click);
			this.ActionButtons.ButtonCancelClicked += new CommandButtonWidget.ButtonCancelClickedEventHandler(this.cancel_Click);
			this.ActionButtons.ButtonRefreshClicked += new CommandButtonWidget.ButtonRefreshClickedEventHandler(this.refresh_Click);
			this.ActionButtons.ButtonImportClicked += new CommandButtonWidget.ButtonImportClickedEventHandler(this.import_Click);
			this.ActionButtons.ButtonExportClicked += new CommandButtonWidget.ButtonExportClickedEventHandler(this.export_Click);
			this.DataGrid.GridAfterEdit += new GridControlWidget.GridAfterEditEventHandler(this.grid_AfterEdit);
			this.DataGrid.Grid.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.cellButtonClick);
			this.DataGrid.GridEnterCell += new GridControlWidget.EnterEventHandler(this.grid_EnterCell);
			this.ToolbarActivateImage = DB2DesignerGraphics.GetFunctionDataViewImage();
		}

		public override void NLSize()
		{
			this.DesignerTitle = CNLS.loadString("DATA_VIEW_TITLE");
		}

		public override void Accesselize()
		{
			this.vsDataView1.Accesselize();
		}

		protected override void PostInitialize()
		{
			this.F1HelpKeyword = "vs.ibmdb.dsgnr.dataview";
			loadData();
		}

		/// <summary>
		/// The designer is reused for another run of the same routine with new user data.
		/// </summary>
		public override void RefreshViewData()
		{
			loadData();
		}

		private void loadData()
		{
			object[] userData = this.ParentDesigner == null ? null : this.ParentDesigner.UserData;
			if (userData == null || userData.Length == 0)
				return;
			m_selectCmd = userData.Length > 4 ? userData[4] as VSCommand : null;
			m_vsConn = userData.Length > 6 ? userData[6] as VSConnection : null;
			m_schemaName = userData.Length > 2 ? userData[2] as string : null;
			m_objectName = userData.Length > 3 ? userData[3] as string : null;
			m_readOnly = !"TABLE".Equals(userData.Length > 1 ? userData[1] as string : null) || m_selectCmd == null;

			DataSet ds = userData[0] as DataSet;
			if (ds != null)
			{
				m_table = ds.Tables.Count > 0 ? ds.Tables[0] : null;
				this.DataGrid.SetDataBinding(ds);
			}
			else
			{
				m_table = userData[0] as DataTable;
				this.DataGrid.DataSource = m_table;
			}
			this.DataGrid.ReadOnly = m_readOnly;
			this.DataGrid.AllowAddNew = !m_readOnly;
			this.ActionButtons.UpdateButton.Enabled = false;
			this.ActionButtons.CancelButton.Enabled = false;
			this.ActionButtons.DeleteButton.Enabled = !m_readOnly && m_table != null && m_table.Rows.Count > 0;
			this.ActionButtons.ImportButton.Enabled = !m_readOnly;
			this.ActionButtons.ExportButton.Enabled = m_table != null && m_table.Rows.Count > 0;
			updateRecordLabel();
		}

		private void updateRecordLabel()
		{
			int count = m_table == null ? 0 : m_table.Rows.Count;
			int row = this.DataGrid.Grid.Row < 1 ? 0 : this.DataGrid.Grid.Row;
			this.vsDataView1.RecordLabel.Text = row.ToString() + " / " + count.ToString();
		}

		/// <summary>
		/// The first row comes into view and gets the cursor.
		/// </summary>
		public void scrollUp()
		{
			if (this.DataGrid.Grid.Rows.Count > 1)
			{
				this.DataGrid.Grid.Row = 1;
				this.DataGrid.Grid.ShowCell(1, this.DataGrid.Grid.Col < 1 ? 1 : this.DataGrid.Grid.Col);
			}
			updateRecordLabel();
		}

		/// <summary>
		/// Ends the cell edit in progress, so its value reaches the table: the grid takes the
		/// focus from its editor.
		/// </summary>
		public void finishEdit()
		{
			if (this.DataGrid.Grid.Editor != null)
				this.DataGrid.Grid.Focus();
		}

		/// <summary>
		/// Ends the edit of the current row of the table.
		/// </summary>
		public void commitTheChange()
		{
			if (m_table == null)
				return;
			foreach (DataRow row in m_table.Rows)
			{
				if (row.RowState != DataRowState.Deleted)
					row.EndEdit();
			}
		}

		/// <summary>
		/// The XML column editor view's text goes into the cell it was opened for.
		/// </summary>
		public void UpdateXMLColFromEditor()
		{
			if (m_table == null || this.ParentDesigner == null)
				return;
			foreach (object view in this.ParentDesigner.ListOfDesignerViews)
			{
				DataViewXMLView xmlView = view as DataViewXMLView;
				if (xmlView == null || xmlView.XMLColName == null || !m_table.Columns.Contains(xmlView.XMLColName))
					continue;
				if (xmlView.CurrentRow >= 1 && xmlView.CurrentRow <= m_table.Rows.Count)
					m_table.Rows[xmlView.CurrentRow - 1][xmlView.XMLColName] = xmlView.GetXMLSource();
			}
		}

		/// <summary>
		/// Writes the added, changed and deleted rows back to the table; a routine's result is
		/// not saved. False when the update fails.
		/// </summary>
		public bool SaveData()
		{
			if (m_readOnly || m_table == null)
				return true;
			finishEdit();
			commitTheChange();
			if (m_table.GetChanges() == null)
				return true;
			try
			{
				// The update task leaves the changes pending when it fails.
				DataSet changes = new DataSet();
				changes.Tables.Add(m_table.GetChanges());
				m_vsConn.TablesFolderProvider.UpdateTable(m_schemaName, m_objectName, changes);
				if (changes.HasChanges())
					return false;
				m_table.AcceptChanges();
				IBMVSDesigner.WriteOutput(CNLS.loadString("DATA_VIEW_TITLE") + ": " + m_schemaName + "." + m_objectName);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, CNLS.loadString("DATA_VIEW_ERROR"));
				return false;
			}
			finally
			{
				checkButtons();
			}
			return true;
		}

		/// <summary>
		/// Reads the rows again (a table's through the tables provider, a routine's result with
		/// its command); pending changes are lost.
		/// </summary>
		public void RefreshData()
		{
			if (m_selectCmd == null)
				return;
			try
			{
				m_table = m_readOnly ? m_selectCmd.GetDataTable() : m_vsConn.TablesFolderProvider.ExecuteTable(m_schemaName, m_objectName);
				this.DataGrid.DataSource = m_table;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, CNLS.loadString("DATA_VIEW_ERROR"));
			}
			checkButtons();
			updateRecordLabel();
		}

		/// <summary>
		/// Appends the rows of a comma separated file (as ExportData writes it; a first line
		/// naming the columns is skipped). True when rows were read.
		/// </summary>
		public bool ImportData()
		{
			if (m_readOnly || m_table == null)
				return false;
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files|*.*";
			if (dlg.ShowDialog() != DialogResult.OK)
				return false;
			try
			{
				string[] lines = File.ReadAllLines(dlg.FileName);
				for (int i = 0; i < lines.Length; i++)
				{
					if (lines[i].Trim().Length == 0)
						continue;
					string[] values = splitCsvLine(lines[i]);
					if (i == 0 && isHeader(values))
						continue;
					DataRow row = m_table.NewRow();
					for (int col = 0; col < values.Length && col < m_table.Columns.Count; col++)
						row[col] = values[col].Length == 0 ? (object)DBNull.Value : values[col];
					m_table.Rows.Add(row);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, CNLS.loadString("DATA_VIEW_ERROR"));
				return false;
			}
			checkButtons();
			updateRecordLabel();
			return true;
		}

		/// <summary>
		/// Writes the rows to a comma separated file, the column names first.
		/// </summary>
		public void ExportData()
		{
			if (m_table == null)
				return;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "CSV files (*.csv)|*.csv|All files|*.*";
			dlg.FileName = (m_objectName == null ? "data" : m_objectName) + ".csv";
			if (dlg.ShowDialog() != DialogResult.OK)
				return;
			try
			{
				StringBuilder text = new StringBuilder();
				string[] names = new string[m_table.Columns.Count];
				for (int col = 0; col < m_table.Columns.Count; col++)
					names[col] = csvValue(m_table.Columns[col].ColumnName);
				text.AppendLine(string.Join(",", names));
				foreach (DataRow row in m_table.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
						continue;
					string[] values = new string[m_table.Columns.Count];
					for (int col = 0; col < m_table.Columns.Count; col++)
						values[col] = csvValue(row[col] == DBNull.Value ? "" : row[col].ToString());
					text.AppendLine(string.Join(",", values));
				}
				File.WriteAllText(dlg.FileName, text.ToString());
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, CNLS.loadString("DATA_VIEW_ERROR"));
			}
		}

		private bool isHeader(string[] values)
		{
			if (values.Length != m_table.Columns.Count)
				return false;
			for (int col = 0; col < values.Length; col++)
			{
				if (string.Compare(values[col], m_table.Columns[col].ColumnName, true) != 0)
					return false;
			}
			return true;
		}

		private static string csvValue(string value)
		{
			if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
				return value;
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}

		private static string[] splitCsvLine(string line)
		{
			ArrayList values = new ArrayList();
			StringBuilder current = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
					{
						current.Append('"');
						i++;
					}
					else if (c == '"')
						quoted = false;
					else
						current.Append(c);
				}
				else if (c == '"')
					quoted = true;
				else if (c == ',')
				{
					values.Add(current.ToString());
					current.Length = 0;
				}
				else
					current.Append(c);
			}
			values.Add(current.ToString());
			return (string[])values.ToArray(typeof(string));
		}

		/// <summary>
		/// The designer's dirty check sets the buttons from the table's changes.
		/// </summary>
		private void checkButtons()
		{
			if (this.ParentDesigner != null)
				this.ParentDesigner.IsDesignerDirty();
		}

		#region Button and grid handlers

		private void update_Click(object sender, EventArgs e)
		{
			SaveData();
		}

		private void delete_Click(object sender, EventArgs e)
		{
			if (m_readOnly || m_table == null)
				return;
			int row = this.DataGrid.Grid.Row;
			if (row >= 1 && row <= m_table.Rows.Count)
				m_table.Rows[row - 1].Delete();
			checkButtons();
			updateRecordLabel();
		}

		private void cancel_Click(object sender, EventArgs e)
		{
			if (m_table == null)
				return;
			m_table.RejectChanges();
			checkButtons();
			updateRecordLabel();
		}

		private void refresh_Click(object sender, EventArgs e)
		{
			RefreshData();
		}

		private void import_Click(object sender, EventArgs e)
		{
			ImportData();
		}

		private void export_Click(object sender, EventArgs e)
		{
			ExportData();
		}

		private void grid_AfterEdit(object sender, EventArgs e)
		{
			checkButtons();
		}

		/// <summary>
		/// XML columns get an ellipsis button that opens the XML column editor.
		/// </summary>
		private void grid_EnterCell(object sender, EventArgs e)
		{
			updateRecordLabel();
			if (m_table == null || this.DataGrid.Grid.Col < 1 || this.DataGrid.Grid.Col > m_table.Columns.Count)
				return;
			if (m_table.Columns[this.DataGrid.Grid.Col - 1].ExtendedProperties["xmldatatype"] != null)
				this.DataGrid.Grid.Cols[this.DataGrid.Grid.Col].ComboList = "...";
		}

		/// <summary>
		/// Opens the XML column editor tool window on the cell's document, with the connection's
		/// XML schema repository objects for validation.
		/// </summary>
		private void cellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (m_table == null || e.Row < 1 || e.Row > m_table.Rows.Count || e.Col < 1 || IBMDesFMPkg.Instance == null)
				return;
			object[] userData = this.ParentDesigner.UserData;
			DataTable xsrObjects = (userData.Length > 8 ? userData[8] as DataTable : null);
			if (xsrObjects == null)
				xsrObjects = new DataTable();
			object value = m_table.Rows[e.Row - 1][e.Col - 1];
			System.Drawing.Point location = this.PointToScreen(new System.Drawing.Point(0, 0));
			ComplexToolWindow window = IBMDesFMPkg.Instance.ShowToolWindow(value == DBNull.Value ? "" : value.ToString(), location.X, location.Y,
				m_table.Columns[e.Col - 1].ColumnName, m_objectName, m_schemaName, e.Row, xsrObjects, m_vsConn);
			// OK takes the edited document back into the cell (the window keeps its row and column).
			window.CompositeControl.dB2XSRControl1.btnOK.Click -= new EventHandler(this.xmlEditorOK_Click);
			window.CompositeControl.dB2XSRControl1.btnOK.Click += new EventHandler(this.xmlEditorOK_Click);
		}

		/// <summary>
		/// OK in the XML column editor: once the document has passed and the window has closed, the
		/// edited document goes into the cell of this view's table the window was opened on, to be
		/// saved with the table's data.
		/// </summary>
		private void xmlEditorOK_Click(object sender, EventArgs e)
		{
			ComplexToolWindow window = IBMDesFMPkg.XMLToolwindow as ComplexToolWindow;
			if (window == null || m_table == null || window.Table != m_objectName || window.Schema != m_schemaName
				|| ((Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame)window.Frame).IsVisible() == Microsoft.VisualStudio.VSConstants.S_OK)
				return;
			m_table.Rows[window.RowNumber - 1][window.XMLColumn] = window.SourceDocument;
			checkButtons();
		}

		#endregion
	}
}
