/*
 * Shows and edits the build options of one stored procedure and moves them to and from the
 * database. A g object built from a source name or a connection supplies the connection, and its
 * two-argument a call runs the named get and set procedures with five positional parameters. The
 * text fields and check box copy every edit into private fields, and it is those fields, not the
 * controls, that get saved. SnapshotOptions keeps a copy of freshly loaded values for
 * RestoreOptions to write back, so it must run before any reset.
 */
using IBM.Data.DB2;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcxml;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.Db2Wizard.cutomdialogues
{
  public class StoredProcOptionsWidget : UserControl
  {
    private Container components;
    /// <summary>
    /// Replaced on every SetSourceName or SetSourceObject call. When its a() returns null, loading
    /// only refreshes the controls and saving does nothing.
    /// </summary>
    private g storedProc;
    private Db2ConnectionInfo sourceObject;
    private string sourceName;
    private string preCompOptions;
    private string compEnv;
    private string compOptions;
    /// <summary>
    /// Read and written with the other options but has no control, so it passes through unchanged
    /// except when a reset restores it.
    /// </summary>
    private int compilerSetting;
    /// <summary>
    /// Kept as the string the database returned; GetKeepFiles interprets it.
    /// </summary>
    private string keepFiles;
    /// <summary>
    /// The saved fields hold the copy taken by SnapshotOptions and are the only values
    /// RestoreOptions uses.
    /// </summary>
    private string savedPreCompOptions;
    private string savedCompEnv;
    private string savedCompOptions;
    private int savedCompilerSetting;
    private string savedKeepFiles;
    private Label descriptionLabel;
    private Label compEnvLabel;
    private Label compOptionsLabel;
    private Label preCompOptionsLabel;
    private SQLISenseCtrl compEnvField;
    private SQLISenseCtrl compOptField;
    private SQLISenseCtrl preCompOptField;
    private Button refreshButton;
    private CheckBox keepFilesCheckBox;

    public StoredProcOptionsWidget()
    {
      InitializeComponent();
      Initialize(null, null);
    }

    public StoredProcOptionsWidget(string name)
    {
      InitializeComponent();
      Initialize(name, null);
    }

    public StoredProcOptionsWidget(Db2ConnectionInfo source)
    {
      InitializeComponent();
      Initialize(null, source);
    }

    /// <summary>
    /// The name is remembered even when it yields no connection.
    /// </summary>
    private void Initialize(string name, Db2ConnectionInfo source)
    {
      FormStyler.a(this);
      LoadStrings();
      storedProc = new g(name, source);
      sourceObject = storedProc.a();
      sourceName = name;
    }

    private void LoadStrings()
    {
      descriptionLabel.Text = CNLS.loadString("SP_BLD_OPT_DESC");
      compEnvLabel.Text = CNLS.loadString("SP_BLD_COMP_ENV_LBL");
      compOptionsLabel.Text = CNLS.loadString("SP_BLD_COMP_OPTIONS_LBL");
      preCompOptionsLabel.Text = CNLS.loadString("SP_BLD_PRE_COMP_OPTIONS_LBL");
      keepFilesCheckBox.Text = CNLS.loadString("SP_BLD_KEEP_FILE_LBL");
      refreshButton.Text = CNLS.loadString("Refresh");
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
      descriptionLabel = new Label();
      compEnvLabel = new Label();
      compOptionsLabel = new Label();
      preCompOptionsLabel = new Label();
      compEnvField = new SQLISenseCtrl();
      compOptField = new SQLISenseCtrl();
      preCompOptField = new SQLISenseCtrl();
      refreshButton = new Button();
      keepFilesCheckBox = new CheckBox();
      SuspendLayout();
      descriptionLabel.Location = new Point(8, 8);
      descriptionLabel.Name = "DescriptionLabel";
      descriptionLabel.Size = new Size(624, 48);
      descriptionLabel.TabIndex = 0;
      compEnvLabel.AutoSize = true;
      compEnvLabel.Location = new Point(8, 64);
      compEnvLabel.Name = "CompEnvLabel";
      compEnvLabel.Size = new Size(0, 15);
      compEnvLabel.TabIndex = 1;
      compOptionsLabel.AutoSize = true;
      compOptionsLabel.Location = new Point(8, 96);
      compOptionsLabel.Name = "CompOptions";
      compOptionsLabel.Size = new Size(0, 15);
      compOptionsLabel.TabIndex = 2;
      preCompOptionsLabel.AutoSize = true;
      preCompOptionsLabel.Location = new Point(8, 128);
      preCompOptionsLabel.Name = "PreCompOptionsLabel";
      preCompOptionsLabel.Size = new Size(0, 15);
      preCompOptionsLabel.TabIndex = 3;
      compEnvField.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      compEnvField.GrayedOutCode = null;
      compEnvField.Location = new Point(208, 64);
      compEnvField.MakeITColorfull = true;
      compEnvField.Multiline = false;
      compEnvField.Name = "CompEnvField";
      compEnvField.Size = new Size(392, 24);
      compEnvField.TabIndex = 0;
      compEnvField.Text = "";
      compEnvField.UserDefinedKeyWords = null;
      compEnvField.WordWrap = false;
      compEnvField.TextChanged += CompEnvField_TextChanged;
      compOptField.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      compOptField.GrayedOutCode = null;
      compOptField.Location = new Point(208, 96);
      compOptField.MakeITColorfull = true;
      compOptField.Multiline = false;
      compOptField.Name = "CompOptField";
      compOptField.Size = new Size(392, 24);
      compOptField.TabIndex = 1;
      compOptField.Text = "";
      compOptField.UserDefinedKeyWords = null;
      compOptField.WordWrap = false;
      compOptField.TextChanged += CompOptField_TextChanged;
      preCompOptField.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      preCompOptField.GrayedOutCode = null;
      preCompOptField.Location = new Point(208, 128);
      preCompOptField.MakeITColorfull = true;
      preCompOptField.Multiline = false;
      preCompOptField.Name = "PreCompOptField";
      preCompOptField.Size = new Size(392, 24);
      preCompOptField.TabIndex = 3;
      preCompOptField.Text = "";
      preCompOptField.UserDefinedKeyWords = null;
      preCompOptField.WordWrap = false;
      preCompOptField.TextChanged += PreCompOptField_TextChanged;
      refreshButton.Location = new Point(8, 192);
      refreshButton.Name = "RefreshButton";
      refreshButton.TabIndex = 6;
      refreshButton.Click += RefreshButton_Click;
      keepFilesCheckBox.Location = new Point(8, 160);
      keepFilesCheckBox.Name = "KeepFilesCheckBox";
      keepFilesCheckBox.Size = new Size(544, 24);
      keepFilesCheckBox.TabIndex = 5;
      keepFilesCheckBox.CheckedChanged += KeepFilesCheckBox_CheckedChanged;
      Controls.AddRange(new Control[9] {keepFilesCheckBox, refreshButton, preCompOptField, compOptField, compEnvField, preCompOptionsLabel, compOptionsLabel, compEnvLabel, descriptionLabel});
      Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      Name = "BldStoredProcOptionsWidget";
      Size = new Size(640, 216);
      ResumeLayout(false);
    }

    /// <summary>
    /// Reloads from the database, discarding unsaved edits in the fields.
    /// </summary>
    private void RefreshButton_Click(object sender, EventArgs e)
    {
      LoadCompilerVariables();
    }

    private void CompEnvField_TextChanged(object sender, EventArgs e)
    {
      compEnv = compEnvField.Text;
    }

    private void CompOptField_TextChanged(object sender, EventArgs e)
    {
      compOptions = compOptField.Text;
    }

    private void PreCompOptField_TextChanged(object sender, EventArgs e)
    {
      preCompOptions = preCompOptField.Text;
    }

    /// <summary>
    /// Also fires when UpdateControls or SetKeepFiles change the check state, so keepFiles becomes
    /// TRUE or FALSE after any change of state.
    /// </summary>
    private void KeepFilesCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (keepFilesCheckBox.Checked)
      {
        keepFiles = "TRUE";
      }
      else
      {
        keepFiles = "FALSE";
      }
    }

    public void SetRefreshVisible(bool visible)
    {
      refreshButton.Visible = visible;
    }

    public bool GetRefreshVisible()
    {
      return refreshButton.Visible;
    }

    public Db2ConnectionInfo GetSourceObject()
    {
      return sourceObject;
    }

    /// <summary>
    /// Passes a null name, so GetSourceName keeps its previous value. Without a connection no
    /// snapshot is taken and the earlier saved values remain.
    /// </summary>
    public void SetSourceObject(Db2ConnectionInfo source)
    {
      storedProc = new g(null, source);
      sourceObject = storedProc.a();
      if (sourceObject == null)
      {
        return;
      }

      SnapshotOptions();
    }

    public string GetSourceName()
    {
      return sourceName;
    }

    public void SetSourceName(string name)
    {
      sourceName = name;
      storedProc = new g(name, null);
      sourceObject = storedProc.a();
      if (sourceObject == null)
      {
        return;
      }

      SnapshotOptions();
    }

    /// <summary>
    /// Reloads from the database first, so the snapshot matches the stored values rather than
    /// unsaved edits in the fields.
    /// </summary>
    public void SnapshotOptions()
    {
      LoadCompilerVariables();
      savedPreCompOptions = preCompOptions;
      savedCompEnv = compEnv;
      savedCompOptions = compOptions;
      savedCompilerSetting = compilerSetting;
      savedKeepFiles = keepFiles;
    }

    public string GetCompOptions()
    {
      return compOptions;
    }

    public void SetCompOptions(string value)
    {
      compOptions = value;
      compOptField.Text = compOptions;
    }

    public string GetPreCompOptions()
    {
      return preCompOptions;
    }

    public void SetPreCompOptions(string value)
    {
      preCompOptions = value;
      preCompOptField.Text = value;
    }

    public string GetCompEnv()
    {
      return compEnv;
    }

    public void SetCompEnv(string value)
    {
      compEnv = value;
      compEnvField.Text = compEnv;
    }

    /// <summary>
    /// Trims and upper-cases keepFiles in place, so a loaded " yes " becomes "YES" and is saved
    /// that way. The true values are 1, Y, T, YES, TRUE and ON. Everything else, including null or
    /// blank, is false.
    /// </summary>
    public bool GetKeepFiles()
    {
      if (keepFiles == null)
      {
        return false;
      }

      if (keepFiles.Trim().Length == 0)
      {
        return false;
      }

      keepFiles = keepFiles.Trim().ToUpper();
      if (keepFiles.Equals("1") || keepFiles.Equals("Y") || (keepFiles.Equals("T") || keepFiles.Equals("YES")) || (keepFiles.Equals("TRUE") || keepFiles.Equals("ON")))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// bool.ToString gives "True", which upper-cases to "TRUE" and checks the box; false gives
    /// "FALSE" and clears it.
    /// </summary>
    public void SetKeepFiles(bool value)
    {
      keepFiles = value.ToString().ToUpper();
      if (keepFiles.Trim().ToString().Equals("TRUE"))
      {
        keepFilesCheckBox.CheckState = CheckState.Checked;
      }
      else
      {
        keepFilesCheckBox.CheckState = CheckState.Unchecked;
      }
    }

    /// <summary>
    /// The order is positional and must match the set call: precompile options, compile
    /// environment, compile options and keep files, each up to 1024 characters, then the integer
    /// compiler setting.
    /// </summary>
    private ArrayList CreateInputParameters()
    {
      ArrayList arrayList = new ArrayList();
      DB2Parameter db2Parameter1 = new DB2Parameter("MyParam1", DB2Type.VarChar, 1024);
      db2Parameter1.Direction = ParameterDirection.Input;
      DB2Parameter db2Parameter2 = new DB2Parameter("MyParam2", DB2Type.VarChar, 1024);
      db2Parameter2.Direction = ParameterDirection.Input;
      DB2Parameter db2Parameter3 = new DB2Parameter("MyParam3", DB2Type.VarChar, 1024);
      db2Parameter3.Direction = ParameterDirection.Input;
      DB2Parameter db2Parameter4 = new DB2Parameter("MyParam4", DB2Type.VarChar, 1024);
      db2Parameter4.Direction = ParameterDirection.Input;
      DB2Parameter db2Parameter5 = new DB2Parameter("MyParam5", DB2Type.Integer);
      db2Parameter5.Direction = ParameterDirection.Input;
      arrayList.Add(db2Parameter1);
      arrayList.Add(db2Parameter2);
      arrayList.Add(db2Parameter3);
      arrayList.Add(db2Parameter4);
      arrayList.Add(db2Parameter5);
      return arrayList;
    }

    /// <summary>
    /// Same order and sizes as the input list, but marked Output so the get call fills them.
    /// </summary>
    private ArrayList CreateOutputParameters()
    {
      ArrayList arrayList = new ArrayList();
      DB2Parameter db2Parameter1 = new DB2Parameter("MyParam1", DB2Type.VarChar, 1024);
      db2Parameter1.Direction = ParameterDirection.Output;
      DB2Parameter db2Parameter2 = new DB2Parameter("MyParam2", DB2Type.VarChar, 1024);
      db2Parameter2.Direction = ParameterDirection.Output;
      DB2Parameter db2Parameter3 = new DB2Parameter("MyParam3", DB2Type.VarChar, 1024);
      db2Parameter3.Direction = ParameterDirection.Output;
      DB2Parameter db2Parameter4 = new DB2Parameter("MyParam4", DB2Type.VarChar, 1024);
      db2Parameter4.Direction = ParameterDirection.Output;
      DB2Parameter db2Parameter5 = new DB2Parameter("MyParam5", DB2Type.Integer);
      db2Parameter5.Direction = ParameterDirection.Output;
      arrayList.Add(db2Parameter1);
      arrayList.Add(db2Parameter2);
      arrayList.Add(db2Parameter3);
      arrayList.Add(db2Parameter4);
      arrayList.Add(db2Parameter5);
      return arrayList;
    }

    /// <summary>
    /// A non-null result list is read by position: 0 precompile options, 1 environment, 2 compile
    /// options, 3 keep files, 4 compiler setting. If the call returns null the fields keep their
    /// old values, but the controls are still refreshed.
    /// </summary>
    public void LoadCompilerVariables()
    {
      if (storedProc == null)
      {
        UpdateControls();
        return;
      }

      if (storedProc.a() != null)
      {
        ArrayList input = CreateOutputParameters();
        input = storedProc.a("db2psmdr!psmd_GetCompilerVariables", input);
        if (input != null)
        {
          compEnv = (string) input[1];
          compOptions = (string) input[2];
          preCompOptions = (string) input[0];
          keepFiles = (string) input[3];
          compilerSetting = Convert.ToInt32(input[4]);
        }
      }

      UpdateControls();
    }

    /// <summary>
    /// Setting the field texts raises their TextChanged handlers, which write the same values back
    /// to the fields.
    /// </summary>
    private void UpdateControls()
    {
      if (GetKeepFiles())
      {
        keepFilesCheckBox.CheckState = CheckState.Checked;
      }
      else
      {
        keepFilesCheckBox.CheckState = CheckState.Unchecked;
      }

      compEnvField.Text = compEnv;
      compOptField.Text = compOptions;
      preCompOptField.Text = preCompOptions;
    }

    /// <summary>
    /// Sends the private fields, which the change handlers keep in step with the controls, so typed
    /// values are included without reading the controls here.
    /// </summary>
    public void SaveCompilerVariables()
    {
      if (storedProc == null || storedProc.a() == null)
      {
        return;
      }

      ArrayList arrayList = CreateInputParameters();
      ((DB2Parameter) arrayList[0]).Value = preCompOptions;
      ((DB2Parameter) arrayList[1]).Value = compEnv;
      ((DB2Parameter) arrayList[2]).Value = compOptions;
      ((DB2Parameter) arrayList[3]).Value = keepFiles;
      ((DB2Parameter) arrayList[4]).Value = compilerSetting;
      storedProc.a("db2psmdr!psmd_SetCompilerVariables", arrayList);
    }

    /// <summary>
    /// Writes the snapshot to the database and then reloads, so the controls show what the database
    /// now holds rather than the snapshot itself.
    /// </summary>
    public void RestoreOptions()
    {
      preCompOptions = savedPreCompOptions;
      keepFiles = savedKeepFiles;
      compEnv = savedCompEnv;
      compOptions = savedCompOptions;
      compilerSetting = savedCompilerSetting;
      SaveCompilerVariables();
      LoadCompilerVariables();
    }
  }
}
