/*
 * Builds the deploy dialog from the source connection, the procedure's identity and a prepared
 * script, fills the target list when the form loads, and runs the edited script when OK is
 * clicked. The constructor sets the title and control texts through CNLS. frmdeploy_Load reads
 * connection names from the model master and picks a default target. cmdOk_Click reads the combo
 * text and the script box at click time, so edits made after construction are what run. The public
 * field connectionName holds the source connection's name, and script holds the box text from the
 * last OK click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.VSCache;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Deploys a procedure (or one version of a native SQL procedure) to another server: the
	/// user picks the target among the connections of the Server Explorer and OK runs the
	/// procedure's script there, as the procedure and version commands built it. The script may
	/// be null when it could not be built; the user then types or pastes it, and OK with no script
	/// does nothing. The dialog closes when the script ran; a failure is shown and reported in the
	/// output pane, and the dialog stays open.
	/// </summary>
	public class frmdeploy : System.Windows.Forms.Form
	{
		/// <summary>
		/// Source connection; it is reused as is when the chosen target equals connectionName, so
		/// no new connection is created for that name.
		/// </summary>
		private VSConnection m_vsConn = null;
		private String ProcSchemaName = "";
		private String procName = "";
		private String procSpecificName = "";
		private String versionID = "";
		public string connectionName = "";
		public string script = "";

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.ComboBox cmbConnections;
		private System.Windows.Forms.Label lblScript;
		private System.Windows.Forms.TextBox txtScript;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;

		public frmdeploy()
		{
			InitializeComponent();
		}

		public frmdeploy(
			VSConnection vsConn,
			String procschema,
			String procname,
			String procspecfic,
			String versionid,
			string conName,
			string ddl
			)
		{
			InitializeComponent();
			this.m_vsConn = vsConn;
			this.ProcSchemaName = procschema;
			this.procName = procname;
			this.procSpecificName = procspecfic;
			this.versionID = versionid;
			this.connectionName = conName;
			this.script = ddl;

			// Version suffix for the title, left empty when versionid is null or empty; the '&' in
			// the loaded DF_V text is removed. For schema S, name P and version 3, the title is
			// the DEPLOY_TITLE text, then "(S.P)", a space, the DF_V text, and ": 3".
			string tl = "";
			if (versionid != null && versionid.Length > 0)
			{
				tl = ' ' + (CNLS.loadString("DF_V")).Replace("&", "") + ": " + versionid;
			}
			this.Text = CNLS.loadString("DEPLOY_TITLE") + "(" + procschema + "." + procname + ")" + tl;
			lblTarget.Text = CNLS.loadString("DEPLOY_TARGET");
			lblScript.Text = CNLS.loadString("DEPLOY_SCRIPT");
			cmdOk.Text = CNLS.loadString("OK_BUTTON");
			cmdCancel.Text = CNLS.loadString("CANCEL_BUTTON");
			txtScript.Text = ddl;
		}

		/// <summary>
		/// Lists the connections; the first one other than the procedure's own is chosen.
		/// </summary>
		private void frmdeploy_Load(object sender, System.EventArgs e)
		{
			List<string> names = null;
			// A failure to read the names is swallowed and handled like no names, which gives an
			// empty list.
			try
			{
				names = Model.createMaster().GetAllVSConnectionNames();
			}
			catch
			{
			}
			if (names == null)
			{
				names = new List<string>();
			}
			foreach (string name in names)
			{
				cmbConnections.Items.Add(name);
			}
			// With no listed connections, the procedure's own connection is offered so the list is
			// not empty when its name is known.
			if (cmbConnections.Items.Count == 0 && connectionName != null && connectionName.Length > 0)
			{
				cmbConnections.Items.Add(connectionName);
			}
			foreach (string name in cmbConnections.Items)
			{
				if (name != connectionName)
				{
					cmbConnections.SelectedItem = name;
					break;
				}
			}
			// Reached when every entry equals connectionName, for example when only the own
			// connection is listed; the loop above then chose nothing, so the first entry is
			// selected.
			if (cmbConnections.SelectedIndex < 0 && cmbConnections.Items.Count > 0)
			{
				cmbConnections.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Runs the script on the chosen connection, for example the CREATE PROCEDURE of S.P on the
		/// connection "TARGET".
		/// </summary>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			string target = cmbConnections.Text;
			script = txtScript.Text;
			// An empty target or a script of only whitespace leaves the dialog open without
			// running anything.
			if (target.Length == 0 || script == null || script.Trim().Length == 0)
			{
				return;
			}
			string errorMessage = null;
			try
			{
				VSConnection targetConn = m_vsConn;
				// Any other name is resolved to a connection string, and a new IBM.Data.DB2
				// connection is created for it through the provider factory.
				if (target != connectionName)
				{
					string connString = Model.createMaster().GetVSConnStrFromConnName(target);
					targetConn = new VSProviderFactory().CreateConnection(connString, "IBM.Data.DB2");
				}
				targetConn.ExecuteScript(script, null, out errorMessage);
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
			}
			// An error reported by ExecuteScript and a thrown exception both end here; the dialog
			// stays open so the user can change the target or the script and retry.
			if (errorMessage != null && errorMessage.Length > 0)
			{
				IBMVSDesigner.WriteOutput("Deploy Error: " + errorMessage);
				MessageBox.Show(errorMessage, CNLS.loadString("DEPLOY_TITLE"));
				return;
			}
			IBMVSDesigner.WriteOutput("Procedure [" + this.ProcSchemaName + "." + this.procName + "] deployed to " + target);
			// Setting DialogResult before Close lets a caller of ShowDialog see OK; Cancel and
			// Escape close without setting it here.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblTarget = new System.Windows.Forms.Label();
			this.cmbConnections = new System.Windows.Forms.ComboBox();
			this.lblScript = new System.Windows.Forms.Label();
			this.txtScript = new System.Windows.Forms.TextBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTarget
			// 
			this.lblTarget.Location = new System.Drawing.Point(10, 12);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size(120, 20);
			this.lblTarget.Text = "Target connection:";
			// 
			// cmbConnections
			// 
			this.cmbConnections.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbConnections.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbConnections.Location = new System.Drawing.Point(135, 10);
			this.cmbConnections.Name = "cmbConnections";
			this.cmbConnections.Size = new System.Drawing.Size(346, 21);
			this.cmbConnections.TabIndex = 0;
			// 
			// lblScript
			// 
			this.lblScript.Location = new System.Drawing.Point(10, 40);
			this.lblScript.Name = "lblScript";
			this.lblScript.Size = new System.Drawing.Size(200, 20);
			this.lblScript.Text = "Script:";
			// 
			// txtScript
			// 
			this.txtScript.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtScript.Location = new System.Drawing.Point(10, 62);
			this.txtScript.Multiline = true;
			this.txtScript.Name = "txtScript";
			this.txtScript.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtScript.Size = new System.Drawing.Size(471, 264);
			this.txtScript.TabIndex = 1;
			this.txtScript.WordWrap = false;
			// 
			// cmdOk
			// 
			this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOk.Location = new System.Drawing.Point(314, 336);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(80, 25);
			this.cmdOk.TabIndex = 2;
			this.cmdOk.Text = "OK";
			this.cmdOk.UseVisualStyleBackColor = true;
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.Location = new System.Drawing.Point(400, 336);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(81, 25);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// frmdeploy
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(491, 373);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.cmbConnections);
			this.Controls.Add(this.lblScript);
			this.Controls.Add(this.txtScript);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.cmdCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmdeploy";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Deploy";
			this.Load += new System.EventHandler(this.frmdeploy_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
