using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Asks for the values of a routine's input parameters before it runs. It takes the IN and
	/// INOUT parameters (IBMDB2Param, keyed by name), shows each with its type and current value,
	/// and on OK stores what was typed in each parameter's paramValue; a value left empty is null.
	/// </summary>
	public class ParamValueInputDialog : Form
	{
		private SortedList m_params;
		private Label m_titleLabel;
		private DataGridView m_grid;
		private Button m_okButton;
		private Button m_cancelButton;

		public ParamValueInputDialog(SortedList inParams)
		{
			m_params = inParams;
			InitializeComponent();
			foreach (IBMDB2Param param in m_params.Values)
				m_grid.Rows.Add(param.paramName, param.Type, param.paramValue);
		}

		/// <summary>
		/// The routine's name, shown above the parameters.
		/// </summary>
		public string ProcedureNameTitle
		{
			get { return m_titleLabel.Text; }
			set { m_titleLabel.Text = value; }
		}

		private void InitializeComponent()
		{
			m_titleLabel = new Label();
			m_grid = new DataGridView();
			m_okButton = new Button();
			m_cancelButton = new Button();
			SuspendLayout();

			m_titleLabel.Location = new Point(12, 9);
			m_titleLabel.Size = new Size(416, 20);
			m_titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			m_grid.Location = new Point(12, 32);
			m_grid.Size = new Size(416, 180);
			m_grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_grid.AllowUserToAddRows = false;
			m_grid.AllowUserToDeleteRows = false;
			m_grid.RowHeadersVisible = false;
			m_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			m_grid.Columns.Add("Name", "Parameter");
			m_grid.Columns.Add("Type", "Data type");
			m_grid.Columns.Add("Value", "Value");
			m_grid.Columns[0].ReadOnly = true;
			m_grid.Columns[1].ReadOnly = true;

			m_okButton.Text = "OK";
			m_okButton.Location = new Point(272, 222);
			m_okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_okButton.DialogResult = DialogResult.OK;
			m_okButton.Click += new EventHandler(okButton_Click);
			m_cancelButton.Text = "Cancel";
			m_cancelButton.Location = new Point(353, 222);
			m_cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_cancelButton.DialogResult = DialogResult.Cancel;

			Text = "Parameter Values";
			ClientSize = new Size(440, 257);
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = m_okButton;
			CancelButton = m_cancelButton;
			Controls.AddRange(new Control[] { m_titleLabel, m_grid, m_okButton, m_cancelButton });
			ResumeLayout(false);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			m_grid.EndEdit();
			int i = 0;
			foreach (IBMDB2Param param in m_params.Values)
			{
				object value = m_grid.Rows[i++].Cells[2].Value;
				string text = (value == null) ? null : value.ToString();
				param.paramValue = (text == null || text.Length == 0) ? null : text;
			}
		}
	}
}
