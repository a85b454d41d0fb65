using System;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// The editor of a mapping's condition or expression (ArrowTag.QueryDialog, shown by the
	/// property grid's PropertyButton, which hands the value in and reads it back through
	/// QueryValue). OK keeps the text typed, Cancel the value handed in. An expression computes
	/// the value inserted from $DECOMP_CONTENT, the mapped content; a condition decides whether
	/// the row is inserted.
	/// </summary>
	public class AnnotatedXSDCondition : Form
	{
		private Label lblText;
		private Label lblHint;
		private TextBox txtValue;
		private Button btnOK;
		private Button btnCancel;
		private string m_value = "";
		private bool m_isForExpression = true;

		public AnnotatedXSDCondition()
		{
			this.lblText = new Label();
			this.lblHint = new Label();
			this.txtValue = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.lblText.AutoSize = true;
			this.lblText.Location = new System.Drawing.Point(8, 8);
			this.txtValue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtValue.Location = new System.Drawing.Point(8, 28);
			this.txtValue.Multiline = true;
			this.txtValue.ScrollBars = ScrollBars.Vertical;
			this.txtValue.Size = new System.Drawing.Size(380, 120);
			this.txtValue.TabIndex = 0;
			this.lblHint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.lblHint.AutoSize = true;
			this.lblHint.Location = new System.Drawing.Point(8, 156);
			this.lblHint.Text = "$DECOMP_CONTENT stands for the mapped content.";
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(232, 178);
			this.btnOK.Text = CNLS.loadString("OK_BUTTON");
			this.btnOK.TabIndex = 1;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(313, 178);
			this.btnCancel.Text = CNLS.loadString("CANCEL_BUTTON");
			this.btnCancel.TabIndex = 2;
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(396, 210);
			this.Controls.AddRange(new Control[] { this.lblText, this.txtValue, this.lblHint, this.btnOK, this.btnCancel });
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The caption above the text.
		/// </summary>
		public string Label
		{
			get { return this.lblText.Text; }
			set { this.lblText.Text = value; }
		}

		/// <summary>
		/// An expression (true) or a condition (false); only an expression shows the
		/// $DECOMP_CONTENT hint.
		/// </summary>
		public bool IsForExpression
		{
			get { return m_isForExpression; }
			set
			{
				m_isForExpression = value;
				this.lblHint.Visible = value;
			}
		}

		public object QueryValue
		{
			get { return m_value; }
			set
			{
				m_value = value == null ? "" : value.ToString();
				this.txtValue.Text = m_value;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			m_value = this.txtValue.Text;
			this.DialogResult = DialogResult.OK;
		}
	}
}
