using System;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Widgets
{
	/// <summary>
	/// The dialog the operations grid of a data web service opens to edit an operation's SQL
	/// statement in the SQL editor; the caller reads the statement back from ibmvssqlEditor1.
	/// </summary>
	public class EditOperationWidget : Form
	{
		public IBMVSSQLEditor ibmvssqlEditor1;
		private Button m_okButton;
		private Button m_cancelButton;
		private string m_originalText;

		public EditOperationWidget()
		{
			ibmvssqlEditor1 = new IBMVSSQLEditor();
			m_okButton = new Button();
			m_cancelButton = new Button();
			SuspendLayout();
			ibmvssqlEditor1.Location = new Point(12, 12);
			ibmvssqlEditor1.Size = new Size(480, 260);
			ibmvssqlEditor1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_okButton.Text = "OK";
			m_okButton.Location = new Point(336, 282);
			m_okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_okButton.DialogResult = DialogResult.OK;
			m_cancelButton.Text = "Cancel";
			m_cancelButton.Location = new Point(417, 282);
			m_cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_cancelButton.DialogResult = DialogResult.Cancel;
			m_cancelButton.Click += new EventHandler(cancelButton_Click);
			Text = "Edit Operation";
			ClientSize = new Size(504, 317);
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = m_okButton;
			CancelButton = m_cancelButton;
			Controls.AddRange(new Control[] { ibmvssqlEditor1, m_okButton, m_cancelButton });
			ResumeLayout(false);
		}

		/// <summary>
		/// Sets the editor up for the connection (its completion reads the connection's catalog)
		/// and puts the statement in it.
		/// </summary>
		public void initSQLEditor(string dataConnXML, DataConn dc, string sql)
		{
			if (dataConnXML != null)
				ibmvssqlEditor1.Initialize(dataConnXML);
			m_originalText = sql;
			ibmvssqlEditor1.Text = sql;
		}

		/// <summary>
		/// Cancel leaves the statement as it was.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			ibmvssqlEditor1.Text = m_originalText;
		}
	}
}
