using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Picks columns (of a key, an index, a trigger or an OLE DB function) from the columns
	/// available: the available columns in a grid on the left, the selected ones in a grid on the
	/// right, with buttons that move the current row across (forward and back) and up or down in
	/// the selected grid; the owner is told after each move (ButtonAddClicked, ButtonRemoveClicked,
	/// MoveUpButtonClicked, MoveDownButtonClicked). Both grids show a name and a data type; the
	/// selected grid of an index also shows the order (ASC or DESC) of each column. The owner
	/// hands in the columns as model lists (SetAvailableColumns, SetSelectedColumns) or as tables,
	/// and takes the selected ones back as a model list (GetSelectedColumns).
	/// </summary>
	public class ColumnsSelectorWidget : IBMVSWidgetManager
	{
		public delegate void AddEventHandler(object sender, GridControlWidget grid);
		public delegate void RemoveEventHandler(object sender, GridControlWidget grid);
		public delegate void MoveUpEventHandler(object sender, GridControlWidget grid);
		public delegate void MoveDownEventHandler(object sender, GridControlWidget grid);

		public event AddEventHandler ButtonAddClicked;
		public event RemoveEventHandler ButtonRemoveClicked;
		public event MoveUpEventHandler MoveUpButtonClicked;
		public event MoveDownEventHandler MoveDownButtonClicked;

		public GridControlWidget gridAvailableColumns;
		public GridControlWidget gridSelectedColumns;
		public Label lblAvailableColumns;
		public Label lblSelectedColumns;
		public Button btnForward;
		public Button btnBack;
		public Button btnUp;
		public Button btnDown;

		private TableLayoutPanel m_layout;
		private FlowLayoutPanel m_moveButtonsPanel;
		private FlowLayoutPanel m_orderButtonsPanel;

		/// <summary>
		/// Whether the selected grid has the order column (an index's columns).
		/// </summary>
		private bool m_showOrderColumn = false;

		/// <summary>
		/// The model objects of the columns handed in, by upper-case name, so the selected ones go
		/// back as the same objects.
		/// </summary>
		private Hashtable m_columnObjects = new Hashtable();

		public ColumnsSelectorWidget()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			m_layout = new TableLayoutPanel();
			m_moveButtonsPanel = new FlowLayoutPanel();
			m_orderButtonsPanel = new FlowLayoutPanel();
			gridAvailableColumns = new GridControlWidget();
			gridSelectedColumns = new GridControlWidget();
			lblAvailableColumns = new Label();
			lblSelectedColumns = new Label();
			btnForward = new Button();
			btnBack = new Button();
			btnUp = new Button();
			btnDown = new Button();
			m_layout.SuspendLayout();
			SuspendLayout();

			m_layout.ColumnCount = 4;
			m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
			m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
			m_layout.RowCount = 2;
			m_layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			m_layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			m_layout.Dock = DockStyle.Fill;
			m_layout.Name = "m_layout";
			m_layout.Controls.Add(lblAvailableColumns, 0, 0);
			m_layout.Controls.Add(lblSelectedColumns, 2, 0);
			m_layout.Controls.Add(gridAvailableColumns, 0, 1);
			m_layout.Controls.Add(m_moveButtonsPanel, 1, 1);
			m_layout.Controls.Add(gridSelectedColumns, 2, 1);
			m_layout.Controls.Add(m_orderButtonsPanel, 3, 1);

			lblAvailableColumns.Dock = DockStyle.Fill;
			lblAvailableColumns.Name = "lblAvailableColumns";
			lblAvailableColumns.Text = "Available columns:";
			lblSelectedColumns.Dock = DockStyle.Fill;
			lblSelectedColumns.Name = "lblSelectedColumns";
			lblSelectedColumns.Text = "Selected columns:";
			gridAvailableColumns.Dock = DockStyle.Fill;
			gridAvailableColumns.Name = "gridAvailableColumns";
			gridAvailableColumns.ReadOnly = true;
			gridSelectedColumns.Dock = DockStyle.Fill;
			gridSelectedColumns.Name = "gridSelectedColumns";

			m_moveButtonsPanel.FlowDirection = FlowDirection.TopDown;
			m_moveButtonsPanel.Dock = DockStyle.Fill;
			m_moveButtonsPanel.Controls.AddRange(new Control[] { btnForward, btnBack });
			m_orderButtonsPanel.FlowDirection = FlowDirection.TopDown;
			m_orderButtonsPanel.Dock = DockStyle.Fill;
			m_orderButtonsPanel.Controls.AddRange(new Control[] { btnUp, btnDown });
			SetUpTheButton(btnForward, "btnForward", ">", "Add");
			SetUpTheButton(btnBack, "btnBack", "<", "Remove");
			SetUpTheButton(btnUp, "btnUp", null, "Move up");
			SetUpTheButton(btnDown, "btnDown", null, "Move down");
			btnUp.Image = OLEDBColumnMappingWidget.UpArrow;
			btnDown.Image = OLEDBColumnMappingWidget.DownArrow;
			btnForward.Click += new EventHandler(btnForward_Click);
			btnBack.Click += new EventHandler(btnBack_Click);
			btnUp.Click += new EventHandler(btnUp_Click);
			btnDown.Click += new EventHandler(btnDown_Click);

			Controls.Add(m_layout);
			Name = "ColumnsSelectorWidget";
			Size = new Size(560, 200);
			m_layout.ResumeLayout(false);
			ResumeLayout(false);
		}

		private static void SetUpTheButton(Button button, string name, string text, string description)
		{
			button.Name = name;
			button.Size = new Size(28, 28);
			if (text != null)
				button.Text = text;
			button.AccessibleName = description;
			button.AccessibleDescription = description;
		}

		#region Set up

		/// <summary>
		/// The grid of the available columns.
		/// </summary>
		public GridControlWidget GridAvailableColumns
		{
			get { return gridAvailableColumns; }
		}

		/// <summary>
		/// Whether the selected grid gets the order column; takes effect when the grids' columns
		/// are defined next.
		/// </summary>
		public void ShowOrderColumn(bool show)
		{
			m_showOrderColumn = show;
		}

		public void ShowUpAndDownButtons(bool show)
		{
			btnUp.Visible = show;
			btnDown.Visible = show;
		}

		/// <summary>
		/// Empties both grids and gives them their columns: a name and a data type, and on the
		/// selected grid the order when ShowOrderColumn asked for it.
		/// </summary>
		public void DefineAvailableGridColumns()
		{
			m_columnObjects.Clear();
			gridAvailableColumns.DataSource = NewColumnsTable(false);
			gridSelectedColumns.DataSource = NewColumnsTable(m_showOrderColumn);
		}

		private static DataTable NewColumnsTable(bool withOrder)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add(CNLS.loadString("COL_SEL_WGT_NAME"), typeof(string));
			dt.Columns.Add(CNLS.loadString("COL_SEL_WGT_DATATYPE"), typeof(string));
			dt.Columns[0].ReadOnly = true;
			dt.Columns[1].ReadOnly = true;
			if (withOrder)
			{
				DataColumn order = dt.Columns.Add(CNLS.loadString("COL_SEL_WGT_ORDER"), typeof(string));
				ArrayList orders = new ArrayList();
				orders.Add(IBM.Data.Tools.BravoZa.Table.ORDER_TYPES.ASC.ToString());
				orders.Add(IBM.Data.Tools.BravoZa.Table.ORDER_TYPES.DESC.ToString());
				order.ExtendedProperties.Add("Combo", orders);
			}
			return dt;
		}

		/// <summary>
		/// Shows the columns of the list (model columns or names, in key order) as the available
		/// ones; null empties the grid.
		/// </summary>
		public void SetAvailableColumns(SortedList columns)
		{
			gridAvailableColumns.DataSource = FillColumnsTable(NewColumnsTable(false), columns);
		}

		/// <summary>
		/// Shows the columns of the list (model columns or names, in key order) as the selected
		/// ones; null empties the grid.
		/// </summary>
		public void SetSelectedColumns(SortedList columns)
		{
			gridSelectedColumns.DataSource = FillColumnsTable(NewColumnsTable(m_showOrderColumn), columns);
		}

		private DataTable FillColumnsTable(DataTable dt, SortedList columns)
		{
			if (columns == null)
				return dt;
			foreach (object key in columns.Keys)
			{
				object column = columns[key];
				if (column == null)
					continue;
				string name = column.ToString();
				string type = "";
				string order = IBM.Data.Tools.BravoZa.Table.ORDER_TYPES.ASC.ToString();
				Core core = column as Core;
				if (core != null)
				{
					name = core.Name;
					m_columnObjects[name.ToUpperInvariant()] = core;
				}
				Column col = column as Column;
				if (col != null && col.Dtype != null && col.Dtype.Type != null)
					type = col.Dtype.Type;
				TableColumn tableColumn = column as TableColumn;
				if (tableColumn != null && tableColumn.Order != null && tableColumn.Order.Length != 0)
					order = tableColumn.Order;
				dt.Rows.Add(NewRow(dt, name, type, order));
			}
			return dt;
		}

		private static object[] NewRow(DataTable dt, string name, string type, string order)
		{
			object[] row = new object[dt.Columns.Count];
			row[0] = name;
			if (row.Length > 1)
				row[1] = type;
			if (row.Length > 2)
				row[2] = order;
			return row;
		}

		#endregion

		#region Columns lists

		/// <summary>
		/// Brings the selected columns in line with allColumns (the table's columns now): a
		/// selected column the table no longer has is dropped, the others become the table's own
		/// column objects, and each is taken out of availableColumns. Called for one key after
		/// another with the same availableColumns, it leaves there the columns no key uses.
		/// </summary>
		public void UpdateColumnsList(SortedList allColumns, ref SortedList availableColumns, ref SortedList selectedColumns)
		{
			if (allColumns == null || selectedColumns == null)
				return;
			SortedList updated = new SortedList();
			foreach (object key in selectedColumns.Keys)
			{
				int matchKey;
				if (!Core.ContainsMatch(allColumns, selectedColumns[key], out matchKey))
					continue;
				updated.Add(key, allColumns[matchKey]);
				if (availableColumns != null && Core.ContainsMatch(availableColumns, selectedColumns[key], out matchKey))
					availableColumns.Remove(matchKey);
			}
			selectedColumns = updated;
		}

		/// <summary>
		/// The selected columns in their order, keyed from 1: the column objects handed in, or new
		/// columns of the connection for names that came in as text.
		/// </summary>
		public SortedList GetSelectedColumns(VSConnection vsConn)
		{
			SortedList list = new SortedList();
			DataTable dt = gridSelectedColumns.DataSource;
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				if (dt.Rows[i].RowState == DataRowState.Deleted)
					continue;
				string name = dt.Rows[i][0].ToString();
				Core column = m_columnObjects[name.ToUpperInvariant()] as Core;
				if (column == null)
				{
					TableColumn newColumn = new TableColumn(vsConn);
					newColumn.Name = name;
					if (dt.Columns.Count > 1)
						newColumn.DataType = dt.Rows[i][1].ToString();
					column = newColumn;
				}
				list.Add(list.Count + 1, column);
			}
			return list;
		}

		#endregion

		#region Buttons

		/// <summary>
		/// Moves the current row of one grid to the end of the other and selects the row after it.
		/// </summary>
		private static bool MoveTheRow(GridControlWidget from, GridControlWidget to, bool withOrder)
		{
			DataTable source = from.DataSource;
			int index = from.Row - 1;
			if (index < 0 || index >= source.Rows.Count)
				return false;
			DataTable target = to.DataSource;
			if (target.Columns.Count == 0)
			{
				target = NewColumnsTable(withOrder);
				to.DataSource = target;
			}
			object[] values = source.Rows[index].ItemArray;
			string type = values.Length > 1 && values[1] != null ? values[1].ToString() : "";
			target.Rows.Add(NewRow(target, values[0].ToString(), type, IBM.Data.Tools.BravoZa.Table.ORDER_TYPES.ASC.ToString()));
			source.Rows.RemoveAt(index);
			if (source.Rows.Count > 0)
				from.Row = Math.Min(index + 1, source.Rows.Count);
			to.Row = target.Rows.Count;
			return true;
		}

		private void btnForward_Click(object sender, EventArgs e)
		{
			if (!MoveTheRow(gridAvailableColumns, gridSelectedColumns, m_showOrderColumn))
				return;
			if (ButtonAddClicked != null)
				ButtonAddClicked(this, gridSelectedColumns);
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			if (!MoveTheRow(gridSelectedColumns, gridAvailableColumns, false))
				return;
			if (ButtonRemoveClicked != null)
				ButtonRemoveClicked(this, gridSelectedColumns);
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			if (gridSelectedColumns.Row <= 1)
				return;
			gridSelectedColumns.MoveRow(GridControlWidget.MOVE_DIRECTION.Up);
			if (MoveUpButtonClicked != null)
				MoveUpButtonClicked(this, gridSelectedColumns);
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			if (gridSelectedColumns.Row < 1 || gridSelectedColumns.Row >= gridSelectedColumns.Rows - 1)
				return;
			gridSelectedColumns.MoveRow(GridControlWidget.MOVE_DIRECTION.Down);
			if (MoveDownButtonClicked != null)
				MoveDownButtonClicked(this, gridSelectedColumns);
		}

		#endregion

		public override void Accesselize()
		{
			gridAvailableColumns.AccessibleName = lblAvailableColumns.Text;
			gridAvailableColumns.AccessibleDescription = lblAvailableColumns.Text;
			gridSelectedColumns.AccessibleName = lblSelectedColumns.Text;
			gridSelectedColumns.AccessibleDescription = lblSelectedColumns.Text;
		}
	}
}
