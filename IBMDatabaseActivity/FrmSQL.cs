/*
 * The text box holds the query while the dialog is open: the QueryValue setter fills it, and only
 * the OK handler copies it back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IBMDatabaseActivity
{
   /// <summary>
   /// The activity's query dialog: the SQL text of a property, edited in a multi-line box. The
   /// caller sets QueryValue before showing the dialog and reads it afterwards; Cancel leaves the
   /// value it was given.
   /// </summary>
   public class FrmSQL : Form
   {
      private TextBox txtSQL;
      private Button btnOK;
      private Button btnCancel;
      private object queryValue;

      public FrmSQL()
      {
         InitializeComponent();
      }

      public object QueryValue
      {
         get
         {
            return this.queryValue;
         }
         set
         {
            this.queryValue = value;
            // A null value shows an empty box, and any other object shows its ToString text.
            this.txtSQL.Text = (value == null) ? "" : value.ToString();
         }
      }

      private void btnOK_Click(object sender, EventArgs e)
      {
         // The value comes back as a string even when a non-string object was set.
         this.queryValue = this.txtSQL.Text;
         this.DialogResult = DialogResult.OK;
         this.Close();
      }

      private void InitializeComponent()
      {
         this.txtSQL = new TextBox();
         this.btnOK = new Button();
         this.btnCancel = new Button();
         this.SuspendLayout();
         // 
         // txtSQL
         // 
         this.txtSQL.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.txtSQL.Location = new Point(12, 12);
         this.txtSQL.Multiline = true;
         this.txtSQL.Name = "txtSQL";
         this.txtSQL.ScrollBars = ScrollBars.Both;
         this.txtSQL.Size = new Size(400, 200);
         this.txtSQL.TabIndex = 0;
         // 
         // btnOK
         // 
         this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.btnOK.Location = new Point(256, 222);
         this.btnOK.Name = "btnOK";
         this.btnOK.Size = new Size(75, 23);
         this.btnOK.TabIndex = 1;
         this.btnOK.Text = "OK";
         this.btnOK.Click += new EventHandler(this.btnOK_Click);
         // 
         // btnCancel
         // 
         this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.btnCancel.DialogResult = DialogResult.Cancel;
         this.btnCancel.Location = new Point(337, 222);
         this.btnCancel.Name = "btnCancel";
         this.btnCancel.Size = new Size(75, 23);
         this.btnCancel.TabIndex = 2;
         this.btnCancel.Text = "Cancel";
         // 
         // FrmSQL
         // 
         this.AcceptButton = this.btnOK;
         this.CancelButton = this.btnCancel;
         this.ClientSize = new Size(424, 257);
         this.Controls.Add(this.txtSQL);
         this.Controls.Add(this.btnOK);
         this.Controls.Add(this.btnCancel);
         this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
         this.Name = "FrmSQL";
         this.StartPosition = FormStartPosition.CenterParent;
         this.Text = "SQL";
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
