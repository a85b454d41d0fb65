using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcnui;

namespace IBM.Data.Tools.Widgets
{
	/// <summary>
	/// The OLE DB source of an OLE DB table function: one of the OLE DB connections of Server
	/// Explorer (offered only when the DB2 server runs on this machine, where those connections
	/// also work for the server; the view enables the choice) or a connection string typed in.
	/// The function view tests the connection on the server (btnTestOLEDBConn) through vsConn.
	/// </summary>
	public class OLEDBProviderWidget : IBMVSWidgetManager
	{
		public const string OLEDB_INVARIANT_NAME = "System.Data.OleDb";

		public VSConnection vsConn;
		public RadioButton rbtnSelOLEDBConn;
		public Label lblChooseExistingConn;
		public ComboBox comboChooseExistingConn;
		public RadioButton rbtnSpecOLEDBCS;
		public TextBox txtSpecOLEDBCS;
		public Button btnTestOLEDBConn;

		public OLEDBProviderWidget()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.rbtnSelOLEDBConn = new RadioButton();
			this.lblChooseExistingConn = new Label();
			this.comboChooseExistingConn = new ComboBox();
			this.rbtnSpecOLEDBCS = new RadioButton();
			this.txtSpecOLEDBCS = new TextBox();
			this.btnTestOLEDBConn = new Button();
			this.SuspendLayout();

			this.rbtnSelOLEDBConn.Name = "rbtnSelOLEDBConn";
			this.rbtnSelOLEDBConn.Text = "Use an &existing OLE DB connection";
			this.rbtnSelOLEDBConn.Location = new Point(3, 4);
			this.rbtnSelOLEDBConn.Size = new Size(360, 20);
			this.rbtnSelOLEDBConn.Enabled = false;
			this.rbtnSelOLEDBConn.TabIndex = 0;
			this.rbtnSelOLEDBConn.CheckedChanged += new EventHandler(this.radio_CheckedChanged);

			this.lblChooseExistingConn.Name = "lblChooseExistingConn";
			this.lblChooseExistingConn.Text = "Connection:";
			this.lblChooseExistingConn.Location = new Point(20, 33);
			this.lblChooseExistingConn.Size = new Size(90, 13);
			this.lblChooseExistingConn.Enabled = false;

			this.comboChooseExistingConn.Name = "comboChooseExistingConn";
			this.comboChooseExistingConn.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboChooseExistingConn.Location = new Point(116, 30);
			this.comboChooseExistingConn.Size = new Size(254, 21);
			this.comboChooseExistingConn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.comboChooseExistingConn.TabIndex = 1;

			this.rbtnSpecOLEDBCS.Name = "rbtnSpecOLEDBCS";
			this.rbtnSpecOLEDBCS.Text = "&Specify a connection string:";
			this.rbtnSpecOLEDBCS.Location = new Point(3, 60);
			this.rbtnSpecOLEDBCS.Size = new Size(360, 20);
			this.rbtnSpecOLEDBCS.Checked = true;
			this.rbtnSpecOLEDBCS.TabIndex = 2;
			this.rbtnSpecOLEDBCS.CheckedChanged += new EventHandler(this.radio_CheckedChanged);

			this.txtSpecOLEDBCS.Name = "txtSpecOLEDBCS";
			this.txtSpecOLEDBCS.Multiline = true;
			this.txtSpecOLEDBCS.ScrollBars = ScrollBars.Vertical;
			this.txtSpecOLEDBCS.Location = new Point(20, 84);
			this.txtSpecOLEDBCS.Size = new Size(350, 60);
			this.txtSpecOLEDBCS.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtSpecOLEDBCS.TabIndex = 3;

			this.btnTestOLEDBConn.Name = "btnTestOLEDBConn";
			this.btnTestOLEDBConn.Text = "&Test Connection";
			this.btnTestOLEDBConn.AutoSize = true;
			this.btnTestOLEDBConn.Location = new Point(20, 150);
			this.btnTestOLEDBConn.Enabled = false;
			this.btnTestOLEDBConn.TabIndex = 4;

			this.Controls.AddRange(new Control[] {
				this.rbtnSelOLEDBConn, this.lblChooseExistingConn, this.comboChooseExistingConn,
				this.rbtnSpecOLEDBCS, this.txtSpecOLEDBCS, this.btnTestOLEDBConn });
			this.Name = "OLEDBProviderWidget";
			this.Size = new Size(376, 180);
			this.ResumeLayout(false);

			EnableForChoice();
		}

		/// <summary>
		/// The connection list works when an existing connection is chosen, the text box and the
		/// test button otherwise.
		/// </summary>
		private void EnableForChoice()
		{
			this.comboChooseExistingConn.Enabled = this.rbtnSelOLEDBConn.Checked;
			this.txtSpecOLEDBCS.Enabled = this.rbtnSpecOLEDBCS.Checked;
			this.btnTestOLEDBConn.Enabled = this.rbtnSelOLEDBConn.Checked
				? this.comboChooseExistingConn.Text.Length > 0 : this.txtSpecOLEDBCS.Text.Length > 0;
		}

		private void radio_CheckedChanged(object sender, EventArgs e)
		{
			EnableForChoice();
		}

		/// <summary>
		/// Lists the OLE DB connections of Server Explorer by name.
		/// </summary>
		public void populateCombo()
		{
			this.comboChooseExistingConn.Items.Clear();
			List<string> names = null;
			if (IBMDesFMPkg.Instance != null && MVSDataHelpers.GetAllConnectionNames(
				IBMDesFMPkg.Instance.GetService<DataExplorerConnectionManager>(),
				IBMDesFMPkg.Instance.GetService<DataProviderManager>(), OLEDB_INVARIANT_NAME, out names))
			{
				foreach (string name in names)
					this.comboChooseExistingConn.Items.Add(name);
			}
			if (this.comboChooseExistingConn.Items.Count > 0)
				this.comboChooseExistingConn.SelectedIndex = 0;
		}

		/// <summary>
		/// The chosen connection string as it is: the one of the chosen Server Explorer connection,
		/// or the one typed in; null when there is none.
		/// </summary>
		private string ConnectionString()
		{
			string connString = null;
			if (this.rbtnSelOLEDBConn.Checked)
			{
				if (IBMDesFMPkg.Instance != null && this.comboChooseExistingConn.Text.Length > 0)
				{
					MVSDataHelpers.ConnectionStringFromConnectionName(
						IBMDesFMPkg.Instance.GetService<DataConnectionFactory>(),
						IBMDesFMPkg.Instance.GetService<DataExplorerConnectionManager>(),
						this.comboChooseExistingConn.Text, out connString);
				}
			}
			else
			{
				connString = this.txtSpecOLEDBCS.Text.Trim();
			}
			if (connString == null || connString.Length == 0)
				return null;
			return connString;
		}

		/// <summary>
		/// The connection string as an SQL string literal (quotes doubled), the form the server's
		/// OLE DB functions take it in; null when there is none.
		/// </summary>
		public string GetConnString()
		{
			string connString = ConnectionString();
			if (connString == null)
				return null;
			return "'" + connString.Replace("'", "''") + "'";
		}

		/// <summary>
		/// The names of the tables and views the OLE DB source offers; empty when it cannot be
		/// reached from here.
		/// </summary>
		public ArrayList GetTblsInConn()
		{
			ArrayList tables = new ArrayList();
			string connString = ConnectionString();
			if (connString == null)
				return tables;
			try
			{
				using (OleDbConnection conn = new OleDbConnection(connString))
				{
					conn.Open();
					DataTable schema = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
					foreach (DataRow row in schema.Rows)
					{
						string type = row["TABLE_TYPE"].ToString();
						if (type == "TABLE" || type == "VIEW")
							tables.Add(row["TABLE_NAME"].ToString());
					}
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceError, ex.Message);
			}
			return tables;
		}

		public override void NLSize()
		{
			this.TitleCaption = CNLS.loadString("OLEDBPROVIDER_WGT_SECTION_TITLE");
			this.rbtnSelOLEDBConn.Text = CNLS.loadString("OLEDBPROVIDER_WGT_SEL_CONN");
			this.lblChooseExistingConn.Text = CNLS.loadString("OLEDBPROVIDER_WGT_EXISTING_CONN");
			this.rbtnSpecOLEDBCS.Text = CNLS.loadString("OLEDBPROVIDER_WGT_SPEC_CS");
			this.btnTestOLEDBConn.Text = CNLS.loadString("OLEDB_FN_CONN_SUCCESS");
		}

		public override void Accesselize()
		{
			Control[] named = { this.rbtnSelOLEDBConn, this.rbtnSpecOLEDBCS, this.btnTestOLEDBConn };
			foreach (Control c in named)
			{
				string text = c.Text.Replace("&", "");
				c.AccessibleName = text;
				c.AccessibleDescription = text;
				this.AssignTheHotKey(c.Text, c);
			}
			this.comboChooseExistingConn.AccessibleName = this.lblChooseExistingConn.Text.Replace("&", "");
			this.txtSpecOLEDBCS.AccessibleName = this.rbtnSpecOLEDBCS.AccessibleName;
		}
	}
}
