using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers.Oledb
{
	/// <summary>
	/// The source of an OLE DB table function's data: a table of the OLE DB provider (picked from
	/// comboTblName) or a query typed in ibmvssqlEditor1. The data view listens to the radio
	/// buttons, the table list and the editor; btnQueryBuilder raises ButtonClicked, which the
	/// view answers by opening the query designer.
	/// </summary>
	public class OLEDBSourceDataWidget : IBMVSWidgetManager
	{
		public delegate void ButtonClickedEventHandler(object sender, EventArgs e);

		/// <summary>Raised when the query builder button is clicked.</summary>
		public event ButtonClickedEventHandler ButtonClicked;

		public RadioButton radioBtnTbl;
		public RadioButton radioBtnQuery;
		public ComboBox comboTblName;
		public IBMVSSQLEditor ibmvssqlEditor1;
		public Button btnQueryBuilder;
		public Button btnExecuteQuery;

		private VSConnection vsConn;
		private DataTable m_Table;

		public OLEDBSourceDataWidget()
		{
			InitializeComponent();
		}

		public VSConnection Connection
		{
			get { return vsConn; }
			set { vsConn = value; }
		}

		public DataTable Table
		{
			get { return m_Table; }
			set { m_Table = value; }
		}

		private void InitializeComponent()
		{
			this.radioBtnTbl = new RadioButton();
			this.radioBtnQuery = new RadioButton();
			this.comboTblName = new ComboBox();
			this.ibmvssqlEditor1 = new IBMVSSQLEditor();
			this.btnQueryBuilder = new Button();
			this.btnExecuteQuery = new Button();
			this.SuspendLayout();

			this.radioBtnTbl.Name = "radioBtnTbl";
			this.radioBtnTbl.Text = "&Table:";
			this.radioBtnTbl.Location = new Point(3, 4);
			this.radioBtnTbl.Size = new Size(80, 20);
			this.radioBtnTbl.Checked = true;
			this.radioBtnTbl.TabIndex = 0;
			this.radioBtnTbl.CheckedChanged += new EventHandler(this.radio_CheckedChanged);

			this.comboTblName.Name = "comboTblName";
			this.comboTblName.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboTblName.Location = new Point(86, 3);
			this.comboTblName.Size = new Size(284, 21);
			this.comboTblName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.comboTblName.TabIndex = 1;

			this.radioBtnQuery.Name = "radioBtnQuery";
			this.radioBtnQuery.Text = "&Query:";
			this.radioBtnQuery.Location = new Point(3, 30);
			this.radioBtnQuery.Size = new Size(80, 20);
			this.radioBtnQuery.TabIndex = 2;
			this.radioBtnQuery.CheckedChanged += new EventHandler(this.radio_CheckedChanged);

			this.ibmvssqlEditor1.Name = "ibmvssqlEditor1";
			this.ibmvssqlEditor1.Location = new Point(3, 54);
			this.ibmvssqlEditor1.Size = new Size(367, 128);
			this.ibmvssqlEditor1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ibmvssqlEditor1.TabIndex = 3;
			this.ibmvssqlEditor1.TextChanged += new EventHandler(this.ibmvssqlEditor1_TextChanged);

			this.btnQueryBuilder.Name = "btnQueryBuilder";
			this.btnQueryBuilder.Text = "Query &Builder...";
			this.btnQueryBuilder.AutoSize = true;
			this.btnQueryBuilder.Location = new Point(3, 188);
			this.btnQueryBuilder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnQueryBuilder.TabIndex = 4;
			this.btnQueryBuilder.Click += new EventHandler(this.btnQueryBuilder_Click);

			this.btnExecuteQuery.Name = "btnExecuteQuery";
			this.btnExecuteQuery.Text = "E&xecute Query";
			this.btnExecuteQuery.AutoSize = true;
			this.btnExecuteQuery.Location = new Point(270, 188);
			this.btnExecuteQuery.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnExecuteQuery.TabIndex = 5;

			this.Controls.AddRange(new Control[] {
				this.radioBtnTbl, this.comboTblName, this.radioBtnQuery,
				this.ibmvssqlEditor1, this.btnQueryBuilder, this.btnExecuteQuery });
			this.Name = "OLEDBSourceDataWidget";
			this.Size = new Size(376, 218);
			this.ResumeLayout(false);

			EnableForSource();
		}

		/// <summary>
		/// Passes the data connection to the SQL editor as well, for its name completion.
		/// </summary>
		public void Init(string dataConnectionXML)
		{
			this.DataConnectionXML = dataConnectionXML;
			this.ibmvssqlEditor1.DataConnectionXML = dataConnectionXML;
		}

		/// <summary>
		/// Fills the table list with the provider's tables. With no tables the table choice is
		/// disabled, the query choice is selected, and false is returned.
		/// </summary>
		public bool initializeTblsCombo(ArrayList tables)
		{
			this.comboTblName.Items.Clear();
			if (tables == null || tables.Count == 0)
			{
				this.comboTblName.Enabled = false;
				this.radioBtnTbl.Enabled = false;
				this.radioBtnQuery.Checked = true;
				return false;
			}
			foreach (object table in tables)
			{
				if (table != null)
					this.comboTblName.Items.Add(table.ToString());
			}
			this.radioBtnTbl.Enabled = true;
			EnableForSource();
			return this.comboTblName.Items.Count > 0;
		}

		public override void NLSize()
		{
			this.TitleCaption = CNLS.loadString("OLEDBSRCDATA_WGT_SECTION_TITLE");
			this.btnQueryBuilder.Text = CNLS.loadString("WIZ_QUERY_BUILDER_BTN");
		}

		public override void Accesselize()
		{
			Control[] named = { this.radioBtnTbl, this.radioBtnQuery, this.btnQueryBuilder, this.btnExecuteQuery };
			foreach (Control c in named)
			{
				string text = c.Text.Replace("&", "");
				c.AccessibleName = text;
				c.AccessibleDescription = text;
				this.AssignTheHotKey(c.Text, c);
			}
			this.comboTblName.AccessibleName = this.radioBtnTbl.AccessibleName;
			this.ibmvssqlEditor1.AccessibleName = this.radioBtnQuery.AccessibleName;
		}

		/// <summary>
		/// The table list works in table mode; the editor in query mode. The query runs only when
		/// there is text to run. The query builder is turned off in table mode; in query mode the
		/// data view turns it on when the provider connection allows it.
		/// </summary>
		private void EnableForSource()
		{
			bool table = this.radioBtnTbl.Checked;
			this.comboTblName.Enabled = table && this.radioBtnTbl.Enabled;
			this.ibmvssqlEditor1.Enabled = !table;
			if (table)
				this.btnQueryBuilder.Enabled = false;
			this.btnExecuteQuery.Enabled = !table && this.ibmvssqlEditor1.Text.Trim().Length > 0;
		}

		private void radio_CheckedChanged(object sender, EventArgs e)
		{
			EnableForSource();
		}

		private void ibmvssqlEditor1_TextChanged(object sender, EventArgs e)
		{
			this.btnExecuteQuery.Enabled = this.radioBtnQuery.Checked && this.ibmvssqlEditor1.Text.Trim().Length > 0;
		}

		private void btnQueryBuilder_Click(object sender, EventArgs e)
		{
			if (ButtonClicked != null)
				ButtonClicked(this, e);
		}
	}
}
