/*
 * Wraps one drop-down-list ComboBox as an IBMVSWidgetManager widget. PopulateCollectionIds fills
 * the combo from a DataTable, CommitTrans reads and writes its text as a boolean, and Accesselize
 * sets its accessible text from a localized string.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Widgets
{
  public class CollectionOptionsWidget : IBMVSWidgetManager
  {
    public ComboBox cmbCombo;
    private System.ComponentModel.Container components = null;

    public CollectionOptionsWidget()
    {
      InitializeComponent();
      NLSize();
    }

    private void InitializeComponent()
    {
      this.cmbCombo = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();

      this.cmbCombo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cmbCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbCombo.FormattingEnabled = true;
      this.cmbCombo.Location = new System.Drawing.Point(3, 3);
      this.cmbCombo.Margin = new System.Windows.Forms.Padding(0);
      this.cmbCombo.Name = "cmbCombo";
      this.cmbCombo.Size = new System.Drawing.Size(273, 21);
      this.cmbCombo.TabIndex = 0;
      this.Controls.Add(this.cmbCombo);

      this.Name = "CommitTransOptionsWidget";
      this.Size = new System.Drawing.Size(273, 23);
      this.ResumeLayout(false);
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }


    public bool CommitTrans
    {
      // The getter parses the current text with bool.Parse, and the setter writes
      // value.ToString(), so the text round-trips as "True" or "False".
      get { return bool.Parse(cmbCombo.Text); }
      set { this.cmbCombo.Text = value.ToString(); }
    }

    public Control CommitCheckbox
    {
      get { return this.cmbCombo; }
    }

    public override void Accesselize()
    {
      this.cmbCombo.AccessibleDescription = CNLS.loadString("PROC_COMMIT");
      this.cmbCombo.AccessibleName = CNLS.loadString("PROC_COMMIT");
    }

    public void PopulateCollectionIds(DataTable dt)
    {
      // A null table leaves the existing items untouched. Otherwise the list is rebuilt with a
      // blank first entry followed by column 0 of each row, so two rows give three items.
      if (dt == null)
        return;
      cmbCombo.Items.Clear();
      cmbCombo.Items.Add("");

      for (int i = 0; i < dt.Rows.Count; i++)
      {
        cmbCombo.Items.Add(dt.Rows[i][0].ToString());
      }
    }

    public override void NLSize() { }
  }
}
