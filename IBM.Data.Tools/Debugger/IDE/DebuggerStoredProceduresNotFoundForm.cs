/*
 * A modal dialog that shows the stored procedures the SQL debugger could not find and records the
 * user's choice. The caller reads selection (and DialogResult) after the form closes. Each button
 * sets selection, sets DialogResult, and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Debugger.IDE
{
  internal partial class DebuggerStoredProceduresNotFoundForm : Form
  {
    /// <summary>
    /// The design-time sample list is replaced by the given procedures. Label texts from the
    /// designer are overwritten by localized strings loaded in putUpAllTheLabels.
    /// </summary>
    internal DebuggerStoredProceduresNotFoundForm(List<StoredProcedure> missingStoredProcedures)
    {
      InitializeComponent();
      putUpAllTheLabels();
      _CNLS.SetControlsImeModeProperty(this);
      // The help handler is attached only when a help keyword is set. The handler checks the
      // keyword again before showing help.
      if (m_helpKeyword != null)
        this.HelpRequested += new HelpEventHandler(DebuggerStoredProceduresNotFoundForm_HelpRequested);
      IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForDialog(this);
      PopulateMissingStoredProcedureList(missingStoredProcedures);
    }

    private void PopulateMissingStoredProcedureList(List<StoredProcedure> missingStoredProcedures)
    {
      // Clears the items added in InitializeComponent so that only the procedures passed in are
      // shown. An empty list leaves the box blank.
      SPList.Items.Clear();
      foreach (StoredProcedure missingStoredProcedure in missingStoredProcedures)
        SPList.Items.Add(missingStoredProcedure);
    }

    private void putUpAllTheLabels()
    {
      CNLS.loadStringControlText("UNIFIEDDEBUGGER_STOREDPROCEDURESNOTFOUNDFORM_SPLISTLABEL", SPListLabel);
      CNLS.loadStringControlText("UNIFIEDDEBUGGER_STOREDPROCEDURESNOTFOUNDFORM_ACTIONLABEL", ActionLabel);
      CNLS.loadStringControlText("UNIFIEDDEBUGGER_STOREDPROCEDURESNOTFOUNDFORM_CREATEPROCEDURESBUTTON", CreateProceduresButton);
      CNLS.loadStringControlText("UNIFIEDDEBUGGER_STOREDPROCEDURESNOTFOUNDFORM_GENERATESCRIPTBUTTON", GenerateScriptButton);
      CNLS.loadStringControlText("UNIFIEDDEBUGGER_STOREDPROCEDURESNOTFOUNDFORM_CANCELBUTTON", CancelDebuggingButton);
      CNLS.loadStringControlText("UNIFIEDDEBUGGER_STOREDPROCEDURESNOTFOUNDFORM_CAPTION", this);
    }

    private void CreateProceduresButton_Click(object sender, EventArgs e)
    {
      selection = Selection.CreateProcedures;
      DialogResult = DialogResult.OK;
      Close();
    }

    private void GenerateScriptButton_Click(object sender, EventArgs e)
    {
      selection = Selection.GenerateScript;
      DialogResult = DialogResult.OK;
      Close();
    }

    private void CancelDebuggingButton_Click(object sender, EventArgs e)
    {
      selection = Selection.Cancel;
      DialogResult = DialogResult.Cancel;
      Close();
    }

    void DebuggerStoredProceduresNotFoundForm_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      if (m_helpKeyword != null)
        IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword(m_helpKeyword);
    }
    internal enum Selection
    {
      CreateProcedures,
      GenerateScript,
      Cancel
    };

    /// <summary>
    /// Defaults to Cancel, so closing the form without pressing a button reads as a cancel.
    /// </summary>
    internal Selection selection = Selection.Cancel;
    private string m_helpKeyword = @"vs.ibmdb.debug.start";
  }
}
