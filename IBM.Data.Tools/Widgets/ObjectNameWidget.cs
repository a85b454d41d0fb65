/*
 * Builds a two-column grid of label and input rows for an object's name, schema, comment and table
 * space, and exposes each input's value and each label's text as properties. Owners enable fields
 * by enum member through EnableField, hide the comment row, and pass connection XML to the schema
 * combo. NLSize fills three labels from localized strings but leaves the table space label alone.
 * Accesselize copies each label's current text into its field's accessible name and hot key, so it
 * gives empty names if it runs before the labels have text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Widgets
{
	/// <summary>
	/// The identification section of the table and view designers: the object's name, schema,
	/// comment and table space. The table space row shows only once the view gives it a label
	/// (the table designer does so where the server places tables in table spaces or dbspaces).
	/// </summary>
	public class ObjectNameWidget : IBMVSWidgetManager
	{
		//Enumeration needed to enable the fields
		public enum OBJECT_FIELDS
		{
			OBJECT_NAME,
			OBJECT_SCHEMA,
			OBJECT_COMMENT,
			OBJECT_TABLESPACE
		};

		public TableLayoutPanel tableLayoutPanel1;
		public Label lblObjectName;
		public Label lblObjectSchema;
		public Label lblObjectComment;
		public Label lblObjectTablespace;
		public TextBox txtObjectName;
		public DB2SchemaConnComboBox txtObjectSchema;
		public TextBox txtObjectComment;
		public ComboBox cmbObjectTablespace;

		public ObjectNameWidget()
		{
			InitializeComponent();
			XMLManagerRootTagName = "OBJECT_NAME_WIDGET";
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.lblObjectName = new Label();
			this.lblObjectSchema = new Label();
			this.lblObjectComment = new Label();
			this.lblObjectTablespace = new Label();
			this.txtObjectName = new TextBox();
			this.txtObjectSchema = new DB2SchemaConnComboBox();
			this.txtObjectComment = new TextBox();
			this.cmbObjectTablespace = new ComboBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();

			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Padding = new Padding(4);
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			Label[] labels = { this.lblObjectName, this.lblObjectSchema, this.lblObjectComment, this.lblObjectTablespace };
			Control[] fields = { this.txtObjectName, this.txtObjectSchema, this.txtObjectComment, this.cmbObjectTablespace };
			string[] names = { "ObjectName", "ObjectSchema", "ObjectComment", "ObjectTablespace" };
			this.tableLayoutPanel1.RowCount = labels.Length;
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].Name = "lbl" + names[i];
				labels[i].AutoSize = true;
				labels[i].Margin = new Padding(3);
				labels[i].Padding = new Padding(4);
				labels[i].TextAlign = ContentAlignment.MiddleLeft;
				fields[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				fields[i].TabIndex = i;
				this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
				this.tableLayoutPanel1.Controls.Add(labels[i], 0, i);
				this.tableLayoutPanel1.Controls.Add(fields[i], 1, i);
			}
			this.txtObjectName.Name = "txtObjectName";
			this.txtObjectSchema.Name = "txtObjectSchema";
			this.txtObjectSchema.Size = new Size(200, 21);
			this.txtObjectComment.Name = "txtObjectComment";
			this.cmbObjectTablespace.Name = "cmbObjectTablespace";
			// No table space until the view names the field.
			this.lblObjectTablespace.Visible = false;
			this.cmbObjectTablespace.Visible = false;

			this.AutoScroll = true;
			this.AutoSize = true;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ObjectNameWidget";
			this.Size = new Size(376, 117);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		//Controls whether a field is enabled
		public void EnableField(OBJECT_FIELDS obj, bool value)
		{
			// Schema and table space also enable or dim their labels, while name and comment leave
			// their labels as they are; a value outside the enum changes nothing.
			if (obj == OBJECT_FIELDS.OBJECT_NAME)
				txtObjectName.Enabled = value;

			if (obj == OBJECT_FIELDS.OBJECT_SCHEMA)
			{
				txtObjectSchema.Enabled = value;
				lblObjectSchema.Enabled = value;
			}

			if (obj == OBJECT_FIELDS.OBJECT_COMMENT)
				txtObjectComment.Enabled = value;

			if (obj == OBJECT_FIELDS.OBJECT_TABLESPACE)
			{
				cmbObjectTablespace.Enabled = value;
				lblObjectTablespace.Enabled = value;
			}
		}

		/// <summary>
		/// Sets the connection XML used by the schema combo box
		/// </summary>
		public void InitConnectionXml(string conXml)
		{
			txtObjectSchema.CurrentConnXML = conXml;
		}

		public string ObjectName
		{
			get { return txtObjectName.Text; }
			set { txtObjectName.Text = value; }
		}

		public string ObjectName_Label
		{
			get { return lblObjectName.Text; }
			set { lblObjectName.Text = value; }
		}

		public Control ObjectNameControl
		{
			get { return txtObjectName; }
		}

		public string ObjectSchema
		{
			// Goes through the schema control's CurrentValue rather than a Text property, so the
			// value is whatever that control reports as current.
			get { return txtObjectSchema.CurrentValue; }
			set { txtObjectSchema.CurrentValue = value; }
		}

		public string ObjectSchema_Label
		{
			get { return lblObjectSchema.Text; }
			set { lblObjectSchema.Text = value; }
		}

		public ComboBox ObjectSchemaControl
		{
			// Returns the combo box inside the schema control rather than the wrapper itself;
			// Accesselize names this inner box.
			get { return txtObjectSchema.SchemaBoxComboBox; }
		}

		public string ObjectComment
		{
			get { return txtObjectComment.Text; }
			set { txtObjectComment.Text = value; }
		}

		public string ObjectComment_Label
		{
			get { return lblObjectComment.Text; }
			set { lblObjectComment.Text = value; }
		}

		public string ObjectTableSpace
		{
			get { return cmbObjectTablespace.Text; }
			set { cmbObjectTablespace.Text = value; }
		}

		/// <summary>
		/// The label of the table space field; the field shows while it has one.
		/// </summary>
		public string ObjectTableSpace_Label
		{
			get { return lblObjectTablespace.Text; }
			set
			{
				lblObjectTablespace.Text = value;
				// A null or empty label hides the row and any other text shows it, so setting ""
				// after "Tablespace" hides the row again.
				ShowObjectTablespace(value != null && value.Length != 0);
			}
		}

		public void ShowObjectComment(bool val)
		{
			lblObjectComment.Visible = val;
			txtObjectComment.Visible = val;
		}

		public void ShowObjectTablespace(bool val)
		{
			lblObjectTablespace.Visible = val;
			cmbObjectTablespace.Visible = val;
		}

		public override void NLSize()
		{
			lblObjectName.Text = CNLS.loadString("OBJNAME_WGT_NAME");
			lblObjectSchema.Text = CNLS.loadString("OBJNAME_WGT_SCHEMA");
			// The table space label gets no localized text here, so its row stays hidden until the
			// owner sets ObjectTableSpace_Label.
			lblObjectComment.Text = CNLS.loadString("OBJNAME_WGT_TABLE_COMMENT");
			this.TitleCaption = CNLS.loadString("OBJNAME_WGT_SECTION_TITLE");
		}

		public override void Accesselize()
		{
			Label[] labels = { lblObjectName, lblObjectSchema, lblObjectComment, lblObjectTablespace };
			Control[] fields = { txtObjectName, ObjectSchemaControl, txtObjectComment, cmbObjectTablespace };
			for (int i = 0; i < labels.Length; i++)
			{
				// Stripping ampersands turns "&Name" into "Name" for screen readers, while
				// AssignTheHotKey still gets the raw text with its ampersand.
				string text = labels[i].Text.Replace("&", "");
				fields[i].AccessibleName = text;
				fields[i].AccessibleDescription = text;
				AssignTheHotKey(labels[i].Text, fields[i]);
			}
		}
	}
}
