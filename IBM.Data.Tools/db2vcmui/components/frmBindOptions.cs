using System;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcmui.components
{
	/// <summary>
	/// The dialog behind a package's "bind options" property (DB2ProcPackageProperties.QueryDialog):
	/// the property grid's PropertyButton puts the options text in QueryValue, shows the dialog and
	/// reads QueryValue back; OK keeps the text typed, Cancel the text it opened with.
	/// </summary>
	public class frmBindOptions : Form
	{
		private Label m_optionsLabel;
		private TextBox m_optionsBox;
		private Button m_okButton;
		private Button m_cancelButton;
		private string m_queryValue;

		public frmBindOptions()
		{
			m_optionsLabel = new Label();
			m_optionsBox = new TextBox();
			m_okButton = new Button();
			m_cancelButton = new Button();
			SuspendLayout();
			m_optionsLabel.Text = "Bind options:";
			m_optionsLabel.Location = new Point(12, 12);
			m_optionsLabel.Size = new Size(360, 20);
			m_optionsBox.Multiline = true;
			m_optionsBox.ScrollBars = ScrollBars.Vertical;
			m_optionsBox.Location = new Point(12, 35);
			m_optionsBox.Size = new Size(360, 120);
			m_okButton.Text = "OK";
			m_okButton.Location = new Point(216, 165);
			m_okButton.DialogResult = DialogResult.OK;
			m_okButton.Click += new EventHandler(okButton_Click);
			m_cancelButton.Text = "Cancel";
			m_cancelButton.Location = new Point(297, 165);
			m_cancelButton.DialogResult = DialogResult.Cancel;
			Text = "Bind Options";
			ClientSize = new Size(384, 200);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			AcceptButton = m_okButton;
			CancelButton = m_cancelButton;
			Controls.AddRange(new Control[] { m_optionsLabel, m_optionsBox, m_okButton, m_cancelButton });
			ResumeLayout(false);
		}

		/// <summary>
		/// The bind options text.
		/// </summary>
		public object QueryValue
		{
			get { return m_queryValue; }
			set
			{
				m_queryValue = (value == null) ? "" : value.ToString();
				m_optionsBox.Text = m_queryValue;
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			m_queryValue = m_optionsBox.Text.Trim();
		}
	}
}
