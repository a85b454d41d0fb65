using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// Finds the mappings whose names match: the schema's tree (treeView1, a copy of the
	/// designer's, its nodes checked to be matched), the connection's tables by schema (checked
	/// to be searched) and, after Find, the matches (treeView3): under the root one node per
	/// schema, under it one per table and under that one per column whose name is the name of a
	/// checked schema node, its text "COLUMN(TYPE)&lt;--&gt;node path" and its tag the schema
	/// node's text. The designer links the matches the user leaves checked.
	/// </summary>
	public class frmDiscovery : Form
	{
		public TreeView treeView1;
		private TreeView treeView2;
		public SearchableTreeView treeView3;
		private Button btnFind;
		private Button btnOK;
		private Button btnCancel;
		public VSConnection vsConn;

		public frmDiscovery()
		{
			this.treeView1 = new TreeView();
			this.treeView2 = new TreeView();
			this.treeView3 = new SearchableTreeView();
			this.btnFind = new Button();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.treeView1.Location = new System.Drawing.Point(8, 8);
			this.treeView1.Size = new System.Drawing.Size(220, 320);
			this.treeView1.CheckBoxes = true;
			this.treeView1.TabIndex = 0;
			this.treeView2.Location = new System.Drawing.Point(236, 8);
			this.treeView2.Size = new System.Drawing.Size(180, 320);
			this.treeView2.CheckBoxes = true;
			this.treeView2.TabIndex = 1;
			this.treeView2.AfterCheck += new TreeViewEventHandler(this.treeView2_AfterCheck);
			this.treeView3.Location = new System.Drawing.Point(424, 8);
			this.treeView3.Size = new System.Drawing.Size(260, 320);
			this.treeView3.CheckBoxes = true;
			this.treeView3.TabIndex = 2;
			this.btnFind.Location = new System.Drawing.Point(8, 338);
			this.btnFind.Text = CNLS.loadString("EDIT_SEARCH").Replace("&", "");
			this.btnFind.TabIndex = 3;
			this.btnFind.Click += new EventHandler(this.btnFind_Click);
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(528, 338);
			this.btnOK.Text = CNLS.loadString("OK_BUTTON");
			this.btnOK.TabIndex = 4;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(609, 338);
			this.btnCancel.Text = CNLS.loadString("CANCEL_BUTTON");
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(692, 370);
			this.Controls.AddRange(new Control[] { this.treeView1, this.treeView2, this.treeView3, this.btnFind, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = CNLS.loadString("AXSD_DISCOVER_FIND").Replace("&", "");
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lists the connection's tables under their schemas.
		/// </summary>
		public void PopulateTablesAndSchemas()
		{
			this.treeView2.Nodes.Clear();
			this.treeView3.Nodes.Clear();
			if (vsConn == null)
				return;
			DataTable tables = null;
			try
			{
				tables = vsConn.TablesFolderProvider.GetDataTableDbObject();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
				return;
			}
			foreach (DataRow row in tables.Rows)
			{
				string schema = row["TABSCHEMA"].ToString().Trim();
				string table = row["TABNAME"].ToString().Trim();
				TreeNode schemaNode = null;
				foreach (TreeNode node in this.treeView2.Nodes)
				{
					if (node.Text == schema)
						schemaNode = node;
				}
				if (schemaNode == null)
					schemaNode = this.treeView2.Nodes.Add(schema);
				schemaNode.Nodes.Add(table);
			}
		}

		/// <summary>
		/// Checking a schema checks its tables.
		/// </summary>
		private void treeView2_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Action == TreeViewAction.Unknown)
				return;
			foreach (TreeNode table in e.Node.Nodes)
				table.Checked = e.Node.Checked;
		}

		/// <summary>
		/// The name a schema node stands for: its text up to the first ':', e.g. "id : int" gives
		/// "id".
		/// </summary>
		private static string nodeName(TreeNode node)
		{
			string text = node.Text;
			int colon = text.IndexOf(':');
			if (colon > 0)
				text = text.Substring(0, colon);
			return text.Trim();
		}

		private static void addChecked(TreeNodeCollection nodes, ArrayList list)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Checked)
					list.Add(node);
				addChecked(node.Nodes, list);
			}
		}

		/// <summary>
		/// Matches the checked schema nodes with the columns of the checked tables by name,
		/// whatever the case.
		/// </summary>
		private void btnFind_Click(object sender, EventArgs e)
		{
			this.treeView3.Nodes.Clear();
			ArrayList schemaNodes = new ArrayList();
			addChecked(this.treeView1.Nodes, schemaNodes);
			TreeNode root = this.treeView3.Nodes.Add(CNLS.loadString("AXSD_DISCOVER_FIND").Replace("&", ""));
			if (vsConn == null || schemaNodes.Count == 0)
				return;
			Cursor previousCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				foreach (TreeNode schema in this.treeView2.Nodes)
				{
					TreeNode schemaResult = null;
					foreach (TreeNode table in schema.Nodes)
					{
						if (!table.Checked)
							continue;
						DataTable columns = vsConn.TablesFolderProvider.GetDataTableDbObjectDetails(schema.Text, table.Text);
						TreeNode tableResult = null;
						foreach (DataRow column in columns.Rows)
						{
							string columnName = column["COLNAME"].ToString().Trim();
							foreach (TreeNode node in schemaNodes)
							{
								if (string.Compare(nodeName(node), columnName, true) != 0)
									continue;
								if (schemaResult == null)
									schemaResult = root.Nodes.Add(schema.Text);
								if (tableResult == null)
									tableResult = schemaResult.Nodes.Add(table.Text);
								TreeNode match = tableResult.Nodes.Add(columnName + "(" + column["TYPENAME"].ToString().Trim() + ")<-->" + node.FullPath);
								match.Tag = node.Text;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
			}
			Cursor.Current = previousCursor;
			this.treeView3.ExpandAll();
		}

		/// <summary>
		/// Cancel leaves no match to link.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.treeView3.Nodes.Clear();
		}
	}
}
