/*
 * Shows a table of the connection's tables in a grid so the user can tick the ones to add to the
 * mapping diagram. The caller passes the table in through PopulateTablesAndSchemas, and the grid
 * binds to it. After the dialog closes, SelectedTables returns that same table, with the ticks
 * applied, only when the result is OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// Chooses the tables to add to the mapping diagram: the connection's tables (schema, name)
	/// with the "Selected" check box column the designer adds. SelectedTables is the table after
	/// OK, null after Cancel.
	/// </summary>
	public class frmAddTable : Form
	{
		private DataGridView gridTables;
		private Button btnOK;
		private Button btnCancel;
		/// <summary>
		/// This is the table the grid is bound to. It is kept so that SelectedTables returns the
		/// rows the user edited.
		/// </summary>
		private DataTable m_tables;

		public frmAddTable()
		{
			this.gridTables = new DataGridView();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.gridTables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridTables.Location = new System.Drawing.Point(8, 8);
			this.gridTables.Size = new System.Drawing.Size(420, 300);
			this.gridTables.AllowUserToAddRows = false;
			this.gridTables.AllowUserToDeleteRows = false;
			this.gridTables.RowHeadersVisible = false;
			this.gridTables.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this.gridTables.TabIndex = 0;
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(272, 318);
			this.btnOK.Text = CNLS.loadString("OK_BUTTON");
			this.btnOK.TabIndex = 1;
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(353, 318);
			this.btnCancel.Text = CNLS.loadString("CANCEL_BUTTON");
			this.btnCancel.TabIndex = 2;
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(436, 350);
			this.Controls.AddRange(new Control[] { this.gridTables, this.btnOK, this.btnCancel });
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = CNLS.loadString("AXSM_LINK_TA").Replace("&", "");
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the tables; only the Selected column can be changed.
		/// </summary>
		public void PopulateTablesAndSchemas(DataTable tables)
		{
			m_tables = tables;
			// The grid generates one column per table column. The loop below relies on this to
			// find the Selected column by its DataPropertyName.
			this.gridTables.DataSource = tables;
			foreach (DataGridViewColumn column in this.gridTables.Columns)
				column.ReadOnly = column.DataPropertyName != "Selected";
		}

		public DataTable SelectedTables
		{
			get
			{
				if (this.DialogResult != DialogResult.OK)
					return null;
				// Committing the edit still in progress makes a check box clicked just before OK
				// count in the table.
				this.gridTables.EndEdit();
				// The whole table comes back, every row including those not ticked, so callers
				// read the Selected column to tell them apart.
				return m_tables;
			}
		}
	}
}
