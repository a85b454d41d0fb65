using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

namespace IBM.Data.Tools.Widgets
{
	/// <summary>
	/// The drop-down a grid cell's button opens, under the cell. With a list of choices, picking one
	/// writes it into the cell. With a table (a bool column, then a value column) each value has a
	/// check box; OK writes the checks back into the table, and either way the grid widget (grd)
	/// is told through MultipleChoiceFormClosed. Clicking elsewhere closes it as Cancel.
	/// </summary>
	public class MultiColumnDropDown : Form
	{
		/// <summary>
		/// The grid widget told of the choices made in a table.
		/// </summary>
		public GridControlWidget grd;

		private C1FlexGrid m_grid;
		private int m_row;
		private int m_col;
		private DataTable m_table;
		private ListBox m_choiceList;
		private CheckedListBox m_checkList;
		private Button m_okButton;
		private DialogResult m_result = DialogResult.Cancel;
		private bool m_closing;

		public MultiColumnDropDown(C1FlexGrid grid, int row, int col, string[] choices, int visibleRows)
		{
			Initialize(grid, row, col);
			m_choiceList = new ListBox();
			m_choiceList.IntegralHeight = false;
			m_choiceList.Items.AddRange(choices);
			m_choiceList.Dock = DockStyle.Fill;
			m_choiceList.Click += new EventHandler(choiceList_Click);
			Controls.Add(m_choiceList);
			object current = grid[row, col];
			if (current != null)
				m_choiceList.SelectedIndex = m_choiceList.FindStringExact(current.ToString());
			ClientSize = new Size(ClientSize.Width, Math.Min(choices.Length, visibleRows) * m_choiceList.ItemHeight + 4);
		}

		public MultiColumnDropDown(C1FlexGrid grid, int row, int col, DataTable table, int visibleRows)
		{
			Initialize(grid, row, col);
			m_table = table;
			m_checkList = new CheckedListBox();
			m_checkList.IntegralHeight = false;
			m_checkList.CheckOnClick = true;
			m_checkList.Dock = DockStyle.Fill;
			foreach (DataRow r in table.Rows)
				m_checkList.Items.Add(r[1], r[0] is bool && (bool)r[0]);
			m_okButton = new Button();
			m_okButton.Text = "OK";
			m_okButton.Dock = DockStyle.Bottom;
			m_okButton.Click += new EventHandler(okButton_Click);
			Controls.Add(m_checkList);
			Controls.Add(m_okButton);
			ClientSize = new Size(ClientSize.Width, Math.Min(table.Rows.Count, visibleRows) * m_checkList.ItemHeight + m_okButton.Height + 6);
		}

		private void Initialize(C1FlexGrid grid, int row, int col)
		{
			m_grid = grid;
			m_row = row;
			m_col = col;
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			Owner = grid.FindForm();
			Rectangle cell = grid.GetCellRect(row, col, true);
			Location = grid.PointToScreen(new Point(cell.Left, cell.Bottom));
			ClientSize = new Size(Math.Max(cell.Width, 120), 100);
			Deactivate += new EventHandler(dropDown_Deactivate);
		}

		private void choiceList_Click(object sender, EventArgs e)
		{
			if (m_choiceList.SelectedItem != null)
				m_grid[m_row, m_col] = m_choiceList.SelectedItem.ToString();
			m_result = DialogResult.OK;
			Close();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < m_checkList.Items.Count; i++)
				m_table.Rows[i][0] = m_checkList.GetItemChecked(i);
			m_result = DialogResult.OK;
			Close();
		}

		private void dropDown_Deactivate(object sender, EventArgs e)
		{
			if (!m_closing)
				Close();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			m_closing = true;
			base.OnFormClosed(e);
			if (m_table != null && grd != null)
				grd.MultipleChoiceFormClosed(m_result, m_table);
		}
	}
}
