/*
 * A modal dialog whose caller sets FileName, VsConnection and optionally applicationObject and
 * DataViewHierarchy before showing it, then reads XSRSchemaName and XSRName once it closes with
 * OK. When the dialog is first shown, empty schema and name boxes are filled with defaults.
 * Register reads the file, calls the two stored procedures inside one transaction and, after the
 * commit, runs the optional COMMENT statement; it then records the names, asks the IDE to refresh
 * Server Explorer and closes the dialog. Any failure is reported and leaves the dialog open, so
 * the user can change the names and try again.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.VisualStudio.Data;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// Registers the annotated schema the mapping designer generated (FileName) in the XML schema
	/// repository, enabled for decomposition, as XSRMainView registers a schema: XSR_REGISTER,
	/// then XSR_COMPLETE, in one transaction, then the comment; Server Explorer gets the new node.
	/// XSRSchemaName and XSRName are the names registered, null when nothing was.
	/// </summary>
	public class frmRegisterAnnotated : Form
	{
		/// <summary>
		/// Path of the generated schema file; its bytes become the registered content and its file
		/// name the schema location.
		/// </summary>
		public string FileName;
		public string DataConXML;
		public _DTE applicationObject;
		public DataViewHierarchyAccessor DataViewHierarchy;
		/// <summary>
		/// Supplies the DB2 connection the statements run on and the default schema.
		/// </summary>
		public VSConnection VsConnection;
		public string XSRName;
		public string XSRSchemaName;
		private Label lblSchema;
		private Label lblName;
		private Label lblComment;
		private TextBox txtSchema;
		private TextBox txtName;
		private TextBox txtComment;
		private Button btnRegister;
		private Button btnCancel;

		public frmRegisterAnnotated()
		{
			this.lblSchema = new Label();
			this.lblName = new Label();
			this.lblComment = new Label();
			this.txtSchema = new TextBox();
			this.txtName = new TextBox();
			this.txtComment = new TextBox();
			this.btnRegister = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.lblSchema.AutoSize = true;
			this.lblSchema.Location = new System.Drawing.Point(8, 11);
			this.lblSchema.Text = "Schema:";
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(8, 37);
			this.lblName.Text = "Name:";
			this.lblComment.AutoSize = true;
			this.lblComment.Location = new System.Drawing.Point(8, 63);
			this.lblComment.Text = "Comment:";
			this.txtSchema.Location = new System.Drawing.Point(90, 8);
			this.txtSchema.Size = new System.Drawing.Size(220, 20);
			this.txtSchema.TabIndex = 0;
			this.txtName.Location = new System.Drawing.Point(90, 34);
			this.txtName.Size = new System.Drawing.Size(220, 20);
			this.txtName.TabIndex = 1;
			this.txtComment.Location = new System.Drawing.Point(90, 60);
			this.txtComment.Size = new System.Drawing.Size(220, 20);
			this.txtComment.TabIndex = 2;
			this.btnRegister.Location = new System.Drawing.Point(154, 92);
			this.btnRegister.Text = "Register";
			this.btnRegister.TabIndex = 3;
			this.btnRegister.Click += new EventHandler(this.btnRegister_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(235, 92);
			this.btnCancel.Text = CNLS.loadString("CANCEL_BUTTON");
			this.btnCancel.TabIndex = 4;
			this.AcceptButton = this.btnRegister;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(318, 124);
			this.Controls.AddRange(new Control[] { this.lblSchema, this.lblName, this.lblComment, this.txtSchema, this.txtName, this.txtComment, this.btnRegister, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Register Annotated XML Schema";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The schema defaults to the connection's current schema, the name to the file's.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Only empty boxes are filled, so values the caller put in before showing are kept;
			// for example, a FileName of "order.xsd" gives the name "ORDER".
			if (VsConnection != null && this.txtSchema.Text.Length == 0)
				this.txtSchema.Text = VsConnection.CurrentSchema;
			if (FileName != null && this.txtName.Text.Length == 0)
				this.txtName.Text = Path.GetFileNameWithoutExtension(FileName).ToUpperInvariant();
		}

		private void btnRegister_Click(object sender, EventArgs e)
		{
			string schema = this.txtSchema.Text.Trim();
			string name = this.txtName.Text.Trim();
			// With no name, file or connection the click does nothing and the dialog stays open.
			if (name.Length == 0 || FileName == null || VsConnection == null)
				return;
			DB2Connection conn = VsConnection.DbConnectionInst as DB2Connection;
			DB2Transaction trans = null;
			try
			{
				// The connection is opened only when closed and is left open afterwards.
				if (conn.State == ConnectionState.Closed)
					conn.Open();
				// The file is read before the transaction begins, so a missing or unreadable file
				// fails while trans is still null and nothing needs rolling back.
				byte[] content = File.ReadAllBytes(FileName);
				trans = conn.BeginTransaction();
				DB2Command register = new DB2Command("SYSPROC.XSR_REGISTER", conn);
				register.CommandType = CommandType.StoredProcedure;
				register.Transaction = trans;
				// An empty schema box is sent as SQL NULL; after success the recorded schema name
				// is then the connection's current schema.
				register.Parameters.Add("RSCHEMA", DB2Type.VarChar).Value = schema.Length == 0 ? (object)DBNull.Value : schema;
				register.Parameters.Add("NAME", DB2Type.VarChar).Value = name;
				register.Parameters.Add("SCHEMALOCATION", DB2Type.VarChar).Value = Path.GetFileName(FileName);
				register.Parameters.Add("CONTENT", DB2Type.Blob).Value = content;
				register.Parameters.Add("DOCPROPERTY", DB2Type.Blob).Value = DBNull.Value;
				register.ExecuteNonQuery();

				// This call is written as CALL text, so the four ? markers take the parameters in
				// the order they are added below.
				DB2Command complete = new DB2Command("CALL SYSPROC.XSR_COMPLETE(?,?,?,?)", conn);
				complete.Transaction = trans;
				complete.Parameters.Add("RSCHEMA", DB2Type.VarChar).Value = schema.Length == 0 ? (object)DBNull.Value : schema;
				complete.Parameters.Add("NAME", DB2Type.VarChar).Value = name;
				complete.Parameters.Add("SCHEMAPROPERTIES", DB2Type.Blob).Value = DBNull.Value;
				complete.Parameters.Add("USEDFORDECOMPOSITION", DB2Type.Integer).Value = 1;
				complete.ExecuteNonQuery();
				trans.Commit();
				// Cleared after the commit, so a failing COMMENT statement does not lead the catch
				// block to roll back a committed transaction.
				trans = null;

				if (this.txtComment.Text.Trim().Length > 0)
				{
					// The comment runs outside the transaction, after registration has been
					// committed.
					DB2Command comment = new DB2Command("COMMENT ON XSROBJECT " +
						IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(schema, name, null) +
						" IS '" + SQLIdentifierFormatter.FormatUserComment(this.txtComment.Text) + "'", conn);
					comment.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (trans != null)
				{
					try
					{
						// A failed rollback is ignored so that the original error is still
						// reported.
						trans.Rollback();
					}
					catch
					{
					}
				}
				IBMVSDesigner.WriteOutput(ex.Message);
				MessageBox.Show(this, ex.Message, this.Text);
				// Returning without setting DialogResult keeps the dialog open.
				return;
			}
			XSRSchemaName = schema.Length == 0 ? VsConnection.CurrentSchema : schema;
			XSRName = name;
			IBMVSDesigner.WriteOutput("Registered the annotated XML schema " + XSRSchemaName + "." + XSRName);
			addNodeToTree();
			// Setting DialogResult closes the modal dialog with OK.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The new object appears in Server Explorer, as XSRMainView's registration adds it.
		/// </summary>
		private void addNodeToTree()
		{
			// Failures here are ignored, because the schema is already registered by this point.
			try
			{
				if (DataViewHierarchy != null)
					DataViewHierarchy.CreateObjectNode();
				if (applicationObject != null)
				{
					// Brings up Server Explorer and then refreshes the connection node so the new
					// object is listed.
					applicationObject.ExecuteCommand("View.ServerExplorer", "");
					applicationObject.ExecuteCommand("OtherContextMenus.DatabaseConnection.Refresh", "");
				}
			}
			catch
			{
			}
		}
	}
}
