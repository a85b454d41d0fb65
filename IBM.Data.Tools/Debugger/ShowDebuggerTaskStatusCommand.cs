/*
 * Menu command that is always shown and enabled, with its caption taken from resources. Clicking
 * it asks the package's static instance to show the debugger task status.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;

namespace IBM.Data.Tools.Debugger
{
  class ShowDebuggerTaskStatusCommand : OleMenuCommand
  {
    /// <summary>
    /// The change handler is an empty delegate, so only the click and status handlers do anything.
    /// </summary>
    public ShowDebuggerTaskStatusCommand(CommandID id)
      : base(new EventHandler(OnClick), delegate { }, new EventHandler(OnCommandStatus), id)
    { 
    }

    private static void OnCommandStatus(object sender, EventArgs args)
    {
      OleMenuCommand command = sender as OleMenuCommand;
      if (null == command) return;
      command.Visible = true;
      command.Enabled = true;
      command.Text = ResourceIDs.ShowDebuggerTaskStatusCaption;
    }

    private static void OnClick(object sender, EventArgs args)
    {
      DebuggerPackage.s_Instance.ShowDebuggerTaskStatus();
    }
  }
}
