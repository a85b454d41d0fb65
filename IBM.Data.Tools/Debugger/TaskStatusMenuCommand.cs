/*
 * Supplies static handlers for a menu command that shows the debugger task status. The
 * query-status handler makes the command visible and enabled with a caption from resources, and
 * the invoke handler asks the shared debugger package instance to show the status.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VSHelp;
using Microsoft.VisualStudio.OLE.Interop;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using EnvDTE;

using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Debugger
{
  /// <summary>
  /// Menu command that shows the debugger task status.
  /// </summary>
  internal class TaskStatusMenuCommand : OleMenuCommand
  {
    #region Statics

    private static EventHandler m_OnCommand;

    static TaskStatusMenuCommand()
    {
      
    }
    #endregion Statics

    static void OnBeforeQueryStatus(object sender, EventArgs args)
    {
      OleMenuCommand oCommand = (sender as OleMenuCommand);
      // Other sender types are ignored, as Text is only available on OleMenuCommand.
      if (oCommand == null) return;

      oCommand.Visible = true;
      oCommand.Enabled = true;
      oCommand.Text = ResourceIDs.ShowDebuggerTaskStatusCaption;
    }

    static void OnCommand(object sender, EventArgs args)
    {
      // Requires DebuggerPackage.s_Instance to be set before the command is invoked.
      DebuggerPackage.s_Instance.ShowDebuggerTaskStatus();
    }

    static void OnBeforeCommand(object sender, EventArgs args)
    {

    }
  }
}
