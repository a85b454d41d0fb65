/*
 * Places one SQL editor at the widget's top-left, anchored so it widens with the widget but keeps
 * its height; the constructor builds it.
 */
using System.ComponentModel;
using System.Drawing;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.db2vcmui.gui
{
	public class NewSQLEditorWidget : IBMVSWidgetManager
	{
    private IBMVSSQLEditor ibmvssqlEditor1;
		private IContainer components;
		public NewSQLEditorWidget()
    {
      InitializeComponent();
    }
		protected override void Dispose(bool disposing)
		{
      // The base disposal that follows also releases the editor as a child control.
      if (disposing && components != null)
			{
				components.Dispose();
      }
      base.Dispose(disposing);
		}

	  private void InitializeComponent()
		{
      this.ibmvssqlEditor1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
      this.SuspendLayout();
      //
			// ibmvssqlEditor1
			//
      this.ibmvssqlEditor1.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
      this.ibmvssqlEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
      this.ibmvssqlEditor1.DB2SQLAnalyzer = null;
      this.ibmvssqlEditor1.DontDisplaySQLError = false;
      this.ibmvssqlEditor1.Font = new System.Drawing.Font("Arial", 8.25F);
      this.ibmvssqlEditor1.Location = new System.Drawing.Point(0, 0);
      this.ibmvssqlEditor1.Name = "ibmvssqlEditor1";
      this.ibmvssqlEditor1.ReadOnly = false;
      this.ibmvssqlEditor1.Size = new System.Drawing.Size(456, 160);
      this.ibmvssqlEditor1.SQLValidateButton = null;
      this.ibmvssqlEditor1.TabIndex = 0;
      //
			// NewSQLEditorWidget
			//
      this.Controls.Add(this.ibmvssqlEditor1);
      this.Name = "NewSQLEditorWidget";
      this.Size = new System.Drawing.Size(455, 160);
      this.ResumeLayout(false);

    }
  }
}
