/*
 * Lays out a fixed grid of labelled fields for a stored procedure's identity, loads a
 * StoredProcedure into them with FromObject and writes them back with ToObject. Rows sit 25 pixels
 * apart, labels at the left and fields at x 130. While FromObject fills the fields, m_loading
 * keeps the change handlers from raising the widget's events, so only user edits reach listeners.
 * The z/OS rows start hidden and are shown only by FromObject.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Sp
{
	/// <summary>
	/// The stored procedure designer's identification section (SPMainView): schema, name,
	/// specific name, comment, debug mode, number of result sets and, on z/OS, the procedure type
	/// (external or native) and WLM environment. A change of schema or name modifies the
	/// procedure's signature (ModifySignatureEvent); the debug mode and procedure type lists raise
	/// their own events.
	/// </summary>
	public class SPIDWidget : IBMVSWidgetManager
	{
		public delegate void SPIDWidgetEventHandler(object sender, EventArgs args);
		public delegate void DebugModeChangedHandler();
		public delegate void ProcedureTypeChangedHandler();

		public event SPIDWidgetEventHandler ModifySignatureEvent;
		public event DebugModeChangedHandler OnDebugModeChangedHandler;
		public event ProcedureTypeChangedHandler OnProcedureTypeChangedHandler;

		private Label lblSchema;
		private Label lblName;
		private Label lblSpecificName;
		private Label lblComment;
		private Label lblDebugMode;
		private Label lblResultSets;
		private Label lblProcedureType;
		private Label lblWLMEnv;
		private DB2SchemaConnComboBox cmbSchema;
		private TextBox txtName;
		private TextBox txtSpecificName;
		private TextBox txtComment;
		private ComboBox cmbDebugMode;
		private NumericUpDown numResultSets;
		private ComboBox cmbProcedureType;
		private TextBox txtWLMEnv;
		/// <summary>
		/// True only inside FromObject, and reset in its finally block even if loading throws.
		/// </summary>
		private bool m_loading = false;

		public SPIDWidget()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The label sits 3 pixels below its field's top so its text lines up with the
		/// 21-pixel-high field; for top 29 the label goes to y 32.
		/// </summary>
		private Label newLabel(string name, string text, int top)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new System.Drawing.Point(3, top + 3);
			label.Name = name;
			label.Text = text;
			return label;
		}

		/// <summary>
		/// The Left|Right anchor lets the 205-pixel field stretch as the widget is resized, and
		/// tabIndex sets the keyboard order from schema (0) to WLM environment (7).
		/// </summary>
		private void place(Control control, string name, int top, int tabIndex)
		{
			control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			control.Location = new System.Drawing.Point(130, top);
			control.Name = name;
			control.Size = new System.Drawing.Size(205, 21);
			control.TabIndex = tabIndex;
		}

		/// <summary>
		/// The debug mode list holds the enum's member names, which FromObject selects by
		/// DebugMode.ToString() and ToObject turns back with Enum.Parse.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmbSchema = new DB2SchemaConnComboBox();
			this.txtName = new TextBox();
			this.txtSpecificName = new TextBox();
			this.txtComment = new TextBox();
			this.cmbDebugMode = new ComboBox();
			this.numResultSets = new NumericUpDown();
			this.cmbProcedureType = new ComboBox();
			this.txtWLMEnv = new TextBox();
			this.SuspendLayout();
			this.lblSchema = newLabel("lblSchema", "Schema:", 4);
			this.lblName = newLabel("lblName", "Name:", 29);
			this.lblSpecificName = newLabel("lblSpecificName", "Specific name:", 54);
			this.lblComment = newLabel("lblComment", "Comment:", 79);
			this.lblDebugMode = newLabel("lblDebugMode", "Debug mode:", 104);
			this.lblResultSets = newLabel("lblResultSets", "Result sets:", 129);
			this.lblProcedureType = newLabel("lblProcedureType", "Procedure type:", 154);
			this.lblWLMEnv = newLabel("lblWLMEnv", "WLM environment:", 179);
			place(this.cmbSchema, "cmbSchema", 4, 0);
			place(this.txtName, "txtName", 29, 1);
			place(this.txtSpecificName, "txtSpecificName", 54, 2);
			place(this.txtComment, "txtComment", 79, 3);
			place(this.cmbDebugMode, "cmbDebugMode", 104, 4);
			place(this.numResultSets, "numResultSets", 129, 5);
			place(this.cmbProcedureType, "cmbProcedureType", 154, 6);
			place(this.txtWLMEnv, "txtWLMEnv", 179, 7);
			this.cmbDebugMode.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (string mode in Enum.GetNames(typeof(RoutineCore.DebugModeOptions)))
				this.cmbDebugMode.Items.Add(mode);
			this.numResultSets.Maximum = 32767;
			this.cmbProcedureType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbProcedureType.Items.AddRange(new object[] { OS390Settings.EXTERNAL, OS390Settings.NATIVE });
			this.cmbSchema.SchemaBoxComboBox.TextChanged += new EventHandler(this.signature_Changed);
			this.txtName.TextChanged += new EventHandler(this.signature_Changed);
			this.cmbDebugMode.SelectedIndexChanged += new EventHandler(this.cmbDebugMode_SelectedIndexChanged);
			this.cmbProcedureType.SelectedIndexChanged += new EventHandler(this.cmbProcedureType_SelectedIndexChanged);
			this.Controls.AddRange(new Control[] { this.lblSchema, this.lblName, this.lblSpecificName, this.lblComment,
				this.lblDebugMode, this.lblResultSets, this.lblProcedureType, this.lblWLMEnv,
				this.cmbSchema, this.txtName, this.txtSpecificName, this.txtComment, this.cmbDebugMode,
				this.numResultSets, this.cmbProcedureType, this.txtWLMEnv });
			this.Name = "SPIDWidget";
			this.Size = new System.Drawing.Size(345, 206);
			this.ResumeLayout(false);
			this.PerformLayout();
			showZOSFields(false);
		}

		public DB2SchemaConnComboBox ControlSpSchemaNameComboBox
		{
			get { return this.cmbSchema; }
		}

		public TextBox ControlSPSpecificNameTextBox
		{
			get { return this.txtSpecificName; }
		}

		public TextBox ControlSPCommentTextBox
		{
			get { return this.txtComment; }
		}

		public ComboBox DebugModeComboBox
		{
			get { return this.cmbDebugMode; }
		}

		public NumericUpDown ControlNumResultSets
		{
			get { return this.numResultSets; }
		}

		public ComboBox ControlProcedureTypeComboBox
		{
			get { return this.cmbProcedureType; }
		}

		public TextBox ControlWLMEnvTextBox
		{
			get { return this.txtWLMEnv; }
		}

		public void EnableProcedureTypeField(bool enable)
		{
			this.cmbProcedureType.Enabled = enable;
		}

		public void EnableSpecificNameField(bool enable)
		{
			this.txtSpecificName.Enabled = enable;
		}

		private void showZOSFields(bool show)
		{
			this.lblProcedureType.Visible = show;
			this.cmbProcedureType.Visible = show;
			this.lblWLMEnv.Visible = show;
			this.txtWLMEnv.Visible = show;
		}

		public override void NLSize()
		{
			this.TitleCaption = CNLS.loadString("SP_DEFINITION_TITLE");
		}

		public override void Accesselize()
		{
			// The arrays are paired by index, so each field takes the text of the label in its
			// row; both arrays must keep the same order and length.
			Label[] labels = { lblSchema, lblName, lblSpecificName, lblComment, lblDebugMode, lblResultSets, lblProcedureType, lblWLMEnv };
			Control[] fields = { cmbSchema, txtName, txtSpecificName, txtComment, cmbDebugMode, numResultSets, cmbProcedureType, txtWLMEnv };
			for (int i = 0; i < labels.Length; i++)
			{
				fields[i].AccessibleName = labels[i].Text;
				fields[i].AccessibleDescription = labels[i].Text;
			}
		}

		/// <summary>
		/// Shows the procedure; the z/OS fields only for a z/OS connection.
		/// </summary>
		public void FromObject(StoredProcedure sp)
		{
			if (sp == null)
				return;
			// Set before any field changes, so the TextChanged and SelectedIndexChanged handlers
			// raise nothing while the procedure is shown.
			m_loading = true;
			try
			{
				DataConn dataConn = sp.Parent as DataConn;
				if (dataConn != null && dataConn.VsConnInst != null)
					this.cmbSchema.PopulateTheSchemaComboBox(dataConn.VsConnInst);
				this.cmbSchema.SchemaBoxComboBox.Text = sp.SchemaName;
				this.txtName.Text = sp.Name;
				this.txtSpecificName.Text = sp.SpecificName;
				this.txtComment.Text = sp.Comment;
				this.cmbDebugMode.SelectedItem = sp.DebugMode.ToString();
				// NumericUpDown.Value throws outside its range, so the count is clamped to
				// 0..32767; 40000 shows as 32767 and -1 as 0.
				this.numResultSets.Value = Math.Max(0, Math.Min(sp.NumResultSets, (int)this.numResultSets.Maximum));
				bool zOS = sp.OS390Platform && sp.OS390SetupObject != null;
				showZOSFields(zOS);
				if (zOS)
				{
					this.cmbProcedureType.SelectedItem = sp.OS390SetupObject.ProcedureType;
					this.txtWLMEnv.Text = sp.OS390SetupObject.OS390WLMEnv;
				}
			}
			finally
			{
				m_loading = false;
			}
		}

		/// <summary>
		/// The fields go into the procedure.
		/// </summary>
		public void ToObject(StoredProcedure sp)
		{
			if (sp == null)
				return;
			// Schema, name, specific name and WLM environment are trimmed; the comment is stored
			// as typed.
			sp.SchemaName = this.cmbSchema.SchemaBoxComboBox.Text.Trim();
			sp.Name = this.txtName.Text.Trim();
			sp.SpecificName = this.txtSpecificName.Text.Trim();
			sp.Comment = this.txtComment.Text;
			// With nothing selected, the procedure keeps its current debug mode.
			if (this.cmbDebugMode.SelectedItem != null)
				sp.DebugMode = (RoutineCore.DebugModeOptions)Enum.Parse(typeof(RoutineCore.DebugModeOptions), this.cmbDebugMode.SelectedItem.ToString());
			sp.NumResultSets = (int)this.numResultSets.Value;
			// The z/OS values are written only while the procedure type row is visible, which
			// FromObject arranges for a z/OS procedure with setup data.
			if (this.cmbProcedureType.Visible && sp.OS390SetupObject != null)
			{
				if (this.cmbProcedureType.SelectedItem != null)
					sp.OS390SetupObject.ProcedureType = this.cmbProcedureType.SelectedItem.ToString();
				sp.OS390SetupObject.OS390WLMEnv = this.txtWLMEnv.Text.Trim();
			}
		}

		/// <summary>
		/// Shared by the schema box's text and the name box, since either edit changes the
		/// signature.
		/// </summary>
		private void signature_Changed(object sender, EventArgs e)
		{
			if (!m_loading && ModifySignatureEvent != null)
				ModifySignatureEvent(this, e);
		}

		private void cmbDebugMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_loading && OnDebugModeChangedHandler != null)
				OnDebugModeChangedHandler();
		}

		private void cmbProcedureType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_loading && OnProcedureTypeChangedHandler != null)
				OnProcedureTypeChangedHandler();
		}
	}
}
