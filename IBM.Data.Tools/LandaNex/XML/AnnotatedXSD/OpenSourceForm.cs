/*
 * Lets the user pick the schema to map from one of three sources and hands the choice back through
 * UserSelection. The constructor builds the controls and marks UserSelection as no action, so
 * closing the form any way but through OK reads as cancelled. After vsConn is set,
 * LoadSchemaDropDown fills the schema list from SYSCAT.XSROBJECTS, and picking a schema there
 * fills the name list through the same query helper. OK builds a new selection for the checked
 * radio button; for a WSDL it first extracts the schema to a temporary .xsd file. UserSelection
 * and DialogResult change only when that step succeeds, and errors appear in a message box.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace LandaNex.XML.AnnotatedXSD
{
	/// <summary>
	/// Chooses the schema the mapping designer maps (MappingXSD's Add Source): an XML schema
	/// registered in the repository (schema and name), the schema of a web service's WSDL (saved
	/// to a file) or a schema file. UserSelection tells which, isNoAction when cancelled.
	/// </summary>
	public class OpenSourceForm : Form
	{
		public struct _userSelection
		{
			/// <summary>
			/// True only in the instance the constructor creates; btnOK_Click builds a new struct
			/// whose default is false, so the caller can tell OK from cancel.
			/// </summary>
			public bool isNoAction;
			public bool selectedFromXSR;
			public string userXmlSchemaSchema;
			public string userXmlSchemaName;
			public bool isWSDL;
			public string wsdlURL;
			/// <summary>
			/// Holds the chosen schema file, or for a WSDL the path of the .xsd extracted from it.
			/// </summary>
			public string fileName;
		}

		/// <summary>
		/// Finds the schema element by namespace, whatever prefix the WSDL gives it.
		/// </summary>
		private const string XSD_NAMESPACE = "http://www.w3.org/2001/XMLSchema";

		/// <summary>
		/// Must be set before LoadSchemaDropDown; query casts its DbConnectionInst to
		/// DB2Connection.
		/// </summary>
		public VSConnection vsConn;
		public _userSelection UserSelection;
		private RadioButton rbXSR;
		private RadioButton rbWSDL;
		private RadioButton rbFile;
		private ComboBox cmbXSRSchema;
		private ComboBox cmbXSRName;
		private TextBox txtWSDL;
		private TextBox txtFile;
		private Button btnBrowse;
		private Button btnOK;
		private Button btnCancel;

		public OpenSourceForm()
		{
			this.rbXSR = new RadioButton();
			this.rbWSDL = new RadioButton();
			this.rbFile = new RadioButton();
			this.cmbXSRSchema = new ComboBox();
			this.cmbXSRName = new ComboBox();
			this.txtWSDL = new TextBox();
			this.txtFile = new TextBox();
			this.btnBrowse = new Button();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.rbXSR.AutoSize = true;
			this.rbXSR.Location = new System.Drawing.Point(8, 8);
			this.rbXSR.Text = "XML schema repository";
			this.rbXSR.TabIndex = 0;
			this.cmbXSRSchema.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbXSRSchema.Location = new System.Drawing.Point(28, 32);
			this.cmbXSRSchema.Size = new System.Drawing.Size(150, 21);
			this.cmbXSRSchema.TabIndex = 1;
			this.cmbXSRSchema.SelectedIndexChanged += new EventHandler(this.cmbXSRSchema_SelectedIndexChanged);
			this.cmbXSRName.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbXSRName.Location = new System.Drawing.Point(184, 32);
			this.cmbXSRName.Size = new System.Drawing.Size(180, 21);
			this.cmbXSRName.TabIndex = 2;
			this.rbWSDL.AutoSize = true;
			this.rbWSDL.Location = new System.Drawing.Point(8, 62);
			this.rbWSDL.Text = "Web service (WSDL file or URL)";
			this.rbWSDL.TabIndex = 3;
			this.txtWSDL.Location = new System.Drawing.Point(28, 86);
			this.txtWSDL.Size = new System.Drawing.Size(336, 20);
			this.txtWSDL.TabIndex = 4;
			this.rbFile.AutoSize = true;
			// File is the default source, so a dialog whose repository list is empty still has a
			// valid choice.
			this.rbFile.Checked = true;
			this.rbFile.Location = new System.Drawing.Point(8, 114);
			this.rbFile.Text = "XML schema file";
			this.rbFile.TabIndex = 5;
			this.txtFile.Location = new System.Drawing.Point(28, 138);
			this.txtFile.Size = new System.Drawing.Size(302, 20);
			this.txtFile.TabIndex = 6;
			this.btnBrowse.Location = new System.Drawing.Point(336, 136);
			this.btnBrowse.Size = new System.Drawing.Size(28, 23);
			this.btnBrowse.Text = "...";
			this.btnBrowse.TabIndex = 7;
			this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
			this.btnOK.Location = new System.Drawing.Point(208, 172);
			this.btnOK.Text = CNLS.loadString("OK_BUTTON");
			this.btnOK.TabIndex = 8;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// Closes the form without touching UserSelection, so it keeps isNoAction true.
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(289, 172);
			this.btnCancel.Text = CNLS.loadString("CANCEL_BUTTON");
			this.btnCancel.TabIndex = 9;
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(372, 204);
			this.Controls.AddRange(new Control[] { this.rbXSR, this.cmbXSRSchema, this.cmbXSRName, this.rbWSDL, this.txtWSDL,
				this.rbFile, this.txtFile, this.btnBrowse, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Text = CNLS.loadString("AXSM_LINK_SRC").Replace("&", "");
			this.ResumeLayout(false);
			this.PerformLayout();
			this.UserSelection = new _userSelection();
			this.UserSelection.isNoAction = true;
		}

		/// <summary>
		/// Opens the connection when it is closed and leaves it open; a non-null schema is bound to
		/// the statement's single ? marker.
		/// </summary>
		private DataTable query(string sql, string schema)
		{
			DB2Connection conn = vsConn.DbConnectionInst as DB2Connection;
			if (conn.State == ConnectionState.Closed)
				conn.Open();
			DB2Command cmd = new DB2Command(sql, conn);
			if (schema != null)
				cmd.Parameters.Add("OBJECTSCHEMA", DB2Type.VarChar).Value = schema;
			DataTable dt = new DataTable();
			new DB2DataAdapter(cmd).Fill(dt);
			return dt;
		}

		/// <summary>
		/// Lists the schemas that hold completed XML schemas of the connection.
		/// </summary>
		public void LoadSchemaDropDown(string connectionXML)
		{
			// Both lists are cleared, so reloading drops names from an earlier schema.
			this.cmbXSRSchema.Items.Clear();
			this.cmbXSRName.Items.Clear();
			// Without a connection the method returns before the line that sets rbXSR.Enabled, so
			// that setting stays as it was.
			if (vsConn == null)
				return;
			try
			{
				DataTable dt = query("SELECT DISTINCT OBJECTSCHEMA FROM SYSCAT.XSROBJECTS WHERE STATUS = 'C' AND OBJECTTYPE = 'S' ORDER BY 1", null);
				foreach (DataRow row in dt.Rows)
					this.cmbXSRSchema.Items.Add(row[0].ToString().Trim());
			}
			catch (Exception ex)
			{
				// A failed query only writes to output; the list stays empty and rbXSR is then
				// disabled.
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner.WriteOutput(ex.Message);
			}
			this.rbXSR.Enabled = this.cmbXSRSchema.Items.Count > 0;
		}

		private void cmbXSRSchema_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.cmbXSRName.Items.Clear();
			// Choosing a schema switches the source to the repository.
			this.rbXSR.Checked = true;
			try
			{
				DataTable dt = query("SELECT OBJECTNAME FROM SYSCAT.XSROBJECTS WHERE OBJECTSCHEMA = ? AND STATUS = 'C' AND OBJECTTYPE = 'S' ORDER BY 1", this.cmbXSRSchema.Text);
				foreach (DataRow row in dt.Rows)
					this.cmbXSRName.Items.Add(row[0].ToString().Trim());
			}
			catch (Exception ex)
			{
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner.WriteOutput(ex.Message);
			}
			// Selecting the first name means OK has a name unless the schema holds none.
			if (this.cmbXSRName.Items.Count > 0)
				this.cmbXSRName.SelectedIndex = 0;
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "XML Schema file|*.xsd|All files|*.*";
			// Cancelling the file dialog leaves the text and the radio button unchanged.
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				this.txtFile.Text = dlg.FileName;
				this.rbFile.Checked = true;
			}
		}

		/// <summary>
		/// The first XML schema in the WSDL's types, with the namespaces declared above it, saved
		/// beside the other generated files.
		/// </summary>
		private static string schemaFromWSDL(string wsdl)
		{
			XmlDocument doc = new XmlDocument();
			// External DTDs and entities referenced by the WSDL are not fetched.
			doc.XmlResolver = null;
			doc.Load(wsdl);
			// Takes the first schema element in document order; an empty node list returns null
			// here rather than throwing.
			XmlElement schema = doc.GetElementsByTagName("schema", XSD_NAMESPACE)[0] as XmlElement;
			if (schema == null)
				throw new InvalidOperationException("The WSDL " + wsdl + " holds no XML schema.");
			XmlDocument xsd = new XmlDocument();
			XmlElement root = (XmlElement)xsd.ImportNode(schema, true);
			// Copies xmlns declarations from each enclosing element, nearest first, so prefixes
			// used inside the schema still resolve once it is detached; a prefix already on the
			// root keeps its value.
			for (XmlNode ancestor = schema.ParentNode; ancestor is XmlElement; ancestor = ancestor.ParentNode)
			{
				foreach (XmlAttribute attr in ancestor.Attributes)
				{
					if ((attr.Prefix == "xmlns" || attr.Name == "xmlns") && !root.HasAttribute(attr.Name))
						root.SetAttribute(attr.Name, attr.Value);
				}
			}
			xsd.AppendChild(root);
			// For "svc/Orders.asmx?WSDL" the query is dropped, the cut falls after "svc/", and the
			// name becomes "Orders"; a source like "?wsdl" leaves an empty name, which becomes
			// "service".
			string last = wsdl.TrimEnd('/', '\\').Split('?')[0];
			int cut = Math.Max(last.LastIndexOf('/'), last.LastIndexOf('\\'));
			string name = Path.GetFileNameWithoutExtension(last.Substring(cut + 1));
			if (name.Length == 0)
				name = "service";
			string fileName = Path.Combine(Path.GetTempPath(), name + ".xsd");
			// A file of the same name in the temp folder is overwritten.
			xsd.Save(fileName);
			return fileName;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// A new struct keeps fields from unchosen sources at their defaults.
			_userSelection selection = new _userSelection();
			try
			{
				if (this.rbXSR.Checked)
				{
					// A missing name keeps the dialog open with no message.
					if (this.cmbXSRName.Text.Length == 0)
						return;
					selection.selectedFromXSR = true;
					selection.userXmlSchemaSchema = this.cmbXSRSchema.Text;
					selection.userXmlSchemaName = this.cmbXSRName.Text;
				}
				else if (this.rbWSDL.Checked)
				{
					if (this.txtWSDL.Text.Trim().Length == 0)
						return;
					selection.isWSDL = true;
					selection.wsdlURL = this.txtWSDL.Text.Trim();
					// A WSDL that fails to load or holds no schema throws here, and the catch
					// shows the message and keeps the dialog open.
					selection.fileName = schemaFromWSDL(selection.wsdlURL);
				}
				else
				{
					if (this.txtFile.Text.Trim().Length == 0)
						btnBrowse_Click(sender, e);
					selection.fileName = this.txtFile.Text.Trim();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text);
				return;
			}
			// Replaced only after every step above succeeded.
			this.UserSelection = selection;
			this.DialogResult = DialogResult.OK;
		}
	}
}
