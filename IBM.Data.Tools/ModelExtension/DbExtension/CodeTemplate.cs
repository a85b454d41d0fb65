/*
 * A fixed-size form holds one public rich text box whose starting text is loaded from the form's
 * resources, so callers can read or replace that text through richTextBox1.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace IBM.Data.Tools.ModelExtension.DbExtension
{
#region CodeTemplate
	public class CodeTemplate : System.Windows.Forms.Form
	{
		public RichTextBox richTextBox1;
		private System.ComponentModel.Container components = null;

		public CodeTemplate()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeTemplate));
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			this.richTextBox1.Location = new System.Drawing.Point(7, 20);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(276, 244);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = resources.GetString("richTextBox1.Text");	
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.richTextBox1);
			this.Name = "CodeTemplate";
			this.Text = "Form1";
			this.ResumeLayout(false);

		}
	}
#endregion	
}
