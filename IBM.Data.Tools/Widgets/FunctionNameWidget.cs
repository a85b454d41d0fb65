/*
 * Lays out the identification fields of a function definition as labelled rows in a two-column
 * table: name, specific name, schema and comment, followed by output type, external name, routine
 * modifier, reference clause and listing file. The last five rows start hidden, and callers reveal
 * them with the Show methods. String properties pass values through to the controls, and some rows
 * expose only the control itself. NLSize fills in the localized label captions. Accesselize then
 * turns those captions into accessible names and hot keys, so it has to run after NLSize.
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
	/// The identification section of the function designers (SQL, OLE DB and web service
	/// functions): name, specific name, schema and comment, and the fields that only some
	/// servers have, which the view shows as it needs them: the output type (scalar or table),
	/// the external name, and Informix's routine modifier, referencing clause and listing file.
	/// </summary>
	public class FunctionNameWidget : IBMVSWidgetManager
	{
		//Enumeration needed to enable the fields
		public enum OBJECT_FIELDS
		{
			/// <summary>
			/// EnableField handles only these four rows; the server-specific rows use their own
			/// Show and Enable methods.
			/// </summary>
			OBJECT_NAME,
			NAME_OBJECT_SCHEMA,
			NAME_OBJECT_SPECIIFIC_NAME,
			NAME_COMMENT
		};

		public TableLayoutPanel tableLayoutPanel1;
		public Label lblObjectName;
		public Label lblObjectSpecificName;
		public Label lblObjectSchema;
		public Label lblObjectComment;
		public Label lblObjectOutputType;
		public Label lblObjectExternalName;
		public Label lblObjectRoutineModifier;
		public Label lblObjectRefClause;
		public Label lblObjectWithListing;
		public TextBox txtObjectName;
		public TextBox txtObjectSpecificName;
		public DB2SchemaConnComboBox txtObjectSchema;
		public TextBox txtObjectComment;
		public ComboBox cmbObjectOutputType;
		public TextBox txtObjectExternalName;
		public ComboBox cmbObjectRoutineModifier;
		public TextBox txtObjectRefClause;
		public TextBox txtObjectWithListing;

		public FunctionNameWidget()
		{
			InitializeComponent();
			// Set after the controls exist, so the base class sees the finished layout.
			XMLManagerRootTagName = "OBJECT_NAME_WIDGET";
		}

		/// <summary>
		/// The labels, fields and names arrays are paired by index, so row i holds labels[i] beside
		/// fields[i], and each field's TabIndex is i. The label column is fixed at 125 pixels and
		/// the field column takes the rest of the width. Output type is a drop-down list
		/// preselected on its first item, Scalar. The routine modifier combo keeps the default
		/// editable style and starts with nothing selected.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.lblObjectName = new Label();
			this.lblObjectSpecificName = new Label();
			this.lblObjectSchema = new Label();
			this.lblObjectComment = new Label();
			this.lblObjectOutputType = new Label();
			this.lblObjectExternalName = new Label();
			this.lblObjectRoutineModifier = new Label();
			this.lblObjectRefClause = new Label();
			this.lblObjectWithListing = new Label();
			this.txtObjectName = new TextBox();
			this.txtObjectSpecificName = new TextBox();
			this.txtObjectSchema = new DB2SchemaConnComboBox();
			this.txtObjectComment = new TextBox();
			this.cmbObjectOutputType = new ComboBox();
			this.txtObjectExternalName = new TextBox();
			this.cmbObjectRoutineModifier = new ComboBox();
			this.txtObjectRefClause = new TextBox();
			this.txtObjectWithListing = new TextBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();

			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Padding = new Padding(4);
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			Label[] labels = { this.lblObjectName, this.lblObjectSpecificName, this.lblObjectSchema, this.lblObjectComment,
				this.lblObjectOutputType, this.lblObjectExternalName, this.lblObjectRoutineModifier, this.lblObjectRefClause,
				this.lblObjectWithListing };
			Control[] fields = { this.txtObjectName, this.txtObjectSpecificName, this.txtObjectSchema, this.txtObjectComment,
				this.cmbObjectOutputType, this.txtObjectExternalName, this.cmbObjectRoutineModifier, this.txtObjectRefClause,
				this.txtObjectWithListing };
			string[] names = { "ObjectName", "ObjectSpecificName", "ObjectSchema", "ObjectComment", "ObjectOutputType",
				"ObjectExternalName", "ObjectRoutineModifier", "ObjectRefClause", "ObjectWithListing" };
			this.tableLayoutPanel1.RowCount = labels.Length;
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].Name = "lbl" + names[i];
				labels[i].AutoSize = true;
				labels[i].Margin = new Padding(3);
				labels[i].Padding = new Padding(4);
				labels[i].TextAlign = ContentAlignment.MiddleLeft;
				fields[i].Name = (fields[i] is ComboBox ? "cmb" : "txt") + names[i];
				fields[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				fields[i].TabIndex = i;
				this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
				this.tableLayoutPanel1.Controls.Add(labels[i], 0, i);
				this.tableLayoutPanel1.Controls.Add(fields[i], 1, i);
			}
			this.txtObjectSchema.Size = new Size(200, 21);
			// The output type is the text the function object keeps (Scalar or Table).
			this.cmbObjectOutputType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbObjectOutputType.Items.AddRange(new object[] {
				CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE"),
				CNLS.loadString("WIS_UDF_OUT_TABLE_TYPE")});
			this.cmbObjectOutputType.SelectedIndex = 0;
			this.cmbObjectRoutineModifier.Items.AddRange(new object[] {
				CNLS.loadString("ROUTINE_MODIFIER_VARIANT"),
				CNLS.loadString("ROUTINE_MODIFIER_NOTVARIANT")});
			// The server-specific fields stay hidden until the view shows them.
			ShowObjectOutputType(false);
			ShowObjectExternalName(false);
			ShowObjectRoutineModifier(false);
			ShowObjectRefClause(false);
			ShowObjectWithListingIn(false);

			this.AutoScroll = true;
			this.AutoSize = true;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "FunctionNameWidget";
			this.Size = new Size(416, 198);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		//Controls whether a field is enabled
		public void EnableField(OBJECT_FIELDS obj, bool value)
		{
			// Each test stands alone, so a value outside the enum changes nothing. Only the schema
			// row also greys out its label.
			if (obj == OBJECT_FIELDS.OBJECT_NAME)
				txtObjectName.Enabled = value;

			if (obj == OBJECT_FIELDS.NAME_OBJECT_SCHEMA)
			{
				txtObjectSchema.Enabled = value;
				lblObjectSchema.Enabled = value;
			}

			if (obj == OBJECT_FIELDS.NAME_OBJECT_SPECIIFIC_NAME)
				txtObjectSpecificName.Enabled = value;

			if (obj == OBJECT_FIELDS.NAME_COMMENT)
				txtObjectComment.Enabled = value;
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

		public string ObjectSpecificName
		{
			get { return txtObjectSpecificName.Text; }
			set { txtObjectSpecificName.Text = value; }
		}

		public string ObjectSpecificName_Label
		{
			get { return lblObjectSpecificName.Text; }
			set { lblObjectSpecificName.Text = value; }
		}

		public TextBox ObjectSpecificNameControl
		{
			get { return txtObjectSpecificName; }
		}

		public string ObjectSchema
		{
			// Goes through the schema combo's CurrentValue instead of Text.
			get { return txtObjectSchema.CurrentValue; }
			set { txtObjectSchema.CurrentValue = value; }
		}

		public string ObjectSchema_Label
		{
			get { return lblObjectSchema.Text; }
			set { lblObjectSchema.Text = value; }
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

		public string ObjectOutputType_Label
		{
			get { return lblObjectOutputType.Text; }
			set { lblObjectOutputType.Text = value; }
		}

		/// <summary>
		/// Output type, external name, routine modifier and reference clause have no string
		/// property, so callers work with these controls directly.
		/// </summary>
		public ComboBox ObjectOutputTypeControl
		{
			get { return cmbObjectOutputType; }
		}

		public string ObjectExternalName_Label
		{
			get { return lblObjectExternalName.Text; }
			set { lblObjectExternalName.Text = value; }
		}

		public TextBox ObjectExternalNameControl
		{
			get { return txtObjectExternalName; }
		}

		public string ObjectRoutineModifier_Label
		{
			get { return lblObjectRoutineModifier.Text; }
			set { lblObjectRoutineModifier.Text = value; }
		}

		public ComboBox ObjectRoutineModifierControl
		{
			get { return cmbObjectRoutineModifier; }
		}

		public string ObjectRefClauseWidget_Label
		{
			get { return lblObjectRefClause.Text; }
			set { lblObjectRefClause.Text = value; }
		}

		public TextBox ObjectRefClauseControl
		{
			get { return txtObjectRefClause; }
		}

		/// <summary>
		/// The listing file of an Informix function (WITH LISTING IN).
		/// </summary>
		public string ObjectWithListing
		{
			get { return txtObjectWithListing.Text; }
			set { txtObjectWithListing.Text = value; }
		}

		/// <summary>
		/// Each Show method switches the label and its field together, so a row is never left half
		/// visible.
		/// </summary>
		public void ShowObjectOutputType(bool val)
		{
			lblObjectOutputType.Visible = val;
			cmbObjectOutputType.Visible = val;
		}

		/// <summary>
		/// The only row besides schema whose enabling also covers its label.
		/// </summary>
		public void EnableObjectOutputType(bool val)
		{
			lblObjectOutputType.Enabled = val;
			cmbObjectOutputType.Enabled = val;
		}

		public void ShowObjectExternalName(bool val)
		{
			lblObjectExternalName.Visible = val;
			txtObjectExternalName.Visible = val;
		}

		public void ShowObjectRoutineModifier(bool val)
		{
			lblObjectRoutineModifier.Visible = val;
			cmbObjectRoutineModifier.Visible = val;
		}

		public void ShowObjectRefClause(bool val)
		{
			lblObjectRefClause.Visible = val;
			txtObjectRefClause.Visible = val;
		}

		public void ShowObjectWithListingIn(bool val)
		{
			lblObjectWithListing.Visible = val;
			txtObjectWithListing.Visible = val;
		}

		public override void NLSize()
		{
			// Captions may hold '&' mnemonic markers, which Accesselize later strips for the
			// accessible names.
			lblObjectName.Text = CNLS.loadString("OBJNAME_WGT_NAME");
			lblObjectSpecificName.Text = CNLS.loadString("FNNAME_WGT_SPECIFIC_NAME");
			lblObjectSchema.Text = CNLS.loadString("OBJNAME_WGT_SCHEMA");
			lblObjectComment.Text = CNLS.loadString("OBJNAME_WGT_TABLE_COMMENT");
			lblObjectOutputType.Text = CNLS.loadString("FNNAME_WGT_OUTPUT_TYPE");
			lblObjectExternalName.Text = CNLS.loadString("FNNAME_WGT_EXTERNAL_NAME");
			lblObjectRoutineModifier.Text = CNLS.loadString("SP_ROUT_MODIFIER");
			lblObjectRefClause.Text = CNLS.loadString("FNNAME_WGT_REF_CLAUSE");
			lblObjectWithListing.Text = CNLS.loadString("FNNAME_WGT_WITH_LISTING");
			this.TitleCaption = CNLS.loadString("FNNAME_WGT_SECTION_TITLE");
		}

		public override void Accesselize()
		{
			// Both arrays must list the rows in the same order as InitializeComponent, because
			// each label is paired with the field at the same index.
			Label[] labels = { lblObjectName, lblObjectSpecificName, lblObjectSchema, lblObjectComment, lblObjectOutputType,
				lblObjectExternalName, lblObjectRoutineModifier, lblObjectRefClause, lblObjectWithListing };
			// The schema row passes the control's SchemaBoxComboBox rather than the outer schema
			// control.
			Control[] fields = { txtObjectName, txtObjectSpecificName, txtObjectSchema.SchemaBoxComboBox, txtObjectComment,
				cmbObjectOutputType, txtObjectExternalName, cmbObjectRoutineModifier, txtObjectRefClause, txtObjectWithListing };
			for (int i = 0; i < labels.Length; i++)
			{
				// For a caption such as "&Name", this gives "Name" as both the accessible name and
				// the description.
				string text = labels[i].Text.Replace("&", "");
				fields[i].AccessibleName = text;
				fields[i].AccessibleDescription = text;
				// Receives the unstripped caption, which still carries the '&' marker.
				AssignTheHotKey(labels[i].Text, fields[i]);
			}
		}
	}
}
