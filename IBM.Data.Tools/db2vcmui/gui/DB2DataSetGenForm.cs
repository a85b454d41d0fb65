/*
 * Collects a DataSet name and an add-to-designer choice, and lists the adapter's table mapping
 * names for display only. On OK it finds the active project through the DTE code bridge, then
 * calls the generator with a list that holds just this adapter. Only a successful generator call
 * sets DialogResult.OK and closes the dialog; a failure shows its message and keeps the dialog
 * open.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using EnvDTE;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// The dialog of the adapter designer's "Generate DataSet" verb: the name of the new typed
	/// DataSet and whether an instance of it goes on the designer; the tables are those of the
	/// adapter's table mappings. OK writes the DataSet's schema into the active project through
	/// IBMVSDataSetGenerator.
	/// </summary>
	internal class DB2DataSetGenForm : Form
	{
		private DB2DataAdapter m_dataAdapter;
		private Label m_nameLabel;
		private TextBox m_nameBox;
		private Label m_tablesLabel;
		private ListBox m_tablesList;
		private CheckBox m_addToDesignerBox;
		private Button m_okButton;
		private Button m_cancelButton;

		public DB2DataSetGenForm(DB2DataAdapter da)
		{
			m_dataAdapter = da;
			InitializeComponent();
			// The suggested name is the generator's DEFAULT_NAME followed by "1".
			m_nameBox.Text = IBMVSDataSetGenerator.DEFAULT_NAME + "1";
			ArrayList tables = IBMVSDataSetGenerator.GetTheListOfTableMappingNames(da);
			// A null list leaves the tables box empty; OK never reads this box.
			if (tables != null)
				foreach (string table in tables)
					m_tablesList.Items.Add(table);
		}

		private void InitializeComponent()
		{
			m_nameLabel = new Label();
			m_nameBox = new TextBox();
			m_tablesLabel = new Label();
			m_tablesList = new ListBox();
			m_addToDesignerBox = new CheckBox();
			m_okButton = new Button();
			m_cancelButton = new Button();
			SuspendLayout();

			m_nameLabel.Text = "DataSet name:";
			m_nameLabel.Location = new Point(12, 15);
			m_nameLabel.Size = new Size(100, 20);
			m_nameBox.Location = new Point(115, 12);
			m_nameBox.Size = new Size(250, 20);
			m_tablesLabel.Text = "Tables:";
			m_tablesLabel.Location = new Point(12, 45);
			m_tablesLabel.Size = new Size(100, 20);
			m_tablesList.Location = new Point(115, 45);
			m_tablesList.Size = new Size(250, 100);
			m_addToDesignerBox.Text = "Add this DataSet to the designer";
			m_addToDesignerBox.Checked = true;
			m_addToDesignerBox.Location = new Point(115, 155);
			m_addToDesignerBox.Size = new Size(250, 20);
			m_okButton.Text = "OK";
			m_okButton.Location = new Point(209, 190);
			m_okButton.Click += new EventHandler(okButton_Click);
			m_cancelButton.Text = "Cancel";
			m_cancelButton.Location = new Point(290, 190);
			m_cancelButton.DialogResult = DialogResult.Cancel;

			Text = "Generate DataSet";
			ClientSize = new Size(380, 225);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			AcceptButton = m_okButton;
			CancelButton = m_cancelButton;
			Controls.AddRange(new Control[] { m_nameLabel, m_nameBox, m_tablesLabel, m_tablesList, m_addToDesignerBox, m_okButton, m_cancelButton });
			ResumeLayout(false);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			string name = m_nameBox.Text.Trim();
			// Trim makes a name of only spaces count as empty.
			if (name.Length == 0)
			{
				MessageBox.Show(this, "Type a name for the DataSet.", Text);
				return;
			}
			IBMVSCodeBridge bridge = IBMVSCodeBridge.GetInstance(nongui.utilities.Utilities.GetTheDTEInstanceObject());
			Project project = (bridge == null) ? null : bridge.GetTheCurrentActiveProject();
			// A missing bridge and a missing active project both end here, with the same message.
			if (project == null)
			{
				MessageBox.Show(this, "Open the form of the data adapter in a project first.", Text);
				return;
			}
			// The generator takes the tables from the adapter's select shape; the key names the
			// adapter.
			SortedList adapters = new SortedList();
			// An adapter with no site is keyed by the DataSet name instead of its component name.
			adapters.Add((m_dataAdapter.Site == null) ? name : m_dataAdapter.Site.Name, m_dataAdapter);
			try
			{
				string xsdFileName;
				// The xsd file name that comes back is not used here.
				IBMVSDataSetGenerator.GenerateTheDataSet(project, name, null, adapters, out xsdFileName, m_addToDesignerBox.Checked);
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				// Any exception from generation is shown, and the user can change the name or
				// cancel.
				MessageBox.Show(this, ex.Message, Text);
			}
		}
	}
}
