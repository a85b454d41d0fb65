using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.db2vcutl91.util
{
	/// <summary>
	/// The advanced options of a data web service: the application server it is deployed to and
	/// the names of its deployment. On OK, ds holds them in the layout the web service view reads:
	///   table 0 SERVER  one row: product name, server name, install folder, host;
	///   table 1 PORT    one row: the server's HTTP port;
	///   table 2 LOGIN   one row: user, password of the server's deployer;
	///   table 3 PARAMS  name/value rows: context root, data source artifact id, data source group id;
	///   table 4 OPTIONS one row: option, description, "Y"/"N" (open the test client after deploy).
	/// Saved server settings are read from SERVER_TABLE on the web service's database (name,
	/// ISDEFAULT flag and the settings as a binary-serialized DataSet); the built-in products are
	/// offered when there are none.
	/// </summary>
	public class WebSvceAdvOptionsWidget : Form
	{
		public const string SERVER_TABLE = "SYSWS.DTWSSRV95";
		public const string WASCE = "IBM WebSphere Application Server Community Edition v1.1";
		public const string TOMCAT = "Apache Tomcat v5.5";

		/// <summary>The options, filled by initParamGrid and the populate methods, taken on OK.</summary>
		public DataSet ds;

		private DataConn m_dc;
		private ComboBox cmbServer;
		private TextBox txtHome;
		private TextBox txtHost;
		private TextBox txtPort;
		private TextBox txtUser;
		private TextBox txtPassword;
		private DataGridView gridParams;
		private CheckBox chkTestClient;
		private Button btnOK;
		private Button btnCancel;

		public WebSvceAdvOptionsWidget()
		{
			InitializeComponent();
			ds = NewOptions(WASCE, "");
			ShowOptions();
		}

		private void InitializeComponent()
		{
			this.Text = "Advanced Options";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(460, 390);

			this.cmbServer = new ComboBox();
			this.cmbServer.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbServer.SelectedIndexChanged += new EventHandler(this.cmbServer_SelectedIndexChanged);
			this.txtHome = new TextBox();
			this.txtHost = new TextBox();
			this.txtPort = new TextBox();
			this.txtUser = new TextBox();
			this.txtPassword = new TextBox();
			this.txtPassword.UseSystemPasswordChar = true;

			string[] labels = { "&Server:", "Install &folder:", "&Host:", "P&ort:", "&User ID:", "Pass&word:" };
			Control[] fields = { cmbServer, txtHome, txtHost, txtPort, txtUser, txtPassword };
			for (int i = 0; i < labels.Length; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				label.Location = new Point(8, 11 + i * 28);
				label.Size = new Size(100, 20);
				fields[i].Location = new Point(112, 8 + i * 28);
				fields[i].Size = new Size(336, 21);
				fields[i].AccessibleName = labels[i].Replace("&", "").TrimEnd(':');
				this.Controls.Add(label);
				this.Controls.Add(fields[i]);
			}

			this.gridParams = new DataGridView();
			this.gridParams.Location = new Point(8, 178);
			this.gridParams.Size = new Size(440, 140);
			this.gridParams.AllowUserToAddRows = false;
			this.gridParams.AllowUserToDeleteRows = false;
			this.gridParams.AccessibleName = "Deployment names";
			this.Controls.Add(this.gridParams);

			this.chkTestClient = new CheckBox();
			this.chkTestClient.Text = "Open the &test client after deployment";
			this.chkTestClient.Location = new Point(8, 324);
			this.chkTestClient.Size = new Size(440, 20);
			this.Controls.Add(this.chkTestClient);

			this.btnOK = new Button();
			this.btnOK.Text = "OK";
			this.btnOK.Location = new Point(292, 356);
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel = new Button();
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Location = new Point(373, 356);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
		}

		/// <summary>
		/// Starts from the defaults for the service: its context root is the service name, its
		/// data source is named after the connection's database.
		/// </summary>
		public void initParamGrid(string serviceName, DataConn dc)
		{
			m_dc = dc;
			string database = dc != null && dc.Name != null ? dc.Name : "";
			ds = NewOptions(WASCE, serviceName);
			ds.Tables[3].Rows[1][1] = "jdbc" + database;
			ShowOptions();
		}

		/// <summary>
		/// Lists the saved server settings by name, then the built-in products not among them.
		/// </summary>
		public void populateServersFromDB()
		{
			cmbServer.Items.Clear();
			DataTable saved = ReadSavedServers();
			if (saved != null)
			{
				foreach (DataRow row in saved.Rows)
					cmbServer.Items.Add(row["NAME"].ToString().Trim());
			}
			foreach (string product in new string[] { WASCE, TOMCAT })
			{
				if (!cmbServer.Items.Contains(product))
					cmbServer.Items.Add(product);
			}
			SelectServer(ds.Tables[0].Rows[0][0].ToString());
		}

		/// <summary>
		/// Takes the saved settings marked as the default, keeping this service's context root.
		/// </summary>
		public void populateDefaultAdvOptionsFromDB()
		{
			DataTable saved = ReadSavedServers();
			if (saved == null)
				return;
			foreach (DataRow row in saved.Rows)
			{
				if (!"Y".Equals(row["ISDEFAULT"].ToString().Trim()))
					continue;
				DataSet stored = Deserialize(row["PROPERTYINFO"] as byte[]);
				if (stored == null || stored.Tables.Count < 5)
					return;
				string contextRoot = ds.Tables[3].Rows[0][1].ToString();
				ds = stored;
				if (contextRoot.Length > 0)
					ds.Tables[3].Rows[0][1] = contextRoot;
				ShowOptions();
				return;
			}
		}

		/// <summary>
		/// The options of the given product with empty server details; the context root is the
		/// service name.
		/// </summary>
		public static DataSet NewOptions(string product, string serviceName)
		{
			bool tomcat = product == TOMCAT;
			DataSet options = new DataSet("ADVOPTIONS");
			DataTable server = options.Tables.Add("SERVER");
			server.Columns.Add("PRODUCT");
			server.Columns.Add("NAME");
			server.Columns.Add("HOME");
			server.Columns.Add("HOST");
			server.Rows.Add(product, product, "", "localhost");
			DataTable port = options.Tables.Add("PORT");
			port.Columns.Add("PORT");
			port.Rows.Add("8080");
			DataTable login = options.Tables.Add("LOGIN");
			login.Columns.Add("USER");
			login.Columns.Add("PASSWORD");
			login.Rows.Add(tomcat ? "admin" : "system", "");
			DataTable parms = options.Tables.Add("PARAMS");
			parms.Columns.Add("NAME");
			parms.Columns.Add("VALUE");
			parms.Rows.Add("Context root", serviceName);
			parms.Rows.Add("Data source artifact ID", "");
			parms.Rows.Add("Data source group ID", "console.dbpool");
			DataTable flags = options.Tables.Add("OPTIONS");
			flags.Columns.Add("OPTION");
			flags.Columns.Add("DESCRIPTION");
			flags.Columns.Add("VALUE");
			flags.Rows.Add("TESTCLIENT", "Open the test client after deployment", "Y");
			return options;
		}

		private DataTable ReadSavedServers()
		{
			if (m_dc == null || m_dc.VsConnInst == null)
				return null;
			try
			{
				VSCommand cmd = m_dc.VsConnInst.CreateCommand("SELECT NAME, ISDEFAULT, PROPERTYINFO FROM " + SERVER_TABLE, CommandType.Text);
				VSDataReader reader = cmd.ExecuteReader();
				DataTable table = new DataTable();
				table.Load(reader.DbDataReaderInst);
				return table;
			}
			catch
			{
				// No saved servers: the table is created when settings are first saved.
				return null;
			}
		}

		private static DataSet Deserialize(byte[] blob)
		{
			if (blob == null || blob.Length == 0)
				return null;
			try
			{
				return new BinaryFormatter().Deserialize(new MemoryStream(blob)) as DataSet;
			}
			catch
			{
				return null;
			}
		}

		private void SelectServer(string name)
		{
			int index = cmbServer.Items.IndexOf(name);
			if (index < 0 && name.Length > 0)
				index = cmbServer.Items.Add(name);
			cmbServer.SelectedIndex = index;
		}

		private void ShowOptions()
		{
			DataRow server = ds.Tables[0].Rows[0];
			SelectServer(server[0].ToString());
			txtHome.Text = server[2].ToString();
			txtHost.Text = server[3].ToString();
			txtPort.Text = ds.Tables[1].Rows[0][0].ToString();
			txtUser.Text = ds.Tables[2].Rows[0][0].ToString();
			txtPassword.Text = ds.Tables[2].Rows[0][1].ToString();
			gridParams.DataSource = ds.Tables[3];
			chkTestClient.Checked = "Y".Equals(ds.Tables[4].Rows[0][2].ToString());
		}

		private void cmbServer_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ds == null || cmbServer.SelectedItem == null)
				return;
			ds.Tables[0].Rows[0][0] = cmbServer.SelectedItem.ToString();
			ds.Tables[0].Rows[0][1] = cmbServer.SelectedItem.ToString();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			int port;
			if (!int.TryParse(txtPort.Text.Trim(), out port) || port <= 0 || port > 65535)
			{
				MessageBox.Show(this, "Enter the server's port, a number from 1 to 65535.", this.Text);
				txtPort.Focus();
				return;
			}
			DataRow server = ds.Tables[0].Rows[0];
			server[2] = txtHome.Text.Trim();
			server[3] = txtHost.Text.Trim().Length > 0 ? txtHost.Text.Trim() : "localhost";
			ds.Tables[1].Rows[0][0] = port.ToString();
			ds.Tables[2].Rows[0][0] = txtUser.Text.Trim();
			ds.Tables[2].Rows[0][1] = txtPassword.Text;
			ds.Tables[4].Rows[0][2] = chkTestClient.Checked ? "Y" : "N";
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
