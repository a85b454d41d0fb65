/*
 * A Visual Studio menu command that lets the user turn DB2 SQL debugging on or off for the
 * selected project. The label handler shows the command only when exactly one item is selected and
 * the project's type GUID is in a fixed list. It then chooses the enable or remove caption from
 * IsDebuggingEnabled. The toggle handler edits the project's aggregate type GUID string by adding
 * or removing one GUID, and stores a persistent global variable in the project. Unless projectOnly
 * is set, it asks the user to confirm first. It then saves the project and asks the parent
 * hierarchy to reload it. The static list of accepted project types is filled once by the static
 * constructor and read by CanImplementDebugInterfaces.
 */
using EnvDTE;
using IBM.Data.Tools.db2vutlx;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IBM.Data.Tools.Debugger
{
  internal class Db2SqlDebugMenuCommand : OleMenuCommand
  {
    /// <summary>
    /// Project type GUIDs that can host the debugging option; filled once by the static
    /// constructor.
    /// </summary>
    static private List<Guid> DB2ProjectGuids = new List<Guid>();
    static private string DebuggableProjectProperty = Constants.DB2DEBUGGABLEPROJECT;
    /// <summary>
    /// GUID searched for, added to and removed from the aggregate project type list.
    /// </summary>
    static private Guid IID_IEnablePerfCheck = new Guid(0xf0109701, 0x52e9, 0x11d2, 0x9e, 0x56, 0x00, 0xa0, 0xc9, 0xa3, 0x29, 0x42);
    static Db2SqlDebugMenuCommand()
    {
      var db2ProjectGuidSqlT = db2vdbgi.ConsumerGuids.D2C46B94_69F7_4a73_B1D1_65B6B8C83DD0;
      var db2ProjectGuidVb = db2vdbgi.ConsumerGuids.C684E014_F64A_478a_9679_92CEA7B1E246;
      DB2ProjectGuids.Add(db2ProjectGuidSqlT);
      DB2ProjectGuids.Add(db2ProjectGuidVb);
    }
    //Update command labels based on if the filter has been installed.
    static void OnUpdateCommandLabels(object sender, EventArgs e)
    {
      // Senders that are not OleMenuCommand are ignored.
      OleMenuCommand oCommand = sender as OleMenuCommand;
      if (oCommand == null)
        return;

      // The command starts hidden and disabled, so every early return leaves it that way.
      oCommand.Visible = false;
      oCommand.Enabled = false;
      IVsHierarchy hierarchy = null;
      IntPtr hierarchyPtr = IntPtr.Zero, selectionContainerPtr = IntPtr.Zero;

      // get a handle to the monitor selection
      // this will be used to get the handle to the selected project/item
      IVsMonitorSelection vsMonitorSel = DebuggerPackage.s_Instance.GetService<IVsMonitorSelection>();
      if (vsMonitorSel == null)
        throw new InvalidOperationException();

      try
      {
        IVsMultiItemSelect multiItemSelect = null;
        uint itemid;
        // GetCurrentSelection hands back COM pointers that must be released; the finally block
        // does this even when ThrowOnFailure or the early return exits the method.
        ErrorHandler.ThrowOnFailure(vsMonitorSel.GetCurrentSelection(out hierarchyPtr, out itemid, out multiItemSelect, out selectionContainerPtr));

        if (itemid != VSConstants.VSITEMID_NIL)
        {
          // VSITEMID_NIL means nothing is selected and VSITEMID_SELECTION means several items are
          // selected; only a single selected item with a hierarchy continues.
          if (hierarchyPtr != IntPtr.Zero && itemid != VSConstants.VSITEMID_SELECTION)
          {
            hierarchy = Marshal.GetObjectForIUnknown(hierarchyPtr) as IVsHierarchy;
            if (!CanImplementDebugInterfaces(hierarchy))
              return;

            oCommand.Visible = true;
            oCommand.Enabled = true;
            oCommand.Text = (string)ResourceIDs.EnableDB2SQLDebuggingCommandCaption;

            // An already-enabled project gets the remove caption instead of the enable caption.
            if (IsDebuggingEnabled(hierarchy))
              oCommand.Text = (string)ResourceIDs.RemoveDB2SQLDebuggingCommandCaption;
          }
        }
      }
      finally
      {
        if (hierarchyPtr != IntPtr.Zero)
        {
          Marshal.Release(hierarchyPtr);
          hierarchyPtr = IntPtr.Zero;
        }
        if (selectionContainerPtr != IntPtr.Zero)
        {
          Marshal.Release(selectionContainerPtr);
          selectionContainerPtr = IntPtr.Zero;
        }
      }
    }

    static void OnEnableOrRemoveSQLDebugging(object sender, EventArgs e)
    {
      IVsHierarchy hierarchy = null;
      IntPtr hierarchyPtr = IntPtr.Zero, selectionContainerPtr = IntPtr.Zero;
      // get a handle to the monitor selection
      // this will be used to get the handle to the selected project/item
      IVsMonitorSelection vsMonitorSel = DebuggerPackage.s_Instance.GetService<IVsMonitorSelection>();
      if (vsMonitorSel == null)
        throw new System.InvalidOperationException();

      try
      {
        uint itemid = VSConstants.VSITEMID_NIL;
        IVsMultiItemSelect multiItemSelect = null;
        ErrorHandler.ThrowOnFailure(vsMonitorSel.GetCurrentSelection(out hierarchyPtr, out itemid, out multiItemSelect, out selectionContainerPtr));

        if (itemid != VSConstants.VSITEMID_NIL)
        {
          if ((hierarchyPtr != IntPtr.Zero) && (itemid != VSConstants.VSITEMID_SELECTION))
          {
            hierarchy = Marshal.GetObjectForIUnknown(hierarchyPtr) as IVsHierarchy;
            // Runs the toggle on the selected project; the pointer is released in finally after
            // the call returns.
            EnableOrRemoveSQLDebugging(hierarchy);
          }
        }
      }
      finally
      {
        if (hierarchyPtr != IntPtr.Zero)
        {
          Marshal.Release(hierarchyPtr);
          hierarchyPtr = IntPtr.Zero;
        }
        if (selectionContainerPtr != IntPtr.Zero)
        {
          Marshal.Release(selectionContainerPtr);
          selectionContainerPtr = IntPtr.Zero;
        }
      }
    }

    static void EnableOrRemoveSQLDebugging(IVsHierarchy hierarchy)
    {
      // A toggle with projectOnly false, so the user is always prompted before any change.
      if (IsDebuggingEnabled(hierarchy))
      {
        EnableOrRemoveSQLDebugging(false, false, hierarchy);
      }
      else
      {
        EnableOrRemoveSQLDebugging(false, true, hierarchy);
      }
    }
    static void EnableOrRemoveSQLDebugging(bool projectOnly, bool enable, IVsHierarchy hierarchy)
    {
      if (!CanImplementDebugInterfaces(hierarchy))
        return;

      IVsUIShell uiShell = DebuggerPackage.s_Instance.GetService<IVsUIShell>();
      if (uiShell == null)
        throw new InvalidOperationException();
      IVsSolution solution = DebuggerPackage.s_Instance.GetService<IVsSolution>();
      if (solution == null)
        throw new InvalidOperationException();

      // ThrowOnFailure(E_ABORT) throws when the hierarchy does not expose IProjectNameAccessor, so
      // the later code never sees null.
      IProjectNameAccessor aggregatableProject = hierarchy as IProjectNameAccessor;
      if (aggregatableProject == null)
        ErrorHandler.ThrowOnFailure(VSConstants.E_ABORT);

      bool isEnabled = IsDebuggingEnabled(hierarchy);
      // The enable argument is only used here, to skip a no-op in projectOnly mode; from here on,
      // the branches decide from the current isEnabled state.
      if (projectOnly && isEnabled == enable)
        return;

      string projectTypeGuids;
      ErrorHandler.ThrowOnFailure(aggregatableProject.GetAggregateProjectTypeGuids(out projectTypeGuids));
      // Both strings are upper-cased so the IndexOf search does not depend on letter case.
      projectTypeGuids = projectTypeGuids.ToUpper(CultureInfo.InvariantCulture);
      string db2Guid = IID_IEnablePerfCheck.ToString(global::Module.DecodeString("", 8)).ToUpper(CultureInfo.InvariantCulture);
      int start = projectTypeGuids.IndexOf(db2Guid);
      bool addFlavor = false;
      if (start != -1)
      {
        if (isEnabled)
        {
          addFlavor = false;
          // The +1 also drops the ';' after the GUID. Example: in "A;DB;B", start=2 and the length
          // is 2, so end=5, giving "A;" + "B" = "A;B". If the GUID is last, as in "A;DB", end=5 is
          // not below the length 4, so the text becomes "A;" trimmed to "A".
          int end = start + db2Guid.Length + 1;
          if (end < projectTypeGuids.Length)
          {
            projectTypeGuids = projectTypeGuids.Substring(0, start) + projectTypeGuids.Substring(end);
          }
          else
          {
            projectTypeGuids = projectTypeGuids.Substring(0, start).TrimEnd(';');
          }
        }
        else
        {
          // The GUID is present but debugging is off, so the list stays as is and only the global
          // variable is switched to enabled.
          addFlavor = true;
        }
      }
      else
      {
        if (isEnabled)
        {
          // Enabled by the global variable without the GUID in the list, so only the variable is
          // switched off.
          addFlavor = false;
        }
        else
        {
          addFlavor = true;
          string flavorGuid = global::Module.DecodeString("", 8);
          // If the decoded GUID is in the list, it is cut out the same way as in removal and
          // placed first, followed by db2Guid. Otherwise db2Guid is simply put at the front.
          int flavorStart = projectTypeGuids.IndexOf(flavorGuid);
          if (flavorStart != -1)
          {
            int end = flavorStart + flavorGuid.Length + 1;
            if (end < projectTypeGuids.Length)
            {
              projectTypeGuids = flavorGuid + ';' + db2Guid + ';' + projectTypeGuids.Substring(0, flavorStart) + projectTypeGuids.Substring(end);
            }
            else
            {
              projectTypeGuids = flavorGuid + ';' + db2Guid + ';' + projectTypeGuids.Substring(0, flavorStart).TrimEnd(';');
            }
          }
          else
          {
            projectTypeGuids = db2Guid + ';' + projectTypeGuids;
          }
        }
      }

      ErrorHandler.ThrowOnFailure(hierarchy.GetProperty((uint)VSConstants.VSITEMID.Root, (int)__VSHPROPID.VSHPROPID_ExtObject, out var extObj));
      // A direct cast, so a root object that is not an EnvDTE.Project throws InvalidCastException.
      EnvDTE.Project project = (EnvDTE.Project)extObj;
      if (!projectOnly)
      {
        string msg = string.Format((string)ResourceIDs.AddFlavorPrompt, project.Name);
        ResourceID title;
        if (addFlavor)
          title = ResourceIDs.AddFlavorTitle;
        else
          title = ResourceIDs.RemoveFlavorTitle;
        // Answering No throws the exception for OLE_E_PROMPTSAVECANCELLED before anything is
        // written to the project.
        if (!VsShellUtilities.PromptYesNo(msg, (string)title, OLEMSGICON.OLEMSGICON_WARNING, uiShell))
          throw Marshal.GetExceptionForHR(VSConstants.OLE_E_PROMPTSAVECANCELLED);
      }

      Globals globals = project.Globals;
      string debuggableValue;
      if (addFlavor)
        debuggableValue = global::Module.DecodeString("", 8);
      else
        debuggableValue = global::Module.DecodeString("", 8);
      // The variable is marked persistent so it is saved with the project; IsDebuggingEnabled
      // checks it before the type GUIDs.
      globals[DebuggableProjectProperty] = debuggableValue;
      project.Globals.set_VariablePersists(DebuggableProjectProperty, true);
      if (addFlavor && project != null)
      {
        // Turning debugging on also sets the active configuration's MSBUILDPROJSYSTEMCAPS property
        // to false.
        Configuration configuration = project.ConfigurationManager.ActiveConfiguration;
        configuration.Properties.Item(Debugger.Constants.MSBUILDPROJSYSTEMCAPS).Value = false;
      }

      object parentHierarchy = null;
      object parentItemId = null;
      // The new type list is applied before the save and reload, so the reload picks it up.
      ErrorHandler.ThrowOnFailure(aggregatableProject.SetAggregateProjectTypeGuids(projectTypeGuids));
      ErrorHandler.ThrowOnFailure(hierarchy.GetProperty((uint)VSConstants.VSITEMID.Root, (int)__VSHPROPID.VSHPROPID_ParentHierarchy, out parentHierarchy));
      IVsPersistHierarchyItem2 persistItem = parentHierarchy as IVsPersistHierarchyItem2;
      ErrorHandler.ThrowOnFailure(hierarchy.GetProperty((uint)VSConstants.VSITEMID.Root, (int)__VSHPROPID.VSHPROPID_ParentHierarchyItemid, out parentItemId));
      // The item id comes boxed as an int, so it must be unboxed as int before converting to uint.
      uint itemId = (uint)(int)parentItemId;
      // The project is saved first, then reloaded through its parent, but only when that parent
      // implements IVsPersistHierarchyItem2.
      solution.SaveSolutionElement(32u, hierarchy, 0u);
      if (persistItem != null)
        persistItem.ReloadItem(itemId, 0u);
    }

    internal static bool IsDebuggingEnabled(IVsHierarchy hierarchy)
    {
      bool result = false;
      object projectObject;
      ErrorHandler.ThrowOnFailure(hierarchy.GetProperty((uint)VSConstants.VSITEMID.Root, (int)__VSHPROPID.VSHPROPID_ExtObject, out projectObject));
      EnvDTE.Project project = projectObject as EnvDTE.Project;
      // If there is no DTE project or Globals collection, debugging is reported as off.
      if (project == null || project.Globals == null)
        return false;

      if (project.Globals.get_VariableExists(DebuggableProjectProperty))
      {
        object c = project.Globals[DebuggableProjectProperty];
        // Any stored value that differs from the decoded comparison string counts as enabled; a
        // value that is not a string makes the cast throw.
        if (((string)c).CompareTo(global::Module.DecodeString("", 16)) != 0)
          result = true;
      }
      else
      {
        // With no global variable stored, the presence of the GUID in the aggregate type list
        // decides.
        IProjectNameAccessor aggregatableProject = hierarchy as IProjectNameAccessor;
        if (aggregatableProject != null)
        {
          string projectTypeGuids;
          ErrorHandler.ThrowOnFailure(aggregatableProject.GetAggregateProjectTypeGuids(out projectTypeGuids));
          projectTypeGuids = projectTypeGuids.ToUpper(CultureInfo.InvariantCulture);
          string db2Guid = IID_IEnablePerfCheck.ToString().ToUpper(CultureInfo.InvariantCulture);
          int start = projectTypeGuids.IndexOf(db2Guid);
          if (start != -1)
          {
            result = true;
          }
        }
      }

      return result;
    }
    static private bool CanImplementDebugInterfaces(IVsHierarchy hierarchy)
    {
      bool result = false;
      try
      {
        // Get the project type guid from project hierarchy object
        Guid projectType = Guid.Empty;
        // A failed HRESULT, a type GUID not in DB2ProjectGuids, or any exception (swallowed below)
        // all give false.
        int hr = hierarchy.GetGuidProperty((uint)VSConstants.VSITEMID.Root, (int)__VSHPROPID.VSHPROPID_TypeGuid, out projectType);

        // If we were unable to get the project type, simply return false; otherwise check the list
        if (Microsoft.VisualStudio.ErrorHandler.Succeeded(hr) && DB2ProjectGuids.Contains(projectType))
        {
          result = true;
        }
      }
      catch
      {
        // Catch any exception and assume it's not our type
      }
      return result;
    }
    static void OnIgnoreCommandLabels(object sender, System.EventArgs e)
    {
    }
  }
}
