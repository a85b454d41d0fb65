/*
 * Decomposes an XML document into the mapped tables so that a registered annotated schema can be
 * tried out, then reports how it went. The caller sets the public fields, the registered schema's
 * two name parts and the connection, before showing the form. OnShown writes these into the label.
 * The Test button loads the document, calls the decomposition procedure on the connection and
 * shows either the success text or the exception's message.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// Tests an annotated schema registered for decomposition (the mapping designer's Test
	/// command): an XML document, read from a file or, for a schema taken from a web service
	/// (chkBoxWS), from the service's address, is decomposed into the mapped tables through
	/// SYSPROC.XDBDECOMPXML with the registered schema xsrschema.xsrname.
	/// </summary>
	public class AnnotationTestForm : Form
	{
		/// <summary>
		/// xsrschema and xsrname are both passed to XDBDECOMPXML and shown as xsrschema.xsrname.
		/// </summary>
		public string xsrschema;
		public string xsrname;
		/// <summary>
		/// This is put into the document box when the web service box is checked while the box is
		/// empty. It is empty by default.
		/// </summary>
		public string wsdlURL = "";
		/// <summary>
		/// With no connection the Test button does nothing.
		/// </summary>
		public VSConnection vsConn;
		/// <summary>
		/// This is public, so the caller can check it before showing the form.
		/// </summary>
		public CheckBox chkBoxWS;
		private Label lblSchema;
		private Label lblDocument;
		private TextBox txtDocument;
		private Button btnBrowse;
		private Button btnTest;
		private Button btnClose;

		public AnnotationTestForm()
		{
			this.lblSchema = new Label();
			this.lblDocument = new Label();
			this.txtDocument = new TextBox();
			this.btnBrowse = new Button();
			this.chkBoxWS = new CheckBox();
			this.btnTest = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();
			this.lblSchema.AutoSize = true;
			this.lblSchema.Location = new System.Drawing.Point(8, 10);
			this.lblDocument.AutoSize = true;
			this.lblDocument.Location = new System.Drawing.Point(8, 38);
			this.lblDocument.Text = "XML document:";
			this.txtDocument.Location = new System.Drawing.Point(100, 35);
			this.txtDocument.Size = new System.Drawing.Size(250, 20);
			this.txtDocument.TabIndex = 0;
			this.btnBrowse.Location = new System.Drawing.Point(356, 33);
			this.btnBrowse.Size = new System.Drawing.Size(28, 23);
			this.btnBrowse.Text = "...";
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
			this.chkBoxWS.AutoSize = true;
			this.chkBoxWS.Location = new System.Drawing.Point(100, 62);
			this.chkBoxWS.Text = "Document from the web service";
			this.chkBoxWS.TabIndex = 2;
			this.chkBoxWS.CheckedChanged += new EventHandler(this.chkBoxWS_CheckedChanged);
			this.btnTest.Location = new System.Drawing.Point(228, 92);
			this.btnTest.Text = CNLS.loadString("AXSM_LINK_TEST").Replace("&", "");
			this.btnTest.TabIndex = 3;
			this.btnTest.Click += new EventHandler(this.btnTest_Click);
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(309, 92);
			this.btnClose.Text = CNLS.loadString("CANCEL_BUTTON");
			this.btnClose.TabIndex = 4;
			this.AcceptButton = this.btnTest;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(392, 124);
			this.Controls.AddRange(new Control[] { this.lblSchema, this.lblDocument, this.txtDocument, this.btnBrowse, this.chkBoxWS, this.btnTest, this.btnClose });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = CNLS.loadString("AXSM_LINK_TEST").Replace("&", "");
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The label is set here rather than in the constructor, so names the caller assigns
			// after construction still appear.
			this.lblSchema.Text = "XML schema: " + xsrschema + "." + xsrname;
		}

		/// <summary>
		/// A document from the web service is read from its address, at first the one the schema
		/// came from.
		/// </summary>
		private void chkBoxWS_CheckedChanged(object sender, EventArgs e)
		{
			// A service address is typed, not browsed for. Unchecking does not clear the text.
			this.btnBrowse.Enabled = !this.chkBoxWS.Checked;
			if (this.chkBoxWS.Checked && this.txtDocument.Text.Trim().Length == 0)
				this.txtDocument.Text = wsdlURL;
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "XML files (*.xml)|*.xml|All files|*.*";
			if (dlg.ShowDialog(this) == DialogResult.OK)
				this.txtDocument.Text = dlg.FileName;
		}

		/// <summary>
		/// Decomposes the document; the result or the error is shown and written to the output.
		/// </summary>
		private void btnTest_Click(object sender, EventArgs e)
		{
			string location = this.txtDocument.Text.Trim();
			// An empty location or a missing connection returns silently, with no message or
			// output.
			if (location.Length == 0 || vsConn == null)
				return;
			string message;
			try
			{
				XmlDocument document = new XmlDocument();
				// Without a resolver, external DTDs or entities that the document refers to are
				// not fetched while it loads.
				document.XmlResolver = null;
				// XmlDocument.Load takes either a file path or a URL, so files and web service
				// addresses follow the same path.
				document.Load(location);
				// The five markers take the parameters below in the order they are added, so that
				// order must match the procedure's argument order. The last three arguments are
				// NULL.
				DB2Command cmd = new DB2Command("CALL SYSPROC.XDBDECOMPXML(?, ?, ?, ?, ?, NULL, NULL, NULL)", vsConn.DbConnectionInst as DB2Connection);
				cmd.Parameters.Add("RSCHEMA", DB2Type.VarChar).Value = xsrschema;
				cmd.Parameters.Add("XMLSCHEMANAME", DB2Type.VarChar).Value = xsrname;
				// The document goes to the procedure as the UTF-8 bytes of its loaded markup, not
				// as the raw file.
				cmd.Parameters.Add("XMLDOC", DB2Type.Blob).Value = Encoding.UTF8.GetBytes(document.OuterXml);
				cmd.Parameters.Add("DOCUMENTID", DB2Type.VarChar).Value = Path.GetFileName(location);
				cmd.Parameters.Add("VALIDATION", DB2Type.Integer).Value = 0;
				// The connection is opened only if it is closed, so an open connection is reused
				// as it is.
				if (vsConn.DbConnectionInst.State == ConnectionState.Closed)
					vsConn.DbConnectionInst.Open();
				cmd.ExecuteNonQuery();
				message = "The document " + location + " was decomposed with " + xsrschema + "." + xsrname + ".";
			}
			catch (Exception ex)
			{
				// Any failure, whether in loading, connecting or the procedure, ends up here, and
				// its message is reported the same way as a success.
				message = ex.Message;
			}
			IBMVSDesigner.WriteOutput(message);
			MessageBox.Show(this, message, this.Text);
		}
	}
}
