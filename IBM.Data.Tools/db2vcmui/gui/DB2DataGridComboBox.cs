using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// A DataGrid column whose cells are edited through one shared drop-down list of the values
	/// of a table. The listener is told before the list shows (so it can refill the values for the
	/// row), after it shows, and when the user picks another value; the value picked is written
	/// to the cell.
	/// </summary>
	public class DB2DataGridComboBox : DataGridTextBoxColumn
	{
		/// <summary>
		/// Set while the values are refilled, so the change it makes is not taken as the user's.
		/// </summary>
		public bool skip_SelectedIndexChangedEvent;

		private ComboBox m_comboBox;
		private DB2DataGridComboBoxListener m_listener;
		private CurrencyManager m_source;
		private int m_rowNum = -1;
		private bool m_editing;

		public DB2DataGridComboBox(string columnName, DataTable values, string valueMember, DataGrid grid)
		{
			MappingName = columnName;
			HeaderText = columnName;
			m_comboBox = new ComboBox();
			m_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_comboBox.Visible = false;
			m_comboBox.DisplayMember = valueMember;
			m_comboBox.ValueMember = valueMember;
			m_comboBox.DataSource = values;
			m_comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
			m_comboBox.Leave += new EventHandler(comboBox_Leave);
			grid.Controls.Add(m_comboBox);
		}

		public void SetComboBoxListener(DB2DataGridComboBoxListener listener)
		{
			m_listener = listener;
		}

		/// <summary>
		/// Makes the drop-down as wide as the column and its list as wide as its longest value.
		/// </summary>
		public void RecalcWidth()
		{
			m_comboBox.Width = Width;
			int widest = Width;
			using (Graphics g = m_comboBox.CreateGraphics())
			{
				foreach (object item in m_comboBox.Items)
				{
					int w = (int)g.MeasureString(m_comboBox.GetItemText(item), m_comboBox.Font).Width + SystemInformation.VerticalScrollBarWidth;
					if (w > widest)
						widest = w;
				}
			}
			m_comboBox.DropDownWidth = widest;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			if (readOnly || ReadOnly || !cellIsVisible)
				return;
			m_source = source;
			m_rowNum = rowNum;
			if (m_listener != null)
				m_listener.BeforeComboBoxIsDisplayed(rowNum);

			object value = GetColumnValueAtRow(source, rowNum);
			skip_SelectedIndexChangedEvent = true;
			m_comboBox.SelectedIndex = m_comboBox.FindStringExact(value == null || value == DBNull.Value ? "" : value.ToString());
			skip_SelectedIndexChangedEvent = false;

			m_comboBox.Bounds = bounds;
			m_comboBox.Visible = true;
			m_comboBox.BringToFront();
			m_comboBox.Focus();
			m_editing = true;
			if (m_listener != null)
				m_listener.AfterComboBoxIsDisplayed(m_comboBox.SelectedValue, rowNum);
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (m_editing)
			{
				if (m_comboBox.SelectedIndex != -1)
					SetColumnValueAtRow(dataSource, rowNum, m_comboBox.Text);
				HideTheComboBox();
			}
			return true;
		}

		protected override void Abort(int rowNum)
		{
			HideTheComboBox();
		}

		protected override void ConcedeFocus()
		{
			HideTheComboBox();
			base.ConcedeFocus();
		}

		private void HideTheComboBox()
		{
			m_editing = false;
			m_comboBox.Visible = false;
		}

		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (skip_SelectedIndexChangedEvent || !m_editing || m_comboBox.SelectedIndex == -1)
				return;
			ColumnStartedEditing(m_comboBox);
			if (m_listener != null)
				m_listener.OnComboBoxValueHasChanged(m_comboBox.Text, m_rowNum);
		}

		private void comboBox_Leave(object sender, EventArgs e)
		{
			if (m_editing && m_source != null && m_comboBox.SelectedIndex != -1)
				SetColumnValueAtRow(m_source, m_rowNum, m_comboBox.Text);
			HideTheComboBox();
		}
	}
}
