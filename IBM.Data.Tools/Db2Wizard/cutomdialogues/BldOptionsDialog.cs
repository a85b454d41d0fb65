/*
 * Hosts a StoredProcOptionsWidget in a fixed modal dialog with OK, Reset and Cancel buttons. A
 * constructor picks the source by name or by connection. The Load event takes a snapshot of the
 * current options. Reset writes that snapshot back to the database and reloads it. OK saves the
 * edited options before closing, while Cancel closes without saving.
 */
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace IBM.Data.Tools.Db2Wizard.cutomdialogues
{
  public class BldOptionsDialog : Form
  {
    private Button cancelButton;
    private Button okButton;
    private Button resetButton;
    public StoredProcOptionsWidget optionsWidget;
    private Container components;

    public BldOptionsDialog()
    {
      InitializeComponent();
      Initialize(null, null);
    }

    public BldOptionsDialog(string sourceName)
    {
      InitializeComponent();
      Initialize(sourceName, null);
    }

    public BldOptionsDialog(Db2ConnectionInfo sourceObject)
    {
      InitializeComponent();
      Initialize(null, sourceObject);
    }

    /// <summary>
    /// A non-null connection takes precedence over the name. Otherwise the name, which may be null,
    /// is passed to the widget.
    /// </summary>
    private void Initialize(string sourceName, Db2ConnectionInfo sourceObject)
    {
      FormStyler.a(this);
      LoadStrings();
      if (sourceObject != null)
      {
        optionsWidget.SetSourceObject(sourceObject);
      }
      else
      {
        optionsWidget.SetSourceName(sourceName);
      }

      optionsWidget.SetRefreshVisible(false);
      ShowInTaskbar = false;
      ControlBox = false;
      MinimizeBox = false;
      MaximizeBox = false;
    }

    private void LoadStrings()
    {
      cancelButton.Text = CNLS.loadString("BTN_CANCEL_TEXT");
      okButton.Text = CNLS.loadString("BTN_OK_TEXT");
      Text = CNLS.loadString("BLD_SP_OPTION_TITLE");
      resetButton.Text = CNLS.loadString("Reset");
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
      ResourceManager resources = new ResourceManager(typeof (BldOptionsDialog));
      cancelButton = new Button();
      okButton = new Button();
      resetButton = new Button();
      optionsWidget = new StoredProcOptionsWidget();
      SuspendLayout();
      cancelButton.DialogResult = DialogResult.Cancel;
      cancelButton.Location = new Point(552, 232);
      cancelButton.Name = "CancelButtonn";
      cancelButton.Size = new Size(96, 24);
      cancelButton.TabIndex = 1;
      cancelButton.Click += CancelButton_Click;
      okButton.DialogResult = DialogResult.OK;
      okButton.Location = new Point(344, 232);
      okButton.Name = "OKButton";
      okButton.Size = new Size(96, 24);
      okButton.TabIndex = 2;
      okButton.Click += OkButton_Click;
      resetButton.Location = new Point(448, 232);
      resetButton.Name = "ResetBtn";
      resetButton.Size = new Size(96, 24);
      resetButton.TabIndex = 3;
      resetButton.Click += ResetButton_Click;
      optionsWidget.SetCompEnv(null);
      optionsWidget.SetCompOptions(null);
      optionsWidget.SetSourceName(null);
      optionsWidget.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      optionsWidget.SetKeepFiles(false);
      optionsWidget.Location = new Point(8, 0);
      optionsWidget.SetSourceObject(null);
      optionsWidget.Name = "SPBldOptionsWidget";
      optionsWidget.SetPreCompOptions(null);
      optionsWidget.Size = new Size(640, 216);
      optionsWidget.TabIndex = 4;
      AutoScaleBaseSize = new Size(6, 15);
      CancelButton = cancelButton;
      ClientSize = new Size(658, 266);
      Controls.AddRange(new Control[4] {optionsWidget, resetButton, okButton, cancelButton});
      Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      Icon = (Icon) resources.GetObject("$this.Icon");
      Name = "BldStoredProcOptionsDlgInput";
      StartPosition = FormStartPosition.CenterParent;
      Load += Dialog_Load;
      ResumeLayout(false);
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Saving runs before Close, so the edited values reach the database before the dialog returns
    /// with the OK result set on this button.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e)
    {
      optionsWidget.SaveCompilerVariables();
      Close();
    }

    /// <summary>
    /// Reset writes the load-time snapshot to the database at once, so a later Cancel does not undo
    /// it.
    /// </summary>
    private void ResetButton_Click(object sender, EventArgs e)
    {
      optionsWidget.RestoreOptions();
    }

    /// <summary>
    /// The widget's setters already take a snapshot when a connection is found. This takes another
    /// as the dialog opens, which reloads the options from the database again.
    /// </summary>
    private void Dialog_Load(object sender, EventArgs e)
    {
      optionsWidget.SnapshotOptions();
    }
  }
}
